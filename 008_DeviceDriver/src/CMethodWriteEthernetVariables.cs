/*
 * Writes seven var_ether_* variables to the device in an interactive or a quiet form, chosen by
 * the enumTLO given to the constructor. The interactive form asks for confirmation first and
 * reports the result. The quiet form skips both and first copies the Offline values to Online.
 * Both forms queue one transaction named after var_ether_dns1, and on success call EditDone on all
 * seven variables. The states run Idle, WriteValues, WaitValuesWritten, Final, and ChangeState
 * forces Final on any other move.
 */
using SDKTYPELIBLib;
using Types;

namespace DeviceDriver
{
    internal class CMethodWriteEthernetVariables : CMethodBase
    {
        private enum enumMethodState
        {
            Idle,
            WriteValues,
            WaitValuesWritten,
            Final
        }

        private enumMethodState _enState = enumMethodState.Idle;

        /// <summary>
        /// Selects the form. method_write_ethernet_variables_quiet means quiet; any other value,
        /// including the empty default, takes the interactive path.
        /// </summary>
        private enumTLO m_Method = enumTLO.empty;

        public CMethodWriteEthernetVariables(int attrid, CDataBase db, CProgress progress, tMethodExecCallBack callBack, enumTLO method)
            : base(attrid, db, progress, callBack)
        {
            m_Method = method;
        }

        #region Methods

        protected override void Handle_Start()
        {
            // Entry point from the base class: leaves Idle for WriteValues and runs it at once.
            RunNewState(enumMethodState.WriteValues);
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

                case enumMethodState.WriteValues:
                    // Confirmation is asked only in interactive mode. Declining goes to Final
                    // without queuing anything.
                    if (m_Method != enumTLO.method_write_ethernet_variables_quiet)
                    {
                        if (!UserQuery("Do you want to write the Ethernet Parameters to the device?\r\n\r\nTake care that all Ethernet Parameters are set correctly, otherwise it may no" +
                                       "\r\nlonger be possible to communicate with the device."))
                        {
                            // abort method
                            RunNewState(enumMethodState.Final);
                            break;
                        }
                    }

                    // Only quiet mode copies values. Interactive mode uses the Online values as
                    // they already are.
                    if (m_Method == enumTLO.method_write_ethernet_variables_quiet)
                    {
                        // Copy data from Offline to Online
                        CopyToOnline(enumTLO.var_ether_ip_address_mode);
                        CopyToOnline(enumTLO.var_ether_ip_address);
                        CopyToOnline(enumTLO.var_ether_netmask);
                        CopyToOnline(enumTLO.var_ether_gateway_address);
                        CopyToOnline(enumTLO.var_ether_dns_server_mode);
                        CopyToOnline(enumTLO.var_ether_dns1);
                        CopyToOnline(enumTLO.var_ether_dns2);
                    }

                    ChangeState(enumMethodState.WaitValuesWritten);     // must be before AddMethodTransaction()
                    
                    // A single transaction, named after var_ether_dns1, is queued for the whole
                    // group. Its result decides how all seven variables are handled in the next
                    // state.
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_ether_dns1), null, true);
                    break;

                case enumMethodState.WaitValuesWritten:
                    if (ComSuccess)
                    {
                        // EditDone targets the side the values came from: Offline in quiet mode,
                        // where they were copied from, and Online otherwise.
                        eOnOfflineIdx enIdx = eOnOfflineIdx.Online;
                        if (m_Method == enumTLO.method_write_ethernet_variables_quiet)
                        {
                            enIdx = eOnOfflineIdx.Offline;
                        }
                        EditDone(enumTLO.var_ether_ip_address_mode, enIdx);
                        EditDone(enumTLO.var_ether_ip_address, enIdx);
                        EditDone(enumTLO.var_ether_netmask, enIdx);
                        EditDone(enumTLO.var_ether_gateway_address, enIdx);
                        EditDone(enumTLO.var_ether_dns_server_mode, enIdx);
                        EditDone(enumTLO.var_ether_dns1, enIdx);
                        EditDone(enumTLO.var_ether_dns2, enIdx);
                    }

                    // Quiet mode shows no message in either outcome; only the interactive mode
                    // reports success or ComErrorText.
                    if (m_Method != enumTLO.method_write_ethernet_variables_quiet)
                    {
                        if (ComSuccess)
                        {
                            UserMessage("The Ethernet Parameters have been written successfully.");
                        }
                        else
                        {
                            UserMessage(MergeLangs("Writing of the Ethernet Parameters failed!", ComErrorText()));
                        }
                    }

                    // Reached in both modes and for both outcomes.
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
        /// WriteValues may go to WaitValuesWritten or Final, and WaitValuesWritten only to Final.
        /// Any refused move sets Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bReturn = false;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.WriteValues:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.WriteValues:
                    switch (newState)
                    {
                        case enumMethodState.WaitValuesWritten:
                        case enumMethodState.Final:
                            bReturn = true;
                            break;
                    }
                    break;

                case enumMethodState.WaitValuesWritten:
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

        #endregion
    }
}
