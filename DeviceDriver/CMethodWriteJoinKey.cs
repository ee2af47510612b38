/*
 * Runs a user-confirmed sequence that reads the device's operation-mode DIP-switch value, writes
 * the network ID and then, if any join-key part is nonzero, the join key. Handle_Start enters
 * ReadOperationMode. Each Wait state checks ComSuccess for the transaction queued by the state
 * before it, and then either advances, shows a message or goes to Error. RunNewState makes a
 * checked transition and executes the new state at once, while ChangeState alone only moves and
 * leaves execution to a later cycle. Normal paths end in Final, which reports completion and drops
 * back to Idle.
 */
using System;
using System.Diagnostics;

namespace DeviceDriver
{
    class CMethodWriteJoinKey : CMethodBase
    {
        /// <summary>
        /// States of the sequence. The allowed moves between them are listed in ChangeState, so a
        /// new state needs an entry there as well as a case in Handle_ExecuteState.
        /// </summary>
        private enum enumStateMachine
        {
            Idle = 0,
            ReadOperationMode,
            WaitReadOperationMode,
            WaitWriteNetworkId,
            WaitWriteJoinKey,
            WaitRestoreOperationMode,
            Error,
            Final,
        };

        /// <summary>
        /// Current state. It starts as Idle and is changed only through ChangeState, which forces
        /// Final when asked for a move it does not allow.
        /// </summary>
        private enumStateMachine _enState = enumStateMachine.Idle;

        public CMethodWriteJoinKey(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            // Idle allows only ReadOperationMode or Final, so starting from any other state makes
            // ChangeState assert and RunNewState flag an error.
            RunNewState(enumStateMachine.ReadOperationMode);
        }

        #region State Machine

        protected override bool Handle_ExecuteState()
        {
            bool bRet = true;

            switch (this._enState)
            {
                case enumStateMachine.Idle:
                    {
                        // Idle does no work and reports false, the same as an unknown state value
                        // in the default branch.
                        bRet = false;
                        break;
                    }
                case enumStateMachine.ReadOperationMode:
                    {
                        // Declining the prompt ends the method through Final without any device
                        // traffic. Prompts and messages pair English and Japanese text around
                        // "|jp|".
                        if (!UserQuery("Confirm to write the new join key|jp|新しいネットワークパスワード書き込みの確認"))
                        {
                            RunNewState(enumStateMachine.Final);
                        }
                        else
                        {
                            // The state is switched before the read is queued, so the answer is
                            // handled by WaitReadOperationMode. ChangeState only moves the state
                            // and does not execute it.
                            ChangeState(enumStateMachine.WaitReadOperationMode);
                            // Get Operation Mode
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_hart_dipswitch_setting), null, false, true);
                        }

                        break;
                    }
                case enumStateMachine.WaitReadOperationMode:
                    // A failed read skips both writes and goes straight to the error message.
                    if (!this.ComSuccess)
                    {
                        RunNewState(enumStateMachine.Error);
                    }
                    else
                    {
                        uint uOpMode = GetValueUInt(Types.eOnOfflineIdx.idxOffline, enumTLO.var_hart_dipswitch_setting);
                        // Bit value 128 is tested, and the message ties it to DIP switch 8. For
                        // example, 0x80 or 0xFF continues to the write, while 0x7F shows the
                        // message and ends through Final rather than Error.
                        if ((uOpMode & 128u) == 0)
                        {
                            UserMessage("Changing join key is only possible when security mode is active (DIP switch 8 ON).|jp|ネットワークパスワードの変更は、セキュリティーモードがアクティブであるときのみ可能です （ディップスイッチ８\u3000オン）。");
                            RunNewState(enumStateMachine.Final);
                        }
                        else
                        {
                            // Write Network Id
                            ChangeState(enumStateMachine.WaitWriteNetworkId);
                            // Writes the network ID held in the database. The third argument is
                            // true here and for the join-key write, but false for the read above.
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_network_id), null, true, true);
                        }
                    }
                    break;

                case enumStateMachine.WaitWriteNetworkId:
                    // On failure the network ID keeps its edit flag, because EditDone is reached
                    // only after a successful write.
                    if (!this.ComSuccess)
                    {
                        RunNewState(enumStateMachine.Error);
                    }
                    else
                    {
                        // Clear Edit Flag
                        EditDone(enumTLO.var_network_id, Types.eOnOfflineIdx.idxOffline);

                        // The four join-key parts are read from the offline copy in order,
                        // stopping at the first nonzero part, and the later parts are set to 0
                        // because they no longer change the decision below. For example, parts 0,
                        // 5, x, x give uJoinKey2 = 5, and parts 3 and 4 are never read. Each value
                        // is cast straight to uint from GetValueAnyType.
                        uint uJoinKey1, uJoinKey2, uJoinKey3, uJoinKey4;
                        uJoinKey1 = (uint)(Db.GetAttrVarValue(Types.eOnOfflineIdx.idxOffline, Db.GetTLOId(enumTLO.var_join_key_1)).GetValueAnyType());
                        if (uJoinKey1 == 0)
                        {
                            uJoinKey2 = (uint)(Db.GetAttrVarValue(Types.eOnOfflineIdx.idxOffline, Db.GetTLOId(enumTLO.var_join_key_2)).GetValueAnyType());
                            if (uJoinKey2 == 0)
                            {
                                uJoinKey3 = (uint)(Db.GetAttrVarValue(Types.eOnOfflineIdx.idxOffline, Db.GetTLOId(enumTLO.var_join_key_3)).GetValueAnyType());
                                if (uJoinKey3 == 0)
                                {
                                    uJoinKey4 = (uint)(Db.GetAttrVarValue(Types.eOnOfflineIdx.idxOffline, Db.GetTLOId(enumTLO.var_join_key_4)).GetValueAnyType());
                                }
                                else
                                {
                                    uJoinKey4 = 0;
                                }
                            }
                            else
                            {
                                uJoinKey3 = 0;
                                uJoinKey4 = 0;
                            }
                        }
                        else
                        {
                            uJoinKey2 = 0;
                            uJoinKey3 = 0;
                            uJoinKey4 = 0;
                        }
                        // If the join key is not "no join key" (all 0), then write it.
                        // Otherwise no need to write it
                        if ((uJoinKey1 != 0) || (uJoinKey2 != 0) ||
                            (uJoinKey3 != 0) || (uJoinKey4 != 0))
                        {
                            // Write Join Key
                            ChangeState(enumStateMachine.WaitWriteJoinKey);
                            // Queued under the name of the first join-key part; WaitWriteJoinKey
                            // then clears the edit flags of all four parts.
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_join_key_1), null, true, true);
                        }
                        else
                        {
                            // With an all-zero key no transaction is queued, and WaitWriteJoinKey
                            // runs at once, checking ComSuccess without a new transaction.
                            RunNewState(enumStateMachine.WaitWriteJoinKey);
                        }
                    }
                    break;

                case enumStateMachine.WaitWriteJoinKey:
                    // A failed join-key write goes to Error and leaves the join-key edit flags
                    // set.
                    if (!this.ComSuccess)
                    {
                        RunNewState(enumStateMachine.Error);
                    }
                    else
                    {
                        // Clear Edit Flags
                        for (enumTLO enTlo = enumTLO.var_join_key_1; enTlo <= enumTLO.var_join_key_4; enTlo++)
                        {
                            // The loop covers every enumTLO value from var_join_key_1 to
                            // var_join_key_4 inclusive and resets the edit flags on each part's
                            // offline value.
                            CAttrVarValue av = Db.GetAttrVarValue(Types.eOnOfflineIdx.idxOffline, Db.GetTLOId(enTlo));
                            av.ResetEditFlags();
                        }
                        // The success text explains that the new network ID takes effect only
                        // after the network is reformed, while the join key is active at once.
                        UserMessage("The new Network ID and Join Key have been written successfully.\r\n\r\nTo activate the new Network ID, the network must be reformed.\r\n\r\nThe new join key is now active. Devices which should (re)join the network e.g. after Gateway or Device\r\npower loss,communication loss, or Network reform action must carry the new Join Key from now on.|jp|新しいネットワークIDとネットワークパスワードは成功裏に書き込まれました。\r\n\r\n新しいネットワーク IDを活性化するためには、ネットワークは再構築されなければなりません。\r\n\r\n新しいネットワークパスワードは今アクティブです。\r\n\r\n 下記の場合等、デバイスがネットワークに再接続しなければならない場合は、デバイスはこれから新しいネットワークパスワードを持たなければなりません。\r\n\r\n 例：ゲートウェイもしくはデバイスの電力損失の後、また、通信損失の後、またネットワーク再構築動作後");
                        RunNewState(enumStateMachine.Final);
                    }
                    break;

                case enumStateMachine.WaitRestoreOperationMode:
                    // This state only passes on to Final; ChangeState allows no other move from
                    // it.
                    RunNewState(enumStateMachine.Final);
                    break;

                case enumStateMachine.Error:
                    {
                        // The bilingual prefix is merged with an opening bracket plus
                        // ComErrorText, and the closing bracket is appended afterwards.
                        UserMessage(MergeLangs("Writing join key was not possible. Error:|jp|ネットワークパスワードの書き込みは不可能でした。エラー：", MergeLangs("[", ComErrorText())) + "]");
                        RunNewState(enumStateMachine.Final);
                        break;
                    }
                case enumStateMachine.Final:
                    {
                        // Completion is reported before the return to Idle, and Final allows only
                        // the move to Idle. The true result means a later execution cycle finds
                        // the method Idle.
                        MethodExecutionFinished();
                        ChangeState(enumStateMachine.Idle);
                        break;
                    }
                default:
                    // Unknown state values are treated like Idle and report false.
                    bRet = false;
                    break;
            }

            return bRet;
        }

        /// <summary>
        /// Moves to newState and executes it within the same call, so chains such as Error to Final
        /// run nested. A refused transition or a false execution result sets the status to Error
        /// and finishes the method; by then ChangeState has already forced Final if the move was
        /// refused.
        /// </summary>
        private void RunNewState(enumStateMachine newState)
        {
            bool bOK = false;
            bOK = ChangeState(newState);
            if (bOK == true)
            {
                bOK = ExecuteState();
            }
            if (bOK == false)
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Checks newState against the moves allowed from the current state. An allowed move stores
        /// newState and returns true. Any other move fails a debug assertion, forces Final and
        /// returns false; for example, Error to WaitWriteNetworkId is refused.
        /// </summary>
        private bool ChangeState(enumStateMachine newState)
        {
            bool bRet = false;

            switch (this._enState)
            {
                case enumStateMachine.Idle:
                    switch (newState)
                    {
                        case enumStateMachine.ReadOperationMode:
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;
                case enumStateMachine.ReadOperationMode:
                    switch (newState)
                    {
                        case enumStateMachine.WaitReadOperationMode:
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;
                case enumStateMachine.WaitReadOperationMode:
                    switch (newState)
                    {
                        case enumStateMachine.WaitWriteNetworkId:
                        case enumStateMachine.Error:
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.WaitWriteNetworkId:
                    switch (newState)
                    {
                        case enumStateMachine.WaitWriteJoinKey:
                        case enumStateMachine.Error:
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;
                case enumStateMachine.WaitWriteJoinKey:
                    switch (newState)
                    {
                        // A move from WaitWriteJoinKey into itself is accepted, as well as Error
                        // and Final.
                        case enumStateMachine.WaitWriteJoinKey:
                        case enumStateMachine.Error:
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;
                case enumStateMachine.WaitRestoreOperationMode:
                    switch (newState)
                    {
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;

                case enumStateMachine.Error:
                    switch (newState)
                    {
                        case enumStateMachine.Final:
                            bRet = true;
                            break;
                    }
                    break;
                case enumStateMachine.Final:
                    switch (newState)
                    {
                        case enumStateMachine.Idle:
                            bRet = true;
                            break;
                    }
                    break;
            }


            if (bRet == true)
            {
                this._enState = newState;
            }
            else
            {
                Debug.Assert(false);
                // Forcing Final keeps the machine in a state from which only Idle is allowed,
                // instead of leaving it where the invalid request came from.
                this._enState = enumStateMachine.Final;
            }
            return bRet;

        }

        /// <summary>
        /// Executes the current state again without changing it. If ExecuteState reports false, the
        /// method is marked as failed and finished, the same way RunNewState handles a failed
        /// execution.
        /// </summary>
        protected void OnResetWait(object sender)
        {
            if (ExecuteState() == false)
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }

        #endregion
    }
}
