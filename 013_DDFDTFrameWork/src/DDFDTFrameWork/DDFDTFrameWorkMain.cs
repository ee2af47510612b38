/*
 * Acts as the COM-registered device DTM for a HART gateway. It registers itself, reports its
 * identity, bus categories and languages to the frame, and installs a HART XML converter for the
 * communication the frame hands over. It also serves documentation, function menus and GUI
 * controls. Device variables are reached through the device driver by resolving a variable name to
 * a TLO id and then to an attribute id, and all reads, writes and observers go through that
 * lookup. Opening the address functions publishes the child DTMs as an XML device list. Edits
 * coming back are applied to the child DTM parameters or, for device addresses, sent as HART
 * command 7 inside command 77, whose answer drives a queued command 6 in 77.
 */
using System;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;
using ZenbeFen.GenericModule;
using ZenbeFen.JobManager;
using CWGenericBase;
using DeviceDriverAccess;
using Jigfdt.Fdt100;
using Types;
using SDKTYPELIBLib;

namespace DDFDTFrameWork
{
	/// <summary>
	/// The Guid here and DTM_CLASSID hold the same text, and RegisterClass and UnregisterClass
	/// register under DTM_CLASSID, so the two go together. ProgId likewise equals DTM_PROGID, which
	/// OnConfigured also uses to build its registry key.
	/// </summary>
	[ComVisible(true), Guid("51E0B1F7-27DF-402D-A7BF-CC78EE5657FA")]
	[ProgId("DDFDTFrameWork.SWA70V02EHStandardCode")]
    public class DDFDTFrameWorkMain : DDGatewayDTM, ITransactionCallback, IDtm2, IDtmInformation2
	{
        #region constants

        /// <summary>
        /// contains a string that indentifies the DeviceCare FrameId
        /// this is used to seperate FieldCare from DeviceCare
        /// </summary>
        private const string _DeviceCareFrameId = "4ca82a76-90b8-4e23-9e09-60b0f8ec58eb";

        /// <summary>
        /// contains the name of the HART wireless protocoll id
        /// used within the xml specifying the identification
        /// </summary>
        public const string _HartWirelessBusProtocolIdName = "HART_Wireless";

        /// <summary>
        /// contains the name of the FSK wireless protocoll id
        /// used within the xml specifying the identification
        /// </summary>
        public const string _HartFskBusProtocolIdName = "HART_FSK";

		#region label ids

		private const string _LabelIdFunctionReset = "label_function_reset";
		private const string _LabelIdFunctionLockUnlock = "label_function_lock_unlock";
		private const string _LabelIdFunctionUpdateFirmware = "label_function_update_firmaware";
		private const string _LabelIdFunctionSetDTMAddress = "label_function_set_dtm_addresses";
		private const string _LabelIdFunctionSetDeviceAddress = "label_function_set_device_addresses";
		private const string _LabelIdFunctionENP = "label_function_device_dtm_info";
		private const string _LabelIdFunctionSelfTest = "label_function_self_test";
		private const string _LabelIdFunctionAbout = "label_function_about";
		/// <summary>
		/// Observed through StartObservingLabel only, so its text is cached for GetLabel but a
		/// change to it does not queue a function recalculation.
		/// </summary>
		internal const string _LabelWiredScanNotSupported = "label_wired_scan_not_supported";

		/// <summary>
		/// Variable names resolved through GetAttribute. The long and short tag feed the wireless
		/// converter in HandleIDtm_SetCommunication, and the active protocol variable yields the
		/// one-byte index that ProtocolIndexToId maps.
		/// </summary>
		internal const string _CopyLongTagFromDDCTagVariableId = "var_copy_long_tag_from_ddc_tag";
		internal const string _LongTagVariableId = "var_long_tag";
		internal const string _ShortTagVariableId = "var_short_tag";
		internal const string _ActiveProtocolVariableId = "var_active_protocol_id";
		internal const string _AddressingModeId = "var_addressing_mode";

		// indexes used in reading the ActiveProtocaolId-attribute
		public const int _HartBasicProtocolEnumIndex = 0;
		/// <summary>
		/// Only ProtocolIndexToId switches on these values. It maps 1 to the HART_WIRELESS GUID and
		/// 2 to the FDT1_2_1_Error GUID, so the pairing is by value, not by the constant names.
		/// </summary>
		public const int _HartFskProtocolEnumIndex = 1;
		public const int _HartWirelessProtocolEnumIndex = 2;

		// path to extended variable "HartDeviceAddress"
		public const string _HartDeviceAddressSubPath = "/fdt:DtmVariables[@name='HartDeviceAddress']";
		
        // path to business categories within supported protocols xml
        private const string _BuscategoryPath = "//x:FDT/fdt:BusCategories/fdt:BusCategory";
        // path to active protocol variable
        public const string _ActiveProtocolVariable = "/fdt:DtmVariable[@name='activeProtocolId']";
		// path to variable enumerator entry element
		public const string _EnumeratorEntrySubPath = "/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry";
		// attribute name containing the identification string of busCategories per busCategory element
		public const string _BuscategoryAttribute = "busCategory";
		// path to variable "addressingMode"
		public const string _AddressingModeVariable = "/fdt:DtmVariable[@name='addressingMode']";
		// identifier of the array index of enumerator item shorAddress
		public const string _AddressingModeShortAddressIndex = "0";
		// name of the selected short address enumerator item
		public const string _AddressingModeShortAddressName = "shortAddress";

		/// <summary>
		/// The XPath constants in this region use the x and fdt prefixes. _BuscategoryPath is
		/// evaluated whole by SupportedProtocols and _FdtHartExtensionPath by GetDTMInfo.
		/// </summary>
		public const string _FdtHartDtmDevicePath = "//x:FDT/x:DtmDevice";

		// Exportmodule name
		private const string _cstrExportModuleOffline = "standardModuleOfflinePrint";
		/// <summary>
		/// execPerformOnlineExport browses the literal "standardModuleOnlinePrint", which is the
		/// same text as this constant.
		/// </summary>
		private const string _cstrExportModuleOnline = "standardModuleOnlinePrint";

		private const string _cstrPrintDianavSectionOffline = "standardModuleOfflinePrint";
		private const string _cstrPrintDianavSectionOnline = "standardModuleOnlinePrint";
		/// <summary>
		/// Used for function id 9, whose documentation is built from the online data set.
		/// </summary>
		private const string _cstrPrintDianavSectionDiagnosis = "standardModuleDiagnosisPrint";

		/// <summary>
		/// OnConfigured builds its key from the same literal prefix rather than this constant, so
		/// changing the constant alone does not move the lookup. Under that key, the value named by
		/// _cstrRegKeyValue switches the export mode when it converts to a non-zero integer.
		/// </summary>
		private const string _cstrRegKeyRootPath = @"Software\DDConverter\FF\";
		private const string _cstrRegKeyValue = "ExportUploadVariables";

		// Locale Ids
		private const string _cstrLocaleVarName = "__DDC_ADDONS.0.__DDC__HOSTLOCALE";

		// path to extended variable "FdtHartExtension"
		public const string _FdtHartExtensionPath = "//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']";

		// AddressData
		private const string _cstrVarNameAddressData = "AddressData";
		private const string _cstrVarNameAddressDataUpdate = "AddressDataUpdate";
		private const string _cstrVarNameDeviceAddressData = "DeviceAddressData";
		private const string _cstrVarNameDeviceAddressDataUpdate = "DeviceAddressDataUpdate";

		#endregion label ids

		// This item defines which Menu to open.
		private const int _ciFunctionIdOnlineParam = 2;
		/// <summary>
		/// HandleIDtmDocumentation_GetDocumentation handles ids 2, 4 and 9. Ids 2 and 9 produce
		/// documentation from the online data set and id 4 from the offline one.
		/// </summary>
		private const int _ciFunctionIdOfflineParam = 4;
		private const int _ciFunctionIdObserve = 6;
		private const int _ciFunctionIdSimulation = 8;
		private const int _ciFunctionIdDiagnosis = 9;

		/// <summary>
		/// OnActiveXChanged also watches ids 33 and 34. Opening either one starts publishing the
		/// child DTM address list, and closing it stops the matching observer.
		/// </summary>
		private const int _ciFunctionIdReset = 30;
		private const int _ciFunctionIdLockUnlock = 31;
		private const int _ciFunctionIdUpdateFirmware = 32;
		private const int _ciFunctionIdSetDTMAddress = 33;
		private const int _ciFunctionIdSetDeviceAddress = 34;
		private const int _ciFunctionIdDeviceDTMInfo = 35;
		private const int _ciFunctionIdSelfTest = 36;

		private const int _ciFunctionIdStatus = 1003;
		/// <summary>
		/// The two ActiveX lookup methods give this id its own control, and every other function id
		/// receives the GUI container control.
		/// </summary>
		private const int _ciFunctionIdAboutBox = 20002;

		// InitializationStrings
		private const string _cstrInitOnline =
			"OnlineDataSet=True|RootMenu=root_menu_online_parameterization|StartupMenuPath=root_menu_online_parameterization;menu_param_identification|EnableMenuBar=Disabled|LockGui=All";
		/// <summary>
		/// Each initialization string is a list of key=value pairs separated by '|', and
		/// StartupMenuPath lists menus separated by ';'. Offline parameterization differs from
		/// online parameterization in OnlineDataSet=False and in its root menu.
		/// </summary>
		private const string _cstrInitOffline =
			"OnlineDataSet=False|RootMenu=root_menu_offline_parameterization|StartupMenuPath=root_menu_offline_parameterization;menu_param_identification|EnableMenuBar=Disabled|LockGui=All";
		private const string _cstrInitObserve =
			"OnlineDataSet=True|RootMenu=root_menu_online_observe|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitSimulation =
			"OnlineDataSet=True|RootMenu=root_menu_online_simulation|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitDiagnosis =
			"OnlineDataSet=True|RootMenu=root_menu_online_diagnosis|StartupMenuPath=root_menu_online_diagnosis;menu_diag_identification|EnableMenuBar=Disabled|LockGui=All";

		private const string _cstrInitReset =
			"OnlineDataSet=True|RootMenu=root_menu_online_reset|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitSelfTest =
			"OnlineDataSet=True|RootMenu=root_menu_online_self_test|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitLockUnlock =
			"OnlineDataSet=True|RootMenu=root_menu_online_lock|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitUpdateFirmware =
			"OnlineDataSet=True|RootMenu=root_menu_online_update|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";

		/// <summary>
		/// The two address functions start on the offline data set, unlike the other device
		/// functions here, which all set OnlineDataSet=True.
		/// </summary>
		private const string _cstrInitSetDTMAddress =
			"OnlineDataSet=False|RootMenu=root_menu_dtmaddress|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitSetDeviceAddress =
			"OnlineDataSet=False|RootMenu=root_menu_deviceaddress|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		private const string _cstrInitENP =
			"OnlineDataSet=True|RootMenu=menu_device_dtm_info|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
		/// <summary>
		/// Carries no data-set or root-menu entry, only the menu bar and GUI restrictions.
		/// </summary>
		private const string _cstrInitAbout =
			"EnableMenuBar=Disabled|LockGui=All";

		// FDT menu names
		private const string _cstrFDTNameReset = "Reset";
		private const string _cstrFDTNameSelfTest = "Self Test";
		private const string _cstrFDTNameLockUnlock = "Lock / Unlock";
		private const string _cstrFDTNameUpdateFirmware = "Update firmware";
		private const string _cstrFDTNameSetDTMAddress = "SetDTMAddress";
		private const string _cstrFDTNameSetDeviceAddress = "SetDeviceAddress";
		private const string _cstrFDTNameENP = "ENP";
		private const string _cstrFDTNameAbout = "About";

		// Bilddateien
		private const string _cstrManufacturerIconPath = "Manufacturer.ico";

		// FDT/DTM outer identification
		public const string DEVICE_NAME_DDFDTFrameWork = "SWA70EHFdtFWV02";
		public const string DTM_CLASSID = "51E0B1F7-27DF-402D-A7BF-CC78EE5657FA";
		public const string DTM_PROGID = "DDFDTFrameWork.SWA70V02EHStandardCode";

		/// <summary>
		/// Reported as vendor by both HandleIDtmInformation_GetInformation and CalculateParameters.
		/// </summary>
		public const string VENDORNAME = "Landezo+Dradalio";

		/// <summary>
		/// Name of the single channel created in InitializeChannels. CreateChildDTMList and
		/// NumberChildDTMs look the channel up by this name to find the topology path of the child
		/// DTMs.
		/// </summary>
		private const string _cstrChannelName = "SWA70Channel";

		#endregion constants

		// defines when a 130 is to be interpreted as frame delimiter
		// value is 130 (0x82) so only delimiters with address frame will be evaluated
		// 0x02 unique, long address frame
		// 0x82 unique, long address frame, primary master
		private const int _ciDelimiterLongFrame = 0x82;

		// short address command
		private const int _ciCmdWritePollingAddress = 6;
		// get loop configuration command
		private const int _ciCmdReadLoopConfiguration = 7;

		// sub device command
		private const int _ciSubDeviceCmd = 77;
		// length of command 7 in 77 request
		private const int _ciSubDeviceCmd7ReqLen = 11;
		// length of command 6 in 77 request without lcr
		private const int _ciSubDeviceCmd6ReqLenWithoutLCR = 12;
		// length of command 6 in 77 request with lcr
		private const int _ciSubDeviceCmd6ReqLenWithLCR = 13;

		// minimum length of command 77 response in bytes
		private const int _ciCmd77MinRspLen = 12;
		// length of command 7 in 77 response
		// 12 bytes constant + 2 rc
		private const int _ciCmd7in77RspLen = 14;
		// offset of response code within command 77 response
		private const int _ciCmd77RspOffsRC = 11;
		// offset of loop configuration mask within command 7 in 77 response
		private const int _ciCmd7in77RspOffsLCM = 13;
		// offset of length within command 6 in 77 request
		private const int _ciCmd77ReqOffsLen = 10;
		// offset of loop configuration mask within command 6 in 77 request
		private const int _ciCmd6in77ReqOffsLCM = 12;

		// encoding in TransactionInfo objects
		private const string _csTextEncoding = "windows-1252";
		// encoding for filling arrays to length
		private const char _ccPadChar = (char)0x20;

		#region constance for schema based xml formed strings

        #region Devices

		// element name for devices
		private const string _cstrELEMENT_DEVICES ="Devices";
			// element name for device
			private const string _cstrELEMENT_DEVICE ="Device";
				// device systemtag attribute
				private const string	_cstrATTR_SYSTEMTAG	="systemtag";
				// device model name attribute
				private const string	_cstrATTR_NAME		="name";
				// device old address attribute
				private const string	_cstrATTR_ADDRESS	="address";
				// device old tag attribute
				private const string	_cstrATTR_TAG		="tag";
				// device new tag attribute
				private const string	_cstrATTR_NEWTAG	="newTag";
				// device new address attribute
				private const string	_cstrATTR_NEWADDRESS="newAddress";
				// device channel attribute
				private const string	_cstrATTR_CHANNEL	="channel";
				// device iocard attribute
				private const string	_cstrATTR_IOCARD	="iocard";
				// device long address attribute
				private const string	_cstrATTR_LONGADDRESS="longaddress";
				// preamble
				private const string	_cstrATTR_PREAMBLE="preamble";

        #endregion

        #endregion constance for schema based xml formed strings
        /// <summary>
        /// date of this DTM version as reported to the frame
        /// </summary>
		public readonly DateTime DTM_DATE;
		/// <summary>
		/// _RedoCalculateFunctions and _CalculateFunctionsActive are read and written only under
		/// _CalculateFunctionsLock. Together they let CalculateFunctions run SetFunctions in one
		/// thread at a time and fold overlapping requests into an extra pass.
		/// </summary>
		private bool _RedoCalculateFunctions;
		private bool _CalculateFunctionsActive;
		private object _CalculateFunctionsLock;

		/// <summary>
		/// _htFunctionIdLabelIds holds the attribute ids of function labels as keys only. _htLabels
		/// maps attribute id to cached label text, and _htAttrIds maps label id to attribute id.
		/// The label helpers fill all three, and ReleaseComponents clears them.
		/// </summary>
		private Hashtable _htFunctionIdLabelIds;
		private Hashtable _htLabels;
		private Hashtable _htAttrIds;

		/// <summary>
		/// Delegate handed to each job this class creates, both JobOnlineDocumentation and
		/// JobRecalculateFunctions.
		/// </summary>
		private delAsyncJobExecute _delJobExecuter;

		/// <summary>
		/// Communication module given to the channel. HandleIDtm_SetCommunication swaps its XML
		/// converter, and the documentation branches attach a connect handler to it.
		/// </summary>
		private DDFDTFrameWorkComm m_Comm;
		private CWDDBusinessObject m_BO;
        /// <summary>
        /// Receives the device driver in OnConfigured and is released and set to null in
        /// ReleaseComponents.
        /// </summary>
        private CHostResource _HostResource;


        /// <summary>
        /// Last values seen from the AddressDataUpdate and DeviceAddressDataUpdate variables. They
        /// are seeded with the value returned when observing starts, so the callbacks act only when
        /// the text differs.
        /// </summary>
        private string _strValueAddressDataUpdate = null;
        private string _strValueDeviceAddressDataUpdate = null;

        /// <summary>
        /// Set of function ids whose GUI control is open, with every value null. OnActiveXChanged
        /// changes it and recalculates functions only when membership changes.
        /// </summary>
        private Hashtable _htOpenFunctions;

		// holds the command 6 in 77 request used to set a new polling address.
		// The loop configuration mask is taken from the response of the preceding
		// command 7 in 77 request. It is set up every time OnDeviceAddressDataUpdate is called.
		// ---
		// pos	cont.   meaning
		// ---
		//  0   0x02	master address
		//  1   0x00-0xfe subdevice address
		//  2   0x80    preamble
		//  3	0x82	long frame master 1, delimiter
		//  4	--------long address 5 bytes
		//  5   --------
		//  6   --------
		//  7   --------
		//  8   --------
		//  9	6       cmd 6
		// 10	2       lenght 2
		// 11   new polling address
		// 12   loop configuration mask
		private byte[] _abyCmdShortAddress;
		// one command 6 request per device whose command 7 answer is still awaited, in the order
		// the command 7 requests were sent
		private Queue _qCmdShortAddress = new Queue();
		// flags beeing true when command 7 in 77 was sent and we expect response contining LCM of the device
		private bool _bCommand7Response;

		#region DLL imports

		/// <summary>
		/// Windows API returning the user's geographical location id for the requested class.
		/// OnConfigured uses it to choose the device locale.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern int GetUserGeoID(int geoClass);

		#endregion DLL imports

		#region COM (un)registration

		[ComRegisterFunction]
		public static void RegisterClass(string key)
		{
			// Runs during COM registration of the assembly and registers the DTM entries under the
			// class id.
			CWBaseDTM.RegisterAll(key, DTM_CLASSID);
		}

		[ComUnregisterFunction]
		public static void UnregisterClass(string key)
		{
			// Counterpart of RegisterClass, using the same class id.
			CWBaseDTM.UnregisterAll(key, DTM_CLASSID);
		}

		#endregion

		#region BaseDTM abstract method overrides

		/// <summary>
		/// Reads the export mode from the registry and pushes a host locale to the device. It then
		/// hands the driver to the host resource before calling the base. Only after the base has
		/// run does it register the ActiveX change delegate and the connection type observer.
		/// </summary>
		protected override void OnConfigured()
		{
            bool bRegistryKeyFound = false;
            string strConfigMainKey = @"Software\DDConverter\FF\" + DTM_PROGID;
            // The subdevice-specific key is tried first, and the key without the subdevice type is
            // read only if that key does not exist. Example: if both keys exist and the subkey
            // holds 0, the main key is never consulted and the export mode stays as it was.
            string strConfigSubKey = strConfigMainKey + @"\" + ((IDeviceType)DeviceDriver).SubDeviceType;
            Microsoft.Win32.RegistryKey registryConfig = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strConfigSubKey, false);
            if (registryConfig != null)
            {
                // The stored value goes through ToString and Convert.ToInt32. Any non-zero integer
                // selects EXPORT_UPLOAD_VARIABLES, and zero leaves the current export mode
                // untouched.
                int iTmpUpload = Convert.ToInt32(registryConfig.GetValue(_cstrRegKeyValue).ToString());
                bRegistryKeyFound = true;
                if (iTmpUpload!=0)
                {
                    Configuration.ExportMode = EXPORT.EXPORT_UPLOAD_VARIABLES;
                }
            }

            // Fallback to registry settings without subdevice
            if (!bRegistryKeyFound)
            {
                registryConfig = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strConfigMainKey, false);
                if (registryConfig != null)
                {
                    int iTmpUpload = Convert.ToInt32(registryConfig.GetValue(_cstrRegKeyValue).ToString());
                    bRegistryKeyFound = true;
                    if (iTmpUpload != 0)
                    {
                        Configuration.ExportMode = EXPORT.EXPORT_UPLOAD_VARIABLES;
                    }
                }
            }

			//Setting the locale of the device to the PC
			try
			{
				// The empty catch below swallows every failure in this locale block, so
				// configuration continues with the device locale unchanged.
				string strLCID = "";
				int GEOCLASS_NATION = 16;   //16, selects country
				int geoId;
				int langRes = 1033;

				geoId = GetUserGeoID(GEOCLASS_NATION);
					// The GEO id is formatted as at least two upper-case hex digits behind a 0X
					// prefix. For example, 122 becomes "0X7A" and selects 1041, while any other id
					// keeps 1033.
					strLCID = "0X" + geoId.ToString("X2");		// GetUserGeoID() uses Platform-ID which is 2 digits in hex style.

				switch (strLCID.ToUpper())
				{
					case "0X7A": //Japanese: Japan is Country code 122 (decimal)
					case "JPN":	// Japanese
					case "JP":	// Japanese
						langRes = 1041;
						break;

					default:
						langRes = 1033;
						break;
				}

				// set Locale to device
				short sTLOId	= ((IAttributeIDTable)DeviceDriver).GetTLOId(_cstrLocaleVarName);
				if (sTLOId != 0)
				{
					int lAttr = ((IAttributeIDTable)DeviceDriver).GetTLOAttributeId(sTLOId, (short)SimpleObserveAttributes.VALUE);
					if (lAttr != 0)
					{
						((IControlManagement)DeviceDriver).ValueMenuItemSetValue(lAttr, eOnOfflineIdx.ONLINE, langRes, null);
					}
				}
			}
			catch
			{
			}

			// The host resource receives the driver before base.OnConfigured runs. The delegate
			// and the observer below are registered after the base has run.
			_HostResource.DeviceDriver = base.DeviceDriver;
			base.OnConfigured();

			// From here on, OnActiveXChanged keeps _htOpenFunctions in step with the GUI controls
			// the frame opens and closes.
			ActiveX.AddDelegate(new DelegateActiveXChange(OnActiveXChanged));
			// Adding Observe variables
			StartObservingStringValue("__DDC__CONNECTION_TYPE", new tObserverCallBack(OnConnectionTypeUpdate), eOnOfflineIdx.ONLINE);
		}

		/// <summary>
		/// Calls the base first and then starts observing the eight function labels and the
		/// wired-scan label. Each function label must resolve to a distinct attribute id, because
		/// Hashtable.Add throws on a repeated key. An unresolved label yields id 0.
		/// </summary>
		protected override bool HandleIDtm_Config(string userInfo)
		{
			bool blnRet = base.HandleIDtm_Config(userInfo);

			StartFunctionIdObservingLabel(_LabelIdFunctionReset);
			StartFunctionIdObservingLabel(_LabelIdFunctionLockUnlock);
			StartFunctionIdObservingLabel(_LabelIdFunctionUpdateFirmware);
			StartFunctionIdObservingLabel(_LabelIdFunctionSetDTMAddress);
			StartFunctionIdObservingLabel(_LabelIdFunctionSetDeviceAddress);
			StartFunctionIdObservingLabel(_LabelIdFunctionENP);
			StartFunctionIdObservingLabel(_LabelIdFunctionSelfTest);
			StartFunctionIdObservingLabel(_LabelIdFunctionAbout);

			StartObservingLabel(_LabelWiredScanNotSupported);

			return blnRet;
		}

		/// <summary>
		/// Stops the connection type observer and releases the host resource once, so later calls
		/// see null. It then clears the label caches and lets the base release its components.
		/// </summary>
		protected override bool ReleaseComponents()
		{
			// Stopping Observe variables
			StopObservingStringValue("__DDC__CONNECTION_TYPE", new tObserverCallBack(OnConnectionTypeUpdate));

            if (_HostResource != null)
			{
            	_HostResource.Release();
				_HostResource = null;
			}

			_htAttrIds.Clear();
			_htFunctionIdLabelIds.Clear();
			_htLabels.Clear();

			return base.ReleaseComponents();
		}

		/// <summary>
		/// Creates one channel whose supported bus categories depend on IsFieldCareFrame. True
		/// gives only HART_FSK, and false gives HART_FSK and HART_WIRELESS.
		/// </summary>
		protected override bool InitializeChannels(string deviceName)
		{
			string[] supportedBusCategories;
			
			if (this.IsFieldCareFrame())
			{
				supportedBusCategories = new string[1] {BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_FSK)};
			} else {
				supportedBusCategories = new string[2] {BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_FSK), BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_WIRELESS)};
			}
			 
			base.AddChannel(new CDDFDTFrameworkChannel(_cstrChannelName, this, m_Comm, m_BO, supportedBusCategories));

			return true;
		}

		/// <summary>
		/// Reports static type information with a version taken from the assembly version. For
		/// example, 1.2.3 formats as "1.02.03".
		/// </summary>
		protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
		{
			Hashtable htSchemaPath = new Hashtable();
			string strVersion = string.Format("{0}.{1:d2}.{2:d2}", AssemblyVersion.Major, AssemblyVersion.Minor, AssemblyVersion.Build);
			DtmInfo.Initialize(
				DEVICE_NAME_DDFDTFrameWork,
				VENDORNAME,
				DTMACCESS.READWRITE,
				strVersion,
				DTM_DATE);
			// The wireless schema folder is DtmDataPath\Schema\ followed by the category GUID
			// text.
			DtmInfo.AddSchemaPath(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_WIRELESS), Path.Combine(DtmDataPath, @"Schema\" + BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_WIRELESS)));

			DeviceTypeInfo deviceTypeInfo = new DeviceTypeInfo(DEVICE_NAME_DDFDTFrameWork, VENDORNAME, "", "", "", DTMACCESS.READWRITE, strVersion, DTM_DATE);
			deviceTypeInfo.AddLanguage(LANGUAGE_ID.GERMAN);
			deviceTypeInfo.AddLanguage(LANGUAGE_ID.ENGLISH);
			deviceTypeInfo.AddLanguage(LANGUAGE_ID.FRENCH);
			deviceTypeInfo.AddLanguage(LANGUAGE_ID.SPANISH);
			deviceTypeInfo.AddLanguage(LANGUAGE_ID.ITALIAN);
			deviceTypeInfo.AddLanguage(LANGUAGE_ID.JAPANESE);

			// CalculateParameters declares the same three bus categories and six languages for the
			// instance.
			deviceTypeInfo.AddBusCategory(BUSCATEGORIES.FDT1_2_1_Error, COMMTYPE.ACYCLIC);
			deviceTypeInfo.AddBusCategory(BUSCATEGORIES.HART_FSK, COMMTYPE.WIREDHART);
			deviceTypeInfo.AddBusCategory(BUSCATEGORIES.HART_WIRELESS, COMMTYPE.WIREDHART);

			// SetIcon is called only when Device.ico exists in the data path.
			if (File.Exists(DtmDataPath + "\\Device.ico"))
			{
				deviceTypeInfo.SetIcon(DtmDataPath +"\\Device.ico");
			}

			base.AddDeviceTypeAssemblies(ref DtmInfo, deviceTypeInfo);
		}

		/// <summary>
		/// Fills the instance parameter info like the type info, but with the instance name
		/// DtmDeviceName and a CWHartBusInformation object. Always returns true.
		/// </summary>
		protected override bool CalculateParameters(ref ParameterInfo paramInfo)
		{
			string strVersion = string.Format("{0}.{1:d2}.{2:d2}", AssemblyVersion.Major, AssemblyVersion.Minor, AssemblyVersion.Build);
			paramInfo.Initialize(
				this.DtmDeviceName,
				VENDORNAME,
				DTMACCESS.READWRITE,
				strVersion,
				DTM_DATE);

			paramInfo.AddLanguage(LANGUAGE_ID.GERMAN);
			paramInfo.AddLanguage(LANGUAGE_ID.ENGLISH);
			paramInfo.AddLanguage(LANGUAGE_ID.FRENCH);
			paramInfo.AddLanguage(LANGUAGE_ID.SPANISH);
			paramInfo.AddLanguage(LANGUAGE_ID.ITALIAN);
			paramInfo.AddLanguage(LANGUAGE_ID.JAPANESE);

			paramInfo.AddBusCategory(BUSCATEGORIES.FDT1_2_1_Error, COMMTYPE.ACYCLIC);
			paramInfo.AddBusCategory(BUSCATEGORIES.HART_FSK, COMMTYPE.WIREDHART);
			paramInfo.AddBusCategory(BUSCATEGORIES.HART_WIRELESS, COMMTYPE.WIREDHART);

			paramInfo.BusInformation = new CWHartBusInformation();
			return true;
		}

		/// <summary>
		/// Compares the upper-cased name of the host process with "FMPFRAME". Any other name yields
		/// false.
		/// </summary>
		private bool IsFieldCareFrame()
		{
			string processName = Process.GetCurrentProcess().ProcessName.ToUpper();
			bool isFieldCare = (processName == "FMPFRAME");
			return isFieldCare;
		}

		/// <summary>
		/// The first caller marks the work active and keeps calling SetFunctions until no new
		/// request arrived during the previous pass. A caller arriving while a pass runs only sets
		/// the redo flag and returns false at once, without filling its FuncInfo. Example: A starts
		/// pass 1 and B arrives and sets redo. A finishes pass 1, sees redo and runs pass 2, then
		/// finds no redo and clears the active flag.
		/// </summary>
		protected override bool CalculateFunctions(ref FunctionInfo FuncInfo)
		{
			bool bRetVal = false;
			bool bRunLoop = false;

			lock (_CalculateFunctionsLock)
			{
				_RedoCalculateFunctions = true;
				bRunLoop = !_CalculateFunctionsActive;
				if (bRunLoop)
					_CalculateFunctionsActive = true;
			}

			while (bRunLoop)
			{
				lock (_CalculateFunctionsLock)
				{
					// Redo is cleared before SetFunctions, so a request arriving during this pass
					// sets it again and forces another pass.
					_RedoCalculateFunctions = false;
				}
				bRetVal = SetFunctions(ref FuncInfo);
				lock (_CalculateFunctionsLock)
				{
					bRunLoop = _RedoCalculateFunctions;
					if (bRunLoop == false)
					{
						// Active is cleared inside the same lock that read redo, so no request can
						// slip in between and be lost.
						_CalculateFunctionsActive = false;
					}
				}
			}
			return bRetVal;
		}

		/// <summary>
		/// Is called after the current communication interface has changed.
		/// If the communication is set to <see langword="null"/> all current communication linkages to the device
		/// have to be canceled. No requests to the device using the previous communication interface are allowed anymore.
		/// </summary>
		/// <param name="communication">The new communication interface.</param>
		/// <returns><see langword="true"/> if the new communication interface is supported, otherwise <see langword="false"/>.</returns>
		protected override bool HandleIDtm_SetCommunication(IFdtCommunication communication)
		{
			// Null communication returns false without touching the converter. Otherwise the
			// stored protocol index is mapped to a GUID and narrowed by ParentProtocol, and a
			// missing index variable reads as 0, which maps to HART_FSK. Example: index 0 with a
			// frame that declares only HART_FSK yields HART_FSK and installs
			// CWHartCommXmlConverter.
			bool result = false;
			
			if (communication != null)
			{
				// identify GUID representing currently selected protocol
				byte protocolIndex = ReadVariableUInt1Value (_ActiveProtocolVariableId);
				// identify protocol GUID and remove wireless signalling flag
				string parentProtocol = ParentProtocol (communication, ProtocolIndexToId (protocolIndex));
				

				//select the xml converter class that's to be attached to the communication
				//use long frame format for wireless HART too, esp. 0x82 vs. 0x02 in the first
				//byte after the preamble bytes
                if  ( (parentProtocol == BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_WIRELESS) )
                   || (parentProtocol == BaseFunctions.GetCategoryGUID(BUSCATEGORIES.FDT1_2_1_Error) ) )
				{
					// query device address from device, and derive long address from that
					string hartDeviceAddress = ReadVariableStringValue (_LongTagVariableId);
					// Both tags are read as strings, and an unresolved variable yields an empty
					// string.
					string hartShortAddress  = ReadVariableStringValue (_ShortTagVariableId);
					m_Comm.UpdateXmlConverter	(new HARTCommXmlConverter (this.Tracer, hartDeviceAddress, hartShortAddress, parentProtocol));
					result = true;
				}
				else if (parentProtocol == BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_FSK))
                {
					// The FSK converter is built without any address, and it replaces the previous
					// converter as well.
					m_Comm.UpdateXmlConverter	(new CWHartCommXmlConverter());
		            result              = true;
		        } 
				else 
				{
					// A null or unlisted parent protocol leaves the current converter in place and
					// reports the communication as unsupported.
					result = false;
				}
			} 
			return result;
		}

		/// <summary>
		/// identifies all protocol categories that are declared in the FDT element of SupportedProtocols xml
		/// the key is the upper case string repr. of the protocol GUID
		/// the values are allways null
		/// from the hash table returned the affiliated dtm is chosen to identify the device
		/// </summary>
		/// <param name="communication">communication gateway within frame from which to read SupportedProtocols</param>
		/// <returns>a collection of supported protocol GUIDs</returns>
		private Hashtable SupportedProtocols (IFdtCommunication communication)
		{
			// Used as a set, with upper-case GUID strings as keys and null as every value.
			// Elements without the busCategory attribute, empty values and repeats are skipped, so
			// each category appears once. A null communication gives an empty table.
			Hashtable protocols = new Hashtable ();
			
			if (communication != null)
			{
				// Every BusCategory element under FDT/BusCategories in the frame's
				// supported-protocols XML is inspected.
				XmlSeeker seeker = new XmlSeeker(communication.GetSupportedProtocols());
				XmlNodeList businterfaces = seeker.SelectNodes(_BuscategoryPath);
				if (businterfaces != null)
				{
					foreach (XmlNode child in businterfaces)
					{
						if ((child as XmlElement) != null)
						{
							XmlElement businterface = (XmlElement)child;
							if (businterface.HasAttribute(_BuscategoryAttribute))
							{
								string protocol = businterface.Attributes[_BuscategoryAttribute].Value.ToUpper();
								if (protocol != null && protocol != string.Empty && !protocols.ContainsKey (protocol))
								{
									protocols.Add (protocol, null);
								}
							}
						}
					}
				}
			}
			return protocols;
		}

		/// <summary>
		/// identifies the suitable business category respecting the currently 
		/// selected protocol from the selection guid given its enumerator index.
		/// This method will return the exact protocol guid if declared within FDT element. If not, it
		/// will return the parent FDT1.2.1 error category guid.
		/// Finally, if no protocol guid can be found within protocol descriptor FDT element, null will
		/// be returned. Null result indicate that the communication can not operate.
		/// </summary>
		/// <param name="communication">communication gateway</param>
		/// <param name="protocolId">the guid identifying the desired protocol which has been declared in protocol descriptor</param>
		/// <returns>a protocol guid to be used for communication or null, if not applicable</returns>
		private string ParentProtocol (IFdtCommunication communication, string protocolId)
		{
			// An empty table gives null. Exactly one declared category is accepted only if it is
			// FSK, wireless or FDT1_2_1_Error. Several categories with an FDT 1.2.1 marker prefer
			// the requested id when it is FDT1_2_1_Error or wireless, then FDT1_2_1_Error, then
			// wireless. Failing that, FSK is used if declared.
			string protocol = null;
			Hashtable protocols = SupportedProtocols (communication);
			
			if (protocolId == null)
			{
				protocolId = string.Empty;
			}
			// Keys in the table are upper case, so the comparisons below match only if
			// GetCategoryGUID returns upper-case text.
			protocolId = protocolId.ToUpper ();
			
			if (protocols.Count > 0)
			{
				if (protocols.Count == 1)
				{
					// FDT 1.2.0 to 1.2,1 conversion
					IEnumerator e = protocols.Keys.GetEnumerator ();
					e.MoveNext ();
					// With a single declared category, the requested id is ignored. Example: a
					// frame declaring only HART_FSK gets FSK even when the stored index asked for
					// wireless.
					if (IsRequiredProtocol (e.Current.ToString ()))
					{
						protocol = e.Current.ToString ();
					}
				} 
				else if (HasFDT_1_2_1_Support (protocols))
				{
					// proper FDT 1.2.1 support
					if (protocols.ContainsKey (protocolId)
                        && ( (protocolId == BaseFunctions.GetCategoryGUID(BUSCATEGORIES.FDT1_2_1_Error) )
                          || (protocolId == BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_WIRELESS) ) ) )
					{
						// Example: with FSK and FDT1_2_1_Error declared and wireless requested,
						// this test fails because wireless is not declared, so FDT1_2_1_Error is
						// chosen next.
						protocol = protocolId;
					}
					else if (protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.FDT1_2_1_Error)))
					{
						//use FDT 1.2.1 error parent category when not required protocol GUIDs are passed
						protocol = BaseFunctions.GetCategoryGUID (BUSCATEGORIES.FDT1_2_1_Error);
					}
					else if (protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_WIRELESS)))
					{
						protocol = BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_WIRELESS);
		            } 
					else 
					{
						protocol = null;
					}
				} 
				else if (protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_FSK)))
				{
					// FDT 1.2.0 compiled DTMS
					protocol = BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_FSK);
				}
				else
				{
					// Reached when several categories are declared, none of them marks FDT 1.2.1,
					// and FSK is absent.
					protocol = null;
				}
			}
			return protocol;
		}

		/// <summary>
		/// determines whether a protocol id is within required protocols: FSK, WIRELESS or FDT 1.2.1 error
		/// </summary>
		/// <param name="protocol">the protocol to check</param>
		/// <returns><seealso langword="true"/> if protocol is within required protocols</returns>
		private bool IsRequiredProtocol (string protocol)
		{
		    // Uses exact string comparison, so the caller must pass the same case as
		    // GetCategoryGUID. ParentProtocol passes upper-cased keys.
		    return    protocol == BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_FSK)
		           || protocol == BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_WIRELESS)
		           || protocol == BaseFunctions.GetCategoryGUID (BUSCATEGORIES.FDT1_2_1_Error);
		}

		/// <summary>
		/// determines wether fdt container is FDT 1.2.1 capable or runs in 1.2.0 mode
		/// </summary>
		/// <param name="protocols">the protocols gathered from Protocol descriptor</param>
		/// <returns><sealso langword="true"/> if protocols contain any variant of the ERROR protocol, indicating FDT 1.2.1 support</returns>
		private bool HasFDT_1_2_1_Support (Hashtable protocols)
		{
		    // Any one of the five categories marks the frame as FDT 1.2.1 capable, and FSK alone
		    // never does. A null table yields false.
		    return    protocols != null
				   && (
						  protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_WIRELESS))
						  || protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.UIP_WIRELESS_CHANNEL_VERIFY))
						  || protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.FDT1_2_1_Error))
						  || protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.WSEC))
						  || protocols.ContainsKey (BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HARTNET_25MW))
					  );
		}
		
		/// <summary>
		/// determines the protocol GUID from the index of a variable enumerator
		/// </summary>
		/// <param name="protocolEnumIndex">index of the selected protocol enumerator entry</param>
		/// <returns>the protocol GUID or null for an unknown index</returns>
		private string ProtocolIndexToId (byte	protocolEnumIndex)
		{
			// Maps 0 to HART_FSK, 1 to HART_WIRELESS and 2 to FDT1_2_1_Error. Any other byte
			// leaves null, which ParentProtocol treats as an empty requested id.
			string protocolId = null;
			switch (protocolEnumIndex)
			{
				case _HartBasicProtocolEnumIndex:
					protocolId = BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_FSK);
					break;
				case _HartWirelessProtocolEnumIndex:
		            protocolId = BaseFunctions.GetCategoryGUID (BUSCATEGORIES.FDT1_2_1_Error);
					break;
				case _HartFskProtocolEnumIndex:
                    protocolId = BaseFunctions.GetCategoryGUID (BUSCATEGORIES.HART_WIRELESS);
                    break;
			}
			return protocolId;
		}

        #region license

        /// <summary>
        /// Accepts every device name.
        /// </summary>
        protected override bool CheckLicense(string strDtmDeviceName)
		{
			// always licensed
			return true;
		}

        protected override void UncheckLicense()
		{
			// nothing to be done
		}

		/// <summary>
		/// Shows the resource text for the refused operation from the __LICENSE section, and
		/// unlisted operations produce no message.
		/// </summary>
		protected override void OperationNotLicensed(LICENSE_OPERATION licenseOperation)
		{
			switch (licenseOperation)
			{
				case LICENSE_OPERATION.OP_START:
					Events.OnErrorMessage(Resource.GetResourceLabel("__LICENSE", "LabelNotLicensedInstantiation"));
					break;
				case LICENSE_OPERATION.OP_SAVE:
					Events.OnErrorMessage(Resource.GetResourceLabel("__LICENSE", "LabelNotLicensedSaveOperation"));
					break;
				case LICENSE_OPERATION.OP_PRINT:
					Events.OnErrorMessage(Resource.GetResourceLabel("__LICENSE", "LabelNotLicensedPrintOperation"));
					break;
				case LICENSE_OPERATION.OP_ONLINE:
					Events.OnErrorMessage(Resource.GetResourceLabel("__LICENSE", "LabelNotLicensedOnlineOperation"));
					break;
				case LICENSE_OPERATION.OP_MODULE:
					Events.OnErrorMessage(Resource.GetResourceLabel("__LICENSE", "LabelNotLicensedModule"));
					break;
				default:
					break;
			};
		}

        #endregion
        /// <summary>
        /// The variable named error carries success, so true means documentation was produced.
        /// Offline (4) builds it from the offline data set without communication. Online (2) and
        /// diagnosis (9) first run a JobOnlineDocumentation synchronously and build the text only
        /// if the run succeeds and the job status is not -1. Any other id returns false and leaves
        /// the ref string as given.
        /// </summary>
        protected override bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
		{
			bool error = false;
            JobOnlineDocumentation job;
            JobOnlineDocumentation jobDiagnosis;

			switch (functionId)
			{
                case _ciFunctionIdOfflineParam:
                    {
                        ((SDKTYPELIBLib.ISDKModule)DeviceDriver).OnFdtPrint(ref strXMLFDTDocumentation);
                        // The text filled by OnFdtPrint is replaced here, so only
                        // CreateDocumentation's result reaches the caller.
                        strXMLFDTDocumentation = CreateDocumentation(DtmDeviceName, _cstrPrintDianavSectionOffline, DATASET.DST_OFFLINE);
                        error = true;
                        break;
                    }
                case _ciFunctionIdOnlineParam:
                    {
                        job = new JobOnlineDocumentation (_delJobExecuter, this);
                        // The connect handler is attached only while the job runs, so a lost
                        // connection during it cancels the up/download. Removing a freshly created
                        // delegate works because delegates compare equal by target and method.
                        m_Comm.OnHandleConnectResponse += new DDFDTFrameWorkComm.delOnHandleConnectResponse (OnHandleConnectResponseInGetDocumentation);
                        error = ((clsInvokeManager)JobManager).RunJob (job, clsInvokeManager.enumSyncWaitMethod.Wait);
                        m_Comm.OnHandleConnectResponse -= new DDFDTFrameWorkComm.delOnHandleConnectResponse (OnHandleConnectResponseInGetDocumentation);
                        
                        if (error)
                        {
                            // A job that ran but ended with status -1 counts as failed, and no
                            // documentation is returned.
                            error = ((int)job.Status != -1);
                        }

                        if (error)
                        {
                            strXMLFDTDocumentation = CreateDocumentation(DtmDeviceName, _cstrPrintDianavSectionOnline, DATASET.DST_ONLINE);
                        }
                        
                        break;
                    }

                case _ciFunctionIdDiagnosis:
                    {
                        jobDiagnosis = new JobOnlineDocumentation(_delJobExecuter, this);
                        // Same sequence as the online branch, differing only in the print section
                        // used.
                        m_Comm.OnHandleConnectResponse += new DDFDTFrameWorkComm.delOnHandleConnectResponse(OnHandleConnectResponseInGetDocumentation);
                        error = ((clsInvokeManager)JobManager).RunJob(jobDiagnosis, clsInvokeManager.enumSyncWaitMethod.Wait);
                        m_Comm.OnHandleConnectResponse -= new DDFDTFrameWorkComm.delOnHandleConnectResponse(OnHandleConnectResponseInGetDocumentation);

                        if (error)
                        {
                            error = ((int)jobDiagnosis.Status != -1);
                        }

                        if (error)
                        {
                            strXMLFDTDocumentation = CreateDocumentation(DtmDeviceName, _cstrPrintDianavSectionDiagnosis, DATASET.DST_ONLINE);
                        }

                        break;
                    }

				default:
				{
					error = false;
					break;
				}
			}

			return error;
		}

		/// <summary>
		/// Adds nothing to the base handling and returns its result unchanged.
		/// </summary>
		protected override bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
		{
			bool bOpenMenu = false;
			bOpenMenu = base.HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall);
            return bOpenMenu;
		}

        /// <summary>
        /// gets the prog id found with a given function id
        /// override this method to determine an ActiveXControl
        /// </summary>
        /// <param name="functionCall">function call</param>
        /// <param name="iFunctionId">id of function</param>
        /// <param name="ProgId">return value</param>
        /// <returns><see langword="true"/> when successful, <see langword="false"/> if unsuccessful</returns>
        protected override bool HandleIDtmActiveXInformation_GetActiveXProgId(
			string functionCall, int iFunctionId, ref string ProgId)
		{
            // The base result is returned, but the ProgId it produced is always overwritten. The
            // about-box id 20002 gets the simple control and every other id gets the GUI
            // container.
            bool retValue = base.HandleIDtmActiveXInformation_GetActiveXProgId(
				functionCall, iFunctionId, ref ProgId);

            if (iFunctionId == _ciFunctionIdAboutBox)
            {
                ProgId = "CWGC7SIMPLE.CWGC7SimpleCtrl.1";
            }
            else
            {
                ProgId = "CWGUICONTAINER.EHLWAV02GUIContainer";
            }

			return retValue;
		}

        /// <summary>
        /// gets the guid found with a given function id
        /// override this method to determine an ActiveXControl
        /// </summary>
        /// <param name="functionCall">function call</param>
        /// <param name="iFunctionId">id of function</param>
        /// <param name="Guid">return value</param>
        /// <returns><see langword="true"/> when successful, <see langword="false"/> if unsuccessful</returns>
        protected override bool HandleIDtmActiveXInformation_GetActiveXGuid(
			string functionCall, int iFunctionId, ref string Guid)
		{
          	// Mirrors the ProgId lookup above, with the about-box id getting its own GUID and all
          	// other ids the container GUID. Each GUID goes with the ProgId chosen for the same id.
          	bool retValue = base.HandleIDtmActiveXInformation_GetActiveXGuid(
				functionCall, iFunctionId, ref Guid);

            if (iFunctionId == _ciFunctionIdAboutBox)
            {
                Guid = "B932E95E-6DD2-40E5-954B-52334E79E75F";
            }
            else
            {
                Guid = "16C1B640-475C-47A3-B224-46ABF3B2DB32";
            }

			return retValue;
		}

		#endregion

		/// <summary>
        /// method for calling upload from device 
        /// executed in its own thread to avoid deadlock
        /// </summary>
        /// <param name="o">CallUpDownloadContainer - object to specify action</param>
        private static void execPerformOnlinePrint(object o)
        {
            // Expects a CallUpDownloadContainer whose m_o is the DTM, and any other argument does
            // nothing and raises no finished event. The upload result chooses between printing
            // with function id 2 and an error message. Either way, the invoke id is reported
            // finished with that result.
            CallUpDownloadContainer container = o as CallUpDownloadContainer;
            if (container != null)
            {
                bool bRes = ((IDriverManagement)(container.m_o as CWGenericBase.DDGatewayDTM).DeviceDriver)
                    .PerformUploadFromDevice(false);
                if (bRes)
                {
                    (container.m_o as CWGenericBase.CWBaseDTM).Events.OnPrint(_ciFunctionIdOnlineParam);
                    (container.m_o as CWGenericBase.CWBaseDTM).Events.OnInvokedFunctionFinished(container.m_invokeID, true);
				}
                else
                {
                    (container.m_o as CWGenericBase.CWBaseDTM).Events.OnErrorMessage("Error while uploading data from device");
                    (container.m_o as CWGenericBase.CWBaseDTM).Events.OnInvokedFunctionFinished(container.m_invokeID, false);
				}
			}
		}

        /// <summary>
        /// method for calling upload from device 
        /// executed in its own thread to avoid deadlock
        /// </summary>
        /// <param name="o">CallExportContainer - object to specify action</param>
	    private static void execPerformOnlineExport(object o)
        {
            // Performs the same upload as execPerformOnlinePrint. On success, the online print
            // section is browsed into a TextExport writing to m_strFileName, which is released
            // before finishing is reported.
            CallExportContainer container = o as CallExportContainer;
            if (container != null)
			{
	            bool bRes = ((IDriverManagement)((container.m_DTMModule) as CWGenericBase.DDGatewayDTM).DeviceDriver)
	                .PerformUploadFromDevice(false);
	            if (bRes)
	            {
	                TextExport testExport = new TextExport(container.m_strFileName, container.m_DTMModule);
					container.m_DTMModule.BOModule.BrowseModule("standardModuleOnlinePrint",
						DATASET.DST_ONLINE, testExport);
	                testExport.Release();

	                container.m_DTMModule.Events.OnInvokedFunctionFinished(container.m_invokeID, true);
				}
                else
                {
                    container.m_DTMModule.Events.OnErrorMessage("Error while uploading data from device");
                    container.m_DTMModule.Events.OnInvokedFunctionFinished(container.m_invokeID, false);
				}
			}
		}

		public bool DtmRunsInDeviceCareFrame()
		{

			// True only when the container exposes the auto-license interface and returns an id
			// that, lower-cased, equals _DeviceCareFrameId. An exception or a missing interface
			// gives an empty string and thus false.
			string frameId = GetFrameId();
			bool runsInDeviceCareFrame =  frameId == _DeviceCareFrameId;
			return runsInDeviceCareFrame;
		}

		private string GetFrameId()
		{
			string strFrameId = "";
			try
			{
				// A container that does not implement the interface leaves the empty string in
				// place.
				LANLAVAN.C4DC.Interop.IAutoLicenseDTM autoLicenseDTMInterface = this.FdtContainer as LANLAVAN.C4DC.Interop.IAutoLicenseDTM;
				if (autoLicenseDTMInterface != null)
				{
					strFrameId = autoLicenseDTMInterface.GetFrameId();
					if (strFrameId != null) 
					{
						// Lower-cased with the invariant culture, so the comparison with the
						// lower-case constant does not depend on the current culture.
						strFrameId =  strFrameId.ToLower(CultureInfo.InvariantCulture);
					} 
				}
			}
			catch (Exception)
			{
			}
			return strFrameId;
		}


        /// <summary>
        /// Attached only around documentation jobs, where a disconnect cancels the pending
        /// up/download through the driver.
        /// </summary>
        private void OnHandleConnectResponseInGetDocumentation(bool bConnect)
        {
            if (!bConnect)
            {
                ((IDriverManagement)DeviceDriver).CancelUpDownload();
            }
        }


		/// <summary>
		/// A change in _htOpenFunctions membership triggers one recalculation, and repeated open or
		/// close notices for the same id are ignored. Ids 33 and 34 start or stop publishing the
		/// address lists regardless of what the membership check found.
		/// </summary>
		private void OnActiveXChanged(bool bOpened, int functionId, string instanceId, int nInstances)
		{
			if (bOpened)
			{
				if (!_htOpenFunctions.Contains(functionId))
				{
					_htOpenFunctions.Add(functionId, null);
					RecalculateFunctions(true);
				}
			}
			else
			{
				if (_htOpenFunctions.Contains(functionId))
				{
					_htOpenFunctions.Remove(functionId);
					RecalculateFunctions(true);
				}
			}

			switch (functionId)
			{
				case _ciFunctionIdSetDTMAddress:
					if (bOpened)
					{
						CreateChildDTMList();
					}
					else
					{
						StopCreatingChildDTMList();
					}
					break;
				case _ciFunctionIdSetDeviceAddress:
					if (bOpened)
					{
                        CreateChildDTMAndDeviceList();
					}
					else
					{
						StopCreatingChildDTMAndDeviceList();
					}
					break;
			}
		}

        /// <summary>
        /// The connection is requested first and the DTM list is written to AddressData, then
        /// copied to DeviceAddressData. Only then does observing start, and its initial value
        /// becomes the baseline that OnDeviceAddressDataUpdate ignores.
        /// </summary>
        internal void CreateChildDTMAndDeviceList()
		{
            CommModule.ConnectRequest();

            CreateChildDTMList();
            string value = ReadVariableStringValue(_cstrVarNameAddressData);
            WriteValueToVariable(_cstrVarNameDeviceAddressData, value);
            _strValueDeviceAddressDataUpdate = StartObservingStringValue(_cstrVarNameDeviceAddressDataUpdate, new tObserverCallBack(OnDeviceAddressDataUpdate), eOnOfflineIdx.ONLINE);
		}
        private void StopCreatingChildDTMAndDeviceList()
        {
            StopObservingStringValue(_cstrVarNameDeviceAddressDataUpdate, new tObserverCallBack(OnDeviceAddressDataUpdate));
		}

        /// <summary>
        /// Builds a fresh list from the child DTMs of this channel, such as
        /// &lt;Devices&gt;&lt;Device systemtag="T1" name=".." address=".."
        /// tag=".."/&gt;&lt;/Devices&gt;. It writes the list to AddressData and starts observing
        /// AddressDataUpdate, keeping the current value as baseline.
        /// </summary>
        private void CreateChildDTMList()
        {
            string[] childNodes = null;

            // create document
            XmlDocument xmlDoc = new XmlDocument();
            // Empty encoding and standalone arguments leave those parts out, giving <?xml
            // version="1.0"?>.
            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration ("1.0", "", "");
            xmlDoc.AppendChild (xmlDeclaration);

            XmlElement deviceList = xmlDoc.CreateElement (_cstrELEMENT_DEVICES);
            xmlDoc.AppendChild (deviceList);
            
            // Fills childNodes with the system tags of the DTMs under this channel, and each tag
            // becomes one Device element.
            Topology.GetChildNodes(SystemTag, Channel(_cstrChannelName).ChannelPath, ref childNodes);

            foreach (string childNode in childNodes)
            {
                XmlElement device = GetDTMInfo (xmlDoc, childNode);
                deviceList.AppendChild (device);
			}
            WriteValueToVariable(_cstrVarNameAddressData, xmlDoc.InnerXml);
            _strValueAddressDataUpdate = StartObservingStringValue(_cstrVarNameAddressDataUpdate, new tObserverCallBack(OnAddressDataUpdate), eOnOfflineIdx.ONLINE);
        }
        private void StopCreatingChildDTMList()
        {
            StopObservingStringValue(_cstrVarNameAddressDataUpdate, new tObserverCallBack(OnAddressDataUpdate));
        }

        /// <summary>
        /// Counts children under the same channel path, treating a null result as zero.
        /// </summary>
        internal int NumberChildDTMs()
        {
            int iChildren = 0;
            string[] childNodes = null;
            Topology.GetChildNodes(SystemTag, Channel(_cstrChannelName).ChannelPath, ref childNodes);
            if (childNodes != null)
                iChildren = childNodes.Length;
            return iChildren;
        }

        /// <summary>
        /// Appends one Device element to the stored list. An empty AddressData adds nothing, so the
        /// list must first have been created by CreateChildDTMList.
        /// </summary>
        internal void AddChildDTMToList(string strSystemTag)
        {
            string strValue = ReadVariableStringValue(_cstrVarNameAddressData);
            if (strValue.Trim() != string.Empty)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strValue);
                XmlNode deviceList = xmlDoc.SelectSingleNode("//Devices");
                deviceList.AppendChild (GetDTMInfo(xmlDoc, strSystemTag));
                WriteValueToVariable(_cstrVarNameAddressData, xmlDoc.InnerXml);
            }
        }

        /// <summary>
        /// Removes the Device element whose systemtag matches. The tag is placed between double
        /// quotes in the XPath, so a tag containing a double quote cannot match. An empty
        /// AddressData leaves everything unchanged.
        /// </summary>
        internal void RemoveChildDTMFromList(string strSystemTag)
        {
            string strValue = ReadVariableStringValue(_cstrVarNameAddressData);
            if (strValue.Trim() != string.Empty)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strValue);
				XmlNode deviceList = xmlDoc.SelectSingleNode("//Devices");
				XmlNode device = xmlDoc.SelectSingleNode("//Devices/Device[@systemtag=\"" + strSystemTag + "\"]");
				deviceList.RemoveChild(device);
                WriteValueToVariable(_cstrVarNameAddressData, xmlDoc.InnerXml);
            }
        }

        /// <summary>
        /// Always returns a Device element, with attributes filled only if the topology knows the
        /// system tag. An exception while reading the child's parameters is swallowed, leaving the
        /// attributes set so far. An obtained DTM is released in every case.
        /// </summary>
        private XmlElement GetDTMInfo(XmlDocument xmlDocument, string strSystemTag)
        {
            XmlElement xmlDevice = xmlDocument.CreateElement(_cstrELEMENT_DEVICE);
            IDtm dtm = Topology.GetDtmForSystemTag(strSystemTag);
            if (dtm != null)
            {
                try
                {
                    IDtmParameter dtmParameter = dtm as IDtmParameter;
                    XmlParameters xmlParameter = new XmlParameters(dtmParameter.GetParameters("FDT"), Tracer, XMLSchemaPath, DtmDataPath);
                    xmlDevice.SetAttribute(_cstrATTR_SYSTEMTAG, strSystemTag);
                    xmlDevice.SetAttribute(_cstrATTR_NAME, xmlParameter.DeviceType.VersionInformation.Name);
                    xmlDevice.SetAttribute(_cstrATTR_ADDRESS, xmlParameter.SlaveAddress);
                    // The tag attribute starts as the FDT tag and is overwritten below by the
                    // longTag string when the HART extension carries one.
                    xmlDevice.SetAttribute(_cstrATTR_TAG, xmlParameter.FDTTag);

                    // read device tag
                    // 1st load xml doc
                    XmlSeeker seeker = new XmlSeeker(dtmParameter.GetParameters("FDT"));

                    // 2nd select FDTExtension element
                    XmlElement xmlFDTExtension = seeker.SelectSingleNode(_FdtHartExtensionPath) as XmlElement;
                    if (xmlFDTExtension != null)
                    {
						// Searches by local name and the FDT data types namespace URI, so the
						// prefix used in the child's XML does not matter.
						XmlNodeList dtmVarNodeList = xmlFDTExtension.GetElementsByTagName("DtmVariable", "x-schema:FDTDataTypesSchema.xml");
                        foreach (XmlElement dtmVarEle in dtmVarNodeList)
                        {
                            // find longTag variable element
                            if (dtmVarEle.HasAttribute("name"))
                            {
                                // extract long tag value
                                XmlNodeList nodeList = null;
                                switch (dtmVarEle.Attributes["name"].Value)
                                {
                                    case "longTag":
										nodeList = dtmVarEle.GetElementsByTagName ("StringData", "x-schema:FDTDataTypesSchema.xml");
										if (nodeList != null && nodeList.Count > 0)
										{
                                            // Only the first StringData of longTag is used. It
                                            // replaces the FDT tag set above because "tag" is the
                                            // same attribute name as _cstrATTR_TAG.
                                            xmlDevice.SetAttribute ("tag", ((XmlElement)nodeList[0]).GetAttribute ("string"));                                            
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
                Topology.ReleaseDtmForSystemTag(strSystemTag);
            }
            return xmlDevice;
        }

		internal void WriteValueToVariable(string varId, object valueToWrite)
		{
			// Writes to the online data set without a callback and discards whether the variable
			// was found.
			WriteValueToVariable(varId, eOnOfflineIdx.ONLINE, valueToWrite, null);
		}

		/// <summary>
		/// Returns true once the write was issued, and false when the name has no TLO id or no
		/// VALUE attribute.
		/// </summary>
		internal bool WriteValueToVariable(string varId, eOnOfflineIdx onOffline, object valueToWrite, tSetValueCallBack callBack)
		{
			bool bRetVal = false;
			short sTLOId = ((IAttributeIDTable)DeviceDriver).GetTLOId(varId);

			if (sTLOId != 0)
			{
				int lAttr = ((IAttributeIDTable)DeviceDriver).GetTLOAttributeId(sTLOId, (short)SimpleObserveAttributes.VALUE);
				if (lAttr != 0)
				{
					((IControlManagement)DeviceDriver).ValueMenuItemSetValue(lAttr, onOffline, valueToWrite, callBack);
					bRetVal = true;
				}
			}
			return bRetVal;
		}

		/// <summary>
		/// Returns an empty string when the variable is unknown or its value does not implement
		/// IParamValueString.
		/// </summary>
		internal string ReadVariableStringValue(string strVarName)
		{
			string strValue = String.Empty;
			object objectValue = ReadVariableValue(strVarName);
			if ((objectValue != null) && (objectValue is IParamValueString))
			{
				IParamValueString paramValueString = (IParamValueString)objectValue;
				strValue = paramValueString.GetValueString();
			}
			return strValue;
		}

		/// <summary>
		/// Returns 0 when the variable is missing or is not a one-byte unsigned value. For the
		/// active protocol, this 0 maps to HART_FSK.
		/// </summary>
		internal byte ReadVariableUInt1Value (string variableName)
		{
			byte value = 0;
			IAttributeValueBase valueBase = ReadVariableValue (variableName);
			if (valueBase is IAttrValueUnsignedInteger1)
			{
				value = ((IAttrValueUnsignedInteger1)valueBase).GetValue();
			}
			return value;
		}

		/// <summary>
		/// Stores the returned attribute id as a function-label key. Hashtable.Add throws on a
		/// repeat, including a second label that resolves to 0.
		/// </summary>
		private void StartFunctionIdObservingLabel(string labelId)
		{
			_htFunctionIdLabelIds.Add(StartObservingLabel(labelId), null);
		}

		/// <summary>
		/// Observes attribute 0 of the label's TLO with OnLabelUpdate as callback. The text is
		/// cached only if the current value is a string id, but the id is returned either way, and
		/// it is 0 for an unknown label.
		/// </summary>
		private int StartObservingLabel(string labelId)
		{
			int attributeID = 0;
			IAttributeValueBase attributeValue = StartAttributeObserving(labelId, new tObserverCallBack(OnLabelUpdate), eOnOfflineIdx.ONLINE, 0, out attributeID);
			if ((attributeValue != null) && (attributeValue is IAttrValueStringId))
			{
				IAttrValueStringId attrvaluestringId = (IAttrValueStringId)attributeValue;
				_htLabels.Add(attributeID, attrvaluestringId.GetValueString());
				_htAttrIds.Add(labelId, attributeID);
			}
			return attributeID;
		}

		/// <summary>
		/// Uses attribute 0 like StartObservingLabel, so it stops that same observation.
		/// </summary>
		void StopObservingLabel(string labelId)
		{
			int attributeID = GetAttribute(labelId, 0);
			if (attributeID != 0)
			{
				((ISimpleObserve)DeviceDriver).StopObserve(attributeID, eOnOfflineIdx.ONLINE, new tObserverCallBack(OnLabelUpdate));
			}
		}

		/// <summary>
		/// Looks up the label id to get the attribute id, then the attribute id to get the cached
		/// text. A miss at either step gives an empty string.
		/// </summary>
		public string GetLabel(string labelId)
		{
			string label = string.Empty;
			if (_htAttrIds.ContainsKey(labelId))
			{
				int attributeID = Convert.ToInt32(_htAttrIds[labelId]);
				if (_htLabels.ContainsKey(attributeID))
				{
					label = _htLabels[attributeID].ToString();
				}
			}
			return label;
		}

		/// <summary>
		/// Returns the value current when observing begins, or an empty string. The address list
		/// methods keep it as the baseline for change detection.
		/// </summary>
		internal string StartObservingStringValue(string strVarName, tObserverCallBack Callback, eOnOfflineIdx onoffline)
		{
			string strValue = string.Empty;
			IAttributeValueBase attrValue = StartAttributeObserving(strVarName, Callback, onoffline, (short)SimpleObserveAttributes.VALUE, out var attributeID);
			if ((attrValue != null) && (attrValue is IParamValueString))
			{
				IParamValueString paramValueString = (IParamValueString)attrValue;
				strValue = paramValueString.GetValueString();
			}
			return strValue;
		}

		/// <summary>
		/// Stops the online observation, whatever data set it was started on.
		/// </summary>
		private void StopObservingStringValue(string varName, tObserverCallBack Callback)
		{
			int iAttrID = GetAttribute(varName, (short)SimpleObserveAttributes.VALUE);
			if (iAttrID != 0)
			{
				IDeviceDriver deviceDriver = DeviceDriver;
				if (deviceDriver != null)
				{
					((ISimpleObserve)deviceDriver).StopObserve(iAttrID, eOnOfflineIdx.ONLINE, Callback);
				}
			}
		}

		/// <summary>
		/// When the variable or attribute cannot be resolved, iAttrID is 0 and the result is null.
		/// The flags StartObserve returns are not used.
		/// </summary>
		private IAttributeValueBase StartAttributeObserving(string strVarName, tObserverCallBack Callback, eOnOfflineIdx onoffline, short attrType, out int iAttrID)
		{
			IAttributeValueBase attrValue = null;
			iAttrID = GetAttribute(strVarName, attrType);
			if (iAttrID != 0)
			{
				attrValue = ((ISimpleObserve)DeviceDriver).StartObserve(iAttrID, onoffline, Callback,
					out tAttributeFlags attrFlags, out tParamFlags paramFlags);
			}
			return attrValue;
		}

		/// <summary>
		/// Triggers a one-shot read of the online VALUE attribute instead of keeping an observer,
		/// and returns null when the variable is unknown.
		/// </summary>
		internal IAttributeValueBase ReadVariableValue(string variableName)
		{
			IAttributeValueBase attrValue = null;
			int iAttrID = GetAttribute(variableName, (short) SimpleObserveAttributes.VALUE);
			if (iAttrID != 0)
			{
				attrValue = ((ISimpleObserve)DeviceDriver).TriggerObserve(iAttrID, eOnOfflineIdx.ONLINE,
					out tAttributeFlags attrFlags, out tParamFlags paramFlags);
			}
			return attrValue;
		}

		/// <summary>
		/// Resolves the name to a TLO id and then to an attribute id. The result is 0 when either
		/// step fails or the driver is null, and callers check for 0 before using it.
		/// </summary>
		private int GetAttribute(string variableName, short attr)
		{
			int iAttrID = 0;
			IDeviceDriver deviceDriver = DeviceDriver;
			if (deviceDriver != null)
			{
				short sTLOID = ((IAttributeIDTable)deviceDriver).GetTLOId(variableName);
				if (sTLOID != 0)
				{
					iAttrID = ((IAttributeIDTable)deviceDriver).GetTLOAttributeId(sTLOID, attr);
				}
			}
			return iAttrID;
		}

		/// <summary>
		/// Updates only attributes already cached in _htLabels. A changed function label is not
		/// recalculated inline; instead a JobRecalculateFunctions is queued, and ExecuteJob later
		/// calls RecalculateFunctions.
		/// </summary>
		private void OnLabelUpdate( IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
		{
			if (_htLabels.ContainsKey(Attr) && (pValue is IAttrValueStringId))
			{
				_htLabels[Attr] = ((IAttrValueStringId)pValue).GetValueString();
				if (_htFunctionIdLabelIds.ContainsKey(Attr))
				{
					((clsInvokeManager)JobManager).QueueJob(new JobRecalculateFunctions(_delJobExecuter));
				}
			}
		}

        /// <summary>
        /// Ignores values equal to the last one seen. The new value is remembered only after
        /// OnAddressDataUpdateChanged returns, so if applying it throws, the same value is
        /// processed again on the next notice.
        /// </summary>
        public void OnAddressDataUpdate(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            if ((pValue != null) && (pValue is IParamValueString))
            {
                IParamValueString paramValueString = (IParamValueString)pValue;
                string strValue = paramValueString.GetValueString();
                if (strValue != _strValueAddressDataUpdate)
                {
                    OnAddressDataUpdateChanged(strValue);
                    _strValueAddressDataUpdate = strValue;
                }
            }
        }

        /// <summary>
        /// For each Device element, the DTM named by systemtag gets its FDT tag and slave address
        /// replaced by newTag and newAddress, and its parameters are written back. Each element
        /// must carry systemtag, newTag and newAddress, because a missing attribute raises. Unknown
        /// system tags are skipped.
        /// </summary>
        public void OnAddressDataUpdateChanged(string strNewValue)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(strNewValue);
            XmlNodeList deviceNodes = xmlDoc.SelectNodes("//Device");
            foreach (XmlNode deviceNode in deviceNodes)
            {
                string strSystemTag = deviceNode.Attributes[_cstrATTR_SYSTEMTAG].Value;
                IDtm dtm = Topology.GetDtmForSystemTag(strSystemTag);
                if (dtm != null)
                {
                    IDtmParameter dtmParameter = dtm as IDtmParameter;
                    if (dtmParameter != null)
                    {
                        XmlParameters xmlParameter = new XmlParameters(dtmParameter.GetParameters("FDT"), Tracer, XMLSchemaPath, DtmDataPath);
                        xmlParameter.FDTTag = deviceNode.Attributes[_cstrATTR_NEWTAG].Value;
                        xmlParameter.SlaveAddress = deviceNode.Attributes[_cstrATTR_NEWADDRESS].Value;
                        dtmParameter.SetParameters("FDT", xmlParameter.XmlDocument.InnerXml);
                    }
                    // Released for every DTM obtained, even one that is not an IDtmParameter.
                    Topology.ReleaseDtmForSystemTag(strSystemTag);
                }
            }
        }

        public void OnConnectionTypeUpdate(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            // Only notices on the online data set recalculate functions.
            if (enStatus == eOnOfflineIdx.ONLINE)
            {
                RecalculateFunctions(true);
            }
        }

        /// <summary>
        /// For each device whose address changed, sends command 7 in 77 to read its loop
        /// configuration and queues the matching command 6 in 77 for OnTransactionResponse. The new
        /// value is remembered before parsing, so a value that fails to load is not retried.
        /// </summary>
        public void OnDeviceAddressDataUpdate(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            if ((pValue != null) && (pValue is IParamValueString))
            {
                IParamValueString paramValueString = (IParamValueString)pValue;
                string strValue = paramValueString.GetValueString();

                if (strValue != _strValueDeviceAddressDataUpdate)
                {
                    XmlDocument xmlDoc = null;
                    XmlNodeList deviceNodes = null;

                    _strValueDeviceAddressDataUpdate = strValue;

                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(strValue);
                    deviceNodes = xmlDoc.SelectNodes("//Device");

                    if (deviceNodes != null)
                    {
                        byte channel = 0;
                        byte ioCard = 0; 
                        byte[] longaddress = null;
                        bool bRes = true;

                        byte oldAddress = 0;         // unique poll address, expected as 0x00 to 0x03
                        byte newAddress = 0;         // desired address
                        byte preamble = 0;
                        string strLongAddress = "";
                        byte[] abyCmd = null;

                        foreach (XmlElement deviceNode in deviceNodes)
                        {
                            // Each check below runs only while bRes holds, and the first missing
                            // or unparsable value skips the device. Address, newAddress and
                            // preamble are converted outside try blocks, so a value such as "256"
                            // raises OverflowException out of the callback.
                            bRes = true;

                            if (bRes)
                            {
                                if (deviceNode.HasAttribute(_cstrATTR_ADDRESS))
                                {
                                    oldAddress = Convert.ToByte(deviceNode.Attributes[_cstrATTR_ADDRESS].Value);
                                }
                                else
                                {
                                    bRes = false;
                                }
                            }
                            if (bRes)
                            {
                                if (deviceNode.HasAttribute(_cstrATTR_NEWADDRESS))
                                {
                                    newAddress = Convert.ToByte(deviceNode.Attributes[_cstrATTR_NEWADDRESS].Value);
                                }
                                else
                                {
                                    bRes = false;
                                }
                            }
                            // Devices whose address is unchanged are skipped without sending
                            // anything, for example address 2 with newAddress 2.
                            if (bRes)
                            {
                                // address changed?
                                bRes = (oldAddress != newAddress);
                            }
                            if (bRes)
                            {
                                if (deviceNode.HasAttribute(_cstrATTR_CHANNEL))
                                {
                                    try
                                    {
                                        channel = Convert.ToByte(deviceNode.Attributes[_cstrATTR_CHANNEL].Value);
                                    }
                                    catch
                                    {
                                        bRes = false;
                                    }
                                }
                                else
                                {
                                    bRes = false;
                                }
                            }
                            if (bRes)
                            {
                                if (deviceNode.HasAttribute(_cstrATTR_PREAMBLE))
                                {
                                    preamble = Convert.ToByte(deviceNode.Attributes[_cstrATTR_PREAMBLE].Value);
                                }
                                else
                                {
                                    bRes = false;
                                }
                            }

                            if (bRes)
                            {
                                if (deviceNode.HasAttribute(_cstrATTR_IOCARD))
                                {
                                    try
                                    {
                                        ioCard = Convert.ToByte(deviceNode.Attributes[_cstrATTR_IOCARD].Value);
                                    }
                                    catch
                                    {
                                        bRes = false;
                                    }
                                }
                                else
                                {
                                    bRes = false;
                                }
                            }
                            if (bRes)
                            {
                                if (deviceNode.HasAttribute(_cstrATTR_LONGADDRESS))
                                {
                                    strLongAddress = deviceNode.Attributes[_cstrATTR_LONGADDRESS].Value;
                                }
                                else
                                {
                                    bRes = false;
                                }
                                if (bRes)
                                {
                                    try
                                    {
                                        // The request copies long address bytes 0 to 4, so the
                                        // string must convert to at least five bytes or building
                                        // the request throws.
                                        longaddress = Components.ConvertStringToByteArray(strLongAddress);
                                    }
                                    catch
                                    {
                                        bRes = false;
                                    }
                                }
                            }
                            
                            // Example: iocard 2, channel 1, preamble 128, address 0, newAddress 3
                            // and long address bytes L0..L4 give the command 7 request
                            // 2,1,128,0x82,L0..L4,7,0. The queued command 6 request becomes
                            // 2,1,128,0x82,L0..L4,6,2,3,0, and its last byte is filled with the
                            // loop configuration mask later.
                            if (bRes)
                            {
                                // off to command 7 in 77
                                abyCmd = new byte[11];
                                abyCmd[0] = ioCard;         // master address
                                abyCmd[1] = channel;        // subdevice address 0x00 to 0x0f
                                abyCmd[2] = preamble;
                                abyCmd[3] = _ciDelimiterLongFrame; // delimiter
                                abyCmd[4] = longaddress[0];
                                abyCmd[5] = longaddress[1];
                                abyCmd[6] = longaddress[2];
                                abyCmd[7] = longaddress[3];
                                abyCmd[8] = longaddress[4];
                                abyCmd[9] = _ciCmdReadLoopConfiguration; 
                                abyCmd[10] = 0;             // request length

                                // off to command 6
                                // cache those, one request for each device
                                this._abyCmdShortAddress = new byte[13];
                                // The array is enqueued before it is filled. The queue holds the
                                // reference, so the writes below reach the queued request, in the
                                // same order as the command 7 requests.
                                this._qCmdShortAddress.Enqueue(this._abyCmdShortAddress);
                                this._abyCmdShortAddress[0] = ioCard;
                                this._abyCmdShortAddress[1] = channel;
                                this._abyCmdShortAddress[2] = preamble;
                                this._abyCmdShortAddress[3] = _ciDelimiterLongFrame; // delimiter
                                this._abyCmdShortAddress[4] = longaddress[0];
                                this._abyCmdShortAddress[5] = longaddress[1];
                                this._abyCmdShortAddress[6] = longaddress[2];
                                this._abyCmdShortAddress[7] = longaddress[3];
                                this._abyCmdShortAddress[8] = longaddress[4];
                                this._abyCmdShortAddress[9] = _ciCmdWritePollingAddress;    // command 6
                                this._abyCmdShortAddress[10] = 2;           // request length
                                this._abyCmdShortAddress[11] = newAddress;
                                this._abyCmdShortAddress[12] = 0;           // lcr

                                // ---
                                // prepare extra new round of command 7 afterwards
                                this._bCommand7Response = true;

                                // off to command 77 to read loop configuration
                                if (!((DDFDTFrameWorkComm)CommModule).HARTAddTransaction(_ciSubDeviceCmd, abyCmd, this))
                                {
                                    // A refused transaction ends the loop, so later devices in
                                    // this value are not processed.
                                    break;
                                }

                            }
                        }
                    }
                }
            }
        }

		#region IAsyncJobExecuter Members

        /// <summary>
        /// Called when a queued job is executed from the job manager thread.
        /// </summary>
        /// <param name="uAsyncJob"></param>
        /// <param name="bSynchronous"></param>
        private bool ExecuteJob( clsAsyncJob uAsyncJob, bool bSynchronous)
        {
          // Dispatches on the exact job type, and any other type returns false.
          bool bRetVal = false;

            if (uAsyncJob.GetType() == typeof(JobOnlineDocumentation))
            {
                bRetVal =((JobOnlineDocumentation)uAsyncJob).ExecuteStep();
            }
            else if (uAsyncJob.GetType() == typeof(JobRecalculateFunctions))
            {
                RecalculateFunctions(true);
                bRetVal = true;
            }

            return bRetVal;
        }

		#endregion

		#region IHARTTransactionCallback Members

		/// <summary>
		/// Block state changes need no handling here.
		/// </summary>
		public void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState) {}

		public void OnTransactionResponse(BaseTransactionInfo TInfo)
		{
			// Responses that are not HART transaction info are ignored.
			HARTTransactionInfo hTInfo = TInfo as HARTTransactionInfo;
			// Only a successful command 77 response of at least 12 bytes (_ciCmd77MinRspLen) that
			// arrives while _bCommand7Response is set counts as the command 7 answer of the first
			// device still waiting. The flag is cleared once no device waits, before the last
			// command 6 request is queued. That request's own response also reaches this callback,
			// so without the clear it would be read as another command 7 answer. A response that
			// fails any of these checks leaves the flag set.
			if ((hTInfo != null) && (hTInfo.CommError == CW_RESPONSE.RESP_RECEIVED) && (hTInfo.CommandResponse == 0) &&
				(hTInfo.DataResponse.Length >= 12) && this._bCommand7Response)
			{
				// was response of command 7 in command 77
				// No need to check if it is actually command 7 within command 77 response as we triggered that transaction by
				// ourselves and call for verification only one time.
				this._abyCmdShortAddress = (byte[])this._qCmdShortAddress.Dequeue();
				this._bCommand7Response = this._qCmdShortAddress.Count > 0;
				// when command 77 finished regular and the response contains the LCM of the device
				if ((hTInfo.DataResponse [_ciCmd77RspOffsRC] == 0) && 
					(hTInfo.DataResponse.Length >= _ciCmd7in77RspLen))
				{
					// Example: a 14-byte response whose byte 11 is 0 copies response byte 13 into
					// request byte 12 and sends the 13-byte command 6 request.
					this._abyCmdShortAddress[_ciCmd6in77ReqOffsLCM] = hTInfo.DataResponse [_ciCmd7in77RspOffsLCM];
					((DDFDTFrameWorkComm)CommModule).HARTAddTransaction (_ciSubDeviceCmd, this._abyCmdShortAddress, this);
				}
				else
				{
					//create command 6 in 77 without lcr
					byte[] abyCmd = new byte[12];

					//one byte shorter than before
					for (int i = 0; i < 12; i++)
					{
						// Bytes 0 to 11 keep the frame, command 6 and the new address. The loop
						// configuration byte at 12 is dropped and the length at byte 10 becomes 1,
						// giving a 12-byte request.
						abyCmd [i] = this._abyCmdShortAddress[i];
					}
					//change request length from two to one 
					abyCmd[_ciCmd77ReqOffsLen] = 1;
					((DDFDTFrameWorkComm)CommModule).HARTAddTransaction (_ciSubDeviceCmd, abyCmd, this);
				}
			}
		}

		#endregion

        /// <summary>
        /// returns the xml string to identify the device
        /// </summary>
        /// <param name="request"></param>
        /// <param name="protocolId"></param>
        /// <returns>the xml string for identification</returns>
		protected override string HandleIDtmInformation2_GetDeviceIdentificationInformation(string request, string protocolId)
		{
            // FDT1_2_1_Error selects the wireless bus type name and the extended schema.
            // HART_WIRELESS keeps the HART_FSK bus type name but also uses the extended schema.
            // Any other id is replaced by the HART_FSK GUID and answered with the FSK schema, and
            // a null protocolId throws at ToUpper.
            string bustype = DDFDTFrameWorkMain._HartFskBusProtocolIdName;
            if (protocolId.ToUpper() == BaseFunctions.GetCategoryGUID(ZenbeFen.BaseDefinitions.BUSCATEGORIES.FDT1_2_1_Error))
            {
                // use the wireless bus type name
                bustype = DDFDTFrameWorkMain._HartWirelessBusProtocolIdName;
            }
			else if (protocolId.ToUpper() != ZenbeFen.BaseDefinitions.BaseFunctions.GetCategoryGUID(ZenbeFen.BaseDefinitions.BUSCATEGORIES.HART_WIRELESS))
			{
				//don't allow any other busCategories
				protocolId = ZenbeFen.BaseDefinitions.BaseFunctions.GetCategoryGUID(ZenbeFen.BaseDefinitions.BUSCATEGORIES.HART_FSK);
            }

            // create a identification answer for FSK-HART
            string str = null;
			// For FDT1_2_1_Error, the caller's protocolId is kept as passed, so this comparison
			// sends it to the extended-schema branch.
			if (protocolId == ZenbeFen.BaseDefinitions.BaseFunctions.GetCategoryGUID(ZenbeFen.BaseDefinitions.BUSCATEGORIES.HART_FSK))
            {

            // The FSK answer declares the busCategory passed in and a fixed hardware revision of
            // 2. The extended answer below matches hardware revision 2 or 3 by regular expression.
            str = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
				  "<FDT xmlns=\"x-schema:FDTHARTDeviceTypeIdentSchema.xml\"" + 
				  "     xmlns:hartident=\"x-schema:FDTHARTIdentSchema.xml\"" + 
				  "     xmlns:ident=\"x-schema:DTMIdentSchema.xml\"" + 
				  "     xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\" >" + 
				  "   <DeviceIdentifications busCategory=\"" + protocolId + "\" >" + 
				  "     <DeviceIdentification hartident:idDTMSupportLevel=\"specificSupport\" >" + 
				  "       <IdBusProtocol hartident:busProtocol=\"" + bustype + "\" /> " + 
				  "       <IdBusProtocolVersion hartident:universalCommandRevisionLevel=\"7\" />" + 
				  "       <IdManufacturer hartident:manufacturerIdentificationCode=\"17\"/>" + 
				  "       <IdTypeID>" + 
				  "         <hartident:RegExpr match=\"(240|4592)\" />" + 		// = 11110000b
				  "       </IdTypeID>" +
				  "       <IdSoftwareRevision>" + 
				  "         <hartident:RegExpr match=\".*\" />" + 
				  "       </IdSoftwareRevision>" + 
				  "       <IdHardwareRevision hartident:hardwareRevision=\"2\"/>" + 
				  "       <DeviceCommandRevisionLevel/>" + 
				  "       <DeviceFlag/>" + 
				  "     </DeviceIdentification>" + 
				  "  </DeviceIdentifications>" +
				  "</FDT>";
			} 
			else
			{
				str = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
					"<FDT xmlns=\"x-schema:FDTHART_ExtendedDeviceTypeIdentSchema.xml\"" + 
					"     xmlns:hartident=\"x-schema:FDTHART_ExtendedIdentSchema.xml\">" + 
					"   <DeviceIdentifications busCategory=\"" + protocolId + "\" >" +
					"     <DeviceIdentification hartident:idDTMSupportLevel=\"specificSupport\" >" + 
					"       <IdBusProtocol hartident:busProtocol=\"" + bustype + "\" /> " + 
					"       <IdBusProtocolVersion hartident:universalCommandRevisionLevel=\"7\" />" + 
					"       <IdManufacturer hartident:manufacturerIdentificationCode=\"17\"/>" + 
					"       <IdSoftwareRevision>" + 
					"         <hartident:RegExpr match=\".*\" />" + 
					"       </IdSoftwareRevision>" + 
					"       <IdHardwareRevision hartident:hardwareRevision=\"2\">" + 
					"         <hartident:RegExpr match=\"(2|3)\" />" + 
					"       </IdHardwareRevision>" + 
					"       <DeviceCommandRevisionLevel/>" + 
					"       <DeviceFlag/>" +
					"       <IdTypeID>" + 
					"         <hartident:RegExpr match=\"(240|4592)\" />" + 		// = 11110000b
					"       </IdTypeID>" + 
					"     </DeviceIdentification>" +
					"  </DeviceIdentifications>" +
					"</FDT>";
			}
		
			return str;
		}

		/// <summary>
		/// These explicit interface members forward to the base class implementations unchanged.
		/// </summary>
		bool IDtm2.Environment2(string systemTag, IFdtContainer container, string info)
		{
			return base.Environment2(systemTag, container, info);
		}

		bool IDtm2.SetSystemGuiLabel(string systemGuiLabel)
		{
			return base.SetSystemGuiLabel(systemGuiLabel);
		}

		string IDtmInformation2.GetDeviceIdentificationInformation(string request, string protocolId)
		{
			return base.GetDeviceIdentificationInformation(request, protocolId);
		}

		/// <summary>
		/// Job kinds matching the two job classes that ExecuteJob dispatches on.
		/// </summary>
		internal enum enumJob
		{
			JobOnlineDocumentation = 0,
			JobRecalculateFunctions = 1,
		}

    }
}
