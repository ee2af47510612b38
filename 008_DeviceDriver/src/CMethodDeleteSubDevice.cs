/*
 * Implements the delete-sub-device method as a state machine built on CMethodBase. Handle_Start
 * enters DeleteSubDevice, which asks the user, reads the online long address as hex text and turns
 * it into five bytes. It then writes those bytes to the delete attribute and queues that write as
 * a method transaction. Execution pauses in WaitDeleteSubDevice until the transaction callback
 * re-enters Handle_ExecuteState, which reports success or the communication error and ends in
 * Final. Every move goes through ChangeState, which allows only listed transitions and forces
 * Final otherwise.
 */
using System;

using DeviceDriverAccess;

using SDKTYPELIBLib;
using System.Timers;

namespace DeviceDriver
{
    internal class CMethodDeleteSubDevice : CMethodBase
    {
        /// <summary>
        /// The flow runs Idle, DeleteSubDevice, WaitDeleteSubDevice, Final, and Error can only be
        /// reached from the wait state.
        /// </summary>
        private enum enumMethodState
        {
            Idle = 0,
            DeleteSubDevice,
            WaitDeleteSubDevice,
            Error,
            Final,
        }

        private enumMethodState _enState = enumMethodState.Idle;
        
        public CMethodDeleteSubDevice(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        // handle start of method, for message box handling or trigger of distinct actions
        override protected void Handle_Start()
        {
            // init start state of execution 
            RunNewState(enumMethodState.DeleteSubDevice);
        }




        /// <summary>
        /// Runs the step for the current state. Returning false means the state is not handled, and
        /// RunNewState and the base class turn that into a failed method.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool bHandled = true;

            switch (_enState)
            {

                #region  not handled in queue 
                case enumMethodState.Idle:
                    bHandled = false;
                    break;
                #endregion

                #region start deleting

                case enumMethodState.DeleteSubDevice:
                  
                    // Only a Yes answer proceeds. No, Cancel or a failed message box all end the
                    // method without sending anything.
                    if (UserQuery("Delete selected device?"))
                    {
                        string longAddress = "";

                        longAddress = GetValueString(Types.eOnOfflineIdx.eOnline, enumTLO.var_device_longaddress_hex, "");
                        // Fewer than ten characters cannot give five hex byte pairs, so the method
                        // ends through Final without showing a message.
                        if (longAddress.Length < 10)
                        {
                            RunNewState(enumMethodState.Final);
                            return bHandled;
                        }
                        var longadress = new byte[5];

                        // Each pair of hex digits gives one byte. For example, "0A1B2C3D4E" yields
                        // 0x0A, 0x1B, 0x2C, 0x3D, 0x4E, and any characters after the tenth are
                        // ignored.
                        for (var i = 0; i < 5; i++)
                        {
                            try
                            {
                                longadress[i] = Convert.ToByte(longAddress.Substring(i * 2, 2), 16);
                            }
                            catch
                            {
                                // A pair that is not valid hex becomes 0 instead of stopping the
                                // method.
                                longadress[i] = 0;
                            }
                        }

                        SetValue(Types.eOnOfflineIdx.eOnline, enumTLO.var_sub_device_delete_longaddress, longadress);

                        // This uses ChangeState, not RunNewState, so the wait step is not executed
                        // now. The state is set before queueing so that the transaction callback,
                        // which calls ExecuteState, lands in the wait case.
                        ChangeState(enumMethodState.WaitDeleteSubDevice);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_delete_longaddress), null, true, true);
                    }
                    else
                    {
                        RunNewState(enumMethodState.Final);
                    }
                    break;
                #endregion
                case enumMethodState.WaitDeleteSubDevice:
                    // ComSuccess was set by the base class transaction callback just before this
                    // step was re-entered.
                    if (!ComSuccess)
                    {
                        RunNewState(enumMethodState.Error);
                        break;
                    }

                    UserMessage("Sub device deleted.");
                    RunNewState(enumMethodState.Final);

                    break;

                // Some error on transaction, inform user and go to Final state
                case enumMethodState.Error:
                    UserMessage(
                        MergeLangs(
                            "Delete sub device was not possible. Error:",  MergeLangs("[", ComErrorText()) ) + "]");
                    RunNewState(enumMethodState.Final);
                    break;

                // inform user about finish and back to idle
                case enumMethodState.Final:
                    // Reports the method status before returning to Idle. Idle is entered with
                    // ChangeState because executing it would return false and mark the method
                    // failed.
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);
                    break;
                default:
                    bHandled = false;
                    break;
            }
            return bHandled;
        }

        /// <summary>
        /// Switches state and runs it at once, so chained steps such as Error to Final complete
        /// within one call. A refused transition or an unhandled state sets the status to failed
        /// and finishes the method.
        /// </summary>
        private void RunNewState(enumMethodState newState)
        {
            bool bret = ChangeState(newState);
            if (bret)
            {
                bret = ExecuteState();
            }

            if (false == bret)
            {
                MethodExecStatus = Types.eMethodExecStatus.failed;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Allowed moves are Idle to DeleteSubDevice or Final, DeleteSubDevice to
        /// WaitDeleteSubDevice or Final, WaitDeleteSubDevice to Error or Final, Error to Final, and
        /// Final to Idle. Any other request returns false and leaves the state at Final.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool brel = false;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.DeleteSubDevice:
                        case enumMethodState.Final:
                            brel = true;
                            break;
                    }
                    break;
                case enumMethodState.DeleteSubDevice:
                    switch (newState)
                    {
                        case enumMethodState.WaitDeleteSubDevice:
                        case enumMethodState.Final:
                            brel = true;
                            break;
                    }
                    break;
                case enumMethodState.WaitDeleteSubDevice:
                    switch (newState)
                    {
                        case enumMethodState.Error:
                        case enumMethodState.Final:
                            brel = true;
                            break;
                    }
                    break;
                case enumMethodState.Error:
                    brel = (enumMethodState.Final == newState);
                    break;
                case enumMethodState.Final:
                    brel = (enumMethodState.Idle == newState);
                    break;

            }

            if (brel)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumMethodState.Final;
            }
            return brel;
        }


        /// <summary>
        /// Re-runs the current state without changing it, and fails the method if that state is not
        /// handled.
        /// </summary>
        protected void OnResetWait(object sender)
        {
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.failed;
                MethodExecutionFinished();
            }
        }

    }
}
