using System;
using System.Threading;
using SDKTYPELIBLib;

namespace DeviceDriver
{
    /// <summary>
    ///  Implements the device reset 
    /// </summary>
    internal class CMethodReset : CMethodBase
    {
        #region enumMethodState
        /// <summary>
        /// Possible states of the method
        /// </summary>
        private enum enumMethodState
        {
            /// <summary>
            /// Method not running
            /// </summary>
            enMsIdle,
            /// <summary>
            /// Start of device reset method
            /// </summary>
            enMsDeviceResetStart,
            /// <summary>
            /// Wait for response to Command 42
            /// </summary>
            enMsDeviceResetWaitResponse,
            /// <summary>
            /// Wait for duration time of reset
            /// </summary>
            enMsDeviceResetWaitDuration,
            /// <summary>
            /// Finish device reset
            /// </summary>
            enMsDeviceResetFin,
            /// <summary>
            /// End of device reset method 
            /// </summary>
            enMsFinal
        }
        #endregion
        //********************************
        //* Constants
        //********************************
        #region Defines
        /// <summary>
        /// definition of command 42, reset
        /// </summary>
        private const ushort _cuiCmdDeviceReset = 42;
        /// <summary>
        /// reset duration in seconds
        /// </summary>
        private const int _ciResetDuration = 10;
        /// <summary>
        /// milliseconds in one second
        /// </summary>
        private const int _ciOneSecond = 1000;
        #endregion
        //********************************
        //* Variables
        //********************************
        #region Variables
        /// <summary>
        /// state variable
        /// </summary>
        private enumMethodState _enState = enumMethodState.enMsIdle;
        /// <summary>
        /// remaining seconds of the reset duration
        /// </summary>
        private int _iCounter = 0;
        /// <summary>
        /// Timer for D and W
        /// </summary>
        private System.Threading.Timer _waitTimer = null;
        #endregion

        //***********************
        //* externally available
        //***********************
        #region Public part
        /// <summary>
        /// method constructor
        /// </summary>
        /// <param name="attrid">method attribute id</param>
        /// <param name="db">reference to data base</param>
        /// <param name="progress">progress bar id</param>
        /// <param name="callBack">call back address</param>
        public CMethodReset(int attrid, CDataBase db, CProgress progress,
            Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }
        #endregion
        //******************************
        //* Base clas implementation
        //******************************
        #region CMethodBase implementation
        /// <summary>
        /// Handler for method start
        /// </summary>
        protected override void Handle_Start()
        {
            // Starts with the confirmation question, so nothing is sent to the device before the
            // user agrees.
            RunNewState(enumMethodState.enMsDeviceResetStart);
        }
        /// <summary>
        /// Main method handler
        /// </summary>
        /// <returns>execution status, false if an error occured</returns>
        protected override bool Handle_ExecuteState()
        {
            bool res = true;
            switch (_enState)
            {
                //***********************************
                case enumMethodState.enMsIdle:
                    res = false;
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetStart:
                    // Declining goes straight to the final state without stopping any progress
                    // display.
                    if (!UserQuery("Perform device reset? During reset the connection to the device is lost for some seconds."))
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        Progress.Start("Execute Device Reset. Please wait...");
                        // The state has to be set before the command is queued so that the reply
                        // is handled in the wait state.
                        ChangeState(enumMethodState.enMsDeviceResetWaitResponse);
                        CCmd cCmd = new CCmd(_cuiCmdDeviceReset, null, null,
                            new CResponseCode[]{new CResponseCode( 0, CResponseCode.enResponseAction.Success, 
                                            "No Command-Specicific Errors" )});

                        // Trigger reset command
                        Db.AddMethodTransaction(new CCmdQueueItem(Db,
                            cCmd,
                            new CAttrVarValueUInt2(0),
                            null,
                            OnTransaction));
                    }
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetWaitResponse:
                    if (!ComSuccess)
                    {
                        UserMessage("An error occured during Device Reset. The process will be aborted.");
                        RunNewState(enumMethodState.enMsDeviceResetFin);
                    }
                    else
                    {
                        Progress.Start("Reset succeeded. Please wait...");
                        // Waits at most 10 one-second ticks, each a progress step over a range of
                        // 100.
                        _iCounter = _ciResetDuration;
                        Progress.RangeStart(0, 100, _iCounter);
                        ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                        // This state runs on timer ticks from now on and no longer on transaction
                        // replies.
                        _waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnResetWait),
                                                    null, _ciOneSecond, _ciOneSecond);                        
                    }
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetWaitDuration:
                    // While offline the wait continues; only online ticks count down.
                    if (Db.ConnectionStatus == SDKTYPELIBLib.enumSDKConnectionState.enOnline)
                    {
                        Progress.RangeStep();
                        if ((--_iCounter) > 0)
                        {
                            ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                            break;
                        }
                    }
                    else
                    {
                        ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                        break;
                    }
                    // Stopped before leaving, so no later tick executes a state that is no longer
                    // waiting.
                    _waitTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                    _waitTimer.Dispose();
                    // Ends after the full duration of online ticks.
                    RunNewState(enumMethodState.enMsDeviceResetFin);
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetFin:
                    Progress.Stop();
                    RunNewState(enumMethodState.enMsFinal);
                    break;
                //***********************************
                case enumMethodState.enMsFinal:
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.enMsIdle);
                    break;
                //***********************************
                default:
                    res = false;
                    break;
            }
            return res;
        }
        #endregion
        //******************************
        //* Command handling
        //******************************
        #region  Method internal part
        /// <summary>
        /// Change the method state and execute the new state
        /// </summary>
        /// <param name="newState">new state</param>
        private void RunNewState(enumMethodState newState)
        {
            bool ok = false;

            ok = ChangeState(newState);
            if (ok)
            {
                ok = ExecuteState();
            }
            if (!ok)
            {
                MethodExecStatus = Types.eMethodExecStatus.enMeStExeFatalError;
                MethodExecutionFinished();
            }
        }
        /// <summary>
        /// Change internal state of method
        /// </summary>
        /// <param name="newState">state variable with requested new state</param>
        /// <returns>false if the state transition is not applicable</returns>
        private bool ChangeState(enumMethodState newState)
        {
            bool applicable = false;
            // The same transition table rules as in the refresh method; a refused transition ends
            // in the final state.
            switch (_enState)
            {
                //***********************************
                case enumMethodState.enMsIdle:
                    if (newState == enumMethodState.enMsDeviceResetStart ||
                        newState == enumMethodState.enMsFinal)
                    {
                        applicable = true;
                    }
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetStart:
                    if (newState == enumMethodState.enMsDeviceResetWaitResponse ||
                        newState == enumMethodState.enMsFinal)
                    {
                        applicable = true;
                    }
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetWaitResponse:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            applicable = true;
                            break;
                    }
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetWaitDuration:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            applicable = true;
                            break;
                    }
                    break;
                //***********************************
                case enumMethodState.enMsDeviceResetFin:
                    applicable = (newState == enumMethodState.enMsFinal);
                    break;
                //***********************************
                //***********************************
                //***********************************
                //***********************************
                case enumMethodState.enMsFinal:
                    applicable = (newState == enumMethodState.enMsIdle);
                    break;
                //***********************************
                default:
                    break;
            }
            if (applicable)
            {
                _enState = newState;
            }
            else
            {
                // unexpected state while idle or final reached => request ends
                _enState = enumMethodState.enMsFinal;
            }
            return applicable;
        }
        #region Rev 18 changes
        /// <summary>
        /// Timer method for D and W
        /// </summary>
        /// <param name="sender">caller of timer</param>
        protected void OnResetWait(object sender)
        {
            // Called from the thread pool timer once per second during the reset wait.
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.enMeStExeFatalError;
                MethodExecutionFinished();
            }
        }
        #endregion
        #endregion
    }
}
