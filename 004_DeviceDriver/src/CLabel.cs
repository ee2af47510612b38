/*
 * Defines the driver's user-facing message texts as compile-time string constants. Nearly every
 * value packs English text first, followed by German, French, Spanish and Italian segments, each
 * introduced by its two-letter tag between pipes. The values are grouped under headings for
 * screens, method steps, FTP and firmware-update outcomes, error flags and numbered command
 * results. The public members come first and the internal ones follow. The file holds no logic,
 * only values. Because CLabel is partial, other declarations of the class may add members to this
 * same type.
 */
namespace DeviceDriver
{
	public partial class CLabel
    {
        //"_%Procedure/Function name%_%Captionname%" = WW Text "|de|WW Text|fr|WW Text|es|WW Text|it|WW Text"
        //Main.xml
        public const string _cstrProgressUpload = "Upload|de|Upload|fr|Téléchargement amont|es|Carga de datos en línea|it|Upload";
        /// <summary>
        /// The German segment is "Download" followed by four U+00A0 no-break spaces, 12 characters
        /// in all. A comparison with the plain word "Download" therefore does not match this
        /// segment. Those four characters must survive any edit or re-encoding of this line.
        /// </summary>
        public const string _cstrProgressDownload = "Download|de|Download\u00A0\u00A0\u00A0\u00A0|fr|Téléchargement aval|es|Descarga de datos en línea|it|Download";
        /// <summary>
        /// Each const value is copied into the code that uses it at compile time. A change to a
        /// public const here reaches another assembly only after that assembly is rebuilt against
        /// this one.
        /// </summary>
        public const string _cstrUploadFailed = "Upload failed!|de|Upload fehlgeschlagen!|fr|Echec du téléchargement amont|es|¡Carga fallida!|it|Upload non riuscito!";
        /// <summary>
        /// This is the download counterpart of _cstrUploadFailed and has the same five-segment
        /// shape. Every segment ends with a complete sentence, so nothing is expected to be
        /// appended to it.
        /// </summary>
        public const string _cstrDownloadFailed = "Download failed!|de|Download fehlgeschlagen!|fr|Echec du téléchargement aval|es|¡Descarga fallida!|it|Download non riuscito!";
        /// <summary>
        /// The English segment holds two sentences and the value runs to several hundred
        /// characters. The format limits neither length nor punctuation: only '|' separates
        /// segments, so periods and commas inside a text are harmless.
        /// </summary>
        public const string _cstrJoinFirst = "Execution of this method at the moment not allowed. Join Device first.|de|Die Verwendung dieser Methode ist derzeit nicht zulässig. Verbinden Sie das Gerät zuerst mit dem Netzwerk.|fr|L'exécution de cette méthode n'est pas autorisée à ce stade. D'abord joindre l'appareil.|es|En estos momento no es posible ejecutar este método. Antes es necesario conectarse al equipo.|it|Al momento l'uso di questo metodo non è consentito. Il dispositivo deve essere prima collegato alla rete.";
        /// <summary>
        /// Punctuation belongs to each segment and is not added by the format. Here only the German
        /// segment ends with a period. Any edit must keep each segment's own ending as written.
        /// </summary>
        public const string _cstrConfirmBatteryReplaced = "Confirm battery was replaced|de|Bitte bestätigen Sie den Batteriewechsel.|fr|Confirmer le remplacement de la pile|es|Confirmar la sustitución de la batería|it|Confermare che la batteria è stata sostituita";        

        //sensor.xml
        public const string _cstrAbortOnCommError = "Aborting trim method due to last error:|de|Abgleichmethode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode de réglage en raison de la dernière erreur :|es|Cancelando el método de ajuste debido al último error:|it|Metodo di regolazione annullato a causa dell'ultimo errore:";
        /// <summary>
        /// This forms a before-and-after pair with _cstrLoopReturnAutomatic. When the wording of
        /// one changes, the other should be kept in step so both read as one sequence.
        /// </summary>
        public const string _cstrLoopRemoveAutomatic = "Loop should be removed from automatic control.|de|Der Messkreis sollte aus der automatischen Steuerung entfernt werden.|fr|La boucle devrait être supprimée de la régulation automatique.|es|El lazo se debe sacar del control automático.|it|Il circuito di misura dovrebbe essere rimosso dal controllo automatico.";
        public const string _cstrLoopReturnAutomatic = "Loop may be returned to automatic control|de|Der Messkreis kann wieder in die automatische Steuerung aufgenommen werden.|fr|La boucle peut être réintégrée dans la régulation automatique|es|El lazo debería volver al control automático|it|Il circuito di misura può tornare al controllo automatico";
        /// <summary>
        /// The figure "4 mA" appears in all five segments. Changing the current therefore means
        /// editing every language, not just the English text at index 0.
        /// </summary>
        public const string _cstrTrimZeroSetDevice = "Set field device output to 4 mA|de|Setzen Sie den Ausgang des Feldgerätes auf 4 mA.|fr|Régler la sortie de l'appareil de terrain à 4 mA|es|Establecer la salida del equipo de campo a 4 mA|it|Imposta l'uscita del dispositivo su 4 mA";
        /// <summary>
        /// This is the question form of the 4 mA step, and each segment ends with a question mark.
        /// French writes " ?" with a preceding space, which is part of the text.
        /// </summary>
        public const string _cstrTrimZeroSetQuest = "Is field device set to simulate 4 mA?|de|Ist das Feldgerät dafür eingerichtet, 4 mA zu simulieren?|fr|L'appareil de terrain est-il configuré pour simuler 4 mA ?|es|¿El equipo de campo tiene configurada una corriente de simulación de 4 mA?|it|L'uscita del dispositivo è impostata su 4 mA?";
        /// <summary>
        /// This mirrors _cstrTrimZeroSetDevice with "20 mA" in every segment. The 4 mA and 20 mA
        /// texts differ only in that figure and must stay aligned when either is reworded.
        /// </summary>
        public const string _cstrTrimGainSetDevice = "Set field device output to 20 mA|de|Setzen Sie den Ausgang des Feldgerätes auf 20 mA.|fr|Régler la sortie de l'appareil de terrain à 20 mA|es|Establecer la salida del equipo de campo a 20 mA|it|Imposta l'uscita del dispositivo su 20 mA";
        /// <summary>
        /// This is the question form of the 20 mA step and has the same layout as
        /// _cstrTrimZeroSetQuest. Only the current value differs between the two constants.
        /// </summary>
        public const string _cstrTrimGainSetQuest = "Is field device set to simulate 20 mA?|de|Ist das Feldgerät dafür eingerichtet, 20 mA zu simulieren?|fr|L'appareil de terrain est-il configuré pour simuler 20 mA ?|es|¿El equipo de campo tiene configurada una corriente de simulación de 20 mA?|it|L'uscita del dispositivo è impostata su 20 mA?";
        /// <summary>
        /// Unlike the lead-ins above, this value has no trailing colon or question mark in any
        /// segment. It therefore stands as a complete message on its own.
        /// </summary>
        public const string _cstrTrimSuccess = "Trim succeeded|de|Abgleich erfolgreich|fr|Réglage réussi|es|Se han efectuado algunos ajustes|it|Regolazione eseguita con successo";

        /// <summary>
        /// The two "Start" texts are questions and end with a question mark in every language. The
        /// "Progress" texts on the following lines carry the same phrase as a plain label.
        /// </summary>
        public const string _cstrLinTabReadStart = "Read linearization table from device now?|de|Soll die Linearisierungstabelle jetzt aus dem Gerät ausgelesen werden?|fr|Lire la table de linéarisation depuis l'appareil maintenant ?|es|¿Leer la tabla de linearización del equipo en este momento?|it|Richiamare adesso la tabella di linearizzazione dal dispositivo?";
        /// <summary>
        /// The Spanish segment ends with a space before "|it|", so that segment is "Leer la tabla
        /// de linearización del equipo " including the trailing blank.
        /// </summary>
        public const string _cstrLinTabReadProgress = "Read linearization table from device|de|Linearisierungstabelle aus dem Gerät auslesen|fr|Lire la table de linéarisation depuis l'appareil|es|Leer la tabla de linearización del equipo |it|Richiama tabella di linearizzazione dal dispositivo";
        /// <summary>
        /// This is the write counterpart of _cstrLinTabReadStart. Read and write variants differ
        /// only in direction words, so translations of both pairs should be edited together.
        /// </summary>
        public const string _cstrLinTabWriteStart = "Write linearization table to device now?|de|Soll die Linearisierungstabelle jetzt zum Gerät geschrieben werden?|fr|Ecrire la table de linéarisation dans l'appareil maintenant ?|es|¿Escribir la tabla de linearización en el equipo en este momento?|it|Scrivere adesso la tabella di linearizzazione nel dispositivo?";
        /// <summary>
        /// As in the read label, the Spanish segment keeps a trailing space before the Italian tag.
        /// That space is part of the text.
        /// </summary>
        public const string _cstrLinTabWriteProgress = "Write linearization table to device|de|Linearisierungstabelle zum Gerät schreiben|fr|Ecrire la table de linéarisation dans l'appareil|es|Escribir la tabla de linearización en el equipo |it|Scrivi tabella di linearizzazione nel dispositivo";

        /// <summary>
        /// Every segment ends in a colon, marking this as a prefix for an error detail. Compare
        /// _cstrAddCommError further down, whose English segment has neither a colon nor a capital
        /// letter.
        /// </summary>
        public const string _cstrCommError = "Communication error:|de|Kommunikationsfehler:|fr|Erreur de communication :|es|Error en la comunicación:|it|Errore di comunicazione:";


        //simulation.xml
        public const string _cstrExecuteSimulationcmd = "Simulation command executed successfully.|de|Der Simulationsbefehl wurde erfolgreich ausgeführt.|fr|Commande de simulation exécutée avec succès.|es|El comando de simulación se ha ejecutado con éxito.|it|Comando di simulazione eseguito con successo.";
        /// <summary>
        /// The text sends the reader to the status flags for the outcome. The value itself holds no
        /// result, only the notice that the test started.
        /// </summary>
        public const string _cstrSelfTestStarted = "Self-test started. See status flags for result.|de|Der Selbsttest wurde gestartet. Das Ergebnis können Sie sich in der Statusanzeige ansehen.|fr|Auto-test démarré. Voir les drapeaux d'état pour le résultat.|es|Se ha iniciado una autocomprobación. Véase el resultado en los marcadores de estado.|it|L'autodiagnosi è stata avviata. Vedi risultato nell'indicazione di stato.";
        /// <summary>
        /// The English, French and Spanish segments end with a period and the Italian one does not.
        /// Segment endings are independent of one another in this format.
        /// </summary>
        public const string _cstrActiveAdvertisingRequestStarted = "Active advertising request started.|de|Anforderung einer aktiven Verbindungsaufforderung wurde gestartet.|fr|Demande de publicité active démarrée.|es|Se ha iniciado una búsqueda de avisos activa.|it|Avviata richiesta per avviso di connessione attiva";

        //sa_mainmenu.xml
        public const string _cstrResetTempMinMaxQuery = "Execute min/max temperature reset?|de|Soll die Mindest-/Maximaltemperatur zurückgesetzt werden?|fr|Exécuter l'initialisation de la température min/max ?|es|¿Restablecer la temperatura máx./mín.?|it|Ripristinare la temperatura min/max?";
        /// <summary>
        /// This is the confirmation half of the min/max temperature pair and has the same
        /// five-language layout.
        /// </summary>
        public const string _cstrResetTempMinMaxDone = "Min/max temperature reset executed.|de|Mindest-/Maximaltemperatur wurde zurückgesetzt.|fr|Initialisation de la température min/max exécutée.|es|Temperatura máx./mín. restablecida.|it|È stata reimpostata la temperatura min/max.";
        /// <summary>
        /// This value carries two sentences per language: a state and a consequence.
        /// </summary>
        public const string _cstrDeviceIsLocked = "Device is locked. Method execution not possible at the moment.|de|Gerät ist gesperrt. Die Verwendung dieser Methode ist derzeit nicht möglich.|fr|L'appareil est verrouillé. Exécution de la méthode impossible en ce moment.|es|Equipo bloqueado. En este momento, no es posible ejecutar este método.|it|Il dispositivo è bloccato. Al momento, l'uso di questo metodo non è consentito.";
        /// <summary>
        /// The trailing "..." is three ordinary periods in every segment, not a single ellipsis
        /// character. Periods do not affect splitting on '|'.
        /// </summary>
        public const string _cstrWaitDeviceListRead = "Wait until device list is read...|de|Bitte warten Sie, bis die Geräteliste gelesen wurde...|fr|Attendre que la liste d'appareils soit lue...|es|Espere hasta que se haya leído toda la lista de equipos...|it|Attendi la lettura dell'elenco dei dispositivi...";
        /// <summary>
        /// This is a short lead-in ending in a colon in every language, so an error detail is meant
        /// to follow it.
        /// </summary>
        public const string _cstrFailedWithError = "Failed with error:|de|Ausfall mit Fehler:|fr|Echec avec erreur :|es|Fallo con error:|it|Non riuscito con errore:";
        /// <summary>
        /// Each segment holds three sentences. This value and _cstrWriteBestValuesForDevices share
        /// the opening sentence, and only this one adds the note about unknown devices.
        /// </summary>
        public const string _cstrWriteBestValuesForKnownDevices = "Write best values for known devices. Not all devices are known. Correct the values manually.|de|Schreiben Sie die besten Werte für alle bekannten Geräte. Nicht alle Geräte sind bekannt. Korrigieren Sie die Werte manuell.|fr|Ecrire les meilleures valeurs pour les appareils connus. Tous les appareils ne sont pas connus. Corriger les valeurs manuellement.|es|Escribir los mejores valores para los equipos conocidos. No todos los equipos son conocidos. Corregir los valores manualmente.|it|Scrivi i valori migliori per i dispositivi conosciuti. Non si conoscono tutti i dispositivi. Correggere i valori manualmente.";
        /// <summary>
        /// This is the shorter variant of the text above without the unknown-devices clause. Edits
        /// to the shared first sentence should be made in both constants.
        /// </summary>
        public const string _cstrWriteBestValuesForDevices = "Write best values for devices.|de|Schreiben Sie die besten Werte für die Geräte.|fr|Ecrire les meilleures valeurs pour les appareils.|es|Escribir los mejores valores para los equipos.|it|Scrivi i valori migliori per i dispositivi.";
        /// <summary>
        /// This is a one-sentence completion text in every language.
        /// </summary>
        public const string _cstrAllValuesWritten = "All values written.|de|Alle Werte wurden geschrieben.|fr|Toutes les valeurs ont été écrites.|es|Ya están escritos todos los valores.|it|Tutti i valori sono stati scritti.";
        /// <summary>
        /// This value and _cstrMissingMinimumValues open with the same sentence and differ only in
        /// the second. Both texts are identical up to the first period in each language.
        /// </summary>
        public const string _cstrWriteMinimumValues = "No device detected. Write minimum values.|de|Es wurde kein Gerät erkannt. Schreiben Sie die Mindestwerte.|fr|Aucun appareil détecté. Ecrire les valeurs minimum.|es|No se detecta ningún equipo. Escribir los valores mínimos.|it|Non è stato rilevato alcun dispositivo. Scrivere i valori minimi.";
        /// <summary>
        /// The second sentence reports missing minimum values rather than asking for them to be
        /// written. Keep the shared opening identical to _cstrWriteMinimumValues.
        /// </summary>
        public const string _cstrMissingMinimumValues = "No device detected. Missing minimum values.|de|Es wurde kein Gerät erkannt. Die Mindestwerte fehlen.|fr|Aucun appareil détecté. Valeurs minimum manquantes.|es|No se detecta ningún equipo. Faltan los valores mínimos.|it|Non è stato rilevato alcun dispositivo. Mancano i valori minimi.";

        //sa_subdevice
        public const string _cstrWaitScanCompleted = "Wait until scan is completed.|de|Bitte warten Sie, bis der Scan-Vorgang abgeschlossen ist.|fr|Attendre la fin du balayage.|es|Espere hasta que se haya completado el escaneado.|it|Attendere la fine della scansione.";
        /// <summary>
        /// This is a question that ends in a question mark in every segment, with French using "
        /// ?".
        /// </summary>
        public const string _cstrQueryStartScan = "Start sub-device scan now?|de|Soll das untergeordnete Gerät jetzt gescannt werden?|fr|Démarrer le balayage des appareils secondaires maintenant ?|es|¿Empezar el escaneado de los equipos de segundo nivel ahora?|it|Eseguire adesso la scansione del dispositivo secondario?";
        /// <summary>
        /// The English segment ends with "Error:" and no space, while each translated segment ends
        /// with a colon followed by a space. The Italian segment's space is therefore the last
        /// character of the whole value. Text appended to the value lands after that space.
        /// </summary>
        public const string _cstrQueryComErrorAbort = "A communication error occured. Do you want to abort the method? Error:|de|Es hat sich ein Kommunikationsfehler ereignet. Möchten Sie die Methode abbrechen? Fehler: |fr|Une erreur de communication est survenue. Voulez-vous interrompre cette méthode ? Erreur : |es|Ha ocurrido un error de comunicación. ¿Desea cancelar el método? Error: |it|Si è verificato un errore di comunicazione. Annullare il metodo? Errore: ";
        /// <summary>
        /// This is a completion notice with one sentence per language.
        /// </summary>
        public const string _cstrScanCompleted = "Sub device scan finished.|de|Scannen des untergeordneten Gerätes ist abgeschlossen.|fr|Balayage des appareils secondaires terminé.|es|Escaneado de equipo de nivel inferior terminado.|it|Scansione del dispositivo secondario terminata.";

        //sa_reset_device
        public const string _cstrConfirmReset = "Connection will be lost. Confirm device reset.|de|Die Verbindung wird unterbrochen. Bitte bestätigen Sie das Zurücksetzen des Gerätes. |fr|La connexion sera perdue. Confirmer la réinitialisation de l'appareil. |es|Se va a perder la conexión. Confirmar el reinicio del equipo. |it|La connessione si interromperà. Confermare il ripristino del dispositivo. ";
        /// <summary>
        /// The two sentences per language end with three ordinary periods, like _cstrResetSucceeded
        /// below.
        /// </summary>
        public const string _cstrExecuteReset = "Execute reset. Please wait...|de|Führen Sie das Zurücksetzen durch. Bitte warten Sie einen Moment...|fr|Exécuter la réinitialisation. Veuillez patienter...|es|Reiniciar. Por favor, espere...|it|Eseguire il ripristino. Attendere...";
        /// <summary>
        /// The German, French and Spanish segments end with a colon, so an error text can follow
        /// them. The English and Italian segments end without one.
        /// </summary>
        public const string _cstrAbortingMethod = "Aborting method due to last error|de|Methode wurde aufgrund des letzten Fehlers abgebrochen:|fr|Interrompre la méthode en raison de la dernière erreur :|es|Cancelando el método debido al último error:|it|Metodo annullato a causa dell'ultimo errore";
        /// <summary>
        /// This is a success text ending with "Please wait..." as in _cstrExecuteReset. Three
        /// ordinary periods close each segment.
        /// </summary>
        public const string _cstrResetSucceeded = "Reset succeeded. Please wait...|de|Das Zurücksetzen wurde erfolgreich durchgeführt. Bitte warten Sie einen Moment...|fr|Réinitialisation réussie. Veuillez patienter...|es|Reinicio completado satisfactoriamente. Por favor, espere...|it|Ripristino riuscito. Attendere...";

        //sa_writejoin
        public const string _cstrWriteJoin = "Write join values to device?|de|Sollen die Verbindungswerte zum Gerät geschrieben werden?|fr|Ecrire les valeurs de jonction dans l'appareil ?|es|¿Escribir los valores de conexión en el equipo?|it|Scrivere i valori di connessione nel dispositivo?";
        /// <summary>
        /// The text names no operation, so its wording does not tie it to the join query above.
        /// </summary>
        public const string _cstrNoActionTaken = "No action taken|de|Es wurde keine Maßnahme ergriffen.|fr|Aucune action prise|es|No se ha llevado a cabo ninguna acción|it|Non è stata eseguita alcuna operazione";
        /// <summary>
        /// This confirms the write that _cstrWriteJoin asks about, with one sentence per language.
        /// </summary>
        public const string _cstrJoinExecuted = "Join values written to device.|de|Die Verbindungswerte wurden zum Gerät geschrieben.|fr|Valeurs de jonction écrites dans l'appareil.|es|Los valores de conexión se han escrito en el equipo.|it|I valori di connessione sono stati scritti nel dispositivo.";

        //line fw error codes
        public const string _cstrenFtpOk = "FTP ok.|de|FTP ist in Ordnung.|fr|FTP ok.|es|FTP ok.|it|FTP ok.";
        /// <summary>
        /// The English segment ends with ":" and no space, while each translated segment ends with
        /// ": " and a trailing space. The same pattern holds for the FTP lines that follow.
        /// </summary>
        public const string _cstrenFtpServerSocketConnectFailure = "Failed to connect socket to server:|de|Anschluss konnte nicht mit Server verbunden werden: |fr|Echec de connexion du socket au serveur : |es|La conexión de la conexión al servidor ha fallado: |it|Non è stato possibile collegare l'ingresso al server: ";
        /// <summary>
        /// This has the same lead-in shape as the line above. The Spanish segment ends "conexión:"
        /// without the trailing space used by the other translations.
        /// </summary>
        public const string _cstrenFtpServerSocketCloseFailure = "Failed to close socket:|de|Anschluss konnte nicht geschlossen werden: |fr|Echec de fermeture du socket : |es|Ha fallado el cierre de la conexión:|it|Impossibile chiudere l'ingresso: ";
        /// <summary>
        /// This is a general communication-failure prefix with a trailing space in each translated
        /// segment.
        /// </summary>
        public const string _cstrenFtpServerSocketFailure = "Failure during communication:|de|Ausfall während der Kommunikation: |fr|Echec durant la communication : |es|Se ha producido un fallo durante la comunicación: |it|Errore durante la comunicazione: ";
        /// <summary>
        /// This is the data-socket variant of the previous prefix. The English segment names the
        /// data socket, and each translation ends with ": ".
        /// </summary>
        public const string _cstrenFtpDataSocketFailure = "Failure during data socket communication:|de|Kommunikationsfehler: |fr|Echec durant la communication du socket de données : |es|Se ha producido un fallo durante la comunicación de datos de la conexión: |it|Errore durante la comunicazione: ";
        /// <summary>
        /// This is a login-failure prefix ending with a colon in every segment.
        /// </summary>
        public const string _cstrenFtpServerLoginFailure = "Failed to login to FTP server:|de|Login beim FTP-Server ist fehlgeschlagen: |fr|Echec de connexion au serveur FTP : |es|El acceso al servidor FTP ha fallado: |it|Accesso al server FTP non riuscito: ";
        /// <summary>
        /// This is a prefix for a server response that could not be parsed, with a trailing space
        /// in each translated segment.
        /// </summary>
        public const string _cstrenFtpResponseParseError = "Failed to parse FTP server response:|de|Antwort des FTP-Servers konnte nicht geparst werden: |fr|Echec de l'analyse de la réponse du serveur FTP : |es|El análisis de la respuesta del servidor FTP ha fallado: |it|Impossibile analizzare la risposta del server FTP: ";
        /// <summary>
        /// This is a command-failure prefix. Like its siblings, the value carries no placeholder,
        /// so any detail can only be appended after the text.
        /// </summary>
        public const string _cstrenFtpServerFailure = "Failure of FTP command:|de|FTP-Befehl ist fehlgeschlagen: |fr|Echec de la commande FTP : |es|El comando FTP ha fallado: |it|Errore di comando FTP: ";
        /// <summary>
        /// This is a prefix for a socket that was already closed, with the usual trailing space in
        /// the translated segments.
        /// </summary>
        public const string _cstrenFtpSocketClosed = "Socket was already closed:|de|Anschluss wurde bereits geschlossen: |fr|Le socket a déjà été fermé : |es|La conexión ya estaba cerrada: |it|L'ingresso è già stato chiuso: ";
        /// <summary>
        /// This is the last FTP prefix in the group and covers any error not named by the constants
        /// above it.
        /// </summary>
        public const string _cstrenFtpUnknownError = "Unknown FTP error:|de|Unbekannter FTP-Fehler: |fr|Erreur FTP inconnue : |es|Error FTP desconocido: |it|Errore FTP sconosciuto: ";
       //firmware update line invalid
        public const string _cstrIntelHexFileParseError = "Intel hex data parse error in line:|de|Fehler im Firmware-Update: |fr|Erreur d'analyse des données hex. Intel dans la ligne : |es|Fallo de parseado en la actualización del firmware, en la línea: |it|Errore di aggiornamento firmware: ";
        /// <summary>
        /// Each segment ends with a colon after the words for "blocks found", so a count is
        /// expected after the text.
        /// </summary>
        public const string _cstrIntelHexBlocksMismatch = "Number of blocks in update data wrong. Number of blocks found:|de|Falsche Blockanzahl in den Aktualisierungsdaten. Anzahl der gefundenen Blöcke: |fr|Nombre de blocs incorrect dans les données mises à jour. Nombre de blocs trouvés : |es|Número de bloques de datos actualizados erróneos. Número de bloques encontrados: |it|Numero di blocchi errato nei dati di aggiornamento. Numero di blocchi trovati: ";
        /// <summary>
        /// The English sentence and the translations are complete sentences with no trailing colon.
        /// </summary>
        public const string _cstrNoWaitingOkReceived = "Device failed to sent waiting for OK after flash update.|de|Während des Firmware-Update ist ein Fehler aufgetreten.|fr|Echec de l'appareil lors de l'émission, attente de l'indication OK après flashage de la mise à jour.|es|Ha ocurrido un error durante la actualización del firmware.|it|Errore durante l'aggiornamento firmware.";
        /// <summary>
        /// The French and Spanish segments contain escaped double quotes (\"). In the runtime value
        /// these become literal quote characters and are not segment separators.
        /// </summary>
        public const string _cstrUpdateNotRunning = "Device responded not with update running.|de|Die neue Firmware konnte nicht gestartet werden.|fr|L'adapteur répond \"La mise à jour n'a pas pu être réalisée\".|es|El adaptador responde que \"la actualización no se ha realizado\".|it|L'adattatore avvisa che non è possibile eseguire l'aggiornamento.";
        /// <summary>
        /// This is the success half of a pair with _cstrUpdateFailed, with two sentences in every
        /// language.
        /// </summary>
        public const string _cstrUpdateSuccess = "Software update succeeded. Device runs now the new firmware.|de|Software-Aktualisierung wurde erfolgreich durchgeführt. Auf dem Gerät wird nun die neue Firmware ausgeführt.|fr|Mise à jour du logiciel réussie. L'appareil exécute à présent le nouveau firmware.|es|La actualización de software se ha completado satisfactoriamente. El equipo ejecuta ahora el nuevo firmware.|it|Aggiornamento del software eseguito con successo. Il dispositivo utilizza ora il nuovo firmware.";
        /// <summary>
        /// This is the failure half of the update pair, and each segment has two sentences.
        /// </summary>
        public const string _cstrUpdateFailed = "Software update failed. Old firmware was recovered.|de|Software-Aktualisierung ist fehlgeschlagen. Die alte Firmware wurde wiederhergestellt.|fr|Echec de la mise à jour du logiciel. L'ancien firmware a été restauré.|es|La actualización de software ha fallado. Se ha restituido el firmware anterior.|it|Aggiornamento del software non riuscito. È stato ripristinato il vecchio firmware.";
        /// <summary>
        /// This message has two sentences per language, like the update result pair above it.
        /// </summary>
        public const string _cstrUpdateWrongParameters = "Wrong input parameters. Failed to load update data.|de|Falsche Eingabeparameter. Daten der Aktualisierung konnten nicht geladen werden.|fr|Paramètres d'entrée incorrects. Echec de chargement des données de mise à jour.|es|Parámetros de entrada incorrectos. Ha ocurrido un fallo al cargar los datos de actualización en línea.|it|Parametri inseriti errati. Non è stato possibile caricare i dati dell'aggiornamento firmware.";
        /// <summary>
        /// This is the first of seven step labels, _cstrUpdateFirmwareLoadFile through
        /// _cstrUpdateFirmwarePercentWaitUpdateOk, listed here in the order their names run.
        /// </summary>
        public const string _cstrUpdateFirmwareLoadFile = "Load firmware update file.|de|Laden Sie die Datei mit der Firmware-Aktualisierung.|fr|Charger le fichier de mise à jour du firmware.|es|Cargar el archivo de actualización del firmware.|it|Caricare i dati dell'aggiornamento firmware.";
        /// <summary>
        /// This step label is an imperative sentence ending with a period in every language.
        /// </summary>
        public const string _cstrUpdateFirmwareResetPorts = "Reset block transfer ports.|de|Setzen Sie die Ports für die Blockübertragung zurück.|fr|Réinitialiser les ports de transfert de bloc.|es|Reiniciar los puertos de transferencia por bloques.|it|Ripristinare le porte per il trasferimento dei blocchi.";
        /// <summary>
        /// This is a waiting step that follows the port reset in the listed order.
        /// </summary>
        public const string _cstrUpdateFirmwareResetWaitRecover = "Wait until port reset completes in device.|de|Bitte warten Sie, bis das Zurücksetzen des Ports im Gerät vollständig durchgeführt wurde.|fr|Attendre la fin de la réinitialisation dans l'appareil.|es|Espere hasta que en el equipo se haya completado la reinicialización de los puertos.|it|Attendere che sia stato completato il ripristino della porta nel dispositivo.";
        /// <summary>
        /// This is the transfer step label, a single sentence per language.
        /// </summary>
        public const string _cstrUpdateFirmwareTransferDataBlock = "Transfer firmware data into device.|de|Übertragen Sie die Firmware-Daten in das Gerät.|fr|Transfert des données du firmware dans l'appareil.|es|Transferir datos de firmware al equipo.|it|Trasferire i dati firmware nel dispositivo.";
        /// <summary>
        /// Unlike most of its neighbours, this step label has no closing period in the English,
        /// French, Spanish or Italian segment. Only the German segment ends with one.
        /// </summary>
        public const string _cstrUpdateFirmwareTryUpdate = "Start firmware flash in device|de|Starten Sie den Firmware-Flash-Speicher im Gerät.|fr|Démarrer le flashage du firmware dans l'appareil|es|Empezar el traspaso de memoria flash del firmware al equipo|it|Avviare la memoria flash firmware nel dispositivo";
        /// <summary>
        /// This is the activation step label with one imperative sentence per language.
        /// </summary>
        public const string _cstrUpdateFirmwareWaitingForOk = "Activate firmware update.|de|Aktivieren Sie die Firmware-Aktualisierung.|fr|Activer la mise à jour du firmware.|es|Activar la actualización del firmware.|it|Attivare l'aggiornamento firmware.";
        /// <summary>
        /// This is the last step label in the group, asking to wait for activation to finish.
        /// </summary>
        public const string _cstrUpdateFirmwarePercentWaitUpdateOk = "Wait for activation to complete.|de|Bitte warten Sie, bis die Aktivierung abgeschlossen ist.|fr|Attendre la fin de l'activation.|es|Espere hasta que se haya completado la activación.|it|Attendere che l'attivazione sia stata completata.";

        //Download data
        public const string _cstrDownloadFailRange = "Download not started because of an out of bounds value in parameter:|de|Download wurde nicht gestartet, da der Wert des folgenden Parameters außerhalb der zulässigen Grenzwerte liegt: |fr|Téléchargement aval non démarré en raison d'une valeur hors limites du paramètre : |es|La descarga no ha empezado por un valor de parámetro fuera de rango: |it|Download non attivato a causa dei valori fuori campo dei seguenti parametri: ";

        //App messages
        public const string _cstrAddCommError = "communication error|de| Kommunikationsfehler|fr| erreur de communication|es|error en la comunicación|it| errore di comunicazione:";
        /// <summary>
        /// Like the line above, the English text starts in lower case and most translations begin
        /// with a space. Each translated segment ends with ": ", so a response code can follow.
        /// </summary>
        public const string _cstrAddCommErrorResponseCode = "command replied with response code:|de| Befehl hat mit folgendem Antwortcode geantwortet: |fr| commande répondue avec code de réponse : |es| El comando ha respondido con un código de respuesta: |it| il comando ha risposto con il seguente codice: ";

        //Exception messages
        public const string _cstrSetBurst109Failed = "Enable Burst:|de|Burst aktivieren: |fr|Activer salves : |es|Activar Burst: |it|Attiva burst: ";
        /// <summary>
        /// This is the event counterpart of _cstrSetBurst109Failed and has the same lead-in form.
        /// </summary>
        public const string _cstrSetEvent118Failed = "Enable Event:|de|Ereignis aktivieren: |fr|Activer événement : |es|Activar evento: |it|Attiva evento: ";
        /// <summary>
        /// Every segment ends with an exclamation mark, and the Spanish segment also opens with
        /// "¡".
        /// </summary>
        public const string _cstrNoJoinKeySet = "No Join Key Set!|de|Es wurde kein Netzwerkpasswort festgelegt!|fr|Aucune clé de jonction configurée !|es|¡No se ha definido ninguna contraseña!|it|Non è stata impostata una password di rete!";
        /// <summary>
        /// This is one sentence per language stating the connection condition under which the
        /// method is available.
        /// </summary>
        public const string _cstrWirelessMethodOnly = "This Method is available if a wireless connection to the adapter is established only.|de|Diese Methode steht nur dann zur Verfügung, wenn eine drahtlose Verbindung zum Adapter hergestellt wurde.|fr|La méthode est disponible uniquement si une connexion sans fil est établie avec l'adaptateur.|es|Este método sólo está disponible si hay establecida una conexión inalámbrica con el adaptador.|it|Questo metodo è disponibile solo se è stata realizzata una connessione wireless con l'adattatore.";
        /// <summary>
        /// This value pairs with _cstrEventEnableTakesTime. Both have the same sentence shape with
        /// only the mode word changed.
        /// </summary>
        public const string _cstrBurstEnableTakesTime = "Burst mode will be enabled, this process can take a minute.|de|Der Burst-Modus wird aktiviert; dieser Vorgang kann einige Minuten dauern.|fr|Le mode salves sera activé, ce processus peut durer une minute.|es|Se va a activar el Burst Mode, este proceso puede llevar unos minutos.|it|La modalità burst sarà attivata; questa procedura può richiedere qualche minuto.";
        /// <summary>
        /// This is the event-mode variant of the burst notice above. Keep the two aligned when
        /// rewording.
        /// </summary>
        public const string _cstrEventEnableTakesTime = "Event mode will be enabled, this process can take a minute.|de|Der Ereignismodus wird aktiviert; dieser Vorgang kann einige Minuten dauern.|fr|Le mode événement sera activé, ce processus peut durer une minute.|es|Se va a activar el modo de eventos, este proceso puede llevar unos minutos.|it|La modalità di evento sarà attivata; questa procedura può richiedere qualche minuto.";
        /// <summary>
        /// This text is nearly identical to _csrc8NetworkIDChangePend further down, with a capital
        /// "ID" context and a final period. They are separate constants, so editing one leaves the
        /// other unchanged.
        /// </summary>
        public const string _cstrNetworkIdChangePending = "Network ID change pending. New Network ID will be used next join.|de|Änderung der Netzwerk-ID steht an. Neue Netzwerk-ID wird beim nächsten Verbindungsaufbau verwendet.|fr|Changement d'ID de réseau en cours. La nouvelle ID de réseau sera utilisée à la prochaine jonction.|es|Cambio de ID de red pendiente. En la siguiente comunicación se va a utilizar el nuevo ID de red.|it|Modifica ID di rete in sospeso. Il nuovo ID di rete sarà utilizzato alla prossima connessione.";

        //Error flags
        public const string _cstrBurstEnableFailedRc9 = "Either the Adapter isn't joined to a network or the Burst period is too short!|de|Entweder besteht keine Verbindung vom Adapter zum Netzwerk, oder der Burst-Intervall ist zu kurz!|fr|L'adaptateur n'est pas joint à un réseau ou la période de salves est trop courte !|es|El adaptador no está conectado a una red o el periodo Burst es demasiado corto.|it|L'adattatore non è collegato alla rete o l'intervallo burst è troppo breve!";
        /// <summary>
        /// This is a status phrase with no closing punctuation in any segment.
        /// </summary>
        public const string _cstrSimulationProgress = "Simulation executes|de|Simulation wird durchgeführt|fr|Simulation en cours d'exécution|es|Se está ejecutando una simulación|it|La simulazione è eseguita";
        /// <summary>
        /// This is one sentence per language with no closing period.
        /// </summary>
        public const string _cstrBurstEnableFailedCmd102Rc9 = "The selected Device Index is not valid|de|Ausgewälter Geräteindex ist ungültig|fr|L´index de l´appareil sélectionné n´est pas valide|es|El index del aparato selectionado no es valido|it|L'indice del dispositivo selezionato non è valido";
        /// <summary>
        /// Each segment has two parts separated by a colon: the condition, then what is adjusted.
        /// </summary>
        public const string _cstrUpdateTimeOutOfLimits = "Update times out of limits: Update times are adjusted to the nearest values automatically|de|Messzyklen liegen außerhalb der zulässigen Grenzwerte: Messzyklen werden automatisch an die nächsten Werte angepasst.|fr|Temps de mise à jour hors limites : les temps de mise à jour sont réglés automatiquement aux valeurs les plus proches|es|Tiempos de actualización excedidos: Los tiempos de actualización se ajustan automáticamente a los valores más próximos|it|Cicli di misura oltre le soglie consentite: cicli di misura regolati automaticamente sui valori successivi";
        /// <summary>
        /// This value pairs with _cstrBurstEnableFailedCmd104Rc4. The two differ only in "too
        /// large" versus "too small", and both end with the same instruction to insert a valid
        /// value.
        /// </summary>
        public const string _cstrBurstEnableFailedCmd104Rc3 = "The value for Trigger Level is too large: Insert valid Trigger Level value|de|Der Wert für den Triggerpegel ist zu hoch: Bitte geben Sie einen gültigen Wert für den Triggerpegel ein.|fr|La valeur du niveau de déclenchement est trop grande : introduire une valeur du niveau de déclenchement valable|es|El valor para la activación de nivel es demasiado grande: inserte un valor válido|it|Il valore del livello di trigger è troppo alto: Inserire un valore del livello di trigger valido";
        /// <summary>
        /// This is the "too small" half of the pair above. The instruction after the colon matches
        /// its counterpart.
        /// </summary>
        public const string _cstrBurstEnableFailedCmd104Rc4 = "The value for Trigger Level is too small: Insert valid Trigger Level value|de|Der Wert für den Triggerpegel ist zu niedrig: Bitte geben Sie einen gültigen Wert für den Triggerpegel ein.|fr|La valeur du niveau de déclenchement est trop petite : introduire une valeur du niveau de déclenchement valable|es|El valor para la activación de nivel es demasiado pequeño: inserte un valor válido|it|Il valore del livello di trigger è troppo piccolo: inserire un valore del livello di trigger valido";
        /// <summary>
        /// The digit 0 appears in every segment. Changing the variable number means editing all
        /// five languages.
        /// </summary>
        public const string _cstrBurstEnableFailedCmd104Rc6 = "Device Variable 0 not specified|de|Gerätevariable 0 nicht spezifiziert|fr|Variable d'appareil 0 non spécifiée|es|Variable 0 del equipo no especificada|it|Variabile 0 del dispositivo non specificata";
        /// <summary>
        /// The English segment has two sentences, a state and an instruction, with no period after
        /// the second.
        /// </summary>
        public const string _cstrBurstEnableFailedCmd104Rc11 = "The value for Device Variable Class is not valid. Select valid Device Variable Class value|de|Der Wert für die Klasse der Gerätevariablen ist ungültig. Bitte wählen Sie einen gültigen Wert für die Klasse der Gerätevariablen aus.|fr|La valeur pour la classe de variables d'appareil est incorrecte. Sélectionner une valeur correcte pour la classe de variables d'appareil|es|El valor para la clase de variables de equipo no es válido. Seleccione un valor de clase de variables de equipo válido |it|Il valore per la classe della variabile del dispositivo non è valido. Selezionare un valore valido per la classe della variabile del dispositivo";
        /// <summary>
        /// This has the same two-part structure as _cstrBurstEnableFailedCmd104Rc11, applied to the
        /// unit code.
        /// </summary>
        public const string _cstrBurstEnableFailedCmd104Rc12 = "The value for Unit Code is not valid. Select valid Unit Code value|de|Der Wert für den Einheitencode ist ungültig. Bitte wählen Sie einen gültigen Wert für den Einheitencode aus.|fr|La valeur pour le code d'unité n'est pas correcte. Sélectionner une valeur correcte pour le code d'unité|es|El valor del código de unidad no es válido. Seleccione un valor de código de unidad válido|it|Il valore per il codice dell'unità non è valido. Selezionare un valore valido per il codice dell'unità";

        #region HART Response Codes C11...C14 (Maybe adaptated for SA70)

        /// <summary>
        /// This member uses the _csrc prefix like the internal constants below, yet it is declared
        /// public. Any assembly can therefore read it, and it is inlined there at compile time.
        /// </summary>
        public const string _csrc11CannotLockDevice = "Cannot Lock Device|de|Gerät kann nicht gesperrt werden.|fr|Impossible de verrouiller l'appareil|es|No es posible bloquear el equipo|it|Il dispositivo non può essere bloccato";

        /// <summary>
        /// The value is built from four literals joined with '+'. Since all parts are constants,
        /// the compiler folds them into one const string. Each continuation literal starts with its
        /// own tag, so the joined value keeps the usual nine-part layout.
        /// </summary>
        public const string _cstrNoMethodsForUserRoleObserver = "Users with authorization observer are not allowed to execute methods.|de|Benutzer, die nur über eine Leseberechtigung verfügen, dürfen keine Methoden ausführen." +
                                                                                                              "|fr|Les utilisateurs disposant d'une autorisation d'\"observateur\" ne sont pas autorisés à exécuter les méthodes." +
                                                                                                              "|es|Los usuarios con perfil de observador no están habilitados para ejecutar ningún método." +
                                                                                                              "|it|Gli utenti con accesso di lettura non possono eseguire alcun metodo.";

        #region DOXYGEN commentar; Alle App -Labels zusammenfassen 

        // Command0
        internal const string _csrc0Succ = "No command-specific errors|de|Keine befehlsspezifischen Fehler|fr|Pas d'erreurs spécifiques à la commande|es|No ha ocurrido ningún error específico de comando|it|Nessun errore specifico di comando";

        // Command2
        internal const string _csrc2InvSel = "Wrong index position / Invalid choice in index position|de|Falsche Indexposition / Ungültige Auswahl in der Indexposition|fr|Mauvaise position d'index / Choix incorrect dans la position d'index|es|Posición del índice incorrecta / Opción de la posición del índice no válida|it|Posizione dell'indice errata / Selezione della posizione dell'indice non valida";
        /// <summary>
        /// Three constants sit under the Command2 heading. The heading alone does not select one,
        /// and each value carries its own wording.
        /// </summary>
        internal const string _csrc2InvalidSelection = "Invalid selection|de|Ungültige Auswahl|fr|Sélection incorrecte|es|Selección no válida|it|Selezione non valida";
        /// <summary>
        /// The English segment mentions a poll address, and the other segments follow the same
        /// one-phrase form without a closing period.
        /// </summary>
        internal const string _csrc2InvalidPollAddressSelection = "Invalid poll address selection|de|Die ausgewählte Geräteadresse ist ungültig.|fr|Sélection incorrecte de l'adresse de scrutation|es|Selección de la dirección del equipo no válida|it|L'indirizzo del dispositivo selezionato non è valido";

        // Command3
        internal const string _csrc3TooLarge = "Sent value is higher than allowed maximum.|de|Der gesendete Wert ist höher als der zulässige Höchstwert.|fr|La valeur émise est supérieure au maximum autorisé.|es|El valor enviado es mayor que el máximo permitido.|it|Il valore trasmesso supera il massimo consentito.";
        /// <summary>
        /// This is the short-phrase variant of the Command3 text above, with no closing
        /// punctuation.
        /// </summary>
        internal const string _csrc3PassedParameterTooLarge = "Passed parameter too large|de|Wert zu hoch|fr|Paramètre trop grand|es|El parámetro pasado es demasiado grande|it|Valore troppo alto";

        // Command4
        internal const string _csrc4TooSmall = "Sent value is lower than allowed minimum.|de|Der gesendete Wert ist niedriger als der zulässige Mindestwert.|fr|La valeur émise est inférieure au minimum autorisé.|es|El valor enviado es menor que el mínimo permitido.|it|Il valore trasmesso non raggiunge il minimo consentito.";
        /// <summary>
        /// This is the short-phrase variant for values below the minimum, matching
        /// _csrc3PassedParameterTooLarge.
        /// </summary>
        internal const string _csrc4PassedParameterTooSmall = "Passed parameter too small|de|Wert zu klein|fr|Paramètre trop petit|es|El parámetro pasado es demasiado pequeño|it|Valore troppo basso";

        // Command5
        internal const string _csrc5TooFewData = "Too few data bytes received|de|Es wurden zu wenig Datenbytes empfangen.|fr|Trop petit nombre d'octets de données reçus|es|Se han sido recibido demasiado pocos bytes de datos|it|Sono stati ricevuti troppo pochi byte di dati";

        // Command6
        internal const string _csrc6DevSpec = "Device-specific command error|de|Gerätespezifischer Befehlsfehler|fr|Erreur de commande spécifique à l'appareil|es|Error de comando específico de equipo|it|Errore di comando specifico del dispositivo";
        /// <summary>
        /// This value has no language tags. Splitting it on '|' yields a single part, the English
        /// sentence, and there are no de, fr, es or it segments to find.
        /// </summary>
        internal const string _csrc6FirmWareInCompatible = "Firmware not compatible to identified Hardware.";

        // Command7
        internal const string _csrc7WriteProt = "In write protect mode|de|Im schreibgeschützten Modus|fr|En mode de protection en écriture|es|En modo de protección contra escritura|it|In modalità di protezione da scrittura";

        // Command8
        internal const string _csrc8Round = "Device has rounded the input data. Output data contains the rounded value.|de|Gerät hat die Eingabedaten gerundet.. Die Ausgabedaten enthalten den gerundeten Wert.|fr|L'appareil a arrondi les données d'entrée. Les données de sortie contiennent la valeur arrondie.|es|El equipo ha redondeado los datos de entrada. Los datos de salida indican los valores redondeados.|it|Il dispositivo ha arrotondato i dati in ingresso. I dati in uscita comprendono il valore arrotondato.";
        /// <summary>
        /// The German segment abbreviates "nächstmögl." with a period inside the text. That period
        /// is ordinary text and is not a separator.
        /// </summary>
        internal const string _csrc8SetNear = "Set to nearest possible value|de|Auf nächstmögl. Wert gesetzt|fr|Régler la valeur la plus proche possible|es|Establecer en el valor más próximo posible|it|Imposta sul valore più vicino consentito";
        /// <summary>
        /// The wording matches _cstrNetworkIdChangePending except for the lower-case "network" and
        /// the missing final period. The two values are independent.
        /// </summary>
        internal const string _csrc8NetworkIDChangePend = "Network ID change pending. New network ID will be used next join|de|Änderung der Netzwerk-ID steht an. Neue Netzwerk-ID wird beim nächsten Verbindungsaufbau verwendet.|fr|Changement d'ID de réseau en cours. La nouvelle ID de réseau sera utilisée à la prochaine jonction|es|Cambio de ID de red pendiente. En la siguiente comunicación se va a utilizar el nuevo ID de red|it|Modifica ID di rete in sospeso. Il nuovo ID di rete sarà utilizzato alla prossima connessione";
        /// <summary>
        /// This is a short phrase per language for a failed update.
        /// </summary>
        internal const string _csrc8UpdateFailure = "Update failure|de|Aktualisierung fehlgeschlagen.|fr|Echec de la mise à jour|es|Fallo de actualización|it|Errore di aggiornamento";
        /// <summary>
        /// Each segment is a full sentence ending with a period.
        /// </summary>
        internal const string _csrc8DeviceFamilyStatusBitNotSet = "Device family status bit not set.|de|Statusbit der Gerätefamilie wurde nicht gesetzt.|fr|Bit d'état famille d'appareils non mis à un.|es|El bit de estado de la familia de equipos no está definido.|it|Il bit di stato della famiglia del dispositivo non è stato impostato.";
        /// <summary>
        /// The German segment is identical to that of _csrc8SetNear, while the English, French and
        /// Spanish segments add a note in parentheses about the range.
        /// </summary>
        internal const string _csrc8NearestPossibleValue = "Set to nearest possible value (upper or lower range pushed)|de|Auf nächstmögl. Wert gesetzt|fr|Régler la valeur la plus proche possible (plage supérieure ou inférieure décalée)|es|Establecer al valor más próximo posible (desplazamiento de los límites superior o inferior del rango)|it|Impostare sul valore più vicino consentito";
        /// <summary>
        /// This is a status phrase. Like the neighbouring Command8 entries, it has no final
        /// punctuation.
        /// </summary>
        internal const string _csrc8UpdateInProgress = "Update In Progress|de|Aktualisierung läuft|fr|Mise à jour en cours|es|Actualización en curso|it|Aggiornamento in corso";
        /// <summary>
        /// This is a short phrase per language. The German uses the same term for update times as
        /// _cstrUpdateTimeOutOfLimits.
        /// </summary>
        internal const string _csrc8UpdateTimesAdjusted = "Update Times Adjusted|de|Messzyklen angepasst|fr|Temps de mise à jour ajustés|es|Ajuste de los tiempos de actualización|it|Cicli di misura regolati";
        /// <summary>
        /// The English segment names two alternatives joined by "or", and each translation keeps
        /// both.
        /// </summary>
        internal const string _csrc8UpdatePeriodAdjusted = "Update Period or De-bounce Interval Adjusted|de|Messperiode oder De-bounce Interval angepasst|fr|Période de mise à jour ou intervalle de rebondissement ajusté|es|Ajuste de los periodos o intervalos de reintento|it|Intervallo di misura o di debounce regolato";
        /// <summary>
        /// This is a short phrase per language with no punctuation.
        /// </summary>
        internal const string _csrc8BurstConditionConflict = "Burst condition conflict|de|Konflikt in Burst-Bedingung|fr|Conflit condition de salves|es|Conflicto en el estado de Burst|it|Conflitto nella condizione burst";
        /// <summary>
        /// This is a short phrase per language. The German segment ends with a period and the
        /// others do not.
        /// </summary>
        internal const string _csrc8UpdatePeriodIncreased = "Update period increased|de|Das Aktualisierungsintervall wurde erhöht.|fr|Période de mise à jour augmentée|es|El periodo de actualización se ha incrementado|it|L'intervallo di aggiornamento è stato incrementato";
        /// <summary>
        /// This is the last Command8 text and has the same form as the line above.
        /// </summary>
        internal const string _csrc8SegmentLengthChanged = "Segment length changed|de|Die Segmentlänge wurde geändert.|fr|Longueur de segment changée|es|La longitud de segmento ha cambiado|it|La lunghezza del segmento è stata modificata";

        // Command9
        internal const string _csrc9Insufficientbandwidth = "Insufficient bandwidth|de|Unzureichende Bandbreite|fr|Bande passante insuffisante|es|Ancho de banda insuficiente|it|Larghezza di banda insufficiente";
        /// <summary>
        /// This is a single phrase per language for an empty scan result.
        /// </summary>
        internal const string _csrc9NoSubDeviceFound = "No sub-device found|de|Es wurde kein untergeordnetes Gerät erkannt|fr|Aucun appareil secondaire trouvé|es|No se ha encontrado ningún subequipo|it|Non è stato trovato un dispositivo secondario";
        /// <summary>
        /// This value pairs with _csrc10LowerRangeValueTooLow below, which carries the opposite
        /// direction for the same range value.
        /// </summary>
        internal const string _csrc9LowerRangeValueTooHigh = "Lower range value too high|de|Unterer Bereichsendwert zu hoch|fr|Valeur de plage inférieure trop grande|es|Valor inferior del rango demasiado alto|it|Valore inferiore del campo troppo alto";
        /// <summary>
        /// This is a short phrase per language.
        /// </summary>
        internal const string _csrc9InvalidBurstMessage = "Invalid burst message|de|Ungültige Burst-Nachricht|fr|Message salves non valables|es|Mensaje de Burst no válido|it|Messaggio burst non valido";
        /// <summary>
        /// This is a short phrase per language about a counter mismatch.
        /// </summary>
        internal const string _csrc9ConfigurationChangeCounterMismatch = "Configuration change counter mismatch|de|Fehler im Zähler für Konfigurationsänderungen|fr|Erreur de correspondance du compteur de changements de configuration|es|Funcionamiento incorrecto del contador de cambios de configuración|it|Errore nel contatore delle modifiche di configurazione";
        /// <summary>
        /// The English segment names two alternatives, mode or value, joined by "or".
        /// </summary>
        internal const string _csrc9IncorrectLoopCurrentMode = "Incorrect loop current mode or value|de|Falscher Strommesswert-Modus oder Wert|fr|Mode courant de boucle ou valeur incorrect(e)|es|Modo o valor de corriente de lazo incorrecto|it|Modalità del valore in corrente non corretta o valore non corretto";
        /// <summary>
        /// This pairs with _csrc9PortNotOpen as two separate port conditions under the same
        /// heading.
        /// </summary>
        internal const string _csrc9PortNotFound = "Port not found|de|Port nicht gefunden.|fr|Port introuvable|es|El puerto no se ha encontrado|it|La porta non è stata trovata";
        /// <summary>
        /// This is a short phrase per language. The German segment ends with a period.
        /// </summary>
        internal const string _csrc9PortNotOpen = "Port not open|de|Port nicht geöffnet.|fr|Port non ouvert|es|El puerto no está abierto|it|La porta non è stata aperta";

        // Command10
        internal const string _csrc10LowerRangeValueTooLow = "Lower range value too low|de|Unterer Bereichsendwert zu niedrig|fr|Valeur de plage inférieure trop basse|es|Valor inferior del rango demasiado bajo|it|Valore inferiore del campo troppo basso";
        /// <summary>
        /// Each segment ends with a period.
        /// </summary>
        internal const string _csrc10InvalidWriteDeviceVariableCode = "Invalid write device variable code.|de|Ungültiger Code zum Schreiben von Gerätevariablen.|fr|Ecriture non valable du code variable d'appareil.|es|Código de escritura de variable de equipo no válido.|it|Codice non valido per la scrittura delle variabili del dispositivo.";
        /// <summary>
        /// This is a short sentence per language with a closing period.
        /// </summary>
        internal const string _csrc10PortInUse = "Port in use.|de|Port ist bereits in Verwendung.|fr|Port en cours d'utilisation.|es|El puerto está en uso.|it|La porta è in uso.";

        // Command11
        internal const string _csrc11MaximumPortsInUse = "Maximum ports in use.|de|Maximal zulässige Zahl von Ports ist in Verwendung.|fr|Ports maximum en cours d'utilisation.|es|Los puertos máximos están en uso.|it|Numero massimo di porte in uso.";
        /// <summary>
        /// This pairs with _csrc12UpperRangeValueTooLow, which carries the opposite direction for
        /// the upper range value.
        /// </summary>
        internal const string _csrc11UpperRangeValueTooHigh = "Upper range value too high|de|Oberer Bereichsendwert zu hoch|fr|Valeur de plage supérieure trop grande|es|Valor superior del rango demasiado alto|it|Valore superiore del campo troppo alto";
        /// <summary>
        /// The German segment contains two U+00AD soft hyphens inside "Multi-Drop-Betrieb". These
        /// are invisible unless a line break falls there, and they make the segment unequal to a
        /// version written with plain hyphens.
        /// </summary>
        internal const string _csrc11LoopCurrentNotActive = "Loop current not active (Device in multidrop mode)|de|Strommesswert nicht aktiv (Gerät befindet sich im Multi\u00ADDrop\u00ADBetrieb)|fr|Boucle de courant non active (appareil en mode multipoint)|es|Corriente de lazo no activa (equipo en modo multipunto)|it|Valore in corrente non attivo (il dispositivo è in modalità multidrop)";
        /// <summary>
        /// This is a short phrase per language with no punctuation.
        /// </summary>
        internal const string _csrc11InvalidDeviceVariableCode = "Invalid device variable code|de|Ungültiger Code für Gerätevariable|fr|Code variable d'appareil non valable|es|Código de variable de equipo no válido|it|Codice della variabile del dispositivo non valido";
        /// <summary>
        /// This is a short phrase per language about classification rather than code.
        /// </summary>
        internal const string _csrc11InvalidDeviceVariableClassification = "Invalid device variable classification|de|Ungültige Klassifizierung für Gerätevariable|fr|Classification variable d'appareil non valable|es|Clasificación de las variables de equipo |it|Classificazione della variabile del dispositivo non valida";

        // Command12
        internal const string _csrc12UpperRangeValueTooLow = "Upper range value too low|de|Oberer Bereichsendwert zu niedrig|fr|Valeur de plage supérieure trop basse|es|Valor superior del rango demasiado bajo|it|Valore superiore del campo troppo basso";
        /// <summary>
        /// This is a short phrase per language.
        /// </summary>
        internal const string _csrc12InvalidModeSelection = "Invalid mode selection|de|Ungültige Modus-Auswahl|fr|Sélection incorrecte du mode|es|Selección de un modo no válido|it|Selezione della modalità non valida";
        /// <summary>
        /// The value is character-for-character the same as _csrc18InvalidUnitsCode. They remain
        /// two constants, so a change to one does not reach the other.
        /// </summary>
        internal const string _csrc12InvalidUnitsCode = "Invalid unit code|de|Ungültiger Einheitencode|fr|Code d'unité non valable|es|Código de unidad no válido|it|Il codice dell'unità ingegneristica non è valido";
        /// <summary>
        /// This is a short phrase per language about segment length.
        /// </summary>
        internal const string _csrc12SegementLengthTooSmall = "Segment length too short|de|Segmentlänge ist zu kurz|fr|Longueur de segment trop courte|es|Longitud de segmento demasiado corta|it|Segmento troppo breve";

        // Command13
        internal const string _csrc13InvalidBurstTriggerModeSelectionCode = "Invalid burst trigger mode selection code|de|Ungültiger Code zur Auswahl des Burst-Trigger-Modus|fr|Code de sélection incorrect du mode de déclenchement salves|es|Código de selección en modo de activación de Burst no válido|it|Codice non valido per la selezione della modalità burst-trigger";
        /// <summary>
        /// This covers both range ends in one phrase, unlike the separate upper and lower texts
        /// above.
        /// </summary>
        internal const string _csrc13UpperandLowerRangeValuesOutOfLimits = "Upper and lower range values out of limit|de|Oberer und unterer Bereichsendwert liegen außerhalb der zulässigen Grenzwerte|fr|Valeurs de plages supérieure et inférieure hors limite|es|Valores superior e inferior del rango fuera de límite|it|I valori inferiore e superiore del campo violano le soglie consentite";

        // Command14
        internal const string _csrc14SpanTooSmall = "Span too mmall (Device accuracy may be impaired)|de|Messspanne ist zu klein (Gerätegenauigkeit kann beeinträchtigt sein)|fr|Etendue de mesure trop petite (la précision de l'appareil peut être mise en cause)|es|Rango de valores demasiado pequeño (la precisión del equipo puede verse perjudicada)|it|Campo di misura troppo ridotto (può influenzare l'accuratezza del dispositivo)";
        /// <summary>
        /// This is a single phrase per language.
        /// </summary>
        internal const string _csrc14DynVarReturned = "Dynamic variables returned for device variables|de|Für die Gerätevariablen wurden dynamische Variablen zurückgesendet|fr|Variables dynamiques retournées pour les variables d'appareil|es|Las variables de equipo han devuelto variables dinámicas|it|In risposta, per le variabili del dispositivo sono state trasmesse delle variabili dinamiche";
        /// <summary>
        /// The English segment joins two parts with " - ". The translations phrase the same content
        /// as one clause.
        /// </summary>
        internal const string _csrc14UpdateRateuncertain = "Update rate uncertain - only allowed when not connected to the network|de|Aktualisierungsrate nicht bestätigt, da keine Verbindung mit dem Netzwerk|fr|Taux de mise à jour non confirmé car pas de connexion au réseau|es|Velocidad de actualización no confirmada, dado que no existe conexión con la red|it|Frequenza di aggiornamento non confermata per mancanza di connessione alla rete";

        // Command16
        internal const string _csrc16AccRestr = "Access restricted|de|Zugang ist beschränkt|fr|Accès limité|es|Acceso restringido|it|Accesso con restrizioni";
        /// <summary>
        /// This is the longer Command16 text giving the reason, with one sentence per language.
        /// </summary>
        internal const string _csrc16AccRestrJoin = "The access was restricted, because the adapter is connected with the network already.|de|Der Zugang wurde beschränkt, da der Adapter bereits mit dem Netzwerk verbunden ist.|fr|L'accès a été limité parce que l'adaptateur est déjà connecté au réseau.|es|El acceso ha sido restringido porque el adaptador ya está conectado a la red.|it|L'accesso è stato limitato, poiché l'adattatore è già connesso alla rete.";

        // Command17
        internal const string _csrc17InvalidDeviceVariableIndex = "Invalid device variable index.|de|Ungültiger Gerätevariablen-Index.|fr|Index variable d'appareil non valable|es|Índice de variables de equipo no válido.|it|L'indice della variabile del dispositivo non è valido.";

        // Command18
        internal const string _csrc18InvalidUnitsCode = "Invalid unit code|de|Ungültiger Einheitencode|fr|Code d'unité non valable|es|Código de unidad no válido|it|Il codice dell'unità ingegneristica non è valido";

        // Command19
        internal const string _csrc19DeviceVariableIndexNotAllowedForThisCommand = "Device variable index not allowed for this command.|de|Der Gerätevariablen-Index ist für diesen Befehl nicht zulässig.|fr|Index variable d'appareil non autorisé pour cette commande.|es|Índice de variables de equipo no disponible para este comando.|it|L'indice della variabile del dispositivo non è consentito con questo comando.";

        // Command21
        internal const string _csrc21InvalidIOcardnumber = "Invalid I/O card number|de|Ungültige Nummer der E/A-Baugruppe|fr|Numéro de carte d'E/S non valable|es|Número de tarjeta E/S no válido|it|Il numero della scheda di I/O non è valido";

        // Command22
        internal const string _csrc22InvalidChannelnumber = "Invalid channel number|de|Ungültige Kanalnummer|fr|Numéro de canal non valable|es|Número de canal no válido|it|Il numero del canale non è valido";

        // Command29
        internal const string _csrc29InvalidSpan = "Invalid span|de|Ungültige Messspanne|fr|Etendue de mesure non valable|es|Rango de valores no válido|it|Il campo di misura non è valido";

        // Command30
        internal const string _csrc30CommandResponseTruncated = "Command response truncated|de|Befehlsantwort wurde abgeschnitten|fr|Réponse de la commande tronquée|es|Respuesta de comando truncada|it|La risposta al comando è stata troncata";

        // Command32
        internal const string _csrc32Busy = "Busy|de|Belegt|fr|Occupé|es|Ocupado|it|Occupato";
        /// <summary>
        /// The English and Spanish segments explain the busy state in parentheses. The other
        /// segments do not.
        /// </summary>
        internal const string _csrc32DrBusy = "Busy (A DR could not be started)|de|Gerät ist ausgelastet|fr|Appareil surchargé|es|Ocupado (no ha podido iniciarse una respuesta retardada (DR))|it|Occupato (impossibile attivare una richiamata automatica)";

        // Command33
        internal const string _csrc33DrInit = "DR initiated|de|Delayed Response gestartet|fr|DR activé|es|Se ha iniciado una respuesta retardada (DR)|it|Delayed Response avviato";

        // Command34
        internal const string _csrc34DrRun = "DR running|de|Delayed Response läuft|fr|DR en cours d'exécution|es|Respuesta retardada en curso|it|Delayed Response in corso";

        // Command35
        internal const string _csrc35DrDead = "DR dead|de|Delayed Response dead|fr|DR inactif|es|Respuesta retardada en punto muerto|it|Delayed Response dead";

        // Command36
        internal const string _csrc36DrConflict = "DR conflict|de|Delayed-Response-Konflikt|fr|DR en conflit|es|Conflicto en la respuesta retardada|it|Conflitto Delayed Response";

        // Command65
        internal const string _csrc65DrKeyChange = "Key change failed|de|Änderung des Passwortes ist fehlgeschlagen.|fr|Echec du changement de clé|es|Fallo en el cambio de contraseña|it|Modifica della password non riuscita";
        /// <summary>
        /// This is the last constant in the class: a short phrase per language with no closing
        /// punctuation.
        /// </summary>
        internal const string _csrc65InvalNetworkID = "Invalid network ID|de|Ungültige Netzwerk-ID|fr|ID de réseau non valable|es|ID de red no válido|it|ID di rete non valido";

        #endregion

        #endregion
    }
}
