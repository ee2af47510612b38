using ZenbeFen.Wgw.Pf.Serializable;
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DeviceDriver
{
  /// <summary>
  /// Implementation of the CMethodWriteModBusList class.
  /// </summary>
  internal class CMethodWriteModBusList : CMethodBase
  {
    private const int _ciRCDuplicateLongTag      =  24;
    private const int _ciModBusEntriesPerReadMax =  20;
    private const int _ciModBusMappingRecordSize =   6;

    private const byte _cbyRegisterTypeCoils            = 0;
    private const byte _cbyRegisterTypeDiscreteInput    = 1;
    private const byte _cbyRegisterTypeInputRegister    = 3;
    private const byte _cbyRegisterTypeHoldingRegister  = 4;

    private byte _byRegisterType                        = _cbyRegisterTypeInputRegister;

    private Int32 _iCurrentDeviceIndex                  = 0;
    private Int32 _iCurrentModBusEntryIndex             = 0;

    private CLabel _label                               = null;

    private InstrumentItemListExtend _InstrumentList = null;
    private enum enumMethodState
    {
      Idle,
      Start,
      WaitMappingCleared,
      WaitMappingWrite,
      Final
    }
    private enumMethodState _enState = enumMethodState.Idle;

    #region Public Base Overrides
    public CMethodWriteModBusList(Int32 attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
      : base(attrid, db, progress, callBack)
    {
    }
    #endregion Public Base Overrides

    #region Protected Base Overrides
    protected override void Handle_Start()
    {
      RunNewState(enumMethodState.Start);
    }

    protected override bool Handle_ExecuteState()
    {
      bool bRetVal = true;

      switch (_enState)
      {
        case enumMethodState.Idle:
          bRetVal = false;
          break;

        case enumMethodState.Start:
          {
            if(ThisMethodIs(enumTLO.method_write_modbus_list_input_register_download) || 
              ThisMethodIs(enumTLO.method_write_modbus_list_input_status_download))
            {
              if( ((UInt32)GetValueUInt(Types.eOnOfflineIdx.Online, enumTLO.var_engineering_mode, 0u)) 
                == ((uint)Db.GetValue(enumTLO.en_engineering_mode_disabled)))
              {
                RunNewState(enumMethodState.Final);
                break;
              }
            }
            if(ThisMethodIs(enumTLO.method_write_modbus_list_input_register_download) || 
              ThisMethodIs(enumTLO.method_write_modbus_list_input_register))
            {
              _byRegisterType = _cbyRegisterTypeInputRegister;
            }
            else if(ThisMethodIs(enumTLO.method_write_modbus_list_coils))
            {
              _byRegisterType = _cbyRegisterTypeCoils;
            }
            else if(ThisMethodIs(enumTLO.method_write_modbus_list_holding_register))
            {
              _byRegisterType = _cbyRegisterTypeHoldingRegister;
            }
            else
            {
              _byRegisterType = _cbyRegisterTypeDiscreteInput;
            }

            if(!ReadInstrumentList() || !ModBusListCheck(_InstrumentList._List) ||
              (ThisMethodIs(enumTLO.method_write_modbus_list_input_register_download) || 
              ThisMethodIs(enumTLO.method_write_modbus_list_input_status_download)) && 
              ! CMethodWriteShadowList.InstrumentListCheck(_InstrumentList._List))
            {
              UserMessage("Instrument or ModBus List has errors. Can't write list into the device. The process will be aborted|jp|デバイスリストもしくはModbusリストにはエラーがあります。 リストをデバイスへと書き込むことができません。 プロセスは中断されるでしょう。");
              RunNewState(enumMethodState.Final);
              break;
            }

            Progress.Start("Write modbus list to device. Please wait...|jp|Modbusリストをデバイスに書き込んで下さい。 お待ちください・・・。");
            Progress.RangeStart(0, 100, _InstrumentList._List.InstrumentItems.Length * 2);
            if(_label == null)
            {
              _label = new CLabel();
            }

            // Clear all mapped entries first then write from zero
            ChangeState(enumMethodState.WaitMappingCleared);
            RequestModBusUnmap();
          }
          break;

        case enumMethodState.WaitMappingCleared:
          Progress.RangeStep();
          if(!ComSuccess && ((Int32)ResponseCode != _ciRCDuplicateLongTag))
          {
            UserMessage(MergeLangs("Unmap of ModBus Register failed:|jp|ModBus レジスタのアンマップ は失敗しました：", ComErrorText()));
            RunNewState(enumMethodState.Final);
            break;
          }

          _iCurrentDeviceIndex = 0;
          _iCurrentModBusEntryIndex = 0;

          if(IndexedMapValid() || IncrementIndices())
          {
            ChangeState(enumMethodState.WaitMappingWrite);
            RequestModBusWrite();
          }
          else
          {
            RunNewState(enumMethodState.Final);
          }
          break;

        case enumMethodState.WaitMappingWrite:
          if(!ComSuccess && ((Int32)ResponseCode != _ciRCDuplicateLongTag))
          {
            UserMessage(MergeLangs("Map of ModBus Register failed:|jp|ModBus レジスタのマッピングは失敗しました：", ComErrorText()));               
            RunNewState(enumMethodState.Final);
            break;
          }

          if(IncrementIndices())
          {
            RequestModBusWrite();
          }
          else
          {
            RunNewState(enumMethodState.Final);
            break;
          }

          break;

        case enumMethodState.Final:
          Progress.Stop();

          MethodExecutionFinished();
          ChangeState(enumMethodState.Idle);
          break;

        default:
          bRetVal = false;
          break;
      }
      return(bRetVal);
    }

    #endregion Protected Base Overrides

    #region Private Methods
    private Boolean ModBusListCheck(InstrumentItemList itemList)
    {
      bool bRet = true;

#if !XMLTESTING
      Hashtable hashLongTag = new Hashtable();
      ArrayList arlRegister = new ArrayList();

      foreach(InstrumentItemType InstrumentListItem in itemList.InstrumentItems)
      {
        if(InstrumentListItem.LongTag == null)
        {
          bRet = false;
        }
        if(InstrumentListItem.ModBusList != null)
        {
          foreach(ModBusType ModBus in InstrumentListItem.ModBusList)
          {
            if(ModBus.RegisterType == _byRegisterType)
            {
              if(ModBus.RegisterNumber > UInt16.MaxValue)
              {
                bRet = false;
              }
              else
              {
                arlRegister.Add(ModBus);
              }
            }
          }
        }
        if(!bRet)
          break;
      }
      if(bRet)
      {
        ModBusType[] ModBusArray = (ModBusType[])arlRegister.ToArray(typeof(ModBusType));

        System.Array.Sort(ModBusArray, new RegisterSortHelper()); // sorts by address

        Int32 iRegEnd = -1;
        foreach(ModBusType ModBus in ModBusArray)
        {
          if(ModBus.RegisterType == _byRegisterType)
          {
            if(iRegEnd >= ModBus.RegisterNumber)
            {
              bRet = false;
              break;
            }
            else
            {
              iRegEnd = GetEndRegisterAddress(ModBus);
            }
          }
        }
      }
#endif // !XMLTESTING

      return(bRet);
    }

    private Int32 GetEndRegisterAddress(ModBusType map)
    {
      Int32 iEndOffset = (Int32)map.RegisterNumber;
#if !XMLTESTING

      switch(map.InformationCode)
      {
        case 2:       // Float
          iEndOffset += 1;
          break;
        case 4:       // Discrete variables LSB, 8 registers
          iEndOffset += 7;
          break;
        case 5:       // Discrete variables MSB, 8 registers
          iEndOffset += 7;
          break;
        case 6:       // Status Word
          iEndOffset += 1;
          break;
        case 0:       // Int16
        case 1:       // UInt16
        default:
          break;
      }
#endif // !XMLTESTING

      return(iEndOffset);
    }

    private Boolean ReadInstrumentList()
    {
      bool bRet = true;

      string strInstList = GetValueString(Types.eOnOfflineIdx.Offline, enumTLO.var_instrument_item_list, null);
      if(strInstList == null || strInstList == String.Empty)
      {   // not AOConfigured yet
        bRet = false;
      }
      if(bRet)
      {
        // This is the same as the ItemStore is serialized
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(InstrumentItemList));

        StringReader sr = new StringReader(strInstList);
        XmlTextReader xmlReader = new XmlTextReader(sr);
        xmlReader.DtdProcessing = DtdProcessing.Prohibit;

        // This is what was serialized from ItemStore (.Clone rather than deserialize copy object reference for instances).
        _InstrumentList = new InstrumentItemListExtend((InstrumentItemList)xmlSerializer.Deserialize(xmlReader));
        xmlReader.Close();
        sr.Close();
      }

      return(bRet && _InstrumentList != null && _InstrumentList._List != null &&
                     _InstrumentList._List.InstrumentItems != null &&
                     _InstrumentList._List.InstrumentItems.Length > 0);
    }


    private Boolean IncrementIndices()
    {
      if(!SearchNextDeviceMapping())
      {
        Progress.RangeStep();

        while(++_iCurrentDeviceIndex < _InstrumentList._List.InstrumentItems.Length)
        {
          if(IndexedMapValid() || SearchNextDeviceMapping())
          {
            break;
          }
        }
      }

      return(IndexedMapValid());
    }

    private bool SearchNextDeviceMapping()
    {
      bool bRet = false;

      if((_iCurrentDeviceIndex < _InstrumentList._List.InstrumentItems.Length) && (_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList != null))
      {
        do
        {
          // iterate until a registered mapping is found
        } while((_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList.Length > 
            ++_iCurrentModBusEntryIndex) && 
            (_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList[_iCurrentModBusEntryIndex].RegisterType != 
            _byRegisterType));

        bRet = (_iCurrentModBusEntryIndex < _InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList.Length);
      }

      if(!bRet)
      {
        _iCurrentModBusEntryIndex = 0;
      }

      return(bRet);
    }

    private bool IndexedMapValid()
    {
      bool bRet = ((_iCurrentDeviceIndex < _InstrumentList._List.InstrumentItems.Length) && (_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList != null) &&
        (_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList.Length > _iCurrentModBusEntryIndex) &&
        (_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList[_iCurrentModBusEntryIndex].RegisterType == _byRegisterType));      
      return(bRet);
    }
    private void RequestModBusUnmap()
    {   
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_unique_id, new Byte[5]);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_long_tag,  String.Empty);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_register_type, _byRegisterType);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_register_number,  (UInt16)0x0000);

      AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_modbus_map_unmapping_action), (Byte)0x01, true);
    }

    private void RequestModBusWrite()
    {  
      // Set Address
      Byte[] byUID = new Byte[5];

      CAttrVarValue.ConvertIntToByteArray((UInt64)_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ExpandedDeviceTypeCode, 2).CopyTo(byUID, 0); 
      CAttrVarValue.ConvertIntToByteArray((UInt64)_InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].DeviceId, 3).CopyTo(byUID, 2);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_unique_id, byUID);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_long_tag, _InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].LongTag);

      ModBusType Map = _InstrumentList._List.InstrumentItems[_iCurrentDeviceIndex].ModBusList[_iCurrentModBusEntryIndex];
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_register_type, (Byte)Map.RegisterType);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_register_number, (UInt16)Map.RegisterNumber);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_information_code, (Byte)Map.InformationCode);
      SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_modbus_map_mapping_code, (Byte)Map.MappingCode);
      AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_modbus_map_swap_option), (Byte)(Map.SwapOption), true);
    }
    private class RegisterSortHelper : IComparer
    {
      #region IComparer Members

      public int Compare(object x, object y)
      {
        int iComp = 0;
        if(((ModBusType)x).RegisterNumber > ((ModBusType)y).RegisterNumber)
        {
          iComp = 1;
        }
        else if(((ModBusType)x).RegisterNumber < ((ModBusType)y).RegisterNumber)
        {
          iComp = -1;
        }
        return iComp;
      }

      #endregion
    }
    private void RunNewState(enumMethodState newState)
    {
      Boolean fChanged = false;

      fChanged = ChangeState(newState);

      if(fChanged)
        fChanged = ExecuteState();

      if(!fChanged)
      {
        MethodExecStatus = Types.eMethodExecStatus.Aborted;   // abort state because it's not supported here
        MethodExecutionFinished();
      }
    }

    private Boolean ChangeState(enumMethodState newState)
    {
      Boolean fOK = false;

      switch(_enState)    // the current state
      {
        case enumMethodState.Idle:
          switch(newState)   // the desired state
          {
            case enumMethodState.Start:
            case enumMethodState.Final:   // handle error
              fOK = true;
              break;
          }
          break;

        case enumMethodState.Start:
          switch(newState)
          {
            case enumMethodState.Idle:    // these are just error cases
            case enumMethodState.WaitMappingCleared:
            case enumMethodState.Final:   // handle error
              fOK = true;
              break;
          }
          break;

        case enumMethodState.WaitMappingCleared:
          switch(newState)
          {
            case enumMethodState.WaitMappingWrite:
            case enumMethodState.Final:
              fOK = true;
              break;
          }
          break;

        case enumMethodState.WaitMappingWrite:
          switch(newState)
          {
            case enumMethodState.Final:
              fOK = true;
              break;
          }
          break;

        case enumMethodState.Final:
          switch(newState)
          {
            case enumMethodState.Idle:
              fOK = true;
              break;
          }
          break;
      }

      if(fOK)
      {
        _enState = newState;
      }
      else
      {
        _enState = enumMethodState.Final;
      }

      return (fOK);
    }
    #endregion Private Methods
  }
}
