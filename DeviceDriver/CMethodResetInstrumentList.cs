/*
 * Rebuilds the device's instrument list after the user confirms, using the same state-machine
 * pattern as the other method classes. On confirmation it starts a progress display, sets
 * var_reset_action to 1 online and queues a transaction for it. The response state reports the
 * outcome and always passes through enMsDeviceResetFin, which stops the progress display before
 * finishing. Declining skips straight to enMsFinal, so the progress display is stopped only on the
 * path that started it.
 */
using System;
using System.Collections.Generic;

namespace DeviceDriver
{
    internal class CMethodResetInstrumentList : CMethodBase
    {
        private enum enumStateMachine
        {
            enMsIdle,
            enMsInstrumentListResetStart,
            enMsInstrumentListResetWaitResponse,
            enMsDeviceResetFin,
            enMsFinal
        }

        /// <summary>
        /// Starts at enMsIdle, from which ChangeState accepts only the reset start or enMsFinal.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.enMsIdle;

        public CMethodResetInstrumentList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack) : base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.enMsInstrumentListResetStart);
        }


        protected override bool Handle_ExecuteState()
        {
            bool fRet = true;

            switch (_enState)
            {
                case enumStateMachine.enMsIdle:
                    fRet = false;
                    break;

                case enumStateMachine.enMsInstrumentListResetStart:
                    // The prompt warns that the connection drops for a few seconds. Declining ends
                    // the method without sending anything to the device.
                    if (!UserQuery("Perform rebuild of instrument list? During rebuild the connection to the device will be lost for a few seconds.|jp|デバイスリストの再構築を実行しますか？Modbusマッピングは働かないもしれません。再構築中には、デバイスへの接続は数秒間失われるでしょう。"))
                    {
                        RunNewState(enumStateMachine.enMsFinal);
                        break;
                    }
                    else
                    {
                        this.Progress.Start("Execute Instrument List Reset. Please wait…|jp|デバイスリストのリセットを実行してください。お待ちください…。");
                        // The state moves before the value is set and queued, so the response is
                        // handled by the enMsInstrumentListResetWaitResponse case.
                        ChangeState(enumStateMachine.enMsInstrumentListResetWaitResponse);
                        // The value 1 is set in the online data before the transaction for the
                        // same variable is queued, with null as its value argument and both flags
                        // true.
                        SetValue(Types.eOnOfflineIdx.Online, enumTLO.var_reset_action, 1);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true, true);
                    }
                    break;

                case enumStateMachine.enMsInstrumentListResetWaitResponse:
                    // Both outcomes only send the user a message and then continue to
                    // enMsDeviceResetFin, the one move allowed from here, so the progress display
                    // is always stopped.
                    if (ComSuccess)
                    {
                        UserMessage("Method finished with success.|jp|メソッドが成功裏に終わりました。");
                    }
                    else
                    {
                        UserMessage("An error occured during Instrument List Reset. The process will be aborted|jp|デバイスリスト リセット中ににエラーが発生しました。プロセスは中断されるでしょう。");
                    }
                    RunNewState(enumStateMachine.enMsDeviceResetFin);
                    break;

                case enumStateMachine.enMsDeviceResetFin:
                    // Closes the progress display opened at confirmation, before the method ends.
                    this.Progress.Stop();
                    RunNewState(enumStateMachine.enMsFinal);
                    break;

                case enumStateMachine.enMsFinal:
                    // Ends the method and returns to enMsIdle so that it can be started again.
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
        /// Moves to newState and runs it at once. A refused move, or a state that returns false,
        /// sets MethodExecStatus to Failed and finishes the method.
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
        /// Unlike the diagnostic-bits table, enMsIdle may go directly to enMsFinal, while the
        /// waiting state may go only to enMsDeviceResetFin. Any move not listed forces enMsFinal
        /// and returns false.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool fRet = false;

            switch (_enState)
            {
                case enumStateMachine.enMsIdle:
                    switch (newState)
                    {
                        case enumStateMachine.enMsInstrumentListResetStart:
                        case enumStateMachine.enMsFinal:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsInstrumentListResetStart:
                    switch (newState)
                    {
                        case enumStateMachine.enMsInstrumentListResetWaitResponse:
                        case enumStateMachine.enMsFinal:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsInstrumentListResetWaitResponse:
                    switch (newState)
                    {
                        case enumStateMachine.enMsDeviceResetFin:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.enMsDeviceResetFin:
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
