/*
 * Starts a device self-test with one queued command and reports whether the request went through.
 * Handle_Start enters enMsSelfTestStart, which builds the command and queues it directly on Db.
 * enMsSelfTestWaitResponse then shows the result message and moves to enMsFinal, which ends the
 * method and returns to enMsIdle. The test result itself is not read here; the success message
 * points the user to the status flags.
 */
namespace DeviceDriver
{
    internal class CMethodSelftest : CMethodBase
    {
        private enum enumStateMachine
        {
            enMsIdle,
            enMsSelfTestStart,
            enMsSelfTestWaitResponse,
            enMsFinal
        }

        /// <summary>
        /// Command number passed to CCmd for the self-test request.
        /// </summary>
        private const ushort _cuiCmdSelfTest = 41;

        /// <summary>
        /// Current state. ChangeState accepts only the listed moves and falls back to enMsFinal on
        /// any other.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.enMsIdle;

        public CMethodSelftest(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack) : base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.enMsSelfTestStart);
        }


        /// <summary>
        /// Returns false only for enMsIdle or an unknown state, which RunNewState turns into a
        /// failed method.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool fRet = true;

            switch (_enState)
            {
                case enumStateMachine.enMsIdle:
                    fRet = false;
                    break;

                case enumStateMachine.enMsSelfTestStart:
                    // Switching state first makes the wait case handle the queued command's
                    // outcome.
                    ChangeState(enumStateMachine.enMsSelfTestWaitResponse);
                    // Builds the queue item by hand rather than by variable name. It holds command
                    // 41, a response table in which code 0 counts as success, a CAttrVarValueUInt2
                    // holding 0, and OnTransaction passed as the callback.
                    Db.AddMethodTransaction(new CCmdQueueItem(Db, new CCmd(_cuiCmdSelfTest, null, null, new CResponseCode[] { new CResponseCode((byte)0, CResponseCode.enResponseAction.Success, "No Command-Specicific Errors") }), new CAttrVarValueUInt2((ushort)0), null, OnTransaction));
                    break;


                case enumStateMachine.enMsSelfTestWaitResponse:
                    // Either outcome only informs the user; the method then ends through
                    // enMsFinal.
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                    }
                    else
                    {
                        UserMessage("Self-test started. See status flags for result.|jp|セルフテストが始まりました。 結果を、ステータスフラグから見てください。");
                    }
                    RunNewState(enumStateMachine.enMsFinal);
                    break;


                case enumStateMachine.enMsFinal:
                    // Finishes and goes back to enMsIdle so that Handle_Start can run the test
                    // again.
                    MethodExecutionFinished();
                    ChangeState(enumStateMachine.enMsIdle);
                    break;

                default:
                    fRet = false;
                    break;
            }

            return fRet;
        }

        /// <summary>
        /// Moves to newState and runs it. A refused move or a false result marks the method as
        /// Failed and finishes it.
        /// </summary>
        private void RunNewState(enumStateMachine newState)
        {
            bool fRet = false;
            fRet = ChangeState(newState);
            if (fRet)
            {
                fRet = ExecuteState();
            }

            if (!fRet)
            {
                MethodExecStatus = Types.eMethodExecStatus.Failed;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Allowed moves are: enMsIdle to start or final, start to wait or final, wait to final,
        /// and final to idle. Any other move stores enMsFinal and returns false.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool fRet = false;

            switch (_enState)
            {
                case enumStateMachine.enMsIdle:
                    switch (newState)
                    {
                        case enumStateMachine.enMsSelfTestStart:
                        case enumStateMachine.enMsFinal:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsSelfTestStart:
                    switch (newState)
                    {
                        case enumStateMachine.enMsSelfTestWaitResponse:
                        case enumStateMachine.enMsFinal:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsSelfTestWaitResponse:
                    switch (newState)
                    {
                        case enumStateMachine.enMsFinal:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsFinal:
                    switch (newState)
                    {
                        case enumStateMachine.enMsIdle:
                            fRet = true;
                            break;
                    }
                    break;


            }

            if (fRet)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumStateMachine.enMsFinal;
            }

            return fRet;
        }

        protected void OnResetWait(object sender)
        {
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.Failed;
                MethodExecutionFinished();
            }
        }
    }
}
