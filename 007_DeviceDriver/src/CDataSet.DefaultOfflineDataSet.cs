/*
 * Builds the default offline data set for CDataSet in one long method made of Add* registrations,
 * each keyed by an enumTLO id. It first creates shared enum item sets and small constants. It then
 * adds variables with their value objects, handling, ranges and validity conditions. Menus group
 * those ids, and methods are registered by id. Last, AddCmd entries map command numbers to request
 * and response variable lists and their accepted response codes. Later steps look up earlier
 * registrations through GetVar, GetTlo, GetLabel and GetAttrVarValue, and a few locals carry
 * objects from one block to the next, so blocks cannot be reordered freely.
 */
using System;

namespace DeviceDriver
{
	/// <summary>
	/// Summary description for CDataSet.
	/// </summary>
	public partial class CDataSet : CDataSetBase
	{
		/// <summary>
		/// Takes no input and returns nothing; its whole effect is the sequence of Add* calls
		/// below. Later lines reach earlier objects either by their enumTLO id or through locals
		/// that hold them. A lookup by id therefore has to stay below the AddVariable that
		/// registers that id in this method, and a local has to be used before it is reassigned.
		/// </summary>
		protected override void Handle_CreateDefaultOfflineDataSet() 
		{
			// Locals reused across the method. lEnumItems_unit_code is built once and later shared
			// by the four process value unit variables. lValue is reassigned whenever a value
			// object needs flags set before it is registered. lVar_rs485_mask holds whichever byte
			// variable the current group of masked enums reads from. lMenuItems receives a menu's
			// item attribute so that one entry can be requalified.
			CAttrVarEnums					lEnumItems_unit_code;
            CAttrVarValue					lValue;
			CTLOvariable					lVar_rs485_mask;
			CAttrMenuItems					lMenuItems;
	
			// Short names for the two handling kinds used most often, which keeps the many
			// AddVariable calls readable. Rarer kinds such as enReadConstant and enReadObserved
			// are written out in full where they are used.
			Types.eHandling					enWrite			= Types.eHandling.enWrite;
			Types.eHandling					enRead			= Types.eHandling.enRead;

			// Enum item set from en_unit_code_Invalid_Value to en_unit_code_Special. It is not
			// attached to anything here. It is kept for the four unit variables of the device
			// process values near the end of the method, which all receive this same object.
			lEnumItems_unit_code	= CreateEnumItems( enumTLO.en_unit_code_Invalid_Value, enumTLO.en_unit_code_Special);
			// The loop visits every integer between these two bounds, so it relies on the enumTLO
			// members in between being numbered without gaps. The array length is last minus first
			// plus one: with first 10 and last 12 it holds 3 entries, filled at j = 0, 1, 2 for i
			// = 10, 11, 12. If last were exactly one below first, the array would be empty and the
			// loop would not run. If last were lower still, the negative length would throw
			// OverflowException.
			int	first_index = (int)( enumTLO.en_unit_code_Dimensionless);
			int	last_index = (int)(enumTLO.en_unit_code_Zoll_mal_percent_u_multiplied_by_f_per_s);
			CTLO[] allowedValues_unit_code =  new CTLO[last_index-first_index+1];
			int	j = 0;
			for (int i = first_index; i <= last_index; i++)
			{
				// Each unit code enum member is registered as its own variable whose value is the
				// member's numeric value from GetValue, cast to ushort. A value above 65535 would
				// wrap; for example, 65536 would become 0. AddVariable returns the created
				// variable, and that is what the array stores.
				allowedValues_unit_code[j++] = AddVariable((enumTLO)i,  new CAttrVarValueEnum2( (ushort)GetValue((enumTLO)i)) );
			}
			// The collected unit code variables become an allowed-values attribute, which is
			// passed as the last argument to both country code variables below.
			CAttrVarEnums lAllowedValues_unit_code	= new CAttrVarEnums( allowedValues_unit_code);

			// The writable country code and its read-only companion get fixed ushort defaults,
			// used exactly as written.
			AddVariable( enumTLO.var_country_code, enWrite, new CAttrVarValueEnum2( (ushort)17477),lAllowedValues_unit_code);
			AddVariable( enumTLO.var_country_code_jp, enRead, new CAttrVarValueEnum2( (ushort)19024),lAllowedValues_unit_code);
			// The companion is made local and constant so that it keeps its default. Its only use
			// is as the fixed right-hand side of the comparison built below.
			GetAttrVarValue(enumTLO.var_country_code_jp).SetLocal();
			GetAttrVarValue(enumTLO.var_country_code_jp).Constant = true;
			AddVariable( enumTLO.var_assembly_number, enWrite, new CAttrVarValueUInt3( 0)); 

			// Handling condition that compares var_country_code with the constant companion for
			// inequality. GetVar needs both ids registered, which is why this line comes after the
			// two AddVariable calls above.
			CAttrVarHandling lHandlingCountryCodeJP = new CAttrVarHandling(GetVar(enumTLO.var_country_code), enumValueComparison.enUnequal, GetVar(enumTLO.var_country_code_jp));
			// The condition is wrapped in a variable of its own, with a null value cast to
			// CAttrVarValue and an empty range list, so that the next line can use it as an
			// operand like any other variable.
			CTLOvariable Var_country_code_jp_hdl = base.AddVariable(enumTLO.var_country_code_jp_hdl, lHandlingCountryCodeJP, (CAttrVarValue)null, new enumTLO[0]);
			// AND of the wrapped comparison and var_country_code. It is held in a local until far
			// below, where it becomes the handling of var_si_units_only. That variable's access
			// therefore depends on the country code comparison set up here.
			CAttrVarHandling		lVisiJPandCountryCodeHandling = new CAttrVarHandling(Var_country_code_jp_hdl, enumLogicComparison.enAnd,  GetVar(enumTLO.var_country_code));

            // Small integer constants used throughout the method as range bounds, comparison
            // operands and fixed request bytes. Each one is a fresh CAttrVarValueUInt1 that is
            // marked Constant on the local object before registration. They must be added before
            // any range array, handling or command that names them, for example the [0, 32] range
            // of var_long_tag below.
            lValue = new CAttrVarValueUInt1(0);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_0,	lValue);

			lValue = new CAttrVarValueUInt1(1);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_1,	lValue);

            lValue = new CAttrVarValueUInt1(3);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_3,	lValue);

            lValue = new CAttrVarValueUInt1(5);
            lValue.Constant = true;
            AddVariable(enumTLO.const_uint1_5,	lValue);

            lValue = new CAttrVarValueUInt1(8);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_8,	lValue);

			// Same constant flag as its neighbours, but set through a lookup by id after
			// registration rather than on a local object.
			AddVariable(enumTLO.const_uint1_10,	new CAttrVarValueUInt1(10));
			GetAttrVarValue(enumTLO.const_uint1_10).Constant = true;

			lValue = new CAttrVarValueUInt1(16);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_16,	lValue);

			lValue = new CAttrVarValueUInt1(20);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_20,	lValue);

            lValue = new CAttrVarValueUInt1(32);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_32,	lValue);

            lValue = new CAttrVarValueUInt1(63);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_63,	lValue);

			lValue = new CAttrVarValueUInt1(128);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_128,	lValue);

            lValue = new CAttrVarValueUInt1(247);
            lValue.Constant = true;
            AddVariable(enumTLO.const_uint1_247, lValue);

            lValue = new CAttrVarValueUInt1( 254);
			lValue.Constant = true;
			AddVariable(enumTLO.const_uint1_254,	lValue);

            // Real-valued low and high bounds. var_topology_image_resolution uses them as its
            // range further down, so they must exist before that registration.
            lValue = new CAttrVarValueReal4((float)0.0001);
            lValue.Constant = true;
            AddVariable(enumTLO.const_topology_image_resolution_low, lValue);

            lValue = new CAttrVarValueReal4((float)100000.0);
            lValue.Constant = true;
            AddVariable(enumTLO.const_topology_image_resolution_high, lValue);

            // Identity fields returned by command 0 at the end of the method. All start at zero,
            // and most are registered without an explicit handling argument.
            AddVariable(enumTLO.var_expanded_devide_type, new CAttrVarValueUInt2((ushort)(0)));
			AddVariable(enumTLO.var_minimum_number_of_preambles_requ, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_hart_protocol_major_revision, new CAttrVarValueUInt1(0));
			// The only field in this identity group with an explicit enRead handling, and the only
			// one with a signed one-byte value type.
			AddVariable(enumTLO.var_device_revision_level, enRead, new CAttrVarValueInt1(0));
			AddVariable(enumTLO.var_software_revision_level, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_hardware_revision_level_and_physical_signaling_code, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_flags, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_device_id, new CAttrVarValueUInt3( 0));
			AddVariable(enumTLO.var_minimum_number_of_preambles_resp, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_maximum_number_of_device_variables, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_extended_field_device_status, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_manufacturer_identification_code, new CAttrVarValueUInt2(0));
			AddVariable(enumTLO.var_private_label_distributor, new CAttrVarValueUInt2( 0));
			AddVariable(enumTLO.var_device_profile, new CAttrVarValueUInt1(0));
			// Registered writable because command 38 sends this counter in its request as well as
			// returning it.
			AddVariable( enumTLO.var_configuration_change_counter, enWrite, new CAttrVarValueUInt2( 0));
			// Packed ASCII tag fields. The byte lengths 24, 6 and 12 pair with character ranges
			// [0, 32], [0, 8] and [0, 16]. Each upper bound equals the byte length times 4 divided
			// by 3, which matches packed ASCII storing four characters in three bytes; changing
			// one without the other breaks that pairing. The null unit is cast to CAttrVarUnit so
			// the compiler picks the overload that takes a unit.
			base.AddVariable(enumTLO.var_long_tag, enWrite, (CAttrVarUnit)null, new CAttrVarValuePackedAsciiString(string.Empty, 24), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_32 } );
			base.AddVariable(enumTLO.var_short_tag, enWrite, (CAttrVarUnit)null, new CAttrVarValuePackedAsciiString(string.Empty, 6), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_8 } );
			base.AddVariable(enumTLO.var_descriptor, enWrite, (CAttrVarUnit)null, new CAttrVarValuePackedAsciiString(string.Empty, 12), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_16 } );
			// The date code starts from a fixed date and is writable. Commands 13 and 18 carry it
			// together with the short tag and descriptor.
			AddVariable(enumTLO.var_date_code, enWrite, new CAttrVarValueDate(1,1,2009));

        // Capability and mode fields returned by command 74. All are read-only except
        // var_retry_count, which command 88 can also write. The retry count defaults to enum value
        // 3, within the items en_retry_count_2 through en_retry_count_5.
        AddVariable(enumTLO.var_max_io_cards, enRead, new CAttrVarValueUInt1(0));
        AddVariable(enumTLO.var_max_channels_per_io_card, enRead, new CAttrVarValueUInt1(0));
        AddVariable(enumTLO.var_max_channels_per_channel, enRead, new CAttrVarValueUInt1(0));
        AddVariable(enumTLO.var_number_devices_detected, enRead, new CAttrVarValueUInt2(0));
        AddVariable(enumTLO.var_max_delayed_respons_queues, enRead, new CAttrVarValueUInt1(0));
        AddVariable(enumTLO.var_master_mode, enRead, new CAttrVarValueUInt1(0));
        AddVariable(enumTLO.var_retry_count, enWrite, new CAttrVarValueEnum1((byte)3), CreateEnumItems(enumTLO.en_retry_count_2, enumTLO.en_retry_count_5));

			/////////////////////////////////////////
			string text = "WirelessHART Fieldgate / SWG70 EIP / V2.xx";
			if (text != null)
			{
				// The device name text is shortened before use: each " / " separator becomes a
				// single space, and the result is cut to 32 characters. The literal has 42
				// characters. Each of its two separators loses two characters, giving 38, so
				// Substring keeps the first 32.
				text = text.Replace(" / ", " ");

				if (text.Length > 32)
				{
					text = text.Substring(0, 32);
				}
			}
			// var_message and label_device_name both get the shortened text as a 32-character
			// ASCII value with a [0, 32] range. The truncation above keeps the text inside that
			// range.
			base.AddVariable( enumTLO.var_message, enWrite, (CAttrVarUnit)null, new CAttrVarValueAsciiString(text, 32), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_32 }  );
			base.AddVariable(enumTLO.label_device_name, enWrite, (CAttrVarUnit)null, new CAttrVarValueAsciiString(text, 32), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_32 }  );
			/////////////////////////////////////////

			GetAttrVarValue(enumTLO.__DDC__TAG).SetLocal();
			// For __DDC__TAG this method only sets flags: it is made local and its storages are
			// left unsynchronized. It then appears as an item of menu_physical_location_hart
			// further down.
			GetAttrVarValue(enumTLO.__DDC__TAG).UnsynchronizedStorages = true;

			// Six device-specific status bytes stored as bit enums, each with its own first and
			// last bit item. Status 0 is writable; the other five are read-only.
			// var_device_specific_status_1 is reused later as the operand of the whitelist and
			// network access conditions.
			AddVariable( enumTLO.var_device_specific_status_0, enWrite, new CAttrVarValueBitEnum1( (byte)0 ), CreateBitEnum1Items( enumTLO.en_device_specific_status_0_manager_fault, enumTLO.en_device_specific_status_0_rs_485_communication_fault ));
			AddVariable( enumTLO.var_device_specific_status_1, enRead, new CAttrVarValueBitEnum1( (byte)0 ), CreateBitEnum1Items( enumTLO.en_device_specific_status_1_block_transfer, enumTLO.en_device_specific_status_1_start_up_phase ));
			AddVariable( enumTLO.var_device_specific_status_2, enRead, new CAttrVarValueBitEnum1( (byte)0 ), CreateBitEnum1Items( enumTLO.en_device_specific_status_2_instrument_list_changed, enumTLO.en_device_specific_status_2_active_device_list_changed ));
			AddVariable( enumTLO.var_device_specific_status_3, enRead, new CAttrVarValueBitEnum1( (byte)0 ), CreateBitEnum1Items( enumTLO.en_device_specific_status_3_primary_variable_out_of_limits, enumTLO.en_device_specific_status_3_device_malfunction ));
			AddVariable( enumTLO.var_device_specific_status_4, enRead, new CAttrVarValueBitEnum1( (byte)0 ), CreateBitEnum1Items( enumTLO.en_device_specific_status_4_maintenance_required, enumTLO.en_device_specific_status_4_critical_power_failure ));
			AddVariable( enumTLO.var_device_specific_status_5, enRead, new CAttrVarValueBitEnum1( (byte)0 ), CreateBitEnum1Items( enumTLO.en_device_specific_status_5_device_update_procedure, enumTLO.en_device_specific_status_5_configuration_changed_bit_reset_procedure ));
			AddVariable( enumTLO.var_extended_device_status, enRead, new CAttrVarValueUInt1( (byte)0 ));
			AddVariable( enumTLO.var_device_operating_mode, enRead, new CAttrVarValueUInt1( (byte)0 ));
			AddVariable( enumTLO.var_standardized_status_0, enRead, new CAttrVarValueUInt1( (byte)0 ));
			AddVariable( enumTLO.var_standardized_status_1, enRead, new CAttrVarValueUInt1( (byte)0 ));
			AddVariable( enumTLO.var_analog_channel_saturated, enRead, new CAttrVarValueUInt1( (byte)0 ));
			AddVariable( enumTLO.var_standardized_status_2, enRead, new CAttrVarValueUInt1( (byte)0 ));
			AddVariable( enumTLO.var_standardized_status_3, enRead, new CAttrVarValueUInt1( (byte)0 ));

			// Each of the thirteen status variables registered just above is marked dynamic, one
			// call per variable. A status variable added to that block needs its own SetDynamic
			// line here as well. Command 48 returns all of them except var_standardized_status_3.
			GetAttrVarValue(enumTLO.var_device_specific_status_0).SetDynamic();
			GetAttrVarValue(enumTLO.var_device_specific_status_1).SetDynamic();
			GetAttrVarValue(enumTLO.var_device_specific_status_2).SetDynamic();
			GetAttrVarValue(enumTLO.var_device_specific_status_3).SetDynamic();
			GetAttrVarValue(enumTLO.var_device_specific_status_4).SetDynamic();
			GetAttrVarValue(enumTLO.var_device_specific_status_5).SetDynamic();
			GetAttrVarValue(enumTLO.var_extended_device_status).SetDynamic();
			GetAttrVarValue(enumTLO.var_device_operating_mode).SetDynamic();
			GetAttrVarValue(enumTLO.var_standardized_status_0).SetDynamic();
			GetAttrVarValue(enumTLO.var_standardized_status_1).SetDynamic();
			GetAttrVarValue(enumTLO.var_analog_channel_saturated).SetDynamic();
			GetAttrVarValue(enumTLO.var_standardized_status_2).SetDynamic();
			GetAttrVarValue(enumTLO.var_standardized_status_3).SetDynamic();

			// Pass-through fields for command 77. Its request carries I/O card, channel, preamble
			// count, delimiter, expanded type, id, command and byte count. Its response returns
			// the same fields without the preamble count, followed by the response data buffer.
			// The defaults 5 and 130 for preamble count and delimiter are used as given.
			AddVariable( enumTLO.var_sub_device_preamble_count, enWrite, new CAttrVarValueUInt1( (byte)(5)));
			AddVariable( enumTLO.var_sub_device_delimiter, enWrite, new CAttrVarValueUInt1( (byte)(130)));
			AddVariable( enumTLO.var_sub_device_expanded_device_type_code, enWrite, new CAttrVarValueUInt2(0));
			AddVariable( enumTLO.var_sub_device_id, enWrite, new CAttrVarValueUInt3(0));
			AddVariable( enumTLO.var_sub_device_command, enWrite,  new CAttrVarValueUInt1((byte)(0)));
			AddVariable( enumTLO.var_sub_device_byte_count, enWrite,  new CAttrVarValueUInt1((byte)(0)));
			// Response buffers created from an empty array with length 0. var_response_cmd84 is
			// the whole response of command 84.
			AddVariable( enumTLO.var_sub_device_cmd_0_hart_4_response_data, enRead,  new CAttrVarValueOctetString(new byte[0], 0));
			AddVariable( enumTLO.var_response_cmd84, enRead,  new CAttrVarValueOctetString(new byte[0], 0));
			// Sub-device list fields filled by commands 142, 143, 145 and 148. In each of these,
			// var_sub_device_index comes first in the request. The long tag is a plain ASCII
			// string of 32 with a [0, 32] range, not a packed one like the device's own tags.
			AddVariable( enumTLO.var_sub_device_iocard, enWrite, new CAttrVarValueUInt1((byte)(0)));
			AddVariable( enumTLO.var_sub_device_channel, enWrite, new CAttrVarValueUInt1((byte)(0)));
			AddVariable( enumTLO.var_sub_device_manufacturer, enWrite, new CAttrVarValueUInt2((ushort)(0)));
			AddVariable( enumTLO.var_sub_device_devicetype, enWrite, new CAttrVarValueUInt2((ushort)(0)));
			AddVariable( enumTLO.var_sub_device_deviceid, enWrite, new CAttrVarValueUInt3((int)(0)));
			AddVariable( enumTLO.var_sub_device_commandrevision, enWrite, new CAttrVarValueUInt1((byte)(0)));
			base.AddVariable( enumTLO.var_sub_device_longtag, enWrite, (CAttrVarUnit)null, new CAttrVarValueAsciiString("", 32), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_32 } );
            AddVariable(enumTLO.var_sub_device_modbus_base_address, enWrite, new CAttrVarValueUInt2(0));
            // Eight-byte buffer that only the first command 148 registration returns, in place of
            // the MAC address that 142 and 143 return.
            AddVariable( enumTLO.var_sub_device_extendeduniqueid, enWrite, new CAttrVarValueOctetString(new byte[8], 8));


			// The time-set code is fixed at the write-date-and-time enum value. Both its
			// enReadConstant handling and its Constant flag keep it there. Command 89 sends it
			// together with the date, the time and the transmission compensation, which is also
			// read-constant and constant at 0.
			AddVariable( enumTLO.var_time_set_code, Types.eHandling.enReadConstant, new CAttrVarValueUInt1((byte)this.GetValue(enumTLO.en_time_set_code_write_date_and_time)), CreateEnumItems(enumTLO.en_time_set_code_read_receive_time, enumTLO.en_time_set_code_write_date_and_time) );
			GetAttrVarValue(enumTLO.var_time_set_code).Constant = true;
			// Clock values for commands 89 and 90. Current date and time are writable and dynamic,
			// and 89 both sends and returns them. The last-set date and time and the RTC flags
			// appear only in command 90's response.
			AddVariable( enumTLO.var_date_clock_last_set, enRead, new CAttrVarValueDate((byte)(1),(byte)(1),(short)(2009)));
			AddVariable( enumTLO.var_time_clock_last_set, enRead,  new CAttrVarValueTimeValue4((int)(0)));
			AddVariable( enumTLO.var_set_time_transmission_compensation, Types.eHandling.enReadConstant,  new CAttrVarValueUInt2((ushort)(0)));
			GetAttrVarValue(enumTLO.var_set_time_transmission_compensation).Constant = true;
			AddVariable( enumTLO.var_current_date, enWrite, new CAttrVarValueDate((byte)(1),(byte)(1),(short)(2009)));
			GetAttrVarValue(enumTLO.var_current_date).SetDynamic();
			AddVariable( enumTLO.var_current_time_of_day, enWrite, new CAttrVarValueTimeValue4((int)(0)));
			GetAttrVarValue(enumTLO.var_current_time_of_day).SetDynamic();
			AddVariable( enumTLO.var_rtc_flags, enWrite, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items( enumTLO.en_rtc_flags_non_volatile_clock, enumTLO.en_rtc_flags_clock_uninitialized ));
            
			// Four 32-bit message counters, read-only, returned by command 94 and listed in
			// menu_overview123. The four SetDynamic calls below cover exactly these four.
			AddVariable( enumTLO.var_messages_received_through_host, enRead, new CAttrVarValueUInt4((int)(0)));
			AddVariable( enumTLO.var_messages_returned_to_host, enRead, new CAttrVarValueUInt4((int)(0)));
			AddVariable( enumTLO.var_number_of_requests_forwarded_to_io_system, enRead, new CAttrVarValueUInt4((int)(0)));
			AddVariable( enumTLO.var_number_of_responses_returned_from_io_system, enRead, new CAttrVarValueUInt4((int)(0)));

			GetAttrVarValue(enumTLO.var_messages_received_through_host).SetDynamic();
			GetAttrVarValue(enumTLO.var_messages_returned_to_host).SetDynamic();
			GetAttrVarValue(enumTLO.var_number_of_requests_forwarded_to_io_system).SetDynamic();
			GetAttrVarValue(enumTLO.var_number_of_responses_returned_from_io_system).SetDynamic();
		
			// Special operation mode 0 starts at the burst-configuration-caching enum value cast
			// to a byte, and mode 1 starts at 0. Both use CreateEnumItems ranges even though their
			// values are bit enums.
			AddVariable( enumTLO.var_special_operation_mode_0, enWrite,  new CAttrVarValueBitEnum1((byte)(this.GetValue(enumTLO.en_special_operation_mode_burst_configuration_caching))), CreateEnumItems(enumTLO.en_special_operation_mode_cc_flag_reset, enumTLO.en_special_operation_mode_sub_device_list_changed));
			AddVariable( enumTLO.var_special_operation_mode_1, enWrite,  new CAttrVarValueBitEnum1((byte)0), CreateEnumItems(enumTLO.en_special_operation_mode_1_0, enumTLO.en_special_operation_mode_1_7));
			// AddCmd takes the command number, the request variables (null when nothing is sent),
			// the response variables, and then the accepted response codes. Command 128 only
			// returns the two modes; command 129 sends and returns both.
			AddCmd(128, null, GetVarArr( enumTLO.var_special_operation_mode_0, enumTLO.var_special_operation_mode_1), _crc0Succ, _crc16AccRestr, _crc32DrBusy);
			AddCmd(129, GetVarArr( enumTLO.var_special_operation_mode_0, enumTLO.var_special_operation_mode_1), GetVarArr( enumTLO.var_special_operation_mode_0, enumTLO.var_special_operation_mode_1), _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);

			// var_hart_active_setting is a single byte behind three enum views. AddVariable
			// returns the created variable so that each CAttrVarValueEnum1Mask can refer to it.
			// Read as a bit position and a mask, the argument pairs (0, 1), (1, 1) and (2, 1) pick
			// bits 0, 1 and 2 for the polling address, baud rate and termination settings. The
			// false argument marks each view as not combinable.
			lVar_rs485_mask	= AddVariable( enumTLO.var_hart_active_setting, enWrite, new CAttrVarValueUInt1( (byte)0 ));
			lValue	= new CAttrVarValueEnum1Mask( lVar_rs485_mask, 0, 1, false/* not Combinable */ );
			AddVariable( enumTLO.var_hart_polling_address_setting, enWrite, lValue, CreateEnumItems( enumTLO.en_hart_polling_address_setting_dipswitch, enumTLO.en_hart_polling_address_setting_software ));
			lValue	= new CAttrVarValueEnum1Mask( lVar_rs485_mask, 1, 1, false/* not Combinable */ );
			AddVariable( enumTLO.var_hart_baudrate_setting, enWrite, lValue, CreateEnumItems( enumTLO.en_hart_baudrate_setting_dipswitch, enumTLO.en_hart_baudrate_setting_software ));
			lValue	= new CAttrVarValueEnum1Mask( lVar_rs485_mask, 2, 1, false/* not Combinable */ );
			// Longer overload: handling first, then the id, a run of zero and false arguments, a
			// null, the value, the enum items, a validity and a trailing null. The termination
			// setting gets an explicit CAttrVarValidity(true), while the two settings above use
			// the short overload.
			AddVariable( new CAttrVarHandling( enWrite), enumTLO.var_hart_rs485_termination_setting, 0, 0, 0, false, 0, null, lValue, CreateEnumItems( enumTLO.en_hart_rs485_termination_setting_dipswitch, enumTLO.en_hart_rs485_termination_setting_software ), new CAttrVarValidity(true), null);

			// The software polling address is writable only while var_hart_polling_address_setting
			// differs from 0, and its validity uses the same unequal comparison. Its default is 1
			// and its range runs from const_uint1_0 to const_uint1_63. The dip-switch address
			// below uses the equal comparison against the same constant, so for any setting value
			// exactly one of the two is valid: setting 0 selects the dip-switch view, and setting
			// 1 selects this one.
			CTLOvariable lvar_hart_polling_address_setting_not_automatic = GetVar(enumTLO.var_hart_polling_address_setting);
			CTLOvariable lconst_uint1_0 = GetVar(enumTLO.const_uint1_0);
			CAttrVarHandling lhandling_var_hart_polling_address2 = new CAttrVarHandling(lvar_hart_polling_address_setting_not_automatic, enumValueComparison.enUnequal, lconst_uint1_0);

			AddVariable(lhandling_var_hart_polling_address2, enumTLO.var_hart_polling_address, 0, 0, 0, false, 0, null, new CAttrVarValueUInt1(1), null, new CAttrVarValidity(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_63 });

            // The software baud rate follows the same pattern on var_hart_baudrate_setting:
            // writable and valid only while the setting is nonzero. Its default is enum value 4,
            // within the items en_hart_baudrate_1200 to en_hart_baudrate_115200.
            AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_baudrate, 0, 0, 0, false, 0, null,
                new CAttrVarValueEnum1(4), 
                CreateEnumItems(enumTLO.en_hart_baudrate_1200, enumTLO.en_hart_baudrate_115200),
                new CAttrVarValidity(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), null
                );

			// Two helper validity variables. Each tests whether the termination setting equals one
			// enum value, using an in-list comparison with a one-element list: the dip-switch
			// value for the first and the software value for the second. Each is ANDed with the
			// setting in a later validity.
			AddVariable(enumTLO.var_validity_hart_term_dipswitch, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enInList, new long[]{this.GetValue(enumTLO.en_hart_rs485_termination_setting_dipswitch)}));
			AddVariable(enumTLO.var_validity_hart_term_software, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enInList, new long[]{this.GetValue(enumTLO.en_hart_rs485_termination_setting_software)}));

			// The software termination value is writable while the termination setting is nonzero.
			// It is valid when the AND of the setting and the software-match helper holds. It
			// defaults to 0, within the disconnected-to-connected items.
			AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_rs485_termination_setting),enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_rs485_termination, 0, 0,0,false,0, null,
				new CAttrVarValueEnum1(0), 
				CreateEnumItems(enumTLO.en_hart_rs485_termination_disconnected, enumTLO.en_hart_rs485_termination_connected),
                new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_software)), null
				);

			// lVar_rs485_mask now points at var_hart_dipswitch_setting, and the two masks below
			// read from that byte, so they must be built before the local is reassigned for the
			// Ethernet block. Read as position and mask, (0, 0x0F) covers bits 0 to 3, which gives
			// sixteen values matching the items dip_0 to dip_15. (4, 3) covers bits 4 and 5.
			lVar_rs485_mask	= AddVariable( enumTLO.var_hart_dipswitch_setting, enRead, new CAttrVarValueUInt1( (byte)0 ));
			// Read-only dip-switch polling address. It is valid only while
			// var_hart_polling_address_setting equals 0, the complement of the software address
			// above.
			AddVariable(new CAttrVarHandling(enRead),enumTLO.var_hart_polling_address_dip, 0, 0, 0, false, 0, null,
				new CAttrVarValueEnum1Mask( lVar_rs485_mask, 0, 0x0F, false/* not Combinable */ ), 
                CreateEnumItems( enumTLO.en_hart_polling_address_dip_0, enumTLO.en_hart_polling_address_dip_15 ),
                new CAttrVarValidity(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null
                );
			// Read-only dip-switch baud rate. It is valid only while var_hart_baudrate_setting
			// equals 0, the complement of the software baud rate.
			AddVariable(new CAttrVarHandling(enRead),enumTLO.var_hart_baudrate_dip, 0, 0, 0, false, 0, null,
                new CAttrVarValueEnum1Mask(lVar_rs485_mask, 4, 3, false/* not Combinable */ ), 
                CreateEnumItems( enumTLO.en_hart_baudrate_dip_9600, enumTLO.en_hart_baudrate_dip_57600 ),
                new CAttrVarValidity(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null
                );
			// Port value with a fixed default, used as given. Commands 135 and 136 carry it
			// together with the serial settings.
			AddVariable(enumTLO.var_hart_udp_port, enWrite, new CAttrVarValueUInt2( (ushort) 5094 ));

			// Headline field: a menu carrying a style string from CConsts.GetEnumDescription,
			// registered next to a matching label id. The headline menu ids reappear as items in
			// menu_parameter_wired_protocols_hart.
			AddMenu(enumTLO.menu_field_control_headline_hart_serial, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_serial)));
			AddVariable(enumTLO.label_hart_serial);
			

			AddMenu(enumTLO.menu_field_control_headline_hart_ethernet, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_ethernet)));
			AddVariable(enumTLO.label_hart_ethernet);

			// Read-only termination dip value from the dip-switch byte, read at position 6 with
			// mask 1. Its items come from GetEnumItems over the termination pair rather than a new
			// CreateEnumItems list. Its validity is the AND of the termination setting and the
			// dip-switch-match helper, mirroring the software termination.
			AddVariable(new CAttrVarHandling(enRead),enumTLO.var_rs485_termination_dip, 0, 0, 0, false, 0, null,
				new CAttrVarValueEnum1Mask( GetVar(enumTLO.var_hart_dipswitch_setting), 6, 1, false/* not Combinable */ ), 
				new CAttrVarEnums( GetEnumItems(enumTLO.en_hart_rs485_termination_disconnected, enumTLO.en_hart_rs485_termination_connected)),
				new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_dipswitch)), null
				);
			AddMenu(enumTLO.menu_field_control_headline_hart_register_order, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_register_order)));
            AddVariable(enumTLO.label_hart_register_order);
			////////////////////////////////////////////////////////////////////////
			//   Ethernet  V02
			////////////////////////////////////////////////////////////////////////
			
			lVar_rs485_mask = AddVariable(enumTLO.var_ether_mode_setting, enWrite, new CAttrVarValueUInt1( (byte)0 ));
			
			// lVar_rs485_mask was just reassigned to the Ethernet mode byte. Bit 0 of that byte
			// selects automatic or manual IP address mode, and bit 1 selects automatic or manual
			// DNS server mode. Commands 139 and 140 transfer the whole byte, not these two views.
			AddVariable(enumTLO.var_ether_ip_address_mode, enWrite, new CAttrVarValueEnum1Mask( lVar_rs485_mask, 0, 1, false/* not Combinable */ ), CreateEnumItems( enumTLO.en_ether_ip_address_mode_automatic, enumTLO.en_ether_ip_address_mode_manual ));
			AddVariable(enumTLO.var_ether_dns_server_mode, enWrite, new CAttrVarValueEnum1Mask( lVar_rs485_mask, 1, 1, false/* not Combinable */ ), CreateEnumItems( enumTLO.en_ether_dns_server_mode_automatic, enumTLO.en_ether_dns_server_mode_manual ));

			// Netmask, gateway, IP address and both DNS servers are writable only while
			// var_ether_ip_address_mode differs from 0; all five use that same condition. Each is
			// a 32-bit IPv4 value built from a dotted string. Commands 139 and 140 list them after
			// the mode byte in this same order.
			AddVariable( enumTLO.var_ether_netmask, new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("255.255.255.0" ));
			AddVariable( enumTLO.var_ether_gateway_address, new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0" ));
			AddVariable( enumTLO.var_ether_ip_address, new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("192.168.1.1" ));
            AddVariable(enumTLO.var_ether_dns1, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
            AddVariable(enumTLO.var_ether_dns2, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
			// Methods registered by id only. The first is an item of menu_write_694, and the quiet
			// variant is an item of menu_short_tag.
			AddMethod(enumTLO.method_write_ethernet_variables);
			AddMethod(enumTLO.method_write_ethernet_variables_quiet);

			////////////////////////////////////////////////////////////////////////
			//     End Ethernet
			////////////////////////////////////////////////////////////////////////

			AddVariable(enumTLO.var_sub_device_mac_address, enWrite, new CAttrVarValueOctetString(new byte[8], 8));
			// Fast pipe request for command 146, a 6-byte buffer. It and the two responses below
			// are explicitly made non-constant.
			AddVariable(enumTLO.var_fast_pipe_request, enWrite, new CAttrVarValueOctetString(new byte[6], 6));
			GetAttrVarValue(enumTLO.var_fast_pipe_request).Constant = false;
			AddVariable(enumTLO.var_fast_pipe_response, enWrite, new CAttrVarValueOctetString(new byte[1], 6));
			GetAttrVarValue(enumTLO.var_fast_pipe_response).Constant = false;
			AddVariable(enumTLO.var_fast_pipe_response147, enWrite, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_fast_pipe_response147).Constant = false;
			// Links the command 146 response to the TloId of the command 147 response. GetTlo must
			// find var_fast_pipe_response147, so this call has to stay below that registration.
			GetAttrVarValue(enumTLO.var_fast_pipe_response).AddRefreshRelation(GetTlo(enumTLO.var_fast_pipe_response147).TloId);

			// The forced identification id is a 5-byte buffer that command 154 sends and returns.
			// The MAC address is only returned by command 155. Both are non-persistent.
			AddVariable(enumTLO.var_force_device_identification_unique_id, enWrite, new CAttrVarValueOctetString(new byte[5], 5));
			GetAttrVarValue(enumTLO.var_force_device_identification_unique_id).SetNonPersistent();

			AddVariable(enumTLO.var_mac_address, enRead, new CAttrVarValueMacAddress());
			GetAttrVarValue(enumTLO.var_mac_address).SetNonPersistent();

			// Port value with a fixed default. Command 156 writes it, and command 157 reads it.
			AddVariable(enumTLO.var_ams_tcp_port, enWrite, new CAttrVarValueUInt2((ushort)(33333)));

			// Stored and active bandwidth profiles share the low-power to high-performance range
			// and start at the normal enum value. The stored profile is writable and is sent by
			// command 158; command 159 returns both. The active profile wraps GetEnumItems in a
			// CAttrVarEnums instead of creating a new list.
			AddVariable(enumTLO.var_bandwidth_profile_stored, enWrite, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_bandwidth_profile_normal)), CreateEnumItems(enumTLO.en_bandwidth_profile_low_power, enumTLO.en_bandwidth_profile_high_performance));
			AddVariable(enumTLO.var_bandwidth_profile_active, enRead, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_bandwidth_profile_normal)), new CAttrVarEnums(GetEnumItems(enumTLO.en_bandwidth_profile_low_power, enumTLO.en_bandwidth_profile_high_performance)));

			// Units code that is writable but constant at 0.
			AddVariable(enumTLO.var_values_units_code, enWrite, new CAttrVarValueUInt1(0));
			GetAttrVarValue(enumTLO.var_values_units_code).Constant = true;
			base.AddVariable(enumTLO.var_device_name, enWrite, (CAttrVarUnit)null, new CAttrVarValueAsciiString(string.Empty, 32), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_32 });

			// Buffers for the per-device variants of commands 176 and 177. The 176 request is 37
			// bytes and returns var_coordinate_value. The 177 request is 54 bytes and returns the
			// long address, a long tag, the range and the x, y and z coordinates. The flags differ
			// by field: range and z are only constant, while x and y are also temporary.
			AddVariable(enumTLO.var_request_cmd176, new CAttrVarValueOctetString(new byte[1], 37));
			GetAttrVarValue(enumTLO.var_request_cmd176).SetNonPersistent();
			AddVariable(enumTLO.var_request_cmd177, enWrite, new CAttrVarValueOctetString(new byte[54], 54));
			GetAttrVarValue(enumTLO.var_request_cmd177).Constant = false;
			GetAttrVarValue(enumTLO.var_request_cmd177).SetTemporary();
			AddVariable(enumTLO.var_range_value, enWrite, new CAttrVarValueReal4(0f));
			GetAttrVarValue(enumTLO.var_range_value).Constant = true;
			AddVariable(enumTLO.var_x_coordinate_value, enWrite, new CAttrVarValueReal4(0f));
			GetAttrVarValue(enumTLO.var_x_coordinate_value).SetTemporary();
			GetAttrVarValue(enumTLO.var_x_coordinate_value).Constant = true;
			AddVariable(enumTLO.var_y_coordinate_value, enWrite, new CAttrVarValueReal4(0f));
			GetAttrVarValue(enumTLO.var_y_coordinate_value).SetTemporary();
			GetAttrVarValue(enumTLO.var_y_coordinate_value).Constant = true;
			AddVariable(enumTLO.var_z_coordinate_value, enWrite, new CAttrVarValueReal4(0f));
			GetAttrVarValue(enumTLO.var_z_coordinate_value).Constant = true;
			AddVariable(enumTLO.var_coordinate_value, enWrite, new CAttrVarValueOctetString(new byte[54], 54));
			GetAttrVarValue(enumTLO.var_coordinate_value).SetNonPersistent();

			// Lifetime statistics returned by command 170, whose request sends two const_uint1_0
			// bytes. Reliability and stability carry the percent unit label, and latency carries
			// the millisecond label. All six are read-only and constant.
			AddVariable(enumTLO.Var_statistics_period, enRead, new CAttrVarValueUInt1(0));
			GetAttrVarValue(enumTLO.Var_statistics_period).Constant = true;
			AddVariable(enumTLO.Var_period_index, enRead, new CAttrVarValueUInt1(0));
			GetAttrVarValue(enumTLO.Var_period_index).Constant = true;
			AddVariable(enumTLO.Var_reliability, enRead, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)), new CAttrVarValueReal4(0f), new enumTLO[0]);
			GetAttrVarValue(enumTLO.Var_reliability).Constant = true;
			AddVariable(enumTLO.Var_stability, enRead, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)), new CAttrVarValueReal4(0f), new enumTLO[0]);
			GetAttrVarValue(enumTLO.Var_stability).Constant = true;
			AddVariable(enumTLO.Var_latency, enRead, new CAttrVarUnit(GetLabel(enumTLO.label_unit_code_ms)), new CAttrVarValueUInt4(0u), new enumTLO[0]);
			GetAttrVarValue(enumTLO.Var_latency).Constant = true;
			AddVariable(enumTLO.Var_lost_upstream_packets, enRead, new CAttrVarValueUInt4(0u));
			GetAttrVarValue(enumTLO.Var_lost_upstream_packets).Constant = true;

			// Headline menus and their labels for the overview. The two menu ids are the dividers
			// in menu_overview_system_capabilities_907.
			AddMenu(enumTLO.menu_field_control_headline_overvirew_system_capabilities, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_overvirew_system_capabilities)));
			AddVariable(enumTLO.label_overvirew_system_capabilities);
			AddMenu(enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_overvirew_lifetime_network_statistics)));
			AddVariable(enumTLO.label_overvirew_lifetime_network_statistics);

			// Request and response buffers for commands 171, 174 and 175, every one of them
			// non-persistent. The requests are 7, 8 and 5 bytes long, and the responses start with
			// length 0.
			AddVariable(enumTLO.Var_request_cmd171, enWrite, new CAttrVarValueOctetString(new byte[7], 7));
			GetAttrVarValue(enumTLO.Var_request_cmd171).SetNonPersistent();
			AddVariable(enumTLO.Var_response_cmd171, enWrite, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.Var_response_cmd171).SetNonPersistent();
			AddVariable(enumTLO.var_request_cmd174, new CAttrVarValueOctetString(new byte[8], 8));
			GetAttrVarValue(enumTLO.var_request_cmd174).SetNonPersistent();
			AddVariable(enumTLO.var_path_value, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_path_value).SetNonPersistent();
			AddVariable(enumTLO.var_request175, enWrite, new CAttrVarValueOctetString(new byte[5], 5));
			GetAttrVarValue(enumTLO.var_request175).SetNonPersistent();
			AddVariable(enumTLO.var_response175, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_response175).SetNonPersistent();

			// The same comparison is built twice: var_device_specific_status_1 checked with the
			// AndIsNull kind against const_uint1_16. The first copy is a method validity for the
			// whitelist transfer and temporary join start methods. The second is a handling for
			// the temporary join keys, the activation period and var_network_access_mode. Read as
			// a bit test, 16 is binary 10000, so only bit 4 of the status byte matters.
			CAttrMethodValidity lMethodValidity_status_1 = new CAttrMethodValidity(GetVar(enumTLO.var_device_specific_status_1), enumValueComparison.enAndIsNull, GetVar(enumTLO.const_uint1_16));
			CAttrVarHandling lHandling_status_1 = new CAttrVarHandling(GetVar(enumTLO.var_device_specific_status_1), enumValueComparison.enAndIsNull, GetVar(enumTLO.const_uint1_16));
			AddMethod(enumTLO.method_transfer_to_whitelist, lMethodValidity_status_1);
			AddVariable(enumTLO.var_trigger_whitelist_refresh, enWrite, new CAttrVarValueUInt4(0u));
			GetAttrVarValue(enumTLO.var_trigger_whitelist_refresh).SetTemporary();
			// Four temporary join keys, stored as 32-bit password values with the range
			// const_uint1_1 to const_uint1_8, all marked temporary. Command 187 sends and returns
			// them together with the activation period.
			base.AddVariable(enumTLO.var_temporary_join_key_1, lHandling_status_1, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			base.AddVariable(enumTLO.var_temporary_join_key_2, lHandling_status_1, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			base.AddVariable(enumTLO.var_temporary_join_key_3, lHandling_status_1, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			base.AddVariable(enumTLO.var_temporary_join_key_4, lHandling_status_1, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			GetAttrVarValue(enumTLO.var_temporary_join_key_1).SetTemporary();
			GetAttrVarValue(enumTLO.var_temporary_join_key_2).SetTemporary();
			GetAttrVarValue(enumTLO.var_temporary_join_key_3).SetTemporary();
			GetAttrVarValue(enumTLO.var_temporary_join_key_4).SetTemporary();
			// The activation period is a 4-byte enum built with CreateEnumItems4. It defaults to
			// the ten-minute item, within the one-minute to ten-hour items, and is temporary like
			// the keys.
			AddVariable(enumTLO.var_temporary_join_activation_period, lHandling_status_1, new CAttrVarValueEnum4((uint)GetValue(enumTLO.en_temporary_join_activation_period_10m)), CreateEnumItems4(enumTLO.en_temporary_join_activation_period_1m, enumTLO.en_temporary_join_activation_period_10h));
			GetAttrVarValue(enumTLO.var_temporary_join_activation_period).SetTemporary();
			AddMethod(enumTLO.method_temporary_join_start, lMethodValidity_status_1);
			AddMethod(enumTLO.method_temporary_join_stop);
			// Command 187 lists fourteen accepted response codes, more than any other command
			// registered in this method.
			AddCmd(187, GetVarArr(enumTLO.var_temporary_join_key_1, enumTLO.var_temporary_join_key_2, enumTLO.var_temporary_join_key_3, enumTLO.var_temporary_join_key_4, enumTLO.var_temporary_join_activation_period), GetVarArr(enumTLO.var_temporary_join_key_1, enumTLO.var_temporary_join_key_2, enumTLO.var_temporary_join_key_3, enumTLO.var_temporary_join_key_4, enumTLO.var_temporary_join_activation_period), _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8SetNear, _crc9CommonJoinKeyNotAllowed, _crc14TemporaryJoinModeTerminated, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65KeyChange);

			// Progress counters for a join key change, which command 192 returns after its
			// response code. The response code is dynamic.
			AddVariable(enumTLO.var_key_change_progress_total, enRead, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_key_change_progress_processed, enRead, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_key_change_progress_changed, enRead, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_key_change_progress_failed, enRead, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_key_change_progress_response_code, enRead, new CAttrVarValueResponseCode(0));
			GetAttrVarValue(enumTLO.var_key_change_progress_response_code).SetDynamic();
			// Derived percentage computed by CAttrVarValueJoinPercentage from the total and
			// processed counts. It carries the percent unit and is valid only while the response
			// code is in the list {8}.
			AddVariable(new CAttrVarHandling(enRead), enumTLO.var_key_change_progress_percentage, 0, 0, 0, false, 0, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)),
				new CAttrVarValueJoinPercentage(GetVar(enumTLO.var_key_change_progress_total), GetVar(enumTLO.var_key_change_progress_processed)),
				null,
				new CAttrVarValidity(GetVar(enumTLO.var_key_change_progress_response_code), enumValueComparison.enInList, new long[] { 8 }), null
				);
			GetAttrVarValue(enumTLO.var_key_change_progress_percentage).SetTemporary();
			// Derived statistic built from the changed, failed and total counts, valid only while
			// the response code is in the list {0}. After a command 192 answer with code 8 the
			// percentage applies; with code 0 the statistic applies. Because the two lists share
			// no value, the two are never valid at the same time.
			AddVariable(new CAttrVarHandling(enRead), enumTLO.var_key_change_progress_statistic, 0, 0, 0, false, 0, null,
				new CAttrVarValueJoinStatistic(GetVar(enumTLO.var_key_change_progress_changed), GetVar(enumTLO.var_key_change_progress_failed), GetVar(enumTLO.var_key_change_progress_total)),
				null,
				new CAttrVarValidity(GetVar(enumTLO.var_key_change_progress_response_code), enumValueComparison.enInList, new long[] { 0 }), null
				);
			GetAttrVarValue(enumTLO.var_key_change_progress_statistic).SetTemporary();
			AddVariable(enumTLO.label_join_key_change_result_1);
			AddVariable(enumTLO.label_join_key_change_result_2);
			AddVariable(enumTLO.label_join_key_change_result_3);
			AddVariable(enumTLO.label_join_key_change_result_4);
			// Command 192 sends nothing. Besides _crc0Succ, it gives codes 8 and 9 a Success
			// action with empty text. Code 8 is the value the percentage's validity checks for.
			AddCmd(192, null, GetVarArr(enumTLO.var_key_change_progress_response_code, enumTLO.var_key_change_progress_total, enumTLO.var_key_change_progress_processed, enumTLO.var_key_change_progress_changed, enumTLO.var_key_change_progress_failed), _crc0Succ, new CResponseCode(8, CResponseCode.enResponseAction.Success, ""), new CResponseCode(9, CResponseCode.enResponseAction.Success, ""));

			// The module index is constant and serves as the request of commands 226 and 231.
			// Command 226 returns the software version, and command 231 returns the diagnostic
			// status and the highest-priority diagnosis number.
			AddVariable(enumTLO.var_module_index, enRead, new CAttrVarValueUInt1(0));
			GetAttrVarValue(enumTLO.var_module_index).Constant = true;
			AddVariable(enumTLO.var_software_version, enRead, new CAttrVarValueAsciiString(string.Empty, 16));
			AddVariable(enumTLO.var_timestamp_of_status, enRead, new CAttrVarValueTimeValue4(0u));
			GetAttrVarValue(enumTLO.var_timestamp_of_status).SetTemporary();
			// The six diagnostic status variables are registered by id only, without value
			// objects.
			AddVariable(enumTLO.var_diagnostic_status_StartUp);
			AddVariable(enumTLO.var_diagnostic_status_Good);
			AddVariable(enumTLO.var_diagnostic_status_OutOfSpecification);
			AddVariable(enumTLO.var_diagnostic_status_Maintenance);
			AddVariable(enumTLO.var_diagnostic_status_Service);
			AddVariable(enumTLO.var_diagnostic_status_Failure);
			// The diagnostic status enum takes the timestamp TLO as a second constructor argument,
			// looked up by the id's string name. var_timestamp_of_status must therefore be
			// registered first.
			AddVariable(enumTLO.var_diagnostic_status, enRead, new CAttrVarValueEnum1(0, GetTlo(enumTLO.var_timestamp_of_status.ToString())), CreateEnumItems(enumTLO.en_diagnostic_status_ok, enumTLO.en_diagnostic_status_failure));
			GetAttrVarValue(enumTLO.var_diagnostic_status).SetDynamic();
			AddVariable(enumTLO.var_present_highest_priority_diagnosis_number, enWrite, new CAttrVarValueUInt2(0));
			GetAttrVarValue(enumTLO.var_present_highest_priority_diagnosis_number).SetDynamic();
			// Uses the AND handling built near the top from the country code comparison. Commands
			// 512 and 513 read and write this value together with the country code.
			AddVariable(enumTLO.var_si_units_only, lVisiJPandCountryCodeHandling, new CAttrVarValueEnum1(0), new CAttrVarEnums(GetEnumItems(enumTLO.en_si_units_only_no_restrictions, enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only)));

			// Writable join keys with the same 1-to-8 range and temporary flag as the temporary
			// keys, but without the status-dependent handling. Command 164 sends and returns all
			// four.
			base.AddVariable(enumTLO.var_join_key_1, enWrite, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			base.AddVariable(enumTLO.var_join_key_2, enWrite, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			base.AddVariable(enumTLO.var_join_key_3, enWrite, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			base.AddVariable(enumTLO.var_join_key_4, enWrite, (CAttrVarUnit)null, new CAttrVarValueUInt4PasswordJoinKey(0u), new enumTLO[] { enumTLO.const_uint1_1, enumTLO.const_uint1_8 });
			GetAttrVarValue(enumTLO.var_join_key_1).SetTemporary();
			GetAttrVarValue(enumTLO.var_join_key_2).SetTemporary();
			GetAttrVarValue(enumTLO.var_join_key_3).SetTemporary();
			GetAttrVarValue(enumTLO.var_join_key_4).SetTemporary();
			AddMethod(enumTLO.method_join_network);
			AddMethod(enumTLO.method_activate_global_advertising);
			// The network tag is a 32-character ASCII string transferred by commands 775 and 776,
			// and the network id is transferred by 773 and 774. The global advertising timeout is
			// read-constant and carries the minute unit label. It defaults to 5, and command 152
			// sends and returns it.
			base.AddVariable(enumTLO.var_network_tag, enWrite, (CAttrVarUnit)null, new CAttrVarValueAsciiString(string.Empty, 32), new enumTLO[] { enumTLO.const_uint1_0, enumTLO.const_uint1_32 });
			AddVariable(enumTLO.var_network_id, enWrite, new CAttrVarValueUInt2(0));
			AddVariable(enumTLO.var_global_advertising_timeout, Types.eHandling.enReadConstant, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_min)), new CAttrVarValueUInt1(5), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_global_advertising_timeout).SetTemporary();
			AddVariable(enumTLO.var_utc_date, enRead, new CAttrVarValueDate((byte)(1),(byte)(1),(short)(2009)));
			AddVariable(enumTLO.var_utc_time, enRead, new CAttrVarValueTimeValue4(0u));
			// Radio power with items from en_radio_power_0db to en_radio_power_10db, default 0.
			// Command 797 writes it, and command 798 reads it.
			AddVariable(enumTLO.var_radio_power, enWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_radio_power_0db, enumTLO.en_radio_power_10db));
			// Response buffer for the first command 814 registration, whose request is four
			// const_uint1_0 bytes.
			AddVariable(enumTLO.var_cmd_814_reponse_data, enRead, new CAttrVarValueOctetString(new byte[0], 0));
			GetAttrVarValue(enumTLO.var_cmd_814_reponse_data).SetNonPersistent();
			// A 5-byte address that the first command 816 registration sends and returns after a
			// const_uint1_0 byte. Its flags are set on lValue before registration.
			lValue = new CAttrVarValueOctetString(new byte[5], 5);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_sub_device_delete_longaddress, lValue);

			// Channel blacklist fields. Command 817 reads the bit count and the current and
			// pending values; command 818 sends and returns the bit count and the pending value.
			// The local pending copy is in neither command.
			AddVariable(enumTLO.var_channel_blacklist_num_bits, enRead, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_channel_blacklist_current, enWrite, new CAttrVarValueUInt2(0));
			AddVariable(enumTLO.var_channel_blacklist_pending, enWrite, new CAttrVarValueUInt2(0));
			AddVariable(enumTLO.var_channel_blacklist_pending_local, enWrite, new CAttrVarValueUInt2(0));
			GetAttrVarValue(enumTLO.var_channel_blacklist_pending_local).SetLocal();
			AddMethod(enumTLO.method_write_channel_blacklist);
			// Label ids for three selection states and sixteen channels, 0 to 15, with no value
			// objects.
			AddVariable(enumTLO.label_channel_selection_status_okay);
			AddVariable(enumTLO.label_channel_selection_status_too_few);
			AddVariable(enumTLO.label_channel_selection_status_even);
			AddVariable(enumTLO.label_channel_selection_channel_0);
			AddVariable(enumTLO.label_channel_selection_channel_1);
			AddVariable(enumTLO.label_channel_selection_channel_2);
			AddVariable(enumTLO.label_channel_selection_channel_3);
			AddVariable(enumTLO.label_channel_selection_channel_4);
			AddVariable(enumTLO.label_channel_selection_channel_5);
			AddVariable(enumTLO.label_channel_selection_channel_6);
			AddVariable(enumTLO.label_channel_selection_channel_7);
			AddVariable(enumTLO.label_channel_selection_channel_8);
			AddVariable(enumTLO.label_channel_selection_channel_9);
			AddVariable(enumTLO.label_channel_selection_channel_10);
			AddVariable(enumTLO.label_channel_selection_channel_11);
			AddVariable(enumTLO.label_channel_selection_channel_12);
			AddVariable(enumTLO.label_channel_selection_channel_13);
			AddVariable(enumTLO.label_channel_selection_channel_14);
			AddVariable(enumTLO.label_channel_selection_channel_15);

			// The network access mode and its temporary companion have opposite validity on the
			// same operands: the first uses AndIsNull against 16, and the second uses
			// AndIsNotNull. This overload takes the value before the handling, the reverse of the
			// calls above. The temporary companion is read-only, and its enum range starts and
			// ends at the same item.
			AddVariable(enumTLO.var_network_access_mode, new CAttrVarValueEnum1NetworkAccessMode(0), lHandling_status_1, (CAttrVarUnit)null, new CAttrVarValidity(GetVar(enumTLO.var_device_specific_status_1), enumValueComparison.enAndIsNull, GetVar(enumTLO.const_uint1_16)), CreateEnumItems(enumTLO.en_network_access_mode_open, enumTLO.en_network_access_mode_whitelist), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_network_access_mode).SetDynamic();
			AddVariable(enumTLO.var_network_access_mode_temporary, new CAttrVarValueEnum1(0), new CAttrVarHandling(enRead), (CAttrVarUnit)null, new CAttrVarValidity(GetVar(enumTLO.var_device_specific_status_1), enumValueComparison.enAndIsNotNull, GetVar(enumTLO.const_uint1_16)), CreateEnumItems(enumTLO.en_network_access_mode_temporary, enumTLO.en_network_access_mode_temporary), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_network_access_mode_temporary).SetTemporary();

			// Temporary 5-byte long address. Command 840 sends it, then returns it followed by the
			// graph, frame, link, neighbour, latency, join count and recent join date and time
			// values registered below.
			lValue = new CAttrVarValueOctetString(new byte[5], 5);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_longaddress, lValue);
			// Burst message list request and response for command 835, both non-persistent.
			AddVariable(enumTLO.var_read_burst_message_list_request, new CAttrVarValueOctetString(new byte[5], 5));
			GetAttrVarValue(enumTLO.var_read_burst_message_list_request).SetNonPersistent();
			AddVariable(enumTLO.var_read_burst_message_list_response, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_read_burst_message_list_response).SetNonPersistent();
			// Zero-length text values that only get the temporary flag. None of them appears in a
			// command registered in this method.
			lValue = new CAttrVarValueAsciiString(string.Empty, 0);
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_burst_list, lValue);
			lValue = new CAttrVarValueAsciiString(string.Empty, 0);
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_kpi_list, lValue);
			lValue = new CAttrVarValueAsciiString(string.Empty, 0);
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_kpi_list_print, lValue);
			lValue = new CAttrVarValueAsciiString(string.Empty, 0);
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_Topology, lValue);
			// Per-device topology values. Each uses a fresh lValue made temporary and non-constant
			// before registration, and all of them are in command 840's response.
			lValue = new CAttrVarValueUInt2(0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_number_of_graphs, lValue);
			lValue = new CAttrVarValueUInt2(0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_number_of_frames, lValue);
			lValue = new CAttrVarValueUInt2(0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_number_of_links, lValue);
			lValue = new CAttrVarValueUInt1(0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_number_of_neighbours, lValue);
			lValue = new CAttrVarValueTimeValue4(0u);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_communication_latency, lValue);
			lValue = new CAttrVarValueUInt2(0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_number_of_joins, lValue);
			lValue = new CAttrVarValueDate((byte)(1),(byte)(1),(short)(2000));
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_recent_join_date, lValue);
			lValue = new CAttrVarValueTimeValue4(0u);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_recent_join_time, lValue);
			// Write-flush request and response for command 836, each 5 bytes and non-persistent.
			AddVariable(enumTLO.var_write_flush_device_request, enWrite, new CAttrVarValueOctetString(new byte[5], 5));
			GetAttrVarValue(enumTLO.var_write_flush_device_request).SetNonPersistent();
			AddVariable(enumTLO.var_write_flush_device_response, enRead, new CAttrVarValueOctetString(new byte[5], 5));
			GetAttrVarValue(enumTLO.var_write_flush_device_response).SetNonPersistent();
			// Buffers for commands 843 and 842. The 842 request object stays in lValue so that
			// AddRefreshRelation can link it to var_response842 after that variable is registered.
			// This is why the response is added first.
			AddVariable(enumTLO.Var_request843, enWrite, new CAttrVarValueOctetString(new byte[5], 5));
			AddVariable(enumTLO.Var_response843, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			lValue = new CAttrVarValueOctetString(new byte[6], 6);
			lValue.Constant = false;
			AddVariable(enumTLO.Var_request842, lValue);
			AddVariable(enumTLO.Var_response842, enWrite, new CAttrVarValueOctetString(new byte[6], 6));
			lValue.AddRefreshRelation(GetTlo(enumTLO.Var_response842).TloId);

			// Engineering mode is local and its storages are unsynchronized. Further down, the
			// offline topology, offline shadow list and one network access menu are valid only
			// while it equals en_engineering_mode_enabled.
			AddVariable(enumTLO.var_engineering_mode, enWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_engineering_mode_disabled, enumTLO.en_engineering_mode_enabled));
			GetAttrVarValue(enumTLO.var_engineering_mode).SetLocal();
			GetAttrVarValue(enumTLO.var_engineering_mode).UnsynchronizedStorages = true;
			// Firmware address text buffers of 32 characters, registered without handling,
			// followed by label ids.
			AddVariable(enumTLO.var_fw_addressdata, new CAttrVarValueAsciiString(string.Empty, 32));
			AddVariable(enumTLO.var_fw_addressdataupdate, new CAttrVarValueAsciiString(string.Empty, 32));
			AddVariable(enumTLO.var_fw_deviceaddressdata, new CAttrVarValueAsciiString(string.Empty, 32));
			AddVariable(enumTLO.var_fw_deviceaddressdataupdate, new CAttrVarValueAsciiString(string.Empty, 32));
			AddVariable(enumTLO.label_function_reset);
			AddVariable(enumTLO.label_function_self_test);
			AddVariable(enumTLO.label_function_set_dtm_addresses);
			AddVariable(enumTLO.label_function_set_device_addresses);
			AddVariable(enumTLO.label_function_shadow_list);
			AddVariable(enumTLO.label_function_enp);
			AddVariable(enumTLO.label_function_about);
			AddVariable(enumTLO.label_function_auto_refresh);
			
			// More label ids for warnings, errors, CSV headers, key figure headlines and firmware
			// messages. None of them takes a value object.
			AddVariable( enumTLO.label_warnings_same_value );
			AddVariable( enumTLO.label_error_double_entries);
			AddVariable( enumTLO.label_error_register_range);
			AddVariable(enumTLO.label_error_incomplete_mapping);
			AddVariable(enumTLO.label_csv_header);
			AddVariable(enumTLO.label_kpi_headline_time_of_joins);
			AddVariable(enumTLO.label_kpi_headline_neighbors);
			AddVariable(enumTLO.label_kpi_headline_rssi);
			AddVariable(enumTLO.label_fw_connect_to_device_failed);
			AddVariable(enumTLO.label_fw_invalid_transaction);
			AddVariable(enumTLO.label_fw_invalid_manufacturer );
			AddVariable(enumTLO.label_fw_invalid_device_type_id);
			AddVariable(enumTLO.label_fw_invalid_device_revision_id);
			AddVariable(enumTLO.label_fw_invalid_command_response_pre);
			AddVariable(enumTLO.label_fw_invalid_command_response_post);
			AddVariable(enumTLO.label_fw_connect_to_device_failed_reason);
			AddVariable(enumTLO.label_fw_communication_error_pre );
			AddVariable(enumTLO.label_fw_communication_error_post);
            AddVariable(enumTLO.label_fw_no_data_request);
            AddVariable(enumTLO.label_fw_no_data_response );
            AddVariable(enumTLO.label_fw_invalid_request_length);
            AddVariable(enumTLO.label_fw_invalid_response_length);
            AddVariable(enumTLO.label_fw_print_list_item_menu);
			AddVariable(enumTLO.label_fw_topology_coordinate_x);
            AddVariable( enumTLO.label_fw_topology_coordinate_y);
            AddVariable( enumTLO.label_fw_topology_coordinate_z);
            AddVariable(enumTLO.label_fw_topology_units_code);
            AddVariable(enumTLO.label_fw_topology_range );

			AddVariable(enumTLO.var_device_name, enRead, new CAttrVarValueAsciiString("WirelessHART Fieldgate / SWG70 EIP / V2.xx", 0));
			GetAttrVarValue(enumTLO.var_device_name).Constant = true;
			GetAttrVarValue(enumTLO.var_device_name).SetTemporary();
			AddVariable(enumTLO.var_device_description, enRead, new CAttrVarValueAsciiString("Wireless Gateway", 0));
			GetAttrVarValue(enumTLO.var_device_description).Constant = true;
			GetAttrVarValue(enumTLO.var_device_description).SetTemporary();
			// Status text and its timestamp start from the same three-character text in a
			// 16-character value. Both are read-only, constant and temporary.
			AddVariable(enumTLO.var_device_status, enRead, new CAttrVarValueAsciiString("-/-",16));
			GetAttrVarValue(enumTLO.var_device_status).Constant = true;
			GetAttrVarValue(enumTLO.var_device_status).SetTemporary();
			AddVariable(enumTLO.var_device_status_timestamp, enRead, new CAttrVarValueAsciiString("-/-",16));
			GetAttrVarValue(enumTLO.var_device_status_timestamp).Constant = true;
			GetAttrVarValue(enumTLO.var_device_status_timestamp).SetTemporary();
			// Integer values with fixed defaults. The user level and lock state start at 0 and are
			// temporary; the refresh time starts at 10 and is local; the two add-on values are
			// temporary.
			AddVariable(enumTLO.__DDC__FDTUserLevel, enWrite, new CAttrVarValueInt4(0));
			GetAttrVarValue(enumTLO.__DDC__FDTUserLevel).SetTemporary();
            AddVariable(enumTLO.__DDC__DATASETLOCKSTATE, enWrite, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC__DATASETLOCKSTATE).SetTemporary();
			AddVariable(enumTLO.__DDC__DYNAMIC_REFRESHTIME, enWrite, new CAttrVarValueInt4(10));
			GetAttrVarValue(enumTLO.__DDC__DYNAMIC_REFRESHTIME).SetLocal();
			AddVariable(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT, enWrite, new CAttrVarValueEnum1(0) );
			GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT).SetTemporary();
			AddVariable(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED, enWrite, new CAttrVarValueInt4(10));
			GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED).SetTemporary();

			// Local value with default 1.
			AddVariable(enumTLO.__DDC__DR_DEAD_RETRIES, enWrite, new CAttrVarValueUInt4(1));
			GetAttrVarValue(enumTLO.__DDC__DR_DEAD_RETRIES).SetLocal();

			// Addressing mode and active protocol default to the short-address and UDP-classic
			// enum values. Both are local with unsynchronized storages.
			AddVariable(enumTLO.var_addressing_mode, enWrite, new CAttrVarValueEnum1( (byte)GetValue(enumTLO.en_addressing_mode_short_address)), CreateEnumItems( enumTLO.en_addressing_mode_short_address, enumTLO.en_addressing_mode_long_address));			
			GetAttrVarValue(enumTLO.var_addressing_mode).SetLocal();
			GetAttrVarValue(enumTLO.var_addressing_mode).UnsynchronizedStorages = true;
			AddVariable(enumTLO.var_active_protocol_id, enWrite, new CAttrVarValueEnum1( (byte)GetValue(enumTLO.en_active_protocol_id_hart_udp_classic)), CreateEnumItems( enumTLO.en_active_protocol_id_hart_basic, enumTLO.en_active_protocol_id_hart_udp_classic));
			GetAttrVarValue(enumTLO.var_active_protocol_id).SetLocal();
			GetAttrVarValue(enumTLO.var_active_protocol_id).UnsynchronizedStorages = true;

			// The bus address defaults to 1, is non-constant and has unsynchronized storages. The
			// TCP/UDP address is a 40-character ASCII string. Port and mode (UDP or TCP, default
			// 0) are local and unsynchronized as well.
			AddVariable(enumTLO.__DDC__BUS_ADDRESS, enWrite, new CAttrVarValueUInt1( (byte)1));
			GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS).UnsynchronizedStorages = true;
			GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS).Constant = false;
			AddVariable(enumTLO.var_tcpudp_address, enWrite, new CAttrVarValueAsciiString("192.168.1.1", (int)(40)));
			GetAttrVarValue(enumTLO.var_tcpudp_address).SetLocal();
			GetAttrVarValue(enumTLO.var_tcpudp_address).UnsynchronizedStorages = true;

			AddVariable(enumTLO.var_tcpudp_port, enWrite, new CAttrVarValueUInt2( (ushort)(5094)));
			GetAttrVarValue(enumTLO.var_tcpudp_port).SetLocal();
			GetAttrVarValue(enumTLO.var_tcpudp_port).UnsynchronizedStorages = true;
			AddVariable(enumTLO.var_tcpudp_mode, enWrite, new CAttrVarValueEnum1((byte)0), CreateEnumItems(enumTLO.en_tcpudp_mode_udp, enumTLO.en_tcpudp_mode_tcp));
			GetAttrVarValue(enumTLO.var_tcpudp_mode).SetLocal();
			GetAttrVarValue(enumTLO.var_tcpudp_mode).UnsynchronizedStorages = true;

			// Menus list their items as enumTLO ids. Some name ids that are only added further
			// down in this method, for example menu_parameter_wireless_communication_setup in the
			// menu two lines below the next.
			AddMenu( enumTLO.menu_physical_location_hart, new enumTLO[]{ enumTLO.__DDC__BUS_ADDRESS, enumTLO.__DDC__TAG});
			
			AddMenu( enumTLO.menu_short_tag_hart, new enumTLO[]{ enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_country_code});
            AddMenu(enumTLO.menu_wireless_communication_setup_654, new enumTLO[] { enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_radio_power, enumTLO.var_bandwidth_profile_stored });
            AddMenu(enumTLO.menu_wireless_communication_509, new enumTLO[] { enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_radio_power, enumTLO.var_bandwidth_profile_active, enumTLO.var_bandwidth_profile_stored });
            AddMenu(enumTLO.menu_operating_modes_712, new enumTLO[] { enumTLO.var_special_operation_mode_0});
			AddMenu(enumTLO.menu_parameter_wireless_communication, new enumTLO[]{ enumTLO.menu_parameter_wireless_communication_setup});
			AddMenu(enumTLO.menu_hart_register_696, new enumTLO[] { enumTLO.var_hart_rs485_termination_setting, enumTLO.var_hart_rs485_termination, enumTLO.var_rs485_termination_dip});
			AddMenu(enumTLO.menu_ip_register_698, new enumTLO[] { enumTLO.var_ether_ip_address_mode, enumTLO.var_ether_ip_address, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2});
			AddMenu(enumTLO.menu_write_694, new enumTLO[] { enumTLO.var_ether_ip_address_mode, enumTLO.var_ether_ip_address, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2, enumTLO.var_mac_address, enumTLO.method_write_ethernet_variables});

			AddMenu(enumTLO.menu_parameter_wired_interfaces, new enumTLO[] { enumTLO.menu_parameter_wired_interfaces_serial, enumTLO.menu_parameter_wired_interfaces_ethernet});
			AddMenu(enumTLO.menu_parameter_wired_interfaces_online, new enumTLO[] { enumTLO.menu_parameter_wired_interfaces_serial, enumTLO.menu_parameter_wired_interfaces_ethernet_online});

			// HART protocol menu. It mixes the two headline fields, the setting, software and
			// dip-switch variants of polling address and baud rate, and the UDP port.
			AddMenu(enumTLO.menu_parameter_wired_protocols_hart, new enumTLO[] { enumTLO.menu_field_control_headline_hart_serial, enumTLO.var_hart_polling_address_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_polling_address_dip, enumTLO.var_hart_baudrate_setting, enumTLO.var_hart_baudrate, enumTLO.var_hart_baudrate_dip, enumTLO.menu_field_control_headline_hart_ethernet, enumTLO.var_hart_udp_port });
            // GetAttr(2) is cast with as to the menu's item attribute. If it were another type,
            // the result would be null and the next call would throw NullReferenceException. The
            // call qualifies var_hart_polling_address as read-only among this menu's items.
            lMenuItems = GetTlo(enumTLO.menu_parameter_wired_protocols_hart).GetAttr(2) as CAttrMenuItems;
            lMenuItems.SetMenuItemHandling(this.GetTLOId(enumTLO.var_hart_polling_address.ToString()), Types.eMenuItemQualifier.enReadOnly);

            AddMenu(enumTLO.menu_ethernet_serial_register, new enumTLO[] { enumTLO.var_hart_polling_address_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_polling_address_dip, enumTLO.var_hart_baudrate_setting, enumTLO.var_hart_baudrate, enumTLO.var_hart_baudrate_dip, enumTLO.var_hart_udp_port });
			AddMenu(enumTLO.menu_field_control_headline_hart_ethernet_854, new enumTLO[] { enumTLO.menu_field_control_headline_hart_ethernet, enumTLO.var_ams_tcp_port});
			AddMenu(enumTLO.menu_target_server_855, new enumTLO[] { enumTLO.var_ams_tcp_port});
			// Pairs of print and non-print menus. The print versions swap in _print sub-menus and
			// leave out some entries.
			AddMenu(enumTLO.menu_device_interface_modes_hart_ams, new enumTLO[] { enumTLO.menu_parameter_wired_protocols_hart, enumTLO.menu_parameter_wired_protocols_ams});
			AddMenu(enumTLO.menu_device_interface_modes_hart_ams_print, new enumTLO[] { enumTLO.menu_parameter_wired_protocols_hart_print, enumTLO.menu_parameter_wired_protocols_ams_print});
			AddMenu(enumTLO.menu_wired_interface_381, new enumTLO[] { enumTLO.menu_parameter_wired_interfaces, enumTLO.menu_parameter_wired_protocols});
			AddMenu(enumTLO.menu_wired_interface_print_382, new enumTLO[] { enumTLO.menu_parameter_wired_interfaces, enumTLO.menu_parameter_wired_protocols_print });

			
			// The offline topology view is a field-control menu wrapped in
			// menu_diag_customTopologie_offline_921. That menu carries a CAttrMenuValidity
			// requiring engineering mode to equal the enabled enum value.
			AddMenu(enumTLO.menu_field_control_customTopologie_offline, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_offline)));
			AddMenu(enumTLO.menu_diag_customTopologie_offline_921, new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode), enumValueComparison.enEqual, GetVar(enumTLO.en_engineering_mode_enabled)), new enumTLO[] { enumTLO.menu_field_control_customTopologie_offline });

			AddVariable(enumTLO.label_button_topology_select_map);
			AddVariable(enumTLO.label_button_topology_recalc_view);
			AddVariable(enumTLO.label_button_topology_store_to_device);
			AddVariable(enumTLO.label_button_topology_load_from_device);
			AddVariable(enumTLO.label_button_topology_generate_from_backup_list);
			AddVariable(enumTLO.label_button_topology_csv_import);
			AddVariable(enumTLO.label_button_topology_csv_export);
			AddVariable(enumTLO.label_csv_header_topology);
			AddVariable(enumTLO.label_file_read_error);
			
			AddMenu(enumTLO.menu_field_control_shadowlist_offline, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_shadowlist)));
            AddMenu(enumTLO.menu_diag_shadowlist_offline_1329, new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode), enumValueComparison.enEqual, GetVar(enumTLO.en_engineering_mode_enabled)), new enumTLO[] { enumTLO.menu_field_control_shadowlist_offline });
            AddMenu(enumTLO.menu_parameter_wireless_communication_965, new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode), enumValueComparison.enEqual, GetVar(enumTLO.en_engineering_mode_enabled)), new enumTLO[] { enumTLO.var_network_access_mode });

			// Whitelist field control, placed as the last item of menu_150_1259 after the access
			// mode, whitelist transfer and temporary join controls whose status-dependent
			// conditions were set up above.
			AddMenu(enumTLO.menu_field_control_white_list, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_white_list)));

            AddMenu(enumTLO.menu_150_1259, new enumTLO[] { enumTLO.var_network_access_mode, enumTLO.var_network_access_mode_temporary, enumTLO.method_transfer_to_whitelist, enumTLO.var_temporary_join_key_1, enumTLO.var_temporary_join_key_2, enumTLO.var_temporary_join_key_3, enumTLO.var_temporary_join_key_4, enumTLO.var_temporary_join_activation_period, enumTLO.method_temporary_join_start, enumTLO.method_temporary_join_stop, enumTLO.menu_field_control_white_list });

            AddMenu(enumTLO.menu_shadowlist_offline_1030, new enumTLO[] { enumTLO.var_engineering_mode, enumTLO.menu_reset_operating_modes, enumTLO.root_menu_shadowlist_offline, enumTLO.menu_parameter_engineering_Topology_offline });

			// menu_root_33 ends with the offline engineering menu; its print version menu_root_33p
			// has three entries. menu_parameter_identification lists the same six tag and identity
			// fields as menu_short_tag_hart.
			AddMenu(enumTLO.menu_root_33, new enumTLO[] { enumTLO.menu_parameter_identification , enumTLO.menu_parameter_wireless_communication , enumTLO.menu_parameter_wired_communication , enumTLO.menu_parameter_engineering_offline } );
			AddMenu(enumTLO.menu_root_33p, new enumTLO[] { enumTLO.menu_parameter_identification , enumTLO.menu_parameter_wireless_communication , enumTLO.menu_parameter_wired_communication_print } );
			AddMenu(enumTLO.menu_parameter_identification, new enumTLO[] { enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_country_code });

			// Sub-device methods and zero-length text buffers. The buffers are temporary and
			// explicitly non-constant.
			AddMethod(enumTLO.method_delete_sub_device);
			AddMethod(enumTLO.method_refresh_scan_list);
			AddMethod(enumTLO.method_read_instrument_list_upload);
			AddMethod(enumTLO.method_read_topology_upload);
			AddVariable(enumTLO.var_sub_device_read_device_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_device_read_device_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_device_read_device_data).Constant = false;
			AddVariable(enumTLO.label_age_error_threshold);
			AddVariable(enumTLO.label_age_warning_threshold);
			AddVariable(enumTLO.label_white_list_column_manufacturer);
			AddVariable(enumTLO.label_white_list_column_unique_id);
			AddVariable(enumTLO.label_white_list_column_delete);
			AddVariable(enumTLO.label_white_list_column_whitelisted);
			AddVariable(enumTLO.var_sub_device_status_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_device_status_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_device_status_data).Constant = false;
			AddVariable(enumTLO.var_sub_device_status, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_device_status).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_device_status).Constant = false;
			AddVariable(enumTLO.var_sub_device_read_live_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_device_read_live_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_device_read_live_data).Constant = false;
			AddVariable(enumTLO.var_sub_device_read_scan_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).Constant = false;
			AddVariable(enumTLO.var_read_device_variables, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_read_device_variables).SetTemporary();
			GetAttrVarValue(enumTLO.var_read_device_variables).Constant = false;
			// The topology image is single-storage and local. const_device_id_null is a constant
			// 37-byte buffer that comes first in the request and response of the image variants of
			// commands 176 and 177.
			AddVariable(enumTLO.var_topology_image, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_topology_image).SingleStorage = true;
			GetAttrVarValue(enumTLO.var_topology_image).SetLocal();
			AddVariable(enumTLO.const_device_id_null, enRead, new CAttrVarValueOctetString(new byte[37], 37));
			GetAttrVarValue(enumTLO.const_device_id_null).Constant = true;
			AddVariable(enumTLO.var_topology_image_units_code, enRead, new CAttrVarValueUInt1(0));
			// The image origin coordinates carry the metre unit label. The resolution uses the
			// pixel scale label, starts at 1, and is bounded by the two real constants from the
			// top of the method.
			AddVariable(enumTLO.var_topology_image_origin_horicontal, enWrite, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_m)), new CAttrVarValueReal4(0f), new enumTLO[0]);
			AddVariable(enumTLO.var_topology_image_origin_vertical, enWrite, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_m)), new CAttrVarValueReal4(0f), new enumTLO[0]);
			AddVariable(enumTLO.var_topology_image_origin_z, enWrite, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_m)), new CAttrVarValueReal4(0f), new enumTLO[0]);
			AddVariable(enumTLO.var_topology_image_resolution, enWrite, new CAttrVarUnit(GetLabel(enumTLO.label_topology_pixel_scale_unit)), new CAttrVarValueReal4(1f), new enumTLO[] { enumTLO.const_topology_image_resolution_low, enumTLO.const_topology_image_resolution_high });
			// Path types shown defaults to the all enum value and is local.
			AddVariable(enumTLO.var_topology_path_types_shown, enWrite, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_topology_path_types_shown_all)), CreateEnumItems(enumTLO.en_topology_path_types_shown_all, enumTLO.en_topology_path_types_shown_none));
			GetAttrVarValue(enumTLO.var_topology_path_types_shown).SetLocal();
			AddMenu(enumTLO.menu_topology_image, new enumTLO[] { enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_resolution, enumTLO.var_topology_path_types_shown });
			// The diagnosis copy of the image menu is added read-only. Its path types entry is
			// then made read-write again through the same GetAttr(2) pattern used for the HART
			// menu.
			AddMenuRO(enumTLO.menu_topology_image_diagnosis, new enumTLO[] { enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_resolution, enumTLO.var_topology_path_types_shown });
			lMenuItems = GetTlo(enumTLO.menu_topology_image_diagnosis).GetAttr(2) as CAttrMenuItems;
			lMenuItems.SetMenuItemHandling(this.GetTLOId(enumTLO.var_topology_path_types_shown.ToString()), Types.eMenuItemQualifier.enReadWrite);
			AddVariable(enumTLO.label_topology_image_too_large);
			AddVariable(enumTLO.label_topology_zoom_control);
			AddVariable(enumTLO.label_topology_origin_unit);
			AddVariable(enumTLO.label_topology_pixel_scale_unit);
			AddVariable(enumTLO.label_topology_scale_unit_tiny);
			AddVariable(enumTLO.label_topology_scale_unit_middle);
			AddVariable(enumTLO.label_topology_scale_unit_large);
			// List, download and device variable methods, registered by id only.
			AddMethod(enumTLO.method_read_white_list);
			AddMethod(enumTLO.method_delete_from_white_list);
			AddMethod(enumTLO.method_read_kpi_list);
			AddMethod(enumTLO.method_write_shadow_list);
			AddMethod(enumTLO.method_write_shadow_list_download);
			AddMethod(enumTLO.method_write_coordinate_download);
			AddMethod(enumTLO.method_read_burst_list);
			AddMethod(enumTLO.method_write_burst_list);
			AddMethod(enumTLO.method_read_device_variables);

			AddMenu(enumTLO.menu_field_control_channelblacklist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_channelblacklist)));
			// Wireless setup menu, already named as an item earlier. It holds the network fields,
			// the join keys and join method, both key change progress values, the clock values,
			// both access mode variables, the radio and bandwidth settings, global advertising and
			// the channel blacklist field control.
			AddMenu(enumTLO.menu_parameter_wireless_communication_setup, new enumTLO[] { enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_join_key_1, enumTLO.var_join_key_2, enumTLO.var_join_key_3, enumTLO.var_join_key_4, enumTLO.method_join_network, enumTLO.var_key_change_progress_percentage, enumTLO.var_key_change_progress_statistic, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_network_access_mode_temporary, enumTLO.var_radio_power, enumTLO.var_bandwidth_profile_active, enumTLO.var_bandwidth_profile_stored, enumTLO.var_global_advertising_timeout, enumTLO.method_activate_global_advertising, enumTLO.menu_field_control_channelblacklist });
			AddMenu(enumTLO.menu_field_control_custominstrumentlist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_custominstrumentlist)));
			AddMenu(enumTLO.menu_parameter_wireless_communication_instrumentlist, new enumTLO[] { enumTLO.menu_field_control_custominstrumentlist });
			AddMenu(enumTLO.menu_field_control_custommeasurentlist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_custommeasurentlist)));
			AddMenu(enumTLO.menu_parameter_wireless_communication_measurementlist, new enumTLO[] { enumTLO.menu_field_control_custommeasurentlist });
			AddMenu(enumTLO.menu_wireless_communication_system_capabilities, new enumTLO[] { enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected });
			AddMenu(enumTLO.menu_field_control_customburstlist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customburstlist)));
			AddMenu(enumTLO.menu_parameter_wireless_communication_burstlist, new enumTLO[] { enumTLO.menu_field_control_customburstlist });
			AddMenu(enumTLO.menu_field_control_customTopologie_refresh, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_refresh)));
			AddMenu(enumTLO.menu_field_control_customTopologie_online, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_online)));
			AddMenu(enumTLO.menu_parameter_engineering_Topology_online, new enumTLO[] { enumTLO.menu_field_control_customTopologie_online });
			AddMenu(enumTLO.menu_parameter_wireless_communication_online, new enumTLO[] { enumTLO.menu_parameter_wireless_communication_setup_online, enumTLO.menu_operating_modes });
			AddMenu(enumTLO.menu_parameter_wireless_communication_online_print, new enumTLO[] { enumTLO.menu_parameter_wireless_communication_setup_online_print, enumTLO.menu_operating_modes_print });
			AddMenu(enumTLO.menu_parameter_wired_protocols_online, new enumTLO[] { enumTLO.menu_parameter_wired_protocols_hart, enumTLO.menu_parameter_wired_protocols_ams });
			AddMenu(enumTLO.menu_parameter_wired_communication_online, new enumTLO[] { enumTLO.menu_parameter_wired_interfaces_online, enumTLO.menu_parameter_wired_protocols_online });
			AddMenu(enumTLO.menu_field_control_shadowlist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_shadowlist)));
			AddMenu(enumTLO.root_menu_shadowlist, new enumTLO[] { enumTLO.menu_field_control_shadowlist });
			AddMenu(enumTLO.menu_parameter_engineering_online, new enumTLO[] { enumTLO.menu_reset_operating_modes, enumTLO.root_menu_shadowlist, enumTLO.menu_parameter_security, enumTLO.menu_parameter_engineering_Topology_online });

			// Online root menus. menu_cin_121 has the same four-part layout as menu_root_33 but
			// uses the online sub-menus.
			AddMenu(enumTLO.menu_cin_121, new enumTLO[] { enumTLO.menu_parameter_identification_online , enumTLO.menu_parameter_wireless_communication_online , enumTLO.menu_parameter_wired_communication_online , enumTLO.menu_parameter_engineering_online } );
			AddMenu(enumTLO.menu_cin_121p, new enumTLO[] { enumTLO.menu_parameter_identification_online , enumTLO.menu_parameter_wireless_communication_online_print , enumTLO.menu_parameter_wired_communication_print } );
			AddMethod(enumTLO.method_read_device_statistics);

	
			// Read-only identity overview, then five 16-character read-only text fields that form
			// menu_overview_931.
			AddMenuRO(enumTLO.menu_overview_skeleton_931, new enumTLO[] { enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_hart_protocol_major_revision, enumTLO.var_device_revision_level, enumTLO.var_software_revision_level, enumTLO.var_software_version, enumTLO.var_country_code, enumTLO.var_assembly_number});
			AddVariable(enumTLO.var_uptime, enRead, new CAttrVarValueAsciiString(string.Empty, 16));
			AddVariable(enumTLO.var_num_live_motes, enRead, new CAttrVarValueAsciiString(string.Empty, 16));
			AddVariable(enumTLO.var_num_unreachable_motes, enRead, new CAttrVarValueAsciiString(string.Empty, 16));
			AddVariable(enumTLO.var_num_allarms, enRead, new CAttrVarValueAsciiString(string.Empty, 16));
			AddVariable(enumTLO.var_network_statistic, enRead, new CAttrVarValueAsciiString(string.Empty, 16));
            AddMenu(enumTLO.menu_overview_931, new enumTLO[] { enumTLO.var_uptime, enumTLO.var_num_live_motes, enumTLO.var_num_unreachable_motes, enumTLO.var_num_allarms, enumTLO.var_network_statistic});

			AddMenu(enumTLO.menu_field_control_customKPIs, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customKPIs)));

			AddMenu(enumTLO.menu_parameter_wireless_communication_overview, new enumTLO[] { enumTLO.menu_field_control_customKPIs});
			// The system capabilities overview places the two headline fields between the
			// capability and statistics variables. The print version lists the same variables
			// without the headlines.
			AddMenu(enumTLO.menu_overview_system_capabilities_907, new enumTLO[] { enumTLO.menu_field_control_headline_overvirew_system_capabilities, enumTLO.var_max_io_cards , enumTLO.var_max_channels_per_io_card , enumTLO.var_max_channels_per_channel , enumTLO.var_number_devices_detected, enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics, enumTLO.Var_reliability , enumTLO.Var_stability , enumTLO.Var_latency , enumTLO.Var_lost_upstream_packets} );

			AddMenu(enumTLO.menu_wireless_communication_overview_print_502, new enumTLO[] { enumTLO.var_max_io_cards , enumTLO.var_max_channels_per_io_card , enumTLO.var_max_channels_per_channel , enumTLO.var_number_devices_detected , enumTLO.Var_reliability , enumTLO.Var_stability , enumTLO.Var_latency , enumTLO.Var_lost_upstream_packets } );

			AddMenu(enumTLO.menu_parameter_wireless_communication_overview_topologie_refresh, new enumTLO[] { enumTLO.menu_field_control_customTopologie_refresh});
            AddMenu(enumTLO.menu_parameter_wireless_communication_overview_online_print, new enumTLO[] { enumTLO.menu_parameter_wireless_communication_overview_print});
            AddMenu(enumTLO.menu_parameter_wireless_communication_overview_online, new enumTLO[] { enumTLO.menu_parameter_wireless_communication_overview, enumTLO.menu_parameter_wireless_communication_kpilist, enumTLO.menu_parameter_wireless_communication_burstlist, enumTLO.menu_parameter_wireless_communication_topologie_refresh});
			
			// menu_overview123 shows the four counters from command 94. The read-only print menu
			// after it lists the six device-specific status bytes.
			AddMenu(enumTLO.menu_overview123, new enumTLO[] { enumTLO.var_messages_received_through_host, enumTLO.var_messages_returned_to_host, enumTLO.var_number_of_requests_forwarded_to_io_system, enumTLO.var_number_of_responses_returned_from_io_system} );

			AddMenuRO(enumTLO.menu_wired_communication_overview_print_868, new enumTLO[] {enumTLO.var_device_specific_status_0 , enumTLO.var_device_specific_status_1 , enumTLO.var_device_specific_status_2 , enumTLO.var_device_specific_status_3 , enumTLO.var_device_specific_status_4 , enumTLO.var_device_specific_status_5} );
			AddMenu(enumTLO.menu_parameter_wired_communication_overview, new enumTLO[] { enumTLO.menu_diag_wired_communication_overview, enumTLO.menu_diag_wired_communication_hart});
			AddMenu(enumTLO.menu_diagnosis, new enumTLO[] { enumTLO.menu_diag_identification, enumTLO.menu_diag_wireless_communication, enumTLO.menu_diag_wired_communication } );
			AddMenu(enumTLO.menu_diag_identification_print, new enumTLO[] { enumTLO.menu_diag_identification, enumTLO.menu_diag_wireless_communication_print, enumTLO.menu_diag_wired_communication } );
		
			// var_reset_action is sent and returned by command 141. The four reset and rebuild
			// methods share menu_diag_1179.
			AddVariable(enumTLO.var_reset_action, new CAttrVarValueUInt1(0));
			AddMethod(enumTLO.method_reset);
			AddMethod(enumTLO.method_reset_instrumentlist);
			AddMethod(enumTLO.method_reform_network);
			AddMethod(enumTLO.method_reset_diagnostic_bits);
			AddMenu(enumTLO.menu_diag_1179, new enumTLO[] { enumTLO.method_reset, enumTLO.method_reset_instrumentlist, enumTLO.method_reform_network, enumTLO.method_reset_diagnostic_bits } );

			AddMethod(enumTLO.method_perform_self_test);
			AddMenu(enumTLO.menu_diag_1185, new enumTLO[] { enumTLO.method_perform_self_test } );
			
			// Auto-refresh settings are single-storage and local. The flags list starts and ends
			// at en_auto_refresh_enable. The cycle time defaults to enum value 3, within
			// en_auto_refresh_30sec to en_auto_refresh_10min.
			AddVariable(enumTLO.var_auto_refresh_flags, enWrite, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_auto_refresh_enable, enumTLO.en_auto_refresh_enable));
			GetAttrVarValue(enumTLO.var_auto_refresh_flags).SingleStorage = true;
			GetAttrVarValue(enumTLO.var_auto_refresh_flags).SetLocal();

			AddVariable(enumTLO.var_auto_refresh_cycle_time, enWrite, new CAttrVarValueEnum1((byte)3), CreateEnumItems(enumTLO.en_auto_refresh_30sec, enumTLO.en_auto_refresh_10min));
			GetAttrVarValue(enumTLO.var_auto_refresh_cycle_time).SingleStorage = true;
			GetAttrVarValue(enumTLO.var_auto_refresh_cycle_time).SetLocal();

			AddMenu(enumTLO.menu_267, new enumTLO[] { enumTLO.var_auto_refresh_flags, enumTLO.var_auto_refresh_cycle_time} );

			// DTM address dialog: temporary text buffers, a download button, labels, and a
			// field-control menu wrapped in its own menu. The device address dialog below follows
			// the same pattern.
			AddVariable(enumTLO.var_sub_dtm_read_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).Constant = false;
			AddVariable(enumTLO.var_sub_dtm_write_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).Constant = false;
			AddVariable(enumTLO.button_dtmaddress_download);
			AddVariable(enumTLO.label_dtmaddress_dtmname);
			AddVariable(enumTLO.label_dtmaddress_longtag);
			
			AddMenu(enumTLO.menu_field_control_dtmaddress, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_dtmaddress)));
			AddMenu(enumTLO.menu_dtmadress_984, new enumTLO[] { enumTLO.menu_field_control_dtmaddress});
			
			AddVariable(enumTLO.var_sub_device_write_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_sub_device_write_address_data).SetTemporary();
			GetAttrVarValue(enumTLO.var_sub_device_write_address_data).Constant = false;
			AddVariable(enumTLO.button_deviceaddress_download);
			AddVariable(enumTLO.label_deviceaddress_devicename);
			AddVariable(enumTLO.label_deviceaddress_longtag);
			AddVariable(enumTLO.label_deviceaddress_manufacturer);
			
			AddMenu(enumTLO.menu_field_control_deviceaddress, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_deviceaddress)));
			AddMenu(enumTLO.menu_deviceadress_993, new enumTLO[] { enumTLO.menu_field_control_deviceaddress});
			
			// menu_short_tag collects ids from many of the groups above and mixes method ids with
			// variables. The FDT variant adds the clock, Ethernet, capability and identity fields,
			// along with the list upload and read methods.
			AddMenu(enumTLO.menu_short_tag, new enumTLO[] { enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_country_code,
										   enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_network_access_mode, enumTLO.var_radio_power, enumTLO.var_bandwidth_profile_stored,
								 enumTLO.var_hart_rs485_termination,  enumTLO.var_hart_dipswitch_setting,
                                 enumTLO.var_ams_tcp_port, enumTLO.method_write_ethernet_variables_quiet,
										enumTLO.var_hart_active_setting, enumTLO.var_hart_baudrate,
										enumTLO.var_hart_udp_port,
                                 enumTLO.var_special_operation_mode_0, enumTLO.var_special_operation_mode_1,
                                 enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical,
                                 enumTLO.method_write_shadow_list_download, enumTLO.method_write_coordinate_download
			} );
			AddMenu(enumTLO.menu_short_tag_fdt, new enumTLO[] { 
				enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_country_code,
				enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_radio_power, enumTLO.var_bandwidth_profile_stored,
				enumTLO.var_hart_rs485_termination_setting, enumTLO.var_rs485_termination_dip, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_rs485_termination, enumTLO.var_ams_tcp_port,
				enumTLO.var_ether_ip_address_mode, enumTLO.var_ether_ip_address, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2,
				enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_polling_address_dip, enumTLO.var_hart_baudrate_setting, enumTLO.var_hart_baudrate, enumTLO.var_hart_baudrate_dip, enumTLO.var_hart_udp_port,
				enumTLO.var_special_operation_mode_0, enumTLO.var_special_operation_mode_1,
				enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected,
				enumTLO.var_assembly_number, enumTLO.var_software_version, enumTLO.var_hart_protocol_major_revision, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical,
				enumTLO.method_read_instrument_list_upload, enumTLO.method_read_topology_upload, enumTLO.method_read_white_list, enumTLO.method_read_kpi_list 
			} );
			// Column headers, button captions and messages, registered as label ids only.
			AddVariable(enumTLO.label_pv_age);
			AddVariable(enumTLO.label_index);
			AddVariable(enumTLO.label_iocard);
			AddVariable(enumTLO.label_channel);
			AddVariable(enumTLO.label_device);
			AddVariable(enumTLO.label_longtag);
			AddVariable(enumTLO.label_register);
			AddVariable(enumTLO.label_endregister);
			AddVariable(enumTLO.label_info_code);
			AddVariable(enumTLO.label_mapping_code);
			AddVariable(enumTLO.label_value);
			AddVariable(enumTLO.label_swapoption);
			AddVariable(enumTLO.label_info_error); 
			AddVariable(enumTLO.label_register_error);
			AddVariable(enumTLO.label_offset);
			AddVariable(enumTLO.label_start);
			AddVariable(enumTLO.label_order);
			AddVariable(enumTLO.label_flag);
			AddVariable(enumTLO.label_delete_complete_list);
			AddVariable(enumTLO.label_btn_generate);
			AddVariable(enumTLO.label_btn_generate_default);
			AddVariable(enumTLO.label_manufacturer);
			AddVariable(enumTLO.label_deviceid);
			AddVariable(enumTLO.label_devicetypeid);
			AddVariable(enumTLO.label_uniqueid);
			AddVariable(enumTLO.label_subdeviceindex);
			AddVariable(enumTLO.label_subdevicecommunicationstate);
			AddVariable(enumTLO.label_cmdrevision);
			AddVariable(enumTLO.label_status);
			AddVariable(enumTLO.label_devicestatus);
			AddVariable(enumTLO.label_delete);
			AddVariable(enumTLO.label_headline_description);
			AddVariable(enumTLO.label_operating_modes_column_routing_device);
			AddVariable(enumTLO.label_operating_modes_column_fast_pipe);
			AddVariable(enumTLO.label_operating_modes_column_flash_device);
			AddVariable(enumTLO.label_operating_modes_column_enforce_identification);
			AddVariable(enumTLO.label_unit_code_db);
			AddVariable(enumTLO.label_unit_code_ms);
			AddVariable(enumTLO.label_unit_code_valvabex_ah);
			AddVariable(enumTLO.label_unit_code_valvabex_db);
			AddVariable(enumTLO.label_button_refresh);
			AddVariable(enumTLO.label_button_apply);
			AddVariable(enumTLO.label_button_export);
			AddVariable(enumTLO.label_button_import);
			AddVariable(enumTLO.label_lock_message); 
			AddVariable(enumTLO.label_communication_status_communication_failure);
			AddVariable(enumTLO.label_communication_status_mote_operational);
			AddVariable(enumTLO.label_communication_status_duplicated_wired_device);
			AddVariable(enumTLO.label_communication_status_duplicated_longtag);
			AddVariable(enumTLO.label_communication_status_indetification_ongoing);
			AddVariable(enumTLO.label_communication_status_join_key_change_pending);
			AddVariable(enumTLO.label_no_communication_tooltip);
			AddVariable(enumTLO.label_button_delete);
			AddVariable(enumTLO.label_checkbox_treemode); 
			
		
			// Observer values of list types, all temporary and non-constant. Only the instrument
			// list observer uses enReadObserved handling with the ready-to-datareceive items.
			AddVariable( enumTLO.var_Observer_Status_IL, Types.eHandling.enReadObserved, new CAttrVarValueInstrumentList(), CreateEnumItems( enumTLO.en_Observer_Status_IL_ready, enumTLO.en_Observer_Status_IL_datareceive));
			GetAttrVarValue(enumTLO.var_Observer_Status_IL).SetTemporary();
			GetAttrVarValue(enumTLO.var_Observer_Status_IL).Constant = false;
			AddVariable( enumTLO.var_operating_modes_control, new CAttrVarValueDeviceStatus());
			GetAttrVarValue(enumTLO.var_operating_modes_control).SetTemporary();
			GetAttrVarValue(enumTLO.var_operating_modes_control).Constant = false;
			AddVariable( enumTLO.var_operating_modes_status, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_operating_modes_status).SetTemporary();
			GetAttrVarValue(enumTLO.var_operating_modes_status).Constant = false;
			AddVariable( enumTLO.var_Observer_Status_Measurement, new CAttrVarValueMeasurementList());
			GetAttrVarValue(enumTLO.var_Observer_Status_Measurement).SetTemporary();
			GetAttrVarValue(enumTLO.var_Observer_Status_Measurement).Constant = false;
			AddVariable( enumTLO.var_Observer_Status_BurstList, new CAttrVarValueBurstList());
			GetAttrVarValue(enumTLO.var_Observer_Status_BurstList).SetTemporary();
			GetAttrVarValue(enumTLO.var_Observer_Status_BurstList).Constant = false;
			AddVariable( enumTLO.var_Observer_Status_Topology, new CAttrVarValueTopologie());
			GetAttrVarValue(enumTLO.var_Observer_Status_Topology).SetTemporary();
			GetAttrVarValue(enumTLO.var_Observer_Status_Topology).Constant = false;
			AddVariable( enumTLO.var_Observer_Status_KpiList, new CAttrVarValueKpiList());
			GetAttrVarValue(enumTLO.var_Observer_Status_KpiList).SetTemporary();
			GetAttrVarValue(enumTLO.var_Observer_Status_KpiList).Constant = false;


			// Values for the first command 144 registration. The request sends var_device_index,
			// and the response returns it with a status byte, the analogue value, and four
			// unit-and-value pairs.
			AddVariable(enumTLO.var_device_iocard, new CAttrVarValueUInt1(0));
			GetAttrVarValue(enumTLO.var_device_iocard).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_iocard).Constant = false;
			AddVariable( enumTLO.var_device_longaddress_hex, new CAttrVarValueAsciiString("", 0));
			GetAttrVarValue(enumTLO.var_device_longaddress_hex).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_longaddress_hex).Constant = false;
			AddVariable(enumTLO.var_device_status_cmd144, new CAttrVarValueUInt1(0));
			GetAttrVarValue(enumTLO.var_device_status_cmd144).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_status_cmd144).Constant = false;
			lValue = new CAttrVarValueUInt2((ushort)0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable( enumTLO.var_device_index, lValue);
			// Buffers for the array variants of commands 144, 186, 814, 816, 188 and 189. Requests
			// are sized per command (a 2-byte index, then 5, 4, 6, 41 and 37 bytes), responses
			// start with length 0, and all are non-persistent.
			AddVariable( enumTLO.var_device_index_cmd_144_array, enWrite, new CAttrVarValueUInt2(0));
			GetAttrVarValue( enumTLO.var_device_index_cmd_144_array).SetNonPersistent();
			AddVariable( enumTLO.var_device_variables_cmd_144_array, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue( enumTLO.var_device_variables_cmd_144_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_long_address_cmd_186_array, enWrite, new CAttrVarValueOctetString(new byte[5], 5));
			GetAttrVarValue( enumTLO.var_device_long_address_cmd_186_array).SetNonPersistent();
			AddVariable( enumTLO.var_device_variables_cmd_186_array, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue( enumTLO.var_device_variables_cmd_186_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_189_request_data_array, enWrite, new CAttrVarValueOctetString(new byte[37], 37));
			GetAttrVarValue( enumTLO.var_device_cmd_189_request_data_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_189_response_data_array, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_device_cmd_189_response_data_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_814_request_data_array, enWrite, new CAttrVarValueOctetString(new byte[4], 4));
			GetAttrVarValue( enumTLO.var_device_cmd_814_request_data_array).SetNonPersistent();
			AddVariable( enumTLO.var_device_cmd_814_response_data_array, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_device_cmd_814_response_data_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_816_request_data_array, enWrite, new CAttrVarValueOctetString(new byte[6], 6));
			GetAttrVarValue( enumTLO.var_device_cmd_816_request_data_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_816_response_data_array, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue( enumTLO.var_device_cmd_816_response_data_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_188_request_data_array, enWrite, new CAttrVarValueOctetString(new byte[41], 41));
			GetAttrVarValue( enumTLO.var_device_cmd_188_request_data_array).SetNonPersistent();
			AddVariable(enumTLO.var_device_cmd_188_response_data_array, enRead, new CAttrVarValueOctetString(new byte[1], 0));
			GetAttrVarValue(enumTLO.var_device_cmd_188_response_data_array).SetNonPersistent();
			// Temporary sub-device index used by commands 142, 143, 145 and 148. The identity
			// status request and its 48-byte response belong to the second command 145
			// registration.
			lValue = new CAttrVarValueUInt2((ushort)0);
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_sub_device_index, lValue);
			AddVariable(enumTLO.var_read_sub_device_identity_status_request, new CAttrVarValueUInt2( 0 ));
			GetAttrVarValue(enumTLO.var_read_sub_device_identity_status_request).SetNonPersistent();
			AddVariable(enumTLO.var_read_sub_device_identity_status_response, enRead, new CAttrVarValueOctetString(new byte[1], 48 ));
			GetAttrVarValue(enumTLO.var_read_sub_device_identity_status_response).SetNonPersistent();
			// Process values for command 144, each temporary and non-constant. The four unit
			// variables below all share the lEnumItems_unit_code object built at the start.
			lValue = new CAttrVarValueReal4((float)(0));
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_analoguevalue, lValue);
			lValue = new CAttrVarValueReal4((float)(0));
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_pv, lValue);
			lValue = new CAttrVarValueReal4((float)(0));
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_sv, lValue);
			lValue = new CAttrVarValueReal4((float)(0));
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_tv, lValue);
			lValue = new CAttrVarValueReal4((float)(0));
			lValue.SetTemporary();
			lValue.Constant = false;
			AddVariable(enumTLO.var_device_qv, lValue);
			lValue = new CAttrVarValueEnum1((byte)(0));
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_pv_unit, enWrite, lValue, lEnumItems_unit_code);
			lValue = new CAttrVarValueEnum1((byte)(0));
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_sv_unit, enWrite, lValue, lEnumItems_unit_code);
			lValue = new CAttrVarValueEnum1((byte)(0));
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_tv_unit, enWrite, lValue, lEnumItems_unit_code);
			lValue = new CAttrVarValueEnum1((byte)(0));
			lValue.SetTemporary();
			AddVariable(enumTLO.var_device_qv_unit, enWrite, lValue, lEnumItems_unit_code);
			// Text versions of the process values. Each unit attribute is built from GetVar on the
			// matching unit variable, so the units above must already be registered. The analogue
			// text instead uses a fixed text unit.
			AddVariable(enumTLO.var_device_analoguevalue_ascii, enRead, new CAttrVarUnit("mA"), new CAttrVarValueAsciiString("", 0), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).Constant = false;
			GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetLocal();
			AddVariable(enumTLO.var_device_pv_ascii, enRead, new CAttrVarUnit(GetVar(enumTLO.var_device_pv_unit)), new CAttrVarValueAsciiString("", 0), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_device_pv_ascii).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_pv_ascii).Constant = false;
			GetAttrVarValue(enumTLO.var_device_pv_ascii).SetLocal();
			AddVariable(enumTLO.var_device_sv_ascii, enRead, new CAttrVarUnit(GetVar(enumTLO.var_device_sv_unit)), new CAttrVarValueAsciiString("", 0), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_device_sv_ascii).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_sv_ascii).Constant = false;
			GetAttrVarValue(enumTLO.var_device_sv_ascii).SetLocal();
			AddVariable(enumTLO.var_device_tv_ascii, enRead, new CAttrVarUnit(GetVar(enumTLO.var_device_tv_unit)), new CAttrVarValueAsciiString("", 0), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_device_tv_ascii).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_tv_ascii).Constant = false;
			GetAttrVarValue(enumTLO.var_device_tv_ascii).SetLocal();
			AddVariable(enumTLO.var_device_qv_ascii, enRead, new CAttrVarUnit(GetVar(enumTLO.var_device_qv_unit)), new CAttrVarValueAsciiString("", 0), new enumTLO[0]);
			GetAttrVarValue(enumTLO.var_device_qv_ascii).SetTemporary();
			GetAttrVarValue(enumTLO.var_device_qv_ascii).Constant = false;
			GetAttrVarValue(enumTLO.var_device_qv_ascii).SetLocal();
			// Command and burst labels, registered by id only.
			AddVariable(enumTLO.label_cmd_0);
			AddVariable(enumTLO.label_cmd_1);
			AddVariable(enumTLO.label_cmd_2);
			AddVariable(enumTLO.label_cmd_3);
			AddVariable(enumTLO.label_cmd_7);
			AddVariable(enumTLO.label_cmd_8);
			AddVariable(enumTLO.label_cmd_9);
			AddVariable(enumTLO.label_cmd_33);
			AddVariable(enumTLO.label_cmd_48);
			AddVariable(enumTLO.label_burstcmd);
			AddVariable(enumTLO.label_burstpackets);
			// Text values for neighbours, latency, joins and recent join date. Each is a fresh
			// lValue made temporary, non-constant and local before registration.
			lValue = new CAttrVarValueAsciiString("", 0);
			lValue.SetTemporary();
			lValue.Constant = false;
			lValue.SetLocal();
			AddVariable(enumTLO.var_device_number_of_neighbours_ascii, enRead, lValue);

			lValue = new CAttrVarValueAsciiString("", 0);
			lValue.SetTemporary();
			lValue.Constant = false;
			lValue.SetLocal();
			AddVariable(enumTLO.var_device_communication_latency_ascii, enRead, lValue);

			lValue = new CAttrVarValueAsciiString("", 0);
			lValue.SetTemporary();
			lValue.Constant = false;
			lValue.SetLocal();
			AddVariable(enumTLO.var_device_number_of_joins_ascii, enRead, lValue);
			
			lValue = new CAttrVarValueAsciiString("", 0);
			lValue.SetTemporary();
			lValue.Constant = false;
			lValue.SetLocal();
			AddVariable(enumTLO.var_device_recent_join_date_ascii, enRead, lValue);
			AddMethod(enumTLO.method_write_coordinate);
			lValue = new CAttrVarValueAsciiString(string.Empty, 0);
			lValue.SetTemporary();
			lValue.Constant = false;
			lValue.SetLocal();
			AddVariable(enumTLO.var_coordinate, lValue);
			AddVariable(enumTLO.label_device_status);

			// The item list trigger is temporary and single-storage. Of the three lists, the
			// instrument list is local, while the DTM and shadow lists are temporary.
			AddVariable(enumTLO.var_trigger_dtm_item_list_read, new CAttrVarValueInt4(0));
			GetAttrVarValue(enumTLO.var_trigger_dtm_item_list_read).SetTemporary();
			GetAttrVarValue(enumTLO.var_trigger_dtm_item_list_read).SingleStorage = true;
			AddVariable(enumTLO.var_dtm_item_list, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_dtm_item_list).SetTemporary();
			AddVariable(enumTLO.var_shadow_item_list, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_shadow_item_list).SetTemporary();
			AddVariable(enumTLO.var_instrument_item_list, new CAttrVarValueAsciiString(string.Empty, 0));
			GetAttrVarValue(enumTLO.var_instrument_item_list).SetLocal();

			
			// Shadow list buttons, confirmation messages and validation messages, registered as
			// ids only.
			AddVariable( enumTLO.button_shadowlist_deletedevice);
			AddVariable( enumTLO.button_shadowlist_export);
			AddVariable( enumTLO.button_shadowlist_import);
			AddVariable( enumTLO.button_shadowlist_upload);
			AddVariable( enumTLO.button_shadowlist_download);
			AddVariable( enumTLO.button_shadowlist_generate);
			AddVariable( enumTLO.button_shadowlist_add);

			AddVariable( enumTLO.msg_deleteentry);
			AddVariable( enumTLO.msg_deleteentry_generate_map);
			AddVariable( enumTLO.msg_number_dropped_records_in_import);
			AddVariable( enumTLO.label_shadowlist_warning_extendend_device_type_code_wrong);
			AddVariable( enumTLO.label_shadowlist_warning_duplicate_longtag);
			AddVariable( enumTLO.label_shadowlist_warning_duplicate_io_channel);
			AddVariable( enumTLO.label_shadowlist_warning_duplicate_unique_id);
			AddVariable( enumTLO.label_shadowlist_error_empty_field);
			AddVariable( enumTLO.label_shadowlist_error_empty_longtag_unique_id);
			AddVariable( enumTLO.label_shadowlist_error_duplicate_longtag);
			AddVariable( enumTLO.label_shadowlist_error_no_parent);
			AddVariable( enumTLO.label_shadowlist_error_iocard_zero);
			AddVariable( enumTLO.label_message_export_failed);
			AddVariable( enumTLO.label_message_write_failed);
			
			// Before the command table starts, the instrument list method is registered. Commands
			// 48, 144, 145, 176, 177, 814 and 816 are each registered twice with different
			// variable lists.
			AddMethod(enumTLO.method_read_instrument_list);
			// Command 0 sends nothing. It returns const_uint1_254 first and then the identity
			// fields in this fixed order.
			AddCmd(0, null, GetVarArr( enumTLO.const_uint1_254, enumTLO.var_expanded_devide_type, enumTLO.var_minimum_number_of_preambles_requ, enumTLO.var_hart_protocol_major_revision, enumTLO.var_device_revision_level, enumTLO.var_software_revision_level, enumTLO.var_hardware_revision_level_and_physical_signaling_code, enumTLO.var_flags, enumTLO.var_device_id, enumTLO.var_minimum_number_of_preambles_resp, enumTLO.var_maximum_number_of_device_variables, enumTLO.var_configuration_change_counter, enumTLO.var_extended_field_device_status, enumTLO.var_manufacturer_identification_code, enumTLO.var_private_label_distributor, enumTLO.var_device_profile), _crc0Succ);
			// Commands 12, 13, 16 and 20 only return values. Commands 17, 18 and 22 send and
			// return the message, the short tag with descriptor and date code, and the long tag.
			// Command 22 is registered before 20.
			AddCmd( 12, null, GetVarArr( enumTLO.var_message), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd( 13, null, GetVarArr( enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd( 16, null, GetVarArr( enumTLO.var_assembly_number), _crc0Succ, _crc16AccRestr, _crc32DrBusy);
			AddCmd( 17, GetVarArr( enumTLO.var_message), GetVarArr( enumTLO.var_message), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd( 18, GetVarArr( enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code ), GetVarArr( enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code), _crc0Succ, _crc6DevSpec, _crc32DrBusy );
			AddCmd( 22, GetVarArr( enumTLO.var_long_tag), GetVarArr( enumTLO.var_long_tag), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd( 20, null, GetVarArr( enumTLO.var_long_tag), _crc0Succ, _crc6DevSpec, _crc32DrBusy );
		
			// Command 38 sends and returns the configuration change counter and accepts a
			// dedicated counter-mismatch code.
			AddCmd(38, GetVarArr(enumTLO.var_configuration_change_counter), GetVarArr(enumTLO.var_configuration_change_counter), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc9ConfigurationChangeCounterMismatch, _crc16AccRestr);
			// The first command 48 registration only returns the twelve status values. The second
			// one also sends them.
			AddCmd(48, null, GetVarArr( enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5, enumTLO.var_extended_device_status, enumTLO.var_device_operating_mode, enumTLO.var_standardized_status_0, enumTLO.var_standardized_status_1, enumTLO.var_analog_channel_saturated, enumTLO.var_standardized_status_2), _crc0Succ, _crc6DevSpec, _crc8UpdateInProgress, _crc16AccRestr);
			AddCmd(48, GetVarArr( enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5, enumTLO.var_extended_device_status, enumTLO.var_device_operating_mode, enumTLO.var_standardized_status_0, enumTLO.var_standardized_status_1, enumTLO.var_analog_channel_saturated, enumTLO.var_standardized_status_2), GetVarArr( enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5, enumTLO.var_extended_device_status, enumTLO.var_device_operating_mode, enumTLO.var_standardized_status_0, enumTLO.var_standardized_status_1, enumTLO.var_analog_channel_saturated, enumTLO.var_standardized_status_2), _crc0Succ, _crc6DevSpec, _crc8UpdateInProgress, _crc16AccRestr);
			AddCmd(74, null, GetVarArr( enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected, enumTLO.var_max_delayed_respons_queues, enumTLO.var_master_mode, enumTLO.var_retry_count), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
			AddCmd(77, GetVarArr( enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_preamble_count, enumTLO.var_sub_device_delimiter, enumTLO.var_sub_device_expanded_device_type_code, enumTLO.var_sub_device_id, enumTLO.var_sub_device_command, enumTLO.var_sub_device_byte_count), GetVarArr( enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_delimiter, enumTLO.var_sub_device_expanded_device_type_code, enumTLO.var_sub_device_id, enumTLO.var_sub_device_command, enumTLO.var_sub_device_byte_count, enumTLO.var_sub_device_cmd_0_hart_4_response_data), _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc32DrBusy);

			// Command 84 sends two const_uint1_0 bytes and returns the raw buffer.
			AddCmd(84, GetVarArr( enumTLO.const_uint1_0, enumTLO.const_uint1_0), GetVarArr( enumTLO.var_response_cmd84), _crc0Succ , _crc2EndOfList, _crc5TooFewData, _crc6DevSpec);
			AddCmd(88, GetVarArr( enumTLO.var_retry_count), GetVarArr( enumTLO.var_retry_count), _crc0Succ, _crc6DevSpec,_crc7WriteProt,_crc16AccRestr,_crc32DrBusy);
			// Command 89 sends four values but returns three, leaving out the transmission
			// compensation.
			AddCmd(89, GetVarArr(enumTLO.var_time_set_code, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_set_time_transmission_compensation),  GetVarArr(enumTLO.var_time_set_code, enumTLO.var_current_date, enumTLO.var_current_time_of_day), _crc0Succ, _crc2InvalidSelection, _crc3PassedParameterTooLarge, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr);
			AddCmd(90, null, GetVarArr(enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_date_clock_last_set, enumTLO.var_time_clock_last_set, enumTLO.var_rtc_flags), _crc0Succ, _crc6DevSpec);
			AddCmd(94, null, GetVarArr(enumTLO.var_messages_received_through_host, enumTLO.var_messages_returned_to_host, enumTLO.var_number_of_requests_forwarded_to_io_system, enumTLO.var_number_of_responses_returned_from_io_system) , _crc0Succ, _crc6DevSpec, _crc16AccRestr);
			
			// Commands 135 and 136 carry var_hart_active_setting and the dip-switch byte as whole
			// bytes. The setting enums and dip views built on them by masks are not listed
			// themselves.
			AddCmd(135, null, GetVarArr(enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_udp_port), _crc0Succ, _crc16AccRestr, _crc32DrBusy);
			AddCmd(136, GetVarArr(enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_udp_port), GetVarArr(enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_udp_port), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
			AddCmd(139, null, GetVarArr(enumTLO.var_ether_mode_setting, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_ip_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2 ), _crc0Succ, _crc16AccRestr, _crc32DrBusy);
			AddCmd(140, GetVarArr(enumTLO.var_ether_mode_setting, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_ip_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2 ), GetVarArr(enumTLO.var_ether_mode_setting, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_ip_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2 ), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
			AddCmd(141, GetVarArr(enumTLO.var_reset_action), GetVarArr(enumTLO.var_reset_action), _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc30ListEmpty, _crc32DrBusy);

			// Commands 142 and 143 return nine sub-device fields ending in the MAC address. 142
			// sends only the index, while 143 sends all nine.
			AddCmd(142, GetVarArr(enumTLO.var_sub_device_index), GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_mac_address ), _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
			AddCmd( 143,
					GetVarArr( enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_mac_address ),
					GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_mac_address ), 
					_crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy );
			// Both command 144 registrations send a 2-byte index. The first returns the typed
			// process values, and the second returns one raw buffer.
			AddCmd(144,  GetVarArr(enumTLO.var_device_index), GetVarArr( enumTLO.var_device_index, enumTLO.var_device_status_cmd144, enumTLO.var_device_analoguevalue, enumTLO.var_device_pv_unit, enumTLO.var_device_pv, enumTLO.var_device_sv_unit, enumTLO.var_device_sv, enumTLO.var_device_tv_unit, enumTLO.var_device_tv, enumTLO.var_device_qv_unit, enumTLO.var_device_qv), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy );
			AddCmd(144, GetVarArr(enumTLO.var_device_index_cmd_144_array), GetVarArr(enumTLO.var_device_variables_cmd_144_array), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
			AddVariable(enumTLO.var_sub_device_device_status, enWrite, new CAttrVarValueUInt1(0));
			AddVariable(enumTLO.var_sub_device_extended_device_status, enWrite, new CAttrVarValueUInt1(0));
			// The first command 145 registration returns the modbus base address and the two
			// status bytes registered just above it.
			AddCmd( 145, GetVarArr(enumTLO.var_sub_device_index), GetVarArr( enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_modbus_base_address, enumTLO.var_sub_device_device_status, enumTLO.var_sub_device_extended_device_status ), _crc0Succ, _crc2EndOfList, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy );

			AddCmd( 145, GetVarArr(enumTLO.var_read_sub_device_identity_status_request ), GetVarArr(enumTLO.var_read_sub_device_identity_status_response ), _crc0Succ, _crc2EndOfList, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy );
			// Command 146 sends the 6-byte fast pipe request. Command 147 returns the response
			// that the refresh relation above links to.
			AddCmd(146, GetVarArr(enumTLO.var_fast_pipe_request), GetVarArr(enumTLO.var_fast_pipe_response), _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc9InvalidFastPipeMessage, _crc8FastPipe);
			AddCmd(147, GetVarArr(null), GetVarArr(enumTLO.var_fast_pipe_response147), _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc8FastPipe );
			AddCmd( 148, GetVarArr(enumTLO.var_sub_device_index), GetVarArr( enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_extendeduniqueid ), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy );
			AddCmd(152, GetVarArr(enumTLO.var_global_advertising_timeout), GetVarArr(enumTLO.var_global_advertising_timeout), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd(154, GetVarArr(enumTLO.var_force_device_identification_unique_id), GetVarArr(enumTLO.var_force_device_identification_unique_id), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd(155, null, GetVarArr(enumTLO.var_mac_address), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd(156, GetVarArr(enumTLO.var_ams_tcp_port), GetVarArr(enumTLO.var_ams_tcp_port), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd(157, null, GetVarArr(enumTLO.var_ams_tcp_port), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd(158, GetVarArr(enumTLO.var_bandwidth_profile_stored), GetVarArr(enumTLO.var_bandwidth_profile_stored), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd(159, null, GetVarArr(enumTLO.var_bandwidth_profile_stored, enumTLO.var_bandwidth_profile_active), _crc0Succ, _crc2InvSel, _crc5TooFewData,_crc16AccRestr , _crc32DrBusy );
			AddCmd( 226, GetVarArr( enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_software_version), _crc0Succ, _crc2InvSel, _crc5TooFewData);
			
			// Command 170 sends two const_uint1_0 bytes and returns the six statistics values.
			AddCmd(170, GetVarArr(enumTLO.const_uint1_0, enumTLO.const_uint1_0), GetVarArr(enumTLO.Var_statistics_period, enumTLO.Var_period_index, enumTLO.Var_reliability, enumTLO.Var_stability, enumTLO.Var_latency, enumTLO.Var_lost_upstream_packets), _crc0Succ , _crc2EndOfList, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
			AddCmd(171, GetVarArr( enumTLO.Var_request_cmd171 ), GetVarArr( enumTLO.Var_response_cmd171 ), _crc0Succ , _crc2EndOfList, _crc5TooFewData,  _crc16AccRestr, _crc32DrBusy );
			AddCmd(174, GetVarArr( enumTLO.var_request_cmd174 ), GetVarArr( enumTLO.var_path_value ), _crc0Succ , _crc2InvSel, _crc5TooFewData, _crc8UpdateInProgress, _crc9NoStatisticInfoAvailable, _crc12MissingIOCard, _crc14IndexTooLarge, _crc16AccRestr, _crc32DrBusy );
			AddCmd(175, GetVarArr( enumTLO.var_request175 ), GetVarArr( enumTLO.var_response175 ), _crc0Succ , _crc2EndOfList, _crc5TooFewData, _crc9NoStatisticInfoAvailable, _crc6DevSpec, _crc32DrBusy );
			// The first registrations of 176 and 177 are per device. The second ones use
			// const_device_id_null with the topology image origin, units code and resolution.
			AddCmd(176, GetVarArr( enumTLO.var_request_cmd176 ), GetVarArr( enumTLO.var_coordinate_value ), _crc0Succ,  _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc12MissingIOCard, _crc16AccRestr, _crc30DuplicatedLongTag, _crc32DrBusy );
			AddCmd(177, GetVarArr( enumTLO.var_request_cmd177 ), GetVarArr(enumTLO.var_device_longaddress, enumTLO.var_long_tag_response_cmd177, enumTLO.var_range_value, enumTLO.var_x_coordinate_value, enumTLO.var_y_coordinate_value, enumTLO.var_z_coordinate_value), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc12MissingIOCard, _crc16AccRestr, _crc30DuplicatedLongTag, _crc32DrBusy );
			AddCmd(176, GetVarArr(enumTLO.const_device_id_null), GetVarArr(enumTLO.const_device_id_null, enumTLO.var_topology_image_units_code, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_origin_z), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc16AccRestr, _crc32DrBusy );
			AddCmd(177, GetVarArr(enumTLO.const_device_id_null, enumTLO.var_topology_image_units_code, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_origin_z), GetVarArr(enumTLO.const_device_id_null, enumTLO.var_topology_image_units_code, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_origin_z), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc16AccRestr, _crc32DrBusy );
			// Commands 186, 188 and 189 each send one request buffer and return one response
			// buffer, with device-not-found and card codes.
			AddCmd(186, GetVarArr(enumTLO.var_device_long_address_cmd_186_array), GetVarArr(enumTLO.var_device_variables_cmd_186_array), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc11DeviceNotFound, _crc12MachtFoundButCardNotValid);
			AddCmd(188, GetVarArr(enumTLO.var_device_cmd_188_request_data_array), GetVarArr(enumTLO.var_device_cmd_188_response_data_array), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc11DeviceNotFound, _crc12MachtFoundButCardNotValid, _crc20Busy, _crc30DuplicatedLongTag);
			AddCmd(189, GetVarArr(enumTLO.var_device_cmd_189_request_data_array), GetVarArr(enumTLO.var_device_cmd_189_response_data_array), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc11DeviceNotFound, _crc12MachtFoundButCardNotValid, _crc30DuplicatedLongTag);
			// Command 231 is keyed on the module index, like 226.
			AddCmd(231, GetVarArr(enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_diagnostic_status, enumTLO.var_present_highest_priority_diagnosis_number) , _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc6DevSpec, _crc16AccRestr, _crc32DrBusy);
			// Command 512 reads and 513 writes the country code together with var_si_units_only.
			AddCmd(512, null, GetVarArr(enumTLO.var_country_code, enumTLO.var_si_units_only), _crc0Succ, _crc6DevSpec, _crc16AccRestr, _crc32DrBusy);
			AddCmd(513, GetVarArr(enumTLO.var_country_code, enumTLO.var_si_units_only), GetVarArr(enumTLO.var_country_code, enumTLO.var_si_units_only), _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc7WriteProt, _crc16AccRestr, _crc32Busy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict);
			// Command 164 sends and returns the four writable join keys.
			AddCmd(164, GetVarArr(enumTLO.var_join_key_1, enumTLO.var_join_key_2, enumTLO.var_join_key_3, enumTLO.var_join_key_4), GetVarArr(enumTLO.var_join_key_1, enumTLO.var_join_key_2, enumTLO.var_join_key_3, enumTLO.var_join_key_4), _crc0Succ , _crc5TooFewData , _crc16AccRestr , _crc65KeyChange  );
			// Commands 773 and 774 send and read the network id with the same list of codes; 775
			// and 776 do the same for the network tag.
			AddCmd(773, GetVarArr(enumTLO.var_network_id), GetVarArr(enumTLO.var_network_id), _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8NetworkIDChangePend, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65InvalNetworkID);
			AddCmd(774, null, GetVarArr(enumTLO.var_network_id), _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8NetworkIDChangePend, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65InvalNetworkID);
			AddCmd(775, GetVarArr(enumTLO.var_network_tag), GetVarArr(enumTLO.var_network_tag), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
			AddCmd(776, null, GetVarArr(enumTLO.var_network_tag), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			// Commands 793 and 794 handle UTC date and time, and 797 and 798 handle radio power.
			AddCmd(793, GetVarArr(enumTLO.var_utc_date, enumTLO.var_utc_time), GetVarArr(enumTLO.var_utc_date, enumTLO.var_utc_time), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd(794, null, GetVarArr(enumTLO.var_utc_date, enumTLO.var_utc_time), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd(797, GetVarArr(enumTLO.var_radio_power), GetVarArr(enumTLO.var_radio_power), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd(798, null, GetVarArr(enumTLO.var_radio_power), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			// The first command 814 registration sends four const_uint1_0 bytes. The second sends
			// the 4-byte request buffer.
			AddCmd(814, GetVarArr(enumTLO.const_uint1_0, enumTLO.const_uint1_0, enumTLO.const_uint1_0, enumTLO.const_uint1_0), GetVarArr(enumTLO.var_cmd_814_reponse_data), _crc0Succ , _crc2EndOfList, _crc5TooFewData, _crc8SetNear, _crc16AccRestr, _crc32DrBusy);
			AddCmd(814, GetVarArr(enumTLO.var_device_cmd_814_request_data_array), GetVarArr(enumTLO.var_device_cmd_814_response_data_array), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc8SetNear, _crc16AccRestr, _crc32DrBusy);
			// The first command 816 registration sends and returns a const_uint1_0 byte plus the
			// 5-byte address. The second uses the array buffers and adds a device list conflict
			// code.
			AddCmd(816, GetVarArr(enumTLO.const_uint1_0,enumTLO.var_sub_device_delete_longaddress), GetVarArr(enumTLO.const_uint1_0,enumTLO.var_sub_device_delete_longaddress), _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
			AddCmd(816, GetVarArr(enumTLO.var_device_cmd_816_request_data_array), GetVarArr(enumTLO.var_device_cmd_816_response_data_array), _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy,_crc66DeviceListConflict );
			// Command 817 returns the blacklist bit count and the current and pending values.
			// Command 818 sends and returns the bit count and pending value.
			AddCmd(817, null, GetVarArr(enumTLO.var_channel_blacklist_num_bits, enumTLO.var_channel_blacklist_current, enumTLO.var_channel_blacklist_pending), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd(818, GetVarArr(enumTLO.var_channel_blacklist_num_bits, enumTLO.var_channel_blacklist_pending), GetVarArr(enumTLO.var_channel_blacklist_num_bits, enumTLO.var_channel_blacklist_pending), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			// Commands 821 and 822 write and read the network access mode, not its temporary
			// companion.
			AddCmd(821, GetVarArr(enumTLO.var_network_access_mode), GetVarArr(enumTLO.var_network_access_mode), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			AddCmd(822, null, GetVarArr(enumTLO.var_network_access_mode), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
			// Command 835 reads the burst message list, 836 carries the flush buffers, and 840
			// returns the per-device topology values.
			AddCmd(835, GetVarArr(enumTLO.var_read_burst_message_list_request), GetVarArr(enumTLO.var_read_burst_message_list_response), _crc0Succ, _crc2EndOfList, _crc6DevSpec,  _crc32DrBusy);
			AddCmd(836, GetVarArr(enumTLO.var_write_flush_device_request), GetVarArr(enumTLO.var_write_flush_device_response), _crc0Succ, _crc5TooFewData);
            AddCmd(840, GetVarArr(enumTLO.var_device_longaddress), GetVarArr(enumTLO.var_device_longaddress, enumTLO.var_device_number_of_graphs, enumTLO.var_device_number_of_frames, enumTLO.var_device_number_of_links, enumTLO.var_device_number_of_neighbours, enumTLO.var_device_communication_latency, enumTLO.var_device_number_of_joins, enumTLO.var_device_recent_join_date, enumTLO.var_device_recent_join_time), _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            // Command 843 uses its own invalid-selection code. Command 842 uses the request and
            // response pair joined by the refresh relation set up above.
            AddCmd(843, GetVarArr(enumTLO.Var_request843), GetVarArr(enumTLO.Var_response843), _crc0Succ, _crc2Invsel843, _crc5TooFewData);
            AddCmd(842, GetVarArr(enumTLO.Var_request842), GetVarArr(enumTLO.Var_response842), _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc8UnsupportedPropertyFlag, _crc9InvalidPropertyFlag, _crc65UnknownUniqueID);
		}
	}
}
