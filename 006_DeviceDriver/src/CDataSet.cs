/*
 * Builds the default offline data set for the device model. One overridden method registers, in a
 * fixed sequence, every variable, constant, label, method, menu and command through base-class
 * helpers such as AddVariable, AddMenu, AddMethod and AddCmd. The private CResponseCode fields are
 * the pool of response-code definitions that the command registrations at the end draw from. Most
 * variables are added before the lines that look them up again by enum id. A few locals carry an
 * object from one registration into later ones.
 */
using System;
using DeviceDriver.Gateway;

using DeviceDriver.Common;

namespace DeviceDriver
{
    /// <summary>
    /// <para>Dataset with TLO variables.</para>
    /// </summary>
    [System.CLSCompliantAttribute(false)]
    public class CDataSet : CDataSetBase
    {
        #region Private members
        #region text of units
        /// <summary>
        /// Unit text attached to Var_latency through a CAttrVarUnit. The other statistics variables
        /// take their unit from an enum label instead.
        /// </summary>
        private string _csUnitTextMilliseconds = "ms";
        #endregion
        #region Response Codes common to multiple commands
        /// <summary>
        /// Each CResponseCode pairs a numeric code with an action (Success, Error or Warning) and a
        /// display text. A command's code list is assembled from these instances. The same number
        /// can therefore be handled differently per command, depending on which instance the
        /// command lists. _crc0Succ is listed by every AddCmd call in this class.
        /// </summary>
        private readonly CResponseCode _crc0Succ      = new CResponseCode( 0, CResponseCode.enResponseAction.Success, "No Command-Specicific Errors");
        /// <summary>
        /// Code 2 as an Error. Used by commands such as 136, 140, 152 to 159, 174, 176, 177, 226
        /// and 231.
        /// </summary>
        private readonly CResponseCode _crc2InvSel    = new CResponseCode( 2, CResponseCode.enResponseAction.Error  , "wrong index position / no allowed choice in index position");
        
        /// <summary>
        /// A second code-2 Error instance with different text. It is listed by commands 77, 89,
        /// 147, 227, 228, 233 and 513.
        /// </summary>
        private readonly CResponseCode _crc2InvalidSelection = new CResponseCode( 2, CResponseCode.enResponseAction.Error  , "Invalid Selection");

        /// <summary>
        /// Code 2 with a Success action. Commands that page through a list (84, 142, 145, 146, 170,
        /// 171, 175, 814, 835, 842) list it, so a code 2 reply from them is handled as a success
        /// rather than a failure.
        /// </summary>
        private readonly CResponseCode _crc2EndOfList = new CResponseCode( 2, CResponseCode.enResponseAction.Success, "Invalid Selection");
        /// <summary>
        /// Another code-2 Success instance, listed only by command 843. It lets that command treat
        /// code 2 as non-fatal even though its text matches the Error instance used elsewhere.
        /// </summary>
        private readonly CResponseCode _crc2Invsel843 = new CResponseCode( 2, CResponseCode.enResponseAction.Success, "Invalid Selection");
        /// <summary>
        /// Code 2 as an Error with poll-address wording. None of the commands in this method lists
        /// it.
        /// </summary>
        private readonly CResponseCode _crc2InvalidPollAddressSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Poll Address Selection");
        /// <summary>
        /// Code 3 Error. Command 89 lists the other code-3 instance, _crc3PassedParameterTooLarge,
        /// instead of this one.
        /// </summary>
        private readonly CResponseCode _crc3TooLarge  = new CResponseCode( 3, CResponseCode.enResponseAction.Error  , "sent value is higher than allowed maximum.");
        private readonly CResponseCode _crc3PassedParameterTooLarge  = new CResponseCode(3, CResponseCode.enResponseAction.Error, "Passed parameter too large");
        /// <summary>
        /// Code 4 Error definitions. None of the commands registered below includes either code-4
        /// instance.
        /// </summary>
        private readonly CResponseCode _crc4TooSmall  = new CResponseCode( 4, CResponseCode.enResponseAction.Error  , "sent value is lower than allowed minimum.");
        private readonly CResponseCode _crc4PassedParameterTooSmall  = new CResponseCode(4, CResponseCode.enResponseAction.Error, "Passed parameter too small");
        /// <summary>
        /// Code 5 Error. Most commands that carry request data list it, including 77, 84, 89, 136,
        /// 140 to 146 and the 8xx network commands.
        /// </summary>
        private readonly CResponseCode _crc5TooFewData = new CResponseCode( 5, CResponseCode.enResponseAction.Error  , "Too Few Data Bytes Received");
        private readonly CResponseCode _crc6DevSpec   = new CResponseCode( 6, CResponseCode.enResponseAction.Error  , "Device-Specific Command Error");
        private readonly CResponseCode _crc7WriteProt = new CResponseCode( 7, CResponseCode.enResponseAction.Error  , "In Write Protect Mode");
        /// <summary>
        /// Several code-8 instances follow, with differing actions. _crc8Round and _crc8SetNear are
        /// both Warnings. Only _crc8SetNear is listed by a command (814).
        /// </summary>
        private readonly CResponseCode _crc8Round     = new CResponseCode( 8, CResponseCode.enResponseAction.Warning, "device has rounded the input data. Output data contains the rounded value.");
        private readonly CResponseCode _crc8SetNear   = new CResponseCode( 8, CResponseCode.enResponseAction.Warning, "Set to Nearest Possible Value");

        /// <summary>
        /// Code 8 Warning, listed by commands 773 and 774 which write and read var_network_id.
        /// </summary>
        private readonly CResponseCode _crc8NetworkIDChangePend = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Network ID change pending. New Network ID will be used next join");

        private readonly CResponseCode _crc8UpdateFailure = new CResponseCode( 8, CResponseCode.enResponseAction.Warning, "Update Failure");
        /// <summary>
        /// Code 8 with a Success action, unlike the neighbouring code-8 Warnings. Commands 48 and
        /// 174 list it, so an in-progress reply from them counts as success.
        /// </summary>
        private readonly CResponseCode _crc8UpdateInProgress = new CResponseCode( 8, CResponseCode.enResponseAction.Success, "Update In Progress");
        private readonly CResponseCode _crc8UnsupportedPropertyFlag = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Unsupported Property Flag, Device Property Flags adjusted");
        /// <summary>
        /// Code 8 Success for the fast pipe commands 146 and 147. A reply that changed nothing is
        /// therefore not treated as a failure.
        /// </summary>
        private readonly CResponseCode _crc8FastPipe = new CResponseCode(8, CResponseCode.enResponseAction.Success, "The Fast Pipe is already set as in the request, non change was performed");

        private readonly CResponseCode _crc8NoMappingToCancelWasFound = new CResponseCode(8, CResponseCode.enResponseAction.Success, "No mapping to cancel was found");

        /// <summary>
        /// Code 8 Warning instances that none of the commands below lists.
        /// </summary>
        private readonly CResponseCode _crc8LastIndexRead = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Last index read");
        private readonly CResponseCode _crc9InvalidBurstMessage = new CResponseCode( 9, CResponseCode.enResponseAction.Warning, "Invalid Burst Message");
        /// <summary>
        /// Code 9 with a Success action. Commands 174 and 175 list it, so a reply without
        /// statistics still counts as success.
        /// </summary>
        private readonly CResponseCode _crc9NoStatisticInfoAvailable = new CResponseCode( 9, CResponseCode.enResponseAction.Success, "No statistic info available");
        /// <summary>
        /// Code 9 Error used only by command 146, alongside the Success-valued _crc8FastPipe in the
        /// same list.
        /// </summary>
        private readonly CResponseCode _crc9InvalidFastPipeMessage = new CResponseCode(9, CResponseCode.enResponseAction.Error, "The Fast Pipe is already assigned to another wireless device");
        private readonly CResponseCode _crc9InvalidPropertyFlag  = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Invalid Property Flag");
        private readonly CResponseCode _crc9NoMatchFoundWithinTheCmd145List = new CResponseCode(9, CResponseCode.enResponseAction.Error, "No match found within the CMD 145 list");
        /// <summary>
        /// Code 9 Error listed only by command 38, which both sends and returns
        /// var_configuration_change_counter.
        /// </summary>
        private readonly CResponseCode _crc9ConfigurationChangeCounterMismatch = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Configuration change counter mismatch");

        private readonly CResponseCode _crc10SecondDeviceVariableRegisterAlreadyMapped    = new CResponseCode(10, CResponseCode.enResponseAction.Error, "Second device-variable register already mapped");
        private readonly CResponseCode _crc12InvalidModeSelection = new CResponseCode(12, CResponseCode.enResponseAction.Error, "Invalid Mode Selection");
        /// <summary>
        /// Code 12 with a Success action, listed by command 174 and the first command 176 and 177
        /// registrations. A device without an IO card is therefore not handled as an error there.
        /// </summary>
        private readonly CResponseCode _crc12MissingIOCard = new CResponseCode(12, CResponseCode.enResponseAction.Success, "Device without IO-Card");
        /// <summary>
        /// Code 14 Error, listed only by command 174.
        /// </summary>
        private readonly CResponseCode _crc14IndexTooLarge       = new CResponseCode(14, CResponseCode.enResponseAction.Error, "Index too large");
        /// <summary>
        /// Code 16 Error shared by most commands from 16 onwards. The commands 12, 13, 17, 18, 20,
        /// 22, 77, 84 and several 8xx ones do not include it.
        /// </summary>
        private readonly CResponseCode _crc16AccRestr = new CResponseCode(16, CResponseCode.enResponseAction.Error  , "Access Restricted");
        /// <summary>
        /// Code 24 Warning, listed only by command 141 (reset action).
        /// </summary>
        private readonly CResponseCode _crc24ListEmpty = new CResponseCode(24, CResponseCode.enResponseAction.Warning, "List empty");
        /// <summary>
        /// Code 24 Warning, listed only by the first command 176 registration.
        /// </summary>
        private readonly CResponseCode _crc24DuplicatedLongTag = new CResponseCode(24, CResponseCode.enResponseAction.Warning, "Duplicated Long Tag");

        /// <summary>
        /// Plain code 32 Busy Error. Only command 513 lists it. The other commands list
        /// _crc32DrBusy, which carries the same number with different text.
        /// </summary>
        private readonly CResponseCode _crc32Busy     = new CResponseCode(32, CResponseCode.enResponseAction.Error  , "Busy");
        private readonly CResponseCode _crc32DrBusy   = new CResponseCode(32, CResponseCode.enResponseAction.Error  , "Busy (A DR Could Not Be Started)");
        /// <summary>
        /// Codes 33 to 36 are Errors grouped by commands 513, 768, 773 and 774, which list all four
        /// together.
        /// </summary>
        private readonly CResponseCode _crc33DrInit   = new CResponseCode(33, CResponseCode.enResponseAction.Error  , "DR Initiated");
        private readonly CResponseCode _crc34DrRun    = new CResponseCode(34, CResponseCode.enResponseAction.Error  , "DR Running");
        private readonly CResponseCode _crc35DrDead   = new CResponseCode(35, CResponseCode.enResponseAction.Error  , "DR Dead");
        private readonly CResponseCode _crc36DrConflict = new CResponseCode(36, CResponseCode.enResponseAction.Error, "DR Conflict");

        
        /// <summary>
        /// Code 65 instances, each specific to one command family: key change for 768, network id
        /// for 773 and 774, unique id for 842.
        /// </summary>
        private readonly CResponseCode _crc65DrKeyChange = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Key change failed");
        private readonly CResponseCode _crc65InvalNetworkID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Invalid Network ID");
        private readonly CResponseCode _crc65UnknownUniqueID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Unknown or Illegal Unique ID");
        #endregion


        #endregion

        /// <summary>
        /// Loads the default data into this instance.
        /// </summary>
        protected override void Handle_CreateDefaultOfflineDataSet ()
        {
            // result of AddVariable calls (just needed if additional parameters changed of a variable, e.g. the unit)
            CAttrVarEnums       pTVAEnum;
            // Reused scratch reference. Each literal constant below is built here, flagged
            // Constant, then handed to AddVariable. The next assignment replaces it, so flags must
            // be set before the following reassignment.
            CAttrVarValue       pTVAValue;
            // Holds the most recently added variable when a later registration needs it. Examples
            // are the masked bit-field variables, which reference the raw byte variable through
            // pVar, and the country-code handling chain.
            CTLOvariable        pVar;

            // internal define of commonly used parameters

            Types.eHandling       heRO_Vol = Types.eHandling.enReadOnlyVolatile;





            #region Handling of the Hardware
            // Write-only and read-write volatile handlings. heWO_Vol is used for values that are
            // only sent, such as var_time_set_code and var_global_advertising_timeout.
            Types.eHandling      heWO_Vol = Types.eHandling.enWriteOnlyVolatile;
            Types.eHandling      heRW_Vol = Types.eHandling.enReadWriteVolatile;
                        

            // Enum item set spanning the unit-code range. It is kept in pTVAEnum and passed
            // unchanged to all four of var_device_pv_unit, sv_unit, tv_unit and qv_unit near the
            // end of the method.
            pTVAEnum = CreateEnumItems( enumTLO.en_unit_code_Invalid_Value,
                                        enumTLO.en_unit_code_Special );

            /* arguments for loop: first enumTL entry and last one */
            int nStart = (int)enumTLO.en_country_code_auto;
            // The loop below turns every integer from the first to the last country-code enum
            // member into one enum item. The members in between are therefore treated as one
            // contiguous range.
            int nEnde  = (int)enumTLO.en_country_code_us;

            /* create array of TLO */
            CTLO[] pEnums = new CTLO[nEnde - nStart + 1];

            // Array index separate from the enum value. For example, a start value of 40 and an
            // end value of 44 give an array of 5 entries, filled at positions 0 to 4 while nCurr
            // runs 40 to 44.
            int nCounter = 0; // Variable to have an index only for the array
            for (int nCurr = nStart; nCurr <= nEnde; nCurr++)
            {
                // Each item's stored value is the enum member's GetValue result narrowed to
                // ushort. Any value above 65535 would wrap when cast in an unchecked context.
                pEnums[nCounter++] = AddVariable( (enumTLO)nCurr, new CAttrVarValueEnum2((ushort)GetValue((enumTLO)nCurr)));
            }


            // One CAttrVarEnums instance built from the array is shared by var_country_code and
            // var_country_code_jp. Both therefore offer the same list of choices.
            CAttrVarEnums   cVarEnums = new CAttrVarEnums(pEnums);
            

            // Both country-code variables use two-byte enum values. The literal ushort defaults
            // are taken as they stand.
            AddVariable(enumTLO.var_country_code,          heRW_Vol,  new CAttrVarValueEnum2((ushort)17477), cVarEnums);
            AddVariable(enumTLO.var_country_code_jp,       heRO_Vol,  new CAttrVarValueEnum2((ushort)19024), cVarEnums);
            // The comparison variable is made local and constant, so its value stays fixed while
            // the handling conditions below compare var_country_code against it.
            GetAttrVarValue(enumTLO.var_country_code_jp).SetLocal();
            GetAttrVarValue(enumTLO.var_country_code_jp).Constant = true;

            AddVariable(enumTLO.var_assembly_number,       heRW_Vol,  new CAttrVarValueUInt3(0));
            


            // Handling condition that holds when var_country_code is unequal to
            // var_country_code_jp. It is attached to the helper variable var_country_code_jp_hdl,
            // registered with no value.
            CAttrVarHandling cHandling = new CAttrVarHandling( GetVar(enumTLO.var_country_code), enumValueComparison.enUnequal, GetVar(enumTLO.var_country_code_jp));
            pVar = base.AddVariable(
                                enumTLO.var_country_code_jp_hdl,
                                cHandling,
                                null);
             // The chain is extended. The final handling combines the helper variable with
             // var_country_code by logical AND. This cHandling instance is used later for
             // var_si_units_only, so that variable's handling follows the country-code comparison.
             cHandling = new CAttrVarHandling( pVar, enumLogicComparison.enAnd, GetVar(enumTLO.var_country_code));

            #endregion




            #region Handling of the literal variables "0", "1", ..., "247", "254"

            // Single-byte constants serve as range bounds for strings and keys, such as 0 to 32 or
            // 1 to 8, and as fixed request bytes in AddCmd calls. Each is flagged Constant before
            // registration.
            pTVAValue = new CAttrVarValueUInt1( (byte)0);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_0, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)1);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_1, pTVAValue );
            
            pTVAValue = new CAttrVarValueUInt1( (byte)3);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_3, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)5);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_5, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)8);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_8, pTVAValue );

            // Same outcome reached in the opposite order. The variable is registered first, then
            // looked up by id to set Constant.
            AddVariable(enumTLO.const_uint1_10, new CAttrVarValueUInt1( (byte)10));
            GetAttrVarValue(enumTLO.const_uint1_10).Constant = true;

            pTVAValue = new CAttrVarValueUInt1( (byte)16);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_16, pTVAValue);

            pTVAValue = new CAttrVarValueUInt1( (byte)20);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_20, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)32);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_32, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)63);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_63, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)128);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_128, pTVAValue );

            // 247 and 254 are kept as fixed constants. The response of command 0 begins with
            // const_uint1_254.
            pTVAValue = new CAttrVarValueUInt1( (byte)247);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_247, pTVAValue );

            pTVAValue = new CAttrVarValueUInt1( (byte)254);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_uint1_254, pTVAValue );

            #endregion




            #region Literal variables for topology image
            // Lower and upper bounds for var_topology_image_resolution, registered as constants.
            // The range array given to that variable refers to them by id.
            pTVAValue = new CAttrVarValueReal4(0.0001F);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_topology_image_resolution_low, pTVAValue );

            pTVAValue = new CAttrVarValueReal4(100000F);
            pTVAValue.Constant = true;
            AddVariable(enumTLO.const_topology_image_resolution_high, pTVAValue );
            #endregion


            #region literal definartion of TLOs with name "var_???", variable and RO
            
            // Identity fields returned by command 0, each defaulted to zero until read from the
            // device. Entries without a handling argument use whatever default handling that
            // AddVariable overload applies.
            AddVariable(enumTLO.var_expanded_devide_type, new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_minimum_number_of_preambles_requ, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_hart_protocol_major_revision, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_device_revision_level,  heRO_Vol, new CAttrVarValueInt1( (sbyte)0));
            AddVariable(enumTLO.var_software_revision_level, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_hardware_revision_level_and_physical_signaling_code, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_flags, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_device_id, new CAttrVarValueUInt3((uint)0)  );
            AddVariable(enumTLO.var_minimum_number_of_preambles_resp, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_maximum_number_of_device_variables, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_extended_field_device_status, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_manufacturer_identification_code, new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_private_label_distributor, new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_device_profile, new CAttrVarValueUInt1( (byte)0) );
            // Read-write because command 38 sends this counter as well as receiving it.
            AddVariable(enumTLO.var_configuration_change_counter,  heRW_Vol, new CAttrVarValueUInt2( (ushort)0)  );

            // Packed strings: the byte lengths 24, 6 and 12 pair with upper bounds 32, 8 and 16.
            // Each bound is four thirds of its byte count, matching four six-bit characters per
            // three bytes.
            base.AddVariable(enumTLO.var_long_tag, heRW_Vol, null, new CAttrVarValuePackedAsciiString( "", 24), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_32} );
            base.AddVariable(enumTLO.var_descriptor, heRW_Vol, null, new CAttrVarValuePackedAsciiString( "", 6), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_8} );
            base.AddVariable(enumTLO.var_message, heRW_Vol, null, new CAttrVarValuePackedAsciiString( "", 12), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_16} );
            AddVariable(enumTLO.var_date_code,  heRW_Vol, new CAttrVarValueDate( (byte)1,(byte)1,2009)  );

            AddVariable(enumTLO.var_max_io_cards,  heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_max_channels_per_io_card,  heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_max_channels_per_channel,  heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_number_devices_detected,   heRO_Vol, new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_max_delayed_respons_queues,   heRO_Vol, new CAttrVarValueUInt1((byte)0) );
            AddVariable(enumTLO.var_master_mode,  heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            // Retry count is a one-byte enum whose default is the en_retry_count_3 member. The
            // offered items are the range from en_retry_count_2 to en_retry_count_5.
            AddVariable(enumTLO.var_retry_count,  heRW_Vol,    new CAttrVarValueEnum1( (byte)GetValue(enumTLO.en_retry_count_3)),
                                                                                CreateEnumItems(enumTLO.en_retry_count_2,
                                                                                                enumTLO.en_retry_count_5));
                         
            // m_csVersion is cleaned before it fits a 32-character string. Each " / " is replaced
            // by one space, then the result is cut to 32 characters. For example, "A / B" becomes
            // "A B", and a 40-character result keeps its first 32. A null version skips both steps
            // and is passed on as null.
            string tmpVarStr = m_csVersion;
            if (tmpVarStr != null)
            {
              tmpVarStr = tmpVarStr.Replace(" / ", " ");
              if (tmpVarStr.Length > 32)
              {
                tmpVarStr = tmpVarStr.Substring(0, 32);
              }
            }
            base.AddVariable(enumTLO.var_device_name, heRW_Vol, null, new CAttrVarValueAsciiString( tmpVarStr, 32), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_32} );
            
            // Same cleanup repeated on a fresh copy of m_csVersion for var_device_model. The
            // earlier trimmed value was already consumed.
            tmpVarStr = m_csVersion;
            if (tmpVarStr != null)
            {
              tmpVarStr = tmpVarStr.Replace(" / ", " ");
              if (tmpVarStr.Length > 32)
              {
                tmpVarStr = tmpVarStr.Substring(0, 32);
              }
            }
            base.AddVariable(enumTLO.var_device_model, heRW_Vol, null, new CAttrVarValueAsciiString( tmpVarStr, 32), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_32} );
            // __DDC__TAG is flagged local with unsynchronized storages, the same pair of flags
            // given later to the addressing and TCP/UDP connection settings.
            GetAttrVarValue(enumTLO.__DDC__TAG).SetLocal();
            GetAttrVarValue(enumTLO.__DDC__TAG).UnsynchronizedStorages = true;
            

            #endregion




            #region literal definartion of TLOs with name "ENUM_var_device_status_*", variable and RO
            // Each device-specific status byte is a bit enum whose items span the two named enum
            // members. Only status 0 is read-write. The rest are read-only.
            AddVariable(enumTLO.var_device_specific_status_0, heRW_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_device_specific_status_0_manager_fault, enumTLO.en_device_specific_status_0_rs_485_communication_fault) );
            AddVariable(enumTLO.var_device_specific_status_1, heRO_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_device_specific_status_1_block_transfer, enumTLO.en_device_specific_status_1_start_up_phase) );
            AddVariable(enumTLO.var_device_specific_status_2, heRO_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_device_specific_status_2_instrument_list_changed, enumTLO.en_device_specific_status_2_active_device_list_changed) );
            AddVariable(enumTLO.var_device_specific_status_3, heRO_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_device_specific_status_3_primary_variable_out_of_limits, enumTLO.en_device_specific_status_3_device_malfunction) );
            AddVariable(enumTLO.var_device_specific_status_4, heRO_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_device_specific_status_4_maintenance_required, enumTLO.en_device_specific_status_4_critical_power_failure) );
            AddVariable(enumTLO.var_device_specific_status_5, heRO_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_device_specific_status_5_device_update_procedure, enumTLO.en_device_specific_status_5_configuration_changed_bit_reset_procedure) );
            AddVariable(enumTLO.var_extended_device_status, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_device_operating_mode, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_standardized_status_0, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_standardized_status_1, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_analog_channel_saturated, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_standardized_status_2, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_standardized_status_3, heRO_Vol, new CAttrVarValueUInt1( (byte)0) );

            
            // All thirteen status values read by command 48 are flagged dynamic.
            // var_standardized_status_3 is also flagged but is not in that command's lists.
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


            #endregion




            #region literal definartion of TLOs with name "VAR_sub_device_*", variable and RW
            // Sub-device request fields for command 77 and the sub-device list commands. The
            // preamble count and delimiter defaults are used as they stand.
            AddVariable(enumTLO.var_sub_device_preamble_count, heRW_Vol, new CAttrVarValueUInt1((byte)5) );
            AddVariable(enumTLO.var_sub_device_delimiter, heRW_Vol,  new CAttrVarValueUInt1((byte)0x82) );
            AddVariable(enumTLO.var_sub_device_expanded_device_type_code, heRW_Vol,  new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_sub_device_id, heRW_Vol,  new CAttrVarValueUInt3(0) );
            AddVariable(enumTLO.var_sub_device_command,  heRW_Vol, new CAttrVarValueUInt1((byte)0) );
            AddVariable(enumTLO.var_sub_device_byte_count, heRW_Vol,  new CAttrVarValueUInt1( (byte)0) );
            // Zero-length octet string that receives the raw sub-device response of command 77.
            AddVariable(enumTLO.var_sub_device_cmd_0_hart_4_response_data, heRO_Vol,  new CAttrVarValueOctetString(new byte[0], 0) );
            
            // Empty buffer for the whole command 84 response. The request side of that command is
            // two constant zero bytes.
            AddVariable(enumTLO.var_response_cmd84, heRO_Vol,  new CAttrVarValueOctetString(new byte[0], 0) );
            AddVariable(enumTLO.var_sub_device_iocard, heRW_Vol,  new CAttrVarValueUInt1((byte)0) );
            AddVariable(enumTLO.var_sub_device_channel, heRW_Vol,  new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_sub_device_manufacturer, heRW_Vol,  new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_sub_device_devicetype, heRW_Vol,   new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_sub_device_deviceid, heRW_Vol,  new CAttrVarValueUInt3(0)  );
            AddVariable(enumTLO.var_sub_device_commandrevision, heRW_Vol,  new CAttrVarValueUInt1((byte)0) );
            AddVariable(enumTLO.var_sub_device_longtag, heRW_Vol, null, new CAttrVarValueAsciiString( "", 32), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_32} );
            AddVariable(enumTLO.var_sub_device_modbus_base_address, heRW_Vol,  new CAttrVarValueUInt2( (ushort)0)  );
            // Eight-byte extended unique id, returned only by command 148.
            AddVariable(enumTLO.var_sub_device_extendeduniqueid, heRW_Vol,  new CAttrVarValueOctetString(new byte[8],8)  );

            #endregion




            #region literal definartion of TLOs for time/date
            // The time-set code is write-only and constant, defaulting to the
            // en_time_set_code_write_date_and_time member. Command 89 still lists it in its
            // response, next to the date and time it echoes.
            AddVariable(enumTLO.var_time_set_code,  heWO_Vol,   new CAttrVarValueUInt1( (byte)GetValue(enumTLO.en_time_set_code_write_date_and_time)),
                                                                                CreateEnumItems(enumTLO.en_time_set_code_read_receive_time,
                                                                                                enumTLO.en_time_set_code_write_date_and_time));
            GetAttrVarValue(enumTLO.var_time_set_code).Constant = true; // Initialize TLO as const
            AddVariable(enumTLO.var_date_clock_last_set,  heRO_Vol, new CAttrVarValueDate( (byte)1,(byte)1,2009)  );
            AddVariable(enumTLO.var_time_clock_last_set,  heRO_Vol, new CAttrVarValueTimeValue4((uint)0)  );
            // Write-only and constant. Command 89 sends it, but the response list of that command
            // omits it.
            AddVariable(enumTLO.var_set_time_transmission_compensation,  heWO_Vol,  new CAttrVarValueUInt2( (ushort)0)  );
            GetAttrVarValue(enumTLO.var_set_time_transmission_compensation).Constant = true; // Initialize TLO as const

            // Current date and time are flagged dynamic. Commands 89 and 90 return them.
            AddVariable(enumTLO.var_current_date,  heRW_Vol, new CAttrVarValueDate( (byte)1,(byte)1,2009)  );
            GetAttrVarValue(enumTLO.var_current_date).SetDynamic(); // dynamic    
            AddVariable(enumTLO.var_current_time_of_day,  heRW_Vol, new CAttrVarValueTimeValue4((uint)0)  );
            GetAttrVarValue(enumTLO.var_current_time_of_day).SetDynamic(); // dynamic
            AddVariable(enumTLO.var_rtc_flags,  heRW_Vol, new CAttrVarValueBitEnum1((byte)0), CreateBitEnum1Items(enumTLO.en_rtc_flags_non_volatile_clock, enumTLO.en_rtc_flags_clock_uninitialized) );
            #endregion




            #region literal definartion of TLOs with name "VAR_NUMBER_OF_*", variable and RO
            // Counters returned by command 94, all four bytes wide and flagged dynamic just below.
            AddVariable(enumTLO.var_messages_received_through_host,  heRO_Vol, new CAttrVarValueUInt4((uint)0) );
            AddVariable(enumTLO.var_messages_returned_to_host,  heRO_Vol, new CAttrVarValueUInt4((uint)0)  );
            AddVariable(enumTLO.var_number_of_requests_forwarded_to_io_system,  heRO_Vol, new CAttrVarValueUInt4((uint)0)  );
            AddVariable(enumTLO.var_number_of_responses_returned_from_io_system,  heRO_Vol, new CAttrVarValueUInt4((uint)0)  );
            
            GetAttrVarValue(enumTLO.var_messages_received_through_host).SetDynamic(); // dynamic
            GetAttrVarValue(enumTLO.var_messages_returned_to_host).SetDynamic(); // dynamic
            GetAttrVarValue(enumTLO.var_number_of_requests_forwarded_to_io_system).SetDynamic(); // dynamic
            GetAttrVarValue(enumTLO.var_number_of_responses_returned_from_io_system).SetDynamic(); // dynamic
            #endregion




            #region literal definartion of TLOs with name "VAR_NUMBER_OF_*", variable and RW
            // Raw byte behind three one-bit views. Bit 0 is the polling-address setting, bit 1 the
            // baud-rate setting and bit 2 the RS-485 termination setting. For example, a byte of 5
            // (binary 101) gives 1, 0 and 1. Commands 135 and 136 transfer this byte, not the
            // views.
            pVar = AddVariable(enumTLO.var_hart_active_setting,  heRW_Vol, new CAttrVarValueUInt1( (byte)0) ); // unnamed bit field definition

            /* every TLO needed to distinct between enums of one variable is individually declared with a enum-mask */
            pTVAValue = new CAttrVarValueEnum1Mask(  pVar, // TLOId of variable to be masked
                                                     0, // position of beginning in bit
                                                     1, false); // bit size
            // The masked view reads and writes bit 0 of pVar, the active-setting byte, and offers
            // the dipswitch and software items.
            AddVariable(enumTLO.var_hart_polling_address_setting, heRW_Vol, pTVAValue, CreateEnumItems(enumTLO.en_hart_polling_address_setting_dipswitch,
                                                                                                                        enumTLO.en_hart_polling_address_setting_software));

            pTVAValue = new CAttrVarValueEnum1Mask(  pVar, // TLOId of variable to be masked
                                                     1, // position of beginning in bit
                                                     1, false); // bit size
            AddVariable(enumTLO.var_hart_baudrate_setting,  heRW_Vol, pTVAValue, CreateEnumItems(enumTLO.en_hart_baudrate_setting_dipswitch,
                                                                                                                         enumTLO.en_hart_baudrate_setting_software));

            pTVAValue = new CAttrVarValueEnum1Mask(  pVar, // TLOId of variable to be masked
                                                     2, // position of beginning in bit
                                                     1, false); // bit size
            // Long overload taking handling first, used where validity must also be given. Here
            // validity is a fixed true, so the termination-setting view is always valid.
            AddVariable(new CAttrVarHandling(heRW_Vol),enumTLO.var_hart_rs485_termination_setting,   0,  0,       0,       false,   0,  null,      pTVAValue,      CreateEnumItems(enumTLO.en_hart_rs485_termination_setting_dipswitch,enumTLO.en_hart_rs485_termination_setting_software), new CAttrVarValidity(true), null);

            // Polling address defaults to 1 with range 0 to 63. Both handling and validity require
            // var_hart_polling_address_setting to differ from 0. With bit 0 of the active setting
            // clear, the address is neither editable nor valid. The DIP-switch view then becomes
            // the valid one.
            AddVariable( new CAttrVarHandling( GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_polling_address,                 0,  0,       0,       false,   0,  null,      new CAttrVarValueUInt1((byte)1),      null,                                                  new CAttrVarValidity( GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new enumTLO[2]{enumTLO.const_uint1_0,enumTLO.const_uint1_63});
            // Baud-rate enum defaulting to one-byte value 4 within the 1200 to 115200 item range.
            // It is valid and editable only while var_hart_baudrate_setting differs from 0,
            // mirroring the polling-address pair above.
            AddVariable( new CAttrVarHandling( GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_baudrate,           0,  0,       0,       false,   0,  null,      new CAttrVarValueEnum1((byte)4),   CreateEnumItems(enumTLO.en_hart_baudrate_1200,enumTLO.en_hart_baudrate_115200),  new CAttrVarValidity( GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)));

            // Helper validities that hold when the termination setting equals the dipswitch item
            // or the software item. They have no value of their own. They are combined by AND into
            // the validity of var_hart_rs485_termination and var_rs485_termination_dip.
            AddVariable( enumTLO.var_validity_hart_term_dipswitch,  new CAttrVarValidity( GetVar(enumTLO.var_hart_rs485_termination_setting), 
                                                                                          enumValueComparison.enEqual, 
                                                                                          new long[]{ GetValue(enumTLO.en_hart_rs485_termination_setting_dipswitch) }));
            AddVariable( enumTLO.var_validity_hart_term_software,   new CAttrVarValidity( GetVar(enumTLO.var_hart_rs485_termination_setting), 
                                                                                          enumValueComparison.enEqual, 
                                                                                          new long[]{ GetValue(enumTLO.en_hart_rs485_termination_setting_software) }));

            // Editable when the termination setting is not 0. It is valid only when the setting
            // AND the software-validity helper both hold, so it is hidden while the DIP switch
            // decides.
            AddVariable( new CAttrVarHandling( GetVar(enumTLO.var_hart_rs485_termination_setting), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), enumTLO.var_hart_rs485_termination,                 0,  0,       0,       false,   0,  null,       new CAttrVarValueEnum1((byte)0),    CreateEnumItems(  enumTLO.en_hart_rs485_termination_disconnected,
                                                                                                                                                                                                                                                        enumTLO.en_hart_rs485_termination_connected),                         new CAttrVarValidity( GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_software)));
            
            // The DIP-switch byte is read-only. The views below and var_rs485_termination_dip
            // decode bits of it, and commands 135 and 136 transfer the whole byte.
            pVar = AddVariable(enumTLO.var_hart_dipswitch_setting,  heRO_Vol, new CAttrVarValueUInt1( (byte)0) );
            // The polling address mask 15 takes 4 bits from bit 0. The baud rate mask 3 on the next
            // line takes 2 bits from bit 4. These DIP values are valid only when the matching
            // setting is 0, which means DIP switch.
            AddVariable( new CAttrVarHandling(heRO_Vol),                enumTLO.var_hart_polling_address_dip, 0,  0,       0,       false,   0,  null,       new CAttrVarValueEnum1Mask(  pVar, 0, 15, false),     CreateEnumItems(enumTLO.en_hart_polling_address_dip_0,enumTLO.en_hart_polling_address_dip_15),  new CAttrVarValidity( GetVar(enumTLO.var_hart_polling_address_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)));
            AddVariable( new CAttrVarHandling(heRO_Vol),                enumTLO.var_hart_baudrate_dip,  0,  0,       0,       false,   0,  null,        new CAttrVarValueEnum1Mask(  pVar, 4, 3, false),      CreateEnumItems(enumTLO.en_hart_baudrate_dip_9600,enumTLO.en_hart_baudrate_dip_57600), new CAttrVarValidity( GetVar(enumTLO.var_hart_baudrate_setting), enumValueComparison.enEqual, GetVar(enumTLO.const_uint1_0)));

            // UDP port default. var_tcpudp_port in the gateway part starts from the same value.
            AddVariable(enumTLO.var_hart_udp_port,  heRW_Vol, new CAttrVarValueUInt2( (ushort)5094) );


            // Each headline is a menu carrying a style string plus a label variable. These
            // headline menus are placed as items inside menu_parameter_wired_protocols_hart and
            // the AMS menu.
            AddMenu(enumTLO.menu_field_control_headline_hart_serial, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_serial)));
            AddVariable(enumTLO.label_hart_serial);
            
            AddMenu(enumTLO.menu_field_control_headline_hart_ethernet, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_ethernet)));
            AddVariable(enumTLO.label_hart_ethernet);
            #endregion

            // Bit 6 of the DIP-switch byte with the same disconnected and connected items as
            // var_hart_rs485_termination. The items are fetched with GetEnumItems rather than
            // created again. It is valid only when the termination setting AND the
            // dipswitch-validity helper hold.
            AddVariable( new CAttrVarHandling(heRO_Vol),    enumTLO.var_rs485_termination_dip,     0,  0,       0,       false,   0,  null,        new CAttrVarValueEnum1Mask(  GetVar(enumTLO.var_hart_dipswitch_setting), 6, 1, false), new CAttrVarEnums(GetEnumItems(enumTLO.en_hart_rs485_termination_disconnected,enumTLO.en_hart_rs485_termination_connected)), new CAttrVarValidity( GetVar(enumTLO.var_hart_rs485_termination_setting), enumLogicComparison.enAnd, GetVar(enumTLO.var_validity_hart_term_dipswitch)));


            AddMenu(enumTLO.menu_field_control_headline_hart_register_order, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_hart_register_order)));
            AddVariable(enumTLO.label_hart_register_order);


            #region Handling of the Hardware : Ethernet Interface
            // Mode byte for the Ethernet interface. Bit 0 selects the IP address mode and bit 1
            // the DNS server mode. Commands 139 and 140 transfer the raw byte.
            pVar = AddVariable(enumTLO.var_ether_mode_setting,  heRW_Vol, new CAttrVarValueUInt1((byte)0) );
            AddVariable(enumTLO.var_ether_ip_address_mode,  heRW_Vol, new CAttrVarValueEnum1Mask(  pVar, 0, 1, false), CreateEnumItems(enumTLO.en_ether_ip_address_mode_automatic,enumTLO.en_ether_ip_address_mode_manual) );
            AddVariable(enumTLO.var_ether_dns_server_mode,  heRW_Vol, new CAttrVarValueEnum1Mask(  pVar, 1, 1, false), CreateEnumItems(enumTLO.en_ether_dns_server_mode_automatic,enumTLO.en_ether_dns_server_mode_manual) );

            // All five address fields, including both DNS servers, become editable only when
            // var_ether_ip_address_mode differs from 0. Their IPv4 defaults are parsed from the
            // given dotted strings.
            AddVariable(enumTLO.var_ether_netmask,                         new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("255.255.255.0") );
            AddVariable(enumTLO.var_ether_gateway_address,                 new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0") );
            AddVariable(enumTLO.var_ether_ip_address,                      new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("192.168.1.1") );
            AddVariable(enumTLO.var_ether_dns1,                            new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0") );
            AddVariable(enumTLO.var_ether_dns2,                            new CAttrVarHandling( GetVar(enumTLO.var_ether_ip_address_mode), enumValueComparison.enUnequal, GetVar(enumTLO.const_uint1_0)), new CAttrVarValueUInt4IPV4Address("0.0.0.0") );
            
            // Two write methods for the Ethernet settings. The quiet variant appears in menu_test,
            // the other in the online Ethernet menu.
            AddMethod(enumTLO.method_write_ethernet_variables);
            AddMethod(enumTLO.method_write_ethernet_variables_quiet);
            
            AddVariable(enumTLO.var_sub_device_mac_address,heRW_Vol, new CAttrVarValueOctetString(new byte[8], 8));

            // Six-byte request for command 146. The response buffer starts with one byte but
            // allows six.
            const int nFastPipLength = 6;            
            AddVariable(enumTLO.var_fast_pipe_request,heRW_Vol, new CAttrVarValueOctetString(new byte[nFastPipLength], nFastPipLength));
            GetAttrVarValue(enumTLO.var_fast_pipe_request).Constant = false;
            AddVariable(enumTLO.var_fast_pipe_response,heRW_Vol, new CAttrVarValueOctetString(new byte[1], nFastPipLength));
            GetAttrVarValue(enumTLO.var_fast_pipe_response).Constant = false;           
            // Command 147 response buffer with a capacity of 0. It must exist before the next
            // call, which looks up its TloId to link it to var_fast_pipe_response as a refresh
            // relation.
            AddVariable(enumTLO.var_fast_pipe_response147, heRW_Vol, new CAttrVarValueOctetString(new byte[1],0));
            GetAttrVarValue(enumTLO.var_fast_pipe_response147).Constant = false;
            GetAttrVarValue(enumTLO.var_fast_pipe_response).AddRefreshRelation(GetTlo(enumTLO.var_fast_pipe_response147).TloId);

            // Five-byte unique id that command 154 sends and echoes. It is non-persistent.
            AddVariable(enumTLO.var_force_device_identification_unique_id, heRW_Vol, new CAttrVarValueOctetString(new byte[5],5));
            GetAttrVarValue(enumTLO.var_force_device_identification_unique_id).SetNonPersistent();

            // Read by command 155. It is non-persistent, so it is not kept with stored data.
            AddVariable(enumTLO.var_mac_address,  heRO_Vol, new CAttrVarValueMacAddress());
            GetAttrVarValue(enumTLO.var_mac_address).SetNonPersistent();

            AddVariable(enumTLO.var_ams_tcp_port, heRW_Vol, new CAttrVarValueUInt2( (ushort)33333)  );
            #endregion                                                                                                                               
            // Stored and active bandwidth profile share one enum range, defaulting to the normal
            // member. The stored one is read-write and written by command 158. The active one is
            // read-only and returned only by command 159.
            AddVariable(enumTLO.var_bandwidth_profile_stored, heRW_Vol, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_bandwidth_profile_normal)), 
                                                               CreateEnumItems( enumTLO.en_bandwidth_profile_low_power, 
                                                                                enumTLO.en_bandwidth_profile_high_performance));
            AddVariable(enumTLO.var_bandwidth_profile_active,  heRO_Vol, new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_bandwidth_profile_normal)), 
                                                               new CAttrVarEnums( GetEnumItems( enumTLO.en_bandwidth_profile_low_power, 
                                                                                                enumTLO.en_bandwidth_profile_high_performance)));

            #region Hardware
                AddVariable(enumTLO.var_values_units_code, heRW_Vol, new CAttrVarValueUInt1( (byte)0));
                GetAttrVarValue(enumTLO.var_values_units_code).Constant = true;
            #endregion
            // Free-text message string of up to 32 characters, bounded by the constants 0 and 32.
            base.AddVariable(enumTLO.str_message, heRW_Vol, null, new CAttrVarValueAsciiString( "", 32), new enumTLO[]{enumTLO.const_uint1_0, enumTLO.const_uint1_32} );

            #region Hardware Interface Handling
            // Command 176 request. It starts with one byte but allows 37, the same size as
            // const_device_id_null used by the second command 176 registration.
            AddVariable(enumTLO.var_request_cmd176, new CAttrVarValueOctetString(new byte[1], 37) );
            GetAttrVarValue(enumTLO.var_request_cmd176).SetNonPersistent();
            // 54-byte command 177 request and the 54-byte var_coordinate_value are sized alike.
            // The first is temporary, the second non-persistent.
            AddVariable(enumTLO.var_request_cmd177, heRW_Vol, new CAttrVarValueOctetString(new byte[54], 54) );
            GetAttrVarValue(enumTLO.var_request_cmd177).Constant = false;
            GetAttrVarValue(enumTLO.var_request_cmd177).SetTemporary();
            AddVariable(enumTLO.var_range_value, heRW_Vol, new CAttrVarValueReal4((float)0) );
            GetAttrVarValue(enumTLO.var_range_value).Constant = true;
            AddVariable(enumTLO.var_x_coordinate_value, heRW_Vol, new CAttrVarValueReal4((float)0) );
            GetAttrVarValue(enumTLO.var_x_coordinate_value).SetTemporary();
            GetAttrVarValue(enumTLO.var_x_coordinate_value).Constant = true;
            AddVariable(enumTLO.var_y_coordinate_value, heRW_Vol, new CAttrVarValueReal4((float)0) );
            GetAttrVarValue(enumTLO.var_y_coordinate_value).SetTemporary();
            GetAttrVarValue(enumTLO.var_y_coordinate_value).Constant = true;
            AddVariable(enumTLO.var_z_coordinate_value, heRW_Vol, new CAttrVarValueReal4((float)0) );
            GetAttrVarValue(enumTLO.var_z_coordinate_value).Constant = true;
            AddVariable(enumTLO.var_coordinate_value, heRW_Vol, new CAttrVarValueOctetString(new byte[54], 54) );
            GetAttrVarValue(enumTLO.var_coordinate_value).SetNonPersistent();


            // Statistic fields returned by command 170, all constant and read-only. Reliability
            // and stability carry the percent unit label. Latency uses the millisecond text field.
            AddVariable(enumTLO.Var_statistics_period, heRO_Vol, new CAttrVarValueUInt1((byte)0));
            GetAttrVarValue(enumTLO.Var_statistics_period).Constant = true;
            AddVariable(enumTLO.Var_period_index, heRO_Vol, new CAttrVarValueUInt1((byte)0));
            GetAttrVarValue(enumTLO.Var_period_index).Constant = true;
            AddVariable(enumTLO.Var_reliability, heRO_Vol, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)), new CAttrVarValueReal4((float)0));
            GetAttrVarValue(enumTLO.Var_reliability).Constant = true;
            AddVariable(enumTLO.Var_stability, heRO_Vol, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_percent)), new CAttrVarValueReal4((float)0));
            GetAttrVarValue(enumTLO.Var_stability).Constant = true;
            AddVariable(enumTLO.Var_latency, heRO_Vol, new CAttrVarUnit( _csUnitTextMilliseconds), new CAttrVarValueUInt4((uint)0));
            GetAttrVarValue(enumTLO.Var_latency).Constant = true;
            AddVariable(enumTLO.Var_lost_upstream_packets, heRO_Vol, new CAttrVarValueUInt4((uint)0));
            GetAttrVarValue(enumTLO.Var_lost_upstream_packets).Constant = true;



            // Headline menus and labels that head the two groups of menu_overvirew_status.
            AddMenu(enumTLO.menu_field_control_headline_overvirew_system_capabilities,   new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_overvirew_system_capabilities)));
            AddVariable(enumTLO.label_overvirew_system_capabilities);
            AddMenu(enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics,   new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_headline_overvirew_lifetime_network_statistics)));
            AddVariable(enumTLO.label_overvirew_lifetime_network_statistics);
            #endregion
            #region Kpi

            // KPI request and response buffers. Request sizes are 7 bytes for command 171, 8 for
            // 174 and 5 for 175. Each response starts with one byte and a capacity of 0.
            AddVariable(enumTLO.Var_request_cmd171, heRW_Vol, new CAttrVarValueOctetString(new byte[7], 7) );
            GetAttrVarValue(enumTLO.Var_request_cmd171).SetNonPersistent();
            AddVariable(enumTLO.Var_response_cmd171, heRW_Vol, new CAttrVarValueOctetString(new byte[1], 0) );
            GetAttrVarValue(enumTLO.Var_response_cmd171).SetNonPersistent();         

            AddVariable(enumTLO.var_request_cmd174, new CAttrVarValueOctetString(new byte[8], 8) );
            GetAttrVarValue(enumTLO.var_request_cmd174).SetNonPersistent();
            AddVariable(enumTLO.var_path_value, heRO_Vol, new CAttrVarValueOctetString(new byte[1],0) );
            GetAttrVarValue(enumTLO.var_path_value).SetNonPersistent();



            AddVariable(enumTLO.var_request175, heRW_Vol, new CAttrVarValueOctetString(new byte[5], 5) );
            GetAttrVarValue(enumTLO.var_request175).SetNonPersistent();
            AddVariable(enumTLO.var_response175, heRO_Vol, new CAttrVarValueOctetString(new byte[1], 0) );
            GetAttrVarValue(enumTLO.var_response175).SetNonPersistent();
            // Module index sent and echoed by commands 226, 227, 228, 231 and 233. It is constant,
            // so a fixed index is used unless changed elsewhere.
            AddVariable(enumTLO.var_module_index, heRO_Vol, new CAttrVarValueUInt1((byte)0) );
            GetAttrVarValue(enumTLO.var_module_index).Constant = true;

            AddVariable(enumTLO.var_software_version, heRO_Vol, new CAttrVarValueAsciiString("", 16) );
            AddVariable(enumTLO.var_serial_number, heRO_Vol, new CAttrVarValueAsciiString("", 16) );
            AddVariable(enumTLO.var_ext_order_code, heRO_Vol, new CAttrVarValueAsciiString("", 20) );
            AddVariable(enumTLO.var_timestamp_of_status, heRO_Vol, new CAttrVarValueTimeValue4((uint)0) );
            GetAttrVarValue(enumTLO.var_timestamp_of_status).SetTemporary();
            // Label-style entries registered by id only, with no value attribute.
            AddVariable(enumTLO.var_diagnostic_status_StartUp);
            AddVariable(enumTLO.var_diagnostic_status_Good);
            AddVariable(enumTLO.var_diagnostic_status_OutOfSpecification);
            AddVariable(enumTLO.var_diagnostic_status_Maintenance);
            AddVariable(enumTLO.var_diagnostic_status_Service);
            AddVariable(enumTLO.var_diagnostic_status_Failure);

            // The enum value is tied to var_timestamp_of_status, found by its enum member name
            // through ToString. The timestamp must therefore be registered first. Items span
            // en_diagnostic_status_ok to en_diagnostic_status_failure.
            AddVariable(enumTLO.var_diagnostic_status,  heRO_Vol,   new CAttrVarValueEnum1( (byte)0, GetTlo(enumTLO.var_timestamp_of_status.ToString())),
                                                                CreateEnumItems(enumTLO.en_diagnostic_status_ok, enumTLO.en_diagnostic_status_failure));
            GetAttrVarValue(enumTLO.var_diagnostic_status).SetDynamic();

            AddVariable(enumTLO.var_present_highest_priority_diagnosis_number, heRW_Vol, new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_present_highest_priority_diagnosis_number).SetDynamic();
            AddVariable(enumTLO.var_order_code, heRO_Vol, new CAttrVarValueAsciiString("", 20) );
            // Uses the cHandling built from the country-code comparison. Editing var_si_units_only
            // therefore depends on that AND condition rather than a plain handling.
            AddVariable(enumTLO.var_si_units_only, cHandling, new CAttrVarValueEnum1( (byte)0),
                                                                new CAttrVarEnums(GetEnumItems(enumTLO.en_si_units_only_no_restrictions, enumTLO.en_si_units_only_unit_codes_limited_to_the_si_units_only)));


            // Four join-key parts bounded by the constants 1 and 8. They are temporary and are
            // sent and echoed as a group by command 768.
            base.AddVariable(enumTLO.var_join_key_1,  heRW_Vol, null, new CAttrVarValueUInt4PasswordJoinKey((uint)0) , new enumTLO[2]{enumTLO.const_uint1_1, enumTLO.const_uint1_8});
            base.AddVariable(enumTLO.var_join_key_2,  heRW_Vol, null, new CAttrVarValueUInt4PasswordJoinKey((uint)0) , new enumTLO[2]{enumTLO.const_uint1_1, enumTLO.const_uint1_8});
            base.AddVariable(enumTLO.var_join_key_3,  heRW_Vol, null, new CAttrVarValueUInt4PasswordJoinKey((uint)0) , new enumTLO[2]{enumTLO.const_uint1_1, enumTLO.const_uint1_8});
            base.AddVariable(enumTLO.var_join_key_4,  heRW_Vol, null, new CAttrVarValueUInt4PasswordJoinKey((uint)0) , new enumTLO[2]{enumTLO.const_uint1_1, enumTLO.const_uint1_8});
            GetAttrVarValue(enumTLO.var_join_key_1).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_2).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_3).SetTemporary();
            GetAttrVarValue(enumTLO.var_join_key_4).SetTemporary();
            AddMethod(enumTLO.method_join_network);

            AddMethod(enumTLO.method_activate_global_advertising);
            #endregion

            #region Network handling
            base.AddVariable(enumTLO.var_network_tag,  heRW_Vol, null, new CAttrVarValueAsciiString("", 32), new enumTLO[2]{enumTLO.const_uint1_0, enumTLO.const_uint1_32} );
            AddVariable(enumTLO.var_network_id,   heRW_Vol,  new CAttrVarValueUInt2( (ushort)0)  );
            // Write-only advertising timeout in minutes, default 5. It is temporary and is sent by
            // command 152.
            AddVariable(enumTLO.var_global_advertising_timeout,  heWO_Vol, new CAttrVarUnit(GetLabel(enumTLO.en_unit_code_min)), new CAttrVarValueUInt1( (byte)5));
            GetAttrVarValue(enumTLO.var_global_advertising_timeout).SetTemporary();
            AddVariable(enumTLO.var_utc_date,  heRO_Vol, new CAttrVarValueDate( (byte)1,(byte)1,2009)  );
            AddVariable(enumTLO.var_utc_time,  heRO_Vol, new CAttrVarValueTimeValue4((uint)0)  );            
            AddVariable(enumTLO.var_radio_power,  heRW_Vol, new CAttrVarValueEnum1((byte)0),
                                                                                CreateEnumItems(enumTLO.en_radio_power_0db,
                                                                                                enumTLO.en_radio_power_10db));

            #endregion

            #region local defined variables in device dtm
            // Buffer for the command 814 response. The request is four constant zero bytes.
            AddVariable(enumTLO.var_cmd_814_reponse_data,  heRO_Vol,  new CAttrVarValueOctetString(new byte[0], 0) );
            GetAttrVarValue(enumTLO.var_cmd_814_reponse_data).SetNonPersistent();


            // Five-byte long address of the sub device to delete. Command 816 sends it after a
            // constant zero.
            AddVariable(enumTLO.var_sub_device_delete_longaddress, new CAttrVarValueOctetString(new byte[5], 5) );
            GetAttrVarValue(enumTLO.var_sub_device_delete_longaddress).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_delete_longaddress).Constant = false;


            // Blacklist fields for commands 817 and 818. The local pending copy is flagged local
            // and is in neither command.
            AddVariable(enumTLO.var_channel_blacklist_num_bits,  heRO_Vol,  new CAttrVarValueUInt1( (byte)0) );
            AddVariable(enumTLO.var_channel_blacklist_current,  heRW_Vol,     new CAttrVarValueUInt2( (ushort)0) );
            AddVariable(enumTLO.var_channel_blacklist_pending,  heRW_Vol,     new CAttrVarValueUInt2( (ushort)0) );                                                
            AddVariable(enumTLO.var_channel_blacklist_pending_local,  heRW_Vol,     new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_channel_blacklist_pending_local).SetLocal();          
   

            AddMethod(enumTLO.method_write_channel_blacklist);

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

            
          // Network access mode enum, read by command 822 and written by 821.
          AddVariable(enumTLO.var_network_access_mode,  heRW_Vol, new CAttrVarValueEnum1((byte)0), CreateEnumItems(enumTLO.en_network_access_mode_all,enumTLO.en_network_access_mode_none));
            #endregion

              #region commands KPI
            // Five-byte device long address sent to command 840. It comes back first in that
            // command's response.
            AddVariable(enumTLO.var_device_longaddress, new CAttrVarValueOctetString(new byte[5], 5) );
            GetAttrVarValue(enumTLO.var_device_longaddress).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_longaddress).Constant = false;
            
            


            AddVariable(enumTLO.var_read_burst_message_list_request, new CAttrVarValueOctetString(new byte[5], 5) );
            GetAttrVarValue(enumTLO.var_read_burst_message_list_request).SetNonPersistent();
            AddVariable(enumTLO.var_read_burst_message_list_response, heRO_Vol, new CAttrVarValueOctetString(new byte[1],0) );
            GetAttrVarValue(enumTLO.var_read_burst_message_list_response).SetNonPersistent();


            // String, count, date and time holders for per-device KPI and topology data. All are
            // temporary and non-constant, so none is kept with stored data.
            AddVariable(enumTLO.var_device_burst_list, new CAttrVarValueAsciiString("",0) );
            GetAttrVarValue(enumTLO.var_device_burst_list).SetTemporary();
            AddVariable(enumTLO.var_device_kpi_list, new CAttrVarValueAsciiString("",0) );
            GetAttrVarValue(enumTLO.var_device_kpi_list).SetTemporary();
            AddVariable(enumTLO.var_device_Topology, new CAttrVarValueAsciiString("",0) );
            GetAttrVarValue(enumTLO.var_device_Topology).SetTemporary();
            AddVariable(enumTLO.var_device_number_of_graphs, new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_device_number_of_graphs).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_graphs).Constant = false;

            AddVariable(enumTLO.var_device_number_of_frames, new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_device_number_of_frames).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_frames).Constant = false;
            AddVariable(enumTLO.var_device_number_of_links, new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_device_number_of_links).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_links).Constant = false;
            AddVariable(enumTLO.var_device_number_of_neighbours, new CAttrVarValueUInt1( (byte)0) );
            GetAttrVarValue(enumTLO.var_device_number_of_neighbours).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_neighbours).Constant = false;
            AddVariable(enumTLO.var_device_communication_latency, new CAttrVarValueTimeValue4((uint)0) );
            GetAttrVarValue(enumTLO.var_device_communication_latency).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_communication_latency).Constant = false;

            AddVariable(enumTLO.var_device_number_of_joins, new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_device_number_of_joins).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_joins).Constant = false;
            AddVariable(enumTLO.var_device_recent_join_date, new CAttrVarValueDate((byte)1, (byte)1, 2000) );
            GetAttrVarValue(enumTLO.var_device_recent_join_date).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_recent_join_date).Constant = false;
            AddVariable(enumTLO.var_device_recent_join_time, new CAttrVarValueTimeValue4((uint)0) );
            GetAttrVarValue(enumTLO.var_device_recent_join_time).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_recent_join_time).Constant = false;

           // Five-byte request and response of command 836, both non-persistent.
           AddVariable(enumTLO.var_write_flush_device_request, heRW_Vol, new CAttrVarValueOctetString(new byte[5], 5) );
            GetAttrVarValue(enumTLO.var_write_flush_device_request).SetNonPersistent();
            AddVariable(enumTLO.var_write_flush_device_response, heRO_Vol, new CAttrVarValueOctetString(new byte[5], 5) );
            GetAttrVarValue(enumTLO.var_write_flush_device_response).SetNonPersistent();
            AddVariable(enumTLO.Var_request843, heRW_Vol, new CAttrVarValueOctetString(new byte[5], 5) );
            AddVariable(enumTLO.Var_response843, heRO_Vol, new CAttrVarValueOctetString(new byte[1], 0) );

            // Six-byte command 842 request. The next lines register the response and make it a
            // refresh relation of the request, looked up through its TloId.
            AddVariable(enumTLO.Var_request842, new CAttrVarValueOctetString(new byte[6], 6) );
            GetAttrVarValue(enumTLO.Var_request842).Constant = false;

            AddVariable(enumTLO.Var_response842, heRW_Vol,  new CAttrVarValueOctetString(new byte[6], 6) );
            

            GetAttrVarValue(enumTLO.Var_request842).AddRefreshRelation(GetTlo(enumTLO.Var_response842).TloId);
            #endregion
            #region variable for handling of fdt - engineering mode
            // Engineering mode is local with unsynchronized storages. Two offline menus become
            // valid only when it equals en_engineering_mode_enabled.
            AddVariable(enumTLO.var_engineering_mode,  heRW_Vol,    new CAttrVarValueEnum1((byte)0), CreateEnumItems( enumTLO.en_engineering_mode_disabled,enumTLO.en_engineering_mode_enabled));
            GetAttrVarValue(enumTLO.var_engineering_mode).SetLocal();
            GetAttrVarValue(enumTLO.var_engineering_mode).UnsynchronizedStorages = true;
            #endregion
            #region variable for handling of fdt - file Generation
            AddVariable(enumTLO.var_fw_addressdata,  new CAttrVarValueAsciiString("", 32));
            AddVariable(enumTLO.var_fw_addressdataupdate,  new CAttrVarValueAsciiString("", 32));
            AddVariable(enumTLO.var_fw_deviceaddressdata,  new CAttrVarValueAsciiString("", 32));
            AddVariable(enumTLO.var_fw_deviceaddressdataupdate,  new CAttrVarValueAsciiString("", 32));

            AddVariable(enumTLO.label_function_reset);
            AddVariable(enumTLO.label_function_self_test);
            AddVariable(enumTLO.label_function_set_dtm_addresses);
            AddVariable(enumTLO.label_function_set_device_addresses);
            AddVariable(enumTLO.label_function_shadow_list);
            AddVariable(enumTLO.label_function_enp);
            AddVariable(enumTLO.label_function_about);

            AddVariable(enumTLO.label_warnings_same_value); 

            AddVariable(enumTLO.label_error_double_entries); 
            AddVariable(enumTLO.label_error_register_range); 
            AddVariable(enumTLO.label_error_incomplete_mapping); 

            AddVariable(enumTLO.label_csv_header);

            AddVariable(enumTLO.label_kpi_headline_time_of_joins); 
            AddVariable(enumTLO.label_kpi_headline_neighbors); 
            AddVariable(enumTLO.label_kpi_headline_rssi); 
            #endregion
            #region local variables needed in FDT but only with literals found in the device model
            // Registers var_device_name again, this time read-only with the untrimmed m_csVersion
            // and a capacity of 0, then flags it constant and temporary.
            AddVariable(enumTLO.var_device_name,            heRO_Vol,  new CAttrVarValueAsciiString( m_csVersion, 0));
            GetAttrVarValue(enumTLO.var_device_name).Constant = true;
            GetAttrVarValue(enumTLO.var_device_name).SetTemporary();
            
            AddVariable(enumTLO.var_device_description,     heRO_Vol,  new CAttrVarValueAsciiString( m_csDescription, 0));
            GetAttrVarValue(enumTLO.var_device_description).Constant = true;
            GetAttrVarValue(enumTLO.var_device_description).SetTemporary();
            
            AddVariable(enumTLO.var_device_status,          heRO_Vol,  new CAttrVarValueAsciiString( "-/-", 16));
            GetAttrVarValue(enumTLO.var_device_status).Constant = true;
            GetAttrVarValue(enumTLO.var_device_status).SetTemporary();
            AddVariable(enumTLO.var_device_status_timestamp,          heRO_Vol,  new CAttrVarValueAsciiString( "-/-", 16));
            GetAttrVarValue(enumTLO.var_device_status_timestamp).Constant = true;
            GetAttrVarValue(enumTLO.var_device_status_timestamp).SetTemporary();

            AddVariable(enumTLO.__DDC__FDTUserLevel,        heRW_Vol, new CAttrVarValueInt4(0) );
            GetAttrVarValue(enumTLO.__DDC__FDTUserLevel).SetTemporary();         
            AddVariable(enumTLO.__DDC__DATASETLOCKSTATE,    heRW_Vol, new CAttrVarValueInt4(0) );
            GetAttrVarValue(enumTLO.__DDC__DATASETLOCKSTATE).SetTemporary();
            // Refresh cycle default of 10, flagged local.
            AddVariable(enumTLO.__DDC__DYNAMIC_REFRESHTIME, heRW_Vol, new CAttrVarValueInt4((int)10) ); // cycle in s
            GetAttrVarValue(enumTLO.__DDC__DYNAMIC_REFRESHTIME).SetLocal();

            AddVariable(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT,  heRW_Vol, new CAttrVarValueInt4(0) );
            GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT).SetTemporary();
            AddVariable(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED,   heRW_Vol, new CAttrVarValueInt4((int)10) );
            GetAttrVarValue(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED).SetTemporary();

            AddVariable(enumTLO.__DDC__DR_DEAD_RETRIES, heRW_Vol,   new CAttrVarValueUInt4((uint)1));
            GetAttrVarValue(enumTLO.__DDC__DR_DEAD_RETRIES).SetLocal();

            #endregion




            #region Variables for the Gateway part

            // Addressing mode defaults to the short-address member. Like the protocol id and
            // TCP/UDP settings below, it is local with unsynchronized storages.
            AddVariable(enumTLO.var_addressing_mode,      heRW_Vol,  new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_addressing_mode_short_address)), CreateEnumItems(enumTLO.en_addressing_mode_short_address,
                                                                                                                                                                                              enumTLO.en_addressing_mode_long_address));
            GetAttrVarValue(enumTLO.var_addressing_mode).SetLocal();
            GetAttrVarValue(enumTLO.var_addressing_mode).UnsynchronizedStorages = true;
                        


            AddVariable(enumTLO.var_active_protocol_id,   heRW_Vol,  new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_active_protocol_id_hart_udp_classic)), CreateEnumItems(enumTLO.en_active_protocol_id_hart_basic,
                                                                                                                                                                                             enumTLO.en_active_protocol_id_hart_udp_classic));
            GetAttrVarValue(enumTLO.var_active_protocol_id).SetLocal();
            GetAttrVarValue(enumTLO.var_active_protocol_id).UnsynchronizedStorages = true;
                        

            // Bus address starts at 1. It is not constant and keeps unsynchronized storages, and
            // it appears in menu_parameter_wireless_communication_setup.
            AddVariable(enumTLO.__DDC__BUS_ADDRESS,    heRW_Vol,    new CAttrVarValueUInt1((byte)1));
            GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS).UnsynchronizedStorages = true;
            GetAttrVarValue(enumTLO.__DDC__BUS_ADDRESS).Constant = false;


            // Connection address string of up to 40 characters.
            AddVariable(enumTLO.var_tcpudp_address,  heRW_Vol,  new CAttrVarValueAsciiString( "192.168.1.1", 40));
            GetAttrVarValue(enumTLO.var_tcpudp_address).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_address).UnsynchronizedStorages = true;
            
            AddVariable(enumTLO.var_tcpudp_port,  heRW_Vol,  new CAttrVarValueUInt2( (ushort)5094));
            GetAttrVarValue(enumTLO.var_tcpudp_port).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_port).UnsynchronizedStorages = true;
            
            AddVariable(enumTLO.var_tcpudp_mode,  heRW_Vol,  new CAttrVarValueEnum1((byte)0), CreateEnumItems(enumTLO.en_tcpudp_mode_udp, 
                                                                                                                                                      enumTLO.en_tcpudp_mode_tcp));
            GetAttrVarValue(enumTLO.var_tcpudp_mode).SetLocal();
            GetAttrVarValue(enumTLO.var_tcpudp_mode).UnsynchronizedStorages = true;
            
            // Menus list TLO ids in display order. Entries may be variables, methods or other
            // menus, which is how menu_parameter_wireless_communication below nests this setup
            // menu.
            AddMenu(enumTLO.menu_parameter_wireless_communication_setup,    enumTLO.__DDC__BUS_ADDRESS,
                                                                            enumTLO.__DDC__TAG);

            AddMenu( enumTLO.root_menu_ident, enumTLO.var_long_tag, 
                                              enumTLO.var_short_tag, 
                                              enumTLO.var_descriptor, 
                                              enumTLO.var_date_code, 
                                              enumTLO.var_message, 
                                              enumTLO.var_serial_number, 
                                              enumTLO.var_ext_order_code, 
                                              enumTLO.var_order_code, 
                                              enumTLO.var_country_code);
            AddMenu( enumTLO.menu_field_control_network, enumTLO.var_network_tag, 
                                                         enumTLO.var_network_id, 
                                                         enumTLO.var_current_date, 
                                                         enumTLO.var_current_time_of_day, 
                                                         enumTLO.var_utc_date, 
                                                         enumTLO.var_utc_time, 
                                                         enumTLO.var_network_access_mode, 
                                                         enumTLO.var_radio_power,
                                                         enumTLO.var_bandwidth_profile_stored);
            // Online variant of the network menu. It adds var_bandwidth_profile_active ahead of
            // the stored profile.
            AddMenu( enumTLO.menu_field_control_network_online, enumTLO.var_network_tag, 
                                                                enumTLO.var_network_id, 
                                                                enumTLO.var_current_date, 
                                                                enumTLO.var_current_time_of_day, 
                                                                enumTLO.var_utc_date, 
                                                                enumTLO.var_utc_time, 
                                                                enumTLO.var_network_access_mode, 
                                                                enumTLO.var_radio_power,
                                                                enumTLO.var_bandwidth_profile_active,
                                                                enumTLO.var_bandwidth_profile_stored);

            AddMenu(enumTLO.menu_parameter_wireless_communication, enumTLO.menu_parameter_wireless_communication_setup);

            AddMenu(enumTLO.menu_field_control_ipsettings, enumTLO.var_hart_rs485_termination_setting,
                                                           enumTLO.var_hart_rs485_termination,
                                                           enumTLO.var_rs485_termination_dip);


            AddMenu( enumTLO.menu_field_control_ether, enumTLO.var_ether_ip_address_mode, 
                                                       enumTLO.var_ether_ip_address, 
                                                       enumTLO.var_ether_netmask, 
                                                       enumTLO.var_ether_gateway_address, 
                                                       enumTLO.var_ether_dns1, 
                                                       enumTLO.var_ether_dns2);

            // Online Ethernet menu adds the MAC address and the write method to the offline field
            // list.
            AddMenu( enumTLO.menu_field_control_ether_online, enumTLO.var_ether_ip_address_mode, 
                                                              enumTLO.var_ether_ip_address, 
                                                              enumTLO.var_ether_netmask, 
                                                              enumTLO.var_ether_gateway_address, 
                                                              enumTLO.var_ether_dns1, 
                                                              enumTLO.var_ether_dns2, 
                                                              enumTLO.var_mac_address, 
                                                              enumTLO.method_write_ethernet_variables);

            AddMenu( enumTLO.menu_parameter_wired_interfaces, enumTLO.menu_parameter_wired_interfaces_serial, 
                                                              enumTLO.menu_parameter_wired_interfaces_ethernet);

            AddMenu( enumTLO.menu_parameter_wired_interfaces_online, enumTLO.menu_parameter_wired_interfaces_serial, 
                                                                     enumTLO.menu_parameter_wired_interfaces_ethernet_online);

            AddMenu(enumTLO.menu_parameter_wired_protocols_hart, enumTLO.menu_field_control_headline_hart_serial,
                                                                         enumTLO.var_hart_polling_address_setting,
                                                                         enumTLO.var_hart_polling_address, 
                                                                         enumTLO.var_hart_polling_address_dip, 
                                                                         enumTLO.var_hart_baudrate_setting,
                                                                         enumTLO.var_hart_baudrate, 
                                                                         enumTLO.var_hart_baudrate_dip,
                                                                         enumTLO.menu_field_control_headline_hart_ethernet,
                                                                         enumTLO.var_hart_udp_port);
            
            // Attribute index 2 of this menu is taken as its item list. The cast uses as, so a
            // different attribute type yields null, and the next call would throw
            // NullReferenceException.
            CAttrMenuItems pCAttrMenuItemsHart2 = GetTlo(enumTLO.menu_parameter_wired_protocols_hart).GetAttr(2) as CAttrMenuItems;
            // The polling address is made read-only only inside the wired HART protocol menu.
            // menu_field_control_hart below lists the same variable without that override.
            pCAttrMenuItemsHart2.SetMenuItemHandling(GetTLOId(enumTLO.var_hart_polling_address.ToString()),Types.eMenuItemQualifier.enReadOnly);
            AddMenu(enumTLO.menu_field_control_hart, enumTLO.var_hart_polling_address_setting,
                                                     enumTLO.var_hart_polling_address, 
                                                     enumTLO.var_hart_polling_address_dip, 
                                                     enumTLO.var_hart_baudrate_setting,
                                                     enumTLO.var_hart_baudrate, 
                                                     enumTLO.var_hart_baudrate_dip,
                                                     enumTLO.var_hart_udp_port);

            AddMenu(enumTLO.menu_parameter_wired_protocols_ams, enumTLO.menu_field_control_headline_hart_ethernet,
                                                                enumTLO.var_ams_tcp_port);

            AddMenu(enumTLO.menu_field_control_ams, enumTLO.var_ams_tcp_port);

            AddMenu( enumTLO.menu_parameter_wired_protocols, enumTLO.menu_parameter_wired_protocols_hart, 
                                                             enumTLO.menu_parameter_wired_protocols_ams);

            AddMenu( enumTLO.menu_parameter_wired_protocols_print, enumTLO.menu_parameter_wired_protocols_hart_print, 
                                                                   enumTLO.menu_parameter_wired_protocols_ams_print);

            AddMenu( enumTLO.menu_parameter_wired_communication, enumTLO.menu_parameter_wired_interfaces, 
                                                                 enumTLO.menu_parameter_wired_protocols);

            AddMenu( enumTLO.menu_parameter_wired_communication_print, enumTLO.menu_parameter_wired_interfaces, 
                                                                       enumTLO.menu_parameter_wired_protocols_print);
            


            AddMenu(enumTLO.menu_field_control_customTopologie_offline, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_offline)));
            // Menu validity that holds when var_engineering_mode equals the enabled enum item,
            // fetched with GetVar. The same condition is rebuilt as a new object for the online
            // shadow-list menu further down.
            CAttrMenuValidity createMenu = new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode),
                                                                                 enumValueComparison.enEqual,
                                                                                  GetVar(enumTLO.en_engineering_mode_enabled));
            AddMenu(enumTLO.menu_shadowliste_GenerateDeviceEntries_offline, createMenu, enumTLO.menu_field_control_customTopologie_offline);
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
            createMenu = new CAttrMenuValidity(GetVar(enumTLO.var_engineering_mode),
                                                                     enumValueComparison.enEqual,
                                                                     GetVar(enumTLO.en_engineering_mode_enabled));
            AddMenu(enumTLO.menu_shadowliste_GenerateDeviceEntries, createMenu, enumTLO.menu_field_control_shadowlist_offline);

            // The offline engineering menu starts with var_engineering_mode itself, then the
            // shadow list and topology menus.
            AddMenu(enumTLO.menu_parameter_engineering_offline, enumTLO.var_engineering_mode, enumTLO.root_menu_shadowlist_offline,
                                                                         enumTLO.menu_parameter_engineering_Topology_offline);

            // The offline parameter tree combines identification, wireless, wired and engineering
            // menus. Its print variant swaps in the print form of wired communication and drops
            // engineering.
            AddMenu(enumTLO.menu_parameter_offline,  enumTLO.menu_parameter_identification, 
                                                     enumTLO.menu_parameter_wireless_communication,    
                                                     enumTLO.menu_parameter_wired_communication,
                                                     enumTLO.menu_parameter_engineering_offline);

            AddMenu(enumTLO.menu_parameter_print_offline, enumTLO.menu_parameter_identification, 
                                                          enumTLO.menu_parameter_wireless_communication,    
                                                          enumTLO.menu_parameter_wired_communication_print);

            AddMenu( enumTLO.menu_device_card, enumTLO.var_long_tag, 
                                               enumTLO.var_short_tag, 
                                               enumTLO.var_descriptor, 
                                               enumTLO.var_date_code, 
                                               enumTLO.var_message, 
                                               enumTLO.var_serial_number, 
                                               enumTLO.var_ext_order_code, 
                                               enumTLO.var_order_code, 
                                               enumTLO.var_country_code);

            AddMethod(enumTLO.method_delete_sub_device);

            AddMethod(enumTLO.method_refresh_scan_list);
            AddMethod(enumTLO.method_read_instrument_list_upload);
            AddMethod(enumTLO.method_read_topology_upload);

            AddVariable(enumTLO.var_sub_device_read_device_data,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_sub_device_read_device_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_device_data).Constant = false;  
            AddVariable(enumTLO.var_sub_device_status_data,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_sub_device_status_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_status_data).Constant = false;     
            AddVariable(enumTLO.var_sub_device_status,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_sub_device_status).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_status).Constant = false;
            AddVariable(enumTLO.var_sub_device_read_live_data,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_sub_device_read_live_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_live_data).Constant = false;  
            AddVariable(enumTLO.var_sub_device_read_scan_data,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_read_scan_data).Constant = false;  


            AddVariable(enumTLO.var_read_device_variables,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_read_device_variables).SetTemporary();
            GetAttrVarValue(enumTLO.var_read_device_variables).Constant = false;  

            AddVariable(enumTLO.var_topology_image,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_topology_image).SingleStorage = true;
            GetAttrVarValue(enumTLO.var_topology_image).SetLocal();
            AddVariable(enumTLO.const_device_id_null, heRO_Vol,  new CAttrVarValueOctetString(new byte[37],37) );
            GetAttrVarValue(enumTLO.const_device_id_null).Constant = true;
            #endregion




            #region Literals Hardware


            AddVariable(enumTLO.var_topology_image_units_code,  heRO_Vol,  new CAttrVarValueUInt1((byte)0) );
            AddVariable(enumTLO.var_topology_image_origin_horicontal,  heRW_Vol, new CAttrVarUnit("m"), new CAttrVarValueReal4((float)0) );
            AddVariable(enumTLO.var_topology_image_origin_vertical,  heRW_Vol, new CAttrVarUnit("m"), new CAttrVarValueReal4((float)0) );
            AddVariable(enumTLO.var_topology_image_origin_z,  heRW_Vol, new CAttrVarUnit("m"), new CAttrVarValueReal4((float)0) );
            // Resolution in metres per pixel, default 1. It is bounded by the two topology
            // constants, 0.0001 and 100000.
            AddVariable(enumTLO.var_topology_image_resolution,  heRW_Vol,  new CAttrVarUnit("m/pixel"),  new CAttrVarValueReal4((float)1), new enumTLO[2]{enumTLO.const_topology_image_resolution_low, enumTLO.const_topology_image_resolution_high} );

            AddVariable(enumTLO.var_topology_path_types_shown, heRW_Vol,  new CAttrVarValueEnum1((byte)GetValue(enumTLO.en_topology_path_types_shown_all)),                                                                                                       
                                                                           CreateEnumItems( enumTLO.en_topology_path_types_shown_all,
                                                                                            enumTLO.en_topology_path_types_shown_none));
            GetAttrVarValue(enumTLO.var_topology_path_types_shown).SetLocal();

            AddMenu(enumTLO.menu_field_control_customTopologie, enumTLO.var_topology_image_origin_horicontal,
                                                                       enumTLO.var_topology_image_origin_vertical, 
                                                                       enumTLO.var_topology_image_resolution,
                                                                       enumTLO.var_topology_path_types_shown);

            // Read-only copy of the topology image settings for diagnosis.
            AddMenuRO(enumTLO.menu_topology_image_diagnosis, enumTLO.var_topology_image_origin_horicontal,
                                                                enumTLO.var_topology_image_origin_vertical, 
                                                                enumTLO.var_topology_image_resolution,
                                                                enumTLO.var_topology_path_types_shown);
            
            // Same index-2 item list lookup as for the HART menu. The path-type selector is given
            // the background qualifier in the diagnosis menu only.
            CAttrMenuItems pCAttrMenuItemsDiagnos  = GetTlo(enumTLO.menu_topology_image_diagnosis).GetAttr(2) as CAttrMenuItems;
            pCAttrMenuItemsDiagnos.SetMenuItemHandling(GetTLOId(enumTLO.var_topology_path_types_shown.ToString()),Types.eMenuItemQualifier.enBackground );


            AddVariable(enumTLO.label_topology_image_too_large);
            AddVariable(enumTLO.label_topology_zoom_control);
            #endregion
            #region commands

            AddMethod(enumTLO.method_write_shadow_list);
            AddMethod(enumTLO.method_write_shadow_list_download);
            AddMethod(enumTLO.method_write_coordinate_download);
            AddMethod(enumTLO.method_read_burst_list);
            AddMethod(enumTLO.method_write_burst_list);
            AddMethod(enumTLO.method_read_device_variables);
            #endregion
            #region FDT 

            AddMenu(enumTLO.menu_field_control_channelblacklist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_channelblacklist)));
            // The channel blacklist menu reuses the network fields, join keys and join method. It
            // places the blacklist field control last.
            AddMenu(enumTLO.menu_channelblacklist, enumTLO.var_network_tag, 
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
                                                   enumTLO.menu_field_control_channelblacklist);

            AddMenu(enumTLO.menu_field_control_custominstrumentlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_custominstrumentlist)));
            AddMenu(enumTLO.menu_custominstrumentlist, enumTLO.menu_field_control_custominstrumentlist );
            
            AddMenu(enumTLO.menu_field_control_custommeasurentlist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_custommeasurentlist)));
            AddMenu(enumTLO.menu_custommeasurenlist,  enumTLO.menu_field_control_custommeasurentlist );
            // Print form of the measurement list, showing the four capability fields from command
            // 74 instead of the field control.
            AddMenu(enumTLO.menu_custommeasurenlist_print,  enumTLO.var_max_io_cards, 
                                                            enumTLO.var_max_channels_per_io_card, 
                                                            enumTLO.var_max_channels_per_channel, 
                                                            enumTLO.var_number_devices_detected);
            
            AddMenu(enumTLO.menu_field_control_customburstlist, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customburstlist)));
            AddMenu(enumTLO.menu_custumburstlist,     enumTLO.menu_field_control_customburstlist);

            AddMenu(enumTLO.menu_field_control_customTopologie_refresh, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_refresh)));
            AddMenu(enumTLO.menu_field_control_customTopologie_online, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_customTopologie_online)));
            AddMenu(enumTLO.menu_shadowliste_GenerateDeviceEntries_online, enumTLO.menu_field_control_customTopologie_online);

            AddMenu(enumTLO.menu_parameter, enumTLO.menu_parameter_wireless_communication_setup_online,
                                            enumTLO.menu_parameter_wireless_communication_instrumentlist);

            AddMenu(enumTLO.menu_parameter_print, enumTLO.menu_parameter_wireless_communication_setup_online_print,
                                                  enumTLO.menu_parameter_wireless_communication_instrumentlist_print);

            AddMenu(enumTLO.menu_parameter_wired_communication_online, enumTLO.menu_parameter_wired_protocols_hart,
                                                                       enumTLO.menu_parameter_wired_protocols_ams);

            AddMenu(enumTLO.menu_parameter_wired_communication_online_modified, enumTLO.menu_parameter_wired_interfaces_online,
                                                                                enumTLO.menu_parameter_wired_protocols_online);
            AddMenu(enumTLO.menu_field_control_shadowlist, new CAttrMenuStyle( CConsts.GetEnumDescription(enumTLO.menu_style_control_shadowlist)));
            AddMenu(enumTLO.menu_shadowlist_view,     enumTLO.menu_field_control_shadowlist);

            AddMenu(enumTLO.menu_parameter_engineering_online, enumTLO.root_menu_shadowlist,
                                                               enumTLO.menu_parameter_engineering_Topology_online);

            AddMenu(enumTLO.menu_parameter_engineering_online_modified, enumTLO.menu_parameter_identification_online,
                                                                        enumTLO.menu_parameter_wireless_communication_online,
                                                                        enumTLO.menu_parameter_wired_communication_online,
                                                                        enumTLO.menu_parameter_engineering_online);

            AddMenu(enumTLO.menu_parameter_engineering_online_modified_print, enumTLO.menu_parameter_identification_online,
                                                                              enumTLO.menu_parameter_wireless_communication_online_print,
                                                                              enumTLO.menu_parameter_wired_communication_print);

            AddMethod(enumTLO.method_read_device_statistics);
            AddMenuRO(enumTLO.menu_diag_identification,                                   enumTLO.var_long_tag, 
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
                                                                                          enumTLO.var_assembly_number);

            // Sixteen-character read-only strings shown together in menu_gateway_Overview.
            AddVariable(enumTLO.var_uptime,               Types.eHandling.enReadOnlyVolatile,   new CAttrVarValueAsciiString("",16));
            AddVariable(enumTLO.var_num_live_motes,       Types.eHandling.enReadOnlyVolatile,   new CAttrVarValueAsciiString("",16));
            AddVariable(enumTLO.var_num_unreachable_motes,Types.eHandling.enReadOnlyVolatile,   new CAttrVarValueAsciiString("",16));
            AddVariable(enumTLO.var_num_allarms,          Types.eHandling.enReadOnlyVolatile,   new CAttrVarValueAsciiString("",16));
            AddVariable(enumTLO.var_network_statistic,    Types.eHandling.enReadOnlyVolatile,   new CAttrVarValueAsciiString("",16));
            AddMenu(enumTLO.menu_gateway_Overview,        enumTLO.var_uptime, 
                                                          enumTLO.var_num_live_motes,
                                                          enumTLO.var_num_unreachable_motes,
                                                          enumTLO.var_num_allarms,
                                                          enumTLO.var_network_statistic);

            AddMenu(enumTLO.menu_field_control_customKPIs, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_customKPIs)));
            AddMenu(enumTLO.menu_custumKpiList,           enumTLO.menu_field_control_customKPIs);
            // Overview groups the capability fields and the lifetime statistics, each under its
            // headline menu.
            AddMenu(enumTLO.menu_overvirew_status,        enumTLO.menu_field_control_headline_overvirew_system_capabilities ,
                                                          enumTLO.var_max_io_cards,
                                                          enumTLO.var_max_channels_per_io_card,
                                                          enumTLO.var_max_channels_per_channel,
                                                          enumTLO.var_number_devices_detected,
                                                          enumTLO.menu_field_control_headline_overvirew_lifetime_network_statistics,
                                                          enumTLO.Var_reliability,
                                                          enumTLO.Var_stability,
                                                          enumTLO.Var_latency,
                                                          enumTLO.Var_lost_upstream_packets);
            AddMenu(enumTLO.menu_Overview_single,         enumTLO.menu_field_control_customTopologie_refresh);

            AddMenu(enumTLO.menu_diag_wired_communication_overview, enumTLO.menu_parameter_wireless_communication_overview,
                                                                        enumTLO.menu_parameter_wireless_communication_kpilist,
                                                                        enumTLO.menu_parameter_wireless_communication_burstlist,
                                                                        enumTLO.menu_parameter_wireless_communication_topologie_refresh);

            AddMenu(enumTLO.menu_diag_wireless_communication, enumTLO.var_messages_received_through_host,
                                                              enumTLO.var_messages_returned_to_host,
                                                              enumTLO.var_number_of_requests_forwarded_to_io_system,
                                                              enumTLO.var_number_of_responses_returned_from_io_system);

            // Read-only HART diagnosis menu showing the six device-specific status bytes from
            // command 48.
            AddMenuRO(enumTLO.menu_diag_wired_communication_hart, enumTLO.var_device_specific_status_0, 
                                                                enumTLO.var_device_specific_status_1, 
                                                                enumTLO.var_device_specific_status_2, 
                                                                enumTLO.var_device_specific_status_3, 
                                                                enumTLO.var_device_specific_status_4, 
                                                                enumTLO.var_device_specific_status_5);

            AddMenu(enumTLO.menu_diag_wired_communication, enumTLO.menu_diag_wired_communication_overview, 
                                                           enumTLO.menu_diag_wired_communication_hart);

            AddMenu(enumTLO.menu_diag_all, enumTLO.menu_diag_identification, 
                                           enumTLO.menu_diag_wireless_communication, 
                                           enumTLO.menu_diag_wired_communication);
            // Reset action byte sent and echoed by command 141. The reset methods follow and are
            // grouped in menu_device_functions_reset.
            AddVariable(enumTLO.var_reset_action, new CAttrVarValueUInt1( (byte)0));
            AddMethod(enumTLO.method_reset);
            AddMethod(enumTLO.method_reset_instrumentlist);
            AddMethod(enumTLO.method_reform_network);
            AddMethod(enumTLO.method_reset_diagnostic_bits);
            AddMenu(enumTLO.menu_device_functions_reset, enumTLO.method_reset, 
                                                           enumTLO.method_reset_instrumentlist, 
                                                           enumTLO.method_reform_network, 
                                                           enumTLO.method_reset_diagnostic_bits);
            AddMethod(enumTLO.method_perform_self_test);
            AddMenu(enumTLO.menu_device_functions_gateway_self_test, enumTLO.method_perform_self_test);


            // Address data strings for the DTM and device address download controls. Both are
            // temporary and non-constant.
            AddVariable(enumTLO.var_sub_dtm_read_address_data,   new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_dtm_read_address_data).Constant = false;  
            AddVariable(enumTLO.var_sub_dtm_write_address_data,   new CAttrVarValueAsciiString("",0)); // not stored in project file
            GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_dtm_write_address_data).Constant = false;  
            AddVariable(enumTLO.button_dtmaddress_download);
            AddVariable(enumTLO.label_dtmaddress_dtmname);
            AddVariable(enumTLO.label_dtmaddress_longtag);
            AddMenu(enumTLO.menu_field_control_dtmaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_dtmaddress)));
            AddMenu(enumTLO.menu_download_dtmaddress,      enumTLO.menu_field_control_dtmaddress);

            AddVariable(enumTLO.var_sub_device_write_address_data,   new CAttrVarValueAsciiString("",0)); // not stored in project file
            GetAttrVarValue(enumTLO.var_sub_device_write_address_data).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_write_address_data).Constant = false;  
            AddVariable(enumTLO.button_deviceaddress_download);
            AddVariable(enumTLO.label_deviceaddress_devicename);
            AddVariable(enumTLO.label_deviceaddress_longtag);
            AddVariable(enumTLO.label_deviceaddress_manufacturer);
            AddMenu(enumTLO.menu_field_control_deviceaddress, new CAttrMenuStyle(CConsts.GetEnumDescription(enumTLO.menu_style_control_deviceaddress)));
            AddMenu(enumTLO.menu_download_deviceaddress,      enumTLO.menu_field_control_deviceaddress);
            #endregion




            // Flat test menu mixing identification, network, HART, Ethernet and topology fields
            // with download methods.
            AddMenu(enumTLO.menu_test, enumTLO.var_long_tag,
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
                                        enumTLO.var_hart_rs485_termination,
                                        enumTLO.var_hart_dipswitch_setting,                          
                                        enumTLO.var_ams_tcp_port,
                                        enumTLO.method_write_ethernet_variables_quiet,
                                        enumTLO.var_hart_active_setting,               
                                        enumTLO.var_hart_baudrate,   
                                        enumTLO.var_hart_udp_port,
                                        enumTLO.var_topology_image_resolution,
                                        enumTLO.var_topology_image_origin_horicontal,
                                        enumTLO.var_topology_image_origin_vertical,
                                        enumTLO.method_write_shadow_list_download,
                                        enumTLO.method_write_coordinate_download);


            // Flat menu of identification, network, HART, Ethernet, capability and topology fields
            // followed by two upload methods.
            AddMenu(enumTLO.menu_build_info_msg,  enumTLO.var_long_tag,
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
                                                  enumTLO.var_rs485_termination_dip,                  
                                                  enumTLO.var_hart_dipswitch_setting,  
                                                  enumTLO.var_hart_rs485_termination,  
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
                                                  enumTLO.var_max_io_cards,            
                                                  enumTLO.var_max_channels_per_io_card,
                                                  enumTLO.var_max_channels_per_channel,
                                                  enumTLO.var_number_devices_detected, 
                                                  enumTLO.var_topology_image_resolution,
                                                  enumTLO.var_topology_image_origin_horicontal,
                                                  enumTLO.var_topology_image_origin_vertical,
                                                  enumTLO.method_read_instrument_list_upload,
                                                  enumTLO.method_read_topology_upload);

            // Column and message labels registered by id only.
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
            AddVariable(enumTLO.label_no_communication_tooltip);
            AddVariable(enumTLO.label_button_delete);
            AddVariable(enumTLO.label_checkbox_treemode);



            #region Variables  "var_Observer_Status_*"
            // This entry takes the plain enReadWrite handling rather than a volatile one. It uses
            // an instrument-list value with items from ready to datareceive.
            AddVariable(enumTLO.var_Observer_Status_IL,          Types.eHandling.enReadWrite,   new CAttrVarValueInstrumentList(), CreateEnumItems(enumTLO.en_Observer_Status_IL_ready,enumTLO.en_Observer_Status_IL_datareceive));
            GetAttrVarValue(enumTLO.var_Observer_Status_IL).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_IL).Constant = false;
            // Observer values for the operating modes, measurement, burst, topology and KPI lists.
            // Each is temporary and non-constant.
            AddVariable(enumTLO.var_operating_modes_control   , new CAttrVarValueDeviceStatus());
            GetAttrVarValue(enumTLO.var_operating_modes_control).SetTemporary();
            GetAttrVarValue(enumTLO.var_operating_modes_control).Constant = false;
            AddVariable(enumTLO.var_operating_modes_status,       new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_operating_modes_status).SetTemporary();
            GetAttrVarValue(enumTLO.var_operating_modes_status).Constant = false;   


            AddVariable(enumTLO.var_Observer_Status_Measurement,  new CAttrVarValueMeasurementList());
            GetAttrVarValue(enumTLO.var_Observer_Status_Measurement).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_Measurement).Constant = false;
            AddVariable(enumTLO.var_Observer_Status_BurstList,    new CAttrVarValueBurstList());
            GetAttrVarValue(enumTLO.var_Observer_Status_BurstList).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_BurstList).Constant = false;

            AddVariable(enumTLO.var_Observer_Status_Topology,     new CAttrVarValueTopologie());
            GetAttrVarValue(enumTLO.var_Observer_Status_Topology).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_Topology).Constant = false;
            AddVariable(enumTLO.var_Observer_Status_KpiList,      new CAttrVarValueKpiList());
            GetAttrVarValue(enumTLO.var_Observer_Status_KpiList).SetTemporary();
            GetAttrVarValue(enumTLO.var_Observer_Status_KpiList).Constant = false;

            AddVariable(enumTLO.var_device_iocard, new CAttrVarValueUInt1((byte)0));
            GetAttrVarValue(enumTLO.var_device_iocard).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_iocard).Constant = false;
            AddVariable(enumTLO.var_device_longaddress_hex, new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_longaddress_hex).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_longaddress_hex).Constant = false;
            AddVariable(enumTLO.var_device_status_cmd144, new CAttrVarValueUInt1((byte)0));
            GetAttrVarValue(enumTLO.var_device_status_cmd144).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_status_cmd144).Constant = false;

            // Device index sent by the first command 144 registration and echoed first in its
            // response.
            pVar = base.AddVariable( enumTLO.var_device_index,                   new CAttrVarValueUInt2((ushort)0));
            GetAttrVarValue(enumTLO.var_device_index).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_index).Constant = false;
            // Array-form index and raw response for the second command 144 registration. Both are
            // non-persistent.
            AddVariable(enumTLO.var_device_index_cmd_144_array,  heRW_Vol,  new CAttrVarValueUInt2( (ushort)0));
            GetAttrVarValue(enumTLO.var_device_index_cmd_144_array).SetNonPersistent();
            AddVariable(enumTLO.var_device_variables_cmd_144_array,  heRO_Vol,  new CAttrVarValueOctetString(new byte[1],0) );
            GetAttrVarValue(enumTLO.var_device_variables_cmd_144_array).SetNonPersistent();


            // Sub-device index used by commands 142, 143, 145 and 148, each of which echoes it
            // first in the response.
            pVar = base.AddVariable( enumTLO.var_sub_device_index,                   new CAttrVarValueUInt2((ushort)0));
            GetAttrVarValue(enumTLO.var_sub_device_index).SetTemporary();
            GetAttrVarValue(enumTLO.var_sub_device_index).Constant = false;
            AddVariable(enumTLO.var_read_sub_device_identity_status_request, new CAttrVarValueUInt2( (ushort)0) );
            GetAttrVarValue(enumTLO.var_read_sub_device_identity_status_request).SetNonPersistent();
            // Identity-status response that starts with one byte and allows 48.
            AddVariable(enumTLO.var_read_sub_device_identity_status_response, heRO_Vol, new CAttrVarValueOctetString(new byte[1],48) );
            GetAttrVarValue(enumTLO.var_read_sub_device_identity_status_response).SetNonPersistent();


            // Analogue value and the four dynamic variables of command 144, as four-byte reals.
            pVar = base.AddVariable( enumTLO.var_device_analoguevalue,                   new CAttrVarValueReal4((float)0.0));
            GetAttrVarValue(enumTLO.var_device_analoguevalue).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_analoguevalue).Constant = false;
            pVar = base.AddVariable( enumTLO.var_device_pv,                              new CAttrVarValueReal4((float)0.0));
            GetAttrVarValue(enumTLO.var_device_pv).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_pv).Constant = false;
            pVar = base.AddVariable( enumTLO.var_device_sv,                              new CAttrVarValueReal4((float)0.0));
            GetAttrVarValue(enumTLO.var_device_sv).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_sv).Constant = false;
            pVar = base.AddVariable( enumTLO.var_device_tv,                              new CAttrVarValueReal4((float)0.0));
            GetAttrVarValue(enumTLO.var_device_tv).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_tv).Constant = false;
            pVar = base.AddVariable( enumTLO.var_device_qv,                              new CAttrVarValueReal4((float)0.0));
            GetAttrVarValue(enumTLO.var_device_qv).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_qv).Constant = false;

            // A fresh temporary value is created for each unit variable. The single pTVAEnum from
            // the start of the method supplies the item range to all four.
            pTVAValue = new CAttrVarValueEnum1((byte)0); // set temporary  
            pTVAValue.SetTemporary();
            
            pVar = base.AddVariable( enumTLO.var_device_pv_unit,     heRW_Vol, pTVAValue, pTVAEnum);
            pTVAValue = new CAttrVarValueEnum1((byte)0); // set temporary  
            pTVAValue.SetTemporary();
            pVar = base.AddVariable( enumTLO.var_device_sv_unit,     heRW_Vol, pTVAValue, pTVAEnum);
            pTVAValue = new CAttrVarValueEnum1((byte)0); // set temporary  
            pTVAValue.SetTemporary();
            pVar = base.AddVariable( enumTLO.var_device_tv_unit,     heRW_Vol, pTVAValue, pTVAEnum);
            pTVAValue = new CAttrVarValueEnum1((byte)0); // set temporary  
            pTVAValue.SetTemporary();
            pVar = base.AddVariable( enumTLO.var_device_qv_unit,     heRW_Vol, pTVAValue, pTVAEnum);
            

 
            // Text form of the analogue value with a fixed mA unit. It is temporary, non-constant
            // and local.
            AddVariable(enumTLO.var_device_analoguevalue_ascii, heRO_Vol, new CAttrVarUnit("mA"), new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_analoguevalue_ascii).SetLocal();

            // The text form takes its unit from the var_device_pv_unit variable, so the unit
            // variable must exist before this call. The same holds for sv, tv and qv.
            AddVariable(enumTLO.var_device_pv_ascii, heRO_Vol, new CAttrVarUnit(GetVar(enumTLO.var_device_pv_unit)), new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_pv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_pv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_pv_ascii).SetLocal();
            AddVariable(enumTLO.var_device_sv_ascii, heRO_Vol, new CAttrVarUnit(GetVar(enumTLO.var_device_sv_unit)), new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_sv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_sv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_sv_ascii).SetLocal();
            AddVariable(enumTLO.var_device_tv_ascii, heRO_Vol, new CAttrVarUnit(GetVar(enumTLO.var_device_tv_unit)), new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_tv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_tv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_tv_ascii).SetLocal();
            AddVariable(enumTLO.var_device_qv_ascii, heRO_Vol, new CAttrVarUnit(GetVar(enumTLO.var_device_qv_unit)), new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_qv_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_qv_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_qv_ascii).SetLocal();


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
            // Text forms of the neighbour count, latency, join count and join date. Each is
            // temporary, non-constant and local.
            pVar = base.AddVariable( enumTLO.var_device_number_of_neighbours_ascii,                   heRO_Vol, new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_number_of_neighbours_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_neighbours_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_number_of_neighbours_ascii).SetLocal();
            pVar = base.AddVariable( enumTLO.var_device_communication_latency_ascii,                   heRO_Vol, new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_communication_latency_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_communication_latency_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_communication_latency_ascii).SetLocal();
            pVar = base.AddVariable( enumTLO.var_device_number_of_joins_ascii,                   heRO_Vol, new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_number_of_joins_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_number_of_joins_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_number_of_joins_ascii).SetLocal();
            pVar = base.AddVariable( enumTLO.var_device_recent_join_date_ascii,                   heRO_Vol, new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_device_recent_join_date_ascii).SetTemporary();
            GetAttrVarValue(enumTLO.var_device_recent_join_date_ascii).Constant = false;
            GetAttrVarValue(enumTLO.var_device_recent_join_date_ascii).SetLocal();
            #endregion


            AddMethod(enumTLO.method_write_coordinate);
            pVar = base.AddVariable( enumTLO.var_coordinate,  new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_coordinate).SetTemporary();
            GetAttrVarValue(enumTLO.var_coordinate).Constant = false;
            GetAttrVarValue(enumTLO.var_coordinate).SetLocal();






            AddVariable(enumTLO.label_device_status);
            // Integer trigger with single storage, next to the temporary item-list strings it
            // relates to.
            AddVariable(enumTLO.var_trigger_dtm_item_list_read,  new CAttrVarValueInt4(0));
            GetAttrVarValue(enumTLO.var_trigger_dtm_item_list_read).SetTemporary();
            GetAttrVarValue(enumTLO.var_trigger_dtm_item_list_read).SingleStorage = true;
            AddVariable(enumTLO.var_dtm_item_list,  new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_dtm_item_list).SetTemporary(); // not stored in project file
            AddVariable(enumTLO.var_shadow_item_list,  new CAttrVarValueAsciiString("",0));
            GetAttrVarValue(enumTLO.var_shadow_item_list).SetTemporary(); // not stored in project file
            AddVariable(enumTLO.var_instrument_item_list,  new CAttrVarValueAsciiString("",0));
            // Unlike the temporary DTM and shadow item lists, the instrument item list is flagged
            // local only.
            GetAttrVarValue(enumTLO.var_instrument_item_list).SetLocal();
            AddVariable(enumTLO.button_shadowlist_deletedevice); 
            AddVariable(enumTLO.button_shadowlist_export); 
            AddVariable(enumTLO.button_shadowlist_import); 
            AddVariable(enumTLO.button_shadowlist_upload);
            AddVariable(enumTLO.button_shadowlist_download);
            AddVariable(enumTLO.button_shadowlist_generate);
            AddVariable(enumTLO.button_shadowlist_add);
            AddVariable(enumTLO.msg_deleteentry);
            AddVariable(enumTLO.msg_deleteentry_generate_map);
            AddVariable(enumTLO.msg_number_dropped_records_in_import);
            AddVariable(enumTLO.label_shadowlist_warning_extendend_device_type_code_wrong);
            AddVariable(enumTLO.label_shadowlist_warning_duplicate_longtag);
            AddVariable(enumTLO.label_shadowlist_warning_duplicate_io_channel);
            AddVariable(enumTLO.label_shadowlist_warning_duplicate_unique_id);
            AddVariable(enumTLO.label_shadowlist_error_empty_field);
            AddVariable(enumTLO.label_shadowlist_error_empty_longtag_unique_id);
            AddVariable(enumTLO.label_shadowlist_error_duplicate_longtag);
            AddVariable(enumTLO.label_shadowlist_error_no_parent);
            AddVariable(enumTLO.label_shadowlist_error_iocard_zero);
            AddVariable(enumTLO.label_message_export_failed);
            AddVariable(enumTLO.label_message_write_failed);
            AddMethod(enumTLO.method_read_instrument_list);
            #region Commands




            #region set of all Uni-Commands

            // AddCmd takes the command number, request variables (null for none), response
            // variables and accepted response codes. Command 0 sends nothing and returns the
            // constant 254 followed by the identity fields.
            AddCmd(  0, null, 
                        GetVarArr( enumTLO.const_uint1_254, 
                                 enumTLO.var_expanded_devide_type,
                                 enumTLO.var_minimum_number_of_preambles_requ,
                                 enumTLO.var_hart_protocol_major_revision,
                                 enumTLO.var_device_revision_level,
                                 enumTLO.var_software_revision_level,
                                 enumTLO.var_hardware_revision_level_and_physical_signaling_code,
                                 enumTLO.var_flags,
                                 enumTLO.var_device_id,
                                 enumTLO.var_minimum_number_of_preambles_resp,
                                 enumTLO.var_maximum_number_of_device_variables,
                                 enumTLO.var_configuration_change_counter,
                                 enumTLO.var_extended_field_device_status,
                                 enumTLO.var_manufacturer_identification_code,
                                 enumTLO.var_private_label_distributor,
                                 enumTLO.var_device_profile),
                        GetVarArr(_crc0Succ));
            // Read and write pairs follow: 12 reads and 17 writes var_message, 13 reads and 18
            // writes tag, descriptor and date. The write form sends the same fields it receives
            // back.
            AddCmd( 12, null, 
                        GetVarArr(enumTLO.var_message),
                        GetVarArr(_crc0Succ,
                                  _crc6DevSpec,
                                  _crc32DrBusy));
            AddCmd( 13, null, 
                        GetVarArr(enumTLO.var_short_tag,
                                  enumTLO.var_descriptor,
                                  enumTLO.var_date_code),
                        GetVarArr(_crc0Succ,
                                  _crc6DevSpec,
                                  _crc32DrBusy));
            AddCmd( 16, null, 
                        GetVarArr(enumTLO.var_assembly_number),
                        GetVarArr(_crc0Succ,
                                  _crc16AccRestr,
                                  _crc32DrBusy));
            AddCmd( 17, GetVarArr(enumTLO.var_message),
                        GetVarArr(enumTLO.var_message),
                        GetVarArr(_crc0Succ,
                                  _crc6DevSpec,
                                  _crc32DrBusy));
            AddCmd( 18, GetVarArr(enumTLO.var_short_tag,
                                  enumTLO.var_descriptor,
                                  enumTLO.var_date_code),
                        GetVarArr(enumTLO.var_short_tag,
                                  enumTLO.var_descriptor,
                                  enumTLO.var_date_code), 
                        GetVarArr(_crc0Succ,
                                  _crc6DevSpec,
                                  _crc32DrBusy));
            // 22 writes and 20 reads var_long_tag. The write is registered first here.
            AddCmd( 22, GetVarArr(enumTLO.var_long_tag), 
                        GetVarArr(enumTLO.var_long_tag), 
                        GetVarArr(_crc0Succ,
                                  _crc6DevSpec,
                                  _crc32DrBusy));
            AddCmd( 20, null, 
                        GetVarArr(enumTLO.var_long_tag),
                        GetVarArr(_crc0Succ,
                                  _crc6DevSpec,
                                  _crc32DrBusy));

            // Sends the change counter and expects it back. A counter that does not match is
            // reported through the code 9 Error.
            AddCmd( 38, GetVarArr(enumTLO.var_configuration_change_counter), 
                        GetVarArr(enumTLO.var_configuration_change_counter), 
                        GetVarArr(  _crc0Succ, 
                                    _crc6DevSpec, 
                                    _crc7WriteProt,
                                    _crc9ConfigurationChangeCounterMismatch,
                                    _crc16AccRestr ));
            // Command 48 is registered twice with the same response fields and codes. The first
            // has no request data, while the second sends all twelve status values.
            AddCmd( 48, null,
                        GetVarArr(enumTLO.var_device_specific_status_0,
                                  enumTLO.var_device_specific_status_1,
                                  enumTLO.var_device_specific_status_2,
                                  enumTLO.var_device_specific_status_3,
                                  enumTLO.var_device_specific_status_4,
                                  enumTLO.var_device_specific_status_5,
                                  enumTLO.var_extended_device_status,
                                  enumTLO.var_device_operating_mode,
                                  enumTLO.var_standardized_status_0,
                                  enumTLO.var_standardized_status_1,
                                  enumTLO.var_analog_channel_saturated,
                                  enumTLO.var_standardized_status_2), 
                        GetVarArr(  _crc0Succ, 
                                    _crc6DevSpec,
                                    _crc8UpdateInProgress, 
                                    _crc16AccRestr ));
            AddCmd( 48, GetVarArr(enumTLO.var_device_specific_status_0,
                                  enumTLO.var_device_specific_status_1,
                                  enumTLO.var_device_specific_status_2,
                                  enumTLO.var_device_specific_status_3,
                                  enumTLO.var_device_specific_status_4,
                                  enumTLO.var_device_specific_status_5,
                                  enumTLO.var_extended_device_status,
                                  enumTLO.var_device_operating_mode,
                                  enumTLO.var_standardized_status_0,
                                  enumTLO.var_standardized_status_1,
                                  enumTLO.var_analog_channel_saturated,
                                  enumTLO.var_standardized_status_2), 
                        GetVarArr(  enumTLO.var_device_specific_status_0,
                                    enumTLO.var_device_specific_status_1,
                                    enumTLO.var_device_specific_status_2,
                                    enumTLO.var_device_specific_status_3,
                                    enumTLO.var_device_specific_status_4,
                                    enumTLO.var_device_specific_status_5,
                                    enumTLO.var_extended_device_status,
                                    enumTLO.var_device_operating_mode,
                                    enumTLO.var_standardized_status_0,
                                    enumTLO.var_standardized_status_1,
                                    enumTLO.var_analog_channel_saturated,
                                    enumTLO.var_standardized_status_2),  
                        GetVarArr(  _crc0Succ, 
                                    _crc6DevSpec,
                                    _crc8UpdateInProgress, 
                                    _crc16AccRestr ));
            // Capability read returns seven fields ending with var_retry_count. Command 88 writes
            // and echoes that retry count.
            AddCmd( 74, null, 
                           GetVarArr(enumTLO.var_max_io_cards, 
                                     enumTLO.var_max_channels_per_io_card, 
                                     enumTLO.var_max_channels_per_channel,
                                     enumTLO.var_number_devices_detected,
                                     enumTLO.var_max_delayed_respons_queues,
                                     enumTLO.var_master_mode,
                                     enumTLO.var_retry_count),
                            GetVarArr(  _crc0Succ,
                                        _crc6DevSpec,
                                        _crc7WriteProt,
                                        _crc16AccRestr,
                                        _crc32DrBusy));                                                       

            // The request includes the preamble count, but the response omits it and appends the
            // raw sub-device response buffer at the end.
            AddCmd( 77, GetVarArr(enumTLO.var_sub_device_iocard,
                                  enumTLO.var_sub_device_channel,
                                  enumTLO.var_sub_device_preamble_count,
                                  enumTLO.var_sub_device_delimiter,
                                  enumTLO.var_sub_device_expanded_device_type_code,
                                  enumTLO.var_sub_device_id,
                                  enumTLO.var_sub_device_command,
                                  enumTLO.var_sub_device_byte_count), 
                        GetVarArr(enumTLO.var_sub_device_iocard,
                                  enumTLO.var_sub_device_channel,
                                  enumTLO.var_sub_device_delimiter,
                                  enumTLO.var_sub_device_expanded_device_type_code,
                                  enumTLO.var_sub_device_id,
                                  enumTLO.var_sub_device_command,
                                  enumTLO.var_sub_device_byte_count,
                                  enumTLO.var_sub_device_cmd_0_hart_4_response_data), 
                        GetVarArr(  _crc0Succ,
                                    _crc2InvalidSelection,
                                    _crc5TooFewData,
                                    _crc32DrBusy));

            AddCmd( 84, GetVarArr(  enumTLO.const_uint1_0,  // request index
                                    enumTLO.const_uint1_0), // scan sub device list
                        GetVarArr(enumTLO.var_response_cmd84),
                        GetVarArr(  _crc0Succ,
                                    _crc2EndOfList,
                                    _crc5TooFewData,
                                    _crc6DevSpec));
            
            AddCmd( 88, GetVarArr(enumTLO.var_retry_count), 
                        GetVarArr(enumTLO.var_retry_count), 
                        GetVarArr(  _crc0Succ,
                                    _crc6DevSpec,
                                    _crc7WriteProt,
                                    _crc16AccRestr,
                                    _crc32DrBusy));
            // Sends time-set code, date, time and compensation. The response carries only the
            // first three.
            AddCmd( 89, GetVarArr(enumTLO.var_time_set_code,                    
                                  enumTLO.var_current_date,
                                  enumTLO.var_current_time_of_day,                    
                                  enumTLO.var_set_time_transmission_compensation), 
                        GetVarArr(  enumTLO.var_time_set_code,                    
                                    enumTLO.var_current_date,
                                    enumTLO.var_current_time_of_day), 
                        GetVarArr(  _crc0Succ, 
                                    _crc2InvalidSelection, 
                                    _crc3PassedParameterTooLarge, 
                                    _crc5TooFewData, 
                                    _crc6DevSpec, 
                                    _crc7WriteProt, 
                                    _crc16AccRestr));
            AddCmd( 90, null, 
                        GetVarArr(enumTLO.var_current_date,
                                  enumTLO.var_current_time_of_day,
                                  enumTLO.var_date_clock_last_set,
                                  enumTLO.var_time_clock_last_set,
                                  enumTLO.var_rtc_flags), 
                        GetVarArr(  _crc0Succ,
                                    _crc6DevSpec));

            AddCmd( 94, null, 
                           GetVarArr(enumTLO.var_messages_received_through_host, 
                                     enumTLO.var_messages_returned_to_host, 
                                     enumTLO.var_number_of_requests_forwarded_to_io_system,
                                     enumTLO.var_number_of_responses_returned_from_io_system),
                            GetVarArr(  _crc0Succ,
                                        _crc6DevSpec,
                                        _crc16AccRestr));

            // 135 reads and 136 writes the same six HART fields, transferred as the raw setting
            // and DIP-switch bytes rather than their bit views.
            AddCmd( 135, null, 
                            GetVarArr(enumTLO.var_hart_active_setting, 
                                      enumTLO.var_hart_polling_address, 
                                      enumTLO.var_hart_baudrate,
                                      enumTLO.var_hart_rs485_termination,
                                      enumTLO.var_hart_dipswitch_setting,
                                      enumTLO.var_hart_udp_port),
                            GetVarArr(  _crc0Succ,
                                        _crc16AccRestr,
                                        _crc32DrBusy));                                                       
            AddCmd( 136, GetVarArr(enumTLO.var_hart_active_setting, 
                                    enumTLO.var_hart_polling_address, 
                                    enumTLO.var_hart_baudrate,
                                    enumTLO.var_hart_rs485_termination,
                                    enumTLO.var_hart_dipswitch_setting,
                                    enumTLO.var_hart_udp_port), 
                         GetVarArr(enumTLO.var_hart_active_setting, 
                                    enumTLO.var_hart_polling_address, 
                                    enumTLO.var_hart_baudrate,
                                    enumTLO.var_hart_rs485_termination,
                                    enumTLO.var_hart_dipswitch_setting,
                                    enumTLO.var_hart_udp_port),
                          GetVarArr(_crc0Succ,
                                    _crc2InvSel,
                                    _crc5TooFewData,
                                    _crc16AccRestr,
                                    _crc32DrBusy));                                                       

            // 139 reads and 140 writes the raw mode byte plus the five Ethernet addresses.
            AddCmd( 139, null, 
                            GetVarArr(enumTLO.var_ether_mode_setting, 
                                      enumTLO.var_ether_netmask, 
                                      enumTLO.var_ether_gateway_address,
                                      enumTLO.var_ether_ip_address,
                                      enumTLO.var_ether_dns1,
                                      enumTLO.var_ether_dns2),
                            GetVarArr(  _crc0Succ,
                                        _crc16AccRestr,
                                        _crc32DrBusy));                                                       
            AddCmd( 140, GetVarArr(enumTLO.var_ether_mode_setting, 
                                    enumTLO.var_ether_netmask, 
                                    enumTLO.var_ether_gateway_address,
                                    enumTLO.var_ether_ip_address,
                                    enumTLO.var_ether_dns1,
                                    enumTLO.var_ether_dns2), 
                         GetVarArr(enumTLO.var_ether_mode_setting, 
                                    enumTLO.var_ether_netmask, 
                                    enumTLO.var_ether_gateway_address,
                                    enumTLO.var_ether_ip_address,
                                    enumTLO.var_ether_dns1,
                                    enumTLO.var_ether_dns2),
                          GetVarArr(_crc0Succ,
                                    _crc2InvSel,
                                    _crc5TooFewData,
                                    _crc16AccRestr,
                                    _crc32DrBusy));                                                       
           AddCmd( 141, GetVarArr(enumTLO.var_reset_action), 
                        GetVarArr(enumTLO.var_reset_action), 
                         GetVarArr(_crc0Succ,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc24ListEmpty,
                                   _crc32DrBusy));                                

            // 142 reads a sub-device entry by index, and 143 writes the same nine fields back.
            // Code 2 here is the Success-valued end-of-list instance.
            AddCmd( 142, GetVarArr(enumTLO.var_sub_device_index), 
                        GetVarArr(enumTLO.var_sub_device_index,
                                  enumTLO.var_sub_device_iocard,
                                  enumTLO.var_sub_device_channel,
                                  enumTLO.var_sub_device_manufacturer,
                                  enumTLO.var_sub_device_devicetype,
                                  enumTLO.var_sub_device_deviceid,
                                  enumTLO.var_sub_device_commandrevision,
                                  enumTLO.var_sub_device_longtag,
                                  enumTLO.var_sub_device_mac_address), 
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd( 143, GetVarArr(enumTLO.var_sub_device_index,
                                    enumTLO.var_sub_device_iocard,
                                    enumTLO.var_sub_device_channel,
                                    enumTLO.var_sub_device_manufacturer,
                                    enumTLO.var_sub_device_devicetype,
                                    enumTLO.var_sub_device_deviceid,
                                    enumTLO.var_sub_device_commandrevision,
                                    enumTLO.var_sub_device_longtag,
                                    enumTLO.var_sub_device_mac_address), 
                         GetVarArr(enumTLO.var_sub_device_index,
                                    enumTLO.var_sub_device_iocard,
                                    enumTLO.var_sub_device_channel,
                                    enumTLO.var_sub_device_manufacturer,
                                    enumTLO.var_sub_device_devicetype,
                                    enumTLO.var_sub_device_deviceid,
                                    enumTLO.var_sub_device_commandrevision,
                                    enumTLO.var_sub_device_longtag,
                                    enumTLO.var_sub_device_mac_address),
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc7WriteProt,
                                    _crc16AccRestr,
                                    _crc32DrBusy));

           // Second form of command 144. It sends the array index variable and gets the whole
           // response as one raw octet string.
           AddCmd( 144, GetVarArr(enumTLO.var_device_index), 
                        GetVarArr(enumTLO.var_device_index,
                                  enumTLO.var_device_status_cmd144,
                                  enumTLO.var_device_analoguevalue,
                                  enumTLO.var_device_pv_unit,
                                  enumTLO.var_device_pv,
                                  enumTLO.var_device_sv_unit,
                                  enumTLO.var_device_sv,
                                  enumTLO.var_device_tv_unit,
                                  enumTLO.var_device_tv,
                                  enumTLO.var_device_qv_unit,
                                  enumTLO.var_device_qv), 
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
           AddCmd( 144, GetVarArr(enumTLO.var_device_index_cmd_144_array), 
                        GetVarArr(enumTLO.var_device_variables_cmd_144_array),
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc16AccRestr,
                                   _crc32DrBusy));

            // Command 145 is registered twice. This form returns fields ending with the Modbus
            // base address. The next form sends a two-byte request and returns a raw buffer.
            AddCmd( 145, GetVarArr(enumTLO.var_sub_device_index), 
                        GetVarArr(enumTLO.var_sub_device_index,
                                  enumTLO.var_sub_device_iocard,
                                  enumTLO.var_sub_device_channel,
                                  enumTLO.var_sub_device_manufacturer,
                                  enumTLO.var_sub_device_devicetype,
                                  enumTLO.var_sub_device_deviceid,
                                  enumTLO.var_sub_device_commandrevision,
                                  enumTLO.var_sub_device_longtag,
                                  enumTLO.var_sub_device_modbus_base_address), 
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd( 145, GetVarArr(enumTLO.var_read_sub_device_identity_status_request), 
                         GetVarArr(enumTLO.var_read_sub_device_identity_status_response),
                          GetVarArr(_crc0Succ,
                                    _crc2EndOfList,
                                    _crc6DevSpec,
                                    _crc7WriteProt,
                                    _crc16AccRestr,
                                    _crc32DrBusy));
            // Code 8 for the fast pipe is a Success here, and code 9 is an Error.
            AddCmd( 146, GetVarArr(enumTLO.var_fast_pipe_request), 
                        GetVarArr(enumTLO.var_fast_pipe_response), 
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc5TooFewData,
                                   _crc9InvalidFastPipeMessage,
                                   _crc8FastPipe));
            // The cast selects the enumTLO overload of GetVarArr. A bare null would match both the
            // enumTLO and the CResponseCode overload.
            AddCmd( 147, GetVarArr((enumTLO[])null), 
                        GetVarArr(enumTLO.var_fast_pipe_response147), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvalidSelection,
                                   _crc5TooFewData,
                                   _crc8FastPipe));
            // Like 142, but ending with the eight-byte extended unique id.
            AddCmd( 148, GetVarArr(enumTLO.var_sub_device_index), 
                        GetVarArr(enumTLO.var_sub_device_index,
                                  enumTLO.var_sub_device_iocard,
                                  enumTLO.var_sub_device_channel,
                                  enumTLO.var_sub_device_manufacturer,
                                  enumTLO.var_sub_device_devicetype,
                                  enumTLO.var_sub_device_deviceid,
                                  enumTLO.var_sub_device_commandrevision,
                                  enumTLO.var_sub_device_longtag,
                                  enumTLO.var_sub_device_extendeduniqueid), 
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc16AccRestr,
                                   _crc32DrBusy));

            AddCmd( 152, GetVarArr(enumTLO.var_global_advertising_timeout), 
                        GetVarArr(enumTLO.var_global_advertising_timeout), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));

            AddCmd( 154, GetVarArr(enumTLO.var_force_device_identification_unique_id), 
                        GetVarArr(enumTLO.var_force_device_identification_unique_id), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd( 155, null, 
                        GetVarArr(enumTLO.var_mac_address), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd( 156, GetVarArr(enumTLO.var_ams_tcp_port), 
                        GetVarArr(enumTLO.var_ams_tcp_port), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd( 157, null, 
                        GetVarArr(enumTLO.var_ams_tcp_port), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            // 158 writes the stored profile only, while 159 reads stored and active.
            AddCmd( 158, GetVarArr(enumTLO.var_bandwidth_profile_stored), 
                        GetVarArr(enumTLO.var_bandwidth_profile_stored), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd( 159, null, 
                        GetVarArr(enumTLO.var_bandwidth_profile_stored,
                                  enumTLO.var_bandwidth_profile_active),  
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            // Commands 226, 227, 228, 231 and 233 all send var_module_index and get it echoed
            // before their own field.
            AddCmd( 226, GetVarArr(enumTLO.var_module_index), 
                         GetVarArr(enumTLO.var_module_index,
                                   enumTLO.var_software_version),  
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData));
            AddCmd( 227, GetVarArr(enumTLO.var_module_index), 
                         GetVarArr(enumTLO.var_module_index,
                                   enumTLO.var_serial_number),  
                         GetVarArr(  _crc0Succ,
                                     _crc2InvalidSelection,
                                     _crc5TooFewData,
                                     _crc6DevSpec));
            AddCmd( 228, GetVarArr(enumTLO.var_module_index), 
                         GetVarArr(enumTLO.var_module_index,
                                   enumTLO.var_ext_order_code), 
                         GetVarArr(  _crc0Succ,
                                     _crc2InvalidSelection,
                                     _crc5TooFewData,
                                     _crc6DevSpec));
            // Two constant zero request bytes, marked as index and operating mode by the inline
            // comments.
            AddCmd(170,  GetVarArr(enumTLO.const_uint1_0,           // request index
                                   enumTLO.const_uint1_0),          // request operating mode
                         GetVarArr(enumTLO.Var_statistics_period,
                                   enumTLO.Var_period_index,
                                   enumTLO.Var_reliability,
                                   enumTLO.Var_stability,
                                   enumTLO.Var_latency,
                                   enumTLO.Var_lost_upstream_packets), 
                         GetVarArr(  _crc0Succ,
                                     _crc2EndOfList,
                                     _crc5TooFewData,
                                     _crc16AccRestr,
                                     _crc32DrBusy));
            AddCmd(171,  GetVarArr(enumTLO.Var_request_cmd171), 
                         GetVarArr(enumTLO.Var_response_cmd171), 
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc5TooFewData,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd(174,  GetVarArr(enumTLO.var_request_cmd174), 
                         GetVarArr(enumTLO.var_path_value), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc8UpdateInProgress,
                                   _crc9NoStatisticInfoAvailable,
                                   _crc12MissingIOCard,
                                   _crc14IndexTooLarge,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd(175,  GetVarArr(enumTLO.var_request175), 
                         GetVarArr(enumTLO.var_response175), 
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc5TooFewData,
                                   _crc9NoStatisticInfoAvailable,
                                   _crc6DevSpec,
                                   _crc32DrBusy));
            // First command 176 form sends the request buffer and receives var_coordinate_value.
            AddCmd(176,  GetVarArr(enumTLO.var_request_cmd176),                                  
                         GetVarArr(enumTLO.var_coordinate_value), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc9InvalidBurstMessage,
                                   _crc12MissingIOCard,
                                   _crc16AccRestr,
                                   _crc24DuplicatedLongTag,
                                   _crc32DrBusy));
            // First command 177 form returns the long address, var_long_tag_response_cmd177, the
            // range and the three coordinates.
            AddCmd(177,  GetVarArr(enumTLO.var_request_cmd177), 
                         GetVarArr(  enumTLO.var_device_longaddress,
                                     enumTLO.var_long_tag_response_cmd177,
                                     enumTLO.var_range_value,
                                     enumTLO.var_x_coordinate_value,
                                     enumTLO.var_y_coordinate_value,
                                     enumTLO.var_z_coordinate_value), 
                         GetVarArr( _crc0Succ,
                                    _crc2InvSel,
                                    _crc5TooFewData,
                                    _crc9InvalidBurstMessage,
                                    _crc12MissingIOCard,
                                    _crc16AccRestr,
                                    _crc32DrBusy));
            // Second command 176 and 177 forms key on the constant 37-byte const_device_id_null
            // and transfer the topology image units, resolution and origins. 177 also sends those
            // fields.
            AddCmd(176,  GetVarArr(enumTLO.const_device_id_null), 
                         GetVarArr( enumTLO.const_device_id_null,
                                    enumTLO.var_topology_image_units_code,
                                    enumTLO.var_topology_image_resolution,
                                    enumTLO.var_topology_image_origin_horicontal,
                                    enumTLO.var_topology_image_origin_vertical,
                                    enumTLO.var_topology_image_origin_z), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc9InvalidBurstMessage,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd(177,  GetVarArr( enumTLO.const_device_id_null,
                                    enumTLO.var_topology_image_units_code,
                                    enumTLO.var_topology_image_resolution,
                                    enumTLO.var_topology_image_origin_horicontal,
                                    enumTLO.var_topology_image_origin_vertical,
                                    enumTLO.var_topology_image_origin_z), 
                         GetVarArr( enumTLO.const_device_id_null,
                                    enumTLO.var_topology_image_units_code,
                                    enumTLO.var_topology_image_resolution,
                                    enumTLO.var_topology_image_origin_horicontal,
                                    enumTLO.var_topology_image_origin_vertical,
                                    enumTLO.var_topology_image_origin_z), 
                         GetVarArr(_crc0Succ,
                                   _crc2InvSel,
                                   _crc5TooFewData,
                                   _crc9InvalidBurstMessage,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd(231, GetVarArr(enumTLO.var_module_index), 
                         GetVarArr(enumTLO.var_module_index,
                                   enumTLO.var_diagnostic_status,
                                   enumTLO.var_present_highest_priority_diagnosis_number), 
                         GetVarArr(  _crc0Succ,
                                     _crc2InvSel,
                                     _crc5TooFewData,
                                     _crc6DevSpec,
                                     _crc16AccRestr,
                                     _crc32DrBusy));
            AddCmd(233, GetVarArr(enumTLO.var_module_index), 
                         GetVarArr(enumTLO.var_module_index,
                                   enumTLO.var_order_code),  
                         GetVarArr(  _crc0Succ,
                                     _crc2InvalidSelection,
                                     _crc5TooFewData,
                                     _crc6DevSpec));


            // 512 reads and 513 writes the country code and SI-units flag. 513 lists plain code 32
            // Busy plus codes 33 to 36 instead of the DR-busy instance.
            AddCmd(512, null,
                        GetVarArr(enumTLO.var_country_code,
                                    enumTLO.var_si_units_only), 
                         GetVarArr( _crc0Succ,
                                    _crc6DevSpec,
                                    _crc16AccRestr,
                                    _crc32DrBusy));
            AddCmd(513, GetVarArr(enumTLO.var_country_code,
                                  enumTLO.var_si_units_only), 
                         GetVarArr(enumTLO.var_country_code,
                                    enumTLO.var_si_units_only),
                          GetVarArr(_crc0Succ,
                                    _crc2InvalidSelection,
                                    _crc5TooFewData,
                                    _crc7WriteProt,
                                    _crc16AccRestr,
                                    _crc32Busy,
                                    _crc33DrInit,
                                    _crc34DrRun,
                                    _crc35DrDead,
                                    _crc36DrConflict));
            // Writes and echoes the four join-key parts. A failed change is reported with the code
            // 65 key-change Error.
            AddCmd(768, GetVarArr(enumTLO.var_join_key_1,
                                  enumTLO.var_join_key_2,
                                  enumTLO.var_join_key_3,
                                  enumTLO.var_join_key_4), 
                         GetVarArr(enumTLO.var_join_key_1,
                                   enumTLO.var_join_key_2,
                                   enumTLO.var_join_key_3,
                                   enumTLO.var_join_key_4),
                          GetVarArr(_crc0Succ,
                                    _crc5TooFewData,
                                    _crc6DevSpec,
                                    _crc7WriteProt,
                                    _crc16AccRestr,
                                    _crc32DrBusy,
                                    _crc33DrInit,
                                    _crc34DrRun,
                                    _crc35DrDead,
                                    _crc36DrConflict,
                                    _crc65DrKeyChange));
            // 773 writes and 774 reads the network id. Both accept the code 8 pending Warning and
            // the code 65 invalid-id Error.
            AddCmd(773, GetVarArr(enumTLO.var_network_id), 
                        GetVarArr(enumTLO.var_network_id), 
                         GetVarArr(_crc0Succ,
                                   _crc5TooFewData,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc8NetworkIDChangePend,
                                   _crc16AccRestr,
                                   _crc32DrBusy,
                                   _crc33DrInit,
                                   _crc34DrRun,
                                   _crc35DrDead,
                                   _crc36DrConflict,
                                   _crc65InvalNetworkID));
            AddCmd(774, null, 
                        GetVarArr(enumTLO.var_network_id), 
                         GetVarArr(_crc0Succ,
                                   _crc5TooFewData,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc8NetworkIDChangePend,
                                   _crc16AccRestr,
                                   _crc32DrBusy,
                                   _crc33DrInit,
                                   _crc34DrRun,
                                   _crc35DrDead,
                                   _crc36DrConflict,
                                   _crc65InvalNetworkID));
            AddCmd(775, GetVarArr(enumTLO.var_network_tag), 
                        GetVarArr(enumTLO.var_network_tag), 
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc7WriteProt,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            AddCmd(776, null, 
                        GetVarArr(enumTLO.var_network_tag),  
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc32DrBusy));
            AddCmd(793,  GetVarArr(enumTLO.var_utc_date,
                                   enumTLO.var_utc_time), 
                         GetVarArr(enumTLO.var_utc_date,
                                   enumTLO.var_utc_time),
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));
            AddCmd(794, null,
                         GetVarArr(enumTLO.var_utc_date,
                                   enumTLO.var_utc_time), 
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));
            AddCmd(797, GetVarArr(enumTLO.var_radio_power), 
                        GetVarArr(enumTLO.var_radio_power),  
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc32DrBusy));
            AddCmd(798, null, 
                        GetVarArr(enumTLO.var_radio_power), 
                         GetVarArr(_crc0Succ,
                                   _crc6DevSpec,
                                   _crc32DrBusy));
            
            // Four constant zero bytes as the request, with the whole reply placed in one buffer.
            // Code 8 here is the set-to-nearest Warning.
            AddCmd(814,  GetVarArr(enumTLO.const_uint1_0,
                                   enumTLO.const_uint1_0,
                                   enumTLO.const_uint1_0,
                                   enumTLO.const_uint1_0 ), 
                         GetVarArr(enumTLO.var_cmd_814_reponse_data),
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc5TooFewData,
                                   _crc8SetNear,
                                   _crc16AccRestr,
                                   _crc32DrBusy));
            // Sends a constant zero and the long address to delete, and expects both back.
            AddCmd(816,  GetVarArr(enumTLO.const_uint1_0,
                                   enumTLO.var_sub_device_delete_longaddress), 
                         GetVarArr(enumTLO.const_uint1_0,
                                   enumTLO.var_sub_device_delete_longaddress),
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc7WriteProt,
                                    _crc16AccRestr,
                                    _crc32DrBusy));

            // 817 reads bit count, current and pending. 818 sends and echoes only bit count and
            // pending.
            AddCmd(817,  null,
                         GetVarArr(enumTLO.var_channel_blacklist_num_bits,
                                   enumTLO.var_channel_blacklist_current, 
                                   enumTLO.var_channel_blacklist_pending), 
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));
            AddCmd(818,  GetVarArr(enumTLO.var_channel_blacklist_num_bits,
                                    enumTLO.var_channel_blacklist_pending), 

                         GetVarArr(enumTLO.var_channel_blacklist_num_bits,
                                    enumTLO.var_channel_blacklist_pending), 
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));

            AddCmd(821,  GetVarArr(enumTLO.var_network_access_mode), 
                         GetVarArr(enumTLO.var_network_access_mode),
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));
            AddCmd(822, null,
                         GetVarArr(enumTLO.var_network_access_mode), 
                          GetVarArr(_crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));
            // Burst list request and response buffers. Code 2 is the Success-valued end-of-list
            // instance.
            AddCmd(835,  GetVarArr(enumTLO.var_read_burst_message_list_request), 
                         GetVarArr(enumTLO.var_read_burst_message_list_response), 
                         GetVarArr(_crc0Succ,
                                   _crc2EndOfList,
                                   _crc6DevSpec,
                                   _crc32DrBusy));
            AddCmd(836,  GetVarArr(enumTLO.var_write_flush_device_request), 
                         GetVarArr(enumTLO.var_write_flush_device_response), 
                         GetVarArr(_crc0Succ,
                                   _crc5TooFewData));
            // Long address in, long address plus the graph, frame, link, neighbour, latency and
            // join fields out.
            AddCmd(840,  GetVarArr(enumTLO.var_device_longaddress), 
                         GetVarArr(enumTLO.var_device_longaddress,
                                   enumTLO.var_device_number_of_graphs,
                                   enumTLO.var_device_number_of_frames,
                                   enumTLO.var_device_number_of_links,
                                   enumTLO.var_device_number_of_neighbours,
                                   enumTLO.var_device_communication_latency,
                                   enumTLO.var_device_number_of_joins,
                                   enumTLO.var_device_recent_join_date,
                                   enumTLO.var_device_recent_join_time), 
                         GetVarArr( _crc0Succ,
                                    _crc6DevSpec,
                                    _crc32DrBusy));
            // Uses the code-2 Success instance reserved for this command.
            AddCmd(843,  GetVarArr(enumTLO.Var_request843), 
                         GetVarArr(enumTLO.Var_response843), 
                         GetVarArr( _crc0Succ,
                                    _crc2Invsel843,
                                    _crc5TooFewData));
            // Property-flag command. Code 8 is a Warning, while codes 9 and 65 are Errors.
            AddCmd(842,  GetVarArr(enumTLO.Var_request842), 
                         GetVarArr(enumTLO.Var_response842), 
                         GetVarArr( _crc0Succ,
                                    _crc2EndOfList,
                                    _crc5TooFewData,
                                    _crc8UnsupportedPropertyFlag,
                                    _crc9InvalidPropertyFlag,
                                    _crc65UnknownUniqueID));
            #endregion

            #endregion
        } // proc
    }
} // ns
