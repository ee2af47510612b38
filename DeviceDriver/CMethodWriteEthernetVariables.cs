
/*
 * Writes the device's Ethernet addressing and DNS settings through a small state machine that the
 * base method class drives. Handle_Start enters WriteValues at once, and that step either ends the
 * method or queues one transaction and moves to WaitValuesWritten. The WaitValuesWritten step
 * marks the seven settings' edits done when the write worked, reports the result in the
 * interactive variant and moves to Final. Final finishes the method and returns to Idle. _enState
 * is the only state the steps share, and only ChangeState assigns it after construction.
 */
namespace DeviceDriver
{
    /// <summary>
    /// Writes the seven Ethernet settings in one transaction. The quiet variant skips the
    /// confirmation prompt and the result messages.
    /// </summary>
    class CMethodWriteEthernetVariables : CMethodBase
    {
        #region Klasse: Konstruktor

        public CMethodWriteEthernetVariables(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #endregion Klasse: Konstruktor

        #region Statemachine Definition

        /// <summary>
        /// Idle is value 0 and the field's starting state. There is no separate Start state, so the
        /// first step that runs is the one that writes.
        /// </summary>
        enum enumStateMachine
        {
            Idle = 0,
            WriteValues,
            WaitValuesWritten,
            Final,
        }

        #endregion Statemachine Definition

        #region Methoden-Variablen

        /// <summary>
        /// Each method object holds its own state. Only ChangeState assigns this field after
        /// construction.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.Idle;

        #endregion Methoden-Variablen


        #region Methoden-Overrides

        /// <summary>
        /// Idle → WriteValues is allowed, so RunNewState accepts the transition and runs the
        /// WriteValues step right away.
        /// </summary>
        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.WriteValues);
        }

        /// <summary>
        /// Returns false only for Idle and unknown states. RunNewState treats false as a reason to
        /// give the method its final status and end it.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {

            bool bRet = true;

            switch (_enState)
            {
                case enumStateMachine.Idle:
                    bRet = false;
                    break;

                case enumStateMachine.WriteValues:

                    // Only the interactive variant asks the user; answering no goes to Final
                    // without writing anything.
                    if (!ThisMethodIs(enumTLO.method_write_ethernet_variables_quiet) &&
                        !UserQuery("Do you want to write the Ethernet Parameters to the device?\r\n" + "\r\n" + "Take care that all Ethernet Parameters are set correctly, otherwise it may no\r\nlonger be possible to communicate with the device.|jp|イーサネットパラメータからデバイスに書き込むことを望まれますか。\r\n" + "\r\n" + "すべてのイーサネットパラメータの正しく設定されているかどうかに注意してください。そうでなければ、デバイスと通信することはもはやできなくなるかもしれません。"))
                    {
                        RunNewState(enumStateMachine.Final);
                        break;
                    }

                    // The quiet variant first copies the current values to the online set, so that
                    // the values it writes come from the current data.
                    if (ThisMethodIs(enumTLO.method_write_ethernet_variables_quiet))
                    {
                        CopyToOnline(enumTLO.var_ether_ip_address_mode);
                        CopyToOnline(enumTLO.var_ether_ip_address);
                        CopyToOnline(enumTLO.var_ether_netmask);
                        CopyToOnline(enumTLO.var_ether_gateway_address);
                        CopyToOnline(enumTLO.var_ether_dns_server_mode);
                        CopyToOnline(enumTLO.var_ether_dns1);
                        CopyToOnline(enumTLO.var_ether_dns2);
                    }

                    // The return value is ignored because the table always allows WriteValues →
                    // WaitValuesWritten. The switch must come before the transaction is queued, so
                    // that the step after it finds WaitValuesWritten and handles the result.
                    ChangeState(enumStateMachine.WaitValuesWritten);
                    // A single transaction named after DNS1 carries all the Ethernet settings; the
                    // edits are marked done only if it succeeds.
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_ether_dns1), null, true);
                    break;

                // ComSuccess holds the outcome of the queued transaction and decides both whether
                // the edits are marked done and which message is shown.
                case enumStateMachine.WaitValuesWritten:
                    if (ComSuccess)
                    {
                        // On success, the interactive variant marks its edits done on the device
                        // copy and the quiet variant on the current copy.
                        Types.eOnOfflineIdx toIdx = Types.eOnOfflineIdx.eDEVICE;

                        if (ThisMethodIs(enumTLO.method_write_ethernet_variables_quiet))
                        {
                            toIdx = Types.eOnOfflineIdx.eCURRENT;
                        }

                        EditDone(enumTLO.var_ether_ip_address_mode, toIdx);
                        EditDone(enumTLO.var_ether_ip_address, toIdx);
                        EditDone(enumTLO.var_ether_netmask, toIdx);
                        EditDone(enumTLO.var_ether_gateway_address, toIdx);
                        EditDone(enumTLO.var_ether_dns_server_mode, toIdx);
                        EditDone(enumTLO.var_ether_dns1, toIdx);
                        EditDone(enumTLO.var_ether_dns2, toIdx);
                    }

                    // The quiet variant shows nothing on either outcome. Its only trace of a
                    // failure is that the edits stay unmarked.
                    if (!ThisMethodIs(enumTLO.method_write_ethernet_variables_quiet))
                    {
                        if (ComSuccess)
                        {
                            UserMessage("The Ethernet Parameters have been written successfully.|jp|イーサネットパラメーターの書き込みは成功裏に終わりました。");
                        }
                        else
                        {
                            UserMessage(MergeLangs("Writing of the Ethernet Parameters failed!|jp|イーサネットパラメーターの書き込みは失敗しました！", ComErrorText()));
                        }
                    }

                    // Reached on both success and failure. WaitValuesWritten → Final is allowed,
                    // so the Final step runs now and finishes the method.
                    RunNewState(enumStateMachine.Final);
                    break;

                // Finishes the method and then returns to Idle, so a later start of the same
                // object passes the Idle → WriteValues check.
                case enumStateMachine.Final:

                    MethodExecutionFinished();
                    ChangeState(enumStateMachine.Idle);

                    break;

                default:
                    bRet = false;
                    break;

            }
            return bRet;
        }

        #endregion Override

        #region Methoden-Funktionen

        /// <summary>
        /// Used wherever a state's step must run right away. If the transition is refused or the
        /// step returns false, the method gets the final execution status and is finished here. For
        /// example, calling it with WriteValues while in WaitValuesWritten is refused: ChangeState
        /// forces Final and the method ends without running any step.
        /// </summary>
        private void RunNewState(enumStateMachine newState)
        {
            bool success = false;

            success = ChangeState(newState);

            if (success) success = ExecuteState();

            if (!success)
            {
                MethodExecStatus = Types.eMethodExecStatus.eEXEC_STATUS_FINAL_STATE;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Transition table. WaitValuesWritten can only move to Final; any other request forces
        /// Final and returns false.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool success = false;

            switch (_enState)
            {
                case enumStateMachine.Idle:
                    switch (newState)
                    {
                        case enumStateMachine.WriteValues:
                        case enumStateMachine.Final:
                            success = true;
                            break;
                    }
                    break;

                case enumStateMachine.WriteValues:
                    switch (newState)
                    {
                        case enumStateMachine.WaitValuesWritten:
                        case enumStateMachine.Final:
                            success = true;
                            break;
                    }
                    break;

                case enumStateMachine.WaitValuesWritten:
                    switch (newState)
                    {
                        case enumStateMachine.Final:
                            success = true;
                            break;
                    }
                    break;


                case enumStateMachine.Final:
                    switch (newState)
                    {
                        case enumStateMachine.Idle:
                            success = true;
                            break;
                    }
                    break;
            }

            // A refused request still changes the state, to Final, so any later step call runs the
            // Final step.
            if (success)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumStateMachine.Final;
            }

            return success;
        }
        #endregion Methoden-Funktionen
    }
}
