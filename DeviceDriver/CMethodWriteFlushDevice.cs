/*
 * Sends a flush request to the device as a single queued transaction and ends the method on the
 * step that follows. Handle_Start enters Start, whose step switches to Final and queues the
 * request. The Final step then stops the progress display, finishes the method and returns to
 * Idle. _enState is the state the steps share, and only ChangeState assigns it after construction.
 */
using System;

namespace DeviceDriver
{
    /// <summary>
    /// Sends the flush command and finishes without evaluating any reply.
    /// </summary>
    class CMethodWriteFlushDevice : CMethodBase
    {
        #region Klasse: Konstruktor

        public CMethodWriteFlushDevice(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #endregion Klasse: Konstruktor

        #region Statemachine Definition

        /// <summary>
        /// Idle is value 0 and the starting state. Start is the only step that queues anything for
        /// the device.
        /// </summary>
        enum enumStateMachine
        {
            Idle = 0,
            Start,
            Final,
        }

        #endregion Statemachine Definition

        #region Methoden-Variablen

        /// <summary>
        /// Only ChangeState assigns this field after construction.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.Idle;

        #endregion Methoden-Variablen


        #region Methoden-Overrides

        /// <summary>
        /// Idle → Start is allowed, so RunNewState runs the Start step immediately.
        /// </summary>
        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.Start);
        }

        /// <summary>
        /// Returns false for Idle and unknown states, and RunNewState then ends the method with the
        /// final status.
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

                    // The state is moved to Final before queuing, so the next ExecuteState call
                    // finishes the method whatever the transaction's result.
                    ChangeState(enumStateMachine.Final);
                    // The transaction is named by the enum description of the flush response
                    // variable. No step reads ComSuccess afterwards.
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_write_flush_device_response), null, true, true);
                    break;  // only set flag, don't wait for the answer

                // Stops the progress display and finishes the method. Moving to Idle afterwards
                // lets the same object be started again.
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
        /// If the table refuses the transition or the step returns false, the method is marked
        /// final and finished here instead of through the Final step.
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
        /// Transition table. Any transition not listed forces Final and returns false.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool success = false;

            // This method only takes the path Idle → Start → Final → Idle. Final accepts nothing
            // but Idle.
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
