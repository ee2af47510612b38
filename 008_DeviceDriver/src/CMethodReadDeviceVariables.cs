/*
 * Reads a device's analogue value and its PV, SV, TV and QV, and stores each one as text.
 * Handle_Start enters ReadVariablesStart. That step clears the five text values and, unless the
 * iocard value equals the 251 fallback, queues one transaction and waits.
 * WaitReadVariablesResponse then reads each value as a float and writes its text form, leaving the
 * text empty when no value is stored. ChangeState guards every move of _enState. RunNewState runs
 * the new state at once and turns a refused move or a failed step into COMM_ERROR, and OnResetWait
 * re-runs the current state with the same error handling.
 */
namespace DeviceDriver
{
    class CMethodReadDeviceVariables : CMethodBase
    {
        enum enumMethodState
        {
            Idle = 0,
            ReadVariablesStart,
            WaitReadVariablesResponse,
            Final
        };

        /// <summary>
        /// The current step of the method, which only ChangeState writes.
        /// </summary>
        enumMethodState _enState = enumMethodState.Idle;

        // constructor

        public CMethodReadDeviceVariables(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {

        }

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.ReadVariablesStart);
        }


        /// <summary>
        /// Runs the step for _enState. A false result from Idle or from an unknown state is
        /// reported by the caller as COMM_ERROR.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool iRet = true;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    iRet = false;
                    break;

                case enumMethodState.ReadVariablesStart:

                    // The values are cleared first, so a skipped or failed read leaves all five
                    // text values empty.
                    SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_analoguevalue_ascii, "");
                    SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_pv_ascii, "");
                    SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_sv_ascii, "");
                    SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_qv_ascii, "");
                    SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_tv_ascii, "");


                    // No long address is checked here; only the iocard value decides whether to
                    // skip the read. A value equal to the 251 fallback, whether stored or absent,
                    // goes to Final without an error status.
                    if (GetValueUInt(TOnOfflineIndex, enumTLO.var_device_iocard, 251u) == 251u)
                    {
                        // deviceid is non essential iocard
                        RunNewState(enumMethodState.Final);
                        break;
                    }

                    // The wait state is set before the transaction is queued, so the next
                    // ExecuteState call handles the reply rather than the start step.
                    // ReadVariablesStart always allows this move, so the result is not checked.
                    ChangeState(enumMethodState.WaitReadVariablesResponse);

                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_analoguevalue), null, false, true);

                    break;

                case enumMethodState.WaitReadVariablesResponse:

                    // On a failed transaction the text values stay empty from the start step, and
                    // no error status is set here.
                    if (ComSuccess == false)
                    {
                        RunNewState(enumMethodState.Final);
                    }
                    else
                    {
                        string sStr = "";
                        float iVal = 0f;

                        // NaN is the fallback, so float.IsNaN detects a missing value and the text
                        // is written as an empty string. A stored NaN is treated the same way.
                        iVal = GetValueFloat(TOnOfflineIndex, enumTLO.var_device_analoguevalue, float.NaN);

                        if (float.IsNaN(iVal))
                        {
                            sStr = "";
                        }
                        else
                        {
                            // float.ToString() uses the current culture, so 12.5 becomes "12,5"
                            // under a culture whose decimal separator is a comma.
                            sStr = iVal.ToString();
                        }
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_analoguevalue_ascii, sStr);

                        
                        iVal = GetValueFloat(TOnOfflineIndex, enumTLO.var_device_pv, float.NaN);

                        if (float.IsNaN(iVal))
                        {
                            sStr = "";
                        }
                        else
                        {
                            sStr = iVal.ToString();
                        }
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_pv_ascii, sStr);

                        iVal = GetValueFloat(TOnOfflineIndex, enumTLO.var_device_sv, float.NaN);

                        if (float.IsNaN(iVal))
                        {
                            sStr = "";
                        }
                        else
                        {
                            sStr = iVal.ToString();
                        }
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_sv_ascii, sStr);

                        
                        // TV is converted before QV. Each value is handled on its own, so the
                        // order does not change any result.
                        iVal = GetValueFloat(TOnOfflineIndex, enumTLO.var_device_tv, float.NaN);

                        if (float.IsNaN(iVal))
                        {
                            sStr = "";
                        }
                        else
                        {
                            sStr = iVal.ToString();
                        }
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_tv_ascii, sStr);

                        
                        iVal = GetValueFloat(TOnOfflineIndex, enumTLO.var_device_qv, float.NaN);

                        if (float.IsNaN(iVal))
                        {
                            sStr = "";
                        }
                        else
                        {
                            sStr = iVal.ToString();
                        }
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_qv_ascii, sStr);

                        RunNewState(enumMethodState.Final);
                    }

                    break;

                case enumMethodState.Final:

                    // Completion is reported first, and then the state returns to Idle, which is
                    // the only move that Final allows.
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);
                    break;

                default:
                    iRet = false;
                    break;
            }

            return iRet;
        }

        /// <summary>
        /// Moves to newState and runs it immediately. A refused move or a false result from
        /// ExecuteState sets COMM_ERROR and finishes the method.
        /// </summary>
        void RunNewState(enumMethodState newState)
        {
            bool iRet = false;

            iRet = ChangeState(newState);

            if (iRet)
            {
                iRet = ExecuteState();
            }

            if (!iRet)
            {
                MethodExecStatus = Types.eMethodExecStatus.COMM_ERROR;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Idle may go to ReadVariablesStart or Final, ReadVariablesStart to
        /// WaitReadVariablesResponse or Final, WaitReadVariablesResponse only to Final, and Final
        /// only to Idle. Any other request forces Final and returns false.
        /// </summary>
        bool ChangeState(enumMethodState newState)
        {
            bool iRet = false;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.ReadVariablesStart:
                        case enumMethodState.Final:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.ReadVariablesStart:
                    switch (newState)
                    {
                        case enumMethodState.WaitReadVariablesResponse:
                        case enumMethodState.Final:
                            iRet = true;
                            break;
                    };
                    break;


                case enumMethodState.WaitReadVariablesResponse:
                    switch (newState)
                    {
                        case enumMethodState.Final:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.Final:
                    iRet = (newState == enumMethodState.Idle);
                    break;
            };

            if (iRet)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumMethodState.Final;
            }

            return iRet;
        }

        /// <summary>
        /// Runs the current state again through ExecuteState and finishes the method as COMM_ERROR
        /// if that returns false.
        /// </summary>
        protected void OnResetWait(object sender)
        {
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.COMM_ERROR;
                MethodExecutionFinished();
            }
        }
    }
}
