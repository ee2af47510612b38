/*
 * Starts a device self-test by sending command 41 and tells the user whether the command went
 * through. Handle_Start moves from Idle to SelfTestStart. That state queues the command on the
 * database's method-transaction queue, with OnTransaction as its completion handler. The next
 * state reads ComSuccess, shows a message and moves to Final, which reports completion and returns
 * to Idle. ChangeState checks each move against a fixed table and sends any refused move to Final.
 */
using System;

using Types;

namespace DeviceDriver
{
    internal class CMethodSelftest : CMethodBase
    {
        private enum enumMethodState
        {
            enMsIdle,
            enMsSelfTestStart,
            enMsSelfTestWaitResponse,
            enMsFinal
        }

        private enumMethodState _enState = enumMethodState.enMsIdle;

        /// <summary>
        /// Command number sent to the device. The response table built with it gives an action only
        /// for code 0, mapped to Success.
        /// </summary>
        private const UInt16 _cuiCmdSelfTest = 41;

        public CMethodSelftest(int attrid,
                               CDataBase db,  CProgress progress,  tMethodExecCallBack callBack): 
                        base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            // Entry point from the base class: leaves Idle for SelfTestStart and runs it at once.
            RunNewState(enumMethodState.enMsSelfTestStart);
        }

        /// <summary>
        /// Returns false only in Idle or an unlisted state, which makes RunNewState abort the
        /// method.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool retVal = true;

            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    retVal = false;
                    break;
                case enumMethodState.enMsSelfTestStart:
                    // start performing self-test
                    {
                        ChangeState(enumMethodState.enMsSelfTestWaitResponse);      // must be before AddMethodTransaction()
                        // The two null arguments are passed to CCmd as they stand, and only
                        // response code 0 has an entry.
                        CCmd cmd = new CCmd(_cuiCmdSelfTest, null, null, new CResponseCode[] { new CResponseCode(0,
                         CResponseCode.enResponseAction.Success, "No Command-Specicific Errors") });
                        // Unlike the other methods here, this queues a CCmdQueueItem directly on
                        // Db. The item carries a CAttrVarValueUInt2 of 0 and this method's
                        // OnTransaction callback.
                        Db.AddMethodTransaction(new CCmdQueueItem(Db,
                                           cmd,
                                                new CAttrVarValueUInt2(0),
                                                null,
                                                OnTransaction));
                    }
                    break;
                case enumMethodState.enMsSelfTestWaitResponse:
                    // wait for self-test command response
                    if (!ComSuccess)
                    {
                        // ComErrorText is merged into the failure text. On success the message
                        // only confirms the start; the outcome of the test itself is left to the
                        // status flags.
                        UserMessage(MergeLangs("Failed with error:", ComErrorText()));
                    }
                    else
                    {
                        UserMessage("Self-test started. See status flags for result.");
                    }
                    // Both outcomes end the same way.
                    RunNewState(enumMethodState.enMsFinal);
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
        /// SelfTestWaitResponse may move only to Final, and Final only to Idle. Any refused move
        /// also sets Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bReturn = false;
            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    switch (newState)
                    {
                        case enumMethodState.enMsSelfTestStart:
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsSelfTestStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsSelfTestWaitResponse:
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsSelfTestWaitResponse:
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

        protected void OnResetWait(object sender)
        {
            if (!ExecuteState())
            {
                // error while executing a state, abort the method
                MethodExecStatus = eMethodExecStatus.ePartiallyExecuted;
                MethodExecutionFinished();
            }
        }

    }
}
