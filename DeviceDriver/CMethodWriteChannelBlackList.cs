/*
 * Sends a locally held pending channel blacklist to the device in one transaction. Handle_Start
 * enters enMsWriteBlackList, which reads the online value of var_channel_blacklist_pending_local
 * and queues it as var_channel_blacklist_pending. enMsWaitBlackListWritten then reports the
 * outcome and ends through enMsFinal. There is no confirmation prompt, and the success message
 * tells the user that a device reset is still needed to activate the list.
 */
using System.Collections.Generic;

namespace DeviceDriver
{
    internal class CMethodWriteChannelBlackList : CMethodBase
    {
        private enum enumStateMachine
        {
            enMsIdle,
            enMsWriteBlackList,
            enMsWaitBlackListWritten,
            enMsFinal
        }

        /// <summary>
        /// Current state. It starts at enMsIdle, the only state from which Handle_Start's move is
        /// accepted.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.enMsIdle;

        public CMethodWriteChannelBlackList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack) : base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.enMsWriteBlackList);
        }


        protected override bool Handle_ExecuteState()
        {
            bool fRet = true;

            switch (_enState)
            {
                case enumStateMachine.enMsIdle:
                    fRet = false;
                    break;

                case enumStateMachine.enMsWriteBlackList:
                    // Moving first makes the wait case handle this transaction's result;
                    // enMsWriteBlackList may move only to the wait state.
                    ChangeState(enumStateMachine.enMsWaitBlackListWritten);
                    // The value queued for the pending blacklist comes from its local counterpart,
                    // read from the online data with 0u as the last argument.
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_channel_blacklist_pending), GetValueUInt(Types.eOnOfflineIdx.Online, enumTLO.var_channel_blacklist_pending_local, 0u), true);
                    break;


                case enumStateMachine.enMsWaitBlackListWritten:
                    // Success and failure are only reported to the user; both paths go to
                    // enMsFinal.
                    if (!ComSuccess)
                    {
                        UserMessage("An error occured during Channel Black List write. The process will be aborted.|jp|チャネルブラックリスト書き込み中にエラーが発生しました。 プロセスは中断されるでしょう。");
                    }
                    else
                    {
                        UserMessage("Execute a Device Reset in order to activate the written channel black list.|jp|書き込まれたチェネルブラックリストを活性化させるために、デバイスリセットを実行してください。");
                    }
                    RunNewState(enumStateMachine.enMsFinal);
                    break;

                case enumStateMachine.enMsFinal:
                    // Ends the method and returns to enMsIdle so that it can run again.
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
        /// Moves to newState and runs it at once. A refused move or a false return sets
        /// MethodExecStatus to Failed and calls MethodExecutionFinished.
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
        /// Only the listed moves are stored, and enMsIdle may also jump to enMsFinal. Any other
        /// move forces enMsFinal and returns false.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool fRet = false;

            switch (_enState)
            {
                case enumStateMachine.enMsIdle:
                    switch (newState)
                    {
                        case enumStateMachine.enMsWriteBlackList:
                        case enumStateMachine.enMsFinal:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsWriteBlackList:
                    switch (newState)
                    {
                        case enumStateMachine.enMsWaitBlackListWritten:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsWaitBlackListWritten:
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
    }
}
