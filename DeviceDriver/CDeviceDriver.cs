using System;
using System.Collections;
using System.Runtime.InteropServices;
using DeviceDriverAccess;
using SDKTYPELIBLib;
using Types;

namespace DeviceDriver
{
    /// <summary>
    /// DeviceDriver class
    /// </summary>
    public class CDeviceDriver : DeviceDriverAccess.IDeviceDriver, DeviceDriverAccess.ISimpleObserve, DeviceDriverAccess.IControlManagement, DeviceDriverAccess.IDriverManagement, DeviceDriverAccess.ICommunicationCallback, DeviceDriverAccess.IDebugger, DeviceDriverAccess.IDeviceType, DeviceDriverAccess.IAttributeIDTable, SDKTYPELIBLib.ISDKModule
    {
        #region Member-variables
        private CDataBase _db = null;
        private string _sModuleID = null;
        private string _sLangId = "en";
        private int _lFunctionId = 0;
        private string _sInitialization = null;
        private SDKTYPELIBLib.ISDKManager _pSDKManager = null;
        private SDKTYPELIBLib.enumSDKConnectionState _enCurOnOffStatus = SDKTYPELIBLib.enumSDKConnectionState.OFFLINE;
        #endregion

        #region Constructors
        public CDeviceDriver()
        {
        }
        #endregion

        #region Implementation of DeviceDriverAccess.ISimpleObserve

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: StartObserve
        // Returns				: Types.IAttributeValueBase
        // Description		    : Start to observe a changing attribute.
        // Parameters   := Type                   | Param Name               | Default Innit | Description;
        //                   int                    | attr                     |               | attribute to observe
        //                   Types.eOnOfflineIdx    | onOffline                |               | type of observation: offline/online
        //                   Types.tObserverCallBack| observer                 |               | callback function
        //                   Types.tAttributeFlags&| enAttrflags              |               | Information about attribute (see tAttributeFlags defined in Types.idl)
        //                   Types.tParamFlags&     | enParamflags             |               | Information about parameter (see tParamFlags defined in Types.idl)
        //////////////////////////////////////////////////////////////////////
        public Types.IAttributeValueBase StartObserve(int attr,
                                                      Types.eOnOfflineIdx enOnOffline,
                                                      Types.tObserverCallBack observer,
                                                      out Types.tAttributeFlags enAttrflags,
                                                      out Types.tParamFlags enParamflags)
        {
            // Online observation needs the host's connection first. Offline observation works on
            // stored data and asks for no connection.
            if (enOnOffline == eOnOfflineIdx.ONLINE)
            {
                RequestOnlineConnection();
            }

            return _db.StartObserve(attr, enOnOffline, observer, out enAttrflags, out enParamflags);
        }
        #endregion

        #region ISimpleObserve methods

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: TriggerObserve
        // Returns				: Types.IAttributeValueBase
        // Description		    : Observe an attribute just one time.
        //                        ( Only a prompt trigger )
        // Parameters
        //                 onOffline, index of Online/Offline
        //                 enAttrflags, flags of attribute(see tAttributeFlags defined in Types.idl)
        //                 enParamflags, flags of parameter (see tParamFlags defined in Types.idl)
        //////////////////////////////////////////////////////////////////////

        public Types.IAttributeValueBase TriggerObserve(int attr,
                                                        Types.eOnOfflineIdx onOffline,
                                                        out Types.tAttributeFlags enAttrflags,
                                                        out Types.tParamFlags enParamflags)
        {
            // This overload takes no callback and hands back the current value once.
            return _db.TriggerObserve(attr, onOffline, out enAttrflags, out enParamflags);
        }

        Types.IAttributeValueBase ISimpleObserve.TriggerObserve(int attr, Types.eOnOfflineIdx onOffline, Types.tObserverCallBack observer, out Types.tAttributeFlags enAttrflags, out Types.tParamFlags enParamflags)
        {
            return _db.TriggerObserve(attr, onOffline, observer, out enAttrflags, out enParamflags);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: StopObserve
        // Returns				: void
        // Description		    : Stop to observe a changing attribute.
        // Parameters
        //                 attr, attribute to observe
        //                 onOffline, index of Online/Offline comunication
        //                 observer, the scope has beend entered
        //////////////////////////////////////////////////////////////////////

        public void StopObserve(Int32 attr,
                                Types.eOnOfflineIdx enOnOffline,
                                Types.tObserverCallBack observer)
        {
            _db.StopObserve(attr, enOnOffline, observer);
        }
        #endregion

        #region IControlManagement methods

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: MethodMenuItemExecute
        // Returns				: void
        // Description		    : Execute a method item
        // Parameters   := Type                   | Param Name               | Default Innit | Description;
        //                   int                    | item                     |               | Item which invokes the method
        //                   Types.eOnOfflineIdx    | enOnOffline              |               | type of observation: offline/online
        //                   Types.tMethodExecCallBack    | callback           |               | termination callback of method execution
        //////////////////////////////////////////////////////////////////////

        public void MethodMenuItemExecute(int item,
                                          Types.eOnOfflineIdx enOnOffline,
                                          Types.tMethodExecCallBack callback)
        {
            // Online method execution asks for the connection before the data base runs the
            // method.
            if (enOnOffline == eOnOfflineIdx.ONLINE)
            {
                RequestOnlineConnection();
            }

            _db.MethodMenuItemExecute(item, enOnOffline, callback);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: AnyMenuItemEnterScope
        // Returns				: void
        // Description		    : The scope has been entered
        // Parameters   := Type                   | Param Name               | Default Innit | Description;
        //                   VARIANT                | iTloId                   |               | Item which has entered
        //                   Types.eOnOfflineIdx    | idx                      |               | kind of execution Online/Offline
        //                   Types.tChangeScopeCallback    | callback           |               | registered callback
        //////////////////////////////////////////////////////////////////////

        public void AnyMenuItemEnterScope(int iTloId,
                                          Types.eOnOfflineIdx idx,
                                          Types.tChangeScopeCallback callback)
        {
            // The identifier is narrowed to 16 bits to match the data base's short identifiers, so
            // values outside the short range wrap.
            _db.AnyMenuItemEnterScope((short)iTloId, idx, callback);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: AnyMenuItemExitScope
        // Returns				: void
        // Description		    : The scope has been left
        // Parameters   := Type                   | Param Name               | Default Innit | Description;
        //                   VARIANT                | iTloId                   |               | Item which has left
        //                   Types.eOnOfflineIdx    | idx                      |               | kind of execution Online/Offline
        //                   Types.tChangeScopeCallback    | callback           |               | registered callback
        //////////////////////////////////////////////////////////////////////

        public void AnyMenuItemExitScope(int iTloId,
                                         Types.eOnOfflineIdx idx,
                                         Types.tChangeScopeCallback callback)
        {
            _db.AnyMenuItemExitScope((short)iTloId, idx, callback);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: ValueMenuItemSetValue
        // Returns				: void
        // Description		    : Set a new value.
        // Parameters   := Type                   | Param Name               | Default Innit | Description;
        //                   int                    | item                     |               | Item to assign the value
        //                   Types.eOnOfflineIdx    | enOnOffline              |               | type of observation: offline/online
        //                   object                 | value                    |               | assigned value
        //                   Types.tSetValueCallBack      | callback           |              | assignment callback of method execution
        //////////////////////////////////////////////////////////////////////

        public void ValueMenuItemSetValue(int item,
                                          Types.eOnOfflineIdx enOnOffline,
                                          object value,
                                          Types.tSetValueCallBack callback)
        {
            // An online write asks the host for the connection first, because the new value is
            // meant to go to the device.
            if (enOnOffline == eOnOfflineIdx.ONLINE)
            {
                RequestOnlineConnection();
            }

            _db.ValueMenuItemSetValue(item, enOnOffline, value, callback);
        }
        #endregion

        #region IDriverManagement

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: StartDeviceDriver
        // Returns				: void
        // Description		    : Start up the devicedriver
        // Rem					: this member is called by the Manager
        //////////////////////////////////////////////////////////////////////
        public void StartDeviceDriver()
        {
            // Create database
            _db = new CDataBase();
            // Data sets are created before the language is applied and before attribute
            // calculation starts, so that both act on existing data.
            _db.CreateDefaultDataSets();
            // The language stored by an earlier language change is replayed here, because a change
            // made before the data base existed was not passed on.
            _db.OnLanguageIDChange(_sLangId);

            // Start the attribute calculation
            _db.StartAttributeCalculation(_pSDKManager, _sModuleID);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: CancelUpDownload
        // Returns				: void
        // Description		    : Cancel a up or download operation
        //////////////////////////////////////////////////////////////////////
        public void CancelUpDownload()
        {
            _db.CancelUpDownload();
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: ReadPersistency
        // Returns				: bool	- Returns state info if the operation is performed successfully.
        //                                True  - The operation is performed successfully.
        //                                False - The operation failed.
        // Description		    : Read the persistent data
        // Parameters
        //                 Data, data to Read
        // Rem					: this member is called by the Manager
        //////////////////////////////////////////////////////////////////////
        public bool ReadPersistency(Object Data)
        {
            // This always reports success, even when the data base rejects the data.
            SetPersistentData(Data);
            return true;
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: PerformUploadFromDevice
        // Returns				: bool	- Returns state info if the operation is performed successfully.
        //                                True  - The operation is performed successfully.
        //                                False - The operation failed.
        // Description		    : Perform uploading from the physical device
        // Param CopyToOffline  : Passed on to the upload of the data base
        //////////////////////////////////////////////////////////////////////
        public bool PerformUploadFromDevice(bool CopyToOffline)
        {
            // Every upload asks for the online connection first, whatever the copy flag.
            RequestOnlineConnection();
            return _db.PerformUploadFromDevice(CopyToOffline);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: PerformUploadFromDevice
        // Returns				: bool	- Returns state info if the operation is performed successfully.
        //                                True  - The operation is performed successfully.
        //                                False - The operation failed.
        // Description		    : Performs an upload from device
        //////////////////////////////////////////////////////////////////////
        bool IDriverManagement.PerformUploadFromDevice()
        {
            // The interface form without arguments always copies the uploaded values into the
            // offline data set.
            return PerformUploadFromDevice(true);
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: StopDeviceDriver
        // Returns				: void
        // Description		    : Stop the device driver
        // Rem					: this member is called by the Manager
        //////////////////////////////////////////////////////////////////////
        public void StopDeviceDriver()
        {
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: PerformDownloadToDevice
        // Returns				: bool	- Returns state info if the operation is performed successfully.
        //                                True  - The operation is performed successfully.
        //                                False - The operation failed.
        // Description		    : Perfom downloading to the physical device
        //////////////////////////////////////////////////////////////////////
        public bool PerformDownloadToDevice()
        {
            // A download always asks for the online connection before the data base sends the
            // parameters.
            RequestOnlineConnection();
            return _db.PerformDownloadToDevice();
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: StopTransactionCreation
        // Returns				: void
        // Description		    : Stop the Creation of the Transaction
        // Rem					: this member is called by the Manager
        //////////////////////////////////////////////////////////////////////
        public void StopTransactionCreation() { }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: CreatePersistency
        // Returns				: object - persistent data that must be saved
        // Description		    : Create the persistent data to save it
        // Rem					: this member is called by the Manager
        //////////////////////////////////////////////////////////////////////
        public object CreatePersistency()
        {
            return GetPersistentData();
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: TransactionEnd
        // Returns				: void
        // Description		    : Stop Transaction between FM and GTD
        //            parameter   : object s, data of transaction
        // Rem					: this member is called by the Manager
        //////////////////////////////////////////////////////////////////////
        public void TransactionEnd(object s) { }
        #endregion

        #region IDebugger methods

        //////////////////////////////////////////////////////////////////////
        // SingleStep
        // Execute one step only
        //////////////////////////////////////////////////////////////////////
        public void SingleStep() { }

        //////////////////////////////////////////////////////////////////////
        // Name :	BreakPoint
        // Return:	void
        // Param:	void
        // Description:	Set breakpoints to stop in debuging
        //////////////////////////////////////////////////////////////////////
        public void BreakPoint() { }

        //////////////////////////////////////////////////////////////////////
        // Name :	Modify
        // Return:	void
        // Param:	void
        // Description:	change some variable during the debuging
        //////////////////////////////////////////////////////////////////////
        public void Modify() { }

        //////////////////////////////////////////////////////////////////////
        // Name :	Query
        // Return:	void
        // Param:	void
        // Description:	get the execution information during the debuging
        //////////////////////////////////////////////////////////////////////
        public void Query() { }

        //////////////////////////////////////////////////////////////////////
        // Name :	Continue
        // Return:	void
        // Param:	void
        // Description:	continue after a stop
        //////////////////////////////////////////////////////////////////////
        public void Continue() { }
        #endregion

        #region IDeviceType
        public uint ManufacturerId
        {
            get
            {
                // This property and the device type, device revision and DD revision below
                // together identify the device. They have to stay consistent with the device
                // description for the host to match this driver.
                return 17;
            }
        }

        public string ClassificationName
        {
            get
            {
                return null;
            }
        }

        public string SubDeviceType
        {
            get
            {
                return "DALVOBEX_SWA70_V2.xx";
            }
        }

        public string VendorName
        {
            get
            {
                return "Landezo+Dradalio";
            }
        }

        public string Information
        {
            get
            {
                return "WirelessHART Adapter / SWA70 / V2.xx&#xA;DD-Vers.:17-240-2-1";
            }
        }

        public string DeviceName
        {
            get
            {
                return "WirelessHART Adapter / SWA70 / V2.xx";
            }
        }

        public int ClassificationId
        {
            get
            {
                return 0;
            }
        }

        public uint DeviceTypeId
        {
            get
            {
                return 240;
            }
        }

        public uint DDRevisionId
        {
            get
            {
                return 1;
            }
        }

        public DateTime CompileDate 
        {
            get
            {
                // The compile date is read from a shared constant and not worked out at run time.
                return LocalDefinitions.CCOMPILEDATE;
            }
        }

        public uint DeviceRevisionId
        {
            get
            {
                return 2;
            }
        }
        public string DeviceTypeVersion { get { return "2.02.03"; } }

        #endregion IDeviceType

        #region IAttributeIDTable
        public eTLOKind GetTLOKind(short TLO)
        {
            return _db.GetTLOKind(TLO);
        }

        public short GetTLOId(string TLOName)
        {
            short res = 0;
            // Unlike the other table members, this one allows a call before the driver starts and
            // returns 0 when there is no data base.
            if (_db != null)
            {
                res = _db.GetTLOId(TLOName);
            }
            return res;
        }

        public string GetTLOName(short TLO)
        {
            // Name lookup and enumeration of top level objects always return null. Callers can
            // only resolve names to identifiers.
            return null;
        }

        public IEnumerator GetTLOEnumerator()
        {
            return null;
        }

        public int GetTLOAttributeId(short TLO, short AttributeTypeId)
        {
            return _db.GetTLOAttributeId(TLO, AttributeTypeId);
        }

        #endregion IAttributeIDTable

        #region ISDKModule methods
        
        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: OnConnectionStatusChange
        // Returns				: void
        // Description		    : Store the new connection state and pass it on to the data base
        // Parameters
        //                 iStatus, new connection state status
        //////////////////////////////////////////////////////////////////////

        public void OnConnectionStatusChange([MarshalAs(UnmanagedType.BStr)]string BusID, enumSDKConnectionState iStatus)
        {
            // The state is stored before the data base exists, so that RequestOnlineConnection can
            // still check it after an early status change.
            _enCurOnOffStatus = iStatus;
            if (_db != null)
            {
                _db.OnConnectionStatusChange(BusID, iStatus);
            }
        }
        #region ISDKModule
        public void UnlockGUI()
        {
        }


        public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
        {
            // This always agrees to destroy the module. QueryDisconnect below always answers
            // ERROR.
            return enumSDKQueryDisconnectResult.OK;
        }

        public void Disconnect()
        {
            // Attribute calculation is stopped before the manager reference is dropped, because it
            // was started with that manager. This needs the data base, so the driver must have
            // been started first.
            _db.StopAttributeCalculation();
            _pSDKManager = null;
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: SetPersistentData
        // Returns				: void
        // Description		    : Pass the persistent data on to the data base
        // Parameters
        //                 varData, persistent data that must be read
        //////////////////////////////////////////////////////////////////////

        public void SetPersistentData([MarshalAs(UnmanagedType.Struct)]object varData)
        {
            _db.SetPersistentData(varData);
        }

        public enumSDKQueryDisconnectResult QueryDisconnect()
        {
            return enumSDKQueryDisconnectResult.ERROR;
        }

        public bool OnIdle(int lCount)
        {
            // Returning false reports that no idle work is pending.
            return false;
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: OnPrint
        // Returns				: bool - always false, printing is not supported
        // Description		    : Print request of the manager
        // Parameters
        //                 PrintData, printing data
        //                 lType, default is 0
        //////////////////////////////////////////////////////////////////////

        public bool OnPrint([MarshalAs(UnmanagedType.Struct)]ref object PrintData, int lType)
        {
            return false;
        }
        
        public object GetModuleKey()
        {
            return null;
        }
        
        /// <summary>
		/// Called to initialize the SDKModule
		/// </summary>
		/// <param name="moduleID">The module ID for the module that should be created</param>
		/// <param name="lFunctionId">The function ID for the module to be created</param>
		/// <param name="bstrInitialization">This is an initialization string</param>
		/// <param name="pSDKManager">This is a pointer that is used to talk to the manager</param>
        public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
        {
            _sModuleID = moduleID;
            _lFunctionId = lFunctionId;
            _sInitialization = bstrInitialization;
            // Only references are stored here. Nothing in the data base is built until
            // StartDeviceDriver runs.
            _pSDKManager = pSDKManager;
        }
        #endregion

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: GetPersistentData
        // Returns				: object
        // Description		    : Get the persistent data of the data base
        // Parameters
        //////////////////////////////////////////////////////////////////////

        public object GetPersistentData() 
        {
            // This fails if StartDeviceDriver has not created the data base.
            object returnData = _db.GetPersistentData();
            return returnData;
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: OnLanguageIDChange
        // Returns				: void
        // Description		    : Store the new language id and pass it on to the data base
        // Parameters
        //                 bstrNewLanguageID, new language id
        //////////////////////////////////////////////////////////////////////

        public void OnLanguageIDChange([MarshalAs(UnmanagedType.BStr)]string bstrNewLanguageID)
        {
            // The language is kept even before the data base exists, so that StartDeviceDriver can
            // apply it later.
            _sLangId = bstrNewLanguageID;
            if (_db != null)
            {
                _db.OnLanguageIDChange(bstrNewLanguageID);
            }
        }

        //////////////////////////////////////////////////////////////////////
        // Member Function Name	: OnFdtPrint
        // Returns				: bool
        // Description		    : Perform the re-calculation of all the data base variables (including method execution) and 
        //                        dynamically update the panels in FDT (because of resetting FM timer)
        //////////////////////////////////////////////////////////////////////
        public bool OnFdtPrint(ref string xmlDocument)
        {
            // Only the offline data set is recalculated here. The return value is always false,
            // whatever xmlDocument holds.
            _db.RecalcDataSet(eOnOfflineIdx.OFFLINE);
            return false;
        }

        public void LockGUI()
        {
        }
        #endregion

        #region Member functions
        private void RequestOnlineConnection()
        {
			// The request is skipped only in the INRACK state. In every other state, including a
			// connection already online, a new request is sent to the host.
			if(_enCurOnOffStatus != SDKTYPELIBLib.enumSDKConnectionState.INRACK)
			{
				((SDKTYPELIBLib.ISDKOnlineRequest)this._pSDKManager).RequestOnlineConnection(this._sModuleID, true, null);
			}
        }
        #endregion
    }
}
