/*
 * Builds the default offline data set for this device driver: one overriding method registers
 * every parameter with its type, default value, access handling and choice list, then builds the
 * menus and methods that present them, and finally ties numbered protocol commands to the
 * variables they send and receive. The response-code fields are shared CResponseCode instances
 * that the command registrations pick from, so one numeric code can carry different text for
 * different commands. Order inside the method matters: constants, choice lists and controlling
 * variables are added before the validity rules, ranges, menus and commands that refer to them
 * through GetVar or by enum name. Many variables get extra flags right after being added
 * (constant, local, temporary, dynamic or unsynchronized storages), either on the value object
 * before AddVariable or through GetAttrVarValue afterwards.
 */
using System;
using DeviceDriverAccess;

namespace DeviceDriver
{
    /// <summary>
    /// implementation CDataSet
    /// </summary> 
    public class CDataSet : CDataSetBase
    {

        #region Response Codes

        /// <summary>
        /// The only entry built with enResponseAction.Success. Every AddCmd call in this class
        /// starts its code list with it, either directly or through the shared aErrCodes array used
        /// for commands 227, 228 and 233.
        /// </summary>
        private readonly CResponseCode _crc0Succ = new CResponseCode(0, CResponseCode.enResponseAction.Success, "No Command-Specicific Errors");
        /// <summary>
        /// Three fields carry code 2 with different texts, and each command registration picks one
        /// by field: commands 136, 138, 140, 150, 151 and 231 list this one, while 77, 89, 513 and
        /// the aErrCodes set list _crc2InvalidSelection. Swapping the field in a command's list
        /// changes the text paired with code 2 for that command, not the code.
        /// </summary>
        private readonly CResponseCode _crc2InvSel = new CResponseCode(2, CResponseCode.enResponseAction.Error, "wrong index position / no allowed choice in index position");
        private readonly CResponseCode _crc2InvalidSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Selection");
        private readonly CResponseCode _crc2InvalidPollAddressSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Poll Address Selection");
        /// <summary>
        /// Code 3 is defined with two texts; command 89 lists _crc3PassedParameterTooLarge, so that
        /// is the text tied to code 3 for that command.
        /// </summary>
        private readonly CResponseCode _crc3TooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error, "sent value is higher than allowed maximum.");
        private readonly CResponseCode _crc3PassedParameterTooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error, "Passed parameter too large");
        private readonly CResponseCode _crc4TooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error, "sent value is lower than allowed minimum.");
        private readonly CResponseCode _crc4PassedParameterTooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error, "Passed parameter too small");
        /// <summary>
        /// Code 5 is listed by commands that take request data, for example 77, 89, 129, 134, 136
        /// and 768; commands 151 and 774 list it as well although they pass null for their request
        /// list.
        /// </summary>
        private readonly CResponseCode _crc5TooFewData = new CResponseCode(5, CResponseCode.enResponseAction.Error, "Too Few Data Bytes Received");
        /// <summary>
        /// Code 6 is the common error entry of the identity and tag commands 12, 13, 17, 18, 20 and
        /// 22 and of many later ones.
        /// </summary>
        private readonly CResponseCode _crc6DevSpec = new CResponseCode(6, CResponseCode.enResponseAction.Error, "Device-Specific Command Error");
        /// <summary>
        /// Write-protect code 7 is listed by commands 74, 88, 89, 143, 144, 145, 148, 513, 768,
        /// 773, 774, 775 and 816.
        /// </summary>
        private readonly CResponseCode _crc7WriteProt = new CResponseCode(7, CResponseCode.enResponseAction.Error, "In Write Protect Mode");
        /// <summary>
        /// Code 8 is the only code built with enResponseAction.Warning; all four of its texts are
        /// warnings. Command 48 lists _crc8UpdateInProgress, and commands 773 and 774 list
        /// _crc8NetworkIDChangePend.
        /// </summary>
        private readonly CResponseCode _crc8Round = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "device has rounded the input data. Output data contains the rounded value.");
        private readonly CResponseCode _crc8SetNear = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Set to Nearest Possible Value");
        private readonly CResponseCode _crc8NetworkIDChangePend = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Network ID change pending. New Network ID will be used next join");
        private readonly CResponseCode _crc8UpdateFailure = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Update Failure");
        private readonly CResponseCode _crc8UpdateInProgress = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Update In Progress");
        private readonly CResponseCode _crc9InvalidBurstMessage = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Invalid Burst Message");
        private readonly CResponseCode _crc12InvalidModeSelection = new CResponseCode(12, CResponseCode.enResponseAction.Error, "Invalid Mode Selection");
        /// <summary>
        /// Access-restricted code 16 is listed by commands 16, 48, 74, 88, 89, 94 and every command
        /// registered from 128 to 151, but not by 0, 12, 13, 17, 18, 20 or 22.
        /// </summary>
        private readonly CResponseCode _crc16AccRestr = new CResponseCode(16, CResponseCode.enResponseAction.Error, "Access Restricted");
        /// <summary>
        /// Code 32 has two texts: _crc32Busy is listed only by command 513, while every other
        /// command that reports code 32 lists _crc32DrBusy.
        /// </summary>
        private readonly CResponseCode _crc32Busy = new CResponseCode(32, CResponseCode.enResponseAction.Error, "Busy");
        private readonly CResponseCode _crc32DrBusy = new CResponseCode(32, CResponseCode.enResponseAction.Error, "Busy (A DR Could Not Be Started)");
        /// <summary>
        /// Codes 33 to 36 always appear together as one group, in the lists of commands 513, 768,
        /// 773 and 774.
        /// </summary>
        private readonly CResponseCode _crc33DrInit = new CResponseCode(33, CResponseCode.enResponseAction.Error, "DR Initiated");
        private readonly CResponseCode _crc34DrRun = new CResponseCode(34, CResponseCode.enResponseAction.Error, "DR Running");
        private readonly CResponseCode _crc35DrDead = new CResponseCode(35, CResponseCode.enResponseAction.Error, "DR Dead");
        private readonly CResponseCode _crc36DrConflict = new CResponseCode(36, CResponseCode.enResponseAction.Error, "DR Conflict");
        /// <summary>
        /// Code 65 has two texts: command 768 lists the key-change one, commands 773 and 774 the
        /// network-ID one.
        /// </summary>
        private readonly CResponseCode _crc65DrKeyChange = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Key change failed");
        private readonly CResponseCode _crc65InvalNetworkID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Invalid Network ID");

        #endregion

        #region Constructor(s) / Destructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CDataSet()
            : base()
        {
        }

        #endregion

        #region CDataSetBase
        /// <summary>
        /// event handler, which creates the offline data set
        /// </summary>
        protected override void Handle_CreateDefaultOfflineDataSet()
        {
            // aVarEnums is assigned once, right below, and left untouched until the four unit
            // variables near the end use it; assigning it in between would change their choice
            // list.
            CAttrVarEnums aVarEnums = null;
            // aAttrVarValue is rebuilt with new before each use. Flags are set either on this
            // object before AddVariable or on the registered value fetched with GetAttrVarValue
            // afterwards; both forms occur in this method.
            CAttrVarValue aAttrVarValue = null;
            // Results needed later are kept in dedicated locals such as aVariableDipswitch and
            // aVarNameJPHandling, or looked up again by name with GetVar.
            CTLOvariable aVLTovariable = null;
            // Handling constants for the shorter AddVariable overloads. The longer overloads take
            // a CAttrVarHandling instead, built either from one of these constants or from a
            // comparison between two variables.
            const Types.eHandling varHandl_Read = Types.eHandling.enReadOnly;
            // Write-only handling is given just to var_time_set_code and
            // var_set_time_transmission_compensation; both are also made constant and both appear
            // in the request list of command 89.
            const Types.eHandling varHandl_Write = Types.eHandling.enWriteOnly;
            // Read-write handling covers values that a command both sends and receives, such as
            // var_message in command 17, and also local-only settings such as var_tcpudp_port that
            // no command lists.
            const Types.eHandling varHandl_ReadWrite = Types.eHandling.enReadWrite;
            
            // Choice list for the pv, sv, tv and qv unit variables of cmd 144.
            aVarEnums = CreateEnumItems(enumTLO.en_unit_code_Invalid_Value, enumTLO.en_unit_code_Special);

            // Registers one variable for every integer from en_country_code_afghanistan through
            // en_country_code_zimbabwe inclusive, so the array needs lastCountry - firstCountry + 1
            // slots. With a first value of 10 and a last of 14 it would hold 5. Every integer in
            // between is cast to enumTLO and registered, so the range may contain only country codes.
            int firstCountry = (int)enumTLO.en_country_code_afghanistan;
            int lastCountry = (int)enumTLO.en_country_code_zimbabwe;
            // At lastCountry = firstCountry - 1 the length is 0 and the loop below does not run;
            // if lastCountry were smaller still, the length would be negative and creating the
            // array would throw an OverflowException.
            CTLO[] tlos = new CTLO[lastCountry - firstCountry + 1];
            // index advances once per country, so after the loop it equals the array length and
            // every slot holds a registered variable.
            int index = 0;
            for (int country = firstCountry; country <= lastCountry; country++)
            {
                // Each country variable holds its own enumeration value as a two-byte enum value,
                // so an entry's stored value and its code are the same number.
                tlos[index++] = AddVariable((enumTLO)country, new CAttrVarValueEnum2((ushort)GetValue((enumTLO)country)));
            }
            // The country variables, in enum order, become one CAttrVarEnums instance that is
            // passed to both var_country_code and var_country_code_jp, so the two share one choice
            // list.
            CAttrVarEnums aVarEnums2 = new CAttrVarEnums(tlos);

            // The selected country is a two-byte enum value, default 0x4445, picked from the
            // country entries whose values the loop made equal to their own codes. Commands 512
            // and 513 carry it together with var_si_units_only.
            aVLTovariable = AddVariable(enumTLO.var_country_code, varHandl_ReadWrite, new CAttrVarValueEnum2((ushort)0x4445), aVarEnums2);

            // A fixed reference value of 0x4a50, made local and constant right after registration.
            // No command lists it; its one use is as the right operand of aVarHandling.
            aVLTovariable = AddVariable(enumTLO.var_country_code_jp, varHandl_Read, new CAttrVarValueEnum2((ushort)0x4a50), aVarEnums2);
            GetAttrVarValue(enumTLO.var_country_code_jp).SetLocal();
            GetAttrVarValue(enumTLO.var_country_code_jp).Constant = true;
            // Three-byte assembly number, read back by command 16 and shown only in the read-only
            // identification overview menu.
            aVLTovariable = AddVariable(enumTLO.var_assembly_number, varHandl_ReadWrite, new CAttrVarValueUInt3(0));

            // aVarHandling compares var_country_code with var_country_code_jp using enUnequal.
            // With the defaults, 0x4445 against 0x4a50, the values differ, so the comparison
            // holds; it fails only when the country is set to 0x4a50.
            CAttrVarHandling aVarHandling = new CAttrVarHandling(GetVar(enumTLO.var_country_code), enumValueComparison.enUnequal, GetVar(enumTLO.var_country_code_jp));
            // The comparison is registered as a variable of its own, with a null third argument,
            // so that another comparison can take it as an operand.
            CTLOvariable aVarNameJPHandling = base.AddVariable(enumTLO.var_country_code_jp_hdl, aVarHandling, null);
            // aVarHandling2 joins the registered comparison and var_country_code with enAnd. It is
            // applied to var_si_units_only further down, so that variable's handling depends on
            // var_country_code both directly and through the comparison with the reference value.
            CAttrVarHandling aVarHandling2 = new CAttrVarHandling(aVarNameJPHandling, enumLogicComparison.enAnd, GetVar(enumTLO.var_country_code));

            // Small byte constants referenced later by enum name: as upper and lower bounds for
            // strings, addresses and keys, as the zero operand in handling and validity
            // comparisons, and as fixed entries in the lists of commands 0 and 816. Each is marked
            // Constant; const_uint1_0 is the operand of every setting comparison below, so it must
            // exist before them.
            aAttrVarValue = new CAttrVarValueUInt1(0);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_0, aAttrVarValue);

            // const_uint1_1 is the lower bound of var_modbus_polling_address and of the four join
            // keys.
            aAttrVarValue = new CAttrVarValueUInt1(1);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_1, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(3);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_3, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(5);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_5, aAttrVarValue);
            // const_uint1_8 is the upper bound of var_short_tag and of the four join keys.
            aAttrVarValue = new CAttrVarValueUInt1(8);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_8, aAttrVarValue);

            // Unlike its neighbours, const_uint1_10 is marked Constant through GetAttrVarValue
            // after AddVariable instead of on the value object beforehand.
            aVLTovariable = AddVariable(enumTLO.const_uint1_10, new CAttrVarValueUInt1(10));
            GetAttrVarValue(enumTLO.const_uint1_10).Constant = true;
            // const_uint1_16 is the upper bound of var_descriptor.
            aAttrVarValue = new CAttrVarValueUInt1(16);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_16, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(20);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_20, aAttrVarValue);
            // const_uint1_32 is the upper bound of var_long_tag, var_message,
            // var_sub_device_longtag and var_network_tag.
            aAttrVarValue = new CAttrVarValueUInt1(32);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_32, aAttrVarValue);
            // const_uint1_63 is the upper bound of var_hart_polling_address, whose lower bound is
            // const_uint1_0, so that address ranges over 0 to 63.
            aAttrVarValue = new CAttrVarValueUInt1(63);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_63, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(128);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_128, aAttrVarValue);
            // const_uint1_247 is the upper bound of var_modbus_polling_address, which starts at
            // const_uint1_1, giving 1 to 247.
            aAttrVarValue = new CAttrVarValueUInt1(247);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_247, aAttrVarValue);
            // const_uint1_254 is not a bound: it is the first entry of command 0's reply list,
            // ahead of every identity variable.
            aAttrVarValue = new CAttrVarValueUInt1(254);
            aAttrVarValue.Constant = true;
            aVLTovariable = AddVariable(enumTLO.const_uint1_254, aAttrVarValue);

            // Identity fields that make up command 0's reply, all starting at zero. Most use the
            // overload without handling; only the device revision level and the configuration
            // change counter are read-only.
            aVLTovariable = AddVariable(enumTLO.var_expanded_devide_type, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_minimum_number_of_preambles_requ, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_hart_protocol_major_revision, new CAttrVarValueUInt1(0));
            // The one signed byte (CAttrVarValueInt1) among the identity fields.
            aVLTovariable = AddVariable(enumTLO.var_device_revision_level, varHandl_Read, new CAttrVarValueInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_software_revision_level, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_hardware_revision_level_and_physical_signaling_code, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_flags, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_device_id, new CAttrVarValueUInt3(0));
            aVLTovariable = AddVariable(enumTLO.var_minimum_number_of_preambles_resp, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_maximum_number_of_device_variables, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_extended_field_device_status, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_manufacturer_identification_code, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_private_label_distributor, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_device_profile, new CAttrVarValueUInt1(0));
            // Two-byte read-only counter. Command 0 lists it between
            // var_maximum_number_of_device_variables and var_extended_field_device_status, an
            // order that differs from the registration order here.
            aVLTovariable = AddVariable(enumTLO.var_configuration_change_counter, varHandl_Read, new CAttrVarValueUInt2(0));
            // Each packed string has a size argument and an upper bound in a fixed 3:4 ratio: 24
            // to 32 here, 6 to 8 for the short tag, 12 to 16 for the descriptor. For six-bit
            // packed characters, 6 bytes give 48 bits, which hold exactly 8 characters.
            aVLTovariable = base.AddVariable(enumTLO.var_long_tag, varHandl_ReadWrite, null, new CAttrVarValuePackedAsciiString(string.Empty, 24), enumTLO.const_uint1_0, enumTLO.const_uint1_32);
            aVLTovariable = base.AddVariable(enumTLO.var_short_tag, varHandl_ReadWrite, null, new CAttrVarValuePackedAsciiString(string.Empty, 6), enumTLO.const_uint1_0, enumTLO.const_uint1_8);
            aVLTovariable = base.AddVariable(enumTLO.var_descriptor, varHandl_ReadWrite, null, new CAttrVarValuePackedAsciiString(string.Empty, 12), enumTLO.const_uint1_0, enumTLO.const_uint1_16);
            // The date code starts from a fixed default date and travels with the short tag and
            // descriptor in commands 13 and 18.
            aVLTovariable = AddVariable(enumTLO.var_date_code, varHandl_ReadWrite, new CAttrVarValueDate(1, 1, 2009));
            // The six read-only fields from var_max_io_cards to var_master_mode, followed by
            // var_retry_count, form command 74's reply in this same order.
            aVLTovariable = AddVariable(enumTLO.var_max_io_cards, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_max_channels_per_io_card, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_max_channels_per_channel, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_number_devices_detected, varHandl_Read, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_max_delayed_respons_queues, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_master_mode, varHandl_Read, new CAttrVarValueUInt1(0));
            // var_retry_count is the only read-write field of command 74; command 88 sends and
            // receives it alone. Its default raw value is 3, within the choice list from
            // en_retry_count_2 to en_retry_count_5.
            aVLTovariable = AddVariable(enumTLO.var_retry_count, varHandl_ReadWrite, new CAttrVarValueEnum1(3), CreateEnumItems(enumTLO.en_retry_count_2, enumTLO.en_retry_count_5));
            // The default text has each " / " collapsed to one space before storing, so "A / B /
            // C" becomes "A B C"; __DDC__TAG is seeded with the same expression, while
            // var_device_name keeps the text unchanged.
            aVLTovariable = base.AddVariable(enumTLO.var_message, varHandl_ReadWrite, null, new CAttrVarValueAsciiString("WirelessHART Fieldgate / SWG70 / V1.xx".Replace(" / ", " "), 32), enumTLO.const_uint1_0, enumTLO.const_uint1_32);
            // Six one-byte bit enumerations, each with flags from CreateBitEnum1Items over a
            // first-to-last enum range. With the plain bytes that follow, they form command 48's
            // reply in exactly this registration order.
            aVLTovariable = AddVariable(enumTLO.var_device_specific_status_0, varHandl_Read, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_device_specific_status_0_manager_fault, enumTLO.en_device_specific_status_0_rs_485_communication_fault));
            aVLTovariable = AddVariable(enumTLO.var_device_specific_status_1, varHandl_Read, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_device_specific_status_1_block_transfer, enumTLO.en_device_specific_status_1_start_up_phase));
            aVLTovariable = AddVariable(enumTLO.var_device_specific_status_2, varHandl_Read, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_device_specific_status_2_instrument_list_changed, enumTLO.en_device_specific_status_2_active_device_list_changed));
            aVLTovariable = AddVariable(enumTLO.var_device_specific_status_3, varHandl_Read, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_device_specific_status_3_primary_variable_out_of_limits, enumTLO.en_device_specific_status_3_device_malfunction));
            aVLTovariable = AddVariable(enumTLO.var_device_specific_status_4, varHandl_Read, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_device_specific_status_4_maintenance_required, enumTLO.en_device_specific_status_4_critical_power_failure));
            aVLTovariable = AddVariable(enumTLO.var_device_specific_status_5, varHandl_Read, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_device_specific_status_5_device_update_procedure, enumTLO.en_device_specific_status_5_configuration_changed_bit_reset_procedure));
            // The remaining seven status bytes of command 48 are plain unsigned bytes without a
            // choice list, unlike the six bit-enumerated ones.
            aVLTovariable = AddVariable(enumTLO.var_extended_device_status, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_device_operating_mode, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_standardized_status_0, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_standardized_status_1, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_analog_channel_saturated, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_standardized_status_2, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_standardized_status_3, varHandl_Read, new CAttrVarValueUInt1(0));

            // Each of the thirteen variables in command 48's reply is marked dynamic here, after
            // registration; the same call is applied later to the current date and time, the host
            // counters, the diagnostic status and the highest-priority diagnosis number.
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

            // Fields of command 77: the preamble count (default 5) is only in its request, the
            // response data only in its reply, and the delimiter (default 130), command and byte
            // count in both.
            aVLTovariable = AddVariable(enumTLO.var_sub_device_preamble_count, varHandl_ReadWrite, new CAttrVarValueUInt1(5));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_delimiter, varHandl_ReadWrite, new CAttrVarValueUInt1(130));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_command, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_byte_count, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            // Read-only octet string created empty with length 0; it closes command 77's reply.
            aVLTovariable = AddVariable(enumTLO.var_sub_device_cmd_0_hart_4_response_data, varHandl_Read, new CAttrVarValueOctetString(new byte[0],0));
            // Index, card, channel and identity fields of commands 143, 145 and 148.
            // var_sub_device_index is the whole request of 145 and 148 and the first field of
            // every reply.
            aVLTovariable = AddVariable(enumTLO.var_sub_device_index , varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_iocard , varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_channel, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_manufacturer, varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_devicetype, varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_deviceid, varHandl_ReadWrite, new CAttrVarValueUInt3(0));
            aVLTovariable = AddVariable(enumTLO.var_sub_device_commandrevision, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            // Unlike var_long_tag, the sub-device long tag is a plain ASCII string of length 32
            // with bounds const_uint1_0 to const_uint1_32.
            aVLTovariable = base.AddVariable(enumTLO.var_sub_device_longtag, varHandl_ReadWrite, null, new CAttrVarValueAsciiString("", 32), enumTLO.const_uint1_0, enumTLO.const_uint1_32);
            aVLTovariable = AddVariable(enumTLO.var_sub_device_modbus_base_address , varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            // Eight zero bytes by default; it is the last field of commands 143 and 148 but not of
            // 145, which ends with the Modbus base address instead.
            aVLTovariable = AddVariable(enumTLO.var_sub_device_extendeduniqueid , varHandl_ReadWrite, new CAttrVarValueOctetString(new byte[8],8));
            // The default is the enum value of en_time_set_code_write_date_and_time cast to byte;
            // the cast keeps only the low eight bits, so that value must lie in 0 to 255. The
            // field is write-only and constant and opens both lists of command 89.
            aVLTovariable = AddVariable(enumTLO.var_time_set_code, varHandl_Write, new CAttrVarValueUInt1((byte)GetValue(enumTLO.en_time_set_code_write_date_and_time)), CreateEnumItems(enumTLO.en_time_set_code_read_receive_time, enumTLO.en_time_set_code_write_date_and_time));
            GetAttrVarValue(enumTLO.var_time_set_code).Constant = true;
            // Read-only date and time of the last clock setting, carried only in command 90's
            // reply.
            aVLTovariable = AddVariable(enumTLO.var_date_clock_last_set, varHandl_Read, new CAttrVarValueDate(1, 1, 2009));
            aVLTovariable = AddVariable(enumTLO.var_time_clock_last_set, varHandl_Read, new CAttrVarValueTimeValue4(0));
            // Write-only, constant and zero by default; it is the fourth request field of command
            // 89 and is absent from its reply.
            aVLTovariable = AddVariable(enumTLO.var_set_time_transmission_compensation, varHandl_Write, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_set_time_transmission_compensation).Constant = true;
            // Read-write and dynamic; the current date and time are written through command 89 and
            // read through command 90.
            aVLTovariable = AddVariable(enumTLO.var_current_date, varHandl_ReadWrite, new CAttrVarValueDate(1, 1, 2009));
            GetAttrVarValue(enumTLO.var_current_date).SetDynamic();
            aVLTovariable = AddVariable(enumTLO.var_current_time_of_day, varHandl_ReadWrite, new CAttrVarValueTimeValue4(0));
            GetAttrVarValue(enumTLO.var_current_time_of_day).SetDynamic();
            // Bit enumeration over en_rtc_flags_non_volatile_clock to
            // en_rtc_flags_clock_uninitialized; it closes command 90's reply.
            aVLTovariable = AddVariable(enumTLO.var_rtc_flags, varHandl_ReadWrite, new CAttrVarValueBitEnum1(0), CreateBitEnum1Items(enumTLO.en_rtc_flags_non_volatile_clock, enumTLO.en_rtc_flags_clock_uninitialized));
            // Four-byte read-only counters, marked dynamic below; they form command 94's reply and
            // the HART wired-communication diagnostic menu, both in this order.
            aVLTovariable = AddVariable(enumTLO.var_messages_received_through_host, varHandl_Read, new CAttrVarValueUInt4(0));
            aVLTovariable = AddVariable(enumTLO.var_messages_returned_to_host, varHandl_Read, new CAttrVarValueUInt4(0));
            aVLTovariable = AddVariable(enumTLO.var_number_of_requests_forwarded_to_io_system, varHandl_Read, new CAttrVarValueUInt4(0));
            aVLTovariable = AddVariable(enumTLO.var_number_of_responses_returned_from_io_system, varHandl_Read, new CAttrVarValueUInt4(0));
            GetAttrVarValue(enumTLO.var_messages_received_through_host).SetDynamic();
            GetAttrVarValue(enumTLO.var_messages_returned_to_host).SetDynamic();
            GetAttrVarValue(enumTLO.var_number_of_requests_forwarded_to_io_system).SetDynamic();
            GetAttrVarValue(enumTLO.var_number_of_responses_returned_from_io_system).SetDynamic();
            // Two bit-enum bytes whose choices come from CreateEnumItems over bit entries, not
            // from CreateBitEnum1Items as the status bytes do; command 128 reads them and command
            // 129 writes them.
            aVLTovariable = AddVariable(enumTLO.var_special_operation_mode_0, varHandl_ReadWrite, new CAttrVarValueBitEnum1(0), CreateEnumItems(enumTLO.en_sp_mode_bit_0_0, enumTLO.en_sp_mode_bit_0_7));
            aVLTovariable = AddVariable(enumTLO.var_special_operation_mode_1, varHandl_ReadWrite, new CAttrVarValueBitEnum1(0), CreateEnumItems(enumTLO.en_sp_mode_bit_1_0, enumTLO.en_sp_mode_bit_1_7));
            // The active serial protocol decides which termination setting is valid: the HART one
            // when it equals en_active_serial_protocol_hart, the Modbus one when it equals
            // en_active_serial_protocol_modbus. Commands 133 and 134 read and write it.
            aVLTovariable = AddVariable(enumTLO.var_active_serial_protocol, varHandl_ReadWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_active_serial_protocol_hart, enumTLO.en_active_serial_protocol_modbus));
            // A plain byte behind three masked enum views (polling-address setting, baud-rate
            // setting and termination setting), built with second arguments 0, 1 and 2 and third
            // argument 1. Commands 135 and 136 carry this byte, not the views.
            CTLOvariable aVariableDipswitch = AddVariable(enumTLO.var_hart_active_setting, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            // aValue is replaced before each view, so every view gets its own mask object over the
            // same byte.
            CAttrVarValueEnum1Mask aValue = new CAttrVarValueEnum1Mask(aVariableDipswitch, 0, 1, false);
            aVLTovariable = AddVariable(enumTLO.var_hart_polling_address_setting, varHandl_ReadWrite, aValue, CreateEnumItems(enumTLO.en_hart_polling_address_setting_dipswitch, enumTLO.en_hart_polling_address_setting_software));
            aValue = new CAttrVarValueEnum1Mask(aVariableDipswitch, 1, 1, false);
            aVLTovariable = AddVariable(enumTLO.var_hart_baudrate_setting, varHandl_ReadWrite, aValue, CreateEnumItems(enumTLO.en_hart_baudrate_setting_dipswitch, enumTLO.en_hart_baudrate_setting_software));
            aValue = new CAttrVarValueEnum1Mask(aVariableDipswitch, 2, 1, false);
            // Besides the view and its choice list, this overload takes a validity: an equality
            // test of var_active_serial_protocol against the HART protocol's enum value. If the
            // protocol holds the Modbus entry's value, the test fails; the remaining positional
            // arguments are 0, 0, 0, false, 0, null and a final null.
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_ReadWrite), enumTLO.var_hart_rs485_termination_setting, 0, 0, 0, false, 0, null, aValue, CreateEnumItems(enumTLO.en_hart_rs485_termination_setting_dipswitch, enumTLO.en_hart_rs485_termination_setting_software), new CAttrVarValidity(GetVar(enumTLO.var_active_serial_protocol), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_active_serial_protocol_hart) }), null);
            // Handling and validity both compare var_hart_polling_address_setting with
            // const_uint1_0 by enUnequal, while var_hart_polling_address_dip uses enEqual against
            // the same constant, so for any setting exactly one of the two has a true validity
            // test. Default 1, range const_uint1_0 to const_uint1_63.
            aVLTovariable = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_polling_address, 0, 0, 0, false, 0, null,
                                    new CAttrVarValueUInt1(1), null,
            new CAttrVarValidity(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.const_uint1_0, enumTLO.const_uint1_63);
            // Same setting-versus-dip pattern for the baud rate: enUnequal here against enEqual on
            // var_hart_baudrate_dip. Default raw value 4 within en_hart_baudrate_1200 to
            // en_hart_baudrate_115200, and null for the range.
            aVLTovariable = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_baudrate, 0, 0, 0, false, 0, null,
                                    new CAttrVarValueEnum1(4), CreateEnumItems(enumTLO.en_hart_baudrate_1200, enumTLO.en_hart_baudrate_115200),
            new CAttrVarValidity(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), null);
            // Two validity-only variables with no value: one tests the termination setting for the
            // dipswitch entry, the other for the software entry. They are operands of later
            // validity rules.
            aVLTovariable = AddVariable(enumTLO.var_validity_hart_term_dipswitch, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_hart_rs485_termination_setting_dipswitch) }));
            aVLTovariable = AddVariable(enumTLO.var_validity_hart_term_software, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_hart_rs485_termination_setting_software) }));
            // The termination value is valid through an enAnd of the termination setting and the
            // software validity variable, and its handling compares the setting with const_uint1_0
            // by enUnequal.
            aVLTovariable = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_rs485_termination, 0, 0, 0, false, 0, null,
            new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_hart_rs485_termination_disconnected, enumTLO.en_hart_rs485_termination_connected),
            new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_software)), null);
            // aVariableDipswitch now points to the read-only HART dip-switch byte, replacing the
            // active-setting byte it held before.
            aVariableDipswitch = AddVariable(enumTLO.var_hart_dipswitch_setting, varHandl_Read, new CAttrVarValueUInt1(0));
            // The polling-address, baud-rate and termination dip values are views over that one
            // byte with argument pairs (0, 15), (4, 3) and (6, 1); the termination one is
            // registered later by name. Each dip view is valid only when its setting equals
            // const_uint1_0.
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_Read), enumTLO.var_hart_polling_address_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(aVariableDipswitch, 0, 15, false), CreateEnumItems(enumTLO.en_hart_polling_address_dip_0, enumTLO.en_hart_polling_address_dip_15), new CAttrVarValidity(GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_Read), enumTLO.var_hart_baudrate_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(aVariableDipswitch, 4, 3, false), CreateEnumItems(enumTLO.en_hart_baudrate_dip_9600, enumTLO.en_hart_baudrate_dip_57600), new CAttrVarValidity(GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);
            // HART UDP port, default 5094; it closes the reply of commands 135 and 136.
            aVLTovariable = AddVariable(enumTLO.var_hart_udp_port, varHandl_ReadWrite, new CAttrVarValueUInt2(5094));
            // The headline's style text is taken from the description of a separate menu_style
            // enum member via CConsts.GetEnumDescription, not passed directly; the label variable
            // follows it.
            AddMenu(enumTLO.menu_field_control_headline_hart_serial, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_serial)));
            aVLTovariable = AddVariable(enumTLO.label_hart_serial);
            AddMenu(enumTLO.menu_field_control_headline_hart_ethernet, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_ethernet)));
            aVLTovariable = AddVariable(enumTLO.label_hart_ethernet);
            // The Modbus block mirrors the HART one: this byte backs the polling-address and
            // baud-rate setting views at second arguments 0 and 1 and the termination setting at
            // 2, and commands 137 and 138 carry the byte itself.
            aVariableDipswitch = AddVariable(enumTLO.var_modbus_active_setting, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_modbus_polling_address_setting, varHandl_ReadWrite, new CAttrVarValueEnum1Mask(aVariableDipswitch, 0, 1, false), CreateEnumItems(enumTLO.en_modbus_polling_address_setting_dipswitch, enumTLO.en_modbus_polling_address_setting_software));
            aVLTovariable = AddVariable(enumTLO.var_modbus_baudrate_setting, varHandl_ReadWrite, new CAttrVarValueEnum1Mask(aVariableDipswitch, 1, 1, false), CreateEnumItems(enumTLO.en_modbus_baudrate_setting_dipswitch, enumTLO.en_modbus_baudrate_setting_software));
            // The Modbus termination setting is valid when var_active_serial_protocol equals the
            // Modbus protocol's enum value, the mirror of the HART rule.
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_ReadWrite), enumTLO.var_modbus_rs485_termination_setting, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(aVariableDipswitch, 2, 1, false), CreateEnumItems(enumTLO.en_modbus_rs485_termination_setting_dipswitch, enumTLO.en_modbus_rs485_termination_setting_software), new CAttrVarValidity(GetVar(enumTLO.var_active_serial_protocol), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_active_serial_protocol_modbus) }), null);
            // Unlike the HART polling address, which may be 0, the Modbus address ranges from
            // const_uint1_1 to const_uint1_247, with default 1. Handling and validity both depend
            // on the setting being unequal to const_uint1_0.
            aVLTovariable = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_modbus_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_modbus_polling_address, 0, 0, 0, false, 0, null,
                                    new CAttrVarValueUInt1(1), null,
            new CAttrVarValidity(GetVar(enumTLO.var_modbus_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.const_uint1_1, enumTLO.const_uint1_247);
            // Default raw value 5 within en_modbus_baudrate_1200 to en_modbus_baudrate_115200;
            // valid only when the baud-rate setting is unequal to const_uint1_0.
            aVLTovariable = AddVariable(new CAttrVarHandling(GetVar(enumTLO.var_modbus_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_modbus_baudrate, 0, 0, 0, false, 0, null,
                                    new CAttrVarValueEnum1(5), CreateEnumItems(enumTLO.en_modbus_baudrate_1200, enumTLO.en_modbus_baudrate_115200),
            new CAttrVarValidity(GetVar(enumTLO.var_modbus_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), null);
            // Same pair of validity-only variables as on the HART side, testing the Modbus
            // termination setting for its dipswitch and software entries.
            aVLTovariable = AddVariable(enumTLO.var_validity_modbus_term_dipswitch, new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_modbus_rs485_termination_setting_dipswitch) }));
            aVLTovariable = AddVariable(enumTLO.var_validity_modbus_term_software, new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumValueComparison.enEqual, new long[] { GetValue(enumTLO.en_modbus_rs485_termination_setting_software) }));
            // Unlike the HART termination value, handling here is plain read-write rather than a
            // comparison; validity again joins the setting and the software validity variable with
            // enAnd.
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_ReadWrite), enumTLO.var_modbus_rs485_termination, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_modbus_rs485_termination_disconnected, enumTLO.en_modbus_rs485_termination_connected), new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_modbus_term_software)), null);
            // Parity defaults to raw value 1 within en_modbus_parity_none to
            // en_modbus_parity_even, stop bits to 0; both close the lists of commands 137 and 138.
            aVLTovariable = AddVariable(enumTLO.var_modbus_parity, varHandl_ReadWrite, new CAttrVarValueEnum1(1), CreateEnumItems(enumTLO.en_modbus_parity_none, enumTLO.en_modbus_parity_even));
            aVLTovariable = AddVariable(enumTLO.var_modbus_stopbits, varHandl_ReadWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_modbus_stopbits_1, enumTLO.en_modbus_stopbits_2));
            // aVariableDipswitch is repointed again, now to the Modbus dip-switch byte, which
            // unlike the HART one is a BitEnum1 value. The Modbus dip views read it, while
            // var_rs485_termination_dip names the HART byte directly.
            aVariableDipswitch = AddVariable(enumTLO.var_modbus_dipswitch_setting, varHandl_Read, new CAttrVarValueBitEnum1(0));
            // Modbus UDP port, default 502.
            aVLTovariable = AddVariable(enumTLO.var_modbus_udp_port, varHandl_ReadWrite, new CAttrVarValueUInt2(502));
            // The Modbus polling-address dip view reuses the HART dip enum entries through
            // GetEnumItems, so both dip views offer the same sixteen choices, dip_0 to dip_15.
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_Read), enumTLO.var_modbus_polling_address_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(aVariableDipswitch, 0, 15, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_polling_address_dip_0, enumTLO.en_hart_polling_address_dip_15)), new CAttrVarValidity(GetVar(enumTLO.var_modbus_polling_address_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);
           // Two combined validity variables: each joins a termination setting with its own
           // dipswitch validity variable by enAnd, one for HART and one for Modbus.
           aVLTovariable = AddVariable(enumTLO.var_validity_hart_rs485_termination_dip, new CAttrVarValidity(GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_dipswitch)));
           aVLTovariable = AddVariable(enumTLO.var_validity_modbus_rs485_termination_dip, new CAttrVarValidity(GetVar(enumTLO.var_modbus_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_modbus_term_dipswitch)));
           // Reads the HART dip byte by name with arguments (6, 1); validity is an enOr of the two
           // combined variables, so it holds when either the HART or the Modbus side selects its
           // dipswitch termination.
           aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_Read), enumTLO.var_rs485_termination_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(GetVar(enumTLO.var_hart_dipswitch_setting), 6, 1, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_rs485_termination_disconnected, enumTLO.en_hart_rs485_termination_connected)), new CAttrVarValidity(GetVar(enumTLO.var_validity_hart_rs485_termination_dip), enumLogicComparison.enOr, GetVar(enumTLO.var_validity_modbus_rs485_termination_dip)), null);
            // Modbus baud-rate dip view with the same (4, 3) arguments as the HART one, but over
            // the Modbus dip byte, and reusing the HART baud-rate dip entries as choices.
            aVLTovariable = AddVariable(new CAttrVarHandling(varHandl_Read), enumTLO.var_modbus_baudrate_dip, 0, 0, 0, false, 0, null, new CAttrVarValueEnum1Mask(aVariableDipswitch, 4, 3, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_baudrate_dip_9600, enumTLO.en_hart_baudrate_dip_57600)), new CAttrVarValidity(GetVar(enumTLO.var_modbus_baudrate_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)), null);

            // A headline control and label for the register-order section, which the Modbus menus
            // place just before var_modbus_swap.
            AddMenu(enumTLO.menu_field_control_headline_hart_register_order, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_register_order)));
            AddVariable(enumTLO.label_hart_register_order);

            // This byte backs the IP-address mode and DNS-server mode views at second arguments 0
            // and 1; commands 139 and 140 carry the byte and the five addresses, not the views.
            aVariableDipswitch = AddVariable(enumTLO.var_ether_mode_setting, varHandl_ReadWrite, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_ether_ip_address_mode, varHandl_ReadWrite, new CAttrVarValueEnum1Mask(aVariableDipswitch, 0, 1, false), CreateEnumItems(enumTLO.en_ether_ip_address_mode_automatic, enumTLO.en_ether_ip_address_mode_manual));
            aVLTovariable = AddVariable(enumTLO.var_ether_dns_server_mode, varHandl_ReadWrite, new CAttrVarValueEnum1Mask(aVariableDipswitch, 1, 1, false), CreateEnumItems(enumTLO.en_ether_dns_server_mode_automatic, enumTLO.en_ether_dns_server_mode_manual));
            // Netmask, gateway, IP address and both DNS entries share one handling rule:
            // var_ether_ip_address_mode compared with const_uint1_0 by enUnequal. Defaults are
            // given as dotted IPv4 strings.
            aVLTovariable = AddVariable(enumTLO.var_ether_netmask, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("255.255.255.0"));
            aVLTovariable = AddVariable(enumTLO.var_ether_gateway_address, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
            aVLTovariable = AddVariable(enumTLO.var_ether_ip_address, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("192.168.1.1"));
            aVLTovariable = AddVariable(enumTLO.var_ether_dns1, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
            aVLTovariable = AddVariable(enumTLO.var_ether_dns2, new CAttrVarHandling(GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0"));
            // The normal write method appears in the online Ethernet menu; the quiet variant
            // appears only in menu_dtm_detail0.
            AddMethod(enumTLO.method_write_ethernet_variables);
            AddMethod(enumTLO.method_write_ethernet_variables_quiet);
            // Register swap choice over en_modbus_swap_0 to en_modbus_swap_2; command 150 writes
            // it and 151 reads it.
            aVLTovariable = AddVariable(enumTLO.var_modbus_swap, varHandl_ReadWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_modbus_swap_0, enumTLO.en_modbus_swap_2));
            // Read-only constant 0. It is the whole request of commands 227, 228, 231 and 233 and
            // is echoed as the first field of each reply.
            aVLTovariable = AddVariable(enumTLO.var_module_index, varHandl_Read, new CAttrVarValueUInt1(0));
            GetAttrVarValue(enumTLO.var_module_index).Constant = true;
            // Serial number (16), order code (24) and order ident (20) are read-only ASCII strings
            // returned by commands 227, 228 and 233, one each.
            aVLTovariable = AddVariable(enumTLO.var_serial_number, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 16));
            aVLTovariable = AddVariable(enumTLO.var_order_code, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 24));
            // Temporary timestamp that the diagnostic status value below is linked to.
            aVLTovariable = AddVariable(enumTLO.var_timestamp_of_status, varHandl_Read, new CAttrVarValueTimeValue4(0));
            GetAttrVarValue(enumTLO.var_timestamp_of_status).SetTemporary();
            // Six diagnostic status variables registered by name only, with no value or handling.
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status_StartUp);
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status_Good);
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status_OutOfSpecification);
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status_Maintenance);
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status_Service);
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status_Failure);
            // The timestamp is looked up with GetTlo by the string that ToString gives for
            // var_timestamp_of_status, which is the member's name. The status itself is a dynamic,
            // read-only enum from en_diagnostic_status_ok to en_diagnostic_status_failure,
            // returned by command 231.
            aVLTovariable = AddVariable(enumTLO.var_diagnostic_status, varHandl_Read, new CAttrVarValueEnum1(0, GetTlo(enumTLO.var_timestamp_of_status.ToString())), CreateEnumItems(enumTLO.en_diagnostic_status_ok, enumTLO.en_diagnostic_status_failure));
            GetAttrVarValue(enumTLO.var_diagnostic_status).SetDynamic();

            // Read-write and dynamic; it follows var_diagnostic_status in command 231's reply.
            aVLTovariable = AddVariable(enumTLO.var_present_highest_priority_diagnosis_number, varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_present_highest_priority_diagnosis_number).SetDynamic();
            aVLTovariable = AddVariable(enumTLO.var_order_ident, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 20));
            // Takes aVarHandling2, the country-dependent rule built near the start, as its
            // handling; its choices come from GetEnumItems wrapped in a new CAttrVarEnums.
            // Commands 512 and 513 carry it after the country code.
            aVLTovariable = AddVariable(enumTLO.var_si_units_only, aVarHandling2, new CAttrVarValueEnum1(0), new CAttrVarEnums(GetEnumItems(enumTLO.en_si_units_only_no_restrictions, enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only)));
            // Four four-byte password values, each bounded by const_uint1_1 and const_uint1_8,
            // sent and returned by command 768 in key order.
            aVLTovariable = base.AddVariable(enumTLO.var_join_key_1, varHandl_ReadWrite, null, new CAttrVarValueUInt4Password(0), enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            aVLTovariable = base.AddVariable(enumTLO.var_join_key_2, varHandl_ReadWrite, null, new CAttrVarValueUInt4Password(0), enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            aVLTovariable = base.AddVariable(enumTLO.var_join_key_3, varHandl_ReadWrite, null, new CAttrVarValueUInt4Password(0), enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            aVLTovariable = base.AddVariable(enumTLO.var_join_key_4, varHandl_ReadWrite, null, new CAttrVarValueUInt4Password(0), enumTLO.const_uint1_1, enumTLO.const_uint1_8);
            // The join keys are all marked temporary, like the other values that only commands or
            // methods fill.
            GetAttrVarValue(enumTLO.var_join_key_1).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_2).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_3).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_4).SetTemporary();
            // The join method appears in the online wireless setup menu, right after the fourth
            // key.
            AddMethod(enumTLO.method_join_network);
            // Network tag, ASCII string of 32 bounded by const_uint1_0 and const_uint1_32; command
            // 775 writes it and 776 reads it.
            aVLTovariable = base.AddVariable(enumTLO.var_network_tag, varHandl_ReadWrite, null, new CAttrVarValueAsciiString(string.Empty, 32), enumTLO.const_uint1_0, enumTLO.const_uint1_32);
            aVLTovariable = AddVariable(enumTLO.var_network_id, varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_utc_date, varHandl_Read, new CAttrVarValueDate(1, 1, 2009));
            aVLTovariable = AddVariable(enumTLO.var_utc_time, varHandl_Read, new CAttrVarValueTimeValue4(0));
            // Radio power choices from en_radio_power_0db to en_radio_power_10db; command 797
            // writes it and 798 reads it.
            aVLTovariable = AddVariable(enumTLO.var_radio_power, varHandl_ReadWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_radio_power_0db, enumTLO.en_radio_power_10db));
            // Five-byte temporary octet string with Constant cleared explicitly; it follows the
            // constant 0 in both lists of command 816.
            aAttrVarValue = new CAttrVarValueOctetString(new byte[5],5);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant=false;
            aVLTovariable = AddVariable (enumTLO.var_sub_device_delete_longaddress	, aAttrVarValue);
            // Bit count is read-only; current and pending blacklists are two-byte values. Command
            // 817 reads all three, command 818 sends and receives the bit count and pending value.
            aVLTovariable = AddVariable(enumTLO.var_channel_blacklist_num_bits, varHandl_Read, new CAttrVarValueUInt1(0));
            aVLTovariable = AddVariable(enumTLO.var_channel_blacklist_current, varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            aVLTovariable = AddVariable(enumTLO.var_channel_blacklist_pending, varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            // A local copy of the pending blacklist that no command lists.
            aVLTovariable = AddVariable(enumTLO.var_channel_blacklist_pending_local , varHandl_ReadWrite, new CAttrVarValueUInt2(0));
            GetAttrVarValue(enumTLO.var_channel_blacklist_pending_local).SetLocal();
            AddMethod(enumTLO.method_write_channel_blacklist);
            // Three status labels for the channel selection.
            aVLTovariable = AddVariable(enumTLO.label_channel_selection_status_okay);
            aVLTovariable = AddVariable(enumTLO.label_channel_selection_status_too_few);
            aVLTovariable = AddVariable(enumTLO.label_channel_selection_status_even);
            // Access mode over en_network_access_mode_all to en_network_access_mode_none; command
            // 821 writes it and 822 reads it.
            aVLTovariable = AddVariable(enumTLO.var_network_access_mode, varHandl_ReadWrite, new CAttrVarValueEnum1(0), CreateEnumItems(enumTLO.en_network_access_mode_all, enumTLO.en_network_access_mode_none));
            // Five-byte temporary device address: the whole request of commands 835 and 840 and
            // the first field of both replies.
            aAttrVarValue = new CAttrVarValueOctetString(new byte[5], 5);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_longaddress, aAttrVarValue);
            // The burst list is a temporary, local ASCII string of length 0, and the command count
            // a temporary, local byte that command 835 returns second.
            aAttrVarValue = new CAttrVarValueAsciiString(string.Empty, 0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_burst_list, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_burst_num_cmds, aAttrVarValue);
            // The two list locals are reassigned before each AddCmd; a null request list is passed
            // straight as null, not through them.
            CTLOvariable[] vars = null;
            CTLOvariable[] vars2 = null;

            // Registers twenty command slots and twenty packet-count slots. Command 835 later
            // names cmd0 to cmd19 and packets0 to packets19 one by one, so the loop bound must
            // stay equal to that count.
            for (int i = 0; i < 20; i++)
            {
                aAttrVarValue = new CAttrVarValueUInt2(0);
                aAttrVarValue.SetTemporary();
                aAttrVarValue.SetLocal();
                // Enum arithmetic: with i = 3 this registers the member three places after
                // var_device_burst_cmd0, which command 835 fetches by the name
                // var_device_burst_cmd3; the two match only while the cmd members are consecutive
                // in the enum.
                aVLTovariable = AddVariable((enumTLO)((int)enumTLO.var_device_burst_cmd0 + i), aAttrVarValue);
                aAttrVarValue = new CAttrVarValueUInt4(0);
                aAttrVarValue.SetTemporary();
                aAttrVarValue.SetLocal();
                // The same arithmetic over var_device_burst_packets0, with four-byte counters; the
                // packets members must also be consecutive.
                aVLTovariable = AddVariable((enumTLO)((int)enumTLO.var_device_burst_packets0 + i), aAttrVarValue);
            }
            // Temporary values with Constant cleared: graphs, frames, links, neighbours, latency,
            // joins and the recent join date and time. After the device address they form command
            // 840's reply in this order.
            aAttrVarValue = new CAttrVarValueUInt2(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_graphs, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt2(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_frames, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt2(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_links, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_neighbours, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueTimeValue4(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_communication_latency, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt2(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_joins, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueDate(1,1,2000);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_recent_join_date, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueTimeValue4(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_recent_join_time, aAttrVarValue);
            // Four ASCII strings of 32 added without handling, for address data and its update,
            // for both the DTM and the device side.
            aVLTovariable = AddVariable(enumTLO.var_fw_addressdata, new CAttrVarValueAsciiString(string.Empty, 32));
            aVLTovariable = AddVariable(enumTLO.var_fw_addressdataupdate, new CAttrVarValueAsciiString(string.Empty, 32));
            aVLTovariable = AddVariable(enumTLO.var_fw_deviceaddressdata, new CAttrVarValueAsciiString(string.Empty, 32));
            aVLTovariable = AddVariable(enumTLO.var_fw_deviceaddressdataupdate, new CAttrVarValueAsciiString(string.Empty, 32));
            // Labels for the function buttons, registered by name only.
            aVLTovariable = AddVariable(enumTLO.label_function_reset);
            aVLTovariable = AddVariable(enumTLO.label_function_self_test);
            aVLTovariable = AddVariable(enumTLO.label_function_set_dtm_addresses);
            aVLTovariable = AddVariable(enumTLO.label_function_set_device_addresses);
            aVLTovariable = AddVariable(enumTLO.label_function_shadow_list);
            aVLTovariable = AddVariable(enumTLO.label_function_enp);
            aVLTovariable = AddVariable(enumTLO.label_function_about);
            // Stores the default text unchanged, with its " / " separators, and length 0; constant
            // and temporary.
            aVLTovariable = AddVariable(enumTLO.var_device_name, varHandl_Read, new CAttrVarValueAsciiString("WirelessHART Fieldgate / SWG70 / V1.xx", 0));
            GetAttrVarValue(enumTLO.var_device_name).Constant = true;
            GetAttrVarValue(enumTLO.var_device_name).SetTemporary();
            aVLTovariable = AddVariable(enumTLO.var_device_description, varHandl_Read, new CAttrVarValueAsciiString("Wireless Gateway", 0));
            GetAttrVarValue(enumTLO.var_device_description).Constant = true;
            GetAttrVarValue(enumTLO.var_device_description).SetTemporary();
            // Device status and its timestamp are constant, temporary ASCII strings of 16 that
            // start as "-/-".
            aVLTovariable = AddVariable(enumTLO.var_device_status, varHandl_Read, new CAttrVarValueAsciiString("-/-", 16));
            GetAttrVarValue(enumTLO.var_device_status).Constant = true;
            GetAttrVarValue(enumTLO.var_device_status).SetTemporary();
            aVLTovariable = AddVariable(enumTLO.var_device_status_timestamp, varHandl_Read, new CAttrVarValueAsciiString("-/-", 16));
            GetAttrVarValue(enumTLO.var_device_status_timestamp).Constant = true;
            GetAttrVarValue(enumTLO.var_device_status_timestamp).SetTemporary();
            // Framework variables with double-underscore names. None appears in a command list;
            // __DDC__BUS_ADDRESS and __DDC__TAG are the only ones used in a menu.
            aVLTovariable = AddVariable(enumTLO.__DDC__FDTUserLevel, varHandl_ReadWrite, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC__FDTUserLevel).SetTemporary();
            aVLTovariable = AddVariable(enumTLO.__DDC__DATASETLOCKSTATE, varHandl_ReadWrite, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC__DATASETLOCKSTATE).SetTemporary();
            // __DDC__DYNAMIC_REFRESHTIME defaults to 10 and is local rather than temporary;
            // __DDC_ADDONS_0___DDC__DATASETMODIFIED also starts at 10 but is temporary.
            aVLTovariable = AddVariable(enumTLO.__DDC__DYNAMIC_REFRESHTIME, varHandl_ReadWrite, new CAttrVarValueInt4(10));
            GetAttrVarValue(enumTLO.__DDC__DYNAMIC_REFRESHTIME).SetLocal();
            aVLTovariable = AddVariable(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT, varHandl_ReadWrite, new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT).SetTemporary();
            aVLTovariable = AddVariable(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED, varHandl_ReadWrite, new CAttrVarValueInt4(10));
            GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED).SetTemporary();
            // Four-byte unsigned retry count, default 1, kept local.
            aVLTovariable = AddVariable(enumTLO.__DDC__DR_DEAD_RETRIES, varHandl_ReadWrite, new CAttrVarValueUInt4(1));
            GetAttrVarValue(enumTLO.__DDC__DR_DEAD_RETRIES).SetLocal();
            // The default is the enum value of the short-address entry cast to byte, so that value
            // must fit in 0 to 255. Local with unsynchronized storages, like the connection
            // settings that follow.
            aVLTovariable = AddVariable(enumTLO.var_addressing_mode, varHandl_ReadWrite, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_addressing_mode_short_address)), CreateEnumItems(enumTLO.en_addressing_mode_short_address, enumTLO.en_addressing_mode_long_address));
            GetAttrVarValue(enumTLO.var_addressing_mode).SetLocal();
            GetAttrVarValue(enumTLO.var_addressing_mode).UnsynchronizedStorages = true;
            aVLTovariable = AddVariable(enumTLO.var_active_protocol_id, varHandl_ReadWrite, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_active_protocol_id_hart_basic)), CreateEnumItems(enumTLO.en_active_protocol_id_hart_basic, enumTLO.en_active_protocol_id_hart_ip));
            GetAttrVarValue(enumTLO.var_active_protocol_id).SetLocal();
            GetAttrVarValue(enumTLO.var_active_protocol_id).UnsynchronizedStorages = true;
            // Bus address defaults to 1 and has unsynchronized storages with Constant cleared, but
            // unlike its neighbours it is not made local.
            aVLTovariable = AddVariable(enumTLO.__DDC__BUS_ADDRESS , varHandl_ReadWrite, new CAttrVarValueUInt1(1));
            GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS).UnsynchronizedStorages = true;
            GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS).Constant = false;
            // Tag seeded with the same collapsed-separator text as var_message, length 32.
            aVLTovariable = AddVariable(enumTLO.__DDC__TAG , varHandl_ReadWrite, new CAttrVarValueAsciiString("WirelessHART Fieldgate / SWG70 / V1.xx".Replace(" / ", " "), 32));
            GetAttrVarValue(enumTLO.__DDC__TAG).SetLocal();
            GetAttrVarValue(enumTLO.__DDC__TAG).UnsynchronizedStorages = true;
            // Address string (up to 40), port (default 5094) and UDP/TCP mode; each is local with
            // unsynchronized storages.
            aVLTovariable = AddVariable(enumTLO.var_tcpudp_address, varHandl_ReadWrite, new CAttrVarValueAsciiString("192.168.1.1", 40));
            GetAttrVarValue(enumTLO.var_tcpudp_address).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_address).UnsynchronizedStorages = true;
            aVLTovariable = AddVariable(enumTLO.var_tcpudp_port, varHandl_ReadWrite, new CAttrVarValueUInt2(5094));
            GetAttrVarValue(enumTLO.var_tcpudp_port).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_port).UnsynchronizedStorages = true;
            aVLTovariable = AddVariable(enumTLO.var_tcpudp_mode, varHandl_ReadWrite, new CAttrVarValueEnum1(0),CreateEnumItems(enumTLO.en_tcpudp_mode_udp, enumTLO.en_tcpudp_mode_tcp));
            GetAttrVarValue(enumTLO.var_tcpudp_mode).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_mode).UnsynchronizedStorages = true;
            // The menu id is the same enum member as its first item, so the menu and the bus
            // address variable share one name; the tag is its second item.
            AddMenu(enumTLO.__DDC__BUS_ADDRESS, enumTLO.__DDC__BUS_ADDRESS, enumTLO.__DDC__TAG);
            // Offline identification menu. menu_parameter_identification_online lists exactly the
            // same nine items.
            AddMenu(enumTLO.menu_parameter_identification, enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_serial_number, enumTLO.var_order_code, enumTLO.var_order_ident, enumTLO.var_country_code);
            // Offline wireless setup. The online variant inserts the four join keys and the join
            // method after the network id.
            AddMenu(enumTLO.menu_parameter_wireless_communication_setup, enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_current_date, enumTLO.var_current_time_of_day, 
                                                                   enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_radio_power);
            AddMenu(enumTLO.menu_parameter_wireless_communication, enumTLO.menu_parameter_wireless_communication_setup);
            // The serial menu lists both HART and Modbus termination settings and values; their
            // validity rules against var_active_serial_protocol decide which are valid.
            AddMenu(enumTLO.menu_parameter_wired_interfaces_serial, enumTLO.var_hart_rs485_termination_setting, enumTLO.var_modbus_rs485_termination_setting, enumTLO.var_hart_rs485_termination,
                                 enumTLO.var_modbus_rs485_termination, enumTLO.var_rs485_termination_dip, enumTLO.var_active_serial_protocol);
            // The offline and online Ethernet menus list the same six variables; the online one
            // adds method_write_ethernet_variables at the end.
            AddMenu(enumTLO.menu_parameter_wired_interfaces_ethernet, enumTLO.var_ether_ip_address_mode, enumTLO.var_ether_ip_address, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2);
            AddMenu(enumTLO.menu_parameter_wired_interfaces_ethernet_online, enumTLO.var_ether_ip_address_mode, enumTLO.var_ether_ip_address, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2, enumTLO.method_write_ethernet_variables);
            // Offline and online wired-interface menus share the serial submenu and differ only in
            // the Ethernet one.
            AddMenu(enumTLO.menu_parameter_wired_interfaces, enumTLO.menu_parameter_wired_interfaces_serial, enumTLO.menu_parameter_wired_interfaces_ethernet);
            AddMenu(enumTLO.menu_parameter_wired_interfaces_online, enumTLO.menu_parameter_wired_interfaces_serial, enumTLO.menu_parameter_wired_interfaces_ethernet_online);
            // Each address and baud-rate setting is followed by its software value and its dip
            // view; the setting-versus-dip validity pairs make only one of each pair valid.
            AddMenu(enumTLO.menu_parameter_wired_protocols_hart, enumTLO.menu_field_control_headline_hart_serial, enumTLO.var_hart_polling_address_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_polling_address_dip, enumTLO.var_hart_baudrate_setting, enumTLO.var_hart_baudrate, enumTLO.var_hart_baudrate_dip,
                                                             enumTLO.menu_field_control_headline_hart_ethernet, enumTLO.var_hart_udp_port);
            // Print variants drop the headline controls and keep the same variables in the same
            // order.
            AddMenu(enumTLO.menu_parameter_wired_protocols_hart_print, enumTLO.var_hart_polling_address_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_polling_address_dip, enumTLO.var_hart_baudrate_setting, enumTLO.var_hart_baudrate, enumTLO.var_hart_baudrate_dip,
                                                       enumTLO.var_hart_udp_port);
            AddMenu(enumTLO.menu_parameter_wired_protocols_modbus, enumTLO.menu_field_control_headline_hart_serial, enumTLO.var_modbus_polling_address_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_polling_address_dip, enumTLO.var_modbus_baudrate_setting, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_baudrate_dip, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits,
                                       enumTLO.menu_field_control_headline_hart_ethernet, enumTLO.var_modbus_udp_port, enumTLO.menu_field_control_headline_hart_register_order, enumTLO.var_modbus_swap);
            AddMenu(enumTLO.menu_parameter_wired_protocols_modbus_print, enumTLO.var_modbus_polling_address_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_polling_address_dip, enumTLO.var_modbus_baudrate_setting, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_baudrate_dip, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits,
                                              enumTLO.var_modbus_udp_port, enumTLO.var_modbus_swap);
            // The protocol menus exist in normal and print form; the wired-communication menus
            // pair them with the shared interfaces menu.
            AddMenu(enumTLO.menu_parameter_wired_protocols, enumTLO.menu_parameter_wired_protocols_hart, enumTLO.menu_parameter_wired_protocols_modbus);
            AddMenu(enumTLO.menu_parameter_wired_protocols_print, enumTLO.menu_parameter_wired_protocols_hart_print, enumTLO.menu_parameter_wired_protocols_modbus_print);
            AddMenu(enumTLO.menu_parameter_wired_communication, enumTLO.menu_parameter_wired_interfaces, enumTLO.menu_parameter_wired_protocols);
            AddMenu(enumTLO.menu_parameter_wired_communication_print, enumTLO.menu_parameter_wired_interfaces, enumTLO.menu_parameter_wired_protocols_print);
            // Offline root: identification, wireless and wired communication; the print root swaps
            // in the print wired-communication menu.
            AddMenu(enumTLO.menu_field_device, enumTLO.menu_parameter_identification, enumTLO.menu_parameter_wireless_communication, enumTLO.menu_parameter_wired_communication);
            AddMenu(enumTLO.menu_field_device_print, enumTLO.menu_parameter_identification, enumTLO.menu_parameter_wireless_communication, enumTLO.menu_parameter_wired_communication_print);
            AddMenu(enumTLO.menu_parameter_identification_online, enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_serial_number, enumTLO.var_order_code, enumTLO.var_order_ident, enumTLO.var_country_code);
            // Methods for deleting a sub-device and refreshing the live, device and scan lists.
            AddMethod(enumTLO.method_delete_sub_device);
            AddMethod(enumTLO.method_refresh_live_list);
            AddMethod(enumTLO.method_refresh_device_list);
            AddMethod(enumTLO.method_refresh_scan_list);
            // Temporary, non-constant ASCII strings of length 0 for device, live and scan data.
            aVLTovariable = AddVariable(enumTLO.var_sub_device_read_device_data, new CAttrVarValueAsciiString(string.Empty,0));
            GetAttrVarValue(enumTLO.var_sub_device_read_device_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_device_data).Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_sub_device_read_live_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_read_live_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_live_data).Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_sub_device_read_scan_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).Constant = false;
            AddMethod(enumTLO.method_read_device_variables);
            AddMethod(enumTLO.method_read_burst_cmdlist);
            AddMenu(enumTLO.menu_field_control_channelblacklist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_channelblacklist)));
            // Online wireless setup with the join keys and join method placed between network id
            // and current date.
            AddMenu(enumTLO.menu_parameter_wireless_communication_setup_online, enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_join_key_1, enumTLO.var_join_key_2, enumTLO.var_join_key_3, enumTLO.var_join_key_4, enumTLO.method_join_network, enumTLO.var_current_date, enumTLO.var_current_time_of_day,
                                                                   enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_radio_power);
            AddMenu(enumTLO.menu_field_control_custominstrumentlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custominstrumentlist)));
            // The instrument list menu ends with its custom control; the print variant lists the
            // same four counts without it.
            AddMenu(enumTLO.menu_parameter_wireless_communication_instrumentlist, enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected, enumTLO.menu_field_control_custominstrumentlist);
            AddMenu(enumTLO.menu_parameter_wireless_communication_instrumentlist_print, enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected);
            // The burst list menu holds only its custom control.
            AddMenu(enumTLO.menu_field_control_customburstlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customburstlist)));
            AddMenu(enumTLO.menu_parameter_wireless_communication_burstlist, enumTLO.menu_field_control_customburstlist);
            // Online wireless menu: setup with join keys, instrument list and burst list. The
            // online print menu uses the offline setup, without join keys, and the instrument
            // print list.
            AddMenu(enumTLO.menu_parameter_wireless_communication_online, enumTLO.menu_parameter_wireless_communication_setup_online, enumTLO.menu_parameter_wireless_communication_instrumentlist, enumTLO.menu_parameter_wireless_communication_burstlist);
            AddMenu(enumTLO.menu_parameter_wireless_communication_online_print, enumTLO.menu_parameter_wireless_communication_setup, enumTLO.menu_parameter_wireless_communication_instrumentlist_print);
            AddMenu(enumTLO.menu_field_control_modbusaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_modbusaddress)));
            // Same items as the offline Modbus menu, with the Modbus address control appended at
            // the end.
            AddMenu(enumTLO.menu_parameter_wired_protocols_modbus_online, enumTLO.menu_field_control_headline_hart_serial, enumTLO.var_modbus_polling_address_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_polling_address_dip, enumTLO.var_modbus_baudrate_setting, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_baudrate_dip, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits,
                                                       enumTLO.menu_field_control_headline_hart_ethernet, enumTLO.var_modbus_udp_port, enumTLO.menu_field_control_headline_hart_register_order, enumTLO.var_modbus_swap, enumTLO.menu_field_control_modbusaddress);
            AddMenu(enumTLO.menu_parameter_wired_protocols_online, enumTLO.menu_parameter_wired_protocols_hart, enumTLO.menu_parameter_wired_protocols_modbus_online);
            AddMenu(enumTLO.menu_parameter_wired_communication_online, enumTLO.menu_parameter_wired_interfaces_online, enumTLO.menu_parameter_wired_protocols_online);
            // Online root built from the online identification, wireless and wired menus.
            AddMenu(enumTLO.menu_field_device_online, enumTLO.menu_parameter_identification_online, enumTLO.menu_parameter_wireless_communication_online, enumTLO.menu_parameter_wired_communication_online);
            // Online print root: online identification, the online wireless print menu and the
            // offline wired print menu.
            AddMenu(enumTLO.menu_field_device_online_print, enumTLO.menu_parameter_identification_online, enumTLO.menu_parameter_wireless_communication_online_print, enumTLO.menu_parameter_wired_communication_print);
            AddMethod(enumTLO.method_read_device_statistics);
            // The one AddMenuRO call: it adds the protocol, device and software revision levels
            // and the assembly number to the identification items.
            AddMenuRO(enumTLO.menu_overview_identification, enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, 
                                             enumTLO.var_hart_protocol_major_revision,enumTLO.var_device_revision_level,enumTLO.var_software_revision_level,
                                enumTLO.var_serial_number, enumTLO.var_order_code, enumTLO.var_order_ident, enumTLO.var_country_code, enumTLO.var_assembly_number);
            // Read-only ASCII strings of 16 for the statistics; the offline statistics menu lists
            // them, the online one shows only the statistics control.
            aVLTovariable = AddVariable(enumTLO.var_uptime, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 16));
            aVLTovariable = AddVariable(enumTLO.var_num_live_motes, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 16));
            aVLTovariable = AddVariable(enumTLO.var_num_unreachable_motes, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 16));
            aVLTovariable = AddVariable(enumTLO.var_num_allarms, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 16));
            aVLTovariable = AddVariable(enumTLO.var_network_statistic, varHandl_Read, new CAttrVarValueAsciiString(string.Empty, 16));
            AddMenu(enumTLO.menu_overview_device_statistics, enumTLO.var_uptime, enumTLO.var_num_live_motes, enumTLO.var_num_unreachable_motes, enumTLO.var_num_allarms, enumTLO.var_network_statistic);
            AddMenu(enumTLO.menu_field_control_devicestatistics, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_devicestatistics)));
            AddMenu(enumTLO.menu_overview_device_statistics_online, enumTLO.menu_field_control_devicestatistics);
            // Diagnostic menus: the wired HART menu lists the four host counters, the status menu
            // the six device-specific status bytes.
            AddMenu(enumTLO.menu_diag_wireless, enumTLO.menu_diag_wireless_detail);
            AddMenu(enumTLO.menu_diag_wired_communication_hart, enumTLO.var_messages_received_through_host, enumTLO.var_messages_returned_to_host, enumTLO.var_number_of_requests_forwarded_to_io_system, enumTLO.var_number_of_responses_returned_from_io_system);
            AddMenu(enumTLO.menu_diag_status, enumTLO.var_device_specific_status_0, enumTLO.var_device_specific_status_1, enumTLO.var_device_specific_status_2, enumTLO.var_device_specific_status_3, enumTLO.var_device_specific_status_4, enumTLO.var_device_specific_status_5);
            AddMenu(enumTLO.menu_diag_wired_communication, enumTLO.menu_diag_wired_communication_overview, enumTLO.menu_diag_wired_communication_hart);
            AddMenu(enumTLO.menu_field_diagnostics, enumTLO.menu_diag_identification,enumTLO.menu_diag_wireless_communication,enumTLO.menu_diag_wired_communication);

            // Reset action byte with no handling argument; command 141 sends and returns it.
            AddVariable(enumTLO.var_reset_action, new CAttrVarValueUInt1(0));
            AddMethod(enumTLO.method_reset);
            AddMethod(enumTLO.method_reset_instrumentlist);
            AddMethod(enumTLO.method_reform_network);
            // The reset menu lists the three reset methods, the self-test menu the self-test
            // method.
            AddMenu(enumTLO.menu_reset_device, enumTLO.method_reset, enumTLO.method_reset_instrumentlist, enumTLO.method_reform_network);
            AddMethod(enumTLO.method_perform_self_test);
            AddMenu(enumTLO.menu_self_test_of_the_device, enumTLO.method_perform_self_test);
            // Shadow list control and the menu that holds it.
            AddMenu(enumTLO.menu_field_control_shadowlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_shadowlist)));
            AddMenu(enumTLO.menu_field_shadowlist, enumTLO.menu_field_control_shadowlist);
            //SubDTM Address
            aVLTovariable = AddVariable(enumTLO.var_sub_dtm_read_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
            // Read and write strings for DTM address data, temporary and non-constant, with length
            // 0.
            GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_sub_dtm_write_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
            GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).Constant = false;
            // Button and label variables for the DTM address control, registered by name only.
            aVLTovariable = AddVariable(enumTLO.button_dtmaddress_download);
            aVLTovariable = AddVariable(enumTLO.label_dtmaddress_dtmname);
            aVLTovariable = AddVariable(enumTLO.label_dtmaddress_longtag);
            AddMenu(enumTLO.menu_field_control_dtmaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_dtmaddress)));
            AddMenu(enumTLO.menu_field_dtmaddress, enumTLO.menu_field_control_dtmaddress);
            // Device Address
            aVLTovariable = AddVariable(enumTLO.var_sub_device_write_address_data, new CAttrVarValueAsciiString(string.Empty, 0));
            // Write string for device address data, temporary and non-constant, with length 0.
            GetAttrVarValue(enumTLO.var_sub_device_write_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_write_address_data).Constant = false;
            aVLTovariable = AddVariable(enumTLO.button_deviceaddress_download);
            aVLTovariable = AddVariable(enumTLO.label_deviceaddress_devicename);
            aVLTovariable = AddVariable(enumTLO.label_deviceaddress_longtag);
            aVLTovariable = AddVariable(enumTLO.label_deviceaddress_manufacturer);
            // Device address control and the menu that holds it.
            AddMenu(enumTLO.menu_field_control_deviceaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_deviceaddress)));
            AddMenu(enumTLO.menu_field_deviceaddress, enumTLO.menu_field_control_deviceaddress);
            // DTM
            AddMenu(enumTLO.menu_dtm_detail0, 
                enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message,enumTLO.var_country_code,
                enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_network_access_mode, enumTLO.var_radio_power,
                enumTLO.var_modbus_rs485_termination,enumTLO.var_modbus_dipswitch_setting,enumTLO.var_hart_rs485_termination, enumTLO.var_hart_dipswitch_setting, enumTLO.var_active_serial_protocol, enumTLO.method_write_ethernet_variables_quiet,
                enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_baudrate, enumTLO.var_hart_udp_port, enumTLO.var_modbus_active_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits,
                enumTLO.var_modbus_udp_port, enumTLO.var_modbus_swap);
            // Compared with menu_dtm_detail0, this detail list also holds serial number, order
            // codes, date and time, the setting views, the dip views, the Ethernet addresses, the
            // instrument counts and method_refresh_device_list, but not the quiet Ethernet write
            // method.
            AddMenu(enumTLO.menu_dtm_detail1,
                enumTLO.var_long_tag, enumTLO.var_short_tag, enumTLO.var_descriptor, enumTLO.var_date_code, enumTLO.var_message, enumTLO.var_serial_number, enumTLO.var_order_code, enumTLO.var_order_ident, enumTLO.var_country_code,
                enumTLO.var_network_tag, enumTLO.var_network_id, enumTLO.var_current_date, enumTLO.var_current_time_of_day, enumTLO.var_utc_date, enumTLO.var_utc_time, enumTLO.var_network_access_mode, enumTLO.var_radio_power,
                enumTLO.var_hart_rs485_termination_setting, enumTLO.var_modbus_rs485_termination_setting, enumTLO.var_rs485_termination_dip, enumTLO.var_modbus_rs485_termination, enumTLO.var_modbus_dipswitch_setting, enumTLO.var_hart_dipswitch_setting, enumTLO.var_hart_rs485_termination, enumTLO.var_active_serial_protocol,
                enumTLO.var_ether_ip_address_mode, enumTLO.var_ether_ip_address, enumTLO.var_ether_netmask, enumTLO.var_ether_gateway_address, enumTLO.var_ether_dns1, enumTLO.var_ether_dns2,
                enumTLO.var_hart_active_setting, enumTLO.var_hart_polling_address_setting, enumTLO.var_hart_polling_address, enumTLO.var_hart_polling_address_dip, enumTLO.var_hart_baudrate_setting, enumTLO.var_hart_baudrate, enumTLO.var_hart_baudrate_dip, enumTLO.var_hart_udp_port,
                enumTLO.var_modbus_active_setting, enumTLO.var_modbus_polling_address_setting, enumTLO.var_modbus_polling_address, enumTLO.var_modbus_polling_address_dip, enumTLO.var_modbus_baudrate_setting, enumTLO.var_modbus_baudrate, enumTLO.var_modbus_baudrate_dip, enumTLO.var_modbus_parity, enumTLO.var_modbus_stopbits,
                enumTLO.var_modbus_udp_port, enumTLO.var_modbus_swap,
                enumTLO.var_max_io_cards, enumTLO.var_max_channels_per_io_card, enumTLO.var_max_channels_per_channel, enumTLO.var_number_devices_detected, enumTLO.method_refresh_device_list);

            // Column labels for the device list views, registered by name only.
            aVLTovariable = AddVariable(enumTLO.label_index);
            aVLTovariable = AddVariable(enumTLO.label_iocard);
            aVLTovariable = AddVariable(enumTLO.label_channel);
            aVLTovariable = AddVariable(enumTLO.label_device);
            aVLTovariable = AddVariable(enumTLO.label_longtag);
            aVLTovariable = AddVariable(enumTLO.label_manufacturer);
            aVLTovariable = AddVariable(enumTLO.label_modbus);
            aVLTovariable = AddVariable(enumTLO.label_deviceid);
            aVLTovariable = AddVariable(enumTLO.label_devicetypeid);
            aVLTovariable = AddVariable(enumTLO.label_uniqueid);
            aVLTovariable = AddVariable(enumTLO.label_subdeviceindex);
            aVLTovariable = AddVariable(enumTLO.label_subdevicecommunicationstate);
            aVLTovariable = AddVariable(enumTLO.label_cmdrevision);
            aVLTovariable = AddVariable(enumTLO.label_status);
            aVLTovariable = AddVariable(enumTLO.label_modbus_addresses);
            aVLTovariable = AddVariable(enumTLO.label_button_refresh);
            aVLTovariable = AddVariable(enumTLO.label_button_delete);
            aVLTovariable = AddVariable(enumTLO.label_checkbox_treemode);
            // Temporary, non-constant values returned by command 144: the index is its request,
            // then status, analogue value and the four process values.
            aAttrVarValue = new CAttrVarValueUInt2(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_index , aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_iocard  , aAttrVarValue);
            aAttrVarValue = new CAttrVarValueAsciiString("",0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_longaddress_hex, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueUInt1(0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_status_cmd144, aAttrVarValue);
            // Four-byte real values, zero by default, for the analogue value and the four process
            // values.
            aAttrVarValue = new CAttrVarValueReal4(0f);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_analoguevalue, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueReal4(0f);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_pv, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueReal4(0f);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_sv, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueReal4(0f);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_tv, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueReal4(0f);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aVLTovariable = AddVariable(enumTLO.var_device_qv, aAttrVarValue);
            // The four unit variables share the aVarEnums choice list built at the start; each is
            // temporary and read-write.
            aAttrVarValue = new CAttrVarValueEnum1(0);
            aAttrVarValue.SetTemporary();
            aVLTovariable = AddVariable(enumTLO.var_device_pv_unit, varHandl_ReadWrite, aAttrVarValue, aVarEnums);
            aAttrVarValue = new CAttrVarValueEnum1(0);
            aAttrVarValue.SetTemporary();
            aVLTovariable = AddVariable(enumTLO.var_device_sv_unit, varHandl_ReadWrite, aAttrVarValue, aVarEnums);
            aAttrVarValue = new CAttrVarValueEnum1(0);
            aAttrVarValue.SetTemporary();
            aVLTovariable = AddVariable(enumTLO.var_device_tv_unit, varHandl_ReadWrite, aAttrVarValue, aVarEnums);
            aAttrVarValue = new CAttrVarValueEnum1(0);
            aAttrVarValue.SetTemporary();
            aVLTovariable = AddVariable(enumTLO.var_device_qv_unit, varHandl_ReadWrite, aAttrVarValue, aVarEnums);
            // Display strings with a unit attribute: the analogue one uses the fixed text "mA",
            // while each process-value string takes its unit from the matching unit variable, so
            // var_device_pv_ascii follows var_device_pv_unit. All are temporary, non-constant and
            // local.
            aVLTovariable = AddVariable(enumTLO.var_device_analoguevalue_ascii, varHandl_Read, new CAttrVarUnit("mA"), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_pv_ascii, varHandl_Read, new CAttrVarUnit(GetVar(enumTLO.var_device_pv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_pv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_pv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_pv_ascii).SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_sv_ascii, varHandl_Read, new CAttrVarUnit(GetVar(enumTLO.var_device_sv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_sv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_sv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_sv_ascii).SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_tv_ascii, varHandl_Read, new CAttrVarUnit(GetVar(enumTLO.var_device_tv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_tv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_tv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_tv_ascii).SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_qv_ascii, varHandl_Read, new CAttrVarUnit(GetVar(enumTLO.var_device_qv_unit)), new CAttrVarValueAsciiString("", 0));
            GetAttrVarValue(enumTLO.var_device_qv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_qv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_qv_ascii).SetLocal();
            // Labels for the command entries, registered by name only.
            aVLTovariable = AddVariable(enumTLO.label_cmd_0);
            aVLTovariable = AddVariable(enumTLO.label_cmd_1);
            aVLTovariable = AddVariable(enumTLO.label_cmd_2);
            aVLTovariable = AddVariable(enumTLO.label_cmd_3);
            aVLTovariable = AddVariable(enumTLO.label_cmd_7);
            aVLTovariable = AddVariable(enumTLO.label_cmd_8);
            aVLTovariable = AddVariable(enumTLO.label_cmd_9);
            aVLTovariable = AddVariable(enumTLO.label_cmd_33);
            aVLTovariable = AddVariable(enumTLO.label_cmd_48);

            // Labels for the burst command and packet columns.
            aVLTovariable = AddVariable(enumTLO.label_burstcmd);
            aVLTovariable = AddVariable(enumTLO.label_burstpackets);
            // Local display strings for neighbours, latency, joins and recent join date, next to
            // the numeric values command 840 returns.
            aAttrVarValue = new CAttrVarValueAsciiString("", 0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aAttrVarValue.SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_neighbours_ascii, varHandl_Read, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueAsciiString("", 0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aAttrVarValue.SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_communication_latency_ascii, varHandl_Read, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueAsciiString("", 0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aAttrVarValue.SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_number_of_joins_ascii, varHandl_Read, aAttrVarValue);
            aAttrVarValue = new CAttrVarValueAsciiString("", 0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aAttrVarValue.SetLocal();
            aVLTovariable = AddVariable(enumTLO.var_device_recent_join_date_ascii, varHandl_Read, aAttrVarValue);
            
            // Status label and the two shadow list methods.
            aVLTovariable = AddVariable(enumTLO.label_device_status);
            AddMethod(enumTLO.method_read_shadowlist);
            AddMethod(enumTLO.method_write_shadowlist);
            aAttrVarValue = new CAttrVarValueAsciiString(string.Empty, 0);
            aAttrVarValue.SetTemporary();
            aAttrVarValue.Constant = false;
            aAttrVarValue.SetLocal();
            // Temporary, local shadow list string of length 0, followed by its buttons and a
            // message variable.
            aVLTovariable = AddVariable(enumTLO.var_shadowlist, aAttrVarValue);
            aVLTovariable = AddVariable(enumTLO.button_shadowlist_deletedevice);
            aVLTovariable = AddVariable(enumTLO.button_shadowlist_export);
            aVLTovariable = AddVariable(enumTLO.button_shadowlist_import);
            aVLTovariable = AddVariable(enumTLO.button_shadowlist_upload);
            aVLTovariable = AddVariable(enumTLO.button_shadowlist_download);
            aVLTovariable = AddVariable(enumTLO.msg_deleteentry);

            #region AddTLOCmd
            // Command 0's reply: constant 254 first, then sixteen identity variables.
            vars = new CTLOvariable[] {GetVar(enumTLO.const_uint1_254),
                                                      GetVar(enumTLO.var_expanded_devide_type), 
                                                      GetVar(enumTLO.var_minimum_number_of_preambles_requ), 
                                                      GetVar(enumTLO.var_hart_protocol_major_revision), 
                                                      GetVar(enumTLO.var_device_revision_level), 
                                                      GetVar(enumTLO.var_software_revision_level),  
                                                      GetVar(enumTLO.var_hardware_revision_level_and_physical_signaling_code), 
                                                      GetVar(enumTLO.var_flags), 
                                                      GetVar(enumTLO.var_device_id), 
                                                      GetVar(enumTLO.var_minimum_number_of_preambles_resp), 
                                                      GetVar(enumTLO.var_maximum_number_of_device_variables), 
                                                      GetVar(enumTLO.var_configuration_change_counter), 
                                                      GetVar(enumTLO.var_extended_field_device_status), 
                                                      GetVar(enumTLO.var_manufacturer_identification_code), 
                                                      GetVar(enumTLO.var_private_label_distributor), 
                                                      GetVar(enumTLO.var_device_profile)};
            // Command 0 has no request list and only the success code.
            AddCmd(0, null,	vars, _crc0Succ);
            vars = new CTLOvariable[] { GetVar(enumTLO.var_message) };
            // Command 12 reads the message.
            AddCmd(12, null, vars, _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_short_tag), 
                                         GetVar(enumTLO.var_descriptor), 
                                         GetVar(enumTLO.var_date_code)};
            // Command 13 reads short tag, descriptor and date code.
            AddCmd(13, null,	vars, _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_assembly_number)};
            // Command 16 reads the assembly number.
            AddCmd(16, null,	vars, _crc0Succ, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_message)};
            vars2 = new CTLOvariable[]{
                                         GetVar(enumTLO.var_message)};
            // Command 17 writes the message; request and reply each hold it.
            AddCmd(17, vars,	vars2, _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_short_tag), 
                                         GetVar(enumTLO.var_descriptor), 
                                         GetVar(enumTLO.var_date_code)};
            vars2 = new CTLOvariable[]{
                                         GetVar(enumTLO.var_short_tag), 
                                         GetVar(enumTLO.var_descriptor), 
                                         GetVar(enumTLO.var_date_code)};
            // Command 18 writes short tag, descriptor and date code, with the same list in request
            // and reply.
            AddCmd(18, vars,	vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_long_tag), 
                                        };
            vars2 = new CTLOvariable[]{
                                         GetVar(enumTLO.var_long_tag)};
            // Command 22 writes the long tag, command 20 reads it.
            AddCmd(22, vars,	vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_long_tag)};
            AddCmd(20, null,	vars,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            // Command 48's reply: the thirteen status bytes in registration order.
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_device_specific_status_0),
                                         GetVar(enumTLO.var_device_specific_status_1),
                                         GetVar(enumTLO.var_device_specific_status_2),
                                         GetVar(enumTLO.var_device_specific_status_3),
                                         GetVar(enumTLO.var_device_specific_status_4),
                                         GetVar(enumTLO.var_device_specific_status_5), 
                                         GetVar(enumTLO.var_extended_device_status),
                                         GetVar(enumTLO.var_device_operating_mode),
                                         GetVar(enumTLO.var_standardized_status_0),
                                         GetVar(enumTLO.var_standardized_status_1),
                                         GetVar(enumTLO.var_analog_channel_saturated),
                                         GetVar(enumTLO.var_standardized_status_2),
                                         GetVar(enumTLO.var_standardized_status_3)};
            // Command 48 is the one command that lists _crc8UpdateInProgress.
            AddCmd(48, null,	vars, _crc0Succ, _crc6DevSpec, _crc8UpdateInProgress, _crc16AccRestr);
            vars = new CTLOvariable[]{
                                        GetVar(enumTLO.var_max_io_cards), 
                                        GetVar(enumTLO.var_max_channels_per_io_card), 
                                        GetVar(enumTLO.var_max_channels_per_channel), 
                                        GetVar(enumTLO.var_number_devices_detected), 
                                         GetVar(enumTLO.var_max_delayed_respons_queues),
                                                GetVar(enumTLO.var_master_mode),
                                                GetVar(enumTLO.var_retry_count)};
            // Command 74 reads the seven capacity fields.
            AddCmd(74, null,	vars, _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            // Command 77's request: preamble count here but not in the reply.
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_sub_device_iocard) ,
                                        GetVar(enumTLO.var_sub_device_channel),
                                        GetVar(enumTLO.var_sub_device_preamble_count) ,
                                        GetVar(enumTLO.var_sub_device_delimiter) ,
                                        GetVar(enumTLO.var_sub_device_devicetype) ,
                                        GetVar(enumTLO.var_sub_device_deviceid) , 
                                        GetVar(enumTLO.var_sub_device_command) ,
                                        GetVar(enumTLO.var_sub_device_byte_count)};
            // Command 77's reply: delimiter through byte count, then the response data.
            vars2 = new CTLOvariable[]{
                                        GetVar(enumTLO.var_sub_device_iocard) ,
                                        GetVar(enumTLO.var_sub_device_channel),
                                        GetVar(enumTLO.var_sub_device_delimiter) ,
                                        GetVar(enumTLO.var_sub_device_devicetype) ,
                                        GetVar(enumTLO.var_sub_device_deviceid) ,
                                        GetVar(enumTLO.var_sub_device_command) ,
                                        GetVar(enumTLO.var_sub_device_byte_count),
                                        GetVar(enumTLO.var_sub_device_cmd_0_hart_4_response_data)};
            // Command 77 lists _crc2InvalidSelection and _crc5TooFewData.
            AddCmd(77, vars, vars2, _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                         GetVar(enumTLO.var_retry_count)};
            vars2 = new CTLOvariable[]{
                                         GetVar(enumTLO.var_retry_count)};
            // Command 88 writes the retry count alone.
            AddCmd(88, vars,	vars2,  _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            // Command 89's request ends with the transmission compensation, which its reply leaves
            // out.
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_time_set_code),
                                            GetVar(enumTLO.var_current_date),
                                            GetVar(enumTLO.var_current_time_of_day),
                                            GetVar(enumTLO.var_set_time_transmission_compensation)};
            vars2 = new CTLOvariable[]{
                                            GetVar(enumTLO.var_time_set_code),
                                            GetVar(enumTLO.var_current_date),
                                            GetVar(enumTLO.var_current_time_of_day)};
            // Command 89 has the longest code list of the time commands, including
            // _crc3PassedParameterTooLarge.
            AddCmd(89, vars, vars2, _crc0Succ, _crc2InvalidSelection, _crc3PassedParameterTooLarge, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_current_date),
                                            GetVar(enumTLO.var_current_time_of_day),
                                            GetVar(enumTLO.var_date_clock_last_set),
                                            GetVar(enumTLO.var_time_clock_last_set),
                                            GetVar(enumTLO.var_rtc_flags)};
            // Command 90 reads current date and time, last set date and time and RTC flags.
            AddCmd(90, null, vars, _crc0Succ, _crc6DevSpec);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_messages_received_through_host),
                                            GetVar(enumTLO.var_messages_returned_to_host),
                                            GetVar(enumTLO.var_number_of_requests_forwarded_to_io_system),
                                             GetVar(enumTLO.var_number_of_responses_returned_from_io_system)};
            // Command 94 reads the four host counters.
            AddCmd(94, null, vars, _crc0Succ, _crc6DevSpec, _crc16AccRestr);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_special_operation_mode_0),
                                            GetVar(enumTLO.var_special_operation_mode_1)};
            // Commands 128 and 129 read and write the two special operation mode bytes.
            AddCmd(128,null, vars, _crc0Succ, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_special_operation_mode_0),
                                            GetVar(enumTLO.var_special_operation_mode_1)};
            vars2 = new CTLOvariable[]{
                                            GetVar(enumTLO.var_special_operation_mode_0),
                                            GetVar(enumTLO.var_special_operation_mode_1)};
            AddCmd(129,vars, vars2, _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_active_serial_protocol)};
            // Commands 133 and 134 read and write the active serial protocol.
            AddCmd(133,null, vars, _crc0Succ, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_active_serial_protocol)};
            vars2 = new CTLOvariable[]{
                                            GetVar(enumTLO.var_active_serial_protocol)};
            AddCmd(134,vars, vars2, _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            // Command 135 reads the HART settings: active byte, polling address, baud rate,
            // termination, dip byte and UDP port.
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_hart_active_setting),
                                            GetVar(enumTLO.var_hart_polling_address),
                                            GetVar(enumTLO.var_hart_baudrate),
                                            GetVar(enumTLO.var_hart_rs485_termination),
                                            GetVar(enumTLO.var_hart_dipswitch_setting),
                                            GetVar(enumTLO.var_hart_udp_port)};
            AddCmd(135,null, vars, _crc0Succ, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_hart_active_setting),
                                            GetVar(enumTLO.var_hart_polling_address),
                                            GetVar(enumTLO.var_hart_baudrate),
                                            GetVar(enumTLO.var_hart_rs485_termination),
                                            GetVar(enumTLO.var_hart_dipswitch_setting),
                                            GetVar(enumTLO.var_hart_udp_port)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_hart_active_setting),
                                            GetVar(enumTLO.var_hart_polling_address),
                                            GetVar(enumTLO.var_hart_baudrate),
                                            GetVar(enumTLO.var_hart_rs485_termination),
                                            GetVar(enumTLO.var_hart_dipswitch_setting),
                                            GetVar(enumTLO.var_hart_udp_port)};
           // Command 136 writes the same six HART fields and lists _crc2InvSel.
           AddCmd(136,vars, vars2, _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            // Command 137 reads the Modbus settings, ending with parity and stop bits.
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_modbus_active_setting),
                                            GetVar(enumTLO.var_modbus_polling_address),
                                            GetVar(enumTLO.var_modbus_baudrate),
                                            GetVar(enumTLO.var_modbus_rs485_termination),
                                            GetVar(enumTLO.var_modbus_dipswitch_setting),
                                            GetVar(enumTLO.var_modbus_udp_port),
                                            GetVar(enumTLO.var_modbus_parity),
                                            GetVar(enumTLO.var_modbus_stopbits)};
            AddCmd(137,null, vars, _crc0Succ, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_modbus_active_setting),
                                            GetVar(enumTLO.var_modbus_polling_address),
                                            GetVar(enumTLO.var_modbus_baudrate),
                                            GetVar(enumTLO.var_modbus_rs485_termination),
                                            GetVar(enumTLO.var_modbus_dipswitch_setting),
                                            GetVar(enumTLO.var_modbus_udp_port),
                                            GetVar(enumTLO.var_modbus_parity),
                                            GetVar(enumTLO.var_modbus_stopbits)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_modbus_active_setting),
                                            GetVar(enumTLO.var_modbus_polling_address),
                                            GetVar(enumTLO.var_modbus_baudrate),
                                            GetVar(enumTLO.var_modbus_rs485_termination),
                                            GetVar(enumTLO.var_modbus_dipswitch_setting),
                                            GetVar(enumTLO.var_modbus_udp_port),
                                            GetVar(enumTLO.var_modbus_parity),
                                            GetVar(enumTLO.var_modbus_stopbits)};
           // Command 138 writes the same eight Modbus fields.
           AddCmd(138,vars, vars2, _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            // Command 139 reads the Ethernet mode byte and five addresses.
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_ether_mode_setting),
                                            GetVar(enumTLO.var_ether_netmask),
                                            GetVar(enumTLO.var_ether_gateway_address),
                                            GetVar(enumTLO.var_ether_ip_address),
                                            GetVar(enumTLO.var_ether_dns1),
                                            GetVar(enumTLO.var_ether_dns2)};
            AddCmd(139,null, vars, _crc0Succ, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                            GetVar(enumTLO.var_ether_mode_setting),
                                            GetVar(enumTLO.var_ether_netmask),
                                            GetVar(enumTLO.var_ether_gateway_address),
                                            GetVar(enumTLO.var_ether_ip_address),
                                            GetVar(enumTLO.var_ether_dns1),
                                            GetVar(enumTLO.var_ether_dns2)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_ether_mode_setting),
                                            GetVar(enumTLO.var_ether_netmask),
                                            GetVar(enumTLO.var_ether_gateway_address),
                                            GetVar(enumTLO.var_ether_ip_address),
                                            GetVar(enumTLO.var_ether_dns1),
                                            GetVar(enumTLO.var_ether_dns2)};
           // Command 140 writes the Ethernet mode byte and five addresses.
           AddCmd(140, vars, vars2, _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                             GetVar(enumTLO.var_reset_action)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_reset_action)};
           // Command 141 sends and returns the reset action byte.
           AddCmd(141, vars, vars2, _crc0Succ, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            // Command 143's request and reply hold the full nine-field sub-device record.
            vars = new CTLOvariable[]{
                                             GetVar(enumTLO.var_sub_device_index),
                                             GetVar(enumTLO.var_sub_device_iocard) ,
                                            GetVar(enumTLO.var_sub_device_channel) ,
                                            GetVar(enumTLO.var_sub_device_manufacturer) ,
                                            GetVar(enumTLO.var_sub_device_devicetype) ,
                                            GetVar(enumTLO.var_sub_device_deviceid) ,
                                            GetVar(enumTLO.var_sub_device_commandrevision) ,
                                            GetVar(enumTLO.var_sub_device_longtag)  ,
                                            GetVar(enumTLO.var_sub_device_extendeduniqueid)  
                                            };
            vars2 = new CTLOvariable[]{
                                            GetVar(enumTLO.var_sub_device_index),
                                             GetVar(enumTLO.var_sub_device_iocard) ,
                                            GetVar(enumTLO.var_sub_device_channel) ,
                                            GetVar(enumTLO.var_sub_device_manufacturer) , 
                                            GetVar(enumTLO.var_sub_device_devicetype) ,
                                            GetVar(enumTLO.var_sub_device_deviceid) ,
                                            GetVar(enumTLO.var_sub_device_commandrevision) ,
                                            GetVar(enumTLO.var_sub_device_longtag)  ,
                                            GetVar(enumTLO.var_sub_device_extendeduniqueid) 
                                            };
           // Command 143 lists write protect and access restriction codes.
           AddCmd(143, vars, vars2, _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            // Command 144 takes the device index and returns status, analogue value and four
            // unit/value pairs, each unit before its value.
            vars = new CTLOvariable[]{
                                             GetVar(enumTLO.var_device_index)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_device_index) ,
                                             GetVar(enumTLO.var_device_status_cmd144) ,
                                             GetVar(enumTLO.var_device_analoguevalue) ,
                                             GetVar(enumTLO.var_device_pv_unit) ,
                                             GetVar(enumTLO.var_device_pv) ,
                                             GetVar(enumTLO.var_device_sv_unit) ,
                                             GetVar(enumTLO.var_device_sv) ,
                                             GetVar(enumTLO.var_device_tv_unit) ,
                                              GetVar(enumTLO.var_device_tv) ,
                                             GetVar(enumTLO.var_device_qv_unit),
                                              GetVar(enumTLO.var_device_qv)
                                            };
           AddCmd(144, vars, vars2, _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            // Command 145 takes the index and returns the record ending with the Modbus base
            // address.
            vars = new CTLOvariable[]{
                                             GetVar(enumTLO.var_sub_device_index)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_sub_device_index),
                                             GetVar(enumTLO.var_sub_device_iocard) ,
                                            GetVar(enumTLO.var_sub_device_channel) ,
                                            GetVar(enumTLO.var_sub_device_manufacturer) ,
                                            GetVar(enumTLO.var_sub_device_devicetype) ,
                                            GetVar(enumTLO.var_sub_device_deviceid) ,
                                            GetVar(enumTLO.var_sub_device_commandrevision) ,
                                            GetVar(enumTLO.var_sub_device_longtag)  ,
                                            GetVar(enumTLO.var_sub_device_modbus_base_address)
                                            };
           AddCmd(145, vars, vars2, _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            // Command 148 takes the index and returns the record ending with the extended unique
            // id.
            vars = new CTLOvariable[]{
                                             GetVar(enumTLO.var_sub_device_index)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_sub_device_index),
                                             GetVar(enumTLO.var_sub_device_iocard) ,
                                            GetVar(enumTLO.var_sub_device_channel) ,
                                            GetVar(enumTLO.var_sub_device_manufacturer) ,
                                            GetVar(enumTLO.var_sub_device_devicetype) ,
                                            GetVar(enumTLO.var_sub_device_deviceid) ,
                                            GetVar(enumTLO.var_sub_device_commandrevision) ,
                                            GetVar(enumTLO.var_sub_device_longtag),
                                            GetVar(enumTLO.var_sub_device_extendeduniqueid)
                                            };
           AddCmd(148, vars, vars2, _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{
                                             GetVar(enumTLO.var_modbus_swap)};
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_modbus_swap)};
           // Command 150 writes the swap setting.
           AddCmd(150, vars, vars2, _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
            vars2 = new CTLOvariable[]{
                                             GetVar(enumTLO.var_modbus_swap)};
           // Command 151 reads the swap setting.
           AddCmd(151, null, vars2, _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc16AccRestr, _crc32DrBusy);
           // One code set shared by commands 227, 228 and 233.
           var aErrCodes = new CResponseCode[] { _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc6DevSpec };
           vars = new CTLOvariable[] { GetVar(enumTLO.var_module_index) };
           vars2 = new CTLOvariable[] { GetVar(enumTLO.var_module_index), GetVar(enumTLO.var_serial_number) };
            // Command 227 returns the module index and serial number.
            AddCmd(227, vars, vars2, aErrCodes);
           vars = new CTLOvariable[] { GetVar(enumTLO.var_module_index) };
           vars2 = new CTLOvariable[] { GetVar(enumTLO.var_module_index), GetVar(enumTLO.var_order_code) };
            // Command 228 returns the module index and order code.
            AddCmd(228, vars, vars2, aErrCodes);
           vars = new CTLOvariable[] { GetVar(enumTLO.var_module_index) };
           vars2 = new CTLOvariable[] { GetVar(enumTLO.var_module_index), GetVar(enumTLO.var_diagnostic_status), GetVar(enumTLO.var_present_highest_priority_diagnosis_number) };
            // Command 231 uses _crc2InvSel instead of the shared set's code 2 text.
            AddCmd(231, vars, vars2, _crc0Succ, _crc2InvSel, _crc5TooFewData, _crc6DevSpec);
           vars = new CTLOvariable[] { GetVar(enumTLO.var_module_index) };
           vars2 = new CTLOvariable[] { GetVar(enumTLO.var_module_index), GetVar(enumTLO.var_order_ident) };
           // Command 233 returns the module index and order ident.
           AddCmd(233, vars, vars2, aErrCodes);
            // Command 512 reads the country code and SI-units restriction.
            vars = new CTLOvariable[] { GetVar(enumTLO.var_country_code), GetVar(enumTLO.var_si_units_only) };
            AddCmd(512, null,	vars, _crc0Succ, _crc6DevSpec);
            vars = new CTLOvariable[] { GetVar(enumTLO.var_country_code), GetVar(enumTLO.var_si_units_only) };
            vars2 = new CTLOvariable[] { GetVar(enumTLO.var_country_code), GetVar(enumTLO.var_si_units_only) };
            // Command 513 writes them; its list holds the only use of _crc32Busy.
            AddCmd(513, vars,	vars2, _crc0Succ, _crc2InvalidSelection, _crc5TooFewData, _crc7WriteProt,
                                       _crc16AccRestr, _crc32Busy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_join_key_1) ,GetVar(enumTLO.var_join_key_2) , GetVar(enumTLO.var_join_key_3) , GetVar(enumTLO.var_join_key_4) };
            vars2 =new CTLOvariable[]{GetVar(enumTLO.var_join_key_1) ,GetVar(enumTLO.var_join_key_2) , GetVar(enumTLO.var_join_key_3) , GetVar(enumTLO.var_join_key_4) };
            // Command 768 sends and returns the four join keys and lists _crc65DrKeyChange.
            AddCmd(768, vars, vars2,  _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65DrKeyChange);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_network_id)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_network_id)};
            // Command 773 writes the network id.
            AddCmd(773, vars, vars2,  _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8NetworkIDChangePend, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65InvalNetworkID);
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_network_id)};
            // Command 774 reads the network id with the same code list as 773.
            AddCmd(774, null,	vars2,  _crc0Succ, _crc5TooFewData, _crc6DevSpec, _crc7WriteProt, _crc8NetworkIDChangePend, _crc16AccRestr, _crc32DrBusy, _crc33DrInit, _crc34DrRun, _crc35DrDead, _crc36DrConflict, _crc65InvalNetworkID);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_network_tag)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_network_tag)};
            // Commands 775 and 776 write and read the network tag.
            AddCmd(775, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_network_tag)};
            AddCmd(776, null,	vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_utc_date),GetVar(enumTLO.var_utc_time)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_utc_date),GetVar(enumTLO.var_utc_time)};
            // Commands 793 and 794 write and read UTC date and time.
            AddCmd(793, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_utc_date),GetVar(enumTLO.var_utc_time)};
            AddCmd(794, null,	vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_radio_power)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_radio_power)};
            // Commands 797 and 798 write and read radio power.
            AddCmd(797, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_radio_power)};
            AddCmd(798, null,	vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.const_uint1_0),GetVar(enumTLO.var_sub_device_delete_longaddress)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.const_uint1_0),GetVar(enumTLO.var_sub_device_delete_longaddress)};
            // Command 816 sends and returns constant 0 then the address to delete.
            AddCmd(816, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc7WriteProt, _crc16AccRestr, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_channel_blacklist_num_bits),GetVar(enumTLO.var_channel_blacklist_current),GetVar(enumTLO.var_channel_blacklist_pending)};
            // Command 817 reads bit count, current and pending blacklist.
            AddCmd(817, null, vars, _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{ GetVar(enumTLO.var_channel_blacklist_num_bits), GetVar(enumTLO.var_channel_blacklist_pending)};
            vars2 = new CTLOvariable[]{ GetVar(enumTLO.var_channel_blacklist_num_bits), GetVar(enumTLO.var_channel_blacklist_pending) };
            // Command 818 sends and returns bit count and pending blacklist.
            AddCmd(818, vars, vars2, _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_network_access_mode)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_network_access_mode)};
            // Commands 821 and 822 write and read the network access mode.
            AddCmd(821, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_network_access_mode)};
            AddCmd(822, null,	vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_device_longaddress)};
            // Command 835's reply: address, command count, then twenty cmd/packets pairs.
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_device_longaddress),
                                                           GetVar(enumTLO.var_device_burst_num_cmds),
                                                           GetVar(enumTLO.var_device_burst_cmd0),
                                                           GetVar(enumTLO.var_device_burst_packets0) ,
                                                           GetVar(enumTLO.var_device_burst_cmd1),
                                                           GetVar(enumTLO.var_device_burst_packets1) ,
                                                           GetVar(enumTLO.var_device_burst_cmd2),
                                                           GetVar(enumTLO.var_device_burst_packets2) ,
                                                           GetVar(enumTLO.var_device_burst_cmd3),
                                                           GetVar(enumTLO.var_device_burst_packets3) ,
                                                           GetVar(enumTLO.var_device_burst_cmd4),
                                                           GetVar(enumTLO.var_device_burst_packets4) ,
                                                           GetVar(enumTLO.var_device_burst_cmd5),
                                                           GetVar(enumTLO.var_device_burst_packets5),
                                                           GetVar(enumTLO.var_device_burst_cmd6),
                                                           GetVar(enumTLO.var_device_burst_packets6) ,
                                                           GetVar(enumTLO.var_device_burst_cmd7),
                                                           GetVar(enumTLO.var_device_burst_packets7) ,
                                                           GetVar(enumTLO.var_device_burst_cmd8),
                                                           GetVar(enumTLO.var_device_burst_packets8) ,
                                                           GetVar(enumTLO.var_device_burst_cmd9),
                                                           GetVar(enumTLO.var_device_burst_packets9) ,
                                                           GetVar(enumTLO.var_device_burst_cmd10),
                                        GetVar(enumTLO.var_device_burst_packets10)  , 
                                        GetVar(enumTLO.var_device_burst_cmd11) , 
                                        GetVar(enumTLO.var_device_burst_packets11)  , 
                                        GetVar(enumTLO.var_device_burst_cmd12) , 
                                        GetVar(enumTLO.var_device_burst_packets12)  , 
                                        GetVar(enumTLO.var_device_burst_cmd13) , 
                                        GetVar(enumTLO.var_device_burst_packets13)  , 
                                        GetVar(enumTLO.var_device_burst_cmd14) , 
                                        GetVar(enumTLO.var_device_burst_packets14)  , 
                                        GetVar(enumTLO.var_device_burst_cmd15) , 
                                        GetVar(enumTLO.var_device_burst_packets15)  , 
                                        GetVar(enumTLO.var_device_burst_cmd16) , 
                                        GetVar(enumTLO.var_device_burst_packets16)  , 
                                        GetVar(enumTLO.var_device_burst_cmd17) , 
                                        GetVar(enumTLO.var_device_burst_packets17)  , 
                                        GetVar(enumTLO.var_device_burst_cmd18) , 
                                        GetVar(enumTLO.var_device_burst_packets18), 
                                        GetVar(enumTLO.var_device_burst_cmd19) , 
                                        GetVar(enumTLO.var_device_burst_packets19)  };
            // Command 835 is registered after the loop that adds all forty slots.
            AddCmd(835, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            vars = new CTLOvariable[]{GetVar(enumTLO.var_device_longaddress)};
            vars2 = new CTLOvariable[]{GetVar(enumTLO.var_device_longaddress),
                                                           GetVar(enumTLO.var_device_number_of_graphs),
                                                           GetVar(enumTLO.var_device_number_of_frames),
                                                           GetVar(enumTLO.var_device_number_of_links),
                                                           GetVar(enumTLO.var_device_number_of_neighbours),
                                                           GetVar(enumTLO.var_device_communication_latency),
                                        GetVar(enumTLO.var_device_number_of_joins),
                                        GetVar(enumTLO.var_device_recent_join_date),
                                        GetVar(enumTLO.var_device_recent_join_time)  
                                        };
            // Command 840 returns the address and eight statistics values.
            AddCmd(840, vars, vars2,  _crc0Succ, _crc6DevSpec, _crc32DrBusy);
            #endregion
        }
        #endregion
    }

}
