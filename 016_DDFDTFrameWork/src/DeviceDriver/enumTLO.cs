namespace DeviceDriver
{
	/// <summary>
	/// This enumeration lists the indicies associated with all the text
	/// in all languages in the Text Localization Object (TLO) that
	/// accompanies your device description (."ddl" file).
	///
	/// The TLO is composed of multiple text list tables.
	/// The text for any given index is independent of the other tables.
	/// The enumeration value describes the meaning of the vaue.
	/// The string in the first table which is indexed by that enumeration
	/// will usually be the same, although this is not guaranteed
	/// and you should always try to use the string indexed
	/// by the enumeration in your UI.
	/// You should use the indicies rather than the actual
	/// text as search keys when possible.
	/// </summary>
	internal enum enumTLO
	{
		/// <summary>
		/// Only this member has an explicit value; every later member is numbered implicitly as the
		/// previous value plus one. Each member's index is therefore its position in this list, and
		/// inserting, deleting or reordering any member shifts the index of everything after it.
		/// default(enumTLO) and an uninitialized field both equal this member.
		/// </summary>
		empty = 0,

		/// <summary>
		/// Country code
		/// </summary>
		var_country_code,

		/// <summary>
		/// Country code Jp
		/// </summary>
		var_country_code_jp,

		/// <summary>
		/// Country code Jp Hdl
		/// </summary>
		var_country_code_jp_hdl,

		/// <summary>
		/// Assembly Number
		/// </summary>
		var_assembly_number,

		/// <summary>
		/// Si Units Only
		/// </summary>
		var_si_units_only,

		/// <summary>
		/// No restrictions on using US customary units
		/// </summary>
		en_si_units_only_no_restrictions,

		/// <summary>
		/// Unit codes are limited to the SI units shown in the si_units_only_limited object descriptions
		/// </summary>
		en_si_units_only_unit_codes_limited_to_the_si_units_only,

		/// <summary>
		/// Data Set has been modified. Do you want to download it to the device?
		/// </summary>
		[System.ComponentModel.Description("__DDC_ADDONS.0.__DDC__DATASETMODIFIED" )]
		__DDC_ADDONS_0___DDC__DATASETMODIFIED,

		/// <summary>
		/// Device type is different. 
		///Do you want to download the current data set to device?
		/// </summary>
		[System.ComponentModel.Description("__DDC_ADDONS.0.__DDC__IDENTCHECKRESULT" )]
		__DDC_ADDONS_0___DDC__IDENTCHECKRESULT,

		/// <summary>
		/// Menu structure
		/// </summary>
		[System.ComponentModel.Description("__DDC_ADDONS.0.DDC_MENU_TOP" )]
		__DDC_ADDONS_0_DDC_MENU_TOP,

		/// <summary>
		/// Menu
		/// </summary>
		__DDC__DOWNLOAD_MENU,

		/// <summary>
		/// Menu
		/// </summary>
		__DDC__UPLOAD_MENU,

		/// <summary>
		/// extra row
		/// </summary>
		__DDC__FDTUserLevel,

		/// <summary>
		/// extra row
		/// </summary>
		__DDC__DATASETLOCKSTATE,

		/// <summary>
		/// extra row
		/// </summary>
		__DDC__BUS_ADDRESS,

		/// <summary>
		/// extra row
		/// </summary>
		__DDC__TAG,

		/// <summary>
		/// extra row
		/// </summary>
		__DDC__DYNAMIC_REFRESHTIME,

		/// <summary>
		/// extra row
		/// </summary>
		__DDC__DR_DEAD_RETRIES,

		/// <summary>
		/// 0
		/// </summary>
		const_uint1_0,

		/// <summary>
		/// 1
		/// </summary>
		const_uint1_1,

		/// <summary>
		/// 3
		/// </summary>
		const_uint1_3,

		/// <summary>
		/// 5
		/// </summary>
		const_uint1_5,

		/// <summary>
		/// 8
		/// </summary>
		const_uint1_8,

		/// <summary>
		/// 10
		/// </summary>
		const_uint1_10,

		/// <summary>
		/// 16
		/// </summary>
		const_uint1_16,

		/// <summary>
		/// 20
		/// </summary>
		const_uint1_20,

		/// <summary>
		/// 32
		/// </summary>
		const_uint1_32,

		/// <summary>
		/// 63
		/// </summary>
		const_uint1_63,

		/// <summary>
		/// 128
		/// </summary>
		const_uint1_128,

		/// <summary>
		/// 247
		/// </summary>
		const_uint1_247,

		/// <summary>
		/// 254
		/// </summary>
		const_uint1_254,

		/// <summary>
		/// Search for a device using specific pattern &quot;Address + Data&quot; provided in an external file&quot;
		/// </summary>
		var_fw_addressdata,

		/// <summary>
		/// Search for a device using specific pattern &quot;Address + Data&quot; provided in an external file&quot;\n If required copy the address to the corresponding DD variable
		/// </summary>
		var_fw_addressdataupdate,

		/// <summary>
		/// Search for a device using the pattern &quot;Device Address + Data&quot; provided in an external file&quot;
		/// </summary>
		var_fw_deviceaddressdata,

		/// <summary>
		/// Search for a device using the pattern &quot;Device Address + Data&quot; provided in an external file&quot;\n If required copy the address to the corresponding DD variable
		/// </summary>
		var_fw_deviceaddressdataupdate,

		/// <summary>
		/// Connecting to device %1 at Address %2 failed with message
		///%3!}%4!{
		/// </summary>
		label_fw_connect_to_device_failed,

		/// <summary>
		/// Invalid transaction number (0) in response.
		/// </summary>
		label_fw_invalid_transaction,

		/// <summary>
		/// Invalid manufacturer Id (0) in response.
		/// </summary>
		label_fw_invalid_manufacturer,

		/// <summary>
		/// Invalid device type Id (0) in response.
		/// </summary>
		label_fw_invalid_device_type_id,

		/// <summary>
		/// Invalid device revision Id (0) in response.
		/// </summary>
		label_fw_invalid_device_revision_id,

		/// <summary>
		/// Invalid command response with status %1 in response.
		/// </summary>
		label_fw_invalid_command_response_pre,

		/// <summary>
		///
		///Hart command %1 returned error code %2.
		///The device reported %3 %4 .
		///The device said to the command: %5
		///
		///Code Definition from HART specification.
		/// </summary>
		label_fw_invalid_command_response_post,

		/// <summary>
		/// Connecting to device at Address %1 failed while %2 %3({
		/// </summary>
		label_fw_connect_to_device_failed_reason,

		/// <summary>
		/// Communication error  %1 %2!}
		/// </summary>
		label_fw_communication_error_pre,

		/// <summary>
		/// Communication error  %1 %2!}
		/// </summary>
		label_fw_communication_error_post,

		/// <summary>
		/// No data in the request buffer.
		/// </summary>
		label_fw_no_data_request,

		/// <summary>
		/// No data in the response buffer.
		/// </summary>
		label_fw_no_data_response,

		/// <summary>
		/// Invalid length in the request buffer.
		/// </summary>
		label_fw_invalid_request_length,

		/// <summary>
		/// Invalid length in the response buffer.
		/// </summary>
		label_fw_invalid_response_length,

		/// <summary>
		/// Topology x
		/// </summary>
		label_fw_print_list_item_menu,

		/// <summary>
		/// Topology x
		/// </summary>
		label_fw_topology_coordinate_x,

		/// <summary>
		/// Topology y
		/// </summary>
		label_fw_topology_coordinate_y,

		/// <summary>
		/// Topology z
		/// </summary>
		label_fw_topology_coordinate_z,

		/// <summary>
		/// Topology Units
		/// </summary>
		label_fw_topology_units_code,

		/// <summary>
		/// Topology range
		/// </summary>
		label_fw_topology_range,

		/// <summary>
		/// Expanded Device Type
		/// </summary>
		var_expanded_devide_type,

		/// <summary>
		/// Minimum Number Of Preambles Required
		/// </summary>
		var_minimum_number_of_preambles_requ,

		/// <summary>
		/// Hart Protocol Major Revision
		/// </summary>
		var_hart_protocol_major_revision,

		/// <summary>
		/// Device Software Revision
		/// </summary>
		var_software_revision_level,

		/// <summary>
		/// Device Hardware Revision And Physical Signaling Code
		/// </summary>
		var_hardware_revision_level_and_physical_signaling_code,

		/// <summary>
		/// Flags
		/// </summary>
		var_flags,

		/// <summary>
		/// Device Id
		/// </summary>
		var_device_id,

		/// <summary>
		/// Minimum Number Of Preambles Required
		/// </summary>
		var_minimum_number_of_preambles_resp,

		/// <summary>
		/// Maximum Number Of Device Variables
		/// </summary>
		var_maximum_number_of_device_variables,

		/// <summary>
		/// Extended Field Device Status
		/// </summary>
		var_extended_field_device_status,

		/// <summary>
		/// Manufacturer Identification Code
		/// </summary>
		var_manufacturer_identification_code,

		/// <summary>
		/// Private Label Distributor Code
		/// </summary>
		var_private_label_distributor,

		/// <summary>
		/// Device Profile
		/// </summary>
		var_device_profile,

		/// <summary>
		/// Device Configuration Change Counter
		/// </summary>
		var_configuration_change_counter,

		/// <summary>
		/// Maximum Number Of Io Cards
		/// </summary>
		var_max_io_cards,

		/// <summary>
		/// Maximum Number Of Channels Per Io Card
		/// </summary>
		var_max_channels_per_io_card,

		/// <summary>
		/// Maximum Number Of Channels Per Channel
		/// </summary>
		var_max_channels_per_channel,

		/// <summary>
		/// Number Of New Wireless Devices Detected
		/// </summary>
		var_number_devices_detected,

		/// <summary>
		/// Maximum Number Of Delayed Response Queues
		/// </summary>
		var_max_delayed_respons_queues,

		/// <summary>
		/// Wireless Network Master Mode
		/// </summary>
		var_master_mode,

		/// <summary>
		/// Communication Retry Count
		/// </summary>
		var_retry_count,

		/// <summary>
		/// 2 retries
		/// </summary>
		en_retry_count_2,

		/// <summary>
		/// 3 retries
		/// </summary>
		en_retry_count_3,

		/// <summary>
		/// 4 retries
		/// </summary>
		en_retry_count_4,

		/// <summary>
		/// 5 retries
		/// </summary>
		en_retry_count_5,

		/// <summary>
		/// Preamble Count
		/// </summary>
		var_sub_device_preamble_count,

		/// <summary>
		/// Delimiter
		/// </summary>
		var_sub_device_delimiter,

		/// <summary>
		/// Extended Device Type Code
		/// </summary>
		var_sub_device_expanded_device_type_code,

		/// <summary>
		/// Device ID
		/// </summary>
		var_sub_device_id,

		/// <summary>
		/// Command
		/// </summary>
		var_sub_device_command,

		/// <summary>
		/// Byte Count
		/// </summary>
		var_sub_device_byte_count,

		/// <summary>
		/// HART data
		/// </summary>
		var_sub_device_cmd_0_hart_4_response_data,

		/// <summary>
		/// IO System Device Index
		/// </summary>
		var_sub_device_index,

		/// <summary>
		/// Io Card
		/// </summary>
		var_sub_device_iocard,

		/// <summary>
		/// Channel
		/// </summary>
		var_sub_device_channel,

		/// <summary>
		/// Manufacturer
		/// </summary>
		var_sub_device_manufacturer,

		/// <summary>
		/// Device Type
		/// </summary>
		var_sub_device_devicetype,

		/// <summary>
		/// Device ID
		/// </summary>
		var_sub_device_deviceid,

		/// <summary>
		/// Command Revision
		/// </summary>
		var_sub_device_commandrevision,

		/// <summary>
		/// Long Tag
		/// </summary>
		var_sub_device_longtag,

		/// <summary>
		/// Modbus Base Address
		/// </summary>
		var_sub_device_modbus_base_address,

		/// <summary>
		/// Extended Unique ID
		/// </summary>
		var_sub_device_extendeduniqueid,

		/// <summary>
		/// Number Of Device Variables Reporting in Burst
		/// </summary>
		var_response_cmd84,

		/// <summary>
		/// Time/Date Selection
		/// </summary>
		var_time_set_code,

		/// <summary>
		/// Read time and date from receiving gateway
		/// </summary>
		en_time_set_code_read_receive_time,

		/// <summary>
		/// Write Date and Time Value
		/// </summary>
		en_time_set_code_write_date_and_time,

		/// <summary>
		/// Clock Set Date
		/// </summary>
		var_date_clock_last_set,

		/// <summary>
		/// Clock Set Time
		/// </summary>
		var_time_clock_last_set,

		/// <summary>
		/// Compensation For Transmission Delay
		/// </summary>
		var_set_time_transmission_compensation,

		/// <summary>
		/// Current Date
		/// </summary>
		var_current_date,

		/// <summary>
		/// Current Time of Day
		/// </summary>
		var_current_time_of_day,

		/// <summary>
		/// Gateway MAC Address
		/// </summary>
		var_mac_address,

		/// <summary>
		/// RTC Flags
		/// </summary>
		var_rtc_flags,

		/// <summary>
		/// Non-Volatile Clock
		/// </summary>
		en_rtc_flags_non_volatile_clock,

		/// <summary>
		/// Clock Uninitialized
		/// </summary>
		en_rtc_flags_clock_uninitialized,

		/// <summary>
		/// Simulation Mode
		/// </summary>
		menu_reset_operating_modes,

		/// <summary>
		/// Special Operation Mode 0
		/// </summary>
		var_special_operation_mode_0,

		/// <summary>
		/// Special Operation Mode 1
		/// </summary>
		var_special_operation_mode_1,

		/// <summary>
		/// Caching Of Command 77 Responses
		/// </summary>
		en_special_operation_mode_cmd77_caching,

		/// <summary>
		/// Config change counter reset
		/// </summary>
		en_special_operation_mode_cc_flag_reset,

		/// <summary>
		/// Sub-Device list changed
		/// </summary>
		en_special_operation_mode_sub_device_list_changed,

		/// <summary>
		/// Burst Configuration Caching
		/// </summary>
		en_special_operation_mode_burst_configuration_caching,

		/// <summary>
		/// Initiate Special Operation
		/// </summary>
		en_special_operation_mode_1_0,

		/// <summary>
		/// Inhibit Topology Updates
		/// </summary>
		en_special_operation_mode_1_1,

		/// <summary>
		/// Inhibit HART Scan
		/// </summary>
		en_special_operation_mode_1_2,

		/// <summary>
		/// Inhibit Native HART-IP
		/// </summary>
		en_special_operation_mode_1_3,

		/// <summary>
		/// Inhibit Packet Re-Routing
		/// </summary>
		en_special_operation_mode_1_4,

		/// <summary>
		/// Reserved
		/// </summary>
		en_special_operation_mode_1_5,

		/// <summary>
		/// Inhibit Read-outs of Device Configuration
		/// </summary>
		en_special_operation_mode_1_6,

		/// <summary>
		/// Inhibit Instrument List Reads
		/// </summary>
		en_special_operation_mode_1_7,

		/// <summary>
		/// TCP Port
		/// </summary>
		var_ams_tcp_port,

		/// <summary>
		/// HART Channel A
		/// </summary>
		var_hart_active_setting,

		/// <summary>
		/// HART Channel A - Polling address
		/// </summary>
		var_hart_polling_address_setting,

		/// <summary>
		/// Dipswitch
		/// </summary>
		en_hart_polling_address_setting_dipswitch,

		/// <summary>
		/// Software
		/// </summary>
		en_hart_polling_address_setting_software,

		/// <summary>
		/// HART Channel A - Baudrate
		/// </summary>
		var_hart_baudrate_setting,

		/// <summary>
		/// Dipswitch
		/// </summary>
		en_hart_baudrate_setting_dipswitch,

		/// <summary>
		/// Software
		/// </summary>
		en_hart_baudrate_setting_software,

		/// <summary>
		/// HART Channel A - Termination
		/// </summary>
		var_hart_rs485_termination_setting,

		/// <summary>
		/// Status Dip Switch
		/// </summary>
		var_validity_hart_term_dipswitch,

		/// <summary>
		/// Status Software
		/// </summary>
		var_validity_hart_term_software,

		/// <summary>
		/// Dipswitch
		/// </summary>
		en_hart_rs485_termination_setting_dipswitch,

		/// <summary>
		/// Software
		/// </summary>
		en_hart_rs485_termination_setting_software,

		/// <summary>
		/// Active Polling Address
		/// </summary>
		var_hart_polling_address_dip,

		/// <summary>
		/// 0
		/// </summary>
		en_hart_polling_address_dip_0,

		/// <summary>
		/// 1
		/// </summary>
		en_hart_polling_address_dip_1,

		/// <summary>
		/// 2
		/// </summary>
		en_hart_polling_address_dip_2,

		/// <summary>
		/// 3
		/// </summary>
		en_hart_polling_address_dip_3,

		/// <summary>
		/// 4
		/// </summary>
		en_hart_polling_address_dip_4,

		/// <summary>
		/// 5
		/// </summary>
		en_hart_polling_address_dip_5,

		/// <summary>
		/// 6
		/// </summary>
		en_hart_polling_address_dip_6,

		/// <summary>
		/// 7
		/// </summary>
		en_hart_polling_address_dip_7,

		/// <summary>
		/// 8
		/// </summary>
		en_hart_polling_address_dip_8,

		/// <summary>
		/// 9
		/// </summary>
		en_hart_polling_address_dip_9,

		/// <summary>
		/// 10
		/// </summary>
		en_hart_polling_address_dip_10,

		/// <summary>
		/// 11
		/// </summary>
		en_hart_polling_address_dip_11,

		/// <summary>
		/// 12
		/// </summary>
		en_hart_polling_address_dip_12,

		/// <summary>
		/// 13
		/// </summary>
		en_hart_polling_address_dip_13,

		/// <summary>
		/// 14
		/// </summary>
		en_hart_polling_address_dip_14,

		/// <summary>
		/// 15
		/// </summary>
		en_hart_polling_address_dip_15,

		/// <summary>
		/// Active Polling Address
		/// </summary>
		var_hart_polling_address,

		/// <summary>
		/// Active Baudrate
		/// </summary>
		var_hart_baudrate_dip,

		/// <summary>
		/// 9600
		/// </summary>
		en_hart_baudrate_dip_9600,

		/// <summary>
		/// 19200
		/// </summary>
		en_hart_baudrate_dip_19200,

		/// <summary>
		/// 38400
		/// </summary>
		en_hart_baudrate_dip_38400,

		/// <summary>
		/// 57600
		/// </summary>
		en_hart_baudrate_dip_57600,

		/// <summary>
		/// Active Baudrate
		/// </summary>
		var_hart_baudrate,

		/// <summary>
		/// 1200
		/// </summary>
		en_hart_baudrate_1200,

		/// <summary>
		/// 2400
		/// </summary>
		en_hart_baudrate_2400,

		/// <summary>
		/// 4800
		/// </summary>
		en_hart_baudrate_4800,

		/// <summary>
		/// 9600
		/// </summary>
		en_hart_baudrate_9600,

		/// <summary>
		/// 19200
		/// </summary>
		en_hart_baudrate_19200,

		/// <summary>
		/// 38400
		/// </summary>
		en_hart_baudrate_38400,

		/// <summary>
		/// 57600
		/// </summary>
		en_hart_baudrate_57600,

		/// <summary>
		/// 115200
		/// </summary>
		en_hart_baudrate_115200,

		/// <summary>
		/// Status Dip Switch
		/// </summary>
		var_validity_hart_rs485_termination_dip,

		/// <summary>
		/// Active Termination
		/// </summary>
		var_rs485_termination_dip,

		/// <summary>
		/// Active Termination
		/// </summary>
		var_hart_rs485_termination,

		/// <summary>
		/// Disconnected
		/// </summary>
		en_hart_rs485_termination_disconnected,

		/// <summary>
		/// Connected
		/// </summary>
		en_hart_rs485_termination_connected,

		/// <summary>
		/// This member has no summary, but it still takes the next index after
		/// en_hart_rs485_termination_connected. Removing it would move every later index down by
		/// one.
		/// </summary>
		var_hart_dipswitch_setting,

		/// <summary>
		/// Ethernet Port
		/// </summary>
		var_hart_udp_port,

		/// <summary>
		/// The index follows var_hart_udp_port directly. Like every member here, it must stay in
		/// place so later indices keep lining up with the text tables.
		/// </summary>
		var_ether_mode_setting,

		/// <summary>
		/// IP Address Mode
		/// </summary>
		var_ether_ip_address_mode,

		/// <summary>
		/// Automatic
		/// </summary>
		en_ether_ip_address_mode_automatic,

		/// <summary>
		/// Manual
		/// </summary>
		en_ether_ip_address_mode_manual,

		/// <summary>
		/// DNS Server Mode
		/// </summary>
		var_ether_dns_server_mode,

		/// <summary>
		/// Automatic
		/// </summary>
		en_ether_dns_server_mode_automatic,

		/// <summary>
		/// Manual
		/// </summary>
		en_ether_dns_server_mode_manual,

		/// <summary>
		/// Network Mask
		/// </summary>
		var_ether_netmask,

		/// <summary>
		/// Default Gateway
		/// </summary>
		var_ether_gateway_address,

		/// <summary>
		/// IP Address
		/// </summary>
		var_ether_ip_address,

		/// <summary>
		/// DNS 1
		/// </summary>
		var_ether_dns1,

		/// <summary>
		/// DNS 2
		/// </summary>
		var_ether_dns2,

		/// <summary>
		/// Ethernet Config
		/// </summary>
		method_write_ethernet_variables,

		/// <summary>
		/// This member sits between method_write_ethernet_variables and var_sub_device_mac_address.
		/// Its value is method_write_ethernet_variables + 1.
		/// </summary>
		method_write_ethernet_variables_quiet,

		/// <summary>
		/// Gateway MAC Address
		/// </summary>
		var_sub_device_mac_address,

		/// <summary>
		/// Device Status (HART)
		/// </summary>
		var_sub_device_device_status,

		/// <summary>
		/// Extended Device Status (HART)
		/// </summary>
		var_sub_device_extended_device_status,

		/// <summary>
		/// HART
		/// </summary>
		var_read_sub_device_identity_status_request,

		/// <summary>
		/// HART
		/// </summary>
		var_read_sub_device_identity_status_response,

		/// <summary>
		/// Fast Pipe Activation
		/// </summary>
		var_fast_pipe_request,

		/// <summary>
		/// Success
		/// </summary>
		var_fast_pipe_response,

		/// <summary>
		/// Does not support cmd 147 (long tag)
		/// </summary>
		var_fast_pipe_response147,

		/// <summary>
		/// Enforce Identification
		/// </summary>
		var_force_device_identification_unique_id,

		/// <summary>
		/// I/O System Module Index
		/// </summary>
		var_module_index,

		/// <summary>
		/// Software Version
		/// </summary>
		var_software_version,

		/// <summary>
		/// Number of Active Diagnosis
		/// </summary>
		var_present_highest_priority_diagnosis_number,

		/// <summary>
		/// Timestamp of Status
		/// </summary>
		var_timestamp_of_status,

		/// <summary>
		/// Start-Up
		/// </summary>
		var_diagnostic_status_StartUp,

		/// <summary>
		/// Good
		/// </summary>
		var_diagnostic_status_Good,

		/// <summary>
		/// Out of Specification
		/// </summary>
		var_diagnostic_status_OutOfSpecification,

		/// <summary>
		/// Maintainance
		/// </summary>
		var_diagnostic_status_Maintenance,

		/// <summary>
		/// Service
		/// </summary>
		var_diagnostic_status_Service,

		/// <summary>
		/// Failure
		/// </summary>
		var_diagnostic_status_Failure,

		/// <summary>
		/// This member comes after the six var_diagnostic_status_* texts, and the two
		/// en_diagnostic_status_* members follow it. Keep that grouping when adding entries,
		/// because a gap or insertion renumbers the rest of the list.
		/// </summary>
		var_diagnostic_status,

		/// <summary>
		/// OK
		/// </summary>
		en_diagnostic_status_ok,

		/// <summary>
		/// Failure
		/// </summary>
		en_diagnostic_status_failure,

		/// <summary>
		/// Number of Active Routing Paths
		/// </summary>
		var_device_number_of_graphs,

		/// <summary>
		/// Number of Active Frames
		/// </summary>
		var_device_number_of_frames,

		/// <summary>
		/// Number of Active Links
		/// </summary>
		var_device_number_of_links,

		/// <summary>
		/// Number of Neighbors
		/// </summary>
		var_device_number_of_neighbours,

		/// <summary>
		/// Device Communication Latency
		/// </summary>
		var_device_communication_latency,

		/// <summary>
		/// Total Number of Joins
		/// </summary>
		var_device_number_of_joins,

		/// <summary>
		/// Most Recent Join in the History
		/// </summary>
		var_device_recent_join_date,

		/// <summary>
		/// Most Recent Join in the History
		/// </summary>
		var_device_recent_join_time,

		/// <summary>
		/// The request and response members are adjacent, so var_routing_device_response is always
		/// this value + 1.
		/// </summary>
		var_routing_device_request,

		/// <summary>
		/// This member must stay directly after var_routing_device_request. Moving either one
		/// changes both indices and all later ones.
		/// </summary>
		var_routing_device_response,

		/// <summary>
		/// Statistics Period
		/// </summary>
		Var_statistics_period,

		/// <summary>
		/// Statistics Period Index
		/// </summary>
		Var_period_index,

		/// <summary>
		/// Reliability
		/// </summary>
		Var_reliability,

		/// <summary>
		/// Stability
		/// </summary>
		Var_stability,

		/// <summary>
		/// Latency
		/// </summary>
		Var_latency,

		/// <summary>
		/// Lost Upstream Packets
		/// </summary>
		Var_lost_upstream_packets,

		/// <summary>
		/// This member starts with a capital V, like its Var_ neighbours. The spelling is part of
		/// the identifier, so references must use the same case.
		/// </summary>
		Var_request_cmd171,

		/// <summary>
		/// This value is Var_request_cmd171 + 1 and must stay adjacent to it for the pair to keep
		/// consecutive indices.
		/// </summary>
		Var_response_cmd171,

		/// <summary>
		/// Device ID of Null
		/// </summary>
		const_device_id_null,

		/// <summary>
		/// Topology Units
		/// </summary>
		var_topology_image_units_code,

		/// <summary>
		/// This member is placed between the topology unit text and var_values_units_code. Its
		/// index is var_topology_image_units_code + 1.
		/// </summary>
		var_request_cmd176,

		/// <summary>
		/// Range unit
		/// </summary>
		var_values_units_code,

		/// <summary>
		/// Topology scale
		/// </summary>
		var_range_value,

		/// <summary>
		/// Topology x
		/// </summary>
		var_x_coordinate_value,

		/// <summary>
		/// Topology y
		/// </summary>
		var_y_coordinate_value,

		/// <summary>
		/// Topology z
		/// </summary>
		var_z_coordinate_value,

		/// <summary>
		/// This member follows the x, y and z coordinate members. Its value is
		/// var_z_coordinate_value + 1.
		/// </summary>
		var_coordinate_value,

		/// <summary>
		/// The request members here are not in numeric command order: 177 comes before 174. The
		/// index depends only on position, so sorting them would change both values.
		/// </summary>
		var_request_cmd177,

		/// <summary>
		/// The value is var_request_cmd177 + 1. Keep it just before var_path_value.
		/// </summary>
		var_request_cmd174,

		/// <summary>
		/// Device path
		/// </summary>
		var_path_value,

		/// <summary>
		/// Afghanistan
		/// </summary>
		en_country_code_afghanistan,

		/// <summary>
		/// Albania
		/// </summary>
		en_country_code_albania,

		/// <summary>
		/// Algeria
		/// </summary>
		en_country_code_algeria,

		/// <summary>
		/// American Samoa
		/// </summary>
		en_country_code_american_samoa,

		/// <summary>
		/// Andorra
		/// </summary>
		en_country_code_andorra,

		/// <summary>
		/// Angola
		/// </summary>
		en_country_code_angola,

		/// <summary>
		/// Anguilla
		/// </summary>
		en_country_code_anguilla,

		/// <summary>
		/// Antarctica
		/// </summary>
		en_country_code_antarctica,

		/// <summary>
		/// Antigua and Barbuda
		/// </summary>
		en_country_code_antigua_and_barbuda,

		/// <summary>
		/// Argentina
		/// </summary>
		en_country_code_argentina,

		/// <summary>
		/// Armenia
		/// </summary>
		en_country_code_armenia,

		/// <summary>
		/// Aruba
		/// </summary>
		en_country_code_aruba,

		/// <summary>
		/// Australia
		/// </summary>
		en_country_code_australia,

		/// <summary>
		/// Austria
		/// </summary>
		en_country_code_austria,

		/// <summary>
		/// Azerbaijan
		/// </summary>
		en_country_code_azerbaijan,

		/// <summary>
		/// Bahamas
		/// </summary>
		en_country_code_bahamas,

		/// <summary>
		/// Bahrain
		/// </summary>
		en_country_code_bahrain,

		/// <summary>
		/// Bangladesh
		/// </summary>
		en_country_code_bangladesh,

		/// <summary>
		/// Barbados
		/// </summary>
		en_country_code_barbados,

		/// <summary>
		/// Belarus
		/// </summary>
		en_country_code_belarus,

		/// <summary>
		/// Belgium
		/// </summary>
		en_country_code_belgium,

		/// <summary>
		/// Belize
		/// </summary>
		en_country_code_belize,

		/// <summary>
		/// Benin
		/// </summary>
		en_country_code_benin,

		/// <summary>
		/// Bermuda
		/// </summary>
		en_country_code_bermuda,

		/// <summary>
		/// Bhutan
		/// </summary>
		en_country_code_bhutan,

		/// <summary>
		/// Bolivia
		/// </summary>
		en_country_code_bolivia,

		/// <summary>
		/// Bosnia and Herzegowina
		/// </summary>
		en_country_code_bosnia_and_herzegowina,

		/// <summary>
		/// Botswana
		/// </summary>
		en_country_code_botswana,

		/// <summary>
		/// Bouvet Island
		/// </summary>
		en_country_code_bouvet_island,

		/// <summary>
		/// Brazil
		/// </summary>
		en_country_code_brazil,

		/// <summary>
		/// British Indian Ocean Territory
		/// </summary>
		en_country_code_british_indian_ocean_territory,

		/// <summary>
		/// Brunei Darussalam
		/// </summary>
		en_country_code_brunei_darussalam,

		/// <summary>
		/// Bulgaria
		/// </summary>
		en_country_code_bulgaria,

		/// <summary>
		/// Burkina Faso
		/// </summary>
		en_country_code_burkina_faso,

		/// <summary>
		/// Burundi
		/// </summary>
		en_country_code_burundi,

		/// <summary>
		/// Cambodia
		/// </summary>
		en_country_code_cambodia,

		/// <summary>
		/// Cameroon
		/// </summary>
		en_country_code_cameroon,

		/// <summary>
		/// Canada
		/// </summary>
		en_country_code_canada,

		/// <summary>
		/// Cape Verde
		/// </summary>
		en_country_code_cape_verde,

		/// <summary>
		/// Cayman Islands
		/// </summary>
		en_country_code_cayman_islands,

		/// <summary>
		/// Central African Republic
		/// </summary>
		en_country_code_central_african_republic,

		/// <summary>
		/// Chad
		/// </summary>
		en_country_code_chad,

		/// <summary>
		/// Chile
		/// </summary>
		en_country_code_chile,

		/// <summary>
		/// China
		/// </summary>
		en_country_code_china,

		/// <summary>
		/// Christmas Island
		/// </summary>
		en_country_code_christmas_island,

		/// <summary>
		/// Cocos (Keeling) Islands
		/// </summary>
		en_country_code_cocos__keeling__islands,

		/// <summary>
		/// Colombia
		/// </summary>
		en_country_code_colombia,

		/// <summary>
		/// Comoros
		/// </summary>
		en_country_code_comoros,

		/// <summary>
		/// Congo
		/// </summary>
		en_country_code_congo,

		/// <summary>
		/// Cook Islands
		/// </summary>
		en_country_code_cook_islands,

		/// <summary>
		/// Costa Rica
		/// </summary>
		en_country_code_costa_rica,

		/// <summary>
		/// Cote d&apos;Ivoire
		/// </summary>
		en_country_code_cote_d_ivoire,

		/// <summary>
		/// Croatia (local name: Hrvatska)
		/// </summary>
		en_country_code_croatia__local_name__hrvatska_,

		/// <summary>
		/// Cuba
		/// </summary>
		en_country_code_cuba,

		/// <summary>
		/// Cyprus
		/// </summary>
		en_country_code_cyprus,

		/// <summary>
		/// Czech Republic
		/// </summary>
		en_country_code_czech_republic,

		/// <summary>
		/// Denmark
		/// </summary>
		en_country_code_denmark,

		/// <summary>
		/// Djibouti
		/// </summary>
		en_country_code_djibouti,

		/// <summary>
		/// Dominica
		/// </summary>
		en_country_code_dominica,

		/// <summary>
		/// Dominican Republic
		/// </summary>
		en_country_code_dominican_republic,

		/// <summary>
		/// East Timor
		/// </summary>
		en_country_code_east_timor,

		/// <summary>
		/// Ecuador
		/// </summary>
		en_country_code_ecuador,

		/// <summary>
		/// Egypt
		/// </summary>
		en_country_code_egypt,

		/// <summary>
		/// El Salvador
		/// </summary>
		en_country_code_el_salvador,

		/// <summary>
		/// Equatorial Guinea
		/// </summary>
		en_country_code_equatorial_guinea,

		/// <summary>
		/// Eritrea
		/// </summary>
		en_country_code_eritrea,

		/// <summary>
		/// Estonia
		/// </summary>
		en_country_code_estonia,

		/// <summary>
		/// Ethiopia
		/// </summary>
		en_country_code_ethiopia,

		/// <summary>
		/// Europe (SSGFI only)
		/// </summary>
		en_country_code_europe__ssgfi_only_,

		/// <summary>
		/// Falkland Islands (Malvinas)
		/// </summary>
		en_country_code_falkland_islands__malvinas_,

		/// <summary>
		/// Faroe Islands
		/// </summary>
		en_country_code_faroe_islands,

		/// <summary>
		/// Fiji
		/// </summary>
		en_country_code_fiji,

		/// <summary>
		/// Finland
		/// </summary>
		en_country_code_finland,

		/// <summary>
		/// France
		/// </summary>
		en_country_code_france,

		/// <summary>
		/// France, Metropolitan
		/// </summary>
		en_country_code_france__metropolitan,

		/// <summary>
		/// French Guiana
		/// </summary>
		en_country_code_french_guiana,

		/// <summary>
		/// French Polynesia
		/// </summary>
		en_country_code_french_polynesia,

		/// <summary>
		/// French Southern Territories
		/// </summary>
		en_country_code_french_southern_territories,

		/// <summary>
		/// Gabon
		/// </summary>
		en_country_code_gabon,

		/// <summary>
		/// Gambia
		/// </summary>
		en_country_code_gambia,

		/// <summary>
		/// Georgia
		/// </summary>
		en_country_code_georgia,

		/// <summary>
		/// Germany
		/// </summary>
		en_country_code_germany,

		/// <summary>
		/// Ghana
		/// </summary>
		en_country_code_ghana,

		/// <summary>
		/// Gibraltar
		/// </summary>
		en_country_code_gibraltar,

		/// <summary>
		/// Greece
		/// </summary>
		en_country_code_greece,

		/// <summary>
		/// Greenland
		/// </summary>
		en_country_code_greenland,

		/// <summary>
		/// Grenada
		/// </summary>
		en_country_code_grenada,

		/// <summary>
		/// Guadeloupe
		/// </summary>
		en_country_code_guadeloupe,

		/// <summary>
		/// Guam
		/// </summary>
		en_country_code_guam,

		/// <summary>
		/// Guatemala
		/// </summary>
		en_country_code_guatemala,

		/// <summary>
		/// Guinea
		/// </summary>
		en_country_code_guinea,

		/// <summary>
		/// Guinea-Bissau
		/// </summary>
		en_country_code_guinea_bissau,

		/// <summary>
		/// Guyana
		/// </summary>
		en_country_code_guyana,

		/// <summary>
		/// Haiti
		/// </summary>
		en_country_code_haiti,

		/// <summary>
		/// Heard and Mc Donald Islands
		/// </summary>
		en_country_code_heard_and_mc_donald_islands,

		/// <summary>
		/// Honduras
		/// </summary>
		en_country_code_honduras,

		/// <summary>
		/// Hong Kong
		/// </summary>
		en_country_code_hong_kong,

		/// <summary>
		/// Hungary
		/// </summary>
		en_country_code_hungary,

		/// <summary>
		/// Iceland
		/// </summary>
		en_country_code_iceland,

		/// <summary>
		/// India
		/// </summary>
		en_country_code_india,

		/// <summary>
		/// Indonesia
		/// </summary>
		en_country_code_indonesia,

		/// <summary>
		/// International (SSGFI only)
		/// </summary>
		en_country_code_international__ssgfi_only_,

		/// <summary>
		/// Iran (Islamic Republic of)
		/// </summary>
		en_country_code_iran__islamic_republic_of_,

		/// <summary>
		/// Iraq
		/// </summary>
		en_country_code_iraq,

		/// <summary>
		/// Ireland
		/// </summary>
		en_country_code_ireland,

		/// <summary>
		/// Israel
		/// </summary>
		en_country_code_israel,

		/// <summary>
		/// Italy
		/// </summary>
		en_country_code_italy,

		/// <summary>
		/// Jamaica
		/// </summary>
		en_country_code_jamaica,

		/// <summary>
		/// Japan
		/// </summary>
		en_country_code_japan,

		/// <summary>
		/// Jordan
		/// </summary>
		en_country_code_jordan,

		/// <summary>
		/// Kazakhstan
		/// </summary>
		en_country_code_kazakhstan,

		/// <summary>
		/// Kenya
		/// </summary>
		en_country_code_kenya,

		/// <summary>
		/// Kiribati
		/// </summary>
		en_country_code_kiribati,

		/// <summary>
		/// Korea, Democratic People&apos;s Republic of
		/// </summary>
		en_country_code_korea__democratic_people_s_republic_of,

		/// <summary>
		/// Korea, Republic of
		/// </summary>
		en_country_code_korea__republic_of,

		/// <summary>
		/// Kuwait
		/// </summary>
		en_country_code_kuwait,

		/// <summary>
		/// Kyrgyzstan
		/// </summary>
		en_country_code_kyrgyzstan,

		/// <summary>
		/// Lao People&apos;s Democratic Republic
		/// </summary>
		en_country_code_lao_people_s_democratic_republic,

		/// <summary>
		/// Latvia
		/// </summary>
		en_country_code_latvia,

		/// <summary>
		/// Lebanon
		/// </summary>
		en_country_code_lebanon,

		/// <summary>
		/// Lesotho
		/// </summary>
		en_country_code_lesotho,

		/// <summary>
		/// Liberia
		/// </summary>
		en_country_code_liberia,

		/// <summary>
		/// Libyan Arab Jamahiriya
		/// </summary>
		en_country_code_libyan_arab_jamahiriya,

		/// <summary>
		/// Liechtenstein
		/// </summary>
		en_country_code_liechtenstein,

		/// <summary>
		/// Lithuania
		/// </summary>
		en_country_code_lithuania,

		/// <summary>
		/// Luxembourg
		/// </summary>
		en_country_code_luxembourg,

		/// <summary>
		/// Macau
		/// </summary>
		en_country_code_macau,

		/// <summary>
		/// Macedonia, the former Yugoslav Republic of
		/// </summary>
		en_country_code_macedonia__the_former_yugoslav_republic_of,

		/// <summary>
		/// Madagascar
		/// </summary>
		en_country_code_madagascar,

		/// <summary>
		/// Malawi
		/// </summary>
		en_country_code_malawi,

		/// <summary>
		/// Malaysia
		/// </summary>
		en_country_code_malaysia,

		/// <summary>
		/// Maldives
		/// </summary>
		en_country_code_maldives,

		/// <summary>
		/// Mali
		/// </summary>
		en_country_code_mali,

		/// <summary>
		/// Malta
		/// </summary>
		en_country_code_malta,

		/// <summary>
		/// Marshall Islands
		/// </summary>
		en_country_code_marshall_islands,

		/// <summary>
		/// Martinique
		/// </summary>
		en_country_code_martinique,

		/// <summary>
		/// Mauritania
		/// </summary>
		en_country_code_mauritania,

		/// <summary>
		/// Mauritius
		/// </summary>
		en_country_code_mauritius,

		/// <summary>
		/// Mayotte
		/// </summary>
		en_country_code_mayotte,

		/// <summary>
		/// Mexico
		/// </summary>
		en_country_code_mexico,

		/// <summary>
		/// Micronesia, Federated States of
		/// </summary>
		en_country_code_micronesia__federated_states_of,

		/// <summary>
		/// Moldova, Republic of
		/// </summary>
		en_country_code_moldova__republic_of,

		/// <summary>
		/// Monaco
		/// </summary>
		en_country_code_monaco,

		/// <summary>
		/// Mongolia
		/// </summary>
		en_country_code_mongolia,

		/// <summary>
		/// Montserrat
		/// </summary>
		en_country_code_montserrat,

		/// <summary>
		/// Morocco
		/// </summary>
		en_country_code_morocco,

		/// <summary>
		/// Mozambique
		/// </summary>
		en_country_code_mozambique,

		/// <summary>
		/// Myanmar
		/// </summary>
		en_country_code_myanmar,

		/// <summary>
		/// Namibia
		/// </summary>
		en_country_code_namibia,

		/// <summary>
		/// Nauru
		/// </summary>
		en_country_code_nauru,

		/// <summary>
		/// Nepal
		/// </summary>
		en_country_code_nepal,

		/// <summary>
		/// Netherlands
		/// </summary>
		en_country_code_netherlands,

		/// <summary>
		/// Netherlands Antilles
		/// </summary>
		en_country_code_netherlands_antilles,

		/// <summary>
		/// New Caledonia
		/// </summary>
		en_country_code_new_caledonia,

		/// <summary>
		/// New Zealand
		/// </summary>
		en_country_code_new_zealand,

		/// <summary>
		/// Nicaragua
		/// </summary>
		en_country_code_nicaragua,

		/// <summary>
		/// Niger
		/// </summary>
		en_country_code_niger,

		/// <summary>
		/// Nigeria
		/// </summary>
		en_country_code_nigeria,

		/// <summary>
		/// Niue
		/// </summary>
		en_country_code_niue,

		/// <summary>
		/// Norfolk Island
		/// </summary>
		en_country_code_norfolk_island,

		/// <summary>
		/// Northern Mariana Islands
		/// </summary>
		en_country_code_northern_mariana_islands,

		/// <summary>
		/// Norway
		/// </summary>
		en_country_code_norway,

		/// <summary>
		/// Oman
		/// </summary>
		en_country_code_oman,

		/// <summary>
		/// Pakistan
		/// </summary>
		en_country_code_pakistan,

		/// <summary>
		/// Palau
		/// </summary>
		en_country_code_palau,

		/// <summary>
		/// Panama
		/// </summary>
		en_country_code_panama,

		/// <summary>
		/// Papua New Guinea
		/// </summary>
		en_country_code_papua_new_guinea,

		/// <summary>
		/// Paraguay
		/// </summary>
		en_country_code_paraguay,

		/// <summary>
		/// Peru
		/// </summary>
		en_country_code_peru,

		/// <summary>
		/// Philippines
		/// </summary>
		en_country_code_philippines,

		/// <summary>
		/// Pitcairn
		/// </summary>
		en_country_code_pitcairn,

		/// <summary>
		/// Poland
		/// </summary>
		en_country_code_poland,

		/// <summary>
		/// Portugal
		/// </summary>
		en_country_code_portugal,

		/// <summary>
		/// Puerto Rico
		/// </summary>
		en_country_code_puerto_rico,

		/// <summary>
		/// Qatar
		/// </summary>
		en_country_code_qatar,

		/// <summary>
		/// Reunion
		/// </summary>
		en_country_code_reunion,

		/// <summary>
		/// Romania
		/// </summary>
		en_country_code_romania,

		/// <summary>
		/// Russian Federation
		/// </summary>
		en_country_code_russian_federation,

		/// <summary>
		/// Rwanda
		/// </summary>
		en_country_code_rwanda,

		/// <summary>
		/// Saint Kitts and Nevis
		/// </summary>
		en_country_code_saint_kitts_and_nevis,

		/// <summary>
		/// Saint Lucia
		/// </summary>
		en_country_code_saint_lucia,

		/// <summary>
		/// Saint Vincent and the Grenadines
		/// </summary>
		en_country_code_saint_vincent_and_the_grenadines,

		/// <summary>
		/// Samoa
		/// </summary>
		en_country_code_samoa,

		/// <summary>
		/// San Marino
		/// </summary>
		en_country_code_san_marino,

		/// <summary>
		/// Sao Tome and Principe
		/// </summary>
		en_country_code_sao_tome_and_principe,

		/// <summary>
		/// Saudi Arabia
		/// </summary>
		en_country_code_saudi_arabia,

		/// <summary>
		/// Senegal
		/// </summary>
		en_country_code_senegal,

		/// <summary>
		/// Seychelles
		/// </summary>
		en_country_code_seychelles,

		/// <summary>
		/// Sierra Leone
		/// </summary>
		en_country_code_sierra_leone,

		/// <summary>
		/// Singapore
		/// </summary>
		en_country_code_singapore,

		/// <summary>
		/// Slovakia (Slovak Republic)
		/// </summary>
		en_country_code_slovakia__slovak_republic_,

		/// <summary>
		/// Slovenia
		/// </summary>
		en_country_code_slovenia,

		/// <summary>
		/// Solomon Islands
		/// </summary>
		en_country_code_solomon_islands,

		/// <summary>
		/// Somalia
		/// </summary>
		en_country_code_somalia,

		/// <summary>
		/// South Africa
		/// </summary>
		en_country_code_south_africa,

		/// <summary>
		/// South Georgia and the South Sandwich Islands
		/// </summary>
		en_country_code_south_georgia_and_the_south_sandwich_islands,

		/// <summary>
		/// Spain
		/// </summary>
		en_country_code_spain,

		/// <summary>
		/// Sri Lanka
		/// </summary>
		en_country_code_sri_lanka,

		/// <summary>
		/// St. Helena
		/// </summary>
		en_country_code_st__helena,

		/// <summary>
		/// St. Pierre and Miquelon
		/// </summary>
		en_country_code_st__pierre_and_miquelon,

		/// <summary>
		/// Sudan
		/// </summary>
		en_country_code_sudan,

		/// <summary>
		/// Suriname
		/// </summary>
		en_country_code_suriname,

		/// <summary>
		/// Svalbard and Jan Mayen Islands
		/// </summary>
		en_country_code_svalbard_and_jan_mayen_islands,

		/// <summary>
		/// Swaziland
		/// </summary>
		en_country_code_swaziland,

		/// <summary>
		/// Sweden
		/// </summary>
		en_country_code_sweden,

		/// <summary>
		/// Switzerland
		/// </summary>
		en_country_code_switzerland,

		/// <summary>
		/// Syrian Arab Republic
		/// </summary>
		en_country_code_syrian_arab_republic,

		/// <summary>
		/// Taiwan, Province of China
		/// </summary>
		en_country_code_taiwan__province_of_china,

		/// <summary>
		/// Tajikistan
		/// </summary>
		en_country_code_tajikistan,

		/// <summary>
		/// Tanzania, United Republic of
		/// </summary>
		en_country_code_tanzania__united_republic_of,

		/// <summary>
		/// Thailand
		/// </summary>
		en_country_code_thailand,

		/// <summary>
		/// Togo
		/// </summary>
		en_country_code_togo,

		/// <summary>
		/// Tokelau
		/// </summary>
		en_country_code_tokelau,

		/// <summary>
		/// Tonga
		/// </summary>
		en_country_code_tonga,

		/// <summary>
		/// Trinidad and Tobago
		/// </summary>
		en_country_code_trinidad_and_tobago,

		/// <summary>
		/// Tunisia
		/// </summary>
		en_country_code_tunisia,

		/// <summary>
		/// Turkey
		/// </summary>
		en_country_code_turkey,

		/// <summary>
		/// Turkmenistan
		/// </summary>
		en_country_code_turkmenistan,

		/// <summary>
		/// Turks and Caicos Islands
		/// </summary>
		en_country_code_turks_and_caicos_islands,

		/// <summary>
		/// Tuvalu
		/// </summary>
		en_country_code_tuvalu,

		/// <summary>
		/// Uganda
		/// </summary>
		en_country_code_uganda,

		/// <summary>
		/// Ukraine
		/// </summary>
		en_country_code_ukraine,

		/// <summary>
		/// United Arab Emirates
		/// </summary>
		en_country_code_united_arab_emirates,

		/// <summary>
		/// United Kingdom (UK)
		/// </summary>
		en_country_code_united_kingdom__uk_,

		/// <summary>
		/// United States
		/// </summary>
		en_country_code_united_states,

		/// <summary>
		/// United States Minor Outlying Islands
		/// </summary>
		en_country_code_united_states_minor_outlying_islands,

		/// <summary>
		/// Uruguay
		/// </summary>
		en_country_code_uruguay,

		/// <summary>
		/// Uzbekistan
		/// </summary>
		en_country_code_uzbekistan,

		/// <summary>
		/// Vanuatu
		/// </summary>
		en_country_code_vanuatu,

		/// <summary>
		/// Vatican City State (Holy See)
		/// </summary>
		en_country_code_vatican_city_state__holy_see_,

		/// <summary>
		/// Venezuela
		/// </summary>
		en_country_code_venezuela,

		/// <summary>
		/// Viet Nam
		/// </summary>
		en_country_code_viet_nam,

		/// <summary>
		/// Virgin Islands (British)
		/// </summary>
		en_country_code_virgin_islands__british_,

		/// <summary>
		/// Virgin Islands (U.S.)
		/// </summary>
		en_country_code_virgin_islands__u_s__,

		/// <summary>
		/// Wallis and Futuna Islands
		/// </summary>
		en_country_code_wallis_and_futuna_islands,

		/// <summary>
		/// Western Sahara
		/// </summary>
		en_country_code_western_sahara,

		/// <summary>
		/// Yemen
		/// </summary>
		en_country_code_yemen,

		/// <summary>
		/// Yugoslavia
		/// </summary>
		en_country_code_yugoslavia,

		/// <summary>
		/// Zaire
		/// </summary>
		en_country_code_zaire,

		/// <summary>
		/// Zambia
		/// </summary>
		en_country_code_zambia,

		/// <summary>
		/// Zimbabwe
		/// </summary>
		en_country_code_zimbabwe,

		/// <summary>
		/// Device Name
		/// </summary>
		var_device_name,

		/// <summary>
		/// Device Descriptor
		/// </summary>
		var_device_description,

		/// <summary>
		/// Device Revision
		/// </summary>
		var_device_revision_level,

		/// <summary>
		/// This member has no summary and follows var_device_revision_level. Its index is
		/// var_device_revision_level + 1.
		/// </summary>
		var_device_status,

		/// <summary>
		/// This value is var_device_status + 1, and the two members are meant to stay as a pair.
		/// </summary>
		var_device_status_timestamp,

		/// <summary>
		/// TCP/UDP Protocol IP address
		/// </summary>
		var_tcpudp_address,

		/// <summary>
		/// TCP/UDP Protocol Port
		/// </summary>
		var_tcpudp_port,

		/// <summary>
		/// TCP/UDP Protocol Communication Mode
		/// </summary>
		var_tcpudp_mode,

		/// <summary>
		/// UDP
		/// </summary>
		en_tcpudp_mode_udp,

		/// <summary>
		/// TCP
		/// </summary>
		en_tcpudp_mode_tcp,

		/// <summary>
		/// Auto-Refresh Mode
		/// </summary>
		var_auto_refresh_flags,

		/// <summary>
		/// Enabled
		/// </summary>
		en_auto_refresh_enable,

		/// <summary>
		/// Refresh Cycle Time
		/// </summary>
		var_auto_refresh_cycle_time,

		/// <summary>
		/// 30 seconds
		/// </summary>
		en_auto_refresh_30sec,

		/// <summary>
		/// 1 minute
		/// </summary>
		en_auto_refresh_1min,

		/// <summary>
		/// 2 minutes
		/// </summary>
		en_auto_refresh_2min,

		/// <summary>
		/// 5 minutes
		/// </summary>
		en_auto_refresh_5min,

		/// <summary>
		/// 10 minutes
		/// </summary>
		en_auto_refresh_10min,

		/// <summary>
		/// Root Menu
		/// </summary>
		root_menu_auto_refresh,

		/// <summary>
		/// Root Menu
		/// </summary>
		root_menu_offline_parameterization,

		/// <summary>
		/// Print
		/// </summary>
		root_menu_offline_parameterization_print,

		/// <summary>
		/// Parameter Identification
		/// </summary>
		menu_parameter_identification,

		/// <summary>
		/// Parameter Identification
		/// </summary>
		menu_parameter_identification_online,

		/// <summary>
		/// Universal Command: Extended Command #20 (message)
		/// </summary>
		var_descriptor,

		/// <summary>
		/// Universal Command: Extended Command #19 (device revision level)
		/// </summary>
		var_date_code,

		/// <summary>
		/// Universal Command: Extended Command #17 (message)
		/// </summary>
		var_message,

		/// <summary>
		/// Universal Command: Extended Command #16 (serial number)
		/// </summary>
		var_serial_number,

		/// <summary>
		/// Universal Command: Extended Command #15 (order code)
		/// </summary>
		var_ext_order_code,

		/// <summary>
		/// Universal Command: Command #0 (extended order code)
		/// </summary>
		var_order_code,

		/// <summary>
		/// Wireless Communication
		/// </summary>
		menu_parameter_wireless_communication,

		/// <summary>
		/// Wireless Communication
		/// </summary>
		menu_parameter_wireless_communication_online,

		/// <summary>
		/// Print
		/// </summary>
		menu_parameter_wireless_communication_online_print,

		/// <summary>
		/// Wireless Communication Setup
		/// </summary>
		menu_parameter_wireless_communication_setup,

		/// <summary>
		/// Wireless Communication Setup
		/// </summary>
		menu_parameter_wireless_communication_setup_online,

		/// <summary>
		/// Print
		/// </summary>
		menu_parameter_wireless_communication_setup_online_print,

		/// <summary>
		/// Network Tag
		/// </summary>
		var_network_tag,

		/// <summary>
		/// Network ID
		/// </summary>
		var_network_id,

		/// <summary>
		/// Join Key 1
		/// </summary>
		var_join_key_1,

		/// <summary>
		/// Join Key 2
		/// </summary>
		var_join_key_2,

		/// <summary>
		/// Join Key 3
		/// </summary>
		var_join_key_3,

		/// <summary>
		/// Join Key 4
		/// </summary>
		var_join_key_4,

		/// <summary>
		/// Save Setup to Device
		/// </summary>
		method_join_network,

		/// <summary>
		/// Global Advertising Time
		/// </summary>
		var_global_advertising_timeout,

		/// <summary>
		/// Enable Global Advertising
		/// </summary>
		method_activate_global_advertising,

		/// <summary>
		/// UTC Time
		/// </summary>
		var_utc_time,

		/// <summary>
		/// UTC Date
		/// </summary>
		var_utc_date,

		/// <summary>
		/// Radio Power Mode
		/// </summary>
		var_radio_power,

		/// <summary>
		/// Normal Power, +0 dBm
		/// </summary>
		en_radio_power_0db,

		/// <summary>
		/// High Power, +10 dBm
		/// </summary>
		en_radio_power_10db,

		/// <summary>
		/// Network Bandwidth Profile (Stored)
		/// </summary>
		var_bandwidth_profile_stored,

		/// <summary>
		/// Network Bandwidth Profile (Active)
		/// </summary>
		var_bandwidth_profile_active,

		/// <summary>
		/// Low Power
		/// </summary>
		en_bandwidth_profile_low_power,

		/// <summary>
		/// Normal
		/// </summary>
		en_bandwidth_profile_normal,

		/// <summary>
		/// Medium Performance
		/// </summary>
		en_bandwidth_profile_medium_performance,

		/// <summary>
		/// High Performance
		/// </summary>
		en_bandwidth_profile_high_performance,

		/// <summary>
		/// Channel Blacklist Size
		/// </summary>
		var_channel_blacklist_num_bits,

		/// <summary>
		/// Channel Blacklist (Current)
		/// </summary>
		var_channel_blacklist_current,

		/// <summary>
		/// Channel Blacklist (Pending)
		/// </summary>
		var_channel_blacklist_pending,

		/// <summary>
		/// This member comes after the pending blacklist text and before
		/// method_write_channel_blacklist. Its value is var_channel_blacklist_pending + 1.
		/// </summary>
		var_channel_blacklist_pending_local,

		/// <summary>
		/// Save Setup to Device
		/// </summary>
		method_write_channel_blacklist,

		/// <summary>
		/// Ok
		/// </summary>
		label_channel_selection_status_okay,

		/// <summary>
		/// To Few Channels Chosen
		/// </summary>
		label_channel_selection_status_too_few,

		/// <summary>
		/// Channel in Range 11-26 (e.g. 12) and Even Number of Channels
		/// </summary>
		label_channel_selection_status_even,

		/// <summary>
		/// (fixed enabled)
		/// </summary>
		label_channel_selection_channel_0,

		/// <summary>
		/// (fixed enabled)
		/// </summary>
		label_channel_selection_channel_1,

		/// <summary>
		/// 2
		/// </summary>
		label_channel_selection_channel_2,

		/// <summary>
		/// 3
		/// </summary>
		label_channel_selection_channel_3,

		/// <summary>
		/// 4
		/// </summary>
		label_channel_selection_channel_4,

		/// <summary>
		/// 5
		/// </summary>
		label_channel_selection_channel_5,

		/// <summary>
		/// 6
		/// </summary>
		label_channel_selection_channel_6,

		/// <summary>
		/// 7
		/// </summary>
		label_channel_selection_channel_7,

		/// <summary>
		/// 8
		/// </summary>
		label_channel_selection_channel_8,

		/// <summary>
		/// 9
		/// </summary>
		label_channel_selection_channel_9,

		/// <summary>
		/// 10
		/// </summary>
		label_channel_selection_channel_10,

		/// <summary>
		/// (fixed enabled)
		/// </summary>
		label_channel_selection_channel_11,

		/// <summary>
		/// 12
		/// </summary>
		label_channel_selection_channel_12,

		/// <summary>
		/// 13
		/// </summary>
		label_channel_selection_channel_13,

		/// <summary>
		/// 14
		/// </summary>
		label_channel_selection_channel_14,

		/// <summary>
		/// (fixed enabled)
		/// </summary>
		label_channel_selection_channel_15,

		/// <summary>
		/// Network Access Mode
		/// </summary>
		var_network_access_mode,

		/// <summary>
		/// Open
		/// </summary>
		en_network_access_mode_open,

		/// <summary>
		/// Whitelist
		/// </summary>
		en_network_access_mode_whitelist,

		/// <summary>
		/// Temporary Join Enable
		/// </summary>
		var_network_access_mode_temporary,

		/// <summary>
		/// Temporary
		/// </summary>
		en_network_access_mode_temporary,

		/// <summary>
		/// Operating Modes
		/// </summary>
		menu_operating_modes,

		/// <summary>
		/// Operating Modes
		/// </summary>
		menu_operating_modes_print,

		/// <summary>
		/// wireless instruments
		/// </summary>
		menu_parameter_wireless_communication_measurentlist,

		/// <summary>
		/// Instrument
		/// </summary>
		menu_field_control_custominstrumentlist,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_custominstrumentlist,

		/// <summary>
		/// Instrument Measurement Values
		/// </summary>
		menu_field_control_custommeasurentlist,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_custommeasurentlist,

		/// <summary>
		/// Channel Blacklist
		/// </summary>
		menu_field_control_channelblacklist,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_channelblacklist,

		/// <summary>
		/// Serial HART Channel
		/// </summary>
		menu_field_control_headline_hart_serial,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_headline_hart_serial,

		/// <summary>
		/// HART Setup
		/// </summary>
		label_hart_serial,

		/// <summary>
		/// Ethernet HART Channel
		/// </summary>
		menu_field_control_headline_hart_ethernet,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_headline_hart_ethernet,

		/// <summary>
		/// UDP Protocol Setup
		/// </summary>
		label_hart_ethernet,

		/// <summary>
		/// Apply New Configuration
		/// </summary>
		menu_field_control_headline_hart_register_order,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_headline_hart_register_order,

		/// <summary>
		/// Configuration Apply
		/// </summary>
		label_hart_register_order,

		/// <summary>
		/// System Capabilities
		/// </summary>
		menu_field_control_headline_overvirew_system_capabilities,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_headline_overvirew_system_capabilities,

		/// <summary>
		/// System Capabilities
		/// </summary>
		label_overvirew_system_capabilities,

		/// <summary>
		/// System Statistics
		/// </summary>
		menu_field_control_headline_overvirew_lifetime_network_statistics,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_headline_overvirew_lifetime_network_statistics,

		/// <summary>
		/// System Statistics
		/// </summary>
		label_overvirew_lifetime_network_statistics,

		/// <summary>
		/// Burst Messages
		/// </summary>
		menu_parameter_wireless_communication_burstlist,

		/// <summary>
		/// Burst Message
		/// </summary>
		menu_field_control_customburstlist,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_customburstlist,

		/// <summary>
		/// Key Performance Indicators
		/// </summary>
		menu_parameter_wireless_communication_kpilist,

		/// <summary>
		/// Key Performance Indicators
		/// </summary>
		menu_field_control_customKPIs,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_customKPIs,

		/// <summary>
		/// Topology
		/// </summary>
		menu_parameter_wireless_communication_overview,

		/// <summary>
		/// Topology
		/// </summary>
		menu_parameter_wireless_communication_overview_print,

		/// <summary>
		/// Last Refresh
		/// </summary>
		menu_parameter_wireless_communication_topologie_refresh,

		/// <summary>
		/// Last Refresh
		/// </summary>
		menu_field_control_customTopologie_refresh,

		/// <summary>
		/// Online Version
		/// </summary>
		menu_field_control_customTopologie_online,

		/// <summary>
		/// Offline Version
		/// </summary>
		menu_field_control_customTopologie_offline,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_customTopologie_refresh,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_customTopologie_online,

		/// <summary>
		/// Style Modbus Offset
		/// </summary>
		menu_style_control_customTopologie_offline,

		/// <summary>
		/// Last
		/// </summary>
		label_refresh,

		/// <summary>
		/// Offline
		/// </summary>
		label_offline,

		/// <summary>
		/// Online
		/// </summary>
		label_online,

		/// <summary>
		/// Wired Communication
		/// </summary>
		menu_parameter_wired_communication,

		/// <summary>
		/// Wired Communication
		/// </summary>
		menu_parameter_wired_communication_print,

		/// <summary>
		/// Wired Communication
		/// </summary>
		menu_parameter_wired_communication_online,

		/// <summary>
		/// Communication Interfaces
		/// </summary>
		menu_parameter_wired_interfaces,

		/// <summary>
		/// Communication Interface
		/// </summary>
		menu_parameter_wired_interfaces_online,

		/// <summary>
		/// RS485 HART Channel A
		/// </summary>
		menu_parameter_wired_interfaces_serial,

		/// <summary>
		/// Ethernet
		/// </summary>
		menu_parameter_wired_interfaces_ethernet,

		/// <summary>
		/// Ethernet
		/// </summary>
		menu_parameter_wired_interfaces_ethernet_online,

		/// <summary>
		/// HART and AMS Protocols
		/// </summary>
		menu_parameter_wired_protocols,

		/// <summary>
		/// HART and AMS Protocols
		/// </summary>
		menu_parameter_wired_protocols_print,

		/// <summary>
		/// HART and AMS Protocols
		/// </summary>
		menu_parameter_wired_protocols_online,

		/// <summary>
		/// HART Protocol
		/// </summary>
		menu_parameter_wired_protocols_hart,

		/// <summary>
		/// HART Protocol
		/// </summary>
		menu_parameter_wired_protocols_hart_print,

		/// <summary>
		/// AMS Protocol
		/// </summary>
		menu_parameter_wired_protocols_ams,

		/// <summary>
		/// AMS Protocol
		/// </summary>
		menu_parameter_wired_protocols_ams_print,

		/// <summary>
		/// Setup Mode
		/// </summary>
		menu_parameter_engineering_online,

		/// <summary>
		/// Generate Topology
		/// </summary>
		menu_parameter_engineering_Topology_online,

		/// <summary>
		/// Setup Mode
		/// </summary>
		menu_parameter_engineering_offline,

		/// <summary>
		/// Topology Generation
		/// </summary>
		menu_parameter_engineering_Topology_offline,

		/// <summary>
		/// Select Topology Map
		/// </summary>
		label_button_topology_select_map,

		/// <summary>
		/// Recalculate Topology
		/// </summary>
		label_button_topology_recalc_view,

		/// <summary>
		/// Apply Position Coordinates
		/// </summary>
		label_button_topology_store_to_device,

		/// <summary>
		/// Read Back Position Coordinates
		/// </summary>
		label_button_topology_load_from_device,

		/// <summary>
		/// Generate Devices from Backup List
		/// </summary>
		label_button_topology_generate_from_backup_list,

		/// <summary>
		/// Import from CSV
		/// </summary>
		label_button_topology_csv_import,

		/// <summary>
		/// Export to CSV
		/// </summary>
		label_button_topology_csv_export,

		/// <summary>
		/// Topology CSV File,Do not Remove\nLongTag,UniqueID,X,Y
		/// </summary>
		label_csv_header_topology,

		/// <summary>
		/// File read error.
		/// </summary>
		label_file_read_error,

		/// <summary>
		/// Zoom Factor
		/// </summary>
		label_topology_zoom_control,

		/// <summary>
		/// Map Tile Center (Latitude, Longitude)
		/// </summary>
		label_topology_origin_unit,

		/// <summary>
		/// Meter per Pixel
		/// </summary>
		label_topology_pixel_scale_unit,

		/// <summary>
		/// Lower: 1mm, Upper 15m/Pixel
		/// </summary>
		label_topology_scale_unit_tiny,

		/// <summary>
		/// Lower: 47mm, Upper 750m/Pixel
		/// </summary>
		label_topology_scale_unit_middle,

		/// <summary>
		/// Lower: 1.5m, Upper 24.43362km/Pixel
		/// </summary>
		label_topology_scale_unit_large,

		/// <summary>
		/// Tag
		/// </summary>
		var_short_tag,

		/// <summary>
		/// Long Tag
		/// </summary>
		var_long_tag,

		/// <summary>
		/// Long Tag
		/// </summary>
		var_long_tag_response_cmd177,

		/// <summary>
		/// Addressing Mode
		/// </summary>
		var_addressing_mode,

		/// <summary>
		/// Short Address
		/// </summary>
		en_addressing_mode_short_address,

		/// <summary>
		/// Short Tag
		/// </summary>
		en_addressing_mode_short_tag,

		/// <summary>
		/// Long Tag
		/// </summary>
		en_addressing_mode_long_tag,

		/// <summary>
		/// Long Address
		/// </summary>
		en_addressing_mode_long_address,

		/// <summary>
		/// Active Protocol Channel A
		/// </summary>
		var_active_protocol_id,

		/// <summary>
		/// HART Basic
		/// </summary>
		en_active_protocol_id_hart_basic,

		/// <summary>
		/// HART FSK
		/// </summary>
		en_active_protocol_id_hart_fsk,

		/// <summary>
		/// WIHART
		/// </summary>
		en_active_protocol_id_hart_wireless,

		/// <summary>
		/// HART RS485
		/// </summary>
		en_active_protocol_id_hart_rs485,

		/// <summary>
		/// HART Infrared
		/// </summary>
		en_active_protocol_id_hart_infrared,

		/// <summary>
		/// HART IP
		/// </summary>
		en_active_protocol_id_hart_ip,

		/// <summary>
		/// HART UDP
		/// </summary>
		en_active_protocol_id_hart_udp_classic,
/// <summary>
		/// Online Parameterization
		/// </summary>
		root_menu_online_parameterization,

		/// <summary>
		/// Online Parameterization
		/// </summary>
		root_menu_online_parameterization_print,

		/// <summary>
		/// Online Diagnosis
		/// </summary>
		root_menu_online_diagnosis,

		/// <summary>
		/// Online Diagnosis
		/// </summary>
		root_menu_online_diagnosis_print,

		/// <summary>
		/// Identification
		/// </summary>
		menu_diag_identification,

		/// <summary>
		/// Wireless Communication
		/// </summary>
		menu_diag_wireless_communication,

		/// <summary>
		/// Wireless Communication
		/// </summary>
		menu_diag_wireless_communication_print,

		/// <summary>
		/// Wired Communication
		/// </summary>
		menu_diag_wired_communication,

		/// <summary>
		/// Communication
		/// </summary>
		menu_diag_wired_communication_overview,

		/// <summary>
		/// Messages Received Through HOST
		/// </summary>
		var_messages_received_through_host,

		/// <summary>
		/// Messages Returned To HOST
		/// </summary>
		var_messages_returned_to_host,

		/// <summary>
		/// Messages Forwarded to IO Modules
		/// </summary>
		var_number_of_requests_forwarded_to_io_system,

		/// <summary>
		/// Responses from IO Modules
		/// </summary>
		var_number_of_responses_returned_from_io_system,

		/// <summary>
		/// HART
		/// </summary>
		menu_diag_wired_communication_hart,

		/// <summary>
		/// This is the heading member of the first device-specific status group. The six
		/// en_device_specific_status_0_* texts that follow take the next six indices, this value +
		/// 1 through this value + 6.
		/// </summary>
		var_device_specific_status_0,

		/// <summary>
		/// Manager fault
		/// </summary>
		en_device_specific_status_0_manager_fault,

		/// <summary>
		/// Non-volatile memory defect
		/// </summary>
		en_device_specific_status_0_non_volatile_memory_defect,

		/// <summary>
		/// Volatile memory defect
		/// </summary>
		en_device_specific_status_0_volatile_memory_defect,

		/// <summary>
		/// Ethernet communication fault
		/// </summary>
		en_device_specific_status_0_ethernet_communication_fault,

		/// <summary>
		/// Electronic defect
		/// </summary>
		en_device_specific_status_0_electronic_defect,

		/// <summary>
		/// RS 485 communication fault
		/// </summary>
		en_device_specific_status_0_rs_485_communication_fault,

		/// <summary>
		/// This group heading follows the last status 0 text. Its seven
		/// en_device_specific_status_1_* members take this value + 1 through this value + 7.
		/// </summary>
		var_device_specific_status_1,

		/// <summary>
		/// Block transfer in progress
		/// </summary>
		en_device_specific_status_1_block_transfer,

		/// <summary>
		/// Waiting for delayed answer
		/// </summary>
		en_device_specific_status_1_delayed_answer,

		/// <summary>
		/// Self-test in progress
		/// </summary>
		en_device_specific_status_1_self_test,

		/// <summary>
		/// Temporary join mode
		/// </summary>
		en_device_specific_status_1_temporary_join_mode,

		/// <summary>
		/// File update in progress
		/// </summary>
		en_device_specific_status_1_file_update,

		/// <summary>
		/// Network manager reset ongoing
		/// </summary>
		en_device_specific_status_1_network_manager_reset_ongoing,

		/// <summary>
		/// Start-up phase
		/// </summary>
		en_device_specific_status_1_start_up_phase,

		/// <summary>
		/// This group has two texts, this value + 1 and this value + 2.
		/// </summary>
		var_device_specific_status_2,

		/// <summary>
		/// Instrument list changed
		/// </summary>
		en_device_specific_status_2_instrument_list_changed,

		/// <summary>
		/// Active device list changed
		/// </summary>
		en_device_specific_status_2_active_device_list_changed,

		/// <summary>
		/// The eight en_device_specific_status_3_* members that follow take this value + 1 through
		/// this value + 8.
		/// </summary>
		var_device_specific_status_3,

		/// <summary>
		/// Primary variable out of limits
		/// </summary>
		en_device_specific_status_3_primary_variable_out_of_limits,

		/// <summary>
		/// Non-primary variable out of limits
		/// </summary>
		en_device_specific_status_3_non_primary_variable_out_of_limits,

		/// <summary>
		/// Loop current saturated
		/// </summary>
		en_device_specific_status_3_loop_current_saturated,

		/// <summary>
		/// Loop current fixed
		/// </summary>
		en_device_specific_status_3_loop_current_fixed,

		/// <summary>
		/// More status available
		/// </summary>
		en_device_specific_status_3_more_status_available,

		/// <summary>
		/// Cold start
		/// </summary>
		en_device_specific_status_3_cold_start,

		/// <summary>
		/// Configuration changed
		/// </summary>
		en_device_specific_status_3_configuration_changed,

		/// <summary>
		/// Device malfunction
		/// </summary>
		en_device_specific_status_3_device_malfunction,

		/// <summary>
		/// This group has three texts, this value + 1 through this value + 3.
		/// </summary>
		var_device_specific_status_4,

		/// <summary>
		/// Maintenance required
		/// </summary>
		en_device_specific_status_4_maintenance_required,

		/// <summary>
		/// Device variable alert
		/// </summary>
		en_device_specific_status_4_device_variable_alert,

		/// <summary>
		/// Critical power failure
		/// </summary>
		en_device_specific_status_4_critical_power_failure,

		/// <summary>
		/// This group has three texts, this value + 1 through this value + 3. They are followed by
		/// the ungrouped status members.
		/// </summary>
		var_device_specific_status_5,

		/// <summary>
		/// Device update procedure state
		/// </summary>
		en_device_specific_status_5_device_update_procedure,

		/// <summary>
		/// Sub-device update procedure state
		/// </summary>
		en_device_specific_status_5_sub_device_update_procedure,

		/// <summary>
		/// Configuration changed bit reset Procedure state
		/// </summary>
		en_device_specific_status_5_configuration_changed_bit_reset_procedure,

		/// <summary>
		/// This run of summary-less members, from here to var_standardized_status_3, is
		/// consecutive. For example, var_standardized_status_3 is this value + 6.
		/// </summary>
		var_extended_device_status,

		var_device_operating_mode,

		var_standardized_status_0,

		var_standardized_status_1,

		var_analog_channel_saturated,

		var_standardized_status_2,

		var_standardized_status_3,

		/// <summary>
		/// Engineering Mode
		/// </summary>
		var_engineering_mode,

		/// <summary>
		/// False
		/// </summary>
		en_engineering_mode_disabled,

		/// <summary>
		/// True
		/// </summary>
		en_engineering_mode_enabled,

		/// <summary>
		/// This member sits between en_engineering_mode_enabled and var_uptime. Its value is
		/// en_engineering_mode_enabled + 1.
		/// </summary>
		menu_diag_wireless_overview,

		/// <summary>
		/// Network Uptime
		/// </summary>
		var_uptime,

		/// <summary>
		/// Sub-Devices Connected
		/// </summary>
		var_num_live_motes,

		/// <summary>
		/// Sub-Devices Pending
		/// </summary>
		var_num_unreachable_motes,

		/// <summary>
		/// Active Alarms
		/// </summary>
		var_num_allarms,

		/// <summary>
		/// This member follows var_num_allarms. Its value is var_num_allarms + 1.
		/// </summary>
		var_network_statistic,

		/// <summary>
		/// Perform Statistics
		/// </summary>
		menu_diag_wireless_detail,

		/// <summary>
		/// The field and style members are adjacent, so menu_style_control_devicestatistics is this
		/// value + 1.
		/// </summary>
		menu_field_control_devicestatistics,

		menu_style_control_devicestatistics,

		/// <summary>
		/// Perform Statistics
		/// </summary>
		method_read_device_statistics,
/// <summary>
		/// Reset
		/// </summary>
		root_menu_online_reset,

		/// <summary>
		/// Device Reset
		/// </summary>
		var_reset_action,

		/// <summary>
		/// Apply
		/// </summary>
		method_reset,

		/// <summary>
		/// Reset Instruments
		/// </summary>
		method_reset_instrumentlist,

		/// <summary>
		/// Reform Network
		/// </summary>
		method_reform_network,

		/// <summary>
		/// Reset Diagnostic Status Bits
		/// </summary>
		method_reset_diagnostic_bits,

		/// <summary>
		/// This member follows method_reset_diagnostic_bits. Its value is
		/// method_reset_diagnostic_bits + 1.
		/// </summary>
		root_menu_online_self_test,

		/// <summary>
		/// Perform Self Test
		/// </summary>
		method_perform_self_test,

		/// <summary>
		/// Perform KPI Statistics
		/// </summary>
		method_read_kpi_list,

		/// <summary>
		/// Update the instrument White List
		/// </summary>
		method_read_white_list,

		/// <summary>
		/// Delete Instrument from White List
		/// </summary>
		method_delete_from_white_list,

		/// <summary>
		/// Update the instrument list
		/// </summary>
		method_read_instrument_list,

		/// <summary>
		/// Download Shadow List to the device
		/// </summary>
		method_write_shadow_list,

		/// <summary>
		/// Download Shadow List to the device
		/// </summary>
		method_write_shadow_list_download,

		/// <summary>
		/// Update the burst list
		/// </summary>
		method_read_burst_list,

		/// <summary>
		/// Download Burst List to the device
		/// </summary>
		method_write_burst_list,

		/// <summary>
		/// Delete the sub-device from the shadow list if
		/// the sub-device is detected on the network
		/// the device is removed from the DTMs (Generate)
		/// </summary>
		method_delete_sub_device,

		/// <summary>
		/// Refresh the wireless scan list
		/// </summary>
		method_refresh_scan_list,

		/// <summary>
		/// Update the instrument list
		/// </summary>
		method_read_instrument_list_upload,

		/// <summary>
		/// Update the topology list
		/// </summary>
		method_read_topology_upload,

		/// <summary>
		/// This member precedes the sub-device status and read members. Its value is
		/// method_read_topology_upload + 1.
		/// </summary>
		var_sub_device_read_device_data,

		/// <summary>
		/// Read Button
		/// </summary>
		var_sub_device_status_data,

		/// <summary>
		/// Transient Device Status
		/// </summary>
		var_sub_device_status,

		/// <summary>
		/// Read button
		/// </summary>
		var_sub_device_read_live_data,

		/// <summary>
		/// Read button
		/// </summary>
		var_sub_device_read_scan_data,

		/// <summary>
		/// Read Live Data
		/// </summary>
		var_read_device_variables,

		/// <summary>
		/// This member precedes menu_topology_image_diagnosis, which is always this value + 1.
		/// </summary>
		menu_topology_image,

		/// <summary>
		/// Diagnostics: Topology image
		/// </summary>
		menu_topology_image_diagnosis,

		/// <summary>
		/// File Name
		/// </summary>
		var_topology_image,

		/// <summary>
		/// Origin Offset (H)
		/// </summary>
		var_topology_image_origin_horicontal,

		/// <summary>
		/// Origin Offset (V)
		/// </summary>
		var_topology_image_origin_vertical,

		/// <summary>
		/// Origin Offset (V)
		/// </summary>
		var_topology_image_origin_z,

		/// <summary>
		/// Resolution
		/// </summary>
		var_topology_image_resolution,

		/// <summary>
		/// Low (effiency of small picture files is higher)
		/// </summary>
		const_topology_image_resolution_low,

		/// <summary>
		/// High (resolution of mote marker coordinates is higher)
		/// </summary>
		const_topology_image_resolution_high,

		/// <summary>
		/// The four en_topology_path_types_shown_* members take this value + 1 through this value +
		/// 4.
		/// </summary>
		var_topology_path_types_shown,

		/// <summary>
		/// All
		/// </summary>
		en_topology_path_types_shown_all,

		/// <summary>
		/// Used by Active Device
		/// </summary>
		en_topology_path_types_shown_used,

		/// <summary>
		/// Used by Mouse Over
		/// </summary>
		en_topology_path_types_shown_mouse_over,

		/// <summary>
		/// None
		/// </summary>
		en_topology_path_types_shown_none,

		/// <summary>
		/// The topology image is too large!
		///Please reduce the image resolution.
		/// </summary>
		label_topology_image_too_large,
/// <summary>
		/// Root Menu
		/// </summary>
		root_menu_shadowlist,

		/// <summary>
		/// Root Menu
		/// </summary>
		root_menu_shadowlist_offline,

		/// <summary>
		/// Sub-Device Shadow List
		/// </summary>
		menu_field_control_shadowlist,

		/// <summary>
		/// Style Shadow Device Configuration
		/// </summary>
		menu_style_control_shadowlist,

		/// <summary>
		/// Sub-Device Shadow List
		/// </summary>
		menu_field_control_shadowlist_offline,

		/// <summary>
		/// Read Instrument List
		/// </summary>
		method_read_device_variables,

		/// <summary>
		/// Field: White List
		/// </summary>
		menu_field_control_white_list,

		/// <summary>
		/// Style Field - White List
		/// </summary>
		menu_style_control_white_list,

		/// <summary>
		/// Whitelist All Sub-Devices
		/// </summary>
		method_transfer_to_whitelist,

		/// <summary>
		/// Refresh Sub-Device List
		/// </summary>
		var_trigger_whitelist_refresh,

		/// <summary>
		/// Temporary Join Key 1
		/// </summary>
		var_temporary_join_key_1,

		/// <summary>
		/// Temporary Join Key 2
		/// </summary>
		var_temporary_join_key_2,

		/// <summary>
		/// Temporary Join Key 3
		/// </summary>
		var_temporary_join_key_3,

		/// <summary>
		/// Temporary Join Key 4
		/// </summary>
		var_temporary_join_key_4,

		/// <summary>
		/// Temporary Activation Time
		/// </summary>
		var_temporary_join_activation_period,

		/// <summary>
		/// 1 minute
		/// </summary>
		en_temporary_join_activation_period_1m,

		/// <summary>
		/// 2 minutes
		/// </summary>
		en_temporary_join_activation_period_2m,

		/// <summary>
		/// 5 minutes
		/// </summary>
		en_temporary_join_activation_period_5m,

		/// <summary>
		/// 10 minutes
		/// </summary>
		en_temporary_join_activation_period_10m,

		/// <summary>
		/// 30 minutes
		/// </summary>
		en_temporary_join_activation_period_30m,

		/// <summary>
		/// 1 hour
		/// </summary>
		en_temporary_join_activation_period_1h,

		/// <summary>
		/// 2 hours
		/// </summary>
		en_temporary_join_activation_period_2h,

		/// <summary>
		/// 5 hours
		/// </summary>
		en_temporary_join_activation_period_5h,

		/// <summary>
		/// 10 hours
		/// </summary>
		en_temporary_join_activation_period_10h,

		/// <summary>
		/// Join Key Setting
		/// </summary>
		method_temporary_join_start,

		/// <summary>
		/// Join Key Setting
		/// </summary>
		method_temporary_join_stop,

		/// <summary>
		/// Progress - Nr. of total joined sub-Devices
		/// </summary>
		var_key_change_progress_total,

		/// <summary>
		/// Progress - Nr. of sub-Devices processed to change key
		/// </summary>
		var_key_change_progress_processed,

		/// <summary>
		/// Progress - Nr. of sub-Devices that changed their join key
		/// </summary>
		var_key_change_progress_changed,

		/// <summary>
		/// Progress - Nr. of sub-Devices where change key failed
		/// </summary>
		var_key_change_progress_failed,

		/// <summary>
		/// Progress - Response code of last key change
		/// </summary>
		var_key_change_progress_response_code,

		/// <summary>
		/// Progress - Percentage of processed sub-Devices
		/// </summary>
		var_key_change_progress_percentage,

		/// <summary>
		/// Progress - History of key change (succeeded / processed!total)
		/// </summary>
		var_key_change_progress_statistic,

		/// <summary>
		/// Join Key Changed
		/// </summary>
		label_join_key_change_result_1,

		/// <summary>
		/// Join Key Change FAILED
		/// </summary>
		label_join_key_change_result_2,

		/// <summary>
		/// Progress 
		/// </summary>
		label_join_key_change_result_3,

		/// <summary>
		/// Sub-Device failed to change Join Key
		/// </summary>
		label_join_key_change_result_4,

		/// <summary>
		/// Security
		/// </summary>
		menu_parameter_security,

		/// <summary>
		/// View Only: Security Mode
		/// </summary>
		menu_parameter_security_offline,

		/// <summary>
		/// Device Reset
		/// </summary>
		label_function_reset,

		/// <summary>
		/// Apply
		/// </summary>
		label_function_self_test,

		/// <summary>
		/// Daisy Chain Setting
		/// </summary>
		label_function_set_dtm_addresses,

		/// <summary>
		/// Polling Adress
		/// </summary>
		label_function_set_device_addresses,

		/// <summary>
		/// Sub-Device Shadow List
		/// </summary>
		label_function_shadow_list,

		/// <summary>
		/// Ethernet
		/// </summary>
		label_function_enp,

		/// <summary>
		/// Automatic Update
		/// </summary>
		label_function_auto_refresh,

		/// <summary>
		/// About
		/// </summary>
		label_function_about,

		/// <summary>
		/// Variables
		/// </summary>
		label_function_Measurement,

		/// <summary>
		/// Gateway will not be updated if new value is the same as old one.
		/// </summary>
		label_warnings_same_value,

		/// <summary>
		/// Failed to save new mapping data to the device \n *** Please check the error messages below! ***
		/// </summary>
		label_error_double_entries,

		/// <summary>
		/// More than one unit code or register mapping defined for index.
		/// </summary>
		label_error_incomplete_mapping,

		/// <summary>
		/// Valid registers are 1 to %1.
		/// </summary>
		label_error_register_range,

		/// <summary>
		/// Shadow List CSV File,Do not Remove
		/// </summary>
		label_csv_header,

		/// <summary>
		/// Time Of Joins (today/week/month)
		/// </summary>
		label_kpi_headline_time_of_joins,

		/// <summary>
		/// Neighbors (direct/not direct)
		/// </summary>
		label_kpi_headline_neighbors,

		/// <summary>
		/// RSSI (device first/gateway first)
		/// </summary>
		label_kpi_headline_rssi,

		/// <summary>
		/// Index
		/// </summary>
		label_index,

		/// <summary>
		/// IO Card
		/// </summary>
		label_iocard,

		/// <summary>
		/// Channel
		/// </summary>
		label_channel,

		/// <summary>
		/// Device
		/// </summary>
		label_device,

		/// <summary>
		/// Long Tag
		/// </summary>
		label_longtag,

		/// <summary>
		/// Register Name
		/// </summary>
		label_register,

		/// <summary>
		/// End Register
		/// </summary>
		label_endregister,

		/// <summary>
		/// Info Code
		/// </summary>
		label_info_code,

		/// <summary>
		/// Mapping Info
		/// </summary>
		label_mapping_code,

		/// <summary>
		/// Value
		/// </summary>
		label_value,

		/// <summary>
		/// Swap
		/// </summary>
		label_swapoption,

		/// <summary>
		/// Info Error
		/// </summary>
		label_info_error,

		/// <summary>
		/// Register Error
		/// </summary>
		label_register_error,

		/// <summary>
		/// Variable Offset
		/// </summary>
		label_offset,

		/// <summary>
		/// Start Address
		/// </summary>
		label_start,

		/// <summary>
		/// Mapping Order
		/// </summary>
		label_order,

		/// <summary>
		/// Jump
		/// </summary>
		label_flag,

		/// <summary>
		/// Click Here If You Really Want To Delete All Sub-Devices From This Shadow Device
		/// </summary>
		label_delete_complete_list,

		/// <summary>
		/// Generate Well-Defined Testing Short Tag
		/// </summary>
		label_btn_generate,

		/// <summary>
		/// Generated Short Tags After Rescan Will Be Matched Against Polling Address People
		/// </summary>
		label_btn_generate_default,

		/// <summary>
		/// Device ID
		/// </summary>
		label_deviceid,

		/// <summary>
		/// Device Type
		/// </summary>
		label_devicetypeid,

		/// <summary>
		/// Unique ID
		/// </summary>
		label_uniqueid,

		/// <summary>
		/// Index
		/// </summary>
		label_subdeviceindex,

		/// <summary>
		/// Communication State
		/// </summary>
		label_subdevicecommunicationstate,

		/// <summary>
		/// Command Revision
		/// </summary>
		label_cmdrevision,

		/// <summary>
		/// Delete
		/// </summary>
		label_delete,

		/// <summary>
		/// Change praram from %1 to %2 ?
		/// </summary>
		label_headline_description,

		/// <summary>
		/// Routing Device
		/// </summary>
		label_operating_modes_column_routing_device,

		/// <summary>
		/// Fast Pipe
		/// </summary>
		label_operating_modes_column_fast_pipe,

		/// <summary>
		/// Flash Device
		/// </summary>
		label_operating_modes_column_flash_device,

		/// <summary>
		/// Enforce
		/// </summary>
		label_operating_modes_column_enforce_identification,

		/// <summary>
		/// Manufacturer
		/// </summary>
		label_manufacturer,

		/// <summary>
		/// State
		/// </summary>
		label_status,

		/// <summary>
		/// Device Status
		/// </summary>
		label_devicestatus,

		/// <summary>
		/// Refresh
		/// </summary>
		label_button_refresh,

		/// <summary>
		/// Apply
		/// </summary>
		label_button_apply,

		/// <summary>
		/// Export
		/// </summary>
		label_button_export,

		/// <summary>
		/// Import
		/// </summary>
		label_button_import,

		/// <summary>
		/// Import and generate will be disabled without Shadow device selection or offline node!
		/// </summary>
		label_lock_message,

		/// <summary>
		/// Delete All
		/// </summary>
		label_button_delete,

		/// <summary>
		/// Tree Mode
		/// </summary>
		label_checkbox_treemode,

		/// <summary>
		/// Sub-Device Failure
		/// </summary>
		label_communication_status_communication_failure,

		/// <summary>
		/// Sub-Device Operational
		/// </summary>
		label_communication_status_mote_operational,

		/// <summary>
		/// Wired Device Is Sharing The Same Unique ID
		/// </summary>
		label_communication_status_duplicated_wired_device,

		/// <summary>
		/// Duplicated Long Tag
		/// </summary>
		label_communication_status_duplicated_longtag,

		/// <summary>
		/// Unique ID In Process
		/// </summary>
		label_communication_status_indetification_ongoing,

		/// <summary>
		/// Join Key Change Ongoing
		/// </summary>
		label_communication_status_join_key_change_pending,

		/// <summary>
		/// No communication for %1 minutes
		/// </summary>
		label_no_communication_tooltip,

		/// <summary>
		/// Age Warning Threshold
		/// </summary>
		label_age_warning_threshold,

		/// <summary>
		/// Age Error Threshold
		/// </summary>
		label_age_error_threshold,

		/// <summary>
		/// The four white list column members are consecutive, from this value through this value +
		/// 3.
		/// </summary>
		label_white_list_column_unique_id,

		label_white_list_column_manufacturer,

		label_white_list_column_delete,

		label_white_list_column_whitelisted,

		/// <summary>
		/// The two en_Observer_Status_IL_* members that follow are this value + 1 and this value +
		/// 2.
		/// </summary>
		var_Observer_Status_IL,

		en_Observer_Status_IL_ready,

		en_Observer_Status_IL_datareceive,

		/// <summary>
		/// This member is followed directly by var_operating_modes_status at this value + 1.
		/// </summary>
		var_operating_modes_control,

		var_operating_modes_status,

		/// <summary>
		/// This is the first of the observer status members for measurement, burst list and KPI
		/// list. Those occupy this value through this value + 2.
		/// </summary>
		var_Observer_Status_Measurement,

		/// <summary>
		/// 778 - Burst get text message
		/// </summary>
		var_Observer_Status_BurstList,

		/// <summary>
		/// This value is var_Observer_Status_BurstList + 1.
		/// </summary>
		var_Observer_Status_KpiList,

		/// <summary>
		/// byte array storage to allow sending delayed cmd44 command
		/// </summary>
		var_device_index_cmd_144_array,

		/// <summary>
		/// byte array to allow sending delayed cmd9 command
		/// </summary>
		var_device_variables_cmd_144_array,

		/// <summary>
		/// The number 186 in the name is part of the identifier, not the index. The value is
		/// var_device_variables_cmd_144_array + 1.
		/// </summary>
		var_device_long_address_cmd_186_array,

		/// <summary>
		/// This value is var_device_long_address_cmd_186_array + 1.
		/// </summary>
		var_device_variables_cmd_186_array,

		/// <summary>
		/// array storage for cmd188 request data
		/// </summary>
		var_device_cmd_188_request_data_array,

		/// <summary>
		/// array storage for cmd188 response data
		/// </summary>
		var_device_cmd_188_response_data_array,

		/// <summary>
		/// array storage for cmd189 request data
		/// </summary>
		var_device_cmd_189_request_data_array,

		/// <summary>
		/// array storage for cmd189 response data
		/// </summary>
		var_device_cmd_189_response_data_array,

		/// <summary>
		/// array storage for cmd814 request data
		/// </summary>
		var_device_cmd_814_request_data_array,

		/// <summary>
		/// array storage for cmd814 response data
		/// </summary>
		var_device_cmd_814_response_data_array,

		/// <summary>
		/// array storage for cmd816 request data
		/// </summary>
		var_device_cmd_816_request_data_array,

		/// <summary>
		/// array storage for cmd816 response data
		/// </summary>
		var_device_cmd_816_response_data_array,

		/// <summary>
		/// index of the device, is setup by the get methode, only for internal use * also mapped to command 9, 44, 145
		/// </summary>
		var_device_index,

		/// <summary>
		/// iocard of the device, is setup by the get methode, only for internal use * also mapped to command 9, 44, 145
		/// </summary>
		var_device_iocard,

		/// <summary>
		/// hex values of the 5 byte longaddress
		/// </summary>
		var_device_longaddress_hex,

		/// <summary>
		/// hex values of the 5 byte longaddress maped to command 48
		/// </summary>
		var_sub_device_delete_longaddress,

		/// <summary>
		/// This member follows var_sub_device_delete_longaddress. Its value is
		/// var_sub_device_delete_longaddress + 1.
		/// </summary>
		var_cmd_814_reponse_data,

		/// <summary>
		/// 13.3.1 device status CMD144
		/// </summary>
		var_device_status_cmd144,

		/// <summary>
		/// analoguevalue (pv->ascii)
		/// </summary>
		var_device_analoguevalue_ascii,

		/// <summary>
		/// The four ASCII variable members from here to var_device_qv_ascii are consecutive,
		/// var_device_analoguevalue_ascii + 1 through + 4.
		/// </summary>
		var_device_pv_ascii,

		/// <summary>
		/// This value is var_device_pv_ascii + 1.
		/// </summary>
		var_device_sv_ascii,

		/// <summary>
		/// This value is var_device_pv_ascii + 2.
		/// </summary>
		var_device_tv_ascii,

		/// <summary>
		/// This value is var_device_pv_ascii + 3.
		/// </summary>
		var_device_qv_ascii,

		/// <summary>
		/// analoguevalue (pure float from PV)
		/// </summary>
		var_device_analoguevalue,

		/// <summary>
		/// The pv, sv, tv and qv members follow var_device_analoguevalue in that order, at + 1
		/// through + 4.
		/// </summary>
		var_device_pv,

		/// <summary>
		/// This value is var_device_pv + 1.
		/// </summary>
		var_device_sv,

		/// <summary>
		/// This value is var_device_pv + 2.
		/// </summary>
		var_device_tv,

		/// <summary>
		/// This value is var_device_pv + 3.
		/// </summary>
		var_device_qv,

		/// <summary>
		/// unit
		/// </summary>
		var_device_pv_unit,

		/// <summary>
		/// The unit members keep the same pv, sv, tv, qv order as the value members above. This one
		/// is var_device_pv_unit + 1.
		/// </summary>
		var_device_sv_unit,

		/// <summary>
		/// This value is var_device_pv_unit + 2.
		/// </summary>
		var_device_tv_unit,

		/// <summary>
		/// This value is var_device_pv_unit + 3.
		/// </summary>
		var_device_qv_unit,

		/// <summary>
		/// This member follows the four unit members. Its value is var_device_qv_unit + 1.
		/// </summary>
		var_device_variables_byte,

		/// <summary>
		/// The request and response pair for this command is adjacent, so var_response175 is this
		/// value + 1.
		/// </summary>
		var_request175,

		/// <summary>
		/// This value is var_request175 + 1.
		/// </summary>
		var_response175,

		/// <summary>
		/// Observer Status CMD842
		/// </summary>
		Var_request842,

		/// <summary>
		/// Observer Status CMD842
		/// </summary>
		Var_response842,

		/// <summary>
		/// Observer Status CMD843
		/// </summary>
		Var_request843,

		/// <summary>
		/// Observer Status CMD843
		/// </summary>
		Var_response843,

		/// <summary>
		/// Write Flush Device
		/// </summary>
		var_write_flush_device_request,

		/// <summary>
		/// Write Flush Device Response Buffer 
		/// </summary>
		var_write_flush_device_response,

		/// <summary>
		/// Cmd 0 
		/// </summary>
		label_cmd_0,

		/// <summary>
		/// Cmd 1 
		/// </summary>
		label_cmd_1,

		/// <summary>
		/// Cmd 2 
		/// </summary>
		label_cmd_2,

		/// <summary>
		/// Cmd 3 
		/// </summary>
		label_cmd_3,

		/// <summary>
		/// Cmd 9 
		/// </summary>
		label_cmd_7,

		/// <summary>
		/// Cmd 9 
		/// </summary>
		label_cmd_8,

		/// <summary>
		/// Cmd 9 
		/// </summary>
		label_cmd_9,

		/// <summary>
		/// Cmd 33 
		/// </summary>
		label_cmd_33,

		/// <summary>
		/// Cmd 48 
		/// </summary>
		label_cmd_48,

		/// <summary>
		/// Burst Command 
		/// </summary>
		label_burstcmd,

		/// <summary>
		/// Burst Command 
		/// </summary>
		label_burstpackets,

		/// <summary>
		/// Age 
		/// </summary>
		label_pv_age,

		/// <summary>
		/// hex values of the 5 byte longaddress maped to command 189 and 188
		/// </summary>
		var_device_longaddress,

		/// <summary>
		/// Variabe only required to have the feedback display for the erase of command 66/67 on burst list
		/// </summary>
		var_device_burst_list,

		/// <summary>
		/// This member is adjacent to its print variant, so var_device_kpi_list_print is this value
		/// + 1.
		/// </summary>
		var_device_kpi_list,

		/// <summary>
		/// This value is var_device_kpi_list + 1.
		/// </summary>
		var_device_kpi_list_print,

		/// <summary>
		/// read the second array to get all available configured burst message (command 801)
		/// </summary>
		var_read_burst_message_list_request,

		/// <summary>
		/// read the second array to get all available configured burst message (command 801)
		/// </summary>
		var_read_burst_message_list_response,

		/// <summary>
		/// analoguevalue (pv->ascii)
		/// </summary>
		var_device_number_of_neighbours_ascii,

		/// <summary>
		/// analoguevalue (pv->ascii)
		/// </summary>
		var_device_communication_latency_ascii,

		/// <summary>
		/// analoguevalue (pv->ascii)
		/// </summary>
		var_device_number_of_joins_ascii,

		/// <summary>
		/// 13.6.15 Device Recent Join Date CMD101
		/// </summary>
		var_device_recent_join_date_ascii,

		/// <summary>
		/// device status
		/// </summary>
		label_device_status,

		/// <summary>
		/// Only to trigger the read of the device data
		/// </summary>
		var_trigger_dtm_item_list_read,

		/// <summary>
		/// This member sits between var_trigger_dtm_item_list_read and var_shadow_item_list. Its
		/// value is var_trigger_dtm_item_list_read + 1.
		/// </summary>
		var_dtm_item_list,

		/// <summary>
		/// Shadowtree data container
		/// </summary>
		var_shadow_item_list,

		/// <summary>
		/// Instrumenttree data container
		/// </summary>
		var_instrument_item_list,

		/// <summary>
		/// Delete Device Button
		/// </summary>
		button_shadowlist_deletedevice,

		/// <summary>
		/// Export Button
		/// </summary>
		button_shadowlist_export,

		/// <summary>
		/// Import Button
		/// </summary>
		button_shadowlist_import,

		/// <summary>
		/// Upload Button
		/// </summary>
		button_shadowlist_upload,

		/// <summary>
		/// Download Button
		/// </summary>
		button_shadowlist_download,

		/// <summary>
		/// Generate Default Button
		/// </summary>
		button_shadowlist_generate,

		/// <summary>
		/// Add Entry Button
		/// </summary>
		button_shadowlist_add,

		/// <summary>
		/// Click Here If You Really Want To Delete This Shadow Device
		/// </summary>
		msg_deleteentry,

		/// <summary>
		/// Generate Testing Short Tags Will Erase Your Current Shadow List. Are You Sure You Want To Generate New List
		/// </summary>
		msg_deleteentry_generate_map,

		/// <summary>
		/// %1 record(s) have been dropped due to the device list length limitation. (%2 in total)
		/// </summary>
		msg_number_dropped_records_in_import,

		/// <summary>
		/// Extendend device type code has to be above 255, majority of HART devices use codes above 255, if your device is unique ignore this warning.
		/// </summary>
		label_shadowlist_warning_extendend_device_type_code_wrong,

		/// <summary>
		/// Duplicate long tags will be ignored by the gateway
		/// </summary>
		label_shadowlist_warning_duplicate_longtag,

		/// <summary>
		/// Duplicate values for Unique ID and Extended Device Type Code (transmitter base address and manufacturer Id) will be treated as duplicate device, means data can be lost.
		/// </summary>
		label_shadowlist_warning_duplicate_io_channel,

		/// <summary>
		/// Duplicate values for unique ID will cause error
		/// </summary>
		label_shadowlist_warning_duplicate_unique_id,

		/// <summary>
		/// %1 column of %2 is an empty field. This column is mandatory and will not be stored.\nIf this column contains a hard coded value, please use the import function to upload a complete file.
		/// </summary>
		label_shadowlist_error_empty_field,

		/// <summary>
		/// UnqiueID is mandatory, Longtag may be empty if the device will be replaced by a wired one before commissioning. Incomplete data will be ignored during import or generate.
		/// </summary>
		label_shadowlist_error_empty_longtag_unique_id,

		/// <summary>
		/// Duplicate long tags will be ignored by the Gateway.
		/// </summary>
		label_shadowlist_error_duplicate_longtag,

		/// <summary>
		/// Please assign a parent for the shadow device used in this DTM.\nA shadow device without a parent is invalid and will not be stored to the device.
		/// </summary>
		label_shadowlist_error_no_parent,

		/// <summary>
		/// IOCard is equal zero. Importing a compability file from HART 6 without IO Cards, please use the generate button to fill these entries up with default values
		/// </summary>
		label_shadowlist_error_iocard_zero,

		/// <summary>
		/// Failed to export data
		/// </summary>
		label_message_export_failed,

		/// <summary>
		/// Failed to write new coordinate to the device
		/// </summary>
		label_message_write_failed,

		/// <summary>
		/// The write method and its download variant are adjacent. method_write_coordinate_download
		/// is this value + 1.
		/// </summary>
		method_write_coordinate,

		/// <summary>
		/// This value is method_write_coordinate + 1.
		/// </summary>
		method_write_coordinate_download,

		/// <summary>
		/// Host set position
		/// </summary>
		var_coordinate,

		/// <summary>
		/// This member follows var_coordinate. Its value is var_coordinate + 1.
		/// </summary>
		var_device_Topology,

		/// <summary>
		/// This value is var_device_Topology + 1.
		/// </summary>
		var_Observer_Status_Topology,

		/// <summary>
		/// This member begins the block of dtmaddress entries. menu_field_control_dtmaddress is
		/// this value + 1.
		/// </summary>
		root_menu_dtmaddress,

		/// <summary>
		/// Shadowlist
		/// </summary>
		menu_field_control_dtmaddress,

		/// <summary>
		/// This value is menu_field_control_dtmaddress + 1.
		/// </summary>
		menu_style_control_dtmaddress,

		/// <summary>
		/// This value is menu_style_control_dtmaddress + 1.
		/// </summary>
		button_dtmaddress_download,

		/// <summary>
		/// This member and the long tag label that follows are consecutive.
		/// </summary>
		label_dtmaddress_dtmname,

		/// <summary>
		/// This value is label_dtmaddress_dtmname + 1.
		/// </summary>
		label_dtmaddress_longtag,

		/// <summary>
		/// The read and write address data members are adjacent, so the write member is this value
		/// + 1.
		/// </summary>
		var_sub_dtm_read_address_data,

		/// <summary>
		/// This value is var_sub_dtm_read_address_data + 1.
		/// </summary>
		var_sub_dtm_write_address_data,

		/// <summary>
		/// Manual Generation Mode
		/// </summary>
		menu_dtm_device_address,

		/// <summary>
		/// This member begins the block of deviceaddress entries, running through
		/// var_sub_device_write_address_data at this value + 7.
		/// </summary>
		root_menu_deviceaddress,

		/// <summary>
		/// This value is root_menu_deviceaddress + 1.
		/// </summary>
		menu_field_control_deviceaddress,

		/// <summary>
		/// This value is root_menu_deviceaddress + 2.
		/// </summary>
		menu_style_control_deviceaddress,

		/// <summary>
		/// This value is root_menu_deviceaddress + 3.
		/// </summary>
		button_deviceaddress_download,

		/// <summary>
		/// The three deviceaddress labels are consecutive, from this value through this value + 2.
		/// </summary>
		label_deviceaddress_devicename,

		/// <summary>
		/// This value is label_deviceaddress_devicename + 1.
		/// </summary>
		label_deviceaddress_longtag,

		/// <summary>
		/// This value is label_deviceaddress_devicename + 2.
		/// </summary>
		label_deviceaddress_manufacturer,

		/// <summary>
		/// This is the last entry of the deviceaddress block. The unit code texts start immediately
		/// after it.
		/// </summary>
		var_sub_device_write_address_data,

		/// <summary>
		/// This is the first unit code text. The unit members are ordered mostly alphabetically by
		/// name rather than by any unit number, so their indices only reflect this listing order.
		/// For example, en_unit_code_percent is this value + 1.
		/// </summary>
		en_unit_code_Invalid_Value,

		/// <summary>
		/// This value is en_unit_code_Invalid_Value + 1.
		/// </summary>
		en_unit_code_percent,

		en_unit_code_percent_lel,

		en_unit_code_percent_plato,

		en_unit_code_percent_sol_vol,

		en_unit_code_percent_sol_wt,

		en_unit_code_percent_Stm_Qual,

		en_unit_code_degree_per_s,

		en_unit_code_degree_API,

		en_unit_code_degree_Ball,

		en_unit_code_degree_Baum_hv,

		en_unit_code_degree_Baum_lt,

		en_unit_code_degree_Brix,

		/// <summary>
		/// The Celsius, Fahrenheit and R degree members are consecutive. en_unit_code_degree_F is
		/// this value + 1.
		/// </summary>
		en_unit_code_degree_C,

		en_unit_code_degree_F,

		en_unit_code_degree_R,

		en_unit_code_degree_Twad,

		en_unit_code_atm,

		en_unit_code_bar,

		en_unit_code_bbl,

		en_unit_code_bbl_liq_,

		en_unit_code_bbl_d,

		en_unit_code_bbl_h,

		en_unit_code_bbl_min,

		en_unit_code_bbl_s,

		en_unit_code_Btu,

		en_unit_code_Btu_h,

		en_unit_code_bush,

		en_unit_code_cm,

		en_unit_code_cP,

		en_unit_code_cSt,

		en_unit_code_Cuft,

		en_unit_code_Cuft_d,

		en_unit_code_Cuft_h,

		en_unit_code_Cuft_lb,

		en_unit_code_Cuft_min,

		en_unit_code_Cuft_s,

		en_unit_code_Cuin,

		en_unit_code_Cum,

		en_unit_code_Cum_d,

		en_unit_code_Cum_h,

		en_unit_code_Cum_min,

		en_unit_code_Cum_s,

		en_unit_code_Cuyd,

		en_unit_code_d,

		en_unit_code_datherm,

		en_unit_code_dB,

		en_unit_code_degrees,

		en_unit_code_feet_per_minute,

		en_unit_code_ft,

		en_unit_code_ft_lbf,

		en_unit_code_ft_in16,

		en_unit_code_ft_s,

		en_unit_code_ftH2O,

		en_unit_code_g,

		en_unit_code_g_Cucm,

		en_unit_code_g_h,

		en_unit_code_g_L,

		en_unit_code_g_min,

		en_unit_code_g_mL,

		en_unit_code_g_s,

		en_unit_code_g_Sqcm,

		en_unit_code_gal,

		en_unit_code_gal_h,

		en_unit_code_gal_min,

		en_unit_code_gal_s,

		en_unit_code_gallons_per_day,

		en_unit_code_h,

		en_unit_code_hectoliters,

		en_unit_code_hp,

		en_unit_code_Hz,

		en_unit_code_Impgal,

		en_unit_code_Impgal_d,

		en_unit_code_Impgal_h,

		en_unit_code_Impgal_min,

		en_unit_code_Impgal_s,

		en_unit_code_in,

		en_unit_code_inches_of_water_at_4_degree_C,

		en_unit_code_inches_of_water_at_60_degree_F,

		en_unit_code_inches_per_minute,

		en_unit_code_inches_per_second,

		en_unit_code_inH2O,

		en_unit_code_inHg,

		/// <summary>
		/// Kelvin is listed among the K names, not next to the other temperature members, so its
		/// index is unrelated to en_unit_code_degree_C.
		/// </summary>
		en_unit_code_Kelvin,

		en_unit_code_kg,

		en_unit_code_kg_Cum,

		en_unit_code_kg_d,

		en_unit_code_kg_h,

		en_unit_code_kg_L,

		en_unit_code_kg_min,

		en_unit_code_kg_s,

		en_unit_code_kg_Sqcm,

		en_unit_code_kO,

		en_unit_code_kPa,

		en_unit_code_kW,

		en_unit_code_kWh,

		en_unit_code_L,

		en_unit_code_L_h,

		en_unit_code_L_min,

		en_unit_code_L_s,

		en_unit_code_lb,

		en_unit_code_lb_Cuft,

		en_unit_code_lb_Cuin,

		en_unit_code_lb_d,

		en_unit_code_lb_gal,

		en_unit_code_lb_h,

		en_unit_code_lb_min,

		en_unit_code_lb_s,

		en_unit_code_LTon,

		en_unit_code_LTon_d,

		en_unit_code_LTon_h,

		en_unit_code_m,

		en_unit_code_m_h,

		en_unit_code_m_s,

		en_unit_code_mA,

		en_unit_code_mbar,

		en_unit_code_Mcal,

		en_unit_code_Mcal_h,

		/// <summary>
		/// This member is placed by its spelled-out name. It does not sit near en_unit_code_kPa or
		/// en_unit_code_Pa.
		/// </summary>
		en_unit_code_megapascals,

		en_unit_code_MetTon,

		en_unit_code_MetTon_d,

		en_unit_code_MetTon_h,

		en_unit_code_MetTon_min,

		en_unit_code_micrograms_per_cubic_meter,

		en_unit_code_micrograms_per_liter,

		en_unit_code_microliters_per_liter,

		en_unit_code_mililiters_per_liter,

		en_unit_code_millimeters_of_water_at_4_degree_C,

		en_unit_code_min,

		en_unit_code_MJ,

		en_unit_code_MJ_h,

		en_unit_code_ML_d,

		en_unit_code_mm,

		en_unit_code_MMgal_d,

		en_unit_code_mmH2O,

		en_unit_code_mmHg,

		en_unit_code_mS_cm,

		en_unit_code_mV,

		en_unit_code_newton,

		en_unit_code_newton_meter,

		en_unit_code_NmlCum,

		en_unit_code_NmlCum_h,

		en_unit_code_NmlL,

		en_unit_code_NmlL_h,

		en_unit_code_ohm,

		en_unit_code_ounce,

		en_unit_code_Pa,

		en_unit_code_parts_per_billion,

		en_unit_code_percent_consistency,

		en_unit_code_pF,

		en_unit_code_pH,

		en_unit_code_ppm,

		en_unit_code_proof_mass,

		en_unit_code_proof_vol,

		en_unit_code_psi,

		en_unit_code_radian,

		en_unit_code_revolutions_per_minute,

		en_unit_code_revolutions_per_second,

		en_unit_code_s,

		en_unit_code_SGU,

		en_unit_code_StdCuft,

		en_unit_code_StdCuft_min,

		en_unit_code_STon,

		en_unit_code_STon_Cuyd,

		en_unit_code_STon_d,

		en_unit_code_STon_h,

		en_unit_code_STon_min,

		en_unit_code_torr,

		en_unit_code_uMho,

		en_unit_code_uS_cm,

		en_unit_code_V,

		/// <summary>
		/// This is the last named unit before the numbered device-specific block. That block
		/// follows directly at this value + 1.
		/// </summary>
		en_unit_code_volume_percent,

		/// <summary>
		/// The number in each device-specific name is part of the identifier, not its enum value.
		/// The 50 members from 170 to 219 are contiguous. For example,
		/// en_unit_code_device_specific_171 is this value + 1, and en_unit_code_device_specific_219
		/// is this value + 49.
		/// </summary>
		en_unit_code_device_specific_170,

		en_unit_code_device_specific_171,

		en_unit_code_device_specific_172,

		en_unit_code_device_specific_173,

		en_unit_code_device_specific_174,

		en_unit_code_device_specific_175,

		en_unit_code_device_specific_176,

		en_unit_code_device_specific_177,

		en_unit_code_device_specific_178,

		en_unit_code_device_specific_179,

		en_unit_code_device_specific_180,

		en_unit_code_device_specific_181,

		en_unit_code_device_specific_182,

		en_unit_code_device_specific_183,

		en_unit_code_device_specific_184,

		en_unit_code_device_specific_185,

		en_unit_code_device_specific_186,

		en_unit_code_device_specific_187,

		en_unit_code_device_specific_188,

		en_unit_code_device_specific_189,

		en_unit_code_device_specific_190,

		en_unit_code_device_specific_191,

		en_unit_code_device_specific_192,

		en_unit_code_device_specific_193,

		en_unit_code_device_specific_194,

		en_unit_code_device_specific_195,

		en_unit_code_device_specific_196,

		en_unit_code_device_specific_197,

		en_unit_code_device_specific_198,

		en_unit_code_device_specific_199,

		en_unit_code_device_specific_200,

		en_unit_code_device_specific_201,

		en_unit_code_device_specific_202,

		en_unit_code_device_specific_203,

		en_unit_code_device_specific_204,

		en_unit_code_device_specific_205,

		en_unit_code_device_specific_206,

		en_unit_code_device_specific_207,

		en_unit_code_device_specific_208,

		en_unit_code_device_specific_209,

		en_unit_code_device_specific_210,

		en_unit_code_device_specific_211,

		en_unit_code_device_specific_212,

		en_unit_code_device_specific_213,

		en_unit_code_device_specific_214,

		en_unit_code_device_specific_215,

		en_unit_code_device_specific_216,

		en_unit_code_device_specific_217,

		en_unit_code_device_specific_218,

		/// <summary>
		/// This is the last device-specific member, at en_unit_code_device_specific_170 + 49. The
		/// manufacturer-specific block starts at the very next index.
		/// </summary>
		en_unit_code_device_specific_219,

		/// <summary>
		/// Although the names jump from 219 to 240, the enum values do not. This member's value is
		/// en_unit_code_device_specific_219 + 1, and the ten members from 240 to 249 take this
		/// value through this value + 9.
		/// </summary>
		en_unit_code_manufacturer_specific_240,

		en_unit_code_manufacturer_specific_241,

		en_unit_code_manufacturer_specific_242,

		en_unit_code_manufacturer_specific_243,

		en_unit_code_manufacturer_specific_244,

		en_unit_code_manufacturer_specific_245,

		en_unit_code_manufacturer_specific_246,

		en_unit_code_manufacturer_specific_247,

		en_unit_code_manufacturer_specific_248,

		/// <summary>
		/// This is the last manufacturer-specific member, at en_unit_code_manufacturer_specific_240
		/// + 9.
		/// </summary>
		en_unit_code_manufacturer_specific_249,

		/// <summary>
		/// The four members from Not_Used to Special are consecutive, from this value through this
		/// value + 3.
		/// </summary>
		en_unit_code_Not_Used,

		en_unit_code_None,

		en_unit_code_Unknown,

		/// <summary>
		/// This is the last en_unit_code_* member. The label members that follow are outside the
		/// unit code run.
		/// </summary>
		en_unit_code_Special,

		/// <summary>
		/// The four label_unit_code_* members are consecutive, from this value through this value +
		/// 3.
		/// </summary>
		label_unit_code_db,

		label_unit_code_ms,

		label_unit_code_valvabex_ah,

		/// <summary>
		/// This is the final member and holds the highest index in the enumeration. Adding members
		/// after it is the only change that leaves every existing index unchanged.
		/// </summary>
		label_unit_code_valvabex_db,
	}
}
