/*
 * Reads the device's analogue value and PV, SV, TV and QV, and stores them as one XML string in
 * the offline data. It is a small state machine. Handle_Start enters ReadVariablesStart, which
 * either finishes at once or queues one read transaction and moves to WaitReadVariablesResponse.
 * On a later state step that state calls test() if communication succeeded, and then goes to
 * Final, which reports completion and returns to Idle. RunNewState pairs ChangeState with
 * ExecuteState and marks the method failed when either returns false, so every move of the shared
 * _enState must be allowed by ChangeState's table.
 */
using System;
using SDKTYPELIBLib;
using System.Xml;
using System.Xml.Serialization;

namespace DeviceDriver
{
    /// <summary>
    /// Reads the loop current and the PV, SV, TV and QV values, then publishes them as XML in the
    /// offline var_read_device_variables item.
    /// </summary>
    class CMethodReadDeviceVariables : CMethodBase
    {
        /// <summary>
        /// Both hold the XML from the latest test() call and are replaced on each call.
        /// </summary>
        System.IO.StringWriter stringWriter = null;
        string sData = "";

        /// <summary>
        /// Filled field by field in test() and then serialized as one object.
        /// </summary>
        private ZenbeFen.Wgw.Pf.Serializable.DeviceVariablesType Dvariables = null;

        private enum enumMethodState
        {
            Idle,
            ReadVariablesStart,
            WaitReadVariablesResponse,
            Final
        }
        /// <summary>
        /// Changed only through ChangeState, which forces Final on any move its table rejects.
        /// </summary>
        private enumMethodState _enState = enumMethodState.Idle;


        public CMethodReadDeviceVariables(Int32 attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {

        }
        protected override void Handle_Start()
        {
            // Idle to ReadVariablesStart is allowed, so RunNewState runs that state straight away.
            RunNewState(enumMethodState.ReadVariablesStart);
        }

        protected override bool Handle_ExecuteState()
        {
            bool bRetVal = true;
            // A new object is made on every state step, so values from a previous run never carry
            // over.
            Dvariables = new ZenbeFen.Wgw.Pf.Serializable.DeviceVariablesType();
            switch (_enState)
            {
                case enumMethodState.Idle:
                    {
                        // A false result here makes RunNewState or OnResetWait mark the method
                        // failed.
                        bRetVal = false;
                        break;
                    }

                case enumMethodState.ReadVariablesStart:
                    {
                        // 251 in var_device_iocard is treated as "no message", so the read is
                        // skipped and the method finishes.
                        if (GetValueUInt(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_iocard, 251u) == 251u) // Check no message
                        {
                            // Final runs immediately, so the method completes with no device
                            // traffic and leaves the offline item untouched.
                            RunNewState(enumMethodState.Final);
                        }
                        else
                        {
                            // The state is changed before the transaction is queued, so the reply
                            // is handled in WaitReadVariablesResponse.
                            ChangeState(enumMethodState.WaitReadVariablesResponse);

                            // Only the analogue value is named in the transaction. test() later
                            // takes all five values from the online index.
                            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_analoguevalue), null, false, true);
                        }
                        break;
                    }

                case enumMethodState.WaitReadVariablesResponse:
                    {
                        // On failure this method writes nothing to var_read_device_variables
                        // before finishing.
                        if (!ComSuccess)
                        {
                            RunNewState(enumMethodState.Final);
                        }
                        else
                        {
                            test();
                        // Both branches end in Final, the only move allowed out of
                        // WaitReadVariablesResponse.
                        RunNewState(enumMethodState.Final);
                        }
                        break;
                    }

                case enumMethodState.Final:
                    {
                        // Final to Idle is the only transition out of Final, so the method can be
                        // started again afterwards.
                        MethodExecutionFinished();
                        ChangeState(enumMethodState.Idle);
                        break;
                    }

                default:
                    {
                        // Returns false for any _enState value outside the four named states.
                        bRetVal = false;
                        break;
                    }
            }



            return bRetVal;
        }
        private void RunNewState(enumMethodState newState)
        {
            bool success = false;

            // When the move is rejected, ExecuteState is skipped and _enState is already Final.
            success = ChangeState(newState);
            if (success)
            {
                success = ExecuteState();
            }
            if (!success)
            {
                // The failed status is set before MethodExecutionFinished is called.
                MethodExecStatus = Types.eMethodExecStatus.eMethodFailed;
                MethodExecutionFinished();
            }
        }
        /// <summary>
        /// Values that cannot be read come back as NaN and are written into the XML as NaN.
        /// </summary>
        private void test()
        {
            float lc;
            lc = 0.0f;
            // GetValueFloat returns its NaN default for a value it cannot supply, so that value is
            // kept as NaN rather than 0.
            lc = GetValueFloat(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_analoguevalue, float.NaN);
           
            Dvariables.Loopcurrent = lc;

            lc = GetValueFloat(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_pv, float.NaN);
            Dvariables.PV = lc;
            
            lc = GetValueFloat(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_sv, float.NaN);
            Dvariables.SV = lc;

            lc = GetValueFloat(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_tv, float.NaN);
            Dvariables.TV = lc;

            lc = GetValueFloat(Types.eOnOfflineIdx.eOnlineIdx, enumTLO.var_device_qv, float.NaN);
            Dvariables.QV = lc;

            // The serializer writes the whole Dvariables object through an XmlTextWriter into
            // stringWriter, and ToString then gives the XML text.
            XmlSerializer serializer = new XmlSerializer(typeof(ZenbeFen.Wgw.Pf.Serializable.DeviceVariablesType));
            stringWriter = new System.IO.StringWriter();
            System.Xml.XmlWriter writer = new XmlTextWriter(stringWriter);

            serializer.Serialize(writer, Dvariables);
            sData = stringWriter.ToString();

            // The values come from the online index, but the XML is stored in the offline index.
            SetMenuItemValue(Types.eOnOfflineIdx.eOfflineIdx, enumTLO.var_read_device_variables, sData);
}
        /// <summary>
        /// Rebuilds the XML only for updates read from the device, never for local writes.
        /// </summary>
        private void ObserverCallBack(Types.IAttributeValueBase val, Types.tAttributeFlags attrFlags, Types.tParamFlags paramFlags, int attr, Types.eOnOfflineIdx onOffline)
        {
            // For example, read flag set and local flag clear rebuilds the XML, while both flags
            // set skips it.
            if ((((UInt32)paramFlags & (UInt32)Types.tParamFlags.aParamReadUpdate) != 0) &&
                (((UInt32)paramFlags & (UInt32)Types.tParamFlags.aParamLocalUpdate) == 0))
            {
                test();
            }
        }
        /// <summary>
        /// Uses the same transition rules as the statistics method: an invalid move forces Final
        /// and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool validChange = false;
            // Idle may go to ReadVariablesStart or Final, ReadVariablesStart to
            // WaitReadVariablesResponse or Final, and WaitReadVariablesResponse only to Final. For
            // example, Idle to WaitReadVariablesResponse is rejected, so _enState becomes Final
            // and the result is false.
            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.ReadVariablesStart:
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.ReadVariablesStart:
                    switch (newState)
                    {
                        case enumMethodState.WaitReadVariablesResponse:
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.WaitReadVariablesResponse:
                    switch (newState)
                    {
                        case enumMethodState.Final:
                            validChange = true;
                            break;
                    }
                    break;
                case enumMethodState.Final:
                    validChange = (newState == enumMethodState.Idle);
                    break;
            }

            if (validChange)
                _enState = newState;
            else
            {
                _enState = enumMethodState.Final;// cancel operation.
            }

            return validChange;
        }
        /// <summary>
        /// This method handles the reply after delay elapses
        /// </summary>
        protected void OnResetWait(object sender)
        {
            // Runs the current state once. Idle or an unknown state returns false, which ends the
            // method as failed.
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.eMethodFailed;
                MethodExecutionFinished();
            }
        }
    }
}
