/*
 * Reads a device's statistics (neighbour count, communication latency, join count and latest join
 * date and time) and stores each one as a text value in the online set. A small state machine
 * drives the read. Handle_Start enters ReadVariablesStart, which blanks the text values, builds a
 * 5-byte long address from a hex string and queues one transaction. WaitReadVariablesResponse
 * copies the results, and Final reports completion and returns to Idle. ChangeState guards every
 * move of _enState; an illegal move forces Final and makes RunNewState mark the method failed.
 */
using System;
using SDKTYPELIBLib;

namespace DeviceDriver
{
    class CMethodReadDeviceStatistics : CMethodBase
    {
        /// <summary>
        /// States of the read; the legal moves between them are listed in ChangeState, and Idle is
        /// both the start and the end point.
        /// </summary>
        private enum enumStateMachine
        {
            Idle,
            ReadVariablesStart,
            WaitReadVariablesResponse,
            Final
        }
        /// <summary>
        /// Current state, read by Handle_ExecuteState and changed only through ChangeState.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.Idle;
        public CMethodReadDeviceStatistics(Int32 attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }
        protected override void Handle_Start()
        {
            // ChangeState allows Idle to move to ReadVariablesStart, so the first state is entered
            // and run at once.
            RunNewState(enumStateMachine.ReadVariablesStart);
        }
        /// <summary>
        /// Runs the code for the current state. It returns false only when there is nothing to run
        /// (Idle or an unknown state), which RunNewState and OnResetWait treat as a failure.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool bRetVal = true;
            switch (_enState)
            {
                case enumStateMachine.Idle:
                    {
                        bRetVal = false;
                        break;
                    }

                case enumStateMachine.ReadVariablesStart:
                    {
                        // clear NOMSG's
                        string sTemp="";
                        // The four text results are blanked first, so a read that stops early
                        // leaves none of the values from an earlier run behind.
                        SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_number_of_neighbours_ascii, "");
                        SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_communication_latency_ascii, "");
                        SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_number_of_joins_ascii, "");
                        SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_recent_join_date_ascii, "");

                        // Convert the 10 hex chars in a 5 byte array.
                        sTemp = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_longaddress_hex, "");
                        // Stops without reading when the address has fewer than 10 characters or
                        // the I/O card value is 251. Because 251 is also the default passed to
                        // GetValueUInt, a missing value takes the same path. Final is a legal move
                        // here, so the method ends without being marked failed.
                        if (sTemp.Length < 10 || GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_iocard, 251u) == 251u) // Check no message
                        {
                            RunNewState(enumStateMachine.Final);
                        }
                        else
                        {
                            byte[] bLongAddress = new byte[5];
                            // Reads the first 10 characters as five hex pairs; for example
                            // "0A1B2C3D4E" gives 0x0A, 0x1B, 0x2C, 0x3D, 0x4E, and any characters
                            // after the tenth are ignored.
                            for (int j = 0; j < 5; j++)
                            {
                                // Add the byte to the Long address array.
                                try
                                {
                                    bLongAddress[j] = Convert.ToByte(sTemp.Substring(j * 2, 2), 16);
                                }
                                catch
                                {
                                    // A pair that is not valid hex, such as "G1", makes
                                    // Convert.ToByte throw and that byte is set to 0, so the
                                    // address always has five bytes.
                                    bLongAddress[j] = 0;
                                }
                            }

                            // Add the Device Long Address to our transaction groups param key.
                            SetValue(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_longaddress, bLongAddress);

                            // The state is switched before the transaction is queued, so the next
                            // run of the state machine treats the reply as the answer to this
                            // read.
                            ChangeState(enumStateMachine.WaitReadVariablesResponse);

                            // Only this one transaction is queued; the reply branch then reads all
                            // four statistics from the online values.
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_number_of_neighbours), null, false, true);
                        }
                        break;
                    }

                case enumStateMachine.WaitReadVariablesResponse:
                    {
                        // On a failed exchange the text values stay blank from the start state and
                        // the method still ends through Final without being marked failed.
                        if (!ComSuccess)
                        {
                            RunNewState(enumStateMachine.Final);
                        }
                        else
                        {
                            // Get variables and update in ascii.
                            string sTemp="", sTemp1="";
                            sTemp = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_number_of_neighbours, "");
                            SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_number_of_neighbours_ascii, sTemp);

                            sTemp = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_communication_latency, "");
                            SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_communication_latency_ascii, sTemp);

                            sTemp = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_number_of_joins, "");
                            SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_number_of_joins_ascii, sTemp);

                            sTemp = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_recent_join_date, "");
                            sTemp1 = GetValueString(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_recent_join_time, "");

                            // Date and time are joined with a single space; if both are missing
                            // the stored text is a lone space rather than an empty string.
                            SetValueWithUpdate(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_recent_join_date_ascii, sTemp + " " + sTemp1);

                            RunNewState(enumStateMachine.Final);
                        }
                        break;
                    }

                case enumStateMachine.Final:
                    {
                        // Reports completion first and then returns to Idle, the only move
                        // ChangeState allows from Final, so the method can be started again.
                        MethodExecutionFinished();
                        ChangeState(enumStateMachine.Idle);
                        break;
                    }

                default:
                    {
                        bRetVal = false;
                        break;
                    }
            }



            return bRetVal;
        }
        /// <summary>
        /// Moves to newState and runs it straight away; if the move is illegal or the state's code
        /// returns false, the method is marked failed and finished. States call this from inside
        /// Handle_ExecuteState, so one call can run several states in a row, e.g.
        /// ReadVariablesStart straight into Final.
        /// </summary>
        private void RunNewState(enumStateMachine newState)
        {
            bool success = false;

            success = ChangeState(newState);
            if (success)
            {
                success = ExecuteState();
            }
            if (!success)
            {
                MethodExecStatus = Types.eMethodExecStatus.eMethodFailed;
                MethodExecutionFinished();
            }
        }
        /// <summary>
        /// Checks newState against the table for the current state. On a legal move it stores
        /// newState and returns true; otherwise it forces Final and returns false. Example: from
        /// WaitReadVariablesResponse only Final is legal, so asking for ReadVariablesStart leaves
        /// _enState at Final.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool validChange = false;
            switch (_enState)
            {
                case enumStateMachine.Idle:
                    switch (newState)
                    {
                        case enumStateMachine.ReadVariablesStart:
                        case enumStateMachine.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumStateMachine.ReadVariablesStart:
                    switch (newState)
                    {
                        case enumStateMachine.WaitReadVariablesResponse:
                        case enumStateMachine.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumStateMachine.WaitReadVariablesResponse:
                    switch (newState)
                    {
                        case enumStateMachine.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumStateMachine.Final:
                    validChange = (newState == enumStateMachine.Idle);
                    break;
            }

            if (validChange)
                _enState = newState;
            else
            {
                _enState = enumStateMachine.Final;// cancel operation.
            }

            return validChange;
        }
        /// <summary>
        /// This method handles the reply after delay elapses
        /// </summary>
        protected void OnResetWait(object sender)
        {
            // Runs whatever state is current; a false return (Idle or an unknown state) marks the
            // method failed and finishes it.
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.eMethodFailed;
                MethodExecutionFinished();
            }
        }
    }
}
