/*
 * Writes a new network ID and join key to the device, but only if bit 128 of the
 * var_hart_dipswitch_setting value is set. The steps are a user confirmation, a transaction for
 * the DIP-switch value, one for var_network_id, and, when any of the four var_join_key_* parts is
 * non-zero, one named after var_join_key_1. Each wait state reads ComSuccess left by the
 * transaction queued in the state before it. Any failure goes to Error, which shows ComErrorText
 * before Final reports completion. ChangeState holds the allowed transitions and forces Final on
 * any other move.
 */
using SDKTYPELIBLib;
using Types;

namespace DeviceDriver
{
    internal class CMethodWriteJoinKey : CMethodBase
    {

        private enum enumMethodState
        {
            Idle,
            ReadOperationMode,
            WaitReadOperationMode,
            WaitWriteNetworkId,
            WaitWriteJoinKey,
            WaitRestoreOperationMode,
            Error,
            Final
        }

        private enumMethodState _enState = enumMethodState.Idle;

        public CMethodWriteJoinKey(int attrid, CDataBase db, CProgress progress, tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {}

        #region Methods

        protected override void Handle_Start()
        {
            // Entry point from the base class: leaves Idle for the confirmation step and runs it
            // at once.
            RunNewState(enumMethodState.ReadOperationMode);
        }

        /// <summary>
        /// Returns false only in Idle or an unlisted state, which RunNewState treats as an abort.
        /// </summary>
        protected override bool Handle_ExecuteState()
        {
            bool retVal = true;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    retVal = false;
                    break;

                case enumMethodState.ReadOperationMode:
                    // Declining ends the method through Final before any transaction is queued.
                    if (!UserQuery("Confirm to write the new join key"))
                    {
                        // abort method
                        RunNewState(enumMethodState.Final);
                        break;
                    }
                   
                    ChangeState(enumMethodState.WaitReadOperationMode); // must be before AddMethodTransaction()

                    // The third argument is false here, while the later network ID and join key
                    // transactions pass true. The value is read back in the next state.
                    AddMethodTransaction(CConsts.GetEnumDescription(
                                            enumTLO.var_hart_dipswitch_setting), null, false, true);
                    break;

                case enumMethodState.WaitReadOperationMode:
                    // Any communication failure from here on is routed to Error, which shows the
                    // error text.
                    if (!ComSuccess)
                    {
                        RunNewState(enumMethodState.Error);
                        break;
                    }
                    // Online value of the DIP-switch setting, with 0 as GetValueUInt's default
                    // argument. Example: 133 (0x85) has bit 128 set and continues; 127 (0x7F) does
                    // not, so the user is told and nothing is written.
                    uint val = GetValueUInt(eOnOfflineIdx.Online, enumTLO.var_hart_dipswitch_setting, 0);

                    // DIP switch 8: security enable
                    if ((val & 128u) == 0)
                    {
                        UserMessage("Changing join key is only possible when security mode is active (DIP switch 8 ON).");
                        // A cleared bit ends through Final, not Error, since no communication
                        // failed.
                        RunNewState(enumMethodState.Final);
                        break;
                    }

                    ChangeState(enumMethodState.WaitWriteNetworkId);    // must be before AddMethodTransaction()

                    // Writes the network ID first. The join key decision waits until this write
                    // has succeeded.
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_network_id), 
                                         null, true, true);
                    break;

                case enumMethodState.WaitWriteNetworkId:
                    if (!ComSuccess)
                    {
                        RunNewState(enumMethodState.Error);
                        break;
                    }
                    // The network ID edit is marked done on the Online side only after its write
                    // succeeded.
                    EditDone(enumTLO.var_network_id, eOnOfflineIdx.Online);

                    // The four join key parts are read from their Online values in order, stopping
                    // at the first non-zero part. bWriteKey ends true if any part is non-zero.
                    uint uiVal = (uint) Db.GetAttrVarValue(eOnOfflineIdx.Online, Db.GetTLOId(enumTLO.var_join_key_1)).GetValueAnyType();
                    bool bWriteKey = (uiVal != 0);
                    if (!bWriteKey)
                    {
                        uiVal = (uint)Db.GetAttrVarValue(eOnOfflineIdx.Online, Db.GetTLOId(enumTLO.var_join_key_2)).GetValueAnyType();
                        bWriteKey = (uiVal != 0);
                        if (!bWriteKey)
                        {
                            uiVal = (uint)Db.GetAttrVarValue(eOnOfflineIdx.Online, Db.GetTLOId(enumTLO.var_join_key_3)).GetValueAnyType();
                            bWriteKey = (uiVal != 0);
                            if (!bWriteKey)
                            {
                                uiVal = (uint)Db.GetAttrVarValue(eOnOfflineIdx.Online, Db.GetTLOId(enumTLO.var_join_key_4)).GetValueAnyType();
                                bWriteKey = (uiVal != 0);
                            }
                        }
                    }

                    if (bWriteKey)
                    {
                        ChangeState(enumMethodState.WaitWriteJoinKey);  // must be before AddMethodTransaction()

                        // One transaction, named after var_join_key_1, is queued for the key.
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_join_key_1), null, true, true);
                    }
                    else
                    {
                        // No key transaction is queued here. RunNewState enters WaitWriteJoinKey
                        // directly, where ComSuccess still holds the result of the network ID
                        // write.
                        RunNewState(enumMethodState.WaitWriteJoinKey);
                    }

                    break;

                case enumMethodState.WaitWriteJoinKey:
                    if (!ComSuccess)
                    {
                        RunNewState(enumMethodState.Error);
                        break;
                    }
                    // The success message covers both the network ID and the join key, and is
                    // followed by Final.
                    UserMessage("The new Network ID and Join Key have been written successfully.\r\n\r\nTo activate the " +
                                "new Network ID, the network must be reformed.\r\n\r\nThe new join key is now active. " +
                                "Devices which should (re)join the network e.g. after Gateway or Device\r\npower loss," +
                                "communication loss, or Network reform action must carry the new Join Key from now on.");
                    RunNewState(enumMethodState.Final);
                    break;

                case enumMethodState.WaitRestoreOperationMode:
                    RunNewState(enumMethodState.Final);
                    break;

                case enumMethodState.Error:
                    // The error text from ComErrorText is wrapped in square brackets after the
                    // fixed prefix.
                    UserMessage(MergeLangs("Writing join key was not possible. Error:",MergeLangs("[", ComErrorText())) + "]");
                    RunNewState(enumMethodState.Final);
                    break;

                case enumMethodState.Final:
                    // Reports completion, then parks in Idle.
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);
                    break;

                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }
        #endregion

        #region Private methods

        // Finite State Machine for the method execution

        private void RunNewState(enumMethodState newState)
        {
            // Switches state and runs it immediately. A refused move or a false result marks the
            // method as partially executed and finishes it.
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
        /// From WaitReadOperationMode onward, Error is an allowed target, and WaitWriteJoinKey also
        /// accepts itself. Any refused move sets Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bReturn = false;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.ReadOperationMode:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.ReadOperationMode:
                    switch (newState)
                    {
                        case enumMethodState.WaitReadOperationMode:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.WaitReadOperationMode:
                    switch (newState)
                    {
                        case enumMethodState.WaitWriteNetworkId:
                        case enumMethodState.Error:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.WaitWriteNetworkId:
                    switch (newState)
                    {
                        case enumMethodState.WaitWriteJoinKey:
                        case enumMethodState.Error:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.WaitWriteJoinKey:
                    switch (newState)
                    {
                        case enumMethodState.WaitWriteJoinKey:
                        case enumMethodState.Error:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.WaitRestoreOperationMode:
                    switch (newState)
                    {
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.Error:
                    switch (newState)
                    {
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.Final:
                    switch (newState)
                    {
                        case enumMethodState.Idle:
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
                _enState = enumMethodState.Final;
            }
            return bReturn;
        }

        protected void OnResetWait(object sender)
        {
            if (!ExecuteState())
            {
                // error while executing a state, abort the method
                MethodExecStatus = eMethodExecStatus.ePartiallyExecuted;
                MethodExecutionFinished();
            }
        }

        #endregion
    }
}
