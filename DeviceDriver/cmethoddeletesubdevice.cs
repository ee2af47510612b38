/*
 * Deletes a sub-device after the user confirms. The long address of the selected device is read
 * from the offline dataset as hex text, turned into five bytes and written to the device through
 * one method transaction, and the outcome is shown in a message. Handle_Start enters
 * DeleteSubDevice through RunNewState, and the write's result re-enters through OnTransaction in
 * WaitDeleteSubDevice. The normal paths end in Final, which finishes the method and returns to
 * Idle for the next run, while ChangeState allows only listed transitions and forces Final on any
 * other.
 */
using System;
using System.Timers;
using SDKTYPELIBLib;
using SDKLayer1Lib;


namespace DeviceDriver
{
    internal class CMethodDeleteSubDevice : CMethodBase
    {
        enum enumStateMachine
        {
            Idle,
            DeleteSubDevice,
            WaitDeleteSubDevice,
            Error,
            Final
        }


        /// <summary>
        /// OnTransaction runs whatever state this holds, so it must name the step that expects the
        /// next transaction result.
        /// </summary>
        enumStateMachine _enState = enumStateMachine.Idle;
        public CMethodDeleteSubDevice(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
              : base(attrid, db, progress, callBack)
        {
        }



        protected override void Handle_Start()
        {
            RunNewState(enumStateMachine.DeleteSubDevice);
        }


        protected override bool Handle_ExecuteState()
        {
            bool bReturn = true;

            switch (_enState)
            {
                // Running in Idle means no run is in progress, so false makes the caller finish
                // with Error.
                case enumStateMachine.Idle:
                    bReturn = false;
                    break;
                case enumStateMachine.DeleteSubDevice:
                    // Declining ends the method through Final with its status still Success, so
                    // the caller sees a normal end with nothing written.
                    if (!UserQuery("Delete selected device?|jp|選択したデバイスを削除しますか。"))
                    {
                        RunNewState(enumStateMachine.Final);
                    }
                    else
                    {
                        string longAddress = "";
                        longAddress = GetValueString(Types.eOnOfflineIdx.Offline, enumTLO.var_device_longaddress_hex, "");
                        // Five bytes need at least ten hex digits; a shorter address also ends
                        // quietly through Final, and characters past the tenth are ignored.
                        if (longAddress.Length < 10)
                        {
                            RunNewState(enumStateMachine.Final);
                        }
                        else
                        {
                            byte[] bAddress = new byte[5];
                            for (int i = 0; i < 5; i++)
                            {
                                try
                                {
                                    // Reads two hex digits per byte, so 00A1B2C3D4 gives 0x00,
                                    // 0xA1, 0xB2, 0xC3, 0xD4. A pair that does not parse becomes 0
                                    // instead of stopping the method.
                                    bAddress[i] = Convert.ToByte(longAddress.Substring(i * 2, 2), 16);
                                }
                                catch
                                {
                                    bAddress[i] = 0;
                                }
                            }

                            SetValue(Types.eOnOfflineIdx.Offline, enumTLO.var_sub_device_delete_longaddress, bAddress);

                            // The state moves to WaitDeleteSubDevice before the write is queued,
                            // so whenever its result reaches OnTransaction the wait step handles
                            // it rather than this one.
                            ChangeState(enumStateMachine.WaitDeleteSubDevice);
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_delete_longaddress), null, true);
                        }
                    }
                    break;

                case enumStateMachine.WaitDeleteSubDevice:
                    if (!ComSuccess)
                    {
                        RunNewState(enumStateMachine.Error);
                    }
                    else
                    {
                        // Success.
                        UserMessage("Sub device deleted.|jp|サブデバイスが削除されました。");
                        RunNewState(enumStateMachine.Final);
                    }
                    break;

                case enumStateMachine.Error:
                    // ComErrorText adds the response code when the device returned one.
                    UserMessage(MergeLangs("Delete sub device was not possible. Error:|jp|サブデバイスを削除することができませんでした。エラー：", MergeLangs("[", ComErrorText())) + "]");
                    RunNewState(enumStateMachine.Final);
                    break;

                // Returning to Idle readies the instance for the next Start. The reported status
                // is Success unless an earlier step set Error.
                case enumStateMachine.Final:
                    MethodExecutionFinished();
                    ChangeState(enumStateMachine.Idle);
                    break;

                default:
                    bReturn = false;
                    break;

            }
            return bReturn;
        }

        /// <summary>
        /// Changes state and runs the new one at once; a refused transition or a state returning
        /// false finishes the method as Error here, so callers need no check of their own.
        /// </summary>
        void RunNewState(enumStateMachine newState)
        {
            bool bNewStateSucceeded = false;

            bNewStateSucceeded = ChangeState(newState);

            if (bNewStateSucceeded)
            {
                bNewStateSucceeded = ExecuteState();
            }
            if (!bNewStateSucceeded)
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }


        /// <summary>
        /// Allowed moves are Idle to DeleteSubDevice or Final, DeleteSubDevice to
        /// WaitDeleteSubDevice or Final, WaitDeleteSubDevice to Error or Final, Error to Final, and
        /// Final to Idle. Any other request, such as Error to Idle, leaves the machine in Final and
        /// returns false.
        /// </summary>
        bool ChangeState(enumStateMachine newState)
        {
            bool bStateTransitionIsValid = false;
            enumStateMachine oldState = _enState;
            switch (oldState)
            {
                case enumStateMachine.Idle:
                    switch (newState)
                    {
                        case enumStateMachine.DeleteSubDevice:
                        case enumStateMachine.Final:
                            bStateTransitionIsValid = true;
                            break;
                        default:
                            bStateTransitionIsValid = false;
                            break;
                    }
                    break;
                case enumStateMachine.DeleteSubDevice:
                    switch (newState)
                    {
                        case enumStateMachine.WaitDeleteSubDevice:
                        case enumStateMachine.Final:
                            bStateTransitionIsValid = true;
                            break;
                        default:
                            bStateTransitionIsValid = false;
                            break;
                    }
                    break;

                case enumStateMachine.WaitDeleteSubDevice:
                    switch (newState)
                    {
                        case enumStateMachine.Error:
                        case enumStateMachine.Final:
                            bStateTransitionIsValid = true;
                            break;
                        default:
                            bStateTransitionIsValid = false;
                            break;
                    }
                    break;

                case enumStateMachine.Error:
                    bStateTransitionIsValid = (newState == enumStateMachine.Final);
                    break;

                case enumStateMachine.Final:
                    bStateTransitionIsValid = (newState == enumStateMachine.Idle);
                    break;

            }

            if (bStateTransitionIsValid)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumStateMachine.Final;
            }
            return bStateTransitionIsValid;
        }


        /// <summary>
        /// Runs the current state outside a transaction result and finishes as Error when it
        /// reports not running, like OnTransaction but without recording a result.
        /// </summary>
        protected void OnResetWait(Object sender)
        {
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }

    }
}
