namespace DeviceDriver
{
	using System;
	using SDKTYPELIBLib;

	using ZenbeFen.Wgw.Pf.Serializable;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	


	/// <summary>
	/// Reads the Modbus map of every listed device in chunks, then writes the updated list back to
	/// the instrument item list variable.
	/// </summary>
	internal class CMethodReadModBusList : CMethodBase
	{
		enum enumMethodState
		{
			Idle,
			Start,
			WaitSubDeviceEntry,
			Final,
		}

		const int _ciModBusEntriesPerReadMax = 20;
		const int _ciModBusMappingRecordSize = 6;
		const int _ciModBusRegisterRangeStart = 0;
		const int _ciModBusRegisterRangeEnd = 65535;

		private enumMethodState _enState = enumMethodState.Idle;
		private int _iCurrentDeviceIndex = 0;
		private ushort _uiCurrentMapIndex = 0;
		private InstrumentItemListExtend _InstrumentList = null;

		public CMethodReadModBusList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
			:base(attrid, db, progress, callBack)
		{
		}
		
		protected override void Handle_Start()
		{
			RunNewState(enumMethodState.Start);
		}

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
					bool b = ReadInstrumentList();
					if(!b)
					{
						Finished(true);
						break;
					}
						
					Progress.Start("Reading modbus list. Please wait...|jp|Modbus リストの読み込み中です。 お待ちください・・・。");
					// This range is replaced a few lines below by one step per device.
					Progress.RangeStart(0, 100, 255);

					// The state changes before the first request is queued, so the reply is
					// handled in WaitSubDeviceEntry.
					ChangeState(enumMethodState.WaitSubDeviceEntry);

					Progress.RangeStart(0, 100, this._InstrumentList._List.InstrumentItems.Length);
					_iCurrentDeviceIndex = 0;

					RequestModBusRead();
					
					break;
				}
				case enumMethodState.WaitSubDeviceEntry :
				{
					// Response codes 0, 8, 12 and 14 are taken as usable replies; any other code
					// blacklists the device by nulling its ModBusList.
					if(ResponseCode == 0 || ResponseCode == 8 || ResponseCode == 12 || ResponseCode == 14)
					{
						if(ComSuccess)
						{
							Db.CurrentResponseCodeMessage = null;
							// The entry count is read only on the first chunk of a device (map
							// index 0). Later chunks fill the array allocated here, so resetting
							// the index anywhere else would drop entries.
							if (_uiCurrentMapIndex == 0)
							{
								//Check for modbus list map length
                                if ((int)GetValueUInt(Types.eOnOfflineIdx.eVirtual, enumTLO.var_modbus_map_list_entries_number) > 0)
								{
									this._InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList = new ModBusType[(int)GetValueUInt(Types.eOnOfflineIdx.eVirtual,enumTLO.var_modbus_map_list_entries_number)];
								}
								else
								{
									this._InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList = null;
								}
							}

							ModBusType[] currentList = this._InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList;
							byte[] modMapList = GetValueByteArray(Types.eOnOfflineIdx.eVirtual, enumTLO.var_modbus_map_entries);

							if(currentList != null && modMapList != null)
							{
								//Check if the received data contains modbus mapping data
								for( int i = 0, j = 0; (i + _ciModBusMappingRecordSize) <= modMapList.Length; j++) 
								{
									int index = j + _uiCurrentMapIndex;
									// Records past the announced entry count end the loop, so a
									// reply longer than the list can never write outside the
									// array.
									if(currentList.Length > index)
									{
										ModBusType currentEntry = new ModBusType();
										//Populate Modbus register type, number, information, mapping and swap code
										// from the byte array
										currentEntry.RegisterType = modMapList[i++];
										// Big-endian register number. For example, bytes 0x01 0x2C
										// give (1 << 8) + 44 = 300.
										currentEntry.RegisterNumber = (UInt32)((modMapList[i++] << 8) + modMapList[i++]);
										currentEntry.InformationCode = modMapList[i++];
										currentEntry.MappingCode = modMapList[i++];
										currentEntry.SwapOption = modMapList[i++];

										// A 16-bit value always lies in 0..65535, so this check
										// always passes. Out-of-range slots would otherwise stay
										// null.
										if(currentEntry.RegisterNumber >= _ciModBusRegisterRangeStart && currentEntry.RegisterNumber <= _ciModBusRegisterRangeEnd)
										{
											currentList[index] = currentEntry;
										}
									}
									else
									{
										break;
									}
								}
							}
						}
						else
						{
							//Black list the current device
							this._InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList = null;

							if(ResponseCode == 14)
							{
								//Devices that do not have a map generate a Response code 14 and a comm status
								//success indicating a 'black listing response'
								//NOTE: Clear the current Response code message shown on the home page,
								//This is an indication to the User that Black listing is for an error condition
								Db.CurrentResponseCodeMessage = null;
							}

						}
					}
					else
					{
						//any other response code both for comm success or error gets a 'black'
						this._InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList = null;
					}

					//Keep requesting for devices till black listing is completed on all
					if(!IncrementIndices())
					{
						// Finished(false) keeps the maps that were read and moves on to Final,
						// which serializes the list.
						Finished(false);
						break;	
					}
					RequestModBusRead();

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
					result = false;
					break;
			}

			return result;
		}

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
				// Prohibiting DTDs stops entity expansion while the stored XML is parsed.
				this._InstrumentList = new InstrumentItemListExtend((InstrumentItemList)xmlSerializer.Deserialize(xmlReader));
				xmlReader.Close();
				stringReader.Close();
			} 
			
			// Fails on an empty string, a null list or zero devices. Every caller then goes to
			// Finished(true).
			return result && this._InstrumentList != null && this._InstrumentList._List != null && this._InstrumentList._List.InstrumentItems != null && this._InstrumentList._List.InstrumentItems.Length > 0;
		}

        private bool IncrementIndices()
        {
            // This reads the same variable RequestModBusRead set to 20. After a reply it holds
            // what the device returned; zero means the last chunk.
            int iNoOfEntriesToRead = ((CAttrVarValueUInt1)this.Db.GetAttrVarValue(Types.eOnOfflineIdx.eVirtual, this.Db.GetTLOId(enumTLO.var_modbus_map_number_of_list_entries_to_read))).GetValue();
			if(ResponseCode != 0 || !ComSuccess || iNoOfEntriesToRead <= 0)
            {
            
                //No of entries to read expected to be 0, after reading the last set of data, So proceed
                //with the next device.
                //In case of any error, move on to next device
                Progress.RangeStep();
                this._uiCurrentMapIndex = 0;
                this._iCurrentDeviceIndex++; 
            }
			else
			{
			    // The next chunk starts after the entries just read. For example, 0, then 20, then
			    // 40. A ushort wraps above 65535.
			    _uiCurrentMapIndex = (ushort)(_uiCurrentMapIndex + iNoOfEntriesToRead);
			}

            //If we still got any devices left to be sent mod bus map request, continue
            return (this._iCurrentDeviceIndex < this._InstrumentList._List.InstrumentItems.Length);
        }

		private void RequestModBusRead()
		{
			// The unique id is 5 bytes: a 2-byte expanded device type followed by a 3-byte device
			// id.
			byte[] uniqueId = new byte[5];

			//Get the Device Id and Device type code from item list and write it to the unique id
			//attribute
			//Expanded device type, 2 bytes
			Array.Copy(CAttrVarValue.ConvertIntToByteArray(_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ExpandedDeviceTypeCode
				, 2), 0, uniqueId, 0, 2);

			//Device id, 3 bytes
			Array.Copy(CAttrVarValue.ConvertIntToByteArray(_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].DeviceId
				, 3), 0, uniqueId, 2, 3);

			SetValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_modbus_map_unique_id, uniqueId);
			SetValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_modbus_map_long_tag, _InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].LongTag);

			//Always request for entries that can fit in the Response data (255 bytes) for a
			//device
			SetValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_modbus_map_number_of_list_entries_to_read, (byte)_ciModBusEntriesPerReadMax);
			SetValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_modbus_map_start_index, _uiCurrentMapIndex);
			
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_modbus_map_entries), null, false);
		}

		/// <summary>
		/// clearList gives every device an empty (not null) ModBusList. The list is created if
		/// needed, so Final can always serialize it.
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
				//There will be no impact on correction of errorsable count
				//during run reconcilation
				foreach(InstrumentItemType item in this._InstrumentList._List.InstrumentItems)
				{
					item.ModBusList = new ModBusType[0];
				}
			}

			RunNewState(enumMethodState.Final);
		}

		/// <summary>
		/// A rejected transition or a failed state run marks the method failed and ends it.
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
		/// Any transition not listed forces the state to Final and returns false.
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
						case enumMethodState.WaitSubDeviceEntry:
						case enumMethodState.Final:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumMethodState.WaitSubDeviceEntry:
				{
					switch (newState)
					{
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
		/// Reruns the current state. A false result fails the method.
		/// </summary>
		protected void OnResetWait(object sender)
		{
			if (ExecuteState() == false)
			{
				MethodExecStatus = Types.eMethodExecStatus.eFailed;
				MethodExecutionFinished();
			}
		}
    }
}
