/*
 * Runs an instrument-list reset as a small state machine on CMethodBase. After the user confirms,
 * it writes 1 and then 0 to var_reset_action, each through a queued method transaction whose
 * result the next state reads from ComSuccess. After the second write succeeds, a one-second timer
 * re-enters the machine through OnResetWait for up to ten ticks while the connection status stays
 * at its default value. Handle_Start, RunNewState and the timer callback all drive the same
 * _enState. Every failure path passes through DeviceResetFin, which stops the progress display
 * before Final reports completion.
 */
using System;
using System.Collections.Generic;
using SDKTYPELIBLib;
using Types;
using System.Threading;

namespace DeviceDriver
{
    internal class CMethodResetInstrumentList : CMethodBase
    {
        public CMethodResetInstrumentList(int attrid, CDataBase db, CProgress progress, tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {}

        /// <summary>
        /// States in execution order. ChangeState allows only the moves in its table: abort to
        /// Final from the two start states, and a self-loop on DeviceResetWaitDuration that lets
        /// each timer tick stay there.
        /// </summary>
        private enum enumMethodState
        {
            enMsIdle,
            enMsInstrumentListResetStart,
            enMsInstrumentListResetWaitResponse,
            enMsDeviceResetStart,
            enMsDeviceResetWaitResponse,
            enMsDeviceResetWaitDuration,
            enMsDeviceResetFin,
            enMsFinal
        }

        private enumMethodState _enState = enumMethodState.enMsIdle;
        /// <summary>
        /// Number of one-second ticks to wait after the second write. It is loaded into _iCounter,
        /// so the wait lasts at most about ten seconds.
        /// </summary>
        private const int _ciResetDuration = 10;
        /// <summary>
        /// Used as both the due time and the period of _waitTimer, in milliseconds.
        /// </summary>
        private const int _ciOneSecond = 1000;
        /// <summary>
        /// Countdown of remaining ticks, set from _ciResetDuration when the wait begins.
        /// </summary>
        private int _iCounter = 0;
        /// <summary>
        /// Created only after the second write succeeds. It is stopped and disposed when the wait
        /// ends.
        /// </summary>
        private Timer _waitTimer = null;

        protected override void Handle_Start()
        {
             // Entry point from the base class: leaves Idle for the confirmation state and runs
             // that state at once.
             RunNewState(enumMethodState.enMsInstrumentListResetStart);
        }

        /// <summary>
        /// Runs the action of the current state. It returns false only for Idle or an unlisted
        /// state, which RunNewState and OnResetWait treat as an abort.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool retVal = true;

            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    retVal = false;
                    break;
                case enumMethodState.enMsInstrumentListResetStart:
                    // perform action
                    if (!UserQuery("Perform rebuild of instrument list? Modbus mapping might be impaired. During rebuild the connection to the device will be lost for a few seconds."))
                    {
                        // abort method
                        RunNewState(enumMethodState.enMsFinal);
                        // The decline path ends normally through Final, so retVal stays true.
                        break;
                    }

                    // Started before the first write, so every later path can end in
                    // DeviceResetFin, which stops it.
                    Progress.Start("Execute Instrument List Reset. Please wait…");

                    ChangeState(enumMethodState.enMsInstrumentListResetWaitResponse);  // must be before AddMethodTransaction()
                    // Sets the Online copy of var_reset_action to 1. The transaction named after
                    // that variable is queued next, and its result is checked in
                    // InstrumentListResetWaitResponse.
                    SetValue(eOnOfflineIdx.Online, enumTLO.var_reset_action, 1);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true, true);
                    break;

                case enumMethodState.enMsInstrumentListResetWaitResponse:
                    {
                        // ComSuccess holds the result of the transaction queued in the previous
                        // state. On failure the device-reset write is skipped and the method goes
                        // straight to DeviceResetFin.
                        if (!ComSuccess)
                        {
                            UserMessage("An error occured during Instrument List Reset. The process will be aborted");
                            RunNewState(enumMethodState.enMsDeviceResetFin);
                            break;
                        }
                        RunNewState(enumMethodState.enMsDeviceResetStart);
                    }
                    break;

                case enumMethodState.enMsDeviceResetStart:
                    // start new action
                    ChangeState(enumMethodState.enMsDeviceResetWaitResponse);  // must be before AddMethodTransaction()
                    // Second write of the same variable, now 0. It is again followed by a
                    // transaction whose result the next state checks.
                    SetValue(eOnOfflineIdx.Online, enumTLO.var_reset_action, 0);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true, true);

                    break;

                case enumMethodState.enMsDeviceResetWaitResponse:
                    // wait for write device reset action response
                    if (!ComSuccess)
                    {
                        UserMessage("An Error occured during Instrument List Reset. The Instrument List was resettet, " +
                                    "but could not be activated. Please restart the Gateway to activate the Instrument List.");
                        RunNewState(enumMethodState.enMsDeviceResetFin);
                        break;
                    }
                    Progress.Start("Reset instrument list succeeded. Please wait...");
                    // The counter starts at 10 and is decremented once per tick in
                    // DeviceResetWaitDuration.
                    _iCounter = _ciResetDuration;
                    // Prepares the progress range that RangeStep advances on each tick.
                    Progress.RangeStart(0, 100, 20);

                    // start WaitTimer to compare states & execute state
                    ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                    // The first callback comes after 1000 ms and then every 1000 ms. Each call
                    // runs OnResetWait on a thread-pool thread, not on the caller's thread.
                    _waitTimer = new Timer(OnResetWait, null, _ciOneSecond, _ciOneSecond);
                    break;

                case enumMethodState.enMsDeviceResetWaitDuration:
                    // The machine keeps waiting only while the connection status equals the enum's
                    // default value; any other status ends the wait on that tick. Example: with
                    // _iCounter at 10, ticks 1 to 9 leave 9 down to 1 and stay here, and tick 10
                    // reaches 0 and falls through, so RangeStep runs at most ten times.
                    if (Db.ConnectionStatus == default(enumSDKConnectionState))
                    {
                        Progress.RangeStep();
                        if (--_iCounter > 0)
                        {
                            // A self-transition that ChangeState permits. Nothing else is needed,
                            // because the running timer will call again.
                            ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                            break;
                        }
                    }

                    // Change(-1, -1), which is Timeout.Infinite, stops further callbacks before
                    // the timer is disposed.
                    _waitTimer.Change(-1, -1);
                    _waitTimer.Dispose();

                    RunNewState(enumMethodState.enMsDeviceResetFin);
                    break;

                case enumMethodState.enMsDeviceResetFin:
                    // Reached from both failure messages and from the end of the wait, so the
                    // progress display started earlier is stopped here.
                    Progress.Stop();
                    RunNewState(enumMethodState.enMsFinal);
                    break;

                case enumMethodState.enMsFinal:
                    // Reports completion to the base class, then returns to Idle, where
                    // Handle_ExecuteState returns false.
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
            // Switches state and runs it immediately through the base ExecuteState. A refused
            // transition or a false result marks the method as partially executed and finishes it.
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
        /// Checks the move against a whitelist for each current state. An allowed move stores
        /// newState. A refused one forces _enState to Final and returns false; for example,
        /// DeviceResetStart to DeviceResetFin is not listed, so the state becomes Final and
        /// RunNewState aborts.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bReturn = false;
            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    switch (newState)
                    {
                        case enumMethodState.enMsInstrumentListResetStart:
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsInstrumentListResetStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsInstrumentListResetWaitResponse:
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsInstrumentListResetWaitResponse:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetStart:
                        case enumMethodState.enMsDeviceResetFin:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsDeviceResetStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitResponse:
                        case enumMethodState.enMsFinal:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsDeviceResetWaitResponse:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsDeviceResetWaitDuration:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsDeviceResetFin:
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

        /// <summary>
        /// Timer callback that re-enters the state machine once per tick; sender is the null state
        /// object given when the timer was created. A false result aborts the method the same way
        /// RunNewState does.
        /// </summary>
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
