/*
 * Runs device methods as one large switch over _enState. Each case does one step of a longer
 * procedure, such as writing burst or event settings, trimming the loop current, reading a table,
 * scanning sub-devices or updating firmware. A step that needs the device sets the state that will
 * handle the reply with ChangeState and then queues a transaction with AddMethodTransaction. A
 * step that needs no reply moves on at once with RunNewState. The follow-up states read the shared
 * fields _bComSuccess and _byResponseCode. Counters (_iCounter, _iCounter2), _bCopyOffline and
 * _byControlCode carry loop progress from one step to the next. Waiting states are driven by a
 * timer kept in _waitTimer, and finishing states lead to enMsFinal.
 */
#region using

using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using SDKTYPELIBLib;

#endregion

namespace DeviceDriver
{
    public partial class CMethod : ISDKAsyncStatus
    {
        #region execute state machine

        /// <summary>
        /// Performs one step of the method selected by _enState and then returns. Steps that talk
        /// to the device call ChangeState before queuing, so the state that must handle the reply
        /// is already in place whenever the reply comes back through OnTransaction. Steps that need
        /// no device reply call RunNewState to continue in the next state straight away. Waiting
        /// states re-arm themselves with ChangeState and count ticks of the timer stored in
        /// _waitTimer, whose callbacks are OnTimerExpired or OnScanActiveTimerExpired.
        /// </summary>
        private void ExecuteState()
        {
            // Variables declared inside one case, such as oAttrValueNode, bSuccess, bProcessOn and
            // byTransferDataPart, are in scope for the whole switch block. Later cases only assign
            // them, so moving a declaration into braces or renaming it breaks those later cases.
            // There is no default case, so a state value without a case here, enMsIdle for
            // example, makes this call do nothing.
            switch( _enState )
            {
                #region set battery type

                // Sets the battery type. Online, the value goes to the device through the
                // attribute's own write command. Offline, only the stored attribute changes.
                case enumMethodState.enMsSetBatteryTypeStart:
                {
                    // The unboxing cast needs _oDeviceValue to be a boxed byte, because any other
                    // boxed type, even an int, throws InvalidCastException. The byte must also be
                    // a valid index into _cBatteryTypes, or the lookup throws.
                    byte byNewType = (byte)_oDeviceValue;
                    int iNoOfCells = _cBatteryTypes[byNewType];

                    // Every mode other than offline sends the value to the device; offline editing
                    // only updates the stored value.
                    if( _Attr.OnOffline != Types.eOnOfflineIdx.ENOO_OFFLINE )
                    {
                        // Final is set before queuing, so the reply delivered to OnTransaction is
                        // handled by the finishing state and the method completes only after the
                        // write.
                        ChangeState( enumMethodState.enMsFinal );

                        // The command comes from the attribute itself, so the write uses the same
                        // command and value layout the attribute normally uses.
                        CCmd cmdWriteValue = _Attr.GetWriteCmd();

                        // The queue item carries the database, the command, the attribute, the new
                        // value and OnTransaction as its completion callback.
                        _db.AddMethodTransaction( new CCmdQueueItem( _db, cmdWriteValue, _Attr, _oDeviceValue, OnTransaction ) );
                    }
                    else
                    {
                        // No device traffic: the new value is stored, and the method finishes at
                        // once through enMsFinal.
                        _Attr.ValueSetValue( _oDeviceValue );
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;
                }

                #endregion

                #region battery changed

                // Battery replacement: the user confirms first, and then the device gets the
                // changed flag and the last-change time is refreshed.
                case enumMethodState.enMsBatteryChangedStart:

                    // Refusing the dialog ends the method without any transaction being queued.
                    if( UserQuery( "Confirm battery was replaced|de|Bitte bestätigen Sie den Batteriewechsel.|fr|Confirmer le remplacement de la pile|es|Confirmar la sustitución de la batería|it|Confermare che la batteria è stata sostituita" ) )
                    {
                        ChangeState( enumMethodState.enMsFinal );

                        // Writes 1 to var_battery_changed and then queues a read of
                        // var_last_time_battery_change, in that order. The cached change time
                        // therefore comes from the device once both transactions have run and the
                        // reply reaches enMsFinal.
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_battery_changed ), (byte)1, true, false );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_last_time_battery_change ), null, false );
                    }
                    else
                    {
                        RunNewState( enumMethodState.enMsFinal );
                    }

                    break;

                #endregion

                #region set country code

                // Writes the country code. For one specific code the SI-units restriction and
                // radio power are also adjusted first, so that those values reach the adapter
                // before the country code does.
                case enumMethodState.enMsSetCountryCodeStart:
                    // set RIO power and si units before the country code, so that the driver has written the correct values to the adapter.
                    byte byNewRIOPower = 0;
                    // Records whether a radio power write must be queued later. It becomes true
                    // only when the power attribute is currently writable and the special code was
                    // given.
                    bool bRIOPowerChanged = false;
                    // The value is trimmed of NUL and space characters at both ends and uppercased
                    // before an ordinal-looking equality test with CompareTo. A padded value such
                    // as "19024" followed by two NULs therefore still matches, while any other
                    // code skips the SI-units and radio power changes entirely.
                    if ("19024".CompareTo(_oDeviceValue.ToString().Trim(new char[2]{ '\0', ' ' }).ToUpper()) == 0)
                    {
                        // The SI-units-only attribute is set to its limited enumeration value in
                        // the cache only. No transaction for it is queued here, so it reaches the
                        // device only by other means.
                        _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_si_units_only ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only ) );

                        // The radio power target is taken from the enumeration value named
                        // en_radio_power_0 through the database rather than from a literal.
                        byNewRIOPower = (byte)_db.GetValue( enumTLO.en_radio_power_0 );
                        // if radio power can be changed (in the current state of the device)... ( IF ((handling of radio power) & write_allowed) ...
                        CAttrVarHandling oAttrHandingRIO = _db.GetAttr( CDataBase.TLOAttrTypeId2AttrId( _db.GetTLOId( enumTLO.var_radio_power ), eAttrType.ATTR_TYPE_HANDLING ), _Attr.OnOffline ) as CAttrVarHandling;
                        // Handling is a bit set. Radio power is changed only when the
                        // enWritableOperational bit is present, and a missing handling attribute,
                        // which makes the as-cast null, also skips the change.
                        if( oAttrHandingRIO != null && ( ( oAttrHandingRIO.GetValue() & (int)eAttrHandlingType.enWritableOperational ) > 0 ) )
                        {
                            // ... RF power = 0
                            _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_radio_power ) ).SetValueAndFlags( byNewRIOPower );
                            // The flag makes the later online branch queue the radio power write
                            // ahead of the country code.
                            bRIOPowerChanged = true;
                        }
                    }

                    // The country code is stored in the cache in both modes, so offline editing
                    // keeps the new value without any device access.
                    _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_country_code ) ).SetValueAndFlags( _oDeviceValue );
                    if( _Attr.OnOffline == Types.eOnOfflineIdx.ENOO_OFFLINE )
                    {
                        // Offline nothing is sent: the cached values set above are the whole
                        // result.
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        // Final is set before the writes are queued, so the finishing state
                        // handles the reply of the last transaction.
                        ChangeState( enumMethodState.enMsFinal );

                        if( bRIOPowerChanged )
                        {
                            // Queued first, so the radio power write precedes the country code
                            // write in the transaction queue.
                            AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_radio_power ), byNewRIOPower, true, false );
                        }

                        // The country code is written last, after any radio power change.
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_country_code ), _oDeviceValue, true );
                    }
                    break;

                #endregion

                #region don't write to device (custom handling with just writing to DDL attribute)

                // Handles attributes that are only stored locally: the value goes to the cached
                // attribute and nothing is sent to the device.
                case enumMethodState.enMsDontWriteToDevice:
                    bool bSuccess = true;

                    // Only the join shed time attribute given as a string is converted first.
                    // Other attributes, and non-string values for this one, are stored unchanged.
                    if( _Attr.AttrId == _iAttrId_join_shed_time && _oDeviceValue is string )
                    {
                        try
                        {
                            // TimeSpan.Parse accepts forms such as "00:01:30", which is 90 seconds
                            // or 900,000,000 ticks. The ticks are then converted to the
                            // attribute's time-value representation and replace _oDeviceValue.
                            this._oDeviceValue = CAttrVarValueTimeValue4.TicksToTimeValue( TimeSpan.Parse( _oDeviceValue.ToString() ).Ticks );
                        }
                        catch
                        {
                            // An unparsable string leaves the attribute unchanged, but the method
                            // still finishes normally and reports no error here.
                            bSuccess = false;
                        }
                    }

                    if( bSuccess )
                    {
                        _db.GetAttr( _Attr.AttrId, _Attr.OnOffline ).SetValueAndFlags( _oDeviceValue );
                    }
                    RunNewState(enumMethodState.enMsFinal);
                    break;

                #endregion

                #region write value: burst set X

                // Each burst start state picks burst set number _iCounter, from 0 to 9, and
                // chooses where the settings come from. All of these states continue in
                // enMsWriteBurstIndex, which does the actual work, so a new burst set needs only
                // another start state like this one.
                case enumMethodState.enMsWriteBurst0Start:

                    _iCounter = 0;
                    // False means the set's own values on the method attribute's side are used,
                    // and the user is told when bursting will be enabled.
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst1Start:

                    _iCounter = 1;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst2Start:

                    _iCounter = 2;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst3Start:

                    _iCounter = 3;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst4Start:

                    _iCounter = 4;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst5Start:

                    _iCounter = 5;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst6Start:

                    _iCounter = 6;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst7Start:

                    _iCounter = 7;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst8Start:

                    _iCounter = 8;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteBurst9Start:

                    _iCounter = 9;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;
                #endregion

                #region write value: burst set X offline

                // The offline variants select the same set numbers but set _bCopyOffline.
                // enMsWriteBurstIndex then reads the local control code at index 0, and the later
                // steps suppress their user dialogs.
                case enumMethodState.enMsWriteOfflineBurst0Start:

                    _iCounter = 0;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst1Start:

                    _iCounter = 1;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst2Start:

                    _iCounter = 2;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst3Start:

                    _iCounter = 3;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst4Start:

                    _iCounter = 4;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst5Start:

                    _iCounter = 5;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst6Start:

                    _iCounter = 6;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst7Start:

                    _iCounter = 7;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst8Start:

                    _iCounter = 8;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;

                case enumMethodState.enMsWriteOfflineBurst9Start:

                    _iCounter = 9;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteBurstIndex );

                    break;
                #endregion

                #region write value: burst set x

                // Starts the burst write. The target control code is remembered in _byControlCode,
                // and the device's burst control code is written as off first. The remaining
                // settings are therefore sent while bursting is off, and the remembered code is
                // written last, in enMsWriteBurstsWaitCmd104.
                case enumMethodState.enMsWriteBurstIndex:
                    CAttrVarValue oAttrValueNode = null;

                    // With _bCopyOffline the control code comes from the local variable at
                    // on/offline index 0. Otherwise it comes from the set's own attribute on the
                    // method attribute's side.
                    if( _bCopyOffline )
                    {
                        oAttrValueNode = _db.GetAttrVarValue( 0, _db.GetTLOId( enumTLO.var_burst_mode_control_code_local, _iCounter ) );
                        // The cast throws InvalidCastException if the attribute is not a
                        // CAttrVarValueEnum1, so the control code must keep that value class.
                        _byControlCode = ( (CAttrVarValueEnum1)oAttrValueNode ).GetValue();
                    }
                    else
                    {
                        oAttrValueNode = _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_burst_mode_control_code, _iCounter ) );
                        _byControlCode = ( (CAttrVarValueEnum1)oAttrValueNode ).GetValue();

                        // The warning appears only when the target code differs from the off
                        // value, and only on the non-copy path.
                        if( _byControlCode != (byte)_db.GetValue( enumTLO.en_burst_mode_control_code_off ) )
                        {
                            UserConfirm("Burst mode will be enabled, this process can take a minute.|de|Der Burst-Modus wird aktiviert; dieser Vorgang kann einige Minuten dauern.|fr|Le mode salves sera activé, ce processus peut durer une minute.|es|Se va a activar el Burst Mode, este proceso puede llevar unos minutos.|it|La modalità burst sarà attivata; questa procedura può richiedere qualche minuto.");
                        }
                    }

                    ChangeState(enumMethodState.enMsWriteBurstsWaitOff);

                    // The value written here is always the enumeration's off code, whatever the
                    // target code is; the target is sent at the end of the sequence.
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_mode_control_code, _iCounter ), (byte)_db.GetValue( enumTLO.en_burst_mode_control_code_off ), true );

                    break;

                // Runs after the off write. A failed off write ends the method before any other
                // setting is copied or sent.
                case enumMethodState.enMsWriteBurstsWaitOff:
                    if (!_bComSuccess)
                    {
                        RunNewState(enumMethodState.enMsFinal);
                        break;
                    }

                    bool bProcessOn = true;

                    // copy from offline to online
                    CopyOE( enumTLO.var_burst_extended_command_number, enumTLO.var_burst_extended_command_number_local, _iCounter );
                    // Eight device variable code slots, indexed 0 to 7, are copied for this burst
                    // set, with the set number as the second index.
                    for( int i = 0; i < 8; i++ )
                    {
                        CopyOE( enumTLO.var_burst_device_variable_code, enumTLO.var_burst_device_variable_code_local, i, _iCounter );
                    }
                    CopyOE( enumTLO.var_burst_min_period, enumTLO.var_burst_min_period_local, _iCounter );
                    CopyOE( enumTLO.var_burst_max_period, enumTLO.var_burst_max_period_local, _iCounter );
                    CopyOE( enumTLO.var_burst_trigger_mode, enumTLO.var_burst_trigger_mode_local, _iCounter );
                    CopyOE( enumTLO.var_burst_trigger_class, enumTLO.var_burst_trigger_class_local, _iCounter );
                    CopyOE( enumTLO.var_burst_trigger_unit_code, enumTLO.var_burst_trigger_unit_code_local, _iCounter );
                    CopyOE( enumTLO.var_burst_trigger_level, enumTLO.var_burst_trigger_level_local, _iCounter );

                    // Decides from the remembered target code whether bursting is to be enabled.
                    // If the target is off, the method ends after the copies and the device stays
                    // switched off.
                    bProcessOn = (_byControlCode != (byte)_db.GetValue( enumTLO.en_burst_mode_control_code_off ));
                    // The sub-device index is copied in both cases, after the decision.
                    CopyOE( enumTLO.var_burst_sub_device_index, enumTLO.var_burst_sub_device_index_local, _iCounter );

                    if( bProcessOn )
                    {
                        ChangeState(enumMethodState.enMsWriteBurstsWaitCmd102);

                        CAttrVarValue oAttrValueCmdNumber;
                        // The source mirrors enMsWriteBurstIndex: the local value at index 0 for
                        // an offline copy, and the set's own value otherwise.
                        if( _bCopyOffline )
                        {
                            oAttrValueCmdNumber = _db.GetAttrVarValue( 0, _db.GetTLOId( enumTLO.var_burst_sub_device_index_local, _iCounter ) );
                        }
                        else
                        {
                            oAttrValueCmdNumber = _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_burst_sub_device_index, _iCounter ) );
                        }

                        // The sub-device index is a two-byte enumeration, so the cast requires a
                        // CAttrVarValueEnum2 and yields a ushort.
                        ushort wSubDeviceIndex = ( (CAttrVarValueEnum2)oAttrValueCmdNumber ).GetValue();

                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_sub_device_index, _iCounter ), wSubDeviceIndex, true );
                    }
                    else
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;

                // Reply to the sub-device index write. Response code 9 is reported as an invalid
                // device index, but not during an offline copy, and any failure ends the method.
                case enumMethodState.enMsWriteBurstsWaitCmd102:
                    if( !_bComSuccess )
                    {
                        if( _byResponseCode == 9 && !_bCopyOffline )
                        {
                            UserConfirm("The selected Device Index is not valid|de|Ausgewälter Geräteindex ist ungültig|fr|L´index de l´appareil sélectionné n´est pas valide|es|El index del aparato selectionado no es valido|it|L'indice del dispositivo selezionato non è valido");
                        }

                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsWriteBurstsWaitCmd108 );

                        // The extended command number is always read from the local variable at
                        // the online index, whatever _bCopyOffline says.
                        CAttrVarValue oAttrValueCmdNumber = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_burst_extended_command_number_local, _iCounter ) );

                        ushort uiDevType = 0;

                        // The attribute may be backed by an unsigned or an enumerated two-byte
                        // value, so both classes are accepted. Any other type fails the second
                        // cast with InvalidCastException.
                        if( oAttrValueCmdNumber is CAttrVarValueUInt2 )
                        {
                            uiDevType = ( (CAttrVarValueUInt2)oAttrValueCmdNumber ).GetValue();
                        }
                        else
                        {
                            uiDevType = ( (CAttrVarValueEnum2)oAttrValueCmdNumber ).GetValue();
                        }

                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_extended_command_number, _iCounter ), uiDevType, true );
                    }
                    break;

                // Reply to the extended command number write. Only device variable code slot 0 is
                // sent in this step, read from the local variable at the online index.
                case enumMethodState.enMsWriteBurstsWaitCmd108:
                    if( !_bComSuccess )
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsWriteBurstsWaitCmd107 );
                        CAttrVarValue oAttrValueCmdNumber = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_burst_device_variable_code_local, 0, _iCounter ) );
                        byte byCmdNumber = ( (CAttrVarValueEnum1)oAttrValueCmdNumber ).GetValue();
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_device_variable_code, 0, _iCounter ), byCmdNumber, true );
                    }
                    break;

                // Reply to the device variable code write; the next step sends the maximum burst
                // period.
                case enumMethodState.enMsWriteBurstsWaitCmd107:
                    if(!_bComSuccess)
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsWriteBurstsWaitCmd103 );
                        CAttrVarValue oAttrAValueMaxPeriod = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_burst_max_period_local, _iCounter ) );
                        // GetValueParts yields the maximum period as a long, and that long is the
                        // value handed to the transaction.
                        long lPeriod = 0;
                        ( (CAttrVarValueTimeValue4)oAttrAValueMaxPeriod ).GetValueParts( out lPeriod );
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_max_period, _iCounter ), lPeriod, true );
                    }
                    break;

                // Reply to the period write. A failure ends the method; a success continues with
                // the trigger level.
                case enumMethodState.enMsWriteBurstsWaitCmd103:
                    if(!_bComSuccess)
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        // Response code 8 on a successful reply only produces the adjustment
                        // notice, shown outside an offline copy, and the sequence then continues
                        // normally.
                        if( _byResponseCode == 8 && !_bCopyOffline)
                        {
                            UserConfirm("Update times out of limits: Update times are adjusted to the nearest values automatically|de|Messzyklen liegen außerhalb der zulässigen Grenzwerte: Messzyklen werden automatisch an die nächsten Werte angepasst.|fr|Temps de mise à jour hors limites : les temps de mise à jour sont réglés automatiquement aux valeurs les plus proches|es|Tiempos de actualización excedidos: Los tiempos de actualización se ajustan automáticamente a los valores más próximos|it|Cicli di misura oltre le soglie consentite: cicli di misura regolati automaticamente sui valori successivi");
                        }
                        ChangeState( enumMethodState.enMsWriteBurstsWaitCmd104 );
                        CAttrVarValue oAttrAValueTrigger = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_burst_trigger_level_local, _iCounter ) );
                        // The trigger level must be a CAttrVarValueReal4 and is sent as a float.
                        float fTrigger = ( (CAttrVarValueReal4)oAttrAValueTrigger ).GetValue();
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_trigger_level, _iCounter ), fTrigger, true );
                    }
                    break;

                // Reply to the trigger level write. On failure, response codes 3, 4 and 6 and two
                // further codes held in constants each select a message, except during an offline
                // copy, and the method then ends. On success the remembered target control code is
                // written, which re-enables bursting.
                case enumMethodState.enMsWriteBurstsWaitCmd104:
                    if(!_bComSuccess)
                    {
                        if( !_bCopyOffline )
                        {
                            if( _byResponseCode == 3 )
                            {
                                UserConfirm("The value for Trigger Level is too large: Insert valid Trigger Level value|de|Der Wert für den Triggerpegel ist zu hoch: Bitte geben Sie einen gültigen Wert für den Triggerpegel ein.|fr|La valeur du niveau de déclenchement est trop grande : introduire une valeur du niveau de déclenchement valable|es|El valor para la activación de nivel es demasiado grande: inserte un valor válido|it|Il valore del livello di trigger è troppo alto: Inserire un valore del livello di trigger valido");
                            }

                            if( _byResponseCode == 4 )
                            {
                                UserConfirm("The value for Trigger Level is too small: Insert valid Trigger Level value|de|Der Wert für den Triggerpegel ist zu niedrig: Bitte geben Sie einen gültigen Wert für den Triggerpegel ein.|fr|La valeur du niveau de déclenchement est trop petite : introduire une valeur du niveau de déclenchement valable|es|El valor para la activación de nivel es demasiado pequeño: inserte un valor válido|it|Il valore del livello di trigger è troppo piccolo: inserire un valore del livello di trigger valido");
                            }

                            if( _byResponseCode == 6 )
                            {
                                UserConfirm("Device Variable 0 not specified|de|Gerätevariable 0 nicht spezifiziert|fr|Variable d'appareil 0 non spécifiée|es|Variable 0 del equipo no especificada|it|Variabile 0 del dispositivo non specificata");
                            }

                            if( _byResponseCode == _ciProgressPercentResetTimeOut )
                            {
                                UserConfirm("The value for Device Variable Class is not valid. Select valid Device Variable Class value|de|Der Wert für die Klasse der Gerätevariablen ist ungültig. Bitte wählen Sie einen gültigen Wert für die Klasse der Gerätevariablen aus.|fr|La valeur pour la classe de variables d'appareil est incorrecte. Sélectionner une valeur correcte pour la classe de variables d'appareil|es|El valor para la clase de variables de equipo no es válido. Seleccione un valor de clase de variables de equipo válido |it|Il valore per la classe della variabile del dispositivo non è valido. Selezionare un valore valido per la classe della variabile del dispositivo");
                            }

                            if( _byResponseCode == _ciProgressPercentTransferBlockStart )
                            {
                                UserConfirm("The value for Unit Code is not valid. Select valid Unit Code value|de|Der Wert für den Einheitencode ist ungültig. Bitte wählen Sie einen gültigen Wert für den Einheitencode aus.|fr|La valeur pour le code d'unité n'est pas correcte. Sélectionner une valeur correcte pour le code d'unité|es|El valor del código de unidad no es válido. Seleccione un valor de código de unidad válido|it|Il valore per il codice dell'unità non è valido. Selezionare un valore valido per il codice dell'unità");
                            }
                        }
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsWriteBurstsWaitCmd109 );

                        // _byControlCode still holds the value read in enMsWriteBurstIndex,
                        // because nothing in between changes it.
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_mode_control_code, _iCounter ), _byControlCode, true );
                    }
                    break;

                // Final check of the control code write. This step tests _byResponseCode instead
                // of _bComSuccess, so any non-zero code, even one that came with a successful
                // reply, takes the error branch.
                case enumMethodState.enMsWriteBurstsWaitCmd109:
                    if( _byResponseCode != 0 )
                    {
                        if( !_bCopyOffline )
                        {
                            // Code 9 gets its own message, and other codes get the generic
                            // communication error text; both are suppressed during an offline
                            // copy.
                            if( _byResponseCode == 9 )
                            {
                                UserConfirm("Either the Adapter isn't joined to a network or the Burst period is too short!|de|Entweder besteht keine Verbindung vom Adapter zum Netzwerk, oder der Burst-Intervall ist zu kurz!|fr|L'adaptateur n'est pas joint à un réseau ou la période de salves est trop courte !|es|El adaptador no está conectado a una red o el periodo Burst es demasiado corto.|it|L'adattatore non è collegato alla rete o l'intervallo burst è troppo breve!");
                            }
                            else
                            {
                                UserConfirmComError("Enable Burst:|de|Burst aktivieren: |fr|Activer salves : |es|Activar Burst: |it|Attiva burst: ");
                            }
                        }
                        // After an error, the control code is read back so that the cache shows
                        // what the device really holds. The reply to that read is handled by
                        // enMsFinal.
                        ChangeState(enumMethodState.enMsFinal);
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_burst_mode_control_code, _iCounter ), null, false );
                    }
                    else
                    {
                        // A zero response code means the control code was accepted, and the method
                        // finishes without further traffic.
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;

                #endregion

                #region write value: event set X

                // Event sets 0 to 4 follow the burst pattern: each start state sets the set number
                // and the value source, and enMsWriteEventIndex does the work.
                case enumMethodState.enMsWriteEvent0Start:

                    _iCounter = 0;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteEvent1Start:

                    _iCounter = 1;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteEvent2Start:

                    _iCounter = 2;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteEvent3Start:

                    _iCounter = 3;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteEvent4Start:

                    _iCounter = 4;
                    _bCopyOffline = false;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;
                #endregion

                #region write value: event set X offline

                // The offline variants read the local control code at index 0 and suppress the
                // user dialogs in the later event steps.
                case enumMethodState.enMsWriteOfflineEvent0Start:

                    _iCounter = 0;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteOfflineEvent1Start:

                    _iCounter = 1;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteOfflineEvent2Start:

                    _iCounter = 2;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteOfflineEvent3Start:

                    _iCounter = 3;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;

                case enumMethodState.enMsWriteOfflineEvent4Start:

                    _iCounter = 4;
                    _bCopyOffline = true;
                    RunNewState( enumMethodState.enMsWriteEventIndex );

                    break;
                #endregion

                #region write value: event set x

                // Mirrors enMsWriteBurstIndex for event notification. It remembers the target
                // control code, warns if events will be enabled, and first writes the off code.
                case enumMethodState.enMsWriteEventIndex:
                    // oAttrValueNode is the variable declared in the burst case; it is only reset
                    // here.
                    oAttrValueNode = null;

                    if( _bCopyOffline )
                    {
                        oAttrValueNode = _db.GetAttrVarValue( 0, _db.GetTLOId( enumTLO.var_event_notification_control_code_local, _iCounter ) );
                        _byControlCode = ( (CAttrVarValueEnum1)oAttrValueNode ).GetValue();
                    }
                    else
                    {
                        oAttrValueNode = _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_event_notification_control_code, _iCounter ) );
                        _byControlCode = ( (CAttrVarValueEnum1)oAttrValueNode ).GetValue();

                        if( _byControlCode != (byte)_db.GetValue( enumTLO.en_event_notification_control_code_off ) )
                        {
                            UserConfirm("Event mode will be enabled, this process can take a minute.|de|Der Ereignismodus wird aktiviert; dieser Vorgang kann einige Minuten dauern.|fr|Le mode événement sera activé, ce processus peut durer une minute.|es|Se va a activar el modo de eventos, este proceso puede llevar unos minutos.|it|La modalità di evento sarà attivata; questa procedura può richiedere qualche minuto.");
                        }
                    }

                    // The off write's reply is handled by enMsWriteEventsWaitOff, which copies the
                    // settings.
                    ChangeState(enumMethodState.enMsWriteEventsWaitOff);

                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_event_notification_control_code, _iCounter ), (byte)_db.GetValue( enumTLO.en_event_notification_control_code_off ), true );

                    break;

                // Reply to the event off write. A failed write ends the method without copying
                // anything.
                case enumMethodState.enMsWriteEventsWaitOff:
                    if (!_bComSuccess)
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        // bProcessOn is the variable declared in enMsWriteBurstsWaitOff; only the
                        // assignment is here.
                        bProcessOn = true;

                        // copy from offline to online
                        CopyOE( enumTLO.var_event_mask_device_status, enumTLO.var_event_mask_device_status_local, _iCounter );
                        // Seventeen device-specific status masks, indexes 0 to 16, are copied for
                        // this set. The loop that follows copies four standardized status masks,
                        // indexes 0 to 3.
                        for( int i = 0; i < 17; i++ )
                        {
                            CopyOE( enumTLO.var_event_mask_device_specific_status, enumTLO.var_event_mask_device_specific_status_local, i, _iCounter );
                        }
                        for( int p = 0; p < 4; p++ )
                        {
                            CopyOE( enumTLO.var_event_mask_standardized_status, enumTLO.var_event_mask_standardized_status_local, p, _iCounter );
                        }
                        CopyOE( enumTLO.var_event_mask_extended_device_status, enumTLO.var_event_mask_extended_device_status_local, _iCounter );
                        CopyOE( enumTLO.var_event_mask_device_operating_mode, enumTLO.var_event_mask_device_operating_mode_local, _iCounter );
                        CopyOE( enumTLO.var_event_mask_analog_channel_saturated, enumTLO.var_event_mask_analog_channel_saturated_local, _iCounter );
                        CopyOE( enumTLO.var_event_mask_analog_channel_fixed, enumTLO.var_event_mask_analog_channel_fixed_local, _iCounter );
                        CopyOE( enumTLO.var_event_notification_retry_time, enumTLO.var_event_notification_retry_time_local, _iCounter );
                        CopyOE( enumTLO.var_event_maximum_update_time, enumTLO.var_event_maximum_update_time_local, _iCounter );
                        CopyOE( enumTLO.var_event_debounce_interval, enumTLO.var_event_debounce_interval_local, _iCounter );

                        bProcessOn = ( _byControlCode != (byte)_db.GetValue( enumTLO.en_event_notification_control_code_off ) );
                        CopyOE( enumTLO.var_event_sub_device_index, enumTLO.var_event_sub_device_index_local, _iCounter );

                        // Unlike the burst path, this step also stops after the copies when the
                        // method attribute is offline. No further write is queued then, even when
                        // events are meant to be enabled.
                        if( !bProcessOn || _Attr.OnOffline == Types.eOnOfflineIdx.ENOO_OFFLINE )
                        {
                            RunNewState(enumMethodState.enMsFinal);
                        }
                        else
                        {
                            ChangeState( enumMethodState.enMsWriteEventsWaitCmd102 );

                            CAttrVarValue oAttrValueCmdNumber;

                            if( _bCopyOffline )
                            {
                                oAttrValueCmdNumber = _db.GetAttrVarValue( 0, _db.GetTLOId( enumTLO.var_event_sub_device_index_local, _iCounter ) );
                            }
                            else
                            {
                                oAttrValueCmdNumber = _db.GetAttrVarValue( _Attr.OnOffline, _db.GetTLOId( enumTLO.var_event_sub_device_index, _iCounter ) );
                            }

                            // The event sub-device index is a two-byte enumeration and needs a
                            // CAttrVarValueEnum2.
                            ushort wSubDeviceIndex = ( (CAttrVarValueEnum2)oAttrValueCmdNumber ).GetValue();

                            AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_event_sub_device_index, _iCounter ), wSubDeviceIndex, true );
                        }
                    }
                    break;

                // Reply to the event sub-device index write. Code 9 is shown as an invalid device
                // index outside an offline copy, and any failure ends the method.
                case enumMethodState.enMsWriteEventsWaitCmd102:
                    if( !_bComSuccess )
                    {
                        if( _byResponseCode == 9 && !_bCopyOffline )
                        {
                            UserConfirm("The selected Device Index is not valid|de|Ausgewälter Geräteindex ist ungültig|fr|L´index de l´appareil sélectionné n´est pas valide|es|El index del aparato selectionado no es valido|it|L'indice del dispositivo selezionato non è valido");
                        }

                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsWriteEventsWaitCmd116 );

                        // The operating mode mask is read from the local variable at the online
                        // index and cast to IAttrValueUnsignedInteger1, so any value class
                        // implementing that interface is accepted.
                        CAttrVarValue oAttrValueMask = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_event_mask_device_operating_mode_local, _iCounter ) );

                        byte DeviceOperatingModeMask = ( (Types.IAttrValueUnsignedInteger1)oAttrValueMask ).GetValue();

                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_event_mask_device_operating_mode, _iCounter ), DeviceOperatingModeMask, true );
                    }
                    break;

                // Reply to the operating mode mask write. The next value sent is the notification
                // retry time, as a long from GetValueParts.
                case enumMethodState.enMsWriteEventsWaitCmd116:
                    if (!_bComSuccess)
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsWriteEventsWaitCmd117 );

                        CAttrVarValue oAttrAValueRetryTime = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_event_notification_retry_time_local, _iCounter ) );
                        long lRetryTime = 0;
                        ( (CAttrVarValueTimeValue4)oAttrAValueRetryTime ).GetValueParts( out lRetryTime );

                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_event_notification_retry_time, _iCounter ), lRetryTime, true );
                    }
                    break;

                // Reply to the retry time write. Code 8 on a successful reply only shows the
                // adjustment notice outside an offline copy, and then the remembered control code
                // is written to enable events.
                case enumMethodState.enMsWriteEventsWaitCmd117:
                    if( !_bComSuccess )
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        if( _byResponseCode == 8 && !_bCopyOffline)
                        {
                            UserConfirm("Update times out of limits: Update times are adjusted to the nearest values automatically|de|Messzyklen liegen außerhalb der zulässigen Grenzwerte: Messzyklen werden automatisch an die nächsten Werte angepasst.|fr|Temps de mise à jour hors limites : les temps de mise à jour sont réglés automatiquement aux valeurs les plus proches|es|Tiempos de actualización excedidos: Los tiempos de actualización se ajustan automáticamente a los valores más próximos|it|Cicli di misura oltre le soglie consentite: cicli di misura regolati automaticamente sui valori successivi");
                        }
                        ChangeState( enumMethodState.enMsWriteEventsWaitCmd118 );
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_event_notification_control_code, _iCounter ), _byControlCode, true );
                    }
                    break;

                // As in the burst path, any non-zero response code counts as an error here. Unlike
                // the burst path, the message is shown even during an offline copy, and the value
                // read back afterwards is the event maximum update time.
                case enumMethodState.enMsWriteEventsWaitCmd118:
                    if( _byResponseCode != 0 )
                    {
                        UserConfirmComError("Enable Event:|de|Ereignis aktivieren: |fr|Activer événement : |es|Activar evento: |it|Attiva evento: ");

                        ChangeState(enumMethodState.enMsFinal);
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_event_maximum_update_time, _iCounter ), null, false );
                    }
                    else
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;

                #endregion

                #region trim loop current

                // Zero trim. The three dialogs are joined with &&, so they appear one after
                // another and the first false answer skips the rest. A false answer goes to
                // enMsTrimFin, which still tells the user that the loop may return to automatic
                // control.
                case enumMethodState.enMsTrimZeroStart:
                    if( UserExclamation("Loop should be removed from automatic control.|de|Der Messkreis sollte aus der automatischen Steuerung entfernt werden.|fr|La boucle devrait être supprimée de la régulation automatique.|es|El lazo se debe sacar del control automático.|it|Il circuito di misura dovrebbe essere rimosso dal controllo automatico.") &&
                        UserMessage("Set field device output to 4 mA|de|Setzen Sie den Ausgang des Feldgerätes auf 4 mA.|fr|Régler la sortie de l'appareil de terrain à 4 mA|es|Establecer la salida del equipo de campo a 4 mA|it|Imposta l'uscita del dispositivo su 4 mA") &&
                        UserQuery("Is field device set to simulate 4 mA?|de|Ist das Feldgerät dafür eingerichtet, 4 mA zu simulieren?|fr|L'appareil de terrain est-il configuré pour simuler 4 mA ?|es|¿El equipo de campo tiene configurada una corriente de simulación de 4 mA?|it|L'uscita del dispositivo è impostata su 4 mA?") )
                    {
                        ChangeState(enumMethodState.enMsTrimZeroWaitRead);
                        // Reads the loop current mode before anything is changed. The reply is
                        // handled in enMsTrimZeroWaitRead.
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_loop_current_mode ), null, false );
                    }
                    else
                    {
                        RunNewState(enumMethodState.enMsTrimFin);
                    }
                    break;

                case enumMethodState.enMsTrimZeroWaitRead:
                    if( !_bComSuccess )
                    {
                        // A failed mode read aborts the trim with the communication error and ends
                        // through enMsTrimFin.
                        UserConfirmComError("Aborting trim method due to last error:|de|Abgleichmethode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode de réglage en raison de la dernière erreur :|es|Cancelando el método de ajuste debido al último error:|it|Metodo di regolazione annullato a causa dell'ultimo errore:");
                        RunNewState(enumMethodState.enMsTrimFin);
                    }
                    else
                    {
                        CAttrVarValue oAttrValueLoopMode = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_loop_current_mode ) );
                        byte byLoopMode = ( oAttrValueLoopMode as CAttrVarValueEnum1 ).GetValue();
                        // Mode 0 is first switched to 1 with a write. Any other mode goes straight
                        // on without a transaction, and then _bComSuccess still holds the
                        // successful read result. For example, mode 0 leads to a write of 1 and
                        // enMsTrimZeroEnabled handles its reply; mode 1 leads to
                        // enMsTrimZeroEnabled running at once.
                        if( byLoopMode == 0 )
                        {
                            ChangeState(enumMethodState.enMsTrimZeroEnabled);
                            AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_loop_current_mode ), (byte)1, true );
                        }
                        else
                        {
                            RunNewState( enumMethodState.enMsTrimZeroEnabled );
                        }
                    }
                    break;

                case enumMethodState.enMsTrimZeroEnabled:
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Aborting trim method due to last error:|de|Abgleichmethode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode de réglage en raison de la dernière erreur :|es|Cancelando el método de ajuste debido al último error:|it|Metodo di regolazione annullato a causa dell'ultimo errore:");
                        RunNewState(enumMethodState.enMsTrimFin);
                    }
                    else
                    {
                        CAttrVarValue oAttrValue = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_trim_loop_current_zero ) );
                        ChangeState(enumMethodState.enMsTrimWaitWrite);
                        // The zero trim writes the fixed value 4 (as a float, matching the 4 mA
                        // the user was asked to simulate). The reply goes to enMsTrimWaitWrite.
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_trim_loop_current_zero ), 4f, true );
                    }
                    break;

                // Gain trim: the same dialog, mode check and write sequence as the zero trim, with
                // 20 mA instead of 4 mA.
                case enumMethodState.enMsTrimGainStart:
                    if( UserExclamation("Loop should be removed from automatic control.|de|Der Messkreis sollte aus der automatischen Steuerung entfernt werden.|fr|La boucle devrait être supprimée de la régulation automatique.|es|El lazo se debe sacar del control automático.|it|Il circuito di misura dovrebbe essere rimosso dal controllo automatico.") &&
                        UserMessage("Set field device output to 20 mA|de|Setzen Sie den Ausgang des Feldgerätes auf 20 mA.|fr|Régler la sortie de l'appareil de terrain à 20 mA|es|Establecer la salida del equipo de campo a 20 mA|it|Imposta l'uscita del dispositivo su 20 mA") &&
                        UserQuery("Is field device set to simulate 20 mA?|de|Ist das Feldgerät dafür eingerichtet, 20 mA zu simulieren?|fr|L'appareil de terrain est-il configuré pour simuler 20 mA ?|es|¿El equipo de campo tiene configurada una corriente de simulación de 20 mA?|it|L'uscita del dispositivo è impostata su 20 mA?") )
                    {
                        ChangeState(enumMethodState.enMsTrimGainWaitRead);
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_loop_current_mode ), null, false );
                    }
                    else
                    {
                        RunNewState(enumMethodState.enMsTrimFin);
                    }
                    break;

                case enumMethodState.enMsTrimGainWaitRead:
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Aborting trim method due to last error:|de|Abgleichmethode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode de réglage en raison de la dernière erreur :|es|Cancelando el método de ajuste debido al último error:|it|Metodo di regolazione annullato a causa dell'ultimo errore:");
                        RunNewState(enumMethodState.enMsTrimFin);
                    }
                    else
                    {
                        CAttrVarValue oAttrValueLoopMode = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_loop_current_mode ) );
                        byte byLoopMode = ( oAttrValueLoopMode as CAttrVarValueEnum1 ).GetValue();
                        // As for the zero trim, mode 0 is written to 1 before trimming, and any
                        // other mode continues at once.
                        if( byLoopMode == 0 )
                        {
                            ChangeState(enumMethodState.enMsTrimGainEnabled);
                            AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_loop_current_mode ), (byte)1, true );

                        }
                        else
                        {
                            RunNewState( enumMethodState.enMsTrimGainEnabled );
                        }
                    }
                    break;

                case enumMethodState.enMsTrimGainEnabled:
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Aborting trim method due to last error:|de|Abgleichmethode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode de réglage en raison de la dernière erreur :|es|Cancelando el método de ajuste debido al último error:|it|Metodo di regolazione annullato a causa dell'ultimo errore:");

                        RunNewState(enumMethodState.enMsTrimFin);
                    }
                    else
                    {
                        CAttrVarValue oAttrValue = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_trim_loop_current_gain ) );
                        ChangeState(enumMethodState.enMsTrimWaitWrite);
                        // The gain trim sends the constant _cfTrimLoopGain instead of a literal
                        // value.
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_trim_loop_current_gain ), _cfTrimLoopGain, true );
                    }
                    break;

                // Both trims meet here. A success and a failure each show their message, and then
                // both go to enMsTrimFin.
                case enumMethodState.enMsTrimWaitWrite:
                    if( _bComSuccess )
                    {
                        UserConfirm("Trim succeeded|de|Abgleich erfolgreich|fr|Réglage réussi|es|Se han efectuado algunos ajustes|it|Regolazione eseguita con successo");
                    }
                    else
                    {
                        UserConfirmComError("Aborting trim method due to last error:|de|Abgleichmethode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode de réglage en raison de la dernière erreur :|es|Cancelando el método de ajuste debido al último error:|it|Metodo di regolazione annullato a causa dell'ultimo errore:");
                    }
                    RunNewState(enumMethodState.enMsTrimFin);
                    break;

                // Shown on every exit from the trim sequence, including an early refusal and
                // communication errors, and then the method finishes.
                case enumMethodState.enMsTrimFin:
                    UserConfirm("Loop may be returned to automatic control|de|Der Messkreis kann wieder in die automatische Steuerung aufgenommen werden.|fr|La boucle peut être réintégrée dans la régulation automatique|es|El lazo debería volver al control automático|it|Il circuito di misura può tornare al controllo automatico");

                    RunNewState(enumMethodState.enMsFinal);
                    break;

                #endregion

                #region read/write linearization table

                #region LinTab

                // The confirmation is asked only when the running method is the lintable-read
                // attribute. Other attributes that enter this state read the table without asking.
                case enumMethodState.enMsLinTabReadStart:
                    if( _Attr.AttrId == _iAttrId_method_lintable_read && 
                        !UserQuery("Read linearization table from device now?|de|Soll die Linearisierungstabelle jetzt aus dem Gerät ausgelesen werden?|fr|Lire la table de linéarisation depuis l'appareil maintenant ?|es|¿Leer la tabla de linearización del equipo en este momento?|it|Richiamare adesso la tabella di linearizzazione dal dispositivo?") )
                    {
                        RunNewState(enumMethodState.enMsFinal);
                        break;
                    }

                    _Progress.Start("Read linearization table from device|de|Linearisierungstabelle aus dem Gerät auslesen|fr|Lire la table de linéarisation depuis l'appareil|es|Leer la tabla de linearización del equipo |it|Richiama tabella di linearizzazione dal dispositivo");
                    // The progress range is split into 32 steps, one for each table row.
                    _Progress.RangeStart( 0, 100, 32 );

                    // _iCounter is the row index, from 0 to 31; it indexes LinTabX.
                    _iCounter = 0;
                    ChangeState( enumMethodState.enMsLinTabReadRow );
                    // Row 0 is read first. The third argument is false in the read states and true
                    // in the write states.
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, false );
                    break;

                case enumMethodState.enMsLinTabReadRow:
                    // A failed row does not end the read by itself. The user sees the
                    // communication error, and when UserMessage returns true reading continues
                    // with the next row; only a false answer ends the read.
                    if (!_bComSuccess && !UserMessage(MergeLangs("Communication error:|de|Kommunikationsfehler:|fr|Erreur de communication :|es|Error en la comunicación:|it|Errore di comunicazione:", ComErrorText())))
                    {
                        _Progress.Stop();
                        RunNewState(enumMethodState.enMsFinal);

                        break;
                    }

                    // Pre-increment: after row 31 the counter becomes 32 and the loop ends, so
                    // exactly 32 rows are requested. For example, after row 0 completes, _iCounter
                    // becomes 1 and row 1 is queued.
                    if( ( ++_iCounter ) < 32 )
                    {
                        _Progress.RangeStep();

                        ChangeState( enumMethodState.enMsLinTabReadRow );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, false );
                    }
                    else
                    {
                        _Progress.Stop();
                        RunNewState( enumMethodState.enMsFinal );
                    }
                    break;

                #endregion

                #region UDL

                // The UDL variant reads the same 32 rows without a dialog or progress display.
                case enumMethodState.enMsLinTabReadStartUDL:
                    _iCounter = 0;
                    ChangeState( enumMethodState.enMsLinTabReadRowUDL );
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, false );
                    break;

                case enumMethodState.enMsLinTabReadRowUDL:
                    // if val didn't read => goto end
                    if( !_bComSuccess )
                    {
                        // It stops at the first failed row, so the later rows are not read in this
                        // run.
                        RunNewState(enumMethodState.enMsFinal);

                        break;
                    }

                    if( ( ++_iCounter ) < 32 )
                    {
                        ChangeState( enumMethodState.enMsLinTabReadRowUDL );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, false );
                    }
                    else
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;

                #endregion UDL

                // Writing always asks for confirmation, whichever attribute started it, unlike the
                // read path.
                case enumMethodState.enMsLinTabWriteStart:
                    if( !UserQuery("Write linearization table to device now?|de|Soll die Linearisierungstabelle jetzt zum Gerät geschrieben werden?|fr|Ecrire la table de linéarisation dans l'appareil maintenant ?|es|¿Escribir la tabla de linearización en el equipo en este momento?|it|Scrivere adesso la tabella di linearizzazione nel dispositivo?") )
                    {
                        RunNewState(enumMethodState.enMsFinal);

                        break;
                    }

                    _Progress.Start("Write linearization table to device|de|Linearisierungstabelle zum Gerät schreiben|fr|Ecrire la table de linéarisation dans l'appareil|es|Escribir la tabla de linearización en el equipo |it|Scrivi tabella di linearizzazione nel dispositivo");
                    // One progress step per row, 32 in total, as for reading.
                    _Progress.RangeStart( 0, 100, 32 );

                    _iCounter = 0;
                    ChangeState( enumMethodState.enMsLinTabWriteRow );
                    // Row 0 is written first, and each reply triggers the write of the next row.
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, true );
                    break;

                case enumMethodState.enMsLinTabWriteRow:
                    // As when reading, the user may continue past a failed row by answering the
                    // message with true.
                    if (!_bComSuccess && !UserMessage(MergeLangs("Communication error:|de|Kommunikationsfehler:|fr|Erreur de communication :|es|Error en la comunicación:|it|Errore di comunicazione:", ComErrorText())))
                    {
                        _Progress.Stop();
                        RunNewState(enumMethodState.enMsFinal);

                        break;
                    }

                    // Pre-increment again: the rows written are 0 to 31, and then the progress
                    // display stops and the method finishes.
                    if( ( ++_iCounter ) < 32 )
                    {
                        _Progress.RangeStep();

                        ChangeState( enumMethodState.enMsLinTabWriteRow );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, true );
                    }
                    else
                    {
                        _Progress.Stop();
                        RunNewState( enumMethodState.enMsFinal );
                    }
                    break;

                #region UDL

                // The UDL write is the silent counterpart: no confirmation, no progress display,
                // and a stop at the first failure.
                case enumMethodState.enMsLinTabWriteStartUDL:
                    _iCounter = 0;
                        ChangeState( enumMethodState.enMsLinTabWriteRowUDL );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, true );
                    break;

                case enumMethodState.enMsLinTabWriteRowUDL:
                        if( !_bComSuccess )
                        {
                            RunNewState(enumMethodState.enMsFinal);

                            break;
                        }

                        // The rows written are 0 to 31; the reply to row 31 ends the method.
                        if( ( ++_iCounter ) < 32 )
                        {
                            ChangeState( enumMethodState.enMsLinTabWriteRowUDL );
                            AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.LinTabX, _iCounter ), null, true );
                        }
                        else
                        {
                            RunNewState(enumMethodState.enMsFinal);
                        }

                        break;

                #endregion UDL

                #endregion read/write linearization table

                #region startup voltage

                // Works out adapter values from the devices behind the adapter. The device count
                // is read, each device's type codes are looked up in an INI database, and the
                // results are merged into _dtMaxValues before being written.
                case enumMethodState.enMsStartupVoltageStart:
                    _Progress.Start("Wait until device list is read...|de|Bitte warten Sie, bis die Geräteliste gelesen wurde...|fr|Attendre que la liste d'appareils soit lue...|es|Espere hasta que se haya leído toda la lista de equipos...|it|Attendi la lettura dell'elenco dei dispositivi...");

                    // The INI database is created on the first run only and kept in the field for
                    // later runs. It is read from quavofenconfig.ini under the data path of the
                    // SDK manager's DD information.
                    if( _IniFileDataBase == null )
                    {
                        _IniFileDataBase = new IniFile.CIniFileDataBase( _db.SDKManager.DDInformation.DataPath + Path.DirectorySeparatorChar + "quavofenconfig.ini" );
                    }
                    // The accumulator starts as a device type built from the minimum-value entry.
                    // Each known device is later merged into it with CalcMaxValues.
                    _dtMaxValues = new IniFile.CIniFileDeviceType( _IniFileDataBase.MinValueDeviceType );

                    ChangeState( enumMethodState.enMsStartupVoltageWaitReadNumDevs );
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_number_of_devices_detected ), null, false );
                    break;

                case enumMethodState.enMsStartupVoltageWaitReadNumDevs:
                    // A failed count read ends through enMsStartupVoltageFin, which stops the
                    // progress display.
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                        RunNewState(enumMethodState.enMsStartupVoltageFin);
                    }
                    else
                    {
                        CAttrVarValue oAttrValue = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_number_of_devices_detected ) );
                        // The device count becomes the poll counter, and devices are then polled
                        // from index N down to 1.
                        _iCounter = ( (CAttrVarValueUInt2)oAttrValue ).GetValue();

                        // With no detected devices, the minimum values are written instead of
                        // merged ones.
                        if (_iCounter <= 0)
                        {
                            IniFile.CIniFileDeviceType dtMin = new IniFile.CIniFileDeviceType( _IniFileDataBase.MinValueDeviceType );
                            if (dtMin != null)
                            {
                                StartupVoltageWriteValuesIntoAdapter( "No device detected. Write minimum values.|de|Es wurde kein Gerät erkannt. Schreiben Sie die Mindestwerte.|fr|Aucun appareil détecté. Ecrire les valeurs minimum.|es|No se detecta ningún equipo. Escribir los valores mínimos.|it|Non è stato rilevato alcun dispositivo. Scrivere i valori minimi.", dtMin );
                            }
                            else
                            {
                                UserConfirm("No device detected. Missing minimum values.|de|Es wurde kein Gerät erkannt. Die Mindestwerte fehlen.|fr|Aucun appareil détecté. Valeurs minimum manquantes.|es|No se detecta ningún equipo. Faltan los valores mínimos.|it|Non è stato rilevato alcun dispositivo. Mancano i valori minimi.");

                                RunNewState(enumMethodState.enMsStartupVoltageFin);
                            }
                        }
                        else
                        {
                            // Stays true until a device's type codes are not found in the
                            // database.
                            _bAllDevicesKnown = true;
                            // One progress step is made per detected device.
                            _Progress.RangeStart(0, 100, _iCounter);

                            ChangeState( enumMethodState.enMsStartupVoltagePollDevices );
                            // The short tag of the highest index is read first; its reply arrives
                            // in enMsStartupVoltagePollDevices.
                            AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_sub_device_short_tag, _iCounter ), null, false );
                        }
                    }
                    break;

                case enumMethodState.enMsStartupVoltagePollDevices:
                    // Response code 2 on a poll is taken as the end of the readable list. The
                    // values collected so far are written, with the message chosen by
                    // _bAllDevicesKnown, and any other failure ends the method.
                    if( !_bComSuccess )
                    {
                        if( _byResponseCode != 2)
                        {
                            UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                            RunNewState( enumMethodState.enMsStartupVoltageFin );
                        }
                        else
                        {
                            StartupVoltageWriteValuesIntoAdapter(  _bAllDevicesKnown ? "Write best values for devices.|de|Schreiben Sie die besten Werte für die Geräte.|fr|Ecrire les meilleures valeurs pour les appareils.|es|Escribir los mejores valores para los equipos.|it|Scrivi i valori migliori per i dispositivi." : "Write best values for known devices. Not all devices are known. Correct the values manually.|de|Schreiben Sie die besten Werte für alle bekannten Geräte. Nicht alle Geräte sind bekannt. Korrigieren Sie die Werte manuell.|fr|Ecrire les meilleures valeurs pour les appareils connus. Tous les appareils ne sont pas connus. Corriger les valeurs manuellement.|es|Escribir los mejores valores para los equipos conocidos. No todos los equipos son conocidos. Corregir los valores manualmente.|it|Scrivi i valori migliori per i dispositivi conosciuti. Non si conoscono tutti i dispositivi. Correggere i valori manualmente.", _dtMaxValues );
                        }
                    }
                    else
                    {
                        // The type code and the extended type code are read from the local
                        // variables at the index just polled.
                        CAttrVarValue oAttrValueMtyCode = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_device_type_code_local, _iCounter ) );
                        ushort uiDevTypeNew = ( (CAttrVarValueUInt2)oAttrValueMtyCode ).GetValue();
                        oAttrValueMtyCode = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_device_type_code_extended_local, _iCounter ) );
                        ushort uiDevTypeNewExt = ( (CAttrVarValueUInt2)oAttrValueMtyCode ).GetValue();

                        // The lookup uses both codes. A miss clears _bAllDevicesKnown, which
                        // changes the final message and leaves that device out of the merge.
                        var oDeviceData = _IniFileDataBase.DeviceData( uiDevTypeNew, uiDevTypeNewExt );
                        IniFile.CIniFileDeviceType dtFound = ( oDeviceData != null ) ? new IniFile.CIniFileDeviceType( oDeviceData ) : null;
                        if (dtFound != null)
                        {
                            _dtMaxValues.CalcMaxValues( dtFound );
                        }
                        else
                        {
                            _bAllDevicesKnown = false;
                        }

                        _Progress.RangeStep();
                        // Example with 3 devices: indexes 3, 2 and 1 are polled. After index 1 the
                        // counter reaches 0, and the merged values are written.
                        _iCounter--;

                        if( _iCounter > 0 )
                        {
                            ChangeState( enumMethodState.enMsStartupVoltagePollDevices );
                            AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_sub_device_short_tag, _iCounter ), null, false );
                        }
                        else
                        {
                            StartupVoltageWriteValuesIntoAdapter( _bAllDevicesKnown ? "Write best values for devices.|de|Schreiben Sie die besten Werte für die Geräte.|fr|Ecrire les meilleures valeurs pour les appareils.|es|Escribir los mejores valores para los equipos.|it|Scrivi i valori migliori per i dispositivi." : "Write best values for known devices. Not all devices are known. Correct the values manually.|de|Schreiben Sie die besten Werte für alle bekannten Geräte. Nicht alle Geräte sind bekannt. Korrigieren Sie die Werte manuell.|fr|Ecrire les meilleures valeurs pour les appareils connus. Tous les appareils ne sont pas connus. Corriger les valeurs manuellement.|es|Escribir los mejores valores para los equipos conocidos. No todos los equipos son conocidos. Corregir los valores manualmente.|it|Scrivi i valori migliori per i dispositivi conosciuti. Non si conoscono tutti i dispositivi. Correggere i valori manualmente.", _dtMaxValues );
                        }
                    }
                    break;

                // Reports the result of the value write. Both outcomes finish through
                // enMsStartupVoltageFin.
                case enumMethodState.enMsStartupVoltageWaitWriteValues:
                    if( _bComSuccess )
                    {
                        UserConfirm("All values written.|de|Alle Werte wurden geschrieben.|fr|Toutes les valeurs ont été écrites.|es|Ya están escritos todos los valores.|it|Tutti i valori sono stati scritti.");
                    }
                    else
                    {
                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                    }
                    RunNewState(enumMethodState.enMsStartupVoltageFin);
                    break;

                case enumMethodState.enMsStartupVoltageFin:
                    // Stops the progress display that was started in enMsStartupVoltageStart
                    // before the method finishes.
                    _Progress.Stop();

                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region start sub-device scan

                // Interactive scan start: _bUserInteraction makes the closing message appear, and
                // the user must agree before anything is sent.
                case enumMethodState.enMsStartScanStart:
                    _bUserInteraction = true;
                    if( !UserQuery("Start sub-device scan now?|de|Soll das untergeordnete Gerät jetzt gescannt werden?|fr|Démarrer le balayage des appareils secondaires maintenant ?|es|¿Empezar el escaneado de los equipos de segundo nivel ahora?|it|Eseguire adesso la scansione del dispositivo secondario?") )
                    {
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }
                    RunNewState( enumMethodState.enMsStartScanReadScanRangeLower );
                    break;

                // Silent start: the same sequence without the start question or the closing
                // message.
                case enumMethodState.enMsStartScanStartSilent:
                    _bUserInteraction = false;
                    RunNewState( enumMethodState.enMsStartScanReadScanRangeLower );
                    break;

                // The lower scan address is read only when its online value is marked dirty.
                // Otherwise the cached value is used, and _bComSuccess is set to true just as
                // after a successful read.
                case enumMethodState.enMsStartScanReadScanRangeLower:
                    _Progress.Start("Wait until scan is completed.|de|Bitte warten Sie, bis der Scan-Vorgang abgeschlossen ist.|fr|Attendre la fin du balayage.|es|Espere hasta que se haya completado el escaneado.|it|Attendere la fine della scansione.");
                    // Each early scan step restarts the progress range one higher (1, 2, 3, 4),
                    // which gives small visible progress before the timed phases.
                    _Progress.RangeStart( 1, 100, 100);

                    if ( _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_lowest_scan_address ) ).DirtyOnline )
                    {
                        ChangeState( enumMethodState.enMsStartScanReadScanRangeUpper );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_lowest_scan_address ), null, false );
                    }
                    else
                    {
                        _bComSuccess = true;
                        RunNewState( enumMethodState.enMsStartScanReadScanRangeUpper );
                    }
                    break;

                case enumMethodState.enMsStartScanReadScanRangeUpper:
                    _Progress.RangeStart( 2, 100, 100);
                    // When UserQueryScanAbort returns true, this call returns without changing
                    // state or queuing anything.
                    if( UserQueryScanAbort() ) return;

                    // Like the lower address, the upper address is read only when it is dirty.
                    if ( _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_highest_scan_address ) ).DirtyOnline )
                    {
                        ChangeState( enumMethodState.enMsStartScanExecuteScan );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_highest_scan_address ), null, false );
                    }
                    else
                    {
                        _bComSuccess = true;
                        RunNewState( enumMethodState.enMsStartScanExecuteScan );
                    }
                    break;

                case enumMethodState.enMsStartScanExecuteScan:
                    _Progress.RangeStart( 3, 100, 100);
                    if( UserQueryScanAbort() ) return;

                    ChangeState( enumMethodState.enMsStartScanExecuteScanRsp );
                    // Writing 1 to var_start_scan starts the scan in the device; the reply is
                    // handled by enMsStartScanExecuteScanRsp.
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_start_scan ), (byte)1, true );
                    break;

                case enumMethodState.enMsStartScanExecuteScanRsp:
                    _Progress.RangeStart(4, _ciProgrStartScanStartTimerTo, 10);
                    if( UserQueryScanAbort() ) return;

                    // Waits 10 ticks of _ciOneSecond each before the scan status is polled for the
                    // first time.
                    _iCounter = 10;
                    ChangeState( enumMethodState.enMsStartScanWaitStartTimer );
                    // OnTimerExpired is the callback for every tick, and the wait state counts
                    // those ticks down.
                    _waitTimer = new System.Threading.Timer( OnTimerExpired, null, _ciOneSecond, _ciOneSecond );
                    break;

                case enumMethodState.enMsStartScanWaitStartTimer:
                    _Progress.RangeStep( );
                    // Pre-decrement: after 10 ticks the counter reaches 0 and the wait ends. Until
                    // then the state is re-armed unchanged.
                    if( ( --_iCounter ) > 0 )
                    {
                        ChangeState( enumMethodState.enMsStartScanWaitStartTimer );
                    }
                    else
                    {
                        StopTimer();

                        // The scan time budget is two ticks per address in the scan range, and at
                        // least _ciMinTimeScanDuration. For example, lowest 1 and highest 15 give
                        // 15 addresses and 30 ticks.
                        byte byAddress = ( ( CAttrVarValueUInt1 )_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_highest_scan_address ) ) ).GetValue();
                        // Byte arithmetic: if the highest address is below the lowest, the
                        // subtraction wraps in an unchecked context. For example, 5 − 10 gives
                        // 251, and the increment then makes 252 addresses.
                        byAddress -= ( ( CAttrVarValueUInt1 )_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_lowest_scan_address ) ) ).GetValue();
                        // With lowest 0 and highest 255, the increment wraps 255 to 0, so the
                        // budget falls back to _ciMinTimeScanDuration.
                        ++byAddress;
                        _iCounter = byAddress * 2;

                        if( _iCounter < _ciMinTimeScanDuration )
                        {
                            _iCounter = _ciMinTimeScanDuration;
                        }

                        // _iCounter2 counts ticks between status polls; 10 means one poll every 10
                        // ticks.
                        _iCounter2 = 10;

                        _Progress.RangeStart(_ciProgrStartScanStartTimerTo, _ciProgrStartReadNumberDevices, _iCounter );

                        ChangeState( enumMethodState.enMsStartScanCmd48Rsp );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_device_specific_status_1 ), null, false );
                        // While this status read is pending, a timer with the
                        // OnScanActiveTimerExpired callback runs.
                        _waitTimer = new System.Threading.Timer( OnScanActiveTimerExpired, null, _ciOneSecond, _ciOneSecond );
                    }
                    break;

                // Handles each scan status reply. The timer is stopped first, so no tick arrives
                // while the reply is processed.
                case enumMethodState.enMsStartScanCmd48Rsp:
                    StopTimer();

                    // Once the time budget has gone negative, the user is asked about aborting at
                    // each status reply, and a true answer returns without further action.
                    if( _iCounter < 0 && UserQueryScanAbort() ) return;

                    // The scan counts as still running when the read failed or when the
                    // scan-active bit of device_specific_status_1 is set.
                    if( !_bComSuccess || ( ( ( Types.IAttrValueUnsignedInteger1 )_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_device_specific_status_1 ) ) ).GetValue() & _db.GetValue( enumTLO.en_device_specific_status_1_device_scan_active )  ) != 0 )
                    {
                        // When the poll countdown is used up, the status is read again at once.
                        // Otherwise the poll timer waits for the next round.
                        if ( _iCounter2 <= 0 )
                        {
                            _iCounter2 += 10;

                            ChangeState( enumMethodState.enMsStartScanCmd48Rsp );
                            AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_device_specific_status_1 ), null, false );
                            _waitTimer = new System.Threading.Timer( OnScanActiveTimerExpired, null, _ciOneSecond, _ciOneSecond );
                        }
                        else
                        {
                            ChangeState( enumMethodState.enMsStartScanWaitPollTimer );
                            _waitTimer = new System.Threading.Timer( OnTimerExpired, null, _ciOneSecond, _ciOneSecond );
                        }
                    }
                    else
                    {
                        // The scan has finished, and five progress steps remain for reading its
                        // results.
                        _Progress.RangeStart(_ciProgrStartReadNumberDevices, 100, 5);
                        _iCounter = 0;

                        // The sub-device index locals of all 5 event sets and all 10 burst sets
                        // are marked dirty after the scan.
                        for( int iFill = 0; iFill < 5; iFill++ )
                        {
                            _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_event_sub_device_index_local, iFill ) ).MarkDirty();
                        }
                        for( int iFill = 0; iFill < 10; iFill++ )
                        {
                            _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_burst_sub_device_index_local, iFill ) ).MarkDirty();
                        }
      
                        // The device count is read next, and
                        // enMsStartScanNumberOfSubDevicesReadRsp then reads one short tag per
                        // device.
                        ChangeState( enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_number_of_devices_detected ), null, false );
                    }
                    break;

                // Each tick lowers both the overall budget and the poll countdown, and another
                // status read is queued when the poll countdown reaches 0. For example, a budget
                // of 30 with polls every 10 ticks gives reads after ticks 10, 20 and 30. The
                // budget is then at 0, and the next countdown drives it negative.
                case enumMethodState.enMsStartScanWaitPollTimer:
                    _iCounter -= 1;
                    _iCounter2 -= 1;

                    _Progress.RangeStep( );

                    if ( _iCounter2 > 0)
                    {
                        ChangeState( enumMethodState.enMsStartScanWaitPollTimer );
                    }
                    else
                    {
                        StopTimer();

                        // The poll countdown is refilled before the read, so the next round again
                        // waits 10 ticks.
                        _iCounter2 += 10;

                        ChangeState( enumMethodState.enMsStartScanCmd48Rsp );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_device_specific_status_1 ), null, false );
                        _waitTimer = new System.Threading.Timer( OnScanActiveTimerExpired, null, _ciOneSecond, _ciOneSecond );
                    }
                    break;

                // Reads the short tags of the detected devices, one per reply, and checks for an
                // abort before each step.
                case enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp:
                    if( UserQueryScanAbort() ) return;

                    _Progress.RangeStep();

                    // Post-increment: on the first entry (_iCounter 0) the detected count is taken
                    // into _iCounter2, and tags 1 to _iCounter2 are then read. For example, with 2
                    // devices tag 1 and tag 2 are read, and the third entry finishes.
                    if( ( _iCounter++ )==0 )
                    {
                        _iCounter2 = ( (CAttrVarValueUInt2)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_number_of_devices_detected ) ) ).GetValue();
                    }
                    if ( _iCounter <= _iCounter2 )
                    {
                        ChangeState(enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp);
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_sub_device_short_tag, _iCounter), null, false);
                    }
                    else
                    {
                        _Progress.Stop();
                        // Only the interactive start shows the finished message.
                        if( _bUserInteraction )
                        {
                            UserConfirm("Sub device scan finished.|de|Scannen des untergeordneten Gerätes ist abgeschlossen.|fr|Balayage des appareils secondaires terminé.|es|Escaneado de equipo de nivel inferior terminado.|it|Scansione del dispositivo secondario terminata.");
                        }
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;

                #endregion

                #region execute test command

                // Simulation: the four local simulation settings are first copied to their online
                // counterparts, both at the online index.
                case enumMethodState.enMsExecuteSimulationStart:
                    Types.eOnOfflineIdx eOnOfflineIdx = Types.eOnOfflineIdx.ENOO_ONLINE;
                    Copy( _db.GetTLOId( enumTLO.var_simul_units_code_local ), eOnOfflineIdx, _db.GetTLOId( enumTLO.var_simul_units_code ), eOnOfflineIdx );
                    Copy( _db.GetTLOId( enumTLO.var_simul_command_code_local ), eOnOfflineIdx, _db.GetTLOId( enumTLO.var_simul_command_code ), eOnOfflineIdx );
                    Copy( _db.GetTLOId( enumTLO.var_simul_dev_var_code_local ), eOnOfflineIdx, _db.GetTLOId( enumTLO.var_simul_dev_var_code ), eOnOfflineIdx );
                    Copy( _db.GetTLOId( enumTLO.var_simul_dev_var_value_local ), eOnOfflineIdx, _db.GetTLOId( enumTLO.var_simul_dev_var_value ), eOnOfflineIdx );

                    oAttrValueNode = _db.GetAttrVarValue( eOnOfflineIdx, _db.GetTLOId( enumTLO.var_simul_dev_var_value_local ) );
                    float fValue = ( (CAttrVarValueReal4)oAttrValueNode ).GetValue();

                    oAttrValueNode = _db.GetAttrVarValue( eOnOfflineIdx, _db.GetTLOId( enumTLO.var_simul_command_code_local ) );
                    byte bySimCommand = ( (CAttrVarValueEnum1)oAttrValueNode ).GetValue();
                    // The normal command reads unit code slots and then sends a dev-var code and
                    // unit code pair for each simulated variable. Any other command sends only the
                    // simulation value.
                    if( bySimCommand == _db.GetValue( enumTLO.en_simul_command_code_normal ) )
                    {
                        _Progress.Start("Simulation executes|de|Simulation wird durchgeführt|fr|Simulation en cours d'exécution|es|Se está ejecutando una simulación|it|La simulazione è eseguita");

                        int iUnitCodeWrites = 2;
                        // The progress step count is the two slot reads plus
                        // _ciProgressPercentTransferBlockStart further steps.
                        iUnitCodeWrites += _ciProgressPercentTransferBlockStart;

                        _Progress.RangeStart( 0, 100, iUnitCodeWrites );

                        ChangeState( enumMethodState.enMsExecuteSimulationWaitUnitsRead );
                        // Here _iCounter starts as a unit code slot index.
                        _iCounter = 0;
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_unit_code_slot, _iCounter ), null, false);
                    }
                    else
                    {
                        // _iCounter 0 marks the single-write path, so enMsExecuteSimulationWait
                        // finishes after this reply.
                        _iCounter = 0;
                        ChangeState( enumMethodState.enMsExecuteSimulationWait );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_simul_dev_var_value ), fValue, true );
                    }

                    break;

                case enumMethodState.enMsExecuteSimulationWaitUnitsRead:
                    // A failed slot read stops the progress display, shows the error and ends the
                    // method.
                    if( !_bComSuccess )
                    {
                        _Progress.Stop();

                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    _Progress.RangeStep();
                    // Slots are read in steps of 8: slot 0, then slot 8, and then 16 stops the
                    // loop, so two reads are made.
                    _iCounter += 8;

                    if( _iCounter < 13 )
                    {
                        ChangeState( enumMethodState.enMsExecuteSimulationWaitUnitsRead );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_unit_code_slot, _iCounter ), null, false);
                    }
                    else
                    {
                        // _iCounter changes meaning here. It now holds enumeration values starting
                        // at en_simul_dev_var_code_first, and its offset from that value indexes
                        // the unit code slot.
                        _iCounter = (int)enumTLO.en_simul_dev_var_code_first;

                        ChangeState( enumMethodState.enMsExecuteSimulationWait );
                        // The dev-var code is stored only in the cache. The unit code is cached
                        // and then written, and the reply to that write drives
                        // enMsExecuteSimulationWait.
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_simul_dev_var_code ) ).SetValueAndFlags( (byte)_db.GetValue( (enumTLO)_iCounter ) );

                        byte dummyCode = ( (CAttrVarValueEnum1)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_unit_code_slot_unit_code, _iCounter - (int)enumTLO.en_simul_dev_var_code_first ) ) ).GetValue();
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_simul_units_code ) ).SetValueAndFlags( dummyCode );

                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_simul_units_code ), dummyCode, true );
                    }
                    break;

                case enumMethodState.enMsExecuteSimulationWait:
                    // Any failed pair write stops the progress display and ends the method with
                    // the error.
                    if( !_bComSuccess )
                    {
                        _Progress.Stop();

                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    // Offsets from en_simul_dev_var_code_first run from 0 to 10 and then jump by 2
                    // to 12, so offset 11 is never sent. Reaching offset 12 or more ends the loop
                    // with the success message.
                    if( _iCounter == 0 || _iCounter >= ( (int)enumTLO.en_simul_dev_var_code_first + 12 ) )
                    {
                        _Progress.Stop();

                        UserConfirm("Simulation command executed successfully.|de|Der Simulationsbefehl wurde erfolgreich ausgeführt.|fr|Commande de simulation exécutée avec succès.|es|El comando de simulación se ha ejecutado con éxito.|it|Comando di simulazione eseguito con successo.");
                        RunNewState( enumMethodState.enMsFinal );
                    }
                    else
                    {
                        _Progress.RangeStep();
                        // For example, at offset 10 the step is 2, giving offset 12, and the reply
                        // to that pair finishes the method.
                        _iCounter += ( _iCounter == ( (int)enumTLO.en_simul_dev_var_code_first + 10 ) ) ? 2 : 1;

                        ChangeState( enumMethodState.enMsExecuteSimulationWait );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_simul_dev_var_code ) ).SetValueAndFlags( (byte)_db.GetValue( (enumTLO)_iCounter ) );

                        // The unit code for each pair comes from the slot at the same offset, and
                        // the simulation unit is overwritten with it before the write.
                        byte dummyCode = ( (CAttrVarValueEnum1)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_unit_code_slot_unit_code, _iCounter - (int)enumTLO.en_simul_dev_var_code_first ) ) ).GetValue();
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_simul_units_code ) ).SetValueAndFlags( dummyCode );

                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_simul_units_code ), dummyCode, true );
                    }
                    break;

                // Chooses the unit code for the selected simulated device variable. The value is
                // stored, and the code then finds which of the 13 dev-var code enumeration values
                // it equals.
                case enumMethodState.enMsSimulDevVarCodeStart:
                    _db.GetAttr( _Attr.AttrId, _Attr.OnOffline).SetValueAndFlags( _oDeviceValue );

                    int iDataUnitVarId = Convert.ToInt32( _oDeviceValue );
                    int iDevVarId = 0;
                    for( ; iDevVarId < 13; iDevVarId++ )
                    {
                        if( iDataUnitVarId == Convert.ToInt32( _db.GetValue( enumTLO.en_simul_dev_var_code_first + iDevVarId ) ) )
                        {
                            break;
                        }
                    }

                    // No match falls back to index 0.
                    if( iDevVarId >= 13 )
                    {
                        iDevVarId = 0;
                    }

                    _iCounter = iDevVarId;

                    ChangeState( enumMethodState.enMsSimulDevVarCodeRead );
                    // Reads the unit code slot at the index found; the reply is handled by
                    // enMsSimulDevVarCodeRead.
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_unit_code_slot, iDevVarId ), null, false);
                    break;

                case enumMethodState.enMsSimulDevVarCodeRead:
                    // On success, the slot's unit code is copied to the local simulation unit and
                    // CallUpdate is invoked on it. On failure nothing is copied, and the method
                    // ends either way.
                    if( _bComSuccess )
                    {
                        Copy( _db.GetTLOId( enumTLO.var_unit_code_slot_unit_code, _iCounter ), Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_simul_units_code_local ), Types.eOnOfflineIdx.ENOO_ONLINE );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_simul_units_code_local ) ).CallUpdate();
                    }
                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region self test

                // Self test sends command 41 directly, with a dummy two-byte value and no
                // attribute. The code then only reports whether the device accepted the command;
                // the test result itself appears in the status flags.
                case enumMethodState.enMsSelfTestStart:
                    ChangeState( enumMethodState.enMsSelfTestWaitResponse );
                    CCmd oCmd41 = new CCmd( 41, null, null, _cCmd41RspCodes );
                    _db.AddMethodTransaction(new CCmdQueueItem( _db, oCmd41, new CAttrVarValueUInt2( 0 ), null, OnTransaction ) );
                    break;

                case enumMethodState.enMsSelfTestWaitResponse:
                    if (!_bComSuccess)
                    {
                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                    }
                    else
                    {
                        UserConfirm("Self-test started. See status flags for result.|de|Der Selbsttest wurde gestartet. Das Ergebnis können Sie sich in der Statusanzeige ansehen.|fr|Auto-test démarré. Voir les drapeaux d'état pour le résultat.|es|Se ha iniciado una autocomprobación. Véase el resultado en los marcadores de estado.|it|L'autodiagnosi è stata avviata. Vedi risultato nell'indicazione di stato.");
                    }
                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region reset device

                case enumMethodState.enMsDeviceResetStart:
                    // Reset asks for confirmation first, because the connection is lost
                    // afterwards, and a refusal ends the method with nothing sent.
                    if( !UserQuery("Connection will be lost. Confirm device reset.|de|Die Verbindung wird unterbrochen. Bitte bestätigen Sie das Zurücksetzen des Gerätes. |fr|La connexion sera perdue. Confirmer la réinitialisation de l'appareil. |es|Se va a perder la conexión. Confirmar el reinicio del equipo. |it|La connessione si interromperà. Confermare il ripristino del dispositivo. ") )
                    {
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    _Progress.Start("Execute reset. Please wait...|de|Führen Sie das Zurücksetzen durch. Bitte warten Sie einen Moment...|fr|Exécuter la réinitialisation. Veuillez patienter...|es|Reiniciar. Por favor, espere...|it|Eseguire il ripristino. Attendere...");

                    ChangeState( enumMethodState.enMsDeviceResetWaitResponse );
                    // Command 42 reuses the response code table of command 41 and sends the dummy
                    // method value attribute.
                    CCmd oCmd42 = new CCmd( 42, null, null, _cCmd41RspCodes );
                    _db.AddMethodTransaction(new CCmdQueueItem( _db, oCmd42, _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_method_value_dummy ) ), null, OnTransaction ) );
                    break;

                case enumMethodState.enMsDeviceResetWaitResponse:
                    // A failed reset still ends through enMsDeviceResetFin, so the progress
                    // display is stopped.
                    if( !_bComSuccess )
                    {
                        UserConfirm("Aborting method due to last error|de|Methode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode en raison de la dernière erreur :|es|Cancelando el método debido al último error:|it|Metodo annullato a causa dell'ultimo errore");
                        RunNewState( enumMethodState.enMsDeviceResetFin );
                    }
                    else
                    {
                        _Progress.Start("Reset succeeded. Please wait...|de|Das Zurücksetzen wurde erfolgreich durchgeführt. Bitte warten Sie einen Moment...|fr|Réinitialisation réussie. Veuillez patienter...|es|Reinicio completado satisfactoriamente. Por favor, espere...|it|Ripristino riuscito. Attendere...");

                        // After a successful reset the method waits 10 ticks, one per progress
                        // step, before finishing.
                        _iCounter = 10;
                        _Progress.RangeStart( 0, 100, _iCounter );

                        ChangeState( enumMethodState.enMsDeviceResetWaitDuration );
                        _waitTimer = new System.Threading.Timer( OnTimerExpired, null, _ciOneSecond, _ciOneSecond );
                    }
                    break;

                case enumMethodState.enMsDeviceResetWaitDuration:
                    _Progress.RangeStep();
                    // Pre-decrement: the tenth tick brings the counter to 0, and then the timer is
                    // stopped.
                    if( ( --_iCounter ) > 0 )
                    {
                        ChangeState( enumMethodState.enMsDeviceResetWaitDuration );
                    }
                    else
                    {
                        StopTimer();
                        RunNewState( enumMethodState.enMsDeviceResetFin );
                    }
                    break;

                case enumMethodState.enMsDeviceResetFin:
                    _Progress.Stop();
                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region update firmware

                // Firmware update: the update data is loaded from FTP or a file, each of the two
                // blocks is sent through its own block transfer port, and the device is then asked
                // to flash. On a wireless connection the update is confirmed with an extra
                // handshake.
                case enumMethodState.enMsUpdateFirmwareStart:
                    _Progress.Start("Load firmware update file.|de|Laden Sie die Datei mit der Firmware-Aktualisierung.|fr|Charger le fichier de mise à jour du firmware.|es|Cargar el archivo de actualización del firmware.|it|Caricare i dati dell'aggiornamento firmware.");
                    _Progress.Set(0);

                    CAttrVarValue oAttrValueFtpUrl = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_firmware_update_file_ftp_url ) );
                    // The URL, user and password are read from online attributes and trimmed.
                    string sFtpUrl = ( (CAttrVarValueAsciiString)oAttrValueFtpUrl ).GetValueString().Trim();
                    oAttrValueFtpUrl = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_firmware_update_ftp_user ) );
                    string sFtpUser = ( (CAttrVarValueAsciiString)oAttrValueFtpUrl ).GetValueString().Trim();
                    oAttrValueFtpUrl = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_firmware_update_ftp_pwd ) );
                    string sFtpSecure = ( (CAttrVarValuePassword)oAttrValueFtpUrl ).GetValueString().Trim();

                    Match oMatch = Regex.Match(sFtpUrl , @"^ftp://([^/]+?)(/.+)$");
                    bSuccess = oMatch.Success && oMatch.Groups.Count == 3;
                    String srLocalFile = null;
                    if( !bSuccess )
                    {
                        String sFileName = null;
                        oMatch = Regex.Match( sFtpUrl , @"^file://(.+)$" );
                        bSuccess = oMatch.Success && oMatch.Groups.Count == 2;
                        if( bSuccess )
                        {
                            sFileName = oMatch.Groups[ 1 ].Value;
                        }
                        else
                        {
                            sFileName = sFtpUrl;
                        }

                        try
                        {
                            // File.Exists returns false instead of throwing for invalid or
                            // inaccessible paths; the catch covers anything else.
                            bSuccess = File.Exists( sFileName );
                        }
                        catch 
                        {
                            bSuccess = false;
                        }

                        if( bSuccess )
                        {
                            StringBuilder oLocalFileData = new StringBuilder();

                            FileStream fr = null;
                            try
                            {
                                fr = File.OpenRead( sFileName );
                            }
                            catch 
                            {
                                bSuccess = false;
                            }

                            if( bSuccess )
                            {
                                // The file is read in chunks of _ciFileIoBufLen bytes until a read
                                // returns less than a full buffer.
                                byte[] byFileDataBuffer = new Byte[ _ciFileIoBufLen ];
                                int iOffset = 0;
                                int iFilled = 0;

                                do
                                {
                                    try
                                    {
                                        iFilled = fr.Read ( byFileDataBuffer , iOffset , _ciFileIoBufLen );
                                    }
                                    catch 
                                    {
                                        bSuccess = false;
                                        break;
                                    }

                                    for( int i = 0; i < iFilled; i++ )
                                    {
                                        // Each byte becomes the char with the same code, so the
                                        // text keeps one char per byte and no encoding is applied.
                                        oLocalFileData.Append( Convert.ToChar( byFileDataBuffer[ i ] ) );
                                    }
                                } while( iFilled == _ciFileIoBufLen );

                                try
                                {
                                    fr.Close();
                                    fr = null;
                                }
                                catch 
                                {
                                    bSuccess = false;
                                }
                            }
                            if( bSuccess )
                            {
                                srLocalFile = oLocalFileData.ToString();
                            }
                        }

                        // Any failure to find, open, read or close the file is reported as wrong
                        // input parameters.
                        if( !bSuccess )
                        {
                            FlashFailed("Wrong input parameters. Failed to load update data.|de|Falsche Eingabeparameter. Daten der Aktualisierung konnten nicht geladen werden.|fr|Paramètres d'entrée incorrects. Echec de chargement des données de mise à jour.|es|Parámetros de entrada incorrectos. Ha ocurrido un fallo al cargar los datos de actualización en línea.|it|Parametri inseriti errati. Non è stato possibile caricare i dati dell'aggiornamento firmware." );
                        }
                    }
                    else
                    {
                        string sServer = oMatch.Groups[ 1 ].Value;
                        string sPath = oMatch.Groups[ 2 ].Value;

                        // FTP path: login, then download into srLocalFile, then close. Each step
                        // runs only if the previous one succeeded, so the first failing result is
                        // the one kept.
                        CFtpClient oFtpClient = new CFtpClient(sServer, sFtpUser, sFtpSecure);

                        enumFtpResult enFtpClientResult = oFtpClient.Login();
                        if( enFtpClientResult == enumFtpResult.enSuccess )
                        {
                            enFtpClientResult = oFtpClient.Download( sPath, out srLocalFile );
                        }
                        if( enFtpClientResult == enumFtpResult.enSuccess )
                        {
                            enFtpClientResult = oFtpClient.CloseFtp();
                        }

                        if( enFtpClientResult != enumFtpResult.enSuccess )
                        {
                            string sAddText = string.Empty;

                            // The failing result selects a localized message prefix, and the
                            // client's additional error text is appended to it.
                            switch( enFtpClientResult )
                            {
                                case enumFtpResult.enFtpDataSocketFailure:
                                    sAddText = "Failure during data socket communication:|de|Kommunikationsfehler: |fr|Echec durant la communication du socket de données : |es|Se ha producido un fallo durante la comunicación de datos de la conexión: |it|Errore durante la comunicazione: ";
                                    break;
                                case enumFtpResult.enFtpResponseParseError:
                                    sAddText = "Failed to parse FTP server response:|de|Antwort des FTP-Servers konnte nicht geparst werden: |fr|Echec de l'analyse de la réponse du serveur FTP : |es|El análisis de la respuesta del servidor FTP ha fallado: |it|Impossibile analizzare la risposta del server FTP: ";
                                    break;
                                case enumFtpResult.enFtpServerFailure:
                                    sAddText = "Failure of FTP command:|de|FTP-Befehl ist fehlgeschlagen: |fr|Echec de la commande FTP : |es|El comando FTP ha fallado: |it|Errore di comando FTP: ";
                                    break;
                                case enumFtpResult.enFtpServerLoginFailure:
                                    sAddText = "Failed to login to FTP server:|de|Login beim FTP-Server ist fehlgeschlagen: |fr|Echec de connexion au serveur FTP : |es|El acceso al servidor FTP ha fallado: |it|Accesso al server FTP non riuscito: ";
                                    break;
                                case enumFtpResult.enFtpServerSocketCloseFailure:
                                    sAddText = "Failed to close socket:|de|Anschluss konnte nicht geschlossen werden: |fr|Echec de fermeture du socket : |es|Ha fallado el cierre de la conexión:|it|Impossibile chiudere l'ingresso: ";
                                    break;
                                case enumFtpResult.enFtpServerSocketConnectFailure:
                                    sAddText = "Failed to connect socket to server:|de|Anschluss konnte nicht mit Server verbunden werden: |fr|Echec de connexion du socket au serveur : |es|La conexión de la conexión al servidor ha fallado: |it|Non è stato possibile collegare l'ingresso al server: ";
                                    break;
                                case enumFtpResult.enFtpServerSocketFailure:
                                    sAddText = "Failure during communication:|de|Ausfall während der Kommunikation: |fr|Echec durant la communication : |es|Se ha producido un fallo durante la comunicación: |it|Errore durante la comunicazione: ";
                                    break;
                                case enumFtpResult.enFtpSocketClosed:
                                    sAddText = "Socket was already closed:|de|Anschluss wurde bereits geschlossen: |fr|Le socket a déjà été fermé : |es|La conexión ya estaba cerrada: |it|L'ingresso è già stato chiuso: ";
                                    break;

                                default:
                                    sAddText = "Unknown FTP error:|de|Unbekannter FTP-Fehler: |fr|Erreur FTP inconnue : |es|Error FTP desconocido: |it|Errore FTP sconosciuto: ";
                                    break;
                            }

                            sAddText = MergeLangs( sAddText, oFtpClient.AddErrorText );
                            FlashFailed( sAddText );
                            bSuccess = false;
                        }
                    }

                    if( bSuccess )
                    {
                        // The loaded text is parsed as Intel HEX, and exactly two data blocks are
                        // required.
                        _UpdateData = new CIntelHex( srLocalFile );

                        bSuccess = _UpdateData.Valid && _UpdateData.Count == 2;

                        if( !bSuccess )
                        {
                            // A parse error reports the line where parsing stopped. Otherwise the
                            // reported problem is the number of blocks found.
                            if( !_UpdateData.Valid )
                            {
                                FlashFailed(MergeLangs("Intel hex data parse error in line:|de|Fehler im Firmware-Update: |fr|Erreur d'analyse des données hex. Intel dans la ligne : |es|Fallo de parseado en la actualización del firmware, en la línea: |it|Errore di aggiornamento firmware: ", _UpdateData.Line.ToString()));
                            }
                            else
                            {
                                FlashFailed(MergeLangs("Number of blocks in update data wrong. Number of blocks found:|de|Falsche Blockanzahl in den Aktualisierungsdaten. Anzahl der gefundenen Blöcke: |fr|Nombre de blocs incorrect dans les données mises à jour. Nombre de blocs trouvés : |es|Número de bloques de datos actualizados erróneos. Número de bloques encontrados: |it|Numero di blocchi errato nei dati di aggiornamento. Numero di blocchi trovati: ", _UpdateData.Count.ToString()));
                            }
                        }
                     }

                    // After any failure, this call leaves the state unchanged and queues nothing.
                    if( !bSuccess ) break;

                    // Block 0 uses port 128, and each further block uses the next port number.
                    _iCurrentBlock = 0;
                    _byCurrentFlashPort = 128;

                    // Port, function code, maximum length 64 and start counter 0 are set in the
                    // cache. The write of the maximum length then sends the ready-to-close request
                    // for that port.
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_port ) ).SetValueAndFlags( _byCurrentFlashPort );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_function_code ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_data_transfer_function_code_ready_to_close ) );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_maximum_length_supported_by_the_master ) ).SetValueAndFlags( (byte)64 );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_starting_master_byte_counter ) ).SetValueAndFlags( (ushort)0 );

                    ChangeState( enumMethodState.enMsUpdateFirmwareResetPort );
                    _Progress.Start("Reset block transfer ports.|de|Setzen Sie die Ports für die Blockübertragung zurück.|fr|Réinitialiser les ports de transfert de bloc.|es|Reiniciar los puertos de transferencia por bloques.|it|Ripristinare le porte per il trasferimento dei blocchi.");
                    _Progress.Set( 10 );

                    // clear device flashport - info field (max response field size)
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_maximum_length_supported_by_the_master ), (byte)64, true);
                    break;

                case enumMethodState.enMsUpdateFirmwareResetPort:
                    // Resets one port per block. With two blocks, port 128 is reset at the start
                    // and port 129 here, and then the counter reaches 2 and the wait begins.
                    if( ( ++_iCurrentBlock ) < _UpdateData.Count )
                    {
                        _byCurrentFlashPort += 1;

                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_port ) ).SetValueAndFlags( _byCurrentFlashPort );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_function_code ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_data_transfer_function_code_ready_to_close ) );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_maximum_length_supported_by_the_master ) ).SetValueAndFlags( (byte)64 );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_starting_master_byte_counter ) ).SetValueAndFlags( (ushort)0 );

                        ChangeState( enumMethodState.enMsUpdateFirmwareResetPort );
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_maximum_length_supported_by_the_master ), (byte)64, true);
                    }
                    else
                    {
                        // The counters go back to block 0 and port 128 for the transfer itself.
                        _iCurrentBlock = 0;
                        _byCurrentFlashPort = 128;

                        ChangeState( enumMethodState.enMsUpdateFirmwareResetTimeOut );

                        _Progress.Start("Wait until port reset completes in device.|de|Bitte warten Sie, bis das Zurücksetzen des Ports im Gerät vollständig durchgeführt wurde.|fr|Attendre la fin de la réinitialisation dans l'appareil.|es|Espere hasta que en el equipo se haya completado la reinicialización de los puertos.|it|Attendere che sia stato completato il ripristino della porta nel dispositivo.");
                        _Progress.Set( _ciProgressPercentResetTimeOut );
                        // A delay of _ciDelayCloseToOpenPortMS before the port is opened. The next
                        // state stops the timer on its first tick, so it acts as a one-shot.
                        _waitTimer = new System.Threading.Timer( OnTimerExpired, null, _ciDelayCloseToOpenPortMS, _ciDelayCloseToOpenPortMS );
                    }
                    break;

                case enumMethodState.enMsUpdateFirmwareResetTimeOut:
                    StopTimer();
                    
                    Byte[] byUpdateData = null;
                    // Gets the block's start address and data, and the transfer offset restarts at
                    // 0.
                    _UpdateData.GetDataBlock ( _iCurrentBlock , out _uiCurrentAddress , out byUpdateData );
                    _uiCurrentOffset = 0;

                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_port ) ).SetValueAndFlags( _byCurrentFlashPort );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_function_code ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_data_transfer_function_code_open_port ) );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_maximum_length_supported_by_the_master ) ).SetValueAndFlags( (byte)64 );
                    // Only the low 16 bits of the address are sent as the start counter. For
                    // example, 0x00012000 gives 0x2000.
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_starting_master_byte_counter ) ).SetValueAndFlags( (ushort)( _uiCurrentAddress & 0xffff ) );

                    ChangeState( enumMethodState.enMsUpdateFirmwareOpenPort );
                    _Progress.Start("Transfer firmware data into device.|de|Übertragen Sie die Firmware-Daten in das Gerät.|fr|Transfert des données du firmware dans l'appareil.|es|Transferir datos de firmware al equipo.|it|Trasferire i dati firmware nel dispositivo.");
                    // Each block gets its own slice of the progress bar, with one step per 64-byte
                    // chunk plus 3. For example, a 1000-byte block gives 15 + 3 = 18 steps.
                    _Progress.RangeStart( _ciProgressPercentTransferBlockStart + (_iCurrentBlock * _ciProgressPercentTransferBlockSize), _ciProgressPercentTransferBlockStart + ( ( _iCurrentBlock + 1) * _ciProgressPercentTransferBlockSize )- 1, ( byUpdateData.Length / 64 ) + 3 /* +2 overhead for close port and +1 for reset timeout */ );
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_maximum_length_supported_by_the_master ), (byte)64, true);
                    break;

                case enumMethodState.enMsUpdateFirmwareOpenPort:
                    if( !_bComSuccess && _byResponseCode != 10 /* device could failed for port, because it was reset by another command to close the port (timeout between close port reset port wasn't long enough, or port was closed some other way) */&& _byResponseCode != _ciProgressPercentResetTimeOut )
                    {
                        FlashFailed(MergeLangs("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:", ComErrorText()));
                        break;
                    }

                    Byte[] byTransferDataPart = null;
                    // Takes the first section of up to 64 bytes of the current block.
                    _UpdateData.GetDataSection( _iCurrentBlock, _uiCurrentOffset, 64u, out byTransferDataPart );

                    ChangeState( enumMethodState.enMsUpdateFirmwareTransfer );

                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_port ) ).SetValueAndFlags( _byCurrentFlashPort );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_function_code ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_data_transfer_function_code_transfer_data ) );
                    // The message carries the section length and the low 16 bits of the current
                    // address, and expects no bytes back.
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_number_of_bytes_transferred_in_this_message ) ).SetValueAndFlags( (byte)byTransferDataPart.Length );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_master_byte_count ) ).SetValueAndFlags( (ushort)( _uiCurrentAddress & 0xffff ) );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_slave_byte_count_expected ) ).SetValueAndFlags( (byte)0 );
                    _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_data_to_the_slave ) ).SetValueAndFlags( byTransferDataPart );

                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_the_slave_byte_count_expected ), 0, true);

                    _Progress.RangeStep();
                    break;

                // Each successful transfer advances the offset and the address by 64 and sends the
                // next section. A null section means the block is finished, and the port is
                // closed. For example, offsets 0, 64 and 128 are sent until GetDataSection yields
                // null.
                case enumMethodState.enMsUpdateFirmwareTransfer:
                    if( !_bComSuccess )
                    {
                        // Response code 6 gets an English-only incompatibility message; other
                        // failures get the communication error text.
                        if( _byResponseCode == 6 )
                        {
                            FlashFailed( "Firmware not compatible to identified Hardware." );
                        }
                        else
                        {
                            FlashFailed(MergeLangs("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:", ComErrorText()));
                        }
                        break;
                    }

                    _uiCurrentOffset += 64u;
                    _uiCurrentAddress += 64u;

                    byTransferDataPart = null;
                    _UpdateData.GetDataSection( _iCurrentBlock,  _uiCurrentOffset, 64u, out byTransferDataPart );

                    _Progress.RangeStep();

                    if( byTransferDataPart != null )
                    {
                        ChangeState( enumMethodState.enMsUpdateFirmwareTransfer );

                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_port ) ).SetValueAndFlags( _byCurrentFlashPort );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_function_code ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_data_transfer_function_code_transfer_data ) );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_number_of_bytes_transferred_in_this_message ) ).SetValueAndFlags( (byte)byTransferDataPart.Length );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_master_byte_count ) ).SetValueAndFlags( (ushort)( _uiCurrentAddress & 0xffff ) );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_the_slave_byte_count_expected ) ).SetValueAndFlags( (byte)0 );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_data_to_the_slave ) ).SetValueAndFlags( byTransferDataPart );

                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_the_slave_byte_count_expected ), 0, true);
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsUpdateFirmwareClosePort );

                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_port ) ).SetValueAndFlags( _byCurrentFlashPort );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_function_code ) ).SetValueAndFlags( (byte)_db.GetValue( enumTLO.en_data_transfer_function_code_ready_to_close ) );
                        _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_maximum_length_supported_by_the_master ) ).SetValueAndFlags( (byte)64 );

                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_maximum_length_supported_by_the_master ), (byte)64, true);
                    }
                    break;

                case enumMethodState.enMsUpdateFirmwareClosePort:
                    // Closing the port: code 9 is accepted as a port that was already closed, as
                    // the inline note says.
                    if( !_bComSuccess && _byResponseCode != 9 /* device could failed for port, because it was already closed */ )
                    {
                        FlashFailed(MergeLangs("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:", ComErrorText()));
                        break;
                    }

                    // If more blocks remain, the next port is opened after the delay through
                    // enMsUpdateFirmwareResetTimeOut. After the last block, the delay leads to
                    // enMsUpdateFirmwareCloseWaitFinal.
                    if( ( ++_iCurrentBlock ) < _UpdateData.Count )
                    {
                        _byCurrentFlashPort += 1;
                        ChangeState( enumMethodState.enMsUpdateFirmwareResetTimeOut );

                        _Progress.RangeStep();
                    }
                    else
                    {
                        ChangeState( enumMethodState.enMsUpdateFirmwareCloseWaitFinal );

                        _Progress.Start("Start firmware flash in device|de|Starten Sie den Firmware-Flash-Speicher im Gerät.|fr|Démarrer le flashage du firmware dans l'appareil|es|Empezar el traspaso de memoria flash del firmware al equipo|it|Avviare la memoria flash firmware nel dispositivo");
                        _Progress.Set( _ciProgressPercentTryUpdate );
                    }
                    // The same delay is used both between blocks and before the flash is started.
                    _waitTimer = new System.Threading.Timer( OnTimerExpired, null, _ciDelayCloseToOpenPortMS, _ciDelayCloseToOpenPortMS );
                    break;

                case enumMethodState.enMsUpdateFirmwareCloseWaitFinal:
                    StopTimer();

                    ChangeState( enumMethodState.enMsUpdateFirmwareTryUpdate );
                    // Asks the device to try the update by writing the try_update value to
                    // var_flash_update.
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_flash_update ), (byte)_db.GetValue( enumTLO.en_flash_update_try_update ), true);
                    break;

                case enumMethodState.enMsUpdateFirmwareTryUpdate:
                    if( !_bComSuccess )
                    {
                        FlashFailed(MergeLangs("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:", ComErrorText()));
                        break;
                    }

                    // Waits _ciTryUpdateDuration ticks of one second each while the device
                    // updates.
                    _iCounter = _ciTryUpdateDuration;
                    ChangeState( enumMethodState.enMsUpdateFirmwareWaitReset );

                    _Progress.Start("Reset succeeded. Please wait...|de|Das Zurücksetzen wurde erfolgreich durchgeführt. Bitte warten Sie einen Moment...|fr|Réinitialisation réussie. Veuillez patienter...|es|Reinicio completado satisfactoriamente. Por favor, espere...|it|Ripristino riuscito. Attendere...");
                    _Progress.RangeStart( _ciProgressPercentWaitReset, _ciProgressPercentWaitingForOk, _ciTryUpdateDuration );
                    _waitTimer = new System.Threading.Timer( OnTimerExpired, null, _ciOneSecond, _ciOneSecond );
                    break;

                case enumMethodState.enMsUpdateFirmwareWaitReset:
                    _Progress.RangeStep();
                    if( ( --_iCounter) > 0 )
                    {
                        ChangeState( enumMethodState.enMsUpdateFirmwareWaitReset );
                    }
                    else
                    {
                        StopTimer();

                        // The connection type is read from on/offline index 0. A HART wireless
                        // connection needs the waiting-for-OK and update-OK handshake, while other
                        // connection types go straight to reading the firmware version.
                        CAttrVarValue oAttrDDC = _db.GetAttrVarValue( 0, _db.GetTLOId( enumTLO.__DDC__CONNECTION_TYPE ) );
                        ushort wDDCType = ( oAttrDDC as CAttrVarValueEnum2 ).GetValue();
                        if( wDDCType == _db.GetValue( enumTLO.en_ddc_connection_type_hart_wireless ) )
                        {
                            ChangeState( enumMethodState.enMsUpdateFirmwareWaitingForOk );
                            _Progress.Start("Activate firmware update.|de|Aktivieren Sie die Firmware-Aktualisierung.|fr|Activer la mise à jour du firmware.|es|Activar la actualización del firmware.|it|Attivare l'aggiornamento firmware.");
                            _Progress.Set( _ciProgressPercentWaitingForOk );
                            AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_flash_update ), null, false);
                        }
                        else
                        {
                            ChangeState( enumMethodState.enMsUpdateFirmwareWaitVersionRead );
                            AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_firmware_version ), null, false);
                        }
                    }
                    break;

                case enumMethodState.enMsUpdateFirmwareWaitingForOk:
                    if( !_bComSuccess )
                    {
                        FlashFailed(MergeLangs("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:", ComErrorText()));
                        break;
                    }

                    CAttrVarValue oAttrAState = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_flash_update ) );
                    byte byFlashUpdateState = ( (CAttrVarValueEnum1)oAttrAState ).GetValue();
                    // The device must report waiting_for_ok at this point; any other state fails
                    // the update.
                    if( byFlashUpdateState != (byte)_db.GetValue( enumTLO.en_flash_update_waiting_for_ok ) )
                    {
                        FlashFailed("Device failed to sent waiting for OK after flash update.|de|Während des Firmware-Update ist ein Fehler aufgetreten.|fr|Echec de l'appareil lors de l'émission, attente de l'indication OK après flashage de la mise à jour.|es|Ha ocurrido un error durante la actualización del firmware.|it|Errore durante l'aggiornamento firmware.");
                        break;
                    }

                    ChangeState( enumMethodState.enMsUpdateFirmwareWaitUpdateOk );

                    _Progress.Start("Wait for activation to complete.|de|Bitte warten Sie, bis die Aktivierung abgeschlossen ist.|fr|Attendre la fin de l'activation.|es|Espere hasta que se haya completado la activación.|it|Attendere che l'attivazione sia stata completata.");
                    _Progress.Set( _ciProgressPercentWaitUpdateOk );
                    // Writes update_ok to confirm the update, and the reply must then show
                    // update_running.
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_flash_update ), (byte)_db.GetValue( enumTLO.en_flash_update_update_ok ), true);
                    break;

                case enumMethodState.enMsUpdateFirmwareWaitUpdateOk:
                    if( !_bComSuccess )
                    {
                        FlashFailed(MergeLangs("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:", ComErrorText()));
                        break;
                    }

                    CAttrVarValue oAttrUState = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_flash_update ) );
                    byte byFlashUpdateState2 = ( (CAttrVarValueEnum1)oAttrUState ).GetValue();
                    if( byFlashUpdateState2 != (byte)_db.GetValue( enumTLO.en_flash_update_update_running ) )
                    {
                        FlashFailed("Device responded not with update running.|de|Die neue Firmware konnte nicht gestartet werden.|fr|L'adapteur répond \"La mise à jour n'a pas pu être réalisée\".|es|El adaptador responde que \"la actualización no se ha realizado\".|it|L'adattatore avvisa che non è possibile eseguire l'aggiornamento.");
                        break;
                    }

                    ChangeState( enumMethodState.enMsUpdateFirmwareWaitVersionRead );
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_firmware_version ), null, false);
                    break;

                // Reached after the version read. The success message is shown without testing the
                // _bComSuccess of that read.
                case enumMethodState.enMsUpdateFirmwareWaitVersionRead:
                    _Progress.Stop();
                    UserConfirm("Software update succeeded. Device runs now the new firmware.|de|Software-Aktualisierung wurde erfolgreich durchgeführt. Auf dem Gerät wird nun die neue Firmware ausgeführt.|fr|Mise à jour du logiciel réussie. L'appareil exécute à présent le nouveau firmware.|es|La actualización de software se ha completado satisfactoriamente. El equipo ejecuta ahora el nuevo firmware.|it|Aggiornamento del software eseguito con successo. Il dispositivo utilizza ora il nuovo firmware.");

                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region join network

                case enumMethodState.enMsJoinNetworkStart:
                    // A refusal shows the no-action notice and ends the method without any
                    // transaction.
                    if( !UserQuery("Write join values to device?|de|Sollen die Verbindungswerte zum Gerät geschrieben werden?|fr|Ecrire les valeurs de jonction dans l'appareil ?|es|¿Escribir los valores de conexión en el equipo?|it|Scrivere i valori di connessione nel dispositivo?") )
                    {
                        UserConfirm("No action taken|de|Es wurde keine Maßnahme ergriffen.|fr|Aucune action prise|es|No se ha llevado a cabo ninguna acción|it|Non è stata eseguita alcuna operazione");
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    _byJoinMode = ( (CAttrVarValueEnum1)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_mode ) ) ).GetValue();
                    // Join mode 2 is sent as 1, and other modes are sent unchanged. For example, a
                    // stored 2 is written as 1.
                    if( _byJoinMode == 2 )
                    {
                        _byJoinMode = 1;
                    }

                    // The unboxing cast requires GetValueAnyType to return a boxed uint.
                    uint uiJoinKey1Value = (uint)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_key_1 ) ).GetValueAnyType();
                    _bWriteJoinKey = ( uiJoinKey1Value != 0 );
                    // The key is to be written when any of the four key parts is non-zero. The
                    // checks stop at the first non-zero part.
                    if( !_bWriteJoinKey )
                    {
                        // pwd is 0 .. check if other pwds are not 0

                        _bWriteJoinKey = ( (uint)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_key_2 ) ).GetValueAnyType() != 0 );
                        if( !_bWriteJoinKey )
                        {
                            _bWriteJoinKey = ( (uint)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_key_3 ) ).GetValueAnyType() != 0 );
                            if( !_bWriteJoinKey )
                            {
                                _bWriteJoinKey = ( (uint)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_key_4 ) ).GetValueAnyType() != 0 );
                            }
                        }
                    }

                    // Even a non-zero key is not written when the key 1 handling lacks
                    // enWritableOperational. A missing handling attribute leaves the decision as
                    // it was.
                    if( _bWriteJoinKey )
                    {
                        // are join keys not writable? don't write them
                        CAttrVarHandling oJK1Hnd = _db.GetAttr( CDataBase.TLOAttrTypeId2AttrId( _db.GetTLOId( enumTLO.var_join_key_1 ), eAttrType.ATTR_TYPE_HANDLING ), Types.eOnOfflineIdx.ENOO_ONLINE ) as CAttrVarHandling;
                        if( oJK1Hnd != null )
                        {
                            if( ( oJK1Hnd.GetValue() & (int)eAttrHandlingType.enWritableOperational ) == 0 )
                            {
                                _bWriteJoinKey = false;
                            }
                        }
                    }

                    if( _bWriteJoinKey )
                    {
                        // With a key, the network ID is written at once, and its reply goes to
                        // enMsJoinNetworkWaitIdWritten.
                        ChangeState( enumMethodState.enMsJoinNetworkWaitIdWritten );
                        ushort uiNetworkId = ( (CAttrVarValueUInt2)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_network_id ) ) ).GetValue();
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_network_id ), uiNetworkId, true);
                    }
                    else
                    {
                        // Without a key, device_specific_status_0 is read to find out whether the
                        // device already holds one.
                        ChangeState( enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus );
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_device_specific_status_0 ), null, false);
                    }
                    break;

                case enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus:
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    byte byDevSpecStatus0 = ( ( Types.IAttrValueUnsignedInteger1 )( Types.IAttrValueBitEnum1 )_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_device_specific_status_0 ) ) ).GetValue();

                    // If the no-join-key bit is set, there is nothing to join with, and the method
                    // ends after two notices.
                    if( ( byDevSpecStatus0 & _db.GetValue( enumTLO.en_device_specific_status_0_no_join_key_set ) ) != 0 )
                    {
                        UserConfirm("No Join Key Set!|de|Es wurde kein Netzwerkpasswort festgelegt!|fr|Aucune clé de jonction configurée !|es|¡No se ha definido ninguna contraseña!|it|Non è stata impostata una password di rete!");
                        UserConfirm("No action taken|de|Es wurde keine Maßnahme ergriffen.|fr|Aucune action prise|es|No se ha llevado a cabo ninguna acción|it|Non è stata eseguita alcuna operazione");
                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    ChangeState( enumMethodState.enMsJoinNetworkWaitIdWritten );
                    ushort uiNetworkId2 = ( (CAttrVarValueUInt2)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_network_id ) ) ).GetValue();
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_network_id ), uiNetworkId2, true);
                    break;

                // Reply to the network ID write. Code 16 means the adapter is already joined,
                // other failures get the generic message, and every failure ends the method.
                case enumMethodState.enMsJoinNetworkWaitIdWritten:
                    if( !_bComSuccess )
                    {
                        if( _byResponseCode == 16 /*join restriction*/)
                        {
                            UserConfirm("The access was restricted, because the adapter is connected with the network already.|de|Der Zugang wurde beschränkt, da der Adapter bereits mit dem Netzwerk verbunden ist.|fr|L'accès a été limité parce que l'adaptateur est déjà connecté au réseau.|es|El acceso ha sido restringido porque el adaptador ya está conectado a la red.|it|L'accesso è stato limitato, poiché l'adattatore è già connesso alla rete.");
                        }
                        else
                        {
                            UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                        }

                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    // Code 8 on a successful reply only adds a notice, and the sequence continues.
                    if( _byResponseCode == 8 /*network id change pending*/ )
                    {
                        UserConfirm("Network ID change pending. New Network ID will be used next join.|de|Änderung der Netzwerk-ID steht an. Neue Netzwerk-ID wird beim nächsten Verbindungsaufbau verwendet.|fr|Changement d'ID de réseau en cours. La nouvelle ID de réseau sera utilisée à la prochaine jonction.|es|Cambio de ID de red pendiente. En la siguiente comunicación se va a utilizar el nuevo ID de red.|it|Modifica ID di rete in sospeso. Il nuovo ID di rete sarà utilizzato alla prossima connessione.");
                    }

                    ChangeState( enumMethodState.enMsJoinNetworkWaitResponse );

                    ushort uiNetworkIdOrg = ( (CAttrVarValueUInt2)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_network_id ) ) ).GetValue();

                    // Only the key 1 attribute is written here, and only when _bWriteJoinKey is
                    // still true.
                    if( _bWriteJoinKey )
                    {
                        uint uiJoinKey = (uint)_db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_key_1 ) ).GetValueAnyType();
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_join_key_1 ), uiJoinKey, true, false);
                    }

                    // The join mode write is queued last, and its reply is handled in
                    // enMsJoinNetworkWaitResponse.
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_join_mode ), _byJoinMode, true, true);
                    break;

                case enumMethodState.enMsJoinNetworkWaitResponse:
                    // Code 16 again means that access was restricted because the adapter is
                    // already joined; any reply ends the method.
                    if( !_bComSuccess )
                    {
                        if( _byResponseCode == 16 /*join restriction*/)
                        {
                            UserConfirm("The access was restricted, because the adapter is connected with the network already.|de|Der Zugang wurde beschränkt, da der Adapter bereits mit dem Netzwerk verbunden ist.|fr|L'accès a été limité parce que l'adaptateur est déjà connecté au réseau.|es|El acceso ha sido restringido porque el adaptador ya está conectado a la red.|it|L'accesso è stato limitato, poiché l'adattatore è già connesso alla rete.");
                        }
                        else
                        {
                            UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                        }
                    }
                    else
                    {
                        UserConfirm("Join values written to device.|de|Die Verbindungswerte wurden zum Gerät geschrieben.|fr|Valeurs de jonction écrites dans l'appareil.|es|Los valores de conexión se han escrito en el equipo.|it|I valori di connessione sono stati scritti nel dispositivo.");
                    }

                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region request active advertising

                // Asks for active advertising, which is allowed only once the device has joined.
                case enumMethodState.enMsRequestActiveAdvertisingStart:
                    CAttrVarValue oAttrVarJoinState = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_join_status ) );
                    ushort wJoinState = ( (Types.IAttrValueUnsignedInteger2)( Types.IAttrValueBitEnum2)oAttrVarJoinState).GetValue();

                    // Requires the Normal Operation Commencing bit of the join status; without it
                    // the method ends with a notice.
                    if( ( wJoinState & _db.GetValue( enumTLO.en_join_state_Normal_Operation_Commencing ) ) == 0 )
                    {
                        UserConfirm("Execution of this method at the moment not allowed. Join Device first.|de|Die Verwendung dieser Methode ist derzeit nicht zulässig. Verbinden Sie das Gerät zuerst mit dem Netzwerk.|fr|L'exécution de cette méthode n'est pas autorisée à ce stade. D'abord joindre l'appareil.|es|En estos momento no es posible ejecutar este método. Antes es necesario conectarse al equipo.|it|Al momento l'uso di questo metodo non è consentito. Il dispositivo deve essere prima collegato alla rete.");

                        RunNewState( enumMethodState.enMsFinal );
                        break;
                    }

                    ChangeState( enumMethodState.enMsRequestActiveAdvertisingWaitResponse );

                    oAttrVarJoinState = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_advertising_shed_time_local ) );
                    // The local shed time is copied into the online attribute through its value
                    // parts before the write.
                    long lSheddTime = 0;
                    ( (CAttrVarValueTimeValue4) oAttrVarJoinState ).GetValueParts( out lSheddTime );

                    oAttrVarJoinState = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_advertising_shed_time  ) );
                    ( (CAttrVarValueTimeValue4) oAttrVarJoinState ).SetValueParts( lSheddTime );

                    // The write passes no explicit value; the online shed time was set just before
                    // it.
                    AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_advertising_shed_time ), null, true);
                    break;

                case enumMethodState.enMsRequestActiveAdvertisingWaitResponse:
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                    }
                    else
                    {
                        UserConfirm("Active advertising request started.|de|Anforderung einer aktiven Verbindungsaufforderung wurde gestartet.|fr|Demande de publicité active démarrée.|es|Se ha iniciado una búsqueda de avisos activa.|it|Avviata richiesta per avviso di connessione attiva");
                    }

                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region reset temp min/max

                case enumMethodState.enMsResetTempMinMaxStart:
                    // UserMessage answers the question here, and a false answer shows the
                    // no-action notice.
                    if( UserMessage( "Execute min/max temperature reset?|de|Soll die Mindest-/Maximaltemperatur zurückgesetzt werden?|fr|Exécuter l'initialisation de la température min/max ?|es|¿Restablecer la temperatura máx./mín.?|it|Ripristinare la temperatura min/max?" ) )
                    {
                        ChangeState( enumMethodState.enMsResetTempMinMaxWaitResponse );
                        // Writes the fixed value 3 to the reset attribute; the reply is handled in
                        // enMsResetTempMinMaxWaitResponse.
                        AddMethodTransaction(CConsts.GetEnumDescription( enumTLO.var_reset_temp_min_max ), (byte)3, true);
                    }
                    else
                    {
                        UserConfirm("No action taken|de|Es wurde keine Maßnahme ergriffen.|fr|Aucune action prise|es|No se ha llevado a cabo ninguna acción|it|Non è stata eseguita alcuna operazione");
                        RunNewState( enumMethodState.enMsFinal );
                    }
                    break;

                case enumMethodState.enMsResetTempMinMaxWaitResponse:
                    if( !_bComSuccess )
                    {
                        UserConfirmComError("Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:");
                    }
                    else
                    {
                        UserConfirm("Min/max temperature reset executed.|de|Mindest-/Maximaltemperatur wurde zurückgesetzt.|fr|Initialisation de la température min/max exécutée.|es|Temperatura máx./mín. restablecida.|it|È stata reimpostata la temperatura min/max.");
                    }
                    RunNewState( enumMethodState.enMsFinal );
                    break;

                #endregion

                #region ProgressiveWritten Causes Final Checks

                // Clears the edit flags of the burst and event attributes of every set, with no
                // device traffic, and then finishes.
                case enumMethodState.enMsBurstEditWrittenStart:
                {
                    // 10 burst sets, each with 9 attributes plus 8 device variable code slots and
                    // 8 unit code slots, give 10 × (9 + 16) = 250 calls.
                    for( int iPos = 0; iPos < 10; iPos++ )
                    {
                        ResetEditFlags( enumTLO.var_burst_mode_control_code, iPos );
                        ResetEditFlags( enumTLO.var_burst_sub_device_index, iPos );
                        ResetEditFlags( enumTLO.var_burst_min_period, iPos );
                        ResetEditFlags( enumTLO.var_burst_max_period, iPos );
                        ResetEditFlags( enumTLO.var_burst_trigger_mode, iPos );
                        ResetEditFlags( enumTLO.var_burst_trigger_class, iPos );
                        ResetEditFlags( enumTLO.var_burst_trigger_unit_code, iPos );
                        ResetEditFlags( enumTLO.var_burst_trigger_level, iPos );
                        ResetEditFlags( enumTLO.var_burst_extended_command_number, iPos );

                        for( int iPV = 0; iPV < 8; iPV++ )
                        {
                            ResetEditFlags( enumTLO.var_burst_device_variable_code, iPV, iPos );
                            ResetEditFlags( enumTLO.var_burst_unit_code, iPV, iPos );

                        }
                    }

                    // 5 event sets, each with 12 attributes, 4 standardized masks and 17
                    // device-specific masks, give 5 × 33 = 165 calls.
                    for( int iPos = 0; iPos < 5; iPos++ )
                    {
                        ResetEditFlags( enumTLO.var_event_notification_control_code, iPos );
                        ResetEditFlags( enumTLO.var_event_sub_device_index, iPos );
                        ResetEditFlags( enumTLO.var_event_time_first_unacknowledged, iPos );
                        ResetEditFlags( enumTLO.var_event_notification_retry_time, iPos );
                        ResetEditFlags( enumTLO.var_event_maximum_update_time, iPos );
                        ResetEditFlags( enumTLO.var_event_debounce_interval, iPos );
                        ResetEditFlags( enumTLO.var_event_status, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_device_status, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_extended_device_status, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_device_operating_mode, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_analog_channel_saturated, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_analog_channel_fixed, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_standardized_status, 0, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_standardized_status, 1, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_standardized_status, 2, iPos );
                        ResetEditFlags( enumTLO.var_event_mask_standardized_status, 3, iPos );


                        for( int i = 0; i < 17; i++ )
                        {
                            ResetEditFlags( enumTLO.var_event_mask_device_specific_status, i, iPos );
                        }
                    }

                    RunNewState( enumMethodState.enMsFinal );
                    break;
                }

                #endregion ProgressiveWritten Causes Final Checks

                #region get live list

                // Reads the live list: the device count first, and then one short tag per device,
                // from index 1 upward.
                case enumMethodState.enMsRefreshLiveListStart:
                    _Progress.Start("Wait until device list is read...|de|Bitte warten Sie, bis die Geräteliste gelesen wurde...|fr|Attendre que la liste d'appareils soit lue...|es|Espere hasta que se haya leído toda la lista de equipos...|it|Attendi la lettura dell'elenco dei dispositivi...");
                    ChangeState( enumMethodState.enMsRefreshLiveListNbrSubDevs );
                    AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_number_of_devices_detected ), null, false );
                    break;

                case enumMethodState.enMsRefreshLiveListNbrSubDevs:
                    // A failed count read reports 0 entries.
                    if( !_bComSuccess )
                    {
                        ReportAddressControlLiveList( 0 );
                        break;
                    }

                    CAttrVarValue oAttrValueNumDevs = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_number_of_devices_detected ) );
                    int iNumEntries = ( (CAttrVarValueUInt2)oAttrValueNumDevs ).GetValue();

                    if( iNumEntries == 0 )
                    {
                        ReportAddressControlLiveList( 0 );
                    }
                    else
                    {
                        // N + 1 progress steps: one for the count read, which is stepped now, and
                        // one for each device.
                        _Progress.RangeStart( 0, 100, iNumEntries + 1);
                        _Progress.RangeStep();

                        _iCounter = 1;

                        ChangeState( enumMethodState.enMsRefreshLiveListReadSubDev );
                        AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_sub_device_short_tag, _iCounter ), null, false );
                    }
                    break;

                case enumMethodState.enMsRefreshLiveListReadSubDev:
                    _Progress.RangeStep();

                    if( !_bComSuccess )
                    {
                        ReportAddressControlLiveList( _iCounter );
                    }
                    else
                    {
                        // The count is read again from the cache on each step.
                        CAttrVarValue oAttrValueNodes = _db.GetAttrVarValue( Types.eOnOfflineIdx.ENOO_ONLINE, _db.GetTLOId( enumTLO.var_number_of_devices_detected ) );
                        int iNumEntriesNodes = ( (CAttrVarValueUInt2)oAttrValueNodes ).GetValue();

                        _iCounter += 1;

                        // Example with 3 devices: tags 1, 2 and 3 are read, and
                        // ReportAddressControlLiveList then gets 4. A failure at tag 2 reports 2.
                        if( _iCounter > iNumEntriesNodes )
                        {
                            ReportAddressControlLiveList( _iCounter );
                        }
                        else
                        {
                            ChangeState( enumMethodState.enMsRefreshLiveListReadSubDev );
                            AddMethodTransaction( CConsts.GetEnumDescription( enumTLO.var_sub_device_short_tag, _iCounter ), null, false );
                        }
                    }
                    break;

                #endregion get live list

                // Ends every method that reaches it: calls the completion callback with the status
                // and the attribute, deactivates the method in the database, and returns to idle.
                case enumMethodState.enMsFinal:
                    FinalCallBack( _CallBackOnFin, _eMethodExecStatus, _Attr );
                    _db.MethodActivate( false );
                    ChangeState(enumMethodState.enMsIdle);
                    break;
            }
        }

        #endregion
    }
}
