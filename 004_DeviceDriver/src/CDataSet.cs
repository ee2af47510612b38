/*
 * Defines a dataset class, derived from CDataSetBase, that holds fixed sizing constants and a
 * catalogue of CResponseCode objects. Each object pairs a numeric response code with an action
 * (Success, Error or Warning) and a message made of pipe-separated, language-tagged segments. The
 * constructor gathers some of these objects into two per-command tables, one for the read command
 * index (172) and one for the write command index (173). Several objects share a number but differ
 * in action or text, so which object a table holds decides how that number is reported.
 */
using System;
using System.Threading;
using System.Collections;
using System.Runtime.InteropServices;
using DeviceDriverAccess;
using SDKTYPELIBLib;

namespace DeviceDriver
{
    #region D A T A S E T

    /// <summary>
    /// Instance field initializers run before the constructor body, so every response-code object
    /// already exists when the constructor builds the command tables from them.
    /// </summary>
    public class CDataSet : CDataSetBase
    {
        /// <summary>
        /// Custom DateTime format with a 24-hour clock: 13 hours, 5 minutes and 9 seconds formats
        /// as "13:05:09". Lowercase "hh" would give a 12-hour clock instead.
        /// </summary>
        private const string _csDurationFormatString = "HH:mm:ss";
        internal const int _ciNumLinTabRows = 32;
        /// <summary>
        /// Together with the next constant, these bound the device count to the inclusive range 1
        /// to 5.
        /// </summary>
        internal const int _ciMinNumberOfDevices = 1;
        internal const int _ciMaxNumberOfDevices = 5;
        internal const int _ciBurstDeviceVarsMax = 8;
        internal const int _ciNumBurstMessages = 10;
        internal const int _ciNumEventMessages = 5;
        internal const int _ciNumMaxNeighbors = 32;
        internal const int _ciEventMessageOffset = 128;
        internal const int _ciNumDeviceSpecStatus = 17;
        internal const int _ciNumStandardizedStatus = 4;
        internal const int _ciNumberOfCMD9DeviceVars = 8;
        /// <summary>
        /// Unlike the other constants, this one is public. C# copies const values into every
        /// assembly that uses them, so a changed value reaches other assemblies only after they are
        /// recompiled.
        /// </summary>
        public const int _ciNumberOfDeviceVars = 13;
        private const int _ciNumVarsPerSlot = 5;
        private const int _ciNumVarsBegin = 1;
        private const int _ciNumVarsEnd = 1;
        private const int _ciNumberOfCmd9ResponseVar = 67;

        private ArrayList _alUpDownloadMenuTemp = null;

        /// <summary>
        /// Command index for reading. These two fields are neither const nor readonly, so their
        /// values can be reassigned after construction. The response tables below stay tied to 172
        /// and 173 by their names only.
        /// </summary>
        private ushort _cusIdxCmdRead = 172;      // 172 READ
        private ushort _cusIdxCmdWrite = 173;     // 173 WRITE

        /// <summary>
        /// The only response code marked internal rather than private, so code elsewhere in the
        /// assembly can use it. Both command tables hold this same instance as their success entry.
        /// </summary>
        internal readonly CResponseCode _crc0Succ = new CResponseCode(0, CResponseCode.enResponseAction.Success,
    "No command-specific errors|de|Keine befehlsspezifischen Fehler|fr|Pas d'erreurs spécifiques à la commande|es|No ha ocurrido ningún error específico de comando|it|Nessun errore specifico di comando");
        /// <summary>
        /// Code 2 is reported as an error here. The next field also uses code 2 but marks it
        /// Success with the "no errors" text. Choosing between them decides whether a code-2 reply
        /// counts as a failure.
        /// </summary>
        private readonly CResponseCode _crc2InvSel = new CResponseCode(2, CResponseCode.enResponseAction.Error,
    "Wrong index position / Invalid choice in index position|de|Falsche Indexposition / Ungültige Auswahl in der Indexposition|fr|Mauvaise position d'index / Choix incorrect dans la position d'index|es|Posición del índice incorrecta / Opción de la posición del índice no válida|it|Posizione dell'indice errata / Selezione della posizione dell'indice non valida");
        private readonly CResponseCode _crc2InvSelAccepted = new CResponseCode(2, CResponseCode.enResponseAction.Success,
    "No command-specific errors|de|Keine befehlsspezifischen Fehler|fr|Pas d'erreurs spécifiques à la commande|es|No ha ocurrido ningún error específico de comando|it|Nessun errore specifico di comando");
        /// <summary>
        /// Two further code-2 variants follow, each with its own error text for a specific invalid
        /// selection.
        /// </summary>
        private readonly CResponseCode _crc2InvalidSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error,
    "Invalid selection|de|Ungültige Auswahl|fr|Sélection incorrecte|es|Selección no válida|it|Selezione non valida");
        private readonly CResponseCode _crc2InvalidPollAddressSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error,
    "Invalid poll address selection|de|Die ausgewählte Geräteadresse ist ungültig.|fr|Sélection incorrecte de l'adresse de scrutation|es|Selección de la dirección del equipo no válida|it|L'indirizzo del dispositivo selezionato non è valido");
        /// <summary>
        /// Codes 3 and 4 each come in two Error variants that differ only in wording: one about a
        /// value above the maximum or below the minimum, the other about a parameter that is too
        /// large or too small.
        /// </summary>
        private readonly CResponseCode _crc3TooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error,
    "Sent value is higher than allowed maximum.|de|Der gesendete Wert ist höher als der zulässige Höchstwert.|fr|La valeur émise est supérieure au maximum autorisé.|es|El valor enviado es mayor que el máximo permitido.|it|Il valore trasmesso supera il massimo consentito.");
        private readonly CResponseCode _crc3PassedParameterTooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error,
    "Passed parameter too large|de|Wert zu hoch|fr|Paramètre trop grand|es|El parámetro pasado es demasiado grande|it|Valore troppo alto");
        private readonly CResponseCode _crc4TooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error,
    "Sent value is lower than allowed minimum.|de|Der gesendete Wert ist niedriger als der zulässige Mindestwert.|fr|La valeur émise est inférieure au minimum autorisé.|es|El valor enviado es menor que el mínimo permitido.|it|Il valore trasmesso non raggiunge il minimo consentito.");
        private readonly CResponseCode _crc4PassedParameterTooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error,
    "Passed parameter too small|de|Wert zu klein|fr|Paramètre trop petit|es|El parámetro pasado es demasiado pequeño|it|Valore troppo basso");
        private readonly CResponseCode _crc5TooFewData = new CResponseCode(5, CResponseCode.enResponseAction.Error,
    "Too few data bytes received|de|Es wurden zu wenig Datenbytes empfangen.|fr|Trop petit nombre d'octets de données reçus|es|Se han sido recibido demasiado pocos bytes de datos|it|Sono stati ricevuti troppo pochi byte di dati");
        private readonly CResponseCode _crc6DevSpec = new CResponseCode(6, CResponseCode.enResponseAction.Error,
    "Device-specific command error|de|Gerätespezifischer Befehlsfehler|fr|Erreur de commande spécifique à l'appareil|es|Error de comando específico de equipo|it|Errore di comando specifico del dispositivo");
        /// <summary>
        /// This message has no language-tagged segments and carries English text only, unlike the
        /// surrounding codes.
        /// </summary>
        private readonly CResponseCode _crc6FirmWareInCompatible = new CResponseCode(6, CResponseCode.enResponseAction.Error,
    "Firmware not compatible to identified Hardware.");
        private readonly CResponseCode _crc7WriteProt = new CResponseCode(7, CResponseCode.enResponseAction.Error,
    "In write protect mode|de|Im schreibgeschützten Modus|fr|En mode de protection en écriture|es|En modo de protección contra escritura|it|In modalità di protezione da scrittura");
        /// <summary>
        /// Code 8 has four Warning variants: this rounding message, the nearest-value message, a
        /// pending network ID change, and failure messages about updates and the family status bit.
        /// Callers must pick the instance whose text fits the command.
        /// </summary>
        private readonly CResponseCode _crc8Round = new CResponseCode(8, CResponseCode.enResponseAction.Warning,
    "Device has rounded the input data. Output data contains the rounded value.|de|Gerät hat die Eingabedaten gerundet.. Die Ausgabedaten enthalten den gerundeten Wert.|fr|L'appareil a arrondi les données d'entrée. Les données de sortie contiennent la valeur arrondie.|es|El equipo ha redondeado los datos de entrada. Los datos de salida indican los valores redondeados.|it|Il dispositivo ha arrotondato i dati in ingresso. I dati in uscita comprendono il valore arrotondato.");
        private readonly CResponseCode _crc8SetNear = new CResponseCode(8, CResponseCode.enResponseAction.Warning,
    "Set to nearest possible value|de|Auf nächstmögl. Wert gesetzt|fr|Régler la valeur la plus proche possible|es|Establecer en el valor más próximo posible|it|Imposta sul valore più vicino consentito");
        private readonly CResponseCode _crc8NetworkIDChangePend = new CResponseCode(8, CResponseCode.enResponseAction.Warning,
    "Network ID change pending. New network ID will be used next join|de|Änderung der Netzwerk-ID steht an. Neue Netzwerk-ID wird beim nächsten Verbindungsaufbau verwendet.|fr|Changement d'ID de réseau en cours. La nouvelle ID de réseau sera utilisée à la prochaine jonction|es|Cambio de ID de red pendiente. En la siguiente comunicación se va a utilizar el nuevo ID de red|it|Modifica ID di rete in sospeso. Il nuovo ID di rete sarà utilizzato alla prossima connessione");
        private readonly CResponseCode _crc8UpdateFailure = new CResponseCode(8, CResponseCode.enResponseAction.Warning,
    "Update failure|de|Aktualisierung fehlgeschlagen.|fr|Echec de la mise à jour|es|Fallo de actualización|it|Errore di aggiornamento");
        private readonly CResponseCode _crc8DeviceFamilyStatusBitNotSet = new CResponseCode(8, CResponseCode.enResponseAction.Warning,
    "Device family status bit not set.|de|Statusbit der Gerätefamilie wurde nicht gesetzt.|fr|Bit d'état famille d'appareils non mis à un.|es|El bit de estado de la familia de equipos no está definido.|it|Il bit di stato della famiglia del dispositivo non è stato impostato.");
        private readonly CResponseCode _crc9InvalidBurstMessage = new CResponseCode(9, CResponseCode.enResponseAction.Error,
    "Invalid burst message|de|Ungültige Burst-Nachricht|fr|Message salves non valables|es|Mensaje de Burst no válido|it|Messaggio burst non valido");
        private readonly CResponseCode _crc10InvalidWriteDeviceVariableCode = new CResponseCode(10, CResponseCode.enResponseAction.Error,
    "Invalid write device variable code.|de|Ungültiger Code zum Schreiben von Gerätevariablen.|fr|Ecriture non valable du code variable d'appareil.|es|Código de escritura de variable de equipo no válido.|it|Codice non valido per la scrittura delle variabili del dispositivo.");
        private readonly CResponseCode _crc11CannotLockDevice = new CResponseCode(11, CResponseCode.enResponseAction.Error,
    "Cannot Lock Device|de|Gerät kann nicht gesperrt werden.|fr|Impossible de verrouiller l'appareil|es|No es posible bloquear el equipo|it|Il dispositivo non può essere bloccato");
        private readonly CResponseCode _crc12InvalidModeSelection = new CResponseCode(12, CResponseCode.enResponseAction.Error,
    "Invalid mode selection|de|Ungültige Modus-Auswahl|fr|Sélection incorrecte du mode|es|Selección de un modo no válido|it|Selezione della modalità non valida");
        private readonly CResponseCode _crc16AccRestr = new CResponseCode(16, CResponseCode.enResponseAction.Error,
    "Access restricted|de|Zugang ist beschränkt|fr|Accès limité|es|Acceso restringido|it|Accesso con restrizioni");
        private readonly CResponseCode _crc17InvalidDeviceVariableIndex = new CResponseCode(17, CResponseCode.enResponseAction.Error,
    "Invalid device variable index.|de|Ungültiger Gerätevariablen-Index.|fr|Index variable d'appareil non valable|es|Índice de variables de equipo no válido.|it|L'indice della variabile del dispositivo non è valido.");
        private readonly CResponseCode _crc18InvalidUnitsCode = new CResponseCode(18, CResponseCode.enResponseAction.Error,
    "Invalid unit code|de|Ungültiger Einheitencode|fr|Code d'unité non valable|es|Código de unidad no válido|it|Il codice dell'unità ingegneristica non è valido");
        private readonly CResponseCode _crc19DeviceVariableIndexNotAllowedForThisCommand = new CResponseCode(19, CResponseCode.enResponseAction.Error,
    "Device variable index not allowed for this command.|de|Der Gerätevariablen-Index ist für diesen Befehl nicht zulässig.|fr|Index variable d'appareil non autorisé pour cette commande.|es|Índice de variables de equipo no disponible para este comando.|it|L'indice della variabile del dispositivo non è consentito con questo comando.");
        /// <summary>
        /// Codes 32 to 36 cover busy and DR states. All of them are Errors, including "DR
        /// initiated" and "DR running".
        /// </summary>
        private readonly CResponseCode _crc32Busy = new CResponseCode(32, CResponseCode.enResponseAction.Error,
            "Busy|de|Belegt|fr|Occupé|es|Ocupado|it|Occupato");
        private readonly CResponseCode _crc32DrBusy = new CResponseCode(32, CResponseCode.enResponseAction.Error,
    "Busy (A DR could not be started)|de|Gerät ist ausgelastet|fr|Appareil surchargé|es|Ocupado (no ha podido iniciarse una respuesta retardada (DR))|it|Occupato (impossibile attivare una richiamata automatica)");
        private readonly CResponseCode _crc33DrInit = new CResponseCode(33, CResponseCode.enResponseAction.Error,
    "DR initiated|de|Delayed Response gestartet|fr|DR activé|es|Se ha iniciado una respuesta retardada (DR)|it|Delayed Response avviato");
        private readonly CResponseCode _crc34DrRun = new CResponseCode(34, CResponseCode.enResponseAction.Error,
    "DR running|de|Delayed Response läuft|fr|DR en cours d'exécution|es|Respuesta retardada en curso|it|Delayed Response in corso");
        private readonly CResponseCode _crc35DrDead = new CResponseCode(35, CResponseCode.enResponseAction.Error,
    "DR dead|de|Delayed Response dead|fr|DR inactif|es|Respuesta retardada en punto muerto|it|Delayed Response dead");
        private readonly CResponseCode _crc36DrConflict = new CResponseCode(36, CResponseCode.enResponseAction.Error,
            "DR conflict|de|Delayed-Response-Konflikt|fr|DR en conflit|es|Conflicto en la respuesta retardada|it|Conflitto Delayed Response");
        /// <summary>
        /// Code 65 is defined twice with different texts: a failed key change and an invalid
        /// network ID.
        /// </summary>
        private readonly CResponseCode _crc65DrKeyChange = new CResponseCode(65, CResponseCode.enResponseAction.Error, //Key change failed
    "Key change failed|de|Änderung des Passwortes ist fehlgeschlagen.|fr|Echec du changement de clé|es|Fallo en el cambio de contraseña|it|Modifica della password non riuscita");
        private readonly CResponseCode _crc65InvalNetworkID = new CResponseCode(65, CResponseCode.enResponseAction.Error,
    "Invalid network ID|de|Ungültige Netzwerk-ID|fr|ID de réseau non valable|es|ID de red no válido|it|ID di rete non valido");

        /// <summary>
        /// Readonly, so only field initializers or the constructor can assign it. It stays null
        /// until the constructor body runs.
        /// </summary>
        private readonly CResponseCode[] _cCmd172RspCodes = null;

        /// <summary>
        /// Like the read table, this is readonly and is filled once in the constructor. Its entries
        /// are fixed after that, though the array elements themselves can still be replaced.
        /// </summary>
        private readonly CResponseCode[] _cCmd173RspCodes = null;

        /// <summary>
        /// Builds both per-command response tables. The field initializers have already created
        /// every response-code instance they reference.
        /// </summary>
        public CDataSet()
        {
            // Read table of three entries: success, code 2 as an Error (not the Success variant),
            // and code 5 for too few data bytes. A read reply with code 3, 4, 7, 8 or 16 therefore
            // has no entry here.
            _cCmd172RspCodes = new CResponseCode[]
            {
                _crc0Succ, _crc2InvSel, _crc5TooFewData
            };

            // Write table of eight entries in ascending code order, 0, 2, 3, 4, 5, 7, 8 and 16. It
            // uses the value-limit wording for codes 3 and 4 and the rounding wording for code 8.
            // Swapping in another instance with the same number changes the reported text or
            // action, not the code.
            _cCmd173RspCodes = new CResponseCode[]
            {
                _crc0Succ, _crc2InvSel, _crc3TooLarge, _crc4TooSmall, _crc5TooFewData, _crc7WriteProt, _crc8Round, _crc16AccRestr
            };
        }

    }

    #endregion D A T A S E T
}
