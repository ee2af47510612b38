/*
 * Holds the display texts for a device driver's user interface. Public string constants supply
 * progress, confirmation and error messages. A table built once in the constructor maps each
 * registered enumTLO member to a CLabelItem carrying a caption plus either a help text or an
 * integer value. The constructor fills the private Hashtable through three private Add overloads,
 * and GetLabel, GetHelpLabel and GetValue only read it afterwards. A member that was never added
 * yields the marker string "#name#" or Int32.MinValue rather than an exception. Because
 * Hashtable.Add throws on a repeated key, each member can be registered only once.
 */
using System;
using System.Collections;

namespace DeviceDriver
{
	/// <summary>
	/// Strings for menu items and replays.
	/// </summary>
	public class CLabel
	{
		/// <summary>
		/// Captions for the two transfer directions. As public const fields their text is compiled
		/// into every calling assembly, so a changed value reaches callers only after they are
		/// rebuilt.
		/// </summary>
		public const string _cstrProgressUpload              = "Upload";
		public const string _cstrProgressDownload            = "Download";

		/// <summary>
		/// Failure messages for the two transfer directions. They end with an exclamation mark and,
		/// unlike the range and error texts below, have no trailing colon for appended detail.
		/// </summary>
		public const string _cstrUploadFailed                = "Upload failed!";
		public const string _cstrDownloadFailed              = "Download failed!";
		/// <summary>
		/// Ends with a colon and names no parameter itself, so the sentence is only complete once a
		/// parameter name is appended to it.
		/// </summary>
		public const string _cstrDownloadFailRange           = "Download not started because of an out of bounds value in parameter:";
		/// <summary>
		/// Also ends with a colon; the error text or code is not part of the constant.
		/// </summary>
		public const string _cstrFailedWithError             = "Failed with error:";
	
		/// <summary>
		/// Reports only that the self-test began; the result is read from status flags, such as the
		/// entry registered below under en_device_specific_status_1_self_test.
		/// </summary>
		public const string _cstrSelfTestStarted                                     = "Self-test started. See status flags for result.";
		/// <summary>
		/// The reset texts come in the order confirm, execute, abort and succeeded; the
		/// confirmation warns that the connection drops for a while during the reset.
		/// </summary>
		public const string _cstrConfirmReset                                        = "Perform device reset? During reset the connection to the device is lost for some seconds.";
		public const string _cstrExecuteReset                                        = "Execute Device Reset. Please wait...";
		public const string _cstrAbortingMethod                                      = "An error occured during Device Reset. The process will be aborted.";
		public const string _cstrResetSucceeded                                      = "Reset succeeded. Please wait...";
		/// <summary>
		/// Start of the instrument list rebuild group, which follows the same confirm, execute,
		/// abort and succeeded pattern as the device reset texts above.
		/// </summary>
		public const string _cstrConfirmResetInstrumentList			                 = "Perform rebuild of instrument list? Modbus mapping might be impaired. During rebuild the connection to the device will be lost for a few seconds.";
		public const string _cstrExecuteResetInstrumentList                          = "Execute Instrument List Reset. Please wait…";
		public const string _cstrAbortResetInstrumentList                            = "An error occured during Instrument List Reset. The process will be aborted";
		/// <summary>
		/// Differs from the plain abort text above: it covers the case where the list was reset but
		/// not activated, and tells the user to restart the gateway.
		/// </summary>
		public const string _cstrAbortResetInstrumentListAfterDeviceReset            = "An Error occured during Instrument List Reset. The Instrument List was resettet, but could not be activated. Please restart the Gateway to activate the Instrument List.";
		public const string _cstrResetInstrumentListSucceeded                        = "Reset instrument list succeeded. Please wait...";
		/// <summary>
		/// Constants named ShadowList use the wording "Backup Instrument List" toward the user,
		/// which matches the caption root_menu_shadowlist gets in the table below.
		/// </summary>
		public const string _cstrConfirmActivateShadowList                           = "Activate Backup Instrument List? During Activation of Backup List the connection to the device is lost for some seconds.";
        public const string _cstrExecuteActivateShadowList                           = "Execute Activation of Backup Instrument List. Please wait…";
		public const string _cstrAbortActivateShadowList                             = "An error occured during Activation of Backup List. The process will be aborted.";
        /// <summary>
        /// Same text as _cstrAbortActivateShadowListAfterWrite. The two are separate constants, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public const string _cstrAbortActivateShadowListAfterDeviceReset             = "An Error occured during Activation of Backup Instrument List. The Backup Instrument List was load successfully into the Device, but could not be activated. Please restart the Gateway to activate the Backup instrument List. The process will be aborted.";
		public const string _cstrResetActivateShadowSucceeded                        = "Activate Backup Instrument List succeeded. Please wait...";
		/// <summary>
		/// Confirm, success and failure texts for deleting a sub device; the failure text ends with
		/// "Error:" so the error can follow it.
		/// </summary>
		public const string _cstrConfirmDeleteSubDevice				                 = "Delete selected device?";
		public const string _cstrSubDeviceDeleted					                 = "Sub device deleted.";
		public const string _cstrSubDeviceDeleteFailure			                     = "Delete sub device was not possible. Error:";
		/// <summary>
		/// Confirmation for reforming the network; it warns that the operation can take a long time
		/// depending on network size.
		/// </summary>
		public const string _cstrConfirmReformNetwork				                 = "Reform network? Depending on the network size, this might take 60 minutes.";
		public const string _cstrReadLiveList				                         = "Reading live list. Please wait...";
		/// <summary>
		/// Progress texts shown while the live list is read and while the connection is being
		/// established.
		/// </summary>
		public const string _cstrWaitForOnline				                         = "DTM connects to device. Please wait ...";
		/// <summary>
		/// States a hardware precondition, security mode set by a DIP switch; this class holds only
		/// the text and reads no switch state.
		/// </summary>
		public const string _cstrWriteJoinKeyOnlyInSecurityMode                      = "Changing join key is only possible when security mode is active (DIP switch 8 ON).";
		public const string _cstrConfirmWriteJoinKey                                 = "Confirm to write the new join key";
		/// <summary>
		/// The \r\n pairs are Windows line breaks, so this text shows as several paragraphs; the
		/// break inside the last sentence is part of the string as well.
		/// </summary>
		public const string _cstrWriteJoinKeyRestart                                 = "The new Network ID and Join Key have been written successfully.\r\n\r\nTo activate the new Network ID, the network must be reformed.\r\n\r\nThe new join key is now active. Devices which should (re)join the network e.g. after Gateway or Device\r\npower loss,communication loss, or Network reform action must carry the new Join Key from now on.";
		public const string _cstrWriteJoinKeyFailure				                 = "Writing join key was not possible. Error:";
		/// <summary>
		/// The written blacklist takes effect only after a device reset, which this text asks the
		/// user to perform; the next constant covers a failed write.
		/// </summary>
		public const string _cstrChannelBlackListWritten			                 = "Execute a Device Reset in order to activate the written channel black list.";
		public const string _cstrAbortingMethodChannelBlackList	                     = "An error occured during Channel Black List write. The process will be aborted.";
		/// <summary>
		/// The confirmation text carries its own \r\n breaks and warns that wrong Ethernet values
		/// can cut off communication; success and failure texts follow.
		/// </summary>
		public const string _cstrWriteEthernetVariablesConfirm                       = "Do you want to write the Ethernet Parameters to the device?\r\n\r\nTake care that all Ethernet Parameters are set correctly, otherwise it may no\r\nlonger be possible to communicate with the device.";
		public const string _cstrWriteEthernetVariablesSucceeded                     = "The Ethernet Parameters have been written successfully.";
		public const string _cstrWriteEthernetVariablesFailed                        = "Writing of the Ethernet Parameters failed!";
		/// <summary>
		/// Starts in lower case and has no closing punctuation, so it reads as a fragment of a
		/// longer message.
		/// </summary>
		public const string _cstrMethodCommunicationError = "communication error";
		/// <summary>
		/// Ends just before the response code, which is not part of the constant.
		/// </summary>
		public const string _cstrMethodCommandFailed = "command failed with response code";
		
		/// <summary>
		/// The shadow list write texts use the same confirm, execute, abort and succeeded pattern;
		/// the two abort texts separate failure of the whole write from failure on its entries.
		/// </summary>
		public const string _cstrConfirmWriteShadowList				                 = "Write new shadow list to device?";
		public const string _cstrExecuteWriteShaodowList                             = "Writing shadow list. Please wait…";
		public const string _cstrAbortWriteShadowList                                = "An error occured during Write Shadow List. The process will be aborted";
        public const string _cstrAbortWriteShadowListEntry                           = "An error occured during Write Shadow List entries. The process will be aborted";
        /// <summary>
        /// Same text as _cstrAbortActivateShadowListAfterDeviceReset, kept as a separate constant
        /// for the write path.
        /// </summary>
        public const string _cstrAbortActivateShadowListAfterWrite                   = "An Error occured during Activation of Backup Instrument List. The Backup Instrument List was load successfully into the Device, but could not be activated. Please restart the Gateway to activate the Backup instrument List. The process will be aborted.";
        public const string _cstrWriteShadowListSucceeded                            = "Write shadow list succeeded. Please wait...";

		//fields
		private Hashtable _hLabels = null;

		/// <summary>
		/// fill the Hashtable with all menu, replay and tag strings.
		/// </summary>
		internal CLabel()
		{
			// The private table is created here, before the first Add, because every Add writes
			// into it. Keys are boxed enumTLO values, and values are always CLabelItem instances.
			_hLabels = new Hashtable ();

			// Both entries use the two-argument Add, which stores string.Empty as the help text,
			// so GetHelpLabel returns an empty string for them rather than the #name# marker.
			Add ( enumTLO.__DDC__TAG,        "Device Tag" );
			Add ( enumTLO.__DDC__BUS_ADDRESS,   "Polling Address" );

			//diagnostic status bit value in device specific status 0

			Add ( enumTLO.en_diagnostic_status_ok, "OK", 0 );
			// The int overload stores a number as the item's Value, which GetValue returns: 0 for
			// the OK entry above and 1 for Failure.
			Add ( enumTLO.en_diagnostic_status_failure, "Failure", 1 );

			//timestamp of the diagnostic status bit values
			Add ( enumTLO.var_timestamp_of_status, "Timestamp of Status" );

			//diagnostic status bit value in device specific status 5

			Add ( enumTLO.var_diagnostic_status, "NE107 Status" );

			// The six NE107 entries use the two-argument Add and get no number here. The StartUp
			// entry has an empty caption, so GetLabel returns an empty string for it rather than
			// the #var_diagnostic_status_StartUp# marker.
			Add ( enumTLO.var_diagnostic_status_StartUp,              ""                             );
			Add ( enumTLO.var_diagnostic_status_Good,                 "Good"                         );
			Add ( enumTLO.var_diagnostic_status_OutOfSpecification,   "Out of Specification"         );
			Add ( enumTLO.var_diagnostic_status_Maintenance,          "Maintenance Required"         );
			Add ( enumTLO.var_diagnostic_status_Service,          "Function Check"               );
			// Same caption as en_diagnostic_status_failure above; the keys differ, so both entries
			// sit in the table side by side.
			Add ( enumTLO.var_diagnostic_status_Failure,              "Failure"                      );
			
			// The menu and print variants share one caption but are separate enumTLO members, so
			// each needs its own Add; leaving one out makes GetLabel return its #name# marker.
			Add ( enumTLO.root_menu_offline_parameterization, "Offline Parameterization" );
			Add ( enumTLO.root_menu_offline_parameterization_print, "Offline Parameterization" );

			//online part
			Add ( enumTLO.root_menu_online_parameterization, "Online parameterization" );
			// The online pair follows the same rule as the offline pair: one caption, two keys.
			Add ( enumTLO.root_menu_online_parameterization_print, "Online parameterization" );

			//identification

			Add ( enumTLO.menu_parameter_identification, "Identification" );
			// The online identification menu repeats the offline caption under its own key.
			Add ( enumTLO.menu_parameter_identification_online, "Identification" );

			// Device tag and description fields; several of the following entries use the
			// three-string Add and so carry a help text as well.
			Add ( enumTLO.var_long_tag,          "Device Long Tag" );
			// With three strings, the third is the help text: GetHelpLabel(var_short_tag) returns
			// "Device Tag help", while var_long_tag above returns an empty string.
			Add ( enumTLO.var_short_tag,            "Device Tag",  "Device Tag help");
			Add ( enumTLO.var_descriptor,      "Descriptor",  "Descriptor help");
			Add ( enumTLO.var_date_code,        "Date",  "Date Code help");
			Add ( enumTLO.var_message,       "Message",  "Message help");
			// The caption holds English and German text in one string, split by "|de|". This class
			// passes the whole string to CLabelItem unchanged, and what Label returns for it
			// depends on CLabelItem.
			Add ( enumTLO.var_serial_number,   "Serial Number|de|Seriennummer" );
			Add ( enumTLO.var_order_code,      "Order Code|de|Bestellnummer" );
			Add ( enumTLO.var_order_ident,      "Order Ident|de|Erweiterte Bestellnummer" );
			// Caption for the country field; the options it offers are the en_country_code entries
			// registered further down, each with its own numeric Value.
			Add ( enumTLO.var_country_code,      "Country Code", "Country Code help" );
			Add ( enumTLO.var_assembly_number,   "Assembly Number" );

			// Revision fields have captions only; their numbers come from the device, not from
			// this table.
			Add ( enumTLO.var_hart_protocol_major_revision, "Universal Command Revision" );
			Add ( enumTLO.var_device_revision_level,        "Device Revision" );
			Add ( enumTLO.var_software_revision_level,      "Software Revision" );
			Add ( enumTLO.var_hardware_revision_level_and_physical_signaling_code, "Hardware Revision" );

			// Name, description, status and timestamp captions for the device summary.
			Add ( enumTLO.var_device_name, "Device Name" );
			Add ( enumTLO.var_device_description, "Device Description" );
			Add ( enumTLO.var_device_status, "Status" );
			Add ( enumTLO.var_device_status_timestamp, "Time Stamp" );

			// Caption for the addressing mode; its four options follow with the consecutive values
			// 0 to 3.
			Add ( enumTLO.var_addressing_mode, "Addressing Mode" );

			// Consecutive values, one per mode, so GetValue(en_addressing_mode_long_tag) returns 2
			// and GetValue(en_addressing_mode_long_address) returns 3.
			Add ( enumTLO.en_addressing_mode_short_address,     "shortAddress",     0 );
			Add ( enumTLO.en_addressing_mode_short_tag, 	    "shortTag",         1 );
			Add ( enumTLO.en_addressing_mode_long_tag, 	        "longTag",          2 );
			Add ( enumTLO.en_addressing_mode_long_address,   	"longAddress",      3 );

			// Caption for the active protocol; the options below run from 0 to 5.
			Add ( enumTLO.var_active_protocol_id, "Active Protocol ID" );

			// Protocol ids 0 through 5 in the order listed, so
			// GetValue(en_active_protocol_id_hart_ip) returns 5.
			Add ( enumTLO.en_active_protocol_id_hart_basic,	        "HART Basic",       0 );
			Add ( enumTLO.en_active_protocol_id_hart_fsk ,           "HART FSK",         1 );
			Add ( enumTLO.en_active_protocol_id_hart_wireless,	    "HART Wireless",    2 );
			Add ( enumTLO.en_active_protocol_id_hart_rs485,          "HART RS485",       3 );
			Add ( enumTLO.en_active_protocol_id_hart_infrared,	    "HART Infrared",    4 );
			Add ( enumTLO.en_active_protocol_id_hart_ip,         	"HART IP",          5 );
			

			//wireless communication
			Add ( enumTLO.menu_parameter_wireless_communication, "Wireless Communication" );
			// The three wireless communication menus share one caption, and the setup menu has an
			// online twin; each still needs its own key.
			Add ( enumTLO.menu_parameter_wireless_communication_online, "Wireless Communication" );
			Add ( enumTLO.menu_parameter_wireless_communication_online_print, "Wireless Communication" );
			Add ( enumTLO.menu_parameter_wireless_communication_setup, "Setup" );
			Add ( enumTLO.menu_parameter_wireless_communication_setup_online, "Setup" );

			
			// Tag and ID of the wireless network; the message text _cstrWriteJoinKeyRestart notes
			// that a new Network ID takes effect only after the network is reformed.
			Add ( enumTLO.var_network_tag,      "Network Tag" );
			
			Add ( enumTLO.var_network_id, "Network ID" );
			
			// The join key is entered in four hexadecimal parts, each a separate member with a
			// numbered caption; all four must be registered for the key dialog to show captions
			// instead of markers.
			Add ( enumTLO.var_join_key_1, "Join Key Part 1 of 4 (HEX)" );
			Add ( enumTLO.var_join_key_2, "Join Key Part 2 of 4 (HEX)" );
			Add ( enumTLO.var_join_key_3, "Join Key Part 3 of 4 (HEX)" );
			Add ( enumTLO.var_join_key_4, "Join Key Part 4 of 4 (HEX)" );

			// Caption of the method that writes the network ID and join key.
			Add ( enumTLO.method_join_network,         "Write Join Information");

			// Date and time captions for the real time clock.
			Add ( enumTLO.var_current_date,     "Real Time Clock Date" );
			Add ( enumTLO.var_current_time_of_day,   "Real Time Clock Time" );

			// Two time-set codes, 0 for reading the receive time and 1 for writing date and time.
			Add ( enumTLO.en_time_set_code_read_receive_time,      "Read Receive Time",        0 );
			Add ( enumTLO.en_time_set_code_write_date_and_time, 	"Write Date and Time",        1 );

			// Clock flag options registered with the values 0 and 1 as listed.
			Add ( enumTLO.en_rtc_flags_non_volatile_clock,			"Non-Volatile Clock",		0 );
			Add ( enumTLO.en_rtc_flags_clock_uninitialized,			"Clock Unitialized",		1 );

			// Captions for the network start date and time.
			Add ( enumTLO.var_utc_date, "Network start date" );
			Add ( enumTLO.var_utc_time, "Network start time" );
			
			// Caption for the access mode; only two of its options are registered below.
			Add ( enumTLO.var_network_access_mode, "Allow new Devices" );

			// Only the values 0 and 4 are registered. GetValue returns them exactly, and any other
			// access mode member that was never added returns Int32.MinValue.
			Add ( enumTLO.en_network_access_mode_all,             	"all",             		0 );
			Add ( enumTLO.en_network_access_mode_none,          	"none",       			4 );

			// Caption for the radio power; its two options follow.
			Add ( enumTLO.var_radio_power, "Radio Power" );

			// Here the Value equals the dBm number in the caption, 0 for "0 dBm" and 10 for "10
			// dBm", unlike most option lists in this table, where it is a position index.
			Add ( enumTLO.en_radio_power_0db,      "0 dBm",        0 );
			Add ( enumTLO.en_radio_power_10db,  "10 dBm",       10 );

			// The current and pending blacklists and the send method; per
			// _cstrChannelBlackListWritten, the pending list becomes active after a device reset.
			Add ( enumTLO.var_channel_blacklist_current,           "Active" );
			Add ( enumTLO.var_channel_blacklist_pending,           "After restart" );
			Add ( enumTLO.method_write_channel_blacklist,		   "Send to Device" );

			// Status captions for the channel selection. This class holds only the text and checks
			// no channel count itself.
			Add ( enumTLO.label_channel_selection_status_okay,	  "Selection okay" );
			Add ( enumTLO.label_channel_selection_status_too_few, "Select 5 channels at least!" );
			Add ( enumTLO.label_channel_selection_status_even,	  "Number off selected channels must be odd!" );

			// The channel blacklist menu caption, followed by the instrument list menu and its
			// print twin.
			Add ( enumTLO.menu_field_control_channelblacklist, "Channel Blacklist" );

			Add ( enumTLO.menu_parameter_wireless_communication_instrumentlist, "Instrument List" );
			Add ( enumTLO.menu_parameter_wireless_communication_instrumentlist_print, "Instrument List" );
			
			// Limit and count captions for the instrument list.
			Add ( enumTLO.var_max_io_cards, "Max. Card Number" );
			Add ( enumTLO.var_max_channels_per_io_card, "Max. Channel Number" );
			Add ( enumTLO.var_max_channels_per_channel, "Max. Sub. Dev. Number" );
			Add ( enumTLO.var_number_devices_detected, "Number of Devices" );

			// Caption for the retry count; its options follow with values equal to their labels.
			Add ( enumTLO.var_retry_count, "Retry Count" );

			// Retry counts 2 to 5, each with a Value equal to its caption, so
			// GetValue(en_retry_count_4) returns 4; no entry exists for 0 or 1.
			Add ( enumTLO.en_retry_count_2, "2", 2 );
			Add ( enumTLO.en_retry_count_3, "3", 3 );
			Add ( enumTLO.en_retry_count_4, "4", 4 );
			Add ( enumTLO.en_retry_count_5, "5", 5 );

			//Additional Parameter from Device Description
			Add ( enumTLO.menu_parameter_wireless_communication_burstlist, "Burst Lists" );

			// Captions for per-device statistics, registered without numbers or help texts.
			Add ( enumTLO.var_device_number_of_neighbours_ascii, "Number of neighbours" );
			Add ( enumTLO.var_device_communication_latency_ascii, "Average com. latency" );
			Add ( enumTLO.var_device_number_of_joins_ascii, "Number of joins" );
			Add ( enumTLO.var_device_recent_join_date_ascii, "Recent join date" );

			// Caption for the device status column.
			Add ( enumTLO.label_device_status, "Device Status" );

			//wired communication
			Add ( enumTLO.menu_parameter_wired_communication, "Wired Communication" );
			// The wired communication menu has print and online variants, each keyed separately.
			Add ( enumTLO.menu_parameter_wired_communication_print, "Wired Communication" );
			Add ( enumTLO.menu_parameter_wired_communication_online, "Wired Communication" );

			//Interfaces

			Add ( enumTLO.menu_parameter_wired_interfaces, "Interfaces" );
			// The interfaces menu and its online twin share a caption; the serial submenu follows.
			Add ( enumTLO.menu_parameter_wired_interfaces_online, "Interfaces" );
			Add ( enumTLO.menu_parameter_wired_interfaces_serial, "Serial" );

			// Caption for choosing the termination source; its two options follow.
			Add ( enumTLO.var_hart_rs485_termination_setting, "Termination Resistor Selection" );

			// Each selection pair uses 0 for DIP switches and 1 for software; the same 0/1 pattern
			// recurs for the Modbus termination, bus address and baud rate selections below.
			Add ( enumTLO.en_hart_rs485_termination_setting_dipswitch, "DIP Switches", 0 );
			Add ( enumTLO.en_hart_rs485_termination_setting_software, "Software", 1 );

			// This DIP reading and the software setting at var_hart_rs485_termination share the
			// caption "Termination Resistor" but stay distinct keys.
			Add ( enumTLO.var_rs485_termination_dip, "Termination Resistor" );

			Add ( enumTLO.var_hart_rs485_termination, "Termination Resistor" );
			// 0 means disconnected and 1 connected; the Modbus termination options below use the
			// same values.
			Add ( enumTLO.en_hart_rs485_termination_disconnected, "Disconnected", 0 );
			Add ( enumTLO.en_hart_rs485_termination_connected, "Connected", 1 );

			// Caption for the serial protocol choice.
			Add ( enumTLO.var_active_serial_protocol, "Protocol Selection" );

			// HART is 0 and Modbus RTU is 1.
			Add ( enumTLO.en_active_serial_protocol_hart, "HART", 0 );
			Add ( enumTLO.en_active_serial_protocol_modbus, "Modbus RTU", 1 );

			// Caption for showing the current DIP switch state of the HART interface.
			Add ( enumTLO.var_hart_dipswitch_setting, "Current dip-switch setting" );

			// Modbus counterpart of the HART termination selection, with the same captions and
			// values.
			Add ( enumTLO.var_modbus_rs485_termination_setting, "Termination Resistor Selection" );

			// DIP switches 0, software 1, as for HART.
			Add ( enumTLO.en_modbus_rs485_termination_setting_dipswitch, "DIP Switches", 0 );
			Add ( enumTLO.en_modbus_rs485_termination_setting_software, "Software", 1 );

			// Caption for the software termination setting of the Modbus interface.
			Add ( enumTLO.var_modbus_rs485_termination, "Termination Resistor" );

			// Disconnected 0, connected 1, the same as the HART pair.
			Add ( enumTLO.en_modbus_rs485_termination_disconnected, "Disconnected", 0 );
			Add ( enumTLO.en_modbus_rs485_termination_connected, "Connected", 1 );

			// The Modbus DIP switch state shares its caption with the HART one.
			Add ( enumTLO.var_modbus_dipswitch_setting, "Current dip-switch setting" );

			// Caption for the byte order option; its two values follow.
			Add ( enumTLO.var_modbus_swap, "Swap Option" );

			// Only 0 and 2 are registered, and each member name carries the same digit as its
			// Value; GetValue(en_modbus_swap_2) returns 2.
			Add ( enumTLO.en_modbus_swap_0, "Big Endian", 0 );
			Add ( enumTLO.en_modbus_swap_2, "Little Endian", 2 );
			
			//Ethernet

			Add ( enumTLO.menu_parameter_wired_interfaces_ethernet, "Ethernet" );
			// The Ethernet menu and its online twin share a caption.
			Add ( enumTLO.menu_parameter_wired_interfaces_ethernet_online, "Ethernet" );

			// Caption for the IP configuration mode; automatic is 0 and manual is 1.
			Add ( enumTLO.var_ether_ip_address_mode, "IP configuration mode (DHCP, DNS)" );

			// Automatic 0, manual 1; the DNS mode options below use the same pair of values.
			Add ( enumTLO.en_ether_ip_address_mode_automatic, "Automatically", 0 );
			Add ( enumTLO.en_ether_ip_address_mode_manual, "Manually", 1 );

			// Captions for the fixed address fields.
			Add ( enumTLO.var_ether_ip_address, "IP Address" );
			Add ( enumTLO.var_ether_netmask, "Netmask" );
			Add ( enumTLO.var_ether_gateway_address, "Gateway address" );

			// Caption for the DNS mode, with the same automatic 0 and manual 1 values as the IP
			// mode.
			Add ( enumTLO.var_ether_dns_server_mode, "DNS automatically" );

			// Automatic 0, manual 1.
			Add ( enumTLO.en_ether_dns_server_mode_automatic, "Automatically", 0 );
			Add ( enumTLO.en_ether_dns_server_mode_manual, "Manually", 1 );

			// Captions for the two DNS server addresses.
			Add ( enumTLO.var_ether_dns1, "DNS 1" );
			Add ( enumTLO.var_ether_dns2, "DNS 2" );

			// Caption of the method that writes the Ethernet fields; its confirm, success and
			// failure texts are the _cstrWriteEthernetVariables constants.
			Add ( enumTLO.method_write_ethernet_variables, "Write Ethernet Information" );

			//Protocol

			Add ( enumTLO.menu_parameter_wired_protocols, "Protocols" );
			// The protocols menu has print and online variants, each keyed separately.
			Add ( enumTLO.menu_parameter_wired_protocols_print, "Protocols" );
			Add ( enumTLO.menu_parameter_wired_protocols_online, "Protocols" );

			//HART
			Add ( enumTLO.menu_parameter_wired_protocols_hart, "HART" );
			// The HART protocol menu and its print variant.
			Add ( enumTLO.menu_parameter_wired_protocols_hart_print, "HART" );

			// Caption for the bus address source.
			Add ( enumTLO.var_hart_polling_address_setting, "Bus Address Selection" );

			// DIP switches 0, software 1.
			Add ( enumTLO.en_hart_polling_address_setting_dipswitch, "DIP Switches", 0 );
			Add ( enumTLO.en_hart_polling_address_setting_software, "Software", 1 );

			// Caption for the DIP-set bus address; its sixteen options follow.
			Add ( enumTLO.var_hart_polling_address_dip, "Bus Address" );

			// DIP bus addresses 0 to 15, each with a Value equal to its caption, so
			// GetValue(en_hart_polling_address_dip_9) returns 9.
			Add ( enumTLO.en_hart_polling_address_dip_0, "0", 0 );
			Add ( enumTLO.en_hart_polling_address_dip_1, "1", 1 );
			Add ( enumTLO.en_hart_polling_address_dip_2, "2", 2 );
			Add ( enumTLO.en_hart_polling_address_dip_3, "3", 3 );
			Add ( enumTLO.en_hart_polling_address_dip_4, "4", 4 );
			Add ( enumTLO.en_hart_polling_address_dip_5, "5", 5 );
			Add ( enumTLO.en_hart_polling_address_dip_6, "6", 6 );
			Add ( enumTLO.en_hart_polling_address_dip_7, "7", 7 );
			Add ( enumTLO.en_hart_polling_address_dip_8, "8", 8 );
			Add ( enumTLO.en_hart_polling_address_dip_9, "9", 9 );
			Add ( enumTLO.en_hart_polling_address_dip_10, "10", 10 );
			Add ( enumTLO.en_hart_polling_address_dip_11, "11", 11 );
			Add ( enumTLO.en_hart_polling_address_dip_12, "12", 12 );
			Add ( enumTLO.en_hart_polling_address_dip_13, "13", 13 );
			Add ( enumTLO.en_hart_polling_address_dip_14, "14", 14 );
			// 15 is the highest DIP address with an entry.
			Add ( enumTLO.en_hart_polling_address_dip_15, "15", 15 );
			
			// The software-set bus address has a caption only and no option list.
			Add ( enumTLO.var_hart_polling_address, "Bus Address" );

			// Caption for the baud rate source; DIP switches 0 and software 1 follow.
			Add ( enumTLO.var_hart_baudrate_setting, "Baud Rate Selection" );

			// DIP switches 0, software 1.
			Add ( enumTLO.en_hart_baudrate_setting_dipswitch, "DIP Switches", 0 );
			Add ( enumTLO.en_hart_baudrate_setting_software, "Software", 1 );

			// Caption for the DIP-set baud rate; its four options follow.
			Add ( enumTLO.var_hart_baudrate_dip, "Baud Rate" );

			// Here the Value is a position index, not the rate: "9600" is 0 and "57600" is 3, so
			// GetValue(en_hart_baudrate_dip_19200) returns 1.
			Add ( enumTLO.en_hart_baudrate_dip_9600, "9600", 0 );
			Add ( enumTLO.en_hart_baudrate_dip_19200, "19200", 1 );
			Add ( enumTLO.en_hart_baudrate_dip_38400, "38400", 2 );
			Add ( enumTLO.en_hart_baudrate_dip_57600, "57600", 3 );

			// Caption for the software-set baud rate; its list starts at a lower rate than the DIP
			// list.
			Add ( enumTLO.var_hart_baudrate, "Baud Rate" );

			// Because this list starts at 1200, the same rate has a different index here: "19200"
			// is 4 in this list but 1 in the DIP list, so index and text must come from the same
			// list.
			Add ( enumTLO.en_hart_baudrate_1200, "1200", 0 );
			Add ( enumTLO.en_hart_baudrate_2400, "2400", 1 );
			Add ( enumTLO.en_hart_baudrate_4800, "4800", 2 );
			Add ( enumTLO.en_hart_baudrate_9600, "9600", 3 );
			Add ( enumTLO.en_hart_baudrate_19200, "19200", 4 );
			Add ( enumTLO.en_hart_baudrate_38400, "38400", 5 );
			Add ( enumTLO.en_hart_baudrate_57600, "57600", 6 );
			// 115200 is index 7, the last software baud rate.
			Add ( enumTLO.en_hart_baudrate_115200, "115200", 7 );

			// Caption for the HART port number.
			Add ( enumTLO.var_hart_udp_port, "Port Number" );

			// Section captions for the HART serial, Ethernet and register order groups.
			Add ( enumTLO.label_hart_serial, "Serial" );
			Add ( enumTLO.label_hart_ethernet, "Ethernet" );
			Add ( enumTLO.label_hart_register_order, "Register Order" );

			//Modbus
			Add ( enumTLO.menu_parameter_wired_protocols_modbus, "Modbus" );
			// The Modbus protocol menu has print and online variants.
			Add ( enumTLO.menu_parameter_wired_protocols_modbus_print, "Modbus" );
			Add ( enumTLO.menu_parameter_wired_protocols_modbus_online, "Modbus" );

			// Modbus address captions; unlike HART, no per-address option values are registered
			// for the Modbus DIP address.
			Add ( enumTLO.menu_field_control_modbusaddress, "Modbus Address Setting" );
			Add ( enumTLO.var_modbus_polling_address_setting, "Bus Address Selection" );

			// DIP switches 0, software 1.
			Add ( enumTLO.en_modbus_polling_address_setting_dipswitch, "DIP Switches", 0 );
			Add ( enumTLO.en_modbus_polling_address_setting_software, "Software", 1 );

			// The DIP and software bus addresses share one caption and carry no values.
			Add ( enumTLO.var_modbus_polling_address_dip, "Bus Address" );
			Add ( enumTLO.var_modbus_polling_address, "Bus Address" );

			// Caption for the Modbus baud rate source.
			Add ( enumTLO.var_modbus_baudrate_setting, "Baud Rate Selection" );

			// DIP switches 0, software 1.
			Add ( enumTLO.en_modbus_baudrate_setting_dipswitch, "DIP Switches", 0 );
			Add ( enumTLO.en_modbus_baudrate_setting_software, "Software", 1 );
	
			// The DIP and software baud rates share one caption; only one option list follows.
			Add ( enumTLO.var_modbus_baudrate_dip, "Baud Rate" );
			Add ( enumTLO.var_modbus_baudrate, "Baud Rate" );

			// Same 0 to 7 index scheme as the HART software baud list: "1200" is 0 and "115200" is
			// 7.
			Add ( enumTLO.en_modbus_baudrate_1200, "1200", 0 );
			Add ( enumTLO.en_modbus_baudrate_2400, "2400", 1 );
			Add ( enumTLO.en_modbus_baudrate_4800, "4800", 2 );
			Add ( enumTLO.en_modbus_baudrate_9600, "9600", 3 );
			Add ( enumTLO.en_modbus_baudrate_19200, "19200", 4 );
			Add ( enumTLO.en_modbus_baudrate_38400, "38400", 5 );
			Add ( enumTLO.en_modbus_baudrate_57600, "57600", 6 );
			Add ( enumTLO.en_modbus_baudrate_115200, "115200", 7 );

			// Caption for the parity option.
			Add ( enumTLO.var_modbus_parity, "Parity Bit" );

			// None 0, odd 1, even 2.
			Add ( enumTLO.en_modbus_parity_none, "None", 0 );
			Add ( enumTLO.en_modbus_parity_odd, "Odd", 1 );
			Add ( enumTLO.en_modbus_parity_even, "Even", 2 );

			// Caption for the stop bit option.
			Add ( enumTLO.var_modbus_stopbits, "Stop Bit" );

			// The values are indices too: "1" is stored as 0, "1.5" as 1 and "2" as 2, so
			// GetValue(en_modbus_stopbits_1) returns 0, not 1.
			Add ( enumTLO.en_modbus_stopbits_1, "1", 0 );
			Add ( enumTLO.en_modbus_stopbits_1_5, "1.5", 1 );
			Add ( enumTLO.en_modbus_stopbits_2, "2", 2 );

			// Caption for the Modbus port number.
			Add ( enumTLO.var_modbus_udp_port, "Port Number" );

			// The special operating mode spans two members; the second is registered with an empty
			// caption.
			Add ( enumTLO.var_special_operation_mode_0, "Special Operating Mode" );
			Add ( enumTLO.var_special_operation_mode_1, "" );
			
			// Masks for the first mode byte: 1, 2, 4 up to 128 are bits 0 to 7. A byte of 10 (8 +
			// 2) matches bit 1, "upon-read" caching, and bit 3, cache invalidation on CC bit set.
			Add ( enumTLO.en_sp_mode_bit_0_0, "Disable \"upon-publishing\" caching", 1 );
			Add ( enumTLO.en_sp_mode_bit_0_1, "Disable \"upon-read\" caching", 2 );
			Add ( enumTLO.en_sp_mode_bit_0_2, "Disable automatic CC bit reset", 4 );
			Add ( enumTLO.en_sp_mode_bit_0_3, "Disable cache invalidation on CC bit set", 8 );
			Add ( enumTLO.en_sp_mode_bit_0_4, "Disable cache invalidation on MSA bit set", 16 );
			Add ( enumTLO.en_sp_mode_bit_0_5, "Disable automatic \"Device\" update", 32 );
			Add ( enumTLO.en_sp_mode_bit_0_6, "Disable automatic \"Sub-device\" update", 64 );
			// Bit 7 still has an entry with the caption "undefined", so GetLabel returns that text
			// for it instead of a marker.
			Add ( enumTLO.en_sp_mode_bit_0_7, "undefined", 128 );

			// The second mode byte uses the same 1 to 128 masks, so a number alone does not tell
			// which byte it belongs to; the member name does.
			Add ( enumTLO.en_sp_mode_bit_1_0, "Enable CMD 75 immediate answer", 1 );
			Add ( enumTLO.en_sp_mode_bit_1_1, "Enable CMD 75 update procedure", 2 );
			Add ( enumTLO.en_sp_mode_bit_1_2, "Enable \"test mode\"", 4 );
			Add ( enumTLO.en_sp_mode_bit_1_3, "Enable \"maintenance mode\"", 8 );
			// Bits 4 to 7 of the second byte all carry the caption "undefined".
			Add ( enumTLO.en_sp_mode_bit_1_4, "undefined", 16 );
			Add ( enumTLO.en_sp_mode_bit_1_5, "undefined", 32 );
			Add ( enumTLO.en_sp_mode_bit_1_6, "undefined", 64 );
			Add ( enumTLO.en_sp_mode_bit_1_7, "undefined", 128 );

			// Address, port and mode captions for the TCP/UDP settings.
			Add ( enumTLO.var_tcpudp_address, "TCP/UDP address" );
			Add ( enumTLO.var_tcpudp_port, "TCP/UDP port" );
			Add ( enumTLO.var_tcpudp_mode, "TCP/UDP mode" );

			// UDP 0, TCP 1.
			Add ( enumTLO.en_tcpudp_mode_udp, "UDP", 0 );
			Add ( enumTLO.en_tcpudp_mode_tcp, "TCP", 1 );
			
			//shadow list

			Add ( enumTLO.root_menu_shadowlist, "Instrument List Backup" );

			// Button captions for the instrument list backup page; in this file "Load from Device"
			// is the upload button and "Store to Device" the download button.
			Add ( enumTLO.button_shadowlist_deletedevice, "Delete Selected Device");
			Add ( enumTLO.button_shadowlist_export, "Export Table to File");
			Add ( enumTLO.button_shadowlist_import, "Import Table from File");
			Add ( enumTLO.button_shadowlist_upload, "Load from Device");
			Add ( enumTLO.button_shadowlist_download, "Store to Device");

			// Confirmation text for deleting an entry from the shadow list.
			Add ( enumTLO.msg_deleteentry, "Delete selected entry from shadowlist?" );

			//Diagnosis parameters
			Add ( enumTLO.root_menu_online_diagnosis, "Diagnostics" );
			// Diagnostics captions; "Identification" is also the caption of the parameter menu,
			// under a different key.
			Add ( enumTLO.menu_diag_identification, "Identification" );

			// Wireless diagnostics menus.
			Add ( enumTLO.menu_diag_wireless_communication, "Wireless Communication" );
			Add ( enumTLO.menu_diag_wireless_overview, "Overview" );

			// Counter captions for the wireless overview.
			Add ( enumTLO.var_uptime, "Uptime" );
			Add ( enumTLO.var_num_live_motes, "Number of Live Motes" );
			Add ( enumTLO.var_num_unreachable_motes, "Number of unreachable Motes" );
			Add ( enumTLO.var_num_allarms, "Number of Alarms" );

			// Caption for the network statistics.
			Add ( enumTLO.var_network_statistic, "Network Statistics" );

			// The wireless details menu and the caption for the device's unique ID.
			Add ( enumTLO.menu_diag_wireless_detail, "Details" );
			Add ( enumTLO.var_device_longaddress_hex, "Unique ID" );

			// Wired diagnostics menus; "Overview" and "HART" appear under other keys as well.
			Add ( enumTLO.menu_diag_wired_communication_overview, "Overview" );
			Add ( enumTLO.menu_diag_wired_communication_hart, "HART" );
			Add ( enumTLO.menu_diag_wired_communication, "Wired Communication" );

			// Counter captions for host traffic and IO system forwarding.
			Add ( enumTLO.var_messages_received_through_host, "Messages received through HOST" );
			Add ( enumTLO.var_messages_returned_to_host, "Messages returned to HOST" );
			Add ( enumTLO.var_number_of_requests_forwarded_to_io_system, "Number of Requests forwarded to IO System" );
			Add ( enumTLO.var_number_of_responses_returned_from_io_system, "Number of responses returned from IO system" );

			// Status byte 0 masks are 1, 2, 4, 8, 64 and 128, with none for 16 or 32. A byte of 72
			// (64 + 8) matches Ethernet communication fault and Electronic defect only.
			Add ( enumTLO.var_device_specific_status_0, "Extended Device Malfunction" );
			Add ( enumTLO.en_device_specific_status_0_manager_fault, "Manager fault", 1 );
			Add ( enumTLO.en_device_specific_status_0_non_volatile_memory_defect, "Non-Volatile Memory Defect", 2 );
			Add ( enumTLO.en_device_specific_status_0_volatile_memory_defect, "Volatile Memory Defect", 4 );
			Add ( enumTLO.en_device_specific_status_0_ethernet_communication_fault, "Ethernet communication fault", 8 );
			Add ( enumTLO.en_device_specific_status_0_electronic_defect, "Electronic defect", 64 );
			Add ( enumTLO.en_device_specific_status_0_rs_485_communication_fault, "RS-485 communication fault", 128 );

			// Status byte 1 has entries for masks 2, 4, 8, 32 and 128; 1, 16 and 64 are not
			// registered.
			Add ( enumTLO.var_device_specific_status_1, "Gateway Operation in Progress" );
			Add ( enumTLO.en_device_specific_status_1_block_transfer, "Block transfer", 2 );
			Add ( enumTLO.en_device_specific_status_1_delayed_answer, "Delayed answer", 4 );
			Add ( enumTLO.en_device_specific_status_1_self_test, "Self-test", 8 );
			Add ( enumTLO.en_device_specific_status_1_file_update, "File update", 32 );
			Add ( enumTLO.en_device_specific_status_1_start_up_phase, "Start-up phase", 128 );

			// Status byte 2 has entries only for masks 1 and 4.
			Add ( enumTLO.var_device_specific_status_2, "Extended List changes" );
			Add ( enumTLO.en_device_specific_status_2_instrument_list_changed, "Instrument List Changed", 1 );
			Add ( enumTLO.en_device_specific_status_2_active_device_list_changed, "Active Device List changed", 4 );

			// Status byte 3 uses all eight masks, 1 through 128, so every set bit has a caption.
			Add ( enumTLO.var_device_specific_status_3, "Cumulative Device Status" );
			Add ( enumTLO.en_device_specific_status_3_primary_variable_out_of_limits, "Primary Variable Out of Limits", 1 );
			Add ( enumTLO.en_device_specific_status_3_non_primary_variable_out_of_limits, "Non-Primary Variable Out of Limits", 2 );
			Add ( enumTLO.en_device_specific_status_3_loop_current_saturated, "Loop Current Saturated", 4 );
			Add ( enumTLO.en_device_specific_status_3_loop_current_fixed, "Loop Current Fixed", 8 );
			Add ( enumTLO.en_device_specific_status_3_more_status_available, "More Status Available", 16 );
			Add ( enumTLO.en_device_specific_status_3_cold_start, "Cold Start", 32 );
			Add ( enumTLO.en_device_specific_status_3_configuration_changed, "Configuration Changed", 64 );
			Add ( enumTLO.en_device_specific_status_3_device_malfunction, "Device malfunction", 128 );

			// Status byte 4 has entries for masks 1, 2 and 4.
			Add ( enumTLO.var_device_specific_status_4, "Cumulative Extended Device Status" );
			Add ( enumTLO.en_device_specific_status_4_maintenance_required, "Maintenance Required", 1 );
			Add ( enumTLO.en_device_specific_status_4_device_variable_alert, "Device Variable Alert", 2 );
			Add ( enumTLO.en_device_specific_status_4_critical_power_failure, "Critical Power Failure", 4 );

			// Status byte 5 has entries for masks 2, 4 and 8.
			Add ( enumTLO.var_device_specific_status_5, "Device Operation in Progress" );
			Add ( enumTLO.en_device_specific_status_5_device_update_procedure, "\"Configuration Changed bit reset\" procedure", 2 );
			Add ( enumTLO.en_device_specific_status_5_sub_device_update_procedure, "\"Sub-Device update\" procedure", 4 );
			Add ( enumTLO.en_device_specific_status_5_configuration_changed_bit_reset_procedure, "\"Device update\" procedure", 8 );


			// Combined English and German captions, like those for serial number and order code
			// above.
			Add ( enumTLO.var_extended_device_status,      "Extended Device Status|de|Allgemeiner Gerätestatus");
			Add ( enumTLO.var_device_operating_mode,       "Device Operating Mode|de|Betriebsmodus des Gerätes");

			// Captions for the standardized status fields, also in both languages.
			Add ( enumTLO.var_standardized_status_0,       "Standardized Status 0|de|Standardisierter Status 0");
			Add ( enumTLO.var_analog_channel_saturated,    "Analog Channel Saturated|de|Analogkanal über Bereichsendwert");

			Add ( enumTLO.var_standardized_status_2,       "Standardized Status 2|de|Standardisierter Status 2");
			Add ( enumTLO.var_standardized_status_3,       "Standardized Status 3|de|Standardisierter Status 3");

			//Device Reset

			Add ( enumTLO.root_menu_online_reset, "Device Reset" );

			// Device reset methods; their dialog texts are the _cstrConfirm, _cstrExecute and
			// _cstrAbort constants at the top of the class.
			Add ( enumTLO.method_reset_instrumentlist, "Rebuild Instrument List" );
			Add ( enumTLO.method_reset, "Device Reset" );
			Add ( enumTLO.method_reform_network, "Reform Network" );
	 
			// The self-test menu and method; the started message is _cstrSelfTestStarted.
			Add ( enumTLO.root_menu_online_self_test, "Self test" );
			Add ( enumTLO.method_perform_self_test, "Perform Self-Test" );

			// Each country option pairs a name with a number that GetValue returns. The numbers
			// are neither sorted nor consecutive, so a Value cannot serve as a list index and must
			// be read per member.
			Add ( enumTLO.en_country_code_afghanistan, "Afghanistan", 16710 );
             Add ( enumTLO.en_country_code_albania, "Albania", 16716 );
             Add ( enumTLO.en_country_code_algeria, "Algeria", 17498 );
             Add ( enumTLO.en_country_code_american_samoa, "American Samoa", 16723 );
             Add ( enumTLO.en_country_code_andorra, "Andorra", 16708 );
             Add ( enumTLO.en_country_code_angola, "Angola", 16719 );
             Add ( enumTLO.en_country_code_anguilla, "Anguilla", 16713 );
             Add ( enumTLO.en_country_code_antarctica, "Antarctica", 16721 );
             Add ( enumTLO.en_country_code_antigua_and_barbuda, "Antigua And Barbuda", 16711 );
             Add ( enumTLO.en_country_code_argentina, "Argentina", 16722 );
             Add ( enumTLO.en_country_code_armenia, "Armenia", 16717 );
             Add ( enumTLO.en_country_code_aruba, "Aruba", 16727 );
             Add ( enumTLO.en_country_code_australia, "Australia", 16725 );
             Add ( enumTLO.en_country_code_austria, "Austria", 16724 );
             Add ( enumTLO.en_country_code_azerbaijan, "Azerbaijan", 16730 );
             Add ( enumTLO.en_country_code_bahamas, "Bahamas", 16979 );
             Add ( enumTLO.en_country_code_bahrain, "Bahrain", 16968 );
             Add ( enumTLO.en_country_code_bangladesh, "Bangladesh", 16964 );
             Add ( enumTLO.en_country_code_barbados, "Barbados", 16962 );
             Add ( enumTLO.en_country_code_belarus, "Belarus", 16985 );
             Add ( enumTLO.en_country_code_belgium, "Belgium", 16965 );
             Add ( enumTLO.en_country_code_belize, "Belize", 16986 );
             Add ( enumTLO.en_country_code_benin, "Benin", 16970 );
             Add ( enumTLO.en_country_code_bermuda, "Bermuda", 16973 );
             Add ( enumTLO.en_country_code_bhutan, "Bhutan", 16980 );
             Add ( enumTLO.en_country_code_bolivia, "Bolivia", 16975 );
             Add ( enumTLO.en_country_code_bosnia_and_herzegowina, "Bosnia And Herzegowina", 16961 );
             Add ( enumTLO.en_country_code_botswana, "Botswana", 16983 );
             Add ( enumTLO.en_country_code_bouvet_island, "Bouvet Island", 16982 );
             Add ( enumTLO.en_country_code_brazil, "Brazil", 16978 );
             Add ( enumTLO.en_country_code_british_indian_ocean_territory, "British Indian Ocean Territory", 18767 );
             Add ( enumTLO.en_country_code_brunei_darussalam, "Brunei Darussalam", 16974 );
             Add ( enumTLO.en_country_code_bulgaria, "Bulgaria", 16967 );
             Add ( enumTLO.en_country_code_burkina_faso, "Burkina Faso", 16966 );
             Add ( enumTLO.en_country_code_burundi, "Burundi", 16969 );
             Add ( enumTLO.en_country_code_cambodia, "Cambodia", 19272 );
             Add ( enumTLO.en_country_code_cameroon, "Cameroon", 17229 );
             Add ( enumTLO.en_country_code_canada, "Canada", 17217 );
             Add ( enumTLO.en_country_code_cape_verde, "Cape Verde", 17238 );
             Add ( enumTLO.en_country_code_cayman_islands, "Cayman Islands", 19289 );
             Add ( enumTLO.en_country_code_central_african_republic, "Central African Republic", 17222 );
             Add ( enumTLO.en_country_code_chad, "Chad", 21572 );
             Add ( enumTLO.en_country_code_chile, "Chile", 17228 );
             Add ( enumTLO.en_country_code_china, "China", 17230 );
             Add ( enumTLO.en_country_code_christmas_island, "Christmas Island", 17240 );
             Add ( enumTLO.en_country_code_cocos__keeling__islands, "Cocos (Keeling) Islands", 17219 );
             Add ( enumTLO.en_country_code_colombia, "Colombia", 17231 );
             Add ( enumTLO.en_country_code_comoros, "Comoros", 19277 );
             Add ( enumTLO.en_country_code_congo, "Congo", 17223 );
             Add ( enumTLO.en_country_code_cook_islands, "Cook Islands", 17227 );
             Add ( enumTLO.en_country_code_costa_rica, "Costa Rica", 17234 );
             Add ( enumTLO.en_country_code_cote_d_ivoire, "Cote d'Ivoire", 17225 );
             Add ( enumTLO.en_country_code_croatia__local_name__hrvatska_, "Croatia (local name: Hrvatska)", 18514 );
             Add ( enumTLO.en_country_code_cuba, "Cuba", 17237 );
             Add ( enumTLO.en_country_code_cyprus, "Cyprus", 17241 );
             Add ( enumTLO.en_country_code_czech_republic, "Czech Republic", 17242 );
             Add ( enumTLO.en_country_code_denmark, "Denmark", 17483 );
             Add ( enumTLO.en_country_code_djibouti, "Djibouti", 17482 );
             Add ( enumTLO.en_country_code_dominica, "Dominica", 17485 );
             Add ( enumTLO.en_country_code_dominican_republic, "Dominican Republic", 17487 );
             Add ( enumTLO.en_country_code_east_timor, "East Timor", 21584 );
             Add ( enumTLO.en_country_code_ecuador, "Ecuador", 17731 );
             Add ( enumTLO.en_country_code_egypt, "Egypt", 17735 );
             Add ( enumTLO.en_country_code_el_salvador, "El Salvador", 21334 );
             Add ( enumTLO.en_country_code_equatorial_guinea, "Equatorial Guinea", 18257 );
             Add ( enumTLO.en_country_code_eritrea, "Eritrea", 17746 );
             Add ( enumTLO.en_country_code_estonia, "Estonia", 17733 );
             Add ( enumTLO.en_country_code_ethiopia, "Ethiopia", 17748 );
             // This entry and en_country_code_international__ssgfi_only_ name regions rather than
             // countries, and are registered like the rest.
             Add ( enumTLO.en_country_code_europe__ssgfi_only_, "Europe (SSGFI only)", 17749 );
             Add ( enumTLO.en_country_code_falkland_islands__malvinas_, "Falkland Islands (Malvinas)", 17995 );
             Add ( enumTLO.en_country_code_faroe_islands, "Faroe Islands", 17999 );
             Add ( enumTLO.en_country_code_fiji, "Fiji", 17994 );
             Add ( enumTLO.en_country_code_finland, "Finland", 17993 );
             Add ( enumTLO.en_country_code_france, "France", 18002 );
             Add ( enumTLO.en_country_code_france__metropolitan, "France, Metropolitan", 18008 );
             Add ( enumTLO.en_country_code_french_guiana, "French Guiana", 18246 );
             Add ( enumTLO.en_country_code_french_polynesia, "French Polynesia", 20550 );
             Add ( enumTLO.en_country_code_french_southern_territories, "French Southern Territories", 21574 );
             Add ( enumTLO.en_country_code_gabon, "Gabon", 18241 );
             Add ( enumTLO.en_country_code_gambia, "Gambia", 18253 );
             Add ( enumTLO.en_country_code_georgia, "Georgia", 18245 );
             Add ( enumTLO.en_country_code_germany, "Germany", 17477 );
             Add ( enumTLO.en_country_code_ghana, "Ghana", 18248 );
             Add ( enumTLO.en_country_code_gibraltar, "Gibraltar", 18249 );
             Add ( enumTLO.en_country_code_greece, "Greece", 18258 );
             Add ( enumTLO.en_country_code_greenland, "Greenland", 18252 );
             Add ( enumTLO.en_country_code_grenada, "Grenada", 18244 );
             Add ( enumTLO.en_country_code_guadeloupe, "Guadeloupe", 18256 );
             Add ( enumTLO.en_country_code_guam, "Guam", 18261 );
             Add ( enumTLO.en_country_code_guatemala, "Guatemala", 18260 );
             Add ( enumTLO.en_country_code_guinea, "Guinea", 18254 );
             Add ( enumTLO.en_country_code_guinea_bissau, "Guinea-Bissau", 18263 );
             Add ( enumTLO.en_country_code_guyana, "Guyana", 18265 );
             Add ( enumTLO.en_country_code_haiti, "Haiti", 18516 );
             Add ( enumTLO.en_country_code_heard_and_mc_donald_islands, "Heard And Mc Donald Islands", 18509 );
             Add ( enumTLO.en_country_code_honduras, "Honduras", 18510 );
             Add ( enumTLO.en_country_code_hong_kong, "Hong Kong", 18507 );
             Add ( enumTLO.en_country_code_hungary, "Hungary", 18517 );
             Add ( enumTLO.en_country_code_iceland, "Iceland", 18771 );
             Add ( enumTLO.en_country_code_india, "India", 18766 );
             Add ( enumTLO.en_country_code_indonesia, "Indonesia", 18756 );
             Add ( enumTLO.en_country_code_international__ssgfi_only_, "International (SSGFI only)", 18761 );
             Add ( enumTLO.en_country_code_iran__islamic_republic_of_, "Iran (Islamic Republic Of)", 18770 );
             Add ( enumTLO.en_country_code_iraq, "Iraq", 18769 );
             Add ( enumTLO.en_country_code_ireland, "Ireland", 18757 );
             Add ( enumTLO.en_country_code_israel, "Israel", 18764 );
             Add ( enumTLO.en_country_code_italy, "Italy", 18772 );
             Add ( enumTLO.en_country_code_jamaica, "Jamaica", 19021 );
             Add ( enumTLO.en_country_code_japan, "Japan", 19024 );
             Add ( enumTLO.en_country_code_jordan, "Jordan", 19023 );
             Add ( enumTLO.en_country_code_kazakhstan, "Kazakhstan", 19290 );
             Add ( enumTLO.en_country_code_kenya, "Kenya", 19269 );
             Add ( enumTLO.en_country_code_kiribati, "Kiribati", 19273 );
             Add ( enumTLO.en_country_code_korea__democratic_people_s_republic_of, "Korea, Democratic People's Republic Of", 19280 );
             Add ( enumTLO.en_country_code_korea__republic_of, "Korea, Republic Of", 19282 );
             Add ( enumTLO.en_country_code_kuwait, "Kuwait", 19287 );
             Add ( enumTLO.en_country_code_kyrgyzstan, "Kyrgyzstan", 19271 );
             Add ( enumTLO.en_country_code_lao_people_s_democratic_republic, "Lao People's Democratic Republic", 19521 );
             Add ( enumTLO.en_country_code_latvia, "Latvia", 19542 );
             Add ( enumTLO.en_country_code_lebanon, "Lebanon", 19522 );
             Add ( enumTLO.en_country_code_lesotho, "Lesotho", 19539 );
             Add ( enumTLO.en_country_code_liberia, "Liberia", 19538 );
             Add ( enumTLO.en_country_code_libyan_arab_jamahiriya, "Libyan Arab Jamahiriya", 19545 );
             Add ( enumTLO.en_country_code_liechtenstein, "Liechtenstein", 19529 );
             Add ( enumTLO.en_country_code_lithuania, "Lithuania", 19540 );
             Add ( enumTLO.en_country_code_luxembourg, "Luxembourg", 19541 );
             Add ( enumTLO.en_country_code_macau, "Macau", 19791 );
             Add ( enumTLO.en_country_code_macedonia__the_former_yugoslav_republic_of, "Macedonia, The Former Yugoslav Republic Of", 19787 );
             Add ( enumTLO.en_country_code_madagascar, "Madagascar", 19783 );
             Add ( enumTLO.en_country_code_malawi, "Malawi", 19799 );
             Add ( enumTLO.en_country_code_malaysia, "Malaysia", 19801 );
             Add ( enumTLO.en_country_code_maldives, "Maldives", 19798 );
             Add ( enumTLO.en_country_code_mali, "Mali", 19788 );
             Add ( enumTLO.en_country_code_malta, "Malta", 19796 );
             Add ( enumTLO.en_country_code_marshall_islands, "Marshall Islands", 19784 );
             Add ( enumTLO.en_country_code_martinique, "Martinique", 19793 );
             Add ( enumTLO.en_country_code_mauritania, "Mauritania", 19794 );
             Add ( enumTLO.en_country_code_mauritius, "Mauritius", 19797 );
             Add ( enumTLO.en_country_code_mayotte, "Mayotte", 22868 );
             Add ( enumTLO.en_country_code_mexico, "Mexico", 19800 );
             Add ( enumTLO.en_country_code_micronesia__federated_states_of, "Micronesia, Federated States Of", 17997 );
             Add ( enumTLO.en_country_code_moldova__republic_of, "Moldova, Republic Of", 19780 );
             Add ( enumTLO.en_country_code_monaco, "Monaco", 19779 );
             Add ( enumTLO.en_country_code_mongolia, "Mongolia", 19790 );
             Add ( enumTLO.en_country_code_montserrat, "Montserrat", 19795 );
             Add ( enumTLO.en_country_code_morocco, "Morocco", 19777 );
             Add ( enumTLO.en_country_code_mozambique, "Mozambique", 19802 );
             Add ( enumTLO.en_country_code_myanmar, "Myanmar", 19789 );
             Add ( enumTLO.en_country_code_namibia, "Namibia", 20033 );
             Add ( enumTLO.en_country_code_nauru, "Nauru", 20050 );
             Add ( enumTLO.en_country_code_nepal, "Nepal", 20048 );
             Add ( enumTLO.en_country_code_netherlands, "Netherlands", 20044 );
             Add ( enumTLO.en_country_code_netherlands_antilles, "Netherlands Antilles", 16718 );
             Add ( enumTLO.en_country_code_new_caledonia, "New Caledonia", 20035 );
             Add ( enumTLO.en_country_code_new_zealand, "New Zealand", 20058 );
             Add ( enumTLO.en_country_code_nicaragua, "Nicaragua", 20041 );
             Add ( enumTLO.en_country_code_niger, "Niger", 20037 );
             Add ( enumTLO.en_country_code_nigeria, "Nigeria", 20039 );
             Add ( enumTLO.en_country_code_niue, "Niue", 20053 );
             Add ( enumTLO.en_country_code_norfolk_island, "Norfolk Island", 20038 );
             Add ( enumTLO.en_country_code_northern_mariana_islands, "Northern Mariana Islands", 19792 );
             Add ( enumTLO.en_country_code_norway, "Norway", 20047 );
             Add ( enumTLO.en_country_code_oman, "Oman", 20301 );
             Add ( enumTLO.en_country_code_pakistan, "Pakistan", 20555 );
             Add ( enumTLO.en_country_code_palau, "Palau", 20567 );
             Add ( enumTLO.en_country_code_panama, "Panama", 20545 );
             Add ( enumTLO.en_country_code_papua_new_guinea, "Papua New Guinea", 20551 );
             Add ( enumTLO.en_country_code_paraguay, "Paraguay", 20569 );
             Add ( enumTLO.en_country_code_peru, "Peru", 20549 );
             Add ( enumTLO.en_country_code_philippines, "Philippines", 20552 );
             Add ( enumTLO.en_country_code_pitcairn, "Pitcairn", 20558 );
             Add ( enumTLO.en_country_code_poland, "Poland", 20556 );
             Add ( enumTLO.en_country_code_portugal, "Portugal", 20564 );
             Add ( enumTLO.en_country_code_puerto_rico, "Puerto Rico", 20562 );
             Add ( enumTLO.en_country_code_qatar, "Qatar", 20801 );
             Add ( enumTLO.en_country_code_reunion, "Reunion", 21061 );
             Add ( enumTLO.en_country_code_romania, "Romania", 21071 );
             Add ( enumTLO.en_country_code_russian_federation, "Russian Federation", 21077 );
             Add ( enumTLO.en_country_code_rwanda, "Rwanda", 21079 );
             Add ( enumTLO.en_country_code_saint_kitts_and_nevis, "Saint Kitts And Nevis", 19278 );
             Add ( enumTLO.en_country_code_saint_lucia, "Saint Lucia", 19523 );
             Add ( enumTLO.en_country_code_saint_vincent_and_the_grenadines, "Saint Vincent And The Grenadines", 22083 );
             Add ( enumTLO.en_country_code_samoa, "Samoa", 22355 );
             Add ( enumTLO.en_country_code_san_marino, "San Marino", 21325 );
             Add ( enumTLO.en_country_code_sao_tome_and_principe, "Sao Tome And Principe", 21332 );
             Add ( enumTLO.en_country_code_saudi_arabia, "Saudi Arabia", 21313 );
             Add ( enumTLO.en_country_code_senegal, "Senegal", 21326 );
             Add ( enumTLO.en_country_code_seychelles, "Seychelles", 21315 );
             Add ( enumTLO.en_country_code_sierra_leone, "Sierra Leone", 21324 );
             Add ( enumTLO.en_country_code_singapore, "Singapore", 21319 );
             Add ( enumTLO.en_country_code_slovakia__slovak_republic_, "Slovakia (Slovak Republic)", 21323 );
             Add ( enumTLO.en_country_code_slovenia, "Slovenia", 21321 );
             Add ( enumTLO.en_country_code_solomon_islands, "Solomon Islands", 21314 );
             Add ( enumTLO.en_country_code_somalia, "Somalia", 21327 );
             Add ( enumTLO.en_country_code_south_africa, "South Africa", 23105 );
             Add ( enumTLO.en_country_code_south_georgia_and_the_south_sandwich_islands, "South Georgia And The South Sandwich Islands", 18259 );
             Add ( enumTLO.en_country_code_spain, "Spain", 17747 );
             Add ( enumTLO.en_country_code_sri_lanka, "Sri Lanka", 19531 );
             Add ( enumTLO.en_country_code_st__helena, "St. Helena", 21320 );
             Add ( enumTLO.en_country_code_st__pierre_and_miquelon, "St. Pierre And Miquelon", 20557 );
             Add ( enumTLO.en_country_code_sudan, "Sudan", 21316 );
             Add ( enumTLO.en_country_code_suriname, "Suriname", 21330 );
             Add ( enumTLO.en_country_code_svalbard_and_jan_mayen_islands, "Svalbard And Jan Mayen Islands", 21322 );
             Add ( enumTLO.en_country_code_swaziland, "Swaziland", 21338 );
             Add ( enumTLO.en_country_code_sweden, "Sweden", 21317 );
             Add ( enumTLO.en_country_code_switzerland, "Switzerland", 17224 );
             Add ( enumTLO.en_country_code_syrian_arab_republic, "Syrian Arab Republic", 21337 );
             Add ( enumTLO.en_country_code_taiwan__province_of_china, "Taiwan, Province Of China", 21591 );
             Add ( enumTLO.en_country_code_tajikistan, "Tajikistan", 21578 );
             Add ( enumTLO.en_country_code_tanzania__united_republic_of, "Tanzania, United Republic Of", 21594 );
             Add ( enumTLO.en_country_code_thailand, "Thailand", 21576 );
             Add ( enumTLO.en_country_code_togo, "Togo", 21575 );
             Add ( enumTLO.en_country_code_tokelau, "Tokelau", 21579 );
             Add ( enumTLO.en_country_code_tonga, "Tonga", 21583 );
             Add ( enumTLO.en_country_code_trinidad_and_tobago, "Trinidad And Tobago", 21588 );
             Add ( enumTLO.en_country_code_tunisia, "Tunisia", 21582 );
             Add ( enumTLO.en_country_code_turkey, "Turkey", 21586 );
             Add ( enumTLO.en_country_code_turkmenistan, "Turkmenistan", 21581 );
             Add ( enumTLO.en_country_code_turks_and_caicos_islands, "Turks And Caicos Islands", 21571 );
             Add ( enumTLO.en_country_code_tuvalu, "Tuvalu", 21590 );
             Add ( enumTLO.en_country_code_uganda, "Uganda", 21831 );
             Add ( enumTLO.en_country_code_ukraine, "Ukraine", 21825 );
             Add ( enumTLO.en_country_code_united_arab_emirates, "United Arab Emirates", 16709 );
             Add ( enumTLO.en_country_code_united_kingdom__uk_, "United Kingdom (UK)", 18242 );
             Add ( enumTLO.en_country_code_united_states, "United States", 21843 );
             Add ( enumTLO.en_country_code_united_states_minor_outlying_islands, "United States Minor Outlying Islands", 21837 );
             Add ( enumTLO.en_country_code_uruguay, "Uruguay", 21849 );
             Add ( enumTLO.en_country_code_uzbekistan, "Uzbekistan", 21850 );
             Add ( enumTLO.en_country_code_vanuatu, "Vanuatu", 22101 );
             Add ( enumTLO.en_country_code_vatican_city_state__holy_see_, "Vatican City State (Holy See)", 22081 );
             Add ( enumTLO.en_country_code_venezuela, "Venezuela", 22085 );
             Add ( enumTLO.en_country_code_viet_nam, "Viet Nam", 22094 );
             Add ( enumTLO.en_country_code_virgin_islands__british_, "Virgin Islands (British)", 22087 );
             Add ( enumTLO.en_country_code_virgin_islands__u_s__, "Virgin Islands (U.S.)", 22089 );
             Add ( enumTLO.en_country_code_wallis_and_futuna_islands, "Wallis And Futuna Islands", 22342 );
             Add ( enumTLO.en_country_code_western_sahara, "Western Sahara", 17736 );
             Add ( enumTLO.en_country_code_yemen, "Yemen", 22853 );
             Add ( enumTLO.en_country_code_yugoslavia, "Yugoslavia", 22869 );
             Add ( enumTLO.en_country_code_zaire, "Zaire", 23122 );
             Add ( enumTLO.en_country_code_zambia, "Zambia", 23117 );
             // Last country entry. The names are in alphabetical order only in this source; a
             // Hashtable keeps no insertion order, so enumerating the table does not give this
             // order back.
             Add ( enumTLO.en_country_code_zimbabwe, "Zimbabwe", 23127 );

			// Captions for the page that sets DTM addresses.
			Add ( enumTLO.root_menu_dtmaddress, "Set DTM Address" );

			// "Update changed tags" and "Long Tag" appear again on the device address page under
			// separate keys.
			Add ( enumTLO.button_dtmaddress_download, "Update changed tags");
			Add ( enumTLO.label_dtmaddress_dtmname, "Device Type (DTM)");
			Add ( enumTLO.label_dtmaddress_longtag, "Long Tag");

			// Captions for the page that sets device addresses.
			Add ( enumTLO.root_menu_deviceaddress, "Set Device Address" );

			Add ( enumTLO.button_deviceaddress_download, "Update changed tags");
			Add ( enumTLO.label_deviceaddress_devicename, "Device Type");
			Add ( enumTLO.label_deviceaddress_longtag, "Long Tag");
			Add ( enumTLO.label_deviceaddress_manufacturer, "Manufacturer");

			// Caption of the live list refresh method; _cstrReadLiveList is its progress text.
			Add ( enumTLO.method_refresh_live_list, "Refresh" );

			// Column and control captions for the device list; "Refresh" and "Long Tag" repeat
			// texts used under other keys.
			Add ( enumTLO.label_index, "Index");
			Add ( enumTLO.label_iocard, "IO-Card");
			Add ( enumTLO.label_channel, "Channel");
			Add ( enumTLO.label_device, "Device Type");
			Add ( enumTLO.label_longtag, "Long Tag");
			Add ( enumTLO.label_manufacturer, "Manufacturer");
			Add ( enumTLO.label_status, "Status");
			Add ( enumTLO.label_modbus, "Modbus Register");
			Add ( enumTLO.label_deviceid, "Device ID");
			Add ( enumTLO.label_devicetypeid, "Extended Device Type Code");
			Add ( enumTLO.label_uniqueid, "Extended Unique Identifier");
			Add ( enumTLO.label_subdeviceindex, "Sub Device Index");
			Add ( enumTLO.label_cmdrevision, "Universal Command Revision Level");
			Add ( enumTLO.label_subdevicecommunicationstate, "Communication Status");
			Add ( enumTLO.label_button_refresh, "Refresh");
			Add ( enumTLO.label_button_delete, "Delete");
			Add ( enumTLO.label_checkbox_treemode, "Tree-View");

			// Caption for the Modbus address column.
			Add ( enumTLO.label_modbus_addresses, "Modbus Addresses" );

			// Loop current and the four dynamic variables, registered with captions only.
			Add ( enumTLO.var_device_analoguevalue_ascii, "Loop Current" );
			Add ( enumTLO.var_device_pv_ascii, "PV" );
			Add ( enumTLO.var_device_sv_ascii, "SV" );
			Add ( enumTLO.var_device_tv_ascii, "TV" );
			Add ( enumTLO.var_device_qv_ascii, "QV" );

			// Captions for burst settings and the listed commands; commands not named here have no
			// entry and return their #name# marker.
			Add ( enumTLO.label_burstcmd, "Burst Command" );
			Add ( enumTLO.label_burstpackets, "Num. Packets" );
			Add ( enumTLO.label_cmd_0, "Read Unique Identifier" );
			Add ( enumTLO.label_cmd_1, "Read Primary Variable" );
			Add ( enumTLO.label_cmd_2, "Read Loop current and percentage of range" );
			Add ( enumTLO.label_cmd_3, "Read Dynamic Variables and Loop Current" );
			Add ( enumTLO.label_cmd_7, "Read Loop Configuration" );
			Add ( enumTLO.label_cmd_8, "Read Dynamic Variable Classifications" );
			Add ( enumTLO.label_cmd_9, "Read Device Variables with Status" );
			Add ( enumTLO.label_cmd_33, "Read Device Variables" );
			Add ( enumTLO.label_cmd_48, "Read Additional Device Status" );

			//unit codes
			Add ( enumTLO.en_unit_code_Invalid_Value, "Invalid Value", 0 );
			// Each unit code pairs a number with the unit text: GetValue(en_unit_code_degree_C)
			// returns 32 and GetLabel returns "°C". The values run upward from 0.
			Add ( enumTLO.en_unit_code_inH2O, "inH2O", 1 );
			Add ( enumTLO.en_unit_code_inHg, "inHg", 2 );
			Add ( enumTLO.en_unit_code_ftH2O, "ftH2O", 3 );
			Add ( enumTLO.en_unit_code_mmH2O, "mmH2O", 4 );
			Add ( enumTLO.en_unit_code_mmHg, "mmHg", 5 );
			Add ( enumTLO.en_unit_code_psi, "psi", 6 );
			Add ( enumTLO.en_unit_code_bar, "bar", 7 );
			Add ( enumTLO.en_unit_code_mbar, "mbar", 8 );
			Add ( enumTLO.en_unit_code_g_Sqcm, "g/Sqcm", 9 );
			Add ( enumTLO.en_unit_code_kg_Sqcm, "kg/Sqcm", 10 );
			Add ( enumTLO.en_unit_code_Pa, "Pa", 11 );
			Add ( enumTLO.en_unit_code_kPa, "kPa", 12 );
			Add ( enumTLO.en_unit_code_torr, "torr", 13 );
			Add ( enumTLO.en_unit_code_atm, "atm", 14 );
			Add ( enumTLO.en_unit_code_Cuft_min, "Cuft/min", 15 );
			Add ( enumTLO.en_unit_code_gal_min, "gal/min", 16 );
			Add ( enumTLO.en_unit_code_L_min, "L/min", 17 );
			Add ( enumTLO.en_unit_code_Impgal_min, "Impgal/min", 18 );
			Add ( enumTLO.en_unit_code_Cum_h, "Cum/h", 19 );
			Add ( enumTLO.en_unit_code_ft_s, "ft/s", 20 );
			Add ( enumTLO.en_unit_code_m_s, "m/s", 21 );
			Add ( enumTLO.en_unit_code_gal_s, "gal/s", 22 );
			Add ( enumTLO.en_unit_code_MMgal_d, "MMgal/d", 23 );
			Add ( enumTLO.en_unit_code_L_s, "L/s", 24 );
			Add ( enumTLO.en_unit_code_ML_d, "ML/d", 25 );
			Add ( enumTLO.en_unit_code_Cuft_s, "Cuft/s", 26 );
			Add ( enumTLO.en_unit_code_Cuft_d, "Cuft/d", 27 );
			Add ( enumTLO.en_unit_code_Cum_s, "Cum/s", 28 );
			Add ( enumTLO.en_unit_code_Cum_d, "Cum/d", 29 );
			Add ( enumTLO.en_unit_code_Impgal_h, "Impgal/h", 30 );
			Add ( enumTLO.en_unit_code_Impgal_d, "Impgal/d", 31 );
			Add ( enumTLO.en_unit_code_degree_C, "°C", 32 );
			Add ( enumTLO.en_unit_code_degree_F, "°F", 33 );
			Add ( enumTLO.en_unit_code_degree_R, "°R", 34 );
			Add ( enumTLO.en_unit_code_Kelvin, "Kelvin", 35 );
			Add ( enumTLO.en_unit_code_mV, "mV", 36 );
			Add ( enumTLO.en_unit_code_ohm, "ohm", 37 );
			Add ( enumTLO.en_unit_code_Hz, "Hz", 38 );
			Add ( enumTLO.en_unit_code_mA, "mA", 39 );
			Add ( enumTLO.en_unit_code_gal, "gal", 40 );
			Add ( enumTLO.en_unit_code_L, "L", 41 );
			Add ( enumTLO.en_unit_code_Impgal, "Impgal", 42 );
			Add ( enumTLO.en_unit_code_Cum, "Cum", 43 );
			Add ( enumTLO.en_unit_code_ft, "ft", 44 );
			Add ( enumTLO.en_unit_code_m, "m", 45 );
			Add ( enumTLO.en_unit_code_bbl, "bbl", 46 );
			Add ( enumTLO.en_unit_code_in, "in", 47 );
			Add ( enumTLO.en_unit_code_cm, "cm", 48 );
			Add ( enumTLO.en_unit_code_mm, "mm", 49 );
			Add ( enumTLO.en_unit_code_min, "min", 50 );
			Add ( enumTLO.en_unit_code_s, "s", 51 );
			Add ( enumTLO.en_unit_code_h, "h", 52 );
			Add ( enumTLO.en_unit_code_d, "d", 53 );
			Add ( enumTLO.en_unit_code_cSt, "cSt", 54 );
			Add ( enumTLO.en_unit_code_cP, "cP", 55 );
			Add ( enumTLO.en_unit_code_uMho, "uMho", 56 );
			Add ( enumTLO.en_unit_code_percent, "%", 57 );
			Add ( enumTLO.en_unit_code_V, "V", 58 );
			Add ( enumTLO.en_unit_code_pH, "pH", 59 );
			Add ( enumTLO.en_unit_code_g, "g", 60 );
			Add ( enumTLO.en_unit_code_kg, "kg", 61 );
			Add ( enumTLO.en_unit_code_MetTon, "MetTon", 62 );
			Add ( enumTLO.en_unit_code_lb, "lb", 63 );
			Add ( enumTLO.en_unit_code_STon, "STon", 64 );
			Add ( enumTLO.en_unit_code_LTon, "LTon", 65 );
			Add ( enumTLO.en_unit_code_mS_cm, "mS/cm", 66 );
			Add ( enumTLO.en_unit_code_uS_cm, "uS/cm", 67 );
			Add ( enumTLO.en_unit_code_newton, "newton", 68 );
			Add ( enumTLO.en_unit_code_newton_meter, "newton meter", 69 );
			Add ( enumTLO.en_unit_code_g_s, "g/s", 70 );
			Add ( enumTLO.en_unit_code_g_min, "g/min", 71 );
			Add ( enumTLO.en_unit_code_g_h, "g/h", 72 );
			Add ( enumTLO.en_unit_code_kg_s, "kg/s", 73 );
			Add ( enumTLO.en_unit_code_kg_min, "kg/min", 74 );
			Add ( enumTLO.en_unit_code_kg_h, "kg/h", 75 );
			Add ( enumTLO.en_unit_code_kg_d, "kg/d", 76 );
			Add ( enumTLO.en_unit_code_MetTon_min, "MetTon/min", 77 );
			Add ( enumTLO.en_unit_code_MetTon_h, "MetTon/h", 78 );
			Add ( enumTLO.en_unit_code_MetTon_d, "MetTon/d", 79 );
			Add ( enumTLO.en_unit_code_lb_s, "lb/s", 80 );
			Add ( enumTLO.en_unit_code_lb_min, "lb/min", 81 );
			Add ( enumTLO.en_unit_code_lb_h, "lb/h", 82 );
			Add ( enumTLO.en_unit_code_lb_d, "lb/d", 83 );
			Add ( enumTLO.en_unit_code_STon_min, "STon/min", 84 );
			Add ( enumTLO.en_unit_code_STon_h, "STon/h", 85 );
			Add ( enumTLO.en_unit_code_STon_d, "STon/d", 86 );
			Add ( enumTLO.en_unit_code_LTon_h, "LTon/h", 87 );
			Add ( enumTLO.en_unit_code_LTon_d, "LTon/d", 88 );
			Add ( enumTLO.en_unit_code_datherm, "datherm", 89 );
			Add ( enumTLO.en_unit_code_SGU, "SGU", 90 );
			Add ( enumTLO.en_unit_code_g_Cucm, "g/Cucm", 91 );
			Add ( enumTLO.en_unit_code_kg_Cum, "kg/Cum", 92 );
			Add ( enumTLO.en_unit_code_lb_gal, "lb/gal", 93 );
			Add ( enumTLO.en_unit_code_lb_Cuft, "lb/Cuft", 94 );
			Add ( enumTLO.en_unit_code_g_mL, "g/mL", 95 );
			Add ( enumTLO.en_unit_code_kg_L, "kg/L", 96 );
			Add ( enumTLO.en_unit_code_g_L, "g/L", 97 );
			Add ( enumTLO.en_unit_code_lb_Cuin, "lb/Cuin", 98 );
			Add ( enumTLO.en_unit_code_STon_Cuyd, "STon/Cuyd", 99 );
			Add ( enumTLO.en_unit_code_degree_Twad, "°Twad", 100 );
			Add ( enumTLO.en_unit_code_degree_Brix, "°Brix", 101 );
			Add ( enumTLO.en_unit_code_degree_Baum_hv, "°Baum hv", 102 );
			Add ( enumTLO.en_unit_code_degree_Baum_lt, "°Baum lt", 103 );
			Add ( enumTLO.en_unit_code_degree_API, "°API", 104 );
			Add ( enumTLO.en_unit_code_percent_sol_wt, "% sol-wt", 105 );
			Add ( enumTLO.en_unit_code_percent_sol_vol, "% sol-vol", 106 );
			Add ( enumTLO.en_unit_code_degree_Ball, "°Ball", 107 );
			Add ( enumTLO.en_unit_code_proof_vol, "proof/vol", 108 );
			Add ( enumTLO.en_unit_code_proof_mass, "proof/mass", 109 );
			Add ( enumTLO.en_unit_code_bush, "bush", 110 );
			Add ( enumTLO.en_unit_code_Cuyd, "Cuyd", 111 );
			Add ( enumTLO.en_unit_code_Cuft, "Cuft", 112 );
			Add ( enumTLO.en_unit_code_Cuin, "Cuin", 113 );
			Add ( enumTLO.en_unit_code_inches_per_second, "inches per second", 114 );
			Add ( enumTLO.en_unit_code_inches_per_minute, "inches per minute", 115 );
			Add ( enumTLO.en_unit_code_feet_per_minute, "feet per minute", 116 );
			Add ( enumTLO.en_unit_code_degree_per_s, "°/s", 117 );
			Add ( enumTLO.en_unit_code_revolutions_per_second, "revolutions per second", 118 );
			Add ( enumTLO.en_unit_code_revolutions_per_minute, "revolutions per minute", 119 );
			Add ( enumTLO.en_unit_code_m_h, "m/h", 120 );
			Add ( enumTLO.en_unit_code_NmlCum_h, "NmlCum/h", 121 );
			Add ( enumTLO.en_unit_code_NmlL_h, "NmlL/h", 122 );
			Add ( enumTLO.en_unit_code_StdCuft_min, "StdCuft/min", 123 );
			Add ( enumTLO.en_unit_code_bbl_liq_, "bbl(liq)", 124 );
			Add ( enumTLO.en_unit_code_ounce, "ounce", 125 );
			Add ( enumTLO.en_unit_code_ft_lbf, "ft lbf", 126 );
			Add ( enumTLO.en_unit_code_kW, "kW", 127 );
			Add ( enumTLO.en_unit_code_kWh, "kWh", 128 );
			Add ( enumTLO.en_unit_code_hp, "hp", 129 );
			Add ( enumTLO.en_unit_code_Cuft_h, "Cuft/h", 130 );
			Add ( enumTLO.en_unit_code_Cum_min, "Cum/min", 131 );
			Add ( enumTLO.en_unit_code_bbl_s, "bbl/s", 132 );
			Add ( enumTLO.en_unit_code_bbl_min, "bbl/min", 133 );
			Add ( enumTLO.en_unit_code_bbl_h, "bbl/h", 134 );
			Add ( enumTLO.en_unit_code_bbl_d, "bbl/d", 135 );
			Add ( enumTLO.en_unit_code_gal_h, "gal/h", 136 );
			Add ( enumTLO.en_unit_code_Impgal_s, "Impgal/s", 137 );
			Add ( enumTLO.en_unit_code_L_h, "L/h", 138 );
			Add ( enumTLO.en_unit_code_ppm, "ppm", 139 );
			Add ( enumTLO.en_unit_code_Mcal_h, "Mcal/h", 140 );
			Add ( enumTLO.en_unit_code_MJ_h, "MJ/h", 141 );
			Add ( enumTLO.en_unit_code_Btu_h, "Btu/h", 142 );
			Add ( enumTLO.en_unit_code_degrees, "degrees", 143 );
			Add ( enumTLO.en_unit_code_radian, "radian", 144 );
			Add ( enumTLO.en_unit_code_inches_of_water_at_60_degree_F, "inches of water at 60 °F", 145 );
			Add ( enumTLO.en_unit_code_micrograms_per_liter, "micrograms per liter", 146 );
			Add ( enumTLO.en_unit_code_micrograms_per_cubic_meter, "micrograms per cubic meter", 147 );
			Add ( enumTLO.en_unit_code_percent_consistency, "percent consistency", 148 );
			Add ( enumTLO.en_unit_code_volume_percent, "volume percent", 149 );
			Add ( enumTLO.en_unit_code_percent_Stm_Qual, "% Stm Qual", 150 );
			Add ( enumTLO.en_unit_code_ft_in16, "ft.in16", 151 );
			Add ( enumTLO.en_unit_code_Cuft_lb, "Cuft/lb", 152 );
			Add ( enumTLO.en_unit_code_pF, "pF", 153 );
			Add ( enumTLO.en_unit_code_mililiters_per_liter, "mililiters per liter", 154 );
			Add ( enumTLO.en_unit_code_microliters_per_liter, "microliters per liter", 155 );
			// The numbering jumps here from 155 to 160, and later from 190 to 235 and from 241 to
			// 250; the numbers in between have no entry.
			Add ( enumTLO.en_unit_code_percent_plato, "% plato", 160 );
			Add ( enumTLO.en_unit_code_hPa, "hPa", 161 );
			Add ( enumTLO.en_unit_code_Mcal, "Mcal", 162 );
			Add ( enumTLO.en_unit_code_kO, "kO", 163 );
			Add ( enumTLO.en_unit_code_MJ, "MJ", 164 );
			Add ( enumTLO.en_unit_code_Btu, "Btu", 165 );
			Add ( enumTLO.en_unit_code_NmlCum, "NmlCum", 166 );
			Add ( enumTLO.en_unit_code_NmlL, "NmlL", 167 );
			Add ( enumTLO.en_unit_code_StdCuft, "StdCuft", 168 );
			Add ( enumTLO.en_unit_code_parts_per_billion, "parts per billion", 169 );
			Add ( enumTLO.en_unit_code_beer_barrels_per_second, "beer barrels per second", 170 );
			Add ( enumTLO.en_unit_code_beer_barrels_per_minute, "beer barrels per minute", 171 );
			Add ( enumTLO.en_unit_code_beer_barrels_per_hour, "beer barrels per hour", 172 );
			Add ( enumTLO.en_unit_code_beer_barrels_per_day, "beer barrels per day", 173 );
			Add ( enumTLO.en_unit_code_normal_liter_per_day, "normal liter per day", 174 );
			Add ( enumTLO.en_unit_code_normal_liter_per_minute, "normal liter per minute", 175 );
			Add ( enumTLO.en_unit_code_normal_liter_per_second, "normal liter per second", 176 );
			Add ( enumTLO.en_unit_code_standard_liter_per_day, "standard liter per day", 177 );
			Add ( enumTLO.en_unit_code_standard_liter_per_hour, "standard liter per hour", 178 );
			Add ( enumTLO.en_unit_code_standard_liter_per_minute, "standard liter per minute", 179 );
			Add ( enumTLO.en_unit_code_standard_liter_per_second, "standard liter per second", 180 );
			Add ( enumTLO.en_unit_code_normal_cubic_meter_per_day, "normal cubic meter per day", 181 );
			Add ( enumTLO.en_unit_code_normal_cubic_meter_per_minute, "normal cubic meter per minute", 182 );
			Add ( enumTLO.en_unit_code_normal_cubic_meter_per_second, "normal cubic meter per second", 183 );
			Add ( enumTLO.en_unit_code_standard_cubic_feet_per_day, "standard cubic feet per day", 184 );
			Add ( enumTLO.en_unit_code_standard_cubic_feet_per_hour, "standard cubic feet per hour", 185 );
			Add ( enumTLO.en_unit_code_standard_cubic_feet_per_second, "standard cubic feet per second", 186 );
			Add ( enumTLO.en_unit_code_standard_cubic_meter_per_day, "standard cubic meter per day", 187 );
			Add ( enumTLO.en_unit_code_standard_cubic_meter_per_hour, "standard cubic meter per hour", 188 );
			Add ( enumTLO.en_unit_code_standard_cubic_meter_per_minute, "standard cubic meter per minute", 189 );
			Add ( enumTLO.en_unit_code_standard_cubic_meter_per_second, "standard cubic meter per second", 190 );
			Add ( enumTLO.en_unit_code_gallons_per_day, "gallons per day", 235 );
			Add ( enumTLO.en_unit_code_hectoliters, "hectoliters", 236 );
			Add ( enumTLO.en_unit_code_megapascals, "megapascals", 237 );
			Add ( enumTLO.en_unit_code_inches_of_water_at_4_degree_C, "inches of water at 4 °C", 238 );
			Add ( enumTLO.en_unit_code_millimeters_of_water_at_4_degree_C, "millimeters of water at 4 °C", 239 );
			Add ( enumTLO.en_unit_code_Ah, "Ah", 240 );
			Add ( enumTLO.en_unit_code_db, "dBm", 241 );
			// Codes 250 to 253 close the list with captions for not used, none, unknown and
			// special.
			Add ( enumTLO.en_unit_code_Not_Used, "Not Used", 250 );
			Add ( enumTLO.en_unit_code_None, "None", 251 );
			Add ( enumTLO.en_unit_code_Unknown, "Unknown", 252 );
			Add ( enumTLO.en_unit_code_Special, "Special", 253 );

			// Captions for the function list: reset, self test, address pages, backup, ENP and
			// about.
			Add ( enumTLO.label_function_reset, "Reset" );
			Add ( enumTLO.label_function_self_test, "Self Test" );
			Add ( enumTLO.label_function_set_dtm_addresses, "Set DTM Addresses" );
			Add ( enumTLO.label_function_set_device_addresses, "Set Device Addresses" );
			Add ( enumTLO.label_function_shadow_list, "Instrument List Backup" );
			Add ( enumTLO.label_function_enp, "ENP" );
			Add ( enumTLO.label_function_about , "About" );

		}

		/// <summary>
		/// Overload for entries with a help text. Hashtable.Add throws ArgumentException when the
		/// key already exists, so registering a member twice anywhere in the constructor makes
		/// construction fail.
		/// </summary>
		private void Add ( enumTLO etlo, string slabel, string shelp )
		{
			// The member is stored both as the key and inside the item.
			_hLabels.Add ( etlo, new CLabelItem ( etlo, slabel, shelp ) );
		}

		/// <summary>
		/// Overload for plain captions. It passes string.Empty as the help text, so GetHelpLabel
		/// gives an empty string for these members.
		/// </summary>
		private void Add ( enumTLO etlo, string slabel )
		{
			// Same duplicate-key rule as the other overloads.
			_hLabels.Add ( etlo, new CLabelItem ( etlo, slabel, string.Empty ) );
		}

		/// <summary>
		/// Overload for option entries. The int becomes the item's Value, which GetValue returns
		/// later; the help text is whatever this CLabelItem constructor sets.
		/// </summary>
		private void Add ( enumTLO etlo, string slabel, int iEnumValue )
		{
			// Same duplicate-key rule; the number is stored as given, with no range check.
			_hLabels.Add ( etlo, new CLabelItem ( etlo, slabel, iEnumValue ) );
		}
	 
		/// <summary>
		/// get the label of the given object, or the marked object name if it is unknown.
		/// </summary>
		/// <param name="tlo">the object to look up</param>
		/// <returns>the label text</returns>
		internal string GetLabel ( enumTLO tlo )
		{
			// The initial value is replaced on both branches.
			string sValue = "";

			// ContainsKey comes before the indexer because a Hashtable indexer returns null for a
			// missing key, and the item must not be null when read below.
			if ( _hLabels.ContainsKey ( tlo ) )
			{
				// The 'as' cast does not give null here: the three Add overloads are the only
				// writers of the private table, and all of them store CLabelItem objects.
				CLabelItem oItem = _hLabels [ tlo ] as CLabelItem;
				sValue = oItem.Label;
			}
			else
			{
				// An unknown member comes back wrapped in "#", e.g. "#label_foo#" for a member
				// named label_foo, so a missing entry produces visible text instead of an
				// exception.
				sValue = "#" + tlo.ToString () + "#";
			}

			return sValue;
		}

		/// <summary>
		/// Works like GetLabel but returns the Help text. Members added without help give an empty
		/// string, and unregistered ones give the same "#name#" marker as GetLabel.
		/// </summary>
		internal string GetHelpLabel ( enumTLO tlo )
		{
			string sValue = "";

			// Same guard as GetLabel, so the indexer never returns null here.
			if ( _hLabels.ContainsKey ( tlo ) )
			{
				CLabelItem oItem = _hLabels [ tlo ] as CLabelItem;
				// For members registered through the two-argument Add this is string.Empty.
				sValue = oItem.Help;
			}
			else
			{
				// Same marker format as GetLabel, so a caller that tests only for an empty string
				// treats a missing entry as a help text.
				sValue = "#" + tlo.ToString () + "#";
			}

			return sValue;
		}

		/// <summary>
		/// Returns the numeric Value of an option entry. Entries registered without a number return
		/// whatever Value CLabelItem gives them.
		/// </summary>
		internal int GetValue ( enumTLO tlo )
		{
			int iValue = 0;

			// Same ContainsKey guard as the two label lookups.
			if ( _hLabels.ContainsKey ( tlo ) )
			{
				CLabelItem oItem = _hLabels [ tlo ] as CLabelItem;
				iValue = oItem.Value;
			}
			else
			{
				// Int32.MinValue marks an unregistered member. No entry in this table uses that
				// number, so callers can test for it; e.g. an unregistered unit code returns it
				// instead of a unit number.
				iValue = Int32.MinValue;
			}

			return iValue;
		}
	}
}
