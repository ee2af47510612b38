/*
 * Asks the user for confirmation, then writes var_reset_action with the value 5, writes every
 * entry parsed from the var_shadowlist XML one transaction at a time, writes var_reset_action with
 * the value 2, and finally waits until the device has reported online on ten one-second timer
 * ticks. Handle_Start enters the first state, and each later pass through Handle_ExecuteState acts
 * on _enState. ChangeState moves _enState only along the transitions its table allows. States that
 * queue a transaction only change state, so the pass after the transaction runs the matching wait
 * state, while RunNewState changes state and runs the new state at once.
 */
using System;
using SDKTYPELIBLib; 

namespace DeviceDriver 
{
	/// <summary>
	/// Holds its run position in the fields below: CreateInstrumentList resets the list and index,
	/// and the restart reply resets the counter.
	/// </summary>
	internal class CMethodWriteShadowList : CMethodBase 
    {
        // local constants
        private const string _cstrELEMENT_DEVICES = "Devices";
        private const string _cstrELEMENT_DEVICE = "Device";

        /// <summary>
        /// Number of online timer ticks to wait after the restart reply. With _ciOneSecond as the
        /// timer period, this is at least ten seconds, and longer when ticks find the device
        /// offline.
        /// </summary>
        private const int _ciResetDuration = 10;
        /// <summary>
        /// Timer due time and period, in milliseconds.
        /// </summary>
        private const int _ciOneSecond      = 1000;

        /// <summary>
        /// Only ChangeState writes this field, so every move is checked against the transition
        /// table.
        /// </summary>
        private enumMethodState _enState = enumMethodState.enMsIdle;
        /// <summary>
        /// Online ticks still to wait; set from _ciResetDuration and counted down in the
        /// wait-duration state.
        /// </summary>
        private int _iCounter = 0;
        /// <summary>
        /// Created when the restart reply succeeds and disposed once the count runs out;
        /// System.Threading.Timer calls back on thread-pool threads.
        /// </summary>
        private System.Threading.Timer _waitTimer = null;
        /// <summary>
        /// CDeviceDescription entries in XML document order; null until the activation reply
        /// succeeds.
        /// </summary>
        private System.Collections.ArrayList m_InstrumentList = null;
        /// <summary>
        /// Zero-based position of the next entry to write; the device is sent this value plus one.
        /// </summary>
        private int m_CurrentIndex = 0;

        /// <summary>
        /// Steps in run order: activation prompt and reply, the per-entry write loop, the restart
        /// and online wait, then finish.
        /// </summary>
        private enum enumMethodState 
        {
            enMsIdle = 0,

            enMsActivateShadowListStart,
            enMsActivateShadowListWaitResponse,
            enMsActivateShadowListWrite,
            enMsActivateShadowListWriteWaitResponse,

            enMsDeviceResetStart,
            enMsDeviceResetWaitResponse,
            enMsDeviceResetWaitDuration,
            enMsDeviceResetFin,

            enMsFinal
        }

		/// <summary>
		/// Passes every argument to CMethodBase unchanged; no run state is prepared until
		/// Handle_Start.
		/// </summary>
		public CMethodWriteShadowList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack) 
        {
		}

		protected override void Handle_Start() 
        {
            // Uses RunNewState rather than ChangeState so that the prompt runs at once; from idle,
            // the table permits only this state or enMsFinal.
            RunNewState(enumMethodState.enMsActivateShadowListStart);
		}

        // handle event after command execution 
        protected override bool Handle_ExecuteState() 
        {
            bool bRet = true;

            switch (_enState) 
            {
                // A pass while idle returns false to its caller; OnResetWait turns that into an
                // error status.
                case enumMethodState.enMsIdle:                                  // Method not running
                    bRet = false;
                    break;

                case enumMethodState.enMsActivateShadowListStart  :
                    // Declining goes straight to enMsFinal without writing to the device or
                    // starting progress, so the reset-finish step is skipped.
                    if (!UserQuery("Activate Backup Instrument List? During Activation of Backup List the connection to the device is lost for some seconds."))
                    {
                        RunNewState(enumMethodState.enMsFinal);
                    }
                    else
                    {
                        Progress.Start("Write new shadow list to device?");
                        // The wait state is set before the transaction is queued, so the pass that
                        // follows the transaction finds the method already in the state that
                        // checks the reply.
                        ChangeState(enumMethodState.enMsActivateShadowListWaitResponse);
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_reset_action, 5); // activate shadow list
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true, true);
                    }
                    break;

                case enumMethodState.enMsActivateShadowListWaitResponse :
                    if (!ComSuccess)
                    {
                        UserMessage("An error occured during Write Shadow List. The process will be aborted");
                        // Aborts through enMsDeviceResetFin so the progress started above is
                        // stopped before finishing.
                        RunNewState(enumMethodState.enMsDeviceResetFin);
                    }
                    else
                    {
                        // The list is read only after the activation reply succeeds. An empty
                        // var_shadowlist yields zero entries, and the write loop then goes
                        // straight to the restart.
                        CreateInstrumentList();
                        RunNewState(enumMethodState.enMsActivateShadowListWrite);
                    }
                    break;

                case enumMethodState.enMsActivateShadowListWrite:                               // Write next shadow list entry to gateway
                    // Example: with three entries the loop writes device indexes 1, 2 and 3, and
                    // when m_CurrentIndex reaches 3 it equals Count and the restart begins.
                    if (m_CurrentIndex >= m_InstrumentList.Count)
                    {
                        RunNewState(enumMethodState.enMsDeviceResetStart);
                    }
                    else
                    {
                        CDeviceDescription currentDevice = (CDeviceDescription)m_InstrumentList[m_CurrentIndex];
                        // All fields of one entry are staged before a single transaction is queued
                        // for that entry.
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_index, m_CurrentIndex+1); // shadow device index
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_iocard, currentDevice.IOCard); // shadow iocard
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_channel, currentDevice.Channel); // shadow channel
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_manufacturer, currentDevice.Manufacturer); // shadow manufacturer
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_devicetype, currentDevice.DeviceType); // shadow device type
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_deviceid, currentDevice.DeviceId); // shadow deviceid
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_commandrevision, currentDevice.CmdRevision); // shadow cmd revision
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_longtag, currentDevice.LongTag); // shadow long tag

                        // ExtendedUniqueId
                        SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_sub_device_extendeduniqueid, CAttrVarValue.ConvertStringToByteArray(currentDevice.UniqueId)); // shadow unique id

                        // As in the activation step, the wait state is set before the transaction
                        // is queued.
                        ChangeState(enumMethodState.enMsActivateShadowListWriteWaitResponse);
                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_longtag), null, true, true);
                    }
                    break;

                case enumMethodState.enMsActivateShadowListWriteWaitResponse:                   // Wait for response
                    if (!ComSuccess) 
                    {
                        UserMessage("An error occured during Write Shadow List entries. The process will be aborted");
                        RunNewState(enumMethodState.enMsDeviceResetFin);
                    }
                    else
                    {
                        // The index advances only on a successful reply; a failed reply aborts
                        // while the index still points at the failing entry.
                        m_CurrentIndex++;
                        RunNewState(enumMethodState.enMsActivateShadowListWrite);
                    }
                    break;

                case enumMethodState.enMsDeviceResetStart  :
                    ChangeState(enumMethodState.enMsDeviceResetWaitResponse);
                    SetValue(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_reset_action, 2); // resetmethod_restartgateway
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true, true);
                    break;

                case enumMethodState.enMsDeviceResetWaitResponse:           // Wait for sucessfull reset method execution
                    if (!ComSuccess) 
                    {
                        UserMessage("An Error occured during Activation of Backup Instrument List. The Backup Instrument List was load successfully into the Device, but could not be activated. Please restart the Gateway to activate the Backup instrument List. The process will be aborted.");
                        RunNewState(enumMethodState.enMsDeviceResetFin);
                    }
                    else
                    {
                        Progress.Start("Reset instrument list succeeded. Please wait...");
                        // The counter and the progress range share the value 10, so each online
                        // tick advances the bar by one tenth of its range.
                        _iCounter = _ciResetDuration;
                        // RangeStart(0, 100, 10) makes CProgress show (100*k/10)*99/100 percent
                        // after k ticks, for example 49 after five ticks and 99 after ten.
                        Progress.RangeStart(0, 100, _iCounter);
                        ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                        // Due time and period are both one second, and the state object is null.
                        // Each tick calls OnResetWait, which calls ExecuteState in the current
                        // state.
                        _waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnResetWait), null, _ciOneSecond,_ciOneSecond);
                    }
                    break;

                case enumMethodState.enMsDeviceResetWaitDuration:           // Wait for online again
                    // A tick counts only while the device reports online. Ticks that find it
                    // offline keep waiting; the tenth online tick stops the timer and moves to the
                    // finish.
                    if (Db.ConnectionStatus == enumSDKConnectionState.enOnline) 
                    {
                        Progress.RangeStep();
                        if (--_iCounter > 0) 
                        {
                            // Re-entering the same state is allowed by the table and leaves the
                            // timer running.
                            ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                            break;
                        }
                    }
                    else
                    {
                        ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
                        break;
                    }
                    // Change(-1, -1) sets due time and period to infinite, which stops further
                    // scheduling before Dispose releases the timer.
                    _waitTimer.Change(-1, -1);  // stop
                    _waitTimer.Dispose();       // release
                    RunNewState(enumMethodState.enMsDeviceResetFin);
                    break;

                case enumMethodState.enMsDeviceResetFin:                    // Reset finished
                    // The abort paths and the normal end after the prompt all meet here, so the
                    // bar is closed before the final state.
                    Progress.Stop();
                    RunNewState(enumMethodState.enMsFinal);
                    break;

                case enumMethodState.enMsFinal:                             // Final state
                    // The method is finished before the return to idle; enMsFinal is the only
                    // state from which the table allows enMsIdle.
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.enMsIdle);
                    break;

                default:
                    // Any value outside the enum reports false.
                    bRet = false;
                    break;
            }
            return bRet;
		}
        /// <summary>
        /// Rebuilds the list from scratch and rewinds the index. The XPath //Device matches Device
        /// elements at any depth, so entries follow document order. LoadXml throws XmlException on
        /// malformed text, and this method does not catch it.
        /// </summary>
        private void CreateInstrumentList()
        {
            string strShadowList = "";
            m_CurrentIndex = 0;
            m_InstrumentList = new System.Collections.ArrayList();
            strShadowList = GetValueString(Types.eOnOfflineIdx.enToBeDone, enumTLO.var_shadowlist, "");
            if (strShadowList != "")
            {
                System.Xml.XmlDataDocument doc = null;
                doc = new System.Xml.XmlDataDocument();
                doc.LoadXml(strShadowList);

                // device nodes
                System.Xml.XmlNodeList nodeList = doc.SelectNodes("//Device");
                foreach (System.Xml.XmlElement myNode in nodeList) 
                {
                    m_InstrumentList.Add(new CDeviceDescription(myNode));
                }
            }
        }

        /// <summary>
        /// Changes state and runs it at once. If the table rejects the move or the state's pass
        /// returns false, the method is marked as an error and finished; a rejected move has
        /// already set _enState to enMsFinal.
        /// </summary>
        private void RunNewState(enumMethodState newState) 
        {
            bool bRet = false;
            bRet = ChangeState(newState);
            if (bRet) 
            {
                bRet = ExecuteState();
            }
            if (!bRet) 
            {
                MethodExecStatus = Types.eMethodExecStatus.enError;
                MethodExecutionFinished();
            }
        }

        // method state transition table 
        private bool ChangeState(enumMethodState newState) 
        {
            bool bRet = false;

            // Table keyed on the current state, where each case lists the states it may move to;
            // any other request leaves bRet false.
            switch (_enState) 
            {
                case enumMethodState.enMsIdle:
                    if (newState == enumMethodState.enMsActivateShadowListStart || newState == enumMethodState.enMsFinal) 
                    {
                        bRet = true;
                    }
                    break;

                case enumMethodState.enMsActivateShadowListStart  :
                    if (newState == enumMethodState.enMsActivateShadowListWaitResponse || newState == enumMethodState.enMsFinal) 
                    {
                        bRet = true;
                    }
                    break;

                case enumMethodState.enMsActivateShadowListWaitResponse :
                    if (newState == enumMethodState.enMsActivateShadowListWrite || newState == enumMethodState.enMsDeviceResetFin) 
                    {
                        bRet = true;
                    }
                    break;

                case enumMethodState.enMsActivateShadowListWrite :
                    switch (newState) 
                    {
                        case enumMethodState.enMsActivateShadowListWriteWaitResponse:
                        case enumMethodState.enMsDeviceResetStart:
                        case enumMethodState.enMsDeviceResetFin:
                            bRet = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsActivateShadowListWriteWaitResponse :
                    if (newState == enumMethodState.enMsActivateShadowListWrite || newState == enumMethodState.enMsDeviceResetFin) 
                    {
                        bRet = true;
                    }
                    break;

                case enumMethodState.enMsDeviceResetStart:
                    if (newState == enumMethodState.enMsDeviceResetWaitResponse || newState == enumMethodState.enMsFinal ) 
                    {
                        bRet = true;
                    }
                    break;

                case enumMethodState.enMsDeviceResetWaitResponse:
                    switch (newState) 
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            bRet = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsDeviceResetWaitDuration:
                    switch (newState) 
                    {
                        // The self-transition lets each timer tick re-enter the waiting state.
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            bRet = true;
                            break;
                    }
                    break;

                case enumMethodState.enMsDeviceResetFin:
                    if (newState == enumMethodState.enMsFinal) 
                    {
                        bRet = true;
                    }
                    break;

                case enumMethodState.enMsFinal:
                    if (newState == enumMethodState.enMsIdle) 
                    {
                        bRet = true;
                    }
                    break;
            }
            // A rejected move still changes state, to enMsFinal, and returns false to the caller.
            if (bRet) 
            {
                _enState = newState;
            }
            else 
            {
                _enState = enumMethodState.enMsFinal;
            }
            return bRet;
        }

        // this function is called on every tick of the reset wait timer
        protected void OnResetWait(Object sender) 
        {
            // Mirrors RunNewState's error handling: a false result marks an error and finishes the
            // method.
            if (!ExecuteState()) 
            {
                MethodExecStatus = Types.eMethodExecStatus.enError; 
                MethodExecutionFinished();
            }
        }

	}
}
