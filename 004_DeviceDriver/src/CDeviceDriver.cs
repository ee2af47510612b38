/*
 * Host-facing driver object that maps the SDK module and device-driver access interfaces onto one
 * CDataBase instance. Initialize comes first and stores the module ID and the SDK manager.
 * StartDeviceDriver then builds the database, applies the cached language and starts attribute
 * calculation. Most other members forward to the database, so they need StartDeviceDriver to have
 * run. Connection state and language are cached as they arrive, and the online observe, menu,
 * upload and download calls first ask the manager for a connection when the cached state is not
 * online.
 */
using System;
using Types;
using DeviceConnection;
using SDKTYPELIBLib;


namespace DeviceDriver 
{
	public class CDeviceDriver : DeviceDriverAccess.IDeviceDriver,
		DeviceDriverAccess.ISimpleObserve,
		DeviceDriverAccess.IControlManagement,
		DeviceDriverAccess.IDriverManagement,
		DeviceDriverAccess.ICommunicationCallback,
		DeviceDriverAccess.IDebugger,
		DeviceDriverAccess.IDeviceType,
		DeviceDriverAccess.IAttributeIDTable,
		ISDKModule
	{
		/// <summary>
		/// Created by StartDeviceDriver and null before that.
		/// </summary>
		private CDataBase _db = null;
		private string _sModuleID = null;
		/// <summary>
		/// Default language, replaced by OnLanguageIDChange and applied when the database is
		/// created.
		/// </summary>
		private string _sLangId = "en";
		private int _lFunctionId = 0;
		private string _sInitialization = null;
		private ISDKManager _pSDKManager = null;
		/// <summary>
		/// Last state reported through OnConnectionStatusChange. It starts offline, so the first
		/// online request asks for a connection unless an online status has been reported first.
		/// </summary>
		private enumSDKConnectionState _enCurOnOffStatus = enumSDKConnectionState.SDKConnectionStateOffline;		

		public CDeviceDriver()
		{
		}

		#region  DeviceDriverAccess.ISimpleObserve Interface
		
		/// <summary>
		/// Only the online path requests a connection. Offline observation goes straight to the
		/// database.
		/// </summary>
		public IAttributeValueBase StartObserve(int attr, eOnOfflineIdx enOnOffline, tObserverCallBack observer, out tAttributeFlags enAttrflags, out tParamFlags enParamflags)
		{
			if (enOnOffline == eOnOfflineIdx.Online)
			{
				RequestOnlineConnection();
			}
			
			return _db.StartObserve(attr, enOnOffline, observer, out enAttrflags, out enParamflags);
		}

			
		/// <summary>
		/// Unlike StartObserve, neither trigger overload requests an online connection.
		/// </summary>
		public IAttributeValueBase TriggerObserve(int attr, eOnOfflineIdx onOffline, out tAttributeFlags enAttrflags, out tParamFlags enParamflags)
		{
			
			return _db.TriggerObserve(attr, onOffline, out enAttrflags, out enParamflags);
		}

			
		/// <summary>
		/// Explicit implementation for callers holding ISimpleObserve. It also passes the observer,
		/// which the public overload does not take.
		/// </summary>
		IAttributeValueBase DeviceDriverAccess.ISimpleObserve.TriggerObserve(int attr, eOnOfflineIdx onOffline, tObserverCallBack observer, out tAttributeFlags enAttrflags, out tParamFlags enParamflags)
		{
			
			return _db.TriggerObserve(attr, onOffline
				, observer, out enAttrflags, out enParamflags);
		}

			
		public void StopObserve(int attr, eOnOfflineIdx enOnOffline, tObserverCallBack observer)
		{
			_db.StopObserve(attr, enOnOffline, observer);
		}		
		#endregion
		
		#region  DeviceDriverAccess.IControlManagement Interface

		public void MethodMenuItemExecute(int item, eOnOfflineIdx enOnOffline, tMethodExecCallBack callback)
		{
			if (enOnOffline == eOnOfflineIdx.Online)
			{
				RequestOnlineConnection();
			}
				
			_db.MethodMenuItemExecute (item, enOnOffline, callback);
		}
		
		public void AnyMenuItemEnterScope(int iTloId, eOnOfflineIdx idx, tChangeScopeCallback callback)
		{
			// The int id is narrowed to short. In an unchecked context, a value outside the short
			// range wraps, for example 40000 becomes -25536.
			_db.AnyMenuItemEnterScope((short)iTloId, idx, callback);
		}

		public void AnyMenuItemExitScope(int iTloId, eOnOfflineIdx idx, tChangeScopeCallback callback)
		{
			_db.AnyMenuItemExitScope((short)iTloId, idx, callback);
		}
		
		public void ValueMenuItemSetValue(int item, eOnOfflineIdx enOnOffline, object value, tSetValueCallBack callback) 
		{
			if (enOnOffline == eOnOfflineIdx.Online)
			{
				RequestOnlineConnection();
			}
				
			_db.ValueMenuItemSetValue(item, enOnOffline, value, callback);
		}
		#endregion
		
		#region  DeviceDriverAccess.IDriverManagement Interface

		public void StartDeviceDriver()
		{
			// The cached language is applied only after the default data sets are created. The
			// manager and module ID passed on come from Initialize, so it needs to have run first
			// or null is passed.
			_db = new CDataBase();
			_db.CreateDefaultDataSets();
			_db.OnLanguageIDChange(_sLangId);
			_db.StartAttributeCalculation(_pSDKManager, _sModuleID);
		}


		public void CancelUpDownload()
		{
			_db.CancelUpDownload();
		}
		
				
        /// <summary>
        /// Returns true whatever the database does with the data, unless it throws.
        /// </summary>
        public bool ReadPersistency(object Data)
        {
            SetPersistentData(Data);
            return true;
        }

		public bool PerformUploadFromDevice(bool CopyToOffline)
		{
			RequestOnlineConnection();
			return _db.PerformUploadFromDevice(CopyToOffline);
		}
		
		/// <summary>
		/// The parameterless interface form always passes CopyToOffline as true.
		/// </summary>
		bool DeviceDriverAccess.IDriverManagement.PerformUploadFromDevice()
		{
			return PerformUploadFromDevice(true);
		}
				
		public void StopDeviceDriver()
		{
		}
		
		public bool PerformDownloadToDevice()
		{
			RequestOnlineConnection();
			return _db.PerformDownloadToDevice();
		}
		
		
		public void StopTransactionCreation()
		{
		}
		
		#endregion
		
		#region  DeviceDriverAccess.ICommunicationCallback Interface

		
		public object CreatePersistency()
		{
			return GetPersistentData();
		}		
		#endregion
		
		#region  DeviceDriverAccess.IDebugger Interface
		
		public void TransactionEnd(object s)
		{
		}
		
		public void SingleStep()
		{
		}
		
		public void BreakPoint()
		{
		}
		
		public void Modify()
		{
		}
		
		public void Query()
		{
		}
		
		public void Continue()
		{
		}
		
		#endregion

		
		#region  DeviceDriverAccess.IDeviceType Interface

		/// <summary>
		/// The identity values below are fixed constants returned to the host. None of them is read
		/// from a connected device.
		/// </summary>
		public uint ManufacturerId
		{
			get
			{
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
				return "DT_EH_SWA70_V1.xx";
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
				// "&#xA;" is an XML-escaped line feed and stays as literal text here.
				return "WirelessHART Adapter / SWA70 / V1.xx&#xA;DD-Vers.:17-240-1-1";
			}
		}

		public string DeviceName
		{
			get
			{
				return "WirelessHART Adapter / SWA70 / V1.xx";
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
		
		public System.DateTime CompileDate
		{
			get
			{
				return LocalDefinitions.CCOMPILEDATE;
			}
		}

		public uint DeviceRevisionId
		{
			get
			{
				return 1;
			}
		}

		public string DeviceTypeVersion
		{
			get
			{
				return "1.04.01";
			}
		}
		
		#endregion
		
		#region  DeviceDriverAccess.IAttributeIDTable Interface
		
		public eTLOKind GetTLOKind(short TLO)
		{
			return _db.GetTLOKind(TLO);
		}
		
		public short GetTLOId(string TLOName)
		{
			return _db.GetTLOId(TLOName);
		}

		public string GetTLOName(short TLO)
		{
			return null;
		}
		
		public System.Collections.IEnumerator GetTLOEnumerator()
		{
			return null;
		}
		
		public int GetTLOAttributeId(short TLO, short AttributeTypeId)
		{
			return _db.GetTLOAttributeId(TLO, AttributeTypeId);
		}
		#endregion
		


		#region  ISDKModule Interface
		
		/// <summary>
		/// The status is cached even before the database exists, so RequestOnlineConnection sees
		/// it. The database is told only once it has been created.
		/// </summary>
		public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
		{
			_enCurOnOffStatus = iStatus;
			if (_db != null)
			{
				_db.OnConnectionStatusChange(BusID, iStatus);
			}
		}
		
		

		public void UnlockGUI()
		{
		}

		            

		public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
		{
			// Destruction is always accepted, while QueryDisconnect always answers that a
			// disconnect is in progress.
			return enumSDKQueryDisconnectResult.SDKDisconnectQuery_Yes;
		}

		
		public void Disconnect()
		{
			// Stops the calculation started in StartDeviceDriver before the manager reference is
			// dropped.
			_db.StopAttributeCalculation();
			
			_pSDKManager = null;
		}
		
		public void SetPersistentData(object varData)
		{
			_db.SetPersistentData(varData);
		}

		public enumSDKQueryDisconnectResult QueryDisconnect()
		{
			return enumSDKQueryDisconnectResult.SDKDisconnectQuery_InProgress;
		}
		
		
		public bool OnIdle(int lCount)
		{
			return false;
		}

        public bool OnPrint(ref object PrintData, int lType)
		{
			return false;
		}

		

		public object GetModuleKey()
		{
			return null;
		}
		
		public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
		{
			_sModuleID = moduleID;
			_lFunctionId = lFunctionId;
			_sInitialization = bstrInitialization;
			_pSDKManager = pSDKManager;
		}

		public object GetPersistentData()
		{
			return _db.GetPersistentData();
		}

		/// <summary>
		/// Cached as well as forwarded, so StartDeviceDriver can apply it to a database created
		/// later.
		/// </summary>
		public void OnLanguageIDChange(string bstrNewLanguageID)
		{
			_sLangId = bstrNewLanguageID;
			if (_db != null)
			{
				_db.OnLanguageIDChange(bstrNewLanguageID);
			}
		}


		/// <summary>
		/// Recalculates the offline data set and returns false without changing xmlDocument.
		/// </summary>
		public bool OnFdtPrint(ref string xmlDocument)
		{
			_db.RecalcDataSet(eOnOfflineIdx.Offline);
			return false;
		}

		public void LockGUI()
		{
		}

		#endregion


		private void RequestOnlineConnection()
		{
			// A connection is requested only when the cached state is not online, with the quiet
			// flag set and a null status. The manager is cast to ISDKOnlineRequest, so the cast
			// throws if it does not implement that interface.
			if (_enCurOnOffStatus != enumSDKConnectionState.SDKConnectionStateOnline)
			{
				((ISDKOnlineRequest)_pSDKManager).RequestOnlineConnection(_sModuleID, true /* Quiet version */, null /* Status */);
			}
		}
	}

}
