/*
 * Fills the label table of CLabel with display texts keyed by enumTLO values. The internal
 * constructor creates an empty Hashtable in _hLabels and then makes one Add call per key, so every
 * text is registered by the time a CLabel exists. Each text is one string split by '|': an
 * untagged English part comes first, followed by pairs of a two-letter language code (de, fr, es,
 * it) and the text in that language. Add is called in two shapes. Captions of variables, menus,
 * methods and headings pass only a key and a string. The en_ groups also pass an integer that
 * pairs each text with a number. Everything runs in a single straight-line body with no branches,
 * loops or input, so the contents depend only on these literals and on what Add does with them.
 */
using System;
using System.Collections;

namespace DeviceDriver
{
  public partial class CLabel
  {
    /// <summary>
    /// Non-generic table, so keys and values are held as object and a read needs a cast back to
    /// string. It stays null until the constructor assigns it. A Hashtable keeps one entry per key
    /// and keeps no insertion order. If the texts below are stored in it, enumerating it will not
    /// return them in the order of these calls, and a lookup depends only on the enumTLO key.
    /// </summary>
    private Hashtable _hLabels = null;
    
    /// <summary>
    /// Internal, so only code inside this assembly, or assemblies it grants internal access to, can
    /// build a CLabel. The body has no parameters and reads no outside state. It is a fixed
    /// sequence of a table creation followed by Add calls with literal keys, strings and numbers.
    /// The only ordering that matters is that the table is created before the first Add.
    /// </summary>
    internal CLabel()
		{
			// Assigned before any Add call. Moving this line below them would leave _hLabels null
			// for the whole run of calls, and any Add that writes into the field would then fail
			// on its first use.
			_hLabels = new Hashtable ();
			
			// Most entries follow the format shown here. The English text comes first, then four
			// code/text pairs for de, fr, es and it. Counted by '|', a full entry therefore has 1
			// + 4 × 2 = 9 fields. This one splits into Device Tag, de, Geräte-TAG, fr, Etiquette
			// d'appareil, es, Etiqueta (TAG) del equipo, it, Tag del dispositivo, which is nine
			// fields. A text that itself contained '|' would add a field and shift every pair
			// after it by one.
			Add (enumTLO.__DDC__TAG,                           "Device Tag|de|Geräte-TAG|fr|Etiquette d'appareil|es|Etiqueta (TAG) del equipo|it|Tag del dispositivo");
			// The texts of __DDC__BUS_ADDRESS are identical in all five parts to those of
			// var_sub_device_short_addr further down. The two keys are separate entries, so a
			// change of wording made in one does not reach the other.
			Add (enumTLO.__DDC__BUS_ADDRESS,                   "Polling Address|de|Geräteadresse|fr|Adresse de scrutation|es|Dirección del equipo|it|Indirizzo di polling");
			
			// The DTM-address and device-address captions come as two pairs: a menu entry and a
			// download button for each. All four carry every language part. The button texts are
			// longer than their menu entries in each language, because they describe updating only
			// what has changed.
			Add (enumTLO.root_menu_dtmaddress,                 "Set DTM Address|de|Setze DTM Adresse|fr|Définir adresse DTM|es|Ajustando dirección DTM|it|Imposta indirizzo DTM");
			Add (enumTLO.button_dtmaddress_download,           "Update Changed Tags|de|Aktualisiere geänderte TAGs|fr|Actualiser TAG modifiés|es|Actualizando TAGs modificados|it|Aggiorna i TAG modificati");
			Add (enumTLO.root_menu_deviceaddress,              "Set Device Address|de|Setze Geräte Adresse|fr|Définir adresse d'appareil|es|Ajustando dirección del equipo|it|Imposta indirizzo del dispositivo");
			Add (enumTLO.button_deviceaddress_download,        "Update Changed Polling Addresses|de|Aktualisiere geänderte Polling Adressen|fr|Actualiser adresse de scrutation|es|Actualizando dirección del equipo|it|Aggiorna i indirizzo di polling");
  		// These four Address... entries use the key name itself as the untagged text, written
  		// without spaces, while the translated parts are ordinary phrases. So the first field is
  		// not always a readable English caption, and code that shows it without a language match
  		// would display an identifier-like word.
  		Add (enumTLO.AddressData,                          "AddressData|de|Adressdaten|fr|Donnés d'adresse|es|Datos del equipo|it|Dati dell'indirizzo");
      Add (enumTLO.AddressDataUpdate,                    "AddressDataUpdate|de|Aktualisierung der Adressdaten|fr|Mise à jour des données d'adresse|es|Actualización de los datos del equipo|it|Aggiornamento dati dell'indirizzo");
      Add (enumTLO.DeviceAddressData,                    "DeviceAddressData|de|Adressdaten des Gerätes|fr|Données d'adresse d'appareil|es|Datos de la dirección del equipo|it|Dati dell'indirizzo del dispositivo");
      Add (enumTLO.DeviceAddressDataUpdate,              "DeviceAddressDataUpdate|de|Aktualisierung der Adressdaten des Gerätes|fr|Mise à jour des données d'adresse d'appareil|es|Actualización de los datos de dirección del equipo|it|Aggiornamento dati dell'indirizzo del dispositivo");

			// var_manufacturer is a separate key from manufacturer_id further down, which reads
			// Manufacturer ID. The two captions are set independently, and this one has no ID
			// suffix in any language.
			Add (enumTLO.var_manufacturer,                             "Manufacturer|de|Hersteller|fr|Fabricant|es|Fabricante|it|Produttore");

			// These nine root_menu entries are the top-level captions. Several functions also have
			// captions elsewhere with different wording. root_menu_online_reset reads Reset, while
			// method_reset reads Device Reset. root_menu_online_self_test reads Self test, while
			// method_perform_self_test reads Perform Self-Test. The untagged label_function_
			// entries at the end add a third wording, so changing how one function is named may
			// mean changing several keys.
			Add (enumTLO.root_menu_offline_parameterization,			"Offline parameterization|de|Offline-Parametrierung|fr|Paramétrisation hors ligne|es|Parametrización fuera de línea|it|Configurazione non in linea");
			Add (enumTLO.root_menu_online_parameterization,				"Online parameterization|de|Online-Parametrierung|fr|Paramétrisation en ligne|es|Parametrización en línea|it|Configurazione in linea");
			Add (enumTLO.root_menu_online_diagnosis,						"Diagnosis|de|Diagnose|fr|Diagnostic|es|Diagnóstico|it|Diagnostica");
			Add (enumTLO.root_menu_online_lock,							"Lock/Unlock|de|Sperren/Entsperren|fr|Verrouiller/déverrouiller|es|Bloquear/Desbloquear|it|Blocca/Sblocca");
			Add (enumTLO.root_menu_online_reset,							"Reset|de|Zurücksetzen|fr|Réinitialisation|es|Reiniciar|it|Ripristina");
			// Shares its German, French, Spanish and Italian parts with method_update_firmware.
			// The two English parts differ only in capitalisation: Update firmware here, Update
			// Firmware there. label_function_update_firmaware at the end reuses this English form.
			Add (enumTLO.root_menu_online_update,							"Update firmware|de|Firmware aktualisieren|fr|Mise à jour du firmware|es|Actualizar firmware|it|Aggiorna firmware");
			Add (enumTLO.root_menu_online_simulation,						"Simulation|de|Simulation|fr|Simulation|es|Simulación|it|Simulazione");
			Add (enumTLO.root_menu_online_observe,						"Observe|de|Beobachten|fr|Observer|es|Observaciones|it|Osserva");
			Add (enumTLO.root_menu_online_self_test,						"Self test|de|Selbsttest|fr|Auto-test|es|Autotest|it|Autodiagnosi");

			// Three print-menu captions, one for each of the offline, online and diagnosis root
			// menus above. These keys use camelCase (standardModule...) rather than the snake_case
			// of most other keys, so a search by naming pattern will not group them with the menu_
			// entries.
			Add (enumTLO.standardModuleOfflinePrint,									"Offline Parameterization Print Menu|de|Offline-Parametrierung des Druckmenüs|fr|Paramétrisation hors ligne menu Imprimer|es|Menú de impresión de parametrizaciones fuera de línea|it|Configurazione non in linea del menu Stampa");
			Add (enumTLO.standardModuleOnlinePrint,									"Online Parameterization Print Menu|de|Online-Parametrierung des Druckmenüs|fr|Paramétrisation en ligne menu Imprimer|es|Menú de impresión de parametrizaciones en línea|it|Configurazione in linea del menu Stampa");
			Add (enumTLO.standardModuleDiagnosisPrint,									"Diagnosis Print Menu|de|Diagnose des Druckmenüs|fr|Diagnostic menu Imprimer|es|Menú de impresión del informe de diagnóstico|it|Diagnostica del menu Stampa");

			// Captions for the linearization table graph: a title and two axis names. The two
			// label_lintab_praefix_header_col_ entries below are short column-header prefixes.
			// Only their French part puts a space before the colon ("X :"), so the prefix string
			// is not the same in every language even though the letter is.
			Add (enumTLO.LinTabTitle,		"Linearization table graph|de|Grafik Linearisierungstabelle|fr|Diagramme table de linéarisation|es|Gráfico de linealización en tabla|it|Grafico della tabella di linearizzazione");
			Add (enumTLO.LinTabX,				"X Value|de|X-Wert|fr|Valeur X|es|Valor X|it|Valore X");
			Add (enumTLO.LinTabY,				"Y Value|de|Y-Wert|fr|Valeur Y|es|Valor Y|it|Valore Y");
			Add (enumTLO.label_lintab_praefix_header_col_x,	"X:|de|X:|fr|X :|es|X:|it|X:");
			Add (enumTLO.label_lintab_praefix_header_col_y,	"Y:|de|Y:|fr|Y :|es|Y:|it|Y:");

			// EV_NOTIFY
			Add (enumTLO.var_event_notification_control_code_overview,	"Event Notification Control Code|de|Ereignisüberwachung |fr|Code de contrôle notification d'événement |es|Código de control de notificación de evento |it|Controllo della notifica di evento ");
			// The event notification values come in pairs: a plain key and an _edit key whose
			// texts match in every part. The pairs are independent entries, so keeping them alike
			// means changing both. The _overview entry just above differs from these two only by a
			// space at the end of each translated part.
			Add (enumTLO.var_event_notification_control_code,				"Event Notification Control Code|de|Ereignisüberwachung|fr|Code de contrôle notification d'événement|es|Código de control de notificación de evento|it|Controllo della notifica di evento");
			Add (enumTLO.var_event_notification_control_code_edit,		"Event Notification Control Code|de|Ereignisüberwachung|fr|Code de contrôle notification d'événement|es|Código de control de notificación de evento|it|Controllo della notifica di evento");
			// This sub-device index caption reads the same in all five parts as
			// var_burst_sub_device_index in the burst group. The event and burst groups keep
			// separate keys for it, each again with an _edit twin.
			Add (enumTLO.var_event_sub_device_index,				    "Device Index|de|Geräteindex|fr|Index d'appareil|es|Índice del equipo|it|Indice del dispositivo");
			Add (enumTLO.var_event_sub_device_index_edit,				"Device Index|de|Geräteindex|fr|Index d'appareil|es|Índice del equipo|it|Indice del dispositivo");
			// Retry time, maximum update time and debounce interval are time settings. Their
			// captions carry no unit or format in any language, unlike the burst period captions
			// further down, which add [hh:mm:ss] to the text.
			Add (enumTLO.var_event_notification_retry_time,				"Event Notification Retry Time|de|Wiederholungsintervall für Ereignisbenachrichtigungen|fr|Temps de relance notification d'événement|es|Tiempo antes de volver a intentar una notificación de evento|it|Intervallo di ritrasmissione della notifica di evento");
			Add (enumTLO.var_event_notification_retry_time_edit,		"Event Notification Retry Time|de|Wiederholungsintervall für Ereignisbenachrichtigungen|fr|Temps de relance notification d'événement|es|Tiempo antes de volver a intentar una notificación de evento|it|Intervallo di ritrasmissione della notifica di evento");
			// The German part speaks of a maximum measuring cycle and the Italian part of a
			// maximum update cycle, while English, French and Spanish speak of a time. Plain and
			// _edit keys carry the same wording.
			Add (enumTLO.var_event_maximum_update_time,				    "Maximum Update Time|de|Maximaler Messzyklus|fr|Temps d'actualisation maximum|es|Tiempo máximo para actualización|it|Ciclo di aggiornamento massimo");
			Add (enumTLO.var_event_maximum_update_time_edit,				"Maximum Update Time|de|Maximaler Messzyklus|fr|Temps d'actualisation maximum|es|Tiempo máximo para actualización|it|Ciclo di aggiornamento massimo");
			// Only the English and French parts name a debounce interval directly. German and
			// Italian read as an event duration, and Spanish as a retry duration. Both keys of the
			// pair hold the identical string.
			Add (enumTLO.var_event_debounce_interval,				"Event Debounce Interval|de|Ereignisdauer|fr|Intervalle de rebondissement événement|es|Duración de reintento|it|Durata dell'evento");
			Add (enumTLO.var_event_debounce_interval_edit,			"Event Debounce Interval|de|Ereignisdauer|fr|Intervalle de rebondissement événement|es|Duración de reintento|it|Durata dell'evento");
			// Event status and first-unACK time each keep an _edit twin with the same text. The
			// en_event_status_ entries further down hold texts for the numbers 1, 2 and 4 under a
			// matching name.
			Add (enumTLO.var_event_status,					"Event Status|de|Ereignisstatus|fr|Etat de l'événement|es|Estado del evento|it|Stato dell'evento");
			Add (enumTLO.var_event_status_edit,			"Event Status|de|Ereignisstatus|fr|Etat de l'événement|es|Estado del evento|it|Stato dell'evento");
			// The untagged part abbreviates acknowledgement as unACK, while every translation
			// spells out an unconfirmed state. The English text is therefore the only one that
			// uses the protocol term.
			Add (enumTLO.var_event_first_unack_time,			"First unACK Time|de|Unbestätigt seit|fr|Premier temps sans accusé de réception|es|Sin confirmar desde|it|Periodo in assenza di conferma");
			Add (enumTLO.var_event_first_unack_time_edit,			"First unACK Time|de|Unbestätigt seit|fr|Premier temps sans accusé de réception|es|Sin confirmar desde|it|Periodo in assenza di conferma");
			// The var_event_mask_ captions name parts of an event mask. Each caption has an _edit
			// twin with identical text. They are separate keys from the numbered en_event_mask_
			// texts further down, which carry values 1 to 128.
			Add (enumTLO.var_event_mask_device_status,				"Device Status|de|Gerätestatus|fr|Etat de l'appareil|es|Estado del equipo|it|Stato del dispositivo");
			Add (enumTLO.var_event_mask_device_status_edit,			"Device Status|de|Gerätestatus|fr|Etat de l'appareil|es|Estado del equipo|it|Stato del dispositivo");
			Add (enumTLO.var_event_mask_extended_device_status,		"Extended Device Status|de|Allgemeiner Gerätestatus|fr|Etat d'appareil étendu|es|Estado ampliado del equipo|it|Stato esteso del dispositivo");
			Add (enumTLO.var_event_mask_extended_device_status_edit,	"Extended Device Status|de|Allgemeiner Gerätestatus|fr|Etat d'appareil étendu|es|Estado ampliado del equipo|it|Stato esteso del dispositivo");
			Add (enumTLO.var_event_mask_device_operating_mode,		"Device Operating Mode|de|Betriebsmodus des Gerätes|fr|Mode de fonctionnement de l'appareil|es|Modo operativo del equipo|it|Modalità operativa del dispositivo");
			Add (enumTLO.var_event_mask_device_operating_mode_edit,	"Device Operating Mode|de|Betriebsmodus des Gerätes|fr|Mode de fonctionnement de l'appareil|es|Modo operativo del equipo|it|Modalità operativa del dispositivo");
			Add (enumTLO.var_event_mask_standardized_status,			"Standardized Status|de|Standardisierter Status|fr|Etat standardisé|es|Estado de estandarización|it|Stato standardizzato");
			Add (enumTLO.var_event_mask_standardized_status_edit,		"Standardized Status|de|Standardisierter Status|fr|Etat standardisé|es|Estado de estandarización|it|Stato standardizzato");
			// Loop Current Saturated and Loop Current Fixed repeat, part for part, the texts of
			// en_event_mask_loop_current_saturated (4) and en_event_mask_loop_current_fixed (8).
			// Those entries pass a number and these do not, so the two sets are kept separately.
			Add (enumTLO.var_event_mask_analog_channel_saturated,		"Loop Current Saturated|de|Strommesswert gesättigt|fr|Courant de boucle saturé|es|Corriente de lazo saturada|it|Valore in corrente saturato");
			Add (enumTLO.var_event_mask_analog_channel_saturated_edit,	"Loop Current Saturated|de|Strommesswert gesättigt|fr|Courant de boucle saturé|es|Corriente de lazo saturada|it|Valore in corrente saturato");
			Add (enumTLO.var_event_mask_analog_channel_fixed,			"Loop Current Fixed|de|Strommesswert fest|fr|Courant de boucle fixe|es|Corriente de lazo fija|it|Valore in corrente fisso");
			Add (enumTLO.var_event_mask_analog_channel_fixed_edit,		"Loop Current Fixed|de|Strommesswert fest|fr|Courant de boucle fixe|es|Corriente de lazo fija|it|Valore in corrente fisso");
			// The device-specific status mask caption reads only Byte in every language except
			// French Octet. The caption itself holds no byte number, so the same string appears
			// however many such bytes are shown.
			Add (enumTLO.var_event_mask_device_specific_status,	    "Byte|de|Byte|fr|Octet|es|Byte|it|Byte");
			Add (enumTLO.var_event_mask_device_specific_status_edit,	"Byte|de|Byte|fr|Octet|es|Byte|it|Byte");
			// Headings and buttons of the event page: a general Event heading, the standard and
			// device-specific mask headings, and the Cancel and Apply buttons. label_button_cancel
			// and label_button_apply are the only label_button_ keys in this constructor.
			Add (enumTLO.label_event,					    "Event|de|Ereignis|fr|Evénement|es|Evento|it|Evento");
			Add (enumTLO.label_event_mask_standard,			"Standard Event Mask|de|Überwachung von Standardereignissen|fr|Masque d'événement standard|es|Máscara de eventos estándar|it|Maschera per eventi standard");
			Add (enumTLO.label_event_mask_device_specific,	"Device-Specific Event Mask|de|Überwachung von gerätespezifischen Ereignissen|fr|Masque d'événement spécifique à l'appareil|es|Máscara de eventos específicos de equipo|it|Maschera per eventi specifici del dispositivo");
			Add (enumTLO.label_button_cancel,				"Cancel|de|Abbrechen|fr|Annuler|es|Cancelar|it|Annulla");
			Add (enumTLO.label_button_apply,					"Apply|de|Übernehmen|fr|Appliquer|es|Aplicar|it|Applica");

			// BURST_ACH
			Add (enumTLO.var_burst_mode_control_code_overview,	"Burst Mode Control Code|de|Burst-Modus |fr|Code de contrôle mode salves |es|Código de control en Burst Mode |it|Modalità burst ");
			// Burst mode captions follow the same plain/_edit pairing as the event ones. The
			// _overview entry above differs from these two by a trailing space after each
			// translated part. French renders burst as salves, while the Spanish part keeps the
			// English words Burst Mode.
			Add (enumTLO.var_burst_mode_control_code,				"Burst Mode Control Code|de|Burst-Modus|fr|Code de contrôle mode salves|es|Código de control en Burst Mode|it|Modalità burst");
			Add (enumTLO.var_burst_mode_control_code_edit,		"Burst Mode Control Code|de|Burst-Modus|fr|Code de contrôle mode salves|es|Código de control en Burst Mode|it|Modalità burst");
			// The sub-device index caption here repeats the one in the event group word for word
			// in every language. Both pairs exist so each group has its own key.
			Add (enumTLO.var_burst_sub_device_index,				"Device Index|de|Geräteindex|fr|Index d'appareil|es|Índice del equipo|it|Indice del dispositivo");
			Add (enumTLO.var_burst_sub_device_index_edit,			"Device Index|de|Geräteindex|fr|Index d'appareil|es|Índice del equipo|it|Indice del dispositivo");
			// The period captions include the expected format [hh:mm:ss] in every language. That
			// bracket part is what tells the reader how to enter a value: for example, 00:01:30 is
			// one minute and thirty seconds, or 90 seconds in total.
			Add (enumTLO.var_burst_period,					    "Period [hh:mm:ss]|de|Zeitspanne [hh:mm:ss]|fr|Période [hh:mm:ss]|es|Periodo [hh:mm:ss]|it|Periodo [hh:mm:ss]");
			Add (enumTLO.var_burst_period_edit,				    "Period [hh:mm:ss]|de|Zeitspanne [hh:mm:ss]|fr|Période [hh:mm:ss]|es|Periodo [hh:mm:ss]|it|Periodo [hh:mm:ss]");
			// Max. Period pairs with Period above and carries the same [hh:mm:ss] suffix in all
			// parts. Each is again split into a plain and an _edit key with identical text.
			Add (enumTLO.var_burst_max_period,				    "Max. Period [hh:mm:ss]|de|Max. Zeitspanne [hh:mm:ss]|fr|Période max. [hh:mm:ss]|es|Periodo máx. [hh:mm:ss]|it|Periodo max. [hh:mm:ss]");
			Add (enumTLO.var_burst_max_period_edit,			    "Max. Period [hh:mm:ss]|de|Max. Zeitspanne [hh:mm:ss]|fr|Période max. [hh:mm:ss]|es|Periodo máx. [hh:mm:ss]|it|Periodo max. [hh:mm:ss]");
			// The en_trigger_mode_ entries further down hold the texts for the numbers 0 to 4
			// under a matching name: Continuous, Window, Rising, Falling and On Change. This
			// caption and its _edit twin read Trigger Mode.
			Add (enumTLO.var_burst_trigger_mode_code,				    "Trigger Mode|de|Triggermodus|fr|Mode de déclenchement|es|Modo activación|it|Modalità di trigger");
      Add (enumTLO.var_burst_trigger_mode_code_edit,		    "Trigger Mode|de|Triggermodus|fr|Mode de déclenchement|es|Modo activación|it|Modalità di trigger");
			// The device variable class and unit code captions end with "(Trigger)" in English.
			// The translated parts use their own word for it: déclencheur, activación, or the
			// English word Trigger. The numbered texts for classes are in
			// en_device_variable_class_ (0, then 64 to 95), and those for units are in
			// en_unit_code_.
			Add (enumTLO.var_burst_device_variable_class,			    "Device Variable Class (Trigger)|de|Klasse der Gerätevariablen (Trigger)|fr|Classe variable d'appareil (déclencheur)|es|Clase variable de equipo (activación)|it|Classe delle variabili del dispositivo (trigger)");
			Add (enumTLO.var_burst_device_variable_class_edit,		"Device Variable Class (Trigger)|de|Klasse der Gerätevariablen (Trigger)|fr|Classe variable d'appareil (déclencheur)|es|Clase variable de equipo (activación)|it|Classe delle variabili del dispositivo (trigger)");
			Add (enumTLO.var_burst_units_code,				    "Unit Code (Trigger)|de|Einheit (Trigger)|fr|Code d'unité (déclencheur)|es|Código de la unidad (activación)|it|Unità ingegneristica (trigger)");
			Add (enumTLO.var_burst_units_code_edit,			    "Unit Code (Trigger)|de|Einheit (Trigger)|fr|Code d'unité (déclencheur)|es|Código de la unidad (activación)|it|Unità ingegneristica (trigger)");
			// The trigger level caption and its _edit twin are identical in all five parts. No
			// unit is part of the text, unlike the (Trigger) unit caption just above.
			Add (enumTLO.var_burst_trigger_level,				    "Trigger Level|de|Triggerpegel|fr|Niveau de déclenchement|es|Nivel de activación|it|Livello di trigger");
			Add (enumTLO.var_burst_trigger_level_edit,				    "Trigger Level|de|Triggerpegel|fr|Niveau de déclenchement|es|Nivel de activación|it|Livello di trigger");
			// This plain key and its _edit twin differ in one place: the Spanish part of the plain
			// key ends with a space after Burst. The _valvabex pair further down carries the _edit
			// form without that space.
			Add (enumTLO.var_burst_extended_command_number,			    "Burst Command Number|de|Burst-Kommando-Nummer|fr|Numéro de commande salves|es|Número de comando de Burst |it|Numero del comando burst");
			Add (enumTLO.var_burst_extended_command_number_edit,			    "Burst Command Number|de|Burst-Kommando-Nummer|fr|Numéro de commande salves|es|Número de comando de Burst|it|Numero del comando burst");
			// The plain pair says "Device Variable Code", while the _valvabex pair below says only
			// "Device Variable". Keep each pair consistent within itself.
			Add (enumTLO.var_burst_device_variable_code,			    "Device Variable Code|de|Code Gerätevariable |fr|Code variable d'appareil |es|Código de variable de equipo |it|Codice della variabile del dispositivo ");
			// Spacing also varies inside this set. The plain pair ends every translated part with
			// a space. The Spanish part of var_burst_device_variable_code_valvabex has none, while
			// its _edit twin ends that part with a space.
			Add (enumTLO.var_burst_device_variable_code_edit,		    "Device Variable Code|de|Code Gerätevariable |fr|Code variable d'appareil |es|Código de variable de equipo |it|Codice della variabile del dispositivo ");
			Add (enumTLO.var_burst_device_variable_code_valvabex,			    "Device Variable|de|Gerätevariable |fr|Variable d'appareil |es|Variable de equipo|it|Variabile del dispositivo ");
			Add (enumTLO.var_burst_device_variable_code_valvabex_edit,		    "Device Variable|de|Gerätevariable |fr|Variable d'appareil |es|Variable de equipo |it|Variabile del dispositivo ");

			// A block of identification and power captions without the var_ prefix runs from
			// manufacturer_id to operating_time. Several of them match var_ keys further down
			// exactly in all five parts; for example, startup_voltage matches var_startup_voltage,
			// and operating_time matches var_operating_time. The same caption therefore lives
			// under two keys.
			Add (enumTLO.manufacturer_id,                                           "Manufacturer ID|de|Hersteller-ID|fr|ID fabricant|es|ID fabricante|it|ID del produttore");
			Add (enumTLO.expanded_device_type_code,                                 "Expanded Device Type Code|de|Erweiterter Code des Gerätetyps|fr|Code type d'appareil étendu|es|Código ampliado para tipo de equipo|it|Codice espanso del tipo di dispositivo");
			Add (enumTLO.device_id,                                                 "Device ID|de|Geräte-ID|fr|ID d'appareil|es|ID equipo|it|ID del dispositivo");
			// The German and Italian parts keep the English term Universal Command Revision Level
			// unchanged, and the Spanish part adds it in parentheses.
			// var_hart_protocol_major_revision further down uses the shorter Universal Command
			// Revision without Level.
			Add (enumTLO.universal_command_revision_level,                          "Universal Command Revision Level|de|Universal Command Revision Level|fr|Niveau de révision de commande universelle|es|Nivel de revisión comando universal (Universal Command Revision Level)|it|Universal Command Revision Level");
			// long_tag reads Long Tag or Message, while var_long_tag further down reads only Long
			// Tag. The Spanish part here ends with a space before the next separator.
			Add (enumTLO.long_tag,                                                  "Long Tag or Message|de|Lange Zeichenkette (TAG) oder Nachricht|fr|Etiquette ou message long|es|Etiqueta (TAG) o mensaje largo |it|Tag o messaggio lungo");
			// Start-up voltage, time and current are repeated exactly under var_ keys in the
			// power-supply group. method_startup_voltage there reuses the German to Italian parts
			// of this voltage caption but has its own English text.
			Add (enumTLO.startup_voltage,                                           "Start-Up Voltage|de|Leerlaufspannung (V) bei Inbetriebnahme|fr|Tension de démarrage|es|Tensión de encendido|it|Tensione di avviamento");
			Add (enumTLO.startup_time,                                              "Start-Up Time|de|Dauer Leerlaufspannung/Inbetriebnahme|fr|Temps de démarrage|es|Tiempo de encendido|it|Durata dell'avviamento");
			Add (enumTLO.startup_current,                                           "Start-Up Current|de|Strombedarf während der Inbetriebnahme|fr|Courant de démarrage|es|Corriente de encendido|it|Corrente di avviamento");
			Add (enumTLO.operating_voltage,                                         "Operating Voltage|de|Betriebsspannung|fr|Tension de fonctionnement|es|Tensión de trabajo|it|Tensione di funzionamento");
			// The key says operating time, but the text reads Lead Time in English and an
			// equivalent of lead or waiting time in every translation. var_operating_time carries
			// the same texts.
			Add (enumTLO.operating_time,                                            "Lead Time|de|Vorlaufzeit|fr|Délai d'exécution|es|Tiempo transcurrido|it|Attesa");

			// Sub-device table captions: an index and a polling address. The polling-address text
			// equals __DDC__BUS_ADDRESS at the top, and the index caption equals
			// var_neighbor_table_index in the next group.
			Add (enumTLO.var_sub_device_index,					        "Index|de|Index|fr|Index|es|Índice|it|Indice");
			Add (enumTLO.var_sub_device_short_addr,					    "Polling Address|de|Geräteadresse|fr|Adresse de scrutation|es|Dirección del equipo|it|Indirizzo di polling");

			// Neighbour table captions. The counting captions use the spelling Neighbour, while
			// the menu_diagnosis_neighbor and menu_diagnosis_neighbors captions near the end read
			// Neighbor. The spelling belongs to the text, not to the key.
			Add (enumTLO.var_neighbor_table_index,					            "Index|de|Index|fr|Index|es|Índice|it|Indice");
			Add (enumTLO.var_number_of_neighbor_entries_read,			        "Number of Neighbour Entries Read|de|Anzahl der aus den Nachbargeräten ausgelesenen Einträge|fr|Nombre d'entrées voisines lues|es|Número de entradas vecinas leído|it|Numero di inserimenti letti dai dispositivi adiacenti collegati");
			Add (enumTLO.var_total_number_of_neighbors,			                "Total Number of Neighbours|de|Gesamtzahl der Nachbargeräte|fr|Nombre total de voisins|es|Número total de vecinos|it|Numero totale di dispositivi adiacenti collegati");
			// var_nickname_of_neighbor and var_nickname read the same in four parts. The Italian
			// part here is Nickname, while var_nickname uses Soprannome.
			Add (enumTLO.var_nickname_of_neighbor,				                "Nickname|de|Nickname|fr|Pseudonyme|es|Pseudónimo (nickname)|it|Nickname");
			Add (enumTLO.var_neighbor_flags,						            "Flags|de|Merker|fr|Drapeaux|es|Marcadores|it|Flag");
			// Mean RSL is spelled out only in German and Italian. English, French and Spanish keep
			// the abbreviation. The unit_dbm caption a few entries below reads dBm in all five
			// parts.
			Add (enumTLO.var_mean_rsl,							                "Mean RSL|de|Mittlere empfangene Signalstärke|fr|RSL moyen|es|RSL media|it|Intensità media del segnale ricevuto");
			// Three per-neighbour counters: packets transmitted to the neighbour, failed
			// transmits, and packets received from it. Each is a plain count, and no unit caption
			// goes with them.
			Add (enumTLO.var_number_of_packets_transmitted_to_this_neighbor,    "Packets Transmitted|de|Übertragene Pakete|fr|Paquets transmis|es|Paquetes transmitidos|it|Pacchetti trasmessi");
			Add (enumTLO.var_number_of_failed_transmits,			            "Failed Transmits|de|Fehlgeschlagene Übertragungen|fr|Transmissions échouées|es|Fallo de transmisión|it|Trasmissioni non riuscite");
			Add (enumTLO.var_number_of_packets_received_from_this_neighbor,	"Packets Received|de|Empfangene Pakete|fr|Paquets reçus|es|Paquetes recibidos|it|Pacchetti ricevuti");
			// Identical in all five parts, yet written out in full. The same happens for 4-20 mA,
			// MAC and the Bit n entries, so every full entry keeps its nine fields.
			Add (enumTLO.unit_dbm,									            "dBm|de|dBm|fr|dBm|es|dBm|it|dBm");

			// Overall health of the wireless side. The wired counterpart follows as
			// var_wired_communication_status, and both use Status in English but Etat or Estado in
			// French and Spanish.
			Add (enumTLO.var_wireless_health_status,  "Wireless Health Status|de|Status der drahtlosen Kommunikation|fr|Etat de santé sans fil|es|Estado de la comunicación inalámbrica|it|Stato della comunicazione wireless");

			Add (enumTLO.var_wired_communication_status,  "Wired Communication Status|de|Status der festverdrahteten Kommunikation|fr|Etat de communication câblée|es|Estado de la comunicación por cable|it|Stato della comunicazione cablata");

			// Identification captions. var_short_tag reads Device Tag in every part, like
			// __DDC__TAG at the top and var_enp_device_tag further down: three keys with one text.
			// var_long_tag reads Long Tag, shorter than long_tag above.
			Add (enumTLO.var_device_name,      "Device Name|de|Gerätename|fr|Nom d'appareil|es|Nombre del equipo|it|Nome del dispositivo");
			Add (enumTLO.var_long_tag,         "Long Tag|de|Lange Zeichenkette (TAG)|fr|Etiquette longue|es|Etiqueta (TAG) larga|it|Tag lungo");
			Add (enumTLO.var_short_tag,        "Device Tag|de|Geräte-TAG|fr|Etiquette d'appareil|es|Etiqueta (TAG) del equipo|it|Tag del dispositivo");
			Add (enumTLO.var_descriptor,       "Descriptor|de|Deskriptor|fr|Descripteur|es|Descriptor|it|Descrittore");
			Add (enumTLO.var_message,          "Message|de|Nachricht|fr|Message|es|Mensaje|it|Messaggio");
			Add (enumTLO.var_date_code,        "Date Code|de|Datumscode|fr|Code de données|es|Código de la fecha|it|Codice della data");
      // Two firmware versions are kept apart: one for the device and one named by
      // var_dust_firmware_version. The second keeps the word DUST untranslated in every part.
      Add (enumTLO.var_firmware_version, "Firmware Version|de|Firmware-Version|fr|Version du firmware|es|Versión del firmware|it|Versione firmware");
      Add (enumTLO.var_dust_firmware_version, "DUST Firmware Version|de|DUST Firmware-Version|fr|Version du DUST firmware|es|Versión del DUST firmware|it|Versione DUST firmware");
			// Serial number and two order captions. German and Italian describe var_order_ident as
			// an extended order code (Erweiterte Bestellnummer, Codice d'ordine esteso), while
			// French and Spanish call it an order identifier.
			Add (enumTLO.var_serial_number,    "Serial Number|de|Seriennummer|fr|Numéro de série|es|Número de serie|it|Numero di serie");
			Add (enumTLO.var_order_code,             "Order Code|de|Bestellnummer|fr|Code de commande|es|Código de pedido|it|Codice d'ordine");
			Add (enumTLO.var_order_ident,              "Order Ident|de|Erweiterte Bestellnummer|fr|Ident. de commande|es|Identificador de pedido|it|Codice d'ordine esteso");
      // The en_country_code_ and en_si_units_only_ groups near the end hold numbered texts under
      // names matching these two captions. The SI caption says Only in every language.
      Add (enumTLO.var_country_code,  "Country Code|de|Ländercode|fr|Code pays|es|Código del país|it|Codice del paese");
      Add (enumTLO.var_si_units_only,  "SI Units Only|de|Nur SI-Einheiten|fr|Unités SI uniquement|es|Sólo unidades SI|it|Solo unità ingegneristiche SI");

			// Matches menu_diag_identification in four parts. German differs: Identifikation here,
			// Identifizierung there.
			Add (enumTLO.menu_param_identification, "Identification|de|Identifikation|fr|Identification|es|Identificación|it|Identificazione");

			// Join settings. None of the two timers carries a unit in its text. var_join_shed_time
			// below is the only join caption with an [hh:mm:ss] suffix.
			Add (enumTLO.var_join_retry_timer,             "Join Retry Timer|de|Timer für Wiederholung der Verbindungsversuche|fr|Temporisateur nouvelle tentative de jonction|es|Temporizador para el establecimiento de la comunicación|it|Timer dei tentativi di connessione");
			Add (enumTLO.var_network_search_timer,     "Network Search Timer|de|Timer für Netzwerksuche|fr|Temporisateur de recherche réseau|es|Temporizador para búsqueda en la red|it|Timer della ricerca di rete");
			Add (enumTLO.var_network_id,                       "Network Identification|de|Netzwerkidentifizierung|fr|Identification de réseau|es|Identificación de red|it|Identificazione di rete");
			// The German part names the join process itself (Verbindungsprozess), while the other
			// parts speak of a wireless operating mode. The numbered mode texts 0 to 6 and 250 to
			// 253 are in the en_wireless_operation_mode_ group.
			Add (enumTLO.var_wireless_operation_mode,   "Wireless Operation Mode|de|Verbindungsprozess|fr|Mode de fonctionnement sans fil|es|Modo de funcionamiento inalámbrico|it|Modalità operativa wireless");
			Add (enumTLO.var_radio_power,                             "Radio Power|de|Funksignalstärke|fr|Alimentation de la radio|es|Potencia de emisión|it|Potenza del segnale radio");
			// The join key caption is split into Part 1 to Part 4 of 4, each marked as hex. The
			// four together describe one key, so the part numbers must stay in step across all
			// five languages. Every translation calls it a network password rather than a join
			// key.
			Add (enumTLO.var_join_key_1,                              "Join Key Part 1 of 4 (hex)|de|Netzwerkpasswort Teil 1 von 4 (Hexadezimal)|fr|Mot de passe réseau partie 1 de 4 (hexadécimale)|es|Contraseña de red Parte 1 de 4 (hexadecimal)|it|Password di rete Parte 1 di 4 (hexadecimale)");
			Add (enumTLO.var_join_key_2,                              "Join Key Part 2 of 4 (hex)|de|Netzwerkpasswort Teil 2 von 4 (Hexadezimal)|fr|Mot de passe réseau partie 2 de 4 (hexadécimale)|es|Contraseña de red Parte 2 de 4 (hexadecimal)|it|Password di rete Parte 2 di 4 (hexadecimale)");
			Add (enumTLO.var_join_key_3,                              "Join Key Part 3 of 4 (hex)|de|Netzwerkpasswort Teil 3 von 4 (Hexadezimal)|fr|Mot de passe réseau partie 3 de 4 (hexadécimale)|es|Contraseña de red Parte 3 de 4 (hexadecimal)|it|Password di rete Parte 3 di 4 (hexadecimale)");
			Add (enumTLO.var_join_key_4,                              "Join Key Part 4 of 4 (hex)|de|Netzwerkpasswort Teil 4 von 4 (Hexadezimal)|fr|Mot de passe réseau partie 4 de 4 (hexadécimale)|es|Contraseña de red Parte 4 de 4 (hexadecimal)|it|Password di rete Parte 4 di 4 (hexadecimale)");
			// en_join_mode_ further down holds texts for 0, 1 and 2: do not attempt to join, join
			// now, and join on power-up or reset. The German and Italian parts here describe
			// connecting adapter and network.
			Add (enumTLO.var_join_mode,                                      "Join Mode|de|Verbindungsaufbau zwischen Adapter und Netzwerk|fr|Mode d'exécution de la connexion|es|Modo de establecimiento de conexión|it|Modalità di collegamento tra adattatore e rete");
			// The [hh:mm:ss] suffix makes the time format part of the text, so a value such as
			// 00:05:00 reads as five minutes. The suffix appears unchanged in every language.
			Add (enumTLO.var_join_shed_time,                          "Join Shed Time [hh:mm:ss]|de|Zeit für Verbindungsversuch [hh:mm:ss]|fr|Durée de la tentative de connexion active [hh:mm:ss]|es|Tiempo que debe transcurrir antes de reintentar la conexión [hh:mm:ss]|it|Ora del tentativo di connessione attivo [hh:mm:ss]");
			// A method caption. English reads as a command, Execute Join, while German and Spanish
			// phrase it as establishing a connection.
			Add (enumTLO.method_join_network,                              "Execute Join|de|Verbindung herstellen|fr|Exécution de la connexion|es|Establecimiento de comunicación|it|Esegui connessione");
			// Join status and the three counters that follow describe the joining process. The
			// en_join_state_ entries further down give texts for status values 1 to 1024.
			Add (enumTLO.var_join_status,                                       "Join Status|de|Verbindungsstatus|fr|Etat de la connexion|es|Estado de la comunicación|it|Stato di connessione");
			Add (enumTLO.var_number_of_available_neighbors,     "Number of Available Neighbours|de|Anzahl verbundener Nachbargeräte|fr|Nombre de voisins disponibles|es|Número de vecinos disponibles|it|Numero di dispositivi adiacenti collegati disponibili");
			Add (enumTLO.var_number_of_advertising_packets_received,     "Number of Advertising Packets Received|de|Anzahl der empfangenen Aufforderungpakete|fr|Nombre de paquets publicitaires reçus|es|Número de paquetes de aviso recibidos|it|Numero di pacchetti di avvisi ricevuti");
			Add (enumTLO.var_number_of_join_attempts,                           "Number of Join Attempts|de|Anzahl der Verbindungsversuche|fr|Nombre de tentatives de jonction|es|Número de intentos de conexión|it|Numero di tentativi di connessione");
			
			// var_advertising_shed_time and var_advertising_shed_time_local carry identical texts
			// in all five parts. They are two keys for one caption, like the _edit pairs above,
			// and both end in [hh:mm:ss].
			Add (enumTLO.var_advertising_shed_time,                                      "Active Advertising Shed Time [hh:mm:ss]|de|Zeit für aktive Verbindungsaufforderung [hh:mm:ss]|fr|Temps d'abandon publicité active [hh:mm:ss]|es|Intervalo de tiempo entre avisos activos [hh:mm:ss]|it|Ora dell'avviso di connessione attiva [hh:mm:ss]");
			Add (enumTLO.var_advertising_shed_time_local,                                 "Active Advertising Shed Time [hh:mm:ss]|de|Zeit für aktive Verbindungsaufforderung [hh:mm:ss]|fr|Temps d'abandon publicité active [hh:mm:ss]|es|Intervalo de tiempo entre avisos activos [hh:mm:ss]|it|Ora dell'avviso di connessione attiva [hh:mm:ss]");
			// The request action comes between the two shed-time captions and the period.
			// var_advertising_period has no [hh:mm:ss] suffix, unlike the shed times.
			Add (enumTLO.method_request_active_advertising,                              "Request Active Advertising|de|Aktive Verbindungsaufforderung anfordern|fr|Demande publicité active|es|Solicitud de avisos activos|it|Richiedi avviso di connessione attiva");
			Add (enumTLO.var_advertising_period,                                         "Advertising Period|de|Zeitspanne für Aufforderung|fr|Période de publicité|es|Intervalo entre avisos|it|Periodo di avviso");
			// Uses the spelling Neighbours, as do the other neighbour counters. The Spanish part
			// speaks of sequential notices rather than neighbours.
			Add (enumTLO.var_number_of_neighbours_advertising,                                "Number of Neighbours Advertising|de|Zahl der Nachbarn, die Aufforderungen versenden|fr|Nombre de publicités voisines|es|Número de avisos secuenciales|it|Numero di dispositivi adiacenti collegati che inviano avvisi");

			// The wireless communication menu caption exists under the plain and _offline keys,
			// and menu_diag_wireless_communication repeats it further down. That makes several
			// keys for one text.
			Add (enumTLO.menu_param_wireless_communication,   "Wireless Communication|de|Drahtlose Kommunikation|fr|Communication sans fil|es|Comunicación inalámbrica|it|Comunicazione wireless");
			Add (enumTLO.menu_param_wireless_communication_offline,   "Wireless Communication|de|Drahtlose Kommunikation|fr|Communication sans fil|es|Comunicación inalámbrica|it|Comunicazione wireless");
			// Three headings inside the wireless page: join, information and advertising.
			// Information is the same word in English and German, and only the accent and ending
			// change in the other parts.
			Add (enumTLO.label_headline_wireless_communication_join,  "Join|de|Verbindungsaufbau|fr|Etablissement de la communication|es|Establecimento de la conexión|it|Realizzazione del collegamento");
			Add (enumTLO.label_headline_wireless_communication_info,  "Information|de|Information|fr|Information|es|Información|it|Informazione");
			Add (enumTLO.label_headline_wireless_communication_advertising,   "Advertising|de|Verbindungs-Aufforderung|fr|Demande de communication|es|Petición de conexión|it|Richiesta di collegamento");

      #region Method tls_dyn_command48_valvabex  
      // The entries in this region carry only the untagged text, with no language pairs, so each
      // has a single field. The numbered texts are identifiers in camelCase, such as shortAddress,
      // rather than captions.
      Add (enumTLO.var_addressing_mode,      "Addressing Mode");
      // Addressing modes are numbered 0 to 3 in the order short address, short tag, long tag, long
      // address. The number alone tells them apart, so mode 2 is longTag and mode 3 is
      // longAddress, not the reverse.
      Add (enumTLO.en_addressing_mode_short_address,       "shortAddress"	,	0 );
      Add (enumTLO.en_addressing_mode_short_tag,       "shortTag"	,	1 );
      Add (enumTLO.en_addressing_mode_long_tag,       "longTag"	,	2 );
      Add (enumTLO.en_addressing_mode_long_address,       "longAddress"	,	3 );

      // Another untagged caption. Its six values, 0 to 5, follow with untagged names as well, and
      // every name begins with the same protocol word.
      Add (enumTLO.var_active_protocol_id,      "Active Protocol ID");
      // The numbers run 0 to 5 with no gap: 0 for the basic form up to 5 for the IP variant. Any
      // addition would take number 6.
      Add (enumTLO.en_active_protocol_id_hart_basic,       "HART Basic"	,	0 );
      Add (enumTLO.en_active_protocol_id_hart_fsk,       "HART FSK"	,	1 );
      Add (enumTLO.en_active_protocol_id_hart_wireless,       "HART Wireless"	,	2 );
      Add (enumTLO.en_active_protocol_id_hart_rs485,       "HART RS485"	,	3 );
      Add (enumTLO.en_active_protocol_id_hart_infrared,       "HART Infrared"	,	4 );
      Add (enumTLO.en_active_protocol_id_hart_ip,       "HART IP"	,	5 );
      #endregion

			// Wired-side settings: master type, preambles, retries and a scan address range.
			// en_master_mode_ further down holds texts for 0 (Secondary Master) and 1 (Primary
			// Master).
			Add (enumTLO.var_master_mode,     "Master Type|de|Master-Typ|fr|Type maître|es|Perfil de administrador|it|Tipo di master");
			Add (enumTLO.var_number_of_preambles,                  "Preambles|de|Präambeln|fr|Préambules|es|Preámbulos|it|Preamboli");
			Add (enumTLO.var_retry_count,                    "Retries|de|Wiederholungsversuche|fr|Relances|es|Número de intentos|it|Tentativi");
			// Lowest and highest scan address are two separate captions. The lower one comes first
			// here, and the French and Italian parts mark them as inferior and superior addresses.
			Add (enumTLO.var_lowest_scan_address,            "Lowest Scan Address|de|Niedrigste Scan-Adresse|fr|Adresse de balayage inférieure|es|Dirección de escaneado más baja|it|Indirizzo di scansione inferiore");
			Add (enumTLO.var_highest_scan_address,           "Highest Scan Address|de|Höchste Scan-Adresse|fr|Adresse de balayage supérieure|es|Dirección de escaneado más alta|it|Indirizzo di scansione superiore");
			// An action caption. English says Scan Subdevices, while German and Spanish describe
			// scanning connected field devices.
			Add (enumTLO.method_start_scan,      "Scan Subdevices|de|Verbundene Feldgeräte scannen|fr|Balayage appareils secondaires|es|Escaneado de equipos de campo|it|Analizza dispositivi secondari");

			// The wired communication menu exists under plain and _offline keys with one text. The
			// label below states, in all five languages, that scanning is not supported for a
			// wired connection.
			Add (enumTLO.menu_param_wired_communication,      "Wired Communication|de|Festverdrahtete Kommunikation|fr|Communication câblée|es|Comunicación por cable|it|Comunicazione cablata");
			Add (enumTLO.menu_param_wired_communication_offline,      "Wired Communication|de|Festverdrahtete Kommunikation|fr|Communication câblée|es|Comunicación por cable|it|Comunicazione cablata");
			Add (enumTLO.label_wired_scan_not_supported,              "Scanning not supported for wired connection|de|Scannen nicht unterstützt für drahtgebundene Verbindung|fr|Numérisation pas prise en charge pour la connexion filaire|es|Escanear no esta disponible en conexiones con cable|it|Scansione non supportata da connessione cablata");

      // Primary variable unit and range. Every language ties the lower range value to 4 mA and the
      // upper to 20 mA. With a linear mapping, a range of 0 to 100 puts 0 at 4 mA, 100 at 20 mA
      // and 50 at the midpoint 12 mA.
      Add (enumTLO.var_pv_unit,                         "Primary Variable Unit|de|Einheit erste Variable|fr|Unité variable primaire|es|Unidad variable primaria|it|Unità della variabile primaria");
      Add (enumTLO.var_primary_variable_range_lower,    "Primary Variable Lower Range Value (4 mA)|de|Unterer Bereichsendwert erste Variable (4 mA)|fr|Variable primaire, valeur de plage inférieure (4 mA)|es|Valor inferior del rango de la variable primaria (4 mA)|it|Valore inferiore del campo della variabile primaria (4 mA)");
      Add (enumTLO.var_primary_variable_range_upper,    "Primary Variable Upper Range Value (20 mA)|de|Oberer Bereichsendwert erste Variable (20 mA)|fr|Variable primaire, valeur de plage supérieure (20 mA)|es|Valor superior del rango de la variable primaria (20 mA)|it|Valore superiore del campo della variabile primaria (20 mA)");

			// A single caption in all five parts, with no unit in its text and no numbered group
			// that goes with it.
			Add (enumTLO.var_input_damping,	                  "Input Damping|de|Eingangsdämpfung|fr|Amortissement d'entrée|es|Amortiguación de la señal de entrada|it|Smorzamento in ingresso");

			// Four current levels listed from top to bottom: upper fault value, upper proportional
			// limit, lower proportional limit, lower fault value. The keys name false-current
			// alarms and warnings, while the texts name fault-current values and
			// proportional-range limits, so key and caption do not share wording.
			Add (enumTLO.var_configure_upper_false_current_alarm,                 "Upper Fault-Current Value|de|Oberer Fehlerstrom-Wert|fr|Valeur supérieure du courant de défaut|es|Valor superior de corriente en caso de fallo|it|Valore superiore della corrente di errore");
			Add (enumTLO.var_configure_upper_false_current_warning,               "Upper Limit of Proportional Range|de|Oberer Grenzwert für proportionalen Bereich|fr|Limite supérieure de la plage proportionnelle|es|Límite superior del rango proporcional|it|Soglia superiore del campo proporzionale");
			Add (enumTLO.var_configure_lower_false_current_warning,               "Lower Limit of Proportional Range|de|Unterer Grenzwert für proportionalen Bereich|fr|Limite inférieure de la plage proportionnelle|es|Límite inferior del rango proporcional|it|Soglia inferiore del campo proporzionale");
			Add (enumTLO.var_configure_lower_false_current_alarm,                 "Lower Fault-Current Value|de|Unterer Fehlerstrom-Wert|fr|Valeur inférieure du courant de défaut|es|Valor inferior de corriente en caso de fallo|it|Valore inferiore della corrente di errore");

			// English speaks of zero and gain. German and Italian name the 4 mA and 20 mA points
			// directly, so zero is the 4 mA end and gain the 20 mA end.
			Add (enumTLO.method_trim_loop_current_zero,              "Trim Loop Current Zero|de|Abgleich 4-mA-Wert|fr|Réglage du zéro boucle de courant|es|Ajustar la corriente cero del lazo|it|Regolazione 4 mA");
			Add (enumTLO.method_trim_loop_current_gain,              "Trim Loop Current Gain|de|Abgleich 20-mA-Wert|fr|Réglage du gain boucle de courant|es|Ajustar la ganancia de corriente del lazo|it|Regolazione 20 mA");

			// One of four ..._control_instantiation entries in this constructor, for the
			// linearization table, process monitoring, event notification and field device table.
			// Each repeats an identifier as its text in all five parts. The process-monitoring and
			// event-notification ones capitalise the second word, so their text differs from the
			// key name by one letter.
			Add (enumTLO.menu_lin_tab_control_instantiation,					"menu_lin_tab_control_instantiation|de|menu_lin_tab_control_instantiation|fr|menu_lin_tab_control_instantiation|es|menu_lin_tab_control_instantiation|it|menu_lin_tab_control_instantiation");
			// The Linearization caption under a plain and a _print key, with identical parts.
			Add (enumTLO.menu_linearization,					"Linearization|de|Linearisierung|fr|Linéarisation|es|Linearización|it|Linearizzazione");
			Add (enumTLO.menu_linearization_print,					"Linearization|de|Linearisierung|fr|Linéarisation|es|Linearización|it|Linearizzazione");

			// 4-20 mA is the same in all five parts and appears under three keys: plain, _print
			// and _offline.
			Add (enumTLO.menu_4_20mA,						"4-20 mA|de|4-20 mA|fr|4-20 mA|es|4-20 mA|it|4-20 mA");
			Add (enumTLO.menu_4_20mA_print,						"4-20 mA|de|4-20 mA|fr|4-20 mA|es|4-20 mA|it|4-20 mA");
			Add (enumTLO.menu_4_20mA_offline,						"4-20 mA|de|4-20 mA|fr|4-20 mA|es|4-20 mA|it|4-20 mA");

			// The process_monitoring keys are captioned Burst Mode, so the key name and the text
			// differ. The Spanish part of the _print entry ends with a space after Burst Mode, and
			// the plain entry's does not.
			Add (enumTLO.menu_process_monitoring_print,       "Burst Mode|de|Burst-Modus|fr|Mode salves|es|Burst Mode |it|Modalità burst");
			Add (enumTLO.menu_process_monitoring_control_instantiation, "menu_Process_monitoring_control_instantiation|de|menu_Process_monitoring_control_instantiation|fr|menu_Process_monitoring_control_instantiation|es|menu_Process_monitoring_control_instantiation|it|menu_Process_monitoring_control_instantiation");
			Add (enumTLO.menu_process_monitoring,       "Burst Mode|de|Burst-Modus|fr|Mode salves|es|Burst Mode|it|Modalità burst");

			// The event notification menu under plain and _print keys, with its
			// control_instantiation entry between them. Both captions are identical in every part.
			Add (enumTLO.menu_event_notification_print,       "Event Notification|de|Ereignisbenachrichtigung|fr|Notification d'événement|es|Notificación de evento|it|Notifica di evento");
			Add (enumTLO.menu_event_notification_control_instantiation, "menu_Event_notification_control_instantiation|de|menu_Event_notification_control_instantiation|fr|menu_Event_notification_control_instantiation|es|menu_Event_notification_control_instantiation|it|menu_Event_notification_control_instantiation");
			Add (enumTLO.menu_event_notification,       "Event Notification|de|Ereignisbenachrichtigung|fr|Notification d'événement|es|Notificación de evento|it|Notifica di evento");

			// Units of the secondary, tertiary and quaternary variables. The primary one,
			// var_pv_unit, sits with the range values above. The Spanish part here says Unidades
			// de medida, while the primary one uses Unidad.
			Add (enumTLO.var_sv_unit,                         "Secondary Variable Unit|de|Einheit zweite Variable|fr|Unité variable secondaire|es|Unidades de medida de la variable secundaria|it|Unità della variabile secondaria");
			Add (enumTLO.var_tv_unit,                         "Tertiary Variable Unit|de|Einheit dritte Variable|fr|Unité variable tertiaire|es|Unidades de medida de la variable terciaria|it|Unità della terza variabile");
			Add (enumTLO.var_qv_unit,                         "Quaternary Variable Unit|de|Einheit vierte Variable|fr|Unité variable quaternaire|es|Unidades de medida de la variable cuaternaria|it|Unità della quarta variabile");

			// Headings of the observe page for the four dynamic variables and the loop value. The
			// loop heading has only a German part, "Loop Value|de|Strommesswert", so it splits
			// into three fields instead of nine.
			Add (enumTLO.label_headline_observe_pv,           "Primary Variable|de|Erste Variable|fr|Variable primaire|es|Variable primaria|it|Variabile primaria");
			Add (enumTLO.label_headline_observe_sv,           "Secondary Variable|de|Zweite Variable|fr|Variable secondaire|es|Variable secundaria|it|Variabile secondaria");
			Add (enumTLO.label_headline_observe_tv,           "Tertiary Variable|de|Dritte Variable|fr|Variable tertiaire|es|Variable terciaria|it|Terza variabile");
			Add (enumTLO.label_headline_observe_qv,           "Quaternary Variable|de|Vierte Variable|fr|Variable quaternaire|es|Variable cuaternaria|it|Quarta variabile");
			Add (enumTLO.label_headline_observe_loop,          "Loop Value|de|Strommesswert");

			// var_pv through var_qv repeat the observe headings above part for part, so each
			// dynamic variable has one heading key and one value key with the same text.
			Add (enumTLO.var_pv,              "Primary Variable|de|Erste Variable|fr|Variable primaire|es|Variable primaria|it|Variabile primaria");
			Add (enumTLO.var_sv,              "Secondary Variable|de|Zweite Variable|fr|Variable secondaire|es|Variable secundaria|it|Variabile secondaria");
			Add (enumTLO.var_tv,              "Tertiary Variable|de|Dritte Variable|fr|Variable tertiaire|es|Variable terciaria|it|Terza variabile");
			Add (enumTLO.var_qv,              "Quaternary Variable|de|Vierte Variable|fr|Variable quaternaire|es|Variable cuaternaria|it|Quarta variabile");

			// Captions for choosing which device variable goes to each of the four dynamic
			// variables. The numbered texts of en_device_variable_code_ run 0 to 9 and 243 to 249.
			Add (enumTLO.var_pv_code,              "Select Primary Variable|de|Erste Variable auswählen|fr|Sélectionner variable primaire|es|Seleccionar variable primaria|it|Selezionare la variabile primaria");
			Add (enumTLO.var_sv_code,              "Select Secondary Variable|de|Zweite Variable auswählen|fr|Sélectionner variable secondaire|es|Seleccionar variable secundaria|it|Selezionare la variabile secondaria");
			Add (enumTLO.var_tv_code,              "Select Tertiary Variable|de|Dritte Variable auswählen|fr|Sélectionner variable tertiaire|es|Seleccionar variable terciaria|it|Selezionare la terza variabile");
			Add (enumTLO.var_qv_code,              "Select Quaternary Variable|de|Vierte Variable auswählen|fr|Sélectionner variable quaternaire|es|Seleccionar variable cuaternaria|it|Selezionare la quarta variabile");

			// The same wording as the other loop-current captions in French, Spanish and Italian.
			// en_device_variable_code_current differs in English (Scaled Loop Current) and in
			// German (Skalierter Strommesswert).
			Add (enumTLO.var_pv_loop_current,              "Loop Current|de|Strommesswert|fr|Courant de boucle|es|Corriente de lazo|it|Valore in corrente");

			// A single menu caption. Spanish borrows the English word mapping as mapeado, and
			// French uses mapping unchanged.
			Add (enumTLO.menu_device_variable_mapping,        "Device Variable Mapping|de|Zuordnung der Gerätevariablen|fr|Mapping des variables d'appareil|es|Mapeado de variable de equipo|it|Mappatura della variabile del dispositivo");

			// The Application Settings caption exists under three keys, plain, _print and
			// _offline, all identical. en_power_mode_ further down holds texts for 0 Automatic, 1
			// Configuration and 2 Off.
			Add (enumTLO.menu_application_settings,  "Application Settings|de|Anwendungseinstellungen|fr|Paramètres de l'application|es|Ajustes de la aplicación|it|Impostazioni dell'applicazione");
			Add (enumTLO.menu_application_settings_print,  "Application Settings|de|Anwendungseinstellungen|fr|Paramètres de l'application|es|Ajustes de la aplicación|it|Impostazioni dell'applicazione");
			Add (enumTLO.menu_application_settings_offline,  "Application Settings|de|Anwendungseinstellungen|fr|Paramètres de l'application|es|Ajustes de la aplicación|it|Impostazioni dell'applicazione");
			Add (enumTLO.var_power_mode,      "Power Mode|de|Energiemodus|fr|Mode puissance|es|Modo de energía|it|Modalità di alimentazione");

			// The control_instantiation entry for the field device table is followed by the field
			// device's power values. method_startup_voltage has its own English text but repeats
			// the other four parts of var_startup_voltage, so outside English the action and the
			// value read the same.
			Add (enumTLO.menu_field_device_table_control_instantiation, "menu_field_device_table_control_instantiation|de|menu_field_device_table_control_instantiation|fr|menu_field_device_table_control_instantiation|es|menu_field_device_table_control_instantiation|it|menu_field_device_table_control_instantiation");
			Add (enumTLO.method_startup_voltage,			 "Apply field device power values|de|Leerlaufspannung (V) bei Inbetriebnahme|fr|Tension de démarrage|es|Tensión de encendido|it|Tensione di avviamento");
			// These five var_ captions repeat startup_voltage through operating_time above in
			// every part. var_operating_time again reads Lead Time.
			Add (enumTLO.var_startup_voltage,                     "Start-Up Voltage|de|Leerlaufspannung (V) bei Inbetriebnahme|fr|Tension de démarrage|es|Tensión de encendido|it|Tensione di avviamento");
			Add (enumTLO.var_startup_time,                        "Start-Up Time|de|Dauer Leerlaufspannung/Inbetriebnahme|fr|Temps de démarrage|es|Tiempo de encendido|it|Durata dell'avviamento");
			Add (enumTLO.var_startup_current,                     "Start-Up Current|de|Strombedarf während der Inbetriebnahme|fr|Courant de démarrage|es|Corriente de encendido|it|Corrente di avviamento");
			Add (enumTLO.var_operating_voltage,                   "Operating Voltage|de|Betriebsspannung|fr|Tension de fonctionnement|es|Tensión de trabajo|it|Tensione di funzionamento");
			Add (enumTLO.var_operating_time,                      "Lead Time|de|Vorlaufzeit|fr|Délai d'exécution|es|Tiempo transcurrido|it|Attesa");

			// Two time captions without a unit suffix, then battery settings. en_battery_type_
			// further down holds texts for 0 and 1.
			Add (enumTLO.var_poweron_time_after_external_trigger, "Power-On Time after External Trigger|de|Dauer der Stromzufuhr nach externem Trigger|fr|Temps de mise sous tension après un déclenchement externe|es|Tiempo de encendido tras activación externa|it|Durata dell'attivazione in seguito a trigger esterno");
			Add (enumTLO.var_configuration_time, "Configuration Time|de|Konfigurationszeit|fr|Temps de configuration|es|Tiempo de configuración|it|Tempo di configurazione");
			Add (enumTLO.var_battery_type, "Battery Type|de|Batterietyp|fr|Type de pile|es|Tipo de batería|it|Tipo di batteria");
			// An action caption followed by the date of the last change. The en_battery_changed_
			// entries No (0) and Yes (1) further down carry a matching name.
			Add (enumTLO.method_battery_changed, "Battery Changed|de|Batterieaustausch|fr|Pile remplacée|es|Cambiar batería|it|Batteria sostituita");
			Add (enumTLO.var_last_time_battery_change, "Last Battery Change|de|Letzter Batterieaustausch|fr|Dernier remplacement de pile|es|Último cambio de batería|it|Ultima sostituzione della batteria");

			// The Power Supply caption under plain and _offline keys. menu_diag_power_supply in
			// the diagnosis part repeats the same text.
			Add (enumTLO.menu_param_power_supply, "Power Supply|de|Spannungsversorgung|fr|Alimentation électrique|es|Fuente de alimentación|it|Alimentazione");
			Add (enumTLO.menu_param_power_supply_offline, "Power Supply|de|Spannungsversorgung|fr|Alimentation électrique|es|Fuente de alimentación|it|Alimentazione");

			// Only English and German parts, three fields in all. No French, Spanish or Italian
			// text is given for this caption.
			Add (enumTLO.label_field_device_database,         "Field Device Database|de|Feldgerätedatenbank");

			// English and French keep the abbreviation ENP, while German and Italian spell it out
			// as an electronic nameplate. The device tag caption below is the third key with the
			// Device Tag text.
			Add (enumTLO.var_enp_version,  "ENP Version|de|Version elektronisches Typenschild|fr|Version ENP|es|Tipo de apantallamiento electromagnético|it|Versione della targhetta elettronica");
			Add (enumTLO.var_enp_device_tag,  "Device Tag|de|Geräte-TAG|fr|Etiquette d'appareil|es|Etiqueta (TAG) del equipo|it|Tag del dispositivo");

			// The same English as label_function_device_dtm_info at the end, which carries no
			// translations.
			Add (enumTLO.menu_device_dtm_info,            "Device DTM Info|de|Geräte-DTM-Informationen|fr|Info DTM appareil|es|Información DTM del equipo|it|Informazioni sul DTM del dispositivo");

			// Simulation captions come as plain and _local pairs with the same wording. In this
			// first pair the Spanish part of the plain key ends with a space and the _local one
			// does not.
			Add (enumTLO.var_simul_dev_var_code,              "Simulated Device Variable|de|Simulierte Gerätevariable|fr|Variable d'appareil simulée|es|Simulación de variable de equipo |it|Variabile del dispositivo simulata");
			Add (enumTLO.var_simul_dev_var_code_local,              "Simulated Device Variable|de|Simulierte Gerätevariable|fr|Variable d'appareil simulée|es|Simulación de variable de equipo|it|Variabile del dispositivo simulata");
			// Captioned just Simulation, like root_menu_online_simulation. The
			// en_simul_command_code_ group holds texts for 0 (Disabled) and 1 (Enabled).
			Add (enumTLO.var_simul_command_code,                          "Simulation|de|Simulation|fr|Simulation|es|Simulación|it|Simulazione");
			Add (enumTLO.var_simul_command_code_local,                          "Simulation|de|Simulation|fr|Simulation|es|Simulación|it|Simulazione");
			Add (enumTLO.var_simul_units_code,                 "Simulation Unit|de|Einheit der Simulation|fr|Unité de simulation|es|Unidades de medida de la simulación|it|Unità di simulazione");
			Add (enumTLO.var_simul_units_code_local,                 "Simulation Unit|de|Einheit der Simulation|fr|Unité de simulation|es|Unidades de medida de la simulación|it|Unità di simulazione");
			// Simulated value, plain and _local, identical in all parts. Simulation unit just
			// above and this value are the two inputs that have a _local twin after the variable
			// and command.
			Add (enumTLO.var_simul_dev_var_value,                 "Simulated Value|de|Simulierter Wert|fr|Valeur simulée|es|Valor de simulación|it|Valore simulato");
			Add (enumTLO.var_simul_dev_var_value_local,                 "Simulated Value|de|Simulierter Wert|fr|Valeur simulée|es|Valor de simulación|it|Valore simulato");
			// Simulation status has no _local twin. method_execute_simulation is the action
			// caption.
			Add (enumTLO.var_simul_dev_var_status,             "Simulation Status|de|Simulationsstatus|fr|Etat de la simulation|es|Estado de la simulación|it|Stato di simulazione");
			Add (enumTLO.method_execute_simulation,                               "Execute Simulation|de|Simulation durchführen|fr|Exécuter la simulation|es|Ejecutar simulación|it|Esegui simulazione");

			// en_lock_code_ holds the choices 0 Unlocked through 3 Lock All. en_lock_status_ holds
			// status values 1, 2, 4, 8 and 16.
			Add (enumTLO.var_lock_code,             "Lock Code|de|Sperrung|fr|Code de verrouillage|es|Código de bloqueo|it|Codice di blocco");
			Add (enumTLO.var_lock_status,    "Lock Status|de|Status der Sperrung|fr|Etat du verrouillage|es|Estado de bloqueo|it|Stato di blocco");
			// Firmware-update lock of the wireless module. en_lock_dust_flash_update_ further down
			// holds 0 Unlocked and 1 Locked.
			Add (enumTLO.var_lock_dust_flash_update, "Wireless Module Firmware Update Lock|de|Sperre der Firmware-Aktualisierung des drahtlosen Moduls|fr|Verrouillage mise à jour firmware module sans fil|es|Bloquear las actualizaciones del módulo firmware inalámbrico|it|Blocca aggiornamento firmware del modulo wireless");

			// Device, software and hardware revisions. The two hardware keys share one caption.
			// The longer key name adds a physical signaling code that the text does not mention.
			Add (enumTLO.var_device_revision_level,  "Device Revision|de|Geräte-Revision|fr|Révision appareil|es|Revisión del equipo|it|Revisione del dispositivo");
			Add (enumTLO.var_software_revision_level, "Software  Revision|de|Software-Revision|fr|Révision logiciel|es|Revisión del software|it|Revisione software");
			Add (enumTLO.var_hardware_revision_level, "Hardware Revision|de|Hardware-Revision|fr|Révision matériel|es|Revisión del hardware|it|Revisione hardware");
			Add (enumTLO.var_hardware_revision_level_and_physical_signaling_code, "Hardware Revision|de|Hardware-Revision|fr|Révision matériel|es|Revisión del hardware|it|Revisione hardware");
			// Keeps the English term Universal Command Revision in German and Italian, like
			// universal_command_revision_level above, but without Level.
			Add (enumTLO.var_hart_protocol_major_revision, "Universal Command Revision|de|Universal Command Revision|fr|Révision commande universelle|es|Revisión de los comandos universales (Universal Command Revision)|it|Universal Command Revision");

			// The Identification caption of the diagnosis menu. It matches
			// menu_param_identification except for its German form.
			Add (enumTLO.menu_diag_identification,      "Identification|de|Identifizierung|fr|Identification|es|Identificación|it|Identificazione");

			// MAC is identical in all five parts. var_nickname below matches
			// var_nickname_of_neighbor except in Italian.
			Add (enumTLO.var_mac, "MAC|de|MAC|fr|MAC|es|MAC|it|MAC");
			Add (enumTLO.var_nickname, "Nickname|de|Nickname|fr|Pseudonyme|es|Pseudónimo (nickname)|it|Soprannome");

			// The diagnosis wireless menu under plain and _print keys, with the same text as the
			// parameter menu.
			Add (enumTLO.menu_diag_wireless_communication,                            "Wireless Communication|de|Drahtlose Kommunikation|fr|Communication sans fil|es|Comunicación inalámbrica|it|Comunicazione wireless");
			Add (enumTLO.menu_diag_wireless_communication_print,                            "Wireless Communication|de|Drahtlose Kommunikation|fr|Communication sans fil|es|Comunicación inalámbrica|it|Comunicazione wireless");
			// Captions for the receiver test: channel and duration, the action that runs it, and
			// two counters for packets received correctly and for failures.
			// menu_test_radio_receiver is the heading of the set.
			Add (enumTLO.var_receiver_channel,                                      "Channel|de|Kanal|fr|Canal|es|Canal|it|Canale");
			Add (enumTLO.var_duration,                                                        "Duration|de|Dauer|fr|Durée|es|Duración|it|Durata");
			Add (enumTLO.method_perform_receiving_test,                             "Perform Receiving Test|de|Empfangstest durchführen|fr|Exécuter le test de réception|es|Ejecutar test de recepción|it|Esegui prova di ricezione");
			Add (enumTLO.var_number_of_packets_received_okay,							  "Number of Packets Received Okay|de|Anzahl der korrekt empfangenen Pakete|fr|Nombre de paquets reçus en ordre|es|Número de paquetes recibidos correctamente|it|Numero di pacchetti ricevuti correttamente");
			Add (enumTLO.var_number_of_reception_failures,                         "Number of Reception Failures|de|Anzahl der Empfangsfehler|fr|Nombre d'échecs de réception|es|Número de fallos de recepción|it|Numero di errori di ricezione");
			Add (enumTLO.menu_test_radio_receiver,                              "Test Radio Receiver|de|Funkempfänger testen|fr|Test du récepteur radio|es|Test de recepción |it|Prova ricevitore radio");
			// Transmitter test captions: the channel (same text as the receiver channel), packets
			// to send, the action, and a Transmitter setting. en_transmitter_ holds texts for 0
			// Normal, 1 Off and 2 On.
			Add (enumTLO.var_transmitter_channel,                          "Channel|de|Kanal|fr|Canal|es|Canal|it|Canale");
			Add (enumTLO.var_number_of_packets_to_send,                      "Number of Packets to Send|de|Anzahl der zu sendenden Pakete|fr|Nombre de paquets à émettre|es|Número de paquetes por enviar|it|Numero di pacchetti da inviare");
			Add (enumTLO.method_perform_transmission_test,              "Perform Transmission Test|de|Übertragungstest durchführen|fr|Exécuter le test de transmission|es|Ejecutar test de transmisión|it|Esegui prova di trasmissione");
			Add (enumTLO.var_transmitter,                               "Transmitter|de|Sender|fr|Emetteur|es|Transmisor|it|Trasmettitore");
			Add (enumTLO.menu_test_radio_transmitter,    "Test Radio Transmitter|de|Funksender testen|fr|Test de l'émetteur radio|es|Comprobación del radiotransmisor|it|Prova trasmettitore radio");
			// The heading over both radio tests, and the count of devices detected. Neither
			// carries a number.
			Add (enumTLO.menu_diag_communication_tests,       "Communication Tests|de|Kommunikationstests|fr|Tests de communication|es|Comprobación de comunicación|it|Prove di comunicazione");
			Add (enumTLO.var_number_of_devices_detected,    "Number of Devices|de|Anzahl Geräte|fr|Nombre d'appareils|es|Número de equipos|it|Numero di dispositivi");

			// The wired diagnosis menu under plain and _print keys, with the same text as the
			// wired parameter menu.
			Add (enumTLO.menu_diag_wired_communication,                            "Wired Communication|de|Festverdrahtete Kommunikation|fr|Communication câblée|es|Comunicación por cable|it|Comunicazione cablata");
			Add (enumTLO.menu_diag_wired_communication_print,                            "Wired Communication|de|Festverdrahtete Kommunikation|fr|Communication câblée|es|Comunicación por cable|it|Comunicazione cablata");


			// The NE107 status caption keeps that number in every part. menu_namur and menu_asm
			// are identical in all five parts.
			Add (enumTLO.var_diagnostic_status,  "NE107 Status|de|Status NE107|fr|Etat NE107|es|Estado NE107|it|Stato NE107");
			Add (enumTLO.menu_namur,							"NAMUR|de|NAMUR|fr|NAMUR|es|NAMUR|it|NAMUR");
			Add (enumTLO.menu_asm,								"ASM|de|ASM|fr|ASM|es|ASM|it|ASM");

			// Health Status under plain and _print keys. German and Italian call it diagnostic
			// information, and Spanish calls it Diagnóstico.
			Add (enumTLO.menu_diag_health_status,    "Health Status|de|Diagnoseinformationen|fr|Etat de santé|es|Diagnóstico|it|Informazioni di diagnostica");
			Add (enumTLO.menu_diag_health_status_print,    "Health Status|de|Diagnoseinformationen|fr|Etat de santé|es|Diagnóstico|it|Informazioni di diagnostica");
			// en_configuration_changed_flag_ holds texts for 0 Unchanged and 1 Changed. The
			// counter and reboot counter are plain counts.
			Add (enumTLO.var_configuration_change_counter,             "Configuration Change Counter|de|Zähler für Konfigurationsänderungen|fr|Compteur de changements de configuration|es|Contador de cambios de configuración|it|Contatore delle modifiche di configurazione");
			Add (enumTLO.var_configuration_changed_flag,			  "Configuration Changed Flag|de|Letzte Konfigurationsänderung|fr|Drapeau configuration changée|es|Marcador de cambio de configuración|it|Flag per configurazione modificata");
			Add (enumTLO.var_reboot_counter,                       "Reboot Counter|de|Zähler für Neustarts|fr|Compteur de redémarrages|es|Reiniciar contador|it|Contatore dei riavvii");
			// Six device-specific status bytes, numbered 0 to 5 in every language. The
			// en_device_specific_status_0_ to _4_ groups further down hold bit texts for bytes 0
			// to 4.
			Add (enumTLO.var_device_specific_status_0,             "Device-Specific Status 0|de|Gerätespezifischer Status 0|fr|Etat spécifique à l'appareil 0|es|Estado específico de equipo 0|it|Stato specifico del dispositivo 0");
			Add (enumTLO.var_device_specific_status_1,             "Device-Specific Status 1|de|Gerätespezifischer Status 1|fr|Etat spécifique à l'appareil 1|es|Estado específico de equipo 1|it|Stato specifico del dispositivo 1");
			Add (enumTLO.var_device_specific_status_2,             "Device-Specific Status 2|de|Gerätespezifischer Status 2|fr|Etat spécifique à l'appareil 2|es|Estado específico de equipo 2|it|Stato specifico del dispositivo 2");
			Add (enumTLO.var_device_specific_status_3,             "Device-Specific Status 3|de|Gerätespezifischer Status 3|fr|Etat spécifique à l'appareil 3|es|Estado específico de equipo 3|it|Stato specifico del dispositivo 3");
			Add (enumTLO.var_device_specific_status_4,             "Device-Specific Status 4|de|Gerätespezifischer Status 4|fr|Etat spécifique à l'appareil 4|es|Estado específico de equipo 4|it|Stato specifico del dispositivo 4");
			Add (enumTLO.var_device_specific_status_5,             "Device-Specific Status 5|de|Gerätespezifischer Status 5|fr|Etat spécifique à l'appareil 5|es|Estado específico de equipo 5|it|Stato specifico del dispositivo 5");
			// Highest alarm, extended status, operating mode, then standardized status 0 and 1.
			// Analog channel saturated sits between standardized status 1 and 2, so the order here
			// does not follow the numbering.
			Add (enumTLO.var_actual_highest_alarm,					  "Actual Highest Alarm|de|Derzeitig höchster Alarm|fr|Alarme supérieure actuelle|es|Alarma de límite superior|it|Massimo allarme attuale");
			Add (enumTLO.var_extended_device_status,             "Extended Device Status|de|Allgemeiner Gerätestatus|fr|Etat d'appareil étendu|es|Estado ampliado del equipo|it|Stato esteso del dispositivo");
			Add (enumTLO.var_device_operating_mode,                "Device Operating Mode|de|Betriebsmodus des Gerätes|fr|Mode de fonctionnement de l'appareil|es|Modo operativo del equipo|it|Modalità operativa del dispositivo");
			Add (enumTLO.var_standardized_status_0,                "Standardized Status 0|de|Standardisierter Status 0|fr|Etat standardisé 0|es|Estado de estandarización 0|it|Stato standardizzato 0");
			Add (enumTLO.var_standardized_status_1,                "Standardized Status 1|de|Standardisierter Status 1|fr|Etat standardisé 1|es|Estado de estandarización 1|it|Stato standardizzato 1");
			Add (enumTLO.var_analog_channel_saturated,             "Analog Channel Saturated|de|Analogkanal über Bereichsendwert|fr|Canal analogique saturé|es|Canal analógico saturado|it|Canale analogico saturato");
			Add (enumTLO.var_standardized_status_2,                "Standardized Status 2|de|Standardisierter Status 2|fr|Etat standardisé 2|es|Estado de estandarización 2|it|Stato standardizzato 2");
			Add (enumTLO.var_standardized_status_3,                "Standardized Status 3|de|Standardisierter Status 3|fr|Etat standardisé 3|es|Estado de estandarización 3|it|Stato standardizzato 3");
			// Date and time of the real-time clock as two captions. The Spanish parts shorten them
			// to Fecha real and Hora real.
			Add (enumTLO.var_real_time_clock_date,                 "Real Time Clock Date|de|Datum Echtzeituhr|fr|Date horloge temps réel|es|Fecha real|it|Orologio in tempo reale della data");
			Add (enumTLO.var_real_time_clock_time,                 "Real Time Clock Time|de|Uhrzeit Echtzeituhr|fr|Heure horloge temps réel|es|Hora real|it|Orologio in tempo reale dell'ora");

			// HART is identical in all parts. The two diagnosis power-supply menus follow, and the
			// second repeats menu_param_power_supply.
			Add (enumTLO.menu_HART,                 "HART|de|HART|fr|HART|es|HART|it|HART");
			Add (enumTLO.menu_diag_power_supply_battery,                 "Battery|de|Batterie|fr|Pile|es|Batería|it|Batteria");
			Add (enumTLO.menu_diag_power_supply,                 "Power Supply|de|Spannungsversorgung|fr|Alimentation électrique|es|Fuente de alimentación|it|Alimentazione");

			// Three message counters. German and Italian give a description with the code in
			// parentheses, such as Anzahl Transaktionen (STX). English and French keep the code as
			// the main word.
			Add (enumTLO.var_stx_count,                                          "STX Count|de|Anzahl Transaktionen (STX)|fr|Compteur STX|es|Recuento de transacciones (STX)|it|Numero di transazioni (STX)");
			Add (enumTLO.var_ack_count,                                          "ACK Count|de|Anzahl Rückmeldungen (ACK)|fr|Compteur ACK|es|Recuento de acuses de recibo (ACK)|it|Numero di riscontri (ACK)");
			Add (enumTLO.var_back_count,                                          "BACK Count|de|Anzahl Burst-Nachrichten (BACK)|fr|Compteur RETOUR|es|Cuenta atrás|it|Numero di informazioni burst (BACK)");

			// Device and Devices menu captions in singular and plural, followed by response
			// preambles and the final assembly number.
			Add (enumTLO.menu_diagnosis_device,							"Device|de|Gerät|fr|Appareil|es|Equipo|it|Dispositivo");
			Add (enumTLO.menu_diagnosis_devices,						"Devices|de|Geräte|fr|Appareils|es|Equipos|it|Dispositivi");
			Add (enumTLO.var_response_preambles,						"Number of Response Preambles|de|Anzahl Antwortpräambeln|fr|Nombre de préambules de réponse|es|Número de preámbulos de respuesta|it|Numero dei preamboli di risposta");
			Add (enumTLO.var_final_assembly_number,					"Final Assembly Number|de|Nummer der Messstelle|fr|Nombre de modules finals|es|Número definitivo de grupos|it|Numero del punto di misura");

			// Captions for a firmware-update source: a URL, a user and a password. Only the
			// captions are set here; no value is stored.
			Add (enumTLO.var_firmware_update_file_ftp_url,                   "Firmware Update File FTP-URL|de|FTP-URL für Firmware-Aktualisierungsdatei|fr|Fichier de mise à jour firmware FTP-URL|es|Archivo FTP-URL para la actualización del firmware|it|File FTP-URL per l'aggiornamento firmware");
			Add (enumTLO.var_firmware_update_ftp_user,                   "FTP User|de|FTP-Benutzer|fr|Utilisateur FTP|es|Usuario de FTP|it|Utente FTP");
			Add (enumTLO.var_firmware_update_ftp_pwd,                   "FTP Password|de|FTP-Passwort|fr|Mot de passe FTP|es|Contraseña de FTP|it|Password FTP");

			// Action captions for the min/max temperature reset, self test, firmware update and
			// device reset. method_reset reads Device Reset, while root_menu_online_reset reads
			// Reset.
			Add (enumTLO.method_reset_temp_min_max,              "Reset Temp Min/Max|de|Min/Max-Temperatur zurücksetzen|fr|Réinitialisation temp min/max|es|Reiniciar temperaturas mín/máx|it|Reimposta temperatura max/min");
			Add (enumTLO.method_perform_self_test,                                "Perform Self-Test|de|Selbsttest durchführen|fr|Exécuter l'auto-test|es|Ejecutar test de autocomprobación|it|Esegui autodiagnosi");
			Add (enumTLO.method_update_firmware,                      "Update Firmware|de|Firmware aktualisieren|fr|Mise à jour du firmware|es|Actualizar firmware|it|Aggiorna firmware");
			Add (enumTLO.method_reset,                                    "Device Reset|de|Gerät zurücksetzen|fr|Réinitialisation appareil|es|Reiniciar equipo|it|Reimposta dispositivo");
			// en_standard_150_device_status_ holds texts for 0 to 3.
			Add (enumTLO.var_timestamp_of_status,                "Timestamp of Status|de|Zeitstempel Status|fr|Horodatage de l'état|es|Marca temporal de estado|it|Marcatura oraria dello stato");
			Add (enumTLO.var_standard_150_device_status,           "Status|de|Status|fr|Etat|es|Estado|it|Stato");

			// Unit code texts, each with its number as the third argument. Numbers run 0 to 155
			// without gaps, then 160 to 190, 235 to 241 and 250 to 253. So 156 to 159, 191 to 234
			// and 242 to 249 have no entry in this group. Number 0 reads Invalid Value.
			Add (enumTLO.en_unit_code_Invalid_Value,									"Invalid Value|de|Ungültiger Wert|fr|Valeur incorrecte|es|Valor no válido|it|Valore non valido", 0);
			Add (enumTLO.en_unit_code_inH2O,              "inH2O|de|inH2O|fr|inH2O|es|Columna de agua (inH2O)|it|inH2O", 1);
			Add (enumTLO.en_unit_code_inHg,              "inHg|de|inHg|fr|inHg|es|Columna de mercurio (inHg)|it|inHg", 2);
			Add (enumTLO.en_unit_code_ftH2O,              "ftH2O|de|ftH2O|fr|ftH2O|es|Columna de agua (ftH2O)|it|ftH2O", 3);
			Add (enumTLO.en_unit_code_mmH2O,              "mmH2O|de|mmH2O|fr|mmH2O|es|Columna de agua (mmH2O)|it|mmH2O", 4);
			Add (enumTLO.en_unit_code_mmHg,              "mmHg|de|mmHg|fr|mmHg|es|Columna de mercurio (mmHg)|it|mmHg", 5);
			Add (enumTLO.en_unit_code_psi,              "psi|de|psi|fr|psi|es|psi|it|psi", 6);
			Add (enumTLO.en_unit_code_bar,              "bar|de|bar|fr|bar|es|bar|it|bar", 7);
			Add (enumTLO.en_unit_code_mbar,              "mbar|de|mbar|fr|mbar|es|mbar|it|mbar", 8);
			// Square centimetre is Sqcm in four parts and cm2 in Spanish. The Spanish parts write
			// powers as digits throughout this group, for example ft3, m3 and yd3, while German,
			// French and Italian often use ³.
			Add (enumTLO.en_unit_code_g_Sqcm,              "g/Sqcm|de|g/Sqcm|fr|g/Sqcm|es|g/cm2|it|g/Sqcm", 9);
			Add (enumTLO.en_unit_code_kg_Sqcm,              "kg/Sqcm|de|kg/Sqcm|fr|kg/Sqcm|es|kg/cm2|it|kg/Sqcm", 10);
			Add (enumTLO.en_unit_code_Pa,              "Pa|de|Pa|fr|Pa|es|Pa|it|Pa", 11);
			Add (enumTLO.en_unit_code_kPa,              "kPa|de|kPa|fr|kPa|es|kPa|it|kPa", 12);
			Add (enumTLO.en_unit_code_torr,              "torr|de|torr|fr|torr|es|torr|it|torr", 13);
			Add (enumTLO.en_unit_code_atm,              "atm|de|atm|fr|atm|es|atm|it|atm", 14);
			Add (enumTLO.en_unit_code_Cuft_min,              "Cuft/min|de|Cuft/min|fr|Cuft/min|es|ft3/min|it|Cuft/min", 15);
			Add (enumTLO.en_unit_code_gal_min,              "gal/min|de|gal/min|fr|gal/min|es|gal/min|it|gal/min", 16);
			// Litre appears as L in the untagged part and l in German and Spanish. Within one
			// entry the case can therefore differ by language, as in L/min and l/min.
			Add (enumTLO.en_unit_code_L_min,              "L/min|de|l/min|fr|L/min|es|l/min|it|l/min", 17);
			Add (enumTLO.en_unit_code_Impgal_min,              "Impgal/min|de|Impgal/min|fr|Impgal/min|es|Impgal/min|it|Impgal/min", 18);
			// Cubic metre is Cum in the untagged part and m³ or m3 in the translations. So Cum/h
			// (19) shows as m³/h in German, French and Italian and as m3/h in Spanish.
			Add (enumTLO.en_unit_code_Cum_h,              "Cum/h|de|m³/h|fr|m³/h|es|m3/h|it|m³/h", 19);
			Add (enumTLO.en_unit_code_ft_s,              "ft/s|de|ft/s|fr|ft/s|es|pies/s|it|ft/s", 20);
			Add (enumTLO.en_unit_code_m_s,              "m/s|de|m/s|fr|m/s|es|m/s|it|m/s", 21);
			Add (enumTLO.en_unit_code_gal_s,              "gal/s|de|gal/s|fr|gal/s|es|gal/s|it|gal/s", 22);
			Add (enumTLO.en_unit_code_MMgal_d,              "MMgal/d|de|MMgal/d|fr|MMgal/d|es|MMgal/d|it|MMgal/d", 23);
			Add (enumTLO.en_unit_code_L_s,              "L/s|de|l/s|fr|L/s|es|l/s|it|L/s", 24);
			Add (enumTLO.en_unit_code_ML_d,              "ML/d|de|ML/d|fr|ML/d|es|Ml/d|it|ML/d", 25);
			Add (enumTLO.en_unit_code_Cuft_s,              "Cuft/s|de|Cuft/s|fr|Cuft/s|es|ft3/s|it|Cuft/s", 26);
			Add (enumTLO.en_unit_code_Cuft_d,              "Cuft/d|de|Cuft/d|fr|Cuft/d|es|ft3/d|it|Cuft/d", 27);
			Add (enumTLO.en_unit_code_Cum_s,              "Cum/s|de|m³/s|fr|m³/s|es|m3/s|it|m³/s", 28);
			Add (enumTLO.en_unit_code_Cum_d,              "Cum/d|de|m³/d|fr|m³/d|es|m3/d|it|m³/d", 29);
			Add (enumTLO.en_unit_code_Impgal_h,              "Impgal/h|de|Impgal/h|fr|Impgal/h|es|Impgal/h|it|Impgal/h", 30);
			Add (enumTLO.en_unit_code_Impgal_d,              "Impgal/d|de|Impgal/d|fr|Impgal/d|es|Impgal/d|it|Impgal/d", 31);
			// Temperature units 32 to 34 use the degree sign in every part, and 35 spells out
			// Kelvin. Any edit of this file must keep the encoding that carries °.
			Add (enumTLO.en_unit_code_degree_C,              "°C|de|°C|fr|°C|es|°C|it|°C", 32);
			Add (enumTLO.en_unit_code_degree_F,              "°F|de|°F|fr|°F|es|°F|it|°F", 33);
			Add (enumTLO.en_unit_code_degree_R,              "°R|de|°R|fr|°R|es|°R|it|°R", 34);
			Add (enumTLO.en_unit_code_Kelvin,              "Kelvin|de|Kelvin|fr|Kelvin|es|Kelvin|it|Kelvin", 35);
			Add (enumTLO.en_unit_code_mV,              "mV|de|mV|fr|mV|es|mV|it|mV", 36);
			Add (enumTLO.en_unit_code_ohm,              "ohm|de|Ohm|fr|ohm|es|ohm|it|ohm", 37);
			Add (enumTLO.en_unit_code_Hz,              "Hz|de|Hz|fr|Hz|es|Hz|it|Hz", 38);
			Add (enumTLO.en_unit_code_mA,              "mA|de|mA|fr|mA|es|mA|it|mA", 39);
			Add (enumTLO.en_unit_code_gal,              "gal|de|gal|fr|gal|es|gal|it|gal", 40);
			Add (enumTLO.en_unit_code_L,              "L|de|l|fr|L|es|l|it|L", 41);
			Add (enumTLO.en_unit_code_Impgal,              "Impgal|de|Impgal|fr|Impgal|es|Impgal|it|Impgal", 42);
			Add (enumTLO.en_unit_code_Cum,              "Cum|de|m³|fr|m³|es|m3|it|m³", 43);
			// Spanish turns some imperial symbols into words, such as pies for ft, pulgadas for in
			// and libras for lb. The number stays the same.
			Add (enumTLO.en_unit_code_ft,              "ft|de|ft|fr|ft|es|pies|it|ft", 44);
			Add (enumTLO.en_unit_code_m,              "m|de|m|fr|m|es|m|it|m", 45);
			Add (enumTLO.en_unit_code_bbl,              "bbl|de|bbl|fr|bbl|es|bbl|it|bbl", 46);
			Add (enumTLO.en_unit_code_in,              "in|de|in|fr|in|es|pulgadas|it|in", 47);
			Add (enumTLO.en_unit_code_cm,              "cm|de|cm|fr|cm|es|cm|it|cm", 48);
			Add (enumTLO.en_unit_code_mm,              "mm|de|mm|fr|mm|es|mm|it|mm", 49);
			Add (enumTLO.en_unit_code_min,              "min|de|min|fr|min|es|min|it|min", 50);
			Add (enumTLO.en_unit_code_s,              "s|de|s|fr|s|es|s|it|s", 51);
			Add (enumTLO.en_unit_code_h,              "h|de|h|fr|h|es|h|it|h", 52);
			Add (enumTLO.en_unit_code_d,              "d|de|d|fr|d|es|d|it|d", 53);
			Add (enumTLO.en_unit_code_cSt,              "cSt|de|cSt|fr|cSt|es|cSt|it|cSt", 54);
			Add (enumTLO.en_unit_code_cP,              "cP|de|cP|fr|cP|es|cP|it|cP", 55);
			Add (enumTLO.en_unit_code_uMho,              "uMho|de|uMho|fr|uMho|es|uMho|it|uMho", 56);
			// % (57) and V (58) are single-character texts. Each still carries all five parts and
			// splits into nine fields.
			Add (enumTLO.en_unit_code_percent,              "%|de|%|fr|%|es|%|it|%", 57);
			Add (enumTLO.en_unit_code_V,              "V|de|V|fr|V|es|V|it|V", 58);
			Add (enumTLO.en_unit_code_pH,              "pH|de|pH|fr|pH|es|pH|it|pH", 59);
			Add (enumTLO.en_unit_code_g,              "g|de|g|fr|g|es|g|it|g", 60);
			Add (enumTLO.en_unit_code_kg,              "kg|de|kg|fr|kg|es|kg|it|kg", 61);
			Add (enumTLO.en_unit_code_MetTon,              "MetTon|de|MetTon|fr|MetTon|es|MetTon|it|MetTon", 62);
			Add (enumTLO.en_unit_code_lb,              "lb|de|lb|fr|lb|es|libras|it|lb", 63);
			Add (enumTLO.en_unit_code_STon,              "STon|de|STon|fr|STon|es|STon|it|STon", 64);
			Add (enumTLO.en_unit_code_LTon,              "LTon|de|LTon|fr|LTon|es|LTon|it|LTon", 65);
			Add (enumTLO.en_unit_code_mS_cm,              "mS/cm|de|mS/cm|fr|mS/cm|es|mS/cm|it|mS/cm", 66);
			Add (enumTLO.en_unit_code_uS_cm,              "uS/cm|de|uS/cm|fr|uS/cm|es|uS/cm|it|uS/cm", 67);
			// Spelled-out units get translated, for example newton meter becomes Newton-Meter in
			// German and metro newton in Italian. Symbols such as kg/s stay unchanged.
			Add (enumTLO.en_unit_code_newton,              "newton|de|Newton|fr|newton|es|newton|it|newton", 68);
			Add (enumTLO.en_unit_code_newton_meter,              "newton meter|de|Newton-Meter|fr|newton-mètre|es|newton metro|it|metro newton", 69);
			Add (enumTLO.en_unit_code_g_s,              "g/s|de|g/s|fr|g/s|es|g/s|it|g/s", 70);
			Add (enumTLO.en_unit_code_g_min,              "g/min|de|g/min|fr|g/min|es|g/min|it|g/min", 71);
			Add (enumTLO.en_unit_code_g_h,              "g/h|de|g/h|fr|g/h|es|g/h|it|g/h", 72);
			Add (enumTLO.en_unit_code_kg_s,              "kg/s|de|kg/s|fr|kg/s|es|kg/s|it|kg/s", 73);
			Add (enumTLO.en_unit_code_kg_min,              "kg/min|de|kg/min|fr|kg/min|es|kg/min|it|kg/min", 74);
			Add (enumTLO.en_unit_code_kg_h,              "kg/h|de|kg/h|fr|kg/h|es|kg/h|it|kg/h", 75);
			Add (enumTLO.en_unit_code_kg_d,              "kg/d|de|kg/d|fr|kg/d|es|kg/d|it|kg/d", 76);
			Add (enumTLO.en_unit_code_MetTon_min,              "MetTon/min|de|MetTon/min|fr|MetTon/min|es|MetTon/min|it|MetTon/min", 77);
			Add (enumTLO.en_unit_code_MetTon_h,              "MetTon/h|de|MetTon/h|fr|MetTon/h|es|MetTon/h|it|MetTon/h", 78);
			Add (enumTLO.en_unit_code_MetTon_d,              "MetTon/d|de|MetTon/d|fr|MetTon/d|es|MetTon/d|it|MetTon/d", 79);
			Add (enumTLO.en_unit_code_lb_s,              "lb/s|de|lb/s|fr|lb/s|es|lb/s|it|lb/s", 80);
			Add (enumTLO.en_unit_code_lb_min,              "lb/min|de|lb/min|fr|lb/min|es|lb/min|it|lb/min", 81);
			Add (enumTLO.en_unit_code_lb_h,              "lb/h|de|lb/h|fr|lb/h|es|lb/h|it|lb/h", 82);
			Add (enumTLO.en_unit_code_lb_d,              "lb/d|de|lb/d|fr|lb/d|es|lb/d|it|lb/d", 83);
			Add (enumTLO.en_unit_code_STon_min,              "STon/min|de|STon/min|fr|STon/min|es|STon/min|it|STon/min", 84);
			Add (enumTLO.en_unit_code_STon_h,              "STon/h|de|STon/h|fr|STon/h|es|STon/h|it|STon/h", 85);
			Add (enumTLO.en_unit_code_STon_d,              "STon/d|de|STon/d|fr|STon/d|es|St/d|it|STon/d", 86);
			Add (enumTLO.en_unit_code_LTon_h,              "LTon/h|de|LTon/h|fr|LTon/h|es|LTon/h|it|LTon/h", 87);
			Add (enumTLO.en_unit_code_LTon_d,              "LTon/d|de|LTon/d|fr|LTon/d|es|LTon/d|it|LTon/d", 88);
			// From 89 to 104 the texts are mostly density, gravity and concentration scales.
			// Spanish writes g/cm3 where German and Italian write g/cm³.
			Add (enumTLO.en_unit_code_datherm,              "datherm|de|datherm|fr|datherm|es|datherm|it|datherm", 89);
			Add (enumTLO.en_unit_code_SGU,              "SGU|de|SGU|fr|SGU|es|SGU|it|SGU", 90);
			Add (enumTLO.en_unit_code_g_Cucm,              "g/Cucm|de|g/cm³|fr|g/Cucm|es|g/cm3|it|g/cm³", 91);
			Add (enumTLO.en_unit_code_kg_Cum,              "kg/Cum|de|kg/m³|fr|kg/m³|es|kg/m3|it|kg/m³", 92);
			Add (enumTLO.en_unit_code_lb_gal,              "lb/gal|de|lb/gal|fr|lb/gal|es|lb/gal|it|lb/gal", 93);
			Add (enumTLO.en_unit_code_lb_Cuft,              "lb/Cuft|de|lb/Cuft|fr|lb/Cuft|es|lb/ft3|it|lb/Cuft", 94);
			Add (enumTLO.en_unit_code_g_mL,              "g/mL|de|g/ml|fr|g/mL|es|g/mL|it|g/ml", 95);
			Add (enumTLO.en_unit_code_kg_L,              "kg/L|de|kg/l|fr|kg/L|es|kg/L|it|kg/L", 96);
			Add (enumTLO.en_unit_code_g_L,              "g/L|de|g/l|fr|g/L|es|g/L|it|g/L", 97);
			Add (enumTLO.en_unit_code_lb_Cuin,              "lb/Cuin|de|lb/Cuin|fr|lb/Cuin|es|lb/pulg.3|it|lb/Cuin", 98);
			Add (enumTLO.en_unit_code_STon_Cuyd,              "STon/Cuyd|de|STon/Cuyd|fr|STon/Cuyd|es|STon/yd3|it|STon/Cuyd", 99);
			// The degree-based scales at 100 to 104 and 107 keep the same text in all five parts.
			Add (enumTLO.en_unit_code_degree_Twad,              "°Twad|de|°Twad|fr|°Twad|es|°Twad|it|°Twad", 100);
			Add (enumTLO.en_unit_code_degree_Brix,              "°Brix|de|°Brix|fr|°Brix|es|°Brix|it|°Brix", 101);
			Add (enumTLO.en_unit_code_degree_Baum_hv,              "°Baum hv|de|°Baum hv|fr|°Baum hv|es|°Baum hv|it|°Baum hv", 102);
			Add (enumTLO.en_unit_code_degree_Baum_lt,              "°Baum lt|de|°Baum lt|fr|°Baum lt|es|°Baum lt|it|°Baum lt", 103);
			Add (enumTLO.en_unit_code_degree_API,              "°API|de|°API|fr|°API|es|°API|it|°API", 104);
			// % sol-wt and % sol-vol keep the English abbreviation except in Italian, which
			// translates them as nominal value and nominal volume.
			Add (enumTLO.en_unit_code_percent_sol_wt,              "% sol-wt|de|% sol-wt|fr|% sol-wt|es|% sol-wt|it|% valore nominale", 105);
			Add (enumTLO.en_unit_code_percent_sol_vol,              "% sol-vol|de|% sol-vol|fr|% sol-vol|es|% sol-vol|it|% volume nominale", 106);
			Add (enumTLO.en_unit_code_degree_Ball,              "°Ball|de|°Ball|fr|°Ball|es|°Ball|it|°Ball", 107);
			Add (enumTLO.en_unit_code_proof_vol,              "proof/vol|de|proof/vol|fr|proof/vol|es|muestra/vol|it|prova/vol", 108);
			Add (enumTLO.en_unit_code_proof_mass,              "proof/mass|de|proof/mass|fr|proof/mass|es|muestra/mass|it|prova/massa", 109);
			Add (enumTLO.en_unit_code_bush,              "bush|de|bush|fr|bush|es|bush|it|bush", 110);
			Add (enumTLO.en_unit_code_Cuyd,              "Cuyd|de|Cuyd|fr|Cuyd|es|yd3|it|Cuyd", 111);
			Add (enumTLO.en_unit_code_Cuft,              "Cuft|de|Cuft|fr|Cuft|es|ft3|it|Cuft", 112);
			Add (enumTLO.en_unit_code_Cuin,              "Cuin|de|Cuin|fr|Cuin|es|pulgadas3|it|Cuin", 113);
			// From 114 several units are written as phrases rather than symbols, and each language
			// translates the phrase. The number remains the key to the unit.
			Add (enumTLO.en_unit_code_inches_per_second,              "inches per second|de|Zoll pro Sekunde|fr|pouces par seconde|es|pulgadas por segundo|it|pollici/secondo", 114);
			Add (enumTLO.en_unit_code_inches_per_minute,              "inches per minute|de|Zoll pro Minute|fr|pouces par minute|es|pulgadas por minuto|it|pollici/minuto", 115);
			Add (enumTLO.en_unit_code_feet_per_minute,              "feet per minute|de|Fuß pro Minute|fr|pieds par minute|es|pies por minuto|it|piedi/minuto", 116);
			Add (enumTLO.en_unit_code_degree_per_s,              "°/s|de|°/s|fr|°/s|es|°/s|it|°/s", 117);
			Add (enumTLO.en_unit_code_revolutions_per_second,              "revolutions per second|de|Umdrehungen pro Sekunde|fr|tours par seconde|es|revoluciones por segundo|it|giri/secondo", 118);
			Add (enumTLO.en_unit_code_revolutions_per_minute,              "revolutions per minute|de|Umdrehungen pro Minute|fr|tours par minute|es|revoluciones por minuto|it|giri/minuto", 119);
			Add (enumTLO.en_unit_code_m_h,              "m/h|de|m/h|fr|m/h|es|m/h|it|m/h", 120);
			// Normal and standard volumes: Nml and Std prefixes. NmlCum/h (121) and NmlL/h (122)
			// come before the standard cubic feet per minute at 123.
			Add (enumTLO.en_unit_code_NmlCum_h,              "NmlCum/h|de|Nmlm³/h|fr|Nmlm³/h|es|Nmlm3/h|it|Nmlm³/h", 121);
			Add (enumTLO.en_unit_code_NmlL_h,              "NmlL/h|de|NmlL/h|fr|NmlL/h|es|NmlL/h|it|NmlL/h", 122);
			Add (enumTLO.en_unit_code_StdCuft_min,              "StdCuft/min|de|StdCuft/min|fr|StdCuft/min|es|Stdft3/min|it|StdCuft/min", 123);
			Add (enumTLO.en_unit_code_bbl_liq_,              "bbl(liq)|de|bbl(liq)|fr|bbl(liq)|es|bbl(liq)|it|bbl(liq)", 124);
			Add (enumTLO.en_unit_code_ounce,              "ounce|de|Unze|fr|once|es|onzas|it|once", 125);
			Add (enumTLO.en_unit_code_ft_lbf,              "ft lbf|de|ft lbf|fr|ft lbf|es|ft lbf|it|ft lbf", 126);
			Add (enumTLO.en_unit_code_kW,              "kW|de|kW|fr|kW|es|kW|it|kW", 127);
			Add (enumTLO.en_unit_code_kWh,              "kWh|de|kWh|fr|kWh|es|kWh|it|kWh", 128);
			Add (enumTLO.en_unit_code_hp,              "hp|de|hp|fr|hp|es|hp|it|hp", 129);
			Add (enumTLO.en_unit_code_Cuft_h,              "Cuft/h|de|Cuft/h|fr|Cuft/h|es|ft3/h|it|Cuft/h", 130);
			Add (enumTLO.en_unit_code_Cum_min,              "Cum/min|de|m³/min|fr|m³/min|es|m3/min|it|m³/min", 131);
			Add (enumTLO.en_unit_code_bbl_s,              "bbl/s|de|bbl/s|fr|bbl/s|es|bbl/s|it|bbl/s", 132);
			Add (enumTLO.en_unit_code_bbl_min,              "bbl/min|de|bbl/min|fr|bbl/min|es|bbl/min|it|bbl/min", 133);
			Add (enumTLO.en_unit_code_bbl_h,              "bbl/h|de|bbl/h|fr|bbl/h|es|bbl/h|it|bbl/h", 134);
			Add (enumTLO.en_unit_code_bbl_d,              "bbl/d|de|bbl/d|fr|bbl/d|es|bbl/d|it|bbl/d", 135);
			Add (enumTLO.en_unit_code_gal_h,              "gal/h|de|gal/h|fr|gal/h|es|gal/h|it|gal/h", 136);
			Add (enumTLO.en_unit_code_Impgal_s,              "Impgal/s|de|Impgal/s|fr|Impgal/s|es|Impgal/s|it|Impgal/s", 137);
			Add (enumTLO.en_unit_code_L_h,              "L/h|de|l/h|fr|L/h|es|L/h|it|l/h", 138);
			Add (enumTLO.en_unit_code_ppm,              "ppm|de|ppm|fr|ppm|es|ppm|it|ppm", 139);
			Add (enumTLO.en_unit_code_Mcal_h,              "Mcal/h|de|Mcal/h|fr|Mcal/h|es|Mcal/h|it|Mcal/h", 140);
			Add (enumTLO.en_unit_code_MJ_h,              "MJ/h|de|MJ/h|fr|MJ/h|es|MJ/h|it|MJ/h", 141);
			Add (enumTLO.en_unit_code_Btu_h,              "Btu/h|de|Btu/h|fr|Btu/h|es|Btu/h|it|Btu/h", 142);
			// degrees (143) and radian (144) are spelled out and translated, unlike °/s at 117,
			// which keeps the symbol.
			Add (enumTLO.en_unit_code_degrees,              "degrees|de|Grad|fr|degrés|es|grados|it|gradi", 143);
			Add (enumTLO.en_unit_code_radian,              "radian|de|Radiant|fr|radian|es|radianes|it|radiante", 144);
			Add (enumTLO.en_unit_code_inches_of_water_at_60_degree_F,              "inches of water at 60 °F|de|In Wasser bei 60 °F|fr|pouce d'eau à 60 °F|es|pulgadas de agua a 60°F|it|pollici di acqua a 60 °F", 145);
			Add (enumTLO.en_unit_code_micrograms_per_liter,              "micrograms per liter|de|Mikrogramm/Liter|fr|microgrammes par litre|es|microgramos por litro|it|microgrammi/litro", 146);
			Add (enumTLO.en_unit_code_micrograms_per_cubic_meter,              "micrograms per cubic meter|de|Mikrogramm/m³|fr|microgramme par mètre cube|es|microgramos por metro cúbico|it|microgrammi/metro cubo", 147);
			Add (enumTLO.en_unit_code_percent_consistency,              "percent consistency|de|Prozent Stoffdichte|fr|pourcentage cohérence|es|porcentaje de consistencia|it|% densità", 148);
			Add (enumTLO.en_unit_code_volume_percent,              "volume percent|de|Volumenprozent|fr|pourcentage de volume|es|percentaje en volumen|it|% volume", 149);
			Add (enumTLO.en_unit_code_percent_Stm_Qual,              "% Stm Qual|de|% Stm Qual|fr|% Stm Qual|es|% Stm Qual|it|% Stm Qual", 150);
			// Feet and sixteenths of an inch as one code. Spanish writes it as pies16 pulgadas,
			// while the others keep ft.in16.
			Add (enumTLO.en_unit_code_ft_in16,              "ft.in16|de|ft.in16|fr|ft.in16|es|pies16 pulgadas|it|ft.in16", 151);
			Add (enumTLO.en_unit_code_Cuft_lb,              "Cuft/lb|de|Cuft/lb|fr|Cuft/lb|es|ft3/lb|it|Cuft/lb", 152);
			Add (enumTLO.en_unit_code_pF,              "pF|de|pF|fr|pF|es|pF|it|pF", 153);
			Add (enumTLO.en_unit_code_mililiters_per_liter,              "mililiters per liter|de|Milliliter/Liter|fr|mililitres par litre|es|mililitros por litro|it|millilitri/litro", 154);
			Add (enumTLO.en_unit_code_microliters_per_liter,              "microliters per liter|de|Mikroliter/Liter|fr|microlitres par litre|es|microlitros por litro|it|microlitri/litro", 155);
			// The numbers jump from 155 to 160, so % plato is 160 and hPa is 161.
			Add (enumTLO.en_unit_code_percent_plato,              "% plato|de|% Plato|fr|% plato|es|% plato|it|% plato", 160);
			Add (enumTLO.en_unit_code_hPa,              "hPa|de|hPa|fr|hPa|es|hPa|it|hPa", 161);
			Add (enumTLO.en_unit_code_Mcal,              "Mcal|de|Mcal|fr|Mcal|es|Mcal|it|Mcal", 162);
			Add (enumTLO.en_unit_code_kO,              "kO|de|kO|fr|kO|es|kO|it|kO", 163);
			Add (enumTLO.en_unit_code_MJ,              "MJ|de|MJ|fr|MJ|es|MJ|it|MJ", 164);
			Add (enumTLO.en_unit_code_Btu,              "Btu|de|Btu|fr|Btu|es|Btu|it|Btu", 165);
			Add (enumTLO.en_unit_code_NmlCum,              "NmlCum|de|Nmlm³|fr|Nmlm³|es|Nmlm3|it|Nmlm³", 166);
			Add (enumTLO.en_unit_code_NmlL,              "NmlL|de|NmlL|fr|NmlL|es|NmlL|it|NmlL", 167);
			Add (enumTLO.en_unit_code_StdCuft,              "StdCuft|de|StdCuft|fr|StdCuft|es|Stdft3|it|StdCuft", 168);
			// 169 is parts per billion, and 170 to 173 are beer barrels per second, minute, hour
			// and day in that order.
			Add (enumTLO.en_unit_code_parts_per_billion,              "parts per billion|de|Teile pro Milliarde|fr|parts par milliard|es|partes por mil millones|it|parti per miliardo", 169);
			Add (enumTLO.en_unit_code_beer_barrels_per_second,              "beer barrels per second|de|Bier Barrels/s|fr|barils de bière par seconde|es|barriles de cerveza por segundo|it|barili di birra/secondo", 170);
			Add (enumTLO.en_unit_code_beer_barrels_per_minute,              "beer barrels per minute|de|Bier Barrels/min|fr|barils de bière par minute|es|barriles de cerveza por minuto|it|barili di birra/minuto", 171);
			Add (enumTLO.en_unit_code_beer_barrels_per_hour,              "beer barrels per hour|de|Bier Barrels/h|fr|barils de bière par heure|es|barriles de cerveza por hora|it|barili di birra/ora", 172);
			Add (enumTLO.en_unit_code_beer_barrels_per_day,              "beer barrels per day|de|Bier Barrels/Tag|fr|barils de bière par jour|es|barriles de cerveza por día|it|barili di birra/giorno", 173);
			// 174 to 190 are normal and standard flows. The normal litre (174–176) and normal
			// cubic metre (181–183) runs cover day, minute and second only, because their per-hour
			// forms already exist as 122 NmlL/h and 121 NmlCum/h.
			Add (enumTLO.en_unit_code_normal_liter_per_day,              "normal liter per day|de|Normliter/Tag|fr|litre normal par jour|es|litro normal por día|it|normal litro/giorno", 174);
			Add (enumTLO.en_unit_code_normal_liter_per_minute,              "normal liter per minute|de|Normliter/Minute|fr|litre normal par minute|es|litro normal por minuto|it|normal litro/minuto", 175);
			Add (enumTLO.en_unit_code_normal_liter_per_second,              "normal liter per second|de|Normliter/Sekunde|fr|litre normal par seconde|es|litro normal por segundo|it|normal litro/secondo", 176);
			Add (enumTLO.en_unit_code_standard_liter_per_day,              "standard liter per day|de|Standardliter/Tag|fr|litre étalon par jour|es|litro estándar por día|it|litro standard/giorno", 177);
			Add (enumTLO.en_unit_code_standard_liter_per_hour,              "standard liter per hour|de|Standardliter/h|fr|litre étalon par heure|es|litro estándar por hora|it|litro standard/ora", 178);
			Add (enumTLO.en_unit_code_standard_liter_per_minute,              "standard liter per minute|de|Standardliter/min|fr|litre étalon par minute|es|litro estándar por minuto|it|litro standard/minuto", 179);
			Add (enumTLO.en_unit_code_standard_liter_per_second,              "standard liter per second|de|Standardliter/s|fr|litre étalon par seconde|es|litro estándar por segundo|it|litro standard/secondo", 180);
			Add (enumTLO.en_unit_code_normal_cubic_meter_per_day,              "normal cubic meter per day|de|Normkubikmeter/Tag|fr|mètre cube normal par jour|es|metro cúbico normal por día|it|normal metro cubo/giorno", 181);
			Add (enumTLO.en_unit_code_normal_cubic_meter_per_minute,              "normal cubic meter per minute|de|Normkubikmeter/min|fr|mètre cube normal par minute|es|metro cúbico normal por minuto|it|normal metro cubo/minuto", 182);
			Add (enumTLO.en_unit_code_normal_cubic_meter_per_second,              "normal cubic meter per second|de|Normkubikmeter/s|fr|mètre cube normal par seconde|es|metro cúbico normal por segundo|it|normal metro cubo/secondo", 183);
			// Standard cubic feet at 184 to 186 cover day, hour and second. Per minute is 123
			// StdCuft/min.
			Add (enumTLO.en_unit_code_standard_cubic_feet_per_day,              "standard cubic feet per day|de|Standardkubikfuß/Tag|fr|pieds cubes standard par jour|es|pie cúbico estándar por día|it|piede cubo standard/giorno", 184);
			Add (enumTLO.en_unit_code_standard_cubic_feet_per_hour,              "standard cubic feet per hour|de|Standardkubikfuß/h|fr|pieds cubes standard par heure|es|pie cúbico estándar por hora|it|piede cubo standard/ora", 185);
			Add (enumTLO.en_unit_code_standard_cubic_feet_per_second,              "standard cubic feet per second|de|Standardkubikfuß/s|fr|pieds cubes standard par seconde|es|pie cúbico estándar por segundo|it|piede cubo standard/secondo", 186);
			Add (enumTLO.en_unit_code_standard_cubic_meter_per_day,              "standard cubic meter per day|de|Standardkubikmeter/Tag|fr|mètre cube étalon par jour|es|metro cúbico estándar por día|it|metro cubo standard/giorno", 187);
			Add (enumTLO.en_unit_code_standard_cubic_meter_per_hour,              "standard cubic meter per hour|de|Standardkubikmeter/h|fr|mètre cube étalon par heure|es|metro cúbico estándar por hora|it|metro cubo standard/ora", 188);
			Add (enumTLO.en_unit_code_standard_cubic_meter_per_minute,              "standard cubic meter per minute|de|Standardkubikmeter/min|fr|mètre cube étalon par minute|es|metro cúbico estándar por minuto|it|metro cubo standard/minuto", 189);
			Add (enumTLO.en_unit_code_standard_cubic_meter_per_second,              "standard cubic meter per second|de|Standardkubikmeter/s|fr|mètre cube étalon par seconde|es|metro cúbico estándar por segundo|it|metro cubo standard/secondo", 190);
			// The next block starts at 235 and runs to 241: gallons per day, hectolitres,
			// megapascals, two water-column units at 4 °C, Ah and db.
			Add (enumTLO.en_unit_code_gallons_per_day,              "gallons per day|de|Gallonen/Tag|fr|gallons par jour|es|galones por día|it|galloni/giorno", 235);
			Add (enumTLO.en_unit_code_hectoliters,              "hectoliters|de|Hektoliter|fr|hectolitres|es|hectolitros|it|ettolitri", 236);
			Add (enumTLO.en_unit_code_megapascals,              "megapascals|de|Megapascal|fr|mégapascals|es|megapascales|it|megapascal", 237);
			Add (enumTLO.en_unit_code_inches_of_water_at_4_degree_C,              "inches of water at 4 °C|de|In Wasser bei 4 °C|fr|pouces d'eau à 4 °C|es|pulgadas de agua a 4°C|it|pollici di acqua a 4 °C", 238);
			Add (enumTLO.en_unit_code_millimeters_of_water_at_4_degree_C,              "millimeters of water at 4 °C|de|mm Wasser bei 4 °C|fr|millimètres d'eau à 4 °C|es|milímetros de agua a 4°C|it|millimetri di acqua a 4 °C", 239);
			Add (enumTLO.en_unit_code_Ah,              "Ah|de|Ah|fr|Ah|es|Ah|it|Ah", 240);
			Add (enumTLO.en_unit_code_db,              "db|de|db|fr|db|es|db|it|db", 241);
      // 250 to 253 close the list with Not Used, None, Unknown and Special. The wireless operation
      // mode group below uses the same four numbers and texts, except that its 250 reads Not used
      // with a lowercase u.
      Add (enumTLO.en_unit_code_Not_Used,              "Not Used|de|Nicht verwendet|fr|Inutilisé|es|No se usa|it|Non utilizzato", 250);
      Add (enumTLO.en_unit_code_None,              "None|de|Kein|fr|Néant|es|Ninguno|it|Nessuno", 251);
      Add (enumTLO.en_unit_code_Unknown,              "Unknown|de|Unbekannt|fr|Inconnu|es|Desconocido|it|Sconosciuto", 252);
			Add (enumTLO.en_unit_code_Special,              "Special|de|Spezial|fr|Spécial|es|Especial|it|Speciale", 253);

			// Wireless operation modes 0 to 6, then the same 250 to 253 closing codes as the unit
			// group. Mode 6 puts three states into one text separated by '/', which does not clash
			// with the '|' separator.
			Add (enumTLO.en_wireless_operation_mode_idle,              "Idle|de|Leerlauf|fr|Inemployé|es|Punto muerto|it|In pausa", 0);
			Add (enumTLO.en_wireless_operation_mode_active_search,              "Active Search|de|Aktive Suche|fr|Recherche active|es|Búsqueda activa|it|Ricerca attiva", 1);
			Add (enumTLO.en_wireless_operation_mode_negotiating,              "Negotiating|de|Aushandlung|fr|Négociation en cours|es|En negociaciones|it|Negoziazione", 2);
			Add (enumTLO.en_wireless_operation_mode_quarantined,              "Quarantined|de|In Quarantäne|fr|En quarantaine|es|En cuarentena|it|In quarantena", 3);
			Add (enumTLO.en_wireless_operation_mode_operational,              "Operational|de|Betriebsbereit|fr|Opérationnel|es|Operativo|it|Operativo", 4);
			Add (enumTLO.en_wireless_operation_mode_suspended,              "Suspended|de|Ausgeschlossen|fr|Suspendu|es|En suspenso|it|Sospeso", 5);
			Add (enumTLO.en_wireless_operation_mode_deep_sleep,              "Deep sleep/Ultra-Low Power/Passive Search|de|Tiefschlaf/extrem niedrige Leistung/passive Suche|fr|Sommeil profond/puissance ultra-basse/recherche passive|es|En reposo / En bajo rendimiento / Búsqueda pasiva|it|Sospensione lunga/Basso-bassissimo consumo/Ricerca passiva", 6);
      Add (enumTLO.en_wireless_operation_mode_Not_used,              "Not used|de|Nicht verwendet|fr|Inutilisé|es|No se usa|it|Non utilizzato", 250);
      Add (enumTLO.en_wireless_operation_mode_None,              "None|de|Kein|fr|Néant|es|Ninguno|it|Nessuno", 251);
      Add (enumTLO.en_wireless_operation_mode_Unknown,              "Unknown|de|Unbekannt|fr|Inconnu|es|Desconocido|it|Sconosciuto", 252);
			Add (enumTLO.en_wireless_operation_mode_Spcl,              "Special|de|Spezial|fr|Spécial|es|Especial|it|Speciale", 253 );

			// The number is one less than the type in the text: 0 is Type 1 and 1 is Type 2.
			Add (enumTLO.en_battery_type_1,              "Type 1|de|Typ 1|fr|Type 1|es|Tipo 1|it|Tipo 1", 0);
			Add (enumTLO.en_battery_type_2,              "Type 2|de|Typ 2|fr|Type 2|es|Tipo 2|it|Tipo 2", 1);

			// Eleven powers of two, from 1 (bit 0) to 1024 (bit 10). Because each value doubles
			// the last, any set of them has a unique sum. For example, 7 is 1 + 2 + 4: Network
			// Packets Heard, ASN Acquired and Synchronized to Slot Time. 256, 512 and 1024 lie
			// above bit 7, so these values need more than one byte.
			Add (enumTLO.en_join_state_Network_Packets_Heard,              "Network Packets Heard|de|Empfangene Netzwerkpakete|fr|Paquets réseau entendus|es|Escucha de paquetes de red|it|Pacchetti di rete ricevuti", 1  );
			Add (enumTLO.en_join_state_ASN_Acquired,              "ASN Acquired|de|ASN erhalten|fr|ASN acquis|es|ASN recibidos|it|ASN acquisito", 2  );
			Add (enumTLO.en_join_state_Synchronized_to_Slot_Time,              "Synchronized to Slot Time|de|Zeitsynchronisiert|fr|Synchronisé par rapport au temps d'attente|es|Sincronización temporal|it|Sincronizzazione orario", 4  );
			Add (enumTLO.en_join_state_Advertisement_Heard,              "Advertisement Heard|de|Aufforderung empfangen|fr|Annonce publicitaire entendue|es|Escucha de avisos|it|Avviso ricevuto", 8  );
			Add (enumTLO.en_join_state_Join_Requested,              "Join Requested|de|Verbindung angefordert|fr|Demande de jonction|es|Petición de conexión|it|Richiesta connessione", 16  );
			Add (enumTLO.en_join_state_Join_Retrying,              "Join Retrying|de|Verbindungsversuch wird wiederholt|fr|Relance de jonction|es|Reintento de conexión|it|Nuovo tentativo di connessione", 32  );
			Add (enumTLO.en_join_state_Join_Failed,              "Join Failed|de|Verbindung fehlgeschlagen|fr|Echec de jonction|es|Fallo de conexión|it|Connessione fallita", 64  );
			Add (enumTLO.en_join_state_Authenticated,              "Authenticated|de|Authentifiziert|fr|Authentifié|es|Autentificado|it|Autenticato", 128  );
			Add (enumTLO.en_join_state_Network_Joined,              "Network Joined|de|Netzwerkverbindung hergestellt|fr|Réseau joint|es|Conexión a red establecida|it|Realizzata connessione di rete", 256  );
			Add (enumTLO.en_join_state_Negotiating_Network_Properties,              "Negotiating Network Properties|de|Netzwerkparameter werden verhandelt|fr|Négociation des propriétés du réseau|es|En negociaciones sobre las propiedades de red|it|Negoziazione dei parametri di rete", 512  );
			Add (enumTLO.en_join_state_Normal_Operation_Commencing,              "Normal Operation Commencing|de|Normalbetrieb startet|fr|Début du fonctionnement normal|es|Inicio de funcionamiento normal|it|Ha inizio il normale funzionamento", 1024  );

			// Two choices: 0 Secondary Master and 1 Primary Master. Spanish translates master as
			// administrador.
			Add (enumTLO.en_master_mode_Secondary_Master,              "Secondary Master|de|Sekundärer Master|fr|Maître secondaire|es|Administrador secundario|it|Master secondario", 0);
			Add (enumTLO.en_master_mode_Primary_Master,              "Primary Master|de|Primärer Master|fr|Maître primaire|es|Administrador principal|it|Master primario", 1);

			// 0 is the off state and 1 the on state. The battery-changed and configuration-changed
			// groups below keep the same order.
			Add (enumTLO.en_loop_current_mode_disabled,              "Disabled|de|Deaktiviert|fr|Inactivé|es|Inhabilitado|it|Disattivato", 0);
			Add (enumTLO.en_loop_current_mode_enabled,              "Enabled|de|Aktiviert|fr|Activé|es|Habilitado|it|Attivato", 1);

			// Three choices numbered 0 to 2. Off is 2, not 0.
			Add (enumTLO.en_power_mode_automatic,              "Automatic|de|Automatisch|fr|Automatique|es|Automático|it|Automatico", 0);
			Add (enumTLO.en_power_mode_configuration,              "Configuration|de|Konfiguration|fr|Configuration|es|Configuración|it|Configurazione", 1);
			Add (enumTLO.en_power_mode_off,              "Off|de|Aus|fr|Off|es|Desactivado|it|Off", 2);

			// 0 No and 1 Yes. Spanish Sí and Italian Sì differ only in the direction of the
			// accent.
			Add (enumTLO.en_battery_changed_no,              "No|de|Nein|fr|Non|es|No|it|No", 0);
			Add (enumTLO.en_battery_changed_yes,              "Yes|de|Ja|fr|Oui|es|Sí|it|Sì", 1);

			// 0 Unchanged and 1 Changed. These go with the configuration-changed flag caption
			// above by name.
			Add (enumTLO.en_configuration_changed_flag_unchanged,              "Unchanged|de|Unverändert|fr|Inchangé|es|Sin cambios|it|Non modificato", 0);
			Add (enumTLO.en_configuration_changed_flag_changed,              "Changed|de|Geändert|fr|Changé|es|Cambiado|it|Modificato", 1);

			// Device-specific status byte 0 has values 1, 2, 4, 8 and 16. 32, 64 and 128 have no
			// text here. Each text is a full sentence, and the German parts end with a full stop
			// while most English parts do not.
			Add (enumTLO.en_device_specific_status_0_not_joined,              "No join attempt started so far|de|Bisher wurde kein Versuch unternommen, eine Verbindung aufzubauen.|fr|Aucune tentative de jonction n'est démarrée jusqu'ici|es|No se ha emprendido un intento de conexión hasta el momento|it|Finora non è stato fatto nessun tentativo di connessione", 1);
			Add (enumTLO.en_device_specific_status_0_not_connected,              "Adapter is not connected to a wireless network|de|Der Adapter ist an kein drahtloses Netzwerk angeschlossen.|fr|L'adaptateur n'est pas connecté à un réseau sans fil|es|El adaptador no está conectado a una red inalámbrica|it|L'adattatore non è collegato a una rete wireless", 2);
			Add (enumTLO.en_device_specific_status_0_no_alternative_path,              "Adapter has either no connection or only one path to the gateway.|de|Der Adapter hat entweder keine Verbindung zum Netzwerk oder nur eine Verbindung zum Gateway.|fr|L'adaptateur a seulement un voisin ; la connexion sans fil est faible|es|El adaptador sólo tiene un vecino; la conexión inalámbrica es débil|it|L'adattatore ha un solo dispositivo collegato; la connessione wireless è debole", 4);
			Add (enumTLO.en_device_specific_status_0_no_join_key_set,              "Adapter has no join key|de|Der Adapter verfügt über kein Netzwerkpasswort.|fr|L'adaptateur n'a pas de clé de jonction|es|El adaptador no tiene contraseña de conexión|it|L'adottare non dispone di password di rete", 8);
			Add (enumTLO.en_device_specific_status_0_join_failed,              "Adapter could not join the wireless network|de|Der Adapter konnte keine Verbindung zum drahtlosen Netzwerk aufbauen.|fr|L'adaptateur n'a pas pu joindre le réseau sans fil|es|El adaptador no se ha podido conectar a la red inalámbrica|it|L'adattatore non è riuscito a collegarsi alla rete wireless", 16);

			// Byte 1 has all eight values from 1 to 128. The text for 128 sets the threshold at
			// more than four field devices, so a fifth device is what it describes.
			Add (enumTLO.en_device_specific_status_1_no_packet_received_from_hart_field_device,              "Adapter could not communicate with the field device|de|Der Adapter konnte nicht mit dem Feldgerät kommunizieren.|fr|L'adaptateur n'a pas pu communiquer avec l'appareil de terrain|es|El adaptador no se ha podido comunicar con el equipo de campo|it|L'adattatore non è riuscito a comunicare con il dispositivo da campo", 1);
			Add (enumTLO.en_device_specific_status_1_short_circuit_on_field_device_connector,              "Adapter was not able to find a potentially connected field device|de|Der Adapter konnte ein eventuell angeschlossenes Feldgerät nicht finden.|fr|L'adaptateur n'a pas pu alimenter l'appareil de terrain|es|El adaptador no ha podido activar el equipo de campo|it|L'adattatore non è riuscito ad alimentare il dispositivo da campo", 2);
			Add (enumTLO.en_device_specific_status_1_field_device_voltage_v0_not_reached,              "Wired interface has a short-circuit|de|In der festverdrahteten Schnittstelle besteht ein Kurzschluss.|fr|L'interface câblée comporte un court-circuit|es|Cortocircuito en la interfaz del cableado|it|L'interfaccia collegata è in condizioni di corto circuito", 4);
			Add (enumTLO.en_device_specific_status_1_field_device_voltage_v1_not_reached,              "Startup voltage could not be provided|de|Die Leerlaufspannung zur Inbetriebnahme konnte nicht bereitgestellt werden.|fr|La tension de démarrage n'a pas pu être fournie|es|No es posible alcanzar la tensión de arranque|it|Tensione di avviamento non disponibile", 8);
			Add (enumTLO.en_device_specific_status_1_field_device_voltage_v2_not_reached,              "Operating voltage could not be provided|de|Die Betriebsspannung konnte nicht bereitgestellt werden.|fr|La tension de fonctionnement n'a pas pu être fournie|es|No es posible alcanzar la tensión de trabajo|it|Tensione di funzionamento non disponibile", 16);
			Add (enumTLO.en_device_specific_status_1_handheld_configuration,              "Adapter is in configuration mode|de|Der Adapter befindet sich im Konfigurationsmodus.|fr|L'adaptateur est en mode configuration|es|El adaptador está en modo de configuración|it|L'adattatore è in modalità di configurazione", 32);
			Add (enumTLO.en_device_specific_status_1_device_scan_active,              "Adapter is searching for connected devices|de|Der Adapter sucht nach angeschlossenen Geräten.|fr|L'adaptateur recherche les appareils connectés|es|El adaptador busca equipos conectados|it|L'adattatore cerca i dispositivi connessi", 64);
			Add (enumTLO.en_device_specific_status_1_too_many_sub_devices,              "Adapter found more than 4 field devices|de|Der Adapter hat mehr als 4 Feldgeräte gefunden.|fr|L'adaptateur a trouvé plus de 4 appareils de terrain|es|El adaptador ha encontrado más de cuatro equipos de campo|it|L'adattatore ha trovato più di 4 dispositivi da campo", 128);

			// Values 1, 2, 4, 8, 16, 32 and 128, with no entry for 64. The values 1, 8 and 128
			// share the text that the adapter hardware is defective, so the text alone does not
			// tell which of them was set.
			Add (enumTLO.en_device_specific_status_2_msp430_clock_failure,              "Adapter hardware is defective|de|Die Adapter-Hardware ist defekt.|fr|Le matériel de l'adaptateur est défectueux|es|El hardware del adaptador es defectuoso|it|L'hardware dell'adattatore è difettoso", 1);
			Add (enumTLO.en_device_specific_status_2_selftest_running,              "Adapter is executing a self-test|de|Der Adapter führt einen Selbsttest durch.|fr|L'adaptateur exécute un auto-test|es|El adaptador está ejecutando un test de autocomprobación|it|L'adattatore esegue l'autodiagnosi", 2);
			Add (enumTLO.en_device_specific_status_2_msp430_temperature_out_of_range,              "Adapter temperature out of specified range|de|Die Adapter-Temperatur liegt außerhalb des zulässigen Bereichs.|fr|La température de l'adaptateur est hors plage spécifiée|es|La temperatura del adaptador está fuera del rango especificado|it|Temperatura dell'adattatore fuori dal campo consentito", 4);
			Add (enumTLO.en_device_specific_status_2_msp430_vcc_out_of_range,              "Adapter hardware is defective|de|Die Adapter-Hardware ist defekt.|fr|Le matériel de l'adaptateur est défectueux|es|El hardware del adaptador es defectuoso|it|L'hardware dell'adattatore è difettoso", 8);
			Add (enumTLO.en_device_specific_status_2_msp430_config_cycles_min_exceeded,              "Number of write cycles to FLASH at critical level|de|Die Anzahl der Schreibzyklen zum FLASH hat einen kritischen Schwellwert erreicht.|fr|Nombre de cycles d'écriture vers FLASH à un niveau critique|es|Número de ciclos de escritura a FLASH en nivel crítico|it|Numero di cicli di scrittura su FLASH a livello critico", 16);
			Add (enumTLO.en_device_specific_status_2_msp430_config_cycles_type_exceeded,              "Number of write cycles of FLASH at maximum level|de|Die Anzahl der Schreibzyklen des FLASH hat die maximal zulässige Zahl erreicht.|fr|Nombre de cycles d'écriture depuis FLASH à un niveau maximum|es|Número de ciclos de escritura desde FLASH en nivel máximo|it|Numero di cicli di scrittura su FLASH a livello massimo", 32);
			Add (enumTLO.en_device_specific_status_2_no_packet_received_from_dust_module_since_boot_up,              "Adapter hardware is defective|de|Die Adapter-Hardware ist defekt.|fr|Le matériel de l'adaptateur est défectueux|es|El hardware del adaptador es defectuoso|it|L'hardware dell'adattatore è difettoso", 128);

			// Warning levels come before error levels: 1 lower warning, 2 upper warning, 4 lower
			// error, 8 upper error. 16 and 32 differ in English by naming the lower or upper
			// memory part. Their four translations are identical, so outside English the two read
			// the same.
			Add (enumTLO.en_device_specific_status_3_lower_current_warning,              "Loop current reached the configured lower warning level|de|Der Strommesswert hat den konfigurierten unteren Schwellwert erreicht, an dem eine Warnung ausgegeben wird.|fr|Le courant de boucle a atteint le niveau d'avertissement inférieur configuré|es|La corriente de lazo ha alcanzado el nivel de advertencia más bajo especificado|it|Il valore in corrente ha raggiunto la soglia di avviso inferiore", 1);
			Add (enumTLO.en_device_specific_status_3_upper_current_warning,              "Loop current reached the configured upper warning level|de|Der Strommesswert hat den konfigurierten oberen Schwellwert erreicht, an dem eine Warnung ausgegeben wird.|fr|Le courant de boucle a atteint le niveau d'avertissement supérieur configuré|es|La corriente de lazo ha alcanzado el nivel de advertencia más alto especificado|it|Il valore in corrente ha raggiunto la soglia di avviso superiore", 2);
			Add (enumTLO.en_device_specific_status_3_lower_current_error,              "Loop current reached the configured lower error level|de|Der Strommesswert hat den konfigurierten unteren Schwellwert erreicht, an dem ein Fehler ausgegeben wird.|fr|Le courant de boucle a atteint le niveau d'erreur inférieur configuré|es|La corriente de lazo ha alcanzado el nivel de error más bajo especificado|it|Il valore in corrente ha raggiunto la soglia di errore inferiore", 4);
			Add (enumTLO.en_device_specific_status_3_upper_current_error,              "Loop current reached the configured upper error level|de|Der Strommesswert hat den konfigurierten oberen Schwellwert erreicht, an dem ein Fehler ausgegeben wird.|fr|Le courant de boucle a atteint le niveau d'erreur supérieur configuré|es|La corriente de lazo ha alcanzado el nivel de error más alto especificado|it|Il valore in corrente ha raggiunto la soglia di errore superiore", 8);
			Add (enumTLO.en_device_specific_status_3_no_valid_firmware_update_available_part_1,              "Memory  (lower part)  contains no valid firmware update|de|Der Speicher enthält kein gültiges Firmware-Update.|fr|La mémoire contient aucune mise à jour valable du firmware|es|La memoria no contiene actualizaciones de firmware válidas|it|La memoria non contiene un aggiornamento firmware valido", 16);
			Add (enumTLO.en_device_specific_status_3_no_valid_firmware_update_available_part_2,              "Memory  (upper part) contains no valid firmware update|de|Der Speicher enthält kein gültiges Firmware-Update.|fr|La mémoire contient aucune mise à jour valable du firmware|es|La memoria no contiene actualizaciones de firmware válidas|it|La memoria non contiene un aggiornamento firmware valido", 32);

			// Two values per wired device n: more status available is 2^(2n−2) and malfunction is
			// 2^(2n−1). Device 1 gets 1 and 2, device 3 gets 2^4 = 16 and 2^5 = 32, and device 4
			// gets 64 and 128.
			Add (enumTLO.en_device_specific_status_4_device_1_more_status_available,              "First wired device has additional status information|de|Das Gerät, das als erstes verdrahtet wurde, verfügt über zusätzliche Statusinformationen.|fr|Le premier appareil câblé a une information d'état additionnelle|es|El primer equipo que se ha cableado tiene información de estado adicional|it|Il primo dispositivo cablato dispone di informazioni di stato addizionali", 1);
			Add (enumTLO.en_device_specific_status_4_device_1_malfunction,              "First wired device is not working correctly|de|Das Gerät, das als erstes verdrahtet wurde, arbeitet nicht ordnungsgemäß.|fr|Le premier appareil câblé ne fonctionne pas correctement|es|El primer equipo que se ha cableado no funciona correctamente|it|Il primo dispositivo cablato non funziona correttamente", 2);
			Add (enumTLO.en_device_specific_status_4_device_2_more_status_available,              "Second wired device has additional status information|de|Das Gerät, das als zweites verdrahtet wurde, verfügt über zusätzliche Statusinformationen.|fr|Le deuxième appareil câblé a une information d'état additionnelle|es|El segundo equipo que se ha cableado tiene información de estado adicional|it|Il secondo dispositivo cablato dispone di informazioni di stato addizionali", 4);
			Add (enumTLO.en_device_specific_status_4_device_2_malfunction,              "Second wired device is not working correctly|de|Das Gerät, das als zweites verdrahtet wurde, arbeitet nicht ordnungsgemäß.|fr|Le deuxième appareil câblé ne fonctionne pas correctement|es|El segundo equipo que se ha cableado no funciona correctamente|it|Il secondo dispositivo cablato non funziona correttamente", 8);
			Add (enumTLO.en_device_specific_status_4_device_3_more_status_available,              "Third wired device has additional status information|de|Das Gerät, das als drittes verdrahtet wurde, verfügt über zusätzliche Statusinformationen.|fr|Le troisième appareil câblé a une information d'état additionnelle|es|El tercer equipo que se ha cableado tiene información de estado adicional|it|Il terzo dispositivo cablato dispone di informazioni di stato addizionali", 16);
			Add (enumTLO.en_device_specific_status_4_device_3_malfunction,              "Third wired device is not working correctly|de|Das Gerät, das als drittes verdrahtet wurde, arbeitet nicht ordnungsgemäß.|fr|Le troisième appareil câblé ne fonctionne pas correctement|es|El tercer equipo que se ha cableado no funciona correctamente|it|Il terzo dispositivo cablato non funziona correttamente", 32);
			Add (enumTLO.en_device_specific_status_4_device_4_more_status_available,              "Fourth wired device has additional status information|de|Das Gerät, das als viertes verdrahtet wurde, verfügt über zusätzliche Statusinformationen.|fr|Le quatrième appareil câblé a une information d'état additionnelle|es|El cuarto equipo que se ha cableado tiene información de estado adicional|it|Il quarto dispositivo cablato dispone di informazioni di stato addizionali", 64);
			Add (enumTLO.en_device_specific_status_4_device_4_malfunction,              "Fourth wired device is not working correctly|de|Das Gerät, das als viertes verdrahtet wurde, arbeitet nicht ordnungsgemäß.|fr|Le quatrième appareil câblé ne fonctionne pas correctement|es|El cuarto equipo que se ha cableado no funciona correctamente|it|Il quarto dispositivo cablato non funziona correttamente", 128);

			// Bit n has the value 2^n, so Bit 0 is 1, Bit 5 is 1 << 5 = 32 and Bit 7 is 128. The
			// text shows the bit position and the number shows its weight, and the two never
			// coincide.
			Add (enumTLO.en_bit_0,              "Bit 0|de|Bit 0|fr|Bit 0|es|Bit 0|it|Bit 0", 1);
			Add (enumTLO.en_bit_1,              "Bit 1|de|Bit 1|fr|Bit 1|es|Bit 1|it|Bit 1", 2);
			Add (enumTLO.en_bit_2,              "Bit 2|de|Bit 2|fr|Bit 2|es|Bit 2|it|Bit 2", 4);
			Add (enumTLO.en_bit_3,              "Bit 3|de|Bit 3|fr|Bit 3|es|Bit 3|it|Bit 3", 8);
			Add (enumTLO.en_bit_4,              "Bit 4|de|Bit 4|fr|Bit 4|es|Bit 4|it|Bit 4", 16);
			Add (enumTLO.en_bit_5,              "Bit 5|de|Bit 5|fr|Bit 5|es|Bit 5|it|Bit 5", 32);
			Add (enumTLO.en_bit_6,              "Bit 6|de|Bit 6|fr|Bit 6|es|Bit 6|it|Bit 6", 64);
			Add (enumTLO.en_bit_7,              "Bit 7|de|Bit 7|fr|Bit 7|es|Bit 7|it|Bit 7", 128);

			// Only 1, 2 and 4 have texts. The text for 1 gives a threshold of less than 30 days of
			// remaining battery energy.
			Add (enumTLO.en_extended_device_status_maintenance_required,              "The battery unit has energy for less than 30 days|de|Die Batterieeinheit verfügt über Energie für weniger als 30 Tage.|fr|L'unité de piles a une énergie résiduelle inférieure à 30 jours|es|La batería dispone de energía para máximo 30 días|it|Energia della batteria per meno di 30 giorni", 1);
			Add (enumTLO.en_extended_device_status_device_variable_alert,              "One of the device variables is not valid|de|Eine der Gerätevariablen ist ungültig.|fr|L'une des variables d'appareil n'est pas valable|es|Una de las variables de equipo no es válida|it|Una delle variabili del dispositivo non è valida", 2);
			Add (enumTLO.en_extended_device_status_critical_power_failure,              "Battery failure: field device no longer powered|de|Batterieausfall: Das Feldgerät wird nicht länger gespeist.|fr|Défaut pile : l'appareil de terrain n'est plus alimenté|es|Fallo de las baterías: el equipo de campo ha dejado de funcionar|it|Errore della batteria: il dispositivo da campo non è più alimentato", 4);

			// The same position-to-weight scheme as the generic bits: Bit n carries 2^n, from 1 up
			// to 128.
			Add (enumTLO.en_device_operating_mode_bit_0,              "Bit 0|de|Bit 0|fr|Bit 0|es|Bit 0|it|Bit 0", 1);
			Add (enumTLO.en_device_operating_mode_bit_1,              "Bit 1|de|Bit 1|fr|Bit 1|es|Bit 1|it|Bit 1", 2);
			Add (enumTLO.en_device_operating_mode_bit_2,              "Bit 2|de|Bit 2|fr|Bit 2|es|Bit 2|it|Bit 2", 4);
			Add (enumTLO.en_device_operating_mode_bit_3,              "Bit 3|de|Bit 3|fr|Bit 3|es|Bit 3|it|Bit 3", 8);
			Add (enumTLO.en_device_operating_mode_bit_4,              "Bit 4|de|Bit 4|fr|Bit 4|es|Bit 4|it|Bit 4", 16);
			Add (enumTLO.en_device_operating_mode_bit_5,              "Bit 5|de|Bit 5|fr|Bit 5|es|Bit 5|it|Bit 5", 32);
			Add (enumTLO.en_device_operating_mode_bit_6,              "Bit 6|de|Bit 6|fr|Bit 6|es|Bit 6|it|Bit 6", 64);
			Add (enumTLO.en_device_operating_mode_bit_7,              "Bit 7|de|Bit 7|fr|Bit 7|es|Bit 7|it|Bit 7", 128);

			// Values 1 to 64, with no entry for 128. 2, 4 and 64 share the hardware-defective
			// text, as three values do in byte 2 above.
			Add (enumTLO.en_standardized_status_0_simulation_active,              "Process values are simulated|de|Die Prozesswerte sind simuliert.|fr|Les valeurs du process sont simulées|es|Los valores de proceso son simulados|it|I valori di processo sono simulati", 1);
			Add (enumTLO.en_standardized_status_0_non_volatile_memory_defect,              "Adapter hardware is defective|de|Die Adapter-Hardware ist defekt.|fr|Le matériel de l'adaptateur est défectueux|es|El hardware del adaptador es defectuoso|it|L'hardware dell'adattatore è difettoso", 2);
			Add (enumTLO.en_standardized_status_0_volatile_memory_defect,              "Adapter hardware is defective|de|Die Adapter-Hardware ist defekt.|fr|Le matériel de l'adaptateur est défectueux|es|El hardware del adaptador es defectuoso|it|L'hardware dell'adattatore è difettoso", 4);
			Add (enumTLO.en_standardized_status_0_watchdog_reset_executed,              "Software malfunction: unexpected condition|de|Software-Fehlfunktion: Unerwartete Bedingung.|fr|Dysfonctionnement du logiciel : condition inattendue|es|Defecto de funcionamiento del software: estado inesperado|it|Funzionamento del software non corretto: condizione non prevista", 8);
			Add (enumTLO.en_standardized_status_0_voltage_conditions_out_of_range,              "Adapter or field device voltage too low|de|Die Spannung des Adapters oder Feldgerätes ist zu niedrig.|fr|Tension de l'adaptateur ou de l'appareil de terrain trop basse|es|Adaptador o tensión del equipo de campo demasiado baja|it|Tensione dell'adattatore o del dispositivo da campo troppo bassa", 16);
			Add (enumTLO.en_standardized_status_0_environmental_conditions_out_of_range,              "Adapter temperature out of specified range|de|Die Adapter-Temperatur liegt außerhalb des zulässigen Bereichs.|fr|La température de l'adaptateur est hors plage spécifiée|es|La temperatura del adaptador está fuera del rango especificado|it|Temperatura dell'adattatore fuori dal campo impostato", 32);
			Add (enumTLO.en_standardized_status_0_electronic_defect,              "Adapter hardware is defective|de|Die Adapter-Hardware ist defekt.|fr|Le matériel de l'adaptateur est défectueux|es|El hardware del adaptador es defectuoso|it|L'hardware dell'adattatore è difettoso", 64);

			// Bit-only captions again, 1 to 128, with the same text in all five parts.
			Add (enumTLO.en_standardized_status_1_bit_0,              "Bit 0|de|Bit 0|fr|Bit 0|es|Bit 0|it|Bit 0", 1);
			Add (enumTLO.en_standardized_status_1_bit_1,              "Bit 1|de|Bit 1|fr|Bit 1|es|Bit 1|it|Bit 1", 2);
			Add (enumTLO.en_standardized_status_1_bit_2,              "Bit 2|de|Bit 2|fr|Bit 2|es|Bit 2|it|Bit 2", 4);
			Add (enumTLO.en_standardized_status_1_bit_3,              "Bit 3|de|Bit 3|fr|Bit 3|es|Bit 3|it|Bit 3", 8);
			Add (enumTLO.en_standardized_status_1_bit_4,              "Bit 4|de|Bit 4|fr|Bit 4|es|Bit 4|it|Bit 4", 16);
			Add (enumTLO.en_standardized_status_1_bit_5,              "Bit 5|de|Bit 5|fr|Bit 5|es|Bit 5|it|Bit 5", 32);
			Add (enumTLO.en_standardized_status_1_bit_6,              "Bit 6|de|Bit 6|fr|Bit 6|es|Bit 6|it|Bit 6", 64);
			Add (enumTLO.en_standardized_status_1_bit_7,              "Bit 7|de|Bit 7|fr|Bit 7|es|Bit 7|it|Bit 7", 128);

			// Channel n has the value 2^(n−1): channel 1 is 1 and channel 4 is 8.
			Add (enumTLO.en_analog_channel_saturated_analog_channel_1,              "Analog Channel 1|de|Analogkanal 1|fr|Canal analogique 1|es|Canal analógico 1|it|Canale analogico 1", 1);
			Add (enumTLO.en_analog_channel_saturated_analog_channel_2,              "Analog Channel 2|de|Analogkanal 2|fr|Canal analogique 2|es|Canal analógico 2|it|Canale analogico 2", 2);
			Add (enumTLO.en_analog_channel_saturated_analog_channel_3,              "Analog Channel 3|de|Analogkanal 3|fr|Canal analogique 3|es|Canal analógico 3|it|Canale analogico 3", 4);
			Add (enumTLO.en_analog_channel_saturated_analog_channel_4,              "Analog Channel 4|de|Analogkanal 4|fr|Canal analogique 4|es|Canal analógico 4|it|Canale analogico 4", 8);

			// Only values 1 and 2 have texts here.
			Add (enumTLO.en_standardized_status_2_sub_device_list_changed,              "Device was added or taken away from wired interface|de|Das Gerät wurde hinzugefügt bzw. von der festverdrahteten Schnittstelle entfernt.|fr|L'appareil a été ajouté ou supprimé de l'interface câblée|es|Equipo añadido o retirado de la interfaz de cable|it|Il dispositivo è stato aggiunto o eliminato dall'interfaccia cablata", 1);
			Add (enumTLO.en_standardized_status_2_duplicate_master_detected,              "Adapter discovered another master of same type|de|Der Adapter hat einen anderen Master desselben Typs erkannt.|fr|L'adaptateur a détecté un autre maître de même type|es|El adaptador ha detectado otro administrador del mismo perfil|it|L'adattatore ha riconosciuto un altro master del medesimo tipo", 2);

			// Values 1 and 4; value 2 has no text in this group.
			Add (enumTLO.en_standardized_status_3_capacity_denied,              "Adapter was unable to get required bandwidth|de|Der Adapter war nicht in der Lage, die erforderliche Bandbreite zu erhalten.|fr|L'adaptateur n'a pas été capable d'atteindre la bande passante requise|es|El adaptador no ha sido capaz de obtener el ancho de banda requerido|it|L'adattatore non è stato in grado di ottenere la larghezza di banda richiesta", 1);
			Add (enumTLO.en_standardized_status_3_bandwidth_allocation_pending,              "Adapter asked for bandwidth and is awaiting a response|de|Der Adapter hat Bandbreite angefordert und wartet auf eine Antwort.|fr|L'adaptateur a émis une requête pour la bande passante et est en attente de réponse|es|El adaptador ha solicitado ancho de banda y está esperando respuesta|it|L'adattatore ha richiesto la larghezza di banda e attende una risposta", 4);

			// 0 reads OK and 1 reads End of Life. Most translations name the battery's life
			// explicitly.
			Add (enumTLO.en_battery_status_flag_ok,              "OK|de|OK|fr|OK|es|OK|it|OK", 0);
			Add (enumTLO.en_battery_status_flag_end_of_life,              "End of Life|de|Ende der Batterielebensdauer|fr|Fin de vie|es|Fin de la vida activa de la batería|it|Fine della vita operativa della batteria", 1);

			// 1 is Off and 2 is On, not the reverse. 0 is Normal.
			Add (enumTLO.en_transmitter_normal,              "Normal|de|Normal|fr|Normal|es|Normal|it|Normale", 0);
			Add (enumTLO.en_transmitter_off,              "Off|de|Aus|fr|Off|es|Desactivado|it|Off", 1);
			Add (enumTLO.en_transmitter_on,              "On|de|Ein|fr|On|es|Activo|it|On", 2);

			// The numbers count 0 to 3 instead of doubling, so each stands for one choice rather
			// than a bit. 3 is Out of Specification.
			Add (enumTLO.en_standard_150_device_status_failure_detected,              "Failure Detected|de|Ausfall erkannt|fr|Défaut détecté|es|Se ha detectado un fallo|it|È stato rilevato un errore", 0);
			Add (enumTLO.en_standard_150_device_status_service_mode,              "Service Mode|de|Service-Modus|fr|Mode de service|es|Modo de servicio|it|Modalità di servizio", 1);
			Add (enumTLO.en_standard_150_device_status_maintenance_required,              "Maintenance Required|de|Wartung erforderlich|fr|Maintenance requise|es|Se requiere mantenimiento|it|Richiesta di manutenzione", 2);
			Add (enumTLO.en_standard_150_device_status_out_of_specification,              "Out of Specification|de|Außerhalb Spezifikation|fr|Hors spécification|es|Fuera de especificación|it|Non in specifica", 3);

			// Only 0 and 2 have texts. 2 reads On in English and German but wireless in French,
			// Spanish and Italian. The event notification control code group uses the same two
			// numbers and identical texts.
			Add (enumTLO.en_burst_mode_control_code_off,              "Off|de|Aus|fr|Off|es|Desactivado|it|Off", 0);
			Add (enumTLO.en_burst_mode_control_code_wireless,              "On|de|Ein|fr|Sans fil|es|Inalámbrico|it|Wireless", 2);

			// Five choices numbered 0 to 4 without a gap. The number is the position in the list
			// Continuous, Window, Rising, Falling, On Change.
			Add (enumTLO.en_trigger_mode_continuous,              "Continuous|de|Kontinuierlich|fr|Continu|es|Continuo|it|Continuo", 0);
			Add (enumTLO.en_trigger_mode_window,              "Window|de|Fenster|fr|Fenêtre|es|Ventana|it|Finestra", 1);
			Add (enumTLO.en_trigger_mode_rising,              "Rising|de|Steigend|fr|Montant|es|Subiendo|it|Crescente", 2);
			Add (enumTLO.en_trigger_mode_falling,              "Falling|de|Fallend|fr|Descendant|es|Decayendo|it|Decrescente", 3);
			Add (enumTLO.en_trigger_mode_on_change,              "On Change|de|Bei Änderung|fr|Sur changement|es|En cambio|it|In caso di modifica", 4);

			// 0 is Not Classified, then the classes run 64 to 95 without gaps, so 1 to 63 have no
			// entry. German and Italian give 83 (Emf) and 94 (Mag Flow) the same text, so those
			// two classes read alike in those languages.
			Add (enumTLO.en_device_variable_class_not_classified,              "Not Classified|de|Nicht klassifiziert|fr|Non classé|es|No clasificado|it|Non classificato", 0);
			Add (enumTLO.en_device_variable_class_temperature,              "Temperature|de|Temperatur|fr|Température|es|Temperatura|it|Temperatura", 64);
			Add (enumTLO.en_device_variable_class_pressure,              "Pressure|de|Druck|fr|Pression|es|Presión|it|Pressione", 65);
			Add (enumTLO.en_device_variable_class_volumetric_flow,              "Volumetric Flow|de|Volumenstrom|fr|Débit volumétrique|es|Caudal volumétrico|it|Portata volumetrica", 66);
			Add (enumTLO.en_device_variable_class_velocity,              "Velocity|de|Geschwindigkeit|fr|Vitesse|es|Velocidad|it|Velocità", 67);
			Add (enumTLO.en_device_variable_class_volume,              "Volume|de|Volumen|fr|Volume|es|Volumen|it|Volume", 68);
			Add (enumTLO.en_device_variable_class_length,              "Length|de|Länge|fr|Longueur|es|Longitud|it|Lunghezza", 69);
			Add (enumTLO.en_device_variable_class_time,              "Time|de|Uhrzeit|fr|Temps|es|Tiempo|it|Ora", 70);
			Add (enumTLO.en_device_variable_class_mass,              "Mass|de|Masse|fr|Masse|es|Masa|it|Massa", 71);
			Add (enumTLO.en_device_variable_class_mass_flow,              "Mass Flow|de|Massedurchfluss|fr|Débit massique|es|Caudal másico|it|Portata massica", 72);
			Add (enumTLO.en_device_variable_class_mass_per_volume,              "Mass per Volume|de|Masse pro Volumen|fr|Masse par volume|es|Masa por volumen|it|Massa per volume", 73);
			Add (enumTLO.en_device_variable_class_viscosity,              "Viscosity|de|Viskosität|fr|Viscosité|es|Viscosidad|it|Viscosità", 74);
			Add (enumTLO.en_device_variable_class_angular_velocity,              "Angular Velocity|de|Drehgeschwindigkeit|fr|Vitesse angulaire|es|Velocidad angular|it|Velocità angolare", 75);
			Add (enumTLO.en_device_variable_class_area,              "Area|de|Bereich|fr|Aire|es|Área|it|Area", 76);
			Add (enumTLO.en_device_variable_class_energy_work,              "Energy (Work)|de|Energie (Arbeit)|fr|Energie (travail)|es|Energía (trabajo)|it|Energia (lavoro)", 77);
			Add (enumTLO.en_device_variable_class_force,              "Force|de|Kraft|fr|Force|es|Fuerza|it|Forza", 78);
			Add (enumTLO.en_device_variable_class_power,              "Power|de|Leistung|fr|Puissance|es|Potencia|it|Potenza", 79);
			Add (enumTLO.en_device_variable_class_frequency,              "Frequency|de|Frequenz|fr|Fréquence|es|Frecuencia|it|Frequenza", 80);
			Add (enumTLO.en_device_variable_class_analytical,              "Analytical|de|Analytisch|fr|Analytique|es|Analítico|it|Analitico", 81);
			Add (enumTLO.en_device_variable_class_capacitance,              "Capacitance|de|Kapazität|fr|Capacité|es|Capacidad|it|Capacità", 82);
			Add (enumTLO.en_device_variable_class_emf,              "Emf|de|Magnetisch-induktives Durchflussmessgerät|fr|F.e.m.|es|Fem|it|Misuratore di portata elettromagnetico", 83);
			Add (enumTLO.en_device_variable_class_current,              "Current|de|Strom|fr|Courant|es|Corriente|it|Corrente", 84);
			Add (enumTLO.en_device_variable_class_resistance,              "Resistance|de|Widerstand|fr|Résistance|es|Resistencia|it|Resistenza", 85);
			Add (enumTLO.en_device_variable_class_angle,              "Angle|de|Winkel|fr|Angle|es|Ángulo|it|Angolo", 86);
			Add (enumTLO.en_device_variable_class_conductance,              "Conductance|de|Leitfähigkeit|fr|Conductance|es|Conductancia|it|Conducibilità", 87);
			Add (enumTLO.en_device_variable_class_volume_per_volume,              "Volume per Volume|de|Volumen pro Volumen|fr|Volume par volume|es|Volumen por volumen|it|Volume per volume", 88);
			Add (enumTLO.en_device_variable_class_volume_per_mass,              "Volume per Mass|de|Volumen pro Masse|fr|Volume par masse|es|Volumen por masa|it|Volume per massa", 89);
			Add (enumTLO.en_device_variable_class_concentration,              "Concentration|de|Konzentration|fr|Concentration|es|Concentración|it|Concentrazione", 90);
			Add (enumTLO.en_device_variable_class_valve_actuator,              "Valve Actuator|de|Ventilaktor|fr|Actionneur de vanne|es|Actuador de válvula|it|Attuatore della valvola", 91);
			Add (enumTLO.en_device_variable_class_level,              "Level|de|Füllstand|fr|Niveau|es|Nivel|it|Livello", 92);
			Add (enumTLO.en_device_variable_class_vortex_flow,              "Vortex Flow|de|Wirbeldurchflussmessgerät|fr|Débit vortex|es|Caudal Vortex|it|Misuratore di portata a vortici ", 93);
			Add (enumTLO.en_device_variable_class_mag_flow,              "Mag Flow|de|Magnetisch-induktives Durchflussmessgerät|fr|Débit magnétique|es|Flujo magnético|it|Misuratore di portata elettromagnetico", 94);
			Add (enumTLO.en_device_variable_class_coriolis_flow,              "Coriolis Flow|de|Coriolis-Durchflussmessgerät|fr|Débit Coriolis|es|Flujo de Coriolis|it|Misuratore di portata secondo Coriolis", 95);

			// Two choices, 0 Process Variables and 1 Device Variables.
			Add (enumTLO.en_burst_command_number_process_variables,              "Process Variables|de|Prozessvariablen|fr|Variables de process|es|Variables de proceso|it|Variabili di processo", 0);
			Add (enumTLO.en_burst_command_number_device_variables,              "Device Variables|de|Gerätevariablen|fr|Variables d'appareil|es|Variables de equipo|it|Variabili del dispositivo", 1);

			// normal is 0 and reads Disabled, and fixed_value is 1 and reads Enabled. The texts
			// name the state of the simulation rather than the mode in the key.
			Add (enumTLO.en_simul_command_code_normal,              "Disabled|de|Deaktiviert|fr|Inactivé|es|Inhabilitado|it|Disattivato", 0);
			Add (enumTLO.en_simul_command_code_fixed_value,              "Enabled|de|Aktiviert|fr|Activé|es|Habilitado|it|Attivato", 1);

			// Choices numbered 0 to 3 in sequence, unlike the lock status values that follow,
			// which double from 1 to 16.
			Add (enumTLO.en_lock_code_unlocked,              "Unlocked|de|Entsperrt|fr|Déverrouillé|es|Desbloqueado|it|Sbloccato", 0);
			Add (enumTLO.en_lock_code_lock_temporary,              "Lock Temporary|de|Vorübergehend sperren|fr|Verrouillage temporaire|es|Bloquear temporalmente|it|Blocco temporaneo", 1);
			Add (enumTLO.en_lock_code_lock_permanent,              "Lock Permanent|de|Dauerhaft sperren|fr|Verrouillage permanent|es|Bloquear permanentemente|it|Blocco permanente", 2);
			Add (enumTLO.en_lock_code_lock_all,              "Lock All|de|Alle sperren|fr|Verrouiller tout|es|Bloquear todo|it|Blocca tutti", 3);

			// Five values that double: 1, 2, 4, 8 and 16. If they are read as a set of bits, a
			// device that is locked and locked permanently gives 1 + 2 = 3.
			Add (enumTLO.en_lock_status_device_locked,              "Device Locked|de|Gerät ist gesperrt|fr|Appareil verrouillé|es|Equipo bloqueado|it|Dispositivo bloccato", 1  );
			Add (enumTLO.en_lock_status_lock_is_permanent,              "Lock is Permanent|de|Dauerhafte Sperrung|fr|Le verrouillage est permanent|es|El bloqueo es permanente|it|Il blocco è permanente", 2  );
			Add (enumTLO.en_lock_status_locked_by_primary_master,              "Locked by Primary Master (Reset if Secondary Master)|de|Durch primären Master gesperrt (zurücksetzen, falls es sich um sekundären Master handelt)|fr|Verrouillé par le maître primaire (réinitialisation si maître secondaire)|es|Bloqueado por el administrador principal (reiniciar si se es el administrador secundario)|it|Bloccato dal master primario (ripristina se si tratta del master secondario)", 4  );
			Add (enumTLO.en_lock_status_configuration_cannot_be_changed,              "Configuration Cannot Be Changed|de|Konfiguration kann nicht verändert werden.|fr|La configuration ne peut pas être changée|es|No puede cambiarse la configuración|it|La configurazione non può essere modificata", 8  );
			Add (enumTLO.en_lock_status_locked_by_gateway,              "Locked by Gateway|de|Durch Gateway gesperrt|fr|Verrouillé par la passerelle|es|Bloqueado por un Gateway|it|Bloccato mediante gateway", 16 );

			// Three choices, 0 to 2. The text for 2 covers both power-up and reset in every
			// language.
			Add (enumTLO.en_join_mode_dont_attempt_to_join,              "Do not attempt to join|de|Nicht verbinden|fr|Ne pas essayer de joindre|es|No intentar establecer comunicación|it|Non collegare", 0);
			Add (enumTLO.en_join_mode_join_now,              "Join now|de|Jetzt verbinden|fr|Joindre maintenant|es|Comunicar ahora|it|Collega ora", 1);
			Add (enumTLO.en_join_mode_attempt_to_join_immediately_on_powerup_or_reset,              "Attempt to join immediately on power-up or reset|de|Beim Einschalten oder Zurücksetzen verbinden|fr|Tentative de jonction immédiate à la mise sous tension ou lors de la réinitialisation|es|Intentar establecer comunicación inmediatamente al encender o reiniciar|it|Collega al momento di attivare o ripristinare", 2);

			// Indices 0 to 4 carry untagged texts only. Index 0 has its own name, and 1 to 4 read
			// Sub Device n. The not-selected choice appears twice, at 255 and at 65535, each with
			// all five parts. 255 is the largest one-byte value and 65535 the largest two-byte
			// value.
			Add (enumTLO.en_burst_sub_device_index_0,              "SWA70", 0);
			Add (enumTLO.en_burst_sub_device_index_1,              "Sub Device 1", 1);
			Add (enumTLO.en_burst_sub_device_index_2,              "Sub Device 2", 2);
			Add (enumTLO.en_burst_sub_device_index_3,              "Sub Device 3", 3);
			Add (enumTLO.en_burst_sub_device_index_4,              "Sub Device 4", 4);
			Add (enumTLO.en_burst_sub_device_index_5,              "not selected|de|Nicht ausgewählt|fr|Non sélectionné|es|sin seleccionar|it|non selezionato", 255);
			Add (enumTLO.en_burst_sub_device_index_6,              "not selected|de|Nicht ausgewählt|fr|Non sélectionné|es|sin seleccionar|it|non selezionato", 65535);

			// Five steps numbered 0 to 4: transfer, open, reset, ready to close and closed.
			Add (enumTLO.en_data_transfer_function_code_transfer_data,              "Transfer Data|de|Daten übertragen|fr|Transférer les données|es|Transferir datos|it|Trasferisci dati", 0);
			Add (enumTLO.en_data_transfer_function_code_open_port,              "Open Port|de|Port öffnen|fr|Ouvrir le port|es|Abrir puerto|it|Apri porta", 1);
			Add (enumTLO.en_data_transfer_function_code_reset_port,              "Reset Port|de|Port zurücksetzen|fr|Initialiser le port|es|Reiniciar puerto|it|Ripristina porta", 2);
			Add (enumTLO.en_data_transfer_function_code_ready_to_close,              "Ready to Close|de|Zum Schließen bereit|fr|Prêt à fermer|es|Listo para cerrar|it|Pronta per la chiusura", 3);
			Add (enumTLO.en_data_transfer_function_code_port_closed,              "Port Closed|de|Port geschlossen|fr|Port fermé|es|Puerto cerrado|it|Porta chiusa", 4);

			// Numbering starts at 2, so 0 and 1 have no text here. After 8 it jumps to 128 for the
			// flash blocks, so flash block n is 128 + n: block 0 is 128 and block 1 is 129.
			Add (enumTLO.en_port_assignment_read_device_configuration_file,              "Read Device Configuration File|de|Gerätekonfigurationsdatei lesen|fr|Lire le fichier de configuration de l'appareil|es|Leer el archivo de configuración del equipo|it|Leggi file di configurazione del dispositivo", 2);
			Add (enumTLO.en_port_assignment_write_device_configuration_file,              "Write Device Configuration File|de|Gerätekonfigurationsdatei schreiben|fr|Ecrire le fichier de configuration de l'appareil|es|Escribir el archivo de configuración del equipo|it|Scrivi file di configurazione del dispositivo", 3);
			Add (enumTLO.en_port_assignment_read_all_device_variables,              "Read All Device Variables|de|Alle Gerätevariablen lesen|fr|Lire toutes les variables d'appareil|es|Leer todas las variables de equipo|it|Leggi tutte le variabili del dispositivo", 4);
			Add (enumTLO.en_port_assignment_read_error_log,              "Read Error Log|de|Fehlerprotokoll lesen|fr|Lire le journal des erreurs|es|Leer el histórico de errores|it|Leggi registro degli errori", 5);
			Add (enumTLO.en_port_assignment_read_data_log,              "Read Data Log|de|Datenprotokoll lesen|fr|Lire le journal des données|es|Leer el histórico de datos|it|Leggi registro dei dati", 6);
			Add (enumTLO.en_port_assignment_pv_stream,              "PV Stream|de|PV-Datenstrom|fr|Flux de données des variables de processus|es|Flujo de datos PV (Variables de Proceso)|it|Flusso delle variabili di processo", 7);
			Add (enumTLO.en_port_assignment_local_panel,              "Local Panel|de|Lokale Anzeige|fr|Panneau local|es|Cuadro de mandos local|it|Indicazione locale", 8 );
			Add (enumTLO.en_port_assignment_flash_block_0,              "Flash Data Block 0|de|Datenblock 0 flashen|fr|Bloc de données flash 0|es|Bloque de datos 0 intermitente|it|Blocco dati Flash 0", 128  );
			Add (enumTLO.en_port_assignment_flash_block_1,              "Flash Data Block 1|de|Datenblock 1 flashen|fr|Bloc de données flash 1|es|Bloque de datos 1 intermitente|it|Blocco dati Flash 1", 129  );

			// A single flag, value 1, for the time source. No other neighbour flag has a text in
			// this constructor.
			Add (enumTLO.en_neighbor_flags_time_source,              "Time Source|de|Quelle für Uhrzeit|fr|Source de temps|es|Reloj|it|Origine dell'ora", 1);

			// 0 Unknown, 1 loop and 2 wireless. The German part for 1 reads as a measuring
			// circuit.
			Add (enumTLO.en_ddc_connection_type_unknown,              "Unknown|de|Unbekannt|fr|Inconnu|es|Desconocido|it|Sconosciuto", 0);
			Add (enumTLO.en_ddc_connection_type_hart_loop,              "HART Loop|de|HART-Messkreis|fr|Boucle HART|es|Lazo HART|it|Circuito di misura HART", 1);
			Add (enumTLO.en_ddc_connection_type_hart_wireless,              "HART Wireless|de|HART Wireless|fr|HART sans fil|es|HART inalámbrico|it|HART Wireless", 2);

			// 0 means no restriction and 1 means SI units only.
			Add (enumTLO.en_si_units_only_no_restrictions,              "No restrictions|de|Keine Einschränkungen|fr|Sans restrictions|es|Sin restricciones|it|Senza restrizioni", 0);
			Add (enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only,              "Unit codes limited to the SI Units only|de|Einheiten sind auf SI-Einheiten beschränkt|fr|Codes d'unité limités aux unités SI uniquement|es|Códigos de unidad limitado solamente a las unidades del SI|it|Codici limitati alle unità ingegneristiche SI", 1);

			// 0 Unlocked and 1 Locked. The same wording as the 0 entry of the lock code group.
			Add (enumTLO.en_lock_dust_flash_update_unlocked,              "Unlocked|de|Entsperrt|fr|Déverrouillé|es|Desbloqueado|it|Sbloccato", 0);
			Add (enumTLO.en_lock_dust_flash_update_locked,              "Locked|de|Gesperrt|fr|Verrouillé|es|Bloqueado|it|Bloccato", 1);

			// Each number equals the dBm in its text: 0 is 0 dBm and 10 is 10 dBm. Values between
			// them have no entry.
			Add (enumTLO.en_radio_power_0,              "0 dBm|de|0 dBm|fr|0 dBm|es|0 dBm|it|0 dBm", 0);
			Add (enumTLO.en_radio_power_10,              "10 dBm|de|10 dBm|fr|10 dBm|es|10 dBm|it|10 dBm", 10 );

			// Codes 0 to 9, then 243 to 245. The code for 0 reads Temperature, and 1 and 2 are its
			// minimum and maximum.
			Add (enumTLO.en_device_variable_code_first,              "Temperature|de|Temperatur|fr|Température|es|Temperatura|it|Temperatura", 0);
			Add (enumTLO.en_device_variable_code_temperature_min,              "Temperature Min|de|Temperatur min.|fr|Température min|es|Temperatura mín.|it|Temperatura min", 1);
			Add (enumTLO.en_device_variable_code_temperature_max,              "Temperature Max|de|Temperatur max.|fr|Température max|es|Temperatura máx.|it|Temperatura max", 2);
			Add (enumTLO.en_device_variable_code_battery_voltage,              "Battery Voltage|de|Batteriespannung|fr|Tension de pile|es|Tensión en batería|it|Tensione della batteria", 3);
			Add (enumTLO.en_device_variable_code_consumed_energy,              "Consumed Energy|de|Verbrauchte Energie|fr|Energie consommée|es|Consumo energético|it|Energia consumata", 4);
			// Neighbour appears here with that spelling as well. 5 and 6 are the best and
			// second-best neighbour signal.
			Add (enumTLO.en_device_variable_code_rsl_of_best_neighbor,              "RSL of Best Neighbour|de|Signalstärke bester Nachbar|fr|RSL du meilleur voisin|es|Señal RSL de mejor vecino|it|Potenza del segnale del dispositivo adiacente migliore", 5);
			Add (enumTLO.en_device_variable_code_rsl_of_second_best_neighbor,              "RSL of Second Best Neighbour|de|Signalstärke zweitbester Nachbar|fr|RSL du deuxième meilleur voisin|es|Señal RSL de vecino secundario|it|Potenza del segnale del secondo dispositivo adiacente migliore", 6);
			Add (enumTLO.en_device_variable_code_battery_voltage_with_load,              "Battery Voltage With Load|de|Batteriespannung mit Bürde|fr|Tension de pile en charge|es|Tensión en batería con carga|it|Tensione della batteria con carico", 7);
			Add (enumTLO.en_device_variable_code_battery_voltage_without_load_during_battery_test,              "Battery Voltage Without Load During Battery Test|de|Batteriespannung ohne Bürde während Batterietest|fr|Tension de pile à vide durant le test piles|es|Tensión en batería sin carga durante el test de comprobación de la batería|it|Tensione della batteria senza carico durante il controllo della batteria", 8);
			Add (enumTLO.en_device_variable_code_normalized_consumed_energy,              "Normalized Consumed Energy|de|Verbrauchte Energie seit letztem Wechsel|fr|Energie consommée normalisée|es|Consumo energético normalizado|it|Energia consumata normalizzata", 9);
			// After 9 the numbers jump to 243: Estimated Lifetime is 243, Percent Range 244 and
			// Scaled Loop Current 245.
			Add (enumTLO.en_device_variable_code_estimated_lifetime,              "Estimated Lifetime|de|Geschätzte Lebensdauer|fr|Durée de vie estimée|es|Tiempo de vida estimado|it|Vita operativa stimata", 243);
			Add (enumTLO.en_device_variable_code_percent_range,              "Percent Range|de|Prozentbereich|fr|Plage de pourcentage|es|Rango en porcentaje|it|% campo", 244);
			Add (enumTLO.en_device_variable_code_current,              "Scaled Loop Current|de|Skalierter Strommesswert|fr|Courant de boucle|es|Corriente de lazo|it|Valore in corrente", 245);

			// Shares its numbers, 0 and 2, and all five texts with the burst mode control code
			// group.
			Add (enumTLO.en_event_notification_control_code_off,              "Off|de|Aus|fr|Off|es|Desactivado|it|Off", 0);
			Add (enumTLO.en_event_notification_control_code_tdma_data_link_layer,              "On|de|Ein|fr|Sans fil|es|Inalámbrico|it|Wireless", 2);

			// The \" escapes put literal quotation marks around the event name inside the German,
			// Spanish and Italian parts. They belong to the text and do not split it.
			Add (enumTLO.en_event_status_configuration_changed_event_pending,              "Configuration Changed Event Pending|de|Ereignis \"Konfiguration geändert\" steht an|fr|Configuration changée, événement en cours|es|Evento \"Cambio de configuración\" pendiente|it|Evento \"Configurazione modificata\" in sospeso", 1);
			Add (enumTLO.en_event_status_device_status_event_pending,              "Device Status Event Pending|de|Ereignis \"Gerätestatus\" steht an|fr|Etat de l'appareil, événement en cours|es|Evento \"Estado del equipo\" pendiente|it|Evento \"Stato del dispositivo\" in sospeso", 2);
			Add (enumTLO.en_event_status_more_status_available_event_pending,              "More Status Available Event Pending|de|Ereignis \"Weitere Statusinformationen verfügbar\" steht an|fr|Nouvel état disponible, événement en cours|es|Evento \"Más estados disponibles\" pendiente|it|Evento \"Disponibili altre informazioni di stato\" in sospeso", 4);

			// All eight values of one byte, from 1 for primary variable out of limits to 128 for
			// device malfunction. 4 and 8 repeat the loop-current texts of the var_event_mask_
			// captions.
			Add (enumTLO.en_event_mask_primary_variable_out_of_limits,              "Primary Variable Out of Limits|de|Primäre Variable außerhalb der Grenzwerte|fr|Variable primaire hors limites|es|Variable primaria fuera de límite|it|Variabile primaria oltre i valori soglia", 1);
			Add (enumTLO.en_event_mask_non_primary_variable_out_of_limits,              "Non-Primary Variable Out of Limits|de|Andere als primäre Variable außerhalb der Grenzwerte|fr|Variable non primaire hors limites|es|Variable no primaria fuera de límite|it|Altra variabile diversa dalla primaria oltre i valori soglia", 2);
			Add (enumTLO.en_event_mask_loop_current_saturated,              "Loop Current Saturated|de|Strommesswert gesättigt|fr|Courant de boucle saturé|es|Corriente de lazo saturada|it|Valore in corrente saturato", 4);
			Add (enumTLO.en_event_mask_loop_current_fixed,              "Loop Current Fixed|de|Strommesswert fest|fr|Courant de boucle fixe|es|Corriente de lazo fija|it|Valore in corrente fisso", 8);
			Add (enumTLO.en_event_mask_more_status_available,              "More Status Available|de|Weitere Statusinformationen verfügbar|fr|Nouvel état disponible|es|Más estados disponibles|it|Sono disponibili altre informazioni di stato", 16);
			Add (enumTLO.en_event_mask_cold_start,              "Cold Start|de|Kaltstart|fr|Démarrage à froid|es|Inicio en frío|it|Avviamento a freddo", 32);
			Add (enumTLO.en_event_mask_configuration_changed,              "Configuration Changed|de|Konfiguration geändert|fr|Configuration changée|es|Cambio de configuración|it|Configurazione modificata", 64);
			Add (enumTLO.en_event_mask_device_malfunction,              "Device Malfunction|de|Fehlfunktion des Gerätes|fr|Dysfonctionnement de l'appareil|es|Funcionamiento del equipo defectuoso|it|Funzionamento difettoso del dispositivo", 128);

			#region Method tls_dyn_command162_cmd19_store_valvabex_burstmode_struct  
				// The caption pair in this region has the same texts as
				// var_burst_extended_command_number_edit in all five parts.
				Add (enumTLO.var_burst_extended_command_number_valvabex,           "Burst Command Number|de|Burst-Kommando-Nummer|fr|Numéro de commande salves|es|Número de comando de Burst|it|Numero del comando burst");
				Add (enumTLO.var_burst_extended_command_number_valvabex_edit,           "Burst Command Number|de|Burst-Kommando-Nummer|fr|Numéro de commande salves|es|Número de comando de Burst|it|Numero del comando burst");

				// Each number is the command number itself: 1, 2, 3, 9, 33 and 48. Every text
				// starts with CMD n, where n equals the third argument. French puts a space before
				// the colon, as in the column prefixes above.
				Add (enumTLO.en_burst_command_number_valvabex_1,              "CMD 1: Primary variable|de|CMD 1: Erste Variable|fr|CMD 1 : variable primaire|es|CMD 1: Primera variable|it|CMD 1: Variabile primaria", 1);
				Add (enumTLO.en_burst_command_number_valvabex_2,              "CMD 2: Loop current and % of range|de|CMD 2: Strommesswert und % des Messbereichs|fr|CMD 2 : courant de boucle et % de plage|es|CMD 2: Valor medido de corriente y % del rango|it|CMD 2: Valore in corrente e % del campo di misura", 2);
				Add (enumTLO.en_burst_command_number_valvabex_3,              "CMD 3: Dynamic variables and loop current|de|CMD 3: Dynamische Variablen und Strommesswert|fr|CMD 3 : variables dynamiques et courant de boucle|es|CMD 3: Variables dinámicas y valor medido de corriente|it|CMD 3: Variabili dinamiche e valore in corrente", 3);
				Add (enumTLO.en_burst_command_number_valvabex_9,              "CMD 9: Device variables with status|de|CMD 9: Gerätevariablen mit Status|fr|CMD 9 : variables d'appareil avec état|es|CMD 9: Variables del equipo con estado|it|CMD 9: Variabili del dispositivo con stato", 9);
				Add (enumTLO.en_burst_command_number_valvabex_33,              "CMD 33: Device variables|de|CMD 33: Gerätevariablen|fr|CMD 33 : variables d'appareil|es|CMD 33: Variables del equipo|it|CMD 33: Variabili del dispositivo", 33);
				Add (enumTLO.en_burst_command_number_valvabex_48,              "CMD 48: Additional device status|de|CMD 48: Erweiterter Gerätestatus|fr|CMD 48 : état appareil additionnel|es|CMD 48: Estado ampliado del equipo|it|CMD 48: Stato esteso del dispositivo", 48);
			# endregion

			// 0 Linear and 4 Special Curve. 1 to 3 have no text in this group.
			Add (enumTLO.en_pv_transfer_function_code_linear,              "Linear|de|Linear|fr|Linéaire|es|Lineal|it|Lineare", 0);
			Add (enumTLO.en_pv_transfer_function_code_special_curve,              "Special Curve|de|Sonderkurve|fr|Courbe spéciale|es|Curva especial|it|Curva speciale", 4);

			// This caption names the linearization mode, and the two numbered entries above carry
			// the choices.
			Add (enumTLO.var_pv_transfer_function_code,             "Linearization Mode|de|Linearisierungsmodus|fr|Mode de linéarisation|es|Modo de linealización|it|Modalità di linearizzazione");

			// These continue the device variable codes after 245. PV is 246 and QV 249, so each
			// code is 246 plus the position from 0 (PV) to 3 (QV).
			Add (enumTLO.en_device_variable_code_pv,              "Primary Variable|de|Erste Variable|fr|Variable primaire|es|Variable primaria|it|Variabile primaria", 246);
			Add (enumTLO.en_device_variable_code_sv,              "Secondary Variable|de|Zweite Variable|fr|Variable secondaire|es|Variable secundaria|it|Variabile secondaria", 247);
			Add (enumTLO.en_device_variable_code_tv,              "Tertiary Variable|de|Dritte Variable|fr|Variable tertiaire|es|Variable terciaria|it|Terza variabile", 248);
			Add (enumTLO.en_device_variable_code_qv,              "Quaternary Variable|de|Vierte Variable|fr|Variable quaternaire|es|Variable cuaternaria|it|Quarta variabile", 249);

			// Each country value is a 16-bit number written in hex. The list follows the English
			// names, not the values: Albania 0x414C comes after Afghanistan 0x4146, while
			// Andorra's 0x4144 is smaller than both. Some literals use lowercase hex digits, such
			// as 0x414c, which give the same number as uppercase.
			Add (enumTLO.en_country_code_afghanistan,              "Afghanistan|de|Afghanistan|fr|Afghanistan|es|Afganistán|it|Afghanistan", 0x4146 );
			Add (enumTLO.en_country_code_albania,              "Albania|de|Albanien|fr|Albanie|es|Albania|it|Albania", 0x414c );
			Add (enumTLO.en_country_code_algeria,              "Algeria|de|Algerien|fr|Algérie|es|Argelia|it|Algeria", 0x445A );
			Add (enumTLO.en_country_code_american_samoa,              "American Samoa|de|Amerikanisch-Samoa|fr|Samoa américaines|es|Samoa Americana|it|Samoa (USA)", 0x4153 );
			Add (enumTLO.en_country_code_andorra,              "Andorra|de|Andorra|fr|Andorre|es|Andorra|it|Andorra", 0x4144 );
			Add (enumTLO.en_country_code_angola,              "Angola|de|Angola|fr|Angola|es|Angola|it|Angola", 0x414F);
			Add (enumTLO.en_country_code_anguilla,              "Anguilla|de|Anguilla|fr|Anguilla|es|Anguila|it|Anguilla", 0x4149 );
			Add (enumTLO.en_country_code_antarctica,              "Antarctica|de|Antarktis|fr|Antarctique|es|Antártico|it|Antartico", 0x4151 );
			Add (enumTLO.en_country_code_antigua_and_barbuda,              "Antigua And Barbuda|de|Antigua und Barbuda|fr|Antigua-et-Barbuda|es|Antigua y Barbuda|it|Antigua e Barbuda", 0x4147 );
			Add (enumTLO.en_country_code_argentina,              "Argentina|de|Argentinien|fr|Argentine|es|Argentina|it|Argentina", 0x4152 );
			Add (enumTLO.en_country_code_armenia,              "Armenia|de|Armenien|fr|Arménie|es|Armenia|it|Armenia", 0x414D );
			Add (enumTLO.en_country_code_aruba,              "Aruba|de|Aruba|fr|Aruba|es|Aruba|it|Aruba", 0x4157 );
			Add (enumTLO.en_country_code_australia,              "Australia|de|Australien|fr|Australie|es|Australia|it|Australia", 0x4155 );
			// Austria (0x4154) and Australia (0x4155) differ by one, while the entries next to
			// them in the list are far apart in value.
			Add (enumTLO.en_country_code_austria,              "Austria|de|Österreich|fr|Autriche|es|Austria|it|Austria", 0x4154 );
			Add (enumTLO.en_country_code_azerbaijan,              "Azerbaijan|de|Aserbaidschan|fr|Azerbaïdjan|es|Azerbaiyán|it|Azerbaijan", 0x415A );
			Add (enumTLO.en_country_code_bahamas,              "Bahamas|de|Bahamas|fr|Bahamas|es|Bahamas|it|Bahamas", 0x4253 );
			Add (enumTLO.en_country_code_bahrain,              "Bahrain|de|Bahrain|fr|Bahrain|es|Bahréin|it|Bahrein", 0x4248 );
			Add (enumTLO.en_country_code_bangladesh,              "Bangladesh|de|Bangladesh|fr|Bangladesh|es|Bangladesh|it|Bangladesh", 0x4244 );
			Add (enumTLO.en_country_code_barbados,              "Barbados|de|Barbados|fr|Barbades|es|Barbados|it|Barbados", 0x4242 );
			Add (enumTLO.en_country_code_belarus,              "Belarus|de|Belarus|fr|Belarus|es|Bielorrusia|it|Belarus", 0x4259 );
			Add (enumTLO.en_country_code_belgium,              "Belgium|de|Belgien|fr|Belgique|es|Bélgica|it|Belgio", 0x4245 );
			// 0x425a is written with a lowercase hex digit. Belize gets the same number as if it
			// were written 0x425A.
			Add (enumTLO.en_country_code_belize,              "Belize|de|Belize|fr|Belize|es|Belice|it|Belize", 0x425a );
			Add (enumTLO.en_country_code_benin,              "Benin|de|Benin|fr|Bénin|es|Benín|it|Benin", 0x424A);
			Add (enumTLO.en_country_code_bermuda,              "Bermuda|de|Bermuda|fr|Bermudes|es|Bermuda|it|Bermuda", 0x424D );
			Add (enumTLO.en_country_code_bhutan,              "Bhutan|de|Bhutan|fr|Bhoutan|es|Bután|it|Bhutan", 0x4254 );
			Add (enumTLO.en_country_code_bolivia,              "Bolivia|de|Bolivien|fr|Bolivie|es|Bolivia|it|Bolivia", 0x424F );
			Add (enumTLO.en_country_code_bosnia_and_herzegowina,              "Bosnia And Herzegowina|de|Bosnien und Herzegowina|fr|Bosnie-Herzégovine|es|Bosnia y Herzegovina|it|Bosnia-Erzegovina", 0x4241 );
			Add (enumTLO.en_country_code_botswana,              "Botswana|de|Botswana|fr|Botswana|es|Botswana|it|Botswana", 0x4257 );
			Add (enumTLO.en_country_code_bouvet_island,              "Bouvet Island|de|Bouvetinsel|fr|Île Bouvet|es|Isla Bouvet|it|Isola di Bouvet", 0x4256 );
			Add (enumTLO.en_country_code_brazil,              "Brazil|de|Brasilien|fr|Brésil|es|Brasil|it|Brasile", 0x4252 );
			Add (enumTLO.en_country_code_british_indian_ocean_territory,              "British Indian Ocean Territory|de|Britisches Territorium im Indischen Ozean|fr|Territoire britannique de l'Océan Indien|es|Territorio británico del océano Índico|it|Territorio britannico dell'Oceano indiano", 0x494F );
			Add (enumTLO.en_country_code_brunei_darussalam,              "Brunei Darussalam|de|Brunei Darussalam|fr|Brunéi Darussalam|es|Sultanato de Brunéi|it|Brunei", 0x424E );
			Add (enumTLO.en_country_code_bulgaria,              "Bulgaria|de|Bulgarien|fr|Bulgarie|es|Bulgaria|it|Bulgaria", 0x4247 );
			Add (enumTLO.en_country_code_burkina_faso,              "Burkina Faso|de|Burkina Faso|fr|Burkina Faso|es|Burkina Faso|it|Burkina Faso", 0x4246 );
			Add (enumTLO.en_country_code_burundi,              "Burundi|de|Burundi|fr|Burundi|es|Burundi|it|Burundi", 0x4249 );
			// Cambodia and Cayman Islands are listed under C but carry values (0x4B48, 0x4B59)
			// close to those of Kenya and Kiribati further down.
			Add (enumTLO.en_country_code_cambodia,              "Cambodia|de|Kambodscha|fr|Cambodge|es|Camboya|it|Cambogia", 0x4B48 );
			Add (enumTLO.en_country_code_cameroon,              "Cameroon|de|Kamerun|fr|Cameroun|es|Camerún|it|Camerun", 0x434D );
			Add (enumTLO.en_country_code_canada,              "Canada|de|Kanada|fr|Canada|es|Canadá|it|Canada", 0x4341 );
			Add (enumTLO.en_country_code_cape_verde,              "Cape Verde|de|Kap Verde|fr|Cap-Vert|es|Cabo Verde|it|Capo Verde", 0x4356 );
			Add (enumTLO.en_country_code_cayman_islands,              "Cayman Islands|de|Kaimaninseln|fr|Îles Cayman|es|Islas Caimán|it|Isole Cayman", 0x4B59 );
			Add (enumTLO.en_country_code_central_african_republic,              "Central African Republic|de|Zentralafrikanische Republik|fr|République centrafricaine|es|República Centroafricana|it|Repubblica Centraficana", 0x4346 );
			Add (enumTLO.en_country_code_chad,              "Chad|de|Tschad|fr|Tchad|es|Chad|it|Ciad", 0x5444 );
			Add (enumTLO.en_country_code_chile,              "Chile|de|Chile|fr|Chili|es|Chile|it|Cile", 0x434C );
			Add (enumTLO.en_country_code_china,              "China|de|China|fr|Chine|es|China|it|Cina", 0x434E );
			Add (enumTLO.en_country_code_christmas_island,              "Christmas Island|de|Weihnachtsinsel|fr|Île Christmas|es|Isla de Navidad|it|Isola di Natale", 0x4358 );
			Add (enumTLO.en_country_code_cocos__keeling__islands,              "Cocos (Keeling) Islands|de|Kokosinseln (Keelinginseln)|fr|Îles Cocos (Keeling)|es|Islas Cocos (Keeling)|it|Isole Cocos (Keeling)", 0x4343 );
			Add (enumTLO.en_country_code_colombia,              "Colombia|de|Kolumbien|fr|Colombie|es|Colombia|it|Colombia", 0x434F );
			Add (enumTLO.en_country_code_comoros,              "Comoros|de|Comoros|fr|Comores|es|Comoros|it|Comore", 0x4b4d );
			Add (enumTLO.en_country_code_congo,              "Congo|de|Kongo|fr|Congo|es|Congo|it|Congo", 0x4347);
			Add (enumTLO.en_country_code_cook_islands,              "Cook Islands|de|Cookinseln|fr|Îles Cook|es|Islas Cook|it|Isole Cook", 0x434B );
			Add (enumTLO.en_country_code_costa_rica,              "Costa Rica|de|Costa Rica|fr|Costa Rica|es|Costa Rica|it|Costa Rica", 0x4352 );
			Add (enumTLO.en_country_code_cote_d_ivoire,              "Cote d'Ivoire|de|Elfenbeinküste|fr|Côte d'Ivoire|es|Costa de Marfil|it|Costa d'Avorio", 0x4349 );
			// Listed under Croatia, but its value 0x4852 lies next to those of Haiti (0x4854) and
			// Honduras (0x484E).
			Add (enumTLO.en_country_code_croatia__local_name__hrvatska_,              "Croatia (local name: Hrvatska)|de|Kroatien (lokaler Name: Hrvatska)|fr|Croatie (nom local : Hrvatska)|es|Croacia (nombre local: Hrvatska)|it|Croazia (nome locale Hrvatska)", 0x4852 );
			Add (enumTLO.en_country_code_cuba,              "Cuba|de|Kuba|fr|Cuba|es|Cuba|it|Cuba", 0x4355 );
			Add (enumTLO.en_country_code_cyprus,              "Cyprus|de|Zypern|fr|Chypre|es|Chipre|it|Cipro", 0x4359 );
			Add (enumTLO.en_country_code_czech_republic,              "Czech Republic|de|Tschechien|fr|République tchèque|es|República Checa|it|Repubblica Ceca", 0x435A );
			Add (enumTLO.en_country_code_denmark,              "Denmark|de|Dänemark|fr|Danemark|es|Dinamarca|it|Danimarca", 0x444B );
			Add (enumTLO.en_country_code_djibouti,              "Djibouti|de|Djibouti|fr|Djibouti|es|Djibuti|it|Gibuti", 0x444A );
			Add (enumTLO.en_country_code_dominica,              "Dominica|de|Dominica|fr|Dominique|es|Dominica|it|Dominica", 0x444D);
			Add (enumTLO.en_country_code_dominican_republic,              "Dominican Republic|de|Dominikanische Republik|fr|République dominicaine|es|República Dominicana|it|Repubblica Dominicana", 0x444F );
			Add (enumTLO.en_country_code_east_timor,              "East Timor|de|Osttimor|fr|Timor oriental|es|Timor Oriental|it|Timor Est", 0x5450 );
			Add (enumTLO.en_country_code_ecuador,              "Ecuador|de|Ekuador|fr|Equateur|es|Ecuador|it|Ecuador", 0x4543 );
			Add (enumTLO.en_country_code_egypt,              "Egypt|de|Ägypten|fr|Egypte|es|Egipto|it|Egitto", 0x4547 );
			Add (enumTLO.en_country_code_el_salvador,              "El Salvador|de|El Salvador|fr|El Salvador|es|El Salvador|it|El Salvador", 0x5356 );
			Add (enumTLO.en_country_code_equatorial_guinea,              "Equatorial Guinea|de|Äquatorial-Guinea|fr|Guinée équatoriale|es|Guinea Ecuatorial|it|Guinea equatoriale", 0x4751 );
			Add (enumTLO.en_country_code_eritrea,              "Eritrea|de|Eritrea|fr|Erythrée|es|Eritrea|it|Eritrea", 0x4552 );
			Add (enumTLO.en_country_code_estonia,              "Estonia|de|Estland|fr|Estonie|es|Estonia|it|Estonia", 0x4545 );
			Add (enumTLO.en_country_code_ethiopia,              "Ethiopia|de|Äthiopien|fr|Ethiopie|es|Etiopía|it|Etiopia", 0x4554 );
			// Not a country: the text marks it SSGFI only in every language. International further
			// down is marked the same way.
			Add (enumTLO.en_country_code_europe__ssgfi_only_,              "Europe (SSGFI only)|de|Europa (nur SSGFI)|fr|Europe (SSGFI uniquement)|es|Europa (sólo SSGFI)|it|Europa (solo SSGFI)", 0x4555 );
			Add (enumTLO.en_country_code_falkland_islands__malvinas_,              "Falkland Islands (Malvinas)|de|Falklandinseln (Malwinen)|fr|Îles Falkland (Malouines)|es|Islas Falkland (Malvinas)|it|Isole Falkland (Malvine)", 0x464B );
			Add (enumTLO.en_country_code_faroe_islands,              "Faroe Islands|de|Färöer|fr|Îles Féroé|es|Islas Feroe|it|Isole Faroer", 0x464f );
			Add (enumTLO.en_country_code_fiji,              "Fiji|de|Fidschi|fr|Fidji|es|Fiji|it|Fiji", 0x464A);
			Add (enumTLO.en_country_code_finland,              "Finland|de|Finnland|fr|Finlande|es|Finlandia|it|Finlandia", 0x4649);
			Add (enumTLO.en_country_code_france,              "France|de|Frankreich|fr|France|es|Francia|it|Francia", 0x4652 );
			Add (enumTLO.en_country_code_france__metropolitan,              "France, Metropolitan|de|Frankreich, Metropolitan|fr|France, métropolitaine|es|Francia, zona metropolitana|it|Francia, metropolitana", 0x4658 );
			Add (enumTLO.en_country_code_french_guiana,              "French Guiana|de|Französisch-Guyana|fr|Guyane française|es|Guayana Francesa|it|Guayana francese", 0x4746 );
			Add (enumTLO.en_country_code_french_polynesia,              "French Polynesia|de|Französisch-Polynesien|fr|Polynésie française|es|Polinesia Francesa|it|Polinesia francese", 0x5046 );
			Add (enumTLO.en_country_code_french_southern_territories,              "French Southern Territories|de|Französische Süd- und Antarktisgebiete|fr|Terres australes et antarctiques françaises|es|Territorios del sur de Francia|it|Territori australi francesi", 0x5446 );
			Add (enumTLO.en_country_code_gabon,              "Gabon|de|Gabun|fr|Gabon|es|Gabón|it|Gabon", 0x4741 );
			Add (enumTLO.en_country_code_gambia,              "Gambia|de|Gambia|fr|Gambie|es|Gambia|it|Gambia", 0x474D );
			Add (enumTLO.en_country_code_georgia,              "Georgia|de|Georgien|fr|Géorgie|es|Georgia|it|Georgia", 0x4745 );
			Add (enumTLO.en_country_code_germany,              "Germany|de|Deutschland|fr|Allemagne|es|Alemania|it|Germania", 0x4445 );
			Add (enumTLO.en_country_code_ghana,              "Ghana|de|Ghana|fr|Ghana|es|Ghana|it|Ghana", 0x4748 );
			Add (enumTLO.en_country_code_gibraltar,              "Gibraltar|de|Gibraltar|fr|Gibraltar|es|Gibraltar|it|Gibilterra", 0x4749 );
			Add (enumTLO.en_country_code_greece,              "Greece|de|Griechenland|fr|Grèce|es|Grecia|it|Grecia", 0x4752 );
			Add (enumTLO.en_country_code_greenland,              "Greenland|de|Grönland|fr|Groenland|es|Groenlandia|it|Groenlandia", 0x474C );
			Add (enumTLO.en_country_code_grenada,              "Grenada|de|Grenada|fr|Grenade|es|Granada|it|Grenada", 0x4744 );
			Add (enumTLO.en_country_code_guadeloupe,              "Guadeloupe|de|Guadeloupe|fr|Guadeloupe|es|Guadalupe|it|Guadalupa", 0x4750 );
			Add (enumTLO.en_country_code_guam,              "Guam|de|Guam|fr|Guam|es|Guam|it|Guam", 0x4755 );
			Add (enumTLO.en_country_code_guatemala,              "Guatemala|de|Guatemala|fr|Guatemala|es|Guatemala|it|Guatemala", 0x4754 );
			Add (enumTLO.en_country_code_guinea,              "Guinea|de|Guinea|fr|Guinée|es|Guinea|it|Guinea", 0x474E );
			Add (enumTLO.en_country_code_guinea_bissau,              "Guinea-Bissau|de|Guinea-Bissau|fr|Guinée-Bissau|es|Guinea-Bissau|it|Guinea-Bissau", 0x4757 );
			Add (enumTLO.en_country_code_guyana,              "Guyana|de|Guyana|fr|Guyane|es|Guyana|it|Guyana", 0x4759 );
			Add (enumTLO.en_country_code_haiti,              "Haiti|de|Haiti|fr|Haïti|es|Haití|it|Haiti", 0x4854 );
			Add (enumTLO.en_country_code_heard_and_mc_donald_islands,              "Heard And Mc Donald Islands|de|Heard und McDonaldinseln|fr|Île Heard et Îles Mcdonald|es|Islas Heard y Mc Donald|it|Isole Heard e Mc Donald", 0x484D );
			Add (enumTLO.en_country_code_honduras,              "Honduras|de|Honduras|fr|Honduras|es|Honduras|it|Honduras", 0x484E );
			Add (enumTLO.en_country_code_hong_kong,              "Hong Kong|de|Hongkong|fr|Hong Kong|es|Hong Kong|it|Hong Kong", 0x484B );
			Add (enumTLO.en_country_code_hungary,              "Hungary|de|Ungarn|fr|Hongrie|es|Hungría|it|Ungheria", 0x4855);
			Add (enumTLO.en_country_code_iceland,              "Iceland|de|Island|fr|Islande|es|Islandia|it|Islanda", 0x4953);
			Add (enumTLO.en_country_code_india,              "India|de|Indien|fr|Inde|es|India|it|India", 0x494E);
			Add (enumTLO.en_country_code_indonesia,              "Indonesia|de|Indonesien|fr|Indonésie|es|Indonesia|it|Indonesia", 0x4944);
			// The second SSGFI-only entry. Its value 0x4949 sits among those of India, Iceland and
			// Israel.
			Add (enumTLO.en_country_code_international__ssgfi_only_,              "International (SSGFI only)|de|International (nur SSGFI)|fr|International (SSGFI uniquement)|es|Internacional (sólo SSGFI)|it|Internazionale (solo SSGFI)", 0x4949);
			Add (enumTLO.en_country_code_iran__islamic_republic_of_,              "Iran (Islamic Republic Of)|de|Iran (Islamische Republik)|fr|Iran (République islamique d')|es|Irán (República Islámica de)|it|Iran (Repubblica islamica)", 0x4952);
			Add (enumTLO.en_country_code_iraq,              "Iraq|de|Irak|fr|Irak|es|Irak|it|Iraq", 0x4951);
			Add (enumTLO.en_country_code_ireland,              "Ireland|de|Irland|fr|Irlande|es|Irlanda|it|Irlanda", 0x4945);
			Add (enumTLO.en_country_code_israel,              "Israel|de|Israel|fr|Israël|es|Israel|it|Israele", 0x494C );
			Add (enumTLO.en_country_code_italy,              "Italy|de|Italien|fr|Italie|es|Italia|it|Italia", 0x4954);
			Add (enumTLO.en_country_code_jamaica,              "Jamaica|de|Jamaika|fr|Jamaïque|es|Jamaica|it|Giamaica", 0x4A4D );
			Add (enumTLO.en_country_code_japan,              "Japan|de|Japan|fr|Japon|es|Japón|it|Giappone", 0x4A50 );
			Add (enumTLO.en_country_code_jordan,              "Jordan|de|Jordanien|fr|Jordanie|es|Jordania|it|Giordania", 0x4A4F );
			Add (enumTLO.en_country_code_kazakhstan,              "Kazakhstan|de|Kasachstan|fr|Kazakhstan|es|Kazajstán|it|Kazakhstan", 0x4B5A );
			Add (enumTLO.en_country_code_kenya,              "Kenya|de|Kenia|fr|Kenya|es|Kenya|it|Kenya", 0x4B45 );
			Add (enumTLO.en_country_code_kiribati,              "Kiribati|de|Kiribati|fr|Kiribati|es|Kiribati|it|Kiribati", 0x4B49 );
			Add (enumTLO.en_country_code_korea__democratic_people_s_republic_of,              "Korea, Democratic People's Republic Of|de|Korea, Demokratische Volksrepublik|fr|Corée, République Populaire Démocratique de|es|Corea, República Popular Democrática de|it|Corea, Repubblica popolare democratica", 0x4B50 );
			Add (enumTLO.en_country_code_korea__republic_of,              "Korea, Republic Of|de|Korea, Republik Korea|fr|Corée, République de|es|Corea, República de|it|Corea, Repubblica", 0x4B52 );
			Add (enumTLO.en_country_code_kuwait,              "Kuwait|de|Kuwait|fr|Koweit|es|Kuwait|it|Kuwait", 0x4B57 );
			Add (enumTLO.en_country_code_kyrgyzstan,              "Kyrgyzstan|de|Kirgisistan|fr|Kirghizistan|es|Kirguistán|it|Kirghizistan", 0x4B47 );
			Add (enumTLO.en_country_code_lao_people_s_democratic_republic,              "Lao People's Democratic Republic|de|Volksdemokratische Republik Laos|fr|République Démocratique Populaire du Laos|es|República Democrática Popular Lao|it|Repubblica democratica popolare del Laos", 0x4C41 );
			Add (enumTLO.en_country_code_latvia,              "Latvia|de|Lettland|fr|Lettonie|es|Letonia|it|Lettonia", 0x4C56 );
			Add (enumTLO.en_country_code_lebanon,              "Lebanon|de|Libanon|fr|Liban|es|Líbano|it|Libano", 0x4C42 );
			Add (enumTLO.en_country_code_lesotho,              "Lesotho|de|Lesotho|fr|Lesotho|es|Lesotho|it|Lesotho", 0x4C53 );
			Add (enumTLO.en_country_code_liberia,              "Liberia|de|Liberia|fr|Libéria|es|Liberia|it|Liberia", 0x4C52 );
			Add (enumTLO.en_country_code_libyan_arab_jamahiriya,              "Libyan Arab Jamahiriya|de|Libysch-Arabische Dschamahirija|fr|Jamahiriya arabe libyenne|es|Gran República Árabe Libia Popular|it|Libia", 0x4C59 );
			Add (enumTLO.en_country_code_liechtenstein,              "Liechtenstein|de|Liechtenstein|fr|Liechtenstein|es|Liechtenstein|it|Liechtenstein", 0x4C49 );
			Add (enumTLO.en_country_code_lithuania,              "Lithuania|de|Litauen|fr|Lithuanie|es|Lituania|it|Lituania", 0x4C54 );
			Add (enumTLO.en_country_code_luxembourg,              "Luxembourg|de|Luxemburg|fr|Luxembourg|es|Luxemburgo|it|Lussemburgo", 0x4C55 );
			Add (enumTLO.en_country_code_macau,              "Macau|de|Macao|fr|Macao|es|Macau|it|Macau", 0x4D4F );
			Add (enumTLO.en_country_code_macedonia__the_former_yugoslav_republic_of,              "Macedonia, The Former Yugoslav Republic Of|de|Mazedonien, Ehemalige jugoslawische Republik Mazedonien|fr|Macédoine, Ex-République yougoslave de|es|Macedonia, la antigua República de Yugoslavia|it|Macedonia, ex Repubblica jugoslava di", 0x4D4B );
			Add (enumTLO.en_country_code_madagascar,              "Madagascar|de|Madagaskar|fr|Madagascar|es|Madagascar|it|Madagascar", 0x4D47);
			Add (enumTLO.en_country_code_malawi,              "Malawi|de|Malawi|fr|Malawi|es|Malaui|it|Malawi", 0x4D57);
			Add (enumTLO.en_country_code_malaysia,              "Malaysia|de|Malaysia|fr|Malaisie|es|Malasia|it|Malesia", 0x4D59 );
			Add (enumTLO.en_country_code_maldives,              "Maldives|de|Malediven|fr|Maldives|es|Maldivas|it|Maldive", 0x4D56 );
			Add (enumTLO.en_country_code_mali,              "Mali|de|Mali|fr|Mali|es|Mali|it|Mali", 0x4D4C );
			Add (enumTLO.en_country_code_malta,              "Malta|de|Malta|fr|Malte|es|Malta|it|Malta", 0x4D54 );
			Add (enumTLO.en_country_code_marshall_islands,              "Marshall Islands|de|Marshallinseln|fr|Îles Marshall|es|Islas Marshall|it|Isole Marshall", 0x4D48 );
			Add (enumTLO.en_country_code_martinique,              "Martinique|de|Martinique|fr|Martinique|es|Martinica|it|Martinica", 0x4D51 );
			Add (enumTLO.en_country_code_mauritania,              "Mauritania|de|Mauretanien|fr|Mauritanie|es|Mauritania|it|Mauritania", 0x4D52 );
			Add (enumTLO.en_country_code_mauritius,              "Mauritius|de|Mauritius|fr|Maurice|es|Mauricio|it|Mauritius", 0x4D55 );
			Add (enumTLO.en_country_code_mayotte,              "Mayotte|de|Mayotte|fr|Mayotte|es|Mayotte|it|Mayotte", 0x5954);
			Add (enumTLO.en_country_code_mexico,              "Mexico|de|Mexiko|fr|Mexique|es|México|it|Messico", 0x4D58 );
			Add (enumTLO.en_country_code_micronesia__federated_states_of,              "Micronesia, Federated States Of|de|Mikronesien, Föderierte Staaten von Mikronesien|fr|Micronésie, Etats fédérés de|es|Micronesia, Estados Federados de|it|Micronesia, Stati federati", 0x464D );
			Add (enumTLO.en_country_code_moldova__republic_of,              "Moldova, Republic Of|de|Moldau, Republik Moldau|fr|Moldavie, République de|es|Moldavia, República de|it|Moldova, Repubblica", 0x4D44 );
			Add (enumTLO.en_country_code_monaco,              "Monaco|de|Monaco|fr|Monaco|es|Mónaco|it|Monaco", 0x4D43 );
			Add (enumTLO.en_country_code_mongolia,              "Mongolia|de|Mongolei|fr|Mongolie|es|Mongolia|it|Mongolia", 0x4D4E );
			Add (enumTLO.en_country_code_montserrat,              "Montserrat|de|Montserrat|fr|Montserrat|es|Montserrat|it|Montserrat", 0x4D53 );
			Add (enumTLO.en_country_code_morocco,              "Morocco|de|Marokko|fr|Maroc|es|Marruecos|it|Marocco", 0x4D41);
			Add (enumTLO.en_country_code_mozambique,              "Mozambique|de|Mosambik|fr|Mozambique|es|Mozambique|it|Mozambico", 0x4D5A );
			Add (enumTLO.en_country_code_myanmar,              "Myanmar|de|Myanmar|fr|Myanmar|es|Myanmar|it|Myanmar", 0x4D4D );
			Add (enumTLO.en_country_code_namibia,              "Namibia|de|Namibia|fr|Namibie|es|Namibia|it|Namibia", 0x4E41);
			Add (enumTLO.en_country_code_nauru,              "Nauru|de|Nauru|fr|Nauru|es|Nauru|it|Nauru", 0x4E52 );
			Add (enumTLO.en_country_code_nepal,              "Nepal|de|Nepal|fr|Népal|es|Nepal|it|Nepal", 0x4E50 );
			Add (enumTLO.en_country_code_netherlands,              "Netherlands|de|Niederlande|fr|Pays-Bas|es|Países Bajos|it|Paesi Bassi", 0x4E4C );
			// Listed under N, but its value 0x414E lies beside Andorra's and Albania's.
			Add (enumTLO.en_country_code_netherlands_antilles,              "Netherlands Antilles|de|Niederländische Antillen|fr|Antilles néerlandaises|es|Antillas Neerlandesas|it|Antille olandesi", 0x414E );
			Add (enumTLO.en_country_code_new_caledonia,              "New Caledonia|de|Neukaledonien|fr|Nouvelle Calédonie|es|Nueva Caledonia|it|Nuova Caledonia", 0x4E43 );
			Add (enumTLO.en_country_code_new_zealand,              "New Zealand|de|Neuseeland|fr|Nouvelle-Zélande|es|Nueva Zelanda|it|Nuova Zelanda", 0x4E5A );
			Add (enumTLO.en_country_code_nicaragua,              "Nicaragua|de|Nicaragua|fr|Nicaragua|es|Nicaragua|it|Nicaragua", 0x4E49 );
			Add (enumTLO.en_country_code_niger,              "Niger|de|Niger|fr|Niger|es|Níger|it|Niger", 0x4E45 );
			Add (enumTLO.en_country_code_nigeria,              "Nigeria|de|Nigeria|fr|Nigéria|es|Nigeria|it|Nigeria", 0x4E47 );
			Add (enumTLO.en_country_code_niue,              "Niue|de|Niue|fr|Nioué|es|Niue|it|Niue", 0x4E55 );
			Add (enumTLO.en_country_code_norfolk_island,              "Norfolk Island|de|Norfolkinsel|fr|Île Norfolk|es|Isla Norfolk|it|Isola Norfolk", 0x4E46 );
			Add (enumTLO.en_country_code_northern_mariana_islands,              "Northern Mariana Islands|de|Nördliche Marianen|fr|Îles Mariannes du Nord|es|Islas Marianas del Norte|it|Marianne settentrionali", 0x4D50 );
			Add (enumTLO.en_country_code_norway,              "Norway|de|Norwegen|fr|Norvège|es|Noruega|it|Norvegia", 0x4E4F );
			Add (enumTLO.en_country_code_oman,              "Oman|de|Oman|fr|Oman|es|Omán|it|Oman", 0x4F4D);
			Add (enumTLO.en_country_code_pakistan,              "Pakistan|de|Pakistan|fr|Pakistan|es|Pakistán|it|Pakistan", 0x504B );
			Add (enumTLO.en_country_code_palau,              "Palau|de|Palau|fr|Palaos|es|Palaos|it|Palau", 0x5057 );
			Add (enumTLO.en_country_code_panama,              "Panama|de|Panama|fr|Panama|es|Panamá|it|Panama", 0x5041 );
			Add (enumTLO.en_country_code_papua_new_guinea,              "Papua New Guinea|de|Papua-Neuguinea|fr|Papouasie-Nouvelle-Guinée|es|Papua-nueva Guinea|it|Papua-Nuova Guinea", 0x5047 );
			Add (enumTLO.en_country_code_paraguay,              "Paraguay|de|Paraguay|fr|Paraguay|es|Paraguay|it|Paraguay", 0x5059 );
			Add (enumTLO.en_country_code_peru,              "Peru|de|Peru|fr|Pérou|es|Perú|it|Perù", 0x5045 );
			Add (enumTLO.en_country_code_philippines,              "Philippines|de|Philippinen|fr|Philippines|es|Filipinas|it|Filippine", 0x5048 );
			Add (enumTLO.en_country_code_pitcairn,              "Pitcairn|de|Pitcairn|fr|Pitcairn|es|Pitcairn|it|Pitcairn", 0x504E );
			Add (enumTLO.en_country_code_poland,              "Poland|de|Polen|fr|Pologne|es|Polonia|it|Polonia", 0x504C );
			Add (enumTLO.en_country_code_portugal,              "Portugal|de|Portugal|fr|Portugal|es|Portugal|it|Portogallo", 0x5054 );
			Add (enumTLO.en_country_code_puerto_rico,              "Puerto Rico|de|Puerto Rico|fr|Porto Rico|es|Puerto Rico|it|Portorico", 0x5052 );
			Add (enumTLO.en_country_code_qatar,              "Qatar|de|Qatar|fr|Qatar|es|Qatar|it|Qatar", 0x5141 );
			Add (enumTLO.en_country_code_reunion,              "Reunion|de|Reunion|fr|Réunion|es|Reunión|it|Riunione", 0x5245 );
			Add (enumTLO.en_country_code_romania,              "Romania|de|Rumänien|fr|Roumanie|es|Rumania|it|Romania", 0x524F );
			Add (enumTLO.en_country_code_russian_federation,              "Russian Federation|de|Russische Föderation|fr|Fédération russe|es|Federación Rusa|it|Federazione russa", 0x5255 );
			Add (enumTLO.en_country_code_rwanda,              "Rwanda|de|Ruanda|fr|Rwanda|es|Rwanda|it|Ruanda", 0x5257 );
			Add (enumTLO.en_country_code_saint_kitts_and_nevis,              "Saint Kitts And Nevis|de|St. Kitts und Nevis|fr|Saint-Kitts-et-Nevis|es|San Cristóbal y Nieves|it|Saint Kitts e Nevis", 0x4B4E );
			Add (enumTLO.en_country_code_saint_lucia,              "Saint Lucia|de|St. Lucia|fr|Sainte-Lucie|es|Santa Lucía|it|Santa Lucia", 0x4C43 );
			Add (enumTLO.en_country_code_saint_vincent_and_the_grenadines,              "Saint Vincent And The Grenadines|de|St. Vincent und die Grenadinen|fr|Saint-Vincent-et-les-Grenadines|es|San Vicente y las Granadinas|it|Saint Vincent e Grenadine", 0x5643 );
			Add (enumTLO.en_country_code_samoa,              "Samoa|de|Samoa|fr|Samoa|es|Samoa|it|Samoa", 0x5753 );
			Add (enumTLO.en_country_code_san_marino,              "San Marino|de|San Marino|fr|Saint-Marin|es|San Marino|it|San Marino", 0x534D );
			Add (enumTLO.en_country_code_sao_tome_and_principe,              "Sao Tome And Principe|de|Sao Tomé und Príncipe|fr|Sao Tomé-et-Principe|es|Santo Tomé y Príncipe|it|Sao Tomé e Principe", 0x5354 );
			Add (enumTLO.en_country_code_saudi_arabia,              "Saudi Arabia|de|Saudi-Arabien|fr|Arabie saoudite|es|Arabia Saudita|it|Arabia Saudita", 0x5341);
			Add (enumTLO.en_country_code_senegal,              "Senegal|de|Senegal|fr|Sénégal|es|Senegal|it|Senegal", 0x534E );
			Add (enumTLO.en_country_code_seychelles,              "Seychelles|de|Seychellen|fr|Seychelles|es|Seychelles|it|Seychelles", 0x5343 );
			Add (enumTLO.en_country_code_sierra_leone,              "Sierra Leone|de|Sierra Leone|fr|Sierra Leone|es|Sierra Leona|it|Sierra Leone", 0x534C);
			Add (enumTLO.en_country_code_singapore,              "Singapore|de|Singapur|fr|Singapour|es|Singapur|it|Singapore", 0x5347 );
			Add (enumTLO.en_country_code_slovakia__slovak_republic_,              "Slovakia (Slovak Republic)|de|Slowakei (Slowakische Republik)|fr|Slovaquie (République slovaque)|es|Eslovaquia (República Eslovaca)|it|Slovacchia (Repubblica slovacca)", 0x534B );
			Add (enumTLO.en_country_code_slovenia,              "Slovenia|de|Slowenien|fr|Slovénie|es|Eslovenia|it|Slovenia", 0x5349 );
			Add (enumTLO.en_country_code_solomon_islands,              "Solomon Islands|de|Salomonen|fr|Îles Salomon|es|Islas Salomón|it|Isole Salomone", 0x5342 );
			Add (enumTLO.en_country_code_somalia,              "Somalia|de|Somalia|fr|Somalie|es|Somalia|it|Somalia", 0x534F);
			// South Africa's value 0x5A41 is grouped with those of Zambia and Zimbabwe, not with
			// the S entries around it.
			Add (enumTLO.en_country_code_south_africa,              "South Africa|de|Südafrika|fr|Afrique du Sud|es|Suráfrica|it|Sud Africa", 0x5A41);
			Add (enumTLO.en_country_code_south_georgia_and_the_south_sandwich_islands,              "South Georgia And The South Sandwich Islands|de|Südgeorgien und die Südlichen Sandwichinseln|fr|Géorgie du Sud et les îles Sandwich du Sud|es|Islas Georgias del Sur y Sandwich del Sur|it|Georgia del sud e isole Sandwich meridionali", 0x4753 );
			Add (enumTLO.en_country_code_spain,              "Spain|de|Spanien|fr|Espagne|es|España|it|Spagna", 0x4553 );
			Add (enumTLO.en_country_code_sri_lanka,              "Sri Lanka|de|Sri Lanka|fr|Sri Lanka|es|Sri Lanka|it|Sri Lanka", 0x4C4B);
			Add (enumTLO.en_country_code_st__helena,              "St. Helena|de|St. Helena|fr|Sainte-Hélène|es|Santa Helena|it|Sant'Elena", 0x5348 );
			Add (enumTLO.en_country_code_st__pierre_and_miquelon,              "St. Pierre And Miquelon|de|St. Pierre und Miquelon|fr|Saint-Pierre-et-Miquelon|es|San Pedro y Miguelón|it|Saint-Pierre e Miquelon", 0x504D);
			Add (enumTLO.en_country_code_sudan,              "Sudan|de|Sudan|fr|Soudan|es|Sudán|it|Sudan", 0x5344);
			Add (enumTLO.en_country_code_suriname,              "Suriname|de|Suriname|fr|Suriname|es|Surinam|it|Suriname", 0x5352);
			Add (enumTLO.en_country_code_svalbard_and_jan_mayen_islands,              "Svalbard And Jan Mayen Islands|de|Svalbard und Jan Mayen Islands|fr|Îles Svalbard et Jan Mayen|es|Islas Svalbard y Jan Mayen|it|Isole Svalbard e Jan Mayen", 0x534A );
			Add (enumTLO.en_country_code_swaziland,              "Swaziland|de|Swasiland|fr|Swaziland|es|Suazilandia|it|Swaziland", 0x535A);
			Add (enumTLO.en_country_code_sweden,              "Sweden|de|Schweden|fr|Suède|es|Suecia|it|Svezia", 0x5345);
			// Listed under S, but its value 0x4348 sits next to Chile's 0x434C and China's 0x434E.
			Add (enumTLO.en_country_code_switzerland,              "Switzerland|de|Schweiz|fr|Suisse|es|Suiza|it|Svizzera", 0x4348 );
			Add (enumTLO.en_country_code_syrian_arab_republic,              "Syrian Arab Republic|de|Syrien, Arabische Republik Syrien|fr|République arabe syrienne|es|República árabe de Siria|it|Repubblica araba siriana", 0x5359 );
			Add (enumTLO.en_country_code_taiwan__province_of_china,              "Taiwan, Province Of China|de|Taiwan|fr|Taiwan, Province de Chine|es|Taiwán, Provincia de China|it|Taiwan, Repubblica di Cina", 0x5457);
			Add (enumTLO.en_country_code_tajikistan,              "Tajikistan|de|Tadschikistan|fr|Tadjikistan|es|Tayikistán|it|Tagikistan", 0x544A);
			Add (enumTLO.en_country_code_tanzania__united_republic_of,              "Tanzania, United Republic Of|de|Tansania, Vereinigte Republik Tansania|fr|Tanzanie, République-Unie de|es|Tanzania, República Unida de|it|Tanzania, Repubblica unita", 0x545A );
			Add (enumTLO.en_country_code_thailand,              "Thailand|de|Thailand|fr|Thaïlande|es|Tailandia|it|Thailandia", 0x5448);
			Add (enumTLO.en_country_code_togo,              "Togo|de|Togo|fr|Togo|es|Togo|it|Togo", 0x5447 );
			Add (enumTLO.en_country_code_tokelau,              "Tokelau|de|Tokelau|fr|Tokélaou|es|Tokelau|it|Tokelau", 0x544B );
			Add (enumTLO.en_country_code_tonga,              "Tonga|de|Tonga|fr|Tonga|es|Tonga|it|Tonga", 0x544F);
			Add (enumTLO.en_country_code_trinidad_and_tobago,              "Trinidad And Tobago|de|Trinidad und Tobago|fr|Trinité-et-Tobago|es|Trinidad y Tobago|it|Trinidad e Tobago", 0x5454 );
			Add (enumTLO.en_country_code_tunisia,              "Tunisia|de|Tunesien|fr|Tunisie|es|Túnez|it|Tunisia", 0x544E);
			Add (enumTLO.en_country_code_turkey,              "Turkey|de|Türkei|fr|Turquie|es|Turquía|it|Turchia", 0x5452 );
			Add (enumTLO.en_country_code_turkmenistan,              "Turkmenistan|de|Turkmenistan|fr|Turkménistan|es|Turkmenistán|it|Turkmenistan", 0x544D );
			Add (enumTLO.en_country_code_turks_and_caicos_islands,              "Turks And Caicos Islands|de|Turks- und Caicosinseln|fr|Îles Turks-et-Caicos|es|Islas Turcas y Caicos|it|Isole Turks e Caicos", 0x5443 );
			Add (enumTLO.en_country_code_tuvalu,              "Tuvalu|de|Tuvalu|fr|Tuvalu|es|Tuvalu|it|Tuvalu", 0x5456 );
			Add (enumTLO.en_country_code_uganda,              "Uganda|de|Uganda|fr|Ouganda|es|Uganda|it|Uganda", 0x5547 );
			Add (enumTLO.en_country_code_ukraine,              "Ukraine|de|Ukraine|fr|Ukraine|es|Ucrania|it|Ucraina", 0x5541 );
			Add (enumTLO.en_country_code_united_arab_emirates,              "United Arab Emirates|de|Vereinigte Arabische Emirate|fr|Emirats arabes unis|es|Emiratos Árabes Unidos|it|Emirati arabi uniti", 0x4145 );
			// The German part reads only Großbritannien, while the untagged and Italian parts add
			// UK in parentheses.
			Add (enumTLO.en_country_code_united_kingdom__uk_,              "United Kingdom (UK)|de|Großbritannien|fr|Royaume-Uni (R.-U.)|es|Reino Unido|it|Regno Unito (UK)", 0x4742 );
			Add (enumTLO.en_country_code_united_states,              "United States|de|USA|fr|Etats-Unis|es|Estados Unidos|it|Stati Uniti", 0x5553 );
			Add (enumTLO.en_country_code_united_states_minor_outlying_islands,              "United States Minor Outlying Islands|de|US Minor Outlying Islands|fr|Îles mineures éloignées des Etats-Unis|es|Islas Ultramarinas de Estados Unidos|it|Isole minori periferiche degli Stati Uniti", 0x554D );
			Add (enumTLO.en_country_code_uruguay,              "Uruguay|de|Uruguay|fr|Uruguay|es|Uruguay|it|Uruguay", 0x5559 );
			Add (enumTLO.en_country_code_uzbekistan,              "Uzbekistan|de|Usbekistan|fr|Ouzbékistan|es|Uzbekistán|it|Uzbekistan", 0x555A );
			Add (enumTLO.en_country_code_vanuatu,              "Vanuatu|de|Vanuatu|fr|Vanuatu|es|Vanuatu|it|Vanuatu", 0x5655 );
			Add (enumTLO.en_country_code_vatican_city_state__holy_see_,              "Vatican City State (Holy See)|de|Staat Vatikanstadt (Heiliger Stuhl)|fr|Etat de la Cité du Vatican (Saint-Siège)|es|Ciudad-Estado del Vaticano (Estados Pontificios)|it|Città del Vaticano (Santa Sede)", 0x5641 );
			Add (enumTLO.en_country_code_venezuela,              "Venezuela|de|Venezuela|fr|Venezuela|es|Venezuela|it|Venezuela", 0x5645 );
			Add (enumTLO.en_country_code_viet_nam,              "Viet Nam|de|Vietnam|fr|Viet Nam|es|Vietnam|it|Vietnam", 0x564E );
			Add (enumTLO.en_country_code_virgin_islands__british_,              "Virgin Islands (British)|de|Jungferninseln (Britische Jungferninseln)|fr|Îles Vierges (britanniques)|es|Islas Vírgenes (británicas|it|Isole Vergini britanniche", 0x5647 );
			Add (enumTLO.en_country_code_virgin_islands__u_s__,              "Virgin Islands (U.S.)|de|Jungferninseln (Amerikanische Jungferninseln.)|fr|Îles Vierges (des Etats-Unis)|es|Islas Vírgenes (americanas)|it|Isole Vergini americane", 0x5649 );
			Add (enumTLO.en_country_code_wallis_and_futuna_islands,              "Wallis And Futuna Islands|de|Wallis und Futuna|fr|Îles Wallis-et-Futuna|es|Islas Wallis y Futuna|it|Isole Wallis e Futuna", 0x5746 );
			Add (enumTLO.en_country_code_western_sahara,              "Western Sahara|de|Westsahara|fr|Sahara occidental|es|Sáhara Oriental|it|Sahara occidentale", 0x4548 );
			Add (enumTLO.en_country_code_yemen,              "Yemen|de|Jemen|fr|Yémen|es|Yemen|it|Yemen", 0x5945 );
			Add (enumTLO.en_country_code_yugoslavia,              "Yugoslavia|de|Jugoslawien|fr|Yougoslavie|es|Yugoslavia|it|Iugoslavia", 0x5955 );
			Add (enumTLO.en_country_code_zaire,              "Zaire|de|Zaire|fr|Zaïre|es|Zaire|it|Zaire", 0x5A52 );
			Add (enumTLO.en_country_code_zambia,              "Zambia|de|Sambia|fr|Zambie|es|Zambia|it|Zambia", 0x5A4D );
			Add (enumTLO.en_country_code_zimbabwe,              "Zimbabwe|de|Simbabwe|fr|Zimbabwe|es|Zimbabue|it|Zimbabwe", 0x5A57 );

			// Singular and plural menu captions spelled Neighbor. The counting captions earlier
			// use Neighbour.
			Add (enumTLO.menu_diagnosis_neighbor,											    "Neighbor|de|Nachbargerät|fr|Voisin|es|Vecino|it|Dispositivo vicino");
			Add (enumTLO.menu_diagnosis_neighbors,											    "Neighbors|de|Nachbargeräte|fr|Voisins|es|Vecinos|it|Dispositivi vicini");

			// Six flash-update states numbered 0 to 5, from try update to original running.
			// Several German and Italian parts spell out that the original is firmware.
			Add (enumTLO.en_flash_update_try_update,              "try update|de|Versuchen Sie, eine Aktualisierung vorzunehmen.|fr|essayer de mettre à jour|es|intentar una actualización|it|Tentare un aggiornamento", 0);
			Add (enumTLO.en_flash_update_update_ok,              "update OK|de|Aktualisierung OK|fr|mise à jour OK|es|actualización confirmada|it|Aggiornamento OK", 1);
			Add (enumTLO.en_flash_update_back_to_original,              "back to original|de|Zurück zur Original-Firmware|fr|retour à l'original|es|regreso al original|it|Tornare al firmware originale", 2);
			Add (enumTLO.en_flash_update_waiting_for_ok,              "waiting for OK|de|Warten auf OK|fr|attente de l'état OK|es|esperando confirmación|it|In attesa di OK", 3);
			Add (enumTLO.en_flash_update_update_running,              "update running|de|Aktualisierung läuft|fr|mise à jour en cours|es|actualización en curso|it|Aggiornamento in corso", 4);
			Add (enumTLO.en_flash_update_original_running,              "original running|de|Original-Firmware läuft|fr|origine en cours|es|original en curso|it|Firmware originale attivo", 5);
			
			// The last eight entries are English only, one field each. Two match full captions
			// elsewhere: label_function_update_firmaware has the English of
			// root_menu_online_update, and label_function_device_dtm_info that of
			// menu_device_dtm_info.
			Add (enumTLO.label_function_reset,                    "Reset");
			Add (enumTLO.label_function_lock_unlock,              "Lock / Unlock");
			Add (enumTLO.label_function_update_firmaware,         "Update firmware");
			// Set DTM Addresses and Set Device Addresses use the plural, while the root_menu
			// captions at the top use the singular, Set DTM Address and Set Device Address.
			Add (enumTLO.label_function_set_dtm_addresses,        "Set DTM Addresses");
			Add (enumTLO.label_function_set_device_addresses,     "Set Device Addresses");
			Add (enumTLO.label_function_device_dtm_info,          "Device DTM Info");
			Add (enumTLO.label_function_self_test,                "Self Test");
			Add (enumTLO.label_function_about,                    "About ...");
      
		}
  }      
}
