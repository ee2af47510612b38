/*
 * Runs the device's methods and a few value writes as one state machine over a shared CDataBase.
 * StartMethodExecution and StartValueExecution check the request, store the target attribute and
 * completion callback, and pick a start state. ExecuteState then does that state's work, usually
 * by moving to a waiting state and queuing a read or write transaction; when the transaction
 * completes, OnTransaction re-enters ExecuteState. ChangeState accepts only listed transitions and
 * forces enMsFinal otherwise, and enMsFinal reports the result, leaves method mode and returns to
 * idle. A new method starts only from idle; while one runs, other requests are answered with an
 * abort, except the blocker method, which resumes the pending state.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DeviceDriver.Types;
using SDKTYPELIBLib;

namespace DeviceDriver
{
  /// <summary>
  /// Implements ISDKAsyncStatus so that StartValueExecution can pass this object as the status
  /// argument of ExecuteMenuObject.
  /// </summary>
  public class CMethod : ISDKAsyncStatus
  {
    /// <summary>
    /// Database bound by Initalize. Every attribute lookup, transaction queue and SDK call goes
    /// through it, so it is null until Initalize has run.
    /// </summary>
    private CDataBase _db = null;
    /// <summary>
    /// Progress display created in Initalize. The device reset, the live-list refresh and the abort
    /// helpers start it, step it and stop it.
    /// </summary>
    private CProgress _Progress = null;
    /// <summary>
    /// Current state. enMsIdle means no method is running. It is written only through ChangeState,
    /// which falls back to enMsFinal on any transition it does not list.
    /// </summary>
    private enumMethodState _enState = enumMethodState.enMsIdle;
    /// <summary>
    /// Completion callback of the running request. It is typed object because it holds either a
    /// tMethodExecCallBack from StartMethodExecution or a tSetValueCallBack from
    /// StartValueExecution, and FinalCallBack tests which one it is before calling it.
    /// </summary>
    private object _CallBackOnFin = null;
    /// <summary>
    /// Callback of the blocker method, stored when the blocker arrives while another state is
    /// pending. FinalCallBack answers it with success and then clears it.
    /// </summary>
    private Types.tMethodExecCallBack _callBackMethodBlocker = null;
    /// <summary>
    /// Attribute of the running request. Its OnOffline decides which copy, offline or online,
    /// several states read from and write to.
    /// </summary>
    private CAttr _Attr = null;
    /// <summary>
    /// Status reported at enMsFinal. It is reset to success at each accepted start, and the checks
    /// in StartMethodExecution set it to fail or abort.
    /// </summary>
    private Types.eMethodExecStatus _eMethodExecStatus = Types.eMethodExecStatus.meXfail;
    /// <summary>
    /// Outcome of the last transaction, filled by OnTransaction just before it re-enters
    /// ExecuteState. The waiting states read it together with _byResponseCode to decide whether to
    /// continue, warn or stop.
    /// </summary>
    private bool _bComSuccess = false;
    private byte _byResponseCode = 0;
    /// <summary>
    /// New value passed to StartValueExecution. The country-code, don't-write and copy-burst-period
    /// states consume it, and the join shed time path may replace it with a converted time value.
    /// </summary>
    private object _oDeviceValue = null;
    /// <summary>
    /// Shared counter whose meaning depends on the running method: the burst slot (0 to 4) or event
    /// slot (0 or 1), the seconds left in the reset countdown, or the index of the sub-device being
    /// read during the live-list refresh.
    /// </summary>
    private int _iCounter = 0;
    /// <summary>
    /// Second counter; OnScanActiveTimerExpired decrements it in step with _iCounter.
    /// </summary>
    private int _iCounter2 = 0;
    /// <summary>
    /// Manufacturer and device-type lookup. It is loaded from a configuration file the first time
    /// ReportAddressControlLiveList sees at least one device, and reused afterwards.
    /// </summary>
    private IniFile.CIniFileDataBase _IniFileDataBase = null;
    /// <summary>
    /// One-second timer that drives the reset countdown. StopTimer disposes it and sets it back to
    /// null.
    /// </summary>
    private System.Threading.Timer _waitTimer = null;

    private const uint _cuiDeviceIndexUndefined = 0xFFFF;
    private const double _cdRetryFactor = 1.08;
    private const double _cdDeviceScanTime = 0.370;  //370 ms scan time for a device in this DD is for 16 s scan..
    /// <summary>
    /// Worked out: 1200 bits per second divided by 10 bits per byte gives 120 bytes per second, so
    /// one byte takes 1/120 s, about 8.33 ms.
    /// </summary>
    private const double _cdHartByteTime = 1.0 / (1200.0 / (8.0 + 1.0 + 1.0));  //start bit + 8 data bits + stop bit
    private const double _cdScanBaseTime = 10.2;  //0,2+10 rec-delay
    private const byte _cbyMinimumPreambleBytes = 5;
    private const byte _cbyStartScanStart = 1;

    private const byte _cbyRespCodeInvalidSelection = (byte)2;
    private const byte _cbyLastPollingAddress = 0x3F;

    /// <summary>
    /// Command numbers for the self test and the device reset. Those states send them directly as a
    /// CCmd instead of using an attribute's own read or write command.
    /// </summary>
    private const ushort _cuiCmdSelfTest = 41;

    private const ushort _cuiCmdDeviceReset = 42;
    /// <summary>
    /// Seconds to wait after a successful reset. The wireless value is chosen when the join status
    /// shows the device joined to a network, the wired value otherwise. The countdown ticks once
    /// every _ciOneSecond milliseconds.
    /// </summary>
    private const int _ciResetDurationWireless = 120;
    private const int _ciResetDurationWired = 50;
    private const int _ciTryUpdateDuration = 60;
    private const int _ciOneSecond = 1000;

    /// <summary>
    /// Join mode values. JoinNow replaces a join mode of 2 read from the device before it is
    /// written back. DontAttempt is only the starting value of _byJoinMode.
    /// </summary>
    private const byte _cbyJoinModeDontAttempt = 0;
    private const byte _cbyJoinModeJoinNow = 1;

    /// <summary>
    /// Response codes and their localized texts for the self-test command; the device-reset command
    /// is built with this same table. Each text uses the pipe-separated language format that
    /// CAttrVarLabel.LangText resolves for the current language.
    /// </summary>
    public readonly CResponseCode[] _cCmd41RspCodes =
      new CResponseCode[] {
                                new CResponseCode((byte)00,CResponseCode.enResponseAction.Success,            //0
                                                            "No command-specific errors"+
                                                            "|de|Keine befehlsspezifischen Fehler"+
                                                            "|fr|Pas d'erreurs spécifiques à la commande"+
                                                            "|es|No ha ocurrido ningún error específico de comando"+
                                                            "|it|Nessun errore specifico di comando"+
                                                            "|jp|コマンド固有のエラー　無し"),
                                new CResponseCode((byte)06,CResponseCode.enResponseAction.Error,              //6
                                                            "Device-specific command error"+
                                                            "|de|Gerätespezifischer Befehlsfehler"+
                                                            "|fr|Erreur de commande spécifique à l'appareil"+
                                                            "|es|Error de comando específico de equipo"+
                                                            "|it|Errore di comando specifico del dispositivo"+
                                                            "|jp|デバイス固有のコマンドエラー"),
                                new CResponseCode((byte)16,CResponseCode.enResponseAction.Error,              //16
                                                            "Access restricted"+
                                                            "|de|Zugang ist beschränkt"+
                                                            "|fr|Accès limité"+
                                                            "|es|Acceso restringido"+
                                                            "|it|Accesso con restrizioni"+
                                                            "|jp|アクセスは制限されています。"),
                                new CResponseCode((byte)32,CResponseCode.enResponseAction.Error,              //32
                                                            "Busy (A DR could not be started)"+
                                                            "|de|Gerät ist ausgelastet"+
                                                            "|fr|Appareil surchargé"+
                                                            "|es|Ocupado (no ha podido iniciarse una respuesta retardada (DR))"+
                                                            "|it|Occupato (impossibile attivare una richiamata automatica)"+
                                                            "|jp|ビジー状態　（1つの遅延応答 は始めることができませんでした。）")
                          };

    /// <summary>
    /// Element and attribute names of the device list XML that ReportAddressControlLiveList
    /// produces.
    /// </summary>
    private const string _cstrELEMENT_DEVICES = "Devices";
    private const string _cstrELEMENT_DEVICE = "Device";

    private const string _cstrATTR_ID = "id";
    private const string _cstrATTR_MANUFACTURERID = "manufacturerid";
    private const string _cstrATTR_MANUFACTURER = "manufacturer";
    private const string _cstrATTR_DEVICEID = "deviceid";
    private const string _cstrATTR_DEVICE = "device";
    private const string _cstrATTR_NAME = "name";
    private const string _cstrATTR_ADDRESS = "address";
    private const string _cstrATTR_TAG = "tag";
    private const string _cstrATTR_NEWTAG = "newTag";
    private const string _cstrATTR_NEWADDRESS = "newAddress";
    private const string _cstrATTR_CHANNEL = "channel";
    private const string _cstrATTR_IOCARD = "iocard";
    private const string _cstrATTR_LONGADDRESS = "longaddress";
    private const string _cstrATTR_PREAMBLE = "preamble";
    private const string _cstrATTR_COMMANDREVISION = "commandrevision";
    /// <summary>
    /// Length of the long address built for each device: two bytes of device type code followed by
    /// three bytes of long tag.
    /// </summary>
    private const int _ciLongAddressLen = 5;

    private static CBatteryType[] _cBatteryTypes =
      {
        new CBatteryType1(),
        new CBatteryType2()
      };
    /// <summary>
    /// When false, UserQueryScanAbort ends the method on a communication error without asking the
    /// user.
    /// </summary>
    private bool _bUserInteraction = true;
    /// <summary>
    /// Language code passed to LangText for every message box text. SetLanguageId changes it.
    /// </summary>
    private string _sLangId = "en";

    /// <summary>
    /// Join settings decided in enMsJoinNetworkStart. They are used again in
    /// enMsJoinNetworkWaitIdWritten after a transaction has completed, so they live in fields
    /// rather than locals.
    /// </summary>
    private byte _byJoinMode = _cbyJoinModeDontAttempt;
    private bool _bWriteJoinKey = false;
    //
    //3490,21050: HART Nummern -> Attr Id
    //
    int[] _iAttrId_burst_period_edit = null;
    /// <summary>
    /// Attribute ids resolved by Initalize and compared with incoming AttrId values to choose a
    /// start state. An id that cannot be resolved stays 0.
    /// </summary>
    int _iAttrId_country_code = 0;
    int _iAttrId_join_mode = 0;
    int _iAttrId_join_shed_time = 0;
    int _iAttrId_network_id = 0;

    /// <summary>
    /// These distinct defaults are replaced in Initalize by the resolved method ids.
    /// </summary>
    int _iAttrId_write_edit_burst_0 = 0;
    int _iAttrId_write_edit_burst_1 = 1;
    int _iAttrId_write_edit_burst_2 = 2;
    int _iAttrId_write_edit_burst_3 = 3;
    int _iAttrId_write_edit_burst_4 = 4;

    int _iAttrId_write_offline_burst_0 = 0;
    int _iAttrId_write_offline_burst_1 = 1;
    int _iAttrId_write_offline_burst_2 = 2;
    int _iAttrId_write_offline_burst_3 = 3;
    int _iAttrId_write_offline_burst_4 = 4;

    int _iAttrId_write_edit_event_0 = 0;
    int _iAttrId_write_edit_event_1 = 1;
    int _iAttrId_write_offline_event_0 = 0;
    int _iAttrId_write_offline_event_1 = 1;

    int _iAttrId_method_perform_self_test = 0;
    int _iAttrId_method_device_reset = 0;
    int _iAttrId_method_join_network = 0;
    int _iAttrId_method_request_active_advertising = 0;
    int _iAttrId_method_reset_temp_min_max = 0;
    int _iAttrId_method_burst_edit_written = 0;
    int _iAttrId_method_refresh_live_list = 0;
    int _iAttrId_method_var_blocker = 0;

    int _iAttrId_menu__DDC_ADDONS_0_DDC_MENU_TOP = 0;
    
  
    /// <summary>
    /// Burst or event control code the user chose. The write sequences first switch the mode off,
    /// and writing this code back is their last step.
    /// </summary>
    private byte _byControlCode = 0;
    /// <summary>
    /// True for the WriteOffline start states. In that mode CopyOE copies offline device values to
    /// online ones instead of edit values to device values, the control code and sub-device index
    /// are read from the offline copy, and several user warnings are skipped.
    /// </summary>
    private bool _bCopyOffline = false;
    internal const byte _cbyFlashBlockSize = 64;
    private const byte _cbyFlashStartPort = 0x80;
    private const int _ciDelayCloseToOpenPortMS = 8000;
 
    private const int _ciProgressPercentStart = 0;
    private const int _ciProgressPercentResetPort = 10;
    private const int _ciProgressPercentResetTimeOut = 11;
    private const int _ciProgressPercentTransferBlockStart = 12;
    private const int _ciProgressPercentTransferBlockSize = 40;
    private const int _ciProgressPercentTryUpdate = 88;
    private const int _ciProgressPercentWaitReset = 90;
    private const int _ciProgressPercentWaitingForOk = 98;
    private const int _ciProgressPercentWaitUpdateOk = 99;
    /// <summary>
    /// Set when a step after the initial off write fails. The event sequence checks it before
    /// switching events back on.
    /// </summary>
    private bool _bWriteFailed = false;
    private const int _ciProgrStartScanReadParameters = 1;
    private const int _ciProgrStartScanStartTimerFrom = 8;
    private const int _ciProgrStartScanStartTimerTo = 80;
    private const int _ciProgrStartReadNumberDevices = 95;
    private const int _ciScanStartTimeout = 10;
    private const int _ciScanTimePerPollAddressInSeconds = 2;
    private const int _ciMinTimeScanDuration = 20;
    private const int _ciStartScanPollcmd48Time = 10;

    /// <summary>
    /// Response codes at or above this value end a burst or event write sequence at once. Lower
    /// codes let the sequence go on with its next step.
    /// </summary>
    private const byte _cbyResponseCodeCommunication = 0x80;

    /// <summary>
    /// Leaves every field at its default. Initalize must run before any Start call, since _db is
    /// needed by every state.
    /// </summary>
    public CMethod()
    {

    }

    /// <summary>
    /// Binds the database and resolves every attribute id this class compares against. _db is
    /// assigned first because GetAttrId returns 0 while _db is null.
    /// </summary>
    public void Initalize(CDataBase db)
    {
      _db = db;

      _Progress = new CProgress(_db);

      //
      //3490,21050: HART Nummern -> Attr Id 
      //
      _iAttrId_burst_period_edit = new int[5];
      // Variable names are resolved with attribute type 7; the method and menu names below use
      // type 2.
      for (int i = 0; i < 5; i++)
      {
        _iAttrId_burst_period_edit[i] = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_burst_period_edit, i), 7);
      }

      _iAttrId_country_code = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_country_code), 7);
      _iAttrId_join_mode = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_join_mode), 7);
      _iAttrId_join_shed_time = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_join_shed_time), 7);
      _iAttrId_network_id = GetAttrId(CConsts.GetEnumDescription(enumTLO.var_network_id), 7);

      _iAttrId_method_perform_self_test = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_perform_self_test), 2);
      _iAttrId_method_device_reset = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_reset), 2);
      _iAttrId_method_join_network = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_join_network), 2);
      _iAttrId_method_request_active_advertising = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_request_active_advertising), 2);
      _iAttrId_method_reset_temp_min_max = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_reset_temp_min_max), 2);
      _iAttrId_method_burst_edit_written = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_edit_written), 2);
      _iAttrId_method_refresh_live_list = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_refresh_live_list), 2);
      _iAttrId_method_var_blocker = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_var_blocker), 2);

      _iAttrId_menu__DDC_ADDONS_0_DDC_MENU_TOP = GetAttrId(CConsts.GetEnumDescription(enumTLO.__DDC_ADDONS_0_DDC_MENU_TOP), 2);

      _iAttrId_write_edit_burst_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_0), 2);
      _iAttrId_write_edit_burst_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_1), 2);
      _iAttrId_write_edit_burst_2 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_2), 2);
      _iAttrId_write_edit_burst_3 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_3), 2);
      _iAttrId_write_edit_burst_4 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_burst_4), 2);

      _iAttrId_write_offline_burst_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_0), 2);
      _iAttrId_write_offline_burst_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_1), 2);
      _iAttrId_write_offline_burst_2 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_2), 2);
      _iAttrId_write_offline_burst_3 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_3), 2);
      _iAttrId_write_offline_burst_4 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_burst_4), 2);

      _iAttrId_write_edit_event_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_0), 2);
      _iAttrId_write_edit_event_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_edit_event_1), 2);

      _iAttrId_write_offline_event_0 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_0), 2);
      _iAttrId_write_offline_event_1 = GetAttrId(CConsts.GetEnumDescription(enumTLO.method_write_offline_event_1), 2);
    }


    /// <summary>
    /// Entry point for method attributes. From idle it switches on method mode, stores the
    /// attribute and callback, and runs the start state that matches AttrId. Burst-edit-written and
    /// refresh-live-list skip the lock and user-level checks. Every other method ends with meXfail
    /// when the device is locked or the user level is 0.
    /// </summary>
    public void StartMethodExecution(CAttr attr, Types.tMethodExecCallBack callBack)
    {
      if (_enState != enumMethodState.enMsIdle)
      {
        // When the blocker method arrives while a state is pending, such as one set by
        // StartValueExecution, ExecuteState runs that pending state instead of refusing. The
        // blocker's callback is kept for FinalCallBack.
        if (attr.AttrId == _iAttrId_method_var_blocker)
        {
          _callBackMethodBlocker = callBack;
          ExecuteState();
        }
        else
        {
          /* method execution is already running (or there is a communication error) */
          FinalCallBack(callBack, Types.eMethodExecStatus.meXabort, null);
        }
        return;
      }
      else
      {
        // Method mode is switched on before any state runs. enMsFinal switches it off again on
        // every path, including the refusals below.
        _db.MethodActivate(true);
        _eMethodExecStatus = Types.eMethodExecStatus.meXsuccess;

        _Attr = attr;
        _CallBackOnFin = callBack;

        if (attr.AttrId == _iAttrId_method_burst_edit_written)
        {
          RunNewState(enumMethodState.enMsBurstEditWrittenStart);
          return;
        }
        else if (attr.AttrId == _iAttrId_method_refresh_live_list)
        {
          RunNewState(enumMethodState.enMsRefreshLiveListStart);
          return;
        }
        else
        {
          //
          // check device lock
          //
          CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_lock_status));
          byte byLockStat = ((Types.IAttrValueBitEnum1)value).GetValue();
          value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_standardized_status_0));
          byte byStatus0 = ((Types.IAttrValueBitEnum1)value).GetValue();
          // Bit 0x01 of the lock status or bit 0x80 of standardized status 0 is treated as locked.
          // The method then ends with meXfail after the message.
          if ((((byLockStat & 0x01) != 0) || (((byStatus0 & 0x80) != 0))))
          {
            UserConfirm("Device is locked. Method execution not possible at the moment." +
              "|de|Gerät ist gesperrt. Die Verwendung dieser Methode ist derzeit nicht möglich." +
              "|fr|L'appareil est verrouillé. Exécution de la méthode impossible en ce moment." +
              "|es|Equipo bloqueado. En este momento, no es posible ejecutar este método." +
              "|it|Il dispositivo è bloccato. Al momento, l'uso di questo metodo non è consentito." +
              "|jp|デバイスはロックされています。 目下、メソッドの実行は不可能です。");
            _eMethodExecStatus = Types.eMethodExecStatus.meXfail;
            RunNewState(enumMethodState.enMsFinal);
          }
          else
          {
            value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(enumTLO.__DDC__FDTUserLevel));
            int iUserLevel = ((Types.IAttrValueSignedInteger4)value).GetValue();
            // A user level of 0 is refused with the observer message and meXfail.
            if (iUserLevel == 0)
            {
              UserConfirm("Users with authorization observer are not allowed to execute methods."+
                            "|de|Benutzer, die nur über eine Leseberechtigung verfügen, dürfen keine Methoden ausführen."+
                            "|fr|Les utilisateurs disposant d'une autorisation d'\"observateur\" ne sont pas autorisés à exécuter les méthodes."+
                            "|es|Los usuarios con perfil de observador no están habilitados para ejecutar ningún método."+
                            "|it|Gli utenti con accesso di lettura non possono eseguire alcun metodo."+
                            "|jp|書き込みアクセス許可を持たないユーザーがメソッドを実行することは許されていません。");
              _eMethodExecStatus = Types.eMethodExecStatus.meXfail;
              RunNewState(enumMethodState.enMsFinal);
            }
            else
            {
              // Ids are tested in this order and the first one that matches is taken; an id that
              // was not resolved is 0. Any attribute not listed here ends at once with meXabort.
              if (attr.AttrId == _iAttrId_method_perform_self_test)
              {
                RunNewState(enumMethodState.enMsSelfTestStart);
              }
              else if (attr.AttrId == _iAttrId_method_device_reset)
              {
                RunNewState(enumMethodState.enMsDeviceResetStart);
              }
              else if (attr.AttrId == _iAttrId_method_join_network)
              {
                RunNewState(enumMethodState.enMsJoinNetworkStart);
              }
              else if (attr.AttrId == _iAttrId_method_request_active_advertising)
              {
                RunNewState(enumMethodState.enMsRequestActiveAdvertisingStart);
              }
              else if (attr.AttrId == _iAttrId_method_reset_temp_min_max)
              {
                RunNewState(enumMethodState.enMsResetTempMinMaxStart);
              }
              else if (_iAttrId_write_edit_burst_0 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteBurst0Start);
              }
              else if (_iAttrId_write_edit_burst_1 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteBurst1Start);
              }
              else if (_iAttrId_write_edit_burst_2 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteBurst2Start);
              }
              else if (_iAttrId_write_edit_burst_3 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteBurst3Start);
              }
              else if (_iAttrId_write_edit_burst_4 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteBurst4Start);
              }
              else if (_iAttrId_write_offline_burst_0 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineBurst0Start);
              }
              else if (_iAttrId_write_offline_burst_1 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineBurst1Start);
              }
              else if (_iAttrId_write_offline_burst_2 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineBurst2Start);
              }
              else if (_iAttrId_write_offline_burst_3 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineBurst3Start);
              }
              else if (_iAttrId_write_offline_burst_4 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineBurst4Start);
              }
              else if (_iAttrId_write_edit_event_0 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteEvent0Start);
              }
              else if (_iAttrId_write_edit_event_1 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteEvent1Start);
              }
              else if (_iAttrId_write_offline_event_0 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineEvent0Start);
              }
              else if (_iAttrId_write_offline_event_1 == attr.AttrId)
              {
                RunNewState(enumMethodState.enMsWriteOfflineEvent1Start);
              }
              else
              {
                _eMethodExecStatus = Types.eMethodExecStatus.meXabort;
                RunNewState(enumMethodState.enMsFinal);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Handles writes of values that need extra handling and returns whether it took the value.
    /// When busy it answers the callback with an abort. Otherwise it prepares the request like a
    /// method start, sets the start state without running it, and asks the SDK to execute the
    /// blocker method from the add-ons menu, passing this object as the async status.
    /// </summary>
    public bool StartValueExecution(CAttr attr, Types.tSetValueCallBack callBack, object oNewValue)
    {
      bool bStarted = true;
      enumMethodState enNextState = enumMethodState.enMsIdle;
      int iBurstSlot = 0;

      // Each handled attribute maps to a start state. Any other attribute returns false, so the
      // caller can handle the value itself. The burst period slot is only stored in _iCounter
      // once the busy check has passed.
      if (_iAttrId_country_code == attr.AttrId)
      {
        enNextState = enumMethodState.enMsSetCountryCodeStart;
      }
      else if ((_iAttrId_join_mode == attr.AttrId) || (_iAttrId_join_shed_time == attr.AttrId) || (_iAttrId_network_id == attr.AttrId))
      {
        // Join mode, join shed time and network id are only stored locally; enMsDontWriteToDevice
        // sends nothing to the device.
        enNextState = enumMethodState.enMsDontWriteToDevice;
      }
      else
      {
        bStarted = false;
        for (int i = 0; i < 5; i++)
        {
          if (_iAttrId_burst_period_edit[i] == attr.AttrId)
          {
            iBurstSlot = i;
            enNextState = enumMethodState.enMsCopyBurstPeriodStart;
            bStarted = true;
            break;
          }
        }
      }
      if (bStarted)
      {
        if (_enState != enumMethodState.enMsIdle)
        {
          FinalCallBack(callBack, Types.eMethodExecStatus.meXabort, attr);
        }
        else
        {
          _db.MethodActivate(true);
          _eMethodExecStatus = Types.eMethodExecStatus.meXsuccess;
          _Attr = attr;
          _CallBackOnFin = callBack;
          _oDeviceValue = oNewValue;
          _iCounter = iBurstSlot;

          // Both ids are looked up by TLO name with the parameter access type. The add-ons menu is
          // passed as the container and the blocker method as the object to execute.
          SDKTYPELIBLib.ISDKDDObjectID sdkMenuId = _db.SDKManager.GetObjectID(enumSDKAccessType.sdkTypeParameter, _db.GetTLOName(CDataBase.AttrId2TloId(_iAttrId_menu__DDC_ADDONS_0_DDC_MENU_TOP)));
          SDKTYPELIBLib.ISDKDDObjectID sdkMethodId = _db.SDKManager.GetObjectID(enumSDKAccessType.sdkTypeParameter, _db.GetTLOName(CDataBase.AttrId2TloId(_iAttrId_method_var_blocker)));

          // The state is set before the SDK call. When the blocker then reaches
          // StartMethodExecution while the state is not idle, it finds this pending state and runs
          // it.
          ChangeState(enNextState);
          _db.SDKManager.DDProcessing.ExecuteMenuObject(sdkMenuId, sdkMethodId, null, this);
        }
      }
      return (bStarted);
    }

    public void SetLanguageId(string sLangId)
    {
      if (sLangId != _sLangId)
      {
        _sLangId = sLangId;
      }
    }

    #region Event notification from CDataBase
    public void DeviceIsOffline()
    {
    }
    #endregion

    /// <summary>
    /// Runs synchronously, so chains of RunNewState calls nest on the same stack. A state that
    /// queues a transaction returns instead, and work resumes from OnTransaction.
    /// </summary>
    private void RunNewState(enumMethodState newState)
    {
      ChangeState(newState);
      ExecuteState();
    }

    /// <summary>
    /// Does the work of the current state. Waiting states first read _bComSuccess and
    /// _byResponseCode from the last transaction. They then either end in enMsFinal or set the next
    /// state before queuing the next transaction, so the completion runs the state that expects it.
    /// </summary>
    private void ExecuteState()
    {
      switch (_enState)
      {
        case enumMethodState.enMsSetCountryCodeStart:
          byte byRadioPower = 0;
          bool bSetRadioPower = false;
          // The SI-units-only variable and radio power are changed only when the value, with NULs
          // and spaces trimmed and upper-cased, equals this literal. Radio power is written only
          // when bit 0x02 of its type-2 attribute value is set.
          if (_oDeviceValue.ToString().Trim(new char[] { '\0', ' ' }).ToUpper().CompareTo("19024") == 0)
          {
            //
            //radio power
            //
            _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_si_units_only)).SetValueAndFlags((byte)_db.GetValue(enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only));
            byRadioPower = (byte)_db.GetValue(enumTLO.en_radio_power_0);
            CAttrVarHandling attrRead = _db.GetAttr(CDataBase.TLOAttrTypeId2AttrId(_db.GetTLOId(enumTLO.var_radio_power), 2), _Attr.OnOffline) as CAttrVarHandling;
            if ((attrRead != null) && (((int)attrRead.GetValue()) & 0x02) != 0 )
            {
              _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_radio_power)).SetValueAndFlags(byRadioPower);
              bSetRadioPower = true;
            }
          }
          _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_country_code)).SetValueAndFlags(_oDeviceValue);
          // Offline edits end at once. Online, the state is set to final before queuing. The radio
          // power write has no callback, so the completion of the country code write is the one
          // that runs enMsFinal.
          if (_Attr.OnOffline == Types.eOnOfflineIdx.oeOffline)
          {
            RunNewState(enumMethodState.enMsFinal);
          }
          else
          {
            ChangeState(enumMethodState.enMsFinal);
            if (bSetRadioPower)
            {
              AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_radio_power), byRadioPower, true, false);
            }
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_country_code), _oDeviceValue, true);
          }
          break;

        case enumMethodState.enMsDontWriteToDevice:
          {
            bool bValid = true;
            // A join shed time given as text is parsed with TimeSpan.Parse; for example "00:01:30"
            // gives 90 seconds of ticks, which are then converted to a time value. If parsing
            // throws, nothing is stored and the method still ends with its success status.
            if (_Attr.AttrId == _iAttrId_join_shed_time)
            {
              if (_oDeviceValue is string)
              {
                try
                {
                  _oDeviceValue = CAttrVarValueTimeValue4.TicksToTimeValue(TimeSpan.Parse(_oDeviceValue.ToString()).Ticks);
                }
                catch
                {
                  bValid = false;
                }
              }
            }
            if (bValid)
            {
              ((CAttrVarValue)_db.GetAttr(_Attr.AttrId, _Attr.OnOffline)).SetValueAndFlags(_oDeviceValue);
            }
            RunNewState(enumMethodState.enMsFinal);
          }
          break;

        /////////////////////////
        /// write bursts
        /////////////////////////
        case enumMethodState.enMsWriteBurst0Start:
          _iCounter = 0;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteBurst1Start:
          _iCounter = 1;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteBurst2Start:
          _iCounter = 2;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteBurst3Start:
          _iCounter = 3;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteBurst4Start:
          _iCounter = 4;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteOfflineBurst0Start:
          _iCounter = 0;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteOfflineBurst1Start:
          _iCounter = 1;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteOfflineBurst2Start:
          _iCounter = 2;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteOfflineBurst3Start:
          _iCounter = 3;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteOfflineBurst4Start:
          _iCounter = 4;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteBurstIndex:
          // The code to restore comes from the offline stored code or from the edit variable. The
          // device's burst code is then written as off first, so the configuration below changes
          // while bursting is stopped.
          CAttrVarValue valueIndex = _bCopyOffline
            ? _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(enumTLO.var_burst_mode_control_code, _iCounter))
            : _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_burst_mode_control_code_edit, _iCounter));
          _byControlCode = ((CAttrVarValueEnum1)valueIndex).GetValue();
          if (!_bCopyOffline)
          {
            if (_byControlCode != (byte)_db.GetValue(enumTLO.en_burst_mode_control_code_off))
            {
              UserConfirm("Burst mode will be enabled, this process can take a minute." +
                "|de|Der Burst-Modus wird aktiviert; dieser Vorgang kann einige Minuten dauern."+
                "|fr|Le mode salves sera activé, ce processus peut durer une minute."+
                "|es|Se va a activar el Burst Mode, este proceso puede llevar unos minutos."+
                "|it|La modalità burst sarà attivata; questa procedura può richiedere qualche minuto."+
                "|jp|バーストモードは有効になるでしょう、このプロセスには１分を要することがあります。");
            }
          }
          ChangeState(enumMethodState.enMsWriteBurstsWaitOff);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_mode_control_code, _iCounter), (byte)_db.GetValue(enumTLO.en_burst_mode_control_code_off), true);
          break;

        case enumMethodState.enMsWriteBurstsWaitOff:
          // Only a failure at the communication level stops here. A lower response code to the off
          // write still continues.
          if ((!_bComSuccess) && (_byResponseCode >= _cbyResponseCodeCommunication))
          {
            RunNewState(enumMethodState.enMsFinal); break;
          }
          _bWriteFailed = false;
          // Copies the slot's command number, eight variable codes, period, maximum period and
          // sub-device index into the device variables, which the following steps write one at a
          // time.
          CopyOE(enumTLO.var_burst_extended_command_number_edit, enumTLO.var_burst_extended_command_number, _iCounter);
          for (int i = 0; i < 8; i++)
          {
            CopyOE(enumTLO.var_burst_variable_buffer_variable_code, enumTLO.var_burst_device_variable_code, i, _iCounter);
          }
          CopyOE(enumTLO.var_burst_period_edit, enumTLO.var_burst_period, _iCounter);
          CopyOE(enumTLO.var_burst_max_period_edit, enumTLO.var_burst_max_period, _iCounter);
          CopyOE(enumTLO.var_burst_sub_device_index_edit, enumTLO.var_burst_sub_device_index, _iCounter);

          ChangeState(enumMethodState.enMsWriteBurstsWaitCmd102);
          CAttrVarValue cmd102Idx = _bCopyOffline
            ? _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(enumTLO.var_burst_sub_device_index, _iCounter))
            : _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_burst_sub_device_index_edit, _iCounter));
          ushort iCmd102Idx = ((CAttrVarValueEnum2)cmd102Idx).GetValue();
          // A value of 0xFFFF skips the sub-device index write. _bComSuccess is forced true and
          // the WaitCmd102 state, already set, runs at once without a transaction.
          if (iCmd102Idx != 0xFFFF)
          {
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_sub_device_index, _iCounter), iCmd102Idx, true);
          }
          else
          {
            _bComSuccess = true;
            ExecuteState();
          }
          break;

        // The remaining steps write the extended command number, the first variable code, the
        // maximum period and finally the saved control code. Each step records a failure, but it
        // continues unless the code is at the communication level.
        case enumMethodState.enMsWriteBurstsWaitCmd102:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
            if ((_byResponseCode == 9) && (!_bCopyOffline))
            {
              SuppressResponseCodeMessage();
              UserConfirm("The selected Device Index is not valid"+
                "|de|Ausgewälter Geräteindex ist ungültig"+
                "|fr|L´index de l´appareil sélectionné n´est pas valide"+
                "|es|El index del aparato selectionado no es valido"+
                "|it|L'indice del dispositivo selezionato non è valido"+
                "|jp|選択されたデバイス インデックスは有効ではありません。"
                );
            }
            if (_byResponseCode >= _cbyResponseCodeCommunication)
            {
              RunNewState(enumMethodState.enMsFinal); break;
            }
          }

          ChangeState(enumMethodState.enMsWriteBurstsWaitCmd108);
          CAttrVarValue cmd108Idx = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_burst_extended_command_number, _iCounter));
          ushort iCmd108Idx = 0;
          // The extended command number variable may be an unsigned or an enumerated two-byte
          // value, so both types are read.
          if (cmd108Idx is CAttrVarValueUInt2)
          {
            iCmd108Idx = ((CAttrVarValueUInt2)cmd108Idx).GetValue();
          }
          else
          {
            iCmd108Idx = ((CAttrVarValueEnum2)cmd108Idx).GetValue();
          }
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_extended_command_number, _iCounter), iCmd108Idx, true);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd108:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
            if (_byResponseCode >= _cbyResponseCodeCommunication)
            {
              RunNewState(enumMethodState.enMsFinal); break;
            }
            if (_byResponseCode == 2)
            {
              UserConfirm("Writing the burst command failed. Be aware that connected HART field device supports this HART command."+
                "|de|Schreiben des Burst-Befehls fehlgeschlagen. Achten Sie darauf, dass das angeschlossene HART-Feldgerät diesen HART-Befehl unterstützt."+
                "|fr|Echec d'écriture de la commande \"burst\". Vérifier que l'appareil de terrain HART connecté supporte cette commande HART."+
                "|es|Ha fallado el comando burst. Tenga en cuenta que el equipo de campo HART conectado debe ser compatible con este comando HART."+
                "|it|Scrittura del comando burst non riuscita. Assicurarsi che il dispositivo da campo HART collegato supporti questo comando HART."+
                "|jp|バースト コマンドの書き込みに失敗しました。 接続されたHARTフィールド デバイスがこのHARTコマンドをサポートすることを知っていてください。");
            }
          }
          // Only the first burst variable code, index 0, is written in this step.
          ChangeState(enumMethodState.enMsWriteBurstsWaitCmd107);
          CAttrVarValue cmd107Idx = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_burst_device_variable_code, 0, _iCounter));
          byte iCmd107Idx = ((CAttrVarValueEnum1)cmd107Idx).GetValue();
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_device_variable_code, 0, _iCounter), iCmd107Idx, true);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd107:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
            if (_byResponseCode >= _cbyResponseCodeCommunication)
            {
              RunNewState(enumMethodState.enMsFinal); break;
            }
          }
          ChangeState(enumMethodState.enMsWriteBurstsWaitCmd103);
          CAttrVarValue valUMT = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_burst_max_period, _iCounter));
          // The time value is sent as the raw parts that GetValueParts returns.
          long ulUMT = 0;
          ((CAttrVarValueTimeValue4)valUMT).GetValueParts(out ulUMT);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_max_period, _iCounter), ulUMT, true);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd103:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
            if (_byResponseCode >= _cbyResponseCodeCommunication)
            {
              RunNewState(enumMethodState.enMsFinal); break;
            }
          }
          if ((_byResponseCode == 8) && (!_bCopyOffline))  //warning! value adjusted to closest allowed time
          {
            SuppressResponseCodeMessage();
            UserConfirm("Update times out of limits: Update times are adjusted to the nearest values automatically"+
              "|de|Messzyklen liegen außerhalb der zulässigen Grenzwerte: Messzyklen werden automatisch an die nächsten Werte angepasst."+
              "|fr|Temps de mise à jour hors limites : les temps de mise à jour sont réglés automatiquement aux valeurs les plus proches"+
              "|es|Tiempos de actualización excedidos: Los tiempos de actualización se ajustan automáticamente a los valores más próximos"+
              "|it|Cicli di misura oltre le soglie consentite: cicli di misura regolati automaticamente sui valori successivi"+
              "|jp|アップデート時間が限界外です：アップデート時間は自動的に最も近い値に調整されます。");
          }

          ChangeState(enumMethodState.enMsWriteBurstsWaitCmd109);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_mode_control_code, _iCounter), _byControlCode, true);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd109:
          // Any nonzero code, warnings included, shows a message and then re-reads the control
          // code, so the stored value matches the device. With a zero code the method ends
          // immediately.
          if (_byResponseCode != 0)
          {
            if (!_bCopyOffline)
            {
              if (_byResponseCode == 9)
              {
                SuppressResponseCodeMessage();
                UserConfirm("Either the Adapter isn't joined to a network or the Burst period is too short!" +
                  "|de|Entweder besteht keine Verbindung vom Adapter zum Netzwerk, oder der Burst-Intervall ist zu kurz!" +
                  "|fr|L'adaptateur n'est pas joint à un réseau ou la période de salves est trop courte !" +
                  "|es|El adaptador no está conectado a una red o el periodo Burst es demasiado corto." +
                  "|it|L'adattatore non è collegato alla rete o l'intervallo burst è troppo breve!" +
                  "|jp|アダプターがネットワークに接続されていないか、あるいはバースト期間が短かすぎるかのどちらかです！");
              }
              else
              {
                UserConfirmComError("Enable Burst:"+
                  "|de|Burst aktivieren: "+
                  "|fr|Activer salves : "+
                  "|es|Activar Burst: "+
                  "|it|Attiva burst: "+
                  "|jp|バーストを有効にする：");
              }
            }

            // The state is set to final before the read is queued, so the completion of that read
            // ends the method.
            ChangeState(enumMethodState.enMsFinal);
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_burst_mode_control_code, _iCounter), null, false);
          }
          else
          {
            RunNewState(enumMethodState.enMsFinal);
          }
          break;

        ////////////////////////
        // write events
        ////////////////////////
        case enumMethodState.enMsWriteEvent0Start:
          _iCounter = 0;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteEventIndex);
          break;

        case enumMethodState.enMsWriteEvent1Start:
          _iCounter = 1;
          _bCopyOffline = false;
          RunNewState(enumMethodState.enMsWriteEventIndex);
          break;

        case enumMethodState.enMsWriteOfflineEvent0Start:
          _iCounter = 0;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteEventIndex);
          break;

        case enumMethodState.enMsWriteOfflineEvent1Start:
          _iCounter = 1;
          _bCopyOffline = true;
          RunNewState(enumMethodState.enMsWriteEventIndex);
          break;

        // Same pattern as the burst sequence, for the two event slots: read the code to restore,
        // warn when it enables events, and first write the device code as off.
        case enumMethodState.enMsWriteEventIndex:
          CAttrVarValue valueEvtIndex = _bCopyOffline
            ? _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(enumTLO.var_event_notification_control_code, _iCounter))
            : _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_event_notification_control_code_edit, _iCounter));
          _byControlCode = ((CAttrVarValueEnum1)valueEvtIndex).GetValue();
          if (!_bCopyOffline)
          {
            if (_byControlCode != (byte)_db.GetValue(enumTLO.en_event_notification_control_code_off))
            {
              UserConfirm("Event mode will be enabled, this process can take a minute."+
                "|de|Der Ereignismodus wird aktiviert; dieser Vorgang kann einige Minuten dauern."+
                "|fr|Le mode événement sera activé, ce processus peut durer une minute."+
                "|es|Se va a activar el modo de eventos, este proceso puede llevar unos minutos."+
                "|it|La modalità di evento sarà attivata; questa procedura può richiedere qualche minuto."+
                "|jp|イベントモードは有効になるでしょう、このプロセスには１分を要することがあります。");
            }
          }
          ChangeState(enumMethodState.enMsWriteEventsWaitOff);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_notification_control_code, _iCounter), (byte)_db.GetValue(enumTLO.en_event_notification_control_code_off), true);
          break;

        case enumMethodState.enMsWriteEventsWaitOff:
          if ((!_bComSuccess) && (_byResponseCode >= _cbyResponseCodeCommunication))
          {
            RunNewState(enumMethodState.enMsFinal); break;
          }
          _bWriteFailed = false;
          // Each CopyOE call copies one variable to another for this slot. The loops cover the 17
          // pending-event entries and the 4 monitored-device entries.
          CopyOE(enumTLO.var_event_mask_configuration_changed, enumTLO.var_event_mask_update_data_link_setting, _iCounter);
          for (int i = 0; i < 17; i++)
          {
            CopyOE(enumTLO.var_pending_event_buffer_event_id, enumTLO.var_pending_event_buffer_event_status_byte, i, _iCounter);
          }
          for (int i = 0; i < 4; i++)
          {
            CopyOE(enumTLO.var_event_device_index_sub_device_index, enumTLO.var_event_monitored_device_and_variables_slot_2, i, _iCounter);
          }
          CopyOE(enumTLO.var_event_status_update_period, enumTLO.var_event_suppress_further_event_notification_reorts, _iCounter);
          CopyOE(enumTLO.var_event_mask_device_operating_mode_edit, enumTLO.var_event_mask_device_operating_mode, _iCounter);
          CopyOE(enumTLO.var_event_notification_retry_count_edit, enumTLO.var_event_notification_retry_count, _iCounter);
          CopyOE(enumTLO.var_event_notification_holdoff_time, enumTLO.var_event_detection_holdoff_count, _iCounter);
          CopyOE(enumTLO.var_event_notification_retry_time_edit, enumTLO.var_event_notification_retry_time, _iCounter);
          CopyOE(enumTLO.var_event_mask_event_confirmation_required, enumTLO.var_event_mask_variables, _iCounter);
          CopyOE(enumTLO.var_event_suppress_reports_while_ack, enumTLO.var_status_update_upon_ack, _iCounter);
          CopyOE(enumTLO.var_event_sub_device_index_edit, enumTLO.var_event_sub_device_index, _iCounter);
          
          // Offline edits stop after the copy and send nothing to the device.
          if (_Attr.OnOffline == Types.eOnOfflineIdx.oeOffline)
          {
            RunNewState(enumMethodState.enMsFinal); break;
          }
          ChangeState(enumMethodState.enMsWriteEventsWaitCmd102);
          CAttrVarValue valCmd102Idx = _bCopyOffline
            ? _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(enumTLO.var_event_sub_device_index, _iCounter))
            : _db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_event_sub_device_index_edit, _iCounter));
          ushort iEvtCmd102Idx = ((CAttrVarValueEnum2)valCmd102Idx).GetValue();
          if (iEvtCmd102Idx != 0xFFFF)
          {
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_sub_device_index, _iCounter), iEvtCmd102Idx, true);
          }
          else
          {
            _bComSuccess = true;
            ExecuteState();
          }
          break;

        case enumMethodState.enMsWriteEventsWaitCmd102:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
            if ((_byResponseCode == 9) && (!_bCopyOffline))
            {
              SuppressResponseCodeMessage();
              UserConfirm("The selected Device Index is not valid"+
                "|de|Ausgewälter Geräteindex ist ungültig"+
                "|fr|L´index de l´appareil sélectionné n´est pas valide"+
                "|es|El index del aparato selectionado no es valido"+
                "|it|L'indice del dispositivo selezionato non è valido"+
                "|jp|選択されたデバイス インデックスは有効ではありません。"
                );
            }
            if (_byResponseCode >= _cbyResponseCodeCommunication)
            {
              RunNewState(enumMethodState.enMsFinal); break;
            }
          }
          ChangeState(enumMethodState.enMsWriteEventsWaitCmd116);
          CAttrVarValue cmd116Idx = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_event_mask_device_operating_mode, _iCounter));
          byte iCmd116Idx = ((Types.IAttrValueUnsignedInteger1)cmd116Idx).GetValue();
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_mask_device_operating_mode, _iCounter), iCmd116Idx, true);
          break;

        case enumMethodState.enMsWriteEventsWaitCmd116:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
            if (_byResponseCode >= _cbyResponseCodeCommunication)
            {
              RunNewState(enumMethodState.enMsFinal); break;
            }
          }
          ChangeState(enumMethodState.enMsWriteEventsWaitCmd117);
          CAttrVarValue valERT = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_event_notification_retry_time, _iCounter));
          long ulERT = 0;
          ((CAttrVarValueTimeValue4)valERT).GetValueParts(out ulERT);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_notification_retry_time, _iCounter), ulERT, true);
          break;

        case enumMethodState.enMsWriteEventsWaitCmd117:
          if (!_bComSuccess)
          {
            _bWriteFailed = true;
          }

          // Events are switched back on only when every write since the off write succeeded and
          // the saved code is not off. After a failure, the maximum update time is read before the
          // method ends.
          if (_bWriteFailed || (_byControlCode == (byte)_db.GetValue(enumTLO.en_event_notification_control_code_off)))
          {
            if (_bWriteFailed)
            {
              ChangeState(enumMethodState.enMsFinal);
              AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_maximum_update_time, _iCounter), null, false);
            }
            else
            {
              RunNewState(enumMethodState.enMsFinal);
            }
            break;
          }

          if ((_byResponseCode == 8) && (!_bCopyOffline))  //warning! value adjusted to closest allowed time
          {
            SuppressResponseCodeMessage();
            UserConfirm("Update times out of limits: Update times are adjusted to the nearest values automatically"+
              "|de|Messzyklen liegen außerhalb der zulässigen Grenzwerte: Messzyklen werden automatisch an die nächsten Werte angepasst."+
              "|fr|Temps de mise à jour hors limites : les temps de mise à jour sont réglés automatiquement aux valeurs les plus proches"+
              "|es|Tiempos de actualización excedidos: Los tiempos de actualización se ajustan automáticamente a los valores más próximos"+
              "|it|Cicli di misura oltre le soglie consentite: cicli di misura regolati automaticamente sui valori successivi"+
              "|jp|アップデート時間が限界外です：アップデート時間は自動的に最も近い値に調整されます。");
          }

          ChangeState(enumMethodState.enMsWriteEventsWaitCmd118);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_notification_control_code, _iCounter), _byControlCode, true);
          break;

        // A nonzero code, warnings included, shows the error and reads the maximum update time
        // before the method ends.
        case enumMethodState.enMsWriteEventsWaitCmd118:
          if (_byResponseCode != 0)
          {
            UserConfirmComError("Enable Event:"+
              "|de|Ereignis aktivieren: "+
              "|fr|Activer événement : "+
              "|es|Activar evento: "+
              "|it|Attiva evento: "+
              "|jp|イベントを有効にする：");
            ChangeState(enumMethodState.enMsFinal);
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_event_maximum_update_time, _iCounter), null, false);
          }
          else
          {
            RunNewState(enumMethodState.enMsFinal);
          }
          break;

        ///////////////////////////////
        //Perform Self-test
        ///////////////////////////////
        case enumMethodState.enMsSelfTestStart:
          // The self-test command is sent as a bare command with a throwaway UInt2 value holder,
          // and OnTransaction resumes the method when it completes.
          ChangeState(enumMethodState.enMsSelfTestWaitResponse);
          CCmd cmdSelfTest = new CCmd(_cuiCmdSelfTest, null, null, _cCmd41RspCodes);
          _db.AddMethodTransaction(new CCmdQueueItem(_db, cmdSelfTest, new CAttrVarValueUInt2(0), null, new Types.tSetValueCallBack(OnTransaction)));
          break;

        // The success message only says the test has started. The outcome is shown in the device
        // status flags.
        case enumMethodState.enMsSelfTestWaitResponse:
          if (!_bComSuccess)
          {
            UserConfirmComError("Failed with error:"+
              "|de|Ausfall mit Fehler:"+
              "|fr|Echec avec erreur :"+
              "|es|Fallo con error:"+
              "|it|Non riuscito con errore:"+
              "|jp|エラーにより失敗しました：");
          }
          else
          {
            UserConfirm("Self-test started. See status flags for result."+
              "|de|Der Selbsttest wurde gestartet. Das Ergebnis können Sie sich in der Statusanzeige ansehen."+
              "|fr|Auto-test démarré. Voir les drapeaux d'état pour le résultat."+
              "|es|Se ha iniciado una autocomprobación. Véase el resultado en los marcadores de estado."+
              "|it|L'autodiagnosi è stata avviata. Vedi risultato nell'indicazione di stato."+
              "|jp|セルフテストが始まりました。 結果を、ステータスフラグから見てください。");
          }
          RunNewState(enumMethodState.enMsFinal);
          break;

        ///////////////////////////////
        //Device reset
        ///////////////////////////////
        case enumMethodState.enMsDeviceResetStart:
          // If the user declines, or the message box fails and reports Abort, the method ends
          // without touching the device.
          if (!UserQuery("Connection will be lost. Confirm device reboot."+
            "|de|Verbindung geht verloren. Geräteneustart bestätigen. "+
            "|fr|La connexion sera perdue. Confirmer le redémarrage de l'appareil. "+
            "|es|Se perderá la conexión. Confirme el reinicio del dispositivo. "+
            "|it|La connessione andrà persa. Conferma riavvio dispositivo. "+
            "|jp|通信喪失が生じます。デバイスを再起動してください。"))
          {
            RunNewState(enumMethodState.enMsFinal); break;
          }
          _Progress.Start("Execute reboot. Please wait..."+
            "|de|Neustart wird ausgeführt. Bitte warten..."+
            "|fr|Exécuter le redémarrage. Veuillez patienter..."+
            "|es|Ejecute el reinicio. Por favor, espere..."+
            "|it|Esegui riavvio. Attendere..."+
            "|jp|再起動の実行。お待ちください...");
          _Progress.RangeStart(0, 100, 100);
          // The join status is read first so that the wait time after the reset can be chosen.
          ChangeState(CMethod.enumMethodState.enMsDeviceResetWaitJoinStatus);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_join_status), null, false);
          break;

        // Failures here and in the next state go through enMsDeviceResetFin, so the progress
        // display is closed.
        case enumMethodState.enMsDeviceResetWaitJoinStatus:
          if (!_bComSuccess)
          {
            UserConfirm("Aborting method due to last error"+
              "|de|Methode wurde aufgrund des letzten Fehlers abgebrochen:"+
              "|fr|Interrompre la méthode en raison de la dernière erreur :"+
              "|es|Cancelando el método debido al último error:"+
              "|it|Metodo annullato a causa dell'ultimo errore"+
              "|jp|最後のエラーが原因で、メソッドを中断しました。　　");
            RunNewState(enumMethodState.enMsDeviceResetFin);
          }
          else
          {
            _Progress.RangeStep();
            CAttrVarValue valJoinStatus = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_status));
            ushort uiJoinStatus = (ushort)valJoinStatus.GetValueAnyType();
            // Example: a device whose join status has the network-joined bit waits 120 seconds,
            // any other device 50, counted in _iCounter.
            if ((uiJoinStatus & _db.GetValue(enumTLO.en_join_state_Network_Joined)) != 0)
            {
              _iCounter = _ciResetDurationWireless;
            }
            else
            {
              _iCounter = _ciResetDurationWired;
            }
            ChangeState(CMethod.enumMethodState.enMsDeviceResetWaitResponse);
            CCmd cmdDeviceReset = new CCmd(_cuiCmdDeviceReset, null, null, _cCmd41RspCodes);
            // The reset command uses the method dummy variable as its value holder.
            _db.AddMethodTransaction(new CCmdQueueItem(_db, cmdDeviceReset, _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_method_value_dummy)), null, new Types.tSetValueCallBack(OnTransaction)));
          }
          break;

        case enumMethodState.enMsDeviceResetWaitResponse:
          if (!_bComSuccess)
          {
            UserConfirm("Aborting method due to last error"+
              "|de|Methode wurde aufgrund des letzten Fehlers abgebrochen:"+
              "|fr|Interrompre la méthode en raison de la dernière erreur :"+
              "|es|Cancelando el método debido al último error:"+
              "|it|Metodo annullato a causa dell'ultimo errore"+
              "|jp|最後のエラーが原因で、メソッドを中断しました。　　");
            RunNewState(enumMethodState.enMsDeviceResetFin);
          }
          else
          {
            _Progress.Start("Reboot succeeded. Please wait..."+
              "|de|Der Neustart wurde erfolgreich durchgeführt. Bitte warten Sie einen Moment..."+
              "|fr|Réinitialisation réussie. Veuillez patienter..."+
              "|es|Reinicio completado satisfactoriamente. Por favor, espere..."+
              "|it|Ripristino riuscito. Attendere..."+
              "|jp|リセットが成功しました。 お待ちください・・・。");
            // The progress range is reset to _iCounter + 1 steps and one step is taken at once.
            // Each timer tick then takes one more step.
            _Progress.RangeStart(100, _iCounter + 1);
            _Progress.RangeStep();
            ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
            // The timer fires after one second and then every second, each time calling
            // OnTimerExpired, which runs ExecuteState in this state. System.Threading.Timer runs
            // that callback on a thread pool thread.
            _waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnTimerExpired), null, _ciOneSecond, _ciOneSecond);
          }
          break;

        case enumMethodState.enMsDeviceResetWaitDuration:
          _Progress.RangeStep();
          // Example with 50: the first tick leaves 49 and keeps waiting. The fiftieth tick reaches
          // 0, stops the timer and finishes, about 50 seconds after the reset reply.
          if ((--_iCounter) > 0)
          {
            ChangeState(enumMethodState.enMsDeviceResetWaitDuration);
            break;
          }
          StopTimer();
          RunNewState(enumMethodState.enMsDeviceResetFin);
          break;

        // Every reset path ends here, errors included, so the progress display is closed before
        // the final callback.
        case enumMethodState.enMsDeviceResetFin:
          _Progress.Stop();
          RunNewState(enumMethodState.enMsFinal);
          break;

        /////////////////////////
        // Join Network
        /////////////////////////
        case enumMethodState.enMsJoinNetworkStart:
          {
            if (!UserQuery("Write join values to device?"+
              "|de|Sollen die Verbindungswerte zum Gerät geschrieben werden?"+
              "|fr|Ecrire les valeurs de jonction dans l'appareil ?"+
              "|es|¿Escribir los valores de conexión en el equipo?"+
              "|it|Scrivere i valori di connessione nel dispositivo?"+
              "|jp|接続値をデバイスに書き込みますか。"))
            {
              UserConfirm("No action taken"+
                "|de|Es wurde keine Maßnahme ergriffen."+
                "|fr|Aucune action prise"+
                "|es|No se ha llevado a cabo ninguna acción"+
                "|it|Non è stata eseguita alcuna operazione"+
                "|jp|処置が取られませんでした。");
              RunNewState(enumMethodState.enMsFinal);
            }
            else
            {
              // A join mode of 2 read from the device is written back as JoinNow.
              _byJoinMode = ((CAttrVarValueEnum1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_mode))).GetValue();
              if (_byJoinMode == 2)
              {
                _byJoinMode = _cbyJoinModeJoinNow;
              }

              //Check if no key is set
              uint key = (uint)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_key_1)).GetValueAnyType();
              _bWriteJoinKey = key != 0 ? true : false;
              if (!_bWriteJoinKey)
              {
                key = (uint)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_key_2)).GetValueAnyType();
                _bWriteJoinKey = key != 0 ? true : false;
                if (!_bWriteJoinKey)
                {
                  key = (uint)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_key_3)).GetValueAnyType();
                  _bWriteJoinKey = key != 0 ? true : false;
                  if (!_bWriteJoinKey)
                  {
                    key = (uint)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_key_4)).GetValueAnyType();
                    _bWriteJoinKey = key != 0 ? true : false;
                  }
                }
              }
              //Check if key write enabled, then write network ID and key
              if (_bWriteJoinKey)
              {
                // If the type-2 attribute of join key 1 exists, its bit 0x02 alone decides whether
                // the key is written, overriding the nonzero check.
                CAttrVarHandling attrKeyRead = _db.GetAttr(CDataBase.TLOAttrTypeId2AttrId(_db.GetTLOId(enumTLO.var_join_key_1), 2), Types.eOnOfflineIdx.oeOnline) as CAttrVarHandling;
                if (attrKeyRead != null)
                {
                  _bWriteJoinKey = ((((int)attrKeyRead.GetValue()) & 0x02) != 0);
                }
              }

              // Without a key to write, device specific status 0 is read first to check whether
              // the device already has a key.
              if (_bWriteJoinKey)
              {
                ChangeState(enumMethodState.enMsJoinNetworkWaitIdWritten);
                ushort uiNetworkId = ((Types.IAttrValueUnsignedInteger2)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_network_id))).GetValue();
                AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_network_id), uiNetworkId, true);
              }
              else
              {
                ChangeState(enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus);
                AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_0), null, false);
              }
            }
          }
          break;

        case enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus:
          if (!_bComSuccess)
          {
            UserConfirmComError("Failed with error:"+
              "|de|Ausfall mit Fehler:"+
              "|fr|Echec avec erreur :"+
              "|es|Fallo con error:"+
              "|it|Non riuscito con errore:"+
              "|jp|エラーにより失敗しました：");
            RunNewState(enumMethodState.enMsFinal);
          }
          else
          {
            byte byStat0 = ((Types.IAttrValueUnsignedInteger1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_device_specific_status_0))).GetValue();
            // If the no-join-key bit is set there is nothing to join with, and the method ends
            // after two messages.
            if ((byStat0 & _db.GetValue(enumTLO.en_device_specific_status_0_no_join_key_set)) != 0)
            {
              UserConfirm("No Join Key Set!" +
                "|de|Es wurde kein Netzwerkpasswort festgelegt!" +
                "|fr|Aucune clé de jonction configurée !" +
                "|es|¡No se ha definido ninguna contraseña!" +
                "|it|Non è stata impostata una password di rete!" +
                "|jp|ネットワークパスワードが設定されませんでした。");
              UserConfirm("No action taken" +
                "|de|Es wurde keine Maßnahme ergriffen." +
                "|fr|Aucune action prise" +
                "|es|No se ha llevado a cabo ninguna acción" +
                "|it|Non è stata eseguita alcuna operazione" +
                "|jp|処置が取られませんでした。");
              RunNewState(enumMethodState.enMsFinal);
            }
            else
            {
              ChangeState(CMethod.enumMethodState.enMsJoinNetworkWaitIdWritten);
              ushort uiNetworkId = ((Types.IAttrValueUnsignedInteger2)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_network_id))).GetValue();
              AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_network_id), uiNetworkId, true);
            }
          }
          break;

        case enumMethodState.enMsJoinNetworkWaitIdWritten:
        {
          if (!_bComSuccess)
          {
            // Response code 16 is listed as access restricted in _cCmd41RspCodes. The SDK's own
            // response-code message is suppressed and replaced by a specific explanation.
            if (_byResponseCode == 16)
            {
              SuppressResponseCodeMessage();
              UserConfirm("The access was restricted, because the adapter is connected with the network already."+
                "|de|Der Zugang wurde beschränkt, da der Adapter bereits mit dem Netzwerk verbunden ist."+
                "|fr|L'accès a été limité parce que l'adaptateur est déjà connecté au réseau."+
                "|es|El acceso ha sido restringido porque el adaptador ya está conectado a la red."+
                "|it|L'accesso è stato limitato, poiché l'adattatore è già connesso alla rete."+
                "|jp|アダプターがネットワークにすでに接続されているため、アクセスは制限されました。");
            }
            else
            {
              UserConfirmComError("Failed with error:"+
                "|de|Ausfall mit Fehler:"+
                "|fr|Echec avec erreur :"+
                "|es|Fallo con error:"+
                "|it|Non riuscito con errore:"+
                "|jp|エラーにより失敗しました：");
            }
            RunNewState(enumMethodState.enMsFinal);
          }
          else
          {
            // On success, code 8 is a warning that the network id change is pending.
            if (_byResponseCode == 8)
            {
              SuppressResponseCodeMessage();
              UserConfirm("Network ID change pending. New Network ID will be used next join."+
                "|de|Änderung der Netzwerk-ID steht an. Neue Netzwerk-ID wird beim nächsten Verbindungsaufbau verwendet."+
                "|fr|Changement d'ID de réseau en cours. La nouvelle ID de réseau sera utilisée à la prochaine jonction."+
                "|es|Cambio de ID de red pendiente. En la siguiente comunicación se va a utilizar el nuevo ID de red."+
                "|it|Modifica ID di rete in sospeso. Il nuovo ID di rete sarà utilizzato alla prossima connessione."+
                "|jp|ネットワークＩＤ変更の保留中です。 新しいネットワークＩＤは次の接続で使用されるでしょう。");
            }
            ChangeState(enumMethodState.enMsJoinNetworkWaitResponse);
            ushort networkId = ((Types.IAttrValueUnsignedInteger2)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_network_id))).GetValue();
            // The key write is queued without a callback. The join mode write that follows is the
            // transaction that resumes the method.
            if (_bWriteJoinKey)
            {
              uint key = (uint)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_key_1)).GetValueAnyType();
              AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_join_key_1), key, true, false);
            }
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_join_mode), _byJoinMode, true, true);
          }
          break;
        }

        // Errors and success both end the method; edit flags are reset only after success.
        case enumMethodState.enMsJoinNetworkWaitResponse:
          if (!_bComSuccess)
          {
            if (_byResponseCode == 16)
            {
              SuppressResponseCodeMessage();
              UserConfirm("The access was restricted, because the adapter is connected with the network already."+
                "|de|Der Zugang wurde beschränkt, da der Adapter bereits mit dem Netzwerk verbunden ist."+
                "|fr|L'accès a été limité parce que l'adaptateur est déjà connecté au réseau."+
                "|es|El acceso ha sido restringido porque el adaptador ya está conectado a la red."+
                "|it|L'accesso è stato limitato, poiché l'adattatore è già connesso alla rete."+
                "|jp|アダプターがネットワークにすでに接続されているため、アクセスは制限されました。");
            }
            else
            {
              UserConfirmComError("Failed with error:"+
                "|de|Ausfall mit Fehler:"+
                "|fr|Echec avec erreur :"+
                "|es|Fallo con error:"+
                "|it|Non riuscito con errore:"+
                "|jp|エラーにより失敗しました：");
            }
          }
          else
          {
            //Reset Edit flags of written objects
            for (enumTLO tlo = enumTLO.var_join_key_1; tlo <= enumTLO.var_join_countries_22; tlo++)
            {
              CAttrVarValueUInt4Password attr = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(tlo)) as CAttrVarValueUInt4Password;
              attr.ResetEditFlags();
            }
            UserConfirm("Join values written to device."+
              "|de|Die Verbindungswerte wurden zum Gerät geschrieben."+
              "|fr|Valeurs de jonction écrites dans l'appareil."+
              "|es|Los valores de conexión se han escrito en el equipo."+
              "|it|I valori di connessione sono stati scritti nel dispositivo."+
              "|jp|接続値はデバイスに書き込まれました。");
          }
          RunNewState(enumMethodState.enMsFinal);
          break;

        /////////////////////////
        // Request Active advertising
        /////////////////////////
        case enumMethodState.enMsRequestActiveAdvertisingStart:
          {
            CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_join_status));
            ushort uiJoinStatus = ((Types.IAttrValueBitEnum2)value).GetValue();
            // Allowed only when the join status has the normal-operation-commencing bit set.
            if ((uiJoinStatus & _db.GetValue(enumTLO.en_join_state_Normal_Operation_Commencing)) == 0)
            {
              UserConfirm("Execution of this method at the moment not allowed. Join Device first."+
                "|de|Die Verwendung dieser Methode ist derzeit nicht zulässig. Verbinden Sie das Gerät zuerst mit dem Netzwerk."+
                "|fr|L'exécution de cette méthode n'est pas autorisée à ce stade. D'abord joindre l'appareil."+
                "|es|En estos momento no es posible ejecutar este método. Antes es necesario conectarse al equipo."+
                "|it|Al momento l'uso di questo metodo non è consentito. Il dispositivo deve essere prima collegato alla rete."+
                "|jp|目下のこのメソッドの実行は許されていません。 最初にデバイスに接続してください。");
              RunNewState(enumMethodState.enMsFinal);
            }
            else
            {
              ChangeState(enumMethodState.enMsRequestActiveAdvertisingWaitResponse);
              // The local shed time is copied into the device variable, which is then written to
              // the device.
              value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_advertising_shed_time_local));
              long ulShedTime = 0;
              ((CAttrVarValueTimeValue4)value).GetValueParts(out ulShedTime);
              value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_advertising_shed_time));
              ((CAttrVarValueTimeValue4)value).SetValueParts(ulShedTime);
              AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_advertising_shed_time), null, true);
            }
          }
          break;

        case enumMethodState.enMsRequestActiveAdvertisingWaitResponse:
          if(!_bComSuccess)
          {
            UserConfirmComError("Failed with error:"+
              "|de|Ausfall mit Fehler:"+
              "|fr|Echec avec erreur :"+
              "|es|Fallo con error:"+
              "|it|Non riuscito con errore:"+
              "|jp|エラーにより失敗しました：");
          }
          else
          {
            UserConfirm("Active advertising request started."+
              "|de|Anforderung einer aktiven Verbindungsaufforderung wurde gestartet."+
              "|fr|Demande de publicité active démarrée."+
              "|es|Se ha iniciado una búsqueda de avisos activa."+
              "|it|Avviata richiesta per avviso di connessione attiva"+
              "|jp|アクティブ通知要求が始まりました。");
          }
          RunNewState(enumMethodState.enMsFinal);
          break;

        /////////////////////////
        // Reset Temp min/max
        /////////////////////////
        case enumMethodState.enMsResetTempMinMaxStart:
          // UserMessage shows OK and Cancel; only OK writes the value 3 to the reset variable.
          if (UserMessage("Execute min/max temperature reset?"+
            "|de|Soll die Mindest-/Maximaltemperatur zurückgesetzt werden?"+
            "|fr|Exécuter l'initialisation de la température min/max ?"+
            "|es|¿Restablecer la temperatura máx./mín.?"+
            "|it|Ripristinare la temperatura min/max?"+
            "|jp|最小/ 最大温度リセットを実行しますか。"))
          {
            ChangeState(enumMethodState.enMsResetTempMinMaxWaitResponse);
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_temp_min_max), (byte)(3), true);
          }
          else
          {
            UserConfirm("No action taken"+
              "|de|Es wurde keine Maßnahme ergriffen."+
              "|fr|Aucune action prise"+
              "|es|No se ha llevado a cabo ninguna acción"+
              "|it|Non è stata eseguita alcuna operazione"+
              "|jp|処置が取られませんでした。");
            RunNewState(enumMethodState.enMsFinal);
          }
          break;

        case enumMethodState.enMsResetTempMinMaxWaitResponse:
          if(!_bComSuccess)
          {
            UserConfirmComError("Failed with error:"+
              "|de|Ausfall mit Fehler:"+
              "|fr|Echec avec erreur :"+
              "|es|Fallo con error:"+
              "|it|Non riuscito con errore:"+
              "|jp|エラーにより失敗しました：");
          }
          else
          {
            UserConfirm("Min/max temperature reset executed."+
              "|de|Mindest-/Maximaltemperatur wurde zurückgesetzt."+
              "|fr|Initialisation de la température min/max exécutée."+
              "|es|Temperatura máx./mín. restablecida."+
              "|it|È stata reimpostata la temperatura min/max."+
              "|jp|最小 / 最大温度リセットが実行されました。");
          }
          RunNewState(CMethod.enumMethodState.enMsFinal);
          break;

        /////////////////////////
        // Burst Edit Written
        /////////////////////////
        case enumMethodState.enMsBurstEditWrittenStart:
          // Clears the edit flags, offline and online, of all five burst slots with eight variable
          // entries each, and of both event slots with four device-index entries and 17
          // pending-event entries. Nothing is sent to the device.
          for (int i = 0; i < 5; i++)
          {
            ResetEditFlags(enumTLO.var_burst_mode_control_code_edit, i);
            ResetEditFlags(enumTLO.var_burst_sub_device_index_edit, i);
            ResetEditFlags(enumTLO.var_burst_period_edit, i);
            ResetEditFlags(enumTLO.var_burst_max_period_edit, i);
            ResetEditFlags(enumTLO.var_burst_trigger_mode, i);
            ResetEditFlags(enumTLO.var_maximum_number_of_burst_variables, i);
            ResetEditFlags(enumTLO.var_maximum_burst_message_size, i);
            ResetEditFlags(enumTLO.var_burst_mode_variables_valid_unit_code, i);
            ResetEditFlags(enumTLO.var_burst_extended_command_number_edit, i);
            for (int j = 0; j < 8; j++)
            {
              ResetEditFlags(enumTLO.var_burst_variable_buffer_variable_code, j, i);
              ResetEditFlags(enumTLO.var_burst_variable_buffer_unit_code, j, i);
            }
          }
          for (int i = 0; i < 2; i++)
          {
            ResetEditFlags(enumTLO.var_event_notification_control_code_edit, i);
            ResetEditFlags(enumTLO.var_event_sub_device_index_edit, i);
            ResetEditFlags(enumTLO.var_event_mask_device_status, i);
            ResetEditFlags(enumTLO.var_event_notification_retry_time_edit, i);
            ResetEditFlags(enumTLO.var_event_mask_event_confirmation_required, i);
            ResetEditFlags(enumTLO.var_event_suppress_reports_while_ack, i);
            ResetEditFlags(enumTLO.var_event_mask_more_status_available, i);
            ResetEditFlags(enumTLO.var_event_mask_configuration_changed, i);
            ResetEditFlags(enumTLO.var_event_status_update_period, i);
            ResetEditFlags(enumTLO.var_event_mask_device_operating_mode_edit, i);
            ResetEditFlags(enumTLO.var_event_notification_retry_count_edit, i);
            ResetEditFlags(enumTLO.var_event_notification_holdoff_time, i);
            ResetEditFlags(enumTLO.var_event_device_index_sub_device_index, 0, i);
            ResetEditFlags(enumTLO.var_event_device_index_sub_device_index, 1, i);
            ResetEditFlags(enumTLO.var_event_device_index_sub_device_index, 2, i);
            ResetEditFlags(enumTLO.var_event_device_index_sub_device_index, 3, i);
            for (int j = 0; j < 17; j++)
            {
              ResetEditFlags(enumTLO.var_pending_event_buffer_event_id, j, i);
            }
          }
          RunNewState(enumMethodState.enMsFinal);
          break;

        /////////////////////////
        // Refresh Live List
        /////////////////////////
        case enumMethodState.enMsRefreshLiveListStart:
          // Reads the number of detected devices, then reads each sub-device's short tag one at a
          // time, and finally builds the device list XML.
          _Progress.Start("Wait until device list is read..."+
            "|de|Bitte warten Sie, bis die Geräteliste gelesen wurde..."+
            "|fr|Attendre que la liste d'appareils soit lue..."+
            "|es|Espere hasta que se haya leído toda la lista de equipos..."+
            "|it|Attendi la lettura dell'elenco dei dispositivi..."+
            "|jp|デバイスリストが読みこまれるまでお待ちください…。");
          ChangeState(CMethod.enumMethodState.enMsRefreshLiveListNbrSubDevs);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_number_of_devices_detected), null, false);
          break;

        case enumMethodState.enMsRefreshLiveListNbrSubDevs:
          // A failed read or a count of 0 goes straight to the report, which ends the method.
          if (!_bComSuccess)
          {
            ReportAddressControlLiveList(0);
            break;
          }
          CAttrVarValue valueNbrOfDevs = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_number_of_devices_detected));
          int iNumberOfDevicesDetected = ((Types.IAttrValueUnsignedInteger2)valueNbrOfDevs).GetValue();
          if (iNumberOfDevicesDetected == 0)
          {
            ReportAddressControlLiveList(0);
            break;
          }
          // One progress step for the count read, plus one for each device.
          _Progress.RangeStart(0, 100, iNumberOfDevicesDetected + 1);
          _Progress.RangeStep();
          _iCounter = 1;
          ChangeState(CMethod.enumMethodState.enMsRefreshLiveListReadSubDev);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_short_tag, _iCounter), null, false);
          break;

        case enumMethodState.enMsRefreshLiveListReadSubDev:
          _Progress.RangeStep();
          if (!_bComSuccess)
          {
            ReportAddressControlLiveList(_iCounter);
            break;
          }
          CAttrVarValue valueNbrOfDevs2 = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_number_of_devices_detected));
          int iNumberOfDevicesDetected2 = ((Types.IAttrValueUnsignedInteger2)valueNbrOfDevs2).GetValue();
          // Example with three devices: tags 1, 2 and 3 are read. After the third completes,
          // _iCounter becomes 4, which is greater than 3, and the report is built. The count is
          // read again from the database each time.
          if (++_iCounter > iNumberOfDevicesDetected2)
          {
            ReportAddressControlLiveList(_iCounter);
            break;
          };
          ChangeState(CMethod.enumMethodState.enMsRefreshLiveListReadSubDev);
          AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_sub_device_short_tag, _iCounter), null, false);
          break;

        //////////////////////////////
        // Copy Burst to Online
        //////////////////////////////
        case enumMethodState.enMsCopyBurstPeriodStart:
          // For continuous trigger mode, the maximum period edit is set to the same value as the
          // period edit. Then the period attribute itself is set, and the stored set-value
          // callback is passed along.
          byte y = System.Convert.ToByte(_db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_burst_trigger_mode, _iCounter)).GetValueAnyType()); 
          if (y == _db.GetValue(enumTLO.en_trigger_mode_continuous))
          {
            CAttrVarValue max_UMT = (_db.GetAttrVarValue(_Attr.OnOffline, _db.GetTLOId(enumTLO.var_burst_max_period_edit, _iCounter)));
            max_UMT.SetValue(_oDeviceValue, null);
          }
          ((CAttrVarValue)_Attr).SetValue(_oDeviceValue, (Types.tSetValueCallBack)_CallBackOnFin);
          RunNewState(CMethod.enumMethodState.enMsFinal);
          break;

        /////////////////////////
        // Method execution terminates
        /////////////////////////
        case enumMethodState.enMsFinal:
          // The callback runs while the state is still enMsFinal, so a new start issued from
          // inside it is refused. Idle is restored only afterwards.
          FinalCallBack(_CallBackOnFin, _eMethodExecStatus, _Attr);
          _db.MethodActivate(false);
          ChangeState(enumMethodState.enMsIdle);
          break;

        case enumMethodState.enMsIdle:
          break;
      }
    }
    /// <summary>
    /// Reports the end of a request. Method callbacks receive the status. Set-value callbacks
    /// receive the attribute with rebuilt flags: manual finish set, communication pending cleared,
    /// and communication failed set only for meXabort, so meXfail counts as not failed. Exceptions
    /// from both are caught. A waiting blocker callback then receives meXsuccess and is cleared
    /// even if it throws, though its exception is not caught.
    /// </summary>
    private void FinalCallBack(object callBack, Types.eMethodExecStatus stat, CAttr attr)
    {
      if (callBack != null)
      {
        if (callBack is Types.tMethodExecCallBack)
        {
          Types.tMethodExecCallBack method = (Types.tMethodExecCallBack)callBack;
          try
          {
            method(stat);
          }
          catch (System.Exception)
          {
          }
        }
        else if (callBack is Types.tSetValueCallBack)
        {
          Types.tSetValueCallBack value = (Types.tSetValueCallBack)callBack;

          Types.tAttributeFlags atFlagsNotUsed;
          Types.tParamFlags enFlags;
          attr.GetFlags(out atFlagsNotUsed, out enFlags);
          enFlags |= Types.tParamFlags.pfManualFinishMask;
          enFlags &= ~Types.tParamFlags.pfCommunicationPending;
          if (stat != Types.eMethodExecStatus.meXabort)
          {
            enFlags &= ~Types.tParamFlags.pfCommunicationFailed;
          }
          else
          {
            enFlags |= Types.tParamFlags.pfCommunicationFailed;
          }
          try
          {
            value((Types.IAttributeValueBase)attr, enFlags, attr.AttrId, attr.OnOffline);
          }
          catch (System.Exception)
          {
          }
        }
      }
      if(_callBackMethodBlocker != null)
      {
        try
        {
          _callBackMethodBlocker(Types.eMethodExecStatus.meXsuccess);
        }
        finally
        {
          _callBackMethodBlocker = null;
        }
      }
    }
    /// <summary>
    /// Applies a transition only when it is listed for the current state. Any other request,
    /// including one from a current state not listed here, sets enMsFinal instead. For example,
    /// from enMsWriteBurstsWaitCmd102 only enMsFinal and enMsWriteBurstsWaitCmd108 are accepted.
    /// </summary>
    private void ChangeState(enumMethodState newState)
    {
      bool bAccepted = false;
      switch (_enState)
      {
        // From idle, any start state and enMsFinal are accepted; the refusals in
        // StartMethodExecution end this way without other work.
        case enumMethodState.enMsIdle:
          switch (newState)
          {
            case enumMethodState.enMsSetCountryCodeStart:
            case enumMethodState.enMsDontWriteToDevice:
            case enumMethodState.enMsWriteOfflineBurst0Start:
            case enumMethodState.enMsWriteOfflineBurst1Start:
            case enumMethodState.enMsWriteOfflineBurst2Start:
            case enumMethodState.enMsWriteOfflineBurst3Start:
            case enumMethodState.enMsWriteOfflineBurst4Start:
            case enumMethodState.enMsWriteBurst0Start:
            case enumMethodState.enMsWriteBurst1Start:
            case enumMethodState.enMsWriteBurst2Start:
            case enumMethodState.enMsWriteBurst3Start:
            case enumMethodState.enMsWriteBurst4Start:
            case enumMethodState.enMsWriteOfflineEvent0Start:
            case enumMethodState.enMsWriteOfflineEvent1Start:
            case enumMethodState.enMsWriteEvent0Start:
            case enumMethodState.enMsWriteEvent1Start:
            case enumMethodState.enMsSelfTestStart:
            case enumMethodState.enMsDeviceResetStart:
            case enumMethodState.enMsJoinNetworkStart:
            case enumMethodState.enMsRequestActiveAdvertisingStart:
            case enumMethodState.enMsResetTempMinMaxStart:
            case enumMethodState.enMsBurstEditWrittenStart:
            case enumMethodState.enMsRefreshLiveListStart:
            case enumMethodState.enMsCopyBurstPeriodStart:
            case enumMethodState.enMsFinal:
              bAccepted = true;
              break;
          }
          break;

        case enumMethodState.enMsSetCountryCodeStart:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsDontWriteToDevice:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsWriteOfflineBurst0Start:
        case enumMethodState.enMsWriteOfflineBurst1Start:
        case enumMethodState.enMsWriteOfflineBurst2Start:
        case enumMethodState.enMsWriteOfflineBurst3Start:
        case enumMethodState.enMsWriteOfflineBurst4Start:
        case enumMethodState.enMsWriteBurst0Start:
        case enumMethodState.enMsWriteBurst1Start:
        case enumMethodState.enMsWriteBurst2Start:
        case enumMethodState.enMsWriteBurst3Start:
        case enumMethodState.enMsWriteBurst4Start:
          bAccepted = (newState == enumMethodState.enMsWriteBurstIndex);
          break;

        case enumMethodState.enMsWriteBurstIndex:
          bAccepted = (newState == enumMethodState.enMsWriteBurstsWaitOff);
          break;

        case enumMethodState.enMsWriteBurstsWaitOff:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteBurstsWaitCmd102);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd102:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteBurstsWaitCmd108);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd108:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteBurstsWaitCmd107);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd107:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteBurstsWaitCmd103);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd103:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteBurstsWaitCmd109);
          break;

        case enumMethodState.enMsWriteBurstsWaitCmd109:
          bAccepted =
            (newState == enumMethodState.enMsFinal);
          break;
        case enumMethodState.enMsWriteOfflineEvent0Start:
        case enumMethodState.enMsWriteOfflineEvent1Start:
        case enumMethodState.enMsWriteEvent0Start:
        case enumMethodState.enMsWriteEvent1Start:
          bAccepted = (newState == enumMethodState.enMsWriteEventIndex);
          break;

        case enumMethodState.enMsWriteEventIndex:
          bAccepted = (newState == enumMethodState.enMsWriteEventsWaitOff);
          break;

        case enumMethodState.enMsWriteEventsWaitOff:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteEventsWaitCmd102);
          break;

        case enumMethodState.enMsWriteEventsWaitCmd102:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteEventsWaitCmd116);
          break;

        case enumMethodState.enMsWriteEventsWaitCmd116:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteEventsWaitCmd117);
          break;

        case enumMethodState.enMsWriteEventsWaitCmd117:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsWriteEventsWaitCmd118);
          break;

        case enumMethodState.enMsWriteEventsWaitCmd118:
          bAccepted =
            (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsSelfTestStart:
          bAccepted = (newState == enumMethodState.enMsSelfTestWaitResponse);
          break;

        case enumMethodState.enMsSelfTestWaitResponse:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsDeviceResetStart:
          if (
            (newState == enumMethodState.enMsDeviceResetWaitJoinStatus) ||
            (newState == enumMethodState.enMsFinal)
            )
          {
            bAccepted = true;
          }
          break;

        case enumMethodState.enMsDeviceResetWaitJoinStatus:
          switch (newState)
          {
            case enumMethodState.enMsDeviceResetWaitResponse:
            case enumMethodState.enMsDeviceResetFin:
              bAccepted = true;
              break;
          }
          break;

        case enumMethodState.enMsDeviceResetWaitResponse:
          switch (newState)
          {
            case enumMethodState.enMsDeviceResetWaitDuration:
            case enumMethodState.enMsDeviceResetFin:
              bAccepted = true;
              break;
          }
          break;

        // Staying in WaitDuration is allowed, so each timer tick can set the same state again.
        case enumMethodState.enMsDeviceResetWaitDuration:
          switch (newState)
          {
            case enumMethodState.enMsDeviceResetWaitDuration:
            case enumMethodState.enMsDeviceResetFin:
              bAccepted = true;
              break;
          }
          break;

        case enumMethodState.enMsDeviceResetFin:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsJoinNetworkStart:
          bAccepted =
            (newState == enumMethodState.enMsJoinNetworkWaitIdWritten) ||
            (newState == enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus) ||
            (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsJoinNetworkWaitKeyWrittenStatus:
          bAccepted =
            (newState == enumMethodState.enMsJoinNetworkWaitIdWritten) ||
            (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsJoinNetworkWaitIdWritten:
          bAccepted =
            (newState == enumMethodState.enMsJoinNetworkWaitResponse) ||
            (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsJoinNetworkWaitResponse:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsRequestActiveAdvertisingStart:
          bAccepted =
            (newState == enumMethodState.enMsRequestActiveAdvertisingWaitResponse) ||
            (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsRequestActiveAdvertisingWaitResponse:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsResetTempMinMaxStart:
          bAccepted =
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsResetTempMinMaxWaitResponse);
          break;

        case enumMethodState.enMsResetTempMinMaxWaitResponse:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsBurstEditWrittenStart:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        case enumMethodState.enMsRefreshLiveListStart:
          bAccepted = (newState == enumMethodState.enMsRefreshLiveListNbrSubDevs);
          break;

        case enumMethodState.enMsRefreshLiveListNbrSubDevs:
        case enumMethodState.enMsRefreshLiveListReadSubDev:
          bAccepted = 
            (newState == enumMethodState.enMsFinal) ||
            (newState == enumMethodState.enMsRefreshLiveListReadSubDev);
          break;

        case enumMethodState.enMsCopyBurstPeriodStart:
          bAccepted = (newState == enumMethodState.enMsFinal);
          break;

        // From enMsFinal only idle is accepted. A start requested while ending falls back to final
        // again.
        case enumMethodState.enMsFinal:
          bAccepted = (newState == enumMethodState.enMsIdle);
          break;
      }
      // A rejected transition still leads to the end: the next ExecuteState, whether called
      // directly or from a transaction, runs enMsFinal.
      if (bAccepted)
      {
        _enState = newState;
      }
      else
      {
        _enState = enumMethodState.enMsFinal;
      }
    }

    /// <summary>
    /// If a write or a read transaction has finished, this method will be executed 
    /// </summary>
    private void OnTransaction(Types.IAttributeValueBase value, Types.tParamFlags enFlags, int iAttributeId, Types.eOnOfflineIdx onOffline)
    {
      // Success is judged only by the communication-failed flag. The response code comes from the
      // attribute's LastResponseCode when the id maps to a TLO and the attribute is found;
      // otherwise it is 0.
      _bComSuccess = ((enFlags & Types.tParamFlags.pfCommunicationFailed) == 0);

      CAttr attr = null;
      if (CDataBase.AttrId2TloId(iAttributeId) != 0)
      {
        attr = _db.GetAttrUnsafe(iAttributeId, onOffline);
      }
      if (attr != null)
      {
        _byResponseCode = ((CAttrVarValue)attr).LastResponseCode;
      }
      else
      {
        _byResponseCode = 0;
      }

      ExecuteState();
    }

    /// <summary>
    /// This method is executed, when the _waitTimer runs off
    /// </summary>
    private void OnTimerExpired(object sender)
    {
      // Each tick runs the current state, which is the reset countdown while the timer exists.
      ExecuteState();
    }

    /// <summary>
    /// Each tick steps the progress display and counts both counters down by one.
    /// </summary>
    private void OnScanActiveTimerExpired(object sender)
    {
      _Progress.RangeStep();
      _iCounter--;
      _iCounter2--;
    }

    /// <summary>
    /// Returns true and ends the method only after a communication error, and only when user
    /// interaction is off or the user answers yes. Otherwise it returns false and lets the caller
    /// go on.
    /// </summary>
    private bool UserQueryScanAbort()
    {
      bool bRetValue = false;
      if (!_bComSuccess)
      {
        if (!_bUserInteraction ||
            UserQuery(MergeLangs(
              "A communication error occured. Do you want to abort the method? Error:"+
              "|de|Es hat sich ein Kommunikationsfehler ereignet. Möchten Sie die Methode abbrechen? Fehler: "+
              "|fr|Une erreur de communication est survenue. Voulez-vous interrompre cette méthode ? Erreur : "+
              "|es|Ha ocurrido un error de comunicación. ¿Desea cancelar el método? Error: "+
              "|it|Si è verificato un errore di comunicazione. Annullare il metodo? Errore: "+
              "|jp|通信エラーが 起こりしました。 あなたはこのメソッドを中断することを望まれますか。 エラー：",
              ComErrorText())))
        {
          _Progress.Stop();
          RunNewState(enumMethodState.enMsFinal);
          bRetValue = true;
        }
      }
      return (bRetValue);
    }

    /// <summary>
    /// Warning box with OK and Cancel, Cancel as default; returns true only for OK.
    /// </summary>
    private bool UserExclamation(string sMsg)
    {
      return (MessageBox(sMsg, enumSDKMessageBoxTypes.sdkMbWarning, enumSDKMessageBoxButtonGroup.sdkMbgOKCancel, enumSDKMessageBoxButton.sdkMbCancel) == enumSDKMessageBoxButton.sdkMbOK);
    }

    /// <summary>
    /// Information box with OK and Cancel, Cancel as default; returns true only for OK.
    /// </summary>
    private bool UserMessage(string sMsg)
    {
      return (MessageBox(sMsg, enumSDKMessageBoxTypes.sdkMbInformation, enumSDKMessageBoxButtonGroup.sdkMbgOKCancel, enumSDKMessageBoxButton.sdkMbCancel) == enumSDKMessageBoxButton.sdkMbOK);
    }

    /// <summary>
    /// Appends the localized error text, which names the response code when there is one.
    /// </summary>
    private void UserConfirmComError(string sMsg)
    {
      sMsg = MergeLangs(sMsg, ComErrorText());
      MessageBox(sMsg, enumSDKMessageBoxTypes.sdkMbInformation, enumSDKMessageBoxButtonGroup.sdkMbgOK, enumSDKMessageBoxButton.sdkMbOK);
    }

    private void UserConfirm(string sMsg)
    {
      MessageBox(sMsg, enumSDKMessageBoxTypes.sdkMbInformation, enumSDKMessageBoxButtonGroup.sdkMbgOK, enumSDKMessageBoxButton.sdkMbOK);
    }

    /// <summary>
    /// Yes/No question with Yes as default; returns true only for Yes.
    /// </summary>
    private bool UserQuery(string sMsg)
    {
      return (MessageBox(sMsg, enumSDKMessageBoxTypes.sdkMbQuestion, enumSDKMessageBoxButtonGroup.sdkMbgYesNo, enumSDKMessageBoxButton.sdkMbYes) == enumSDKMessageBoxButton.sdkMbYes);
    }

    /// <summary>
    /// Every dialog goes through the SDK user-interaction interface with the module id and the text
    /// resolved for _sLangId. If the call throws, Abort is returned, and every wrapper treats that
    /// as a negative answer.
    /// </summary>
    private enumSDKMessageBoxButton MessageBox(string sMsgText, enumSDKMessageBoxTypes enType,
      enumSDKMessageBoxButtonGroup enButtons, enumSDKMessageBoxButton enDefault)
    {
      enumSDKMessageBoxButton eRet = enumSDKMessageBoxButton.sdkMbAbort;
      try
      {
        eRet = ((ISDKUserInteraction)_db.SDKManager).MessageBox(
        _db.ModuleID, CAttrVarLabel.LangText(sMsgText, _sLangId), enType, enButtons, enDefault);
      }
      catch(System.Exception)
      {
      }

      return(eRet);
    }

    /// <summary>
    /// Each part carries its own language segments, so each is resolved to the current language
    /// before the two are joined.
    /// </summary>
    private string MergeLangs(string sa, string sb)
    {
      return(CAttrVarLabel.LangText(sa, _sLangId) + CAttrVarLabel.LangText(sb, _sLangId));
    }

    /// <summary>
    /// Returns the id of the offline attribute built from the TLO name and attribute type. Returns
    /// 0 when _db is not set or the attribute does not exist.
    /// </summary>
    private int GetAttrId(string sAttrName, short shAttribType)
    {
      int iRetVal = 0;
      if (_db != null)
      {
        CAttr attr = _db.GetAttr(CDataBase.TLOAttrTypeId2AttrId(_db.GetTLOId(sAttrName), shAttribType), Types.eOnOfflineIdx.oeOffline);
        if (attr != null)
        {
          iRetVal = attr.AttrId;
        }
      }
      return (iRetVal);
    }

    /// <summary>
    /// Clears edit flags on both the offline and online copies of the indexed TLO; a missing copy
    /// is skipped.
    /// </summary>
    private void ResetEditFlags(enumTLO tlo, params int[] idx)
    {
      short shTloId = _db.GetTLOId(tlo, idx);
      CAttrVarValue value = _db.GetAttrVarValue(eOnOfflineIdx.oeOffline, shTloId);
      if (value != null)
      {
        value.ResetEditFlags();
      }
      value = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, shTloId);
      if (value != null)
      {
        value.ResetEditFlags();
      }
    }

    ///////////////////////////////////////////////////////////////////////////////
    //
    // Method-Transaction Hadling
    //
    private void AddMethodTransaction(string strTloName, object oValue, bool bWrite)
    {
      AddMethodTransaction(strTloName, oValue, bWrite, true);
    }

    /// <summary>
    /// Queues a read or write transaction on the online copy of the named TLO, using that
    /// attribute's own command. Without the callback, the completion does not re-enter the state
    /// machine, so such a transaction has to be followed by one that has it.
    /// </summary>
    private void AddMethodTransaction(string strTloName, object oValue, bool bWrite, bool bUseCallback)
    {
      CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOnline, _db.GetTLOId(strTloName));
      CCmd cmd = bWrite ? value.GetWriteCmd() : value.GetReadCmd();
      _db.AddMethodTransaction(new CCmdQueueItem(_db, cmd, value, oValue, bUseCallback ? new Types.tSetValueCallBack(OnTransaction) : null));
    }

    /// <summary>
    /// Sets the offline copy directly, without queuing a transaction.
    /// </summary>
    private void SetOfflineValue(string strTloName, object oValue)
    {
      CAttrVarValue value = _db.GetAttrVarValue(Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(strTloName));
      value.ValueSetValue(oValue);
    }

    /// <summary>
    /// Copies a value between two TLO ids according to the source's value type. UInt2, Enum2,
    /// Enum1, BitEnum1, TimeValue4 and Real4 are handled; any other type leaves the destination
    /// unchanged. Time values are copied as raw parts.
    /// </summary>
    private void Copy(short shTloIdSrc, Types.eOnOfflineIdx eOnfSrc, short shTloIdDst, Types.eOnOfflineIdx eOnfDst)
    {
      CAttrVarValue valueSrc = _db.GetAttrVarValue(eOnfSrc, shTloIdSrc);
      if (valueSrc is CAttrVarValueUInt2)
      {
        ushort uiVal = ((CAttrVarValueUInt2)valueSrc).GetValue();
        _db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(uiVal);
      }
      else if (valueSrc is CAttrVarValueEnum2)
      {
        ushort uiVal = ((CAttrVarValueEnum2)valueSrc).GetValue();
        _db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(uiVal);
      }
      else if (valueSrc is CAttrVarValueEnum1)
      {
        byte byVal = ((CAttrVarValueEnum1)valueSrc).GetValue();
        _db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(byVal);
      }
      else if (valueSrc is CAttrVarValueBitEnum1)
      {
        byte byVal = ((Types.IAttrValueUnsignedInteger1)
          (CAttrVarValueBitEnum1)valueSrc).GetValue();
        _db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(byVal);
      }
      else if (valueSrc is CAttrVarValueTimeValue4)
      {
        long ulVal = 0;
        ((CAttrVarValueTimeValue4)valueSrc).GetValueParts(out ulVal);
        ((CAttrVarValueTimeValue4)_db.GetAttrVarValue(eOnfDst, shTloIdDst)).SetValueParts(ulVal);
      }
      else if (valueSrc is CAttrVarValueReal4)
      {
        float fVal = ((CAttrVarValueReal4)valueSrc).GetValue();
        _db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(fVal);
      }
    }
    /// <summary>
    /// Both overloads copy within the copy, offline or online, that the running attribute's
    /// OnOffline selects.
    /// </summary>
    private void Copy(short shTloIdSrc, short shTloIdDst)
    {
      Copy(shTloIdSrc, _Attr.OnOffline, shTloIdDst, _Attr.OnOffline);
    }

    private void Copy(enumTLO eSrc, enumTLO eDst, params int[] index)
    {
      Copy(_db.GetTLOId(eSrc, index), _Attr.OnOffline, _db.GetTLOId(eDst, index), _Attr.OnOffline);
    }

    /// <summary>
    /// depending on _bCopyOffline copies from Src tlo to Dst tlo or from offline Dst tlo to online Dst tlo
    /// </summary>
    private void CopyOE(enumTLO eSrc, enumTLO eDst, params int[] index)
    {
      // In offline-copy mode eSrc is not used, and the destination's offline value is copied to
      // its online value.
      if (_bCopyOffline)
      {
        Copy(_db.GetTLOId(eDst, index), Types.eOnOfflineIdx.oeOffline, _db.GetTLOId(eDst, index), Types.eOnOfflineIdx.oeOnline);
      }
      else
      {
        Copy(_db.GetTLOId(eSrc, index), _Attr.OnOffline, _db.GetTLOId(eDst, index), _Attr.OnOffline);
      }
    }

    /// <summary>
    /// Example: response code 16 gives the localized response-code sentence followed by 16. Codes 0
    /// and 0x81 keep the generic communication error text.
    /// </summary>
    private string ComErrorText()
    {
      string sMsg = "communication error"+
        "|de| Kommunikationsfehler"+
        "|fr| erreur de communication"+
        "|es|error en la comunicación"+
        "|it| errore di comunicazione:"+
        "|jp| 通信エラー";

      if ((_byResponseCode != 0) && (_byResponseCode != 0x81))
      {
        sMsg = MergeLangs("command replied with response code:"+
          "|de| Befehl hat mit folgendem Antwortcode geantwortet: "+
          "|fr| commande répondue avec code de réponse : "+
          "|es| El comando ha respondido con un código de respuesta: "+
          "|it| il comando ha risposto con il seguente codice: "+
          "|jp| コマンドがレスポンス コードで答えました：", _byResponseCode.ToString());
      }
      return (sMsg);
    }

    /// <summary>
    /// Shows the given error and the firmware recovery note, closes the progress display and ends
    /// the method.
    /// </summary>
    private void FlashFailed(string sErrorMessage)
    {
      UserConfirm(sErrorMessage);
      UserConfirm("Software update failed. Old firmware was recovered."+
        "|de|Software-Aktualisierung ist fehlgeschlagen. Die alte Firmware wurde wiederhergestellt."+
        "|fr|Echec de la mise à jour du logiciel. L'ancien firmware a été restauré."+
        "|es|La actualización de software ha fallado. Se ha restituido el firmware anterior."+
        "|it|Aggiornamento del software non riuscito. È stato ripristinato il vecchio firmware."+
        "|jp|ソフトウェアのアップデートが失敗しました。 古いファームウェアがリカバリーされました。");
      _Progress.Stop();
      RunNewState(enumMethodState.enMsFinal);
    }

    /// <summary>
    /// Builds a Devices XML document with one Device element for each detected sub-device, numbered
    /// from 1, from values already read into the database. It stores the document as text in the
    /// offline DeviceAddressData variable and ends the method.
    /// </summary>
    private void ReportAddressControlLiveList(int iNbrSubDevices)
    {
      XmlDocument xmlDoc = null;
      XmlElement xmlRootElement = null;
      XmlElement xmlChildElement = null;

      xmlDoc = new XmlDocument();
      xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "", ""));
      xmlRootElement = xmlDoc.CreateElement(_cstrELEMENT_DEVICES);
      xmlDoc.AppendChild(xmlRootElement);

      CAttrVarValue valueDevsDetected = _db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_number_of_devices_detected));
      int iNumberOfDevicesDetected = ((Types.IAttrValueUnsignedInteger2)valueDevsDetected).GetValue();

      // The configuration file is opened only once, and only when at least one device is present.
      if ((iNumberOfDevicesDetected > 0) && (_IniFileDataBase == null))
      {
        _IniFileDataBase = new IniFile.CIniFileDataBase(_db.SDKManager.DDInformation.DataPath + System.IO.Path.DirectorySeparatorChar + "SWA50EHV01config.ini");
      }
      for (int i = 1; i <= iNumberOfDevicesDetected; i++)
      {
        xmlChildElement = xmlDoc.CreateElement(_cstrELEMENT_DEVICE);
        xmlChildElement.SetAttribute(_cstrATTR_ID, i.ToString());
        uint uiManufacturerId = ((Types.IAttrValueUnsignedInteger2)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_manufacturer_id, i))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_MANUFACTURERID, uiManufacturerId.ToString());
        xmlChildElement.SetAttribute(_cstrATTR_MANUFACTURER, _IniFileDataBase.Name(uiManufacturerId));
        uint uiDeviceId = ((Types.IAttrValueUnsignedInteger2)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_device_type_code, i))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_DEVICEID, uiDeviceId.ToString());
        // The device description from the configuration lookup goes into the device attribute.
        IniFile.CIniFileDeviceType fdtDevice = new IniFile.CIniFileDeviceType(_IniFileDataBase.DeviceData(uiManufacturerId, uiDeviceId));
        if (fdtDevice != null)
        {
          xmlChildElement.SetAttribute(_cstrATTR_DEVICE, fdtDevice.Description);
        }
        string strTag = ((Types.IAttrValueAsciiString)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_short_tag, i))).GetValueString().Trim();
        xmlChildElement.SetAttribute(_cstrATTR_TAG, strTag);
        int iAddress = ((Types.IAttrValueUnsignedInteger1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_polling_address, i))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_ADDRESS, iAddress.ToString());
        byte byIOCardInfo = ((Types.IAttrValueUnsignedInteger1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_io_card, i))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_IOCARD, byIOCardInfo.ToString());
        byte byChannel = ((Types.IAttrValueUnsignedInteger1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_slot_number, i))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_CHANNEL, byChannel.ToString());
        byte byCommandRev = ((Types.IAttrValueUnsignedInteger1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_sub_device_command_definition, i))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_COMMANDREVISION, byCommandRev.ToString());
        // The preamble count comes from a single variable without an index, so every device
        // element gets the same value.
        byte byPreambles = ((Types.IAttrValueUnsignedInteger1)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_number_of_preambles))).GetValue();
        xmlChildElement.SetAttribute(_cstrATTR_PREAMBLE, byPreambles.ToString());
        // Example: device type code 0x1234 and long tag 0xABCDEF give the bytes 12 34 AB CD EF.
        byte[] bLongAddress = new byte[_ciLongAddressLen];
        int j = 0;
        bLongAddress[j++] = (byte)((uiDeviceId >> 8) & 0xFF);
        bLongAddress[j++] = (byte)(uiDeviceId & 0xFF);
        uint uiTag = ((Types.IAttrValueUnsignedInteger3)_db.GetAttrVarValue(eOnOfflineIdx.oeOnline, _db.GetTLOId(enumTLO.var_long_tag, i))).GetValue();
        bLongAddress[j++] = (byte)((uiTag >> 16) & 0xFF);
        bLongAddress[j++] = (byte)((uiTag >> 8) & 0xFF);
        bLongAddress[j++] = (byte)(uiTag & 0xFF);
        xmlChildElement.SetAttribute(_cstrATTR_LONGADDRESS, CAttrVarValue.ConvertByteArrayToString(bLongAddress));
        xmlRootElement.AppendChild(xmlChildElement);
      }
      // The XML is written with SetValue on the offline copy only; no transaction is queued.
      CAttrVarValue valueDevInfo = _db.GetAttrVarValue(eOnOfflineIdx.oeOffline, _db.GetTLOId(enumTLO.DeviceAddressData));

      valueDevInfo.SetValue(xmlDoc.InnerXml, null);

      _Progress.Stop();
      RunNewState(enumMethodState.enMsFinal);
    }

    /// <summary>
    /// Stops further ticks before disposing, and the disposal runs even if Change throws. The field
    /// is then cleared, so a later call does nothing.
    /// </summary>
    private void StopTimer()
    {
      if (_waitTimer != null)
      {
        try
        {
          _waitTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }
        finally
        {
           _waitTimer.Dispose();
        }
        _waitTimer = null;
      }
    }

    /// <summary>
    /// Unterdrückt die vom SDK automatisch angezeigte Meldung des Response Codes
    /// weil der Response Code bereits im DD-Pfad =1= interpretiert wird;
    /// </summary>
    private void SuppressResponseCodeMessage()
    {
      // Called right before this class shows its own message for the same response code.
      _db.CurrentResponseCodeMessage = null; //damit wird die SDK "interne" Meldung unterdrückt
    }

    #region IMPLEMENTATION of ISDKAsyncStatus
    /// <summary>
    /// These ISDKAsyncStatus members serve the object passed to ExecuteMenuObject. Every getter
    /// returns null and every setter discards its value, and Status always reports finished.
    /// </summary>
    public object WorkerData
    {
      get { return (null); }
      set { }
    }

    public object Result
    {
      get { return (null); }
      set { }
    }

    public object OwnerData
    {
      get { return (null); }
      set { }
    }

    public string ErrorInformation
    {
      get { return (null); }
      set { }
    }

    public SDKTYPELIBLib.enumSDKAsyncStatus Status
    {
      get { return (SDKTYPELIBLib.enumSDKAsyncStatus.sdkAsyncFinished); }
      set { }
    }
    #endregion

    #region State enumeration
    /// <summary>
    /// Grouped by method. ChangeState lists the allowed transitions between these states; from
    /// idle, only the Start states and enMsFinal can be reached.
    /// </summary>
    private enum enumMethodState
    {
      enMsIdle,
      enMsSetCountryCodeStart,
      enMsDontWriteToDevice,
      enMsWriteOfflineBurst0Start,
      enMsWriteOfflineBurst1Start,
      enMsWriteOfflineBurst2Start,
      enMsWriteOfflineBurst3Start,
      enMsWriteOfflineBurst4Start,
      enMsWriteBurst0Start,
      enMsWriteBurst1Start,
      enMsWriteBurst2Start,
      enMsWriteBurst3Start,
      enMsWriteBurst4Start,
      enMsWriteBurstIndex,
      enMsWriteBurstsWaitOff,
      enMsWriteBurstsWaitCmd102,
      enMsWriteBurstsWaitCmd108,
      enMsWriteBurstsWaitCmd107,
      enMsWriteBurstsWaitCmd103,
      enMsWriteBurstsWaitCmd109,

      enMsWriteOfflineEvent0Start,
      enMsWriteOfflineEvent1Start,
      enMsWriteEvent0Start,
      enMsWriteEvent1Start,
      enMsWriteEventIndex,
      enMsWriteEventsWaitOff,
      enMsWriteEventsWaitCmd102,
      enMsWriteEventsWaitCmd116,
      enMsWriteEventsWaitCmd117,
      enMsWriteEventsWaitCmd118,

      enMsSelfTestStart,
      enMsSelfTestWaitResponse,

      enMsDeviceResetStart,
      enMsDeviceResetWaitJoinStatus,
      enMsDeviceResetWaitResponse,
      enMsDeviceResetWaitDuration,
      enMsDeviceResetFin,

      enMsJoinNetworkStart,
      enMsJoinNetworkWaitKeyWrittenStatus,
      enMsJoinNetworkWaitIdWritten,
      enMsJoinNetworkWaitResponse,

      enMsRequestActiveAdvertisingStart,
      enMsRequestActiveAdvertisingWaitResponse,

      enMsResetTempMinMaxStart,
      enMsResetTempMinMaxWaitResponse,

      enMsBurstEditWrittenStart,

      enMsRefreshLiveListStart,
      enMsRefreshLiveListNbrSubDevs,
      enMsRefreshLiveListReadSubDev,

      enMsCopyBurstPeriodStart,

      enMsFinal
    };
    #endregion
  }
}
