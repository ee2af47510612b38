/*
 * Writes an instrument list, stored as XML, into a gateway device as a sequence of sub-device
 * transactions driven by a state machine. The start state checks engineering mode or asks the
 * user, validates the list with InstrumentListCheck, and reads the device's live sub-device
 * entries. Live entries that are enlisted but absent from the list are deleted. Then a value of 5
 * goes into the reset action, each list entry is written, and 8 is written to probe the result. On
 * a failed probe the device's entries are read back into an error list that is stored as XML; on
 * success 2 is written to the reset action and device status is polled with a one-second timer.
 * Every state change passes through ChangeState, whose table sends any transition it does not
 * allow to the final state.
 */
using System;
using System.Collections;
using ZenbeFen.Wgw.Pf.Serializable;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace DeviceDriver
{
	/// <summary>
	/// States that queue a transaction with AddMethodTransaction first switch to the state that
	/// reads ComSuccess and ResponseCode on the next run; RunNewState instead runs the new state at
	/// once.
	/// </summary>
	internal class CMethodWriteShadowList : CMethodBase
	{
		//Constructor
		public CMethodWriteShadowList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack) 
			: base(attrid, db, progress, callBack) {}

		// Enums
		private enum enumStateMachine
		{
			enMsIdle = 0,
			enMsActivateShadowListStart,
			enMsWaitSubDeviceEntry,
			enMsActivateShadowPurgeObsoletes,
			enMsActivateShadowListWaitResponse,
			enMsActivateShadowListWrite,
			enMsProbeShadowListWaitResponse,
			enMsDeviceResetWaitResponse,
			enMsDeviceResetWaitDuration,
			enMsReadErrorShadowList,
			enMsDeviceResetFin,
			enMsFinal,
		}

		// Internal consts
		internal const uint _cuiStateMoteOffline                    = 6;	// no communication

		// Private consts
		private const string _cstrELEMENT_DEVICES					= "Devices";
		private const string _cstrELEMENT_DEVICE					= "Device";
		/// <summary>
		/// Starting value of the countdown in the reset wait state; one step is taken per run of
		/// that state, so this bounds how many status polls happen after the reset.
		/// </summary>
		private const int _ciResetDuration							    = 300;
		/// <summary>
		/// Due time and period in milliseconds of the timer that re-runs the reset wait state.
		/// </summary>
		private const int _ciOneSecond                              = 1000;

		private enumStateMachine _enState						    = enumStateMachine.enMsIdle;
		/// <summary>
		/// Shared counter with three uses: the index of the live entry being read, the position in
		/// the purge list, and the reset countdown.
		/// </summary>
		private int _iCounter										= 0;
		private System.Threading.Timer _waitTimer					= null;

		/// <summary>
		/// Deserialized by GetBackupList; stays null when the stored XML string is empty.
		/// </summary>
		private InstrumentItemList _InstrumentList                  = null;
		/// <summary>
		/// Holds every live entry read from the device, then only the obsolete ones after
		/// FilterDeviceListObsoletes.
		/// </summary>
		private ArrayList _DeviceList							    = null;	
		private ShadowItemListExtend _ErrorList					    = null;
		/// <summary>
		/// Position in _InstrumentList.InstrumentItems during writing; entries that are skipped
		/// still advance it.
		/// </summary>
		private int _CurrentIndex								    = 0;
		/// <summary>
		/// One-based slot number on the device, used both for writing and for reading back; it only
		/// advances for entries that are actually written.
		/// </summary>
		private int _Command145Index								= 0;
		private CLabel _Label										= null;

		//Implementation (Overrides CMethodBase)
		protected override void Handle_Start()
		{
			// check for Activate command
			RunNewState(enumStateMachine.enMsActivateShadowListStart);
		}

		/// <summary>
		/// Returns false only for the idle state and unknown states, and RunNewState treats false
		/// as an error.
		/// </summary>
		protected override bool Handle_ExecuteState()
		{
			bool bReturn = true;

			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
					bReturn = false;
					break;

				// Read Instrument List
				case enumStateMachine.enMsActivateShadowListStart:
					_CurrentIndex = 0;
					_Command145Index = 1;

					// Writing a fresh, empty error list stores an empty string, so results from an
					// earlier run are cleared before anything else happens.
					_ErrorList = new ShadowItemListExtend();
					WriteShadowErrorList();

                    if (ThisMethodIs(enumTLO.method_write_shadow_list_download))
                    {
                        // In the download variant, the offline engineering-mode value defaults to
                        // the disabled value when it is missing, so an unset value also ends the
                        // method without writing.
                        if ((int) GetValueUInt(Types.eOnOfflineIdx.Offline, enumTLO.var_engineering_mode, (uint)Db.GetValue(enumTLO.en_engineering_mode_disabled)) == Db.GetValue(enumTLO.en_engineering_mode_disabled))
                        {
                            RunNewState(enumStateMachine.enMsFinal);
                            break;
                        }
                    }
                    else
                    {
                        // The other variant asks the user for confirmation; declining goes
                        // straight to the final state.
                        if (!UserQuery("Applying the instrument list will take some time and temporarily flush the Gateway cache! Do you want to apply the new list?|jp|デバイスリストの適用には時間を要するでしょう、そして一時的にゲートウェイキャッシュをフラッシュするでしょう！あなたは新しいリストを適用することを望みますか。"))
                        {
                            RunNewState(enumStateMachine.enMsFinal);
                            break;
                        }
                    }

                    // get instrument list for checking
                    GetBackupList();
                    // check backup list for errors
                    if ((_InstrumentList == null) || !InstrumentListCheck(_InstrumentList))
                    {
                        UserMessage("Can't write Shadow List with errors into the device. The process will be aborted|jp|エラーがあるシャドーリストを、デバイスへ書き込むことができません。プロセスは中断されるでしょう。");
                        RunNewState(enumStateMachine.enMsFinal);
                        break;
                    }
                    
					Progress.Start("Reading live list. Please wait...|jp|ライブリストの読み込み中です。 お待ちください…。");
					Progress.RangeStart(0, 100, 255);
					// read sub instrument list
					// reset index to count of write index
					_iCounter = 0;
					// Reading the modbus base address variable fetches the entry at the index set
					// here, starting with entry 0.
					SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_index, _iCounter);

					_DeviceList					= new ArrayList();
					ChangeState(enumStateMachine.enMsWaitSubDeviceEntry);
					AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null, false);
					break;


				case enumStateMachine.enMsWaitSubDeviceEntry:
					// Response code 2 marks the end of the live list even when ComSuccess is
					// false; any other failure skips the writing and goes to the finish states.
					if (!ComSuccess && ResponseCode != 2)		// modbus error
					{
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else if (ResponseCode == 2)	// read ok, no more entries
					{
						Progress.Stop();
						// Obsolete devices are deleted one per transaction, and the progress range
						// is sized to their count.
						FilterDeviceListObsoletes();
						if (_DeviceList.Count > 0)
						{
							Progress.Start("Remove outdated devices from gateway.|jp|期限切れのデバイスをゲートウエイから取り除いてください。");
							Progress.RangeStart(0, _DeviceList.Count, 255);
							_iCounter				= 0;
							ChangeState(enumStateMachine.enMsActivateShadowPurgeObsoletes);
							DeleteSubDevice((InstrumentItemType) _DeviceList[_iCounter]);
						}
						else
						{
							Progress.Start("Write new shadow list to device?|jp|新しいシャドーリストをデバイスへ書き込みますか。");
							ChangeState(enumStateMachine.enMsActivateShadowListWaitResponse);
							// Reached when nothing needs deleting; it queues the same write of 5
							// to the reset action that the purge state queues after its last
							// deletion.
							AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), (byte) 5, true);
						}
					}
					else
					{
						// Each successful read appends one item whose Index is the current
						// counter, then requests the next index.
						_DeviceList.Add(CreateInstrumentItem());
						_iCounter++;
						Progress.RangeStep();
						// read next entry
						SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_index, _iCounter);
						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_modbus_base_address), null, false);
					}
					break;


				case enumStateMachine.enMsActivateShadowPurgeObsoletes:
					// During deletion, response codes 2 and 16 are accepted as well as success;
					// only other failures abort.
					if (!ComSuccess && ((ResponseCode != 2) && (ResponseCode != 16)))
					{
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else
					{
						Progress.RangeStep();
						Db.CurrentResponseCodeMessage = null;
						// Pre-increment: with 3 obsolete devices, entries 0, 1 and 2 are deleted,
						// and after the third response the counter becomes 3, which ends the loop.
						if (++_iCounter < _DeviceList.Count)
						{
							DeleteSubDevice((InstrumentItemType) _DeviceList[_iCounter]);
						}
						else
						{
							Progress.Start("Write new shadow list to device?|jp|新しいシャドーリストをデバイスへ書き込みますか。");
							ChangeState(enumStateMachine.enMsActivateShadowListWaitResponse);
							AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), (byte) 5, true);
						}
					}
					break;


				// Activate Shadow List, by writing "Update Shadow List" into reset action byte
				case enumStateMachine.enMsActivateShadowListWaitResponse:
					// wait for response
					if (!ComSuccess && ResponseCode != 24)
					{
						UserMessage("An error occured during Write Shadow List. The process will be aborted|jp|シャドーリスト書き込み中にエラーが発生しました。プロセスは中断されるでしょう。");
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else
					{
						Db.CurrentResponseCodeMessage = null;
						// RunNewState runs the write state inside this same call, so ComSuccess
						// and ResponseCode there still describe the response to the reset action
						// write.
						RunNewState(enumStateMachine.enMsActivateShadowListWrite);
					}
					break;

				case enumStateMachine.enMsActivateShadowListWrite:
					// wait for response; on first entry the tolerated activate code 24 is accepted
					if (!ComSuccess && !((_Command145Index == 1) && (ResponseCode == 24)))
					{
						UserMessage("An error occured during Write Shadow List entries. The process will be aborted|jp|シャドーリスト エントリの書き込み中にエラーが発生しました。プロセスは中断されるでしょう。");
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else
					{
						// Once every list entry has been handled, a value of 8 is written to the
						// reset action instead of another entry.
						if ((_InstrumentList == null) || (_CurrentIndex >= _InstrumentList.InstrumentItems.Length))
						{
							ChangeState(enumStateMachine.enMsProbeShadowListWaitResponse);
							AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), (byte) 8, true);	// probe shadow list
						}
						else
						{
							InstrumentItemType instrumentItem = _InstrumentList.InstrumentItems[_CurrentIndex];
							// Entries with IOCard 251 or 0 are skipped. If skipping runs past the
							// end, the probe is queued and the inner break leaves the loop with
							// instrumentItem still a skipped entry, so the check below writes
							// nothing.
							while ((instrumentItem.IOCard == 251) || (instrumentItem.IOCard == 0))
							{
								_CurrentIndex++;
								if (_CurrentIndex >= _InstrumentList.InstrumentItems.Length)
								{
									ChangeState(enumStateMachine.enMsProbeShadowListWaitResponse);
									AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), (byte) 8, true);	// probe shadow list
									break;
								}
								instrumentItem = _InstrumentList.InstrumentItems[_CurrentIndex];
							}

							// For example, with a list of [IOCard 251, IOCard 3], entry 0 is
							// skipped and entry 1 is written into device slot 1.
							if ((instrumentItem.IOCard != 251) && (instrumentItem.IOCard != 0))
							{
								// write all information
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_index, _Command145Index);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_iocard, instrumentItem.IOCard);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_channel, instrumentItem.Channel);
								// Manufacturer and command revision are written as 0, and the MAC
								// address as 8 zero bytes; only card, channel, type code, ID and
								// long tag come from the list.
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_manufacturer, 0);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_devicetype, instrumentItem.ExpandedDeviceTypeCode);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_deviceid, instrumentItem.DeviceId);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_commandrevision, 0);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_longtag, instrumentItem.LongTag);
								SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_mac_address, new byte[8]);

								_CurrentIndex++;
								_Command145Index++;
								// After all fields are set, one transaction keyed by the MAC
								// address variable is queued. The state stays as it is, so its
								// response brings the next entry.
								AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_mac_address), null, true);
							}
						}
					}
					break;

				case enumStateMachine.enMsProbeShadowListWaitResponse:
					// A failed probe reads the device entries back from slot 1 into a new error
					// list.
					if (!ComSuccess)	// Write failed -> read Shadow List
					{
						ChangeState(enumStateMachine.enMsReadErrorShadowList);
						_ErrorList = new ShadowItemListExtend();
						_Command145Index = 1;
						SetValue(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_index, _Command145Index);
						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_mac_address), null, false);
					}
					else				// Write done, do device reset
					{
						ChangeState(enumStateMachine.enMsDeviceResetWaitResponse);
						// A successful probe writes 2 to the reset action.
						SetValue(Types.eOnOfflineIdx.Online,  enumTLO.var_reset_action, 2);
						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true);
					}
					break;

				// reset management
				case enumStateMachine.enMsDeviceResetWaitResponse:
					if (!ComSuccess)
					{
						UserMessage("An Error occured during Activation of Backup Instrument List. The Backup Instrument List was load successfully into the Device, but could not be activated. Please restart the Gateway to activate the Backup instrument List. The process will be aborted.|jp|バックアップデバイスリストの活性化中にエラーが発生しました。 バックアップデバイスリストはデバイスへとロードされましたが、活性化することができませんでした。バックアップデバイスリストを活性化するために、ゲートウェイを再始動してください。プロセスは中断されるでしょう。");
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else
					{
						Progress.Start("Reset instrument list succeeded. Please wait...|jp|デバイスリストのリセットが成功しました。 お待ちください・・・。");
						// Sets up the countdown of _ciResetDuration steps together with a matching
						// progress range before the first status read.
						_Label		= new CLabel();
						_iCounter	= _ciResetDuration;
						Progress.RangeStart(0, 100, _iCounter);
						ChangeState(enumStateMachine.enMsDeviceResetWaitDuration);
						// take the first result here, doesn't matter
						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_1), null, false);
					}
					break;

				case enumStateMachine.enMsDeviceResetWaitDuration:
					Progress.RangeStep();
					// Polling goes on only while the connection reports offline; any other
					// connection status stops the timer and finishes.
					if (Db.ConnectionStatus == SDKTYPELIBLib.enumSDKConnectionState.enOffline)
					{
						// The loop continues while the countdown stays above zero and the status
						// byte has the file update bit set. A missing status value defaults to
						// 0xff, which counts as set.
						if ((--_iCounter > 0) && ((GetValueUInt(Types.eOnOfflineIdx.Online, enumTLO.var_device_specific_status_1, 0xff) & _Label.GetValue(enumTLO.en_device_specific_status_1_file_update)) != 0))
						{
							ChangeState(enumStateMachine.enMsDeviceResetWaitDuration);
							if (_waitTimer == null)
							{
								// The timer is created once and re-runs this state every second
								// through OnResetWait.
								_waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnResetWait), null, _ciOneSecond, _ciOneSecond);
							}
							AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_1), null, false, false);
						}
						else
						{
							if (_waitTimer != null)
							{
								// The timer is stopped before it is disposed so no later callback
								// fires; clearing the field lets a later run create a new one.
								_waitTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
								_waitTimer.Dispose();
								_waitTimer = null;
							}
							RunNewState(enumStateMachine.enMsDeviceResetFin);
						}
					}
					else
					{
						if (_waitTimer != null)
						{
							_waitTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
							_waitTimer.Dispose();
							_waitTimer = null;
						}
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					break;

				case enumStateMachine.enMsReadErrorShadowList:
					// Code 2 or a failure ends the read-back. The collected entries are stored and
					// the method is marked as failed, even though the writes themselves were sent.
					if ((ResponseCode == 2) || (!ComSuccess))
					{
						WriteShadowErrorList();
						MethodExecStatus		= Types.eMethodExecStatus.Err;
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else
					{
						Progress.RangeStep();
						// Each entry read back is added, and the next slot is requested with a
						// pre-incremented index.
						_ErrorList.AddDevice(CreateShadowItem());
						SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_sub_device_index, ++_Command145Index);
						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_mac_address), null, false);
					}
					break;

				case enumStateMachine.enMsDeviceResetFin:
					Progress.Stop();
					RunNewState(enumStateMachine.enMsFinal);
					break;

				// MethodExecutionFinished is called before returning to idle, which is the only
				// transition the final state allows.
				case enumStateMachine.enMsFinal:
					MethodExecutionFinished();
					ChangeState(enumStateMachine.enMsIdle);
					break;

				default:
					bReturn = false;
					break;
			}

			return bReturn;
		}

		// delete a sub instrument from the communication module
		private void DeleteSubDevice(InstrumentItemType device)
		{
			// <Command>
			// <name>Delete Sub Device Entry</name>
			// <mnemonic>sub_device_delete_longaddress</mnemonic>
			// <description>Delete Sub Device Entry by Long Address</description>
			// <number>146</number>			
			// 1+2+3 Byte
			// Device Type Code - Unique Device ID
			byte[] response				= new byte[5];

			// Builds a 5-byte payload: the type code fills 2 bytes at offset 0 and the device ID
			// fills 3 bytes at offset 2.
			CAttrVarValue.ConvertIntToByteArray((ulong) device.ExpandedDeviceTypeCode, 2).CopyTo(response, 0);
			CAttrVarValue.ConvertIntToByteArray((ulong) device.DeviceId, 3).CopyTo(response, 2);

			// Queues the delete-by-long-address transaction; its response is handled by the purge
			// state.
			AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_delete_longaddress), response, true);
		}

		/// <summary>
		/// Leaves in _DeviceList only the live devices that pass the status mask and whose key is
		/// not in _InstrumentList. The result is rebuilt from a Hashtable, so its order is not the
		/// read order.
		/// </summary>
		private void FilterDeviceListObsoletes()
		{
			// remove the instruments that aren't enlisted
			for (int i = 0; i < _DeviceList.Count; i++)
			{
				InstrumentItemType item = (InstrumentItemType) _DeviceList[i];
				// Keeps only entries with both bits of mask 6 set in CommunicationStatus. The i--
				// after RemoveAt keeps the element that moves into position i from being skipped.
				if ((item.CommunicationStatus & 6) != 6)
				{
					_DeviceList.RemoveAt(i);
					i--;
				}
			}

			// remove the common instruments additionally
			Hashtable onlineDevices	= new Hashtable();
			foreach (InstrumentItemType item in _DeviceList)
			{
				string key = DeviceKey(item);
				// For live entries with the same key, only the first one is kept.
				if (!onlineDevices.ContainsKey(key))
				{
					onlineDevices.Add(key, item);
				}
			}
			// Assumes _InstrumentList is not null; the start state ensures this before reading the
			// live list.
			foreach (InstrumentItemType item in _InstrumentList.InstrumentItems)
			{
				string key = DeviceKey(item);
				if (onlineDevices.ContainsKey(key))
				{
					onlineDevices.Remove(key);
				}
			}

			// convert back to list
			_DeviceList	= new ArrayList();
			foreach (InstrumentItemType item in onlineDevices.Values)
			{
				_DeviceList.Add(item);
			}
		}

		private string DeviceKey(InstrumentItemType device)
		{
			// The parts are joined with no separator; for example, type 12, ID 345 and tag "FT1"
			// give "12345FT1".
			return device.ExpandedDeviceTypeCode.ToString() + device.DeviceId.ToString() + device.LongTag;
		}

		// Create a instrument item from report entries
		private InstrumentItemType CreateInstrumentItem()
		{
			InstrumentItemType returnValue					= new InstrumentItemType();
			// Index records the live-list position the entry was read from.
			returnValue.Index								= _iCounter;
			returnValue.IOCard								= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_iocard, 0);
			returnValue.Channel								= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_channel, 0);
			returnValue.ManufacturerId						= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_manufacturer, 0);
			returnValue.ExpandedDeviceTypeCode				= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_devicetype, 0);
			returnValue.DeviceId							= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_deviceid, 0);
			returnValue.UniversalCommandRevisionLevel		= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_commandrevision, 0);
			returnValue.LongTag								= GetValueString(Types.eOnOfflineIdx.Online,      enumTLO.var_sub_device_longtag, string.Empty);
			returnValue.StartingModbusRegister				= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_modbus_base_address, 0);
			// For cards other than 251, the raw channel value is split into two parts. For
			// example, a raw value of 7 gives CommunicationStatus 7 & 62 = 6 and Channel 7 & 1 =
			// 1. For card 251, the channel stays raw and no status is set.
			if (returnValue.IOCard != 251)
			{
				returnValue.CommunicationStatus					= (uint) ((returnValue.Channel & 62));
				returnValue.Channel								&= 1;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns false at the first broken rule and true for an empty list. Duplicate non-zero
		/// long addresses and duplicate tags among them are collected but never cause a failure.
		/// </summary>
		internal static bool InstrumentListCheck(InstrumentItemList itemList)
		{
			// redundancies
			Hashtable shortTagTable				= new Hashtable();
			Hashtable noLongTagTable			= new Hashtable();
			Hashtable longAddressTable			= new Hashtable();
			Hashtable gateways					= new Hashtable();
			bool returnValue					= true;
			int index							= 0;
			foreach (InstrumentItemType item in itemList.InstrumentItems)
			{
				// Index is counted from 1 and is only stored in the collection lists.
				index++;
				string shortTag					= String.Empty;
				if (item.LongTag					!= null)
				{
					shortTag						= item.LongTag.Trim();
				}

				// Formats the type code as 4 hex digits and the ID as 6; for example, type 0x1A
				// and ID 0x2B give "001A00002B".
				string longAddress					= item.ExpandedDeviceTypeCode.ToString("X4") + item.DeviceId.ToString("X6");

				// check for illegal "no iocard" instruments
				if (item.IOCard == 0)
				{
					returnValue						= false;
					break;
				}
				// An entry on channel 0 records its IOCard as present, and the second pass checks
				// channel 1 entries against these cards.
				if (item.Channel == 0)
				{
					if (gateways.Contains(item.IOCard))
					{
						ArrayList indexList			= gateways[item.IOCard] as ArrayList;
						indexList.Add(index);
					}
					else
					{
						ArrayList indexList			= new ArrayList();
						indexList.Add(index);
						gateways.Add(item.IOCard, indexList);
					}
				}

				// If both type code and ID are zero, the entry needs a non-empty trimmed tag that
				// no other such entry uses; both branches for a repeated tag fail.
				if (longAddress						== "0000000000")
				{
					// no long address given
					if (shortTag					!= String.Empty)
					{
						if (noLongTagTable.Contains(shortTag))
						{
							// possible redundancy found, collect them
							ArrayList indexList		= noLongTagTable[shortTag] as ArrayList;
							if (indexList.Count		== 1)
							{
								// error: two instruments without long address, can't filter, abort
								returnValue			= false;
								break;
							}
							else
							{
								// we can't decide which record is the correct one
								indexList.Add(index);
								returnValue			= false;
								break;
							}
						}
						else
						{
							ArrayList indexList		= new ArrayList();
							indexList.Add(index);
							noLongTagTable.Add(shortTag, indexList);
						}
					}
					else
					{
						// error: no long address and no short tag
						returnValue					= false;
						break;
					}
				}
				else
				{
					// check for possible redundancies
					if (longAddressTable.Contains(longAddress))
					{
						ArrayList indexList			= longAddressTable[longAddress] as ArrayList;
						indexList.Add(index);
					}
					else
					{
						ArrayList indexList			= new ArrayList();
						indexList.Add(index);
						longAddressTable.Add(longAddress, indexList);
					}
					// For entries with a long address, tags, including empty ones, are only
					// collected.
					if (shortTagTable.Contains(shortTag))
					{
						// possible redundancy found, collect them
						ArrayList indexList			= shortTagTable[shortTag] as ArrayList;
						indexList.Add(index);
					}
					else
					{
						ArrayList indexList			= new ArrayList();
						indexList.Add(index);
						shortTagTable.Add(shortTag, indexList);
					}
				}
			}

			// second run
			// now check for devices on gateways that aren't listed there
			index				= 0;
			foreach (InstrumentItemType item in itemList.InstrumentItems)
			{
				index++;
				// For example, an entry on card 2 channel 0 with another on card 2 channel 1
				// passes, while an entry on card 3 channel 1 with no card 3 channel 0 entry fails.
				if (item.Channel == 1 && item.IOCard != 0 && !gateways.Contains(item.IOCard))
				{
					returnValue			= false;
					break;
				}
			}
			return returnValue;
		}

		// get the temporary or the backup instrument item list
		private void GetBackupList()
		{
			// reset index to count of write index
			_CurrentIndex											= 0;
            // In the download variant, the list variable is copied to the online side first, so
            // the read below sees it.
            if (ThisMethodIs(enumTLO.method_write_shadow_list_download))
            {
                CopyToOnline(enumTLO.var_instrument_item_list);
            }
			string instrumentItemList								= GetValueString(Types.eOnOfflineIdx.Online, enumTLO.var_instrument_item_list, "");
			// An empty string leaves _InstrumentList unchanged.
			if (instrumentItemList									!= String.Empty)
			{
				XmlSerializer serializer							= new XmlSerializer(typeof(InstrumentItemList));
				XmlTextReader reader								= new XmlTextReader(new StringReader(instrumentItemList));
				// Setting the resolver to null stops the reader from resolving external resources
				// while deserializing.
				reader.XmlResolver									= null;
				_InstrumentList										= (InstrumentItemList) serializer.Deserialize(reader);
			}
		}

		// Create a instrument item from report entries
		private ShadowItemType CreateShadowItem()
		{
			ShadowItemType returnValue								= new ShadowItemType();
			// Index takes _CurrentIndex, which the read-back states do not change.
			returnValue.Index										= _CurrentIndex;
			returnValue.IOCard										= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_iocard, 0);
			returnValue.Channel										= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_channel, 0);
			returnValue.ExpandedDeviceTypeCode						= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_devicetype, 0);
			returnValue.DeviceId									= (int) GetValueUInt(Types.eOnOfflineIdx.Online,  enumTLO.var_sub_device_deviceid, 0);
			returnValue.LongTag										= GetValueString(Types.eOnOfflineIdx.Online,      enumTLO.var_sub_device_longtag, string.Empty);
            // The MAC bytes are reversed by RevertByteArray before BitConverter reads 8 bytes from
            // offset 0.
            returnValue.MacAddress                                  = BitConverter.ToUInt64(CAttrVarValue.RevertByteArray(GetValueByteArray(Types.eOnOfflineIdx.Online,      enumTLO.var_sub_device_mac_address)), 0);
			return returnValue;
		}

		private void WriteShadowErrorList()
		{
			string errorListString									= string.Empty;
			// UpdateDeviceList runs before the length check, so the check sees the list after that
			// call.
			_ErrorList.UpdateDeviceList();
			if (_ErrorList._List.ShadowItems.Length					> 0)
			{
				XmlSerializer serializer							= new XmlSerializer(typeof(ShadowItemList));
				StringWriter writer									= new StringWriter();
				XmlWriter		xml									= new XmlTextWriter(writer);
				serializer.Serialize(xml, _ErrorList._List);
				errorListString										= writer.ToString();
			}
			// Stores the serialized list, or an empty string when there are no entries, on the
			// offline side.
			SetMenuItemValue(Types.eOnOfflineIdx.Offline, enumTLO.var_shadow_item_list, errorListString);
		}

		// change state machine and execute new state
		private void RunNewState(enumStateMachine newState)
		{
			bool bReturn		= false;
			// If ChangeState refuses the transition, it has already forced the final state, and
			// the method finishes with an error without running a state.
			bReturn				= ChangeState(newState);
			if (bReturn)
			{
				// A state that returns false, such as idle, also ends the method as an error.
				bReturn			= ExecuteState();
			}
			if (!bReturn)
			{
				// something goes wrong, stop the method and return
				MethodExecStatus	= Types.eMethodExecStatus.Err;
				MethodExecutionFinished();
			}
		}

		// change state machine
		private bool ChangeState(enumStateMachine newState)
		{
			// Looks up the requested transition in a table keyed by the current state; only the
			// writing, read-back and reset wait states may move to themselves.
			bool bReturn		= false;

			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
					switch (newState)
					{
						case enumStateMachine.enMsActivateShadowListStart:
							bReturn = true;
							break;
						case enumStateMachine.enMsFinal:
							bReturn = true;
							break;
					}
					break;

				case enumStateMachine.enMsActivateShadowListStart:
					switch (newState)
					{
						case enumStateMachine.enMsWaitSubDeviceEntry:
							bReturn = true;
							break;
						case enumStateMachine.enMsFinal:
							bReturn = true;
							break;
					}
					break;

				case enumStateMachine.enMsWaitSubDeviceEntry:
					switch (newState)
					{
						case enumStateMachine.enMsActivateShadowPurgeObsoletes:
						case enumStateMachine.enMsActivateShadowListWaitResponse:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;

				case enumStateMachine.enMsActivateShadowPurgeObsoletes:
					switch (newState)
					{
						case enumStateMachine.enMsActivateShadowListWaitResponse:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;


				// wait for response
				case enumStateMachine.enMsActivateShadowListWaitResponse:
					switch (newState)
					{
						case enumStateMachine.enMsActivateShadowListWrite:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;

				case enumStateMachine.enMsActivateShadowListWrite:
					switch (newState)
					{
						case enumStateMachine.enMsActivateShadowListWrite:
						case enumStateMachine.enMsProbeShadowListWaitResponse:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;

				case enumStateMachine.enMsProbeShadowListWaitResponse:
					switch (newState)
					{
						case enumStateMachine.enMsDeviceResetWaitResponse:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
						case enumStateMachine.enMsReadErrorShadowList:
							bReturn		= true;
							break;
					}
					break;

				case enumStateMachine.enMsReadErrorShadowList:
					switch (newState)
					{
						case enumStateMachine.enMsReadErrorShadowList:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;

				// wait for the first reset to be finished
				case enumStateMachine.enMsDeviceResetWaitResponse:
					switch (newState)
					{
						case enumStateMachine.enMsDeviceResetWaitDuration:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;				
				
				case enumStateMachine.enMsDeviceResetWaitDuration:
					switch (newState)
					{
						case enumStateMachine.enMsDeviceResetWaitDuration:
						case enumStateMachine.enMsDeviceResetFin:
							bReturn		= true;
							break;
					}
					break;

				case enumStateMachine.enMsDeviceResetFin:
					bReturn		= (newState == enumStateMachine.enMsFinal);
					break;

				case enumStateMachine.enMsFinal:
					bReturn		= (newState == enumStateMachine.enMsIdle);
					break;
			}

			if (bReturn)
			{
				_enState		= newState;
			}
			else
			{
				// For example, asking the finish state to move anywhere other than the final state
				// lands in the final state and returns false.
				_enState		= enumStateMachine.enMsFinal;
			}

			return bReturn;
		}

		/// <summary>
		/// Runs on a thread-pool thread at each timer tick, and acts only while the reset wait
		/// state is current; a failed run ends the method with an error.
		/// </summary>
		private void OnResetWait(object sender)
		{
			if (_enState == enumStateMachine.enMsDeviceResetWaitDuration)
			{
				if (!ExecuteState())
				{
					MethodExecStatus	= Types.eMethodExecStatus.Err;
					MethodExecutionFinished();
				}
			}
		}
	}
}
