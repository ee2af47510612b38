/*
 * Keeps every display text of the tool in both languages. Public string constants serve as
 * ready-made messages, and an instance built by the internal constructor fills a Hashtable that
 * maps each enumTLO key to a CLabelItem. Each item carries a label plus either a help text or an
 * option code. Callers read entries through GetLabel, GetHelpLabel and GetValue, which do not
 * throw on a missing key and return a "#name#" placeholder or int.MinValue instead. Both languages
 * stay joined in one string, and the half to show is picked by the caller.
 */
using System;
using System.Collections;

namespace DeviceDriver
{
    /// <summary>
    /// Holds every display text of the tool. The public constants are message texts, and the
    /// private table maps each enumTLO key to its label, optional help text and optional option
    /// code. Every text uses the form "English|jp|Japanese", so new texts must keep exactly one
    /// "|jp|" separator.
    /// </summary>
    public class CLabel
    {
        #region String labels used in communication manager

        #region Progressbar

        /// <summary>
        /// Short progress text with no placeholder and no trailing colon, so either half can be
        /// shown as it stands. Because these are public const fields, the compiler copies their
        /// value into every assembly that uses them. A changed text only reaches such an assembly
        /// after that assembly is rebuilt.
        /// </summary>
        public const string _cstrProgressUpload = "Upload|jp|アップロード";
        /// <summary>
        /// Same layout as the upload text above. Splitting on the "|jp|" separator yields exactly
        /// two parts: "Download" for English and the Japanese word for the other half.
        /// </summary>
        public const string _cstrProgressDownload = "Download|jp|ダウンロード";

        #endregion

        #region Upload DeviceParameter

        /// <summary>
        /// Full-sentence message with no placeholder, so it can be shown without string.Format. It
        /// describes parameters read from the device. The download text below uses the same
        /// sentence with the opposite direction, so a change in wording belongs in both constants
        /// to keep the pair alike.
        /// </summary>
        public const string _cstrUploadFailed = "Not all parameters where transferred from the device due to communication problems. Check Connection to device and retry|jp|通信問題が原因で、全てのパラメーターがデバイスから送られたわけではありません。 デバイスへの接続を確認し、再試行してください。";

        #endregion

        #region Download DeviceParameter

        /// <summary>
        /// Twin of the upload failure text. Only "to the device" replaces "from the device", and
        /// the Japanese halves differ in the same single particle. Neither text has braces, so
        /// passing it through string.Format would return it unchanged.
        /// </summary>
        public const string _cstrDownloadFailed = "Not all parameters where transferred to the device due to communication problems. Check Connection to device and retry|jp|通信問題が原因で、全てのパラメーターがデバイスに送られたわけではありません。 デバイスへの接続を確認し、再試行してください。";
        /// <summary>
        /// This text ends with a colon and has no placeholder, so the caller appends the count
        /// after it.
        /// </summary>
        public const string _cstrDownloadCommandsFailed = "Download failed! Number of failed commands:|jp|ダウンロードが失敗しました！ 失敗したコマンドの数：";
        /// <summary>
        /// Both halves use {0} for the error count and {1} for the warning count. A translation
        /// must keep both placeholders so string.Format fills either language the same way.
        /// </summary>
        public const string _cstrDownloadCommandsWarningAndFailed = "Download failed! Number of commands with error: {0}. Number of commands with warning: {1}.|jp|ダウンロードが失敗しました！ エラーのあるコマンドの数： {0}   警告のあるコマンドの数： {1}";
        /// <summary>
        /// Only {0} appears here, in both halves, and it stands for the warning count.
        /// string.Format ignores surplus arguments, so a caller may pass more than one value, but
        /// passing none throws FormatException. For example, with 3 warnings the English half reads
        /// "Download succeeded! Number of commands warning 3.".
        /// </summary>
        public const string _cstrDownloadCommandsWarning = "Download succeeded! Number of commands warning {0}.|jp|ダウンロードが成功しました！ 警告のあるコマンドの数：{0}";
        /// <summary>
        /// There are six placeholders, {0} to {5}, in both halves. Removing one or adding a higher
        /// index makes string.Format throw when the caller passes six arguments.
        /// </summary>
        public const string _cstrCommunicationFailMessage = "Command({0}) failed. Response Code {1}, Device Status {2}, Request Data({3}), Reply Data({4}). Description({5}).|jp|コマンド（{0}）が失敗しました。 レスポンスコード {1}、デバイスステータス {2}、リクエストデータ（{3}）、リプライデータ（{4}）、 記述（{5}）。";
        /// <summary>
        /// Ends with a colon in both halves (ASCII in English, full-width in Japanese) and has no
        /// placeholder. The offending parameter is therefore not part of this text, and anything
        /// shown after the colon must be appended to the chosen half.
        /// </summary>
        public const string _cstrDownloadFailRange = "Download not started because of an out of bounds value in parameter:|jp|パラメータの一つの値が境界を超えているために、ダウンロードを始めることができませんでした：";
        /// <summary>
        /// Like the range text, this ends in a colon in both halves and carries no placeholder.
        /// Error details go after it by concatenation rather than through string.Format.
        /// </summary>
        public const string _cstrFailedWithError = "Failed with error:|jp|エラーにより失敗しました：";

        #endregion

        #region Device Service

        #region Selftest

        /// <summary>
        /// Plain status text with no placeholder. The message only says the test has started and
        /// carries no result, so the outcome must be read from the status flags it points to.
        /// </summary>
        public const string _cstrSelfTestStarted = "Self-test started. See status flags for result.|jp|セルフテストが始まりました。 結果を、ステータスフラグから見てください。";

        #endregion

        #region Device Reset

        /// <summary>
        /// Confirmation prompt: both halves end in a question mark. The constants after it cover
        /// the later steps of the same reset: executing, aborting on error, success and finish.
        /// </summary>
        public const string _cstrConfirmReset = "Perform device reset? During reset the connection to the device is lost for some seconds. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|デバイスのリセットを実行しますか？ リセットの間にデバイスへの接続は数秒間切られます。 通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。";

        /// <summary>
        /// Progress text shown while the reset runs. Both halves end with a wait request, and the
        /// Japanese half ends in full-width periods rather than ASCII dots.
        /// </summary>
        public const string _cstrExecuteReset = "Execute Device Reset. Please wait...|jp|デバイスのリセットを実行してください。 お待ちください・・・。";

        /// <summary>
        /// Error-path text for the reset. Its sentence says the process will be aborted, so it
        /// belongs after a failure, not to the confirmation or progress steps.
        /// </summary>
        public const string _cstrAbortingMethod = "An error occured during Device Reset. The process will be aborted.|jp|デバイスのリセットの間にエラーが発生しました。 プロセスは中断されるでしょう。";

        /// <summary>
        /// Success text that still asks the user to wait. It is a step in the middle of the reset
        /// sequence, not the final message; the finish text below closes the sequence.
        /// </summary>
        public const string _cstrResetSucceeded = "Reset succeeded. Please wait...|jp|リセットは成功しました。 お待ちください・・・。";

        /// <summary>
        /// The second sentence repeats the closing warning of the confirmation text word for word
        /// in both languages. An edit to one of them should be mirrored in the other to keep the
        /// two messages consistent.
        /// </summary>
        public const string _cstrResetFinished = "Device reset finished. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|デバイスのリセットは終了しました。 通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。";

        #endregion

        #region Rebuild Instrumentlist

        /// <summary>
        /// Confirmation prompt for rebuilding the instrument list. Besides the short connection
        /// loss, it warns that the Modbus mapping may be impaired, which the plain reset prompt
        /// does not mention.
        /// </summary>
        public const string _cstrConfirmResetInstrumentList = "Perform rebuild of instrument list? Modbus mapping might be impaired. During rebuild the connection to the device will be lost for a few seconds.|jp|デバイスリストの再構築を実行しますか？Modbusマッピングは働かないもしれません。再構築中には、デバイスへの接続は数秒間失われるでしょう。";

        /// <summary>
        /// Progress text ending in a single ellipsis character in both halves. This is a different
        /// character from the three ASCII periods used by several other wait texts, and each text
        /// keeps its own form.
        /// </summary>
        public const string _cstrExecuteResetInstrumentList = "Execute Instrument List Reset. Please wait…|jp|デバイスリストのリセットを実行してください。お待ちください…。";

        /// <summary>
        /// Abort text used when the rebuild itself fails. It only says the process will be aborted
        /// and gives no recovery step.
        /// </summary>
        public const string _cstrAbortResetInstrumentList = "An error occured during Instrument List Reset. The process will be aborted|jp|デバイスリスト リセット中ににエラーが発生しました。プロセスは中断されるでしょう。";

        /// <summary>
        /// Abort text for a later stage than the one above: the list was already reset but could
        /// not be activated, so this text asks for a gateway restart. The two abort texts describe
        /// different points of failure and are not interchangeable.
        /// </summary>
        public const string _cstrAbortResetInstrumentListAfterDeviceReset = "An Error occured during Instrument List Reset. The Instrument List was resettet, but could not be activated. Please restart the Gateway to activate the Instrument List.|jp|デバイスリスト リセット中にエラーが発生しました。デバイスリストはリセットされましたが、活性化させることができませんでした。 デバイスリストを活性化させるためにゲートウェイを再起動させてください。";

        /// <summary>
        /// Success text of the rebuild. Like the reset success text, it ends with a wait request
        /// because further steps follow.
        /// </summary>
        public const string _cstrResetInstrumentListSucceeded = "Reset instrument list succeeded. Please wait...|jp|デバイスリストのリセットが成功しました。 お待ちください・・・。";

        /// <summary>
        /// Generic success text that names no particular method, so it can close any of the
        /// operations in these regions.
        /// </summary>
        public const string _cstrMethodSucceeded = "Method finished with success.|jp|メソッドが成功裏に終わりました。";

        #endregion

        #region Activate Shadow Instrumentlist

        /// <summary>
        /// Confirmation prompt ending in a question mark in both halves. It warns that applying the
        /// list takes time and flushes the gateway cache for a while, a side effect the other
        /// confirmations here do not mention.
        /// </summary>
        public const string _cstrConfirmActivateShadowList = "Applying the instrument list will take some time and temporarily flush the Gateway cache! Do you want to apply the new list?|jp|デバイスリストの適用には時間を要するでしょう、そして一時的にゲートウェイキャッシュをフラッシュするでしょう！あなたは新しいリストを適用することを望みますか。";

        /// <summary>
        /// Progress text for activating the backup list. It ends in an ellipsis character in both
        /// halves.
        /// </summary>
        public const string _cstrExecuteActivateShadowList = "Execute Activation of Backup Instrument List. Please wait…|jp|バックアップデバイスリストの活性化を実行してください。 お待ちください…。";

        /// <summary>
        /// Abort text for a failure during activation. It gives no recovery step, unlike the
        /// restart text below.
        /// </summary>
        public const string _cstrAbortActivateShadowList = "An error occured during Activation of Backup List. The process will be aborted.|jp|バックアップリストの活性化中にエラーが発生しました。プロセスは中断されるでしょう。";

        /// <summary>
        /// Used when loading into the device succeeded but activation failed; the text asks for a
        /// gateway restart. Its English half matches the write-path constant further below word for
        /// word, while the Japanese halves are worded differently, so a Japanese display shows
        /// different sentences for the two.
        /// </summary>
        public const string _cstrAbortActivateShadowListAfterDeviceReset = "An Error occured during Activation of Backup Instrument List. The Backup Instrument List was load successfully into the Device, but could not be activated. Please restart the Gateway to activate the Backup instrument List. The process will be aborted.|jp|バックアップデバイスリスト活性化中にエラーが発生しました。バックアップデバイスリストからデバイスへのロードは成功裏に終わりましたが、活性化させることができませんでした。バックアップデバイスリストを活性化させるためにゲートウェイを再起動してください。 プロセスは中断されるでしょう。";

        /// <summary>
        /// Success text for activation, followed by a wait request in both halves.
        /// </summary>
        public const string _cstrResetActivateShadowSucceeded = "Activate Backup Instrument List succeeded. Please wait...|jp|バックアップ デバイスリスト活性化が成功しました。 お待ちください…。";

        #endregion

        #region Reset Diagnostic Bits

        /// <summary>
        /// The only constant in its region. The question mark in both halves marks it as a
        /// confirmation prompt, and it has no placeholder.
        /// </summary>
        public const string _cstrPerformResetDiagnosticBitsQuery = "Perform Diagnostic Bits Reset?|jp|診断ビットのリセットを実行しますか。";

        #endregion

        #region Write Shadow Instrumentlist

        /// <summary>
        /// Confirmation prompt that opens the write sequence. The constants after it cover writing,
        /// refusing a list with errors, two abort cases, a failed activation and success.
        /// </summary>
        public const string _cstrConfirmWriteShadowList = "Write new shadow list to device?|jp|新しいシャドーリストをデバイスへ書き込みますか。";

        /// <summary>
        /// Progress text for the write, with an ellipsis character ending both halves. It has no
        /// placeholder, so it is shown unchanged.
        /// </summary>
        public const string _cstrExecuteWriteShaodowList = "Writing shadow list. Please wait…|jp|シャドーリストの書き込み中です。お待ちください…。";

        /// <summary>
        /// Belongs to a check made before writing: a shadow list that still has errors is refused.
        /// It is a validation message, not a communication failure.
        /// </summary>
        public const string _cstrCantWriteShadowListWithErrors = "Can't write Shadow List with errors into the device. The process will be aborted|jp|エラーがあるシャドーリストを、デバイスへ書き込むことができません。プロセスは中断されるでしょう。";

        /// <summary>
        /// Abort text for a failure while writing the list as a whole. The next constant covers a
        /// failure while writing its entries; neither names the failing item.
        /// </summary>
        public const string _cstrAbortWriteShadowList = "An error occured during Write Shadow List. The process will be aborted|jp|シャドーリスト書き込み中にエラーが発生しました。プロセスは中断されるでしょう。";

        /// <summary>
        /// Abort text for the entry-writing stage. It has no placeholder, so the failing entry is
        /// not identified in the message.
        /// </summary>
        public const string _cstrAbortWriteShadowListEntry = "An error occured during Write Shadow List entries. The process will be aborted|jp|シャドーリスト エントリの書き込み中にエラーが発生しました。プロセスは中断されるでしょう。";

        /// <summary>
        /// English half identical to the activation abort text above, with a differently worded
        /// Japanese half. It is kept as a separate constant so the write path can show its own
        /// wording.
        /// </summary>
        public const string _cstrAbortActivateShadowListAfterWrite = "An Error occured during Activation of Backup Instrument List. The Backup Instrument List was load successfully into the Device, but could not be activated. Please restart the Gateway to activate the Backup instrument List. The process will be aborted.|jp|バックアップデバイスリストの活性化中にエラーが発生しました。 バックアップデバイスリストはデバイスへとロードされましたが、活性化することができませんでした。バックアップデバイスリストを活性化するために、ゲートウェイを再始動してください。プロセスは中断されるでしょう。";

        /// <summary>
        /// Success text of the write sequence. Like the other success texts, it ends with a wait
        /// request.
        /// </summary>
        public const string _cstrWriteShadowListSucceeded = "Write shadow list succeeded. Please wait...|jp|シャドーリストの書き込みが成功しました。 お待ちください…。";

        #endregion

        #region Communication Manager

        /// <summary>
        /// Names both the instrument list and the Modbus list as possible sources of errors, so it
        /// fits a check that considers both lists before anything is written.
        /// </summary>
        public const string _cstrModBusListErrorList = "Instrument or ModBus List has errors. Can't write list into the device. The process will be aborted|jp|デバイスリストもしくはModbusリストにはエラーがあります。 リストをデバイスへと書き込むことができません。 プロセスは中断されるでしょう。";
        /// <summary>
        /// Short lower-case fragment rather than a full sentence, so it reads as part of a longer
        /// message assembled by the caller.
        /// </summary>
        public const string _cstrMethodCommunicationError = "communication error|jp|通信エラー";
        /// <summary>
        /// No colon and no placeholder, so the response code itself is not inserted here and must
        /// be appended after the text. The Japanese half ends in a full stop.
        /// </summary>
        public const string _cstrMethodCommandFailed = "command failed with response code|jp|コマンドが失敗しました。レスポンスコードがあります。";

        #endregion

        #region Delete Operating Mode

        /// <summary>
        /// One-line instruction with no placeholder. It is the only text in the operating-mode
        /// deletion region.
        /// </summary>
        public const string _cstrPurgeObsoletesFromOperatingModes = "Remove outdated devices from gateway.|jp|期限切れのデバイスをゲートウエイから取り除いてください。";

        #endregion

        #region Delete Subdevice

        /// <summary>
        /// Yes/no question for deleting a sub device. The two constants after it report the
        /// outcome.
        /// </summary>
        public const string _cstrConfirmDeleteSubDevice = "Delete selected device?|jp|選択したデバイスを削除しますか。";

        /// <summary>
        /// Success text after the deletion, with no placeholder.
        /// </summary>
        public const string _cstrSubDeviceDeleted = "Sub device deleted.|jp|サブデバイスが削除されました。";

        /// <summary>
        /// Ends with "Error:" in both halves, so the error detail is appended after the colon
        /// rather than formatted in.
        /// </summary>
        public const string _cstrSubDeviceDeleteFailure = "Delete sub device was not possible. Error:|jp|サブデバイスを削除することができませんでした。エラー：";

        #endregion

        #region Reform Network

        /// <summary>
        /// The duration appears as "60" in the English half and as full-width digits in the
        /// Japanese half. A change to the stated time therefore has to be made in both spellings.
        /// </summary>
        public const string _cstrConfirmReformNetwork = "Reform network? Depending on the network size, this might take 60 minutes. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|ネットワークを再構築しますか。ネットワークのサイズによっては、６０分を要するかもしれません。 通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。";

        /// <summary>
        /// Wait text shown while the reform runs. It has no placeholder.
        /// </summary>
        public const string _cstrReformNetworkWaitCompletion = "Reform network active. Please wait.|jp|ネットワークをアクティブに再構築してください。お待ちください…。";

        /// <summary>
        /// Finish text that repeats the closing sentence about reestablishing the gateway
        /// connection, as in the reset texts.
        /// </summary>
        public const string _cstrReformNetworkFinished = "Reform network finished. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|ネットワークの再構築が終わりました。通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。";

        #endregion

        #region Read Live List

        /// <summary>
        /// Progress text while the live list is read. It has no placeholder.
        /// </summary>
        public const string _cstrReadLiveList = "Reading live list. Please wait...|jp|ライブリストの読み込み中です。 お待ちください…。";

        #endregion

        #region WaitForOnline

        /// <summary>
        /// Progress text shown while connecting. Both halves end with a wait request and an
        /// ellipsis character.
        /// </summary>
        public const string _cstrWaitForOnline = "DTM connects to device. Please wait ...|jp|DTMがデバイスに接続します。 お待ちください…。";

        #endregion

        #region write join key

        /// <summary>
        /// The DIP switch number is written as "8" in English and as a full-width digit in
        /// Japanese. A change to the switch number has to be made in both halves.
        /// </summary>
        public const string _cstrWriteJoinKeyOnlyInSecurityMode = "Changing join key is only possible when security mode is active (DIP switch 8 ON).|jp|ネットワークパスワードの変更は、セキュリティーモードがアクティブであるときのみ可能です （ディップスイッチ８　オン）。";

        /// <summary>
        /// Confirmation text without a question mark in either half, unlike most prompts here. It
        /// is stored and returned exactly as written.
        /// </summary>
        public const string _cstrConfirmWriteJoinKey = "Confirm to write the new join key|jp|新しいネットワークパスワード書き込みの確認";

        /// <summary>
        /// Multi-line message. Each "\r\n\r\n" leaves an empty line, and the English half breaks
        /// its last sentence once more with a single "\r\n". The two halves therefore do not break
        /// at the same places, and the breaks are part of the stored string.
        /// </summary>
        public const string _cstrWriteJoinKeyRestart = "The new Network ID and Join Key have been written successfully.\r\n\r\nTo activate the new Network ID, the network must be reformed.\r\n\r\nThe new join key is now active. Devices which should (re)join the network e.g. after Gateway or Device\r\npower loss,communication loss, or Network reform action must carry the new Join Key from now on.|jp|新しいネットワークIDとネットワークパスワードは成功裏に書き込まれました。\r\n\r\n新しいネットワーク IDを活性化するためには、ネットワークは再構築されなければなりません。\r\n\r\n新しいネットワークパスワードは今アクティブです。\r\n\r\n 下記の場合等、デバイスがネットワークに再接続しなければならない場合は、デバイスはこれから新しいネットワークパスワードを持たなければなりません。\r\n\r\n 例：ゲートウェイもしくはデバイスの電力損失の後、また、通信損失の後、またネットワーク再構築動作後";

        /// <summary>
        /// Ends in "Error:" in both halves, so the failure detail is appended after the colon.
        /// </summary>
        public const string _cstrWriteJoinKeyFailure = "Writing join key was not possible. Error:|jp|ネットワークパスワードの書き込みは不可能でした。エラー：";

        #endregion

        #region Write Channelblacklist

        /// <summary>
        /// States that writing the black list does not activate it by itself. A device reset is
        /// required, which ties this text to the reset messages above.
        /// </summary>
        public const string _cstrChannelBlackListWritten = "Execute a Device Reset in order to activate the written channel black list.|jp|書き込まれたチェネルブラックリストを活性化させるために、デバイスリセットを実行してください。";

        /// <summary>
        /// Abort text for a failed black list write. It has no placeholder.
        /// </summary>
        public const string _cstrAbortingMethodChannelBlackList = "An error occured during Channel Black List write. The process will be aborted.|jp|チャネルブラックリスト書き込み中にエラーが発生しました。 プロセスは中断されるでしょう。";

        #endregion

        #region Write Global Advertising

        /// <summary>
        /// The Japanese half ends with an ASCII space after the exclamation mark. The space is part
        /// of the stored text.
        /// </summary>
        public const string _cstrGlobalAdvertisingFailed = "Writing of the Global Advertising Timeout failed!|jp|グローバル通知のタイムアウトの書き込みに失敗しました！ ";

        /// <summary>
        /// Success text for the same write, with no placeholder.
        /// </summary>
        public const string _cstrGlobalAdvertisingSucceeded = "The Global Advertising Timeout has been written successfully.|jp|グローバル通知のタイムアウトの書き込みは成功裏に終わりました。";

        #endregion

        #region Write Topology

        /// <summary>
        /// Parallel to the Modbus list error text, but it names only the instrument list, and the
        /// refused action is writing the topology.
        /// </summary>
        public const string _cstrTopologyErrorList = "Instrument List has errors. Can't write topology into the device. The process will be aborted|jp|デバイスリストにはエラーがあります。 トポロジーをデバイスに書き込むことができません。 プロセスは中断されるでしょう。";

        #endregion

        #region Read / Write ModBus List

        /// <summary>
        /// Progress text for reading the Modbus list, with no placeholder.
        /// </summary>
        public const string _cstProgressModBusListRead = "Reading modbus list. Please wait...|jp|Modbus リストの読み込み中です。 お待ちください・・・。";
        /// <summary>
        /// Progress text for writing the Modbus list. The constant names of these two begin with
        /// "_cst", and callers must use them exactly as spelled.
        /// </summary>
        public const string _cstProgressModBusListWrite = "Write modbus list to device. Please wait...|jp|Modbusリストをデバイスに書き込んで下さい。 お待ちください・・・。";

        #endregion

        #region Unmap Register

        /// <summary>
        /// Ends in a colon in both halves, so the register or error detail of the failed unmap is
        /// appended after it.
        /// </summary>
        public const string _cstrUnMapModbusRegistersFailed = "Unmap of ModBus Register failed:|jp|ModBus レジスタのアンマップ は失敗しました：";

        #endregion

        #region Generate ModBus List

        /// <summary>
        /// Same colon-ending layout as the unmap text, used for a failed mapping.
        /// </summary>
        public const string _cstrMapModbusRegistersFailed = "Map of ModBus Register failed:|jp|ModBus レジスタのマッピングは失敗しました：";

        /// <summary>
        /// Success text for the generation step, with no placeholder.
        /// </summary>
        public const string _cstrModbusRegisterGenerationSucceeded = "The generation process succeeded.|jp|生成プロセスは成功しました。";

        /// <summary>
        /// States that an empty value table is not accepted. It has no placeholder and no colon.
        /// </summary>
        public const string _cstrModbusRegisterGenerationMapEmpty = "The value table should not be empty.|jp|値テーブルは空であるべきではありません。";

        #endregion

        #region Write Ethernet Variables

        /// <summary>
        /// Confirmation prompt with line breaks. "\r\n\r\n" leaves an empty line after the
        /// question, and the single "\r\n" in the English half splits the warning sentence, while
        /// the Japanese half keeps that sentence on one line.
        /// </summary>
        public const string _cstrWriteEthernetVariablesConfirm = "Do you want to write the Ethernet Parameters to the device?\r\n\r\nTake care that all Ethernet Parameters are set correctly, otherwise it may no\r\nlonger be possible to communicate with the device.|jp|イーサネットパラメータからデバイスに書き込むことを望まれますか。\r\n\r\nすべてのイーサネットパラメータの正しく設定されているかどうかに注意してください。そうでなければ、デバイスと通信することはもはやできなくなるかもしれません。";

        /// <summary>
        /// Success text for the Ethernet write, with no placeholder.
        /// </summary>
        public const string _cstrWriteEthernetVariablesSucceeded = "The Ethernet Parameters have been written successfully.|jp|イーサネットパラメーターの書き込みは成功裏に終わりました。";

        /// <summary>
        /// Failure text for the same write. It ends with an exclamation mark and carries no error
        /// detail.
        /// </summary>
        public const string _cstrWriteEthernetVariablesFailed = "Writing of the Ethernet Parameters failed!|jp|イーサネットパラメーターの書き込みは失敗しました！";

        #endregion

        #endregion

        #endregion

        #region Handling member

        /// <summary>
        /// Filled only in the constructor, and read through GetLabel, GetHelpLabel and GetValue.
        /// The key is the enumTLO member and the value is a CLabelItem.
        /// </summary>
        private Hashtable _hLabels = null;

        #region Handling Construction

        /// <summary>
        /// Registers every key-to-text entry. Order does not matter for lookups, but any duplicate
        /// key stops construction with an exception.
        /// </summary>
        internal CLabel()
        {
            // The table must exist before the first Add call, because every Add overload writes
            // into _hLabels. The field starts as null, so moving this line below any Add would
            // make that call throw NullReferenceException.
            this._hLabels = new Hashtable();

            #region Common general device management tags

            // Label-only entry. GetLabel(enumTLO.__DDC__TAG) returns the whole stored string,
            // separator and Japanese half included, and GetHelpLabel returns string.Empty.
            this.Add(enumTLO.__DDC__TAG, "Device Tag|jp|デバイス タグ");
            // Lookups go by key only, so the shown text can be reworded without touching any
            // caller that passes __DDC__BUS_ADDRESS.
            this.Add(enumTLO.__DDC__BUS_ADDRESS, "Polling Address|jp|ポーリング アドレス");

            #endregion

            #region Method reset_diagnostic_bits

            // Method label registered through the two-argument overload, so it carries no help
            // text and no chosen option code.
            this.Add(enumTLO.method_reset_diagnostic_bits, "Reset Diagnostic Bits|jp|診断ビットのリセット");

            // Option entries pair a text with the code in the third argument, and GetValue returns
            // that code. Here OK is 0 and Failure is 1.
            this.Add(enumTLO.en_diagnostic_status_ok, "OK|jp|OK", 0);
            // GetValue(enumTLO.en_diagnostic_status_failure) returns 1 from this entry. The stored
            // code comes from the third argument, not from the enum member's own numeric value.
            this.Add(enumTLO.en_diagnostic_status_failure, "Failure|jp|不良", 1);

            #endregion

            #region Menu parameter identification

            // Label of the status timestamp. It is a plain label with no code.
            this.Add(enumTLO.var_timestamp_of_status, "Timestamp of Status|jp|ステータスのタイムスタンプ");
            // Label of the status variable. Its possible states follow as separate keys, one entry
            // per state.
            this.Add(enumTLO.var_diagnostic_status, "NE107 Status|jp|NE107 ステータス");
            // Registered with an empty text so this status shows nothing instead of the "#name#"
            // placeholder that an unregistered key would get.
            this.Add(enumTLO.var_diagnostic_status_StartUp, "");
            // The state entries from here on are label-only. GetValue on them returns whatever
            // CLabelItem holds for items built without an option code, not a chosen number.
            this.Add(enumTLO.var_diagnostic_status_Good, "Good|jp|良好");
            this.Add(enumTLO.var_diagnostic_status_OutOfSpecification, "Out of Specification|jp|規格外");
            this.Add(enumTLO.var_diagnostic_status_Maintenance, "Maintenance Required|jp|保全必要");
            this.Add(enumTLO.var_diagnostic_status_Service, "Function Check|jp|機能チェック");
            // Same text as en_diagnostic_status_failure above, but a separate key with its own
            // entry. Neither key falls back to the other when looked up.
            this.Add(enumTLO.var_diagnostic_status_Failure, "Failure|jp|不良");

            #region Root Menus

            // Root menu texts. The print and non-print keys share a text but not an entry.
            this.Add(enumTLO.root_menu_offline_parameterization, "Offline Parameterization|jp|オフライン パラメーター設定");
            // The print variant is a separate key with the same text. Both keys need their own
            // entry, because a lookup on a missing key gives a placeholder.
            this.Add(enumTLO.root_menu_offline_parameterization_print, "Offline Parameterization|jp|オフライン パラメーター設定");
            // Online root menu text. Its print variant follows with an identical string.
            this.Add(enumTLO.root_menu_online_parameterization, "Online parameterization|jp|オンライン パラメーター設定");
            this.Add(enumTLO.root_menu_online_parameterization_print, "Online parameterization|jp|オンライン パラメーター設定");

            #endregion

            // The identification menu exists in an offline and an online key. Both need their own
            // entry with the same text.
            this.Add(enumTLO.menu_parameter_identification, "Identification|jp|識別");
            this.Add(enumTLO.menu_parameter_identification_online, "Identification|jp|識別");

            // Stores the same "Device Tag" text as __DDC__TAG at the top of the table, under a
            // different key.
            this.Add(enumTLO.var_short_tag, "Device Tag|jp|デバイス タグ");
            this.Add(enumTLO.var_long_tag, "Device Long Tag|jp|デバイス ロングタグ");

            // The help text is the fourth argument of this overload.
            this.Add(enumTLO.var_descriptor, "Descriptor|jp|記述子", "Descriptor help|jp|??? ???");
            // Like the descriptor entry, this uses the three-text overload. GetHelpLabel returns
            // the second text, while GetLabel returns only the first.
            this.Add(enumTLO.var_date_code, "Date|jp|日付", "Date Code help|jp|?? ???");
            // Third entry with help text in a row. The help string is kept in the same
            // "English|jp|Japanese" form as the label.
            this.Add(enumTLO.var_message, "Message|jp|メッセージ", "Message help|jp|????? ???");
            // Registered without help text, so GetHelpLabel(enumTLO.var_serial_number) returns
            // string.Empty, not a placeholder.
            this.Add(enumTLO.var_serial_number, "Serial Number|jp|シリアル番号");


            // Trailing spaces, including full-width ones in the Japanese half, are part of the
            // stored text and are returned as they are.
            this.Add(enumTLO.var_ext_order_code, "Ext. Order Code|jp|拡張オーダーコード　　　");
            // The Japanese half ends in full-width spaces. string.Trim() with no arguments removes
            // them, because char.IsWhiteSpace is true for the ideographic space; trimming with an
            // explicit list of ASCII characters does not.
            this.Add(enumTLO.var_order_code, "Order Code|jp|オーダーコード　　　　　");
            // One of the four entries in the table that carry help text, together with the
            // descriptor, date and message entries.
            this.Add(enumTLO.var_country_code, "Country Code|jp|国番号", "Country Code help|jp|??? ???");
            // Label of a variable whose two options, no restrictions (0) and SI units only (1),
            // are registered after the country list further down.
            this.Add(enumTLO.var_si_units_only, "SI Units Only|jp|SIユニットのみ　　　");
            // Plain label with no code.
            this.Add(enumTLO.var_assembly_number, "Assembly Number|jp|アッセンブリー数");

            // Revision labels from here to the hardware revision are label-only entries. They
            // carry no codes or help texts.
            this.Add(enumTLO.var_hart_protocol_major_revision, "Universal Command Revision|jp|ユニバーサルコマンド リビジョン");
            this.Add(enumTLO.var_device_revision_level, "Device Revision|jp|デバイス リビジョン");
            this.Add(enumTLO.var_software_revision_level, "Software Revision|jp|ソフトウェア リビジョン");
            this.Add(enumTLO.var_software_version, "Gateway Software Version|jp|ゲートウェイ ソフトウェアバージョン");

            // Plain label. The long key name does not affect lookups beyond being the key.
            this.Add(enumTLO.var_hardware_revision_level_and_physical_signaling_code, "Hardware Revision|jp|ハードウェア リビジョン");

            // Device name and description are two separate label-only keys.
            this.Add(enumTLO.var_device_name, "Device Name|jp|デバイス名");
            this.Add(enumTLO.var_device_description, "Device Description|jp|デバイス 記述");

            // The device status and its timestamp each have a label-only entry.
            this.Add(enumTLO.var_device_status, "Status|jp|ステータス");
            this.Add(enumTLO.var_device_status_timestamp, "Time Stamp|jp|タイムスタンプ");

            // The Japanese half ends with an ASCII space, which is kept as part of the label.
            this.Add(enumTLO.var_addressing_mode, "Addressing Mode|jp|アドレッシングモード ");
            // The codes 0 to 3 are the stored option values. The English texts are written as
            // single words and are shown as they stand.
            this.Add(enumTLO.en_addressing_mode_short_address, "shortAddress|jp|ショートアドレス", 0);
            // GetValue(enumTLO.en_addressing_mode_short_tag) returns 1. The four codes 0 to 3 in
            // this group are distinct, so each option keeps a code of its own.
            this.Add(enumTLO.en_addressing_mode_short_tag, "shortTag|jp|ショートタグ", 1);
            // Long tag is code 2. The code order here follows the order of the Add calls, but only
            // the third argument decides it.
            this.Add(enumTLO.en_addressing_mode_long_tag, "longTag|jp|ロングタグ", 2);
            // Long address is code 3, the last of the four addressing options.
            this.Add(enumTLO.en_addressing_mode_long_address, "longAddress|jp|ロングアドレス", 3);

            // Label of the protocol variable whose options follow with codes 0 to 5 and one
            // separate code.
            this.Add(enumTLO.var_active_protocol_id, "Active Protocol ID|jp|アクティブ プロトコルＩＤ");
            // The Japanese half ends with an ASCII space, as do the RS485 and IP entries below.
            // The space is part of the stored text.
            this.Add(enumTLO.en_active_protocol_id_hart_basic, "HART Basic|jp|HART Basic ", 0);
            // Code 1 in the protocol group.
            this.Add(enumTLO.en_active_protocol_id_hart_fsk, "HART FSK|jp|HART FSK", 1);
            // Codes 0 to 5 follow each other in this group; only the UDP entry below leaves the
            // sequence.
            this.Add(enumTLO.en_active_protocol_id_hart_wireless, "HART Wireless|jp|HART ワイヤレス", 2);
            // Code 3, with a trailing ASCII space in the Japanese half.
            this.Add(enumTLO.en_active_protocol_id_hart_rs485, "HART RS485|jp|HART RS485 ", 3);
            // Code 4 in the protocol group.
            this.Add(enumTLO.en_active_protocol_id_hart_infrared, "HART Infrared|jp|HART 赤外線", 4);
            // Code 5, the last of the consecutive protocol codes.
            this.Add(enumTLO.en_active_protocol_id_hart_ip, "HART IP|jp|HART IP ", 5);
            // This code does not continue the sequence 0 to 5. Each option carries its own
            // explicit code, so the codes need not be consecutive.
            this.Add(enumTLO.en_active_protocol_id_hart_udp_classic, "HART UDP|jp|HART UDP", 242);

            #endregion

            #region Menu wireless communication setup

            // Three keys share one text: the plain, online and online print variants of the
            // wireless communication menu.
            this.Add(enumTLO.menu_parameter_wireless_communication, "Wireless Communication|jp|ワイヤレス通信");
            this.Add(enumTLO.menu_parameter_wireless_communication_online, "Wireless Communication|jp|ワイヤレス通信");
            this.Add(enumTLO.menu_parameter_wireless_communication_online_print, "Wireless Communication|jp|ワイヤレス通信");

            // The setup menu has the same three variants, plain, online and online print, each
            // with its own entry.
            this.Add(enumTLO.menu_parameter_wireless_communication_setup, "Setup|jp|セットアップ");
            this.Add(enumTLO.menu_parameter_wireless_communication_setup_online, "Setup|jp|セットアップ");
            this.Add(enumTLO.menu_parameter_wireless_communication_setup_online_print, "Setup|jp|セットアップ");

            // Plain label for the network tag.
            this.Add(enumTLO.var_network_tag, "Network Tag|jp|ネットワーク タグ");
            // The Japanese half writes "ID" in full-width letters. It is stored and returned as
            // written.
            this.Add(enumTLO.var_network_id, "Network ID|jp|ネットワークＩＤ");

            // The four parts together make one join key, each entered as hex. The texts number the
            // parts "1 of 4" to "4 of 4", so adding or removing a part means updating all four
            // texts.
            this.Add(enumTLO.var_join_key_1, "Join Key Part 1 of 4 (HEX)|jp|ネットワークパスワード 4部のうちの第1部　（16進）");
            // Second of the four join key part labels. The part number appears in both halves.
            this.Add(enumTLO.var_join_key_2, "Join Key Part 2 of 4 (HEX)|jp|ネットワークパスワード 4部のうちの第2部　（16進）");
            // Third join key part.
            this.Add(enumTLO.var_join_key_3, "Join Key Part 3 of 4 (HEX)|jp|ネットワークパスワード 4部のうちの第3部　（16進）");
            // Fourth and last join key part.
            this.Add(enumTLO.var_join_key_4, "Join Key Part 4 of 4 (HEX)|jp|ネットワークパスワード 4部のうちの第4部　（16進）");

            // Method entry registered without an option code.
            this.Add(enumTLO.method_join_network, "Write Join Information|jp|接続インフォメーションの書き込み");

            // Date and time of the real-time clock are two separate keys, each label-only.
            this.Add(enumTLO.var_current_date, "Real Time Clock Date|jp|リアルタイム クロック （日付）");
            this.Add(enumTLO.var_current_time_of_day, "Real Time Clock Time|jp|リアルタイム クロック （時間）");

            // Label of the advertising timeout. Its write results are reported by the two
            // constants near the top of the class.
            this.Add(enumTLO.var_global_advertising_timeout, "Global Advertising Timeout|jp|グローバル通知のタイムアウト");

            // Method label with no code.
            this.Add(enumTLO.method_activate_global_advertising, "Activate Global Advertising|jp|グローバル通知の起動");

            // Time set code 0 reads the receive time. GetValue returns 0 for this key.
            this.Add(enumTLO.en_time_set_code_read_receive_time, "Read Receive Time|jp|受信時間の読み込み", 0);
            // Time set code 1 writes date and time.
            this.Add(enumTLO.en_time_set_code_write_date_and_time, "Write Date and Time|jp|日付時間の書き込み", 1);

            // RTC flag option 0. Its Japanese half ends in full-width spaces.
            this.Add(enumTLO.en_rtc_flags_non_volatile_clock, "Non-Volatile Clock|jp|不揮発性クロック　　　", 0);
            // RTC flag option 1.
            this.Add(enumTLO.en_rtc_flags_clock_uninitialized, "Clock Unitialized|jp|初期化されていないクロック", 1);

            // Network start date and time labels, both label-only.
            this.Add(enumTLO.var_utc_date, "Network start date|jp|ネットワーク開始日付");
            this.Add(enumTLO.var_utc_time, "Network start time|jp|ネットワーク起動時間");

            // Label of the access mode variable whose two options follow with codes 0 and 4.
            this.Add(enumTLO.var_network_access_mode, "Allow new Devices|jp|新しいデバイスの許可");
            // Access mode "all" is code 0.
            this.Add(enumTLO.en_network_access_mode_all, "all|jp|全て", 0);
            // The codes here are 0 and 4. The gap is intentional: the third argument is the option
            // code, not a list position.
            this.Add(enumTLO.en_network_access_mode_none, "none|jp|無し", 4);

            // Label of the radio power variable. Its two option codes equal the dBm figures shown.
            this.Add(enumTLO.var_radio_power, "Radio Power|jp|無線出力");
            // The codes match the dBm figures, 0 and 10.
            this.Add(enumTLO.en_radio_power_0db, "0 dBm|jp|0 dBm", 0);
            // For this key, GetLabel gives "10 dBm|jp|10 dBm" and GetValue gives 10.
            this.Add(enumTLO.en_radio_power_10db, "10 dBm|jp|10 dBm", 10);

            // The stored and active bandwidth profiles are labelled by two separate keys.
            this.Add(enumTLO.var_bandwidth_profile_stored, "Bandwidth Profile after Reform Network|jp|ネットワーク再構築後の帯幅域プロファイル");
            this.Add(enumTLO.var_bandwidth_profile_active, "Active Bandwidth Profile|jp|アクティブ帯幅域プロファイル");
            // Four profiles with codes 0 to 3, from low power to high performance. GetValue on
            // this key returns 0.
            this.Add(enumTLO.en_bandwidth_profile_low_power, "Low-Power Bandwidth Profile|jp|低電力 帯域域プロファイル", 0);
            // Normal profile, code 1.
            this.Add(enumTLO.en_bandwidth_profile_normal, "Normal Bandwidth Profile|jp|ノーマル 帯幅域プロファイル", 1);
            // Medium-performance profile, code 2.
            this.Add(enumTLO.en_bandwidth_profile_medium_performance, "Medium-performance Profile|jp|中パフォーマンス 帯幅域プロファイル", 2);
            // High-performance profile, code 3.
            this.Add(enumTLO.en_bandwidth_profile_high_performance, "High-performance Profile|jp|高パフォーマンス 帯幅域プロファイル", 3);

            // The current and pending black lists each have a short label of their own.
            this.Add(enumTLO.var_channel_blacklist_current, "Active|jp|アクティブ");
            this.Add(enumTLO.var_channel_blacklist_pending, "After restart|jp|再起動後");
            // Method label with no code.
            this.Add(enumTLO.method_write_channel_blacklist, "Send to Device|jp|デバイスへの送信");
            // Label-only status text. The selection status texts carry no codes, so they are told
            // apart by key alone.
            this.Add(enumTLO.label_channel_selection_status_okay, "Selection okay|jp|選択OK");
            // Together with the "must be odd" text below, this describes the valid selection: at
            // least 5 channels, and an odd count. For example, 5, 7 or 9 channels are accepted,
            // and 4 or 6 are not.
            this.Add(enumTLO.label_channel_selection_status_too_few, "Select 5 channels at least!|jp|少なくとも5つのチャネルを選択してください！");
            // Status text for an even count. With 6 channels selected this text fits; with 7 it
            // does not.
            this.Add(enumTLO.label_channel_selection_status_even, "Number off selected channels must be odd!|jp|選択されるチャネル数は奇妙でなければなりません！");

            // The keys run from channel_0 to channel_15 while the shown texts run from CH1 to
            // CH15. Index 15 is shown as UNUSED, so index n shows as CH(n+1) for n from 0 to 14.
            this.Add(enumTLO.label_channel_selection_channel_0, "CH1|jp|CH1 ");
            // Each channel label's Japanese half ends with one ASCII space, and the English half
            // has none.
            this.Add(enumTLO.label_channel_selection_channel_1, "CH2|jp|CH2 ");
            this.Add(enumTLO.label_channel_selection_channel_2, "CH3|jp|CH3 ");
            this.Add(enumTLO.label_channel_selection_channel_3, "CH4|jp|CH4 ");
            this.Add(enumTLO.label_channel_selection_channel_4, "CH5|jp|CH5 ");
            this.Add(enumTLO.label_channel_selection_channel_5, "CH6|jp|CH6 ");
            this.Add(enumTLO.label_channel_selection_channel_6, "CH7|jp|CH7 ");
            this.Add(enumTLO.label_channel_selection_channel_7, "CH8|jp|CH8 ");
            this.Add(enumTLO.label_channel_selection_channel_8, "CH9|jp|CH9 ");
            // From CH10 on, the texts have two digits, so the channel labels are not all the same
            // length.
            this.Add(enumTLO.label_channel_selection_channel_9, "CH10|jp|CH10 ");
            this.Add(enumTLO.label_channel_selection_channel_10, "CH11|jp|CH11 ");
            this.Add(enumTLO.label_channel_selection_channel_11, "CH12|jp|CH12 ");
            this.Add(enumTLO.label_channel_selection_channel_12, "CH13|jp|CH13 ");
            this.Add(enumTLO.label_channel_selection_channel_13, "CH14|jp|CH14 ");
            this.Add(enumTLO.label_channel_selection_channel_14, "CH15|jp|CH15 ");
            // The Japanese half here is a full phrase rather than a channel name.
            this.Add(enumTLO.label_channel_selection_channel_15, "UNUSED|jp|使用されていません");

            #endregion

            #region Menu field control channel blacklist

            // Menu label for the black list. It is label-only.
            this.Add(enumTLO.menu_field_control_channelblacklist, "Channel Blacklist|jp|チャネル ブラックリスト");
            // The instrument list menu key shows "Operating Modes"; its print variant below
            // repeats the text under its own key.
            this.Add(enumTLO.menu_parameter_wireless_communication_instrumentlist, "Operating Modes|jp|動作モード");
            // Measurement list menu label.
            this.Add(enumTLO.menu_parameter_wireless_communication_measurentlist, "Measurement List|jp|測定リスト");
            // Print variant sharing the "Operating Modes" text.
            this.Add(enumTLO.menu_parameter_wireless_communication_instrumentlist_print, "Operating Modes|jp|動作モード");

            // System capability labels, each label-only with no code.
            this.Add(enumTLO.var_max_io_cards, "Max. Card Number|jp|最大カード数");
            this.Add(enumTLO.var_max_channels_per_io_card, "Max. Channel Number|jp|最大チャネル数");
            this.Add(enumTLO.var_max_channels_per_channel, "Max. Sub. Dev. Number|jp|最大サブデバイス数");
            // Plain label for the device count.
            this.Add(enumTLO.var_number_devices_detected, "Number of Devices|jp|デバイス数");
            // The statistic keys beginning with "Var_" are separate enum members and must be
            // written exactly as spelled at each call.
            this.Add(enumTLO.Var_reliability, "Reliability|jp|信頼性");
            this.Add(enumTLO.Var_stability, "Stability|jp|安定性");
            this.Add(enumTLO.Var_latency, "Latency|jp|レイテンシ");
            // Plain label. Its text is shown exactly as stored.
            this.Add(enumTLO.Var_lost_upstream_packets, "Lost upstream packages|jp|失われたアップストリームのパケット");
            // Label of the retry count variable whose options follow with codes 2 to 5.
            this.Add(enumTLO.var_retry_count, "Retry Count|jp|再試行カウント");

            // The retry options are 2 to 5, and each option code equals the count it shows.
            this.Add(enumTLO.en_retry_count_2, "2|jp|2", 2);
            // Code 3, matching the shown count.
            this.Add(enumTLO.en_retry_count_3, "3|jp|3", 3);
            // Code 4.
            this.Add(enumTLO.en_retry_count_4, "4|jp|4", 4);
            // Code 5, the highest retry option.
            this.Add(enumTLO.en_retry_count_5, "5|jp|5", 5);

            #endregion

            #region Menu Overview

            // Burst list menu label.
            this.Add(enumTLO.menu_parameter_wireless_communication_burstlist, "Burst Lists|jp|バースト リスト");
            // The Japanese half ends with one full-width space. The diagnosis details menu further
            // down stores the same text.
            this.Add(enumTLO.menu_parameter_wireless_communication_kpilist, "Details|jp|詳細　");
            // Overview menu label. The diagnosis overview menu below uses the same text under
            // another key.
            this.Add(enumTLO.menu_parameter_wireless_communication_overview, "Overview|jp|概観");
            // The CSV header is split on commas, so the English half has 14 columns. The Japanese
            // half uses the ideographic comma "、", which does not split on an ASCII comma.
            this.Add(enumTLO.label_csv_header, "Long Tag,IO-Card,Channel,Device Type,Status,Manufacturer,Unique-ID,Number of Joins,Recent Join Date,Reliability,Latency,Neighbour,RSSI,Availability|jp|ロングタグ、IOカード 、チャネル、デバイスタイプ、ステータス、製造者、固有ID 、接続数、最近の接続日、信頼性、レイテンシ、近傍、RSSI、入手可能度");
            // KPI headline labels, label-only.
            this.Add(enumTLO.label_kpi_headline_time_of_joins, "Time of join|jp|接続時");
            // The Japanese half ends with one full-width space.
            this.Add(enumTLO.label_kpi_headline_neighbors, "Neighbors|jp|近傍　");
            // Same text in both halves.
            this.Add(enumTLO.label_kpi_headline_rssi, "RSSI|jp|RSSI");

            #endregion

            #region Topology

            // Three topology keys share "Topology View", each with its own entry.
            this.Add(enumTLO.menu_parameter_wireless_communication_topologie_refresh, "Topology View|jp|トポロジー 表示");
            this.Add(enumTLO.menu_parameter_engineering_Topology_online, "Topology View|jp|トポロジー 表示");
            this.Add(enumTLO.menu_parameter_engineering_Topology_offline, "Topology View|jp|トポロジー 表示");

            // The engineering menu exists offline and online under two keys with one text.
            this.Add(enumTLO.menu_parameter_engineering_offline, "Engineering|jp|エンジニアリング");
            this.Add(enumTLO.menu_parameter_engineering_online, "Engineering|jp|エンジニアリング");

            // Topology button labels, label-only.
            this.Add(enumTLO.label_button_topology_select_map, "Select Map|jp|マップの選択");
            this.Add(enumTLO.label_button_topology_recalc_view, "Reset Zoom|jp|ズームのリセット");
            this.Add(enumTLO.label_button_topology_store_to_device, "Apply|jp|適用");
            // The Japanese refresh text here has four trailing full-width spaces, the shadow list
            // refresh button has five, and the plain refresh label has none. The strings are
            // therefore not equal even though they read the same.
            this.Add(enumTLO.label_button_topology_load_from_device, "Refresh|jp|リフレッシュ　　　　");
            // Button label, no code.
            this.Add(enumTLO.label_button_topology_generate_from_backup_list, "Generate from Backup List|jp|バックアップ リストからの生成");
            this.Add(enumTLO.label_button_topology_csv_import, "Import CSV|jp|CSVのインポート");
            this.Add(enumTLO.label_button_topology_csv_export, "Export CSV|jp|CSVのエクスポート");

            // The English half has 10 comma-separated columns. The Japanese half uses "、" as its
            // separator, just like the header above.
            this.Add(enumTLO.label_csv_header_topology, "Expanded Device Type Code,Device ID,IO-Card,Channel,Long Tag,Units Code,Range,X-Coordinate,Y-Coordinate,Z-Coordinate|jp|拡張デバイスタイプコード、デバイスＩＤ、ＩＯカード、チャネル、ロングタグ、ユニットコード、範囲、ｘ座標、ｙ座標、ｚ座標");
            // Ends in a colon in both halves, so the file name or error detail follows it.
            this.Add(enumTLO.label_file_read_error, "File read error:|jp|ファイル読み込みのエラー：");

            // Label of the zoom control, no code.
            this.Add(enumTLO.label_topology_zoom_control, "Zoom view:|jp|ズーム表示");

            // The limit 1048576 is 1024 × 1024 bytes, which is 1 MiB. The same number appears in
            // both halves.
            this.Add(enumTLO.label_topology_image_too_large, "Image size too large. Please select a picture with less than 1048576 bytes.|jp|画像サイズが大きすぎます。 1048576バイト未満の画像を選択してください。");
            // Image origin labels for the horizontal and vertical axes, label-only.
            this.Add(enumTLO.var_topology_image_origin_horicontal, "Horizontal image origin|jp|水平画像 原点");
            this.Add(enumTLO.var_topology_image_origin_vertical, "Vertical image origin|jp|垂直画像 原点");
            // Resolution label, no code.
            this.Add(enumTLO.var_topology_image_resolution, "Resolution|jp|解像度");
            // Label of the path display variable whose options follow with codes 0 to 3.
            this.Add(enumTLO.var_topology_path_types_shown, "Paths shown|jp|パスの表示");
            // Path display options: all 0, in use 1, selected 2, none 3.
            this.Add(enumTLO.en_topology_path_types_shown_all, "All|jp|全て", 0);
            this.Add(enumTLO.en_topology_path_types_shown_used, "In use|jp|使用中", 1);
            // The Japanese half of "Selected" ends with a full-width space.
            this.Add(enumTLO.en_topology_path_types_shown_mouse_over, "Selected|jp|選択されています　", 2);
            // "None" is code 3, the last path option.
            this.Add(enumTLO.en_topology_path_types_shown_none, "None|jp|無し", 3);

            // Unit texts for the topology. They are label-only and identical in both halves.
            this.Add(enumTLO.label_topology_origin_unit, "m|jp|m");
            // Pixel scale unit, stored the same in both halves.
            this.Add(enumTLO.label_topology_pixel_scale_unit, "m/pixel|jp|m/pixel");
            // Three scale units, mm, m and km, each under its own key without a code.
            this.Add(enumTLO.label_topology_scale_unit_tiny, "mm|jp|mm");
            this.Add(enumTLO.label_topology_scale_unit_middle, "m|jp|m");
            this.Add(enumTLO.label_topology_scale_unit_large, "km|jp|km");

            // Neighbour count label for the device details.
            this.Add(enumTLO.var_device_number_of_neighbours_ascii, "Number of neighbours|jp|近傍の数");
            // Latency label, no code.
            this.Add(enumTLO.var_device_communication_latency_ascii, "Average com. latency|jp|平均の通信レイテンシ");
            // Join count label.
            this.Add(enumTLO.var_device_number_of_joins_ascii, "Number of joins|jp|接続数");
            // Recent join date label.
            this.Add(enumTLO.var_device_recent_join_date_ascii, "Recent join date|jp|最近の接続日");
            // Device status label under a label key, separate from var_device_status above.
            this.Add(enumTLO.label_device_status, "Device Status|jp|デバイスステータス");

            #endregion

            #region Modbus

            // The Modbus mapping menu has an online and an offline key with one text.
            this.Add(enumTLO.menu_parameter_modbuslist, "Modbus Mapping|jp|Modbus マッピング");
            this.Add(enumTLO.menu_parameter_modbuslist_offline, "Modbus Mapping|jp|Modbus マッピング");
            // Modbus settings menu label.
            this.Add(enumTLO.menu_parameter_modbus_settings, "Modbus Settings|jp|Modbus 設定");
            this.Add(enumTLO.menu_parameter_input_Status, "Input Status|jp|インプット ステータス");
            // The Japanese half has two ASCII spaces between the words, which are stored as
            // written.
            this.Add(enumTLO.menu_parameter_input_register, "Input Register|jp|インプット  レジスタ");

            // Ends in a colon in both halves, unlike most variable labels, so it reads as a field
            // caption.
            this.Add(enumTLO.var_addressing_method, "Addressing Method:|jp|アドレッシング メソッド：");
            // Manual is 1 and Auto is 0, even though Manual is registered first. The code, not the
            // order of these lines, decides the stored value.
            this.Add(enumTLO.en_addressing_method_manual, "Manual|jp|手動", 1);
            this.Add(enumTLO.en_addressing_method_auto, "Auto|jp|自動", 0);

            // Also ends in a colon. Its two options follow with codes 0 and 1.
            this.Add(enumTLO.var_reroute_mode, "Read Modbus Registers Mode:|jp|Modbus レジスターモードの読み込み：");
            // Inactive is 0. The text describes which registers are read rather than naming the
            // mode.
            this.Add(enumTLO.en_reroute_mode_inactive, "Input and Holding|jp|インプットとホールディング", 0);
            // Active is 1.
            this.Add(enumTLO.en_reroute_mode_active, "Input Register only|jp|インプット レジスタのみ", 1);

            // "\r\n\r\n" leaves an empty line between the two sentences in both languages.
            this.Add(enumTLO.label_lock_message, "The Modbus mapping is in automatic mode. \r\n\r\n To enable it, select option Manual for parameter Addressing Mode.|jp|Modbus マッピングは自動モードにあります。\r\n\r\n それを可能にするには、パラメーターアドレッシングモードのための手動オプションを選択してください。");

            // Tab labels for the Modbus screen, label-only.
            this.Add(enumTLO.label_modbus_tab_table, "Table|jp|テーブル");
            this.Add(enumTLO.label_modbus_tab_generate, "Generate|jp|生成");

            #endregion

            #region Menu wired communication

            // The wired communication menu has plain, print and online keys with one text.
            this.Add(enumTLO.menu_parameter_wired_communication, "Wired Communication|jp|有線通信");
            this.Add(enumTLO.menu_parameter_wired_communication_print, "Wired Communication|jp|有線通信");
            this.Add(enumTLO.menu_parameter_wired_communication_online, "Wired Communication|jp|有線通信");

            #endregion

            #region Menu Wired Communication - Interfaces

            // The interfaces menu has an offline and an online key with one text.
            this.Add(enumTLO.menu_parameter_wired_interfaces, "Interfaces|jp|インタフェース");
            this.Add(enumTLO.menu_parameter_wired_interfaces_online, "Interfaces|jp|インタフェース");

            #region Menu wired Communication - Interfaces - Serial

            // Serial interface menu label.
            this.Add(enumTLO.menu_parameter_wired_interfaces_serial, "Serial|jp|シリアル");
            // Label of the termination setting source.
            this.Add(enumTLO.var_hart_rs485_termination_setting, "Termination Resistor Selection|jp|終端抵抗 選択");
            // Setting source: 0 for DIP switches, 1 for software. The polling address and baud
            // rate settings below use the same pair of codes.
            this.Add(enumTLO.en_hart_rs485_termination_setting_dipswitch, "DIP Switches|jp|ディップスイッチ", 0);
            // Software source, code 1.
            this.Add(enumTLO.en_hart_rs485_termination_setting_software, "Software|jp|ソフトウェア", 1);
            // The DIP termination variable has its own label.
            this.Add(enumTLO.var_rs485_termination_dip, "Termination Resistor|jp|終端抵抗");
            // Second key with the "Termination Resistor" text, for the software-set value.
            this.Add(enumTLO.var_hart_rs485_termination, "Termination Resistor|jp|終端抵抗");
            // Disconnected is 0.
            this.Add(enumTLO.en_hart_rs485_termination_disconnected, "Disconnected|jp|切断されています", 0);
            // Connected is 1.
            this.Add(enumTLO.en_hart_rs485_termination_connected, "Connected|jp|接続されています", 1);
            // Label of the protocol selection.
            this.Add(enumTLO.var_active_serial_protocol, "Protocol Selection|jp|プロトコル 選択");
            // Serial protocol option 0.
            this.Add(enumTLO.en_active_serial_protocol_hart, "HART|jp|HART", 0);
            // Serial protocol option 1.
            this.Add(enumTLO.en_active_serial_protocol_modbus, "Modbus RTU|jp|Modbus RTU", 1);

            // Shows the current DIP switch setting, label-only.
            this.Add(enumTLO.var_hart_dipswitch_setting, "Current dip-switch setting|jp|現在のディップスイッチ設定");

            // The Modbus side repeats the termination entries with its own keys and the same codes
            // 0 and 1.
            this.Add(enumTLO.var_modbus_rs485_termination_setting, "Termination Resistor Selection|jp|終端抵抗 選択");
            // DIP switches, code 0.
            this.Add(enumTLO.en_modbus_rs485_termination_setting_dipswitch, "DIP Switches|jp|ディップスイッチ", 0);
            // Software, code 1.
            this.Add(enumTLO.en_modbus_rs485_termination_setting_software, "Software|jp|ソフトウェア", 1);
            // Modbus termination label.
            this.Add(enumTLO.var_modbus_rs485_termination, "Termination Resistor|jp|終端抵抗");
            // Disconnected is 0 here as well.
            this.Add(enumTLO.en_modbus_rs485_termination_disconnected, "Disconnected|jp|切断されています", 0);
            // Connected is 1.
            this.Add(enumTLO.en_modbus_rs485_termination_connected, "Connected|jp|接続されています", 1);

            // Same text as the HART DIP switch label, under its own key.
            this.Add(enumTLO.var_modbus_dipswitch_setting, "Current dip-switch setting|jp|現在のディップスイッチ設定");

            // Label of the swap setting whose two options follow.
            this.Add(enumTLO.var_modbus_swap, "Swap Option|jp|スワップ オプション");
            // The codes are 0 and 2, with no 1. The option code comes from the third argument and
            // does not depend on how many options exist.
            this.Add(enumTLO.en_modbus_swap_0, "Big Endian|jp|ビッグ・エンディアン", 0);
            // Little endian is 2 in this group.
            this.Add(enumTLO.en_modbus_swap_2, "Little Endian|jp|リトル・エンディアン", 2);

            // Label of the engineering mode variable.
            this.Add(enumTLO.var_engineering_mode, "Engineering mode|jp|エンジニアリング モード");
            // Enabled is 1 and disabled is 0, the reverse of the order in which the two are added.
            this.Add(enumTLO.en_engineering_mode_enabled, "Enabled|jp|有効になっています", 1);
            // Disabled, code 0.
            this.Add(enumTLO.en_engineering_mode_disabled, "Disabled|jp|無効になっています", 0);

            #endregion

            #region Menu Wired Communication - Interfaces - Ethernet

            // The Ethernet menu has an offline and an online key with one text.
            this.Add(enumTLO.menu_parameter_wired_interfaces_ethernet, "Ethernet|jp|イーサネット");
            this.Add(enumTLO.menu_parameter_wired_interfaces_ethernet_online, "Ethernet|jp|イーサネット");
            // Label of the IP configuration mode.
            this.Add(enumTLO.var_ether_ip_address_mode, "IP configuration mode (DHCP, DNS)|jp|IP 設定モード (DHCP, DNS)");
            // IP mode: automatic 0, manual 1.
            this.Add(enumTLO.en_ether_ip_address_mode_automatic, "Automatically|jp|自動で", 0);
            // Manual, code 1.
            this.Add(enumTLO.en_ether_ip_address_mode_manual, "Manually|jp|手動で", 1);
            // Address labels from here are label-only.
            this.Add(enumTLO.var_ether_ip_address, "IP Address|jp|IP アドレス");
            this.Add(enumTLO.var_ether_netmask, "Netmask|jp|ネットマスク");
            this.Add(enumTLO.var_ether_gateway_address, "Gateway address|jp|ゲートウエイ アドレス");
            // Label of the DNS mode whose options follow.
            this.Add(enumTLO.var_ether_dns_server_mode, "DNS automatically|jp|自動DNS");
            // DNS mode uses the same 0 and 1 coding as the IP mode.
            this.Add(enumTLO.en_ether_dns_server_mode_automatic, "Automatically|jp|自動に", 0);
            // Manual DNS, code 1.
            this.Add(enumTLO.en_ether_dns_server_mode_manual, "Manually|jp|手動で", 1);
            // DNS server labels, label-only.
            this.Add(enumTLO.var_ether_dns1, "DNS 1|jp|DNS 1");
            this.Add(enumTLO.var_ether_dns2, "DNS 2|jp|DNS 2");
            // Method label for writing the Ethernet settings. Its confirmation and result texts
            // are the constants near the top of the class.
            this.Add(enumTLO.method_write_ethernet_variables, "Write Ethernet Information|jp|イーサネットインフォメーションの書き込み");

            #endregion

            #region Menu Wired Communication - Protocols

            // The protocols menu has plain, print and online keys with one text.
            this.Add(enumTLO.menu_parameter_wired_protocols, "Protocols|jp|プロトコル");
            this.Add(enumTLO.menu_parameter_wired_protocols_print, "Protocols|jp|プロトコル");
            this.Add(enumTLO.menu_parameter_wired_protocols_online, "Protocols|jp|プロトコル");

            #region Menu Wired Communication - Protocols - HART Routing

            // HART routing menu and its print variant.
            this.Add(enumTLO.menu_parameter_wired_protocols_hart, "HART|jp|HART");
            this.Add(enumTLO.menu_parameter_wired_protocols_hart_print, "HART|jp|HART");
            // Label of the bus address source setting.
            this.Add(enumTLO.var_hart_polling_address_setting, "Bus Address Selection|jp|バス アドレス選択");
            // Source code 0 is DIP switches.
            this.Add(enumTLO.en_hart_polling_address_setting_dipswitch, "DIP Switches|jp|ディップスイッチ", 0);
            // Source code 1 is software.
            this.Add(enumTLO.en_hart_polling_address_setting_software, "Software|jp|ソフトウェア", 1);
            // Label of the DIP-set bus address whose sixteen options follow.
            this.Add(enumTLO.var_hart_polling_address_dip, "Bus Address|jp|バス アドレス");
            // The DIP bus-address options 0 to 15 use their own address as the code.
            this.Add(enumTLO.en_hart_polling_address_dip_0, "0|jp|0", 0);
            // Address 1, code 1.
            this.Add(enumTLO.en_hart_polling_address_dip_1, "1|jp|1", 1);
            this.Add(enumTLO.en_hart_polling_address_dip_2, "2|jp|2", 2);
            this.Add(enumTLO.en_hart_polling_address_dip_3, "3|jp|3", 3);
            this.Add(enumTLO.en_hart_polling_address_dip_4, "4|jp|4", 4);
            this.Add(enumTLO.en_hart_polling_address_dip_5, "5|jp|5", 5);
            // Address 6, code 6.
            this.Add(enumTLO.en_hart_polling_address_dip_6, "6|jp|6", 6);
            this.Add(enumTLO.en_hart_polling_address_dip_7, "7|jp|7", 7);
            this.Add(enumTLO.en_hart_polling_address_dip_8, "8|jp|8", 8);
            this.Add(enumTLO.en_hart_polling_address_dip_9, "9|jp|9", 9);
            this.Add(enumTLO.en_hart_polling_address_dip_10, "10|jp|10", 10);
            // Address 11, code 11.
            this.Add(enumTLO.en_hart_polling_address_dip_11, "11|jp|11", 11);
            this.Add(enumTLO.en_hart_polling_address_dip_12, "12|jp|12", 12);
            this.Add(enumTLO.en_hart_polling_address_dip_13, "13|jp|13", 13);
            this.Add(enumTLO.en_hart_polling_address_dip_14, "14|jp|14", 14);
            // Last of the sixteen DIP addresses. Key number, text and code are all 15.
            this.Add(enumTLO.en_hart_polling_address_dip_15, "15|jp|15", 15);
            // The software-set bus address has its own key, separate from the DIP key above,
            // though both read "Bus Address".
            this.Add(enumTLO.var_hart_polling_address, "Bus Address|jp|バス アドレス");
            // Label of the baud rate source setting.
            this.Add(enumTLO.var_hart_baudrate_setting, "Baud Rate Selection|jp|ボーレート 選択");
            // Source code 0 is DIP switches.
            this.Add(enumTLO.en_hart_baudrate_setting_dipswitch, "DIP Switches|jp|ディップスイッチ", 0);
            // Source code 1 is software.
            this.Add(enumTLO.en_hart_baudrate_setting_software, "Software|jp|ソフトウェア", 1);
            // Label of the DIP baud rate, whose four options follow.
            this.Add(enumTLO.var_hart_baudrate_dip, "Baud Rate|jp|ボーレート");
            // These codes are list positions, not baud rates. In this DIP list 9600 is code 0,
            // while in the software list below 9600 is code 3, so the same rate has different
            // codes in the two lists.
            this.Add(enumTLO.en_hart_baudrate_dip_9600, "9600|jp|9600", 0);
            // 19200 is code 1 in the DIP list.
            this.Add(enumTLO.en_hart_baudrate_dip_19200, "19200|jp|19200", 1);
            // 38400 is code 2.
            this.Add(enumTLO.en_hart_baudrate_dip_38400, "38400|jp|38400", 2);
            // The DIP list ends at 57600 with code 3, and 115200 has no DIP entry.
            this.Add(enumTLO.en_hart_baudrate_dip_57600, "57600|jp|57600", 3);
            // Label of the software baud rate with its eight options.
            this.Add(enumTLO.var_hart_baudrate, "Baud Rate|jp|ボーレート");
            // This list runs from 1200 (code 0) to 115200 (code 7). Each rate doubles the one
            // before, except 57600, which is 1.5 × 38400.
            this.Add(enumTLO.en_hart_baudrate_1200, "1200|jp|1200", 0);
            // 2400 is code 1.
            this.Add(enumTLO.en_hart_baudrate_2400, "2400|jp|2400", 1);
            this.Add(enumTLO.en_hart_baudrate_4800, "4800|jp|4800", 2);
            // 9600 is code 3 in this list.
            this.Add(enumTLO.en_hart_baudrate_9600, "9600|jp|9600", 3);
            this.Add(enumTLO.en_hart_baudrate_19200, "19200|jp|19200", 4);
            this.Add(enumTLO.en_hart_baudrate_38400, "38400|jp|38400", 5);
            // For example, GetValue(enumTLO.en_hart_baudrate_57600) returns 6, while
            // GetValue(enumTLO.en_hart_baudrate_dip_57600) returns 3.
            this.Add(enumTLO.en_hart_baudrate_57600, "57600|jp|57600", 6);
            // 115200 is code 7, the highest in the list.
            this.Add(enumTLO.en_hart_baudrate_115200, "115200|jp|115200", 7);
            // Port label, label-only.
            this.Add(enumTLO.var_hart_udp_port, "Port Number|jp|ポート番号");
            // Serial and Ethernet headline labels.
            this.Add(enumTLO.label_hart_serial, "Serial|jp|シリアル");
            this.Add(enumTLO.label_hart_ethernet, "Ethernet|jp|イーサネット");

            #endregion

            // Overview headline labels. The key names are used exactly as spelled.
            this.Add(enumTLO.label_overvirew_system_capabilities, "I/O System Capabilities|jp|I/O システムの性能");
            this.Add(enumTLO.label_overvirew_lifetime_network_statistics, "Lifetime Network Statistics|jp|ネットワーク寿命 統計");
            // The Japanese half ends in full-width spaces.
            this.Add(enumTLO.label_hart_register_order, "Register Order|jp|レジスタ オーダー　　");
            // Refresh label without trailing spaces, unlike the two refresh button texts.
            this.Add(enumTLO.label_refresh, "Refresh|jp|リフレッシュ");
            // Same texts as the root parameterization menus, stored again under label keys.
            this.Add(enumTLO.label_offline, "Offline Parameterization|jp|オフライン パラメーター設定");
            this.Add(enumTLO.label_online, "Online parameterization|jp|オンライン パラメーター設定");


            #region Menu Wired Communication - Protocols - Modbus

            // Modbus menu keys; their Japanese halves end with an ASCII space.
            this.Add(enumTLO.menu_parameter_wired_protocols_modbus, "Modbus|jp|Modbus ");
            this.Add(enumTLO.menu_parameter_wired_protocols_modbus_print, "Modbus|jp|Modbus ");
            this.Add(enumTLO.menu_parameter_wired_protocols_modbus_online, "Modbus|jp|Modbus ");
            // Label for the Modbus address setting menu.
            this.Add(enumTLO.menu_field_control_modbusaddress, "Modbus Address Setting|jp|Modbusアドレス設定");
            // Modbus bus address source, same 0 and 1 codes as the HART source.
            this.Add(enumTLO.var_modbus_polling_address_setting, "Bus Address Selection|jp|バス アドレス選択");
            // DIP switches, code 0.
            this.Add(enumTLO.en_modbus_polling_address_setting_dipswitch, "DIP Switches|jp|ディップスイッチ", 0);
            // Software, code 1.
            this.Add(enumTLO.en_modbus_polling_address_setting_software, "Software|jp|ソフトウェア", 1);
            // Two bus address labels with one text: DIP and software.
            this.Add(enumTLO.var_modbus_polling_address_dip, "Bus Address|jp|バス アドレス");
            this.Add(enumTLO.var_modbus_polling_address, "Bus Address|jp|バス アドレス");
            // Label of the Modbus baud rate source.
            this.Add(enumTLO.var_modbus_baudrate_setting, "Baud Rate Selection|jp|ボーレート選択");
            // DIP switches, code 0.
            this.Add(enumTLO.en_modbus_baudrate_setting_dipswitch, "DIP Switches|jp|ディップスイッチ", 0);
            // Software, code 1.
            this.Add(enumTLO.en_modbus_baudrate_setting_software, "Software|jp|ソフトウェア", 1);
            // The DIP and software baud rate keys share one text.
            this.Add(enumTLO.var_modbus_baudrate_dip, "Baud Rate|jp|ボーレート");
            this.Add(enumTLO.var_modbus_baudrate, "Baud Rate|jp|ボーレート");
            // This uses the same 0 to 7 coding as the HART software baud-rate list above.
            this.Add(enumTLO.en_modbus_baudrate_1200, "1200|jp|1200", 0);
            this.Add(enumTLO.en_modbus_baudrate_2400, "2400|jp|2400", 1);
            this.Add(enumTLO.en_modbus_baudrate_4800, "4800|jp|4800", 2);
            // 9600 is code 3.
            this.Add(enumTLO.en_modbus_baudrate_9600, "9600|jp|9600", 3);
            this.Add(enumTLO.en_modbus_baudrate_19200, "19200|jp|19200", 4);
            this.Add(enumTLO.en_modbus_baudrate_38400, "38400|jp|38400", 5);
            this.Add(enumTLO.en_modbus_baudrate_57600, "57600|jp|57600", 6);
            // 115200 is code 7.
            this.Add(enumTLO.en_modbus_baudrate_115200, "115200|jp|115200", 7);
            // The Japanese half is padded with trailing ASCII spaces, which are part of the stored
            // label.
            this.Add(enumTLO.var_modbus_parity, "Parity Bit|jp|パリティビット         ");
            // Parity options: none 0, odd 1, even 2.
            this.Add(enumTLO.en_modbus_parity_none, "None|jp|無し", 0);
            // Odd parity, code 1.
            this.Add(enumTLO.en_modbus_parity_odd, "Odd|jp|奇数", 1);
            // Even parity, code 2.
            this.Add(enumTLO.en_modbus_parity_even, "Even|jp|偶数", 2);
            this.Add(enumTLO.var_modbus_stopbits, "Stop Bit|jp|ストップビット");
            // The codes are positions: 1 stop bit is 0, 1.5 is 1 and 2 is 2. The Japanese half
            // writes 1.5 with a decimal comma.
            this.Add(enumTLO.en_modbus_stopbits_1, "1|jp|1", 0);
            // 1.5 stop bits, code 1.
            this.Add(enumTLO.en_modbus_stopbits_1_5, "1.5|jp|1,5", 1);
            // 2 stop bits, code 2.
            this.Add(enumTLO.en_modbus_stopbits_2, "2|jp|2", 2);
            // Port label, label-only.
            this.Add(enumTLO.var_modbus_udp_port, "Port Number|jp|ポート番号");

            #endregion

            #region Menu Wired Communication - Protocols - AMS Routing

            // The routing menu has a plain and a print key with one text.
            this.Add(enumTLO.menu_parameter_wired_protocols_ams, "AMS|jp|AMS");
            this.Add(enumTLO.menu_parameter_wired_protocols_ams_print, "AMS|jp|AMS");
            // Port label, label-only.
            this.Add(enumTLO.var_ams_tcp_port, "Port Number|jp|ポート番号");
            // Address label, label-only.
            this.Add(enumTLO.var_mac_address, "MAC Address|jp|MAC アドレス");

            #endregion

            #endregion

            #endregion

            #region Menu wired communication - MODBUS - Map Modbus Register & CMD30 Start Address

            // Register types for Modbus mapping, 0 to 3: holding status, input status, holding
            // register, input register.
            this.Add(enumTLO.en_modbus_map_register_type_holding_status, "Holding Status|jp|ホールディング ステータス", 0);
            // Input status, code 1.
            this.Add(enumTLO.en_modbus_map_register_type_input_status, "Input Status|jp|インプット ステータス", 1);
            // Holding register, code 2.
            this.Add(enumTLO.en_modbus_map_register_type_holding_register, "Holding Register|jp|ホールディング レジスタ", 2);
            // Input register, code 3.
            this.Add(enumTLO.en_modbus_map_register_type_input_register, "Input Register|jp|インプット レジスター", 3);

            // Information codes 0 to 4. The info mapping codes further down number related items
            // differently; Modbus status is 3 here and 14 there.
            this.Add(enumTLO.en_modbus_map_information_code_hart_status, "HART Status|jp|HART ステータス", 0);
            // Code 1.
            this.Add(enumTLO.en_modbus_map_information_code_cmd48_status, "Cmd 48 Status|jp|Cmd 48 ステータス", 1);
            // Code 2.
            this.Add(enumTLO.en_modbus_map_information_code_device_variables, "Device Variables|jp|デバイス変数", 2);
            // Code 3.
            this.Add(enumTLO.en_modbus_map_information_code_modbus_status, "ModBus Status|jp|ModBus ステータス", 3);
            // Code 4, the last information code.
            this.Add(enumTLO.en_modbus_map_information_code_discrete_variables, "Discrete Variables|jp|離散変数", 4);

            // The option codes run from 0 to 3, while the shown numbers run from 1 to 4. So code n
            // shows as "Swap Option n+1".
            this.Add(enumTLO.en_modbus_map_swap_option_1, "Swap Option 1|jp|スワップ オプション 1", 0);
            // The Japanese half has a trailing ASCII space.
            this.Add(enumTLO.en_modbus_map_swap_option_2, "Swap Option 2|jp|スワップ オプション 2 ", 1);
            // Code 2, shown as option 3.
            this.Add(enumTLO.en_modbus_map_swap_option_3, "Swap Option 3|jp|スワップ オプション 3", 2);
            // Code 3, shown as option 4.
            this.Add(enumTLO.en_modbus_map_swap_option_4, "Swap Option 4|jp|スワップ オプション 4", 3);

            #endregion

            #region Menu wired communication - MODBUS - Map Modbus Register - Unmap Register

            // All four unmapping actions are registered with the text "UDP". They are told apart
            // only by their codes, 0 to 3.
            this.Add(enumTLO.en_modbus_map_unmapping_action_cancel_single_register, "UDP|jp|UDP", 0);
            // Code 1 of the unmapping actions.
            this.Add(enumTLO.en_modbus_map_unmapping_action_cancel_all_register_of_specified_type, "UDP|jp|UDP", 1);
            // Code 2.
            this.Add(enumTLO.en_modbus_map_unmapping_action_cancel_all_register_of_specified_device, "UDP|jp|UDP", 2);
            // Code 3. Since all four texts are equal, a display built from GetLabel alone cannot
            // distinguish these actions.
            this.Add(enumTLO.en_modbus_map_unmapping_action_cancel_all_existing_registers_mapping, "UDP|jp|UDP", 3);

            #endregion

            #region Menu Wired Communication - Protocols - HART Routing

            // TCP/UDP settings, label-only except for the mode options.
            this.Add(enumTLO.var_tcpudp_address, "TCP/UDP address|jp|TCP/UDP アドレス");
            this.Add(enumTLO.var_tcpudp_port, "TCP/UDP port|jp|TCP/UDP ポート");
            // Label of the mode variable.
            this.Add(enumTLO.var_tcpudp_mode, "TCP/UDP mode|jp|TCP/UDP モード");
            // TCP/UDP mode: UDP 0, TCP 1.
            this.Add(enumTLO.en_tcpudp_mode_udp, "UDP|jp|UDP", 0);
            // TCP, code 1.
            this.Add(enumTLO.en_tcpudp_mode_tcp, "TCP|jp|TCP", 1);

            #endregion

            #region Menu shadowlist

            // The instrument list root menu has an online and an offline key with one text.
            this.Add(enumTLO.root_menu_shadowlist, "Instrument List|jp|デバイスリスト");
            this.Add(enumTLO.root_menu_shadowlist_offline, "Instrument List|jp|デバイスリスト");
            // Shadow list button labels, label-only.
            this.Add(enumTLO.button_shadowlist_deletedevice, "Delete Selected Device|jp|選択デバイスの削除");
            this.Add(enumTLO.button_shadowlist_export, "Export CSV|jp|CSVのエクスポート");
            this.Add(enumTLO.button_shadowlist_import, "Import CSV|jp|CSVのインポート");
            // Refresh text with five trailing full-width spaces in the Japanese half.
            this.Add(enumTLO.button_shadowlist_upload, "Refresh|jp|リフレッシュ　　　　　");
            this.Add(enumTLO.button_shadowlist_download, "Apply|jp|適用");
            // Button label, no code.
            this.Add(enumTLO.button_shadowlist_generate, "Import Project Tree|jp|プロジェクトツリーのインポート");
            // Button label, no code.
            this.Add(enumTLO.button_shadowlist_add, "Add device|jp|デバイスの追加");

            // Yes/no question stored as a table entry rather than a constant.
            this.Add(enumTLO.msg_deleteentry, "Delete selected entry from shadowlist?|jp|シャドーリスト からの選択されたエントリを削除しますか。");
            // Short failure labels, label-only.
            this.Add(enumTLO.label_message_export_failed, "Export failed|jp|エクスポートの失敗");
            // Write failure label.
            this.Add(enumTLO.label_message_write_failed, "Write failed|jp|書き込みの失敗");
            // Only {1} appears here and {0} is not used. string.Format allows unused arguments, so
            // callers can still pass both the long tag and the index.
            this.Add(enumTLO.label_shadowlist_warning_extendend_device_type_code_wrong, "Extended Device Type Code wrong on index ({1})|jp|インデックス({1})の拡張デバイスタイプコードに誤りがあります");
            // {0} is the long tag and {1} is the index, in both halves. The Japanese half puts
            // them in a different order, which the numbered placeholders allow.
            this.Add(enumTLO.label_shadowlist_warning_duplicate_longtag, "Long tag '{0}' on index ({1}) is used more than once|jp|インデックス({1})のロングタグ（{0}）は、一度以上使用されます");
            // Like the type code warning, only {1}, the index, is used, and a passed {0} is
            // ignored.
            this.Add(enumTLO.label_shadowlist_warning_duplicate_io_channel, "IO-Card/Channel combination on index ({1}) is used more than once|jp|インデックス({1})のＩＯカード／チャネルの組み合わせは、一度以上使用されます");
            // Only {1} is used.
            this.Add(enumTLO.label_shadowlist_warning_duplicate_unique_id, "Device ID/Ext. Device Code combination  on index ({1}) is used more than once|jp|インデックス({1})のデバイスＩＤ／拡張デバイスコードの組み合わせは、一度以上使用されます");
            // Only {1} is used.
            this.Add(enumTLO.label_shadowlist_error_empty_field, "Device on index ({1}) has at least one empty field|jp|インデックス({1})のデバイスは少なくとも1つの空のフィールドを持っています");
            // Only {1} is used.
            this.Add(enumTLO.label_shadowlist_error_empty_longtag_unique_id, "Long tag shouldn't be empty if Device ID/Ext. Device Code is empty on index ({1})|jp|もし インデックス({1})のデバイスＩＤ／拡張デバイスコードが空ならば、ロングタグは空であってはなりません");
            // Uses both {0} and {1}. With long tag "T1" at index 4, the English half reads "Long
            // tag 'T1' on index (4) is used more than once and Device ID/Ext. Device Code is
            // empty".
            this.Add(enumTLO.label_shadowlist_error_duplicate_longtag, "Long tag '{0}' on index ({1}) is used more than once and Device ID/Ext. Device Code is empty|jp|インデックス ({1})の、ロングタグ '{0}' は一度以上使用され、デバイスＩＤ／拡張デバイスコードは空です");
            // Only {1} is used.
            this.Add(enumTLO.label_shadowlist_error_no_parent, "Device on index ({1}) has no parent device|jp|インデックス({1})のデバイスは親デバイスを持っていません");
            // The valid IO-Card range named in the text is 1 to 250.
            this.Add(enumTLO.label_shadowlist_error_iocard_zero, "Device on index ({1}) has not IO-Card between 1..250|jp|インデックス({1})のデバイスは 1..250間のIOカードを持っていません");

            #endregion

            #region Menu diagnosis

            #region Root Menu

            // Root diagnosis menu label.
            this.Add(enumTLO.root_menu_online_diagnosis, "Diagnostics|jp|診断");

            #endregion

            // Identification menu label for diagnosis.
            this.Add(enumTLO.menu_diag_identification, "Identification|jp|識別");

            #region Menu wireless communication Overview

            // Wireless communication diagnosis menu.
            this.Add(enumTLO.menu_diag_wireless_communication, "Wireless Communication|jp|ワイヤレス通信");

            // Overview menu label.
            this.Add(enumTLO.menu_diag_wireless_overview, "Overview|jp|概観");
            // Diagnosis statistics labels, label-only.
            this.Add(enumTLO.var_uptime, "Uptime|jp|アップタイム");
            // The word "Motes" stays in Latin letters in the Japanese half.
            this.Add(enumTLO.var_num_live_motes, "Number of Live Motes|jp|Live Motes の数");
            // Label-only.
            this.Add(enumTLO.var_num_unreachable_motes, "Number of unreachable Motes|jp|到達不可能なMotes の数");
            // Label-only.
            this.Add(enumTLO.var_num_allarms, "Number of Alarms|jp|アラーム数");
            // Label-only.
            this.Add(enumTLO.var_network_statistic, "Network Statistics|jp|ネットワーク統計");

            #endregion

            #region Menu wireless communication Detail

            // Same text as the wireless details menu above.
            this.Add(enumTLO.menu_diag_wireless_detail, "Details|jp|詳細　");
            // The Japanese half ends with an ASCII space.
            this.Add(enumTLO.var_device_longaddress_hex, "Unique ID|jp|固有ID ");

            #endregion

            #region Menu offline parameterization Overview

            // Wired communication diagnosis labels.
            this.Add(enumTLO.menu_diag_wired_communication_overview, "Overview|jp|概観");
            // HART diagnosis menu.
            this.Add(enumTLO.menu_diag_wired_communication_hart, "HART|jp|HART");

            // Wired communication diagnosis menu.
            this.Add(enumTLO.menu_diag_wired_communication, "Wired Communication|jp|有線通信");
            // Message counters, label-only.
            this.Add(enumTLO.var_messages_received_through_host, "Messages received through HOST|jp|ホストを通して受信したメッセージ");
            // Label-only.
            this.Add(enumTLO.var_messages_returned_to_host, "Messages returned to HOST|jp|ホストへと戻ったメッセージ");
            // Label-only.
            this.Add(enumTLO.var_number_of_requests_forwarded_to_io_system, "Number of Requests forwarded to IO System|jp|IOシステムへと送られたリクエストの数");
            // Label-only.
            this.Add(enumTLO.var_number_of_responses_returned_from_io_system, "Number of responses returned from IO system|jp|IOシステムから戻ってきたレスポンドの数");

            // Label of the first device-specific status byte. Its bit options follow.
            this.Add(enumTLO.var_device_specific_status_0, "Extended Device Malfunction|jp|拡張デバイス 機能不良");
            // These option codes are single bits: 1, 2, 4, 8, 64 and 128. The codes 16 and 32 have
            // no entry in this group, so any number of them can be set in one byte at the same
            // time.
            this.Add(enumTLO.en_device_specific_status_0_manager_fault, "Manager fault|jp|マネージャー 不良", 1);
            // Example: a byte of 1 + 8 = 9 means manager fault and Ethernet communication fault.
            this.Add(enumTLO.en_device_specific_status_0_non_volatile_memory_defect, "Non-Volatile Memory Defect|jp|不揮発性メモリ 欠陥", 2);
            // The Japanese half ends in many full-width spaces.
            this.Add(enumTLO.en_device_specific_status_0_volatile_memory_defect, "Volatile Memory Defect|jp|揮発性メモリ 欠陥　　　　　　　　", 4);
            // Bit 8.
            this.Add(enumTLO.en_device_specific_status_0_ethernet_communication_fault, "Ethernet communication fault|jp|イーサネット通信 不良", 8);
            // Bit 64.
            this.Add(enumTLO.en_device_specific_status_0_electronic_defect, "Electronic defect|jp|電子欠陥", 64);
            // Bit 128, the highest bit of the byte.
            this.Add(enumTLO.en_device_specific_status_0_rs_485_communication_fault, "RS-485 communication fault|jp|RS-485通信不良", 128);
            // Label of the second status byte.
            this.Add(enumTLO.var_device_specific_status_1, "Gateway Operation in Progress|jp|ゲートウエイ動作 進行中");
            // The bit codes in this group are 2, 4, 8, 32, 64 and 128. Bits 1 and 16 have no text.
            this.Add(enumTLO.en_device_specific_status_1_block_transfer, "Block transfer|jp|ブロック転送", 2);
            // Example: a byte of 40 is 32 + 8, so self-test and list rebuild are both set.
            this.Add(enumTLO.en_device_specific_status_1_delayed_answer, "Delayed answer|jp|遅延応答", 4);
            // Bit 8.
            this.Add(enumTLO.en_device_specific_status_1_self_test, "Self-test|jp|セルフテスト", 8);
            // Bit 32.
            this.Add(enumTLO.en_device_specific_status_1_file_update, "List rebuild|jp|リストの再構築", 32);
            // Bit 64.
            this.Add(enumTLO.en_device_specific_status_1_network_manager_reset_ongoing, "Network Manager Reset ongoing|jp|ネットワークマネージャー  リセット 進行中", 64);
            // Bit 128.
            this.Add(enumTLO.en_device_specific_status_1_start_up_phase, "Start-up phase|jp|始動段階", 128);
            // Label of the third status byte.
            this.Add(enumTLO.var_device_specific_status_2, "Extended List changes|jp|拡張リストの変更");
            // Only bits 1 and 4 have entries here. For example, a byte of 5 means both list
            // changes.
            this.Add(enumTLO.en_device_specific_status_2_instrument_list_changed, "Instrument List Changed|jp|デバイスリストの変更", 1);
            // Bit 4.
            this.Add(enumTLO.en_device_specific_status_2_active_device_list_changed, "Active Device List changed|jp|アクティブ デバイス リストの変更", 4);
            // Label of the cumulative status byte.
            this.Add(enumTLO.var_device_specific_status_3, "Cumulative Device Status|jp|累積 デバイス ステータス");
            // All eight bits, from 1 to 128, have a text, so a status byte of 255 maps to all
            // eight entries.
            this.Add(enumTLO.en_device_specific_status_3_primary_variable_out_of_limits, "Primary Variable Out of Limits|jp|限界外の主要変数 ", 1);
            // Example: 130 = 128 + 2 gives device malfunction and non-primary variable out of
            // limits.
            this.Add(enumTLO.en_device_specific_status_3_non_primary_variable_out_of_limits, "Non-Primary Variable Out of Limits|jp|限界外の非主要変数 ", 2);
            // Bit 4.
            this.Add(enumTLO.en_device_specific_status_3_loop_current_saturated, "Loop Current Saturated|jp|ループ電流　飽和", 4);
            // Bit 8.
            this.Add(enumTLO.en_device_specific_status_3_loop_current_fixed, "Loop Current Fixed|jp|ループ電流　固定", 8);
            // Bit 16.
            this.Add(enumTLO.en_device_specific_status_3_more_status_available, "More Status Available|jp|より多くのステータス　利用可能", 16);
            // Bit 32. The Japanese half ends in full-width spaces.
            this.Add(enumTLO.en_device_specific_status_3_cold_start, "Cold Start|jp|コールドスタート　　　", 32);
            // Bit 64.
            this.Add(enumTLO.en_device_specific_status_3_configuration_changed, "Configuration Changed|jp|設定変更されました", 64);
            // Bit 128.
            this.Add(enumTLO.en_device_specific_status_3_device_malfunction, "Device malfunction|jp|デバイス 機能不良", 128);
            // Label of the cumulative extended status.
            this.Add(enumTLO.var_device_specific_status_4, "Cumulative Extended Device Status|jp|累積 拡張デバイス ステータス");
            // Bit 1.
            this.Add(enumTLO.en_device_specific_status_4_maintenance_required, "Maintenance Required|jp|保全必要", 1);
            // Bit 2.
            this.Add(enumTLO.en_device_specific_status_4_device_variable_alert, "Device Variable Alert|jp|デバイス変数 警告", 2);
            // Bits 1, 2 and 4; a value of 6 sets device variable alert and critical power failure.
            this.Add(enumTLO.en_device_specific_status_4_critical_power_failure, "Critical Power Failure|jp|臨界出力 不良", 4);
            // Label of the operation-in-progress byte.
            this.Add(enumTLO.var_device_specific_status_5, "Device Operation in Progress|jp|デバイス動作 進行中");
            // The codes are 2, 4 and 8. Which text goes with which bit follows the code in the
            // third argument, not the key name.
            this.Add(enumTLO.en_device_specific_status_5_device_update_procedure, "\"Configuration Changed bit reset\" procedure|jp|\"設定変更のビット リセット\" プロシージャ", 2);
            // Bit 4.
            this.Add(enumTLO.en_device_specific_status_5_sub_device_update_procedure, "\"Sub-Device update\" procedure|jp|\"サブデバイス アップデート\" プロシージャ", 4);
            // Bit 8.
            this.Add(enumTLO.en_device_specific_status_5_configuration_changed_bit_reset_procedure, "\"Device update\" procedure|jp|\"デバイス アップデート\" プロシージャ", 8);

            // Status labels, label-only.
            this.Add(enumTLO.var_extended_device_status, "Extended Device Status|jp|拡張デバイスステータス");
            // Label-only.
            this.Add(enumTLO.var_device_operating_mode, "Device Operating Mode|jp|デバイス 動作モード");
            // The Japanese half ends with an ASCII space.
            this.Add(enumTLO.var_standardized_status_0, "Standardized Status 0|jp|標準化された ステータス0 ");
            // Label-only.
            this.Add(enumTLO.var_analog_channel_saturated, "Analog Channel Saturated|jp|アナログチャネル 飽和");
            // The Japanese half ends with an ASCII space.
            this.Add(enumTLO.var_standardized_status_2, "Standardized Status 2|jp|標準化された ステータス2 ");
            // Label-only.
            this.Add(enumTLO.var_standardized_status_3, "Standardized Status 3|jp|標準化された ステータス3");

            #endregion

            #endregion

            #region Method self_test

            // The root reset menu and the reset method share one text under two keys.
            this.Add(enumTLO.root_menu_online_reset, "Device Reset|jp|デバイス リセット");
            // Method label, no code.
            this.Add(enumTLO.method_reset_instrumentlist, "Rebuild Instrument List|jp|デバイスリストの再構築");
            // Same text as the root reset menu.
            this.Add(enumTLO.method_reset, "Device Reset|jp|デバイス リセット");
            // Method label, no code.
            this.Add(enumTLO.method_reform_network, "Reform Network|jp|ネットワークの再構築");

            #endregion

            #region Method perform_self_test

            // Root self-test menu label.
            this.Add(enumTLO.root_menu_online_self_test, "Self test|jp|セルフテスト");
            // Method label, no code.
            this.Add(enumTLO.method_perform_self_test, "Perform Self-Test|jp|セルフテストの実行");

            #endregion

            #region Menu General / Parameter Identification

            // Each country is identified by the numeric code in the third argument. The codes are
            // not in alphabetical order and are used as given.
            this.Add(enumTLO.en_country_code_afghanistan, "Afghanistan|jp|アフガニスタン", 16710);
            // GetValue returns the code given here, for example 16716 for this key. The label
            // itself carries only the name.
            this.Add(enumTLO.en_country_code_albania, "Albania|jp|アルバニア", 16716);
            // The entries follow the English names mostly alphabetically, but the codes do not
            // rise in that order: Algeria's 17498 sits between Albania's 16716 and American
            // Samoa's 16723.
            this.Add(enumTLO.en_country_code_algeria, "Algeria|jp|アルジェリア", 17498);
            this.Add(enumTLO.en_country_code_american_samoa, "American Samoa|jp|米サモア", 16723);
            this.Add(enumTLO.en_country_code_andorra, "Andorra|jp|アンドラ", 16708);
            this.Add(enumTLO.en_country_code_angola, "Angola|jp|アンゴラ", 16719);
            this.Add(enumTLO.en_country_code_anguilla, "Anguilla|jp|アングィラ", 16713);
            this.Add(enumTLO.en_country_code_antarctica, "Antarctica|jp|南極", 16721);
            this.Add(enumTLO.en_country_code_antigua_and_barbuda, "Antigua And Barbuda|jp|アンチグア バーブーダ", 16711);
            this.Add(enumTLO.en_country_code_argentina, "Argentina|jp|アルゼンチン", 16722);
            this.Add(enumTLO.en_country_code_armenia, "Armenia|jp|アルメニア", 16717);
            this.Add(enumTLO.en_country_code_aruba, "Aruba|jp|アルバ", 16727);
            this.Add(enumTLO.en_country_code_australia, "Australia|jp|オーストラリア", 16725);
            this.Add(enumTLO.en_country_code_austria, "Austria|jp|オーストリア", 16724);
            this.Add(enumTLO.en_country_code_azerbaijan, "Azerbaijan|jp|アゼルバイジャン", 16730);
            this.Add(enumTLO.en_country_code_bahamas, "Bahamas|jp|バハマ", 16979);
            this.Add(enumTLO.en_country_code_bahrain, "Bahrain|jp|バーレーン", 16968);
            this.Add(enumTLO.en_country_code_bangladesh, "Bangladesh|jp|バングラデシュ", 16964);
            this.Add(enumTLO.en_country_code_barbados, "Barbados|jp|バルバドス", 16962);
            this.Add(enumTLO.en_country_code_belarus, "Belarus|jp|ベラルーシ", 16985);
            this.Add(enumTLO.en_country_code_belgium, "Belgium|jp|ベルギー", 16965);
            this.Add(enumTLO.en_country_code_belize, "Belize|jp|ベリーズ", 16986);
            this.Add(enumTLO.en_country_code_benin, "Benin|jp|ベナン", 16970);
            this.Add(enumTLO.en_country_code_bermuda, "Bermuda|jp|バミューダ諸島", 16973);
            this.Add(enumTLO.en_country_code_bhutan, "Bhutan|jp|ブータン王国", 16980);
            this.Add(enumTLO.en_country_code_bolivia, "Bolivia|jp|ボリビア多民族国", 16975);
            this.Add(enumTLO.en_country_code_bosnia_and_herzegowina, "Bosnia And Herzegowina|jp|ボスニア・ヘルツェゴビナ", 16961);
            this.Add(enumTLO.en_country_code_botswana, "Botswana|jp|ボツワナ", 16983);
            this.Add(enumTLO.en_country_code_bouvet_island, "Bouvet Island|jp|ブーヴェ島", 16982);
            this.Add(enumTLO.en_country_code_brazil, "Brazil|jp|ブラジル", 16978);
            this.Add(enumTLO.en_country_code_british_indian_ocean_territory, "British Indian Ocean Territory|jp|英領インド洋地域", 18767);
            this.Add(enumTLO.en_country_code_brunei_darussalam, "Brunei Darussalam|jp|ブルネイ・ダルサラーム国", 16974);
            this.Add(enumTLO.en_country_code_bulgaria, "Bulgaria|jp|ブルガリア", 16967);
            this.Add(enumTLO.en_country_code_burkina_faso, "Burkina Faso|jp|ブルキナファソ", 16966);
            this.Add(enumTLO.en_country_code_burundi, "Burundi|jp|ブルンジ", 16969);
            this.Add(enumTLO.en_country_code_cambodia, "Cambodia|jp|カンボジア", 19272);
            this.Add(enumTLO.en_country_code_cameroon, "Cameroon|jp|カメルーン", 17229);
            this.Add(enumTLO.en_country_code_canada, "Canada|jp|カナダ", 17217);
            this.Add(enumTLO.en_country_code_cape_verde, "Cape Verde|jp|カーボベルデ", 17238);
            this.Add(enumTLO.en_country_code_cayman_islands, "Cayman Islands|jp|ケイマン諸島", 19289);
            this.Add(enumTLO.en_country_code_central_african_republic, "Central African Republic|jp|中央アフリカ共和国", 17222);
            this.Add(enumTLO.en_country_code_chad, "Chad|jp|チャド", 21572);
            this.Add(enumTLO.en_country_code_chile, "Chile|jp|チリ", 17228);
            this.Add(enumTLO.en_country_code_china, "China|jp|中華人民共和国", 17230);
            this.Add(enumTLO.en_country_code_christmas_island, "Christmas Island|jp|クリスマス島", 17240);
            this.Add(enumTLO.en_country_code_cocos__keeling__islands, "Cocos (Keeling) Islands|jp|ココス（キーリング）諸島", 17219);
            this.Add(enumTLO.en_country_code_colombia, "Colombia|jp|コロンビア", 17231);
            this.Add(enumTLO.en_country_code_comoros, "Comoros|jp|コモロ", 19277);
            this.Add(enumTLO.en_country_code_congo, "Congo|jp|コンゴ共和国", 17223);
            this.Add(enumTLO.en_country_code_cook_islands, "Cook Islands|jp|クック諸島", 17227);
            this.Add(enumTLO.en_country_code_costa_rica, "Costa Rica|jp|コスタリカ", 17234);
            this.Add(enumTLO.en_country_code_cote_d_ivoire, "Cote d'Ivoire|jp|コートジボワール", 17225);
            this.Add(enumTLO.en_country_code_croatia__local_name__hrvatska_, "Croatia (local name: Hrvatska)|jp|クロアチア（フルバツカ）", 18514);
            this.Add(enumTLO.en_country_code_cuba, "Cuba|jp|キューバ", 17237);
            this.Add(enumTLO.en_country_code_cyprus, "Cyprus|jp|キプロス", 17241);
            this.Add(enumTLO.en_country_code_czech_republic, "Czech Republic|jp|チェコ共和国", 17242);
            // Label text and code are unrelated; only the third argument sets the code.
            this.Add(enumTLO.en_country_code_denmark, "Denmark|jp|デンマーク", 17483);
            this.Add(enumTLO.en_country_code_djibouti, "Djibouti|jp|ジブチ", 17482);
            this.Add(enumTLO.en_country_code_dominica, "Dominica|jp|ドミニカ国", 17485);
            this.Add(enumTLO.en_country_code_dominican_republic, "Dominican Republic|jp|ドミニカ共和国", 17487);
            this.Add(enumTLO.en_country_code_east_timor, "East Timor|jp|東チモール", 21584);
            this.Add(enumTLO.en_country_code_ecuador, "Ecuador|jp|エクアドル", 17731);
            this.Add(enumTLO.en_country_code_egypt, "Egypt|jp|エジプト", 17735);
            this.Add(enumTLO.en_country_code_el_salvador, "El Salvador|jp|エルサルバドル", 21334);
            this.Add(enumTLO.en_country_code_equatorial_guinea, "Equatorial Guinea|jp|赤道ギニア", 18257);
            this.Add(enumTLO.en_country_code_eritrea, "Eritrea|jp|エリトリア", 17746);
            this.Add(enumTLO.en_country_code_estonia, "Estonia|jp|エストニア", 17733);
            this.Add(enumTLO.en_country_code_ethiopia, "Ethiopia|jp|エチオピア", 17748);
            this.Add(enumTLO.en_country_code_europe__ssgfi_only_, "Europe (SSGFI only)|jp|ヨーロッパ（SSGFI のみ）", 17749);
            this.Add(enumTLO.en_country_code_falkland_islands__malvinas_, "Falkland Islands (Malvinas)|jp|フォークランド諸島（マルビナス諸島）", 17995);
            this.Add(enumTLO.en_country_code_faroe_islands, "Faroe Islands|jp|フェロー諸島", 17999);
            this.Add(enumTLO.en_country_code_fiji, "Fiji|jp|フィジー", 17994);
            this.Add(enumTLO.en_country_code_finland, "Finland|jp|フィンランド", 17993);
            this.Add(enumTLO.en_country_code_france, "France|jp|フランス", 18002);
            this.Add(enumTLO.en_country_code_france__metropolitan, "France, Metropolitan|jp|フランス・メトロポリテーヌ", 18008);
            this.Add(enumTLO.en_country_code_french_guiana, "French Guiana|jp|仏領ギアナ", 18246);
            this.Add(enumTLO.en_country_code_french_polynesia, "French Polynesia|jp|仏領ポリネシア", 20550);
            this.Add(enumTLO.en_country_code_french_southern_territories, "French Southern Territories|jp|仏領南方・南極地域", 21574);
            this.Add(enumTLO.en_country_code_gabon, "Gabon|jp|ガボン", 18241);
            this.Add(enumTLO.en_country_code_gambia, "Gambia|jp|ガンビア", 18253);
            this.Add(enumTLO.en_country_code_georgia, "Georgia|jp|グルジア", 18245);
            // Germany's code is 17477.
            this.Add(enumTLO.en_country_code_germany, "Germany|jp|ドイツ", 17477);
            this.Add(enumTLO.en_country_code_ghana, "Ghana|jp|ガーナ", 18248);
            this.Add(enumTLO.en_country_code_gibraltar, "Gibraltar|jp|ジブラルタル", 18249);
            this.Add(enumTLO.en_country_code_greece, "Greece|jp|ギリシャ", 18258);
            this.Add(enumTLO.en_country_code_greenland, "Greenland|jp|グリーンランド", 18252);
            this.Add(enumTLO.en_country_code_grenada, "Grenada|jp|グラナダ", 18244);
            this.Add(enumTLO.en_country_code_guadeloupe, "Guadeloupe|jp|グアドループ島", 18256);
            this.Add(enumTLO.en_country_code_guam, "Guam|jp|グアム島", 18261);
            this.Add(enumTLO.en_country_code_guatemala, "Guatemala|jp|グアテマラ", 18260);
            this.Add(enumTLO.en_country_code_guinea, "Guinea|jp|ギニア", 18254);
            this.Add(enumTLO.en_country_code_guinea_bissau, "Guinea-Bissau|jp|ギニアビサウ", 18263);
            this.Add(enumTLO.en_country_code_guyana, "Guyana|jp|ガイアナ", 18265);
            this.Add(enumTLO.en_country_code_haiti, "Haiti|jp|ハイチ", 18516);
            this.Add(enumTLO.en_country_code_heard_and_mc_donald_islands, "Heard And Mc Donald Islands|jp|ハード島、マクドナルド諸島", 18509);
            this.Add(enumTLO.en_country_code_honduras, "Honduras|jp|ホンジュラス", 18510);
            this.Add(enumTLO.en_country_code_hong_kong, "Hong Kong|jp|香港", 18507);
            this.Add(enumTLO.en_country_code_hungary, "Hungary|jp|ハンガリー", 18517);
            this.Add(enumTLO.en_country_code_iceland, "Iceland|jp|アイスランド", 18771);
            this.Add(enumTLO.en_country_code_india, "India|jp|インド", 18766);
            this.Add(enumTLO.en_country_code_indonesia, "Indonesia|jp|インドネシア", 18756);
            this.Add(enumTLO.en_country_code_international__ssgfi_only_, "International (SSGFI only)|jp|インターナショナル（SSGFI のみ）", 18761);
            this.Add(enumTLO.en_country_code_iran__islamic_republic_of_, "Iran (Islamic Republic Of)|jp|イラン", 18770);
            this.Add(enumTLO.en_country_code_iraq, "Iraq|jp|イラク", 18769);
            this.Add(enumTLO.en_country_code_ireland, "Ireland|jp|アイルランド共和国", 18757);
            this.Add(enumTLO.en_country_code_israel, "Israel|jp|イスラエル", 18764);
            this.Add(enumTLO.en_country_code_italy, "Italy|jp|イタリア", 18772);
            this.Add(enumTLO.en_country_code_jamaica, "Jamaica|jp|ジャマイカ", 19021);
            // The Japan entry stores its code like every other country.
            this.Add(enumTLO.en_country_code_japan, "Japan|jp|日本", 19024);
            // The Japanese half has trailing full-width spaces, which are kept.
            this.Add(enumTLO.en_country_code_jordan, "Jordan|jp|ヨルダン　　", 19023);
            this.Add(enumTLO.en_country_code_kazakhstan, "Kazakhstan|jp|カザフスタン", 19290);
            this.Add(enumTLO.en_country_code_kenya, "Kenya|jp|ケニア", 19269);
            // Trailing full-width space in the Japanese half.
            this.Add(enumTLO.en_country_code_kiribati, "Kiribati|jp|キリバス　", 19273);
            this.Add(enumTLO.en_country_code_korea__democratic_people_s_republic_of, "Korea, Democratic People's Republic Of|jp|北朝鮮", 19280);
            this.Add(enumTLO.en_country_code_korea__republic_of, "Korea, Republic Of|jp|韓国", 19282);
            this.Add(enumTLO.en_country_code_kuwait, "Kuwait|jp|クウェート", 19287);
            this.Add(enumTLO.en_country_code_kyrgyzstan, "Kyrgyzstan|jp|キルギスタン", 19271);
            this.Add(enumTLO.en_country_code_lao_people_s_democratic_republic, "Lao People's Democratic Republic|jp|ラオス人民民主共和国", 19521);
            this.Add(enumTLO.en_country_code_latvia, "Latvia|jp|ラトビア", 19542);
            this.Add(enumTLO.en_country_code_lebanon, "Lebanon|jp|レバノン", 19522);
            this.Add(enumTLO.en_country_code_lesotho, "Lesotho|jp|レソト", 19539);
            this.Add(enumTLO.en_country_code_liberia, "Liberia|jp|リベリア", 19538);
            this.Add(enumTLO.en_country_code_libyan_arab_jamahiriya, "Libyan Arab Jamahiriya|jp|大リビア・アラブ ジャマーヒリーヤ国", 19545);
            this.Add(enumTLO.en_country_code_liechtenstein, "Liechtenstein|jp|リヒテンシュタイン", 19529);
            this.Add(enumTLO.en_country_code_lithuania, "Lithuania|jp|リトアニア", 19540);
            this.Add(enumTLO.en_country_code_luxembourg, "Luxembourg|jp|ルクセンブルク", 19541);
            this.Add(enumTLO.en_country_code_macau, "Macau|jp|マカオ", 19791);
            this.Add(enumTLO.en_country_code_macedonia__the_former_yugoslav_republic_of, "Macedonia, The Former Yugoslav Republic Of|jp|マケドニア", 19787);
            this.Add(enumTLO.en_country_code_madagascar, "Madagascar|jp|マダガスカル", 19783);
            this.Add(enumTLO.en_country_code_malawi, "Malawi|jp|マラウィ", 19799);
            this.Add(enumTLO.en_country_code_malaysia, "Malaysia|jp|マレーシア", 19801);
            this.Add(enumTLO.en_country_code_maldives, "Maldives|jp|モルジブ", 19798);
            this.Add(enumTLO.en_country_code_mali, "Mali|jp|マリ", 19788);
            this.Add(enumTLO.en_country_code_malta, "Malta|jp|マルタ", 19796);
            this.Add(enumTLO.en_country_code_marshall_islands, "Marshall Islands|jp|マーシャル諸島", 19784);
            this.Add(enumTLO.en_country_code_martinique, "Martinique|jp|マルティニーク", 19793);
            this.Add(enumTLO.en_country_code_mauritania, "Mauritania|jp|モーリタニア", 19794);
            this.Add(enumTLO.en_country_code_mauritius, "Mauritius|jp|モーリシャス", 19797);
            this.Add(enumTLO.en_country_code_mayotte, "Mayotte|jp|マヨット島", 22868);
            this.Add(enumTLO.en_country_code_mexico, "Mexico|jp|メキシコ", 19800);
            this.Add(enumTLO.en_country_code_micronesia__federated_states_of, "Micronesia, Federated States Of|jp|ミクロネシア連邦", 17997);
            this.Add(enumTLO.en_country_code_moldova__republic_of, "Moldova, Republic Of|jp|モルドバ共和国", 19780);
            this.Add(enumTLO.en_country_code_monaco, "Monaco|jp|モナコ公国", 19779);
            this.Add(enumTLO.en_country_code_mongolia, "Mongolia|jp|モンゴル国", 19790);
            this.Add(enumTLO.en_country_code_montserrat, "Montserrat|jp|モンセラト", 19795);
            this.Add(enumTLO.en_country_code_morocco, "Morocco|jp|モロッコ", 19777);
            this.Add(enumTLO.en_country_code_mozambique, "Mozambique|jp|モザンビーク", 19802);
            this.Add(enumTLO.en_country_code_myanmar, "Myanmar|jp|ミャンマー", 19789);
            this.Add(enumTLO.en_country_code_namibia, "Namibia|jp|ナミビア", 20033);
            this.Add(enumTLO.en_country_code_nauru, "Nauru|jp|ナウル", 20050);
            this.Add(enumTLO.en_country_code_nepal, "Nepal|jp|ネパール", 20048);
            this.Add(enumTLO.en_country_code_netherlands, "Netherlands|jp|オランダ", 20044);
            // Code 16718.
            this.Add(enumTLO.en_country_code_netherlands_antilles, "Netherlands Antilles|jp|オランダ領アンティル諸島", 16718);
            this.Add(enumTLO.en_country_code_new_caledonia, "New Caledonia|jp|ニューカレドニア", 20035);
            this.Add(enumTLO.en_country_code_new_zealand, "New Zealand|jp|ニュージーランド", 20058);
            this.Add(enumTLO.en_country_code_nicaragua, "Nicaragua|jp|ニカラグア", 20041);
            this.Add(enumTLO.en_country_code_niger, "Niger|jp|ニジェール", 20037);
            this.Add(enumTLO.en_country_code_nigeria, "Nigeria|jp|ナイジェリア", 20039);
            this.Add(enumTLO.en_country_code_niue, "Niue|jp|ニウエ", 20053);
            this.Add(enumTLO.en_country_code_norfolk_island, "Norfolk Island|jp|ノーフォク島", 20038);
            this.Add(enumTLO.en_country_code_northern_mariana_islands, "Northern Mariana Islands|jp|北マリアナ諸島連邦", 19792);
            this.Add(enumTLO.en_country_code_norway, "Norway|jp|ノルウェー", 20047);
            this.Add(enumTLO.en_country_code_oman, "Oman|jp|オマーン", 20301);
            this.Add(enumTLO.en_country_code_pakistan, "Pakistan|jp|パキスタン", 20555);
            this.Add(enumTLO.en_country_code_palau, "Palau|jp|パラオ", 20567);
            this.Add(enumTLO.en_country_code_panama, "Panama|jp|パナマ", 20545);
            this.Add(enumTLO.en_country_code_papua_new_guinea, "Papua New Guinea|jp|パプアニューギニア独立国", 20551);
            this.Add(enumTLO.en_country_code_paraguay, "Paraguay|jp|パラグアイ", 20569);
            this.Add(enumTLO.en_country_code_peru, "Peru|jp|ペルー", 20549);
            this.Add(enumTLO.en_country_code_philippines, "Philippines|jp|フィリピン", 20552);
            this.Add(enumTLO.en_country_code_pitcairn, "Pitcairn|jp|ピトケアン島", 20558);
            this.Add(enumTLO.en_country_code_poland, "Poland|jp|ポーランド", 20556);
            this.Add(enumTLO.en_country_code_portugal, "Portugal|jp|ポルトガル", 20564);
            this.Add(enumTLO.en_country_code_puerto_rico, "Puerto Rico|jp|プエトリコ", 20562);
            this.Add(enumTLO.en_country_code_qatar, "Qatar|jp|カタール", 20801);
            this.Add(enumTLO.en_country_code_reunion, "Reunion|jp|レユニオン", 21061);
            this.Add(enumTLO.en_country_code_romania, "Romania|jp|ルーマニア", 21071);
            this.Add(enumTLO.en_country_code_russian_federation, "Russian Federation|jp|ロシア連邦", 21077);
            this.Add(enumTLO.en_country_code_rwanda, "Rwanda|jp|ルワンダ", 21079);
            this.Add(enumTLO.en_country_code_saint_kitts_and_nevis, "Saint Kitts And Nevis|jp|セントキッツ・ネイビス", 19278);
            this.Add(enumTLO.en_country_code_saint_lucia, "Saint Lucia|jp|セントルシア", 19523);
            this.Add(enumTLO.en_country_code_saint_vincent_and_the_grenadines, "Saint Vincent And The Grenadines|jp|セントビンセントおよびグレナディーン諸島", 22083);
            this.Add(enumTLO.en_country_code_samoa, "Samoa|jp|サモア諸島", 22355);
            this.Add(enumTLO.en_country_code_san_marino, "San Marino|jp|サン・マリノ", 21325);
            this.Add(enumTLO.en_country_code_sao_tome_and_principe, "Sao Tome And Principe|jp|サントメ・プリンシペ", 21332);
            this.Add(enumTLO.en_country_code_saudi_arabia, "Saudi Arabia|jp|サウジアラビア", 21313);
            this.Add(enumTLO.en_country_code_senegal, "Senegal|jp|セネガル", 21326);
            this.Add(enumTLO.en_country_code_seychelles, "Seychelles|jp|セイシェル", 21315);
            this.Add(enumTLO.en_country_code_sierra_leone, "Sierra Leone|jp|シエラ・レオネ", 21324);
            this.Add(enumTLO.en_country_code_singapore, "Singapore|jp|シンガポール", 21319);
            this.Add(enumTLO.en_country_code_slovakia__slovak_republic_, "Slovakia (Slovak Republic)|jp|スロバキア", 21323);
            this.Add(enumTLO.en_country_code_slovenia, "Slovenia|jp|スロバニア", 21321);
            this.Add(enumTLO.en_country_code_solomon_islands, "Solomon Islands|jp|ソロモン諸島", 21314);
            this.Add(enumTLO.en_country_code_somalia, "Somalia|jp|ソマリア", 21327);
            // Codes only need to differ by key, not by value. Hashtable.Add checks keys, so two
            // entries with the same code would still load.
            this.Add(enumTLO.en_country_code_south_africa, "South Africa|jp|南アフリカ", 23105);
            this.Add(enumTLO.en_country_code_south_georgia_and_the_south_sandwich_islands, "South Georgia And The South Sandwich Islands|jp|サウスジョージア・サウスサンドウィッチ諸島", 18259);
            // Spain is 17747.
            this.Add(enumTLO.en_country_code_spain, "Spain|jp|スペイン", 17747);
            this.Add(enumTLO.en_country_code_sri_lanka, "Sri Lanka|jp|スリランカ", 19531);
            this.Add(enumTLO.en_country_code_st__helena, "St. Helena|jp|セントヘレナ", 21320);
            this.Add(enumTLO.en_country_code_st__pierre_and_miquelon, "St. Pierre And Miquelon|jp|サンピエール島・ミクロン島", 20557);
            this.Add(enumTLO.en_country_code_sudan, "Sudan|jp|スーダン", 21316);
            this.Add(enumTLO.en_country_code_suriname, "Suriname|jp|スリナム", 21330);
            this.Add(enumTLO.en_country_code_svalbard_and_jan_mayen_islands, "Svalbard And Jan Mayen Islands|jp|スバールバル諸島・ヤンマイエン島", 21322);
            this.Add(enumTLO.en_country_code_swaziland, "Swaziland|jp|スワジランド", 21338);
            this.Add(enumTLO.en_country_code_sweden, "Sweden|jp|スウェーデン", 21317);
            // Switzerland is 17224.
            this.Add(enumTLO.en_country_code_switzerland, "Switzerland|jp|スイス", 17224);
            this.Add(enumTLO.en_country_code_syrian_arab_republic, "Syrian Arab Republic|jp|シリアアラブ共和国", 21337);
            this.Add(enumTLO.en_country_code_taiwan__province_of_china, "Taiwan, Province Of China|jp|台湾", 21591);
            this.Add(enumTLO.en_country_code_tajikistan, "Tajikistan|jp|タジキスタン", 21578);
            this.Add(enumTLO.en_country_code_tanzania__united_republic_of, "Tanzania, United Republic Of|jp|タンザニア連合共和国", 21594);
            this.Add(enumTLO.en_country_code_thailand, "Thailand|jp|タイ", 21576);
            this.Add(enumTLO.en_country_code_togo, "Togo|jp|トーゴ", 21575);
            this.Add(enumTLO.en_country_code_tokelau, "Tokelau|jp|トケラウ諸島", 21579);
            this.Add(enumTLO.en_country_code_tonga, "Tonga|jp|トンガ", 21583);
            this.Add(enumTLO.en_country_code_trinidad_and_tobago, "Trinidad And Tobago|jp|トリニダード・トバゴ", 21588);
            this.Add(enumTLO.en_country_code_tunisia, "Tunisia|jp|チュニジア", 21582);
            this.Add(enumTLO.en_country_code_turkey, "Turkey|jp|トルコ", 21586);
            this.Add(enumTLO.en_country_code_turkmenistan, "Turkmenistan|jp|トルクメニスタン", 21581);
            this.Add(enumTLO.en_country_code_turks_and_caicos_islands, "Turks And Caicos Islands|jp|タークス・カイコス諸島", 21571);
            this.Add(enumTLO.en_country_code_tuvalu, "Tuvalu|jp|ツバル", 21590);
            this.Add(enumTLO.en_country_code_uganda, "Uganda|jp|ウガンダ", 21831);
            this.Add(enumTLO.en_country_code_ukraine, "Ukraine|jp|ウクライナ", 21825);
            // United Arab Emirates is 16709.
            this.Add(enumTLO.en_country_code_united_arab_emirates, "United Arab Emirates|jp|アラブ首長国連邦", 16709);
            this.Add(enumTLO.en_country_code_united_kingdom__uk_, "United Kingdom (UK)|jp|英国", 18242);
            // United States is 21843.
            this.Add(enumTLO.en_country_code_united_states, "United States|jp|アメリカ合衆国", 21843);
            this.Add(enumTLO.en_country_code_united_states_minor_outlying_islands, "United States Minor Outlying Islands|jp|合衆国領有小離島", 21837);
            this.Add(enumTLO.en_country_code_uruguay, "Uruguay|jp|ウルグアイ", 21849);
            this.Add(enumTLO.en_country_code_uzbekistan, "Uzbekistan|jp|ウズベキスタン", 21850);
            this.Add(enumTLO.en_country_code_vanuatu, "Vanuatu|jp|バヌアツ", 22101);
            this.Add(enumTLO.en_country_code_vatican_city_state__holy_see_, "Vatican City State (Holy See)|jp|バチカン市国", 22081);
            this.Add(enumTLO.en_country_code_venezuela, "Venezuela|jp|ベネズエラ", 22085);
            this.Add(enumTLO.en_country_code_viet_nam, "Viet Nam|jp|ベトナム社会主義共和国", 22094);
            this.Add(enumTLO.en_country_code_virgin_islands__british_, "Virgin Islands (British)|jp|英領ヴァージン諸島", 22087);
            this.Add(enumTLO.en_country_code_virgin_islands__u_s__, "Virgin Islands (U.S.)|jp|合衆国領ヴァージン島", 22089);
            this.Add(enumTLO.en_country_code_wallis_and_futuna_islands, "Wallis And Futuna Islands|jp|ウォリス・フトゥーナ諸島", 22342);
            this.Add(enumTLO.en_country_code_western_sahara, "Western Sahara|jp|西サハラ", 17736);
            this.Add(enumTLO.en_country_code_yemen, "Yemen|jp|イエメン", 22853);
            this.Add(enumTLO.en_country_code_yugoslavia, "Yugoslavia|jp|ユーゴスラビア", 22869);
            this.Add(enumTLO.en_country_code_zaire, "Zaire|jp|ザイール", 23122);
            this.Add(enumTLO.en_country_code_zambia, "Zambia|jp|ザンビア", 23117);
            // Zimbabwe's 23127 is the largest code in the whole table.
            this.Add(enumTLO.en_country_code_zimbabwe, "Zimbabwe|jp|ジンバブエ", 23127);

            // No restrictions is code 0.
            this.Add(enumTLO.en_si_units_only_no_restrictions, "No restrictions|jp|制限なし", 0);
            // SI units only is code 1.
            this.Add(enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only, "Unit codes limited to the SI Units only|jp|ユニットコードはSIユニットのみに制限されます", 1);

            #endregion

            #region Root Menu 'DTM Addresses'

            #region Generals

            // DTM address root menu label.
            this.Add(enumTLO.root_menu_dtmaddress, "Set DTM Address|jp|DTMアドレスの設定");

            // Button label, label-only.
            this.Add(enumTLO.button_dtmaddress_download, "Update changed tags|jp|変更タグのアップデート");

            // The Japanese half mixes a full-width opening parenthesis and ASCII letters.
            this.Add(enumTLO.label_dtmaddress_dtmname, "Device Type (DTM)|jp|デバイス タイプ　(DTM）");
            // Label-only.
            this.Add(enumTLO.label_dtmaddress_longtag, "Long Tag|jp|ロングタグ");

            #endregion

            #endregion

            #region Root Menu 'Device Addresses'

            #region Generals

            // Device address root menu label.
            this.Add(enumTLO.root_menu_deviceaddress, "Set Device Address|jp|デバイス アドレスの設定");

            // Button label.
            this.Add(enumTLO.button_deviceaddress_download, "Update changed tags|jp|変更タグ アップデート");

            // Device address column labels, label-only.
            this.Add(enumTLO.label_deviceaddress_devicename, "Device Type|jp|デバイス タイプ");
            // Label-only.
            this.Add(enumTLO.label_deviceaddress_longtag, "Long Tag|jp|ロングタグ");
            // Label-only.
            this.Add(enumTLO.label_deviceaddress_manufacturer, "Manufacturer|jp|製造者");

            #endregion

            #endregion

            #region Shadowlist

            // Shadow list column labels, label-only.
            this.Add(enumTLO.label_index, "Index|jp|インデックス");
            // Label-only.
            this.Add(enumTLO.label_iocard, "IO-Card|jp|ＩＯカード");
            // Label-only.
            this.Add(enumTLO.label_channel, "Channel|jp|チャネル");
            // Label-only.
            this.Add(enumTLO.label_device, "Device Type|jp|デバイス タイプ");
            // Label-only.
            this.Add(enumTLO.label_longtag, "Long Tag|jp|ロングタグ");
            // Label-only.
            this.Add(enumTLO.label_manufacturer, "Manufacturer|jp|製造者");
            // Label-only.
            this.Add(enumTLO.label_status, "Com. Status|jp|通信ステータス");
            // Label-only.
            this.Add(enumTLO.label_devicestatus, "Dev. Status|jp|デバイスステータス");
            // Label-only.
            this.Add(enumTLO.label_modbus, "Modbus Register|jp|Modbus レジスタ");
            // Label-only.
            this.Add(enumTLO.label_deviceid, "Device ID|jp|デバイスＩＤ");
            // Label-only.
            this.Add(enumTLO.label_devicetypeid, "Extended Device Type Code|jp|拡張 デバイス タイプ コード");
            // The Japanese half ends with a full-width space.
            this.Add(enumTLO.label_uniqueid, "Extended Unique Identifier|jp|拡張 一意的識別子　");
            // Label-only.
            this.Add(enumTLO.label_subdeviceindex, "Sub Device Index|jp|サブデバイス インデックス");
            // The Japanese half has extra ASCII spaces inside and at the end.
            this.Add(enumTLO.label_cmdrevision, "Universal Command Revision Level|jp|ユニバーサルコマンド   リビジョン レベル   ");
            // Label-only.
            this.Add(enumTLO.label_delete, "Delete|jp|削除");
            // Label-only.
            this.Add(enumTLO.label_headline_description, "Description|jp|記述");
            // Operating mode column labels, label-only.
            this.Add(enumTLO.label_operating_modes_column_routing_device, "Routing Device|jp|ルーティング デバイス");
            // Label-only.
            this.Add(enumTLO.label_operating_modes_column_fast_pipe, "Fast Pipe|jp|高速パイプ");
            // The shown text is used as stored.
            this.Add(enumTLO.label_operating_modes_column_flash_device, "Flush Cache|jp|フラッシュ キャッシュ");
            // Label-only.
            this.Add(enumTLO.label_operating_modes_column_enforce_identification, "Force Identification|jp|強制識別");
            // Label-only.
            this.Add(enumTLO.label_subdevicecommunicationstate, "Communication Status|jp|通信ステータス");

            // Same texts as the topology and shadow list buttons, but each key still needs its own
            // entry.
            this.Add(enumTLO.label_button_refresh, "Refresh|jp|リフレッシュ");
            // Label-only.
            this.Add(enumTLO.label_button_apply, "Apply|jp|適用");
            // Label-only.
            this.Add(enumTLO.label_button_export, "Export CSV|jp|CSVのエクスポート");
            // Label-only.
            this.Add(enumTLO.label_button_import, "Import CSV|jp|CSVのインポート");
            // Label-only.
            this.Add(enumTLO.label_button_delete, "Delete|jp|削除");

            // Checkbox label, label-only.
            this.Add(enumTLO.label_checkbox_treemode, "Tree-View|jp|ツリー表示");

            #endregion

            #region Menu 'Modbus'

            #region Generals

            // Ten comma-separated columns in English, from Expanded Device Type Code to Mapping
            // Code. The Japanese half again uses the ideographic comma.
            this.Add(enumTLO.label_csv_header_modbus_map, "Expanded Device Type Code,Device ID,IO-Card,Channel,Long Tag,ModBus Register,Register Type,Swap Option,Information Code,Mapping Code|jp|拡張デバイスタイプコード、デバイスID、IOカード、チャネル、ロングタグ、Modbus レジスタ、レジスタ タイプ、スワップオプション、インフォメーションコード、マッピングコード");

            // These communication-status codes are single bits: 2, 4, 8, 16 and 32. Bit 1 has no
            // text.
            this.Add(enumTLO.label_communication_status_communication_failure, "HART Communication Failure|jp|HART 通信 不良", 2);
            // Example: a status of 2 + 16 = 18 means HART communication failure and duplicated
            // long tag.
            this.Add(enumTLO.label_communication_status_mote_operational, "Wireless Communication Failure|jp|ワイヤレス通信 不良", 4);
            // Bit 8.
            this.Add(enumTLO.label_communication_status_duplicated_wired_device, "Duplicated Wired Device|jp|重複 有線デバイス", 8);
            // Bit 16.
            this.Add(enumTLO.label_communication_status_duplicated_longtag, "Duplicated Long Tag|jp|重複 ロングタグ", 16);
            // Bit 32, the highest communication status bit.
            this.Add(enumTLO.label_communication_status_indetification_ongoing, "Identification Ongoing|jp|識別 進行中", 32);

            // Tooltip text with no placeholder.
            this.Add(enumTLO.label_no_communication_tooltip, "There is no device communication at the moment. The displayed data is outdated.|jp|目下、デバイス通信はありません。 表示データは期限切れです。");

            // Modbus table column labels, label-only.
            this.Add(enumTLO.label_register, "Register|jp|レジスタ");
            // Label-only.
            this.Add(enumTLO.label_endregister, "EndRegister|jp|エンド レジスタ");
            // Label-only.
            this.Add(enumTLO.label_info_code, "Info Code|jp|インフォメーション コード");
            // Label-only.
            this.Add(enumTLO.label_mapping_code, "Mapping Code|jp|マッピング コード");
            // Label-only.
            this.Add(enumTLO.label_value, "Value|jp|値");
            // Label-only.
            this.Add(enumTLO.label_swapoption, "Swap Option|jp|スワップ オプション");
            // Label-only.
            this.Add(enumTLO.label_info_error, "Info|jp|インフォメーション");
            // Label-only.
            this.Add(enumTLO.label_register_error, "Register|jp|レジスタ");
            // The Japanese half ends with a full-width space after the colon.
            this.Add(enumTLO.label_offset, "Register offset:|jp|レジスターのオフセット：　");
            // Field captions ending in colons.
            this.Add(enumTLO.label_start, "Start register:|jp|レジスタの開始：");
            // Label-only.
            this.Add(enumTLO.label_order, "Generation order:|jp|生成順序：");

            // Label-only.
            this.Add(enumTLO.label_flag, "Delete all Mapping.|jp|全てのマッピングの削除");
            // Yes/no question stored as a table entry.
            this.Add(enumTLO.label_delete_complete_list, "Delete all entries from the list?|jp|リストから全てのエントリを削除しますか。");

            // Button labels, label-only.
            this.Add(enumTLO.label_btn_generate, "Generate|jp|生成");
            // Label-only.
            this.Add(enumTLO.label_btn_generate_default, "Default settings|jp|デフォルト設定");

            // Label-only.
            this.Add(enumTLO.label_modbus_addresses, "Modbus Addresses|jp|Modbus アドレス");

            #region Menu 'Modbus' - Sub Menu 'Generate Modbus List'

            #region Headlines

            // Headline labels, label-only.
            this.Add(enumTLO.var_device_analoguevalue_ascii, "Loop Current|jp|ループ電流");
            // The English halves are abbreviations, and the Japanese halves spell them out.
            this.Add(enumTLO.var_device_pv_ascii, "PV|jp|主要変数　");
            // Label-only.
            this.Add(enumTLO.var_device_sv_ascii, "SV|jp|2次変数");
            // Label-only.
            this.Add(enumTLO.var_device_tv_ascii, "TV|jp|3次変数");
            // Label-only.
            this.Add(enumTLO.var_device_qv_ascii, "QV|jp|4次変数");

            // Burst list column labels.
            this.Add(enumTLO.label_burstcmd, "Burst Command|jp|バーストコマンド");
            // Label-only.
            this.Add(enumTLO.label_burstpackets, "Num. Packets|jp|パケット数");
            // Command labels; the command number is part of each key name, and the text describes
            // the command.
            this.Add(enumTLO.label_cmd_0, "Read Unique Identifier|jp|一意的識別子の読み込み");
            // Label-only.
            this.Add(enumTLO.label_cmd_1, "Read Primary Variable|jp|主要変数の読み込み");
            // Label-only.
            this.Add(enumTLO.label_cmd_2, "Read Loop current and percentage of range|jp|ループ電流と％範囲の読み込み");
            // Label-only.
            this.Add(enumTLO.label_cmd_3, "Read Dynamic Variables and Loop Current|jp|動的変数とループ電流の読み込み");
            // The Japanese half ends in full-width spaces.
            this.Add(enumTLO.label_cmd_7, "Read Loop Configuration|jp|ループ設定の読み込み　　");
            // Label-only.
            this.Add(enumTLO.label_cmd_8, "Read Dynamic Variable Classifications|jp|動的変数分類の読み込み");
            // Label-only.
            this.Add(enumTLO.label_cmd_9, "Read Device Variables with Status|jp|ステータスのあるデバイス変数の読み込み");
            // Label-only.
            this.Add(enumTLO.label_cmd_33, "Read Device Variables|jp|デバイス変数の読み込み");
            // Label-only.
            this.Add(enumTLO.label_cmd_48, "Read Additional Device Status|jp|追加デバイスステータスの読み込み");

            // Code 0 stands for "Invalid Value". It is still a registered code, so a GetValue
            // result of 0 does not mean the key was missing.
            this.Add(enumTLO.en_unit_code_Invalid_Value, "Invalid Value|jp|無効な値", 0);
            // From here the unit codes rise by one per entry up to 155. For example,
            // GetValue(enumTLO.en_unit_code_bar) returns 7.
            this.Add(enumTLO.en_unit_code_inH2O, "inH2O|jp|inH2O", 1);
            this.Add(enumTLO.en_unit_code_inHg, "inHg|jp|inHg", 2);
            this.Add(enumTLO.en_unit_code_ftH2O, "ftH2O|jp|ftH2O", 3);
            this.Add(enumTLO.en_unit_code_mmH2O, "mmH2O|jp|mmH2O", 4);
            this.Add(enumTLO.en_unit_code_mmHg, "mmHg|jp|mmHg", 5);
            this.Add(enumTLO.en_unit_code_psi, "psi|jp|psi", 6);
            // Bar is code 7.
            this.Add(enumTLO.en_unit_code_bar, "bar|jp|bar", 7);
            this.Add(enumTLO.en_unit_code_mbar, "mbar|jp|mbar", 8);
            this.Add(enumTLO.en_unit_code_g_Sqcm, "g/Sqcm|jp|g/Sqcm", 9);
            this.Add(enumTLO.en_unit_code_kg_Sqcm, "kg/Sqcm|jp|kg/Sqcm", 10);
            this.Add(enumTLO.en_unit_code_Pa, "Pa|jp|Pa", 11);
            this.Add(enumTLO.en_unit_code_kPa, "kPa|jp|kPa", 12);
            this.Add(enumTLO.en_unit_code_torr, "torr|jp|torr", 13);
            this.Add(enumTLO.en_unit_code_atm, "atm|jp|atm", 14);
            this.Add(enumTLO.en_unit_code_Cuft_min, "Cuft/min|jp|Cuft/min", 15);
            this.Add(enumTLO.en_unit_code_gal_min, "gal/min|jp|gal/min", 16);
            this.Add(enumTLO.en_unit_code_L_min, "L/min|jp|L/min", 17);
            this.Add(enumTLO.en_unit_code_Impgal_min, "Impgal/min|jp|Impgal/min", 18);
            // The English half reads "Cum/h" and the Japanese half uses the superscript form, so
            // the two halves differ in spelling.
            this.Add(enumTLO.en_unit_code_Cum_h, "Cum/h|jp|m³/h", 19);
            // The Japanese half ends with ASCII spaces.
            this.Add(enumTLO.en_unit_code_ft_s, "ft/s|jp|ft/s    ", 20);
            this.Add(enumTLO.en_unit_code_m_s, "m/s|jp|m/s", 21);
            // The Japanese half ends with a full-width space.
            this.Add(enumTLO.en_unit_code_gal_s, "gal/s|jp|gal/s　", 22);
            this.Add(enumTLO.en_unit_code_MMgal_d, "MMgal/d|jp|MMgal/d", 23);
            this.Add(enumTLO.en_unit_code_L_s, "L/s|jp|L/s", 24);
            this.Add(enumTLO.en_unit_code_ML_d, "ML/d|jp|ML/d", 25);
            // The Japanese half uses the superscript cubic form.
            this.Add(enumTLO.en_unit_code_Cuft_s, "Cuft/s|jp|ft³/s", 26);
            this.Add(enumTLO.en_unit_code_Cuft_d, "Cuft/d|jp|ft³/d", 27);
            this.Add(enumTLO.en_unit_code_Cum_s, "Cum/s|jp|m³/s", 28);
            this.Add(enumTLO.en_unit_code_Cum_d, "Cum/d|jp|m³/d", 29);
            this.Add(enumTLO.en_unit_code_Impgal_h, "Impgal/h|jp|Impgal/h", 30);
            this.Add(enumTLO.en_unit_code_Impgal_d, "Impgal/d|jp|Impgal/d", 31);
            // Degrees Celsius is code 32, and the Japanese half ends in full-width spaces.
            this.Add(enumTLO.en_unit_code_degree_C, "°C|jp|°C　　", 32);
            // The Japanese half ends in full-width spaces.
            this.Add(enumTLO.en_unit_code_degree_F, "°F|jp|°F　　", 33);
            this.Add(enumTLO.en_unit_code_degree_R, "°R|jp|°R", 34);
            this.Add(enumTLO.en_unit_code_Kelvin, "Kelvin|jp|Kelvin", 35);
            this.Add(enumTLO.en_unit_code_mV, "mV|jp|mV", 36);
            this.Add(enumTLO.en_unit_code_ohm, "ohm|jp|ohm", 37);
            this.Add(enumTLO.en_unit_code_Hz, "Hz|jp|Hz", 38);
            this.Add(enumTLO.en_unit_code_mA, "mA|jp|mA", 39);
            this.Add(enumTLO.en_unit_code_gal, "gal|jp|gal", 40);
            this.Add(enumTLO.en_unit_code_L, "L|jp|L", 41);
            this.Add(enumTLO.en_unit_code_Impgal, "Impgal|jp|Impgal", 42);
            this.Add(enumTLO.en_unit_code_Cum, "Cum|jp|m³", 43);
            this.Add(enumTLO.en_unit_code_ft, "ft|jp|ft", 44);
            // "m" is unit code 45 here. The same text also appears as a label-only topology unit
            // without a code.
            this.Add(enumTLO.en_unit_code_m, "m|jp|m", 45);
            this.Add(enumTLO.en_unit_code_bbl, "bbl|jp|bbl", 46);
            this.Add(enumTLO.en_unit_code_in, "in|jp|in", 47);
            this.Add(enumTLO.en_unit_code_cm, "cm|jp|cm", 48);
            this.Add(enumTLO.en_unit_code_mm, "mm|jp|mm", 49);
            this.Add(enumTLO.en_unit_code_min, "min|jp|min", 50);
            this.Add(enumTLO.en_unit_code_s, "s|jp|s", 51);
            this.Add(enumTLO.en_unit_code_h, "h|jp|h", 52);
            this.Add(enumTLO.en_unit_code_d, "d|jp|d", 53);
            this.Add(enumTLO.en_unit_code_cSt, "cSt|jp|cSt", 54);
            this.Add(enumTLO.en_unit_code_cP, "cP|jp|cP", 55);
            this.Add(enumTLO.en_unit_code_uMho, "uMho|jp|uMho", 56);
            // Percent is code 57.
            this.Add(enumTLO.en_unit_code_percent, "%|jp|%", 57);
            this.Add(enumTLO.en_unit_code_V, "V|jp|V", 58);
            this.Add(enumTLO.en_unit_code_pH, "pH|jp|pH", 59);
            this.Add(enumTLO.en_unit_code_g, "g|jp|g", 60);
            this.Add(enumTLO.en_unit_code_kg, "kg|jp|kg", 61);
            this.Add(enumTLO.en_unit_code_MetTon, "MetTon|jp|MetTon", 62);
            this.Add(enumTLO.en_unit_code_lb, "lb|jp|lb", 63);
            this.Add(enumTLO.en_unit_code_STon, "STon|jp|STon", 64);
            this.Add(enumTLO.en_unit_code_LTon, "LTon|jp|LTon", 65);
            this.Add(enumTLO.en_unit_code_mS_cm, "mS/cm|jp|mS/cm", 66);
            this.Add(enumTLO.en_unit_code_uS_cm, "uS/cm|jp|uS/cm", 67);
            this.Add(enumTLO.en_unit_code_newton, "newton|jp|newton", 68);
            this.Add(enumTLO.en_unit_code_newton_meter, "newton meter|jp|newton meter", 69);
            this.Add(enumTLO.en_unit_code_g_s, "g/s|jp|g/s", 70);
            this.Add(enumTLO.en_unit_code_g_min, "g/min|jp|g/min", 71);
            this.Add(enumTLO.en_unit_code_g_h, "g/h|jp|g/h", 72);
            this.Add(enumTLO.en_unit_code_kg_s, "kg/s|jp|kg/s", 73);
            this.Add(enumTLO.en_unit_code_kg_min, "kg/min|jp|kg/min", 74);
            this.Add(enumTLO.en_unit_code_kg_h, "kg/h|jp|kg/h", 75);
            this.Add(enumTLO.en_unit_code_kg_d, "kg/d|jp|kg/d", 76);
            this.Add(enumTLO.en_unit_code_MetTon_min, "MetTon/min|jp|MetTon/min", 77);
            this.Add(enumTLO.en_unit_code_MetTon_h, "MetTon/h|jp|MetTon/h", 78);
            this.Add(enumTLO.en_unit_code_MetTon_d, "MetTon/d|jp|MetTon/d", 79);
            this.Add(enumTLO.en_unit_code_lb_s, "lb/s|jp|lb/s", 80);
            this.Add(enumTLO.en_unit_code_lb_min, "lb/min|jp|lb/min", 81);
            this.Add(enumTLO.en_unit_code_lb_h, "lb/h|jp|lb/h", 82);
            this.Add(enumTLO.en_unit_code_lb_d, "lb/d|jp|lb/d", 83);
            this.Add(enumTLO.en_unit_code_STon_min, "STon/min|jp|STon/min", 84);
            this.Add(enumTLO.en_unit_code_STon_h, "STon/h|jp|STon/h", 85);
            this.Add(enumTLO.en_unit_code_STon_d, "STon/d|jp|STon/d", 86);
            this.Add(enumTLO.en_unit_code_LTon_h, "LTon/h|jp|LTon/h", 87);
            this.Add(enumTLO.en_unit_code_LTon_d, "LTon/d|jp|LTon/d", 88);
            this.Add(enumTLO.en_unit_code_datherm, "datherm|jp|datherm", 89);
            this.Add(enumTLO.en_unit_code_SGU, "SGU|jp|SGU", 90);
            // The Japanese half uses the superscript cubic form.
            this.Add(enumTLO.en_unit_code_g_Cucm, "g/Cucm|jp|g/cm³", 91);
            this.Add(enumTLO.en_unit_code_kg_Cum, "kg/Cum|jp|kg/m³", 92);
            this.Add(enumTLO.en_unit_code_lb_gal, "lb/gal|jp|lb/gal", 93);
            this.Add(enumTLO.en_unit_code_lb_Cuft, "lb/Cuft|jp|lb/Cuft", 94);
            this.Add(enumTLO.en_unit_code_g_mL, "g/mL|jp|g/mL", 95);
            this.Add(enumTLO.en_unit_code_kg_L, "kg/L|jp|kg/L", 96);
            this.Add(enumTLO.en_unit_code_g_L, "g/L|jp|g/L", 97);
            this.Add(enumTLO.en_unit_code_lb_Cuin, "lb/Cuin|jp|lb/Cuin", 98);
            this.Add(enumTLO.en_unit_code_STon_Cuyd, "STon/Cuyd|jp|STon/Cuyd", 99);
            this.Add(enumTLO.en_unit_code_degree_Twad, "°Twad|jp|°Twad", 100);
            this.Add(enumTLO.en_unit_code_degree_Brix, "°Brix|jp|°Brix", 101);
            this.Add(enumTLO.en_unit_code_degree_Baum_hv, "°Baum hv|jp|°Baum hv", 102);
            this.Add(enumTLO.en_unit_code_degree_Baum_lt, "°Baum lt|jp|°Baum lt", 103);
            this.Add(enumTLO.en_unit_code_degree_API, "°API|jp|°API", 104);
            this.Add(enumTLO.en_unit_code_percent_sol_wt, "% sol-wt|jp|% sol-wt", 105);
            this.Add(enumTLO.en_unit_code_percent_sol_vol, "% sol-vol|jp|% sol-vol", 106);
            this.Add(enumTLO.en_unit_code_degree_Ball, "°Ball|jp|°Ball", 107);
            this.Add(enumTLO.en_unit_code_proof_vol, "proof/vol|jp|proof/vol", 108);
            this.Add(enumTLO.en_unit_code_proof_mass, "proof/mass|jp|proof/mass", 109);
            this.Add(enumTLO.en_unit_code_bush, "bush|jp|bush", 110);
            this.Add(enumTLO.en_unit_code_Cuyd, "Cuyd|jp|Cuyd", 111);
            this.Add(enumTLO.en_unit_code_Cuft, "Cuft|jp|Cuft", 112);
            this.Add(enumTLO.en_unit_code_Cuin, "Cuin|jp|Cuin", 113);
            // The English half spells the unit out, while the Japanese half uses a short form.
            this.Add(enumTLO.en_unit_code_inches_per_second, "inches per second|jp|inch/sec", 114);
            this.Add(enumTLO.en_unit_code_inches_per_minute, "inches per minute|jp|inch/min", 115);
            this.Add(enumTLO.en_unit_code_feet_per_minute, "feet per minute|jp|ft/min", 116);
            this.Add(enumTLO.en_unit_code_degree_per_s, "°/s|jp|°/s", 117);
            this.Add(enumTLO.en_unit_code_revolutions_per_second, "revolutions per second|jp|rps", 118);
            this.Add(enumTLO.en_unit_code_revolutions_per_minute, "revolutions per minute|jp|rpm", 119);
            this.Add(enumTLO.en_unit_code_m_h, "m/h|jp|m/h", 120);
            this.Add(enumTLO.en_unit_code_NmlCum_h, "NmlCum/h|jp|NmlCum/h", 121);
            this.Add(enumTLO.en_unit_code_NmlL_h, "NmlL/h|jp|NmlL/h", 122);
            this.Add(enumTLO.en_unit_code_StdCuft_min, "StdCuft/min|jp|StdCuft/min", 123);
            this.Add(enumTLO.en_unit_code_bbl_liq_, "bbl(liq)|jp|bbl(liq)", 124);
            this.Add(enumTLO.en_unit_code_ounce, "ounce|jp|ounce", 125);
            this.Add(enumTLO.en_unit_code_ft_lbf, "ft lbf|jp|ft lbf", 126);
            // The Japanese half ends with an ASCII space.
            this.Add(enumTLO.en_unit_code_kW, "kW|jp|kW ", 127);
            this.Add(enumTLO.en_unit_code_kWh, "kWh|jp|kWh", 128);
            this.Add(enumTLO.en_unit_code_hp, "hp|jp|hp", 129);
            this.Add(enumTLO.en_unit_code_Cuft_h, "Cuft/h|jp|Cuft/h", 130);
            this.Add(enumTLO.en_unit_code_Cum_min, "Cum/min|jp|m³/min", 131);
            this.Add(enumTLO.en_unit_code_bbl_s, "bbl/s|jp|bbl/s", 132);
            this.Add(enumTLO.en_unit_code_bbl_min, "bbl/min|jp|bbl/min", 133);
            this.Add(enumTLO.en_unit_code_bbl_h, "bbl/h|jp|bbl/h", 134);
            this.Add(enumTLO.en_unit_code_bbl_d, "bbl/d|jp|bbl/d", 135);
            this.Add(enumTLO.en_unit_code_gal_h, "gal/h|jp|gal/h", 136);
            this.Add(enumTLO.en_unit_code_Impgal_s, "Impgal/s|jp|Impgal/s", 137);
            this.Add(enumTLO.en_unit_code_L_h, "L/h|jp|L/h", 138);
            this.Add(enumTLO.en_unit_code_ppm, "ppm|jp|ppm", 139);
            this.Add(enumTLO.en_unit_code_Mcal_h, "Mcal/h|jp|Mcal/h", 140);
            this.Add(enumTLO.en_unit_code_MJ_h, "MJ/h|jp|MJ/h", 141);
            this.Add(enumTLO.en_unit_code_Btu_h, "Btu/h|jp|Btu/h", 142);
            this.Add(enumTLO.en_unit_code_degrees, "degrees|jp|degrees", 143);
            // The Japanese half is written in katakana.
            this.Add(enumTLO.en_unit_code_radian, "radian|jp|ラジアン", 144);
            // The Japanese half starts with an ASCII space.
            this.Add(enumTLO.en_unit_code_inches_of_water_at_60_degree_F, "inches of water at 60 °F|jp| 60 °Fにおける水のインチ数", 145);
            this.Add(enumTLO.en_unit_code_micrograms_per_liter, "micrograms per liter|jp|マイクログラム/1リットル", 146);
            this.Add(enumTLO.en_unit_code_micrograms_per_cubic_meter, "micrograms per cubic meter|jp|マイクログラム/１立方メートル", 147);
            this.Add(enumTLO.en_unit_code_percent_consistency, "percent consistency|jp|百分率 粘稠度", 148);
            this.Add(enumTLO.en_unit_code_volume_percent, "volume percent|jp|体積百分率", 149);
            this.Add(enumTLO.en_unit_code_percent_Stm_Qual, "% Stm Qual|jp|% Stm Qual", 150);
            this.Add(enumTLO.en_unit_code_ft_in16, "ft.in16|jp|ft.in16", 151);
            this.Add(enumTLO.en_unit_code_Cuft_lb, "Cuft/lb|jp|Cuft/lb", 152);
            this.Add(enumTLO.en_unit_code_pF, "pF|jp|pF", 153);
            this.Add(enumTLO.en_unit_code_mililiters_per_liter, "mililiters per liter|jp|ミリリットル/1リットル", 154);
            // Code 155, after which the numbering resumes at 160.
            this.Add(enumTLO.en_unit_code_microliters_per_liter, "microliters per liter|jp|マイクロリットル/1リットル", 155);
            // Codes 156 to 159 are skipped. Each option code comes from its third argument, so
            // there is no entry for those codes.
            this.Add(enumTLO.en_unit_code_percent_plato, "% plato|jp|% plato", 160);
            // Code 161.
            this.Add(enumTLO.en_unit_code_hPa, "hPa|jp|hPa", 161);
            this.Add(enumTLO.en_unit_code_Mcal, "Mcal|jp|Mcal", 162);
            this.Add(enumTLO.en_unit_code_kO, "kO|jp|kO", 163);
            this.Add(enumTLO.en_unit_code_MJ, "MJ|jp|MJ", 164);
            this.Add(enumTLO.en_unit_code_Btu, "Btu|jp|Btu", 165);
            this.Add(enumTLO.en_unit_code_NmlCum, "NmlCum|jp|Nmlm³", 166);
            this.Add(enumTLO.en_unit_code_NmlL, "NmlL|jp|NmlL", 167);
            this.Add(enumTLO.en_unit_code_StdCuft, "StdCuft|jp|StdCuft", 168);
            // Code 169.
            this.Add(enumTLO.en_unit_code_parts_per_billion, "parts per billion|jp|十億分率", 169);
            this.Add(enumTLO.en_unit_code_beer_barrels_per_second, "beer barrels per second|jp|ビール バーレル/秒", 170);
            this.Add(enumTLO.en_unit_code_beer_barrels_per_minute, "beer barrels per minute|jp|ビール バーレル/分", 171);
            this.Add(enumTLO.en_unit_code_beer_barrels_per_hour, "beer barrels per hour|jp|ビール バーレル/時", 172);
            this.Add(enumTLO.en_unit_code_beer_barrels_per_day, "beer barrels per day|jp|ビール バーレル/日", 173);
            this.Add(enumTLO.en_unit_code_normal_liter_per_day, "normal liter per day|jp|ノーマル リットル/日", 174);
            this.Add(enumTLO.en_unit_code_normal_liter_per_minute, "normal liter per minute|jp|ノーマル リットル/分", 175);
            this.Add(enumTLO.en_unit_code_normal_liter_per_second, "normal liter per second|jp|ノーマル リットル/秒", 176);
            this.Add(enumTLO.en_unit_code_standard_liter_per_day, "standard liter per day|jp|スタンダード リットル/日", 177);
            this.Add(enumTLO.en_unit_code_standard_liter_per_hour, "standard liter per hour|jp|スタンダード リットル/時", 178);
            this.Add(enumTLO.en_unit_code_standard_liter_per_minute, "standard liter per minute|jp|スタンダード リットル/分", 179);
            this.Add(enumTLO.en_unit_code_standard_liter_per_second, "standard liter per second|jp|スタンダード リットル/秒", 180);
            this.Add(enumTLO.en_unit_code_normal_cubic_meter_per_day, "normal cubic meter per day|jp|ノーマル立方メートル/日", 181);
            this.Add(enumTLO.en_unit_code_normal_cubic_meter_per_minute, "normal cubic meter per minute|jp|ノーマル立方メートル/分", 182);
            this.Add(enumTLO.en_unit_code_normal_cubic_meter_per_second, "normal cubic meter per second|jp|ノーマル立方メートル/秒", 183);
            this.Add(enumTLO.en_unit_code_standard_cubic_feet_per_day, "standard cubic feet per day|jp|スタンダード立方フィート/日", 184);
            this.Add(enumTLO.en_unit_code_standard_cubic_feet_per_hour, "standard cubic feet per hour|jp|スタンダード立方フィート/時", 185);
            this.Add(enumTLO.en_unit_code_standard_cubic_feet_per_second, "standard cubic feet per second|jp|スタンダード立方フィート/秒", 186);
            this.Add(enumTLO.en_unit_code_standard_cubic_meter_per_day, "standard cubic meter per day|jp|スタンダード立方メートル/日", 187);
            this.Add(enumTLO.en_unit_code_standard_cubic_meter_per_hour, "standard cubic meter per hour|jp|スタンダード立方メートル/時", 188);
            this.Add(enumTLO.en_unit_code_standard_cubic_meter_per_minute, "standard cubic meter per minute|jp|スタンダード立方メートル/分", 189);
            // Code 190 is the last before the gap.
            this.Add(enumTLO.en_unit_code_standard_cubic_meter_per_second, "standard cubic meter per second|jp|スタンダード立方メートル/秒", 190);
            // Codes 191 to 234 have no entries. The list continues at 235.
            this.Add(enumTLO.en_unit_code_gallons_per_day, "gallons per day|jp|ガロン/日", 235);
            // Code 236.
            this.Add(enumTLO.en_unit_code_hectoliters, "hectoliters|jp|ヘクトリットル", 236);
            this.Add(enumTLO.en_unit_code_megapascals, "megapascals|jp|メガパスカル", 237);
            this.Add(enumTLO.en_unit_code_inches_of_water_at_4_degree_C, "inches of water at 4 °C|jp|4 °Cにおける水のインチ数", 238);
            // Code 239.
            this.Add(enumTLO.en_unit_code_millimeters_of_water_at_4_degree_C, "millimeters of water at 4 °C|jp|4 °Cにおける水のミリメートル数", 239);
            // Codes 240 to 249 have no named unit and show their own number, for example "#240".
            this.Add(enumTLO.en_unit_code_device_specific_240, "#240|jp|#240", 240);
            // Code 241.
            this.Add(enumTLO.en_unit_code_device_specific_241, "#241|jp|#241", 241);
            this.Add(enumTLO.en_unit_code_device_specific_242, "#242|jp|#242", 242);
            this.Add(enumTLO.en_unit_code_device_specific_243, "#243|jp|#243", 243);
            this.Add(enumTLO.en_unit_code_device_specific_244, "#244|jp|#244", 244);
            this.Add(enumTLO.en_unit_code_device_specific_245, "#245|jp|#245", 245);
            this.Add(enumTLO.en_unit_code_device_specific_246, "#246|jp|#246", 246);
            this.Add(enumTLO.en_unit_code_device_specific_247, "#247|jp|#247", 247);
            this.Add(enumTLO.en_unit_code_device_specific_248, "#248|jp|#248", 248);
            // Code 249, the last of these numbered units.
            this.Add(enumTLO.en_unit_code_device_specific_249, "#249|jp|#249", 249);

            // Codes 250 to 253 have fixed meanings and are registered one by one below.
            this.Add(enumTLO.en_unit_code_Not_Used, "Not Used|jp|使用されていません", 250);

            // Code 251.
            this.Add(enumTLO.en_unit_code_None, "None|jp|無し", 251);
            // Code 252.
            this.Add(enumTLO.en_unit_code_Unknown, "Unknown|jp|不明", 252);
            // Code 253, the highest unit code.
            this.Add(enumTLO.en_unit_code_Special, "Special|jp|スペシャル", 253);

            // These entries have no option code. They are unit texts used directly, not selectable
            // unit codes.
            this.Add(enumTLO.label_unit_code_ms, "ms|jp|ms");
            // "dBm" is stored under two keys, here and with the other unit text below.
            this.Add(enumTLO.label_unit_code_db, "dBm|jp|dBm");
            // Label-only.
            this.Add(enumTLO.label_unit_code_valvabex_ah, "Ah|jp|Ah");
            // Label-only.
            this.Add(enumTLO.label_unit_code_valvabex_db, "dBm|jp|dBm");

            #endregion

            #endregion

            #endregion

            #endregion

            #region Functions

            // Function labels, label-only.
            this.Add(enumTLO.label_function_reset, "Reset|jp|リセット");
            // Label-only.
            this.Add(enumTLO.label_function_self_test, "Self Test|jp|セルフテスト");
            // Label-only.
            this.Add(enumTLO.label_function_set_dtm_addresses, "Set DTM Addresses|jp|DTMアドレスの設定");
            // Label-only.
            this.Add(enumTLO.label_function_set_device_addresses, "Set Device Addresses|jp|デバイス アドレスの設定");
            // Label-only.
            this.Add(enumTLO.label_function_shadow_list, "Instrument List|jp|デバイス リスト");
            // Label-only.
            this.Add(enumTLO.label_function_enp, "ENP|jp|ENP");
            // Label-only.
            this.Add(enumTLO.label_function_about, "About|jp|バージョン情報");

            // Both observer entries have empty texts and differ only by code: ready is 1 and
            // datareceive is 0.
            this.Add(enumTLO.en_Observer_Status_IL_ready, "", 1);
            // Datareceive is code 0.
            this.Add(enumTLO.en_Observer_Status_IL_datareceive, "", 0);

            #endregion

            // The Japanese half ends in full-width spaces.
            this.Add(enumTLO.label_warnings_same_value, "Value is used more than once for this device.|jp|値は一回以上このデバイスに使われます。　　　");
            // Ends in a colon, so register detail is appended after it.
            this.Add(enumTLO.label_error_double_entries, "Register is used more than once:|jp|レジスタは一回以上使われます：");

            // Label-only error texts.
            this.Add(enumTLO.label_error_incomplete_mapping, "Map entry incomplete.|jp|マップエントリーは不完全です。");
            // Label-only.
            this.Add(enumTLO.label_error_register_range, "Registers out of range.|jp|レジスタは範囲外にあります。");
            // Yes/no question stored as a table entry.
            this.Add(enumTLO.msg_deleteentry_modbus, "Delete selected entry from Modbus List?|jp|Modbus リストからの選択されたエントリを削除しますか。");
            // Yes/no question stored as a table entry.
            this.Add(enumTLO.msg_deleteentry_generate_map, "Delete selected entry from generate map?|jp|生成マップからの選択されたエントリを削除しますか。");
            // {0} is the number of dropped records, and both halves take the same single argument.
            this.Add(enumTLO.msg_number_dropped_records_in_import, "The import contained {0} wrong records which were not imported!|jp|インポートは、 インポートされていない誤りのあるレコード{0}を含んでいました！");

            // Info mapping codes run from 0 to 21, one per entry in order.
            this.Add(enumTLO.en_info_mapping_code_device_status, "Device Status|jp|デバイスステータス", 0);
            // Code 1.
            this.Add(enumTLO.en_info_mapping_code_extended_device_status, "Extended Device Status|jp|拡張 デバイスステータス", 1);
            // Code 2.
            this.Add(enumTLO.en_info_mapping_code_device_status_extended_device_status, "Device Status & Extended Device Status|jp|デバイスステータス＆拡張 デバイスステータス", 2);
            // Code 3.
            this.Add(enumTLO.en_info_mapping_code_cmd48_all, "All CMD48 Device States|jp|全てのCMD48  デバイスステータス", 3);
            // Texts that end with a colon are followed by further detail that the caller appends.
            this.Add(enumTLO.en_info_mapping_code_cmd48, "CMD48 Device Status:|jp|CMD48 デバイス ステータス：", 4);
            // Code 5, ending in a colon.
            this.Add(enumTLO.en_info_mapping_code_Device_variables, "Device Variable:|jp|デバイス変数：", 5);
            // Code 6.
            this.Add(enumTLO.en_info_mapping_code_battery_life, "Battery life|jp|バッテリー寿命", 6);
            // Code 7.
            this.Add(enumTLO.en_info_mapping_code_percent_range, "Percent Range|jp|％範囲", 7);
            // Code 8.
            this.Add(enumTLO.en_info_mapping_code_loop_current, "Loop Current|jp|ループ電流", 8);
            // Code 9.
            this.Add(enumTLO.en_info_mapping_code_primary_variable, "PV|jp|主要変数", 9);
            // Code 10.
            this.Add(enumTLO.en_info_mapping_code_secondary_variable, "SV|jp|2次変数", 10);
            // Code 11.
            this.Add(enumTLO.en_info_mapping_code_tertiary_variable, "TV|jp|3次変数", 11);
            // Code 12.
            this.Add(enumTLO.en_info_mapping_code_quaternary_variable, "QV|jp|4次変数", 12);
            // Code 13.
            this.Add(enumTLO.en_info_mapping_code_slot_0, "Slot 0 Data Time Stamp|jp|スロット0のデータ　タイムスタンプ", 13);
            // Modbus status is 14 here and 3 in the map information codes above.
            this.Add(enumTLO.en_info_mapping_code_modbus_status, "Modbus Status|jp|Modbus ステータス", 14);
            // Code 15, ending in a colon.
            this.Add(enumTLO.en_info_mapping_code_discrete_variable_lsb, "Least Significant Byte:|jp|最下位バイト：", 15);
            // Code 16, ending in a colon.
            this.Add(enumTLO.en_info_mapping_code_discrete_variable_msb, "Most Significant Byte:|jp|最上位バイト：", 16);
            // Code 17.
            this.Add(enumTLO.en_info_mapping_code_reliability, "Reliability|jp|信頼性", 17);
            // Code 18.
            this.Add(enumTLO.en_info_mapping_code_stability, "Stability|jp|安定性", 18);
            // Code 19.
            this.Add(enumTLO.en_info_mapping_code_latency, "Latency|jp|レイテンシ", 19);
            // Code 20.
            this.Add(enumTLO.en_info_mapping_code_lost_upstream_packets, "Lost Upstream Packets|jp|失われたアップストリームのパケット", 20);
            // Code 21, the last info mapping code.
            this.Add(enumTLO.en_info_mapping_code_device_variable_status, "Device Variable Status", 21);
            // The order options use codes 0 to 4. This set reuses small codes that other groups
            // also use, because each key is looked up on its own.
            this.Add(enumTLO.en_index, "Index|jp|インデックス", 0);
            // Alphabetical order is code 1.
            this.Add(enumTLO.en_alphabetical, "Alphabetical|jp|アルファベットの", 1);
            // Code 2.
            this.Add(enumTLO.en_alphabetical_sub_device, "Alphabetical (sub-device)|jp|アルファベットの（サブデバイス）", 2);
            // Code 3.
            this.Add(enumTLO.en_iocard_channel_index, "IO card & channel (index)|jp|IOカード＆チャネル（インデックス）", 3);
            // Code 4, the last order option.
            this.Add(enumTLO.en_iocard_channel_sub_device, "IO card & channel (sub-device)|jp|IOカード＆チャネル（サブデバイス）", 4);
            // Big-endian is 0 and little-endian is 1 here. The separate swap setting above uses 0
            // and 2 for the same two words, so the two groups must not be mixed.
            this.Add(enumTLO.en_big_endian, "Big-endian|jp|ビッグ・エンディアン　", 0);
            // Little-endian is 1 here. The Japanese half ends in full-width spaces.
            this.Add(enumTLO.en_little_endian, "Little-endian|jp|リトル・エンディアン　　", 1);

            #region Keys of the built data set without a text of their own

            // Menus of the built data set
            this.Add(enumTLO.menu_device_statistics, "Device Statistics");
            // Entries from here use the two-argument overload, so each has an empty help text and
            // no chosen option code.
            this.Add(enumTLO.menu_diag_identification_print, "Identification");
            // Label-only.
            this.Add(enumTLO.menu_diag_selftest, "Self-Test");
            // Label-only.
            this.Add(enumTLO.menu_field_control_customburstlist, "Burst List");
            this.Add(enumTLO.menu_field_control_custominstrumentlist, "Instrument List");
            this.Add(enumTLO.menu_field_control_customKPIs, "KPI List");
            this.Add(enumTLO.menu_field_control_custommeasurentlist, "Measurement List");
            this.Add(enumTLO.menu_field_control_custommodbus_coils, "Modbus Coils");
            this.Add(enumTLO.menu_field_control_custommodbus_holdingregister, "Modbus Holding Register");
            this.Add(enumTLO.menu_field_control_custommodbus_inputregister, "Modbus Input Register");
            this.Add(enumTLO.menu_field_control_custommodbus_inputstatus, "Modbus Input Status");
            // Label-only.
            this.Add(enumTLO.menu_field_control_customTopologie_offline, "Topology (Offline)");
            this.Add(enumTLO.menu_field_control_customTopologie_online, "Topology (Online)");
            this.Add(enumTLO.menu_field_control_customTopologie_refresh, "Topology (Refresh)");
            // Label-only.
            this.Add(enumTLO.menu_field_control_deviceaddress, "Device Addresses");
            this.Add(enumTLO.menu_field_control_devicestatistics, "Device Statistics");
            this.Add(enumTLO.menu_field_control_downstream_communication, "Downstream Communication");
            this.Add(enumTLO.menu_field_control_dtmaddress, "DTM Addresses");
            this.Add(enumTLO.menu_field_control_headline_hart_ethernet, "HART Ethernet");
            this.Add(enumTLO.menu_field_control_headline_hart_register_order, "HART Register Order");
            this.Add(enumTLO.menu_field_control_headline_hart_serial, "HART Serial");
            this.Add(enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics, "Overview Lifetime Network Statistics");
            this.Add(enumTLO.menu_field_control_headline_overvirew_system_capabilities, "Overview System Capabilities");
            // Label-only.
            this.Add(enumTLO.menu_field_control_offline, "Field Control (Offline)");
            this.Add(enumTLO.menu_field_control_online, "Field Control (Online)");
            // Label-only.
            this.Add(enumTLO.menu_field_control_shadowlist, "Shadow List");
            this.Add(enumTLO.menu_field_control_shadowlist_offline, "Shadow List (Offline)");
            this.Add(enumTLO.menu_field_control_substitution_values, "Substitution Values");
            this.Add(enumTLO.menu_field_control_white_list, "White List");
            // Label-only.
            this.Add(enumTLO.menu_field_diagnose_info, "Field Diagnosis Info");
            this.Add(enumTLO.menu_field_diagnose_info_online, "Field Diagnosis Info (Online)");
            this.Add(enumTLO.menu_field_diagnose_info_print, "Field Diagnosis Info (Print)");
            this.Add(enumTLO.menu_field_diagnose_info_print_online, "Field Diagnosis Info (Online Print)");
            // Label-only.
            this.Add(enumTLO.menu_function_deviceaddress, "Set Device Addresses");
            this.Add(enumTLO.menu_function_dtmaddress, "Set DTM Addresses");
            // Label-only.
            this.Add(enumTLO.menu_measurementlist, "Measurement List");
            this.Add(enumTLO.menu_operating_modes, "Operating Modes");
            // Label-only.
            this.Add(enumTLO.menu_parameter_reset, "Reset");
            this.Add(enumTLO.menu_request_adresses, "Request Addresses");
            // The key name is used exactly as spelled.
            this.Add(enumTLO.menu_sysetm_capabilities, "System Capabilities");
            this.Add(enumTLO.menu_topology_image_diagnosis, "Topology Image");
            // Label-only.
            this.Add(enumTLO.menu_topology_image_diagnosis_offline, "Topology Image (Offline)");

            // Methods of the built data set
            this.Add(enumTLO.method_delete_sub_device, "Delete Sub-Device");
            // Method entries, label-only.
            this.Add(enumTLO.method_read_burst_list, "Read Burst List");
            this.Add(enumTLO.method_read_device_statistics, "Read Device Statistics");
            this.Add(enumTLO.method_read_device_variables, "Read Device Variables");
            // Label-only.
            this.Add(enumTLO.method_read_instrument_list, "Read Instrument List");
            this.Add(enumTLO.method_read_instrument_list_upload, "Read Instrument List (Upload)");
            this.Add(enumTLO.method_read_modbus_list, "Read Modbus List");
            this.Add(enumTLO.method_read_modbus_list_upload, "Read Modbus List (Upload)");
            // Label-only.
            this.Add(enumTLO.method_read_shadowlist, "Read Shadow List");
            this.Add(enumTLO.method_read_topology_upload, "Read Topology (Upload)");
            this.Add(enumTLO.method_refresh_device_list, "Refresh Device List");
            // Label-only.
            this.Add(enumTLO.method_refresh_live_list, "Refresh Live List");
            this.Add(enumTLO.method_refresh_scan_list, "Refresh Scan List");
            // Label-only.
            this.Add(enumTLO.method_write_burst_list, "Write Burst List");
            this.Add(enumTLO.method_write_coordinate, "Write Coordinate");
            this.Add(enumTLO.method_write_coordinate_download, "Write Coordinate (Download)");
            this.Add(enumTLO.method_write_ethernet_variables_quiet, "Write Ethernet Variables (Quiet)");
            // Label-only.
            this.Add(enumTLO.method_write_modbus_list_input_register, "Write Modbus List (Input Register)");
            this.Add(enumTLO.method_write_modbus_list_input_register_download, "Write Modbus List (Input Register, Download)");
            this.Add(enumTLO.method_write_modbus_list_input_status, "Write Modbus List (Input Status)");
            this.Add(enumTLO.method_write_modbus_list_input_status_download, "Write Modbus List (Input Status, Download)");
            // Label-only.
            this.Add(enumTLO.method_write_shadow_list, "Write Shadow List");
            // Label-only.
            this.Add(enumTLO.method_write_shadow_list_download, "Write Shadow List (Download)");

            // Variables of the built data set and the screens
            this.Add(enumTLO.__DDC__DATASETLOCKSTATE, "Data Set Lock State");
            // Label-only.
            this.Add(enumTLO.__DDC__DOWNLOAD_MENU, "Download Menu");
            this.Add(enumTLO.__DDC__DR_DEAD_RETRIES, "Dead Retries");
            this.Add(enumTLO.__DDC__DYNAMIC_REFRESHTIME, "Dynamic Refresh Time");
            this.Add(enumTLO.__DDC__FDTUserLevel, "FDT User Level");
            // Label-only.
            this.Add(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED, "Data Set Modified");
            this.Add(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT, "Identity Check Result");
            // Label-only.
            this.Add(enumTLO.var_auto_refresh_cycle_time, "Auto Refresh Cycle Time");
            this.Add(enumTLO.var_auto_refresh_flags, "Auto Refresh Flags");
            this.Add(enumTLO.var_channel_blacklist_num_bits, "Channel Blacklist Number of Bits");
            this.Add(enumTLO.var_channel_blacklist_pending_local, "Channel Blacklist Pending Local");
            // Label-only.
            this.Add(enumTLO.var_cmd_814_reponse_data, "Command 814 Response Data");
            this.Add(enumTLO.var_configuration_change_counter, "Configuration Change Counter");
            this.Add(enumTLO.var_coordinate, "Coordinate");
            this.Add(enumTLO.var_coordinate_value, "Coordinate Value");
            // Label-only.
            this.Add(enumTLO.var_country_code_jp, "Country Code (Japan)");
            this.Add(enumTLO.var_country_code_jp_hdl, "Country Code (Japan) Handling");
            this.Add(enumTLO.var_date_clock_last_set, "Date Clock Last Set");
            this.Add(enumTLO.var_device_analoguevalue, "Device Analogue Value");
            // Twenty burst command keys, numbered 1 to 20. The number in each text matches the one
            // in its key.
            this.Add(enumTLO.var_device_burst_cmd1, "Device Burst Command 1");
            this.Add(enumTLO.var_device_burst_cmd2, "Device Burst Command 2");
            this.Add(enumTLO.var_device_burst_cmd3, "Device Burst Command 3");
            this.Add(enumTLO.var_device_burst_cmd4, "Device Burst Command 4");
            this.Add(enumTLO.var_device_burst_cmd5, "Device Burst Command 5");
            this.Add(enumTLO.var_device_burst_cmd6, "Device Burst Command 6");
            this.Add(enumTLO.var_device_burst_cmd7, "Device Burst Command 7");
            this.Add(enumTLO.var_device_burst_cmd8, "Device Burst Command 8");
            this.Add(enumTLO.var_device_burst_cmd9, "Device Burst Command 9");
            // Label-only.
            this.Add(enumTLO.var_device_burst_cmd10, "Device Burst Command 10");
            this.Add(enumTLO.var_device_burst_cmd11, "Device Burst Command 11");
            this.Add(enumTLO.var_device_burst_cmd12, "Device Burst Command 12");
            this.Add(enumTLO.var_device_burst_cmd13, "Device Burst Command 13");
            this.Add(enumTLO.var_device_burst_cmd14, "Device Burst Command 14");
            this.Add(enumTLO.var_device_burst_cmd15, "Device Burst Command 15");
            this.Add(enumTLO.var_device_burst_cmd16, "Device Burst Command 16");
            this.Add(enumTLO.var_device_burst_cmd17, "Device Burst Command 17");
            this.Add(enumTLO.var_device_burst_cmd18, "Device Burst Command 18");
            this.Add(enumTLO.var_device_burst_cmd19, "Device Burst Command 19");
            // The last burst command key.
            this.Add(enumTLO.var_device_burst_cmd20, "Device Burst Command 20");
            // Label-only.
            this.Add(enumTLO.var_device_burst_list, "Device Burst List");
            this.Add(enumTLO.var_device_burst_num_cmds, "Device Burst Number of Commands");
            // Twenty burst packet keys, numbered like the command keys above.
            this.Add(enumTLO.var_device_burst_packets1, "Device Burst Packets 1");
            this.Add(enumTLO.var_device_burst_packets2, "Device Burst Packets 2");
            this.Add(enumTLO.var_device_burst_packets3, "Device Burst Packets 3");
            this.Add(enumTLO.var_device_burst_packets4, "Device Burst Packets 4");
            this.Add(enumTLO.var_device_burst_packets5, "Device Burst Packets 5");
            this.Add(enumTLO.var_device_burst_packets6, "Device Burst Packets 6");
            this.Add(enumTLO.var_device_burst_packets7, "Device Burst Packets 7");
            this.Add(enumTLO.var_device_burst_packets8, "Device Burst Packets 8");
            this.Add(enumTLO.var_device_burst_packets9, "Device Burst Packets 9");
            this.Add(enumTLO.var_device_burst_packets10, "Device Burst Packets 10");
            this.Add(enumTLO.var_device_burst_packets11, "Device Burst Packets 11");
            this.Add(enumTLO.var_device_burst_packets12, "Device Burst Packets 12");
            this.Add(enumTLO.var_device_burst_packets13, "Device Burst Packets 13");
            this.Add(enumTLO.var_device_burst_packets14, "Device Burst Packets 14");
            this.Add(enumTLO.var_device_burst_packets15, "Device Burst Packets 15");
            this.Add(enumTLO.var_device_burst_packets16, "Device Burst Packets 16");
            this.Add(enumTLO.var_device_burst_packets17, "Device Burst Packets 17");
            this.Add(enumTLO.var_device_burst_packets18, "Device Burst Packets 18");
            this.Add(enumTLO.var_device_burst_packets19, "Device Burst Packets 19");
            // The last burst packet key.
            this.Add(enumTLO.var_device_burst_packets20, "Device Burst Packets 20");
            this.Add(enumTLO.var_device_communication_latency, "Device Communication Latency");
            // Label-only.
            this.Add(enumTLO.var_device_id, "Device ID");
            this.Add(enumTLO.var_device_index, "Device Index");
            this.Add(enumTLO.var_device_index_cmd_144_array, "Device Index (Command 144)");
            this.Add(enumTLO.var_device_iocard, "Device IO Card");
            this.Add(enumTLO.var_device_kpi_list, "Device KPI List");
            // Label-only.
            this.Add(enumTLO.var_device_longaddress, "Device Long Address");
            this.Add(enumTLO.var_device_number_of_frames, "Device Number of Frames");
            this.Add(enumTLO.var_device_number_of_graphs, "Device Number of Graphs");
            this.Add(enumTLO.var_device_number_of_joins, "Device Number of Joins");
            this.Add(enumTLO.var_device_number_of_links, "Device Number of Links");
            this.Add(enumTLO.var_device_number_of_neighbours, "Device Number of Neighbours");
            this.Add(enumTLO.var_device_profile, "Device Profile");
            // Label-only.
            this.Add(enumTLO.var_device_pv, "Device PV");
            this.Add(enumTLO.var_device_pv_unit, "Device PV Unit");
            this.Add(enumTLO.var_device_qv, "Device QV");
            this.Add(enumTLO.var_device_qv_unit, "Device QV Unit");
            this.Add(enumTLO.var_device_recent_join_date, "Device Recent Join Date");
            this.Add(enumTLO.var_device_recent_join_time, "Device Recent Join Time");
            this.Add(enumTLO.var_device_status_cmd144, "Device Status (Command 144)");
            this.Add(enumTLO.var_device_sv, "Device SV");
            this.Add(enumTLO.var_device_sv_unit, "Device SV Unit");
            // Label-only.
            this.Add(enumTLO.var_device_Topology, "Device Topology");
            this.Add(enumTLO.var_device_tv, "Device TV");
            this.Add(enumTLO.var_device_tv_unit, "Device TV Unit");
            this.Add(enumTLO.var_device_variables_cmd_144_array, "Device Variables (Command 144)");
            this.Add(enumTLO.var_downstream_first_variable_index, "Downstream First Variable Index");
            this.Add(enumTLO.var_downstream_message_number, "Downstream Message Number");
            this.Add(enumTLO.var_downstream_number_of_variables, "Downstream Number of Variables");
            this.Add(enumTLO.var_downstream_publishing_period, "Downstream Publishing Period");
            // Label-only.
            this.Add(enumTLO.var_dtm_item_list, "DTM Item List");
            this.Add(enumTLO.var_ether_mode_setting, "Ethernet Mode Setting");
            // The key name is used exactly as spelled.
            this.Add(enumTLO.var_expanded_devide_type, "Expanded Device Type");
            this.Add(enumTLO.var_extended_field_device_status, "Extended Field Device Status");
            this.Add(enumTLO.var_fast_pipe_request, "Fast Pipe Request");
            this.Add(enumTLO.var_fast_pipe_response, "Fast Pipe Response");
            this.Add(enumTLO.var_fast_pipe_response147, "Fast Pipe Response 147");
            this.Add(enumTLO.var_flags, "Flags");
            // Label-only.
            this.Add(enumTLO.var_force_device_identification_unique_id, "Force Device Identification Unique ID");
            this.Add(enumTLO.var_fw_addressdata, "Firmware Address Data");
            this.Add(enumTLO.var_fw_addressdataupdate, "Firmware Address Data Update");
            this.Add(enumTLO.var_fw_deviceaddressdata, "Firmware Device Address Data");
            this.Add(enumTLO.var_fw_deviceaddressdataupdate, "Firmware Device Address Data Update");
            this.Add(enumTLO.var_generation_order, "Generation Order");
            this.Add(enumTLO.var_hart_active_setting, "HART Active Setting");
            this.Add(enumTLO.var_info_mapping_code, "Info Mapping Code");
            // Label-only.
            this.Add(enumTLO.var_instrument_item_list, "Instrument Item List");
            this.Add(enumTLO.var_long_tag_response_cmd177, "Long Tag Response (Command 177)");
            this.Add(enumTLO.var_manufacturer_identification_code, "Manufacturer Identification Code");
            this.Add(enumTLO.var_master_mode, "Master Mode");
            this.Add(enumTLO.var_max_delayed_respons_queues, "Max Delayed Response Queues");
            this.Add(enumTLO.var_maximum_number_of_device_variables, "Maximum Number of Device Variables");
            this.Add(enumTLO.var_minimum_number_of_preambles_requ, "Minimum Number of Preambles (Request)");
            this.Add(enumTLO.var_minimum_number_of_preambles_resp, "Minimum Number of Preambles (Response)");
            this.Add(enumTLO.var_modbus_active_setting, "Modbus Active Setting");
            // Label-only.
            this.Add(enumTLO.var_modbus_map_entries, "Modbus Map Entries");
            this.Add(enumTLO.var_modbus_map_information_code, "Modbus Map Information Code");
            this.Add(enumTLO.var_modbus_map_list_entries_number, "Modbus Map List Entries Number");
            this.Add(enumTLO.var_modbus_map_list_entry_size, "Modbus Map List Entry Size");
            this.Add(enumTLO.var_modbus_map_long_tag, "Modbus Map Long Tag");
            this.Add(enumTLO.var_modbus_map_mapping_code, "Modbus Map Mapping Code");
            this.Add(enumTLO.var_modbus_map_number_of_list_entries_to_read, "Modbus Map Number of List Entries to Read");
            this.Add(enumTLO.var_modbus_map_register_number, "Modbus Map Register Number");
            this.Add(enumTLO.var_modbus_map_register_type, "Modbus Map Register Type");
            this.Add(enumTLO.var_modbus_map_start_index, "Modbus Map Start Index");
            this.Add(enumTLO.var_modbus_map_swap_option, "Modbus Map Swap Option");
            this.Add(enumTLO.var_modbus_map_unique_id, "Modbus Map Unique ID");
            // Label-only.
            this.Add(enumTLO.var_modbus_map_unmapping_action, "Modbus Map Unmapping Action");
            this.Add(enumTLO.var_module_index, "Module Index");
            // Observer status labels, label-only.
            this.Add(enumTLO.var_Observer_Status_BurstList, "Observer Status Burst List");
            this.Add(enumTLO.var_Observer_Status_IL, "Observer Status Instrument List");
            this.Add(enumTLO.var_Observer_Status_KpiList, "Observer Status KPI List");
            this.Add(enumTLO.var_Observer_Status_Measurement, "Observer Status Measurement");
            this.Add(enumTLO.var_Observer_Status_Topology, "Observer Status Topology");
            // Label-only.
            this.Add(enumTLO.var_operating_modes_control, "Operating Modes Control");
            this.Add(enumTLO.var_operating_modes_status, "Operating Modes Status");
            this.Add(enumTLO.var_path_value, "Path Value");
            // Label-only.
            this.Add(enumTLO.Var_period_index, "Period Index");
            this.Add(enumTLO.var_present_highest_priority_diagnosis_number, "Present Highest Priority Diagnosis Number");
            this.Add(enumTLO.var_private_label_distributor, "Private Label Distributor");
            this.Add(enumTLO.var_range_value, "Range Value");
            this.Add(enumTLO.var_read_burst_message_list_request, "Read Burst Message List Request");
            this.Add(enumTLO.var_read_burst_message_list_response, "Read Burst Message List Response");
            this.Add(enumTLO.var_read_device_variables, "Read Device Variables");
            this.Add(enumTLO.var_read_sub_device_identity_status_request, "Read Sub-Device Identity Status Request");
            this.Add(enumTLO.var_read_sub_device_identity_status_response, "Read Sub-Device Identity Status Response");
            // Command request and response labels, label-only.
            this.Add(enumTLO.var_request175, "Request (Command 175)");
            this.Add(enumTLO.Var_request842, "Request (Command 842)");
            this.Add(enumTLO.Var_request843, "Request (Command 843)");
            this.Add(enumTLO.Var_request_cmd171, "Request (Command 171)");
            this.Add(enumTLO.var_request_cmd174, "Request (Command 174)");
            this.Add(enumTLO.var_request_cmd176, "Request (Command 176)");
            this.Add(enumTLO.var_request_cmd177, "Request (Command 177)");
            this.Add(enumTLO.var_reset_action, "Reset Action");
            this.Add(enumTLO.var_response175, "Response (Command 175)");
            this.Add(enumTLO.Var_response842, "Response (Command 842)");
            this.Add(enumTLO.Var_response843, "Response (Command 843)");
            // Label-only.
            this.Add(enumTLO.var_response_cmd84, "Response (Command 84)");
            this.Add(enumTLO.Var_response_cmd171, "Response (Command 171)");
            this.Add(enumTLO.var_rtc_flags, "RTC Flags");
            this.Add(enumTLO.var_set_time_transmission_compensation, "Set Time Transmission Compensation");
            // Label-only.
            this.Add(enumTLO.var_shadow_item_list, "Shadow Item List");
            this.Add(enumTLO.var_shadowlist, "Shadow List");
            this.Add(enumTLO.var_standardized_status_1, "Standardized Status 1");
            this.Add(enumTLO.Var_statistics_period, "Statistics Period");
            this.Add(enumTLO.var_sub_device_byte_count, "Sub-Device Byte Count");
            // Sub-device labels, label-only.
            this.Add(enumTLO.var_sub_device_channel, "Sub-Device Channel");
            this.Add(enumTLO.var_sub_device_cmd_0_hart_4_response_data, "Sub-Device Command 0 HART 4 Response Data");
            this.Add(enumTLO.var_sub_device_command, "Sub-Device Command");
            this.Add(enumTLO.var_sub_device_commandrevision, "Sub-Device Command Revision");
            this.Add(enumTLO.var_sub_device_delete_longaddress, "Sub-Device Delete Long Address");
            this.Add(enumTLO.var_sub_device_delimiter, "Sub-Device Delimiter");
            this.Add(enumTLO.var_sub_device_deviceid, "Sub-Device Device ID");
            this.Add(enumTLO.var_sub_device_devicetype, "Sub-Device Device Type");
            this.Add(enumTLO.var_sub_device_expanded_device_type_code, "Sub-Device Expanded Device Type Code");
            this.Add(enumTLO.var_sub_device_extendeduniqueid, "Sub-Device Extended Unique ID");
            // Label-only.
            this.Add(enumTLO.var_sub_device_id, "Sub-Device ID");
            this.Add(enumTLO.var_sub_device_index, "Sub-Device Index");
            this.Add(enumTLO.var_sub_device_iocard, "Sub-Device IO Card");
            this.Add(enumTLO.var_sub_device_longtag, "Sub-Device Long Tag");
            this.Add(enumTLO.var_sub_device_mac_address, "Sub-Device MAC Address");
            this.Add(enumTLO.var_sub_device_manufacturer, "Sub-Device Manufacturer");
            this.Add(enumTLO.var_sub_device_modbus_base_address, "Sub-Device Modbus Base Address");
            this.Add(enumTLO.var_sub_device_preamble_count, "Sub-Device Preamble Count");
            this.Add(enumTLO.var_sub_device_read_device_data, "Sub-Device Read Device Data");
            this.Add(enumTLO.var_sub_device_read_live_data, "Sub-Device Read Live Data");
            this.Add(enumTLO.var_sub_device_read_scan_data, "Sub-Device Read Scan Data");
            // Label-only.
            this.Add(enumTLO.var_sub_device_status, "Sub-Device Status");
            this.Add(enumTLO.var_sub_device_status_data, "Sub-Device Status Data");
            this.Add(enumTLO.var_sub_device_write_address_data, "Sub-Device Write Address Data");
            this.Add(enumTLO.var_sub_dtm_read_address_data, "Sub-DTM Read Address Data");
            this.Add(enumTLO.var_sub_dtm_write_address_data, "Sub-DTM Write Address Data");
            // Substitution value labels, label-only.
            this.Add(enumTLO.var_substitution_value_error_threshold, "Substitution Value Error Threshold");
            this.Add(enumTLO.var_substitution_value_loop_current, "Substitution Value Loop Current");
            this.Add(enumTLO.var_substitution_value_loop_current_code, "Substitution Value Loop Current Code");
            this.Add(enumTLO.var_substitution_value_pv, "Substitution Value PV");
            this.Add(enumTLO.var_substitution_value_pv_code, "Substitution Value PV Code");
            this.Add(enumTLO.var_substitution_value_qv, "Substitution Value QV");
            this.Add(enumTLO.var_substitution_value_qv_code, "Substitution Value QV Code");
            this.Add(enumTLO.var_substitution_value_sv, "Substitution Value SV");
            this.Add(enumTLO.var_substitution_value_sv_code, "Substitution Value SV Code");
            this.Add(enumTLO.var_substitution_value_tv, "Substitution Value TV");
            this.Add(enumTLO.var_substitution_value_tv_code, "Substitution Value TV Code");
            this.Add(enumTLO.var_substitution_value_warning_threshold, "Substitution Value Warning Threshold");
            // Label-only.
            this.Add(enumTLO.var_swap_option, "Swap Option");
            this.Add(enumTLO.var_time_clock_last_set, "Time Clock Last Set");
            this.Add(enumTLO.var_time_set_code, "Time Set Code");
            // Label-only.
            this.Add(enumTLO.var_topology_image, "Topology Image");
            this.Add(enumTLO.var_topology_image_origin_z, "Topology Image Origin Z");
            this.Add(enumTLO.var_topology_image_units_code, "Topology Image Units Code");
            this.Add(enumTLO.var_trigger_dtm_item_list_read, "Trigger DTM Item List Read");
            this.Add(enumTLO.var_trigger_whitelist_refresh, "Trigger Whitelist Refresh");
            // Validity labels, label-only.
            this.Add(enumTLO.var_validity_hart_rs485_termination_dip, "Validity HART RS485 Termination DIP Switch");
            this.Add(enumTLO.var_validity_hart_term_dipswitch, "Validity HART Termination DIP Switch");
            this.Add(enumTLO.var_validity_hart_term_software, "Validity HART Termination Software");
            this.Add(enumTLO.var_validity_modbus_rs485_termination_dip, "Validity Modbus RS485 Termination DIP Switch");
            this.Add(enumTLO.var_validity_modbus_term_dipswitch, "Validity Modbus Termination DIP Switch");
            this.Add(enumTLO.var_validity_modbus_term_software, "Validity Modbus Termination Software");
            // Label-only.
            this.Add(enumTLO.var_values_units_code, "Values Units Code");
            // Label-only.
            this.Add(enumTLO.var_white_list_index, "White List Index");
            this.Add(enumTLO.var_white_list_size, "White List Size");
            this.Add(enumTLO.var_white_list_unique_id, "White List Unique ID");
            this.Add(enumTLO.var_write_flush_device_request, "Write Flush Device Request");
            this.Add(enumTLO.var_write_flush_device_response, "Write Flush Device Response");
            // Coordinate labels, label-only.
            this.Add(enumTLO.var_x_coordinate_value, "X Coordinate Value");
            this.Add(enumTLO.var_y_coordinate_value, "Y Coordinate Value");
            // Last variable entry.
            this.Add(enumTLO.var_z_coordinate_value, "Z Coordinate Value");

            // Constants of the built data set
            this.Add(enumTLO.const_device_id_null, "Device ID Null");
            // Label-only.
            this.Add(enumTLO.const_topology_image_resolution_high, "Topology Image Resolution High");
            this.Add(enumTLO.const_topology_image_resolution_low, "Topology Image Resolution Low");
            // The number appears only in the text. This overload stores no option code, so
            // GetValue does not return it.
            this.Add(enumTLO.const_uint1_0, "Constant 0");
            this.Add(enumTLO.const_uint1_1, "Constant 1");
            this.Add(enumTLO.const_uint1_3, "Constant 3");
            this.Add(enumTLO.const_uint1_5, "Constant 5");
            this.Add(enumTLO.const_uint1_8, "Constant 8");
            this.Add(enumTLO.const_uint1_10, "Constant 10");
            // Label-only.
            this.Add(enumTLO.const_uint1_16, "Constant 16");
            this.Add(enumTLO.const_uint1_20, "Constant 20");
            this.Add(enumTLO.const_uint1_32, "Constant 32");
            this.Add(enumTLO.const_uint1_63, "Constant 63");
            this.Add(enumTLO.const_uint1_128, "Constant 128");
            this.Add(enumTLO.const_uint1_247, "Constant 247");
            // The last entry added in the constructor.
            this.Add(enumTLO.const_uint1_254, "Constant 254");

            #endregion
        }

        /// <summary>
        /// Each key may be added only once: Hashtable.Add throws ArgumentException on a duplicate
        /// key, and that would fail the whole constructor. Adding a new enumTLO member therefore
        /// needs exactly one Add call here.
        /// </summary>
        internal void Add(enumTLO etlo, string slabel, string shelp)
        {
            // The help text is stored next to the label. GetHelpLabel returns it, and GetLabel
            // ignores it.
            this._hLabels.Add(etlo, new CLabelItem(etlo, slabel, shelp));
        }

        /// <summary>
        /// This overload is for entries that have no help text. It stores string.Empty as the help,
        /// so GetHelpLabel returns an empty string for them, not a "#...#" placeholder.
        /// </summary>
        internal void Add(enumTLO etlo, string slabel)
        {
            // CLabelItem receives string.Empty instead of null as its help text.
            this._hLabels.Add(etlo, new CLabelItem(etlo, slabel, string.Empty));
        }

        /// <summary>
        /// This overload is for selectable option entries. iEnumValue is the code that pairs with
        /// the option text, and GetValue returns it.
        /// </summary>
        internal void Add(enumTLO etlo, string slabel, int iEnumValue)
        {
            // No help text is passed here. What Help holds for these items is set by CLabelItem.
            this._hLabels.Add(etlo, new CLabelItem(etlo, slabel, iEnumValue));
        }

        #endregion

        /// <summary>
        /// Returns the raw stored text, still in the "English|jp|Japanese" form. Choosing the
        /// language half is left to the caller. A key that was never added comes back as "#" + enum
        /// name + "#", so missing entries show up on screen instead of throwing. For example, an
        /// unregistered key named foo returns "#foo#".
        /// </summary>
        internal string GetLabel(enumTLO tlo)
        {
            // The start value is overwritten on both branches, so it is never returned as is.
            string strLabel = "";

            // The key is the boxed enum value, and Hashtable matches boxes of the same member by
            // Equals. ContainsKey and the indexer each look the key up once.
            if (this._hLabels.ContainsKey(tlo))
            {
                // The cast with as cannot give null here, because every Add overload stores a
                // CLabelItem.
                CLabelItem labelItem = this._hLabels[tlo] as CLabelItem;

                // Returns the text CLabelItem holds as Label, in the "English|jp|Japanese" form it
                // was added with.
                strLabel = labelItem.Label;
            }
            else
            {
                // This placeholder is shared with GetHelpLabel, so an unknown key looks the same
                // whichever text is asked for.
                strLabel = "#" + tlo.ToString() + "#";
            }

            // Never null for a registered key whose label was given as a string, and never null
            // for an unregistered key.
            return strLabel;
        }

        /// <summary>
        /// A key that was registered without help text returns string.Empty. Only a key that was
        /// never registered returns the "#name#" placeholder.
        /// </summary>
        internal string GetHelpLabel(enumTLO tlo)
        {
            // Overwritten on both branches.
            string strLabel = "";

            // Same key check as in GetLabel.
            if (this._hLabels.ContainsKey(tlo))
            {
                // Same cast as in GetLabel.
                CLabelItem labelItem = this._hLabels[tlo] as CLabelItem;

                // For example, var_descriptor returns its second text, and var_serial_number
                // returns string.Empty.
                strLabel = labelItem.Help;
            }
            else
            {
                // Enum.ToString gives the member name for a named value.
                strLabel = "#" + tlo.ToString() + "#";
            }

            // The result is the stored help, string.Empty, or the placeholder.
            return strLabel;
        }

        /// <summary>
        /// int.MinValue marks an unknown key, because 0 is a real option code for many entries (OK,
        /// shortAddress, HART Basic and others). Callers must test for int.MinValue, not for 0.
        /// </summary>
        internal int GetValue(enumTLO tlo)
        {
            // Overwritten on both branches.
            int iValue = 0;

            // Same key check as the other two lookups.
            if (this._hLabels.ContainsKey(tlo))
            {
                // Same cast as in GetLabel.
                CLabelItem labelItem = this._hLabels[tlo] as CLabelItem;

                // For example, en_hart_baudrate_dip_9600 returns 0 and en_unit_code_Special
                // returns 253.
                iValue = labelItem.Value;
            }
            else
            {
                // int.MinValue, which is -2147483648, cannot clash with any code in this table,
                // since the smallest code is 0 and the largest is 23127.
                iValue = int.MinValue;
            }

            // Returns the stored code or int.MinValue.
            return iValue;
        }
        #endregion
    }
}
