using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Diagnostics;
using System.Configuration;
using Jigfdt.Fdt100;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;
using DeviceDriverAccess;
using ZenbeFen.JobManager;
using System.Runtime.InteropServices;
using XPComponent.DDSDK1Manager;
using SDKTYPELIBLib;
using CWGenericBase;
using DeviceDriver;
using Types;

namespace DDFDTFrameWork
{
    [Guid("565495D1-326C-45F6-B57C-45D66980E2C9")]		
    [ProgId("DDFDTFrameWork.WHAGWEHStandardCode")]
    [ComVisible(true)]
    public class DDFDTFrameWorkMain : DDGatewayDTM, ITransactionCallback, IDtm2
    {
        /// <summary>
        /// Xpath, das das Wurzelelement einer LDH enthält
        /// </summary>
        public const string _FdtHartDtmDevicePath = "//x:FDT/x:DtmDevice";

        /// <summary>
        /// Name des Attributs im Wurzelelement einer HART LDH, das die Kennung enthält
        /// </summary>
        public const string _DtmDeviceTagAttribute = "fdt:tag";

        public const string _SlaveAddressPath = "//x:FDT/x:DtmDevice/x:BusInformation/x:SlaveAddress";

        public const string _SlaveAddressAttribute = "slaveAddress";

        private const string _FdtValueVariantPath = "/fdt:Value/fdt:Variant";
        private const string _FdtStringDataPath = "/fdt:Value/fdt:Variant/fdt:StringData";
        private const string _FdtNumberDataPath = "/fdt:Value/fdt:Variant/fdt:NumberData";

        private const string _ExportedDtmVariablesPathName = "//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name=";

        /// <summary>
        /// Xpath, das auf die Kennung im Wurzelelement zeigt, falls diese aus dem FG Ident-Counter stammt
        /// </summary>
        public const string _DdcTagPath = _ExportedDtmVariablesPathName + "'__DDC__TAG']" + _FdtStringDataPath;

        /// <summary>
        /// Name des Attributs, das zum Schreiben der DDC-Kennung verwendet wird
        /// </summary>
        public const string _DdcTagAttribute = "string";

        /// <summary>
        /// Xpath, das auf die Busadresse zeigt, falls diese als DDC-Variable vorhanden ist
        /// </summary>
        public const string _DdcBusAddressPath = _ExportedDtmVariablesPathName + "'__DDC__BUS_ADDRESS']" + _FdtNumberDataPath;

        /// <summary>
        /// Name des Attributs, das zum Schreiben der DDC-Busadresse verwendet wird
        /// </summary>
        public const string _DdcBusAddressAttribute = "number";

        /// <summary>
        /// Xpath, das auf die HartDeviceAddress als DTM-Variable zeigt
        /// </summary>
        public const string _FdtHartExtensionPath = _ExportedDtmVariablesPathName + "'FdtHartExtension']";

        /// <summary>
        /// Postfix, um aus dem Xpath _FdtHartExtensionPath einen Xpath zu _DatHartDeviceAddressPath zu erzeugen
        /// </summary>
        public const string _HartDeviceAddressSubPath = "/fdt:DtmVariables[@name='HartDeviceAddress']";

        /// <summary>
        /// Xpath, das auf eine DTM-Variable zeigt, die den verwendeten HART-PL enthält
        /// </summary>
        public const string _ActiveProtocolVariable = "/fdt:DtmVariable[@name='activeProtocolId']";

        /// <summary>
        /// Xpath, das auf eine DTM-Variable zeigt, die die verwendete HART-Adressierung enthält
        /// </summary>
        public const string _AddressingModeVariable = "/fdt:DtmVariable[@name='addressingMode']";

        public const string _EnumeratorEntrySubPath = "/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry";

        /// <summary>
        /// Xpath zum Long-Tag einer Wireless LDH
        /// </summary>
        public const string _HartExtensionLongTagPath = _ExportedDtmVariablesPathName + "'FdtHartExtension']" + _HartDeviceAddressSubPath + "/fdt:DtmVariable[@name='longTag']" + _FdtStringDataPath;

        /// <summary>
        /// Name des Attributs für den Long-Tag
        /// </summary>
        public const string _HartExtensionLongTagAttribute = "string";

        /// <summary>
        /// Name des Attributs, mit dem die verwendeten Bussysteme angegeben werden ( z.B. in BusCategory-Elementen )
        /// </summary>
        public const string _BuscategoryAttribute = "busCategory";

        /// <summary>
        /// Id des HART5-Protokolls
        /// </summary>
        public const string _HartBasicProtocolId = "036D1498-387B-11D4-86E1-00E0987270B9";

        /// <summary>
        /// Id des HART7-Wireless-Protokolls
        /// </summary>
        public const string _HartWirelessProtocolId = "74D29D22-F752-40EF-A747-ACA72C791155";

        /// <summary>
        /// Id des HART7-Rs485-Protokolls
        /// </summary>
        public const string _HartRs485ProtocolId = "58001A08-C178-4A59-A76B-9EF9111CB83D";

        /// <summary>
        /// Id des HART7-IP-Protokolls
        /// </summary>
        public const string _HartIpProtocolId = "D122D172-F0C7-4B03-965B-512CD4C0871E";

        /// <summary>
        /// Id des HART-FSK-Protokolls
        /// </summary>
        public const string _HartFskProtocolId = "98503B8F-0FFB-4EB7-BB67-F4D6BD16DB8D";

        /// <summary>
        /// Id des HART-IrDA-Protokolls
        /// </summary>
        public const string _HartInfraredProtocolId = "EF708CB7-A2A1-42AF-890C-15CEB680CC12";

        public const string _HartWirelessProtocolName = "HART Wireless";

        public const string _HartRs485ProtocolName = "HART RS485";

        public const string _HartIpProtocolName = "HART IP";

        /// <summary>
        /// Position des HART5-Protokolls in der Enumeration
        /// </summary>
        public const int _HartBasicProtocolEnumIndex = 0;

        /// <summary>
        /// Position des Wireless HART-Protokolls in der Enumeration
        /// </summary>
        public const int _HartWirelessProtocolEnumIndex = 2;

        /// <summary>
        /// Position des Rs485 HART-Protokolls in der Enumeration
        /// </summary>
        public const int _HartRs485ProtocolEnumIndex = 3;

        /// <summary>
        /// Position des HART-IP-Protokolls in der Enumeration
        /// </summary>
        public const int _HartIpProtocolEnumIndex = 5;

        public const string _LongTagAttributeName = "longTag";

        //fields para exportar protocolo
        private Hashtable _htFunctionIdLabelIds = null;
        private Hashtable _htLabels = null;
        private Hashtable _htAttrIds = null;
        /// <summary>
        /// Dient zur Behandlung von execute bei Jobs
        /// </summary>
        private delAsyncJobExecute _delJobExecuter = null;

        #region Felder der Basisklasse
        private DDFDTFrameWorkComm m_Comm;
        private CWGenericBase.CWDDBusinessObject m_BO;
        #endregion

        #region Felder der DTM
        private CHostResource _HostResource = null;

        /// <summary>
        /// Letzter Wert der DtmAdressDaten-Variable
        /// </summary>
        private string _strValueDtmAddressDataUpdate = string.Empty;

        /// <summary>
        /// Letzter Wert der DeviceAdressDaten-Variable
        /// </summary>
        private string _strValueDeviceAddressDataUpdate = string.Empty;

        /// <summary>
        /// Hashtable von offenen ActiveX-Masken
        /// </summary>
        private Hashtable _htOpenFunctions = null;

        /// <summary>
        /// 65535 in a device's Modbus base address means no mapping, and it is printed as the
        /// unknown text.
        /// </summary>
        private const int _ciModbusUnknown = 65535;
        private const string _csModbusUnknownText = "-/-";
        private const string _csTextEncoding = "windows-1252";
        /// <summary>
        /// Padding character for the 32-byte tag field is the space (32).
        /// </summary>
        private const char _ccPadChar = (char)32;

        private const string _cstrLocaleVarName = "__DDC_ADDONS.0.__DDC__HOSTLOCALE";
        #endregion

        #region XML-Dokument für verbundene DTMs
        private const string _cstrELEMENT_DEVICES = "Devices";
        private const string _cstrELEMENT_DEVICE = "Device";
        private const string _cstrATTR_SYSTEMTAG = "systemtag";
        private const string _cstrATTR_NAME = "name";
        private const string _cstrATTR_ADDRESS = "address";
        private const string _cstrATTR_TAG = "tag";
        private const string _cstrATTR_NEWTAG = "newTag";
        private const string _cstrATTR_NEWADDRESS = "newAddress";
        #endregion

        #region XML-Dokument für die Firmware-Aktualisierung
        /// <summary>
        /// Wert für Channel-Attribut
        /// </summary>
        private const string _cstrATTR_CHANNEL = "channel";

        /// <summary>
        /// Wert für IoCard-Attribut
        /// </summary>
        private const string _cstrATTR_IOCARD = "iocard";

        /// <summary>
        /// Wert für LongAddress-Attribut
        /// </summary>
        private const string _cstrATTR_LONGADDRESS = "longaddress";
        #endregion

        #region Id der Bediengerüste
        /// <summary>
        /// These ids must match the ids handed to the frame in CalculateFunctions and checked in
        /// OnActiveXChanged.
        /// </summary>
        private const int _ciFunctionIdOnlineParam = 2;
        private const int _ciFunctionIdOfflineParam = 4;
        private const int _ciFunctionIdConfiguration = 5;
        private const int _ciFunctionIdDiagnosis = 9;
        private const int _ciFunctionIdReset = 30;
        private const int _ciFunctionIdLockUnlock = 31;
        private const int _ciFunctionIdUpdateFirmware = 32;
        private const int _ciFunctionIdSetDTMAddress = 33;
        private const int _ciFunctionIdSetDeviceAddress = 34;
        private const int _ciFunctionIdDeviceDTMInfo = 35;
        private const int _ciFunctionIdSelfTest = 36;
        private const int _ciFunctionIdShadowList = 37;
        private const int _ciFunctionIdStatus = 1003;
        #endregion

        #region Id für AboutBox
        /// <summary>
        /// ID des "Über..."-Bediengerüsts
        /// </summary>
        private const int _ciFunctionIdAboutBox = 20002;
        #endregion

        #region ProgIds
        private const string _cstrInnerProgIdAbout = "ZenbeFen.AboutBox.WGWEHAboutBox";
        #endregion

        #region Feste Init-Strings für Bediengerüste
        private readonly string _cstrInitOnline = "OnlineDataSet=True|RootMenu=" + enumTLO.root_menu_online_parameterization.ToString() + "|EnableMenuBar=Disabled|LockGui=All";
        private readonly string _cstrInitOffline = "OnlineDataSet=False|RootMenu=" + enumTLO.root_menu_offline_parameterization.ToString() + "|EnableMenuBar=Disabled|LockGui=All";
        private readonly string _cstrInitReset = "OnlineDataSet=True|RootMenu=" + enumTLO.root_menu_online_reset.ToString() + "|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
        private const string _cstrInitSelfTest = "OnlineDataSet=True|RootMenu=root_menu_online_self_test|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
        private const string _cstrInitDiagnosis = "OnlineDataSet=True|RootMenu=root_menu_online_diagnosis|EnableMenuBar=Disabled|LockGui=All";
        private const string _cstrInitSetDTMAddress = "OnlineDataSet=False|RootMenu=root_menu_dtmaddress|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
        private const string _cstrInitSetDeviceAddress = "OnlineDataSet=True|RootMenu=root_menu_deviceaddress|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
        private const string _cstrShadowList = "OnlineDataSet=True|RootMenu=root_menu_shadowlist|EnableMenuBar=Disabled|LockGui=All|InitialShowTreeview=Disabled";
        private readonly string _cstrInitAbout = "EnableMenuBar=Disabled|LockGui=All";
        #endregion

        #region FDT-Funktionsnamen
        private const string _cstrFDTNameReset = "Reset";
        private const string _cstrFDTNameSelfTest = "Self Test";
        private const string _cstrFDTNameSetDTMAddress = "SetDTMAddress";
        private const string _cstrFDTNameSetDeviceAddress = "SetDeviceAddress";
        private const string _cstrFDTNameShadowList = "ShadowList";
        private const string _cstrFDTNameENP = "ENP";
        private const string _cstrFDTNameAbout = "About";
        #endregion

        #region Strings
        private const string _cstrManufacturerIconPath = "Manufacturer.ico";
        private const string _cstrChannelName = "WGWSerialChannel";
        #endregion

        #region DTM-Kennung
        public const string DEVICE_NAME_DDFDTFrameWork = "WHAGWEHFdtFrameWork";
        public const string DTM_CLASSID = "565495D1-326C-45F6-B57C-45D66980E2C9";
        public const string DTM_PROGID = "DDFDTFrameWork.WHAGWEHStandardCode";
        public readonly DateTime DTM_DATE = LocalDefinitions.CCOMPILEDATE;
        #endregion

        [DllImport("kernel32.dll", EntryPoint = "GetUserGeoID")]
        public static extern int GetUserGeoID(int geoClass);

        #region Constructor & Destructor

        /// <summary>
        /// Der Konstruktor der Referenz-DTM. Für die DTMs, die auf der Referenz-DTM basieren, sind hier Communication-, BusinessObject-Instanzen, sowie die Execution-Priorität für Run-Jobs/Asynchronous-Jobs anzugeben.
        /// </summary>
        public DDFDTFrameWorkMain()
            : base()
        {
            m_Comm = new DDFDTFrameWorkComm();
            m_BO = new FrameWorkBo();

            //Legt die Verknüpfung der oben definierten Communication- und BusinessObject-Instanzen sowie den Namen der zu lesenden Gerätebeschreibung fest.
            if (!InitializeComponents(m_Comm, m_BO))
            {
                this.Events.OnErrorMessage("Environment could not be initialized!");
            }

            //SDKManager automatisch hinzufügen
            this.Components.AddComponent("SDKManager",( CWGenericBase.IComponent) new DDSDKManager());

            _HostResource = new CHostResource();
            this.Resource.SetResourceManager(_HostResource);

            this.Configuration.TriggerGCOnShutDown = true;
            _delJobExecuter = new delAsyncJobExecute(ExecuteJob);

            _htOpenFunctions = new Hashtable();

            //init for fdt id labels
            _htLabels = new Hashtable();
            _htFunctionIdLabelIds = new Hashtable();
            _htAttrIds = new Hashtable();
        }
        #endregion

        #region Registry Handling
        /// <summary>
        /// Performs the registration in the local registry. This function ist called by the operating system during the registration process.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterClass(string key)
        {
            CWBaseDTM.RegisterAll(key, DTM_CLASSID);
        }

        /// <summary>
        /// Performs the unregistration in the local registry. This function ist called by the operating system during the unregistration process.
        /// Diese Methode wird vom Betriebssystem aufgerufen und führt die lokale Deinstallation des COM-Objektes in der Registry aus.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
            CWBaseDTM.UnregisterAll(key, DTM_CLASSID);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Stellt fest, ob rahmenende Cf gestartet ist
        /// </summary>
        /// <returns></returns>
        private bool IsFieldCareFrame()
        {
            const string cstrFieldCareFrmae = "fmpframe";

            string strFrameName = Process.GetCurrentProcess().ProcessName;
            // The process name is compared case-insensitively by lowering it.
            return (strFrameName.ToLower() == cstrFieldCareFrmae);
        }

        /// <summary>
        /// Erstellt das <Device>-Element mit den Tags als XmlElement
        /// </summary>
        /// <param name="strSystemTag"></param>
        /// <returns></returns>
        private System.Xml.XmlElement GetChildDtmAddressInfo(XmlDocument xmlDocument, string strSystemTag)
        {
            XmlElement xmlResultElement = null;
            Jigfdt.Fdt100.IDtm osubDTM = null;
            // Each lookup is paired with ReleaseDtmForSystemTag below. The result is null when the
            // child has no parameter interface or returns empty parameters.
            osubDTM = Topology.GetDtmForSystemTag(strSystemTag);
            if (osubDTM != null)
            {
                Jigfdt.Fdt100.IDtmParameter dtmparam = osubDTM as Jigfdt.Fdt100.IDtmParameter;
                if (dtmparam != null)
                {
                    string pars = dtmparam.GetParameters("FDT");
                    if ((pars != null) && (pars != ""))
                    {
                        XmlParameters xmlpars = null;
                        xmlpars = new XmlParameters(pars,
                            this.Tracer, this.XMLSchemaPath, this.DtmDataPath);
                        xmlResultElement = xmlDocument.CreateElement(_cstrELEMENT_DEVICE);
                        xmlResultElement.SetAttribute(_cstrATTR_SYSTEMTAG, strSystemTag);
                        xmlResultElement.SetAttribute(_cstrATTR_NAME, xmlpars.DeviceType.VersionInformation.Name);
                        xmlResultElement.SetAttribute(_cstrATTR_ADDRESS, xmlpars.SlaveAddress);
                        xmlResultElement.SetAttribute(_cstrATTR_TAG, xmlpars.FDTTag);

                    }
                }
                Topology.ReleaseDtmForSystemTag(strSystemTag);
            }
            return xmlResultElement;
        }

        /// <summary>
        /// Dienst zur Ermittlung der Adresse und der Firmware-Aktualisierungsdaten
        /// </summary>
        private void StartChildDtmSetAddress()
        {
            string[] sSystemTagArray = null;
            XmlDocument xmlDocument = null;
            XmlElement xmlDevices = null;

            // The Devices document lists each child on this channel with its systemtag, name,
            // address and tag. It is written to the read variable for the address mask.
            xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "", ""));

            // root node of xml document
            xmlDevices = xmlDocument.CreateElement(_cstrELEMENT_DEVICES);
            xmlDocument.AppendChild(xmlDevices);

            // When there are no child nodes, an empty Devices element is still written.
            if (Topology.GetChildNodes(this.SystemTag, this.Channel(DDFDTFrameWorkMain._cstrChannelName).ChannelPath, ref sSystemTagArray))
            {
                XmlElement xmlDevice = null;
                foreach (string strSystemTag in sSystemTagArray)
                {
                    xmlDevice = GetChildDtmAddressInfo(xmlDocument, strSystemTag);
                    if (xmlDevice != null)
                    {
                        xmlDevices.AppendChild(xmlDevice);
                    }
                }
            }
            WriteValueToVariable(enumTLO.var_sub_dtm_read_address_data.ToString(), xmlDocument.InnerXml);

            // The initial value is stored so that OnDtmAddressDataUpdate ignores it and reacts
            // only to later edits.
            _strValueDtmAddressDataUpdate = StartObservingStringValue(enumTLO.var_sub_dtm_write_address_data.ToString(),
                    new tObserverCallBack(OnDtmAddressDataUpdate), eOnOfflineIdx.Online);
        }

        /// <summary>
        /// Answers var_trigger_dtm_item_list_read: the child DTMs on the channel go to the offline
        /// var_dtm_item_list, each a wireless device (the channel sets every child to HART
        /// Wireless) below the gateway's DTM (index 0).
        /// </summary>
        private void OnDtmItemListRead(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            string[] sSystemTagArray = null;
            ZenbeFen.Wgw.Pf.Serializable.DtmItemListExtend dtmList = new ZenbeFen.Wgw.Pf.Serializable.DtmItemListExtend();
            if (Topology.GetChildNodes(this.SystemTag, this.Channel(DDFDTFrameWorkMain._cstrChannelName).ChannelPath, ref sSystemTagArray))
            {
                XmlDocument xmlDocument = new XmlDocument();
                int iIndex = 0;
                foreach (string strSystemTag in sSystemTagArray)
                {
                    XmlElement xmlDevice = GetChildDtmAddressInfo(xmlDocument, strSystemTag);
                    if (xmlDevice != null)
                    {
                        string strTag = xmlDevice.GetAttribute(_cstrATTR_TAG);
                        dtmList.AddDevice(new ZenbeFen.Wgw.Pf.Serializable.DtmItemType { Index = ++iIndex, ParentIndex = 0, Tag = strTag, ProjectTag = strTag, Wireless = true });
                    }
                }
            }
            dtmList.UpdateDeviceList();
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(ZenbeFen.Wgw.Pf.Serializable.DtmItemList)).Serialize(writer, dtmList._List);
            this.DeviceDriver.ValueMenuItemSetValue(GetAttribute(enumTLO.var_dtm_item_list.ToString(), 7), eOnOfflineIdx.Offline, writer.ToString(), null);
        }

        private void StartChildDeviceSetAddress()
        {
            // Device addresses are observed in the offline dataset, unlike DTM addresses, which
            // are observed online. The matching stop call must use the same index and variable.
            _strValueDeviceAddressDataUpdate = StartObservingStringValue(enumTLO.var_sub_device_write_address_data.ToString(),
                    new tObserverCallBack(OnDeviceAddressDataUpdate), eOnOfflineIdx.Offline);
        }

        private void StopChildDtmSetAddress()
        {
            // A new delegate over the same method is passed to stop. It must match the one passed
            // at start in target and method.
            StopObservingStringValue(enumTLO.var_sub_dtm_write_address_data.ToString(), new tObserverCallBack(OnDtmAddressDataUpdate), eOnOfflineIdx.Online);
        }

        private void StopChildDeviceSetAddress()
        {
            StopObservingStringValue(enumTLO.var_sub_device_write_address_data.ToString(), new tObserverCallBack(OnDeviceAddressDataUpdate), eOnOfflineIdx.Offline);
        }

        #endregion

        #region Überschreibungen

        protected override void OnConfigured()
        {
            try
            {
                // Get culture and overwrite it in device variable
                String geoID = "";
                // Geo class 16 asks Windows for the nation id. It is formatted as two or more hex
                // digits behind "0X", for example 0x7A gives "0X7A".
                int localeGeoType = 16;
                geoID = "0X" + GetUserGeoID(localeGeoType).ToString("X2");
                // LCID 0x0409 is used by default and 0x0411 for the Japanese geo id. The value
                // goes into the host locale variable of the device description.
                int nLCID = 0x0409;
                if (geoID.ToUpper() == "0X7A" | geoID.ToUpper() == "JPN" | geoID.ToUpper() == "JP")
                {
                    nLCID = 0x0411;
                }

                short Attribute_ID; // assigned with below method
                int tloAttrID; // assigned with below method
                // Attribute 7 is the one written with values. An id of 0 means not found, and the
                // write is skipped.
                Attribute_ID = this.DeviceDriver.GetTLOId(_cstrLocaleVarName);
                if (Attribute_ID != 0)
                {
                    tloAttrID = this.DeviceDriver.GetTLOAttributeId(Attribute_ID, 7);
                    if (tloAttrID != 0)
                    {
                        this.DeviceDriver.ValueMenuItemSetValue(tloAttrID, eOnOfflineIdx.Online, nLCID, null);
                    }
                }
            }
            catch
            {
            }

            //Hier wird der Converter initialisiert
            _HostResource.DeviceDriver = this.DeviceDriver;
            // From here on, opening and closing masks reach OnActiveXChanged, which keeps the open
            // function table and the address observers in step.
            ActiveX.AddDelegate(new DelegateActiveXChange(OnActiveXChanged));
            //Basisklasse den Rest der Initialisierung machen lassen
            base.OnConfigured();
        }

        /// <summary>
        /// FDT_InstantiateDTM-methode der Basis-DTM, die neben einer Basisfunktionalität mit InitializeChannels, CalculateParameters und CalculateFunctions, entsprechend der Deklaration, statische
        /// Parameterwerte, die z.B. vom zu verwendenden Bussystem abhängen und dementsprechend von außen vorgegeben und somit interaktiv verändert werden können, bereitstellt.
        /// </summary>
        protected override bool HandleIDtm_Config(string userInfo)
        {
            // The base configuration runs first so the device driver exists before labels are
            // observed.
            bool bResult = base.HandleIDtm_Config(userInfo);
            // Function labels go into the function id table, so their later changes trigger
            // RecalculateFunctions. The remaining labels only feed GetLabel for printing.
            StartFunctionIdObservingLabel(enumTLO.label_function_reset);
            StartFunctionIdObservingLabel(enumTLO.label_function_self_test);
            StartFunctionIdObservingLabel(enumTLO.label_function_set_dtm_addresses);
            StartFunctionIdObservingLabel(enumTLO.label_function_set_device_addresses);
            StartFunctionIdObservingLabel(enumTLO.label_function_shadow_list);
            StartFunctionIdObservingLabel(enumTLO.label_function_enp);
            StartFunctionIdObservingLabel(enumTLO.label_function_about);
            //para exportar protocolo:
            StartObservingLabel(enumTLO.label_modbus_addresses);
            StartObservingLabel(enumTLO.var_device_analoguevalue_ascii);
            StartObservingLabel(enumTLO.var_device_pv_ascii);
            StartObservingLabel(enumTLO.var_device_sv_ascii);
            StartObservingLabel(enumTLO.var_device_tv_ascii);
            StartObservingLabel(enumTLO.var_device_qv_ascii);
            StartObservingLabel(enumTLO.label_device_status);
            StartObservingLabel(enumTLO.label_longtag);
            StartObservingLabel(enumTLO.var_device_longaddress_hex);
            // The shadow list's "generate from project tree" asks for the child DTMs' list.
            int iDtmListTriggerAttrId;
            StartAttributeObserving(enumTLO.var_trigger_dtm_item_list_read.ToString(), new tObserverCallBack(OnDtmItemListRead),
                eOnOfflineIdx.Offline, (short)tAttributeType.attr_TLO_ATTR_StringValue, out iDtmListTriggerAttrId);
            return bResult;
        }

        /// <summary>
        /// Es kann sinnvoll sein, bei der Freigabe der Schnittstellen vorher noch Ressourcen freizugeben.
        /// </summary>
        protected override bool ReleaseComponents()
        {
            // The host resource is released before the base class releases its components.
            if (_HostResource != null)
            {
                _HostResource.Release();
                _HostResource = null;
            }

            // Every observed label is stopped before the tables are cleared, while the device
            // driver is still available, so no callbacks arrive after the base releases.
            if (_htAttrIds != null)
            {
                foreach (enumTLO en in _htAttrIds.Keys)
                {
                    StopObservingLabel(en);
                }

                _htAttrIds.Clear();

                _htFunctionIdLabelIds.Clear();
                _htLabels.Clear();
            }

            return base.ReleaseComponents();
        }

        /// <summary>
        /// InitializeChannels, welche die benutzten Kommunikationskanäle und die von den einzelnen Kanäle nutzbaren Bussystem hinzufügt.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        protected override bool InitializeChannels(string deviceName)
        {
            string[] astrBusCategoryIDs;
            // Under the fmpframe process, only the plain HART bus category is offered on the
            // channel; other frames also get HART wireless.
            if (IsFieldCareFrame())
            {
                astrBusCategoryIDs = new string[] {
                    ZenbeFen.BaseDefinitions.BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART) };
            }
            else
            {
                astrBusCategoryIDs = new string[] {
                    ZenbeFen.BaseDefinitions.BaseFunctions.GetCategoryGUID(BUSCATEGORIES.HART),_HartWirelessProtocolId};
            }
            this.AddChannel(new CDDFDTFrameworkChannel(_cstrChannelName, this, m_Comm, m_BO, astrBusCategoryIDs));
            return true;
        }

        /// <summary>
        /// HandleIDtm_Information-methode, die die DTM-Art und Version einträgt.
        /// </summary>
        /// <param name="DtmInfo"></param>
        protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
        {
            Hashtable htBusCategories = new Hashtable();
            // The version string is formed from the first four fields of the assembly version, for
            // example 1.2.3.4.
            DtmInfo.Initialize(DEVICE_NAME_DDFDTFrameWork, "Landezo+Dradalio", DTMACCESS.op_versiondata, this.AssemblyVersion.ToString(4), DTM_DATE);

            DtmInfo.AddSchemaPath(_HartWirelessProtocolId, Path.Combine(DtmDataPath, "Schema\\74D29D22-F752-40EF-A747-ACA72C791155"));

            DeviceTypeInfo DTypeInfo = new DeviceTypeInfo(DEVICE_NAME_DDFDTFrameWork, "Landezo+Dradalio", "", "", "", DTMACCESS.op_versiondata, this.AssemblyVersion.ToString(4), DTM_DATE);
            DTypeInfo.AddLanguage(LANGUAGE_ID.English_US);
            DTypeInfo.AddBusCategory(_HartWirelessProtocolId, _HartWirelessProtocolName, COMMTYPE.bidirect);
            DTypeInfo.AddBusCategory(BUSCATEGORIES.HART, COMMTYPE.singledirect);
            DTypeInfo.AddBusCategory(_HartIpProtocolId, _HartIpProtocolName, COMMTYPE.typeless);
            DTypeInfo.AddBusCategory(_HartRs485ProtocolId, _HartRs485ProtocolName, COMMTYPE.typeless);
            // The device icon is set only when Device.ico exists in the data path.
            if (File.Exists(DtmDataPath + "\\Device.ico"))
            {
                DTypeInfo.SetIcon(DtmDataPath + "\\Device.ico");
            }

            this.AddDeviceTypeAssemblies(ref DtmInfo, DTypeInfo);

        }

        /// <summary>
        /// HandleIDtm_Parmeter-methode, die statische Parameterwerte, die von zu verwendenden Bussystem abhängen und somit interaktiv verändert werden können, eingetragen.
        /// </summary>
        /// <param name="ParamInfo"></param>
        protected override bool CalculateParameters(ref ParameterInfo ParamInfo)
        {
            ParamInfo.Initialize(this.DtmDeviceName, "Landezo+Dradalio", DTMACCESS.op_versiondata, this.AssemblyVersion.ToString(4), DTM_DATE);

            ParamInfo.AddLanguage(LANGUAGE_ID.English_US);
            ParamInfo.AddBusCategory(_HartWirelessProtocolId, _HartWirelessProtocolName, COMMTYPE.bidirect);
            ParamInfo.AddBusCategory(BUSCATEGORIES.HART, COMMTYPE.singledirect);
            ParamInfo.AddBusCategory(_HartIpProtocolId, _HartIpProtocolName, COMMTYPE.typeless);
            ParamInfo.AddBusCategory(_HartRs485ProtocolId, _HartRs485ProtocolName, COMMTYPE.typeless);

            ParamInfo.BusInformation = new ZenbeFen.Communication.Hart.CWHartBusInformation();

            return true;
        }

        /// <summary>
        /// HandleIDtm_Functions-methode, die Menüeinträge und somit verfügbare Bediengerüste bereitstellt.
        /// </summary>
        /// <param name="FuncInfo"></param>
        protected override bool CalculateFunctions(ref FunctionInfo FuncInfo)
        {
            //Damit ist sichergestellt, dass immer die aktuelle Sprachversion eingetragen ist
            CultureInfo Culture = new CultureInfo(this.LanguageId, false);
            // The UI culture is set from the DTM language before labels and names are produced, so
            // the function list appears in the current language.
            Thread.CurrentThread.CurrentUICulture = Culture;
            //##################################
            //Hier die Funktionen, die dynamisch aufgebaut werden sollen
            //##################################

            //######################
            //T2: Parametrierung
            //######################
            //Für die Funktion 'T2: Parametrierung' soll immer der entsprechende menue Baum angezeigt werden, über den der Anwender auf das System Lesend und Schreibend zugreifen kann.
            //Entsprechend kann das Init-File statisch mit dem eben diesen Menue-Baum laden.

            //Die ID für die Parameterize-Funktion: 4
            FuncInfo.AddStandardFunction(APPLIDS.op_param_ParameterizeID, APPLIDS.op_param_ParameterizeID.ToString(), "", DDFDTFrameWorkMain._ciFunctionIdOfflineParam, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdOfflineParam) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT | (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdOfflineParam) ? FEATURE.NOFUNCTION : FEATURE.FORMVIEW), "EHWGWSDKModule.EHWGW", this._cstrInitOffline, DATASET.Hart_MapToDevice);

            //Die ID für die Online-Parametrierung: 2
            FuncInfo.AddStandardFunction(APPLIDS.op_param_OnlineParameterizeID, APPLIDS.op_param_OnlineParameterizeID.ToString(), "", DDFDTFrameWorkMain._ciFunctionIdOnlineParam, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdOnlineParam) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT | (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdOnlineParam) ? FEATURE.NOFUNCTION : FEATURE.FORMVIEW), "EHWGWSDKModule.EHWGW", this._cstrInitOnline, DATASET.Hart_MapToDevice);

            //######################
            //T1: Diagnostik
            //######################
            //Für die Funktion 'T1: Diagnostik' soll immer der entsprechende menue Baum angezeigt werden, über den der Anwender auf das System Lesend und Schreibend zugreifen kann.
            //Entsprechend kann das Init-File statisch mit dem eben diesen Menue-Baum laden.

            //Die ID für die Online-Diagnose-Funktion: 9
            FuncInfo.AddStandardFunction(APPLIDS.op_diag_DiagnosisID, APPLIDS.op_diag_DiagnosisID.ToString(), "", DDFDTFrameWorkMain._ciFunctionIdDiagnosis, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdDiagnosis) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, "EHWGWSDKModule.EHWGW", _cstrInitDiagnosis, DATASET.Hart_MapToDevice);

            //######################
            //T4: Inbetriebnahme
            //######################
            //Für die Funktion 'T4: Inbetriebnahme' soll immer der entsprechende menue Baum angezeigt werden, über den der Anwender auf das System Lesend und Schreibend zugreifen kann.
            //Entsprechend kann das Init-File statisch mit dem eben diesen Menue-Baum laden.

            //Die ID für die Reset-Funktion: 30
            FuncInfo.AddUserFunction(this.GetLabel(enumTLO.label_function_reset), DDFDTFrameWorkMain._cstrFDTNameReset, "", DDFDTFrameWorkMain._ciFunctionIdReset, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdReset) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, "EHWGWSDKModule.EHWGW", this._cstrInitReset, DATASET.Hart_MapToDevice);

            //######################
            //T3: Inspektion
            //######################
            //Für die Funktion 'T3: Inspektion' soll immer der entsprechende menue Baum angezeigt werden, über den der Anwender auf das System Lesend und Schreibend zugreifen kann.
            //Entsprechend kann das Init-File statisch mit dem eben diesen Menue-Baum laden.

            //Die ID für die Self-Test: 36
            //
            FuncInfo.AddUserFunction(this.GetLabel(enumTLO.label_function_self_test), DDFDTFrameWorkMain._cstrFDTNameSelfTest, "", DDFDTFrameWorkMain._ciFunctionIdSelfTest, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdSelfTest) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, "EHWGWSDKModule.EHWGW", _cstrInitSelfTest, DATASET.Hart_MapToDevice);

            //Die ID für die Set DTM Address: 33
            //
            FuncInfo.AddUserFunction(this.GetLabel(enumTLO.label_function_set_dtm_addresses), DDFDTFrameWorkMain._cstrFDTNameSetDTMAddress, "", DDFDTFrameWorkMain._ciFunctionIdSetDTMAddress, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdSetDTMAddress) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, "EHWGWSDKModule.EHWGW", _cstrInitSetDTMAddress, DATASET.Hart_MapToDevice);

            //Die ID für die Set Device Address: 34
            //
            FuncInfo.AddUserFunction(this.GetLabel(enumTLO.label_function_set_device_addresses), DDFDTFrameWorkMain._cstrFDTNameSetDeviceAddress, "", DDFDTFrameWorkMain._ciFunctionIdSetDeviceAddress, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdSetDeviceAddress) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, "EHWGWSDKModule.EHWGW", _cstrInitSetDeviceAddress, DATASET.Hart_MapToDevice);

            //Die ID für Shadow List: 37
            //
            FuncInfo.AddUserFunction(this.GetLabel(enumTLO.label_function_shadow_list), DDFDTFrameWorkMain._cstrFDTNameShadowList, "", DDFDTFrameWorkMain._ciFunctionIdShadowList, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdShadowList) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, "EHWGWSDKModule.EHWGW", _cstrShadowList, DATASET.Hart_MapToDevice);

            //######################
            //Über...
            //######################
            //Für die Funktion 'Über...' soll immer nur das 'Über...'-Bild angezeigt werden, ohne SubTree.
            //Entsprechend kann das Init-File statisch geladen werden.

            //Die ID für das 'Über'-Bild: 20002
            FuncInfo.AddUserFunction(this.GetLabel(enumTLO.label_function_about), DDFDTFrameWorkMain._cstrFDTNameAbout, "", DDFDTFrameWorkMain._ciFunctionIdAboutBox, (!_htOpenFunctions.Contains(DDFDTFrameWorkMain._ciFunctionIdAboutBox) ? STATUS.enabled : STATUS.disabled), FEATURE.PRINT, _cstrInnerProgIdAbout, _cstrInitAbout, DATASET.Hart_MapToDevice, _cstrManufacturerIconPath);

            return true;
        }

        /// <summary>
        /// Methode zur Angabe der Dokumentation für die FDT_GetDoc()-Methode
        /// </summary>
        /// <param name="strXMLFDTFunctionCall"></param>
        /// <param name="functionId"></param>
        /// <param name="strXMLFDTDocumentation"></param>
        /// <returns></returns>
        protected override bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
        {
            bool bResult = false;


            switch (functionId)
            {
                //Parametrierung Offline
                case _ciFunctionIdOfflineParam:
                    ((SDKTYPELIBLib.ISDKModule)this.DeviceDriver).OnFdtPrint(ref strXMLFDTDocumentation);
                    strXMLFDTDocumentation = this.CreateDocumentation(DtmDeviceName, enumTLO.root_menu_offline_parameterization_print.ToString());
                    bResult = true;
                    break;

                //Parametrierung Online
                case _ciFunctionIdOnlineParam:
                    //Für die Online-Dokumentation brauchen wir die Adresse, Kennung, Protokoll und PVSVTVQV aus dem Gerät

                    //Wir erzeugen einen Job, der das für uns im Hintergrund erledigt
                    JobOnlineDocumentation _deviceParamDocumentation = new JobOnlineDocumentation(this._delJobExecuter, this);
                    //Es könnte sein, dass das Dokument waehrend der Generierung geschlossen wird. In diesem Fall brechen wir die Kommunikation zum Gerät ab.

                    m_Comm.OnHandleConnectResponse += new DDFDTFrameWorkComm.delOnHandleConnectResponse(this.OnHandleConnectResponseInGetDocumentation);
                    bResult = this.JobManager.RunJob(_deviceParamDocumentation, clsInvokeManager.enumSyncWaitMethod.WaitWithOpMessage);
                    m_Comm.OnHandleConnectResponse -= new DDFDTFrameWorkComm.delOnHandleConnectResponse(this.OnHandleConnectResponseInGetDocumentation);

                    if (bResult)
                    {
                        // RunJob success alone is not enough; a job that ended in Failure also
                        // yields no document.
                        bResult = _deviceParamDocumentation.Status != clsAsyncJob.enumStepResult.Failure;
                    }
                    if (bResult)
                    {
                        strXMLFDTDocumentation = this.CreateDocumentation(DtmDeviceName, enumTLO.root_menu_online_parameterization_print.ToString());
                        // Modbus rows are added only to the online print, after the base document
                        // is created.
                        strXMLFDTDocumentation = AddDynamicData(strXMLFDTDocumentation);
                    }
                    break;

                //Alle anderen
                default:
                    bResult = false;
                    break;
            }
            return bResult;
        }

        private string AddDynamicData(string sXmlDoc)
        {
            // The Modbus block is inserted just before this run of five closing DocumentVariables
            // tags and the closing FDT tag, so it becomes the last group of the printed online
            // document. If the generated print layout nests differently, nothing matches and only
            // the error message below is raised.
            Match offlineMatch = Regex.Match(sXmlDoc, "</DocumentVariables></DocumentVariables></DocumentVariables></DocumentVariables></DocumentVariables></FDT>");
            if (offlineMatch.Success)
            {
                bool bSuccess = true;
                string sAllModbusAddress = null;

                StringBuilder s = new StringBuilder("<DocumentVariables fdt:name=\"");
                s.Append(GetLabel(enumTLO.label_modbus_addresses));
                s.Append("\">");
                int modbusAddressAttrId;
                // Observing the read device data string also registers OnLabelUpdate. Its
                // attribute id is not in the label table, so those callbacks are ignored there.
                IAttributeValueBase pp = StartAttributeObserving(
                    enumTLO.var_sub_device_read_device_data.ToString(),
                    new tObserverCallBack(OnLabelUpdate),
                    eOnOfflineIdx.Online,
                    (short)tAttributeType.attr_TLO_ATTR_StringValue,
                    out modbusAddressAttrId);
                if (pp != null && pp is IParamValueStringAscii)
                {
                    IParamValueStringAscii modbusAddressString = (IParamValueStringAscii)pp;
                    // get XML doc
                    sAllModbusAddress = (modbusAddressString).GetValueString();
                    if (sAllModbusAddress == null)
                    {
                        bSuccess = false;
                    }
                }
                else
                {
                    bSuccess = false;
                }

                if (bSuccess)
                {
                    // Groups: 1 is the device id, 2 the long address, 3 the tag and 4 the Modbus
                    // base address. The attributes must appear in this order inside each Device
                    // element, or that element is skipped.
                    const string Pattern_XMLDocument = "<\\s*Device\\s+id\\s*=\\s*\"(\\w+)\".*?\\s*longaddress\\s*=\\s*\"(\\w+)\".*?\\s*tag\\s*=\\s*\"(.*?)\".*?\\s*modbusBaseAddress\\s*=\\s*\"(.*?)\"";

                    Regex moRegex = new Regex(Pattern_XMLDocument);
                    Match moMatch = moRegex.Match(sAllModbusAddress, 0);
                    
                    int iDeviceModbusBaseAddress;

                    // A successful match of this pattern always has five groups: group 0 plus the
                    // four captures.
                    while (moMatch.Success && moMatch.Groups.Count == 5)
                    {
                        // <DocumentVariables fdt:name="Addressinformationsammlung:00-07-08-19-00">
                        s.Append("<DocumentVariables fdt:name=\"");
                        s.Append(GetLabel(enumTLO.var_device_longaddress_hex));
                        s.Append(": ");
                        s.Append(moMatch.Groups[2].Value);           // long address
                        s.Append(" - ");
                        s.Append(GetLabel(enumTLO.label_longtag));
                        s.Append(": ");
                        s.Append(moMatch.Groups[3].Value);      // tag
                        s.Append("\">");  

                        // If the base address text does not parse as Int32, it stays 0, and the
                        // registers below are printed from offset 0 rather than as unknown.
                        iDeviceModbusBaseAddress = 0;
                        try
                        {
                            iDeviceModbusBaseAddress = Convert.ToInt32(moMatch.Groups[4].Value);
                        }
                        catch
                        {
                        }
                        // 65535 marks a device with no Modbus mapping. Every register row is then
                        // printed as "-/-" instead of as a number.
                        if (iDeviceModbusBaseAddress == _ciModbusUnknown)
                        {
                            AppendVariable(GetLabel(enumTLO.var_device_analoguevalue_ascii), _csModbusUnknownText, null, ref s);
                            AppendVariable(GetLabel(enumTLO.var_device_pv_ascii), _csModbusUnknownText, null, ref s);
                            AppendVariable(GetLabel(enumTLO.var_device_sv_ascii), _csModbusUnknownText, null, ref s);
                            AppendVariable(GetLabel(enumTLO.var_device_tv_ascii), _csModbusUnknownText, null, ref s);
                            AppendVariable(GetLabel(enumTLO.var_device_qv_ascii), _csModbusUnknownText, null, ref s);
                            AppendVariable(GetLabel(enumTLO.label_device_status), _csModbusUnknownText, null, ref s);  // status

                        }
                        else
                        {
                            AppendVariable(GetLabel(enumTLO.var_device_analoguevalue_ascii), iDeviceModbusBaseAddress.ToString(), null, ref s);

                            string sLabel = GetLabel(enumTLO.var_device_pv_ascii);
                            int iValue = 0;
                            // Register offsets from the base are +2 PV, +4 SV, +6 TV, +8 QV and
                            // +11 status. For example, base 1000 gives 1002, 1004, 1006, 1008 and
                            // 1011, with the analogue value row at 1000 itself.
                            iValue = iDeviceModbusBaseAddress + 2;
                            AppendVariable(sLabel, iValue.ToString(), null, ref s); 
                            sLabel = GetLabel(enumTLO.var_device_sv_ascii);
                            iValue = iDeviceModbusBaseAddress + 4;
                            AppendVariable(sLabel, iValue.ToString(), null, ref s);
                            sLabel = GetLabel(enumTLO.var_device_tv_ascii);
                            iValue = iDeviceModbusBaseAddress + 6;
                            AppendVariable(sLabel, iValue.ToString(), null, ref s);
                            sLabel = GetLabel(enumTLO.var_device_qv_ascii);
                            iValue = iDeviceModbusBaseAddress + 8;
                            AppendVariable(sLabel, iValue.ToString(), null, ref s);
                            sLabel = GetLabel(enumTLO.label_device_status);
                            iValue = iDeviceModbusBaseAddress + 11;
                            AppendVariable(sLabel, iValue.ToString(), null, ref s);  // status
                        }

                        s.Append("</DocumentVariables>");

                        moMatch = moMatch.NextMatch();
                    }
                }
                // The outer closing tag is appended even on failure, but the built text is
                // inserted only when the device data was read, so a failed read leaves the
                // document unchanged.
                s.Append("</DocumentVariables>");            // end of document
                if (bSuccess)
                {
                    // insert device specific data
                    sXmlDoc = sXmlDoc.Insert(offlineMatch.Index, s.ToString());
                }
            }
            else
            {
                Events.OnErrorMessage("Failed to add Modbus Addresses to print. Modbus menu not found.");
            }

            return sXmlDoc;
        }
        /// <summary>
        /// Helper method to add dynamic starcom variables
        /// </summary>
        /// <param name="label"></param>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <param name="s"></param>
        private void AppendVariable(string label, string value, string unit, ref StringBuilder s)
        {
            // Build the xml string
            // <DocumentVariable fdt:name="Actual Address" fdt:display="1">
            //   <fdt:Unit>
            //      <fdt:EnumeratorVariable>
            //        <fdt:Variable>
            //          <fdt:EnumeratorEntry index="1" name="ms" />
            //        </fdt:Variable>
            //      </fdt:EnumeratorVariable>
            //   </fdt:Unit>
            // </DocumentVariable>

            s.Append("<DocumentVariable fdt:name=\"");
            s.Append(label);
            s.Append("\" fdt:display=\"");
            s.Append(value);
            if (unit != null && unit.Length > 0)
            {
                s.Append("\">");
                s.Append("<fdt:Unit>");
                s.Append("<fdt:EnumeratorVariable>");
                s.Append("<fdt:Variable>");
                s.Append("<fdt:EnumeratorEntry index=\"1\" name=\"");
                s.Append(unit);
                s.Append("\"/>");
                s.Append("</fdt:Variable>");
                s.Append("</fdt:EnumeratorVariable>");
                s.Append("</fdt:Unit>");
                s.Append("</DocumentVariable>");
            }
            else
            {
                s.Append("\"/>");
            }
        }

        /// <summary>
        /// Prüft, ob das Elternelement das als Protokoll für diese DTM ausgelegte Protokoll unterstützt.
        /// </summary>
        /// <param name="Communication">Das IFdtCommunication-Interface des Elternelementes.</param>
        /// <returns>True, falls das Protokoll vom Elternelement unterstütz wird, sonst False.</returns>
        protected override bool HandleIDtm_SetCommunication(IFdtCommunication communication)
        {
            bool bResult = false;

            if (communication != null)
            {
                // The stored protocol enum index selects both the protocol id the parent must
                // offer and the XML converter used for communication.
                byte uActiveProtocolEnum = ReadVariableUInt1Value(enumTLO.var_active_protocol_id.ToString());
                // Index 2 (wireless) maps to a null id, so ParentProvidesProtocol returns false
                // for it and no converter is chosen.
                bResult = ParentProvidesProtocol(communication, ProtocolIndexToId(uActiveProtocolEnum));

                if (bResult)
                {
                    switch (uActiveProtocolEnum)
                    {
                        case _HartBasicProtocolEnumIndex:
                            m_Comm.UpdateXmlConverter(new CWHARTGWXmlConverter(this.Tracer));
                            break;
                        case _HartRs485ProtocolEnumIndex:
                            m_Comm.UpdateXmlConverter(new CHARTRS485CommXmlConverter(this.Tracer));
                            break;
                        case _HartIpProtocolEnumIndex:
                            // HART-IP needs the long tag, the tag, and the TCP/UDP address and
                            // port read from the device variables. Any of these reads as empty or
                            // 0 when the variable is missing.
                            string longtag = ReadVariableStringValue(enumTLO.var_long_tag.ToString());
                            string tag = ReadVariableStringValue(enumTLO.__DDC__TAG.ToString());
                            string address = ReadVariableStringValue(enumTLO.var_tcpudp_address.ToString());
                            ushort port = ReadVariableUInt2Value(enumTLO.var_tcpudp_port.ToString());
                            m_Comm.UpdateXmlConverter(new CHARTUDPCommXmlConverter(this.Tracer, longtag, tag, address, port));
                            break;
                        default:
                            bResult = false;
                            break;
                    }
                    bResult = base.HandleIDtm_SetCommunication(communication);
                }
            }

            return bResult;
        }

        private bool ParentProvidesProtocol(IFdtCommunication communication, string protocolId)
        {
            bool bResult = false;

            if (communication != null && protocolId != null)
            {
                // Both sides are upper-cased, so bus category GUIDs compare without regard to
                // case.
                protocolId = protocolId.ToUpper();
                // Verfügbare Protokolle holen
                XmlSeeker SupportedProtocols = new XmlSeeker(communication.GetSupportedProtocols());
                XmlNodeList BusCategories = SupportedProtocols.SelectNodes("//x:FDT/fdt:BusCategories/fdt:BusCategory");
                if (BusCategories != null)
                {
                    foreach (XmlNode BusCategory in BusCategories)
                    {
                        XmlElement BusCategoryElement = BusCategory as XmlElement;
                        if (BusCategoryElement != null && BusCategoryElement.HasAttribute(_BuscategoryAttribute))
                        {
                            string Buscategory = BusCategoryElement.Attributes[_BuscategoryAttribute].Value.ToUpper();
                            if (Buscategory == protocolId)
                            {
                                bResult = true;
                                break;
                            }
                        }
                    }
                }
            }
            return bResult;
        }

        private string ProtocolIndexToId(byte protocolEnumIndex)
        {
            string protocolId = null;

            switch (protocolEnumIndex)
            {
                #region Convert
                // Index --> Guid
                case _HartBasicProtocolEnumIndex:
                    {
                        protocolId = _HartBasicProtocolId;
                        break;
                    }
                case _HartRs485ProtocolEnumIndex:
                    {
                        protocolId = _HartRs485ProtocolId;
                        break;
                    }
                case _HartIpProtocolEnumIndex:
                    {
                        protocolId = _HartIpProtocolId;
                        break;
                    }
                // The wireless index deliberately has no protocol id and returns null like an
                // unknown index.
                case _HartWirelessProtocolEnumIndex:
                    {
                        break;
                    }
                #endregion
                default:
                    {

                        break;
                    }
            }
            return protocolId;
        }
        /// <summary>
        /// HandleIDtm_InvokeFunctionRequest-methode, die Bediengerüste öffnen und die DTM aktuallisieren, wenn diese ausgeführt werden.
        /// Jede konkrete DTM muss diese Methode überschreiben, um Log-Einträge sowie 'Start View' oder den Refresh durchführen zu können.
        /// </summary>
        /// <param name="invokeId"></param>
        /// <param name="functionId"></param>
        /// <param name="functionCall"></param>
        protected override bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
        {
            bool bResult = false;
            bResult = base.HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall);
            return bResult;
        }

        #endregion

        #region Überschreibung der Standard-Methoden der Basisklasse für dynamische ActiveX-Benutzung
        protected override bool HandleIDtmActiveXInformation_GetActiveXProgId(string functionCall, Int32 iFunctionId, ref string ProgId)
        {
            bool bResult = base.HandleIDtmActiveXInformation_GetActiveXProgId(functionCall, iFunctionId, ref ProgId);

            // The base result is returned, but the ProgId is always replaced: the about box gets
            // its own control and every other function gets the GUI container.
            if (iFunctionId == _ciFunctionIdAboutBox)
            {
                ProgId = "CWGC7SIMPLE.CWGC7SimpleCtrl.1";

            }
            else //ALL OTHERS
            {
                ProgId = "CWGUICONTAINER.EHSWG70GUIContainer";
            }
            return bResult;
        }

        /// <summary>
        /// Auf dieser Methode wird die Guid eines/mehrerer ActiveX-Bediengerüst(e) zurückgegeben (nur für über_dich und / DTM-Identifikation (DDD-Anzeige bzw. DDS-Anzeige)).
        /// Das Überschreiben der beider Basis-Methoden HandleIDtmActiveXInformation_GetActiveXProgId und HandleIDtmActiveXInformation_GetActiveXGuid sollte nicht notwendig sein, falls die Bediengerüste correct geregistriert sind und auch die richtigen
        /// ProgIDs und/oder Guids im Device Description File angegeben wurden, da eine CreateInstance auf die entsprechende Guid ausgeführt wird.
        /// Die FDT-Implementierung verwendet die Methode ActiveX.CreateObjectInstance, um die Instanziierung der gewünschten ActiveX-Masken zu erlauben.
        /// </summary>
        /// <param name="functionCall">Ist ein XML-Document, das detaillierte Information über die zu öffnenden Masken entahlt (ActiveX_Information).</param>
        /// <param name="iFunctionId">Die ID der Funktion für welche die ProgID angefragt wird.</param>
        /// <param name="Guid">Die Guid welche an der zu startende ActiveX-Maske übergeben wird.</param>
        /// <returns></returns>
        protected override bool HandleIDtmActiveXInformation_GetActiveXGuid(string functionCall, Int32 iFunctionId, ref string Guid)
        {
            bool bResult = base.HandleIDtmActiveXInformation_GetActiveXGuid(functionCall, iFunctionId, ref Guid);

            // As with the ProgId, the GUID is replaced for every function regardless of the base
            // lookup.
            if (iFunctionId == _ciFunctionIdAboutBox)
            {
                Guid = "B932E95E-6DD2-40E5-954B-52334E79E75F";
            }
            else //ALL OTHERS
            {
                Guid = "2BAAC7CE-605A-4EA7-841D-2EDDD679B206";
            }
            return bResult;
        }
        #endregion

        #region Kapselung des DeviceDrivers für Schreib- und Lesezugriffe auf die DDInstanz

        internal void WriteValueToVariable(string variableName, object oValueToWrite)
        {
            // Attribute 7 selects the value attribute. Nothing is written when the variable is
            // unknown.
            int tloAttrID = GetAttribute(variableName, 7);  // Invalid == 0
            if (tloAttrID != 0)
            {
                this.DeviceDriver.ValueMenuItemSetValue(tloAttrID, eOnOfflineIdx.Online, oValueToWrite, null);

            }
        }

        internal string ReadVariableStringValue(string variableName)
        {
            string variableValue = string.Empty;

            // A missing variable or a different value type yields an empty string; the numeric
            // readers below yield 0.
            IAttributeValueBase value = ReadVariableValue(variableName);
            if (value is IParamValueString)
            {
                variableValue = ((IParamValueString)value).GetValueString();
            }

            return variableValue;
        }

        private ushort ReadVariableUInt2Value(string variableName)
        {
            ushort variableValue = 0;

            IAttributeValueBase value = ReadVariableValue(variableName);
            if (value is IAttrValueUnsignedInteger2)
            {
                variableValue = ((IAttrValueUnsignedInteger2)value).GetValue();
            }

            return variableValue;
        }

        private byte ReadVariableUInt1Value(string variableName)
        {
            byte variableValue = 0;

            IAttributeValueBase value = ReadVariableValue(variableName);
            if (value is IAttrValueUnsignedInteger1)
            {
                variableValue = ((IAttrValueUnsignedInteger1)value).GetValue();
            }

            return variableValue;
        }

        internal IAttributeValueBase ReadVariableValue(string variableName)
        {
            IAttributeValueBase value = null;

            int tloAttrID = GetAttribute(variableName, 7);  // Invalid == 0
            if (tloAttrID != 0)
            {
                tAttributeFlags attributeFlags = 0;
                tParamFlags paramFlags = 0;

                // TriggerObserve reads the current online value without keeping an observer.
                value = this.DeviceDriver.TriggerObserve(tloAttrID, eOnOfflineIdx.Online, out attributeFlags, out paramFlags);
            }

            return value;
        }

        private int GetAttribute(string variableName, short attr)
        {
            int tloAttrID = 0;
            var dd = this.DeviceDriver;
            // Without a device driver, the result is 0, which every caller treats as "not found".
            if (dd != null)
            {
                short AttrID = dd.GetTLOId(variableName);
                if (AttrID != 0)
                {
                    tloAttrID = dd.GetTLOAttributeId(AttrID, attr);
                }
            }
            return tloAttrID;
        }

        private IAttributeValueBase StartAttributeObserving(string strVarName, tObserverCallBack Callback, eOnOfflineIdx onoffline, short attrType, out int iAttrId)
        {
            IAttributeValueBase value = null;

            iAttrId = GetAttribute(strVarName, attrType);

            if (iAttrId != 0)
            {
                tAttributeFlags attributeFlags = 0;
                tParamFlags paramFlags = 0;
                value = this.DeviceDriver.StartObserve(iAttrId, onoffline, Callback, out attributeFlags, out paramFlags);
            }
            return value;
        }

        private void StartFunctionIdObservingLabel(enumTLO en)
        {
            // The key is the attribute id, and 0 when observing failed. Hashtable.Add throws on a
            // duplicate key, so two labels that both resolve to 0 would throw here.
            _htFunctionIdLabelIds.Add(
                this.StartObservingLabel(en),
                null
                );
        }

        private int StartObservingLabel(enumTLO en)
        {
            int iAttrID = 0;
            IAttributeValueBase value = StartAttributeObserving(en.ToString(), new tObserverCallBack(OnLabelUpdate), eOnOfflineIdx.Online, (short)tAttributeType.attr_TLO_ATTR_None, out iAttrID);
            // Only labels delivered as string ids are cached. Otherwise GetLabel returns an empty
            // string for this entry.
            if (value != null && value is IAttrValueStringId)
            {
                IAttrValueStringId strId = (IAttrValueStringId)value;
                _htLabels.Add(iAttrID,
                               strId.GetValueString());
                _htAttrIds.Add(
                    en,
                    iAttrID
                    );
            }
            return iAttrID;
        }

        private string GetLabel(enumTLO en)
        {
            string strLabel = string.Empty;

            // Unknown or uncached labels yield an empty string, never null.
            if (_htAttrIds.ContainsKey(en))
            {
                int iAttrId = Convert.ToInt32(_htAttrIds[en]);
                if (_htLabels.ContainsKey(iAttrId))
                {
                    strLabel = _htLabels[iAttrId].ToString();
                }
            }
            return strLabel;
        }

        private void StopObservingLabel(enumTLO en)
        {
            // The id is looked up again instead of taken from the table, so the stop uses the same
            // None attribute as the start.
            int iAttrID = GetAttribute(en.ToString(), (short)tAttributeType.attr_TLO_ATTR_None);
            if (iAttrID != 0)
            {
                this.DeviceDriver.StopObserve(iAttrID, eOnOfflineIdx.Online, new tObserverCallBack(OnLabelUpdate));
            }
        }


        internal string StartObservingStringValue(string strVarName, tObserverCallBack Callback, eOnOfflineIdx onoffline)
        {
            string strValue = string.Empty;

            int iAttrId = 0;
            IAttributeValueBase value = StartAttributeObserving(strVarName, Callback, onoffline, (short)tAttributeType.attr_TLO_ATTR_StringValue, out iAttrId);

            if (value != null && value is IParamValueString)
            {
                IParamValueString stringParam = (IParamValueString)value;
                strValue = stringParam.GetValueString();
            }

            return strValue;
        }

        internal void StopObservingStringValue(string strVarName, tObserverCallBack Callback, eOnOfflineIdx onoffline)
        {
            short Attribute_ID = DeviceDriver.GetTLOId(strVarName);
            if (Attribute_ID != 0)
            {
                int tloAttrID = DeviceDriver.GetTLOAttributeId(Attribute_ID, (short)tAttributeType.attr_TLO_ATTR_StringValue);
                if (tloAttrID != 0)
                {
                    DeviceDriver.StopObserve(tloAttrID, onoffline, Callback);
                }
            }
        }

        internal bool ExecuteMethod(string methodname, tMethodExecCallBack callback)
        {
            bool bResult = false;

            IAttributeIDTable dd = DeviceDriver;
            if (dd != null)
            {
                int iAttrID = 0;
                short Attribute_ID = dd.GetTLOId(methodname);
                if (Attribute_ID != 0)
                {
                    // Attribute 2 selects the method entry. Methods always run in the offline
                    // dataset, and the result is true only when execution was started.
                    iAttrID = dd.GetTLOAttributeId(Attribute_ID, 2);
                }
                if (iAttrID != 0)
                {
                    DeviceDriver.MethodMenuItemExecute(iAttrID, eOnOfflineIdx.Offline, callback);
                    bResult = true;
                }
            }

            return bResult;
        }
        #endregion

        #region Callbackroutine für StartObservingStateVariableRawData.

        /// <summary>
        /// Callbackroutine für StartObservingStateVariableRawData.
        /// Sie wird aufgerufen, sobald sich ein neuer Wert aus dem Gerät ergibt bzw. wenn dies zuletzt vorhanden Wert noch einmal benötigt wird.
        /// </summary>
        /// <param name="pValue">Das ADeviceAttributValueBase Interface (neuer Wert).</param>
        /// <param name="enAttrflags">Die Flags der ggf. aufgetretenen Attribut-Fehler (üblich 0 = keine Fehler).</param>
        /// <param name="enParamflags">Die Flags der ggf. aufgetretenen Parameter-Fehler (üblich 0 = keine Fehler).</param>
        /// <param name="Attr">Die AttributID des aktuellen Attributes (pro Observe-Aufruf);
        /// eine Unterscheidung, welche Daten aktualisiert wurden möglich).</param>
        /// <param name="enStatus">Status ist ja/nein online, zur Darstellung von Daten ist nur online oder Default relevant; (enOnline/enOffline)</param>
        private void OnDtmAddressDataUpdate(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            if (pValue != null && pValue is IParamValueString)
            {
                string strValue = ((IParamValueString)pValue).GetValueString();
                // Same dedupe as for device addresses. The first observed value was stored in
                // StartChildDtmSetAddress, so only real changes apply parameters.
                if (strValue != _strValueDtmAddressDataUpdate)
                {
                    _strValueDtmAddressDataUpdate = strValue;  // Schutz gegen multiple Ausführung
                    XmlDocument xmlDocument = null;
                    XmlNodeList xmlNodeList = null;

                    xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.LoadXml(strValue);

                    xmlNodeList = xmlDocument.SelectNodes("//Device");
                    if (xmlNodeList != null)
                    {
                        string strSystemTag = "";
                        string strPar = "";
                        Jigfdt.Fdt100.IDtm oSubDTM = null;
                        Jigfdt.Fdt100.IDtmParameter dtmparam = null;
                        foreach (XmlElement xmlDevice in xmlNodeList)
                        {
                            if (xmlDevice.HasAttribute(_cstrATTR_SYSTEMTAG))
                            {
                                strSystemTag = xmlDevice.Attributes[_cstrATTR_SYSTEMTAG].Value;
                                // Every GetDtmForSystemTag is paired with ReleaseDtmForSystemTag,
                                // even when the child returns no parameter interface.
                                oSubDTM = Topology.GetDtmForSystemTag(strSystemTag);
                                if (oSubDTM != null)
                                {
                                    dtmparam = oSubDTM as Jigfdt.Fdt100.IDtmParameter;
                                    if (dtmparam != null)
                                    {
                                        strPar = dtmparam.GetParameters("FDT");
                                        strPar = SetParameterValues(strPar, xmlDevice);
                                        // SetParameterValues returns an empty string when the
                                        // child had no parameters, and such children are left
                                        // untouched.
                                        if (strPar != string.Empty)
                                        {
                                            dtmparam.SetParameters("FDT", strPar);
                                        }
                                    }
                                }
                                Topology.ReleaseDtmForSystemTag(strSystemTag);
                            }
                        }
                    }
                }
            }
        }

        private string SetParameterValues(string parametersDoc, XmlElement parameters)
        {
            string strResult = string.Empty;

            // Null or empty input gives an empty result, which callers treat as "do not write
            // back".
            if (parametersDoc != null && parametersDoc != string.Empty)
            {
                XmlSeeker parametersSeeker = new XmlSeeker(parametersDoc);

                if (parameters.HasAttribute(_cstrATTR_NEWADDRESS))
                {
                    string newAddress = parameters.Attributes[_cstrATTR_NEWADDRESS].Value;
                    // A new address goes both to the FDT slave address and to the DDC bus address
                    // variable, so both copies stay equal.
                    SetXmlAttribute(parametersSeeker, _SlaveAddressPath, _SlaveAddressAttribute, newAddress);
                    SetXmlAttribute(parametersSeeker, _DdcBusAddressPath, _DdcBusAddressAttribute, newAddress);
                }

                if (parameters.HasAttribute(_cstrATTR_NEWTAG))
                {
                    string newTag = parameters.Attributes[_cstrATTR_NEWTAG].Value;
                    // A new tag is written to three places: the DtmDevice tag, the DDC tag
                    // variable and the HART extension long tag. Each place changes only if it
                    // already exists with that attribute, since SetXmlAttribute never creates
                    // elements or attributes.
                    SetXmlAttribute(parametersSeeker, _FdtHartDtmDevicePath, _DtmDeviceTagAttribute, newTag);
                    SetXmlAttribute(parametersSeeker, _DdcTagPath, _DdcTagAttribute, newTag);
                    SetXmlAttribute(parametersSeeker, _HartExtensionLongTagPath, _HartExtensionLongTagAttribute, newTag);
                }

                strResult = parametersSeeker.XmlDocument.InnerXml;
            }

            return strResult;
        }

        private void SetXmlAttribute(XmlSeeker xmlseeker, string xmlPath, string xmlAttribute, string value)
        {
            // A missing node or attribute is silently ignored, so documents of other protocol
            // layouts pass through unchanged.
            XmlElement element = xmlseeker.SelectSingleNode(xmlPath) as XmlElement;
            if (element != null && element.HasAttribute(xmlAttribute))
            {
                element.Attributes[xmlAttribute].Value = value;
            }
        }

        private void OnLabelUpdate(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            // Updates for attribute ids not cached at start are ignored. Only function labels
            // rebuild the function list, because menu texts come from them.
            if (_htLabels.ContainsKey(Attr))
            {
                if (pValue is IAttrValueStringId)
                {
                    _htLabels[Attr] = ((IAttrValueStringId)pValue).GetValueString();
                    if (_htFunctionIdLabelIds.ContainsKey(Attr))
                    {
                        this.RecalculateFunctions(true);
                    }
                }
            }
        }

        /// <summary>
        /// Callbackroutine für StartObservingStateVariableRawData.
        /// Sie wird aufgerufen, sobald sich ein neuer Wert aus dem Gerät ergibt bzw. wenn dies zuletzt vorhanden Wert noch einmal benötigt wird.
        /// </summary>
        /// <param name="pValue">Das ADeviceAttributValueBase Interface (neuer Wert).</param>
        /// <param name="enAttrflags">Die Flags der ggf. aufgetretenen Attribut-Fehler (üblich 0 = keine Fehler).</param>
        /// <param name="enParamflags">Die Flags der ggf. aufgetretenen Parameter-Fehler (üblich 0 = keine Fehler).</param>
        /// <param name="Attr">Die AttributID des aktuellen Attributes (pro Observe-Aufruf);
        /// eine Unterscheidung, welche Daten aktualisiert wurden möglich).</param>
        /// <param name="enStatus">Status ist ja/nein online, zur Darstellung von Daten ist nur online oder Default relevant; (enOnline/enOffline)</param>
        private void OnDeviceAddressDataUpdate(IAttributeValueBase pValue, tAttributeFlags enAttrflags, tParamFlags enParamflags, int Attr, eOnOfflineIdx enStatus)
        {
            if (pValue != null && pValue is IParamValueString)
            {
                string strValue = ((IParamValueString)pValue).GetValueString();
                // The last handled string is kept, so a callback that carries the same value again
                // does nothing. The value returned when observing starts counts as already
                // handled.
                if (strValue != _strValueDeviceAddressDataUpdate)
                {
                    _strValueDeviceAddressDataUpdate = strValue;  // Schutz gegen multiple Ausführung
                    XmlDocument xmlDocument = null;
                    XmlNodeList xmlNodeList = null;

                    xmlDocument = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external entities or DTDs
                    // referenced by the incoming string.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.LoadXml(strValue);

                    xmlNodeList = xmlDocument.SelectNodes("//Device");
                    if (xmlNodeList != null)
                    {
                        byte uChannel = 0;
                        byte uIoCardAddress = 0;
                        byte[] abLongAddress = null;
                        bool bValidDevice = true;
                        string strOldTag = "";
                        string strNewTag = "";
                        byte[] strTLDValue = null;
                        string strTldLongAddress = "";
                        byte[] abTLDMessage = null;
                        //TLD-Nachricht 0x4D
                        foreach (XmlElement xmlDevice in xmlNodeList)
                        {
                            // Each Device element is checked in turn: old tag, new tag, a
                            // difference between them, channel, I/O card and long address. The
                            // first missing or unparsable item skips that device without stopping
                            // the loop.
                            bValidDevice = true;
                            if (bValidDevice) //Tag
                            {
                                if (xmlDevice.HasAttribute(_cstrATTR_TAG))
                                {
                                    strOldTag = xmlDevice.Attributes[_cstrATTR_TAG].Value;
                                }
                                else
                                {
                                    bValidDevice = false;
                                }
                            }

                            if (bValidDevice) //Tag
                            {
                                if (xmlDevice.HasAttribute(_cstrATTR_NEWTAG))
                                {
                                    strNewTag = xmlDevice.Attributes[_cstrATTR_NEWTAG].Value;
                                }
                                else
                                {
                                    bValidDevice = false;
                                }
                            }

                            if (bValidDevice) //Sind tags anders
                            {
                                // A device whose new tag equals its old tag is not sent, so
                                // repeating the same request generates no traffic.
                                bValidDevice = !(strOldTag == strNewTag);
                            }

                            if (bValidDevice) //Channel
                            {
                                if (xmlDevice.HasAttribute(_cstrATTR_CHANNEL))
                                {
                                    try
                                    {
                                        // Convert.ToByte rejects values outside 0 to 255 and
                                        // non-numeric text. Either case skips the device.
                                        uChannel = Convert.ToByte(xmlDevice.Attributes[_cstrATTR_CHANNEL].Value);
                                    }
                                    catch
                                    {
                                        bValidDevice = false;
                                    }
                                }
                                else
                                {
                                    bValidDevice = false;
                                }
                            }

                            if (bValidDevice) //IOCard
                            {
                                if (xmlDevice.HasAttribute(_cstrATTR_IOCARD))
                                {
                                    try
                                    {
                                        uIoCardAddress = Convert.ToByte(xmlDevice.Attributes[_cstrATTR_IOCARD].Value);
                                    }
                                    catch
                                    {
                                        bValidDevice = false;
                                    }
                                }
                                else
                                {
                                    bValidDevice = false;
                                }
                            }

                            if (bValidDevice) //Longaddress
                            {
                                if (xmlDevice.HasAttribute(_cstrATTR_LONGADDRESS))
                                {
                                    strTldLongAddress = xmlDevice.Attributes[_cstrATTR_LONGADDRESS].Value;
                                }
                                else
                                {
                                    bValidDevice = false;
                                }

                                if (bValidDevice) //Conversion
                                {
                                    try
                                    {
                                        abLongAddress = Components.ConvertStringToByteArray(strTldLongAddress);
                                    }
                                    catch
                                    {
                                        bValidDevice = false;
                                    }
                                }
                            }

                            if (bValidDevice)
                            {
                                // The message is 43 bytes: an 11-byte header followed by 32 tag
                                // bytes.
                                abTLDMessage = new byte[43];
                                abTLDMessage[0] = uIoCardAddress; //Polling Address
                                abTLDMessage[1] = uChannel; //Channel
                                abTLDMessage[2] = 6; //Message Number
                                abTLDMessage[3] = 128; //Master 1 (Higher values are for device management but this can only come from HART-IP right now.)
                                // The long address must convert to at least five bytes; a shorter
                                // array throws here, because only the conversion itself is
                                // guarded.
                                abTLDMessage[4] = abLongAddress[0]; //Long Address 0
                                abTLDMessage[5] = abLongAddress[1]; //Long Address 1
                                abTLDMessage[6] = abLongAddress[2]; //Long Address 2
                                abTLDMessage[7] = abLongAddress[3]; //Long Address 3
                                abTLDMessage[8] = abLongAddress[4]; //Long Address 4
                                abTLDMessage[9] = 22;
                                // The constant 32 serves both as byte 10 and as the tag field
                                // length in the lines below.
                                abTLDMessage[10] = _ciFunctionIdUpdateFirmware;
                                // windows-1252 encodes one byte per character, so padding to 32
                                // characters yields at least 32 bytes. Tags longer than 32
                                // characters are cut to their first 32 bytes by the copy loop.
                                strTLDValue = System.Text.Encoding.GetEncoding(_csTextEncoding).GetBytes(strNewTag.ToString().PadRight(_ciFunctionIdUpdateFirmware, _ccPadChar));

                                for (int i = 0; i < _ciFunctionIdUpdateFirmware; i++)
                                {
                                    abTLDMessage[(11 + i)] = strTLDValue[i];
                                }
                                // The 0x4D transaction is queued with this object as the callback.
                                // When queuing fails, the remaining devices in the list are not
                                // sent.
                                if (!((DDFDTFrameWorkComm)this.CommModule).HARTAddTransaction(0x4DL, abTLDMessage, this))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Callbackroutine für schließen und öffnen von ActiveX-Bediengestellen

        /// <summary>
        /// Identifies the only background job this DTM runs.
        /// </summary>
        internal enum enumJob : int
        {
            JobOnlineDocumentation
        }

        private void OnActiveXChanged(bool bOpened, int functionId, string instanceId, int nInstances)
        {
            if (bOpened == true)
            {
                // RecalculateFunctions runs only when the open set actually changes, so duplicate
                // open or close events do not rebuild the list.
                if (!_htOpenFunctions.Contains(functionId))
                {
                    _htOpenFunctions.Add(functionId, null);
                    this.RecalculateFunctions(true);
                }
            }
            else
            {
                if (_htOpenFunctions.Contains(functionId))
                {
                    _htOpenFunctions.Remove(functionId);
                    this.RecalculateFunctions(true);
                }
            }

            // Opening the address masks starts the observers that apply the user's changes, and
            // closing them stops the observers again.
            switch (functionId)
            {
                case _ciFunctionIdSetDTMAddress:
                    if (bOpened)
                    {
                        StartChildDtmSetAddress();
                    }
                    else
                    {
                        StopChildDtmSetAddress();
                    }
                    break;

                case _ciFunctionIdSetDeviceAddress:
                    if (bOpened)
                    {
                        StartChildDeviceSetAddress();
                    }
                    else
                    {
                        StopChildDeviceSetAddress();
                    }
                    break;
            }
        }
        #endregion

        #region Delegaten von Execute etc

        /// <summary>
        /// Die Ausführung eines neuen Jobs
        /// </summary>
        /// <param name="uAsyncJob"></param>
        /// <param name="bSynchronous"></param>
        /// <returns></returns>
        private bool ExecuteJob(clsAsyncJob uAsyncJob, bool bSynchronous)
        {
            bool bResult = false;

            // Only the online documentation job has steps here; any other job type reports false.
            if (uAsyncJob.GetType() == typeof(JobOnlineDocumentation))
            {
                bResult = (uAsyncJob as JobOnlineDocumentation).ExecuteStep();
            }
            return bResult;
        }

        #endregion

        #region Behandlung von Transactions

        public void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {

        }

        public void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
        }

        /// <summary>
        /// Gerätekommunikation zum Generieren der OnlineDokumentation ggf. noch vorhanden Jobs beenden da Dokument geschlossen wird.
        /// D.h. fehlgeschlagene Kommunikation wird toleriert.    
        /// </summary>
        /// <param name="bConnect"></param>
        private void OnHandleConnectResponseInGetDocumentation(bool bConnect)
        {
            // A lost connection during documentation cancels any pending transfer instead of
            // waiting for it to finish.
            if (!bConnect)
            {
                this.DeviceDriver.CancelUpDownload();
                //fehlgeschlagene Kommunikation wird toleriert.
            }
        }
        #endregion

        #region IDtm2

        bool IDtm2.Environment2(string systemTag, IFdtContainer container, string userInfo)
        {
            // Both IDtm2 members forward to the base class implementation unchanged.
            return base.Environment2(systemTag, container, userInfo);
        }

        bool IDtm2.SetSystemGuiLabel(string label)
        {
            return base.SetSystemGuiLabel(label);
        }

        #endregion
    }
}
