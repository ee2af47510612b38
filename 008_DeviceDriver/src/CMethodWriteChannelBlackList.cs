/*
 * Writes the pending channel black list to the device in one transaction and tells the user what
 * the outcome means. The value sent comes from the Online copy of
 * var_channel_blacklist_pending_local and is attached to the transaction named after
 * var_channel_blacklist_pending. The next state reads ComSuccess, shows a message and moves to
 * Final, which reports completion and returns to Idle. ChangeState accepts only the listed moves
 * and forces Final on any other.
 */
using System.Collections.Generic;
using SDKTYPELIBLib;
using Types;


namespace DeviceDriver
{
    internal class CMethodWriteChannelBlackList : CMethodBase
    {
        public CMethodWriteChannelBlackList(int attrid, CDataBase db, CProgress progress, 
                                           tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {}

        private enum enumMethodState
        {
            enMsIdle,
            enMsWriteBlackList,
            enMsWaitBlackListWritten,
            enMsFinal
        }

        private enumMethodState _enState = enumMethodState.enMsIdle;

        protected override void Handle_Start()
        {
             // Entry point from the base class: leaves Idle for the write state and runs it at
             // once.
             RunNewState(enumMethodState.enMsWriteBlackList);
        }

        /// <summary>
        /// Returns false only in Idle or an unlisted state, which RunNewState treats as an abort.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool retVal = true;

            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    retVal = false;
                    break;
                case enumMethodState.enMsWriteBlackList:
                    // perform action Write channel black list
                    ChangeState(enumMethodState.enMsWaitBlackListWritten);

                    // The trailing 0 is GetValueUInt's default argument. The result is cast to
                    // uint before it is handed to the transaction.
                    AddMethodTransaction(CConsts.GetEnumDescription(
                                            enumTLO.var_channel_blacklist_pending), 
                                            (uint)GetValueUInt(eOnOfflineIdx.Online, enumTLO.var_channel_blacklist_pending_local,0),true);
                    break;

                case enumMethodState.enMsWaitBlackListWritten:
                    {
                        // On failure, break leaves the case right after RunNewState, so the reset
                        // hint and the second RunNewState below are skipped.
                        if (!ComSuccess)
                        {
                            UserMessage("An error occured during Channel Black List write. The process will be aborted.");
                            RunNewState( enumMethodState.enMsFinal);
                            break;
                        }
                        else
                        {
                           // The message says the written list takes effect only after a device
                           // reset, which this method does not start.
                           UserMessage("Execute a Device Reset in order to activate the written channel black list.");
                        }
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    break;

                case enumMethodState.enMsFinal:
                    // Reports completion, then parks in Idle.
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.enMsIdle);
                    break;

                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }

        // Finite State Machine for the method execution

        private void RunNewState(enumMethodState newState)
        {
            // Switches state and runs it immediately. A refused move or a false result marks the
            // method as partially executed and finishes it.
            bool bOk = false;

            bOk = ChangeState(newState);
            if (bOk)
            {
                bOk = ExecuteState();
            }
            if (!bOk)
            {
                // error while changing the state or executing a state, abort the method
                MethodExecStatus = eMethodExecStatus.ePartiallyExecuted;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// From enMsWriteBlackList only enMsWaitBlackListWritten is allowed. Any refused move sets
        /// Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bReturn = false;
            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    switch (newState)
                    {
                        case enumMethodState.enMsWriteBlackList:
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsWriteBlackList:
                    switch (newState)
                    {
                        case enumMethodState.enMsWaitBlackListWritten:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsWaitBlackListWritten:
                    switch (newState)
                    {
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsFinal:
                    switch (newState)
                    {
                        case enumMethodState.enMsIdle:
                            bReturn = true;
                            break;
                    }
                    break;
            }
            if (bReturn)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumMethodState.enMsFinal;
            }
            return bReturn;
        }


    }
}
