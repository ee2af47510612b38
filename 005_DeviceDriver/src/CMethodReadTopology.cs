/*
 * Fills in the X, Y and Z coordinates of each instrument in the list stored as XML in the virtual
 * variable var_instrument_item_list, one device at a time. Handle_ExecuteState drives a state
 * machine: Start deserializes the list and sends the first coordinate request, each pass in
 * WaitDeviceCoordinates stores one reply and requests the next device, and Final serializes the
 * list back. ChangeState guards every move, and RunNewState both switches to a state and runs it.
 * _iCurrentDeviceIndex and _InstrumentList carry the loop between passes, so the list must be read
 * before any request is built.
 */
namespace DeviceDriver
{
	using System;
    using System.Collections.Generic;
    using System.IO;
	using Types = ZenbeFen.Wgw.Pf.Types;
	using ZenbeFen.Wgw.Pf.Serializable;
    using System.Xml;
    using System.Xml.Serialization;
	using SDKTYPELIBLib;
	
	using ZenbeFen.Wgw.Pf;

    internal class CMethodReadTopology : CMethodBase
    {
        /// <summary>
        /// States run as Idle, Start, WaitDeviceCoordinates (once per device), Final, then Idle
        /// again; ChangeState lists the allowed moves.
        /// </summary>
        enum enumMethodState
		{
			Idle,
			Start,
			WaitDeviceCoordinates,
			Final,
		}

        const string _cstrIniFileName = "whagwconfig.ini";

		/// <summary>
		/// Offset of the long tag in the request built by GetDeviceCoordinates; the reply parser
		/// also starts from it.
		/// </summary>
		const int _ciCmd176OffsetLongTag = 5;
		/// <summary>
		/// Length of the coordinate request buffer; it holds the 0xFF header bytes at the start and
		/// the long tag from _ciCmd176OffsetLongTag onward.
		/// </summary>
		const int _ciCmd176RequestDataLen = 37;
        const int _ciCmd176offsetUnitsCode = 37;

		private enumMethodState _enState = enumMethodState.Idle;
        /// <summary>
        /// Position in InstrumentItems of the device being queried; reset to 0 in Start and
        /// advanced once per reply.
        /// </summary>
        private int _iCurrentDeviceIndex = 0;
		/// <summary>
		/// Stays null until ReadInstrumentList succeeds; Finished creates an empty one if needed so
		/// that Final can still write it back.
		/// </summary>
		private InstrumentItemListExtend _InstrumentList = null;

        public CMethodReadTopology(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
			:base(attrid, db, progress, callBack)
		{
		}
		
		protected override void Handle_Start()
		{
			RunNewState(enumMethodState.Start);
		}

		/// <summary>
		/// Returns false only for Idle and unknown states, which the callers treat as a failure;
		/// the other states return true even when they end the method.
		/// </summary>
		protected override bool Handle_ExecuteState()
		{
			bool result = true;

			switch (_enState)
			{
				case enumMethodState.Idle :
				{
					result = false;
					break;
				}
				
				case enumMethodState.Start :
				{
					// A missing, empty or itemless list sends no requests: Finished(true) empties
					// every ModBusList and goes straight to Final.
					bool b = ReadInstrumentList();
					if(!b)
					{
						Finished(true);
						break;
					}

					Progress.Start("Reading live list. Please wait...|jp|ライブリストの読み込み中です。 お待ちください…。");
					Progress.RangeStart(0, 100, this._InstrumentList._List.InstrumentItems.Length);

					_iCurrentDeviceIndex = 0;
					
					// The state is switched before the request is queued, so the reply is handled
					// in WaitDeviceCoordinates.
					ChangeState(enumMethodState.WaitDeviceCoordinates);

					GetDeviceCoordinates();
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_coordinate_value), null, false);
					break;
				}
                

                case enumMethodState.WaitDeviceCoordinates :
                {
                    Progress.RangeStep();
					InstrumentItemType item = _InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex];
					// A failed read does not stop the run; the device gets coordinates 0, 0, 0 and
					// the loop moves on.
					if (ComSuccess == false)
					{
						item.Xcoordinate = 0;
                        item.Ycoordinate = 0;
                        item.Zcoordinate = 0;
					}
					else
					{
						CAttrVarValueOctetString value = this.Db.GetAttrVarValue(Types.eOnOfflineIdx.eVirtual, this.Db.GetTLOId(enumTLO.var_coordinate_value.ToString())) as CAttrVarValueOctetString;
						byte[] readBuffer = value.GetValueBytes();
						// Reading starts after the long tag; each helper call advances index past
						// the field it reads, so the two discarded reads leave index on the X
						// value.
						int index = _ciCmd176OffsetLongTag + CConsts.LONG_TAG_STRING_LEN;                        
	                    CAttrVarValueCustomHelper.GetValueUInt1(readBuffer, ref index); //response code
	                    CAttrVarValueCustomHelper.GetValueFloat(readBuffer, ref index); //current sensor temp
						item.Xcoordinate = CAttrVarValueCustomHelper.GetValueFloat(readBuffer, ref index);
                        item.Ycoordinate = CAttrVarValueCustomHelper.GetValueFloat(readBuffer, ref index);
                        item.Zcoordinate = CAttrVarValueCustomHelper.GetValueFloat(readBuffer, ref index);
                        
					}
					
					// The index is advanced before the bound check; with 3 devices, the third
					// reply makes it 3, which ends the loop through Finished(false) and keeps the
					// ModBus lists unchanged.
					if(++_iCurrentDeviceIndex >= _InstrumentList._List.InstrumentItems.Length)
					{
						Finished(false);
						break;
					}
					//request next device
					GetDeviceCoordinates();
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_coordinate_value), null, false);
                    break;
                }

				case enumMethodState.Final :
				{
					WriteList();
					
					Progress.Stop();
					MethodExecutionFinished();
					ChangeState(enumMethodState.Idle);
					break;
				}

				default:
				{
					result = false;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Serializes the inner InstrumentItemList to an XML string and stores it in
		/// var_instrument_item_list, the same variable ReadInstrumentList reads.
		/// </summary>
		private void WriteList()
		{
			// Update the device items list
			this._InstrumentList.UpdateDeviceList();

			//Serialize the instrument item list to device virtual variable
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(InstrumentItemList));

			StringWriter stringWriter = new StringWriter();
			XmlWriter xmlWriter = new XmlTextWriter(stringWriter);
			xmlSerializer.Serialize(xmlWriter, this._InstrumentList._List);
			string strSerializedForWrite = stringWriter.ToString();

			SetMenuItemValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_instrument_item_list, strSerializedForWrite);
		}

		private void GetDeviceCoordinates()
		{
			byte[] request = new byte[_ciCmd176RequestDataLen];
			
			// Device coordinate request requires a fixed fields which can be represented as below
			// FF FF FF FF FF <32 byte long tag>
			byte[] fixedField = new byte[CConsts.NUM_COMMAND_HEADER_BYTES];
			
			int index;
			for(index = 0; index < CConsts.NUM_COMMAND_HEADER_BYTES; index++)
				fixedField[index] = 0xFF;
						
			fixedField.CopyTo(request, 0);

			byte[] longTag = CAttrVarValue.ConvertAsciiStringToByteArray(this._InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].LongTag, CConsts.LONG_TAG_STRING_LEN);

			//Copy the command fields
			longTag.CopyTo(request, _ciCmd176OffsetLongTag);
			// The request goes into var_request_cmd176; the caller then queues the
			// var_coordinate_value transaction that returns the reply.
			SetValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_request_cmd176, request);
		}

		/// <summary>
		/// A rejected move leaves the state at Final without running it; either a rejected move or
		/// a false result from ExecuteState marks the method failed and reports it finished.
		/// </summary>
		private void RunNewState(enumMethodState newState)
		{
			bool bResult = false;

			// Change to new state and run it
			bResult = ChangeState(newState);

			if(bResult)
				bResult = ExecuteState();

			if( bResult == false)
			{
				MethodExecStatus = Types.eMethodExecStatus.eFailed;
				MethodExecutionFinished();
			}
		}

		/// <summary>
		/// An allowed move updates _enState and returns true; any other move forces _enState to
		/// Final and returns false, so for example WaitDeviceCoordinates to Start is rejected.
		/// </summary>
		private bool ChangeState(enumMethodState newState)
		{
			bool bResult = false;
			switch (_enState)
			{
				case enumMethodState.Idle:
				{
					switch (newState)
					{
						case enumMethodState.Start:	
						case enumMethodState.Final:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumMethodState.Start:
				{
					switch (newState)
					{
						case enumMethodState.Idle:					
						case enumMethodState.WaitDeviceCoordinates:
						case enumMethodState.Final:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumMethodState.WaitDeviceCoordinates:
				{
					switch (newState)
					{
						case enumMethodState.WaitDeviceCoordinates:
						case enumMethodState.Final:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumMethodState.Final:
				{
					switch (newState)
					{
						case enumMethodState.Idle:
						{
							bResult = true;
							break;
						}
					}
					break;
				}
			}

			if (bResult == true)
			{
				this._enState = newState;
			}
			else
			{
				this._enState = enumMethodState.Final;
			}
			
			return bResult;
		}
		

		/// <summary>
		/// Runs the current state again and marks the method failed if that state returns false, as
		/// Idle does.
		/// </summary>
		protected void OnResetWait(object sender)
		{
			if (ExecuteState() == false)
			{
				MethodExecStatus = Types.eMethodExecStatus.eFailed;
				MethodExecutionFinished();
			}
		}

		/// <summary>
		/// Returns true only when the stored XML yields a list with at least one item; a null or
		/// empty string leaves _InstrumentList as it was, and a document containing a DTD makes the
		/// reader throw.
		/// </summary>
		private bool ReadInstrumentList()
		{
			bool result = true;

			string strSerializedForRead = GetValueString(Types.eOnOfflineIdx.eVirtual, enumTLO.var_instrument_item_list);
			if (strSerializedForRead == null || strSerializedForRead == string.Empty)
			{
				result = false;
			}
			else
			{
				//Deserialize the instrument item list
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(InstrumentItemList));
				StringReader stringReader = new StringReader(strSerializedForRead);
				XmlTextReader xmlReader = new XmlTextReader(stringReader);
				xmlReader.DtdProcessing = DtdProcessing.Prohibit;
				this._InstrumentList = new InstrumentItemListExtend((InstrumentItemList)xmlSerializer.Deserialize(xmlReader));
				xmlReader.Close();
				stringReader.Close();
			} 
			
			return result && this._InstrumentList != null && this._InstrumentList._List != null && this._InstrumentList._List.InstrumentItems != null && this._InstrumentList._List.InstrumentItems.Length > 0;
		}

		/// <summary>
		/// Makes sure the list and its item array exist so that WriteList has something to
		/// serialize, optionally empties every ModBusList, then runs Final.
		/// </summary>
		private void Finished(bool clearList)
		{
			if(this._InstrumentList == null)
			{
				this._InstrumentList = new InstrumentItemListExtend();
			}
			
			if(this._InstrumentList._List.InstrumentItems == null)
			{
				this._InstrumentList._List.InstrumentItems = new InstrumentItemType[0];
			}

			if(clearList)
			{
				//If for some reason (Deserialize, etc.) the list cannot be read/updated
				//then, clear the mod bus list for all the devices in the list.
				//By doing this, no device is shown to have any mod bus entry.
				//There will be no impact on correction of errors entries count
				//during run reconcilation
				foreach(InstrumentItemType item in this._InstrumentList._List.InstrumentItems)
				{
					item.ModBusList = new ModBusType[0];
				}
			}

			RunNewState(enumMethodState.Final);
		}

    }


}
