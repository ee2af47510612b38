/*
 * Runs a reset sequence on a device as a state machine, after the user confirms it. Handle_Start
 * enters Start, which asks the user. Each later state checks ComSuccess for the transaction queued
 * by the state before it, then moves on and queues the next one. The chain is: the device list
 * read, device_specific_status_0 read and queued again, the configuration change counter read and
 * queued again, response_cmd84, and a last status read. Any failed transaction shows the error and
 * jumps to Final. ChangeState checks every move against an explicit table, and RunNewState turns a
 * refused move into a failed method.
 */
using SDKTYPELIBLib;

namespace DeviceDriver
{
    internal class CMethodResetDiagnosticBits : CMethodBase
    {
        /// <summary>
        /// States in the order the sequence visits them. Each working state may move only to the
        /// next one or to Final, Idle may move only to Start, and Final may move only back to Idle.
        /// </summary>
        private enum enumStateMachine
        {
            Idle,
            Start,
            ReadDeviceList,
            ReadCmd48,
            WriteCmd48,
            ReadConfigurationChangeCounter,
            WriteConfigurationChangeCounter,
            ResetSubDeviceListChanged,
            RefreshStatusFlags,
            Final
        }


        /// <summary>
        /// Current step, read by every case of Handle_ExecuteState. It starts at Idle, so the first
        /// move ChangeState accepts is Handle_Start's move to Start.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.Idle;

        public CMethodResetDiagnosticBits(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack) : base(attrid, db, progress, callBack) { }

        /// <summary>
        /// Enters Start and runs it at once through RunNewState. If the object is not Idle,
        /// ChangeState refuses the move and forces Final, and the method is reported as failed.
        /// </summary>
        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.Start);
        }


        /// <summary>
        /// Runs the step for the current state and returns false only for Idle or an unknown state.
        /// Steps that queue a transaction set the next state first, so that state's case handles
        /// the result on the following call.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool fRet = true;

            switch (_enState)
            {
                case enumStateMachine.Idle:
                    // Nothing to do while Idle; returning false lets a caller such as RunNewState
                    // mark the method as failed.
                    fRet = false;
                    break;

                case enumStateMachine.Start:
                    // Declining goes straight to Final, which ends the method without queuing any
                    // transaction; the table allows Start to Final.
                    if (!UserQuery("Perform Diagnostic Bits Reset?|jp|診断ビットのリセットを実行しますか。"))
                    {
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        // The state is set before queuing so that the ReadDeviceList case reads
                        // ComSuccess for this transaction.
                        ChangeState(enumStateMachine.ReadDeviceList);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_cmd_814_reponse_data), null, false);
                    }
                    break;


                case enumStateMachine.ReadDeviceList:
                    // A failed transaction reports the error text and ends the method through
                    // Final; all remaining steps are skipped. Every later state follows the same
                    // pattern.
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        ChangeState(enumStateMachine.ReadCmd48);
                        // The same variable is read here and then queued again with true in the
                        // next step.
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_0), null, false);
                    }
                    break;

                case enumStateMachine.ReadCmd48:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        ChangeState(enumStateMachine.WriteCmd48);
                        // Queued again with true only after the read succeeded; the WriteCmd48
                        // case checks the outcome.
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_0), null, true);
                    }
                    break;

                case enumStateMachine.WriteCmd48:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        ChangeState(enumStateMachine.ReadConfigurationChangeCounter);
                        // Same read-then-true pattern as device_specific_status_0, this time for
                        // the configuration change counter.
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_configuration_change_counter), null, false);
                    }
                    break;

                case enumStateMachine.ReadConfigurationChangeCounter:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        ChangeState(enumStateMachine.WriteConfigurationChangeCounter);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_configuration_change_counter), null, true);
                    }
                    break;

                case enumStateMachine.WriteConfigurationChangeCounter:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        ChangeState(enumStateMachine.ResetSubDeviceListChanged);
                        // Queues response_cmd84, whose result the ResetSubDeviceListChanged case
                        // checks.
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_response_cmd84), null, false);
                    }
                    break;

                case enumStateMachine.ResetSubDeviceListChanged:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                    else
                    {
                        ChangeState(enumStateMachine.RefreshStatusFlags);
                        // Reads device_specific_status_0 once more after all earlier steps;
                        // RefreshStatusFlags only reports how this read went.
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_0), null, false);
                    }
                    break;

                case enumStateMachine.RefreshStatusFlags:
                    // Last step: success and failure are only reported to the user. Both paths end
                    // in Final, and neither sets a failed status here.
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                    }
                    else
                    {
                        UserMessage("Method finished with success.|jp|メソッドが成功裏に終わりました。");
                    }
                    RunNewState(enumStateMachine.Final);
                    break;


                case enumStateMachine.Final:
                    // Ends the method and returns to Idle, the only move allowed from Final, so
                    // that Handle_Start can run the sequence again.
                    MethodExecutionFinished();
                    ChangeState(enumStateMachine.Idle);
                    break;

                default:
                    fRet = false;
                    break;
            }

            return fRet;
        }

        /// <summary>
        /// Moves to newState and runs it at once. For example, RunNewState(Final) from
        /// RefreshStatusFlags is accepted and runs the Final case, which returns true, so nothing
        /// more happens. A refused move, or a step that returns false, sets MethodExecStatus to
        /// Failed and calls MethodExecutionFinished.
        /// </summary>
        private void RunNewState(enumStateMachine newState)
        {
            bool fRet = false;
            fRet = ChangeState(newState);
            if (fRet)
            {
                fRet = this.ExecuteState();
            }

            if (!fRet)
            {
                MethodExecStatus = Types.eMethodExecStatus.Failed;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Transition table: stores newState and returns true only for the listed moves. Any other
        /// move, for example Idle to Final or RefreshStatusFlags to Start, sets the state to Final
        /// and returns false.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool fRet = false;

            switch (_enState)
            {
                case enumStateMachine.Idle:
                    switch (newState)
                    {
                        case enumStateMachine.Start:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.Start:
                    switch (newState)
                    {
                        case enumStateMachine.ReadDeviceList:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.ReadDeviceList:
                    switch (newState)
                    {
                        case enumStateMachine.ReadCmd48:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.ReadCmd48:
                    switch (newState)
                    {
                        case enumStateMachine.WriteCmd48:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.WriteCmd48:
                    switch (newState)
                    {
                        case enumStateMachine.ReadConfigurationChangeCounter:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.ReadConfigurationChangeCounter:
                    switch (newState)
                    {
                        case enumStateMachine.WriteConfigurationChangeCounter:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.WriteConfigurationChangeCounter:
                    switch (newState)
                    {
                        case enumStateMachine.ResetSubDeviceListChanged:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;


                case enumStateMachine.ResetSubDeviceListChanged:
                    switch (newState)
                    {
                        case enumStateMachine.RefreshStatusFlags:
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.RefreshStatusFlags:
                    switch (newState)
                    {
                        case enumStateMachine.Final:
                            fRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.Final:
                    switch (newState)
                    {
                        case enumStateMachine.Idle:
                            fRet = true;
                            break;
                    }
                    break;

            }

            // A refused move leaves the state at Final rather than unchanged, so a later run of
            // Handle_ExecuteState takes the Final case.
            if (fRet)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumStateMachine.Final;
            }

            return fRet;
        }
    }
}
