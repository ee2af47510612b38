/*
 * Fills the driver's default offline data set in one pass. The overriding method registers
 * variables, constants, enum items, labels, methods, menus and HART command layouts on the base
 * data set, each under its enumTLO id. Later steps reach earlier entries by id through GetVar,
 * GetTlo, GetAttrVarValue and GetValue. They use them to set storage flags, to build handling and
 * validity conditions, ranges, units and refresh links, and to list them as menu items or command
 * fields. In this method each such lookup comes after the registration it reads. A few locals are
 * reused as builders, and the command layouts come last, after the fields they name.
 */
using System;

namespace DeviceDriver
{
    public partial class CDataSet : CDataSetBase
    {
        /// <summary>
        /// Runs as the override of the base hook, takes no input and returns nothing; its whole
        /// effect is the entries it adds to this data set. The order of calls matters wherever a
        /// later call reaches an earlier id. Moving a GetVar, GetTlo or GetAttrVarValue call above
        /// the AddVariable of the id it names would make it look up an entry that is not there yet.
        /// The locals declared null below are each assigned before their first use.
        /// </summary>
        protected override void Handle_CreateDefaultOfflineDataSet()
        {
            // attrVarEnums holds one enum item set, built once from the unit code range. It is
            // handed to the PV, SV, TV and QV unit variables near the end, so those four share a
            // single CAttrVarEnums object instead of each getting a set of its own.
            CAttrVarEnums attrVarEnums = null;
            // tmpAttrVarValue is a scratch reference: each block assigns it a fresh value object,
            // sets flags on it and passes it to AddVariable. Because the variable refers to the
            // registered object, a call made on it after registration still reaches the registered
            // value, which the Var_request842 refresh link relies on.
            CAttrVarValue tmpAttrVarValue = null;
            // tmpVar2 holds the variable that backs a group of CAttrVarValueEnum1Mask views. It is
            // reassigned for the HART setting byte, the HART DIP byte, the Modbus setting byte,
            // the Modbus DIP byte and the Ethernet mode byte. Each view therefore has to be built
            // before the next reassignment, or it would be built over the wrong byte.
            CTLOvariable tmpVar2 = null;
            // tmpMenuItems receives the item list of a menu that was just registered, read as
            // attribute 2 of its TLO. Through it single items get a qualifier such as hidden or
            // editable without being removed from the menu.
            CAttrMenuItems tmpMenuItems = null;
            // The two handling sets used throughout: this one combines the Dynamic and
            // Configuration flags with a bitwise or, so a variable given it carries both flags at
            // once.
            Types.eHandling dynamicOrConfiguration = Types.eHandling.eHdlDynamic | Types.eHandling.eHdlConfiguration;
            // The second set carries only the Volatile flag, whatever the local's name suggests.
            // The status bytes, message counters, DIP bytes, module strings and statistics take
            // this one rather than the combined set.
            Types.eHandling dynamicButLocalExecutionOnly = Types.eHandling.eHdlVolatile;
            // The unit code items from the invalid value up to the special entry. They are built
            // here, before any unit variable exists, and kept in attrVarEnums for the four device
            // unit variables registered much later.
            attrVarEnums = CreateEnumItems(enumTLO.en_unit_code_Invalid_Value, enumTLO.en_unit_code_Special);

            // Country code items are made from the ids 284 to 524 inclusive, each cast to enumTLO.
            // The array gets 524 - 284 + 1 = 241 slots, one per id, and the loop fills them in id
            // order through tmp_ctlo_i.
            int num = 284;
            int lastTloId = 524;
            CTLO[] tmpCtlos = new CTLO[lastTloId - num + 1];
            int tmp_ctlo_i = 0;
            int tlo_id;
            // tlo_id is declared outside the loop. After the last pass it holds 525, one past the
            // range, and nothing reads it again.
            for (tlo_id = num; tlo_id <= lastTloId; tlo_id++)
            {
                // Each id becomes a variable whose value is an Enum2 holding that item's own value
                // from GetValue. The cast to ushort keeps only the low sixteen bits, so an item
                // value above 65535 would wrap.
                tmpCtlos[tmp_ctlo_i++] = AddVariable((enumTLO)tlo_id, new CAttrVarValueEnum2((ushort)GetValue((enumTLO)tlo_id)));
            }
            // One CAttrVarEnums wraps all 241 items; the same object is the item set of both
            // country code variables below.
            CAttrVarEnums attrVarEnums_var_country_code = new CAttrVarEnums(tmpCtlos);

            // The configurable country code starts at the raw two-byte value 17477. It is read and
            // written by commands 512 and 513, and it appears in the identification menus.
            _ = AddVariable(enumTLO.var_country_code, dynamicOrConfiguration, new CAttrVarValueEnum2(17477), attrVarEnums_var_country_code);
            // A second country code with the same item set, volatile, with the default 19024. It
            // is the fixed operand of the comparison that decides the handling of the SI units
            // variable.
            _ = AddVariable(enumTLO.var_country_code_jp, dynamicButLocalExecutionOnly, new CAttrVarValueEnum2(19024), attrVarEnums_var_country_code);
            // Marked local and then constant. Both calls fetch the value registered just above, by
            // id with an empty int array, so both flags land on the same object.
            GetAttrVarValue(enumTLO.var_country_code_jp, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_country_code_jp, new int[0]).Constant = true;

            // A three-byte unsigned value with default 0, the reply of command 16. It is also the
            // last item of the read-only diagnosis identification menu.
            _ = AddVariable(enumTLO.var_assembly_number, dynamicOrConfiguration, new CAttrVarValueUInt3(0));

            // A handling condition that holds while the configurable country code is unequal to
            // the fixed second one. GetVar needs both variables registered, which the two
            // AddVariable calls above ensure.
            CAttrVarHandling expr_tmpAttrVarHandling = new CAttrVarHandling(GetVar(enumTLO.var_country_code), enumValueComparison.enUnequal, GetVar(enumTLO.var_country_code_jp));

            // The condition is stored as a variable of its own through the base AddVariable, with
            // no value, so that it can serve as an operand of another condition.
            CTLOvariable tmpVar = base.AddVariable(enumTLO.var_country_code_jp_hdl, expr_tmpAttrVarHandling, null);
            // siUnitsHandling ands the stored condition with the country code variable. It stays
            // in this local until var_si_units_only is registered further down with it as
            // handling; no other variable uses it.
            CAttrVarHandling siUnitsHandling = new CAttrVarHandling(tmpVar, enumLogicComparison.enAnd, GetVar(enumTLO.var_country_code));

            // One-byte enum starting at the raw value 8, over the items from device status to lost
            // upstream packets. Generation order and swap option follow the same pattern, each
            // with default 0 and its own item range.
            _ = AddVariable(enumTLO.var_info_mapping_code, dynamicOrConfiguration, new CAttrVarValueEnum1(8), CreateEnumItems(enumTLO.en_info_mapping_code_device_status, enumTLO.en_info_mapping_code_lost_upstream_packets));
            _ = AddVariable(enumTLO.var_generation_order, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_index, enumTLO.en_iocard_channel_sub_device));
            _ = AddVariable(enumTLO.var_swap_option, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_big_endian, enumTLO.en_little_endian));

            // Fixed one-byte constants start here. They are registered before every variable in
            // this method that uses them as a range bound, comparison operand or command field,
            // since those uses find them by id.
            tmpAttrVarValue = new CAttrVarValueUInt1(0);
            // Constant is set on the value object before registration, so the object already
            // carries the flag when AddVariable receives it.
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_0, tmpAttrVarValue);

            // const_uint1_1 is the lower bound of the Modbus polling address and of each join key.
            tmpAttrVarValue = new CAttrVarValueUInt1(1);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_1, tmpAttrVarValue);

            tmpAttrVarValue = new CAttrVarValueUInt1(3);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_3, tmpAttrVarValue);

            tmpAttrVarValue = new CAttrVarValueUInt1(5);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_5, tmpAttrVarValue);

            // const_uint1_8 is the upper bound of the short tag and of each join key.
            tmpAttrVarValue = new CAttrVarValueUInt1(8);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_8, tmpAttrVarValue);

            // Here the constant is registered first and flagged afterwards, on the value fetched
            // back by id, rather than on the object before the call as its neighbours do.
            _ = AddVariable(enumTLO.const_uint1_10, new CAttrVarValueUInt1(10));
            GetAttrVarValue(enumTLO.const_uint1_10, new int[0]).Constant = true;

            tmpAttrVarValue = new CAttrVarValueUInt1(16);
            // const_uint1_16 is the upper bound of the descriptor.
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_16, tmpAttrVarValue);

            tmpAttrVarValue = new CAttrVarValueUInt1(20);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_20, tmpAttrVarValue);

            // const_uint1_32 is the upper bound of the message, the long tags, the network tag and
            // the sub device long tag.
            tmpAttrVarValue = new CAttrVarValueUInt1(32);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_32, tmpAttrVarValue);

            // const_uint1_63 is the upper bound of the HART polling address, whose range starts at
            // const_uint1_0.
            tmpAttrVarValue = new CAttrVarValueUInt1(63);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_63, tmpAttrVarValue);

            tmpAttrVarValue = new CAttrVarValueUInt1(128);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_128, tmpAttrVarValue);

            // const_uint1_247 is the upper bound of the Modbus polling address, whose range starts
            // at const_uint1_1.
            tmpAttrVarValue = new CAttrVarValueUInt1(247);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_247, tmpAttrVarValue);

            // const_uint1_254 is the first field of the command 0 reply, placed ahead of the
            // identity variables.
            tmpAttrVarValue = new CAttrVarValueUInt1(254);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_uint1_254, tmpAttrVarValue);

            // Four-byte real constants for the topology image resolution range: 0.0001 as the low
            // bound and, next, 100000 as the high bound. The resolution variable defaults to 1,
            // inside that range.
            tmpAttrVarValue = new CAttrVarValueReal4(0.0001f);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_topology_image_resolution_low, tmpAttrVarValue);

            tmpAttrVarValue = new CAttrVarValueReal4(100000f);
            tmpAttrVarValue.Constant = true;
            _ = AddVariable(enumTLO.const_topology_image_resolution_high, tmpAttrVarValue);

            // Identity fields for the command 0 reply. All start at 0, and most have no handling
            // argument. The exceptions are the device revision level, which is volatile, and the
            // configuration change counter, which takes the combined handling.
            _ = AddVariable(enumTLO.var_expanded_devide_type, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_minimum_number_of_preambles_requ, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_hart_protocol_major_revision, new CAttrVarValueUInt1(0));

            // The device revision level is a signed one-byte value, unlike the unsigned one-byte
            // neighbours around it.
            _ = AddVariable(enumTLO.var_device_revision_level, dynamicButLocalExecutionOnly, new CAttrVarValueInt1(0));

            _ = AddVariable(enumTLO.var_software_revision_level, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_hardware_revision_level_and_physical_signaling_code, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_flags, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_device_id, new CAttrVarValueUInt3(0));
            _ = AddVariable(enumTLO.var_minimum_number_of_preambles_resp, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_maximum_number_of_device_variables, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_extended_field_device_status, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_manufacturer_identification_code, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_private_label_distributor, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_device_profile, new CAttrVarValueUInt1(0));
            // The configuration change counter is both request and reply of command 38. That
            // command's response codes include a counter mismatch code.
            _ = AddVariable(enumTLO.var_configuration_change_counter, dynamicOrConfiguration, new CAttrVarValueUInt2(0));

            // This base overload takes the id, a handling, a null argument, the value and two
            // constant ids as lower and upper bound. The message is a packed string with size 24,
            // bounded by const_uint1_0 and const_uint1_32.
            _ = base.AddVariable(enumTLO.var_message, dynamicOrConfiguration, null, new CAttrVarValuePackedAsciiString(string.Empty, 24),
                enumTLO.const_uint1_0, enumTLO.const_uint1_32);
            // Short tag and descriptor keep the message's ratio between size and upper bound: 6 to
            // 8 and 12 to 16, as 24 to 32. This matches HART packed ASCII, which stores four
            // characters in three bytes.
            _ = base.AddVariable(enumTLO.var_short_tag, dynamicOrConfiguration, null, new CAttrVarValuePackedAsciiString(string.Empty, 6),
               enumTLO.const_uint1_0, enumTLO.const_uint1_8);
            _ = base.AddVariable(enumTLO.var_descriptor, dynamicOrConfiguration, null, new CAttrVarValuePackedAsciiString(string.Empty, 12),
                enumTLO.const_uint1_0, enumTLO.const_uint1_16);
            
            // Date code with a fixed default. It is read by command 13 and written and echoed by
            // command 18, together with the short tag and descriptor.
            _ = AddVariable(enumTLO.var_date_code, dynamicOrConfiguration, new CAttrVarValueDate(1, 1, 2009));

            // Fields of the command 74 reply: the I/O system limits and the number of detected
            // devices, all volatile. The same four are shown in the system capabilities menu and
            // the wireless overview menu.
            _ = AddVariable(enumTLO.var_max_io_cards, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_max_channels_per_io_card, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_max_channels_per_channel, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));

            _ = AddVariable(enumTLO.var_number_devices_detected, dynamicButLocalExecutionOnly, new CAttrVarValueUInt2(0));

            // Queue count and master mode are also command 74 reply fields, placed after the
            // detected device count.
            _ = AddVariable(enumTLO.var_max_delayed_respons_queues, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));

            _ = AddVariable(enumTLO.var_master_mode, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));

            // Retry count is a one-byte enum with default 3 over the items en_retry_count_2 to
            // en_retry_count_5. Command 74 reads it, and command 88 writes and echoes it.
            _ = AddVariable(enumTLO.var_retry_count, dynamicOrConfiguration, new CAttrVarValueEnum1(3), CreateEnumItems(enumTLO.en_retry_count_2, enumTLO.en_retry_count_5));

            // The default long tag comes from this literal: each " / " becomes a single space, and
            // the result is cut to 32 characters, the bound that both tag variables below receive.
            string text = "WirelessHART Fieldgate / SWG70 / V2.xx";
            // Worked through: the 38-character literal holds two " / " separators, each shortened
            // by two characters, so the replace leaves 34. That is over 32, so Substring keeps the
            // first 32 and the last two characters are dropped.
            if (text != null)
            {
                text = text.Replace(" / ", " ");
                if (text.Length > 32)
                {
                    text = text.Substring(0, 32);
                }
            }
            // Long tag and DDC tag both start from the same shortened text, each as a 32-character
            // ASCII value bounded by const_uint1_0 and const_uint1_32. Commands 20 and 22 read and
            // write the long tag.
            _ = base.AddVariable(enumTLO.var_long_tag, dynamicOrConfiguration, null, new CAttrVarValueAsciiString(text, 32),
                enumTLO.const_uint1_0, enumTLO.const_uint1_32);

            _ = base.AddVariable(enumTLO.__DDC__TAG, dynamicOrConfiguration, null, new CAttrVarValueAsciiString(text, 32),
                enumTLO.const_uint1_0, enumTLO.const_uint1_32);

            // The DDC tag is marked local and gets unsynchronized storages. It is listed with the
            // bus address in the request addresses menu.
            GetAttrVarValue(enumTLO.__DDC__TAG, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.__DDC__TAG, new int[0]).UnsynchronizedStorages = true;
            // Device specific status bytes 0 to 5, each a one-byte bit enum with its own bit
            // items. Byte 0 takes the combined handling and bytes 1 to 5 the volatile one; all six
            // are switched to dynamic further down.
            _ = AddVariable(enumTLO.var_device_specific_status_0, dynamicOrConfiguration, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_device_specific_status_0_manager_fault, enumTLO.en_device_specific_status_0_rs_485_communication_fault));
            _ = AddVariable(enumTLO.var_device_specific_status_1, dynamicButLocalExecutionOnly, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_device_specific_status_1_block_transfer, enumTLO.en_device_specific_status_1_start_up_phase));
            _ = AddVariable(enumTLO.var_device_specific_status_2, dynamicButLocalExecutionOnly, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_device_specific_status_2_instrument_list_changed, enumTLO.en_device_specific_status_2_active_device_list_changed));
            _ = AddVariable(enumTLO.var_device_specific_status_3, dynamicButLocalExecutionOnly, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_device_specific_status_3_primary_variable_out_of_limits, enumTLO.en_device_specific_status_3_device_malfunction));
            _ = AddVariable(enumTLO.var_device_specific_status_4, dynamicButLocalExecutionOnly, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_device_specific_status_4_maintenance_required, enumTLO.en_device_specific_status_4_critical_power_failure));
            _ = AddVariable(enumTLO.var_device_specific_status_5, dynamicButLocalExecutionOnly, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_device_specific_status_5_device_update_procedure, enumTLO.en_device_specific_status_5_configuration_changed_bit_reset_procedure));
            // Extended device status, operating mode, the standardized status bytes and the analog
            // saturation byte, each a plain one-byte value with volatile handling.
            _ = AddVariable(enumTLO.var_extended_device_status, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_device_operating_mode, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_standardized_status_0, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_standardized_status_1, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_analog_channel_saturated, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_standardized_status_2, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_standardized_status_3, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));

            // All thirteen status variables are switched to dynamic, one lookup each, which needs
            // them to be registered above. Twelve of them, in this order minus standardized status
            // 3, form both the request and the reply of command 48.
            GetAttrVarValue(enumTLO.var_device_specific_status_0, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_device_specific_status_1, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_device_specific_status_2, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_device_specific_status_3, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_device_specific_status_4, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_device_specific_status_5, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_extended_device_status, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_device_operating_mode, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_standardized_status_0, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_standardized_status_1, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_analog_channel_saturated, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_standardized_status_2, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_standardized_status_3, new int[0]).SetDynamic();
            // Command 77 fields, for a command passed on to a sub device. The preamble count,
            // default 5, is only in the request. The delimiter, default 130, and the addressing
            // fields are in both request and reply, and the reply adds the response data.
            _ = AddVariable(enumTLO.var_sub_device_preamble_count, dynamicOrConfiguration, new CAttrVarValueUInt1(5));

            _ = AddVariable(enumTLO.var_sub_device_delimiter, dynamicOrConfiguration, new CAttrVarValueUInt1(130));

            _ = AddVariable(enumTLO.var_sub_device_expanded_device_type_code, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_sub_device_id, dynamicOrConfiguration, new CAttrVarValueUInt3(0));
            _ = AddVariable(enumTLO.var_sub_device_command, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_sub_device_byte_count, dynamicOrConfiguration, new CAttrVarValueUInt1(0));

            // Empty octet strings with size argument 0, holding the reply data of commands 77 and
            // 84. Both are volatile.
            _ = AddVariable(enumTLO.var_sub_device_cmd_0_hart_4_response_data, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[0], 0));
            _ = AddVariable(enumTLO.var_response_cmd84, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[0], 0));

            // Sub device list fields shared by commands 142, 143, 145 and 148. In their replies
            // the lists differ only in the last field: MAC address for 142 and 143, Modbus base
            // address for 145 and extended unique id for 148.
            _ = AddVariable(enumTLO.var_sub_device_iocard, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_sub_device_channel, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_sub_device_manufacturer, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_sub_device_devicetype, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_sub_device_deviceid, dynamicOrConfiguration, new CAttrVarValueUInt3(0));
            _ = AddVariable(enumTLO.var_sub_device_commandrevision, dynamicOrConfiguration, new CAttrVarValueUInt1(0));

            // The sub device long tag is a 32-character ASCII value bounded 0 to 32, like the
            // device long tag.
            _ = base.AddVariable(enumTLO.var_sub_device_longtag, dynamicOrConfiguration, null, new CAttrVarValueAsciiString(string.Empty, 32),
                enumTLO.const_uint1_0, enumTLO.const_uint1_32);

            _ = AddVariable(enumTLO.var_sub_device_modbus_base_address, dynamicOrConfiguration, new CAttrVarValueUInt2(0));

            // An eight-byte extended unique id, the last reply field of command 148.
            _ = AddVariable(enumTLO.var_sub_device_extendeduniqueid, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[8], 8));

            // The time set code has constant handling and a constant value fixed at the value of
            // the write date and time item, cast to byte. Since command 89 lists it first in its
            // request, every such request sends that code.
            _ = AddVariable(enumTLO.var_time_set_code, Types.eHandling.eHdlConstant, new CAttrVarValueUInt1((byte)GetValue(enumTLO.en_time_set_code_write_date_and_time)), CreateEnumItems(enumTLO.en_time_set_code_read_receive_time, enumTLO.en_time_set_code_write_date_and_time));
            GetAttrVarValue(enumTLO.var_time_set_code, new int[0]).Constant = true;
            // Date and time of the last clock set, both volatile and returned by command 90 after
            // the current date and time.
            _ = AddVariable(enumTLO.var_date_clock_last_set, dynamicButLocalExecutionOnly, new CAttrVarValueDate(1, 1, 2009));
            _ = AddVariable(enumTLO.var_time_clock_last_set, dynamicButLocalExecutionOnly, new CAttrVarValueTimeValue4(0));
            // Transmission compensation is constant at 0, so each command 89 request sends a zero
            // compensation after the date and time.
            _ = AddVariable(enumTLO.var_set_time_transmission_compensation, Types.eHandling.eHdlConstant, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_set_time_transmission_compensation, new int[0]).Constant = true;
            // Current date and time take the combined handling and are switched to dynamic at
            // once. Command 89 writes them and command 90 reads them.
            _ = AddVariable(enumTLO.var_current_date, dynamicOrConfiguration, new CAttrVarValueDate(1, 1, 2009));
            GetAttrVarValue(enumTLO.var_current_date, new int[0]).SetDynamic();
            _ = AddVariable(enumTLO.var_current_time_of_day, dynamicOrConfiguration, new CAttrVarValueTimeValue4(0));
            GetAttrVarValue(enumTLO.var_current_time_of_day, new int[0]).SetDynamic();
            // RTC flags as a bit enum over the items from the non-volatile clock item to the clock
            // uninitialized item; the last field of the command 90 reply.
            _ = AddVariable(enumTLO.var_rtc_flags, dynamicOrConfiguration, new CAttrVarValueBitEnum1(0),
                CreateBitEnum1Items(enumTLO.en_rtc_flags_non_volatile_clock, enumTLO.en_rtc_flags_clock_uninitialized));
            // Four four-byte message counters, volatile, switched to dynamic right after. Command
            // 94 reads them together, and the wired diagnosis overview menu lists them in the same
            // order.
            _ = AddVariable(enumTLO.var_messages_received_through_host, dynamicButLocalExecutionOnly, new CAttrVarValueUInt4(0));
            _ = AddVariable(enumTLO.var_messages_returned_to_host, dynamicButLocalExecutionOnly, new CAttrVarValueUInt4(0));
            _ = AddVariable(enumTLO.var_number_of_requests_forwarded_to_io_system, dynamicButLocalExecutionOnly, new CAttrVarValueUInt4(0));
            _ = AddVariable(enumTLO.var_number_of_responses_returned_from_io_system, dynamicButLocalExecutionOnly, new CAttrVarValueUInt4(0));
            GetAttrVarValue(enumTLO.var_messages_received_through_host, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_messages_returned_to_host, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_number_of_requests_forwarded_to_io_system, new int[0]).SetDynamic();
            GetAttrVarValue(enumTLO.var_number_of_responses_returned_from_io_system, new int[0]).SetDynamic();
            // The active serial protocol decides which termination setting is valid: HART's while
            // it equals the HART item's value, Modbus's while it equals the Modbus item's value.
            // Commands 133 and 134 read and write it.
            _ = AddVariable(enumTLO.var_active_serial_protocol, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_active_serial_protocol_hart, enumTLO.en_active_serial_protocol_modbus));

            // One configurable byte backs three HART setting views. Commands 135 and 136 transfer
            // this byte, not the views, so the views exist only as variables built over it.
            tmpVar2 = AddVariable(enumTLO.var_hart_active_setting, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            // Each CAttrVarValueEnum1Mask view takes the backing variable, two numbers and false.
            // The three HART settings use 0, 1 and 2 as the first number and 1 as the second, a
            // pattern the Modbus and Ethernet setting groups repeat.
            tmpAttrVarValue = new CAttrVarValueEnum1Mask(tmpVar2, 0, 1, false);
            _ = AddVariable(enumTLO.var_hart_polling_address_setting, dynamicOrConfiguration, tmpAttrVarValue, CreateEnumItems(enumTLO.en_hart_polling_address_setting_dipswitch, enumTLO.en_hart_polling_address_setting_software));

            tmpAttrVarValue = new CAttrVarValueEnum1Mask(tmpVar2, 1, 1, false);
            _ = AddVariable(enumTLO.var_hart_baudrate_setting, dynamicOrConfiguration, tmpAttrVarValue, CreateEnumItems(enumTLO.en_hart_baudrate_setting_dipswitch, enumTLO.en_hart_baudrate_setting_software));

            tmpAttrVarValue = new CAttrVarValueEnum1Mask(tmpVar2, 2, 1, false);
            // The termination setting uses the long overload: a handling object, the id, five zero
            // or false arguments, a null, the value, the items, a validity and no range. It is
            // valid only while the active serial protocol equals the HART item.
            _ = AddVariable(new CAttrVarHandling(dynamicOrConfiguration), enumTLO.var_hart_rs485_termination_setting, 0, 0, 0, false, 0, null, tmpAttrVarValue, CreateEnumItems(enumTLO.en_hart_rs485_termination_setting_dipswitch, enumTLO.en_hart_rs485_termination_setting_software), new CAttrVarValidity(GetVar(enumTLO.var_active_serial_protocol), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_active_serial_protocol_hart) }), null);

            // The polling address is handled and valid while its setting differs from
            // const_uint1_0; it has default 1 and range const_uint1_0 to const_uint1_63. With the
            // setting at 0 both checks fail, and the DIP address view below becomes the valid one.
            _ = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)),
                enumTLO.var_hart_polling_address, 0, 0, 0, false, 0, null, new CAttrVarValueUInt1(1),
                null, new CAttrVarValidity(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)),
                enumTLO.const_uint1_0, enumTLO.const_uint1_63);
            // The baudrate follows the same condition, with default 4 over the items from 1200 to
            // 115200 and no range. The DIP baudrate view below is valid exactly when this one is
            // not.
            _ = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_baudrate, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1(4), CreateEnumItems(enumTLO.en_hart_baudrate_1200, enumTLO.en_hart_baudrate_115200), new CAttrVarValidity(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), null);
            // Two helper validities, each true when the termination setting equals one item's
            // value: the DIP item here, the software item next. They hold no value and serve only
            // as operands.
            _ = AddVariable(enumTLO.var_validity_hart_term_dipswitch, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_hart_rs485_termination_setting_dipswitch) }));
            _ = AddVariable(enumTLO.var_validity_hart_term_software, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_hart_rs485_termination_setting_software) }));
            // The software termination is valid when the termination setting and the software
            // helper both hold, an and of the two. It is handled while the setting differs from 0
            // and defaults to the disconnected item's position 0.
            _ = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_rs485_termination, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_hart_rs485_termination_disconnected, enumTLO.en_hart_rs485_termination_connected), new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_software)), null);
            // A second, volatile backing byte for the HART DIP views. Commands 135 and 136
            // transfer it next to the setting byte.
            tmpVar2 = AddVariable(enumTLO.var_hart_dipswitch_setting, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            // The DIP polling address view uses 0 and 15 over the DIP byte, with the items dip_0
            // to dip_15. It is valid only while the polling address setting equals const_uint1_0.
            _ = AddVariable(new CAttrVarHandling(dynamicButLocalExecutionOnly), enumTLO.var_hart_polling_address_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(tmpVar2, 0, 15, false), CreateEnumItems(enumTLO.en_hart_polling_address_dip_0, enumTLO.en_hart_polling_address_dip_15), new CAttrVarValidity(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);
            // The DIP baudrate view uses 4 and 3 over the same byte, with the items from 9600 to
            // 57600. It is valid while the baudrate setting equals const_uint1_0.
            _ = AddVariable(new CAttrVarHandling(dynamicButLocalExecutionOnly), enumTLO.var_hart_baudrate_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(tmpVar2, 4, 3, false), CreateEnumItems(enumTLO.en_hart_baudrate_dip_9600, enumTLO.en_hart_baudrate_dip_57600), new CAttrVarValidity(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);
            // HART UDP port with default 5094, the last field of commands 135 and 136.
            // var_tcpudp_port further down starts at the same number.
            _ = AddVariable(enumTLO.var_hart_udp_port, dynamicOrConfiguration, new CAttrVarValueUInt2(5094));

            // Headline field controls: a menu with a style taken from the description of the style
            // id, followed by its label. The HART and Modbus menus put one before their serial
            // items and one before their Ethernet items.
            AddMenu(enumTLO.menu_field_control_headline_hart_serial, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_serial)));
            AddVariable(enumTLO.label_hart_serial);
            AddMenu(enumTLO.menu_field_control_headline_hart_ethernet, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_ethernet)));
            AddVariable(enumTLO.label_hart_ethernet);

            // The Modbus block mirrors the HART one: a backing setting byte with mask views for
            // polling address, baudrate and termination setting. Commands 137 and 138 transfer the
            // byte whole.
            tmpVar2 = AddVariable(enumTLO.var_modbus_active_setting, dynamicOrConfiguration, new CAttrVarValueUInt1(0));

            _ = AddVariable(enumTLO.var_modbus_polling_address_setting, dynamicOrConfiguration, new CAttrVarValueEnum1Mask(tmpVar2, 0, 1, false), CreateEnumItems(enumTLO.en_modbus_polling_address_setting_dipswitch, enumTLO.en_modbus_polling_address_setting_software));

            _ = AddVariable(enumTLO.var_modbus_baudrate_setting, dynamicOrConfiguration, new CAttrVarValueEnum1Mask(tmpVar2, 1, 1, false), CreateEnumItems(enumTLO.en_modbus_baudrate_setting_dipswitch, enumTLO.en_modbus_baudrate_setting_software));

            // Valid only while the active serial protocol equals the Modbus item; the counterpart
            // of the HART termination setting.
            _ = AddVariable(new CAttrVarHandling(dynamicOrConfiguration), enumTLO.var_modbus_rs485_termination_setting, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(tmpVar2, 2, 1, false), CreateEnumItems(enumTLO.en_modbus_rs485_termination_setting_dipswitch, enumTLO.en_modbus_rs485_termination_setting_software), new CAttrVarValidity(GetVar(enumTLO.var_active_serial_protocol), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_active_serial_protocol_modbus) }), null);

            // Polling address with default 1 in the range const_uint1_1 to const_uint1_247. It is
            // handled and valid while its setting differs from const_uint1_0.
            _ = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_modbus_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_modbus_polling_address, 0, 0, 0, false, 0, null, new CAttrVarValueUInt1(1), null, new CAttrVarValidity(GetVar(enumTLO.var_modbus_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.const_uint1_1, enumTLO.const_uint1_247);
            // Baudrate with default 5 over the items from 1200 to 115200. It is handled and valid
            // while its setting differs from const_uint1_0.
            _ = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_modbus_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_modbus_baudrate, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1(5), CreateEnumItems(enumTLO.en_modbus_baudrate_1200, enumTLO.en_modbus_baudrate_115200), new CAttrVarValidity(GetVar(enumTLO.var_modbus_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), null);
            // Helper validities for the Modbus termination setting, the same pair as for HART:
            // equal to the DIP item, equal to the software item.
            _ = AddVariable(enumTLO.var_validity_modbus_term_dipswitch, new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_modbus_rs485_termination_setting_dipswitch) }));
            _ = AddVariable(enumTLO.var_validity_modbus_term_software, new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_modbus_rs485_termination_setting_software) }));
            // Unlike its HART counterpart, the Modbus termination takes the plain combined
            // handling, not a condition. Its validity ands the termination setting with the
            // software helper.
            _ = AddVariable(new CAttrVarHandling(dynamicOrConfiguration), enumTLO.var_modbus_rs485_termination, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_modbus_rs485_termination_disconnected, enumTLO.en_modbus_rs485_termination_connected), new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_modbus_term_software)), null);

            // Parity defaults to 1 over the items from none to even, stop bits to 0 over 1 to 2.
            // Both are the last two fields of commands 137 and 138.
            _ = AddVariable(enumTLO.var_modbus_parity, dynamicOrConfiguration, new CAttrVarValueEnum1(1), CreateEnumItems(enumTLO.en_modbus_parity_none, enumTLO.en_modbus_parity_even));
            _ = AddVariable(enumTLO.var_modbus_stopbits, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_modbus_stopbits_1, enumTLO.en_modbus_stopbits_2));

            // The Modbus DIP byte is a bit enum, not a plain one-byte value like the HART DIP
            // byte. The Modbus DIP address and baudrate views are built over it.
            tmpVar2 = AddVariable(enumTLO.var_modbus_dipswitch_setting, dynamicButLocalExecutionOnly, new CAttrVarValueBitEnum1(0));

            // Modbus UDP port with default 502.
            _ = AddVariable(enumTLO.var_modbus_udp_port, dynamicOrConfiguration, new CAttrVarValueUInt2(502));

            // The Modbus DIP address view reuses the HART DIP address items through GetEnumItems,
            // wrapped in a new CAttrVarEnums, rather than making items of its own. It is valid
            // while the Modbus address setting equals const_uint1_0.
            _ = AddVariable(new CAttrVarHandling(dynamicButLocalExecutionOnly), enumTLO.var_modbus_polling_address_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(tmpVar2, 0, 15, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_polling_address_dip_0, enumTLO.en_hart_polling_address_dip_15)), new CAttrVarValidity(GetVar(enumTLO.var_modbus_polling_address_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);
            // Helpers for the shared DIP termination view: each ands one protocol's termination
            // setting with that protocol's DIP item check.
            _ = AddVariable(enumTLO.var_validity_hart_rs485_termination_dip, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_dipswitch)));
            _ = AddVariable(enumTLO.var_validity_modbus_rs485_termination_dip, new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_modbus_term_dipswitch)));
            // One termination DIP view for both protocols, built with 6 and 1 over the HART DIP
            // byte and offering the HART termination items. It is valid when either helper holds,
            // an or of the two.
            _ = AddVariable(new CAttrVarHandling(dynamicButLocalExecutionOnly), enumTLO.var_rs485_termination_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(GetVar(enumTLO.var_hart_dipswitch_setting), 6, 1, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_rs485_termination_disconnected, enumTLO.en_hart_rs485_termination_connected)), new CAttrVarValidity(GetVar(enumTLO.var_validity_hart_rs485_termination_dip), enumLogicComparison.enOr, GetVar(enumTLO.var_validity_modbus_rs485_termination_dip)), null);
            // The Modbus DIP baudrate view uses 4 and 3 over the Modbus DIP byte and reuses the
            // HART DIP baudrate items.
            _ = AddVariable(new CAttrVarHandling(dynamicButLocalExecutionOnly), enumTLO.var_modbus_baudrate_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(tmpVar2, 4, 3, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_baudrate_dip_9600, enumTLO.en_hart_baudrate_dip_57600)), new CAttrVarValidity(GetVar(enumTLO.var_modbus_baudrate_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);

            // Headline and label for the register order part of the screens.
            AddMenu(enumTLO.menu_field_control_headline_hart_register_order, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_register_order)));
            AddVariable(enumTLO.label_hart_register_order);

            // The Ethernet mode byte backs two views, IP address mode and DNS server mode, with 0
            // and 1 as the first number. Commands 139 and 140 transfer this byte and the five
            // address values.
            tmpVar2 = AddVariable(enumTLO.var_ether_mode_setting, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_ether_ip_address_mode, dynamicOrConfiguration, new CAttrVarValueEnum1Mask(tmpVar2, 0, 1, false), CreateEnumItems(enumTLO.en_ether_ip_address_mode_automatic, enumTLO.en_ether_ip_address_mode_manual));
            _ = AddVariable(enumTLO.var_ether_dns_server_mode, dynamicOrConfiguration, new CAttrVarValueEnum1Mask(tmpVar2, 1, 1, false), CreateEnumItems(enumTLO.en_ether_dns_server_mode_automatic, enumTLO.en_ether_dns_server_mode_manual));
            // Netmask, gateway, IP address and both DNS servers are handled while the IP address
            // mode differs from const_uint1_0. All five follow the IP address mode, and each
            // starts from a dotted address string.
            _ = AddVariable(enumTLO.var_ether_netmask, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("255.255.255.0"));
            _ = AddVariable(enumTLO.var_ether_gateway_address, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
            _ = AddVariable(enumTLO.var_ether_ip_address, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("192.168.1.1"));
            _ = AddVariable(enumTLO.var_ether_dns1, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
            _ = AddVariable(enumTLO.var_ether_dns2, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));

            // The two Ethernet write methods. The first is an item of the online Ethernet menu;
            // the quiet one is an item of the offline field control list.
            AddMethod(enumTLO.method_write_ethernet_variables);
            AddMethod(enumTLO.method_write_ethernet_variables_quiet);
            // An eight-byte sub device MAC address, the last field of commands 142 and 143.
            _ = AddVariable(enumTLO.var_sub_device_mac_address, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[8], 8));

            // Fast pipe request of six bytes for command 146; Constant is cleared on it after
            // registration.
            _ = AddVariable(enumTLO.var_fast_pipe_request, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[6], 6));
            GetAttrVarValue(enumTLO.var_fast_pipe_request, new int[0]).Constant = false;
            // The command 146 reply starts from one byte with size argument 6. The command 147
            // reply, next, starts from one byte with size argument 0.
            _ = AddVariable(enumTLO.var_fast_pipe_response, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[1], 6));
            GetAttrVarValue(enumTLO.var_fast_pipe_response, new int[0]).Constant = false;
            _ = AddVariable(enumTLO.var_fast_pipe_response147, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[1], 0));
            GetAttrVarValue(enumTLO.var_fast_pipe_response147, new int[0]).Constant = false;
            // The 146 reply gets a refresh relation to the TloId of the 147 reply. That reply is
            // registered first because GetTlo has to find it to supply the id.
            GetAttrVarValue(enumTLO.var_fast_pipe_response, new int[0]).AddRefreshRelation(GetTlo(enumTLO.var_fast_pipe_response147, new int[0]).TloId);
            // Modbus swap is a one-byte enum with default 0 over the items swap_0 to swap_2.
            // Command 150 writes it and command 151 reads it.
            _ = AddVariable(enumTLO.var_modbus_swap, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_modbus_swap_0, enumTLO.en_modbus_swap_2));
            // A five-byte unique id for command 154 and the MAC address for command 155, both
            // marked non-persistent.
            _ = AddVariable(enumTLO.var_force_device_identification_unique_id, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[5], 5));
            GetAttrVarValue(enumTLO.var_force_device_identification_unique_id, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_mac_address, dynamicButLocalExecutionOnly, new CAttrVarValueMacAddress());
            GetAttrVarValue(enumTLO.var_mac_address, new int[0]).SetNonPersistent();

            // AMS TCP port with default 33333. Command 156 writes it and command 157 reads it.
            _ = AddVariable(enumTLO.var_ams_tcp_port, dynamicOrConfiguration, new CAttrVarValueUInt2(33333));

            // Addressing method defaults to 1 over the items from manual to auto, served by
            // commands 162 and 163. Reroute mode defaults to 0, served by 165 and 166.
            _ = AddVariable(enumTLO.var_addressing_method, dynamicOrConfiguration, new CAttrVarValueEnum1(1), CreateEnumItems(enumTLO.en_addressing_method_manual, enumTLO.en_addressing_method_auto));
            _ = AddVariable(enumTLO.var_reroute_mode, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_reroute_mode_inactive, enumTLO.en_reroute_mode_active));

            // Stored and active bandwidth profile both start at the normal item's value cast to
            // byte. The stored one takes the combined handling and is written by command 158. The
            // active one is volatile and is only read, with the stored one, by command 159.
            _ = AddVariable(enumTLO.var_bandwidth_profile_stored, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_bandwidth_profile_normal)), CreateEnumItems(enumTLO.en_bandwidth_profile_low_power, enumTLO.en_bandwidth_profile_high_performance));
            // The active profile reuses the stored profile's item range through GetEnumItems
            // instead of creating the items a second time.
            _ = AddVariable(enumTLO.var_bandwidth_profile_active, dynamicButLocalExecutionOnly, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_bandwidth_profile_normal)), new CAttrVarEnums(GetEnumItems(enumTLO.en_bandwidth_profile_low_power, enumTLO.en_bandwidth_profile_high_performance)));

            // Fields for command 167, which maps a register, 168, which unmaps one, and 169, which
            // reads the list. Enum defaults are item values cast to byte, which keeps only the low
            // eight bits.
            _ = AddVariable(enumTLO.var_modbus_map_unique_id, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[5], 5));
            _ = AddVariable(enumTLO.var_modbus_map_long_tag, dynamicOrConfiguration, new CAttrVarValueAsciiString(string.Empty, 32));
            _ = AddVariable(enumTLO.var_modbus_map_register_type, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_modbus_map_register_type_input_register)), CreateEnumItems(enumTLO.en_modbus_map_register_type_holding_status, enumTLO.en_modbus_map_register_type_input_register));
            _ = AddVariable(enumTLO.var_modbus_map_register_number, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_modbus_map_information_code, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_modbus_map_information_code_hart_status)), CreateEnumItems(enumTLO.en_modbus_map_information_code_hart_status, enumTLO.en_modbus_map_information_code_discrete_variables));
            _ = AddVariable(enumTLO.var_modbus_map_mapping_code, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_modbus_map_swap_option, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_modbus_map_swap_option_1)), CreateEnumItems(enumTLO.en_modbus_map_swap_option_1, enumTLO.en_modbus_map_swap_option_4));
            _ = AddVariable(enumTLO.var_modbus_map_unmapping_action, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_modbus_map_unmapping_action_cancel_single_register)), CreateEnumItems(enumTLO.en_modbus_map_unmapping_action_cancel_single_register, enumTLO.en_modbus_map_unmapping_action_cancel_all_existing_registers_mapping));
            _ = AddVariable(enumTLO.var_modbus_map_number_of_list_entries_to_read, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_modbus_map_start_index, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_modbus_map_list_entries_number, dynamicButLocalExecutionOnly, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_modbus_map_list_entry_size, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_modbus_map_entries, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 0));
            // All thirteen map fields are marked temporary after registration, so each lookup
            // needs its AddVariable above.
            GetAttrVarValue(enumTLO.var_modbus_map_unique_id, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_long_tag, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_register_type, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_register_number, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_information_code, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_mapping_code, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_swap_option, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_unmapping_action, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_number_of_list_entries_to_read, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_start_index, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_list_entries_number, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_list_entry_size, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_modbus_map_entries, new int[0]).SetTemporary();
            // Units code fixed at 0 and marked constant.
            _ = AddVariable(enumTLO.var_values_units_code, dynamicOrConfiguration, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_values_units_code, new int[0]).Constant = true;

            // Long tag field of the command 177 reply, 32 characters bounded 0 to 32. It is a
            // separate variable from var_long_tag, so a command 177 reply leaves the device long
            // tag as it was.
            _ = base.AddVariable(enumTLO.var_long_tag_response_cmd177, dynamicOrConfiguration, null, new CAttrVarValueAsciiString(string.Empty, 32),
                enumTLO.const_uint1_0, enumTLO.const_uint1_32);

            // Command 176 request: one byte with size argument 37, no handling, marked
            // non-persistent. Its reply is the 54-byte coordinate value.
            _ = AddVariable(enumTLO.var_request_cmd176, new CAttrVarValueOctetString(new byte[1], 37));
            GetAttrVarValue(enumTLO.var_request_cmd176, new int[0]).SetNonPersistent();
            // Command 177 request: 54 bytes, Constant cleared, then marked temporary. Its reply
            // fields are the long address, the reply long tag, the range and x, y and z.
            _ = AddVariable(enumTLO.var_request_cmd177, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[54], 54));
            GetAttrVarValue(enumTLO.var_request_cmd177, new int[0]).Constant = false;
            GetAttrVarValue(enumTLO.var_request_cmd177, new int[0]).SetTemporary();
            // Range and coordinate reals start at 0 and are marked constant. x and y are also
            // marked temporary, while range and z are not.
            _ = AddVariable(enumTLO.var_range_value, dynamicOrConfiguration, new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.var_range_value, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.var_x_coordinate_value, dynamicOrConfiguration, new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.var_x_coordinate_value, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_x_coordinate_value, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.var_y_coordinate_value, dynamicOrConfiguration, new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.var_y_coordinate_value, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_y_coordinate_value, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.var_z_coordinate_value, dynamicOrConfiguration, new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.var_z_coordinate_value, new int[0]).Constant = true;
            // A 54-byte coordinate value, the command 176 reply, marked non-persistent.
            _ = AddVariable(enumTLO.var_coordinate_value, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[54], 54));
            GetAttrVarValue(enumTLO.var_coordinate_value, new int[0]).SetNonPersistent();
            // Fields of the command 170 reply: period, period index, reliability and stability in
            // percent, latency with the millisecond unit text from _csUnitTextMilliseconds, and
            // lost packets. All are volatile and constant.
            _ = AddVariable(enumTLO.Var_statistics_period, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.Var_statistics_period, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.Var_period_index, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.Var_period_index, new int[0]).Constant = true;
            // The percent unit is the label of the percent unit code item, fetched by GetLabel.
            _ = AddVariable(enumTLO.Var_reliability, dynamicButLocalExecutionOnly, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)), new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.Var_reliability, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.Var_stability, dynamicButLocalExecutionOnly, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)), new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.Var_stability, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.Var_latency, dynamicButLocalExecutionOnly, new CAttrVarUnit(_csUnitTextMilliseconds), new CAttrVarValueUInt4(0));
            GetAttrVarValue(enumTLO.Var_latency, new int[0]).Constant = true;
            _ = AddVariable(enumTLO.Var_lost_upstream_packets, dynamicButLocalExecutionOnly, new CAttrVarValueUInt4(0));
            GetAttrVarValue(enumTLO.Var_lost_upstream_packets, new int[0]).Constant = true;

            // Headlines for the two parts of the wireless overview menu, each a styled field
            // control followed by its label.
            AddMenu(enumTLO.menu_field_control_headline_overvirew_system_capabilities, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_overvirew_system_capabilities)));
            AddVariable(enumTLO.label_overvirew_system_capabilities);
            AddMenu(enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_overvirew_lifetime_network_statistics)));
            AddVariable(enumTLO.label_overvirew_lifetime_network_statistics);

            // Request and reply pairs for commands 171, 174 and 175, each marked non-persistent.
            // The requests are 7, 8 and 5 bytes; the replies start from one byte with size
            // argument 0.
            _ = AddVariable(enumTLO.Var_request_cmd171, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[7], 7));
            GetAttrVarValue(enumTLO.Var_request_cmd171, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.Var_response_cmd171, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[1], 0));
            GetAttrVarValue(enumTLO.Var_response_cmd171, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_request_cmd174, new CAttrVarValueOctetString(new byte[8], 8));
            GetAttrVarValue(enumTLO.var_request_cmd174, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_path_value, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 0));
            GetAttrVarValue(enumTLO.var_path_value, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_request175, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[5], 5));
            GetAttrVarValue(enumTLO.var_request175, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_response175, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 0));
            GetAttrVarValue(enumTLO.var_response175, new int[0]).SetNonPersistent();
            // Module index is the request of commands 226, 227, 228, 231 and 233 and the first
            // field of each of their replies; constant, default 0.
            _ = AddVariable(enumTLO.var_module_index, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_module_index, new int[0]).Constant = true;
            // Module strings of 16, 16 and 20 characters, returned by commands 226, 227 and 228.
            _ = AddVariable(enumTLO.var_software_version, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            _ = AddVariable(enumTLO.var_serial_number, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            _ = AddVariable(enumTLO.var_ext_order_code, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 20));
            // Timestamp for the diagnostic status, marked temporary. It has to exist before the
            // status value below is built, because that value is given its TLO.
            _ = AddVariable(enumTLO.var_timestamp_of_status, dynamicButLocalExecutionOnly, new CAttrVarValueTimeValue4(0));
            GetAttrVarValue(enumTLO.var_timestamp_of_status, new int[0]).SetTemporary();
            // Diagnostic status labels, added by id only, with no value.
            _ = AddVariable(enumTLO.var_diagnostic_status_StartUp);
            _ = AddVariable(enumTLO.var_diagnostic_status_Good);
            _ = AddVariable(enumTLO.var_diagnostic_status_OutOfSpecification);
            _ = AddVariable(enumTLO.var_diagnostic_status_Maintenance);
            _ = AddVariable(enumTLO.var_diagnostic_status_Service);
            _ = AddVariable(enumTLO.var_diagnostic_status_Failure);
            // The diagnostic status value gets the timestamp TLO, looked up by its name through
            // ToString. It is switched to dynamic and returned by command 231 with the highest
            // priority diagnosis number.
            _ = AddVariable(enumTLO.var_diagnostic_status, dynamicButLocalExecutionOnly, new CAttrVarValueEnum1(0, GetTlo(enumTLO.var_timestamp_of_status.ToString())), CreateEnumItems(enumTLO.en_diagnostic_status_ok, enumTLO.en_diagnostic_status_failure));
            GetAttrVarValue(enumTLO.var_diagnostic_status, new int[0]).SetDynamic();
            _ = AddVariable(enumTLO.var_present_highest_priority_diagnosis_number, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_present_highest_priority_diagnosis_number, new int[0]).SetDynamic();
            // Order code of 20 characters, returned by command 233.
            _ = AddVariable(enumTLO.var_order_code, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 20));
            // SI units only takes the combined condition built near the start and reuses the SI
            // item range through GetEnumItems. Commands 512 and 513 carry it after the country
            // code.
            _ = AddVariable(enumTLO.var_si_units_only, siUnitsHandling, new CAttrVarValueEnum1(0), new CAttrVarEnums(GetEnumItems(enumTLO.en_si_units_only_no_restrictions, enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only)));

            // Four join keys, each a four-byte password value bounded by const_uint1_1 and
            // const_uint1_8 and then marked temporary. Command 768 writes all four and echoes
            // them.
            _ = base.AddVariable(enumTLO.var_join_key_1, dynamicOrConfiguration, null, new CAttrVarValueUInt4PasswordJoinKey(0),
                enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            _ = base.AddVariable(enumTLO.var_join_key_2, dynamicOrConfiguration, null, new CAttrVarValueUInt4PasswordJoinKey(0),
                enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            _ = base.AddVariable(enumTLO.var_join_key_3, dynamicOrConfiguration, null, new CAttrVarValueUInt4PasswordJoinKey(0),
                enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            _ = base.AddVariable(enumTLO.var_join_key_4, dynamicOrConfiguration, null, new CAttrVarValueUInt4PasswordJoinKey(0),
                enumTLO.const_uint1_1, enumTLO.const_uint1_8);

            GetAttrVarValue(enumTLO.var_join_key_1, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_2, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_3, new int[0]).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_4, new int[0]).SetTemporary();

            // Join and global advertising methods, both items of the online wireless setup menu.
            AddMethod(enumTLO.method_join_network);
            AddMethod(enumTLO.method_activate_global_advertising);

            // Network tag of 32 characters, bounded 0 to 32, served by commands 775 and 776. The
            // network id, two bytes, is served by 773 and 774.
            _ = base.AddVariable(enumTLO.var_network_tag, dynamicOrConfiguration, null, new CAttrVarValueAsciiString(string.Empty, 32),
                enumTLO.const_uint1_0, enumTLO.const_uint1_32);
            _ = AddVariable(enumTLO.var_network_id, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            // Global advertising timeout has constant handling, the minute item's label as unit,
            // default 5, and is marked temporary. Command 152 writes it and echoes it.
            _ = AddVariable(enumTLO.var_global_advertising_timeout, Types.eHandling.eHdlConstant, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_min)), new CAttrVarValueUInt1(5));
            GetAttrVarValue(enumTLO.var_global_advertising_timeout, new int[0]).SetTemporary();

            // UTC date and time are volatile and served by commands 793 and 794. Radio power, an
            // enum over the 0 dB to 10 dB items, is served by 797 and 798.
            _ = AddVariable(enumTLO.var_utc_date, dynamicButLocalExecutionOnly, new CAttrVarValueDate(1, 1, 2009));
            _ = AddVariable(enumTLO.var_utc_time, dynamicButLocalExecutionOnly, new CAttrVarValueTimeValue4(0));
            _ = AddVariable(enumTLO.var_radio_power, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_radio_power_0db, enumTLO.en_radio_power_10db));

            // Command 814 reply data, empty and non-persistent. The request is four const_uint1_0
            // fields.
            _ = AddVariable(enumTLO.var_cmd_814_reponse_data, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[0], 0));
            GetAttrVarValue(enumTLO.var_cmd_814_reponse_data, new int[0]).SetNonPersistent();

            // A five-byte long address for command 816, which sends it after a constant zero;
            // built temporary and non-constant before registration.
            tmpAttrVarValue = new CAttrVarValueOctetString(new byte[5], 5);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_sub_device_delete_longaddress, tmpAttrVarValue);
            // Channel blacklist: the bit count is volatile, and the current and pending values are
            // two-byte. Command 817 reads all three, and command 818 writes the bit count and
            // pending value.
            _ = AddVariable(enumTLO.var_channel_blacklist_num_bits, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_channel_blacklist_current, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            _ = AddVariable(enumTLO.var_channel_blacklist_pending, dynamicOrConfiguration, new CAttrVarValueUInt2(0));

            // A local copy of the pending value, marked local after registration; commands 817 and
            // 818 do not carry it.
            _ = AddVariable(enumTLO.var_channel_blacklist_pending_local, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_channel_blacklist_pending_local, new int[0]).SetLocal();

            AddMethod(enumTLO.method_write_channel_blacklist);
            // Channel selection labels: three status texts, then one per channel from 0 to 15.
            _ = AddVariable(enumTLO.label_channel_selection_status_okay);
            _ = AddVariable(enumTLO.label_channel_selection_status_too_few);
            _ = AddVariable(enumTLO.label_channel_selection_status_even);
            _ = AddVariable(enumTLO.label_channel_selection_channel_0);
            _ = AddVariable(enumTLO.label_channel_selection_channel_1);
            _ = AddVariable(enumTLO.label_channel_selection_channel_2);
            _ = AddVariable(enumTLO.label_channel_selection_channel_3);
            _ = AddVariable(enumTLO.label_channel_selection_channel_4);
            _ = AddVariable(enumTLO.label_channel_selection_channel_5);
            _ = AddVariable(enumTLO.label_channel_selection_channel_6);
            _ = AddVariable(enumTLO.label_channel_selection_channel_7);
            _ = AddVariable(enumTLO.label_channel_selection_channel_8);
            _ = AddVariable(enumTLO.label_channel_selection_channel_9);
            _ = AddVariable(enumTLO.label_channel_selection_channel_10);
            _ = AddVariable(enumTLO.label_channel_selection_channel_11);
            _ = AddVariable(enumTLO.label_channel_selection_channel_12);
            _ = AddVariable(enumTLO.label_channel_selection_channel_13);
            _ = AddVariable(enumTLO.label_channel_selection_channel_14);
            _ = AddVariable(enumTLO.label_channel_selection_channel_15);
            // Network access mode, an enum over the items from all to none. Command 821 writes it
            // and 822 reads it.
            _ = AddVariable(enumTLO.var_network_access_mode, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_network_access_mode_all, enumTLO.en_network_access_mode_none));

            // Five-byte long address of the selected device, built temporary and non-constant. It
            // is the first field of commands 177, 180 to 183, 840 and the second form of 835.
            tmpAttrVarValue = new CAttrVarValueOctetString(new byte[5], 5);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_longaddress, tmpAttrVarValue);

            // Request and reply of the first form of command 835, both non-persistent.
            _ = AddVariable(enumTLO.var_read_burst_message_list_request, new CAttrVarValueOctetString(new byte[5], 5));
            GetAttrVarValue(enumTLO.var_read_burst_message_list_request, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_read_burst_message_list_response, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 0));
            GetAttrVarValue(enumTLO.var_read_burst_message_list_response, new int[0]).SetNonPersistent();

            // Burst list, KPI list and topology are empty temporary ASCII strings with size
            // argument 0.
            tmpAttrVarValue = new CAttrVarValueAsciiString(string.Empty, 0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_burst_list, tmpAttrVarValue);
            // The burst slots that the read burst list method turns into the burst list.
            _ = AddVariable(enumTLO.var_device_burst_num_cmds, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_device_burst_num_cmds).SetTemporary();
            // Twenty command and packet slots. enumTLO plus i gives the i-th id after the first,
            // so the twenty cmd ids and the twenty packet ids must each be consecutive in the
            // enum. At i = 19 the loop adds cmd1 + 19 and packets1 + 19.
            for (int i = 0; i < 20; i++)
            {
                // Commands are two-byte and packet counts four-byte; each is marked temporary
                // right after it is added, through the lookup overload without an index array.
                _ = AddVariable(enumTLO.var_device_burst_cmd1 + i, new CAttrVarValueUInt2(0));
                GetAttrVarValue(enumTLO.var_device_burst_cmd1 + i).SetTemporary();
                _ = AddVariable(enumTLO.var_device_burst_packets1 + i, new CAttrVarValueUInt4(0));
                GetAttrVarValue(enumTLO.var_device_burst_packets1 + i).SetTemporary();
            }
            tmpAttrVarValue = new CAttrVarValueAsciiString(string.Empty, 0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_kpi_list, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueAsciiString(string.Empty, 0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_Topology, tmpAttrVarValue);

            // Fields of the command 840 reply: graph, frame, link and neighbour counts, latency,
            // join count and the date and time of the latest join. Each is built temporary and
            // non-constant before registration.
            tmpAttrVarValue = new CAttrVarValueUInt2(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_number_of_graphs, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueUInt2(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_number_of_frames, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueUInt2(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_number_of_links, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueUInt1(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_number_of_neighbours, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueTimeValue4(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_communication_latency, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueUInt2(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_number_of_joins, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueDate(1, 1, 2000);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_recent_join_date, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueTimeValue4(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_recent_join_time, tmpAttrVarValue);

            // Request and reply of command 836, five bytes each, both non-persistent.
            _ = AddVariable(enumTLO.var_write_flush_device_request, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[5], 5));
            GetAttrVarValue(enumTLO.var_write_flush_device_request, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_write_flush_device_response, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[5], 5));
            GetAttrVarValue(enumTLO.var_write_flush_device_response, new int[0]).SetNonPersistent();
            // Command 843 request of five bytes and a reply starting from one byte with size
            // argument 0.
            _ = AddVariable(enumTLO.Var_request843, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[5], 5));
            _ = AddVariable(enumTLO.Var_response843, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 0));
            // The command 842 request value stays in tmpAttrVarValue after registration, so the
            // refresh link added after the reply lands on the registered request.
            tmpAttrVarValue = new CAttrVarValueOctetString(new byte[6], 6);
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.Var_request842, tmpAttrVarValue);
            _ = AddVariable(enumTLO.Var_response842, dynamicOrConfiguration, new CAttrVarValueOctetString(new byte[6], 6));
            // Runs after the reply is registered, because GetTlo has to find it to supply its
            // TloId.
            tmpAttrVarValue.AddRefreshRelation(GetTlo(enumTLO.Var_response842, new int[0]).TloId);

            // Engineering mode is local, has unsynchronized storages and defaults to 0 over the
            // items from disabled to enabled. The offline topology, shadow list and Modbus list
            // menus are valid only while it equals the enabled item.
            _ = AddVariable(enumTLO.var_engineering_mode, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_engineering_mode_disabled, enumTLO.en_engineering_mode_enabled));
            GetAttrVarValue(enumTLO.var_engineering_mode, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_engineering_mode, new int[0]).UnsynchronizedStorages = true;
            // Four 32-character address strings with no handling.
            _ = AddVariable(enumTLO.var_fw_addressdata, new CAttrVarValueAsciiString(string.Empty, 32));

            _ = AddVariable(enumTLO.var_fw_addressdataupdate, new CAttrVarValueAsciiString(string.Empty, 32));

            _ = AddVariable(enumTLO.var_fw_deviceaddressdata, new CAttrVarValueAsciiString(string.Empty, 32));

            _ = AddVariable(enumTLO.var_fw_deviceaddressdataupdate, new CAttrVarValueAsciiString(string.Empty, 32));

            // Function labels, then warning, error and headline labels used by the list screens.
            _ = AddVariable(enumTLO.label_function_reset);
            _ = AddVariable(enumTLO.label_function_self_test);
            _ = AddVariable(enumTLO.label_function_set_dtm_addresses);
            _ = AddVariable(enumTLO.label_function_set_device_addresses);
            _ = AddVariable(enumTLO.label_function_shadow_list);
            _ = AddVariable(enumTLO.label_function_enp);
            _ = AddVariable(enumTLO.label_function_about);
            _ = AddVariable(enumTLO.label_warnings_same_value);
            _ = AddVariable(enumTLO.label_error_double_entries);
            _ = AddVariable(enumTLO.label_error_register_range);
            _ = AddVariable(enumTLO.label_error_incomplete_mapping);
            _ = AddVariable(enumTLO.label_csv_header);
            _ = AddVariable(enumTLO.label_kpi_headline_time_of_joins);
            _ = AddVariable(enumTLO.label_kpi_headline_neighbors);
            _ = AddVariable(enumTLO.label_kpi_headline_rssi);

            // The device name keeps the full literal, not the shortened tag text, with size
            // argument 0. Name, description, status and status timestamp are all constant and
            // temporary, the last two 16 characters with a placeholder text.
            _ = AddVariable(enumTLO.var_device_name, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString("WirelessHART Fieldgate / SWG70 / V2.xx", 0));
            GetAttrVarValue(enumTLO.var_device_name).Constant = true;
            GetAttrVarValue(enumTLO.var_device_name).SetTemporary();
            _ = AddVariable(enumTLO.var_device_description, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString("Wireless Gateway", 0));
            GetAttrVarValue(enumTLO.var_device_description).Constant = true;
            GetAttrVarValue(enumTLO.var_device_description).SetTemporary();
            _ = AddVariable(enumTLO.var_device_status, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString("-/-", 16));
            GetAttrVarValue(enumTLO.var_device_status).Constant = true;
            GetAttrVarValue(enumTLO.var_device_status).SetTemporary();
            _ = AddVariable(enumTLO.var_device_status_timestamp, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString("-/-", 16));
            GetAttrVarValue(enumTLO.var_device_status_timestamp).Constant = true;
            GetAttrVarValue(enumTLO.var_device_status_timestamp).SetTemporary();

            // DDC variables: user level, lock state, ident check result and modified value are
            // temporary. Refresh time, default 10, and dead retries, default 1, are local.
            _ = AddVariable(enumTLO.__DDC__FDTUserLevel, dynamicOrConfiguration, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC__FDTUserLevel, new int[0]).SetTemporary();
            _ = AddVariable(enumTLO.__DDC__DATASETLOCKSTATE, dynamicOrConfiguration, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC__DATASETLOCKSTATE, new int[0]).SetTemporary();
            _ = AddVariable(enumTLO.__DDC__DYNAMIC_REFRESHTIME, dynamicOrConfiguration, new CAttrVarValueInt4(10));
            GetAttrVarValue(enumTLO.__DDC__DYNAMIC_REFRESHTIME).SetLocal();
            _ = AddVariable(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT, dynamicOrConfiguration, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT, new int[0]).SetTemporary();
            _ = AddVariable(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED, dynamicOrConfiguration, new CAttrVarValueInt4(10));
            GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED, new int[0]).SetTemporary();
            _ = AddVariable(enumTLO.__DDC__DR_DEAD_RETRIES, dynamicOrConfiguration, new CAttrVarValueUInt4(1));
            GetAttrVarValue(enumTLO.__DDC__DR_DEAD_RETRIES, new int[0]).SetLocal();
            // Addressing mode defaults to the short address item, protocol id to the classic UDP
            // item. Both are local with unsynchronized storages, like the TCP/UDP address, port
            // and mode below.
            _ = AddVariable(enumTLO.var_addressing_mode, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_addressing_mode_short_address)), CreateEnumItems(enumTLO.en_addressing_mode_short_address, enumTLO.en_addressing_mode_long_address));
            GetAttrVarValue(enumTLO.var_addressing_mode, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_addressing_mode, new int[0]).UnsynchronizedStorages = true;
            _ = AddVariable(enumTLO.var_active_protocol_id, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_active_protocol_id_hart_udp_classic)), CreateEnumItems(enumTLO.en_active_protocol_id_hart_basic, enumTLO.en_active_protocol_id_hart_udp_classic));
            GetAttrVarValue(enumTLO.var_active_protocol_id, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_active_protocol_id, new int[0]).UnsynchronizedStorages = true;
            // The bus address has unsynchronized storages and Constant cleared, but is not marked
            // local.
            _ = AddVariable(enumTLO.__DDC__BUS_ADDRESS, dynamicOrConfiguration, new CAttrVarValueUInt1(1));
            GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS, new int[0]).UnsynchronizedStorages = true;
            GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS, new int[0]).Constant = false;
            _ = AddVariable(enumTLO.var_tcpudp_address, dynamicOrConfiguration, new CAttrVarValueAsciiString("192.168.1.1", 40));
            GetAttrVarValue(enumTLO.var_tcpudp_address, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_address, new int[0]).UnsynchronizedStorages = true;
            _ = AddVariable(enumTLO.var_tcpudp_port, dynamicOrConfiguration, new CAttrVarValueUInt2(5094));
            GetAttrVarValue(enumTLO.var_tcpudp_port, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_port, new int[0]).UnsynchronizedStorages = true;
            _ = AddVariable(enumTLO.var_tcpudp_mode, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_tcpudp_mode_udp, enumTLO.en_tcpudp_mode_tcp));
            GetAttrVarValue(enumTLO.var_tcpudp_mode, new int[0]).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_mode, new int[0]).UnsynchronizedStorages = true;
            // The request addresses menu lists the bus address and the DDC tag.
            AddMenu(enumTLO.menu_request_adresses, new enumTLO[]
            {
                enumTLO.__DDC__BUS_ADDRESS,
                enumTLO.__DDC__TAG
            });
            // Offline identification items, the same nine in the same order as the online
            // identification menu further down.
            AddMenu(enumTLO.menu_parameter_identification, new enumTLO[]
            {
                enumTLO.var_long_tag,
                enumTLO.var_short_tag,
                enumTLO.var_descriptor,
                enumTLO.var_date_code,
                enumTLO.var_message,
                enumTLO.var_serial_number,
                enumTLO.var_ext_order_code,
                enumTLO.var_order_code,
                enumTLO.var_country_code
            });
            // Offline wireless setup lists only the stored bandwidth profile; the online print
            // variant lists the active profile before it.
            AddMenu(enumTLO.menu_parameter_wireless_communication_setup, new enumTLO[]
            {
                enumTLO.var_network_tag,
                enumTLO.var_network_id,
                enumTLO.var_current_date,
                enumTLO.var_current_time_of_day,
                enumTLO.var_utc_date,
                enumTLO.var_utc_time,
                enumTLO.var_network_access_mode,
                enumTLO.var_radio_power,
                enumTLO.var_bandwidth_profile_stored
            });
            AddMenu(enumTLO.menu_parameter_wireless_communication_setup_online_print, new enumTLO[]
            {
                enumTLO.var_network_tag,
                enumTLO.var_network_id,
                enumTLO.var_current_date,
                enumTLO.var_current_time_of_day,
                enumTLO.var_utc_date,
                enumTLO.var_utc_time,
                enumTLO.var_network_access_mode,
                enumTLO.var_radio_power,
                enumTLO.var_bandwidth_profile_active,
                enumTLO.var_bandwidth_profile_stored
            });
            // Menus can hold menus: this one holds only the setup menu.
            AddMenu(enumTLO.menu_parameter_wireless_communication, new enumTLO[]
            {
                enumTLO.menu_parameter_wireless_communication_setup
            });
            // Serial interface menu: both termination settings, both software terminations, the
            // shared DIP view and the protocol selector. The validities set above decide per
            // protocol which of them are valid.
            AddMenu(enumTLO.menu_parameter_wired_interfaces_serial, new enumTLO[]
            {
                enumTLO.var_hart_rs485_termination_setting,
                enumTLO.var_modbus_rs485_termination_setting,
                enumTLO.var_hart_rs485_termination,
                enumTLO.var_modbus_rs485_termination,
                enumTLO.var_rs485_termination_dip,
                enumTLO.var_active_serial_protocol
            });
            // Offline Ethernet menu; the online one adds the MAC address and the Ethernet write
            // method.
            AddMenu(enumTLO.menu_parameter_wired_interfaces_ethernet, new enumTLO[]
            {
                enumTLO.var_ether_ip_address_mode,
                enumTLO.var_ether_ip_address,
                enumTLO.var_ether_netmask,
                enumTLO.var_ether_gateway_address,
                enumTLO.var_ether_dns1,
                enumTLO.var_ether_dns2
            });
            AddMenu(enumTLO.menu_parameter_wired_interfaces_ethernet_online, new enumTLO[]
            {
                enumTLO.var_ether_ip_address_mode,
                enumTLO.var_ether_ip_address,
                enumTLO.var_ether_netmask,
                enumTLO.var_ether_gateway_address,
                enumTLO.var_ether_dns1,
                enumTLO.var_ether_dns2,
                enumTLO.var_mac_address,
                enumTLO.method_write_ethernet_variables
            });
            // The offline and online interface menus share the serial menu and differ only in the
            // Ethernet menu.
            AddMenu(enumTLO.menu_parameter_wired_interfaces, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_interfaces_serial,
                enumTLO.menu_parameter_wired_interfaces_ethernet
            });
            AddMenu(enumTLO.menu_parameter_wired_interfaces_online, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_interfaces_serial,
                enumTLO.menu_parameter_wired_interfaces_ethernet_online
            });

            // HART protocol menu, with headline controls dividing its serial items from its
            // Ethernet port.
            AddMenu(enumTLO.menu_parameter_wired_protocols_hart, new enumTLO[]
            {
                enumTLO.menu_field_control_headline_hart_serial,
                enumTLO.var_hart_polling_address_setting,
                enumTLO.var_hart_polling_address,
                enumTLO.var_hart_polling_address_dip,
                enumTLO.var_hart_baudrate_setting,
                enumTLO.var_hart_baudrate,
                enumTLO.var_hart_baudrate_dip,
                enumTLO.menu_field_control_headline_hart_ethernet,
                enumTLO.var_hart_udp_port
            });
            // GetAttr(2) is taken as the menu's item list. With as, any other attribute type
            // yields null, and the next call then throws a NullReferenceException. The software
            // polling address is hidden here but stays an item.
            tmpMenuItems = GetTlo(enumTLO.menu_parameter_wired_protocols_hart).GetAttr(2) as CAttrMenuItems;
            tmpMenuItems.SetMenuItemHandling(GetTLOId(enumTLO.var_hart_polling_address.ToString()), Types.eMenuItemQualifier.eMiqHidden);

            // The print variant lists the same fields without headlines and sets no hidden
            // qualifier, so the polling address is not hidden there.
            AddMenu(enumTLO.menu_parameter_wired_protocols_hart_print, new enumTLO[]
            {
                enumTLO.var_hart_polling_address_setting,
                enumTLO.var_hart_polling_address,
                enumTLO.var_hart_polling_address_dip,
                enumTLO.var_hart_baudrate_setting,
                enumTLO.var_hart_baudrate,
                enumTLO.var_hart_baudrate_dip,
                enumTLO.var_hart_udp_port
            });

            // Offline Modbus menu; it reuses the HART headline controls for its serial and
            // Ethernet parts.
            AddMenu(enumTLO.menu_parameter_wired_protocols_modbus, new enumTLO[]
            {
                enumTLO.menu_field_control_headline_hart_serial,
                enumTLO.var_modbus_polling_address_setting,
                enumTLO.var_modbus_polling_address,
                enumTLO.var_modbus_polling_address_dip,
                enumTLO.var_modbus_baudrate_setting,
                enumTLO.var_modbus_baudrate,
                enumTLO.var_modbus_baudrate_dip,
                enumTLO.var_modbus_parity,
                enumTLO.var_modbus_stopbits,
                enumTLO.menu_field_control_headline_hart_ethernet,
                enumTLO.var_modbus_udp_port
            });
            // The print variant adds the swap option at the end.
            AddMenu(enumTLO.menu_parameter_wired_protocols_modbus_print, new enumTLO[]
            {
                enumTLO.var_modbus_polling_address_setting,
                enumTLO.var_modbus_polling_address,
                enumTLO.var_modbus_polling_address_dip,
                enumTLO.var_modbus_baudrate_setting,
                enumTLO.var_modbus_baudrate,
                enumTLO.var_modbus_baudrate_dip,
                enumTLO.var_modbus_parity,
                enumTLO.var_modbus_stopbits,
                enumTLO.var_modbus_udp_port,
                enumTLO.var_modbus_swap
            });

            // AMS menu: one port under the Ethernet headline; the print variant lists the port
            // alone.
            AddMenu(enumTLO.menu_parameter_wired_protocols_ams, new enumTLO[]
            {
                enumTLO.menu_field_control_headline_hart_ethernet,
                enumTLO.var_ams_tcp_port
            });
            AddMenu(enumTLO.menu_parameter_wired_protocols_ams_print, new enumTLO[]
            {
                enumTLO.var_ams_tcp_port
            });
            // Protocol menus group HART, Modbus and AMS; the print grouping uses their print
            // variants.
            AddMenu(enumTLO.menu_parameter_wired_protocols, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_protocols_hart,
                enumTLO.menu_parameter_wired_protocols_modbus,
                enumTLO.menu_parameter_wired_protocols_ams
            });
            AddMenu(enumTLO.menu_parameter_wired_protocols_print, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_protocols_hart_print,
                enumTLO.menu_parameter_wired_protocols_modbus_print,
                enumTLO.menu_parameter_wired_protocols_ams_print
            });
            // Wired communication groups interfaces and protocols; the print variant keeps the
            // offline interfaces menu.
            AddMenu(enumTLO.menu_parameter_wired_communication, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_interfaces,
                enumTLO.menu_parameter_wired_protocols
            });
            AddMenu(enumTLO.menu_parameter_wired_communication_print, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_interfaces,
                enumTLO.menu_parameter_wired_protocols_print
            });

            // Offline topology control, placed in a menu with a validity: the menu is valid while
            // engineering mode equals the enabled item.
            AddMenu(enumTLO.menu_field_control_customTopologie_offline, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_offline)));

            AddMenu(enumTLO.menu_parameter_engineering_Topology_offline, new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode), enumValueComparison.enEqual, GetVar(enumTLO.en_engineering_mode_enabled)),
                enumTLO.menu_field_control_customTopologie_offline);

            // Buttons and labels for the topology screen.
            AddVariable(enumTLO.label_button_topology_select_map);
            AddVariable(enumTLO.label_button_topology_recalc_view);
            AddVariable(enumTLO.label_button_topology_store_to_device);
            AddVariable(enumTLO.label_button_topology_load_from_device);
            AddVariable(enumTLO.label_button_topology_generate_from_backup_list);
            AddVariable(enumTLO.label_button_topology_csv_import);
            AddVariable(enumTLO.label_button_topology_csv_export);
            AddVariable(enumTLO.label_csv_header_topology);
            AddVariable(enumTLO.label_file_read_error);

            // The offline shadow list control uses the same style id as the online shadow list
            // control further down.
            AddMenu(enumTLO.menu_field_control_shadowlist_offline, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_shadowlist)));
            AddMenu(enumTLO.root_menu_shadowlist_offline, new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode), enumValueComparison.enEqual, GetVar(enumTLO.en_engineering_mode_enabled)), enumTLO.menu_field_control_shadowlist_offline);

            // White list (commands 178, 179), substitution values (180, 181) and downstream periods
            // (182, 183), the gateway's own commands; their methods bring them into and out of the
            // instrument item list that the three screens show. The request and reply fields are
            // temporary: they hold one transaction's entry or device.
            _ = AddVariable(enumTLO.var_white_list_index, new CAttrVarValueUInt2(0));
            // Index and size are two-byte values, each marked temporary right after it is added.
            GetAttrVarValue(enumTLO.var_white_list_index).SetTemporary();
            _ = AddVariable(enumTLO.var_white_list_size, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_white_list_size).SetTemporary();
            tmpAttrVarValue = new CAttrVarValueOctetString(new byte[5], 5);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_white_list_unique_id, tmpAttrVarValue);
            // Raised by whoever changes the white list outside the screen; the screen reads the
            // list again when it changes.
            _ = AddVariable(enumTLO.var_trigger_whitelist_refresh, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.var_trigger_whitelist_refresh).SetTemporary();
            GetAttrVarValue(enumTLO.var_trigger_whitelist_refresh).SingleStorage = true;
            // Loop current, PV, SV, TV, QV: each a code (0 keep last value, 1 NaN 1, 2 NaN 2,
            // 3 user defined) and the user defined value, consecutive keys; then the age thresholds.
            for (int i = 0; i < 5; i++)
            {
                // Stride 2 interleaves code and value. At i = 0 the loop adds code + 0 and loop
                // current + 0; at i = 4 it adds code + 8 and loop current + 8, ten ids in all.
                _ = AddVariable(enumTLO.var_substitution_value_loop_current_code + 2 * i, new CAttrVarValueUInt1(0));
                GetAttrVarValue(enumTLO.var_substitution_value_loop_current_code + 2 * i).SetTemporary();
                _ = AddVariable(enumTLO.var_substitution_value_loop_current + 2 * i, new CAttrVarValueReal4(0f));
                GetAttrVarValue(enumTLO.var_substitution_value_loop_current + 2 * i).SetTemporary();
            }
            // Warning and error thresholds, two bytes each, registered after the ten pair ids.
            // Command 180 reads them as loop_current_code + 10 and + 11.
            _ = AddVariable(enumTLO.var_substitution_value_warning_threshold, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_substitution_value_warning_threshold).SetTemporary();
            _ = AddVariable(enumTLO.var_substitution_value_error_threshold, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_substitution_value_error_threshold).SetTemporary();
            // The publishing period is in 1/32 ms; 0 switches the downstream publishing off.
            _ = AddVariable(enumTLO.var_downstream_message_number, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_downstream_message_number).SetTemporary();
            _ = AddVariable(enumTLO.var_downstream_publishing_period, new CAttrVarValueUInt4(0));
            GetAttrVarValue(enumTLO.var_downstream_publishing_period).SetTemporary();
            _ = AddVariable(enumTLO.var_downstream_first_variable_index, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_downstream_first_variable_index).SetTemporary();
            _ = AddVariable(enumTLO.var_downstream_number_of_variables, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_downstream_number_of_variables).SetTemporary();

            // The substitution value screen's settings for all its devices: local, they change the
            // table, and the write method sends the table. The option codes are the screen's
            // (0 keep last value .. 5 individual value); the thresholds start at the screen's
            // defaults.
            _ = AddVariable(enumTLO.var_substitution_values_global_substitution_value, dynamicOrConfiguration, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.enum_substitutionValueType_Downscale, enumTLO.enum_substitutionValueType_Upscale));
            GetAttrVarValue(enumTLO.var_substitution_values_global_substitution_value).SetLocal();
            _ = AddVariable(enumTLO.var_substitution_values_global_user_defined_value, dynamicOrConfiguration, new CAttrVarValueReal4(0f));
            GetAttrVarValue(enumTLO.var_substitution_values_global_user_defined_value).SetLocal();
            _ = AddVariable(enumTLO.var_substitution_values_global_warning_threshold, dynamicOrConfiguration, new CAttrVarValueUInt2(150));
            GetAttrVarValue(enumTLO.var_substitution_values_global_warning_threshold).SetLocal();
            _ = AddVariable(enumTLO.var_substitution_values_global_error_threshold, dynamicOrConfiguration, new CAttrVarValueUInt2(300));
            GetAttrVarValue(enumTLO.var_substitution_values_global_error_threshold).SetLocal();

            // Column and threshold labels for the white list, substitution value and downstream
            // screens.
            AddVariable(enumTLO.label_white_list_column_manufacturer);
            AddVariable(enumTLO.label_white_list_column_unique_id);
            AddVariable(enumTLO.label_white_list_column_whitelisted);
            AddVariable(enumTLO.label_white_list_column_delete);
            AddVariable(enumTLO.label_age_warning_threshold);
            AddVariable(enumTLO.label_age_error_threshold);
            AddVariable(enumTLO.label_downstream_communication_column_upload_period);
            AddVariable(enumTLO.label_downstream_communication_column_hart_index);
            AddVariable(enumTLO.label_downstream_communication_column_number_of_variables);
            AddVariable(enumTLO.label_downstream_communication_column_disable);

            // Methods for the white list, substitution values and downstream periods, plus two
            // Modbus list writes.
            AddMethod(enumTLO.method_read_white_list);
            AddMethod(enumTLO.method_delete_from_white_list);
            AddMethod(enumTLO.method_read_substitution_values);
            AddMethod(enumTLO.method_write_substitution_values);
            AddMethod(enumTLO.method_read_downstream_periods);
            AddMethod(enumTLO.method_write_downstream_periods);
            AddMethod(enumTLO.method_write_modbus_list_coils);
            AddMethod(enumTLO.method_write_modbus_list_holding_register);

            // The white list root menu holds only its styled field control.
            AddMenu(enumTLO.menu_field_control_white_list, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_white_list)));
            AddMenu(enumTLO.root_menu_white_list, new enumTLO[]
            {
                enumTLO.menu_field_control_white_list
            });
            // The global settings are items of the screen's menu, where its parameter editors find
            // them, hidden from the menu's page: the screen shows them itself.
            AddMenu(enumTLO.menu_field_control_substitution_values, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_substitution_values)));
            AddMenu(enumTLO.root_menu_substitution_value, new enumTLO[]
            {
                enumTLO.menu_field_control_substitution_values,
                enumTLO.var_substitution_values_global_substitution_value,
                enumTLO.var_substitution_values_global_user_defined_value,
                enumTLO.var_substitution_values_global_warning_threshold,
                enumTLO.var_substitution_values_global_error_threshold
            });
            // Editable and hidden are joined with a bitwise or, so each of the four global items
            // gets both qualifiers. The same null risk from the as cast applies to GetAttr(2)
            // here.
            tmpMenuItems = GetTlo(enumTLO.root_menu_substitution_value).GetAttr(2) as CAttrMenuItems;
            foreach (enumTLO eGlobal in new enumTLO[] { enumTLO.var_substitution_values_global_substitution_value, enumTLO.var_substitution_values_global_user_defined_value,
                enumTLO.var_substitution_values_global_warning_threshold, enumTLO.var_substitution_values_global_error_threshold })
            {
                tmpMenuItems.SetMenuItemHandling(GetTLOId(eGlobal.ToString()), Types.eMenuItemQualifier.eMiqEditable | Types.eMenuItemQualifier.eMiqHidden);
            }
            // Downstream root menu, holding only its styled control.
            AddMenu(enumTLO.menu_field_control_downstream_communication, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_downstream_communication)));
            AddMenu(enumTLO.root_menu_downstream_communication, new enumTLO[]
            {
                enumTLO.menu_field_control_downstream_communication
            });
            // Each Modbus list screen gets a styled control inside a one-item parameter menu:
            // coils, holding registers, input registers and input status.
            AddMenu(enumTLO.menu_field_control_custommodbus_coils, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custommodbuslist_coils)));
            AddMenu(enumTLO.menu_parameter_coils, new enumTLO[]
            {
                enumTLO.menu_field_control_custommodbus_coils
            });
            AddMenu(enumTLO.menu_field_control_custommodbus_holdingregister, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custommodbuslist_holdingregister)));
            AddMenu(enumTLO.menu_parameter_holding_register, new enumTLO[]
            {
                enumTLO.menu_field_control_custommodbus_holdingregister
            });

            AddMenu(enumTLO.menu_field_control_custommodbus_inputregister, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custommodbuslist_inputregister)));
            AddMenu(enumTLO.menu_parameter_input_register, new enumTLO[]
            {
                enumTLO.menu_field_control_custommodbus_inputregister
            });
            AddMenu(enumTLO.menu_field_control_custommodbus_inputstatus, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custommodbuslist_inputstatus)));
            AddMenu(enumTLO.menu_parameter_input_Status, new enumTLO[]
            {
                enumTLO.menu_field_control_custommodbus_inputstatus
            });
            // Modbus settings: swap, addressing method and reroute mode.
            AddMenu(enumTLO.menu_parameter_modbus_settings, new enumTLO[]
            {
                enumTLO.var_modbus_swap,
                enumTLO.var_addressing_method,
                enumTLO.var_reroute_mode
            });
            // Online Modbus list menu; the offline one repeats its five items behind the
            // engineering mode validity.
            AddMenu(enumTLO.menu_parameter_modbuslist, new enumTLO[]
            {
                enumTLO.menu_parameter_modbus_settings,
                enumTLO.menu_parameter_input_Status,
                enumTLO.menu_parameter_input_register,
                enumTLO.menu_parameter_coils,
                enumTLO.menu_parameter_holding_register
            });
            AddMenu(enumTLO.menu_parameter_modbuslist_offline, new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode), enumValueComparison.enEqual, GetVar(enumTLO.en_engineering_mode_enabled)),
                enumTLO.menu_parameter_modbus_settings,
                enumTLO.menu_parameter_input_Status,
                enumTLO.menu_parameter_input_register,
                enumTLO.menu_parameter_coils,
                enumTLO.menu_parameter_holding_register);
            // Offline engineering groups the engineering mode switch with the three menus it
            // gates.
            AddMenu(enumTLO.menu_parameter_engineering_offline, new enumTLO[]
            {
                enumTLO.var_engineering_mode,
                enumTLO.root_menu_shadowlist_offline,
                enumTLO.menu_parameter_modbuslist_offline,
                enumTLO.menu_parameter_engineering_Topology_offline
            });
            // Offline diagnosis info tree; the print variant leaves out engineering and uses the
            // wired print menu.
            AddMenu(enumTLO.menu_field_diagnose_info, new enumTLO[]
            {
                enumTLO.menu_parameter_identification,
                enumTLO.menu_parameter_wireless_communication,
                enumTLO.menu_parameter_wired_communication,
                enumTLO.menu_parameter_engineering_offline
            });
            AddMenu(enumTLO.menu_field_diagnose_info_print, new enumTLO[]
            {
                enumTLO.menu_parameter_identification,
                enumTLO.menu_parameter_wireless_communication,
                enumTLO.menu_parameter_wired_communication_print
            });

            // Online identification, the same items as the offline menu.
            AddMenu(enumTLO.menu_parameter_identification_online, new enumTLO[]
            {
                enumTLO.var_long_tag,
                enumTLO.var_short_tag,
                enumTLO.var_descriptor,
                enumTLO.var_date_code,
                enumTLO.var_message,
                enumTLO.var_serial_number,
                enumTLO.var_ext_order_code,
                enumTLO.var_order_code,
                enumTLO.var_country_code
            });

            // Device list, scan list, live list, shadow list and upload methods.
            AddMethod(enumTLO.method_delete_sub_device);
            AddMethod(enumTLO.method_refresh_scan_list);
            AddMethod(enumTLO.method_refresh_live_list);
            AddMethod(enumTLO.method_read_shadowlist);
            AddMethod(enumTLO.method_refresh_device_list);
            AddMethod(enumTLO.method_read_instrument_list_upload);
            AddMethod(enumTLO.method_read_topology_upload);

            // Sub device data strings, each empty with size 0, temporary and non-constant.
            _ = AddVariable(enumTLO.var_sub_device_read_device_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_read_device_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_device_data).Constant = false;

            _ = AddVariable(enumTLO.var_sub_device_status_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_status_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_status_data).Constant = false;

            _ = AddVariable(enumTLO.var_sub_device_status, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_status).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_status).Constant = false;

            _ = AddVariable(enumTLO.var_sub_device_read_live_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_read_live_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_live_data).Constant = false;

            _ = AddVariable(enumTLO.var_sub_device_read_scan_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).Constant = false;
            // The shadow list that method_read_shadowlist reads.
            _ = AddVariable(enumTLO.var_shadowlist, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_shadowlist).SetTemporary();
            GetAttrVarValue(enumTLO.var_shadowlist).Constant = false;

            _ = AddVariable(enumTLO.var_read_device_variables, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_read_device_variables).SetTemporary();
            GetAttrVarValue(enumTLO.var_read_device_variables).Constant = false;

            // Topology image: single storage, local, no handling.
            _ = AddVariable(enumTLO.var_topology_image, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_topology_image).SingleStorage = true;
            GetAttrVarValue(enumTLO.var_topology_image).SetLocal();
            // A 37-byte constant, the same size as the command 176 request field. It is the
            // selector in the second forms of commands 176 and 177.
            _ = AddVariable(enumTLO.const_device_id_null, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[37], 37));
            GetAttrVarValue(enumTLO.const_device_id_null).Constant = true;
            // Topology image units code and origin in metres. The second command 176 reads them
            // and the second command 177 writes and echoes them.
            _ = AddVariable(enumTLO.var_topology_image_units_code, dynamicButLocalExecutionOnly, new CAttrVarValueUInt1(0));
            _ = AddVariable(enumTLO.var_topology_image_origin_horicontal, dynamicOrConfiguration, new CAttrVarUnit("m"), new CAttrVarValueReal4(0f));
            _ = AddVariable(enumTLO.var_topology_image_origin_vertical, dynamicOrConfiguration, new CAttrVarUnit("m"), new CAttrVarValueReal4(0f));
            _ = AddVariable(enumTLO.var_topology_image_origin_z, dynamicOrConfiguration, new CAttrVarUnit("m"), new CAttrVarValueReal4(0f));
            // Resolution in metres per pixel with default 1. Its bounds are given as the two real
            // constant ids registered near the start, not as numbers.
            _ = AddVariable(enumTLO.var_topology_image_resolution, dynamicOrConfiguration, new CAttrVarUnit("m/pixel"), new CAttrVarValueReal4(1f), enumTLO.const_topology_image_resolution_low, enumTLO.const_topology_image_resolution_high);
            // Path types shown defaults to the all item's value cast to byte and is marked local.
            _ = AddVariable(enumTLO.var_topology_path_types_shown, dynamicOrConfiguration, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_topology_path_types_shown_all)), CreateEnumItems(enumTLO.en_topology_path_types_shown_all, enumTLO.en_topology_path_types_shown_none));
            GetAttrVarValue(enumTLO.var_topology_path_types_shown).SetLocal();
            // An editable diagnosis menu, and next a read-only offline copy built by AddMenuRO
            // with the same four items.
            AddMenu(enumTLO.menu_topology_image_diagnosis, new enumTLO[]
            {
                enumTLO.var_topology_image_origin_horicontal,
                enumTLO.var_topology_image_origin_vertical,
                enumTLO.var_topology_image_resolution,
                enumTLO.var_topology_path_types_shown
            });
            AddMenuRO(enumTLO.menu_topology_image_diagnosis_offline, new enumTLO[]
            {
                enumTLO.var_topology_image_origin_horicontal,
                enumTLO.var_topology_image_origin_vertical,
                enumTLO.var_topology_image_resolution,
                enumTLO.var_topology_path_types_shown
            });
            // Only the path type filter is marked editable in the first menu; the read-only copy
            // gets no qualifier.
            tmpMenuItems = GetTlo(enumTLO.menu_topology_image_diagnosis).GetAttr(2) as CAttrMenuItems;
            tmpMenuItems.SetMenuItemHandling(GetTLOId(enumTLO.var_topology_path_types_shown.ToString()), Types.eMenuItemQualifier.eMiqEditable);
            AddVariable(enumTLO.label_topology_image_too_large);
            AddVariable(enumTLO.label_topology_zoom_control);
            AddVariable(enumTLO.label_topology_origin_unit);
            AddVariable(enumTLO.label_topology_pixel_scale_unit);
            AddVariable(enumTLO.label_topology_scale_unit_tiny);
            AddVariable(enumTLO.label_topology_scale_unit_middle);
            AddVariable(enumTLO.label_topology_scale_unit_large);
            // Modbus list, shadow list, coordinate, burst list and device variable methods.
            AddMethod(enumTLO.method_read_modbus_list);
            AddMethod(enumTLO.method_read_modbus_list_upload);
            AddMethod(enumTLO.method_write_modbus_list_input_register_download);
            AddMethod(enumTLO.method_write_modbus_list_input_register);
            AddMethod(enumTLO.method_write_modbus_list_input_status_download);
            AddMethod(enumTLO.method_write_modbus_list_input_status);
            AddMethod(enumTLO.method_write_shadow_list);
            AddMethod(enumTLO.method_write_shadow_list_download);

            AddMethod(enumTLO.method_write_coordinate_download);
            AddMethod(enumTLO.method_read_burst_list);
            AddMethod(enumTLO.method_write_burst_list);
            AddMethod(enumTLO.method_read_device_variables);
            // The online wireless setup adds the join keys and join method, both bandwidth
            // profiles, the advertising timeout and method, and the channel blacklist control.
            AddMenu(enumTLO.menu_field_control_channelblacklist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_channelblacklist)));
            AddMenu(enumTLO.menu_parameter_wireless_communication_setup_online, new enumTLO[]
            {
                enumTLO.var_network_tag,
                enumTLO.var_network_id,
                enumTLO.var_join_key_1,
                enumTLO.var_join_key_2,
                enumTLO.var_join_key_3,
                enumTLO.var_join_key_4,
                enumTLO.method_join_network,
                enumTLO.var_current_date,
                enumTLO.var_current_time_of_day,
                enumTLO.var_utc_date,
                enumTLO.var_utc_time,
                enumTLO.var_network_access_mode,
                enumTLO.var_radio_power,
                enumTLO.var_bandwidth_profile_active,
                enumTLO.var_bandwidth_profile_stored,
                enumTLO.var_global_advertising_timeout,
                enumTLO.method_activate_global_advertising,
                enumTLO.menu_field_control_channelblacklist
            });

            // Instrument list and measurement list controls, each in a one-item menu.
            AddMenu(enumTLO.menu_field_control_custominstrumentlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custominstrumentlist)));
            AddMenu(enumTLO.menu_parameter_wireless_communication_instrumentlist, new enumTLO[]
            {
                enumTLO.menu_field_control_custominstrumentlist
            });
            AddMenu(enumTLO.menu_field_control_custommeasurentlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custommeasurentlist)));
            AddMenu(enumTLO.menu_measurementlist, new enumTLO[]
            {
                enumTLO.menu_field_control_custommeasurentlist
            });
            // The headlines that the measurement list and device statistics screens read.
            AddMenu(enumTLO.menu_parameter_wireless_communication_measurentlist, new enumTLO[0]);
            AddMenu(enumTLO.menu_operating_modes, new enumTLO[0]);
            // System capabilities: the command 74 limits, the detected count and the device list
            // refresh method.
            AddMenu(enumTLO.menu_sysetm_capabilities, new enumTLO[]
            {
                enumTLO.var_max_io_cards,
                enumTLO.var_max_channels_per_io_card,
                enumTLO.var_max_channels_per_channel,
                enumTLO.var_number_devices_detected,
                enumTLO.method_refresh_device_list
            });
            // Burst list control in a one-item menu.
            AddMenu(enumTLO.menu_field_control_customburstlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customburstlist)));
            AddMenu(enumTLO.menu_parameter_wireless_communication_burstlist, new enumTLO[]
            {
                enumTLO.menu_field_control_customburstlist
            });

            // Topology refresh and online controls; the online one goes into the online
            // engineering menu.
            AddMenu(enumTLO.menu_field_control_customTopologie_refresh, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_refresh)));
            AddMenu(enumTLO.menu_field_control_customTopologie_online, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_online)));
            AddMenu(enumTLO.menu_parameter_engineering_Topology_online, new enumTLO[]
            {
                enumTLO.menu_field_control_customTopologie_online
            });
            // Online wireless: setup, instrument list and white list.
            AddMenu(enumTLO.menu_parameter_wireless_communication_online, new enumTLO[]
            {
                enumTLO.menu_parameter_wireless_communication_setup_online,
                enumTLO.menu_parameter_wireless_communication_instrumentlist,
                enumTLO.root_menu_white_list
            });
            // The print variant holds the print setup and an instrument list print menu.
            AddMenu(enumTLO.menu_parameter_wireless_communication_online_print, new enumTLO[]
            {
                enumTLO.menu_parameter_wireless_communication_setup_online_print,
                enumTLO.menu_parameter_wireless_communication_instrumentlist_print
            });

            // The online Modbus menu appends the Modbus address control to the offline items.
            AddMenu(enumTLO.menu_field_control_modbusaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_modbusaddress)));
            AddMenu(enumTLO.menu_parameter_wired_protocols_modbus_online, new enumTLO[]
            {
                enumTLO.menu_field_control_headline_hart_serial,
                enumTLO.var_modbus_polling_address_setting,
                enumTLO.var_modbus_polling_address,
                enumTLO.var_modbus_polling_address_dip,
                enumTLO.var_modbus_baudrate_setting,
                enumTLO.var_modbus_baudrate,
                enumTLO.var_modbus_baudrate_dip,
                enumTLO.var_modbus_parity,
                enumTLO.var_modbus_stopbits,
                enumTLO.menu_field_control_headline_hart_ethernet,
                enumTLO.var_modbus_udp_port,
                enumTLO.menu_field_control_modbusaddress
            });

            // Online protocols and online wired communication swap in the online Modbus and
            // interface menus.
            AddMenu(enumTLO.menu_parameter_wired_protocols_online, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_protocols_hart,
                enumTLO.menu_parameter_wired_protocols_modbus_online,
                enumTLO.menu_parameter_wired_protocols_ams
            });
            AddMenu(enumTLO.menu_parameter_wired_communication_online, new enumTLO[]
            {
                enumTLO.menu_parameter_wired_interfaces_online,
                enumTLO.menu_parameter_wired_protocols_online
            });

            // Online shadow list root, one styled control.
            AddMenu(enumTLO.menu_field_control_shadowlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_shadowlist)));
            AddMenu(enumTLO.root_menu_shadowlist, new enumTLO[]
            {
                enumTLO.menu_field_control_shadowlist
            });

            // Online engineering also holds the substitution value and downstream root menus,
            // which the offline engineering menu does not list.
            AddMenu(enumTLO.menu_parameter_engineering_online, new enumTLO[]
            {
                enumTLO.root_menu_shadowlist,
                enumTLO.menu_parameter_modbuslist,
                enumTLO.menu_parameter_engineering_Topology_online,
                enumTLO.root_menu_substitution_value,
                enumTLO.root_menu_downstream_communication
            });

            // Online diagnosis info tree and its print variant.
            AddMenu(enumTLO.menu_field_diagnose_info_online, new enumTLO[]
            {
                enumTLO.menu_parameter_identification_online,
                enumTLO.menu_parameter_wireless_communication_online,
                enumTLO.menu_parameter_wired_communication_online,
                enumTLO.menu_parameter_engineering_online
            });
            AddMenu(enumTLO.menu_field_diagnose_info_print_online, new enumTLO[]
            {
                enumTLO.menu_parameter_identification_online,
                enumTLO.menu_parameter_wireless_communication_online_print,
                enumTLO.menu_parameter_wired_communication_print
            });
            // The read-only identification menu adds revisions, software version and assembly
            // number to the identification fields.
            AddMethod(enumTLO.method_read_device_statistics);
            AddMenuRO(enumTLO.menu_diag_identification, new enumTLO[]
            {
                enumTLO.var_long_tag,
                enumTLO.var_short_tag,
                enumTLO.var_descriptor,
                enumTLO.var_date_code,
                enumTLO.var_message,
                enumTLO.var_hart_protocol_major_revision,
                enumTLO.var_device_revision_level,
                enumTLO.var_software_revision_level,
                enumTLO.var_software_version,
                enumTLO.var_serial_number,
                enumTLO.var_ext_order_code,
                enumTLO.var_order_code,
                enumTLO.var_country_code,
                enumTLO.var_assembly_number
            });

            // Device statistics strings of 16 characters, volatile, listed with the styled
            // statistics control as the last item.
            _ = AddVariable(enumTLO.var_uptime, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            _ = AddVariable(enumTLO.var_num_live_motes, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            _ = AddVariable(enumTLO.var_num_unreachable_motes, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            _ = AddVariable(enumTLO.var_num_allarms, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            _ = AddVariable(enumTLO.var_network_statistic, dynamicButLocalExecutionOnly, new CAttrVarValueAsciiString(string.Empty, 16));
            AddMenu(enumTLO.menu_field_control_devicestatistics, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_devicestatistics)));
            AddMenu(enumTLO.menu_device_statistics, new enumTLO[]
                {
                    enumTLO.var_uptime,
                    enumTLO.var_num_live_motes,
                    enumTLO.var_num_unreachable_motes,
                    enumTLO.var_num_allarms,
                    enumTLO.var_network_statistic,
                    enumTLO.menu_field_control_devicestatistics
                });
            // KPI list menu with its styled control.
            AddMenu(enumTLO.menu_field_control_customKPIs, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customKPIs)));
            AddMenu(enumTLO.menu_parameter_wireless_communication_kpilist, new enumTLO[]
                {
                    enumTLO.menu_field_control_customKPIs
                });
            // Overview: the capabilities headline and four limits, then the statistics headline
            // and the four command 170 values.
            AddMenu(enumTLO.menu_parameter_wireless_communication_overview, new enumTLO[]
                {
                    enumTLO.menu_field_control_headline_overvirew_system_capabilities,
                    enumTLO.var_max_io_cards,
                    enumTLO.var_max_channels_per_io_card,
                    enumTLO.var_max_channels_per_channel,
                    enumTLO.var_number_devices_detected,
                    enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics,
                    enumTLO.Var_reliability,
                    enumTLO.Var_stability,
                    enumTLO.Var_latency,
                    enumTLO.Var_lost_upstream_packets
                });
            AddMenu(enumTLO.menu_parameter_wireless_communication_topologie_refresh, new enumTLO[]
                {
                    enumTLO.menu_field_control_customTopologie_refresh
                });
            // Wireless diagnosis groups overview, KPI list, burst list and topology refresh.
            AddMenu(enumTLO.menu_diag_wireless_communication, new enumTLO[]
                {
                    enumTLO.menu_parameter_wireless_communication_overview,
                    enumTLO.menu_parameter_wireless_communication_kpilist,
                    enumTLO.menu_parameter_wireless_communication_burstlist,
                    enumTLO.menu_parameter_wireless_communication_topologie_refresh
                });
            // The wired diagnosis overview lists the four command 94 counters; the HART part is
            // read-only and lists the six device specific status bytes.
            AddMenu(enumTLO.menu_diag_wired_communication_overview, new enumTLO[]
                {
                    enumTLO.var_messages_received_through_host,
                    enumTLO.var_messages_returned_to_host,
                    enumTLO.var_number_of_requests_forwarded_to_io_system,
                    enumTLO.var_number_of_responses_returned_from_io_system
                });
            AddMenuRO(enumTLO.menu_diag_wired_communication_hart, new enumTLO[]
                {
                    enumTLO.var_device_specific_status_0,
                    enumTLO.var_device_specific_status_1,
                    enumTLO.var_device_specific_status_2,
                    enumTLO.var_device_specific_status_3,
                    enumTLO.var_device_specific_status_4,
                    enumTLO.var_device_specific_status_5
                });
            AddMenu(enumTLO.menu_diag_wired_communication, new enumTLO[]
                {
                    enumTLO.menu_diag_wired_communication_overview,
                    enumTLO.menu_diag_wired_communication_hart
                });
            // The print identification menu combines the three diagnosis menus.
            AddMenu(enumTLO.menu_diag_identification_print, new enumTLO[]
                {
                    enumTLO.menu_diag_identification,
                    enumTLO.menu_diag_wireless_communication,
                    enumTLO.menu_diag_wired_communication
                });

            // Reset action is the request and reply of command 141; the reset methods share one
            // menu.
            _ = AddVariable(enumTLO.var_reset_action, new CAttrVarValueUInt1(0));
            AddMethod(enumTLO.method_reset);
            AddMethod(enumTLO.method_reset_instrumentlist);
            AddMethod(enumTLO.method_reform_network);
            AddMethod(enumTLO.method_reset_diagnostic_bits);
            AddMenu(enumTLO.menu_parameter_reset, new enumTLO[]
                {
                    enumTLO.method_reset,
                    enumTLO.method_reset_instrumentlist,
                    enumTLO.method_reform_network,
                    enumTLO.method_reset_diagnostic_bits
                });
            // Self test method in its own menu.
            AddMethod(enumTLO.method_perform_self_test);
            AddMenu(enumTLO.menu_diag_selftest, new enumTLO[]
                {
                    enumTLO.method_perform_self_test
                });
            // DTM and device address data strings, temporary and non-constant, followed by the
            // buttons and labels of the two address screens.
            _ = AddVariable(enumTLO.var_sub_dtm_read_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).Constant = false;
            _ = AddVariable(enumTLO.var_sub_dtm_write_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).Constant = false;
            _ = AddVariable(enumTLO.button_dtmaddress_download);
            _ = AddVariable(enumTLO.label_dtmaddress_dtmname);
            _ = AddVariable(enumTLO.label_dtmaddress_longtag);
            AddMenu(enumTLO.menu_field_control_dtmaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_dtmaddress)));
            AddMenu(enumTLO.menu_function_dtmaddress, new enumTLO[]
                {
                    enumTLO.menu_field_control_dtmaddress
                });
            _ = AddVariable(enumTLO.var_sub_device_write_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_write_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_write_address_data).Constant = false;
            _ = AddVariable(enumTLO.button_deviceaddress_download);
            _ = AddVariable(enumTLO.label_deviceaddress_devicename);
            _ = AddVariable(enumTLO.label_deviceaddress_longtag);
            _ = AddVariable(enumTLO.label_deviceaddress_manufacturer);
            AddMenu(enumTLO.menu_field_control_deviceaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_deviceaddress)));
            AddMenu(enumTLO.menu_function_deviceaddress, new enumTLO[]
                {
                    enumTLO.menu_field_control_deviceaddress
                });
            // The root menus that the DTM's functions and prints open.
            AddMenu(enumTLO.root_menu_offline_parameterization, new enumTLO[] { enumTLO.menu_field_diagnose_info });
            // Offline print, online and online print roots each wrap one tree.
            AddMenu(enumTLO.root_menu_offline_parameterization_print, new enumTLO[] { enumTLO.menu_field_diagnose_info_print });
            AddMenu(enumTLO.root_menu_online_parameterization, new enumTLO[] { enumTLO.menu_field_diagnose_info_online });
            AddMenu(enumTLO.root_menu_online_parameterization_print, new enumTLO[] { enumTLO.menu_field_diagnose_info_print_online });
            // Online diagnosis root: the three diagnosis menus, statistics, measurement list and
            // system capabilities.
            AddMenu(enumTLO.root_menu_online_diagnosis, new enumTLO[]
                {
                    enumTLO.menu_diag_identification,
                    enumTLO.menu_diag_wireless_communication,
                    enumTLO.menu_diag_wired_communication,
                    enumTLO.menu_device_statistics,
                    enumTLO.menu_measurementlist,
                    enumTLO.menu_sysetm_capabilities
                });
            // Reset, self test and the two address functions each get a one-item root.
            AddMenu(enumTLO.root_menu_online_reset, new enumTLO[] { enumTLO.menu_parameter_reset });
            AddMenu(enumTLO.root_menu_online_self_test, new enumTLO[] { enumTLO.menu_diag_selftest });
            AddMenu(enumTLO.root_menu_dtmaddress, new enumTLO[] { enumTLO.menu_function_dtmaddress });
            AddMenu(enumTLO.root_menu_deviceaddress, new enumTLO[] { enumTLO.menu_function_deviceaddress });
            // Flat item lists with no submenus. The offline one holds the backing bytes, settings
            // and download methods; the online one adds dates, Ethernet, the mask views, limits
            // and upload methods.
            AddMenu(enumTLO.menu_field_control_offline, new enumTLO[]
                {
                    enumTLO.var_long_tag,
                    enumTLO.var_short_tag,
                    enumTLO.var_descriptor,
                    enumTLO.var_date_code,
                    enumTLO.var_message,
                    enumTLO.var_country_code,
                    enumTLO.var_network_tag,
                    enumTLO.var_network_id,
                    enumTLO.var_network_access_mode,
                    enumTLO.var_radio_power,
                    enumTLO.var_bandwidth_profile_stored,
                    enumTLO.var_modbus_rs485_termination,
                    enumTLO.var_modbus_dipswitch_setting,
                    enumTLO.var_hart_rs485_termination,
                    enumTLO.var_hart_dipswitch_setting,
                    enumTLO.var_active_serial_protocol,
                    enumTLO.var_ams_tcp_port,
                    enumTLO.method_write_ethernet_variables_quiet,
                    enumTLO.var_hart_active_setting,
                    enumTLO.var_hart_baudrate,
                    enumTLO.var_hart_udp_port,
                    enumTLO.var_modbus_active_setting,
                    enumTLO.var_modbus_polling_address,
                    enumTLO.var_modbus_baudrate,
                    enumTLO.var_modbus_parity,
                    enumTLO.var_modbus_stopbits,
                    enumTLO.var_modbus_udp_port,
                    enumTLO.var_modbus_swap,
                    enumTLO.var_addressing_method,
                    enumTLO.var_reroute_mode,
                    enumTLO.var_topology_image_resolution,
                    enumTLO.var_topology_image_origin_horicontal,
                    enumTLO.var_topology_image_origin_vertical,
                    enumTLO.method_write_shadow_list_download,
                    enumTLO.method_write_coordinate_download,
                    enumTLO.method_write_modbus_list_input_status_download,
                    enumTLO.method_write_modbus_list_input_register_download
                });
            AddMenu(enumTLO.menu_field_control_online, new enumTLO[]
                {
                    enumTLO.var_long_tag,
                    enumTLO.var_short_tag,
                    enumTLO.var_descriptor,
                    enumTLO.var_date_code,
                    enumTLO.var_message,
                    enumTLO.var_serial_number,
                    enumTLO.var_ext_order_code,
                    enumTLO.var_order_code,
                    enumTLO.var_country_code,
                    enumTLO.var_network_tag,
                    enumTLO.var_network_id,
                    enumTLO.var_current_date,
                    enumTLO.var_current_time_of_day,
                    enumTLO.var_utc_date,
                    enumTLO.var_utc_time,
                    enumTLO.var_network_access_mode,
                    enumTLO.var_radio_power,
                    enumTLO.var_bandwidth_profile_stored,
                    enumTLO.var_hart_rs485_termination_setting,
                    enumTLO.var_modbus_rs485_termination_setting,
                    enumTLO.var_rs485_termination_dip,
                    enumTLO.var_modbus_rs485_termination,
                    enumTLO.var_modbus_dipswitch_setting,
                    enumTLO.var_hart_dipswitch_setting,
                    enumTLO.var_hart_rs485_termination,
                    enumTLO.var_active_serial_protocol,
                    enumTLO.var_ams_tcp_port,
                    enumTLO.var_ether_ip_address_mode,
                    enumTLO.var_ether_ip_address,
                    enumTLO.var_ether_netmask,
                    enumTLO.var_ether_gateway_address,
                    enumTLO.var_ether_dns1,
                    enumTLO.var_ether_dns2,
                    enumTLO.var_hart_active_setting,
                    enumTLO.var_hart_polling_address_setting,
                    enumTLO.var_hart_polling_address,
                    enumTLO.var_hart_polling_address_dip,
                    enumTLO.var_hart_baudrate_setting,
                    enumTLO.var_hart_baudrate,
                    enumTLO.var_hart_baudrate_dip,
                    enumTLO.var_hart_udp_port,
                    enumTLO.var_modbus_active_setting,
                    enumTLO.var_modbus_polling_address_setting,
                    enumTLO.var_modbus_polling_address,
                    enumTLO.var_modbus_polling_address_dip,
                    enumTLO.var_modbus_baudrate_setting,
                    enumTLO.var_modbus_baudrate,
                    enumTLO.var_modbus_baudrate_dip,
                    enumTLO.var_modbus_parity,
                    enumTLO.var_modbus_stopbits,
                    enumTLO.var_modbus_udp_port,
                    enumTLO.var_modbus_swap,
                    enumTLO.var_addressing_method,
                    enumTLO.var_reroute_mode,
                    enumTLO.var_max_io_cards,
                    enumTLO.var_max_channels_per_io_card,
                    enumTLO.var_max_channels_per_channel,
                    enumTLO.var_number_devices_detected,
                    enumTLO.var_topology_image_resolution,
                    enumTLO.var_topology_image_origin_horicontal,
                    enumTLO.var_topology_image_origin_vertical,
                    enumTLO.method_read_instrument_list_upload,
                    enumTLO.method_read_modbus_list_upload,
                    enumTLO.method_read_topology_upload
                });
            // Column, button and status labels for the list screens.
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
            AddVariable(enumTLO.label_modbus);
            AddVariable(enumTLO.label_modbus_tab_table);
            AddVariable(enumTLO.label_modbus_tab_generate);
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
            AddVariable(enumTLO.label_modbus_addresses);
            AddVariable(enumTLO.label_button_refresh);
            AddVariable(enumTLO.label_button_apply);
            AddVariable(enumTLO.label_button_export);
            AddVariable(enumTLO.label_button_import);
            AddVariable(enumTLO.label_lock_message);
            AddVariable(enumTLO.label_csv_header_modbus_map);
            AddVariable(enumTLO.label_communication_status_communication_failure);
            AddVariable(enumTLO.label_communication_status_mote_operational);
            AddVariable(enumTLO.label_communication_status_duplicated_wired_device);
            AddVariable(enumTLO.label_communication_status_duplicated_longtag);
            AddVariable(enumTLO.label_communication_status_indetification_ongoing);
            AddVariable(enumTLO.label_no_communication_tooltip);
            AddVariable(enumTLO.label_button_delete);
            AddVariable(enumTLO.label_checkbox_treemode);

            // Instrument list observer: its handling is default(Types.eHandling), the enum's zero
            // value, with a list value and the items from ready to data receive.
            _ = AddVariable(enumTLO.var_Observer_Status_IL, default(Types.eHandling), new CAttrVarValueInstrumentList(), CreateEnumItems(enumTLO.en_Observer_Status_IL_ready, enumTLO.en_Observer_Status_IL_datareceive));
            GetAttrVarValue(enumTLO.var_Observer_Status_IL).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_IL).Constant = false;
            // Observer and control values of list types, each temporary and non-constant.
            _ = AddVariable(enumTLO.var_operating_modes_control, new CAttrVarValueDeviceStatus());
            GetAttrVarValue(enumTLO.var_operating_modes_control).SetTemporary();
            GetAttrVarValue(enumTLO.var_operating_modes_control).Constant = false;
            _ = AddVariable(enumTLO.var_operating_modes_status, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_operating_modes_status).SetTemporary();
            GetAttrVarValue(enumTLO.var_operating_modes_status).Constant = false;
            _ = AddVariable(enumTLO.var_Observer_Status_Measurement, new CAttrVarValueMeasurementList());
            GetAttrVarValue(enumTLO.var_Observer_Status_Measurement).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_Measurement).Constant = false;
            _ = AddVariable(enumTLO.var_Observer_Status_BurstList, new CAttrVarValueBurstList());
            GetAttrVarValue(enumTLO.var_Observer_Status_BurstList).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_BurstList).Constant = false;
            _ = AddVariable(enumTLO.var_Observer_Status_Topology, new CAttrVarValueTopologie());
            GetAttrVarValue(enumTLO.var_Observer_Status_Topology).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_Topology).Constant = false;
            _ = AddVariable(enumTLO.var_Observer_Status_KpiList, new CAttrVarValueKpiList());
            GetAttrVarValue(enumTLO.var_Observer_Status_KpiList).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_KpiList).Constant = false;
            // Auto refresh of the list screens: on (non-zero) or off, and the cycle (0 30 s, 1 60 s, 2 120 s, 3 300 s, 4 600 s).
            _ = AddVariable(enumTLO.var_auto_refresh_flags, new CAttrVarValueUInt1(0));
            // Both auto refresh values are marked local.
            GetAttrVarValue(enumTLO.var_auto_refresh_flags).SetLocal();
            _ = AddVariable(enumTLO.var_auto_refresh_cycle_time, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_auto_refresh_cycle_time).SetLocal();

            // Command 144 fields for one device: I/O card, long address in hex, status and index,
            // temporary and non-constant.
            _ = AddVariable(enumTLO.var_device_iocard, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_device_iocard).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_iocard).Constant = false;
            _ = AddVariable(enumTLO.var_device_longaddress_hex, new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_longaddress_hex).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_longaddress_hex).Constant = false;
            _ = AddVariable(enumTLO.var_device_status_cmd144, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_device_status_cmd144).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_status_cmd144).Constant = false;
            tmpAttrVarValue = new CAttrVarValueUInt2(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_index, tmpAttrVarValue);
            // The array form of command 144: an index and a byte string of variables, both
            // non-persistent.
            _ = AddVariable(enumTLO.var_device_index_cmd_144_array, dynamicOrConfiguration, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_device_index_cmd_144_array).SetNonPersistent();
            _ = AddVariable(enumTLO.var_device_variables_cmd_144_array, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 0));
            GetAttrVarValue(enumTLO.var_device_variables_cmd_144_array).SetNonPersistent();

            // Sub device index: the request of commands 142, 145 and 148, and the first field of
            // 143.
            tmpAttrVarValue = new CAttrVarValueUInt2(0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_sub_device_index, tmpAttrVarValue);
            // Identity status request and a reply with size argument 48, used by the second form
            // of command 145.
            _ = AddVariable(enumTLO.var_read_sub_device_identity_status_request, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_read_sub_device_identity_status_request, new int[0]).SetNonPersistent();
            _ = AddVariable(enumTLO.var_read_sub_device_identity_status_response, dynamicButLocalExecutionOnly, new CAttrVarValueOctetString(new byte[1], 48));
            GetAttrVarValue(enumTLO.Var_response_cmd171, new int[0]).SetNonPersistent();
            // Analogue value and PV to QV reals, temporary and non-constant, filled by the first
            // form of command 144.
            tmpAttrVarValue = new CAttrVarValueReal4(0f);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_analoguevalue, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueReal4(0f);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_pv, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueReal4(0f);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_sv, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueReal4(0f);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_tv, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueReal4(0f);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            _ = AddVariable(enumTLO.var_device_qv, tmpAttrVarValue);
            // Four unit enums, temporary, sharing attrVarEnums. Each is registered before the
            // ASCII variable that takes its unit from it.
            tmpAttrVarValue = new CAttrVarValueEnum1(0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_pv_unit, dynamicOrConfiguration, tmpAttrVarValue, attrVarEnums);
            tmpAttrVarValue = new CAttrVarValueEnum1(0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_sv_unit, dynamicOrConfiguration, tmpAttrVarValue, attrVarEnums);
            tmpAttrVarValue = new CAttrVarValueEnum1(0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_tv_unit, dynamicOrConfiguration, tmpAttrVarValue, attrVarEnums);
            tmpAttrVarValue = new CAttrVarValueEnum1(0);
            tmpAttrVarValue.SetTemporary();
            _ = AddVariable(enumTLO.var_device_qv_unit, dynamicOrConfiguration, tmpAttrVarValue, attrVarEnums);
            // ASCII copies of the values. The analogue one has the fixed unit mA; the others take
            // their unit from the matching unit variable via GetVar. All are temporary,
            // non-constant and local.
            _ = AddVariable(enumTLO.var_device_analoguevalue_ascii, dynamicButLocalExecutionOnly, new CAttrVarUnit("mA"), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetLocal();
            _ = AddVariable(enumTLO.var_device_pv_ascii, dynamicButLocalExecutionOnly, new CAttrVarUnit(GetVar(enumTLO.var_device_pv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_pv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_pv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_pv_ascii).SetLocal();
            _ = AddVariable(enumTLO.var_device_sv_ascii, dynamicButLocalExecutionOnly, new CAttrVarUnit(GetVar(enumTLO.var_device_sv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_sv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_sv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_sv_ascii).SetLocal();
            _ = AddVariable(enumTLO.var_device_tv_ascii, dynamicButLocalExecutionOnly, new CAttrVarUnit(GetVar(enumTLO.var_device_tv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_tv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_tv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_tv_ascii).SetLocal();
            _ = AddVariable(enumTLO.var_device_qv_ascii, dynamicButLocalExecutionOnly, new CAttrVarUnit(GetVar(enumTLO.var_device_qv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_qv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_qv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_qv_ascii).SetLocal();
            // Command and burst labels.
            _ = AddVariable(enumTLO.label_cmd_0);
            _ = AddVariable(enumTLO.label_cmd_1);
            _ = AddVariable(enumTLO.label_cmd_2);
            _ = AddVariable(enumTLO.label_cmd_3);
            _ = AddVariable(enumTLO.label_cmd_7);
            _ = AddVariable(enumTLO.label_cmd_8);
            _ = AddVariable(enumTLO.label_cmd_9);
            _ = AddVariable(enumTLO.label_cmd_33);
            _ = AddVariable(enumTLO.label_cmd_48);
            _ = AddVariable(enumTLO.label_burstcmd);
            _ = AddVariable(enumTLO.label_burstpackets);
            // ASCII copies of command 840 values, each built temporary, non-constant and local
            // before registration with the volatile handling.
            tmpAttrVarValue = new CAttrVarValueAsciiString("", 0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            tmpAttrVarValue.SetLocal();
            _ = AddVariable(enumTLO.var_device_number_of_neighbours_ascii, dynamicButLocalExecutionOnly, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueAsciiString("", 0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            tmpAttrVarValue.SetLocal();
            _ = AddVariable(enumTLO.var_device_communication_latency_ascii, dynamicButLocalExecutionOnly, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueAsciiString("", 0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            tmpAttrVarValue.SetLocal();
            _ = AddVariable(enumTLO.var_device_number_of_joins_ascii, dynamicButLocalExecutionOnly, tmpAttrVarValue);
            tmpAttrVarValue = new CAttrVarValueAsciiString("", 0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            tmpAttrVarValue.SetLocal();
            _ = AddVariable(enumTLO.var_device_recent_join_date_ascii, dynamicButLocalExecutionOnly, tmpAttrVarValue);

            // Coordinate write method and the local coordinate string.
            AddMethod(enumTLO.method_write_coordinate);

            tmpAttrVarValue = new CAttrVarValueAsciiString(string.Empty, 0);
            tmpAttrVarValue.SetTemporary();
            tmpAttrVarValue.Constant = false;
            tmpAttrVarValue.SetLocal();
            _ = AddVariable(enumTLO.var_coordinate, tmpAttrVarValue);

            _ = AddVariable(enumTLO.label_device_status);

            // Trigger with single storage, like the white list trigger. The item lists are
            // temporary except the instrument item list, which is local.
            _ = AddVariable(enumTLO.var_trigger_dtm_item_list_read, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.var_trigger_dtm_item_list_read).SetTemporary();
            GetAttrVarValue(enumTLO.var_trigger_dtm_item_list_read).SingleStorage = true;
            _ = AddVariable(enumTLO.var_dtm_item_list, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_dtm_item_list).SetTemporary();
            _ = AddVariable(enumTLO.var_shadow_item_list, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_shadow_item_list).SetTemporary();
            _ = AddVariable(enumTLO.var_instrument_item_list, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_instrument_item_list).SetLocal();

            // Shadow list buttons, messages, warnings and errors.
            _ = AddVariable(enumTLO.button_shadowlist_deletedevice);
            _ = AddVariable(enumTLO.button_shadowlist_export);
            _ = AddVariable(enumTLO.button_shadowlist_import);
            _ = AddVariable(enumTLO.button_shadowlist_upload);
            _ = AddVariable(enumTLO.button_shadowlist_download);
            _ = AddVariable(enumTLO.button_shadowlist_generate);
            _ = AddVariable(enumTLO.button_shadowlist_add);
            _ = AddVariable(enumTLO.msg_deleteentry);
            _ = AddVariable(enumTLO.msg_deleteentry_modbus);
            _ = AddVariable(enumTLO.msg_deleteentry_generate_map);
            _ = AddVariable(enumTLO.msg_number_dropped_records_in_import);
            _ = AddVariable(enumTLO.label_shadowlist_warning_extendend_device_type_code_wrong);
            _ = AddVariable(enumTLO.label_shadowlist_warning_duplicate_longtag);
            _ = AddVariable(enumTLO.label_shadowlist_warning_duplicate_io_channel);
            _ = AddVariable(enumTLO.label_shadowlist_warning_duplicate_unique_id);
            _ = AddVariable(enumTLO.label_shadowlist_error_empty_field);
            _ = AddVariable(enumTLO.label_shadowlist_error_empty_longtag_unique_id);
            _ = AddVariable(enumTLO.label_shadowlist_error_duplicate_longtag);
            _ = AddVariable(enumTLO.label_shadowlist_error_no_parent);
            _ = AddVariable(enumTLO.label_shadowlist_error_iocard_zero);
            _ = AddVariable(enumTLO.label_message_export_failed);
            _ = AddVariable(enumTLO.label_message_write_failed);

            // Command layouts follow. AddCmd takes the number, the request fields (null for none),
            // the reply fields and the response code objects.
            AddMethod(enumTLO.method_read_instrument_list);
            // Command 0 has no request. Its reply starts with the constant const_uint1_254,
            // followed by the identity fields in the listed order.
            AddCmd(0, null, GetVarArr(enumTLO.const_uint1_254, enumTLO.var_expanded_devide_type, enumTLO.var_minimum_number_of_preambles_requ, enumTLO.var_hart_protocol_major_revision, enumTLO.var_device_revision_level, enumTLO.var_software_revision_level, enumTLO.var_hardware_revision_level_and_physical_signaling_code, enumTLO.var_flags, enumTLO.var_device_id, enumTLO.var_minimum_number_of_preambles_resp, enumTLO.var_maximum_number_of_device_variables, enumTLO.var_configuration_change_counter, enumTLO.var_extended_field_device_status, enumTLO.var_manufacturer_identification_code, enumTLO.var_private_label_distributor, enumTLO.var_device_profile), new CResponseCode[] { _crc0Succ });
            // 12 reads the message and 17 writes and echoes it; 13 and 18 do the same for short
            // tag, descriptor and date code.
            AddCmd(12, null, GetVarArr(enumTLO.var_message), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(13, null, GetVarArr(enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(16, null, GetVarArr(enumTLO.var_assembly_number), new CResponseCode[] { _crc0Succ, _crc16AccRestr, _crc32DrBusy });
            AddCmd(17, GetVarArr(enumTLO.var_message), GetVarArr(enumTLO.var_message), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(18, GetVarArr(enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code), GetVarArr(enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            // 22 writes and echoes the long tag; 20 reads it.
            AddCmd(22, GetVarArr(enumTLO.var_long_tag), GetVarArr(enumTLO.var_long_tag), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(20, null, GetVarArr(enumTLO.var_long_tag), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            // 38 sends and returns the configuration change counter.
            AddCmd(38, GetVarArr(enumTLO.var_configuration_change_counter), GetVarArr(enumTLO.var_configuration_change_counter), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc9ConfigurationChangeCounterMismatch, _crc16AccRestr });
            // Command 48 appears twice: first as a read with no request, then in a form whose
            // request carries the same twelve status fields as the reply.
            AddCmd(48, null, GetVarArr(enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5, enumTLO.var_extended_device_status, enumTLO.var_device_operating_mode, enumTLO.var_standardized_status_0, enumTLO.var_standardized_status_1, enumTLO.var_analog_channel_saturated, enumTLO.var_standardized_status_2), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc8UpdateInProgress, _crc16AccRestr });
            AddCmd(48, GetVarArr(enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5, enumTLO.var_extended_device_status, enumTLO.var_device_operating_mode, enumTLO.var_standardized_status_0, enumTLO.var_standardized_status_1, enumTLO.var_analog_channel_saturated, enumTLO.var_standardized_status_2), GetVarArr(enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5, enumTLO.var_extended_device_status, enumTLO.var_device_operating_mode, enumTLO.var_standardized_status_0, enumTLO.var_standardized_status_1, enumTLO.var_analog_channel_saturated, enumTLO.var_standardized_status_2), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc8UpdateInProgress, _crc16AccRestr });
            // 74 reads the limits, detected count, queue count, master mode and retry count.
            AddCmd(74, null, GetVarArr(enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected, enumTLO.var_max_delayed_respons_queues, enumTLO.var_master_mode, enumTLO.var_retry_count), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // 77: the preamble count is in the request only, the response data in the reply only.
            AddCmd(77, GetVarArr(enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_preamble_count, enumTLO.var_sub_device_delimiter, enumTLO.var_sub_device_expanded_device_type_code, enumTLO.var_sub_device_id, enumTLO.var_sub_device_command, enumTLO.var_sub_device_byte_count), GetVarArr(enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_delimiter, enumTLO.var_sub_device_expanded_device_type_code, enumTLO.var_sub_device_id, enumTLO.var_sub_device_command, enumTLO.var_sub_device_byte_count, enumTLO.var_sub_device_cmd_0_hart_4_response_data), new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc32DrBusy });
            // 84 sends two constant zero bytes and returns one reply string.
            AddCmd(84, GetVarArr(enumTLO.const_uint1_0, enumTLO.const_uint1_0), GetVarArr(enumTLO.var_response_cmd84), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc6DevSpec });
            AddCmd(88, GetVarArr(enumTLO.var_retry_count), GetVarArr(enumTLO.var_retry_count), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // 89 sends code, date, time and compensation and gets back the first three.
            AddCmd(89, GetVarArr(enumTLO.var_time_set_code, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_set_time_transmission_compensation), GetVarArr(enumTLO.var_time_set_code, enumTLO.var_current_date, enumTLO.var_current_time_of_day), new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc3PassedParameterTooLarge, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr });
            AddCmd(90, null, GetVarArr(enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_date_clock_last_set, enumTLO.var_time_clock_last_set, enumTLO.var_rtc_flags), new CResponseCode[] { _crc0Succ, _crc6DevSpec });
            AddCmd(94, null, GetVarArr(enumTLO.var_messages_received_through_host, enumTLO.var_messages_returned_to_host, enumTLO.var_number_of_requests_forwarded_to_io_system, enumTLO.var_number_of_responses_returned_from_io_system), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc16AccRestr });
            // 133 and 134 read and write the serial protocol. 135 to 138 carry the backing byte,
            // address, baudrate, termination, DIP byte and port for HART and Modbus, with Modbus
            // adding parity and stop bits.
            AddCmd(133, null, GetVarArr(enumTLO.var_active_serial_protocol), new CResponseCode[] { _crc0Succ, _crc16AccRestr, _crc32DrBusy });
            AddCmd(134, GetVarArr(enumTLO.var_active_serial_protocol), GetVarArr(enumTLO.var_active_serial_protocol), new CResponseCode[] { _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(135, null, GetVarArr(enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_udp_port), new CResponseCode[] { _crc0Succ, _crc16AccRestr, _crc32DrBusy });
            AddCmd(136, GetVarArr(enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_udp_port), GetVarArr(enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_udp_port), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(137, null, GetVarArr(enumTLO.var_modbus_active_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_rs485_termination, enumTLO.var_modbus_dipswitch_setting, enumTLO.var_modbus_udp_port, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits), new CResponseCode[] { _crc0Succ, _crc16AccRestr, _crc32DrBusy });
            AddCmd(138, GetVarArr(enumTLO.var_modbus_active_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_rs485_termination, enumTLO.var_modbus_dipswitch_setting, enumTLO.var_modbus_udp_port, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits), GetVarArr(enumTLO.var_modbus_active_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_rs485_termination, enumTLO.var_modbus_dipswitch_setting, enumTLO.var_modbus_udp_port, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            // 139 and 140 carry the Ethernet mode byte and the five address values.
            AddCmd(139, null, GetVarArr(enumTLO.var_ether_mode_setting, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_ip_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2), new CResponseCode[] { _crc0Succ, _crc16AccRestr, _crc32DrBusy });
            AddCmd(140, GetVarArr(enumTLO.var_ether_mode_setting, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_ip_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2), GetVarArr(enumTLO.var_ether_mode_setting, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_ip_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            // 141 carries the reset action and includes a list empty code.
            AddCmd(141, GetVarArr(enumTLO.var_reset_action), GetVarArr(enumTLO.var_reset_action), new CResponseCode[] { _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc24ListEmpty, _crc32DrBusy });
            // 142 reads one sub device by index; 143 writes the same nine fields and echoes them.
            AddCmd(142, GetVarArr(enumTLO.var_sub_device_index), GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_mac_address), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(143, GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_mac_address), GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_mac_address), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // Two forms of 144: per field, over var_device_index, and as an array over the byte
            // string variables.
            AddCmd(144, GetVarArr(enumTLO.var_device_index), GetVarArr(enumTLO.var_device_index, enumTLO.var_device_status_cmd144, enumTLO.var_device_analoguevalue, enumTLO.var_device_pv_unit, enumTLO.var_device_pv, enumTLO.var_device_sv_unit, enumTLO.var_device_sv, enumTLO.var_device_tv_unit, enumTLO.var_device_tv, enumTLO.var_device_qv_unit, enumTLO.var_device_qv), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            AddCmd(144, GetVarArr(enumTLO.var_device_index_cmd_144_array), GetVarArr(enumTLO.var_device_variables_cmd_144_array), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // Two forms of 145: list entries ending in the Modbus base address, and identity
            // status over the request and reply variables.
            AddCmd(145, GetVarArr(enumTLO.var_sub_device_index), GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_modbus_base_address), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            AddCmd(145, GetVarArr(enumTLO.var_read_sub_device_identity_status_request), GetVarArr(enumTLO.var_read_sub_device_identity_status_response), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // 146 is the fast pipe pair; 147 passes GetVarArr(null) as request and defines only a
            // reply.
            AddCmd(146, GetVarArr(enumTLO.var_fast_pipe_request), GetVarArr(enumTLO.var_fast_pipe_response), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc9InvalidFastPipeMessage, _crc8FastPipe });
            AddCmd(147, GetVarArr(null), GetVarArr(enumTLO.var_fast_pipe_response147), new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc8FastPipe });
            AddCmd(148, GetVarArr(enumTLO.var_sub_device_index), GetVarArr(enumTLO.var_sub_device_index, enumTLO.var_sub_device_iocard, enumTLO.var_sub_device_channel, enumTLO.var_sub_device_manufacturer, enumTLO.var_sub_device_devicetype, enumTLO.var_sub_device_deviceid, enumTLO.var_sub_device_commandrevision, enumTLO.var_sub_device_longtag, enumTLO.var_sub_device_extendeduniqueid), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // Setting pairs: 150/151 swap, 152 timeout, 154 forced identification, 155 MAC,
            // 156/157 AMS port, 162/163 addressing, 165/166 reroute and 158/159 bandwidth.
            AddCmd(150, GetVarArr(enumTLO.var_modbus_swap), GetVarArr(enumTLO.var_modbus_swap), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(151, null, GetVarArr(enumTLO.var_modbus_swap), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(152, GetVarArr(enumTLO.var_global_advertising_timeout), GetVarArr(enumTLO.var_global_advertising_timeout), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(154, GetVarArr(enumTLO.var_force_device_identification_unique_id), GetVarArr(enumTLO.var_force_device_identification_unique_id), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(155, null, GetVarArr(enumTLO.var_mac_address), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(156, GetVarArr(enumTLO.var_ams_tcp_port), GetVarArr(enumTLO.var_ams_tcp_port), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(157, null, GetVarArr(enumTLO.var_ams_tcp_port), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(162, GetVarArr(enumTLO.var_addressing_method), GetVarArr(enumTLO.var_addressing_method), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(163, null, GetVarArr(enumTLO.var_addressing_method), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(165, GetVarArr(enumTLO.var_reroute_mode), GetVarArr(enumTLO.var_reroute_mode), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(166, null, GetVarArr(enumTLO.var_reroute_mode), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(158, GetVarArr(enumTLO.var_bandwidth_profile_stored), GetVarArr(enumTLO.var_bandwidth_profile_stored), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(159, null, GetVarArr(enumTLO.var_bandwidth_profile_stored, enumTLO.var_bandwidth_profile_active), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            // 167 maps a register, 168 unmaps with an action, and 169 reads a page of entries by
            // start index and count.
            AddCmd(167, GetVarArr(enumTLO.var_modbus_map_unique_id, enumTLO.var_modbus_map_long_tag, enumTLO.var_modbus_map_register_type, enumTLO.var_modbus_map_register_number, enumTLO.var_modbus_map_information_code, enumTLO.var_modbus_map_mapping_code, enumTLO.var_modbus_map_swap_option), GetVarArr(enumTLO.var_modbus_map_unique_id, enumTLO.var_modbus_map_long_tag, enumTLO.var_modbus_map_register_type, enumTLO.var_modbus_map_register_number, enumTLO.var_modbus_map_information_code, enumTLO.var_modbus_map_mapping_code, enumTLO.var_modbus_map_swap_option), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9NoMatchFoundWithinTheCmd145List, _crc10SecondDeviceVariableRegisterAlreadyMapped, _crc16AccRestr, _crc32DrBusy });
            AddCmd(168, GetVarArr(enumTLO.var_modbus_map_unique_id, enumTLO.var_modbus_map_long_tag, enumTLO.var_modbus_map_register_type, enumTLO.var_modbus_map_register_number, enumTLO.var_modbus_map_unmapping_action), GetVarArr(enumTLO.var_modbus_map_unique_id, enumTLO.var_modbus_map_long_tag, enumTLO.var_modbus_map_register_type, enumTLO.var_modbus_map_register_number), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc8NoMappingToCancelWasFound, _crc9NoMatchFoundWithinTheCmd145List, _crc16AccRestr, _crc32DrBusy });
            AddCmd(169, GetVarArr(enumTLO.var_modbus_map_unique_id, enumTLO.var_modbus_map_long_tag, enumTLO.var_modbus_map_number_of_list_entries_to_read, enumTLO.var_modbus_map_start_index), GetVarArr(enumTLO.var_modbus_map_unique_id, enumTLO.var_modbus_map_long_tag, enumTLO.var_modbus_map_number_of_list_entries_to_read, enumTLO.var_modbus_map_start_index, enumTLO.var_modbus_map_list_entries_number, enumTLO.var_modbus_map_list_entry_size, enumTLO.var_modbus_map_entries), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc8LastIndexRead, _crc9NoMatchFoundWithinTheCmd145List, _crc12MissingIOCard, _crc14IndexTooLarge, _crc16AccRestr, _crc32DrBusy });
            AddCmd(226, GetVarArr(enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_software_version), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData });
            // One code array shared by 227, 228 and 233; 226 uses its own shorter list.
            CResponseCode[] moduleInfoResponseCodes = new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc6DevSpec };
            AddCmd(227, GetVarArr(enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_serial_number), moduleInfoResponseCodes);
            AddCmd(228, GetVarArr(enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_ext_order_code), moduleInfoResponseCodes);
            // 170 sends two constant zeros and returns the six statistics.
            AddCmd(170, GetVarArr(enumTLO.const_uint1_0, enumTLO.const_uint1_0), GetVarArr(enumTLO.Var_statistics_period, enumTLO.Var_period_index, enumTLO.Var_reliability, enumTLO.Var_stability, enumTLO.Var_latency, enumTLO.Var_lost_upstream_packets), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(171, GetVarArr(enumTLO.Var_request_cmd171), GetVarArr(enumTLO.Var_response_cmd171), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(174, GetVarArr(enumTLO.var_request_cmd174), GetVarArr(enumTLO.var_path_value), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc8UpdateInProgress, _crc9NoStatisticInfoAvailable, _crc12MissingIOCard, _crc14IndexTooLarge, _crc16AccRestr, _crc32DrBusy });
            AddCmd(175, GetVarArr(enumTLO.var_request175), GetVarArr(enumTLO.var_response175), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc9NoStatisticInfoAvailable, _crc6DevSpec, _crc32DrBusy });
            // The first forms of 176 and 177 address a device through the request strings. The
            // second forms use the 37-byte constant and carry the topology image fields.
            AddCmd(176, GetVarArr(enumTLO.var_request_cmd176), GetVarArr(enumTLO.var_coordinate_value), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc12MissingIOCard, _crc16AccRestr, _crc24DuplicatedLongTag, _crc32DrBusy });
            AddCmd(177, GetVarArr(enumTLO.var_request_cmd177), GetVarArr(enumTLO.var_device_longaddress, enumTLO.var_long_tag_response_cmd177, enumTLO.var_range_value, enumTLO.var_x_coordinate_value, enumTLO.var_y_coordinate_value, enumTLO.var_z_coordinate_value), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc12MissingIOCard, _crc16AccRestr, _crc32DrBusy });
            AddCmd(176, GetVarArr(enumTLO.const_device_id_null), GetVarArr(enumTLO.const_device_id_null, enumTLO.var_topology_image_units_code, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_origin_z), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc16AccRestr, _crc32DrBusy });
            AddCmd(177, GetVarArr(enumTLO.const_device_id_null, enumTLO.var_topology_image_units_code, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_origin_z), GetVarArr(enumTLO.const_device_id_null, enumTLO.var_topology_image_units_code, enumTLO.var_topology_image_resolution, enumTLO.var_topology_image_origin_horicontal, enumTLO.var_topology_image_origin_vertical, enumTLO.var_topology_image_origin_z), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc9InvalidBurstMessage, _crc16AccRestr, _crc32DrBusy });
            // 231 returns the diagnostic status and the highest priority diagnosis number.
            AddCmd(231, GetVarArr(enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_diagnostic_status, enumTLO.var_present_highest_priority_diagnosis_number), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc6DevSpec, _crc16AccRestr, _crc32DrBusy });
            AddCmd(233, GetVarArr(enumTLO.var_module_index), GetVarArr(enumTLO.var_module_index, enumTLO.var_order_code), moduleInfoResponseCodes);
            // 512 reads the country code and SI units field; 513 writes and echoes them.
            AddCmd(512, null, GetVarArr(enumTLO.var_country_code, enumTLO.var_si_units_only), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc16AccRestr, _crc32DrBusy });
            AddCmd(513, GetVarArr(enumTLO.var_country_code, enumTLO.var_si_units_only), GetVarArr(enumTLO.var_country_code, enumTLO.var_si_units_only), new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc7WriteProt, _crc16AccRestr, _crc32Busy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict });
            // 768 join keys, 773/774 network id, 775/776 network tag, 793/794 UTC, 797/798 radio
            // power.
            AddCmd(768, GetVarArr(enumTLO.var_join_key_1, enumTLO.var_join_key_2, enumTLO.var_join_key_3, enumTLO.var_join_key_4), GetVarArr(enumTLO.var_join_key_1, enumTLO.var_join_key_2, enumTLO.var_join_key_3, enumTLO.var_join_key_4), new CResponseCode[] { _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65DrKeyChange });
            AddCmd(773, GetVarArr(enumTLO.var_network_id), GetVarArr(enumTLO.var_network_id), new CResponseCode[] { _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8NetworkIDChangePend, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65InvalNetworkID });
            AddCmd(774, null, GetVarArr(enumTLO.var_network_id), new CResponseCode[] { _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8NetworkIDChangePend, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65InvalNetworkID });
            AddCmd(775, GetVarArr(enumTLO.var_network_tag), GetVarArr(enumTLO.var_network_tag), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            AddCmd(776, null, GetVarArr(enumTLO.var_network_tag), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(793, GetVarArr(enumTLO.var_utc_date, enumTLO.var_utc_time), GetVarArr(enumTLO.var_utc_date, enumTLO.var_utc_time), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(794, null, GetVarArr(enumTLO.var_utc_date, enumTLO.var_utc_time), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(797, GetVarArr(enumTLO.var_radio_power), GetVarArr(enumTLO.var_radio_power), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(798, null, GetVarArr(enumTLO.var_radio_power), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            // 814 sends four constant zeros; 816 sends a constant zero and the long address.
            AddCmd(814, GetVarArr(enumTLO.const_uint1_0, enumTLO.const_uint1_0, enumTLO.const_uint1_0, enumTLO.const_uint1_0), GetVarArr(enumTLO.var_cmd_814_reponse_data), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc8SetNear, _crc16AccRestr, _crc32DrBusy });
            AddCmd(816, GetVarArr(enumTLO.const_uint1_0, enumTLO.var_sub_device_delete_longaddress), GetVarArr(enumTLO.const_uint1_0, enumTLO.var_sub_device_delete_longaddress), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // 817 and 818 read and write the channel blacklist.
            AddCmd(817, null, GetVarArr(enumTLO.var_channel_blacklist_num_bits, enumTLO.var_channel_blacklist_current, enumTLO.var_channel_blacklist_pending), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(818, GetVarArr(enumTLO.var_channel_blacklist_num_bits, enumTLO.var_channel_blacklist_pending), GetVarArr(enumTLO.var_channel_blacklist_num_bits, enumTLO.var_channel_blacklist_pending), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(821, GetVarArr(enumTLO.var_network_access_mode), GetVarArr(enumTLO.var_network_access_mode), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(822, null, GetVarArr(enumTLO.var_network_access_mode), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            // First form of 835: one request string and one reply string.
            AddCmd(835, GetVarArr(enumTLO.var_read_burst_message_list_request), GetVarArr(enumTLO.var_read_burst_message_list_response), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc6DevSpec, _crc32DrBusy });
            // The same command read into the burst slots: the long address, the count and twenty
            // command/packet pairs.
            enumTLO[] burstReply = new enumTLO[42];
            burstReply[0] = enumTLO.var_device_longaddress;
            burstReply[1] = enumTLO.var_device_burst_num_cmds;
            for (int i = 0; i < 20; i++)
            {
                burstReply[2 + 2 * i] = enumTLO.var_device_burst_cmd1 + i;
                burstReply[3 + 2 * i] = enumTLO.var_device_burst_packets1 + i;
            }
            // The second 835 form selects a device by long address and splits its reply into the
            // slots.
            AddCmd(835, GetVarArr(enumTLO.var_device_longaddress), GetVarArr(burstReply), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc6DevSpec, _crc32DrBusy });
            // 836 is the flush pair, 840 the device statistics, 843 and 842 request and reply
            // pairs.
            AddCmd(836, GetVarArr(enumTLO.var_write_flush_device_request), GetVarArr(enumTLO.var_write_flush_device_response), new CResponseCode[] { _crc0Succ, _crc5TooFewData });
            AddCmd(840, GetVarArr(enumTLO.var_device_longaddress), GetVarArr(enumTLO.var_device_longaddress, enumTLO.var_device_number_of_graphs, enumTLO.var_device_number_of_frames, enumTLO.var_device_number_of_links, enumTLO.var_device_number_of_neighbours, enumTLO.var_device_communication_latency, enumTLO.var_device_number_of_joins, enumTLO.var_device_recent_join_date, enumTLO.var_device_recent_join_time), new CResponseCode[] { _crc0Succ, _crc6DevSpec, _crc32DrBusy });
            AddCmd(843, GetVarArr(enumTLO.Var_request843), GetVarArr(enumTLO.Var_response843), new CResponseCode[] { _crc0Succ, _crc2Invsel843, _crc5TooFewData });
            AddCmd(842, GetVarArr(enumTLO.Var_request842), GetVarArr(enumTLO.Var_response842), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc8UnsupportedPropertyFlag, _crc9InvalidPropertyFlag, _crc65UnknownUniqueID });
            // The gateway's white list, substitution values and downstream periods (numbers the
            // gateway uses for nothing else):
            //   178 read white list entry: index -> index, number of entries, unique id (code 2 past the end)
            //   179 delete from white list: unique id -> unique id (code 2: not on the list)
            //   180 read substitution values of a device: long address -> long address, per loop
            //       current/PV/SV/TV/QV code and value, warning and error age thresholds
            //   181 write them: the same fields in the request and the reply
            //   182 read the downstream period of a device: long address -> long address, message
            //       number, publishing period (1/32 ms), first discrete variable, number of variables
            //       (code 2: the device publishes no discrete variables downstream)
            //   183 write it: the same fields in the request and the reply
            // A read is registered before its write, so a reply field reads with the read command.
            enumTLO[] substitutionValues = new enumTLO[13];
            // One long address, then twelve ids counted from loop_current_code. code + 0 to code +
            // 9 are the five pairs; code + 10 and + 11 have to be the warning and error
            // thresholds, so the enum must keep them directly after the pairs.
            substitutionValues[0] = enumTLO.var_device_longaddress;
            for (int i = 0; i < 12; i++)
            {
                substitutionValues[1 + i] = enumTLO.var_substitution_value_loop_current_code + i;
            }
            // Downstream layout: the long address and four fields. The same array is 182's reply
            // and 183's request and reply.
            enumTLO[] downstreamPeriod = new enumTLO[]
            {
                enumTLO.var_device_longaddress, enumTLO.var_downstream_message_number, enumTLO.var_downstream_publishing_period,
                enumTLO.var_downstream_first_variable_index, enumTLO.var_downstream_number_of_variables
            };
            // 178 returns index, size and unique id; 179 deletes by unique id.
            AddCmd(178, GetVarArr(enumTLO.var_white_list_index), GetVarArr(enumTLO.var_white_list_index, enumTLO.var_white_list_size, enumTLO.var_white_list_unique_id), new CResponseCode[] { _crc0Succ, _crc2EndOfList, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(179, GetVarArr(enumTLO.var_white_list_unique_id), GetVarArr(enumTLO.var_white_list_unique_id), new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            // 180 selects by long address; 181 sends and returns the whole array. 182 and 183 do
            // the same for the downstream layout.
            AddCmd(180, GetVarArr(enumTLO.var_device_longaddress), GetVarArr(substitutionValues), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(181, GetVarArr(substitutionValues), GetVarArr(substitutionValues), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
            AddCmd(182, GetVarArr(enumTLO.var_device_longaddress), GetVarArr(downstreamPeriod), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy });
            AddCmd(183, GetVarArr(downstreamPeriod), GetVarArr(downstreamPeriod), new CResponseCode[] { _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy });
        }
    }
}
