/*
 * Reads the instrument list stored as XML in var_instrument_item_list, fills in X, Y and Z
 * coordinates for each instrument one at a time, and writes the list back as XML. Start loads the
 * list and sends the first request. Each later run of the state machine in WaitDeviceCoordinates
 * parses one reply, advances _iCurrentDeviceIndex, and then either requests the next instrument or
 * ends through Finished. Each request stores a long-tag buffer in var_request_cmd176 and then
 * queues a transaction for var_coordinate_value. Final serializes the list back, stops the
 * progress bar and reports completion.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using ZenbeFen.Wgw.Pf.Serializable;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary> Method to read topology. </summary>
	internal class CMethodReadTopology : CMethodBase
	{
		/// <summary>
		/// States of the coordinate loop; WaitDeviceCoordinates is handled once per instrument.
		/// </summary>
		private enum enumMethodState
		{
			Idle = 0,
			Start,
			WaitDeviceCoordinates,
			Final,
		}

		private enumMethodState _enState = enumMethodState.Idle;

		private const string _cstrIniFileName = "whagwconfig.ini";
		private const int _ciCmd176OffsetLongTag = 5;
		/// <summary>
		/// Request length: five long-tag bytes at offset 0 plus a 32-byte tag at offset 5, so 5 +
		/// 32 = 37 fills the buffer exactly.
		/// </summary>
		private const int _ciCmd176RequestDataLen = 37;
		/// <summary>
		/// Position in the coordinate reply where parsing starts; one byte and one float are read
		/// and discarded there before X, Y and Z.
		/// </summary>
		private const int _ciCmd176offsetUnitsCode = 37;

		/// <summary>
		/// Index into InstrumentItems of the instrument whose reply is awaited; it ties each reply
		/// to the item it belongs to.
		/// </summary>
		private int _iCurrentDeviceIndex = 0;
		private InstrumentItemListExtend _InstrumentList = null;

		#region Constructor
		public CMethodReadTopology(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
			: base(attrid, db, progress, callBack)
		{ }
		#endregion

		#region Method State Machine Handling

		protected override void Handle_Start()
		{
			RunNewState(enumMethodState.Start);
		}

		protected override bool Handle_ExecuteState()
		{
			bool bRes = true;
			switch (_enState)
			{
				case enumMethodState.Idle:
					bRes = false;
					break;

				case enumMethodState.Start:
					// A missing, empty or item-less list skips all requests, and Finished(true)
					// then empties every item's ModBusList before the list is written back.
					if (! ReadInstrumentList())
					{
						Finished(true);
					}
					else
					{
						Progress.Start("Reading live list. Please wait...|jp|ライブリストの読み込み中です。 お待ちください…。");
						// One progress step per instrument; each reply handled in
						// WaitDeviceCoordinates takes one step.
						Progress.RangeStart(0, 100, _InstrumentList._List.InstrumentItems.Length);
	
						_iCurrentDeviceIndex = 0;
						// The state changes before the request is stored and the transaction
						// queued, so the next run of the state machine parses the reply.
						ChangeState(enumMethodState.WaitDeviceCoordinates);
						GetDeviceCoordinates();
						AddMethodTransaction(
							CConsts.GetEnumDescription(enumTLO.var_coordinate_value),
							null,
							false);
					}
					break;

				case enumMethodState.WaitDeviceCoordinates:
					Progress.RangeStep();
					
					InstrumentItemType item = _InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex];
					// A failed transaction does not abort the loop: this instrument gets zero
					// coordinates and the next one is still requested.
					if(! ComSuccess)
					{
						item.Xcoordinate = 0;
						item.Ycoordinate = 0;
						item.Zcoordinate = 0;
					}
					else
					{
						CAttrVarValueOctetString value = Db.GetAttrVarValue(Types.eOnOfflineIdx.OFFLINE, Db.GetTLOId(enumTLO.var_coordinate_value.ToString())) as CAttrVarValueOctetString;

						byte[] bValue = value.GetValueBytes();

						int iIdxBytes = _ciCmd176offsetUnitsCode;

						// Each helper call reads at iIdxBytes and moves it forward, so these two
						// discarded reads leave the index on the X value.
						CAttrVarValueCustomHelper.GetValueUInt1(bValue, ref iIdxBytes);
						CAttrVarValueCustomHelper.GetValueFloat(bValue, ref iIdxBytes);

						// X
						item.Xcoordinate = CAttrVarValueCustomHelper.GetValueFloat(bValue, ref iIdxBytes);

						// Y
						item.Ycoordinate = CAttrVarValueCustomHelper.GetValueFloat(bValue, ref iIdxBytes);

						// Z
						item.Zcoordinate = CAttrVarValueCustomHelper.GetValueFloat(bValue, ref iIdxBytes);
					}
					// Read an other one?
					if(++_iCurrentDeviceIndex >= _InstrumentList._List.InstrumentItems.Length)
					{
						// Reached after the last instrument; with 3 items the index goes 1, 2, 3,
						// and 3 >= 3 ends the loop, while false keeps the ModBus lists.
						Finished(false);
					}
					else
					{
						GetDeviceCoordinates();
						AddMethodTransaction(
							CConsts.GetEnumDescription(enumTLO.var_coordinate_value),
							null,
							false);
					}
					break;

				case enumMethodState.Final:
					WriteList();
					Progress.Stop();
					MethodExecutionFinished();
					ChangeState(enumMethodState.Idle);
					break;

				default:
					{
						bRes = false;
					}
					break;
			}
			return bRes;
		}

		private void WriteList()
		{
			// The list is refreshed before serialization, and the resulting XML text replaces the
			// stored var_instrument_item_list value.
			_InstrumentList.UpdateDeviceList();
			XmlSerializer xs = new XmlSerializer(typeof(InstrumentItemList));
			StringWriter sw = new StringWriter();
			XmlWriter xtw = new XmlTextWriter(sw);
			xs.Serialize(xtw, _InstrumentList._List);
			string csValue = sw.ToString();
			SetMenuItemValue(Types.eOnOfflineIdx.OFFLINE, enumTLO.var_instrument_item_list, csValue);
		}

		private void GetDeviceCoordinates()
		{
			byte[] abyWriteBuff  =  new byte[_ciCmd176RequestDataLen];

			// long tag: 5 bytes 0xff
			byte[] abyWriteBuffLongTag = new byte[_ciCmd176OffsetLongTag];
			// Fills the first five bytes of the request with 0xff, ahead of the tag.
			for (int i = 0; i < _ciCmd176OffsetLongTag; i++)
			{
				abyWriteBuffLongTag[i] = 0xff;
			}
			abyWriteBuffLongTag.CopyTo(abyWriteBuff, 0);

			// The current instrument's LongTag becomes a 32-byte array, copied right after the
			// five 0xff bytes.
			byte[] values = CAttrVarValue.ConvertAsciiStringToByteArray(_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].LongTag, 32);
			values.CopyTo(abyWriteBuff, _ciCmd176OffsetLongTag);

			SetValue(Types.eOnOfflineIdx.OFFLINE, enumTLO.var_request_cmd176, abyWriteBuff); 
		}

		/// <summary>
		/// Switches state and runs it at once; a rejected transition or a false result from the
		/// state marks the method FAILED and finishes it.
		/// </summary>
		private void RunNewState(enumMethodState newState)
		{
			bool	bRes		= false;

			bRes = ChangeState(newState);
			
			if (bRes)
			{
				bRes = ExecuteState();
			}
			
			if (!bRes)
			{
				MethodExecStatus = Types.eMethodExecStatus.FAILED;
				MethodExecutionFinished();
			}	
		}

		private bool ChangeState(enumMethodState newState)
		{
			bool bRes = false;
			// Allowed transitions per current state; from WaitDeviceCoordinates the machine may
			// only stay or go to Final.
			switch (_enState)
			{
				case enumMethodState.Idle:
					switch (newState)
					{
						case enumMethodState.Start:
						case enumMethodState.Final:
							bRes = true;
							break;
					}
					break;

				case enumMethodState.Start:
					switch (newState)
					{
						case enumMethodState.Idle:
						case enumMethodState.Final:
						case enumMethodState.WaitDeviceCoordinates:
							bRes = true;
							break;
					}
					break;

				case enumMethodState.WaitDeviceCoordinates:
					switch (newState)
					{
						case enumMethodState.WaitDeviceCoordinates:
						case enumMethodState.Final:
							bRes = true;
							break;
					}
					break;

				case enumMethodState.Final:
					bRes = (newState == enumMethodState.Idle);
					break;
			}

			if (bRes)
			{
				_enState = newState;
			}
			else
			{
				// A rejected transition still moves to Final, so the machine does not remain in
				// the state it tried to leave.
				_enState = enumMethodState.Final;
			}
			return bRes;
		}

		protected void OnResetWait(object sender)
		{
			if (!ExecuteState())
			{
				MethodExecStatus = Types.eMethodExecStatus.FAILED;
				MethodExecutionFinished();
			}	
		}

		private bool ReadInstrumentList()
		{
			bool bRes = true;
			string file = GetValueString(Types.eOnOfflineIdx.OFFLINE, enumTLO.var_instrument_item_list);

			if(file == null || file == string.Empty)
			{
				bRes = false;
			}
			else
			{
				XmlSerializer xs = new XmlSerializer(typeof(InstrumentItemList));
				StringReader sr = new StringReader(file);
				XmlTextReader xtr = new XmlTextReader(sr);
				// With no resolver, the reader does not fetch external resources referenced from
				// the XML text.
				xtr.XmlResolver = null;
				_InstrumentList = new InstrumentItemListExtend((InstrumentItemList)xs.Deserialize(xtr));
				xtr.Close();
				sr.Close();
			}
			// True only when the text was non-empty and deserialized into a list with at least one
			// item.
			return bRes && _InstrumentList != null && _InstrumentList._List != null &&
				_InstrumentList._List.InstrumentItems != null && _InstrumentList._List.InstrumentItems.Length > 0;
		}

		/// <summary>
		/// Makes sure a list with a non-null item array exists so WriteList has something to
		/// serialize, optionally clears every ModBus list, then enters Final.
		/// </summary>
		private void Finished(bool clearList)
		{
			if(_InstrumentList == null)
			{
				_InstrumentList = new InstrumentItemListExtend();
			}
			if(_InstrumentList._List.InstrumentItems == null)
			{
				_InstrumentList._List.InstrumentItems = new InstrumentItemType[0];
			}
			if(clearList)
			{
				foreach(InstrumentItemType item in _InstrumentList._List.InstrumentItems)
				{
					item.ModBusList = new ModBusType[0];
				}
			}
			RunNewState(enumMethodState.Final);
		}

		#endregion
	}
}
