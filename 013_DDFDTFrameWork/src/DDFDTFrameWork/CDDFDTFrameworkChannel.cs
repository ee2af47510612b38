/*
 * Finds the sub devices behind a HART adapter by reading device driver variables, answers topology
 * and channel scans with XML built from them, and wraps each child's HART transaction in a gateway
 * request. Scan requests and wireless connect responses start the state machine in
 * HandleSubDeviceListRead. It observes the device count, then seven variables per device, and for
 * channel scans writes a request per device and reads back its command 0 response.
 * OnDeviceDriverUpdate, OnMethodScanCompleted and OnCmd0ReadStepWriteValue feed each result back
 * into that state machine, whose shared state is _enSDLState, the helpers in _aSubDevData and
 * _htSubDevListItems, the queued connect requests and the pending-scan flags. Child DTMs are
 * accepted only under the bus-category rule of AllowSubdevices and BusCategoryFits, and their FDT
 * parameters get the short address written in. Outgoing transactions are packed by
 * TransactionConvertToGw and the replies are unpacked in ReportTransactionResponse.
 */
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.InteropServices;

using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;
using ZenbeFen.BaseDefinitions;

using Jigfdt.Fdt100;
using Types;
using DeviceDriverAccess;

namespace DDFDTFrameWork
{
	/// <summary>
	/// Channel that scans the sub devices of the adapter and forwards HART transactions to them.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CDDFDTFrameworkChannel : CWGenericBase.CWChannel, ITransactionCallback, IFdtChannelScan, IFdtChannelSubTopology2
	{
		#region Variables
		#region Constants

		/// <summary>
		/// Polling step in milliseconds for WaitForConnectionType; with the 10000 ms timeout below
		/// it gives 10000 / 2 = 5000 polls, so the wait can last ten seconds of sleeping plus the
		/// time spent in Application.DoEvents.
		/// </summary>
		const int						_DoEventsPauseWaitingForConnectionType = 2;
        const int                       _WaitingForConnectionTypeTimeout       = 10000;

		/// <summary>
		/// XPath expressions into a child DTM's FDT parameter document; the two address paths are
		/// where SetShortAddressInParameters writes, each paired with the attribute constant that
		/// follows it.
		/// </summary>
		public const string _FdtHartDtmDevicePath		= "//x:FDT/x:DtmDevice";
		public const string _SlaveAddressPath			= "//x:FDT/x:DtmDevice/x:BusInformation/x:SlaveAddress";
		public const string _SlaveAddressAttribute		= "slaveAddress";
		
		const string _FdtValueVariantPath				= "/fdt:Value/fdt:Variant";
		const string _FdtNumberDataPath					= "/fdt:Value/fdt:Variant/fdt:NumberData";
		public const string _DdcBusAddressPath			= "//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables" +
														  "/fdt:DtmVariable[@name='__DDC__BUS_ADDRESS']/fdt:Value/fdt:Variant/fdt:NumberData";
		public const string _DdcBusAddressAttribute		= "number";

		/// <summary>
		/// Used by SetChildrenAdresses: each BusAddress node carries a '|' separated busAddress
		/// value whose part at index 0 is taken as the short address, and the systemTag is read
		/// from the element two levels up.
		/// </summary>
		const string _DeviceListBusAddressPath			= "//x:FDT/x:DeviceList/x:Device/x:BusAddressList/x:BusAddress";
		const string _DeviceListBusAddressAttribute		= "fdt:busAddress";
		const string _DeviceListSystemTagAttribute		= "fdt:systemTag";
		const char _DeviceListBusAddressSeparator		= '|';
		const int _DeviceListBusAddressShortAddressIndex= 0;

		/// <summary>
		/// Offsets and minimum lengths inside a raw command 0 response; a response is decoded only
		/// with at least 13 bytes, and a revision of 7 or more also needs 19 bytes and switches
		/// manufacturer and device type to two-byte fields at the HART 7 offsets.
		/// </summary>
		const int _Hart5Command0MinimumLength     = 13;
		const int _Hart7Command0MinimumLength     = 19;
		const byte _HartCommandRevisionExtendedIds = 7;
		const byte _RspCodeDeviceStatusOffset      = 2;
		const int _UniversalCommandRevisionLevelOffset = 6;
		const int _Hart7ManufacturerOffset        = 19;
		const int _Hart5ManufacturerOffset        = 3;
		const int _Hart7DeviceTypeOffset          = 3;
		const int _Hart5DeviceTypeOffset          = 4;
		const int _DeviceCommandRevisionLevelOffset = 7;
		const int _SoftwareRevisionLevelOffset    = 8;
		const int _HardwareRevisionLevelOffset    = 9;
		const int _DeviceFlagOffset               = 10;
		const int _HardwareRevisionLevelDownShift = 3;
		
		/// <summary>
		/// Device driver variables that StartSubDeviceCmd0Read writes, in this order, before one
		/// sub device's command 0 response is read back; _csMethodStartScan names the method run
		/// first when the process is one of the inspector processes.
		/// </summary>
		const string _SubDeviceIoCardVarId              = "var_sub_device_iocard";
		const string _SubDeviceChannelVarId             = "var_sub_device_channel";
		const string _SubDevicePreambleCountVarId       = "var_sub_device_preamble_count";
		const string _SubDeviceDelimiterVarId           = "var_sub_device_delimiter";
		const string _SubDeviceExpandedDeviceTypeCodeVarId 
														= "var_sub_device_expanded_device_type_code";
		const string _csMethodStartScan                 = "method_start_scan_silent";
		const string _SubDeviceIdVarId                  = "var_sub_device_id";
		const string _SubDeviceCommandVarId             = "var_sub_device_command";
		const string _SubDeviceByteCountVarId           = "var_sub_device_byte_count";

		/// <summary>
		/// Fixed values written for every sub device's command 0 read: preamble count, delimiter,
		/// command number and an empty parameter block.
		/// </summary>
		const byte	_SubDeviceCmdPreambleCount			= 0x14;
		const byte	_SubDeviceCmdDelimiter				= 0x82;
		const byte	_SubDeviceCmdNumber					= 0x00;
		const byte	_SubDeviceCmdParameterLength		= 0x00;

		/// <summary>
		/// Wrapped around a bus category value and appended to _BuscategoryPath in BusCategoryFits
		/// to select that category's required CommunicationTypeEntry nodes.
		/// </summary>
		const string _CommunicationTypeSubPathPrefix    ="[@busCategory='";
		const string _CommunicationTypeSubPathPostfix   = "']/fdt:CommunicationTypeEntry[@communicationType='required']";
		const string _BuscategoryPath					= "//x:FDT/fdt:DtmDeviceType/fdt:BusCategories/fdt:BusCategory";


		/// <summary>
		/// Name prefixes of the per-device list variables; the 1-based device number is appended,
		/// so device index 0 reads var_sub_device_short_addr_1 and the response variable for index
		/// 2 ends in _3.
		/// </summary>
		private string _Command0ResponseVariableId		= "var_sub_device_cmd_0_hart_4_response_data_";
		const string _csVarIdNumberDevices              = "var_number_of_devices_detected";
		const string _csVarIdShortAddrBase              = "var_sub_device_short_addr_";
		const string _csVarIdShortTagBase               = "var_sub_device_short_tag_";
		const string _csVarIdDeviceType                 = "expanded_device_type_code_";
		const string _csVarIdIoCard                     = "io_card_";
		const string _csVarIdChannel                    = "channel_";
		const string _csVarIdLongTag                    = "long_tag_";
		const string _csVarIdDeviceId                   = "device_id_";

		/// <summary>
		/// Device indexes run from 0 while variable names count from 1, so this offset is added
		/// whenever a name is built.
		/// </summary>
		const int _ciSubDevIndexOffset                  = 1; 

		/// <summary>
		/// Column indexes into the second dimension of _aSubDevData; _ciNbrVarsPerDevice must match
		/// the number of columns because it sizes the array and bounds the loop that enables the
		/// observers.
		/// </summary>
		const int _ciTypeIdxShortAddress                = 0;
		const int _ciTypeIdxShortTag                    = 1;
		const int _ciTypeIdxDeviceType                  = 2;
		const int _ciTypeIdxDeviceId                    = 3;
		const int _ciTypeIdxIoCard                      = 4;
		const int _ciTypeIdxChannel                     = 5;
		const int _ciTypeIdxLongTag                     = 6;
		const int _ciNbrVarsPerDevice                   = 7;

		/// <summary>
		/// Pieces of the gateway frame built by TransactionConvertToGw: IO card and channel bytes,
		/// preamble count, delimiter, five long address bytes, then either a one-byte command or
		/// the 16-bit escape byte with two extra bytes, and finally the caller's data.
		/// </summary>
		const byte _cbyHartDelimiter                    = 0x82;
		const byte _cbyHartPreambleCount                = 0x05;
		const byte _cbyCmd16Bit                         = 0x1F;        
		const byte _ciCmd16BitOverhead                  = 2;        

		const byte _cbyCmdSubDev                        = 0x4D;        
		const byte _cbyLongAddressLen                   = 0x05;        
		/// <summary>
		/// Fixed bytes around the data: 2 routing bytes + preamble count + delimiter + 5 address
		/// bytes + command + byte count = 11.
		/// </summary>
		const byte _ciCmd77Overhead                     = 11;
		const byte _cbyLWAIOCard                        = 0;
		const byte _cbyVALVABEXChannel                       = 0;

		/// <summary>
		/// Position in the gateway response where the embedded reply begins, holding command, byte
		/// count, response code and device status in that order.
		/// </summary>
		const byte _ciOffsetSubDeviceResponseCmd        = 8;
		/// <summary>
		/// Limit used by HandleIFdtChannelSubTopology_ValidateAddChild; with 4 children already
		/// listed the next one is refused.
		/// </summary>
		const int _ciMaxNumberSubDeviceDTMs             = 4;
		#endregion // End of Constants

		/// <summary>
		/// One raw command 0 response per sub device, allocated when a channel scan enters
		/// enSDLSReadCmd0; an entry stays null when no octet string was read for it, and
		/// RespondToChannelScan then leaves that device out.
		/// </summary>
		byte[][]                        _cmd0Responses                                               = null;

		/// <summary>
		/// States of the list read driven by HandleSubDeviceListRead; enGotOnline and
		/// enSDLSWaitScanMethod are reached only inside the inspector processes, and enSDLSReadCmd0
		/// only for channel scans with devices.
		/// </summary>
		enum enumSubDeviceListState
		{
			enSDLSIdle                                                  = 0,
			enGotOnline,
			enSDLSWaitScanMethod,
			enSDLSWaitNumber,
			enSDLSWaitItems,
			enSDLSdone,
			enSDLSReadCmd0
		}

		/// <summary>
		/// Upper-case process names compared with the current process name; a match makes the list
		/// read run the scan method before reading the device count.
		/// </summary>
		string                          _DtmInspectorProcessName    = "DTMINSPECTOR";
		string							_DtmInspectorExternalProcessName = "EXTDTM";
		/// <summary>
		/// Set per channel scan from the request text; RespondToChannelScan and AddDevice use it to
		/// choose between the extended and the plain identification schema.
		/// </summary>
		bool							_IsScanProtocolHartFsk			=	false;

		/// <summary>
		/// Attribute ids currently observed for the device count and the command 0 response; 0
		/// means no observer, and StopObserverOnlineValue resets them to 0.
		/// </summary>
		int								_idAttrNumberDevices		= 0; 
		int								_idAttrOfCmd0Response		= 0; 

		/// <summary>
		/// Alternating variable id and value for the writes of one sub device; DoCmd0ReadStep
		/// removes two entries per write.
		/// </summary>
		Queue                           _writeCmd0Values            = new Queue();
		/// <summary>
		/// Connect requests waiting for the sub device list; guarded by locking the list itself,
		/// answered by RespondToConnect or failed by SubDeviceListError.
		/// </summary>
		ArrayList										_alPendingConnectRequests		= new ArrayList();

		/// <summary>
		/// Current state, number of sub devices reported by the adapter, and the index of the
		/// device whose command 0 is being read.
		/// </summary>
		enumSubDeviceListState          _enSDLState             = enumSubDeviceListState.enSDLSIdle;
		int                             _nbrOfSubDevices        = 0;
		int                             _subDeviceIndex         = 0;
		/// <summary>
		/// Maps attribute id to helper for every list variable being observed; enSDLSWaitItems uses
		/// it to route a callback to its helper and to test whether all helpers are done.
		/// </summary>
		Hashtable                       _htSubDevListItems      = new Hashtable();
		/// <summary>
		/// [device index, column] grid holding the same helpers as _htSubDevListItems, for
		/// positional access when building responses and requests.
		/// </summary>
		CParameterObserverHelper[,]     _aSubDevData            = null;
		/// <summary>
		/// _scanPending rejects a second scan while one runs; _channelScanPending marks a scan that
		/// came through IFdtChannelScan and so needs the command 0 reads and the channel scan
		/// format.
		/// </summary>
		bool                            _scanPending            = false;
		bool                            _channelScanPending     = false;
		#endregion // End of Variables

		#region Constructor

		/// <summary>
		/// Starts with a HART converter; HandleIFdtCommunication_ConnectRequest may replace it for
		/// HART_IP.
		/// </summary>
		public CDDFDTFrameworkChannel(string strChannelName, CWGenericBase.CWBaseDTM uDTMModule, CWGenericBase.CWBaseComm uCommunicationModule, CWGenericBase.CWBaseBusinessObject uBOModule,
			string[] astrSupportedProtocols) : base(strChannelName, uDTMModule, uCommunicationModule, uBOModule, true, astrSupportedProtocols)
		{
			SetXMLConverter = new CWHartGWChannelXmlConverter(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART));
		}
		#endregion // End of Constructor

		#region IFdtChannelSubTopology methods

		/// <summary>
		/// The &amp;&amp; chain stops at the first false step, so the base class hears of the child
		/// only if subdevices are allowed, and the child joins the main module's list only when all
		/// three steps succeed.
		/// </summary>
		protected override bool HandleIFdtChannelSubTopology_OnAddChild(string childsystemTag)
		{
			bool bRes = AllowSubdevices() && base.HandleIFdtChannelSubTopology_OnAddChild(childsystemTag) &&
				SetChildParameters(childsystemTag, null);
			if(bRes)
			{
				(DTMModule as DDFDTFrameWorkMain).AddChildDTMToList(childsystemTag);
			}
			return (bRes);
		}

		/// <summary>
		/// The child is removed from the main module's list before, and independently of, the base
		/// result.
		/// </summary>
		protected override bool HandleIFdtChannelSubTopology_OnRemoveChild(string childsystemTag)
		{
			(DTMModule as DDFDTFrameWorkMain).RemoveChildDTMFromList(childsystemTag);
			return base.HandleIFdtChannelSubTopology_OnRemoveChild (childsystemTag);
		}

		/// <summary>
		/// The limit counts the children listed in the main module, so it relies on OnAddChild and
		/// OnRemoveChild keeping that list in step; a child that passes also gets its topology
		/// parameters here, and a failed parameter write rejects it.
		/// </summary>
		protected override bool HandleIFdtChannelSubTopology_ValidateAddChild(string childsystemTag)
		{
			bool retVal = (((DDFDTFrameWorkMain)DTMModule).NumberChildDTMs() < _ciMaxNumberSubDeviceDTMs)
							&& AllowSubdevices();
			if (retVal)
			{
            	retVal = SetChildParameters(childsystemTag, null);
			}
            return retVal;
        }
		
		
		#endregion // IFdtChannelSubTopology methods

		/// <summary>
		/// checks whether this dtm is the master.
		/// WORKAROUND
		/// </summary>
		/// <returns>true if dtm is the master</returns>
		private bool AllowSubdevices()
		{
			// Allowed when the parent supports wireless HART, or when it supports HART but none of
			// ISA100, WIA, CFF and HART_IP; BusCategoryFits applies the same rule to a child's own
			// categories.
			bool retVal = DTMModule.Topology.DTMParentSupportsProtocol(
				BaseFunctions.GetCategoryGUID(BUSCATEGORIES.WIRELESS_HART), true);
			if(!retVal)
			{
				retVal = DTMModule.Topology.DTMParentSupportsProtocol(
					BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART), true) &&
					!DTMModule.Topology.DTMParentSupportsProtocol(
					BaseFunctions.GetCategoryGUID(BUSCATEGORIES.ISA100), true) &&
					!DTMModule.Topology.DTMParentSupportsProtocol(
					BaseFunctions.GetCategoryGUID(BUSCATEGORIES.WIA), true) &&
					!DTMModule.Topology.DTMParentSupportsProtocol(
					BaseFunctions.GetCategoryGUID(BUSCATEGORIES.CFF), true) &&
					!DTMModule.Topology.DTMParentSupportsProtocol(
					BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP), true);
			}
			return (retVal);
		}
		
		protected override bool HandleIFdtChannelSubTopology_ScanRequest(string invokeId)
		{
            // Waiting first lets IsWirelessConnected below see a settled connection type.
            WaitForConnectionType();

            // Starts only if no scan is running and either the main module's frame check is false
            // or the adapter is wireless.
            bool retVal = !_scanPending && (!((DDFDTFrameWorkMain)DTMModule).DtmRunsInDeviceCareFrame() || IsWirelessConnected());
            if (retVal)
			{
                CommModule.ConnectRequest();        // For reporting of connectivity (even in case of no IOCard). If connect is not requested
                                                    // onlin connection state observing doesn't work.
				_scanPending = true;
				// Starts the list read from the current state; from enSDLSIdle this leads to the
				// device count being observed.
				HandleSubDeviceListRead(null, 0);
			}
            // The message is raised for any non-wireless connection, even when the scan was
            // started above.
            if(!IsWirelessConnected())
            {
                DTMModule.Events.OnErrorMessage(((DDFDTFrameWorkMain)DTMModule).GetLabel("label_wired_scan_not_supported"));
            }

            return (retVal);
        }

		/// <summary>
		/// A failed connect, or a successful one over a non-wireless adapter, is answered at once
		/// with a negative response; a wireless connect is queued until the list is read and
		/// RespondToConnect can match its short address. Returns true in both cases.
		/// </summary>
		protected override bool Handle_OnConnectResponse(bool bResult, BaseChannelConnectInfo CInfo)
		{
			bool retVal = true;

			if(bResult)
            {
                bResult = IsWirelessConnected();
            }

            if (!bResult)
			{
				// bResult is false here, so the converter builds a failed connect response.
				string tmp = base.XMLConverter.ConvertConnectResponse(CInfo, bResult);
				CInfo.Callback.OnConnectResponse(CInfo.InvokeId, tmp);
				retVal = true;
			}
			else
			{
				lock(_alPendingConnectRequests)
				{
					_alPendingConnectRequests.Add(CInfo);
				}
				// The queued request is answered when enSDLSWaitItems finishes, or failed in
				// SubDeviceListError.
				HandleSubDeviceListRead(null, 0);
			}

			return (retVal);
		}

		public void OnDtmConnectResponse(bool bConnectSuccessful)
		{
            // see DTM_CS_SW_DD000098, "Report Online state to assigned IO Card"
            bConnectSuccessful = false; // IO-Card must notified: no connection after connecting via a wireless adapter
		}

		protected override bool HandleIFdtCommunication_ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
		{
			bool bRes = false;

			if(AllowSubdevices())
			{
				// The comparisons below use the upper-cased id.
				protocolId = protocolId.ToUpper();
				// The converter is replaced only when the requested protocol differs from the
				// current one: HART_IP gets its own converter, any other protocol the HART
				// converter.
				if((XMLConverter == null) ||
					(XMLConverter.ProtocolId.ToUpper() != protocolId))
				{
					if(protocolId == BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP))
					{
						SetXMLConverter = new CWHartGWChannelXmlConverter(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP));
					}
					else
					{
						SetXMLConverter = new CWHartGWChannelXmlConverter(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART));
					}
				}

				// WORKAROUND: if channel dtm is parent fo itself, child parameters must be copied on connect.
				if((protocolId != BaseFunctions.GetCategoryGUID(BUSCATEGORIES.WIRELESS_HART)) && (callBack != null))
					SetChildParameters(callBack as IDtmParameter, null);

				// Nothing reaches the base class when AllowSubdevices is false, and the request
				// then returns false.
				bRes = base.HandleIFdtCommunication_ConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
			}
			return bRes;
		}
		
		/// <summary>
		/// Copies the topology parameters to the parameter infos of the child.
		/// </summary>
		/// <param name="childsystemTag"></param>
		/// <param name="shortAddress"></param>
		/// <returns></returns>
		private bool SetChildParameters(string childsystemTag, string shortAddress)
		{
			// Returns false when no DTM exists for the tag; otherwise the DTM fetched from the
			// topology is released again after the write, whatever its result.
			bool retVal = false;
			IDtm child = DTMModule.Topology.GetDtmForSystemTag(childsystemTag);
			if(child != null)
			{
				retVal = SetChildParameters(child as IDtmParameter, shortAddress);
				// DtmManagement must be notified, that child DTM is no longer used.
				DTMModule.Topology.ReleaseDtmForSystemTag(childsystemTag);
			}
			return retVal;
		}

		/// <summary>
		/// Copies the topology parameters to the parameter infos of the child.
		/// </summary>
		/// <param name="pParameter"></param>
		/// <param name="shortAddress"></param>
		/// <returns></returns>
		private bool SetChildParameters(IDtmParameter pParameter, string shortAddress)
		{
			// Reads the child's FDT parameter document and, only if its bus categories fit,
			// rewrites it and writes it back; any exception from reading, parsing or writing is
			// swallowed and gives false.
			bool retVal = false;
			if(pParameter != null)
			{
				try
				{
					XmlSeeker parameters = new XmlSeeker(pParameter.GetParameters("FDT"));
					retVal = BusCategoryFits(parameters);
					if(retVal)
					{
						// Found only in children exposing the HART extension variables; then the
						// active protocol is set to entry index 1 named with the HART_IP GUID, and
						// the addressing mode to index 0 named shortAddress.
						XmlNode enabledHartIpNode = parameters.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables" +
							"/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariable[@name='activeProtocolId']" +
							"/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry") as XmlNode;
						if(enabledHartIpNode != null)
						{
							SetEnumVariableValue(enabledHartIpNode as XmlElement, 1.ToString(), BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP));
							XmlNode addressingModeNode = parameters.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables" +
								"/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariables[@name='HartDeviceAddress']" +
								"/fdt:DtmVariable[@name='addressingMode']/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry");
							SetEnumVariableValue(addressingModeNode as XmlElement, "0", "shortAddress");
						}

						// With a null shortAddress, as from the topology callbacks, nothing is
						// written here and only the protocol changes above are stored.
						SetShortAddressInParameters(parameters, shortAddress);
						retVal = pParameter.SetParameters("FDT", parameters.XmlDocument.OuterXml);
					}
				}
				catch(System.Exception)
				{
				}
			}
			return retVal;
		}

		/// <summary>
		/// Sets the short address in the given parameters.
		/// </summary>
		/// <param name="xmlSeeker"></param>
		/// <param name="shortAddress"></param>
		public void SetShortAddressInParameters(XmlSeeker xmlSeeker, string shortAddress)
		{
			// Both the bus information slave address and the exported bus address variable get the
			// same string, e.g. "3".
			if(xmlSeeker != null && shortAddress != null)
			{
				SetXmlAttribute(xmlSeeker, _SlaveAddressPath, _SlaveAddressAttribute, shortAddress);
				SetXmlAttribute(xmlSeeker, _DdcBusAddressPath, _DdcBusAddressAttribute, shortAddress);
			}
		}

		/// <summary>
		/// Sets the XML value of the specified attribute.
		/// </summary>
		/// <param name="xmlSeeker"></param>
		/// <param name="xmlPath"></param>
		/// <param name="xmlAttribute"></param>
		/// <param name="value"></param>
		private void SetXmlAttribute(XmlSeeker xmlSeeker, string xmlPath, string xmlAttribute, string value)
		{
			// Only overwrites an attribute that already exists; a missing node or attribute is
			// left alone without error.
			XmlElement foundNode = xmlSeeker.SelectSingleNode(xmlPath) as XmlElement;
			if(foundNode != null && foundNode.HasAttribute(xmlAttribute))
			{
				foundNode.Attributes[xmlAttribute].Value = value;
			}
		}

		/// <summary>
		/// Value of 'busCategory' of 'BusCategory' (assembled in 'DTMDeviceType')  
		/// must match value of 'busCategory' of appropriate 'CommunicationType' 
		/// assembled in 'DTMDeviceType'
		/// </summary>
		/// <param name="xmlSeeker"></param>
		/// <returns></returns>
		private bool BusCategoryFits(XmlSeeker xmlSeeker)
		{
			// Collects only categories that declare a required communication type, then applies
			// the AllowSubdevices rule to that set; no matching nodes gives false.
			XmlNodeList busCategoryNodes = xmlSeeker.SelectNodes(_BuscategoryPath);
			bool retVal = false;
			if(busCategoryNodes != null)
			{
				//for every bus category get the according communication types
				Hashtable siblingCategorys = new Hashtable();
				foreach (XmlNode xmlNode in busCategoryNodes)
				{
					XmlElement xmlElement = xmlNode as XmlElement;
					if((xmlElement != null) && xmlElement.HasAttribute("busCategory"))
					{
						string busCategory = xmlElement.Attributes["busCategory"].Value;
						XmlNodeList CommunicationTypeNodes = xmlSeeker.SelectNodes(_BuscategoryPath + _CommunicationTypeSubPathPrefix + busCategory + _CommunicationTypeSubPathPostfix);
						if(CommunicationTypeNodes.Count > 0)
						{
							// Keys are upper-cased; Hashtable.Add throws on a key already present,
							// so a category listed twice raises an exception that
							// SetChildParameters turns into false.
							siblingCategorys.Add(xmlElement.Attributes["busCategory"].Value.ToUpper(), null);
						}
					}
				}

				if(siblingCategorys.ContainsKey(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.WIRELESS_HART)))    //at any time fits
				{
					retVal = true;
				}
				else if(siblingCategorys.ContainsKey(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART)) &&  //none of these fits
					!siblingCategorys.ContainsKey(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.ISA100)) &&
					!siblingCategorys.ContainsKey(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.WIA)) &&
					!siblingCategorys.ContainsKey(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.CFF)) &&
					!siblingCategorys.ContainsKey(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP)))
				{
					retVal = true;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Sets the XML value of some parameters
		/// </summary>
		/// <param name="element">XmlElement to change the values</param>
		/// <param name="index">set the enumerator value</param>
		/// <param name="name">set the name value</param>
		private void SetEnumVariableValue(XmlElement element, string index, string name)
		{
			// Changes only existing attributes called index and name; a null element, e.g. when
			// addressingModeNode was not found, is ignored.
			if(element != null)
			{
				foreach(XmlAttribute attribute in element.Attributes)
				{
					if(attribute.Name == "index")
					{
						attribute.Value = index;
					}
					else if(attribute.Name == "name")
					{
						attribute.Value = name;
					}
				}
			}
		}

		#region IFdtChannelScan methods

		/// <summary>
		/// Ends the count and command 0 observers and every list variable observer, writing each
		/// reset id back into its helper, then empties the map; _aSubDevData keeps its helpers and
		/// values for the responses.
		/// </summary>
		private void StopAllObservers()
		{
			StopObserverOnlineValue(ref _idAttrNumberDevices);
			StopObserverOnlineValue(ref _idAttrOfCmd0Response);

			lock(_htSubDevListItems)
			{
				foreach(CParameterObserverHelper scanItem in _htSubDevListItems.Values)
				{
					int scanId = scanItem.AttrId;
					StopObserverOnlineValue(ref scanId);
					scanItem.AttrId = scanId;
				}
			}
			lock(_htSubDevListItems)
			{
				_htSubDevListItems.Clear();
			}
		}

		/// <summary>
		/// Common abort path: stops observing, returns to enSDLSIdle with a count of 0, fails every
		/// queued connect and, if a scan is pending, answers it; with the count at 0 RespondToScan
		/// reports no sub devices.
		/// </summary>
		private void SubDeviceListError()
		{
			StopAllObservers();
			_enSDLState			= enumSubDeviceListState.enSDLSIdle;
			_nbrOfSubDevices	= 0;

			lock (_alPendingConnectRequests)
			{
				foreach (ZenbeFen.Communication.BaseChannelConnectInfo oCInfo in _alPendingConnectRequests)
				{
					string tmp = XMLConverter.ConvertConnectResponse(oCInfo, false);
					oCInfo.Callback.OnConnectResponse(oCInfo.InvokeId, tmp);
				}
				_alPendingConnectRequests.Clear();
			}
			if(_scanPending)
			{
				RespondToScan();
			}
		}

        /// <summary>
        /// Check if the adapter is connected wireless.
        /// </summary>
        /// <returns>True if current adapter connection type is wireless, otherwise false.</returns>
        private bool IsWirelessConnected()
        {
            // Reads the connection type afresh on each call, so the result can change between
            // calls.
            ushort type = ReadConnectionType();
            return (type == (ushort)eConnectionType.WIRELESS);
        }

        /// <summary>
        /// Check if connection type not unknown.
        /// </summary>
        /// <returns>True if current adapter connection type is known, otherwise false.</returns>
        private bool ConnectionTypeKnown()
        {
            ushort type = ReadConnectionType();
            return (type != (ushort)eConnectionType.UNKNOWN);
        }

        /// <summary>
        /// Wait until connection type is now known.
        /// For attachment wireless adapters is not registered at the host driver. Therfore the online state will be checked.
        /// After checking the connection type could be still unknown. In this case wait a while and check again.
        /// </summary>
        private void WaitForConnectionType()
		{
            // Waits only while no scan is running, so a repeated request is turned down without
            // the delay.
            CommModule.ConnectRequest();        // For reporting of connectivity (even in case of no IOCard). If connect is not requested
                                                // onlin connection state observing doesn't work.
            if (!_scanPending)
			{
				// Wait if connection type is not known.
                int retry = _WaitingForConnectionTypeTimeout / _DoEventsPauseWaitingForConnectionType;
                // retry-- tests before decrementing, so the body runs at most 5000 times; the loop
                // ends early once the type is known, and the method may return with it still
                // unknown.
                while (!ConnectionTypeKnown() && retry-- != 0)
				{
					Thread.Sleep(_DoEventsPauseWaitingForConnectionType);
					Application.DoEvents();     // update connection type states
				}
			}
		}

        private void RespondToScan()
		{
            // Sub devices are included only when some were found and the adapter is wireless; the
            // state returns to enSDLSIdle afterwards, which also ends enSDLSReadCmd0.
            bool addSubdevices = (_nbrOfSubDevices > 0) && IsWirelessConnected();

			if(_channelScanPending)
			{
				RespondToChannelScan(addSubdevices);
			}
			else
			{
				RespondToTopologyScan(addSubdevices);
			}
            _enSDLState     = enumSubDeviceListState.enSDLSIdle;
		}

		private void RespondToTopologyScan(bool addSubdevices)
		{
			// Topology scan answer with one HARTDevice per sub device, or an empty TopologyScan
			// element when none are added.
			StringBuilder scanResponse = new StringBuilder();
			scanResponse.Append("<?xml version=\"1.0\"?>");
			scanResponse.Append("<TopologyScan xmlns=\"x-schema:DTMTopologyScanSchema.xml\"");	
			scanResponse.Append(" xmlns:fdthart=\"x-schema:FDTHARTCommunicationSchema.xml\"");
			scanResponse.Append(" xmlns:dtminfo=\"x-schema:DTMInformationSchema.xml\"");
			scanResponse.Append(" xmlns:fdthartdevice=\"x-schema:DTMHARTDeviceSchema.xml\"");
			scanResponse.Append(" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">");

            if (addSubdevices)
			{
				for(int index=0; index < _nbrOfSubDevices; index++)
				{
					scanResponse.Append("<fdthartdevice:HARTDevice ");
					// DeviceType holds the manufacturer in the high byte and the device type in
					// the low byte: 0x11A5 gives manufacturerId 17 and deviceTypeId 165.
					scanResponse.Append(" fdthart:manufacturerId=\"" + (_aSubDevData[index,_ciTypeIdxDeviceType].DeviceType >> 8));
					scanResponse.Append("\" fdthart:deviceTypeId=\"" + (_aSubDevData[index,_ciTypeIdxDeviceType].DeviceType & 0xFF));
					scanResponse.Append("\" fdt:tag=\"" + _aSubDevData[index,_ciTypeIdxShortTag].ShortTag);
					scanResponse.Append("\" fdthart:shortAddress=\"" + _aSubDevData[index,_ciTypeIdxShortAddress].ShortAddress);
					scanResponse.Append("\" >");
					scanResponse.Append("<fdthart:LongAddress");
					scanResponse.Append(" manufacturerId=\"" + (_aSubDevData[index,_ciTypeIdxDeviceType].DeviceType >> 8));
					scanResponse.Append("\" deviceTypeId=\"" + (_aSubDevData[index,_ciTypeIdxDeviceType].DeviceType & 0xFF));
					// DeviceId is split low byte first: 0x0A0B0C gives address1 12, address2 11
					// and address3 10.
					scanResponse.Append("\" address1=\"" + (_aSubDevData[index,_ciTypeIdxDeviceId].DeviceId & 0xFF));
					scanResponse.Append("\" address2=\"" + ((_aSubDevData[index,_ciTypeIdxDeviceId].DeviceId >> 8) & 0xFF));
					scanResponse.Append("\" address3=\"" + ((_aSubDevData[index,_ciTypeIdxDeviceId].DeviceId >> 16) & 0xFF));
					scanResponse.Append("\" />");
					scanResponse.Append("</fdthartdevice:HARTDevice>");
				}
			}
			scanResponse.Append("</TopologyScan>");

			// Cleared before OnScanResponse runs, so the pending flag is already off during that
			// call.
			_scanPending   = false;
										  
			OnScanResponse(scanResponse.ToString());
		}

		private void RespondToChannelScan(bool addSubdevices)
		{
			// Both flags are cleared before the response is built.
			_scanPending        = false;
			_channelScanPending = false;

			StringBuilder scanResponse = new StringBuilder();
			scanResponse.Append("<?xml version=\"1.0\"?>\n");

			// HART_FSK mode uses the extended schema and labels the result with the HART_IP
			// category GUID; otherwise the plain HART schema and category are used.
			if (_IsScanProtocolHartFsk)
			{
				scanResponse.Append("<FDT xmlns=\"x-schema:FDTHART_ExtendedScanIdentSchema.xml\" ");
				scanResponse.Append("xmlns:ident=\"x-schema:FDTHART_ExtendedIdentSchema.xml\" ");
				scanResponse.Append("xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n");
				scanResponse.Append("<ScanIdentifications ");
				scanResponse.Append("fdt:busCategory=\"");
				scanResponse.Append(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP));
				scanResponse.Append("\" resultState=\"final\">\n");
			}
			else
			{
				scanResponse.Append("<FDT xmlns=\"x-schema:FDTHARTScanIdentSchema.xml\" ");
				scanResponse.Append("xmlns:ident=\"x-schema:FDTHARTIdentSchema.xml\" ");
				scanResponse.Append("xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n");
				scanResponse.Append("<ScanIdentifications ");
				scanResponse.Append("fdt:busCategory=\"");
				scanResponse.Append(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART));
				scanResponse.Append("\" resultState=\"final\">\n");
			}

            if (addSubdevices)
			{
				for(int index=0; index < _nbrOfSubDevices; index++)
				{
					// Only responses reaching the HART 5 minimum are decoded, and a revision of 7
					// or more must also reach the HART 7 minimum; e.g. a 15-byte response with
					// revision 5 is added, the same length with revision 7 is skipped.
					if ((_cmd0Responses[index] != null) &&
						(_cmd0Responses[index].Length >= _Hart5Command0MinimumLength))
					{
						byte universalCommandRevisionLevel = UniversalCommandRevisionLevel(_cmd0Responses[index]);

						if ((universalCommandRevisionLevel < _HartCommandRevisionExtendedIds) || 
							(_cmd0Responses[index].Length >= _Hart7Command0MinimumLength))
						{
							AddDevice(scanResponse, index, _cmd0Responses[index]);
						}
					}
				}
			}
			scanResponse.Append("</ScanIdentifications>\n");
			scanResponse.Append("</FDT>\n");

			IFdtChannelScanOnScanResponse(scanResponse.ToString());
		}

		/// <summary>
		/// Writes one ScanIdentification from the command 0 bytes plus the tag, device id and short
		/// address from the list variables; in HART_FSK mode the short address moves from the start
		/// into an IdAddress after the serial number, together with the long tag.
		/// </summary>
		private void AddDevice(StringBuilder scanResponse, int index, byte[] cmd0Resp)
		{
			byte universalCommandRevisionLevel  = UniversalCommandRevisionLevel(cmd0Resp);

			scanResponse.Append("<ScanIdentification configuredState=\"configuredAndPhysicallyAvailable\">\n");
			if (_IsScanProtocolHartFsk)
			{
				scanResponse.Append("<IdBusProtocol ident:busProtocol=\"HART_FSK\"/>\n");
			}
			else
			{
				scanResponse.Append("<IdAddress ident:shortAddress=\"");
				scanResponse.Append(_aSubDevData[index,_ciTypeIdxShortAddress].ShortAddress);
				scanResponse.Append("\" />\n");
				scanResponse.Append("<IdBusProtocol ident:busProtocol=\"HART\"/>\n");
			}
			scanResponse.Append("<IdBusProtocolVersion ident:universalCommandRevisionLevel=\"");
			scanResponse.Append(universalCommandRevisionLevel.ToString());
			scanResponse.Append("\" />\n");

			scanResponse.Append("<IdManufacturer ident:manufacturerIdentificationCode=\"");
			scanResponse.Append(ManufacturerId(cmd0Resp, universalCommandRevisionLevel));
			scanResponse.Append("\" />\n");
            
			scanResponse.Append("<IdTypeID ident:deviceTypeID=\"");
			scanResponse.Append(DeviceTypeId(cmd0Resp, universalCommandRevisionLevel));
			scanResponse.Append("\" />\n");
			 
			scanResponse.Append("<IdSoftwareRevision ident:softwareRevision=\"");
			scanResponse.Append(SoftwareRevisionLevel(cmd0Resp));
			scanResponse.Append("\" />\n");
			 
			scanResponse.Append("<IdHardwareRevision ident:hardwareRevision=\"");
			scanResponse.Append(HardwareRevisionLevel(cmd0Resp));
			scanResponse.Append("\" />\n");

			scanResponse.Append("<IdTag ident:tag=\"");
			scanResponse.Append(_aSubDevData[index,_ciTypeIdxLongTag].LongTag);
			scanResponse.Append("\" />\n");

			scanResponse.Append("<IdSerialNumber ident:deviceID=\"");
			scanResponse.Append(_aSubDevData[index,_ciTypeIdxDeviceId].DeviceId);
			scanResponse.Append("\" />\n");

			if (_IsScanProtocolHartFsk)
			{
				scanResponse.Append("<IdAddress ident:shortAddress=\"");
				scanResponse.Append(_aSubDevData[index,_ciTypeIdxShortAddress].ShortAddress);
				scanResponse.Append("\" ident:longTag=\"");
				scanResponse.Append(_aSubDevData[index,_ciTypeIdxLongTag].LongTag);
				scanResponse.Append("\" />\n");
			}
			scanResponse.Append("<DeviceCommandRevisionLevel ident:deviceCommandRevisionLevel=\"");
			scanResponse.Append(DeviceCommandRevisionLevel(cmd0Resp));
			scanResponse.Append("\" />\n");
			 
			scanResponse.Append("<DeviceFlag ident:deviceFlag=\"");
			scanResponse.Append(DeviceFlag(cmd0Resp));
			scanResponse.Append("\" />\n");
			 
			scanResponse.Append("</ScanIdentification>\n");
             
		}

		/// <summary>
		/// Byte 6 of the response; a value of 7 or more switches ManufacturerId and DeviceTypeId to
		/// two-byte fields.
		/// </summary>
		private byte UniversalCommandRevisionLevel(byte[] cmd0Resp)
		{
			byte deviceRevLevel = cmd0Resp[_UniversalCommandRevisionLevelOffset];
			return (deviceRevLevel);
		}

		/// <summary>
		/// Copies len bytes from start in reverse order; for start 19 and len 2 it returns {
		/// ba[20], ba[19] }.
		/// </summary>
		static public byte[] RevertByteArray(byte[] ba, int start, int len)
		{
			byte[] returnBytes = new byte[len];
			int    end = start + len - 1;

			for (int i = 0; i < len; i++)
			{
				returnBytes[i] = ba[end - i];
			}
			return (returnBytes);
		}

		/// <summary>
		/// For revision 7 or higher the two bytes are reversed before BitConverter.ToUInt16, which
		/// on a little-endian host reads them most significant first: bytes 0x12, 0x34 give 0x1234.
		/// Older revisions use a single byte.
		/// </summary>
		private ushort ManufacturerId(byte[] cmd0Resp, byte hartRevision)
		{
			ushort manufacturerId = 0;
			if (hartRevision >= _HartCommandRevisionExtendedIds)
			{
				manufacturerId = BitConverter.ToUInt16(RevertByteArray(cmd0Resp, 
					_Hart7ManufacturerOffset, Marshal.SizeOf(typeof(UInt16))), 0);
			}
			else
			{
				manufacturerId = cmd0Resp[_Hart5ManufacturerOffset];
			}
			return (manufacturerId);
		}

		/// <summary>
		/// Same two-way decoding as ManufacturerId, at the device type offsets.
		/// </summary>
		private ushort DeviceTypeId(byte[] cmd0Resp, byte hartRevision)
		{
			ushort manufacturerDevType = 0;
			if (hartRevision >= _HartCommandRevisionExtendedIds)
			{
				manufacturerDevType = BitConverter.ToUInt16(RevertByteArray(cmd0Resp,
					_Hart7DeviceTypeOffset, Marshal.SizeOf(typeof(UInt16))), 0);
			}
			else
			{
				manufacturerDevType = cmd0Resp[_Hart5DeviceTypeOffset];
			}
			return (manufacturerDevType);
		}

		private byte SoftwareRevisionLevel(byte[] cmd0Resp)
		{
			byte softwareRevLevel = cmd0Resp[_SoftwareRevisionLevelOffset];
			return (softwareRevLevel);
		}

		private byte DeviceCommandRevisionLevel(byte[] cmd0Resp)
		{
			byte deviceRevLevel = cmd0Resp[_DeviceCommandRevisionLevelOffset];
			return ( deviceRevLevel);
		}

		/// <summary>
		/// Keeps the upper five bits of byte 9: 0x2A (00101010) shifted right by 3 gives 5.
		/// </summary>
		private byte HardwareRevisionLevel(byte[] cmd0Resp)
		{
			byte hwRevLevel = (byte) (cmd0Resp[_HardwareRevisionLevelOffset] >> _HardwareRevisionLevelDownShift);
			return (hwRevLevel);
		}

		private byte DeviceFlag(byte[] cmd0Resp)
		{
			byte devFlag = cmd0Resp[_DeviceFlagOffset];
			return (devFlag);
		}

		/// <summary>
		/// Drains the queue under its lock; each request's short address is matched against the
		/// scanned list, and on the first match a gateway connect info with device type and id is
		/// registered under its CommRef, the kind TransactionConvertToGw later looks up. The
		/// response reports success only on a match.
		/// </summary>
		private void RespondToConnect()
		{
			lock (_alPendingConnectRequests)
			{
				while (_alPendingConnectRequests.Count > 0)
				{
					CWHartChannelConnectInfo oCInfo = _alPendingConnectRequests[0] as CWHartChannelConnectInfo;
					_alPendingConnectRequests.RemoveAt(0);
					bool addressFound = false;
					CWHartGWChannelConnectInfo xChannelInfo = null;
					for (int i = 0; i < _nbrOfSubDevices; i++)
					{
						if (_aSubDevData[i,_ciTypeIdxShortAddress].ShortAddress == oCInfo.ShortAddress)
						{
							xChannelInfo = new CWHartGWChannelConnectInfo(oCInfo.Callback, oCInfo.InvokeId, oCInfo.ProtocolId, 
								oCInfo.FieldbusFrameRequest);
							xChannelInfo.ExtendedDeviceTypeSet = _aSubDevData[i,_ciTypeIdxDeviceType].DeviceType;
							xChannelInfo.DeviceIdSet = _aSubDevData[i,_ciTypeIdxDeviceId].DeviceId;
							xChannelInfo.CommRef = oCInfo.CommRef;
							addressFound = true;
							break;
						}
					}
					if (addressFound)
					{
						AddCommLink(xChannelInfo.CommRef, xChannelInfo);
					}
					string tmp   = base.XMLConverter.ConvertConnectResponse(oCInfo, addressFound);
					oCInfo.Callback.OnConnectResponse(oCInfo.InvokeId, tmp);
				}
			}
		}

		private void StartScanListRead()
		{
			// The state is set before observing, so a count update arriving during the start is
			// already handled in enSDLSWaitNumber.
			_enSDLState = enumSubDeviceListState.enSDLSWaitNumber;

			// Observering connection state does't work online.
            if (!IsWirelessConnected() || !StartObserverOnlineValue(_csVarIdNumberDevices, ref _idAttrNumberDevices))
            {
				SubDeviceListError();
			}
		}
		
		/// <summary>
		/// Every scan step comes through here: observer callbacks pass the new value and its
		/// attribute id, while starts and completions pass null and 0. The current _enSDLState
		/// decides what the call means, so a null call in enSDLSWaitNumber ends in
		/// SubDeviceListError and in enSDLSWaitItems it is ignored unless 0 is a key of the map.
		/// </summary>
		private void HandleSubDeviceListRead(IAttributeValueBase newValue, int iAttributeId)
		{
			switch(_enSDLState)
			{
				case enumSubDeviceListState.enSDLSIdle:
				{
					//start method first in case of DTMInspector
					string processName = Process.GetCurrentProcess().ProcessName.ToUpper();
					bool isDTMInspector = (processName == _DtmInspectorProcessName) || (processName == _DtmInspectorExternalProcessName);
					// Outside the inspector processes the count is read directly; inside them the
					// count observer only signals that the device is online, and its first valid
					// update moves on to the scan method.
					if (!isDTMInspector)
					{
						StartScanListRead();
						break;
					}
					else
					{
						_enSDLState					    = enumSubDeviceListState.enGotOnline;
						if (!StartObserverOnlineValue(_csVarIdNumberDevices, ref _idAttrNumberDevices))
						{
							SubDeviceListError();
							break;
						}
					}
					break;
				}
				case enumSubDeviceListState.enGotOnline:
				{
					// The scan method's attribute is looked up through its TLO id; if none is
					// found, 0 is kept and the list is read without running the method.
					StopObserverOnlineValue(ref _idAttrNumberDevices);
					_enSDLState					    = enumSubDeviceListState.enSDLSWaitScanMethod;
					int attributeId = 0;
					DDFDTFrameWorkMain myDf = DTMModule as DDFDTFrameWorkMain;
					if (myDf != null)
					{
						IAttributeIDTable    oAIdTable = myDf.DeviceDriver;
						if (oAIdTable != null)
						{
							short tloId = oAIdTable.GetTLOId(_csMethodStartScan);
							if (tloId != 0)
							{
								attributeId = oAIdTable.GetTLOAttributeId(tloId, (short)eAttributeClasses.METHOD_INFO);
							}
						}
					}
					bool startScan = false;
					// The method runs asynchronously; OnMethodScanCompleted re-enters in
					// enSDLSWaitScanMethod, which then starts the list read.
					if (attributeId != 0)
					{
						// scan over DTM variable, returns number of devices, TLoempty invokes error on GetAttributeID()
						((IControlManagement)myDf.DeviceDriver).MethodMenuItemExecute(attributeId, eOnOfflineIdx.ONLINE, OnMethodScanCompleted);
						startScan   = true;
					}
					if(startScan == false)
					{
						StartScanListRead();
					}
					break;
				}
				case enumSubDeviceListState.enSDLSWaitScanMethod:
				{
					StartScanListRead();
					break;
				}
				case enumSubDeviceListState.enSDLSWaitNumber:
				{
					// Any other value type, including the null from a start call, aborts the read.
					if (newValue is IAttrValueUnsignedInteger2)
					{
						_nbrOfSubDevices = (int)((IAttrValueUnsignedInteger2)newValue).GetValue();
						StopObserverOnlineValue(ref _idAttrNumberDevices);

						// A count of 0 ends in SubDeviceListError, which still answers a pending
						// scan with no sub devices.
						if (_nbrOfSubDevices <= 0)
						{
							SubDeviceListError();
							break;
						}
						else
						{
							_enSDLState = enumSubDeviceListState.enSDLSWaitItems;
							// Seven helpers per device from the attribute ids of the numbered
							// variables; the ids must differ because Hashtable.Add throws on a
							// duplicate key, e.g. two variables that both fail to resolve and give
							// id 0.
							_aSubDevData = new CParameterObserverHelper[_nbrOfSubDevices,_ciNbrVarsPerDevice];
							lock(_htSubDevListItems)
							{
								for (int i = 0; i < _nbrOfSubDevices; i++)
								{
									// pull out required information for a subdevice scan
									CParameterObserverHelper sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdShortAddrBase + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxShortAddress] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);

									sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdShortTagBase + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxShortTag] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);

									sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdDeviceId + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxDeviceId] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);

									sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdDeviceType + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxDeviceType] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);

									sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdIoCard + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxIoCard] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);

									sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdChannel + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxChannel] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);

									sdItem = new CParameterObserverHelper(
										GetValueAttrId(_csVarIdLongTag + (i + _ciSubDevIndexOffset)));
									_aSubDevData[i,_ciTypeIdxLongTag] = sdItem;
									_htSubDevListItems.Add(sdItem.AttrId, sdItem);
								}
							}
						}
						// Observers are enabled column by column across all devices; the first
						// failure aborts and stops both loops, and an id of 0 counts as a failure.
						bool StartOk = true;
						for(int ivar = 0; (ivar < _ciNbrVarsPerDevice) && StartOk; ivar++)
						{
							for(int i=0; i < _nbrOfSubDevices; i++)
							{
								if (!EnableObserverOnlineValue(_aSubDevData[i,ivar].AttrId))
								{
									SubDeviceListError();
									StartOk = false;
									break;
								}
							}
						}
					}
					else
					{
						SubDeviceListError();
					}
					break;
				}
				case enumSubDeviceListState.enSDLSWaitItems:
				{
					lock(_htSubDevListItems)
					{
						// Callbacks for ids not in the map, such as a late count update, are
						// ignored.
						if (_htSubDevListItems.ContainsKey(iAttributeId))
						{
							// Set value of list entry that belongs to triggering TLO id
							CParameterObserverHelper item = (CParameterObserverHelper)_htSubDevListItems[iAttributeId];
							// SetValue reports whether this helper now has its value; only then
							// are all helpers checked for Done.
							bool finished = item.SetValue(newValue);

							if (finished)
							{
								// A scan item is marked as finished,
								// if all required values are read at least once.
								// As soon as an item is not marked as finished,
								// the total read process will not be seen as finished.
								foreach (CParameterObserverHelper scanItem in _htSubDevListItems.Values)
								{
									{
										if (!scanItem.Done)
										{
											finished = false;
											break;
										}
									}
								}
							}
							if(finished)
							{
								// Observers stop first, then waiting connects are answered before
								// any scan response.
								StopAllObservers();
								_enSDLState = enumSubDeviceListState.enSDLSdone;
								bool pendingConnectRequests = false;

								lock (_alPendingConnectRequests)
								{
									pendingConnectRequests = _alPendingConnectRequests.Count > 0;
								}

								if (pendingConnectRequests)
								{
									RespondToConnect();
								}
								if(_scanPending)
								{
									// A channel scan with devices goes on to the command 0 reads
									// and keeps enSDLSReadCmd0 through the break; a topology scan,
									// or a channel scan without devices, is answered now.
									if ((_nbrOfSubDevices > 0) && _channelScanPending)
									{
										_subDeviceIndex = 0;
										_enSDLState = enumSubDeviceListState.enSDLSReadCmd0;
										_cmd0Responses = new byte[_nbrOfSubDevices][];
										StartSubDeviceCmd0Read();
										break;
									}
									RespondToScan();
								}
                                // Also reached when no scan is pending, e.g. when only a connect
                                // started the read.
                                _enSDLState = enumSubDeviceListState.enSDLSIdle;
							}
						}
					}
					break;
				}

				case enumSubDeviceListState.enSDLSReadCmd0:
				{
					// Runs on every entry into this state, including the null call made when all
					// devices are done.
					StopObserverOnlineValue(ref _idAttrOfCmd0Response);

					if (newValue is IParamValueStringOctet)
					{
						if (_subDeviceIndex < _nbrOfSubDevices)
						{
							_cmd0Responses[_subDeviceIndex] = ((IParamValueStringOctet)newValue).GetValue();
						}
					}
					// Advances even when no octet string came, leaving a null entry; with 3
					// devices, the step after index 2 gives 3 and the collected responses are
					// sent.
					if (++_subDeviceIndex < _nbrOfSubDevices)
					{
						StartSubDeviceCmd0Read();
					}
					else
					{
						RespondToScan();
					}
					break;
				}
				default:
				{
					SubDeviceListError();
					break;
				}
			}
		}

		private void StartSubDeviceCmd0Read()
		{
			// Builds 8 id/value pairs for the current device and writes them one pair per step;
			// past the last device it re-enters with null, which in enSDLSReadCmd0 sends the scan
			// response.
			if (_subDeviceIndex < _nbrOfSubDevices)
			{
				// Clearing first discards pairs left over from a skipped device.
				_writeCmd0Values.Clear();
				_writeCmd0Values.Enqueue(_SubDeviceIoCardVarId);
				_writeCmd0Values.Enqueue(_aSubDevData[_subDeviceIndex,_ciTypeIdxIoCard].IoCard);
				_writeCmd0Values.Enqueue(_SubDeviceChannelVarId);
				_writeCmd0Values.Enqueue(_aSubDevData[_subDeviceIndex,_ciTypeIdxIoCard].Channel);
				_writeCmd0Values.Enqueue(_SubDevicePreambleCountVarId);
				_writeCmd0Values.Enqueue((byte)_SubDeviceCmdPreambleCount);
				_writeCmd0Values.Enqueue(_SubDeviceDelimiterVarId);
				_writeCmd0Values.Enqueue((byte)_SubDeviceCmdDelimiter);
				_writeCmd0Values.Enqueue(_SubDeviceExpandedDeviceTypeCodeVarId);
				_writeCmd0Values.Enqueue((ushort)_aSubDevData[_subDeviceIndex,_ciTypeIdxDeviceType].DeviceType);
				_writeCmd0Values.Enqueue(_SubDeviceIdVarId);
				_writeCmd0Values.Enqueue(_aSubDevData[_subDeviceIndex,_ciTypeIdxDeviceId].DeviceId);
				_writeCmd0Values.Enqueue(_SubDeviceCommandVarId);
				_writeCmd0Values.Enqueue((byte)_SubDeviceCmdNumber);
				_writeCmd0Values.Enqueue(_SubDeviceByteCountVarId);
				_writeCmd0Values.Enqueue((byte)_SubDeviceCmdParameterLength);
				DoCmd0ReadStep();
			}
			else
			{
				HandleSubDeviceListRead(null, 0);
			}
		}

		private void DoCmd0ReadStep()
		{
			// Each call either starts one asynchronous write, whose callback calls back here, or,
			// once fewer than two entries remain, starts observing the response variable. If the
			// write or the observer cannot start, or the main module is missing, the device is
			// skipped and the next one begins.
			bool	execRoutineFinished = true;
			DDFDTFrameWorkMain myDf		= DTMModule as DDFDTFrameWorkMain;
			if(myDf != null)
			{
				if (_writeCmd0Values.Count > 1)
				{
					// Dequeues the id and then its value, so the pair order set in
					// StartSubDeviceCmd0Read must be kept.
					string sid = _writeCmd0Values.Dequeue().ToString();
					if (myDf.WriteValueToVariable(sid, eOnOfflineIdx.ONLINE, _writeCmd0Values.Dequeue(), OnCmd0ReadStepWriteValue))
					{
						execRoutineFinished = false;
					}
				}
				else
				{
					// Write values finished, read back response, will be processed in HandleSubDeviceListRead
					if (StartObserverOnlineValue(_Command0ResponseVariableId + (_subDeviceIndex + _ciSubDevIndexOffset), 
						ref _idAttrOfCmd0Response))
					{
						execRoutineFinished = false;
					}
				}
			}
			if(execRoutineFinished)
			{
				_subDeviceIndex++;
				StartSubDeviceCmd0Read();
			}
		}

		/// <summary>
		/// ERROR_SENDING skips to the next device; other error flags and values not marked valid
		/// end the call without a next step.
		/// </summary>
		private void OnCmd0ReadStepWriteValue(IAttributeValueBase value, tParamFlags flags, int iAttributeId, eOnOfflineIdx onOffline)
		{
			// Check if value could not be send to device, continue with next device print send error to device
			if ((flags & tParamFlags.ERROR_SENDING) != 0)		
			{												
				_subDeviceIndex++;
				StartSubDeviceCmd0Read();
				return;
			}

			// Throw all other error flags, otherwise continue
			if ((flags & tParamFlags.IS_ERROR_FLAGS) != 0)		
			{												
				return;
			}

			if ((flags & tParamFlags.IS_VALID_VALUE) == 0)
			{
				//not interessted
				return;
			}

			DoCmd0ReadStep();
		}


		/// <summary>
		/// Resolves a variable name to its parameter structure attribute id via the TLO id; returns
		/// 0 when the main module, driver table or TLO id is missing, and the observer helpers
		/// treat 0 as no attribute.
		/// </summary>
		private int GetValueAttrId(string sId)
		{
			int   id            = 0;
			DDFDTFrameWorkMain   myDf        = DTMModule as DDFDTFrameWorkMain;
			if(myDf != null)
			{
				IAttributeIDTable    oAIdTable   = myDf.DeviceDriver;
				if(oAIdTable != null)
				{
					short tloId = oAIdTable.GetTLOId(sId);
					if (tloId != 0)
					{
						id = oAIdTable.GetTLOAttributeId(tloId, (short)eAttributeClasses.PARAMETER_STRUCT);
					}
				}
			}
			return (id);
		}

		/// <summary>
		/// Returns true as soon as StartObserve was called, false for id 0 or a missing driver;
		/// updates then arrive in OnDeviceDriverUpdate.
		/// </summary>
		private bool EnableObserverOnlineValue(int iAttributId)
		{
			bool Started = false;
			if(iAttributId != 0)
			{
				DDFDTFrameWorkMain   myDf        = DTMModule as DDFDTFrameWorkMain;
				if(myDf != null)
				{
					ISimpleObserve    oAIdTable   = myDf.DeviceDriver;
					if(oAIdTable != null)
					{
						tAttributeFlags  byFlags;
						tParamFlags        enFlags;
						oAIdTable.StartObserve(iAttributId, eOnOfflineIdx.ONLINE, OnDeviceDriverUpdate,
							out byFlags, out enFlags);
						Started = true;
					}
				}
			}
			return Started;
		}

		/// <summary>
		/// Stores the resolved id in the caller's field even when it is 0, so a later stop on that
		/// field does nothing.
		/// </summary>
		private bool StartObserverOnlineValue(string sId, ref int iAttributeId)
		{
			iAttributeId	= GetValueAttrId(sId);
			return EnableObserverOnlineValue(iAttributeId);
		}

		/// <summary>
		/// Resets the caller's id to 0 only after StopObserve, so a second call for the same field
		/// does nothing.
		/// </summary>
		private void StopObserverOnlineValue(ref int iAttributId)
		{
			if(iAttributId != 0)
			{
				DDFDTFrameWorkMain   myDf        = DTMModule as DDFDTFrameWorkMain;
				if((myDf != null) && (iAttributId != 0))
				{
					ISimpleObserve    oAIdTable   = myDf.DeviceDriver;
					if(oAIdTable != null)
					{
						oAIdTable.StopObserve(	iAttributId,
												eOnOfflineIdx.ONLINE,
												OnDeviceDriverUpdate);
						iAttributId     = 0;
					}
				}
			}
		}              

		/// <summary>
		/// A read error aborts the whole list read; other errors, values not marked valid, and
		/// updates without a changed and valid value are dropped, and only what passes every check
		/// reaches HandleSubDeviceListRead.
		/// </summary>
		private void OnDeviceDriverUpdate(IAttributeValueBase newValue, tAttributeFlags byFlags, tParamFlags enFlags,  int iAttributeId, eOnOfflineIdx byOnline)
		{
			// Check if value could not be read from Device, delete updateList, throw method etc.
			if((enFlags & tParamFlags.ERROR_READING) != 0)
			{
				SubDeviceListError();
				return;
			}
			
			// Throw all other error flags, otherwise continue
			if((enFlags & tParamFlags.IS_ERROR_FLAGS) != 0)
			{
				return;
			}
			
			if((enFlags & tParamFlags.IS_VALID_VALUE) == 0)
			{
				//not interessted
				return;
			}
			
			//Exit if no value was changed
			if((byFlags & tAttributeFlags.VALUE_CHANGED) == 0)
			{
				return;
			}
			
			//Exit if VALIDITY_PARAM_DATA has not changed
			if((byFlags & tAttributeFlags.VALIDITY_PARAM_DATA) == 0)
			{
				return;
			}
			
			//Exit if value is invalid
			if((byFlags & tAttributeFlags.VALUE_VALID) == 0)
			{
				return;
			}
			
			HandleSubDeviceListRead(newValue, iAttributeId);
		}
          
		/// <summary>
		/// Re-enters with null whatever the status, which in enSDLSWaitScanMethod starts the list
		/// read.
		/// </summary>
		private void OnMethodScanCompleted(eMethodExecStatus es)
		{
			HandleSubDeviceListRead(null, 0);
		}
		#endregion // IFdtChannelScan methods

		#region Protected Methods

		/// <summary>
		/// Rewrites the request into the gateway form and returns whether that worked; unlike
		/// HandleIFdtCommunication_TransactionRequest it hands nothing to the transaction manager.
		/// </summary>
		protected override bool HandleNewIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
		{
			CWHartGWChannelXmlConverter Converter = XMLConverter as CWHartGWChannelXmlConverter;
			HARTTransactionInfo hti             = Converter.ConvertTransactionRequest(fieldbusFrame) as HARTTransactionInfo;
			// The context keeps the caller's invoke id, so ReportTransactionResponse can answer
			// under it.
			hti.ContextInfo = new BaseContextInfo(invokeId, hti.CommRef);
			bool bRVal                          = TransactionConvertToGw(ref hti);

			return bRVal;
		}

		protected override bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
		{
			bool bRVal                          = false;
			CWHartGWChannelXmlConverter Converter = XMLConverter as CWHartGWChannelXmlConverter;
			
			HARTTransactionInfo hti = Converter.ConvertTransactionRequest(fieldbusFrame) as HARTTransactionInfo;
			hti.ContextInfo = new BaseContextInfo(invokeId, hti.CommRef);
			if(TransactionConvertToGw(ref hti))
			{
				// This channel is passed as the callback, so the reply comes back through
				// OnTransactionResponse.
				bRVal = DTMModule.CommModule.TransactionManager.TransactionRequest(hti, this);
			}
			return bRVal;
		}

		/// <summary>
		/// Replies to requests sent by HandleIFdtCommunication_TransactionRequest; unpacking and
		/// forwarding happen in ReportTransactionResponse.
		/// </summary>
		public override void OnTransactionResponse(BaseTransactionInfo TInfo)
		{
			CWHartGWChannelXmlConverter Converter = XMLConverter as CWHartGWChannelXmlConverter;
			HARTTransactionInfo xiTInfo = TInfo as HARTTransactionInfo;

			ReportTransactionResponse(xiTInfo);
		}

        /// <summary>
        /// Unpacks the sub device response and reports it to the communication callback.
        /// </summary>
        /// <param name="TInfo"></param>
        public void ReportTransactionResponse(BaseTransactionInfo TInfo)
        {
            CWHartGWChannelXmlConverter Converter = XMLConverter as CWHartGWChannelXmlConverter;
            HARTTransactionInfo hti = TInfo as HARTTransactionInfo;

            // Only a reply with response code 0 and no communication error is unpacked; a nonzero
            // code without a communication error becomes ERROR_FATAL, and an existing
            // communication error passes unchanged.
            if((hti.CommandResponse == 0) && (hti.CommError == COMMUNICATION_ERROR.ERROR_NONE))
            {
                // Example: bytes from offset 8 of 0x01, 0x07, 0x00, 0x40 and five data bytes give
                // Command 1, CommandResponse 0, DeviceStatus 0x40 and a five-byte DataResponse, as
                // the byte count 7 includes response code and status.
                int    offset = _ciOffsetSubDeviceResponseCmd;
                hti.Command   = hti.DataResponse[offset++];
                int    length = hti.DataResponse[offset++];
                hti.CommandResponse = hti.DataResponse[offset++];
                length  -= 1;
                hti.DeviceStatus = hti.DataResponse[offset++];
                length  -= 1;
                byte[] newBA = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    newBA[i] = hti.DataResponse[offset++];
                }
                hti.DataResponse = newBA;
            }
            else if (hti.CommError == COMMUNICATION_ERROR.ERROR_NONE)
            {
                hti.CommError = COMMUNICATION_ERROR.ERROR_FATAL;
            }

            // The response is sent only if a callback is still registered for the CommRef;
            // otherwise it is dropped.
            IFdtCommunicationEvents CallBack = GetCommCallback(TInfo.CommRef);
            if(CallBack != null)
            {
                string resp   = Converter.ConvertTransactionResponse(TInfo);
                CallBack.OnTransactionResponse(TInfo.ContextInfo.OriginInvokeId, resp);
            }
        }

        /// <summary>
        /// Needs a gateway connect info registered for the request's CommRef, as RespondToConnect
        /// adds; without one nothing changes and false is returned. On success DataRequest holds
        /// the whole gateway frame and Command becomes _cbyCmdSubDev.
        /// </summary>
        private bool TransactionConvertToGw(ref HARTTransactionInfo hti)
		{
            CWHartGWChannelConnectInfo chi = GetCommInfo(hti.CommRef) as CWHartGWChannelConnectInfo;
            bool bRVal = (null != chi);
			if (bRVal)
			{
				int    dataLen = 0;
				if (hti.DataRequest != null)
				{
					dataLen = hti.DataRequest.Length;
				}
				int    byteCount = dataLen;
				byteCount += _ciCmd77Overhead;
				// Example: command 0x0300 with 3 data bytes gives 3 + 11 + 2 = 16 bytes: 9 bytes
				// of routing, preamble, delimiter and address, then 0x1F, 5, 0x03, 0x00 and the
				// data.
				if (hti.Command > 0xFF)
				{
					byteCount += _ciCmd16BitOverhead;
				}

				byte[] ba = new byte[byteCount];
				int    offset = 0;		
     
				ba[offset++] = _cbyLWAIOCard;
				ba[offset++] = _cbyVALVABEXChannel;
	
				ba[offset++] = _cbyHartPreambleCount;
				ba[offset++] = _cbyHartDelimiter;
				chi.LongAddress.CopyTo(ba, offset);
				offset += _cbyLongAddressLen;

				if (hti.Command > 0xFF)
				{
					ba[offset++] = _cbyCmd16Bit;
					ba[offset++] = (byte)(_ciCmd16BitOverhead + dataLen);
					ba[offset++] = (byte)((hti.Command >> 8) & 0xFF);        
					ba[offset++] = (byte)(hti.Command & 0xFF);        
				}
				else
				{
					ba[offset++] = (byte)(hti.Command & 0xFF);        
					// The byte count keeps only the low 8 bits of dataLen.
					ba[offset++] = (byte)(dataLen);        
				}
				if (dataLen > 0)
				{
					hti.DataRequest.CopyTo(ba, offset);
				}                                            
				hti.DataRequest = ba;                    
				hti.Command = _cbyCmdSubDev;
			}
			return bRVal;
		}

		#endregion // protected Methods


		#region Whole IFdtChannelScan
		/// <summary>
		/// Explicit interface entries forwarding to the inherited ScanRequest and CancelAction.
		/// </summary>
		bool IFdtChannelScan.ScanRequest (string invokeId, string request) 
		{
			return ScanRequest(invokeId, request);
		}
		
		bool IFdtChannelScan.CancelAction (string invokeId) 
		{
			return CancelAction(invokeId);
		}
		#endregion // Whole IFdtChannelScan


		#region protected IFdtChannelScan
		protected override bool HandleIFdtChannelScan_ScanRequest(string invokeId, string request)
		{
			WaitForConnectionType();

            bool retVal = !_scanPending && (!((DDFDTFrameWorkMain)DTMModule).DtmRunsInDeviceCareFrame() || IsWirelessConnected());
            if (retVal)
			{
				// HART_FSK mode is chosen when the upper-cased request contains the HART_IP
				// category GUID at a position greater than 0.
				_IsScanProtocolHartFsk	= (request.ToUpper().IndexOf(BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART_IP)) > 0);
				_scanPending			= true;
				_channelScanPending		= true;
				HandleSubDeviceListRead(null, 0);
			}
            if (!IsWirelessConnected())
            {
                DTMModule.Events.OnErrorMessage(((DDFDTFrameWorkMain)DTMModule).GetLabel("label_wired_scan_not_supported"));
            }
            return (retVal);
		}
		#endregion // protected Methods

		#region public Methods

		/// <summary>
		/// set all children's bus address to the device_list attributes.
		/// </summary>
		/// <param name="dtmDeviceList"></param>
		/// <returns></returns>
		public string SetChildrenAdresses(string dtmDeviceList)
		{
			// Parse errors are swallowed and give null; otherwise the input is returned unchanged
			// after each listed child gets its short address, e.g. busAddress "3|5" writes "3".
			string retVal = null;
			XmlNodeList busAddressNodes = null;
			try
			{
				XmlSeeker dtmDeviceXmlSeeker = new XmlSeeker(dtmDeviceList);
				busAddressNodes = dtmDeviceXmlSeeker.SelectNodes(_DeviceListBusAddressPath);
			}
			catch {;}
			if(busAddressNodes != null)
			{
				foreach (XmlElement busAddress in busAddressNodes)
				{
					if(busAddress != null)
                    {
                        XmlNode busAddressNode = busAddress.Attributes.GetNamedItem(
							_DeviceListBusAddressAttribute);
						// systemTag sits on the Device element, two levels above BusAddress
						// through BusAddressList.
						XmlNode systemTagNode = busAddress.ParentNode.ParentNode.Attributes.
							GetNamedItem(_DeviceListSystemTagAttribute);
                        if(busAddressNode != null && systemTagNode != null)
						{
							string[] addresses = busAddressNode.Value.Split(_DeviceListBusAddressSeparator);
							if(addresses.Length > 0)
							{
								SetChildParameters(systemTagNode.Value, addresses[_DeviceListBusAddressShortAddressIndex]);
							}
						}
					}
				}
				retVal = dtmDeviceList;
			}
			return retVal;
		}

		/// <summary>
		/// Sets the channel parameters and checks version information and channel identification.
		/// </summary>
		/// <param name="strParameterPath"></param>
		/// <param name="strProtocolId"></param>
		/// <param name="document"></param>
		/// <returns>True if the parameters belong to this channel</returns>
		protected override bool HandleIFdtChannel_SetChannelParameters(string strParameterPath, string strProtocolId, string document)
		{
			// After the base accepts, a VersionInformation name, when present, must equal the
			// channel name, and FDTBasicChannel must exist with an fdt:id equal to it; a missing
			// FDTBasicChannel gives false.
			bool retValue = base.HandleIFdtChannel_SetChannelParameters(strParameterPath, strProtocolId, document);
			if(retValue)
			{
				XmlSeeker xmlSeeker = new XmlSeeker(document);
				// check version information
				XmlElement foundNode = xmlSeeker.SelectSingleNode("//x:FDT/x:FDTChannelType/fdt:VersionInformation") as XmlElement;
				if(foundNode != null)
				{
					retValue = (foundNode.Attributes["name"].Value == ChannelName);
				}

				// check channel identification
				if(retValue)
				{	
					retValue = false;
					foundNode = xmlSeeker.SelectSingleNode("//x:FDT/x:FDTBasicChannel") as XmlElement;
					if(foundNode != null)
					{
						retValue = (foundNode.Attributes["fdt:id"].Value == ChannelName);
					}
				}
			}
			return retValue;
		}

        #endregion // public Methods
    }
}
