/*
 * Writes the global advertising timeout to the device and reports the outcome to the user.
 * Handle_Start enters Start, whose step moves to WaitWriteGlobalAdvertising and queues the write.
 * The wait step shows either a success message or a failure message with the device's error text,
 * then runs Final. Final stops the progress display, finishes the method and returns to Idle.
 * Every state change goes through ChangeState, which is the only code that assigns _enState.
 */
using System;

namespace DeviceDriver
{
    /// <summary>
    /// Writes the global advertising timeout and always tells the user whether the write succeeded
    /// or failed.
    /// </summary>
    class CMethodWriteGlobalAdvertising : CMethodBase
    {
        #region Klasse: Konstruktor

        public CMethodWriteGlobalAdvertising(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #endregion Klasse: Konstruktor

        #region Statemachine Definition

        /// <summary>
        /// Idle is value 0 and the initial state. A normal run moves through Start,
        /// WaitWriteGlobalAdvertising and Final in that order, then back to Idle.
        /// </summary>
        enum enumStateMachine
        {
            Idle = 0,
            Start,
            WaitWriteGlobalAdvertising,
            Final,
        }

        #endregion Statemachine Definition

        #region Methoden-Variablen

        private enumStateMachine _enState = enumStateMachine.Idle;

        #endregion Methoden-Variablen


        #region Methoden-Overrides

        /// <summary>
        /// Idle → Start is allowed, so RunNewState runs the Start step at once.
        /// </summary>
        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.Start);
        }

        /// <summary>
        /// Returns false only for Idle and unknown states, and RunNewState then gives the method
        /// its final status.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {

            bool bRet = true;

            switch (_enState)
            {
                case enumStateMachine.Idle:
                    bRet = false;
                    break;

                case enumStateMachine.Start:

                    // The state is switched before the transaction is queued, so the next
                    // ExecuteState call evaluates the result of this write.
                    ChangeState(enumStateMachine.WaitWriteGlobalAdvertising);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_global_advertising_timeout), null, true, true);
                    break;

                // This step evaluates the single queued write. ComSuccess holds its outcome.
                case enumStateMachine.WaitWriteGlobalAdvertising:

                    if (!ComSuccess)
                    {
                        // The device's error text is merged into the message so that the user can
                        // see why the write failed.
                        UserMessage(MergeLangs("Writing of the Global Advertising Timeout failed!|jp|グローバル通知のタイムアウトの書き込みに失敗しました！ ", ComErrorText()));
                    }
                    else
                    {
                        UserMessage("The Global Advertising Timeout has been written successfully.|jp|グローバル通知のタイムアウトの書き込みは成功裏に終わりました。");
                    }
                    // Runs on both outcomes. WaitWriteGlobalAdvertising → Final is allowed, so the
                    // Final step runs now.
                    RunNewState(enumStateMachine.Final);

                    break;

                // Returning to Idle afterwards lets the same object be started again.
                case enumStateMachine.Final:

                    Progress.Stop();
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
        /// A refused transition or a step that returns false gives the method the final status and
        /// finishes it here. For example, requesting Start while in WaitWriteGlobalAdvertising is
        /// refused: the state becomes Final and the method ends.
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
        /// Transition table. Any transition not listed forces Final and returns false, and the
        /// caller then ends the method.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool success = false;

            switch (_enState)
            {
                case enumStateMachine.Idle:
                    switch (newState)
                    {
                        case enumStateMachine.Start:
                        case enumStateMachine.Final:
                            success = true;
                            break;
                    }
                    break;

                case enumStateMachine.Start:
                    switch (newState)
                    {
                        case enumStateMachine.Idle:
                        case enumStateMachine.WaitWriteGlobalAdvertising:
                        case enumStateMachine.Final:
                            success = true;
                            break;
                    }
                    break;

                case enumStateMachine.WaitWriteGlobalAdvertising:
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

            // A refused request still moves the state to Final, so a later step call runs the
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
