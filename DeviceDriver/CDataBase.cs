using System;
using System.IO;
using System.Text;
using System.Data;
using System.Xml;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary>
	/// Summary description for CDataBase.
	/// </summary>
	public class CDataBase
	{
		#region private Members
		/// <summary>
		/// Constant attribute factor between TLO and AttributeId
		/// </summary>
		private const int _ciTOLAttributeFactor = 100;
		/// <summary>
		/// Constant: Character encoding by .NET Framework library.
		/// </summary>
		public const string _csTextEncoding = "windows-1252";
		/// <summary>
		/// Constant: Pad character for alphanumeric strings.
		/// </summary>
		public const char _ccPadChar = ' ';
		/// <summary>
		/// The actual version of the persistent data.
		/// </summary>
		private const int _csPersistentDataVersion = 2;
		/// <summary>
		/// Bit has to be stored into complete dataset persistent file only!
		/// </summary>
		private const int _ciDataSetModifiedValueModified = 1;
		/// <summary>
		/// Constant DynamicRefreshTime in sec.
		/// </summary>
		private const int _ciDynamicRefreshTimeDefault = 5 ;

		/// <summary>
		/// The active PresentTLOState.
		/// </summary>
		private CDataSet _dsOnline = null;

		/// <summary>
		/// The active AdminTLOState.
		/// </summary>
		private CDataSet _dsOffline = null;

		/// <summary>
		/// queue for attribute values to be calculated
		/// </summary>
		private CAttrCalcQueue _acq = null;

		/// <summary>
		/// queue for comm transactions
		/// </summary>
		private CCmdQueue _cmdq = new CCmdQueue();

		/// <summary>
		/// object for handling of (negotiated) HART methods
		/// </summary>
		private CMethod _pCMethod = new CMethod();

		/// <summary>
		/// Attribute id of DataSetModified_Value parameter
		/// </summary>
		private int _iDataSetModifiedValueAttrId = 0 ;

		/// <summary>
		/// SDKManager objet passed by device driver manager for the module
		/// </summary>
		private ISDKManager _pSDKManager = null;

		/// <summary>
		/// handle on SDK comm server - everything HART related is handled via this object
		/// </summary>
		private ISDKCommServer _pSDKCommServer = null;

		/// <summary>
		/// module ID of the driver instance the attribute object is currently living
		/// in. Having a valid member for this is great when debugging. If we ever
		/// face the situation that more than one attribute object
		/// exists per process, we could use the module ID as index to a
		/// static list of attribute objects
		/// </summary>
		private string _sModuleID = null;

		/// <summary>
		/// Object: used to lock a critical section for accessing driver.
		/// </summary>
		private Object _oUpDownloadLock = new object();

		/// <summary>
		/// Object: used to up/download device data between TLO's and device.
		/// </summary>
		private CUpDownload _UpDownload = null;

		/// <summary>
		/// Current OnOffStatus.
		/// </summary>
		private enumSDKConnectionState _enCurOnOffStatus = enumSDKConnectionState.enumSDKConnectionNotAvailable;

		/// <summary>
		/// Handle to the DynamicRefreshTime attribute object.
		/// </summary>
		private Types.IAttrValueSignedInteger4 _DynamicRefreshTimeValue = null;

		/// <summary>
		/// Language identifier required by SetLabels
		/// </summary>
		private string _sLangId = "en" ;

		/// <summary>
		/// HART comm protocol code or version, respectively, of last communication 
		/// </summary>
		private byte _byCurrentResponseCode = 0;

		/// <summary>
		/// Device status of last communication.
		/// </summary>
		private byte _byCurrentDeviceStatus = 0;

		/// <summary>
		/// Text of the last response code that was not a success.
		/// </summary>
		private string _sCurrentResponseCodeMessage = null;

		#endregion

		/// <summary>
		/// Creates an attribute queue that belongs to that database object
		/// so that each device driver instance can be shut down individually
		/// </summary>
		public CDataBase()
		{
			// Each instance owns its own calculation queue, so stopping one driver instance does
			// not affect another one.
			_acq = new CAttrCalcQueue(this);
		}
		// end CDataBase

		#region Public Members

		#region Construction, start & stop

		/// <summary>
		/// Create default datasets for online and offline.
		/// </summary>
		public void CreateDefaultDataSets()
		{
			// create offline dataset
			_dsOffline = new CDataSet();
			// The offline set is built first because the online set is derived from it.
			_dsOffline.CreateDefaultOfflineDataSet(this);

			// create online dataset
			_dsOnline = new CDataSet();
			_dsOnline.CreateOnlineDataSetFromOffline(_dsOffline, this);
		}

		/// <summary>
		/// Gets called by the device driver manager when the attributes
		/// shall start communication with the device. We pass in the
		/// SDK manager so that we can access the comm server and configure
		/// the driver appropriately.
		/// </summary>
		/// <param name="SDKManager">a ISDKManager handle</param>
		/// <param name="moduleID">the device driver module ID as passed in by the device
		/// driver manager</param>
		/// <exception cref="CDataError"/>
		public void StartAttributeCalculation(ISDKManager SDKManager, string moduleID)
		{
			_pSDKManager = SDKManager;
			_sModuleID = moduleID;
			// The comm server has to exist before the queues start, because queued commands are
			// sent through it.
			_pSDKCommServer = _pSDKManager.CreateCommunicationObject();
			_pCMethod.Initalize(this);
			_acq.Start();
			_cmdq.Start();
			// The initial offline recalculation runs after the queues have started, since
			// recalculating may add items to them.
			RecalcDataSet(Types.eOnOfflineIdx.stOffline);
		}
		// end StartAttributeCalculation

		/// <summary>
		/// terminate communication of the standard device driver
		/// </summary>
		public void StopAttributeCalculation()
		{
			// The command queue is stopped before the calculation queue, so no new responses are
			// handed to a calculation queue that is already stopped.
			_cmdq.Stop();
			_acq.Stop();
			_pSDKCommServer = null;
			_pSDKManager = null;

			// Clearing the cached refresh-time handle makes GetDynamicRefreshTime look it up again
			// after the next start.
			_DynamicRefreshTimeValue = null;
		}
		// end StopAttributeCalculation

		#endregion

		#region Attribute Data Handling

		/// <summary>
		/// Gets the observable attribute value interface on a specified dataset by attribute ID.
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="idx">OnOffline dataset index.</param>
		/// <param name="bSafe">If <c>false</c> this method calls the unsafe version of TLO.</param>
		/// <returns>The <c>CAttr</c> object if found, otherwise <c>null</c>.</returns>
		private CAttr GetAttrSafe(int iAttrIdx, Types.eOnOfflineIdx idx, bool bSafe)
		{	
			CDataSet pDataSet = null;
			switch(idx)
			{
				case Types.eOnOfflineIdx.stOffline:	pDataSet = _dsOffline; break;
				case Types.eOnOfflineIdx.stOnline:	pDataSet = _dsOnline; break;
			}

			// Returns null for an unknown dataset index, a dataset not yet created, or a missing
			// TLO.
			CAttr pAttr = null;
			if(pDataSet != null)
			{
				CTLO pTlo = pDataSet.GetTlo(AttrId2TloId(iAttrIdx));
				if(pTlo != null)
				{
					pAttr = pTlo.GetAttr(AttrId2AttrTypeId(iAttrIdx));
				}
			}
			
			return(pAttr);
		}
		// end CDataBase.GetAttrSafe

		public CAttr GetAttr(int iAttrIdx, Types.eOnOfflineIdx idx)
		{
			return GetAttrSafe(iAttrIdx, idx, true);
		}

		public CAttr GetAttrUnsafe(int iAttrIdx, Types.eOnOfflineIdx idx)
		{	
			return GetAttrSafe(iAttrIdx, idx, false);
		}

		/// <summary>
		/// find the attribute in the current data set and return a handle to it
		/// if found. Otherwise null is returned.
		/// </summary>
		/// <param name="enOnOffline">The 0ffline or Online dataset.</param>
		/// <param name="iTloId">The TLO id.</param>
		/// <returns>The handle on the TLO var attribute if found otherwise <c>null</c>.</returns>
		public CAttrVarValue GetAttrVarValue(Types.eOnOfflineIdx enOnOffline, short iTloId)
		{
			CAttrVarValue pAttr = null ;
			int iAttrId = GetTLOAttributeId(iTloId, (Int16)Types.eTLOAttributeTypeId.ATTR_Value) ;
			// 0 means the TLO has no value attribute or the offline set does not exist yet.
			if(iAttrId != 0)
			{
				pAttr = GetAttr(iAttrId, enOnOffline) as CAttrVarValue ;
			}
			return pAttr ;
		}
		// end GetAttrVarValue

		/// <summary>
		/// Recalc are starts for dirty attributes in the module's data set
		/// according to their relationship dependencies.
		/// </summary>
		/// <param name="enOnOffline">if the online or offline data set of a module has to be recalculated</param>
		public void RecalcDataSet(Types.eOnOfflineIdx enOnOffline)
		{
			CDataSet pDataSet = null;
			switch(enOnOffline)
			{
				case Types.eOnOfflineIdx.stOffline:	pDataSet = _dsOffline; break;
				case Types.eOnOfflineIdx.stOnline:	pDataSet = _dsOnline; break; 
			}

			if(pDataSet != null)
			{
				// First run resets all tlo's were a recalculation is being required
				for(short tlo=0;tlo<Count;tlo++)
				{
					if( GetTLOKind(tlo) == Types.eTLOKind.cKindVariable 
						|| GetTLOKind(tlo) == Types.eTLOKind.cKindRecord )
					{
						CTLO currTLO = pDataSet.GetTlo(tlo);
						if(currTLO != null)
						{
							currTLO.MarkDirty();
						}
					}
				}
				// second run triggers the recalculations
				for(short tlo=0;tlo<Count;tlo++)
				{
					if( GetTLOKind(tlo) == Types.eTLOKind.cKindVariable 
						|| GetTLOKind(tlo) == Types.eTLOKind.cKindRecord)
					{
						CTLO currTLO = pDataSet.GetTlo(tlo);
						if(currTLO != null)
						{
							currTLO.Recalc();
						}
					}
				}
            }
		}
		// end RecalcDataSet

		/// <summary>
		/// returns request data according to an out going cmd object.
		/// This data is used when the cmd is being sent to the device.
		/// In case no variables are involved a valid zero length byte array
		/// is returned.
		/// This function returns null in case an attempt to retrieve the value of a
		/// variable failed.
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public object GetRequestData(CCmd cmd)
		{
			byte[] requestbytes = new byte[0];

            // Indexed commands start with the index as 2 bytes, high byte first; for example index
            // 0x0123 gives 0x01, 0x23. Index must be below 65536 or Convert.ToByte throws.
            if ( cmd is CCmdIndexed )
            {
                requestbytes = new byte[2];
                requestbytes[0] = System.Convert.ToByte(((CCmdIndexed)cmd).Index >> 8);
                requestbytes[1] = System.Convert.ToByte(((CCmdIndexed)cmd).Index & 0xff);
            }

			// get data from write variables
			if(cmd.WriteVarIds != null)
			{
				for(int i=0; i<cmd.WriteVarIds.Length; i++)
				{
					CAttrVarValue attr = GetAttrVarValue(Types.eOnOfflineIdx.stOnline, cmd.WriteVarIds[i]);
					if(attr == null)
					{
						// A single missing write variable makes the whole request null, so a
						// partial payload is never sent.
						requestbytes = null;
						break;
					}
					else
					{
						// Write variables are appended in WriteVarIds order, each taking ByteSize
						// bytes, so the request is the index prefix followed by the concatenated
						// values.
						byte[] newbytes = new byte[requestbytes.Length+attr.ByteSize];
						requestbytes.CopyTo(newbytes, 0);
						attr.ByteArrayValue.CopyTo(newbytes, requestbytes.Length);
						requestbytes = newbytes;
					}
				}
			}
			return requestbytes;
		}
		// end GetRequestData

		public void SetResponseDataAndFlags(CCmdQueueItem cqi, bool bRun, bool bSucc)
		{
			// get response codes
			byte byDevComResp = System.Convert.ToByte(cqi.HartProtocol.ErrorCode);
			_byCurrentResponseCode = byDevComResp;			
			_byCurrentDeviceStatus = System.Convert.ToByte(cqi.HartProtocol.DeviceStatus);
			_sCurrentResponseCodeMessage = cqi.Cmd.GetResponseAction(byDevComResp) == CResponseCode.enResponseAction.Success ? null : cqi.Cmd.GetResponseText(byDevComResp);

			bool bAlreadDone = true;	// no read or write variables associated to this cmd
			// sort data into variables
			if( cqi.Cmd.ReadVarIds != null)
			{
				bAlreadDone = false;	// we do the communication done in the loop here!
				
				// NOTICE: to only correctly set response code of each variable:
				// (at least one) read variable in response!!!!!!
				// => no other solution to get reponse codes back to variables.

				// calc offset for value read
				int off = 0;
				if(cqi.Cmd is CCmdIndexed)
				{
					// The reply echoes the 2-byte index first, so reading starts after it;
					// SetValueBytes then moves off forward by each variable's size.
					off += 2;
				}
				for(int i=0; i<cqi.Cmd.ReadVarIds.Length; i++)
				{
					// get attribute by TLO id
					CAttrVarValue attrValue = GetAttrVarValue(Types.eOnOfflineIdx.stOnline, cqi.Cmd.ReadVarIds[i]);
					// we update the new value of the variable only after successful communication
					if(bSucc)
					{
						attrValue.SetValueBytes((byte[])cqi.HartProtocol.ReplyData, ref off);
					}
				}
				// calling communication done on variables cannot be done 
				// in the first loop above because then relation trigger
				// would be called before all are done!
				for(int j=0; j<cqi.Cmd.ReadVarIds.Length; j++)
				{
					// get attribute by TLO id
					CAttrVarValue attrValue = GetAttrVarValue(Types.eOnOfflineIdx.stOnline, cqi.Cmd.ReadVarIds[j]);
					attrValue.CommunicationDone(bSucc, byDevComResp, true);
				}
				for(int k=0; k<cqi.Cmd.ReadVarIds.Length; k++)
				{
					// get attribute by TLO id
					CAttrVarValue attrValue = GetAttrVarValue(Types.eOnOfflineIdx.stOnline, cqi.Cmd.ReadVarIds[k]);
					attrValue.RunRefreshRelations();
				}
			}
			if( cqi.Cmd.WriteVarIds != null)
			{
				bAlreadDone = false;	// we do the communication done in the loop here!
				for(int i=0; i<cqi.Cmd.WriteVarIds.Length; i++)
				{
					CAttrVarValue attrValue = GetAttrVarValue(Types.eOnOfflineIdx.stOnline, cqi.Cmd.WriteVarIds[i]);
					attrValue.CommunicationDone(bSucc, byDevComResp, false);
				}
			}

			// update associated variable
			if(bAlreadDone)
			{
				if(cqi.AttrVarValue != null)
				{
					cqi.AttrVarValue.CommunicationDone(bSucc, byDevComResp, true);
				}
			}
			// call back for process image auto update
			if(cqi.CallBack != null)
			{
				cqi.AttrVarValue.DoUpdate(cqi.CallBack);
			}
            
		}
		// end SetResponseDataAndFlags

		/// <summary>
		/// add transaction response to the queue. This method is called by the queue object
		/// itself.
		/// </summary>
		/// <param name="cqi"></param>
		public void AddResponseData(CCmdQueueItem cqi)
		{
			// Responses are handled on the calculation queue, so attribute values are changed from
			// that queue rather than from the communication thread.
			_acq.Add(new CAttrCalcQueueItemResponse(cqi));
		}
		// end AddResponseData

		/// <summary>
		/// adds a read type transaction to the queue
		/// </summary>
		/// <param name="qi"></param>
		public void AddReadTransactionRequest(CCmdQueueItem qi)
		{
			_cmdq.AddReadRequest(qi);
		}
		// end AddTransactionRequest

		/// <summary>
		/// add a writing type transaction to the queue
		/// </summary>
		/// <param name="qi"></param>
		public void AddWriteTransactionRequest(CCmdQueueItem qi)
		{
			_cmdq.AddWriteRequest(qi);
		}
		// end AddWriteTransactionRequest
		
		/// <summary>
		/// transaction responses are sent and received by this queue object
		/// End of a transaction
		/// </summary>
		/// <param name="qi"></param>
		public void AddTransactionResponse(CCmdQueueItem qi)
		{
			_cmdq.AddResponse(qi);
		}
		// end AddTransactionResponse

		public void AddMethodTransaction(CCmdQueueItem qi)
		{
			_cmdq.AddMethodRequest(qi);
		}
		// end AddMethodTransaction

		public void MethodActivate(bool bStart)
		{
			_cmdq.MethodActivate(bStart);
		}

		/// <summary>
		/// Returns the dynamic refresh time for update mode.
		/// </summary>
		/// <returns></returns>
		public int GetDynamicRefreshTime()
		{
			// Init no cache then calculate attr.
			int iSec = _ciDynamicRefreshTimeDefault;
			// The refresh-time attribute is looked up once and then cached; a failed lookup leaves
			// the cache null, so the default of 5 seconds is used and the lookup is tried again
			// next call.
			if(_DynamicRefreshTimeValue == null)
			{
				if(_dsOffline != null)
				{
					Types.IAttributeValueBase pValue = null;

					// NOTICE: very important only IAttrValueSignedInteger4
					// allowed because recalc is set always for any parameter regardless of
					// its initialization value.
					Types.tAttributeFlags enAttrFlags;
					Types.tParamFlags enParamFlags;
					pValue = TriggerObserve(GetTLOAttributeId(GetTLOId(enumTLO.__DDC__DYNAMIC_REFRESHTIME),(Int16)Types.eTLOAttributeTypeId.ATTR_Value), Types.eOnOfflineIdx.stOffline, out enAttrFlags, out enParamFlags);
					// NOTICE: We get only the initial value once at beginning of the communication so
					// this value is not correct during communication => returns default
					// => for this parameter not a problem because field has no rtc.
	        
					_DynamicRefreshTimeValue = pValue as Types.IAttrValueSignedInteger4;
				}
	    
				if(_DynamicRefreshTimeValue != null)
				{
					iSec = _DynamicRefreshTimeValue.GetValue();
				}
			}
			else
			{
				// Get cached value.
				iSec = _DynamicRefreshTimeValue.GetValue();
			}

			// check to prevent some error if DynamicRefreshTime is set to 0 or negative.
			if( iSec <= 0)
			{
				// "0" would freeze device completely in error case.
				// Simulation means never fields are refreshed.
				iSec = Int32.MaxValue;
			}
			
			return iSec;
		}
		// end GetDynamicRefreshTime
	    
		/// <summary>
		/// Forwards the CheckRefreshTime to the dataset for update mode.
		/// </summary>
		/// <remarks>
		/// No check of up/downloading required because the DynamicRefreshTime is assume to 
		/// adapted for that scenario.
		/// </remarks>
		public void CheckRefreshTime()
		{
			// Periodic refresh is skipped while an upload or download holds _UpDownload.
			if( _dsOnline != null && _UpDownload == null)
			{
				_dsOnline.CheckRefreshTime();
			}
		}
		// end CheckRefreshTime
		
		// NOTICE: For internal usage in device only => TLO only must be subset of standard IDL TLO (except TLO name) 
		// AttributeType only must be subset of the Standard IDL AttributeType
		// Index is zero based.
		// Get label needed for system method which is executed in the device only.
		internal string GetLabel(enumTLO tlo, params int[] index)
		{
			string sLabel = string.Empty;
			if(_dsOffline != null)
			{
				sLabel = _dsOffline.GetLabel(tlo, index);
			}
			
			return sLabel;
		}
		// end GetLabel

		// Get help label needed for system method which is executed in the device only.
		internal string GetHelpLabel(enumTLO tlo)
		{
			string sHelp = string.Empty;
			if(_dsOffline != null)
			{
				// get from DLL
				sHelp = _dsOffline.GetHelpLabel(tlo);
			}
			
			return sHelp;
		}
		// end GetHelpLabel

		// Get value needed for system method which is executed in the device only.
		internal int GetValue(enumTLO tlo)
		{
			int nValue = 0;
			if(_dsOffline != null)
			{
				// get from DLL
				nValue = _dsOffline.GetValue(tlo);
			}
	    
			return nValue;
		}
		// end GetValue

		#endregion

		#region TLO Information

		/// <summary>
		/// Gets the current online status.
		/// </summary>
		public enumSDKConnectionState ConnectionStatus
		{
			get { return _enCurOnOffStatus; }
		}

		/// <summary>
		/// Returns the TLO kind from the offline dataset.
		/// </summary>
		/// <param name="TLO">The TLO id.</param>
		/// <returns>The kind of the TLO if the TLO is present otherwise enumUndefined.</returns>
		public Types.eTLOKind GetTLOKind(short TLO)
		{
			// 0 is returned when the offline set is missing, and it matches neither variable nor
			// record kind in the loops that use this method.
			Types.eTLOKind kind = 0;
			if(_dsOffline != null)
			{
				kind = _dsOffline.GetTLOKind(TLO);
			}
			return kind;
		}

		/// <summary>
		/// Gets the name of the TLO by its index, if available
		/// null is returned otherwise.
		/// </summary>
		/// <param name="iTloIdx">The idx of the TLO to get the name.</param>
		/// <returns>The name of the TLO.</returns>
		public string GetTLOName(short iTloIdx)
		{
			string sName = null;
			if(_dsOffline != null)
			{
				sName = _dsOffline.GetTLOName(iTloIdx);
			}
			return sName;
		}

		/// <summary>
		/// Gets the id of the TLO by its name.
		/// </summary>
		/// <param name="TLOName">The name of the TLO to get the id.</param>
		/// <remarks>Notice!: returns 0 as an id if the TLO with the given id does not present.</remarks>
		/// <returns>The id of the TLO.</returns>
		public short GetTLOId(string TLOName)
		{
			short currTLOId = 0;
			if(_dsOffline != null)
			{ 
				currTLOId = _dsOffline.GetTLOId(TLOName);
			}

			return currTLOId;
		}
		// end GetTLOId

		/// <summary>
		/// Gets the name of the TLO and calls GetTLOId(string TLOName).
		/// </summary>
		internal short GetTLOId(enumTLO eTlo, params int[] index)
		{
			return GetTLOId(CConsts.GetEnumDescription(eTlo, index));
		}
		// end GetTLOId

		/// <summary>
		/// Returns the attribute id according to a given TLO and an
		/// attribute type.
		/// Returns 0 if the TLO does not exist.
		/// </summary>
		/// <param name="shTLOid">the sequential numeric TLO id</param>
		/// <param name="shAttributeTypeId">the attribute type id</param>
		/// <returns>the corresponding attribute id</returns>
		public int GetTLOAttributeId(short shTLOid, short shAttributeTypeId)
		{
			int id = 0;
			if(_dsOffline != null)
			{
				id = _dsOffline.GetTLOAttributeId(shTLOid, shAttributeTypeId);
			}
			return id;
		}
		// end GetTLOAttributeId

		#endregion

		#region Observer Handling

		/// <summary>
		/// Starts the observation.
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="observer">Parameter value changed callback reference.</param>
		/// <param name="enAttrflags">Attribute flags.</param>
		/// <param name="enParamflags">Parameter flags.</param>
        public Types.IAttributeValueBase StartObserve(int iAttrIdx, Types.eOnOfflineIdx onOffline, Types.tObserverCallBack observer, out Types.tAttributeFlags enAttrflags, out Types.tParamFlags enParamflags)
        {
		    Types.IAttributeValueBase ret = null ;
		    enAttrflags = 0 ;
		    enParamflags = 0 ;
            CAttr attr = GetAttr(iAttrIdx, onOffline);
			if(attr != null)
            {
			    ret = attr.GetFlags(out enAttrflags, out enParamflags) ;
                // Flags are returned at once, but the observer is registered later on the
                // calculation queue, so the callback can come after this method returns.
                _acq.Add( new CAttrCalcQueueItemStartObserve( iAttrIdx, attr, observer ) );
            }
		    return ret ;
        }

		/// <summary>
		/// Trigger for observing process (Force isDirty).
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="enAttrflags">Attribute flags.</param>
		/// <param name="enParamflags">Parameter flags.</param>
		public Types.IAttributeValueBase TriggerObserve(int iAttrIdx, Types.eOnOfflineIdx onOffline, out Types.tAttributeFlags enAttrflags, out Types.tParamFlags enParamflags)
		{
			return TriggerObserve(iAttrIdx, onOffline, null, out enAttrflags, out enParamflags);
		}

		/// <summary>
		/// Trigger for observing process (Force isDirty).
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="observer">Additional callback for Forcing isDirty.
		/// Notice: Parameter changed callback should be already registered by StartObserve.
		/// </param>
		/// <param name="enAttrflags">Attribute flags.</param>
		/// <param name="enParamflags">Parameter flags.</param>
        public Types.IAttributeValueBase TriggerObserve(int iAttrIdx, Types.eOnOfflineIdx onOffline, Types.tObserverCallBack observer, out Types.tAttributeFlags enAttrflags, out Types.tParamFlags enParamflags)
        {
		    Types.IAttributeValueBase ret = null ;
		    enAttrflags = 0 ;
		    enParamflags = 0 ;
            CAttr attr = GetAttr(iAttrIdx, onOffline);
			if(attr != null)
            {
			    ret = attr.GetFlags(out enAttrflags, out enParamflags) ;
                _acq.Add( new CAttrCalcQueueItemTriggerObserve( iAttrIdx, attr, observer ) );
            }
		    return ret ;
        }

		/// <summary>
		/// Stops the observation.
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="observer">Parameter value changed callback reference.</param>
        public void StopObserve(int iAttrIdx, Types.eOnOfflineIdx onOffline, Types.tObserverCallBack observer)
        {
            CAttr attr = GetAttr(iAttrIdx, onOffline);
			if(attr != null)
            {
                _acq.Add( new CAttrCalcQueueItemStopObserve( iAttrIdx, attr, observer ));
            }
        }

		#endregion

		#region Menu item handling (ExecMethod, ChangeScope, SetValue)

		/// <summary>
		/// Executes a method menu item.
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="callback">Method executed callback.</param>
		public void MethodMenuItemExecute(int iAttrIdx, Types.eOnOfflineIdx onOffline, Types.tMethodExecCallBack callback)
		{
			CAttr attr = GetAttr(iAttrIdx, onOffline);
			if(attr != null)
			{
				_acq.Add( new CAttrCalcQueueItemExecute( iAttrIdx, attr, callback, this ));
			}
		}

		/// <summary>
		/// Enters the scope.
		/// </summary>
		/// <param name="shTloId">TLO ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="callback">Scope changed callback reference.</param>
		public void AnyMenuItemEnterScope(short shTloId, Types.eOnOfflineIdx onOffline, Types.tChangeScopeCallback callback)
		{
			_acq.Add( new CAttrCalcQueueItemEnterScope(shTloId, onOffline, callback, this ));
		}

		/// <summary>
		/// Exits the scope.
		/// </summary>
		/// <param name="shTloId">TLO ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="callback">Scope changed callback reference.</param>
		public void AnyMenuItemExitScope(short shTloId, Types.eOnOfflineIdx onOffline, Types.tChangeScopeCallback callback)
		{
			_acq.Add( new CAttrCalcQueueItemExitScope(shTloId, onOffline, callback, this ));
		}

		/// <summary>
		/// Does setting of a new value.
		/// </summary>
		/// <param name="iAttrIdx">Attribute ID.</param>
		/// <param name="onOffline">A data set.</param>
		/// <param name="value">The new value.</param>
		/// <param name="callback">Value changed callback reference.</param>
        public void ValueMenuItemSetValue(int iAttrIdx, Types.eOnOfflineIdx onOffline, object value, Types.tSetValueCallBack callback = null)
        {
            CAttr attr = GetAttr(iAttrIdx, onOffline);
			if(attr != null)
            {
                _acq.Add(new CAttrCalcQueueItemValueSet(iAttrIdx, attr, value, callback, this));
				// Notice: DataSetModified_Value only registered in offline
				// and has no cachedidata flag
				if(onOffline == Types.eOnOfflineIdx.stOffline 
					&& 
					(attr.ParamFlags & Types.tParamFlags.cacheddata) == 0)
				{
					// The DataSetModified attribute id is looked up once and cached; 0 means it is
					// not known yet.
					if(_iDataSetModifiedValueAttrId == 0)
					{
						_iDataSetModifiedValueAttrId = GetTLOAttributeId(
							GetTLOId(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED),
							(Int16)Types.eTLOAttributeTypeId.ATTR_Value);
					}

					CAttr attrDataSetModified = GetAttrUnsafe(_iDataSetModifiedValueAttrId, Types.eOnOfflineIdx.stOffline);
					if(attrDataSetModified != null)
					{    
						// The modified marker is queued after the value change itself, so it is
						// processed after that value is set.
						_acq.Add(new CAttrCalcQueueItemValueSet(
							_iDataSetModifiedValueAttrId, attrDataSetModified,
							_ciDataSetModifiedValueModified, null, this));
					}
				}
			}
        }

		#endregion

		#region IDownload implementation
		
		/// <summary>
		/// Cancel any upload from device process.
		/// </summary>
		public void CancelUpDownload()
		{
			CUpDownload pLocalUpDownload = null;
			// The reference is copied under the lock and used outside it, so the cancel call does
			// not hold the lock while the transfer is still running.
			lock(_oUpDownloadLock)
			{
				if(this._UpDownload != null)
				{
					pLocalUpDownload = this._UpDownload;
				}
			}
			
			if(pLocalUpDownload != null)
			{
				pLocalUpDownload.CancelUpDownload();
			}
		}
		// end CancelUpDownload

		/// <summary>
		/// Reads all data from the available device.
		/// </summary>
		/// <param name="CopyToOffline">If <c>true</c> copy all Online variable
		/// (readable and writable) to the Offline dataset in order to save the read values.</param>
		/// <returns><c>true</c> when finished successfully.</returns>
		public bool PerformUploadFromDevice(bool CopyToOffline)
		{
			bool bRet = false;
			bool bDeviceOnline = false;
			CUpDownload pLocalUpDownload = null;

			// Make sure object reference is ready because it can be deleted parallely.        
			lock(_oUpDownloadLock)
			{
				// Only one upload or download can run at a time; if one is already active this
				// call does nothing and returns false.
				if(this._UpDownload == null)
				{
					this._UpDownload = new CUpDownload(this);
					pLocalUpDownload = this._UpDownload;
					// The connection state is captured under the same lock that creates the
					// transfer, so it matches the moment the transfer began.
					bDeviceOnline = ( this._enCurOnOffStatus == SDKTYPELIBLib.enumSDKConnectionState.enumSDKConnectionOnline );
				}
			}

			if(pLocalUpDownload != null)
			{
				// notice: ProcessOut can contain now the right initial values
				this.RecalcDataSet(Types.eOnOfflineIdx.stOnline);

				// NOTICE: errors have been reported to the user via message box
				// in the UpDowload class => no additional user message here.
				bRet = pLocalUpDownload.PerformUploadFromDevice(CopyToOffline, bDeviceOnline);

				// Remove reference.
				lock(_oUpDownloadLock)
				{
					// The reference is cleared once the transfer has ended, so a new transfer can
					// start and CheckRefreshTime can resume.
					this._UpDownload = null;
				}
			}
			
			return bRet;
		}
		// end PerformUploadFromDevice

		/// <summary>
		/// Writes all writeable to the available device.
		/// </summary>
		/// <returns><c>true</c> when finished successfully.</returns>
		public bool PerformDownloadToDevice()
		{
			bool bRet = false;
			bool bDeviceOnline = false;
			CUpDownload pLocalUpDownload = null;

			// Make sure object reference is ready because it can be deleted parallely.        
			lock(_oUpDownloadLock)
			{
				if(this._UpDownload == null)
				{
					this._UpDownload = new CUpDownload(this);
					pLocalUpDownload = this._UpDownload;
					bDeviceOnline = ( this._enCurOnOffStatus == SDKTYPELIBLib.enumSDKConnectionState.enumSDKConnectionOnline );
				}
			}

			if(pLocalUpDownload != null)
			{
				// NOTICE: errors have been reported to the user via message box
				// in the UpDowload class => no additional user message here.
				bRet = pLocalUpDownload.PerformDownloadToDevice(bDeviceOnline);
				
				// Remove reference.
				lock(_oUpDownloadLock)
				{
					this._UpDownload = null;
				}
			}
			
			return bRet;
		}
		// end PerformDownloadToDevice

		#endregion

		#region ISDKModule implementation
		/// <summary>
		/// Handles the online status change (visible & local).
		/// </summary>
		/// <param name="BusID"></param>
		/// <param name="iStatus"></param>
		public void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus)
		{
			// Calc offline/online mode change.
			bool bGoOnline = ( iStatus == enumSDKConnectionState.enumSDKConnectionOnline
				&& !(this._enCurOnOffStatus == enumSDKConnectionState.enumSDKConnectionOnline));
			bool bGoOffline = ( iStatus != enumSDKConnectionState.enumSDKConnectionOnline
				&& this._enCurOnOffStatus == enumSDKConnectionState.enumSDKConnectionOnline);

			if(bGoOnline)
			{
				// If we go online we have to set to initial picture, other wise
				// refresh states appears. This must to be done because device
				// has no sense for reconnected refresh states msg_fieldvars.
				short i;
				for(i=0; i<Count;i++)
				{
					if(GetTLOKind(i) == Types.eTLOKind.cKindVariable)
					{
						CTLO pTLO = _dsOnline.GetTlo(i);
						if(pTLO != null)
						{
							CAttr pAttr = pTLO.GetAttr(Convert.ToInt16(Types.eTLOAttributeTypeId.ATTR_Value));
							if(pAttr != null && (pAttr is CAttrVarValue))
							{
								CAttrVarValue pAttrValue = pAttr as CAttrVarValue;
								// Pending edits on online variables are closed so the device
								// starts from its initial picture and not from refresh states left
								// from before the disconnect.
								pAttrValue.EditDone();
							}
						}
					}
				}

				this.RecalcDataSet(Types.eOnOfflineIdx.stOnline);
			}
            
			// trigger changed event to inform field device and GE/EDD client.
			_enCurOnOffStatus = iStatus;

			if( bGoOnline || bGoOffline)
			{
				// Cancel up/download if necessary.
				CUpDownload pLocalUpDownload = null;
				lock(_oUpDownloadLock)
				{
					if(this._UpDownload != null)
					{
						pLocalUpDownload = this._UpDownload;
					}
				}
				if(pLocalUpDownload != null)
				{
					if(bGoOnline)
					{
						pLocalUpDownload.DeviceIsOnline();
					}
					if(bGoOffline)
					{
						pLocalUpDownload.DeviceIsOffline();
					}
				}
			}
			
			// NOTICE: Send command message after "_enCurOnOffStatus" setting
			// otherwise sending is not possible.
			CCmdQueue pCmdq = _cmdq;
			if(pCmdq != null)
			{
				pCmdq.OnConnectionStatusChange(
					(_enCurOnOffStatus == enumSDKConnectionState.enumSDKConnectionOnline)? true: false);
			}
		}
		// end OnConnectionStatusChange

		public void UnlockGUI()
		{
		}
		// end UnlockGUI

		public enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID)
		{
			return enumSDKQueryDisconnectResult.enumSDKAgree;
		}
		// end QueryDestroyModule

		public void Disconnect()
		{
		}
		// end Disconnect

		public void SetPersistentData(object varData)
		{
			// Bytes are decoded with the same code page GetPersistentData uses to encode them, so
			// a round trip keeps every character; a different encoding on either side would
			// corrupt non-ASCII tag or text values.
			string xmlDocument = Encoding.GetEncoding(_csTextEncoding).GetString(varData as byte[]);
			StringReader instream = new StringReader(xmlDocument);
			XmlTextReader rd = new XmlTextReader(instream);
			// DTDs are ignored and no resolver is set, so the persisted XML cannot pull in
			// external entities or documents while it is read.
			rd.DtdProcessing = DtdProcessing.Ignore;
			rd.XmlResolver = null;

			DeviceTypePersistencyXmlSerializer serializer = new DeviceTypePersistencyXmlSerializer();
			
			DeviceTypePersistency dtpers = serializer.Deserialize(rd) as DeviceTypePersistency;

			// Apply compatibility conversions, e.g. from ASCII to PackedASCII
			if( dtpers.Version < _csPersistentDataVersion )
			{
				// Only data older than the current format version is converted; data already at
				// the current version goes straight to the parameter loop.
				ApplyCompatibilityConversions(ref dtpers);
			}

			// fill device driver parameters from persistent data
			if(dtpers.Version <= _csPersistentDataVersion)
			{
				// Data with a version newer than this driver knows is not applied, but the offline
				// dataset is still recalculated below.
				foreach(Parameter par in dtpers)
				{
					short iTloId = this.GetTLOId(par.Name);
					// A parameter whose name is unknown to the TLO table yields id 0 and is
					// skipped, so renamed or removed parameters in old files are dropped silently.
					if(iTloId != 0)
					{
						int iVarValAttrId = this.GetTLOAttributeId(iTloId, (Int16)Types.eTLOAttributeTypeId.ATTR_Value);
						if(iVarValAttrId != 0)
						{
							CAttr attr = GetAttr(iVarValAttrId, Types.eOnOfflineIdx.stOffline);
							if(attr != null && (attr is CAttrVarValue))
							{
								CAttrVarValue attrVarVal = attr as CAttrVarValue;
								// The value is restored as a hex string, the same form
								// GetPersistentData writes, so the raw device encoding of each
								// variable survives unchanged.
								attrVarVal.HexStringValue = par.Value;
								if( par.ToBeWritten == true)
								{
									// Set edit flag
									attrVarVal.SetEditFlag();
								}
							}
						}
					}
				}	// end foreach
			}
			// Recalculation runs after all values are loaded so that dependent attributes see the
			// complete restored set, not a half-filled one.
			this.RecalcDataSet( Types.eOnOfflineIdx.stOffline );
		}
		// end SetPersistentData

		public enumSDKQueryDisconnectResult QueryDisconnect()
		{
			// Disconnect is agreed, but the user is left to cancel it.
			return enumSDKQueryDisconnectResult.enumSDKAgreeUserMustCancelDisconnect;
		}
		// end QueryDisconnect

		public bool OnIdle(int lCount)
		{
			return false;
		}
		// end OnIdle

		public bool OnPrint(ref object PrintData, int lType)
		{
			return false;
		}
		// end OnPrint

		public object GetModuleKey()
		{
			return null;
		}
		// end GetModuleKey

		public void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
		{
		}
		// end Initialize

		public object GetPersistentData()
		{
			// create persistent .NET object for serialization
			DeviceTypePersistency dtp = new DeviceTypePersistency();
			dtp.Version = _csPersistentDataVersion;

			// The loop starts at 1, so TLO 0 is never persisted; GetTLOId also uses 0 to mean not
			// found.
			for( short tlo=1; tlo<_dsOffline.Count;tlo++)
			{
				int iValueAttrId=  GetTLOAttributeId(tlo, (Int16)Types.eTLOAttributeTypeId.ATTR_Value);

				if(iValueAttrId!= 0)
				{
					int iPersistAttrId=  GetTLOAttributeId(tlo, (Int16)Types.eTLOAttributeTypeId.ATTR_Persist);

					// Only TLOs that have both a value attribute and a persist attribute are
					// written; the persist attribute acts as the opt-in marker.
					if(iPersistAttrId != 0)
					{
						CAttr pAttr = GetAttr(iValueAttrId, Types.eOnOfflineIdx.stOffline);

						if(pAttr != null && (pAttr is CAttrVarValue) )
						{
							// Exclude cached data parameters from persistency
							if((pAttr.ParamFlags & Types.tParamFlags.cacheddata) != Types.tParamFlags.cacheddata)
							{
								string sTloName = _dsOffline.TloIdx2NameId(tlo);
								
								if(sTloName != null)
								{
									CAttrVarValue pAttrValue = pAttr as CAttrVarValue;

									Parameter dtpar = new Parameter();
									dtpar.Name = sTloName;
									dtpar.Value = pAttrValue.HexStringValue;
 									// ToBeWritten is stored from the nowriteonofflinecopy flag,
 									// and SetPersistentData turns it back into the edit flag on
 									// load.
 									dtpar.ToBeWritten = (pAttr.ParamFlags & Types.tParamFlags.nowriteonofflinecopy) > 0;

									dtp.Add(dtpar);
								}
							}
						}
					}
				}
			}

			// Serialize ParameterSetOffline data object into a XML stream
			// We have to use the CDataSetXmlSerializer class instead the default XmlSerializer because
			// we have a very strange encoding needed.
			DeviceTypePersistencyXmlSerializer serializer = new DeviceTypePersistencyXmlSerializer();

			StringWriter writer = new StringWriter();
			System.Xml.XmlWriter wr = new XmlTextWriter(writer);

			serializer.Serialize(wr, dtp);
			
			// the xml document as a string
			string xmlDocument = writer.ToString(); 	

			// Convert string into byte array
			byte[] content = Encoding.GetEncoding(_csTextEncoding).GetBytes(xmlDocument);
			
			return content;
		}
		// end GetPersistentData

		public void OnLanguageIDChange(string bstrNewLanguageID)
		{
			this._sLangId = bstrNewLanguageID;
			// The new language id goes to the method object and to both datasets, so all labels
			// switch together.
			this.SetLanguageId();
		}
		// end OnLanguageIDChange

		public bool OnFdtPrint(ref string xmlDocument)
		{
			return false;
		}
		// end OnFdtPrint

		public void LockGUI()
		{
		}
		// end LockGUI

		#endregion

		#region Properties

		/// <summary>
		/// get a handle on the comm server so that enough device driver
		/// functionality is left for over communication interfaces
		/// </summary>
		public ISDKCommServer CommServer
		{
			get { return _pSDKCommServer; }
		}

		/// <summary>
		/// obtain the number of TLOs from the tloid file
		/// </summary>
		public short Count
		{
			// Throws if the offline dataset has not been created yet; the loops that use Count
			// depend on CreateDefaultDataSets having run.
			get { return Convert.ToInt16(_dsOffline.Count); }
		}

		/// <summary>
		///  Gets the sDKManager interface
		/// </summary>
		public ISDKManager SDKManager
		{
			get { return _pSDKManager; }
		}

		/// <summary>
		/// Gets the module ID (if available).
		/// If the module ID has not been assigned yet
		/// null is returned.
		/// </summary>
		public string ModuleID
		{
			get { return _sModuleID; }
		}

		/// <summary>
		/// Gets the HART method execution object.
		/// </summary>
		public CMethod Method
		{
			get { return _pCMethod; }
		}

		/// <summary>
		/// Retrieves the last HART communication response code.
		/// </summary>
		public byte CurrentResponseCode
		{
			get { return _byCurrentResponseCode; }
		}

		/// <summary>
		/// The text of the last response code that was not a success; null after a success or
		/// when cleared.
		/// </summary>
		public string CurrentResponseCodeMessage
		{
			get { return _sCurrentResponseCodeMessage; }
			set { _sCurrentResponseCodeMessage = value; }
		}

		/// <summary>
		/// Retrieves the last HART communication device status
		/// </summary>
		public byte CurrentDeviceStatus
		{
			get { return _byCurrentDeviceStatus; }
		}

		// Gets the current language identifier.
		public string LanguageId
		{
			get { return _sLangId; }
		}
		#endregion

		#endregion

		#region static methods

		/// <summary>
		/// returns the TLO id of an attribute id
		/// </summary>
		/// <param name="id">an attribute id</param>
		/// <returns>the corresponding TLO id belonging to the attribute id given</returns>
		public static short AttrId2TloId( int id )
		{
			// Attribute ids are TLO id times 100 plus the attribute type id, so the type id must
			// stay below 100. For example, id 1203 gives TLO 12.
			return Convert.ToInt16(id / _ciTOLAttributeFactor);
		}
		// end AttrId2TloId

		/// <summary>
		/// returns the attribute type id of an attribute id
		/// </summary>
		/// <param name="id">an attribute id</param>
		/// <returns>the corresponding attribute type id belonging to the 
		/// attribute id given</returns>
		public static short AttrId2AttrTypeId( int id )
		{
			// Example: id 1203 gives attribute type 3. Convert.ToInt16 throws if the quotient or
			// remainder does not fit in a short.
			return Convert.ToInt16( id % _ciTOLAttributeFactor );
		}
		// end AttrId2AttrTypeId

		/// <summary>
		/// returns the attribute id according to a given TLO id and an
		/// attribute type.
		/// This method does not check if the attribute id is valid for the given TLO.
		/// </summary>
		/// <param name="TLO">the sequential numeric TLO id</param>
		/// <param name="AttributeTypeId">the attribute type id</param>
		/// <returns>the corresponding attribute id</returns>
		public static int TLOAttrTypeId2AttrId(short TLO, short AttributeTypeId)
		{
			// Inverse of the two methods above, for example TLO 12 and type 3 give 1203. The type
			// is not range checked, so 100 or more would map into the next TLO.
			return ((TLO)*_ciTOLAttributeFactor+AttributeTypeId);
		}
		// end TLOAttrTypeId2AttrId
		#endregion
		
		#region Private methods

		/// <summary>
		/// Sets the language id to HART methods class, user labels and enumerations.
		/// </summary>
		private void SetLanguageId()
		{
			this.Method.SetLanguageId(this._sLangId);
			CDataSet pDs = this._dsOffline;
			if(pDs != null)
			{
				pDs.SetLanguageId(this._sLangId);
			}
			
			pDs = this._dsOnline;
			if(pDs != null)
			{
				pDs.SetLanguageId(this._sLangId);
			}
		}
		// end SetLanguageId

		/// <summary>
		/// Converts from old to new persitent data format.
		/// </summary>
		/// <param name="dtp"></param>
		private void ApplyCompatibilityConversions(ref DeviceTypePersistency dtp)
		{
			// Create temporary parameter collections
			ParameterCollection pca1 = new ParameterCollection();
			ParameterCollection pca2 = new ParameterCollection();

			foreach(Parameter par in dtp)
			{
				// Only the first parameter with this name is converted; the loop stops after it,
				// so a duplicate entry stays as it is.
				if(par.Name == "__DDC__TAG")
				{
					// extract 6 chars, convert (pack) and store in variable tag
					short iTag = this.GetTLOId(enumTLO.var_short_tag);
					string sTag = _dsOffline.TloIdx2NameId(iTag);
					int iAttrIdTag = this.GetTLOAttributeId(iTag, (Int16)Types.eTLOAttributeTypeId.ATTR_Value);
					CAttr attrTag = this.GetAttr(iAttrIdTag, Types.eOnOfflineIdx.stOffline);
					
					Parameter pPacked = new Parameter();
					pPacked.Name = sTag;
					pPacked.Value = par.Value;
					// The packed tag copies its write flag from the current tag attribute, not
					// from the stored parameter.
					pPacked.ToBeWritten = (attrTag.ParamFlags & Types.tParamFlags.nowriteonofflinecopy) > 0;
					pca1.Add(pPacked);

					// convert __DDC__tag into standard tag name
					CAttrVarValuePackedAsciiString attrPacked = new CAttrVarValuePackedAsciiString(String.Empty, 6);
					CAttrVarValue vvPacked = attrPacked as CAttrVarValue;
					vvPacked.HexStringValue = par.Value;
					string sCompleteTag = vvPacked.GetValueString();
					
					CAttrVarValueAsciiString attrTag2 = new CAttrVarValueAsciiString(String.Empty, 32);
					CAttrVarValue vvTag2 = attrTag2 as CAttrVarValue;
					vvTag2.ValueSetValue(sCompleteTag);

					Parameter pTag = new Parameter();
					pTag.Name = par.Name;
					pTag.Value = vvTag2.HexStringValue;
					pTag.ToBeWritten = par.ToBeWritten;

					// The original parameter is queued for removal and replaced below by pTag with
					// the same name, so the entry is rewritten, not duplicated.
					pca2.Add(par);
					pca1.Add(pTag);

					// exit foreach-loop
					break;
				}
			}

			// NOTICE: Transfer using temporary collection necessary because we cannot
			// change collection while foreach loop!
			foreach(Parameter par in pca2)
			{
				// Removing and adding happen after the scan, because changing dtp while iterating
				// over it would make the enumerator throw.
				dtp.Remove(par);
			}
			foreach(Parameter par in pca1)
			{
				dtp.Add(par);
			}

		}
		// end ApplyCompatibilityConversions
		#endregion
	}
}
