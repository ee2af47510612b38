/*
 * Runs each device method as a state machine whose current step is held in _enState. ChangeState
 * accepts only the transitions listed in its table and moves to enMsFinal on any other request.
 * OnTransaction and OnTimerExpired are the entry points for a finished transaction or an expired
 * timer. OnTransaction first stores the communication outcome in _bComSuccess and _byResponseCode,
 * then both entry points call ExecuteState to take the next step. FinalCallBack reports the end
 * result to the caller's delegate in whichever of the two delegate shapes it was given, then
 * releases _callBackMethodBlocker. OnScanActiveTimerExpired only advances progress and counts down
 * two counters; it does not advance the state.
 */
using System;
using SDK_TYPE = SDKTYPELIBLib;
using System.Timers;

namespace DeviceDriver
{
    public partial class CMethod : SDK_TYPE.ISDKAsyncStatus
    {
        //Allgemeine Enums 
        /// <summary>
        /// Steuervariable für den Methodenablauf
        /// </summary>
        enum enumMethodState { enMsIdle, enMsSetBatteryTypeStart, enMsBatteryChangedStart, enMsSetCountryCodeStart, enMsDontWriteToDevice,
            /// <summary>
            /// Offline and online burst writes each have ten numbered start states, 0 through 9,
            /// and ChangeState sends every one of them to the same enMsWriteBurstIndex step.
            /// </summary>
            enMsWriteOfflineBurst0Start, enMsWriteOfflineBurst1Start, enMsWriteOfflineBurst2Start, enMsWriteOfflineBurst3Start,
            enMsWriteOfflineBurst4Start, enMsWriteOfflineBurst5Start, enMsWriteOfflineBurst6Start, enMsWriteOfflineBurst7Start,
            enMsWriteOfflineBurst8Start, enMsWriteOfflineBurst9Start, enMsWriteBurst0Start, enMsWriteBurst1Start,
            enMsWriteBurst2Start, enMsWriteBurst3Start, enMsWriteBurst4Start, enMsWriteBurst5Start,
            enMsWriteBurst6Start, enMsWriteBurst7Start, enMsWriteBurst8Start, enMsWriteBurst9Start,
            /// <summary>
            /// The burst wait states form a fixed chain in which ChangeState allows only the order
            /// WaitOff, Cmd102, Cmd108, Cmd107, Cmd103, Cmd104, Cmd109; any step may leave for
            /// enMsFinal.
            /// </summary>
            enMsWriteBurstIndex, enMsWriteBurstsWaitOff, enMsWriteBurstsWaitCmd102, enMsWriteBurstsWaitCmd108, enMsWriteBurstsWaitCmd107,
            enMsWriteBurstsWaitCmd103, enMsWriteBurstsWaitCmd104, enMsWriteBurstsWaitCmd109,
            /// <summary>
            /// Event writes have five numbered start states, 0 through 4, offline and online, which
            /// all converge on enMsWriteEventIndex and then the chain WaitOff, Cmd102, Cmd116,
            /// Cmd117, Cmd118.
            /// </summary>
            enMsWriteOfflineEvent0Start, enMsWriteOfflineEvent1Start, enMsWriteOfflineEvent2Start, enMsWriteOfflineEvent3Start,
            enMsWriteOfflineEvent4Start, enMsWriteEvent0Start, enMsWriteEvent1Start,
            enMsWriteEvent2Start, enMsWriteEvent3Start, enMsWriteEvent4Start,
            enMsWriteEventIndex, enMsWriteEventsWaitOff, enMsWriteEventsWaitCmd102, enMsWriteEventsWaitCmd116, enMsWriteEventsWaitCmd117,
            /// <summary>
            /// The zero and gain trim paths run in parallel and rejoin at enMsTrimWaitWrite.
            /// enMsTrimFin is the only trim state from which enMsFinal is an allowed target.
            /// </summary>
            enMsWriteEventsWaitCmd118,enMsTrimZeroStart, enMsTrimZeroWaitRead, enMsTrimZeroEnabled, enMsTrimGainStart, enMsTrimGainWaitRead,
            /// <summary>
            /// Linearisation table read and write states, plain and UDL, each have a Row state that
            /// may repeat itself, so one Row state serves every row of the table.
            /// </summary>
            enMsTrimGainEnabled, enMsTrimWaitWrite, enMsTrimFin, enMsLinTabReadStart, enMsLinTabReadRow,
            enMsLinTabReadStartUDL, enMsLinTabReadRowUDL, enMsLinTabWriteStart, enMsLinTabWriteRow, enMsLinTabWriteStartUDL,
            /// <summary>
            /// In the startup voltage sequence, PollDevices may repeat once per device, and the
            /// sequence ends through enMsStartupVoltageFin.
            /// </summary>
            enMsLinTabWriteRowUDL, enMsStartupVoltageStart, enMsStartupVoltageWaitReadNumDevs, enMsStartupVoltagePollDevices,
            /// <summary>
            /// Scan states: the normal and the silent start both lead to reading the lower and then
            /// the upper scan range, after which the scan runs with start and poll timer waits
            /// around the Cmd48 response.
            /// </summary>
            enMsStartupVoltageWaitWriteValues, enMsStartupVoltageFin, enMsStartScanStart, enMsStartScanReadScanRangeLower, enMsStartScanReadScanRangeUpper,
            enMsStartScanExecuteScan, enMsStartScanExecuteScanRsp, enMsStartScanWaitStartTimer, enMsStartScanCmd48Rsp, enMsStartScanWaitPollTimer,
            enMsStartScanNumberOfSubDevicesReadRsp, enMsExecuteSimulationStart, enMsExecuteSimulationWaitUnitsRead,enMsExecuteSimulationWait, enMsSimulDevVarCodeStart,
            enMsSimulDevVarCodeRead, enMsSelfTestStart, enMsSelfTestWaitResponse, enMsStartScanStartSilent, enMsDeviceResetStart,
            enMsDeviceResetWaitResponse, enMsDeviceResetWaitDuration,
            /// <summary>
            /// Firmware update states include a loop back from ClosePort to ResetTimeOut, so the
            /// port can be reopened and the transfer repeated.
            /// </summary>
            enMsDeviceResetFin, enMsUpdateFirmwareStart, enMsUpdateFirmwareResetPort, enMsUpdateFirmwareResetTimeOut, enMsUpdateFirmwareOpenPort,
            enMsUpdateFirmwareTransfer, enMsUpdateFirmwareClosePort, enMsUpdateFirmwareCloseWaitFinal, enMsUpdateFirmwareTryUpdate, enMsUpdateFirmwareWaitReset,
            enMsUpdateFirmwareWaitingForOk, enMsUpdateFirmwareWaitUpdateOk, enMsUpdateFirmwareWaitVersionRead, enMsJoinNetworkStart, enMsJoinNetworkWaitIdWritten,
            enMsJoinNetworkWaitResponse, enMsJoinNetworkWaitKeyWrittenStatus, enMsRequestActiveAdvertisingStart, enMsRequestActiveAdvertisingWaitResponse,enMsResetTempMinMaxStart,
            /// <summary>
            /// enMsFinal is the only state from which ChangeState lets the machine return to
            /// enMsIdle.
            /// </summary>
            enMsResetTempMinMaxWaitResponse, enMsFinal, enMsBurstEditWrittenStart, enMsRefreshLiveListStart, enMsRefreshLiveListNbrSubDevs, enMsRefreshLiveListReadSubDev }

        /// <summary>
        /// Führe finalen callback aus
        /// </summary>
        /// <param name="callBack"></param>
        /// <param name="stat"></param>
        void FinalCallBack(object callBack, Types.eMethodExecStatus stat, CAttr attr)
        {
            // With a null callBack nothing is reported to the caller, but the blocker below is
            // still run and cleared.
            if (callBack != null)
            {
                // The delegate type decides how the result is reported. A callBack of any other
                // type is ignored without an error.
                if (callBack is Types.tMethodExecCallBack)
                {
                    Types.tMethodExecCallBack cb = (Types.tMethodExecCallBack)callBack;
                    try
                    {
                        // Any exception thrown by the caller's delegate is swallowed, so a failing
                        // handler cannot keep the blocker below from being run and cleared.
                        cb(stat);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (callBack is Types.tSetValueCallBack)
                {
                    Types.tSetValueCallBack cb = (Types.tSetValueCallBack)callBack;
                    Types.tAttributeFlags attrFlags;
                    Types.tParamFlags enFlags;

                    // attr is dereferenced here, so this branch needs a non-null attr, while the
                    // method-status branch above never touches it. The reported flags start from
                    // the attribute's current flags.
                    attr.GetFlags(out attrFlags, out enFlags);
                    // Both linearisation flags are always set and ATTRISINVALID is always cleared,
                    // whatever the method result was.
                    enFlags |= Types.tParamFlags.INVALIDLINEARISATION | Types.tParamFlags.PARAMNOTLINEARISABLE;
                    enFlags &= ~Types.tParamFlags.ATTRISINVALID;
                    // Only finFailed sets COMERROR; every other status clears it. For example, a
                    // status of finSuccess with COMERROR already present in the attribute flags
                    // reports the flags without COMERROR.
                    if (stat != Types.eMethodExecStatus.finFailed)
                    {
                        enFlags &= ~Types.tParamFlags.COMERROR;
                    }
                    else
                    {
                        enFlags |= Types.tParamFlags.COMERROR;
                    }
                    try
                    {
                        // The delegate receives the attribute object itself, together with its id
                        // and its online or offline index, so the receiver can tell which
                        // attribute the method finished on.
                        cb(attr, enFlags, attr.AttrId, attr.OnOffline);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The blocker is handled after the callback, whether or not a callback was given and
            // whether or not it threw.
            if (_callBackMethodBlocker != null)
            {
                try
                {
                    // The blocker always receives finSuccess, independent of stat, so a failed
                    // method still releases it with a success status.
                    _callBackMethodBlocker(Types.eMethodExecStatus.finSuccess);
                }
                finally
                {
                    // The field is cleared in finally, so the blocker fires at most once per
                    // assignment even if it throws. Such an exception still propagates to the
                    // caller of FinalCallBack, because there is no catch here.
                    _callBackMethodBlocker = null;
                }
            }
        }
        
        /// <summary>
        /// Status der Methode ändern und evtl. ExecuteState aktuallisieren
        /// </summary>
        /// <param name="newState">Zielzustand</param>
        void ChangeState(enumMethodState newState)
        {
            // Starts as refused, so any pair of current and requested state not matched below
            // falls through to enMsFinal at the end.
            bool bChangeIsAllowed = false;

            // The table is keyed by the current state and lists the targets each state may move
            // to. Allowing enMsFinal never changes the outcome, because a refused change also
            // lands in enMsFinal; only the non-final targets and the self-loops shape the flow.
            switch (_enState)
            {
                // From idle, only a method's start state or enMsFinal is accepted. Requesting any
                // intermediate state, or idle itself, lands in enMsFinal.
                case enumMethodState.enMsIdle:
                    switch (newState)
                    {
                        // These intermediate states are named but leave the flag false, so
                        // requesting them from idle has the same effect as an unlisted state.
                        case enumMethodState.enMsWriteBurstIndex:
                        case enumMethodState.enMsWriteBurstsWaitOff:
                        case enumMethodState.enMsWriteBurstsWaitCmd102:
                        case enumMethodState.enMsWriteBurstsWaitCmd108:
                        case enumMethodState.enMsWriteBurstsWaitCmd107:
                        case enumMethodState.enMsWriteBurstsWaitCmd103:
                        case enumMethodState.enMsWriteBurstsWaitCmd104:
                        case enumMethodState.enMsWriteBurstsWaitCmd109:
                        case enumMethodState.enMsWriteEventIndex:
                        case enumMethodState.enMsWriteEventsWaitOff:
                        case enumMethodState.enMsWriteEventsWaitCmd102:
                        case enumMethodState.enMsWriteEventsWaitCmd116:
                        case enumMethodState.enMsWriteEventsWaitCmd117:
                        case enumMethodState.enMsWriteEventsWaitCmd118:
                        case enumMethodState.enMsTrimZeroWaitRead:
                        case enumMethodState.enMsTrimZeroEnabled:
                        case enumMethodState.enMsTrimGainWaitRead:
                        case enumMethodState.enMsTrimGainEnabled:
                        case enumMethodState.enMsTrimWaitWrite:
                        case enumMethodState.enMsTrimFin:
                        case enumMethodState.enMsLinTabReadRow:
                        case enumMethodState.enMsLinTabReadRowUDL:
                        case enumMethodState.enMsLinTabWriteRow:
                        case enumMethodState.enMsLinTabWriteRowUDL:
                        case enumMethodState.enMsStartupVoltageWaitReadNumDevs:
                        case enumMethodState.enMsStartupVoltagePollDevices:
                        case enumMethodState.enMsStartupVoltageWaitWriteValues:
                        case enumMethodState.enMsStartupVoltageFin:
                        case enumMethodState.enMsStartScanReadScanRangeLower:
                        case enumMethodState.enMsStartScanReadScanRangeUpper:
                        case enumMethodState.enMsStartScanExecuteScan:
                        case enumMethodState.enMsStartScanExecuteScanRsp:
                        case enumMethodState.enMsStartScanWaitStartTimer:
                        case enumMethodState.enMsStartScanCmd48Rsp:
                        case enumMethodState.enMsStartScanWaitPollTimer:
                        case enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp:
                        case enumMethodState.enMsExecuteSimulationWaitUnitsRead:
                        case enumMethodState.enMsExecuteSimulationWait:
                        case enumMethodState.enMsSimulDevVarCodeRead:
                        case enumMethodState.enMsSelfTestWaitResponse:
                        case enumMethodState.enMsDeviceResetWaitResponse:
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                        case enumMethodState.enMsRequestActiveAdvertisingWaitResponse:
                        case enumMethodState.enMsResetTempMinMaxWaitResponse:
                        case enumMethodState.enMsRefreshLiveListNbrSubDevs:
                        case enumMethodState.enMsRefreshLiveListReadSubDev:
                            break;
                        // These are the start states a method may be launched with from idle.
                        case enumMethodState.enMsSetBatteryTypeStart:
                        case enumMethodState.enMsBatteryChangedStart:
                        case enumMethodState.enMsSetCountryCodeStart:
                        case enumMethodState.enMsDontWriteToDevice:
                        case enumMethodState.enMsWriteOfflineBurst0Start:
                        case enumMethodState.enMsWriteOfflineBurst1Start:
                        case enumMethodState.enMsWriteOfflineBurst2Start:
                        case enumMethodState.enMsWriteOfflineBurst3Start:
                        case enumMethodState.enMsWriteOfflineBurst4Start:
                        case enumMethodState.enMsWriteOfflineBurst5Start:
                        case enumMethodState.enMsWriteOfflineBurst6Start:
                        case enumMethodState.enMsWriteOfflineBurst7Start:
                        case enumMethodState.enMsWriteOfflineBurst8Start:
                        case enumMethodState.enMsWriteOfflineBurst9Start:
                        case enumMethodState.enMsWriteBurst0Start:
                        case enumMethodState.enMsWriteBurst1Start:
                        case enumMethodState.enMsWriteBurst2Start:
                        case enumMethodState.enMsWriteBurst3Start:
                        case enumMethodState.enMsWriteBurst4Start:
                        case enumMethodState.enMsWriteBurst5Start:
                        case enumMethodState.enMsWriteBurst6Start:
                        case enumMethodState.enMsWriteBurst7Start:
                        case enumMethodState.enMsWriteBurst8Start:
                        case enumMethodState.enMsWriteBurst9Start:
                        case enumMethodState.enMsWriteOfflineEvent0Start:
                        case enumMethodState.enMsWriteOfflineEvent1Start:
                        case enumMethodState.enMsWriteOfflineEvent2Start:
                        case enumMethodState.enMsWriteOfflineEvent3Start:
                        case enumMethodState.enMsWriteOfflineEvent4Start:
                        case enumMethodState.enMsWriteEvent0Start:
                        case enumMethodState.enMsWriteEvent1Start:
                        case enumMethodState.enMsWriteEvent2Start:
                        case enumMethodState.enMsWriteEvent3Start:
                        case enumMethodState.enMsWriteEvent4Start:
                        case enumMethodState.enMsTrimZeroStart:
                        case enumMethodState.enMsTrimGainStart:
                        case enumMethodState.enMsLinTabReadStart:
                        case enumMethodState.enMsLinTabReadStartUDL:
                        case enumMethodState.enMsLinTabWriteStart:
                        case enumMethodState.enMsLinTabWriteStartUDL:
                        case enumMethodState.enMsStartupVoltageStart:
                        case enumMethodState.enMsStartScanStart:
                        case enumMethodState.enMsStartScanStartSilent:
                        case enumMethodState.enMsExecuteSimulationStart:
                        case enumMethodState.enMsSimulDevVarCodeStart:
                        case enumMethodState.enMsSelfTestStart:
                        case enumMethodState.enMsDeviceResetStart:
                        case enumMethodState.enMsUpdateFirmwareStart:
                        case enumMethodState.enMsJoinNetworkStart:
                        case enumMethodState.enMsRequestActiveAdvertisingStart:
                        case enumMethodState.enMsResetTempMinMaxStart:
                        case enumMethodState.enMsBurstEditWrittenStart:
                        case enumMethodState.enMsRefreshLiveListStart:
                        // Idle may go straight to enMsFinal, which lets a method end without doing
                        // any device work.
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // The battery and country code methods are single steps that go straight from
                // their start state to enMsFinal.
                case enumMethodState.enMsSetBatteryTypeStart:
                case enumMethodState.enMsBatteryChangedStart:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsSetCountryCodeStart:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // enMsDontWriteToDevice likewise allows only the move to enMsFinal.
                case enumMethodState.enMsDontWriteToDevice:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Every numbered burst start state, offline or online, may only move on to the
                // shared index step.
                case enumMethodState.enMsWriteOfflineBurst0Start:
                case enumMethodState.enMsWriteOfflineBurst1Start:
                case enumMethodState.enMsWriteOfflineBurst2Start:
                case enumMethodState.enMsWriteOfflineBurst3Start:
                case enumMethodState.enMsWriteOfflineBurst4Start:
                case enumMethodState.enMsWriteOfflineBurst5Start:
                case enumMethodState.enMsWriteOfflineBurst6Start:
                case enumMethodState.enMsWriteOfflineBurst7Start:
                case enumMethodState.enMsWriteOfflineBurst8Start:
                case enumMethodState.enMsWriteOfflineBurst9Start:
                case enumMethodState.enMsWriteBurst0Start:
                case enumMethodState.enMsWriteBurst1Start:
                case enumMethodState.enMsWriteBurst2Start:
                case enumMethodState.enMsWriteBurst3Start:
                case enumMethodState.enMsWriteBurst4Start:
                case enumMethodState.enMsWriteBurst5Start:
                case enumMethodState.enMsWriteBurst6Start:
                case enumMethodState.enMsWriteBurst7Start:
                case enumMethodState.enMsWriteBurst8Start:
                case enumMethodState.enMsWriteBurst9Start:
                    if (newState == enumMethodState.enMsWriteBurstIndex)
                        bChangeIsAllowed = true;
                    break;
                // After the index step the only allowed target is WaitOff; any other request ends
                // the method through enMsFinal.
                case enumMethodState.enMsWriteBurstIndex:
                    if (newState == enumMethodState.enMsWriteBurstsWaitOff)
                        bChangeIsAllowed = true;
                    break;
                // Each burst wait state allows only its one successor in the chain or enMsFinal,
                // so the commands cannot be reordered or skipped.
                case enumMethodState.enMsWriteBurstsWaitOff:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteBurstsWaitCmd102)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteBurstsWaitCmd102:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteBurstsWaitCmd108)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteBurstsWaitCmd108:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteBurstsWaitCmd107)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteBurstsWaitCmd107:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteBurstsWaitCmd103)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteBurstsWaitCmd103:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteBurstsWaitCmd104)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteBurstsWaitCmd104:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteBurstsWaitCmd109)
                        bChangeIsAllowed = true;
                    break;
                // Cmd109 is the last burst step and can only finish the method.
                case enumMethodState.enMsWriteBurstsWaitCmd109:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Every numbered event start state may only move on to the shared event index
                // step.
                case enumMethodState.enMsWriteOfflineEvent0Start:
                case enumMethodState.enMsWriteOfflineEvent1Start:
                case enumMethodState.enMsWriteOfflineEvent2Start:
                case enumMethodState.enMsWriteOfflineEvent3Start:
                case enumMethodState.enMsWriteOfflineEvent4Start:
                case enumMethodState.enMsWriteEvent0Start:
                case enumMethodState.enMsWriteEvent1Start:
                case enumMethodState.enMsWriteEvent2Start:
                case enumMethodState.enMsWriteEvent3Start:
                case enumMethodState.enMsWriteEvent4Start:
                    if (newState == enumMethodState.enMsWriteEventIndex)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteEventIndex:
                    if (newState == enumMethodState.enMsWriteEventsWaitOff)
                        bChangeIsAllowed = true;
                    break;
                // The event chain mirrors the burst chain with the command order 102, 116, 117,
                // 118.
                case enumMethodState.enMsWriteEventsWaitOff:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteEventsWaitCmd102)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteEventsWaitCmd102:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteEventsWaitCmd116)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteEventsWaitCmd116:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteEventsWaitCmd117)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteEventsWaitCmd117:
                    if (newState == enumMethodState.enMsFinal || newState == enumMethodState.enMsWriteEventsWaitCmd118)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsWriteEventsWaitCmd118:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // From a trim start, only the matching wait-read state or enMsTrimFin is accepted,
                // so an early exit still passes through enMsTrimFin.
                case enumMethodState.enMsTrimZeroStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsTrimZeroWaitRead:
                        case enumMethodState.enMsTrimFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsTrimZeroWaitRead:
                    switch (newState)
                    {
                        case enumMethodState.enMsTrimZeroEnabled:
                        case enumMethodState.enMsTrimFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // The zero and gain Enabled states share the same targets, which is where the two
                // trim paths merge.
                case enumMethodState.enMsTrimZeroEnabled:
                case enumMethodState.enMsTrimGainEnabled:
                    switch (newState)
                    {
                        case enumMethodState.enMsTrimWaitWrite:
                        case enumMethodState.enMsTrimFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsTrimGainStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsTrimGainWaitRead:
                        case enumMethodState.enMsTrimFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsTrimGainWaitRead:
                    switch (newState)
                    {
                        case enumMethodState.enMsTrimGainEnabled:
                        case enumMethodState.enMsTrimFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // After the write, the only allowed move is to enMsTrimFin.
                case enumMethodState.enMsTrimWaitWrite:
                    if (newState == enumMethodState.enMsTrimFin)
                        bChangeIsAllowed = true;
                    break;
                // enMsTrimFin is the single trim exit toward enMsFinal.
                case enumMethodState.enMsTrimFin:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // A read of three rows, for example, runs Start, Row, Row, Row, Final, because Row
                // may follow itself.
                case enumMethodState.enMsLinTabReadStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabReadRow:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsLinTabReadRow:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabReadRow:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // The UDL read start lists only its Row state as a target.
                case enumMethodState.enMsLinTabReadStartUDL:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabReadRowUDL:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsLinTabReadRowUDL:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabReadRowUDL:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // The write path mirrors the read path, with a Row state that repeats once per
                // row.
                case enumMethodState.enMsLinTabWriteStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabWriteRow:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsLinTabWriteRow:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabWriteRow:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // The UDL write start lists only its Row state as a target.
                case enumMethodState.enMsLinTabWriteStartUDL:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabWriteRowUDL:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsLinTabWriteRowUDL:
                    switch (newState)
                    {
                        case enumMethodState.enMsLinTabWriteRowUDL:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // Startup voltage may end right after its start or wait for the number of devices
                // to be read.
                case enumMethodState.enMsStartupVoltageStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsStartupVoltageWaitReadNumDevs:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // Once the device count is known, polling may be skipped and the sequence may go
                // directly to writing values or to Fin.
                case enumMethodState.enMsStartupVoltageWaitReadNumDevs:
                    switch (newState)
                    {
                        case enumMethodState.enMsStartupVoltagePollDevices:
                        case enumMethodState.enMsStartupVoltageWaitWriteValues:
                        case enumMethodState.enMsStartupVoltageFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                // PollDevices may follow itself, so the sequence stays in this state across
                // repeated polls.
                case enumMethodState.enMsStartupVoltagePollDevices:
                    switch (newState)
                    {
                        case enumMethodState.enMsStartupVoltagePollDevices:
                        case enumMethodState.enMsStartupVoltageWaitWriteValues:
                        case enumMethodState.enMsStartupVoltageFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsStartupVoltageWaitWriteValues:
                    if (newState == enumMethodState.enMsStartupVoltageFin)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartupVoltageFin:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // The normal scan start may end at once; the silent start lists only the move to
                // range reading.
                case enumMethodState.enMsStartScanStart:
                    if (newState == enumMethodState.enMsStartScanReadScanRangeLower ||
                        newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartScanStartSilent:
                    if (newState == enumMethodState.enMsStartScanReadScanRangeLower)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartScanReadScanRangeLower:
                    if (newState == enumMethodState.enMsStartScanReadScanRangeUpper)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartScanReadScanRangeUpper:
                    if (newState == enumMethodState.enMsStartScanExecuteScan ||
                        newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartScanExecuteScan:
                    if (newState == enumMethodState.enMsStartScanExecuteScanRsp ||
                        newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartScanExecuteScanRsp:
                    if (newState == enumMethodState.enMsStartScanWaitStartTimer ||
                        newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // The start timer wait may repeat itself before the first Cmd48 response is
                // handled.
                case enumMethodState.enMsStartScanWaitStartTimer:
                    if (newState == enumMethodState.enMsStartScanWaitStartTimer ||
                        newState == enumMethodState.enMsStartScanCmd48Rsp)
                        bChangeIsAllowed = true;
                    break;
                // The Cmd48 response state may repeat, alternate with the poll timer wait, go on
                // to reading the number of sub-devices, or finish.
                case enumMethodState.enMsStartScanCmd48Rsp:
                    if (newState == enumMethodState.enMsStartScanCmd48Rsp ||
                        newState == enumMethodState.enMsStartScanWaitPollTimer ||
                        newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp)
                        bChangeIsAllowed = true;
                    break;
                // The poll timer wait returns only to the Cmd48 response, which forms the scan
                // polling loop.
                case enumMethodState.enMsStartScanWaitPollTimer:
                    if (newState == enumMethodState.enMsStartScanWaitPollTimer ||
                        newState == enumMethodState.enMsStartScanCmd48Rsp)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp:
                    if (newState == enumMethodState.enMsStartScanNumberOfSubDevicesReadRsp ||
                        newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Simulation may read units first or start waiting directly, and both wait states
                // may repeat themselves.
                case enumMethodState.enMsExecuteSimulationStart:
                    if (newState == enumMethodState.enMsExecuteSimulationWait ||
                        newState == enumMethodState.enMsExecuteSimulationWaitUnitsRead)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsExecuteSimulationWaitUnitsRead:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsExecuteSimulationWaitUnitsRead ||
                        newState == enumMethodState.enMsExecuteSimulationWait)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsExecuteSimulationWait:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsExecuteSimulationWait)
                        bChangeIsAllowed = true;
                    break;
                // Reading the simulated device variable code is a two-step path: start, read, then
                // final.
                case enumMethodState.enMsSimulDevVarCodeStart:
                    if (newState == enumMethodState.enMsSimulDevVarCodeRead)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsSimulDevVarCodeRead:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Self test sends one request and finishes after the response.
                case enumMethodState.enMsSelfTestStart:
                    if (newState == enumMethodState.enMsSelfTestWaitResponse)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsSelfTestWaitResponse:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Device reset waits for the response, then may wait repeatedly for the reset
                // duration before reaching Fin.
                case enumMethodState.enMsDeviceResetStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitResponse:
                        case enumMethodState.enMsFinal:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsDeviceResetWaitResponse:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsDeviceResetWaitDuration:
                    switch (newState)
                    {
                        case enumMethodState.enMsDeviceResetWaitDuration:
                        case enumMethodState.enMsDeviceResetFin:
                            bChangeIsAllowed = true;
                            break;
                    }
                    break;
                case enumMethodState.enMsDeviceResetFin:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Firmware update may end at once or begin resetting the port.
                case enumMethodState.enMsUpdateFirmwareStart:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareResetPort)
                        bChangeIsAllowed = true;
                    break;
                // The port reset may repeat before the timeout state.
                case enumMethodState.enMsUpdateFirmwareResetPort:
                    if (newState == enumMethodState.enMsUpdateFirmwareResetPort ||
                        newState == enumMethodState.enMsUpdateFirmwareResetTimeOut)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareResetTimeOut:
                    if (newState == enumMethodState.enMsUpdateFirmwareOpenPort)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareOpenPort:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareTransfer)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareTransfer:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareTransfer ||
                        newState == enumMethodState.enMsUpdateFirmwareClosePort)
                        bChangeIsAllowed = true;
                    break;
                // ClosePort may return to ResetTimeOut, so ResetTimeOut, OpenPort, Transfer and
                // ClosePort form a retry loop.
                case enumMethodState.enMsUpdateFirmwareClosePort:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareCloseWaitFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareResetTimeOut)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareCloseWaitFinal:
                    if (newState == enumMethodState.enMsUpdateFirmwareTryUpdate)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareTryUpdate:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareWaitReset)
                        bChangeIsAllowed = true;
                    break;
                // WaitReset may repeat and may skip the wait for OK by going directly to reading
                // the version.
                case enumMethodState.enMsUpdateFirmwareWaitReset:
                    if (newState == enumMethodState.enMsUpdateFirmwareWaitReset ||
                        newState == enumMethodState.enMsUpdateFirmwareWaitingForOk ||
                        newState == enumMethodState.enMsUpdateFirmwareWaitVersionRead)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareWaitingForOk:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareWaitUpdateOk)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareWaitUpdateOk:
                    if (newState == enumMethodState.enMsFinal ||
                        newState == enumMethodState.enMsUpdateFirmwareWaitVersionRead)
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsUpdateFirmwareWaitVersionRead:
                    if (newState == enumMethodState.enMsFinal)
                        bChangeIsAllowed = true;
                    break;
                // Joining a network may write the key status first and then the id, or go straight
                // to writing the id.
                case enumMethodState.enMsJoinNetworkStart:
                    if ((newState == enumMethodState.enMsJoinNetworkWaitIdWritten) ||
                        (newState == enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus) ||
                        (newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus:
                    if ((newState == enumMethodState.enMsJoinNetworkWaitIdWritten) ||
                        (newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsJoinNetworkWaitIdWritten:
                    if ((newState == enumMethodState.enMsJoinNetworkWaitResponse) ||
                        (newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsJoinNetworkWaitResponse:
                    if ((newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                // Active advertising and the temperature min/max reset are single request/response
                // methods.
                case enumMethodState.enMsRequestActiveAdvertisingStart:
                    if ((newState == enumMethodState.enMsRequestActiveAdvertisingWaitResponse) ||
                        (newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsRequestActiveAdvertisingWaitResponse:
                    if ((newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsResetTempMinMaxStart:
                    if ((newState == enumMethodState.enMsFinal) ||
                        (newState == enumMethodState.enMsResetTempMinMaxWaitResponse))
                        bChangeIsAllowed = true;
                    break;
                case enumMethodState.enMsResetTempMinMaxWaitResponse:
                    if ((newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                // enMsBurstEditWrittenStart allows only the move to enMsFinal.
                case enumMethodState.enMsBurstEditWrittenStart:
                    if((newState == enumMethodState.enMsFinal))
                        bChangeIsAllowed = true;
                    break;
                // Refreshing the live list always begins by reading the number of sub-devices.
                case enumMethodState.enMsRefreshLiveListStart:
                    if ((newState == enumMethodState.enMsRefreshLiveListNbrSubDevs))
                        bChangeIsAllowed = true;
                    break;
                // ReadSubDev may follow itself, so sub-devices are read one per step until the
                // method finishes.
                case enumMethodState.enMsRefreshLiveListNbrSubDevs:
                case enumMethodState.enMsRefreshLiveListReadSubDev:
                    if ((newState == enumMethodState.enMsFinal) || (newState == enumMethodState.enMsRefreshLiveListReadSubDev))
                        bChangeIsAllowed = true;
                    break;
                // No other state may enter idle, and from enMsFinal every request other than idle
                // leaves the machine in enMsFinal.
                case enumMethodState.enMsFinal:
                    if (newState == enumMethodState.enMsIdle)
                        bChangeIsAllowed = true;
                    break;
            }
            // ChangeState never signals a refusal. A caller that needs to know whether its request
            // was accepted must compare _enState with the state it asked for.
            if (bChangeIsAllowed)
                _enState = newState;
            else
                _enState = enumMethodState.enMsFinal;
        }

        /// <summary>
        /// Nachdem das Ereignis wohlig bearbeitet wurde, gebe den 
        /// Funkverkehr bzw. die Kommandoschlange zu verarbeiten
        /// </summary>
        /// <param name="value">TL0-Telegramm</param>
        void OnTransaction(Types.IAttributeValueBase value, Types.tParamFlags enFlags, int iAttributeId, Types.eOnOfflineIdx onOffline)
        {
            // _bComSuccess is true only when the COMERROR bit is clear in enFlags. For example,
            // flags containing COMERROR together with other bits give false.
            _bComSuccess = ((int)enFlags & (int)Types.tParamFlags.COMERROR) == 0 ? true : false;
   
            CAttr attr = null;

            // The attribute is looked up only when its id maps to a nonzero TloId; otherwise attr
            // stays null and the response code becomes 0.
            if (CDataBase.AttrId2TloId( iAttributeId ) != 0)
            {
                attr = _db.GetAttrUnsafe(iAttributeId, onOffline);
            }

            if (attr != null)
            {
                // The cast through object is a runtime cast that throws if the attribute found is
                // not a CAttrVarValue.
                _byResponseCode = ((CAttrVarValue)(object)attr).LastResponseCode;
            }
            else
            {
                // 0 stands for no response code when no attribute was found.
                _byResponseCode = 0;
            }
            // Both result fields are set before ExecuteState runs, so the next step can read the
            // outcome of this transaction.
            ExecuteState();
        }
        
        /// <summary>
        /// Wenn Timer (egal welcher) abgelaufen ist
        /// </summary>
        void OnTimerExpired(object sender)
        {
            // The sender is not examined, so ExecuteState has to decide from _enState alone what
            // the expiry means.
            ExecuteState();
        }
        
        /// <summary>
        /// Wenn Scan-Zeitgeber abgelaufen ist
        /// </summary>
        void OnScanActiveTimerExpired(object sender)
        {
            // Unlike OnTimerExpired, this handler does not call ExecuteState; it only moves the
            // progress display one step.
            _Progress.RangeStep();
            // Both counters drop by one per tick, with no lower bound here. A counter starting at
            // 5 reaches 0 after five ticks and goes negative on further ticks.
            _iCounter--;
            _iCounter2--;
        }
    }
}
