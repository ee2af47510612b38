/*
 * Reads a device's neighbour count, communication latency, join count and most recent join date,
 * and stores each one as a text value. Handle_Start enters ReadVariablesStart. That step clears
 * the four text values, checks the device's long address and iocard value, converts the hex
 * address into five bytes and queues one transaction. WaitReadVariablesResponse then copies each
 * raw value into its text counterpart. ChangeState guards every move of _enState. RunNewState
 * pairs a move with an immediate ExecuteState call and turns a refused move or a failed step into
 * COMM_ERROR.
 */
using System;

namespace DeviceDriver
{
    class CMethodReadDeviceStatistics : CMethodBase
    {
        /// <summary>
        /// The states run in order Idle, ReadVariablesStart, WaitReadVariablesResponse, Final and
        /// then back to Idle; ChangeState lists which jumps are allowed.
        /// </summary>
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

        public CMethodReadDeviceStatistics(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {

        }

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.ReadVariablesStart);
        }


        /// <summary>
        /// Runs one step for the current _enState. It returns false from Idle or from an unknown
        /// state, and the caller then reports COMM_ERROR.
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
                    {
                        string sAddr = "";

                        // The text values are cleared first, so a skipped or failed read leaves
                        // them empty rather than holding earlier results.
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_number_of_neighbours_ascii, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_communication_latency_ascii, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_number_of_joins_ascii, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_recent_join_date_ascii, "");

                        sAddr = GetValueString(TOnOfflineIndex, enumTLO.var_device_longaddress_hex, "");

                        // A hex address shorter than ten characters cannot yield five bytes. An
                        // iocard value equal to the 251 fallback also skips the read, whether that
                        // value is stored or absent. In both cases the method goes straight to
                        // Final without an error status.
                        if (sAddr.Length < 10 || GetValueUInt(TOnOfflineIndex, enumTLO.var_device_iocard, 251u) == 251u)
                        {
                            // no address for deviceid or deviceid is non essential iocard
                            RunNewState(enumMethodState.Final);
                            break;
                        }

                        byte[] bAddr = new byte[5];

                        // Each pair of hex digits becomes one byte, so "0A1B2C3D4E" gives 0x0A,
                        // 0x1B, 0x2C, 0x3D, 0x4E. Characters after the tenth are ignored, and a
                        // pair that is not valid hex becomes 0 instead of aborting.
                        for (int i = 0; i < 5; i++)
                        {
                            try
                            {
                                bAddr[i] = Convert.ToByte(sAddr.Substring(i * 2, 2), 16);
                            }
                            catch
                            {
                                bAddr[i] = 0;
                            }
                        }

                        SetValue(TOnOfflineIndex, enumTLO.var_device_longaddress, bAddr);

                        // The wait state is set before the transaction is queued, so the next
                        // ExecuteState call, for example from OnResetWait, handles the reply
                        // instead of starting again. The result is not checked because
                        // ReadVariablesStart always allows this move.
                        ChangeState(enumMethodState.WaitReadVariablesResponse);

                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_number_of_neighbours), null, false, true);
                    }
                    break;

                case enumMethodState.WaitReadVariablesResponse:

                    // A failed transaction leaves the text values empty and finishes without
                    // setting an error status here.
                    if (ComSuccess == false)
                    {
                        RunNewState(enumMethodState.Final);
                    }
                    else
                    {
                        string sStr = "";
                        string sDate = "";

                        sStr = GetValueString(TOnOfflineIndex, enumTLO.var_device_number_of_neighbours, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_number_of_neighbours_ascii, sStr);
                        sStr = GetValueString(TOnOfflineIndex, enumTLO.var_device_communication_latency, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_communication_latency_ascii, sStr);
                        sStr = GetValueString(TOnOfflineIndex, enumTLO.var_device_number_of_joins, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_number_of_joins_ascii, sStr);
                        // Date and time are joined with one space, so date D and time T give "D
                        // T". When both are missing, the result is a single space.
                        sStr = GetValueString(TOnOfflineIndex, enumTLO.var_device_recent_join_date, "");
                        sDate = GetValueString(TOnOfflineIndex, enumTLO.var_device_recent_join_time, "");
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_recent_join_date_ascii, sStr + " " + sDate);

                        RunNewState(enumMethodState.Final);
                    }

                    break;

                case enumMethodState.Final:

                    // Final reports completion and then rests in Idle, the only state that Final
                    // may move to.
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
        /// Moves to newState and runs it at once. Either a refused move or a false result from
        /// ExecuteState marks the method COMM_ERROR and finishes it.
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
        /// Checks newState against the moves allowed from _enState. On success it stores newState;
        /// otherwise it forces Final and returns false so that the caller reports an error.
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
        /// Runs the current state again through ExecuteState. A false result finishes the method as
        /// COMM_ERROR, which is the same handling as RunNewState.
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
