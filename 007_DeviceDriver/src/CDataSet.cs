/*
 * Holds a fixed table of response codes for CDataSet. Each entry pairs a numeric code with an
 * outcome action (Success, Warning or Error) and one message string that carries English, German
 * and Japanese text. Every entry is a private readonly field set by a field initializer, so it is
 * built once per CDataSet instance before any constructor body runs and cannot be reassigned
 * later. Many numbers are reused with different texts or actions, so a number alone does not pick
 * an entry; the field does.
 */
using DeviceDriver;
using EIPEHCommonV02;
using System;
namespace DeviceDriver
{
    public partial class CDataSet : CDataSetBase
    {
        /// <summary>
        /// The only code 0 entry, marked Success. Its text shows the format every entry here
        /// follows: English first, then German after the |de| marker, then Japanese after the |jp|
        /// marker.
        /// </summary>
        private readonly CResponseCode _crc0Succ = new CResponseCode(0, CResponseCode.enResponseAction.Success, "No Command-Specicific Errors|de|Keine kommandspezifischen Fehler|jp|コマンド特有のエラーはありません。");
        /// <summary>
        /// Code 2 has five entries. This one and the next both use Error and differ only in text,
        /// so choosing between them changes the message but not the outcome.
        /// </summary>
        private readonly CResponseCode _crc2InvSel = new CResponseCode(2, CResponseCode.enResponseAction.Error, "wrong index position / no allowed choice in index position|de|Falsche Indexposition / keine zulässige Auswahl in Indexposition|jp|誤りであるインデックス位置 /  インデックス位置の中の許可されていない選択");
        private readonly CResponseCode _crc2InvalidSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Selection|de|Ungültige Auswahl|jp|無効な選択");
        /// <summary>
        /// Same number and text as _crc2InvalidSelection, but marked Success instead of Error. The
        /// name and the text disagree; go by the three values passed.
        /// </summary>
        private readonly CResponseCode _crc2EndOfList = new CResponseCode(2, CResponseCode.enResponseAction.Success, "Invalid Selection|de|Ungültige Auswahl|jp|無効な選択");
        /// <summary>
        /// Identical to _crc2EndOfList in number, action and text, so the two can be swapped
        /// without any change in what they hold.
        /// </summary>
        private readonly CResponseCode _crc2Invsel843 = new CResponseCode(2, CResponseCode.enResponseAction.Success, "Invalid Selection|de|Ungültige Auswahl|jp|無効な選択");
        /// <summary>
        /// The fifth code 2 entry, Error, with a text about poll address selection.
        /// </summary>
        private readonly CResponseCode _crc2InvalidPollAddressSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Poll Address Selection|de|Ungültige Pollingadressenauswahl|jp|無効なポールアドレスの選択");
        /// <summary>
        /// Code 3 has two Error entries for a value above the allowed maximum. They differ only in
        /// wording.
        /// </summary>
        private readonly CResponseCode _crc3TooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error, "sent value is higher than allowed maximum.|de|Gesendeter Wert ist höher als zulässiger Höchstwert|jp|送信された値は、許容最大値より高いです。");
        private readonly CResponseCode _crc3PassedParameterTooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error, "Passed parameter too large|de|Übergebener Parameter zu groß|jp|パラメーターは大きすぎます。");
        /// <summary>
        /// Code 4 mirrors code 3 for the lower bound: two Error entries with different wording.
        /// </summary>
        private readonly CResponseCode _crc4TooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error, "sent value is lower than allowed minimum.|de|Gesendeter Wert ist niedriger als zulässiger Mindestwert|jp|送信された値は、許容最小値より低いです。");
        private readonly CResponseCode _crc4PassedParameterTooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error, "Passed parameter too small|de|Übergebener Parameter zu niedrig|jp|パラメーターは小さすぎます。");
        /// <summary>
        /// Code 5, Error, for a request that carried too few data bytes.
        /// </summary>
        private readonly CResponseCode _crc5TooFewData = new CResponseCode(5, CResponseCode.enResponseAction.Error, "Too Few Data Bytes Received|de|Zu wenig Datenbytes empfangen|jp|少なすぎるデータ バイトが受け取られました。");
        /// <summary>
        /// Code 6, Error, a generic device-specific command failure.
        /// </summary>
        private readonly CResponseCode _crc6DevSpec = new CResponseCode(6, CResponseCode.enResponseAction.Error, "Device-Specific Command Error|de|Gerätespezifischer Kommandfehler|jp|デバイス特有のコマンドエラー");
        /// <summary>
        /// Code 7, Error, for a device that rejects writes while in write-protect mode.
        /// </summary>
        private readonly CResponseCode _crc7WriteProt = new CResponseCode(7, CResponseCode.enResponseAction.Error, "In Write Protect Mode|de|Schreibgeschützter Modus aktiv|jp|書き込み禁止モード");
        /// <summary>
        /// Code 8 is the most reused number here, with eleven entries split between Warning and
        /// Success. None of them uses Error.
        /// </summary>
        private readonly CResponseCode _crc8Round = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "device has rounded the input data. Output data contains the rounded value.|de|Gerät hat die Eingangsdaten gerundet. Ausgangsdaten enthalten den gerundeten Wert.|jp|デバイスがインプットデータを四捨五入しました。 アウトプット データは四捨五入された値を含んでいます。");
        /// <summary>
        /// Same number and text as _crc8SetNear on the next line. Only the action differs: Success
        /// here, Warning there.
        /// </summary>
        private readonly CResponseCode _crc8SetNearSuccess = new CResponseCode(8, CResponseCode.enResponseAction.Success, "Set to Nearest Possible Value|de|Auf nächstmöglichen Wert gesetzt|jp|最も近くの可能値へのアサイン");
        private readonly CResponseCode _crc8SetNear = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Set to Nearest Possible Value|de|Auf nächstmöglichen Wert gesetzt|jp|最も近くの可能値へのアサイン");
        /// <summary>
        /// Warning whose text says the new network ID takes effect only at the next join.
        /// </summary>
        private readonly CResponseCode _crc8NetworkIDChangePend = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Network ID change pending. New Network ID will be used next join|de|Änderung der Netzwerk-ID bevorstehend. Neue Netzwerk-ID wird beim nächsten Verbindungsaufbau verwendet|jp|ネットワークＩＤ変更の保留中です。新しいネットワークＩＤは、次の接続で使用されます。");
        /// <summary>
        /// Marked Warning, like most code 8 entries, although its text reports a failure.
        /// </summary>
        private readonly CResponseCode _crc8UpdateFailure = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Update Failure|de|Aktualisierung fehlgeschlagen|jp|アップデート失敗");
        /// <summary>
        /// Success, with a text saying an update is still in progress.
        /// </summary>
        private readonly CResponseCode _crc8UpdateInProgress = new CResponseCode(8, CResponseCode.enResponseAction.Success, "Update In Progress|de|Aktualisierung läuft|jp|アップデート 進行中");
        private readonly CResponseCode _crc8UnsupportedPropertyFlag = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Unsupported Property Flag, Device Property Flags adjusted|de|Nicht unterstütztes Property-Flag, Geräte Property-Flags wurden angepasst|jp|プロパティフラグはサポートされておらず、デバイスプロパティフラグは調整されています。");
        /// <summary>
        /// Success for a request that matched the current Fast Pipe setting, so the text says no
        /// change was made.
        /// </summary>
        private readonly CResponseCode _crc8FastPipe = new CResponseCode(8, CResponseCode.enResponseAction.Success, "The Fast Pipe is already set as in the request, non change was performed|de|Fast Pipe ist bereits wie in Anfrage gesetzt, es wurde keine Änderung vorgenommen|jp|リクエストに応じて、高速パイプはすでに設定されているため、変更は行われませんでした。");
        /// <summary>
        /// Success for a cancel request that found no mapping to cancel.
        /// </summary>
        private readonly CResponseCode _crc8NoMappingToCancelWasFound = new CResponseCode(8, CResponseCode.enResponseAction.Success, "No mapping to cancel was found|de|Es wurde keine Zuordnung zum Abbrechen gefunden|jp|マッピングが無いため、キャンセルするマッピングもありません。");
        /// <summary>
        /// Warning with a text saying the last index has been read.
        /// </summary>
        private readonly CResponseCode _crc8LastIndexRead = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Last index read|de|Letzten Index gelesen|jp|最後のインデックスの読み込み");
        private readonly CResponseCode _crc8RerouteEnabled = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Holding Registers Reroute mode enabled|de|Holding Register Reroute-Modus aktiviert|jp|ホールディングレジスタ\u3000経路変更モードは有効です。");
        /// <summary>
        /// Code 9 has seven entries and is the one number here that uses all three actions. This
        /// first one is a Warning.
        /// </summary>
        private readonly CResponseCode _crc9InvalidBurstMessage = new CResponseCode(9, CResponseCode.enResponseAction.Warning, "Invalid Burst Message|de|Ungültige Burst-Nachricht|jp|無効なバーストメッセージ");
        /// <summary>
        /// Success with a text saying no statistic information is available.
        /// </summary>
        private readonly CResponseCode _crc9NoStatisticInfoAvailable = new CResponseCode(9, CResponseCode.enResponseAction.Success, "No statistic info available|de|Keine statistischen Informationen verfügbar|jp|統計に関する入手可能な情報はありません。");
        /// <summary>
        /// Error whose text says the Fast Pipe is already assigned to another wireless device,
        /// whatever the field name suggests.
        /// </summary>
        private readonly CResponseCode _crc9InvalidFastPipeMessage = new CResponseCode(9, CResponseCode.enResponseAction.Error, "The Fast Pipe is already assigned to another wireless device|de|Fast Pipe ist bereits einem anderen Wireless-Gerät zugewiesen|jp|高速パイプはすでに他のワイヤレスデバイスにアサインされています。");
        private readonly CResponseCode _crc9InvalidPropertyFlag = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Invalid Property Flag|de|Ungültiges Property-Flag|jp|無効なプロパティフラグ");
        /// <summary>
        /// Error for a lookup that finds no match in the CMD 145 list.
        /// </summary>
        private readonly CResponseCode _crc9NoMatchFoundWithinTheCmd145List = new CResponseCode(9, CResponseCode.enResponseAction.Error, "No match found within the CMD 145 list|de|Keine Übereinstimmung in der CMD 145-Liste gefunden|jp|CMD 145のリスト内にはマッチングは見当たりません。");
        /// <summary>
        /// Error for a configuration change counter that does not match.
        /// </summary>
        private readonly CResponseCode _crc9ConfigurationChangeCounterMismatch = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Configuration change counter mismatch|de|Diskrepanz beim Configuration-Change-Zähler|jp|設定変更カウンターが不一致です。");
        /// <summary>
        /// Error with a text saying the common join key is not allowed.
        /// </summary>
        private readonly CResponseCode _crc9CommonJoinKeyNotAllowed = new CResponseCode(9, CResponseCode.enResponseAction.Error, "The common join key is not allowed|de|Das gemeinsame Netzwerkpasswort ist nicht zulässig|jp|共通の接続キーは許されていません。");
        /// <summary>
        /// Code 10 has a single entry, Error, for a second device-variable register that is already
        /// mapped.
        /// </summary>
        private readonly CResponseCode _crc10SecondDeviceVariableRegisterAlreadyMapped = new CResponseCode(10, CResponseCode.enResponseAction.Error, "Second device-variable register already mapped|de|Zweites Gerätevariablenregister ist bereits zugeordnet|jp|デバイス2次変数のレジスタはすでにマッピングされています。");
        /// <summary>
        /// Code 11, Error, for a device that was not found.
        /// </summary>
        private readonly CResponseCode _crc11DeviceNotFound = new CResponseCode(11, CResponseCode.enResponseAction.Error, "Device Not Found.|de|Gerät nicht gefunden.|jp|デバイスは見つかりません。");
        /// <summary>
        /// Code 12 has three entries: Error, Success and Error.
        /// </summary>
        private readonly CResponseCode _crc12InvalidModeSelection = new CResponseCode(12, CResponseCode.enResponseAction.Error, "Invalid Mode Selection|de|Ungültige Modusauswahl|jp|無効なモード選択");
        /// <summary>
        /// The Success entry in code 12: a device without an IO card is not treated as an error.
        /// </summary>
        private readonly CResponseCode _crc12MissingIOCard = new CResponseCode(12, CResponseCode.enResponseAction.Success, "Device without IO-Card|de|Gerät ohne IO-Karte|jp|IOカードがないデバイスです。");
        private readonly CResponseCode _crc12MachtFoundButCardNotValid = new CResponseCode(12, CResponseCode.enResponseAction.Error, "Match found but Card not valid|de|Zuordnung gefunden aber Karte nicht gültig|jp|マッチングは見つかりましたが、カードは有効ではありません。");
        /// <summary>
        /// Code 13 has two Error entries: a duplicated long tag and an output variable that is
        /// already mapped.
        /// </summary>
        private readonly CResponseCode _crc13DuplicatedLongTag = new CResponseCode(13, CResponseCode.enResponseAction.Error, "Duplicated Long Tag|de|Dupliziertes Long-Tag|jp|重複 ロングタグ");
        private readonly CResponseCode _crc13SpecifiedVariableAlreadyMapped = new CResponseCode(13, CResponseCode.enResponseAction.Error, "Specified output variable already mapped|de|Angegebene Ausgabevariable bereits zugeordnet|jp|特定のアウトプット変数は、すでにマッピングされています。");
        /// <summary>
        /// Code 14 has three entries: two Warnings, then one Success.
        /// </summary>
        private readonly CResponseCode _crc14IndexTooLarge = new CResponseCode(14, CResponseCode.enResponseAction.Warning, "Index too large|de|Index zu groß|jp|インデックスが大きすぎます。");
        /// <summary>
        /// Warning whose text names two conditions at once: a duplicated long tag and Holding
        /// Registers Reroute mode being enabled.
        /// </summary>
        private readonly CResponseCode _crc14GotDuplicatedTag = new CResponseCode(14, CResponseCode.enResponseAction.Warning, "The requested device has got a duplicated Long Tag and the Holding Registers Reroute mode is enabled|de|Das angeforderte Gerät hat einen doppelten Long-Tag und der Holding Registers Reroute-Modus ist aktiviert|jp|要求されたデバイスは重複したロングタグを持っており、ホールディングレジスタの経路変更モードがオンです。");
        /// <summary>
        /// The Success entry in code 14, for a temporary join mode that has ended.
        /// </summary>
        private readonly CResponseCode _crc14TemporaryJoinModeTerminated = new CResponseCode(14, CResponseCode.enResponseAction.Success, "Temporary Join Mode Terminated|de|Temporärer Join-Modus beendet|jp|一時的な接続モードは終了しました。");
        /// <summary>
        /// Code 16, Error, for restricted access.
        /// </summary>
        private readonly CResponseCode _crc16AccRestr = new CResponseCode(16, CResponseCode.enResponseAction.Error, "Access Restricted|de|Zugang ist beschränkt|jp|アクセスは制限されています。");
        /// <summary>
        /// Code 20, Error, for a busy device. Code 32 below also carries a busy text under a
        /// different number.
        /// </summary>
        private readonly CResponseCode _crc20Busy = new CResponseCode(20, CResponseCode.enResponseAction.Error, "The device is busy|de|Das Gerät ist beschäftigt|jp|デバイスはビジー状態です。");
        /// <summary>
        /// Code 30 has three entries, all Warning, including a second duplicated long tag text
        /// besides the code 13 one.
        /// </summary>
        private readonly CResponseCode _crc30ListEmpty = new CResponseCode(30, CResponseCode.enResponseAction.Warning, "List empty|de|Liste leer|jp|リストが空です。");
        private readonly CResponseCode _crc30DuplicatedLongTag = new CResponseCode(30, CResponseCode.enResponseAction.Warning, "Duplicated Long Tag|de|Dupliziertes Long-Tag|jp|重複 ロングタグ");
        private readonly CResponseCode _crc30JoinKeyChangeTerminated = new CResponseCode(30, CResponseCode.enResponseAction.Warning, "Join Key change terminated|de|Netzwerkpasswortänderung beendet|jp|接続キーの変更は終了しました。");
        /// <summary>
        /// Code 32 has two busy entries, both Error. The second adds that a DR could not be
        /// started.
        /// </summary>
        private readonly CResponseCode _crc32Busy = new CResponseCode(32, CResponseCode.enResponseAction.Error, "Busy|de|Beschäftigt|jp|ビジー状態");
        private readonly CResponseCode _crc32DrBusy = new CResponseCode(32, CResponseCode.enResponseAction.Error, "Busy (A DR Could Not Be Started)|de|Beschäftigt (Ein DR konnte nicht gestartet werden)|jp|ビジー状態\u3000（1つの遅延応答 は始めることができませんでした。）");
        /// <summary>
        /// Codes 33 to 36 are consecutive Error entries, one for each DR state: initiated, running,
        /// dead and conflict.
        /// </summary>
        private readonly CResponseCode _crc33DrInit = new CResponseCode(33, CResponseCode.enResponseAction.Error, "DR Initiated|de|DR eingeleitet|jp|遅延応答 開始");
        private readonly CResponseCode _crc34DrRun = new CResponseCode(34, CResponseCode.enResponseAction.Error, "DR Running|de|DR läuft|jp|遅延応答 実行中");
        private readonly CResponseCode _crc35DrDead = new CResponseCode(35, CResponseCode.enResponseAction.Error, "DR Dead|de|DR Tot|jp|遅延応答 デッド");
        private readonly CResponseCode _crc36DrConflict = new CResponseCode(36, CResponseCode.enResponseAction.Error, "DR Conflict|de|DR Konflikt|jp|遅延応答 矛盾");
        /// <summary>
        /// Code 65 has three Error entries: key change, network ID and unique ID. The German text
        /// of this one speaks of setting a temporary network password.
        /// </summary>
        private readonly CResponseCode _crc65KeyChange = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Key change failed|de|Fehler beim setzten des temporären Netzwerkpasswortes|jp|キー変更の失敗");
        private readonly CResponseCode _crc65InvalNetworkID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Invalid Network ID|de|Ungültige Netzwerk-ID|jp|無効なネットワークID");
        private readonly CResponseCode _crc65UnknownUniqueID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Unknown or Illegal Unique ID|de|Unbekannte oder ungültige Unique-ID|jp|不明なもしくは不正な固有 ID");
        /// <summary>
        /// Code 66, Error, for a conflict in the device list. It is the highest number in the
        /// table.
        /// </summary>
        private readonly CResponseCode _crc66DeviceListConflict = new CResponseCode(66, CResponseCode.enResponseAction.Error, "Device List conflict|de|Konflikt in Geräteliste|jp|デバイスリスト 矛盾");

    } //end of main class 
}//end of namespace DeviceDriver
