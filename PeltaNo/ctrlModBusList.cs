using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SDKTYPELIBLib;

using C1.Win.C1FlexGrid;

using ZenbeFen.Wgw.Pf.Serializable;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Configuration;

using DeviceDriver;
using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace PeltaNo
{
    public partial class ctrlModBusList : ctrlCustomBase, System.Collections.IComparer
    {
        #region Constants

        private const int _ErrorListHeightFraction = 6;
        private const int _ErrorListHeightMinimum = 48;
        /// <summary>
        /// Device registers are stored zero-based and shown one higher. SetGridRowData and the
        /// export add this value, and LoadModBusList and GetModBusTypeFromGrid subtract it, so
        /// device register 12 appears as 13 in the grid and in CSV files.
        /// </summary>
        private const uint _DeviceToGuiRegisterOffset = 1;

        /// <summary>
        /// The default map starts at GUI register 13.
        /// </summary>
        private const uint _DefaultModbusMapStartRegister = 13;

        /// <summary>
        /// Lowest GUI register accepted by the import check, the offset box and the register cell
        /// editor. Together with _RegisterMaximum it bounds every start register the user can
        /// enter.
        /// </summary>
        private const uint _RegisterMinimum = 1;
        /// <summary>
        /// 65536 is the highest GUI register, which is device register 65535 plus the offset of 1.
        /// </summary>
        private const uint _RegisterMaximum = 65536;

        #endregion

        #region Constants: Modbus map columns

        /// <summary>
        /// Cells are addressed by these column names. They must match the Name entries in the
        /// ColumnInfo strings assigned in InitializeComponent, or lookups such as
        /// Cols[CCOL_REGISTER] do not find the column.
        /// </summary>
        private const string CCOL_LONGTAG = "LONGTAG";
        private const string CCOL_IOCARD = "IOCARD";
        private const string CCOL_CHANNEL = "CHANNEL";
        private const string CCOL_REGISTER = "REGISTER";
        private const string CCOL_ENDREGISTER = "ENDREGISTER";
        private const string CCOL_INFOCODE = "INFOCODE";
        private const string CCOL_MAPPINGCODE = "MAPPINGCODE";

        #endregion

        #region Constants: Error list columns

        /// <summary>
        /// Both names address _errorListTable. Its REGISTER column has the same name as the map's
        /// REGISTER column, so the same string works in either grid.
        /// </summary>
        private const string CCOL_INFO_ERROR = "INFO";
        private const string CCOL_REGISTER_ERROR = "REGISTER";

        #endregion

        #region Constants: Delete column

        /// <summary>
        /// Name of the delete image column in both the map grid and the generate grid. The
        /// mouse-down handlers of both grids compare hit-test columns against its index.
        /// </summary>
        private const string CCOL_DELETE = "DELETE";

        #endregion

        #region Constants: Edit column

        private const string CCOL_VALUE = "VALUE";

        #endregion

        #region Constants: Labels

        private const string LABEL_OFFSET = "OFFSET";
        private const string LABEL_START = "START";
        private const string LABEL_ORDER = "ORDER";
        private const string LABEL_REGISTER1 = "REGISTER1";
        private const string LABEL_REGISTER2 = "REGISTER2";
        private const string LABEL_REGISTER3 = "REGISTER3";
        private const string LABEL_REGISTER4 = "REGISTER4";
        private const string LABEL_REGISTER5 = "REGISTER5";
        private const string LABEL_REGISTER6 = "REGISTER6";
        private const string LABEL_REGISTER7 = "REGISTER7";
        private const string LABEL_REGISTER8 = "REGISTER8";
        private const string LABEL_MESSAGE = "MESSAGE";

        /// <summary>
        /// Name of the init parameter. OnInitialized reads it to choose _registerType, and
        /// btnapply_Click reads it to choose the device write method, so both decisions use the
        /// same value.
        /// </summary>
        private const string _InitLabel = "Label";

        /// <summary>
        /// Possible values of the init parameter. A value that matches none of them leaves
        /// _registerType at coils, and Apply then starts no write method because the switch in
        /// btnapply_Click has no default branch.
        /// </summary>
        private const string _LabelInputStatus = "label_modbus_input_status";
        private const string _LabelInputRegister = "label_modbus_input_register";
        private const string _LabelCoils = "label_modbus_coils";
        private const string _LabelHoldingRegister = "label_modbus_holding_register";

        #endregion

        #region Constants: Info codes

        /// <summary>
        /// Information codes form the high byte of a combined code. GetInfoMappingCode,
        /// TestMappingCodeIsValid and GetRegisterLength switch on them or index by them; for
        /// example, 0x0400 has information code 4.
        /// </summary>
        private const int _InfoCodeCMD48Status = 1;
        private const int _InfoCodeDeviceVariable = 2;
        private const int _InfoCodeDiscreteVariableLSB = 4;
        private const int _InfoCodeDiscreteVariableMSB = 5;
        private const int _InfoCodeCoilsLSB = 7;
        private const int _InfoCodeCoilsMSB = 8;
        private const int _InfoCodeInputRegisters = 9;
        private const int _InfoCodeHoldingRegisters = 10;
        private const int _InfoCodeTimeStamps = 11;
        private const int _InfoCodeDeviceVariableStatus = 12;
        
        /// <summary>
        /// Highest information code with an entry in _InfoCodeSize. Imported codes above it are
        /// replaced by 0, and GetRegisterLength gives one register for them.
        /// </summary>
        private const int _InfoCodeLast = 12;

        #endregion

        #region Constants: Sizes

        /// <summary>
        /// Register spans per information code, used to fill _InfoCodeSize. A row's end register is
        /// its start plus the span minus one.
        /// </summary>
        private const int _MinimumRegisterLength = 1;
        private const int _DeviceVariableRegisterLength = 2;
        private const int _DiscreteRegisterLength = 8;

        /// <summary>
        /// Register span reserved for the CMD48 all entry when btngenerate_Click computes the range
        /// to clear.
        /// </summary>
        private const int _AllCMD48RegisterLength = 13;

        /// <summary>
        /// Indexed by information code, 0..12. For example, info code 2 (device variable) spans 2
        /// registers and info codes 4 and 5 span 8. This must have exactly _InfoCodeLast + 1
        /// entries.
        /// </summary>
        private readonly int[] _InfoCodeSize = {_MinimumRegisterLength, _MinimumRegisterLength,
											_DeviceVariableRegisterLength, _MinimumRegisterLength,
											_DiscreteRegisterLength, _DiscreteRegisterLength,
											_DeviceVariableRegisterLength, _DiscreteRegisterLength, _DiscreteRegisterLength,
											_MinimumRegisterLength, _MinimumRegisterLength, _MinimumRegisterLength,
                                            _MinimumRegisterLength};

        #endregion

        #region Constants: Mapping codes


        /// <summary>
        /// Lower bound of the mapping codes that TestMappingCodeIsValid accepts for information
        /// code 1 (_InfoCodeCMD48Status).
        /// </summary>
        private const int _MappingCodeCMD48 = 0;

        /// <summary>
        /// Mapping codes 0xF3 to 0xF9 are fixed variable slots. HasMappingCode treats info 2 with
        /// these low bytes as complete without a separate mapping code, and
        /// _MappingCodeQuaternaryVariable is the upper bound TestMappingCodeIsValid uses for info
        /// codes 2 and 12.
        /// </summary>
        private const int _MappingCodeBatterylife = 0xF3;
        private const int _MappingCodePercentRange = 0xF4;
        private const int _MappingCodeLoopCurrent = 0xF5;
        private const int _MappingCodePrimaryVariable = 0xF6;
        private const int _MappingCodeSecondaryVariable = 0xF7;
        private const int _MappingCodeTertiaryVariable = 0xF8;
        private const int _MappingCodeQuaternaryVariable = 0xF9;

        /// <summary>
        /// _MappingCodePVStaleStatus, 0, is the lower bound TestMappingCodeIsValid uses for
        /// information codes 2 and 12.
        /// </summary>
        private const int _MappingCodePVStaleStatus = 0;
        private const int _MappingCodeSVStaleStatus = 1;
        private const int _MappingCodeTVStaleStatus = 2;
        private const int _MappingCodeQVStaleStatus = 3;
        private const int _MappingCodePVPercentageAge = 4;
        private const int _MappingCodeSVPercentageAge = 5;
        private const int _MappingCodeTVPercentageAge = 6;
        private const int _MappingCodeQVPercentageAge = 7;
        private const int _MappingCodeCMD48StaleStatus = 8;
        private const int _MappingCodeCMD48PercentageAge = 9;

        /// <summary>
        /// Upper bound for the register-type information codes, and the one extra value accepted
        /// for info code 2. The CMD48 all entry also carries 0xFF as its low byte.
        /// </summary>
        private const int _MappingCodeSlot0 = 0xFF;


        /// <summary>
        /// Lower bound TestMappingCodeIsValid uses for info codes 4, 5, 7, 8, 9 and 10.
        /// </summary>
        private const int _MappingCodeModbusStatus = 0;

        private const int _MappingCodeDeviceStatus = 0;
        private const int _MappingCodeExtendedDeviceStatus = 1;



        private const int _Hartstatus = 0;
        private const int _Cmd48status = 1;
        private const int _DeviceVariables = 2;
        private const int _ModbusStatus = 3;





        #endregion

        #region Constants: Generation orders

        /// <summary>
        /// Positions in comboBoxGenerationOrder. OnInitialized fills the combo from five
        /// consecutive label ids starting at en_index, and GenerationOrder switches on
        /// SelectedIndex using these values.
        /// </summary>
        private const int _GenerationOrderIndex = 0;
        private const int _GenerationOrderAlphabetical = 1;
        private const int _GenerationOrderAlphabeticalSub = 2;
        private const int _GenerationOrderIOcardChannel = 3;
        private const int _GenerationOrderIOcardChannelSub = 4;

        #endregion

        #region Constants: Register types

        /// <summary>
        /// Compared with ModBusType.RegisterType. Only mappings whose type equals _registerType are
        /// shown, exported, imported, generated or replaced; mappings of other types pass through
        /// untouched.
        /// </summary>
        private const uint _RegisterTypeCoils = 0;
        private const uint _RegisterTypeInputStatus = 1;
        private const uint _RegisterTypeInputRegister = 3;
        private const uint _RegisterTypeHoldingRegister = 4;

        #endregion

        #region Constants: Selection of multiple outputs

        /// <summary>
        /// Separator for C1FlexGrid ComboList strings. The builders append it after every item, so
        /// each list ends with one trailing separator.
        /// </summary>
        private const char _ComboBoxItemSeparator = '|';

        #endregion

        #region Constants: File paths of immutable bitmaps

        /// <summary>
        /// File name of the delete image. It is combined with the UI configuration path when the
        /// bitmap field is initialized.
        /// </summary>
        private const string _DeleteFilename = "DeletePicture.gif";

        #endregion

        #region Members: Fix elements

        /// <summary>
        /// Master table of the 36 combined codes, information code in the high byte and mapping
        /// code in the low byte; for example, 0x0B03 is info 0x0B with mapping 3. Position i is the
        /// label slot in _infoMappingCodeLabels, so GetInfoMappingCodeFromText and
        /// GetRegisterLengthMax read a code back from a label through the same index.
        /// </summary>
        private readonly int[] _InfoMappingCodesAll =  { 0x00, 0x01, 0x02, 0x01FF, 0x0100, 0x0200, 0x02F3, 0x02F4, 0x02F5,
											 0x02F6, 0x02F7, 0x02F8, 0x02F9, 0x02FF, 0x0300,
											 0x0400, 0x0500, 0x0600, 0x0601, 0x0602, 0x0603,
											 0x0700, 0x0800, 0x0900, 0x0A00, 0x0B00, 0x0B01,
											 0x0B02, 0x0B03, 0x0B04, 0x0B05, 0x0B06, 0x0B07,
                                             0x0B08, 0x0B09, 0x0C00};

        /// <summary>
        /// This is the generate list for input registers. It offers CMD48 "all" (0x01FF) where the
        /// edit list offers individual codes 0x0900..0x0C00.
        /// </summary>
        private readonly int[] _InfoMappingCodesDeviceInputRegisterGenerate = { 0x02F5, 0x2F4, 0x02F6, 0x02F7, 0x02F8,
												  0x02F9, 0x0200, 0x02F3, 0x02FF,
												  0x00, 0x01,
												  0x02, 0x0100, 0x01FF, 0x0300 };
        /// <summary>
        /// Choices offered by the value combo of device rows on the input register panel. Codes
        /// here that are missing from the generate list fail IsMappingCodeValid, so
        /// GetInfoMappingCodeFromText returns them only when no valid entry shares their label
        /// text.
        /// </summary>
        private readonly int[] _InfoMappingCodesDeviceInputRegister = { 0x02F5, 0x2F4, 0x02F6, 0x02F7, 0x02F8,
												  0x02F9, 0x0200, 0x02F3, 0x02FF,
												  0x00, 0x01,
												  0x02, 0x0100, 0x0900, 0x0B00, 0x0B01, 0x0B02, 0x0B03, 0x0B04,
                                                  0x0B05, 0x0B06, 0x0B07, 0x0B08, 0x0B09,
                                                  0x0C00, 0x0300};
        /// <summary>
        /// Choices for the input status panel. The map grid editor and the generate table both use
        /// them.
        /// </summary>
        private readonly int[] _InfoMappingCodesDeviceInputStatus = { 0x0400, 0x0500 };
        /// <summary>
        /// Values offered only for gateway rows on the input register panel. IsMappingCodeValid
        /// also accepts them on that panel, and the long tag branch of ModBusFlexGrid_AfterEdit
        /// uses this list to tell a gateway value from a device value.
        /// </summary>
        private int[] _InfoMappingCodesGateway = { 0x0600, 0x0601, 0x0602, 0x0603 };
        /// <summary>
        /// Choices for the coils panel, and on the next line for the holding register panel, used
        /// by the edit combo and the generate combo alike.
        /// </summary>
        private readonly int[] _InfoMappingCodesDeviceCoils = { 0x0700, 0x0800 };
        private readonly int[] _InfoMappingCodesDeviceHoldingRegister = { 0x0A00 };
        /// <summary>
        /// These are the default values for "generate default", in this order. Every entry must
        /// exist in _InfoMappingCodesAll.
        /// </summary>
        private int[] _InfoMappingCodesDefault = { 0x02F5, 0x2F6, 0x02F7, 0x02F8, 0x02F9, 0x0300, 0x00 };


        /// <summary>
        /// Each id here is observed with OnLabelChanged, which matches e.DDIdentifier against the
        /// ToString of each id. Ids with no branch there, such as label_offset, are observed but
        /// change nothing.
        /// </summary>
        private readonly DeviceDriver.enumTLO[] _LabelIdsToObserve = { enumTLO.label_iocard, enumTLO.label_channel,
                                         enumTLO.label_longtag, enumTLO.label_register,
                                         enumTLO.label_endregister, enumTLO.label_info_code,
                                         enumTLO.label_mapping_code, enumTLO.label_info_error,
                                         enumTLO.label_register_error, enumTLO.label_offset,
                                         enumTLO.label_start, enumTLO.label_order, enumTLO.label_modbus_tab_table,
                                         enumTLO.label_modbus_tab_generate,
                                         enumTLO.label_btn_generate, enumTLO.label_btn_generate_default,
                                         enumTLO.label_button_refresh, enumTLO.label_button_apply,
                                         enumTLO.label_button_import, enumTLO.label_button_export,
                                         enumTLO.label_lock_message,
                                         enumTLO.label_csv_header_modbus_map,
                                         enumTLO.label_file_read_error, enumTLO.label_warnings_same_value,
                                         enumTLO.label_error_double_entries,
                                         enumTLO.label_error_register_range,
                                         enumTLO.label_error_incomplete_mapping,
                                         enumTLO.msg_deleteentry_modbus, enumTLO.msg_deleteentry_generate_map,
                                         enumTLO.var_device_name,
                                         enumTLO.label_flag, enumTLO.label_value,
                                         enumTLO.label_delete_complete_list,
                                         enumTLO.msg_number_dropped_records_in_import};

        #endregion

        #region Members: Immutable bitmaps

        /// <summary>
        /// One bitmap instance is shared. The constructor puts it in both header delete cells, and
        /// SetGridRowData, btngeneratedefault_Click and GenerateTableAfterEdit put it in row cells.
        /// </summary>
        private Bitmap _bmpDeleteImage = new Bitmap(Path.Combine(CConfiguration.UIConfigurationPath, _DeleteFilename));

        #endregion

        #region Members: Private variables

        private string _msgDeleteEntryModBusList = "";
        private string _msgDeleteEntryGenerateMap = "";
        private string _msgTitle = "";
        /// <summary>
        /// Set once a non-empty list has been deserialized. OnConnectionStateChanged reloads on
        /// reconnect only after this is true.
        /// </summary>
        private bool _gotInitialList = false;
        /// <summary>
        /// Set by grid edits, deletions, a successful import and generation, and cleared by refresh
        /// and Apply. It is one of the four conditions that enable Apply.
        /// </summary>
        private bool _hasValueChanged = false;
        /// <summary>
        /// Recomputed by every ErrorHandling pass: true at the start, false once AddErrorEntry
        /// records an error-level entry. Warnings leave it true.
        /// </summary>
        private bool _isTableCorrect = false;
        /// <summary>
        /// Question shown by UserAcknowledgesDeletion before a whole grid is cleared.
        /// </summary>
        private string _labelDeleteAllEntriesMessage = String.Empty;
        /// <summary>
        /// Format string passed to String.Format with the dropped record count as its only
        /// argument, so {0} in the label becomes the count.
        /// </summary>
        private string _msgNumberDroppedRecordsInImport = String.Empty;

        /// <summary>
        /// Cell value captured in BeforeEdit for register and mapping code cells. AfterEdit
        /// restores it when the final text was invalid. Both grids share this field.
        /// </summary>
        private object _lastEditValue = null;
        /// <summary>
        /// Result of the last ChangeEdit validation of register or mapping code text in either
        /// grid. AfterEdit reads it to decide whether to restore _lastEditValue.
        /// </summary>
        private bool _isEditValueValid = false;

        /// <summary>
        /// Error list texts delivered by OnLabelChanged. The double-entry text is put in front of
        /// the long tag of each overlapping row.
        /// </summary>
        private string _warningsSameValue;
        private string _errorDoubleEntries;
        private string _errorRegisterRange;
        private string _errorIncompleteMapping;

        #endregion

        #region Members: Info code <-> Mapping code mapping

        /// <summary>
        /// Key is the observed label id as text, and the value is its slot in
        /// _infoMappingCodeLabels. OnInfoCodeLabelChanged looks up e.DDIdentifier here.
        /// </summary>
        private System.Collections.Hashtable _infoMappingCodeLabelIds;
        /// <summary>
        /// Same lookup for the generation order labels, with slots 0 to 4 in _generationOrderItem.
        /// </summary>
        private System.Collections.Hashtable _orderGenerationLabelIds;
        /// <summary>
        /// Localized value labels by slot, aligned with _InfoMappingCodesAll. These texts fill the
        /// value combos and are written into value cells, and the reverse lookups compare cell text
        /// with them.
        /// </summary>
        private string[] _infoMappingCodeLabels;
        /// <summary>
        /// Combined code to slot, built from _InfoMappingCodesAll in OnInitialized.
        /// </summary>
        private System.Collections.Hashtable _infoMappingsCodesLabelIndex;
        /// <summary>
        /// Localized texts of the five generation orders. They are added to the combo once.
        /// </summary>
        private object[] _generationOrderItem;

        #endregion

        /// <summary>
        /// Direction used by SortMethod. It stays ascending, and ErrorHandling and SetPlaceHolder
        /// walk the rows assuming ascending start registers.
        /// </summary>
        private SortFlags _sortDirection = SortFlags.Ascending;
        /// <summary>
        /// The instrument model. It stays null until the first list notification, after which
        /// OnModBusListChanged assigns a list whose InstrumentItems array is never null. Edits,
        /// import and generation change its items and serialize it back.
        /// </summary>
        private InstrumentItemList _instrumentsList = null;

        /// <summary>
        /// Last XML received or written. Each notification is compared with it so unchanged values
        /// are skipped.
        /// </summary>
        private string _modBusListXmlDoc = null;

        /// <summary>
        /// Register type this instance edits, set once in OnInitialized from the init parameter.
        /// </summary>
        private uint _registerType = _RegisterTypeCoils;
        /// <summary>
        /// GUI start register for generation. It changes only when the offset box is left with a
        /// valid value, or through generate default, which sets 13.
        /// </summary>
        private uint _registerOffset = _DeviceToGuiRegisterOffset;

        /// <summary>
        /// Swap option from the observed variable. GetModBusTypeFromGrid copies it into every
        /// mapping rebuilt from grid rows.
        /// </summary>
        private uint _iSwapOption;

        /// <summary>
        /// Prefix of the message shown when an import throws; the exception message follows after a
        /// space.
        /// </summary>
        private string _labelFileReadErrorText = "File read error: ";
        private string _csvHeader = "csv header";

        #region Members: Address learning

        /// <summary>
        /// True while the observed addressing method equals the automatic value. It disables most
        /// editing controls and grid handlers. On the input register panel it also makes each new
        /// list trigger a default generation.
        /// </summary>
        private bool _adressingMethodAuto = false;

        #endregion

        /// <summary>
        /// Guards the registration of OnModBusListChanged in OnRefreshModbusList, so repeated
        /// refreshes do not add further observers.
        /// </summary>
        private bool _isobserve = false;

        #region Constructor and Disposer

        public ctrlModBusList()
        {
            InitializeComponent();

            // Create empty column
            Column colite;
            // Appends an unnamed, read-only column after the designer's named columns. The header
            // border between the delete column and this one is drawn vertically.
            colite = _modBusTable.Cols.Add();
            colite.AllowEditing = false;
            colite.AllowSorting = false;
            colite.ImageAlign = ImageAlignEnum.CenterCenter;
            colite.Width = -1;
            CellBorder cb;
            // GetCellRange(0, Index - 1, 0, Index) covers the header cells of the delete column
            // and the new column.
            cb = _modBusTable.GetCellRange(0, colite.Index - 1, 0, colite.Index).StyleNew.Border;
            cb.Direction = BorderDirEnum.Vertical;
            cb.Color = SystemColors.ControlDark;

            // Create empty column
            colite = _generateTable.Cols.Add();
            colite.AllowEditing = false;
            colite.AllowSorting = false;
            colite.ImageAlign = ImageAlignEnum.CenterCenter;
            colite.Width = -1;
            cb = _generateTable.GetCellRange(0, colite.Index - 1, 0, colite.Index).StyleNew.Border;
            cb.Direction = BorderDirEnum.Vertical;
            cb.Color = SystemColors.ControlDark;

            // Register event handlers
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.btnapply.Click += new System.EventHandler(this.btnapply_Click);
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);

            // Set Delete Picture
            _generateTable.SetCellImage(0, _generateTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
            _modBusTable.SetCellImage(0, _modBusTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region Operation Functions

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // The label catalogue supplies the first text for each id. The observers registered
            // below replace it when the observed label changes.
            CLabel l_ddLabels = new CLabel();
            CLabelCommon.AddLabels(l_ddLabels);

            _infoMappingCodeLabelIds = new System.Collections.Hashtable();
            _orderGenerationLabelIds = new System.Collections.Hashtable();
            // Sized to the enum ranges walked below: five generation order ids and 36 value label
            // ids. The loops index by distance from the first id, so a longer range would run past
            // these arrays.
            _generationOrderItem = new object[5];
            _infoMappingCodeLabels = new string[36];
            _infoMappingsCodesLabelIndex = new System.Collections.Hashtable();
            // Maps each combined code to its position in _InfoMappingCodesAll, so a code can be
            // turned into its label. Codes missing from that array throw when looked up through a
            // cast.
            for (int i = 0; i < _InfoMappingCodesAll.Length; i++)
            {
                _infoMappingsCodesLabelIndex.Add(_InfoMappingCodesAll[i], i);
            }

            // The init parameter is read again for each comparison. A value that matches no branch
            // keeps the field's default, coils.
            if (GetInitParameter(_InitLabel) == _LabelInputStatus)
            {
                _registerType = _RegisterTypeInputStatus;
            }
            else if (GetInitParameter(_InitLabel) == _LabelInputRegister)
            {
                _registerType = _RegisterTypeInputRegister;
            }
            else if (GetInitParameter(_InitLabel) == _LabelCoils)
            {
                _registerType = _RegisterTypeCoils;
            }
            else if (GetInitParameter(_InitLabel) == _LabelHoldingRegister)
            {
                _registerType = _RegisterTypeHoldingRegister;
            }
            
            // Observe labels
            for (enumTLO labelid = enumTLO.en_info_mapping_code_device_status; labelid <= enumTLO.en_info_mapping_code_device_variable_status; labelid++)
            {
                // The label ids from device status through device variable status map one to one
                // onto slots 0..35 of _infoMappingCodeLabels. These must stay in step with
                // _InfoMappingCodesAll, which has the same 36 entries.
                _infoMappingCodeLabelIds.Add(labelid.ToString(), (int)labelid - (int)enumTLO.en_info_mapping_code_device_status);
                _infoMappingCodeLabels[(int)labelid - (int)enumTLO.en_info_mapping_code_device_status] = LocalizeText(l_ddLabels.GetLabel(labelid));
                // The observer name is the same id text used as the key in
                // _infoMappingCodeLabelIds, which lets OnInfoCodeLabelChanged find the slot from
                // e.DDIdentifier.
                AddObserver(labelid.ToString(), enumSDKStdAttributeObserver.enSDKScToPV,
                                    OnInfoCodeLabelChanged);
            }

            for (enumTLO labelid = enumTLO.en_index; labelid <= enumTLO.en_number_observed_variables_of_response; labelid++)
            {
                // The five generation order labels fill combo positions 0..4, matching the
                // _GenerationOrder* constants.
                _orderGenerationLabelIds.Add(labelid.ToString(), (int)labelid - (int)enumTLO.en_index);
                // The slot is the distance from en_index, so the first id lands at position 0,
                // which is _GenerationOrderIndex.
                _generationOrderItem[(int)labelid - (int)enumTLO.en_index] = LocalizeText(l_ddLabels.GetLabel(labelid));
                AddObserver(labelid.ToString(), enumSDKStdAttributeObserver.enSDKScToPV,
                                    OnGenerationOrderItemChanged);
            }

            // The combo gets a snapshot of the labels, so later label changes update
            // _generationOrderItem but not the items already shown.
            comboBoxGenerationOrder.Items.AddRange(_generationOrderItem);
            // Index order is preselected; btngeneratedefault_Click also resets to it.
            comboBoxGenerationOrder.SelectedIndex = _GenerationOrderIndex;

            // Generate table init
            GenerateTableAddEmptyRow();
            // The empty input row must exist before editing starts, and the combo needs
            // _registerType and the labels set above.
            GenerateTableCreateSelectionLabels();

            // Observe labels
            foreach (enumTLO labelid in _LabelIdsToObserve)
            {
                // All these labels share one handler that dispatches on the identifier.
                AddObserver(labelid.ToString(), enumSDKStdAttributeObserver.enSDKScToPV,
                                OnLabelChanged);
            }


            // OnadressingmethodChanged sets _adressingMethodAuto, which OnRefreshinstrumentlist,
            // OnModBusListChanged and most grid handlers read.
            AddObserver(enumTLO.var_addressing_method.ToString(), ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.enSDKScToPV,
                                        OnadressingmethodChanged);

            // The swap option is kept for GetModBusTypeFromGrid.
            AddObserver(enumTLO.var_modbus_swap.ToString(), ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.enSDKScToPV,
                            OnSwapOptionChanged);

            // With standard access the list is only observed, and refresh and apply are not
            // offered. Otherwise the list is first read from the device through method calls, and
            // the observer is registered when those complete.
            if (ViewContainer.SdkAccessType == enumSDKAccessType.enSDKAccessStandard)
            {
                btnapply.Visible = false;
                btnrefresh.Visible = false;
                AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType,
                       enumSDKStdAttributeObserver.enSDKScToPV,
                       OnModBusListChanged);
                _isobserve = true;
            }
            else
            {
                ReadInstrumentList();
            }
            // Auto refresh calls AutoRefreshNotification, but only while CanExecuteAutoRefresh
            // allows it.
            InitializeAutoRefresh(new System.ComponentModel.Container());
        }

        /// <summary>
        /// Auto refresh is held off while Apply is enabled, so pending edits are not overwritten by
        /// a device read.
        /// </summary>
        protected override bool CanExecuteAutoRefresh()
        {
            bool result = base.CanExecuteAutoRefresh();
            result = result && !btnapply.Enabled;
            return result;
        }

        protected override void AutoRefreshNotification()
        {
            // An auto refresh behaves like the Refresh button: it clears the grid and reads the
            // list again.
            StartRefreshDeviceData();
        }

        protected override void OnUserLevelUpdate()
        {
            // Only the read-only case is handled here. Editing, the delete column and the tab
            // buttons are removed.
            if (!UserLevelAllowsWriting)
            {
                UpdateButtons();
                _modBusTable.AllowEditing = false;
                _modBusTable.Cols[CCOL_DELETE].Visible = false;
                selectTable.Visible = false;
                selectGenerate.Visible = false;
                // With the tab buttons hidden, the table panel moves up into their position.
                tablePanel.Top = selectTable.Top;
            }
        }

        protected override void OnConnectionStateChanged(enumSDKConnectionState state)
        {
            base.OnConnectionStateChanged(state);

            // Reconnecting in direct access reloads the list, but only once a first list has
            // arrived.
            if (ViewContainer.SdkAccessType == enumSDKAccessType.enSDKAccessDirect && state == enumSDKConnectionState.enSDKConnectionSuccess)
            {
                if (_gotInitialList)
                {
                    // Calling the Refresh handler also drops unapplied edits and clears the grid
                    // before the list is read again.
                    btnrefresh_Click(this, EventArgs.Empty);
                }
            }
        }

        private void ReadInstrumentList()
        {
            // Clearing the cached XML makes the next list notification count as a change, even if
            // its XML matches the previous one.
            _modBusListXmlDoc = string.Empty;

            // Instantiate the method object
            ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_instrument_list), null,
                                        new EventHandler(OnRefreshinstrumentlist));
        }

        private void OnRefreshinstrumentlist(object sender, EventArgs e)
        {
            CSdkAsyncStatus status = sender as CSdkAsyncStatus;
            if (status != null)
            {
                // The callback also fires for intermediate states. Any other status ends the read,
                // and the next step runs whatever the outcome.
                if (status.Status != enumSDKAsyncStatus.enSDKAsyncStatusInProgress
                                && status.Status != enumSDKAsyncStatus.enSDKAsyncStatusWaitingForMessage)
                {
                    // In auto addressing, the Modbus list is not read separately; the instrument
                    // list observer drives the update.
                    if (_adressingMethodAuto)
                    {
                        AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType,
                                enumSDKStdAttributeObserver.enSDKScToPV,
                               OnModBusListChanged);
                        _isobserve = true;
                    }
                    else
                    {
                        // Reads the Modbus list next. When that completes, OnRefreshModbusList
                        // registers the list observer.
                        ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_modbus_list), null,
                                                                new EventHandler(OnRefreshModbusList));
                    }
                }
            }
        }

        private bool IsInputRegister()
        {
            // Only the input register panel offers gateway rows and default generation.
            return (_registerType == _RegisterTypeInputRegister);
        }

        private bool IsRegister()
        {
            // Both register types accept any start register from 1 to 65536, while coils and input
            // status need starts of the form 8*n+1.
            return (_registerType == _RegisterTypeInputRegister) || (_registerType == _RegisterTypeHoldingRegister);
        }


        private void OnRefreshModbusList(object sender, EventArgs e)
        {
            CSdkAsyncStatus status = sender as CSdkAsyncStatus;
            if (status != null)
            {
                if (status.Status != enumSDKAsyncStatus.enSDKAsyncStatusInProgress
                                && status.Status != enumSDKAsyncStatus.enSDKAsyncStatusWaitingForMessage)
                {
                    // The observer is registered only once, even when several refreshes complete.
                    if (!_isobserve && ViewContainer != null)
                    {
                        AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType,
                                enumSDKStdAttributeObserver.enSDKScToPV,
                               OnModBusListChanged);
                        _isobserve = true;
                    }

                }
            }
        }

        private void OnModBusListChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender,
                                         ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            // A value that is not a string is treated like null.
            string item = e.NewValue as string;
            // Identical XML is ignored, which also skips the echo of the value this control just
            // wrote in StoreModbusList.
            if (_modBusListXmlDoc != item)
            {
                _modBusListXmlDoc = item;
                // A fresh model replaces the old one before parsing.
                _instrumentsList = new InstrumentItemList();
                _instrumentsList.InstrumentItems = new InstrumentItemType[0];

                // A null or empty value resets the list to no instruments but leaves the grid as
                // it is.
                if (item != null)
                {
                    if (item != "")
                    {
                        _gotInitialList = true;
                        //Create an XML Serializer
                        XmlSerializer s =
                            new XmlSerializer(typeof(InstrumentItemList));

                        StringReader st = new StringReader(item);
                        XmlTextReader x = new XmlTextReader(st);
                        // The resolver is cleared so the XML cannot pull in external entities.
                        x.XmlResolver = null;

                        //Deserialize the values
                        _instrumentsList = (InstrumentItemList)s.Deserialize(x);

                        if (_adressingMethodAuto && IsInputRegister())
                        {
                            // The delete-all flag makes generation drop every existing input
                            // register mapping first. Generate default fills the value table with
                            // _InfoMappingCodesDefault from register 13, so each new list gets the
                            // default map rebuilt from scratch.
                            GenerateDeleteAllMappingsFlag.Checked = true;
                            btngeneratedefault_Click(null, EventArgs.Empty);
                            btngenerate_Click(null, EventArgs.Empty);
                            // In auto addressing the generate table is filled only to drive this
                            // one-time generation. It is then emptied again down to the header row
                            // and the trailing empty input row.
                            _generateTable.Rows.RemoveRange(1, _generateTable.Rows.Count - 2);
                        }

                        // The serializer leaves InstrumentItems as null when the XML has no items.
                        // An empty array keeps later loops valid.
                        if (_instrumentsList.InstrumentItems == null)
                        {
                            _instrumentsList.InstrumentItems = new InstrumentItemType[0];
                        }
                        UpdateModBusList(_instrumentsList);
                        // The list is sorted first so that SetPlaceHolder sees the rows in
                        // register order. It is sorted again afterwards so that the inserted
                        // filler rows land between the mapped rows.
                        SortMethod();
                        SetPlaceHolder();
                        SortMethod(); //for empty space
                        ErrorHandling();
                    }
                }
            }
        }

        private void OnSwapOptionChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender,
                                         ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            // Convert.ToUInt16 returns 0 for a null value, so a missing swap option is stored as
            // 0.
            _iSwapOption = Convert.ToUInt16(e.NewValue);
        }

        private void UpdateModBusList(InstrumentItemList modbusList)
        {
            // All rows, fillers included, are removed first. The caller rebuilds the fillers after
            // sorting.
            ClearModbusList();
            StringBuilder sb = new StringBuilder();
            foreach (InstrumentItemType elem in modbusList.InstrumentItems)
            {
                // IO card 0 entries are never listed. Gateway entries (IO card 251) appear only on
                // the input register panel.
                if (elem.IOCard != 0)
                {
                    if (elem.IOCard != 251 || IsInputRegister())
                    {
                        sb.Append(elem.LongTag);
                        sb.Append(_ComboBoxItemSeparator);
                    }
                }
            }
            // The long-tag combo is built before rows are added, so the list offers every eligible
            // instrument, including those without mappings.
            _modBusTable.Cols[CCOL_LONGTAG].ComboList = sb.ToString();
            foreach (InstrumentItemType elem in modbusList.InstrumentItems)
            {
                if (elem.IOCard != 0)
                {
                    if (elem.IOCard != 251 || IsInputRegister())
                    {
                        // Each mapping of this register type becomes one row, in list order; the
                        // rows are sorted afterwards.
                        AddDeviceMappingsToGrid(elem);
                    }
                }
            }
            // Keeps the list that was passed in, which after an import is a shallow copy of the
            // array over the same item objects.
            _instrumentsList = modbusList;
        }

        private void StoreModbusList(InstrumentItemList modbuslist)
        {
            // Serializes the whole list with all register types, not only the grid rows of this
            // panel.
            XmlSerializer s = new XmlSerializer(typeof(InstrumentItemList));
            StringWriter sw = new StringWriter();
            XmlWriter writer = new XmlTextWriter(sw);
            s.Serialize(writer, modbuslist);
            // The cache is updated before WriteValue, so the notification for this value compares
            // equal whenever it arrives.
            _modBusListXmlDoc = sw.ToString();
            WriteValue(enumTLO.var_instrument_item_list.ToString(), _modBusListXmlDoc);
            sw.Close();
            writer.Close();
        }

        private void ClearModbusList()
        {
            // The null check allows a call before the designer code has created the grid.
            if ((_modBusTable != null) && (_modBusTable.Rows.Count > 1))
            {
                // Row 0 is the header and is always kept.
                _modBusTable.Rows.RemoveRange(1, _modBusTable.Rows.Count - 1);
            }
        }

        private void OnadressingmethodChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender,
                                              ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            CLabel l_ddLabels = new CLabel();
            CLabelCommon.AddLabels(l_ddLabels);

            // Every notification that carries a value, including the first one, updates the
            // controls to the current addressing method.
            if (e.NewValue != null)
            {
                // The label value of en_addressing_method_auto is compared numerically with the
                // new value. Any other number means manual addressing.
                if (l_ddLabels.GetValue(enumTLO.en_addressing_method_auto) == Convert.ToInt32(e.NewValue))
                {
                    _adressingMethodAuto = true;
                }
                else
                {
                    _adressingMethodAuto = false;
                }

                offset.Enabled = !_adressingMethodAuto;
                order.Enabled = !_adressingMethodAuto;
                offsettextBox.Enabled = !_adressingMethodAuto;
                comboBoxGenerationOrder.Enabled = !_adressingMethodAuto;
                panel2.Enabled = !_adressingMethodAuto;
                _generateTable.Enabled = !_adressingMethodAuto;
                btngeneratedefault.Enabled = !_adressingMethodAuto;
                btngenerate.Enabled = !_adressingMethodAuto;
                // Import and Export are also gated by PrivateDialogEnabled, since both open file
                // dialogs.
                btnImport.Enabled = !_adressingMethodAuto && PrivateDialogEnabled();
                // Export also needs a table without errors, as in UpdateButtons.
                btnExport.Enabled = _isTableCorrect && !_adressingMethodAuto && PrivateDialogEnabled();
                _errorListTable.Enabled = !_adressingMethodAuto;
                ControlPanel.Enabled = !_adressingMethodAuto;
                // These two labels keep the Visible setting from the designer; only Enabled
                // follows the mode here.
                labelmessage.Enabled = _adressingMethodAuto;
                labellockmessage.Enabled = _adressingMethodAuto;
                GenerateDeleteAllMappingsFlag.Enabled = !_adressingMethodAuto;
                _defaultButtonGroupBox.Enabled = !_adressingMethodAuto;
                _generateGroupBox.Enabled = !_adressingMethodAuto;



                // Refresh and Apply appear only in manual mode with non-standard access, which
                // matches the hiding done in OnInitialized for standard access.
                btnrefresh.Visible = (!_adressingMethodAuto) && (ViewContainer.SdkAccessType != enumSDKAccessType.enSDKAccessStandard);
                btnapply.Visible = (!_adressingMethodAuto) && (ViewContainer.SdkAccessType != enumSDKAccessType.enSDKAccessStandard);
                // Default generation is offered on the input register panel in either mode.
                _defaultButtonGroupBox.Visible = IsInputRegister();
                btngeneratedefault.Visible = IsInputRegister();
            }

        }

        private void OnInfoCodeLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender,
                                            ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
            {
                // Only ids registered in OnInitialized have a slot. Other ids just rebuild the
                // combo.
                if (_infoMappingCodeLabelIds.Contains(e.DDIdentifier))
                {
                    int index = (int)_infoMappingCodeLabelIds[e.DDIdentifier];
                    _infoMappingCodeLabels[index] = LocalizeText(e.NewValue);
                }
                // Only the generate combo is rebuilt here. The map grid's value combo is rebuilt
                // in BeforeEdit, and cells that already hold the old text keep it.
                GenerateTableCreateSelectionLabels();
            }
        }

        private void OnGenerationOrderItemChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender,
                                            ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
            {
                if (_orderGenerationLabelIds.Contains(e.DDIdentifier))
                {
                    int index = (int)_orderGenerationLabelIds[e.DDIdentifier];
                    _generationOrderItem[index] = LocalizeText(e.NewValue);
                }
            }
        }

        private void OnLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender,
                                            ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
            {
                // Non-string values are ignored. Each branch returns after a match. The last four
                // do not, but their identifiers differ, so at most one of them applies.
                if (e.NewValue is string)
                {
                    string item = LocalizeText(e.NewValue);
                    // Header cells of _modBusTable are in row 0 and are addressed by column name.
                    if (e.DDIdentifier == enumTLO.label_iocard.ToString())
                    {
                        _modBusTable[0, CCOL_IOCARD] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_channel.ToString())
                    {
                        _modBusTable[0, CCOL_CHANNEL] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_longtag.ToString())
                    {
                        _modBusTable[0, CCOL_LONGTAG] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_register.ToString())
                    {
                        _modBusTable[0, CCOL_REGISTER] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_endregister.ToString())
                    {
                        _modBusTable[0, CCOL_ENDREGISTER] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_start.ToString())
                    {
                        offset.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_order.ToString())
                    {
                        order.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_modbus_tab_table.ToString())
                    {
                        selectTable.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_modbus_tab_generate.ToString())
                    {
                        selectGenerate.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_btn_generate.ToString())
                    {
                        btngenerate.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_btn_generate_default.ToString())
                    {
                        btngeneratedefault.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_button_refresh.ToString())
                    {
                        btnrefresh.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_button_apply.ToString())
                    {
                        btnapply.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_button_import.ToString())
                    {
                        btnImport.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_button_export.ToString())
                    {
                        btnExport.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_lock_message.ToString())
                    {
                        labelmessage.Text = item;
                        labellockmessage.Text = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_csv_header_modbus_map.ToString())
                    {
                        _csvHeader = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_file_read_error.ToString())
                    {
                        _labelFileReadErrorText = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_warnings_same_value.ToString())
                    {
                        _warningsSameValue = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_error_double_entries.ToString())
                    {
                        _errorDoubleEntries = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_error_register_range.ToString())
                    {
                        _errorRegisterRange = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_error_incomplete_mapping.ToString())
                    {
                        _errorIncompleteMapping = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_info_error.ToString())
                    {
                        _errorListTable[0, CCOL_INFO_ERROR] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_register_error.ToString())
                    {
                        _errorListTable[0, CCOL_REGISTER_ERROR] = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.msg_deleteentry_modbus.ToString())
                    {
                        _msgDeleteEntryModBusList = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.msg_deleteentry_generate_map.ToString())
                    {
                        _msgDeleteEntryGenerateMap = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.var_device_name.ToString())
                    {
                        _msgTitle = item;
                        return;
                    }
                    if (e.DDIdentifier == enumTLO.label_flag.ToString())
                    {
                        GenerateDeleteAllMappingsFlag.Text = item;
                    }
                    if (e.DDIdentifier == enumTLO.label_value.ToString())
                    {
                        // The value column header is shared by the map grid and the generate grid.
                        _modBusTable[0, CCOL_INFOCODE] = item;
                        _generateTable[0, CCOL_INFOCODE] = item;
                    }
                    if (e.DDIdentifier == enumTLO.label_delete_complete_list.ToString())
                    {
                        _labelDeleteAllEntriesMessage = item;
                    }
                    if (e.DDIdentifier == enumTLO.msg_number_dropped_records_in_import.ToString())
                    {
                        _msgNumberDroppedRecordsInImport = item;
                    }
                }
            }
        }

        private void AddDeviceMappingsToGrid(InstrumentItemType item)
        {
            if (item.ModBusList != null)
            {
                foreach (ModBusType mapping in item.ModBusList)
                {
                    // Mappings of other register types stay in the model but get no row on this
                    // panel.
                    if (mapping.RegisterType == _registerType)
                    {
                        _modBusTable.Rows.Add(); // Create a new row with default settings
                        // The start and end register arguments are ignored when a mapping is
                        // given, because the range comes from the mapping.
                        SetGridRowData(_modBusTable.Rows.Count - 1, item, mapping, 0, 0);
                    }
                }
            }
        }

        private void SetGridRowData(int row, InstrumentItemType desc, ModBusType mapping, uint startRegister, uint endRegister)
        {
            // UserData holds the instrument for mapped rows and null for filler rows.
            // SetPlaceHolder, CopyModbusList, the export and the edit handlers tell the two kinds
            // apart by this. Callers pass either both desc and mapping or neither, so desc is set
            // whenever mapping is.
            if (desc != null)
            {
                _modBusTable[row, CCOL_LONGTAG] = desc.LongTag;
                _modBusTable[row, CCOL_IOCARD] = desc.IOCard;
                _modBusTable[row, CCOL_CHANNEL] = desc.Channel;
                _modBusTable.Rows[row].UserData = desc;
            }
            else
            {
                _modBusTable[row, CCOL_LONGTAG] = string.Empty;
                _modBusTable[row, CCOL_IOCARD] = string.Empty;
                _modBusTable[row, CCOL_CHANNEL] = string.Empty;
                _modBusTable.Rows[row].UserData = null;
            }
            if (mapping != null)
            {
                // The GUI start is the device register plus one.
                _modBusTable[row, CCOL_REGISTER] = mapping.RegisterNumber + _DeviceToGuiRegisterOffset;
                // For example, device register 12 with information code 2 (two registers) shows 13
                // to 14, and information code 4 (eight registers) at device register 0 shows 1 to
                // 8.
                _modBusTable[row, CCOL_ENDREGISTER] = mapping.RegisterNumber + _DeviceToGuiRegisterOffset + GetRegisterLength(mapping.InformationCode) - 1;
                // Gateway rows (IO card 251) whose information and mapping code are both 0 are
                // shown with blank value and mapping code cells, so they read as unassigned slots
                // rather than as the label for code 0x0000.
                if ((mapping.InformationCode == 0) && (mapping.MappingCode == 0) && (desc.IOCard == 251))
                {
                    _modBusTable[row, CCOL_INFOCODE] = string.Empty;
                    _modBusTable[row, CCOL_MAPPINGCODE] = string.Empty;
                    _modBusTable.SetCellImage(row, _modBusTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
                }
                else
                {
                    // Element 0 of the result is the label slot, and element 1 is the raw mapping
                    // code.
                    int[] infoMappingCode = GetInfoMappingCode(mapping.InformationCode, mapping.MappingCode);
                    _modBusTable[row, CCOL_INFOCODE] = _infoMappingCodeLabels[infoMappingCode[0]];
                    // The mapping code cell is filled only when the label does not imply the code.
                    // For example, info 2 with mapping 0xF6 shows only its label, while info 4
                    // with mapping 3 shows the generic info 4 label and 3.
                    if (HasMappingCode((mapping.InformationCode << 8) + mapping.MappingCode))
                    {
                        _modBusTable[row, CCOL_MAPPINGCODE] = infoMappingCode[1];
                    }
                    else
                    {
                        _modBusTable[row, CCOL_MAPPINGCODE] = string.Empty;
                    }
                    _modBusTable.SetCellImage(row, _modBusTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
                }
            }
            else
            {
                // Filler rows show only their register range.
                _modBusTable[row, CCOL_INFOCODE] = string.Empty;
                _modBusTable[row, CCOL_MAPPINGCODE] = string.Empty;
                _modBusTable[row, CCOL_REGISTER] = startRegister;
                _modBusTable[row, CCOL_ENDREGISTER] = endRegister;
            }
            int temp = _modBusTable.Cols[CCOL_INFOCODE].Index;
            // Vertical borders are drawn on the value cell and the delete cell of each row set
            // here.
            CellBorder cb = _modBusTable.GetCellRange(row, temp).StyleNew.Border;
            cb.Direction = BorderDirEnum.Vertical;
            cb = _modBusTable.GetCellRange(row, _modBusTable.Cols[CCOL_DELETE].Index, row, _modBusTable.Cols[CCOL_DELETE].Index).StyleNew.Border;
            cb.Direction = BorderDirEnum.Vertical;
            cb.Color = SystemColors.ControlDark;
        }

        private void ErrorHandling()
        {
            // The table counts as correct until AddErrorEntry records an error.
            _isTableCorrect = true;
            if (_errorListTable.Rows.Count > 1)
            {
                _errorListTable.Rows.RemoveRange(1, _errorListTable.Rows.Count - 1);
            }

            Hashtable htmapping = new Hashtable();

            for (int i = 1; i < _modBusTable.Rows.Count; i++)
            {
                // Colors are reset first, so the red and yellow marks reflect only this pass.
                _modBusTable.Rows[i].StyleNew.BackColor = Color.Transparent;
            }
            for (int i = 1; i < _modBusTable.Rows.Count; i++)
            {
                // Completeness is checked only on rows with a long tag; filler rows have an empty
                // one. A row fails when it has no value, when a required mapping code is out of
                // range, or when it holds a mapping code that its value does not take.
                if (_modBusTable[i, CCOL_LONGTAG].ToString() != string.Empty)
                {
                    if (_modBusTable[i, CCOL_INFOCODE].ToString() == string.Empty)
                    {
                        AddErrorEntry(_errorIncompleteMapping, i, true);
                    }
                    else
                    {
                        uint infoMappingCode = GetInfoMappingCodeFromGrid(i);
                        if (HasMappingCode(infoMappingCode))
                        {
                            if (!TestMappingCodeIsValid(_modBusTable[i, CCOL_MAPPINGCODE].ToString(), (int)infoMappingCode >> 8))
                            {
                                AddErrorEntry(_errorIncompleteMapping, i, true);
                            }
                        }
                        else
                        {
                            if (_modBusTable[i, CCOL_MAPPINGCODE].ToString() != string.Empty)
                            {
                                AddErrorEntry(_errorIncompleteMapping, i, true);
                            }
                        }

                    }
                }

                // Rows with a long tag or a value take part in the duplicate and overlap checks.
                if ((_modBusTable[i, CCOL_LONGTAG].ToString() != string.Empty) || (_modBusTable[i, CCOL_INFOCODE].ToString() != string.Empty))
                {
                    string mappingCode = "";
                    if (_modBusTable[i, CCOL_MAPPINGCODE] != null)
                    {
                        mappingCode = _modBusTable[i, CCOL_MAPPINGCODE].ToString();
                    }
                    // The duplicate key joins long tag, IO card, value label and mapping code as
                    // plain text. Identical rows only raise a yellow warning and do not block
                    // Apply or Export.
                    string temp = _modBusTable[i, CCOL_LONGTAG].ToString() + _modBusTable[i, CCOL_IOCARD].ToString() + _modBusTable[i, CCOL_INFOCODE].ToString() + mappingCode  ;
                    if (!htmapping.Contains(temp))
                    {
                        htmapping.Add(temp, i);
                    }
                    else
                    {
                        AddErrorEntry(_warningsSameValue, (int)htmapping[temp], false);
                        AddErrorEntry(_warningsSameValue, i, false);
                    }
                    // The overlap check compares each row only with the next one, so it depends on
                    // the grid being sorted by start register. The last row is never compared.
                    if (i > 0 && i < _modBusTable.Rows.Count - 1)
                    {
                        // An unreadable start counts as _RegisterMaximum + 1 through
                        // GetStartRegister.
                        uint startRegister = GetStartRegister(i);
                        uint endRegister = Convert.ToUInt32(_modBusTable[i, CCOL_ENDREGISTER]);
                        uint nextStartRegister = GetStartRegister(i + 1);
                        // For example, a row covering 13..14 followed by a row starting at 14
                        // reports both rows.
                        if (nextStartRegister >= startRegister && nextStartRegister <= endRegister)
                        {
                            AddErrorEntry(_errorDoubleEntries + _modBusTable[i, CCOL_LONGTAG].ToString(), i, true);
                            AddErrorEntry(_errorDoubleEntries + _modBusTable[i + 1, CCOL_LONGTAG].ToString(), i + 1, true);
                        }
                    }
                }
            }

            // Only the last row with a long tag is checked against the upper range limit, and the
            // loop stops after that row. This relies on the sorted order.
            for (int i = _modBusTable.Rows.Count - 1; i > 0; i--)
            {
                if (_modBusTable[i, CCOL_LONGTAG].ToString() != string.Empty)
                {
                    // For example, a device variable starting at 65535 ends at 65536 and passes,
                    // while one starting at 65536 ends at 65537 and is flagged.
                    uint endRegister = Convert.ToUInt32(_modBusTable[i, CCOL_ENDREGISTER]);
                    if (endRegister > _RegisterMaximum)
                    {
                        AddErrorEntry(_errorRegisterRange, i, true);
                    }
                    break;
                }
            }

            // The button states follow the new _isTableCorrect.
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Import needs write permission, manual addressing and enabled dialogs. Export needs a
            // correct table instead of write permission.
            btnImport.Enabled = UserLevelAllowsWriting && !_adressingMethodAuto && PrivateDialogEnabled();
            btnExport.Enabled = _isTableCorrect && !_adressingMethodAuto && PrivateDialogEnabled();
            // Apply needs a correct table, write permission, an unapplied change and manual
            // addressing.
            btnapply.Enabled = _isTableCorrect && UserLevelAllowsWriting && _hasValueChanged && !_adressingMethodAuto;
            // Generate default is only offered for input registers.
            btngeneratedefault.Enabled = IsInputRegister() && !_adressingMethodAuto;

        }

        private void AddErrorEntry(string message, int row, bool error)
        {
            // Once a row is red it stays red, so a later warning cannot hide an error.
            if (_modBusTable.Rows[row].StyleNew.BackColor != Color.Red)
            {
                // A row first marked yellow still turns red when an error follows.
                _modBusTable.Rows[row].StyleNew.BackColor = error ? Color.Red : Color.Yellow;
            }
            _errorListTable.Rows.Add();
            int errorRow = _errorListTable.Rows.Count - 1;
            // The error entry copies the row's register cell, so the list shows where the problem
            // starts.
            _errorListTable[errorRow, CCOL_REGISTER_ERROR] = _modBusTable[row, CCOL_REGISTER];
            _errorListTable[errorRow, CCOL_INFO_ERROR] = message;
            _errorListTable.Rows[errorRow].StyleNew.BackColor = error ? Color.Red : Color.Yellow;
            if (error)
            {
                // Any error-level entry blocks Apply and Export through _isTableCorrect until the
                // next ErrorHandling pass.
                _isTableCorrect = false;
            }
        }

        /// <summary>
        /// Returns the GUI start register of a data row. A row index out of range, an unparsable
        /// cell, or a value outside 1..65536 gives _RegisterMaximum + 1. That value sorts after
        /// everything else and serves as the invalid marker.
        /// </summary>
        private uint GetStartRegister(int row)
        {
            uint startRegister = _RegisterMaximum + 1;
            if (row > 0 && row < _modBusTable.Rows.Count)
            {
                try
                {
                    // If the conversion fails, the invalid marker set above remains.
                    startRegister = Convert.ToUInt32(_modBusTable[row, CCOL_REGISTER].ToString());
                }
                catch { };
                // For example, a cell holding 0 or 70000 is outside 1 to 65536 and gives 65537.
                if (startRegister < _DeviceToGuiRegisterOffset || startRegister > (_RegisterMaximum - 1 + _DeviceToGuiRegisterOffset))
                {
                    startRegister = _RegisterMaximum + 1; //invalid register
                }
            }
            return startRegister;
        }


        private void selectTable_Click(object sender, EventArgs e)
        {
            // Both tab buttons are radio buttons with button appearance. The two panels share one
            // location, so visibility alone decides which one shows.
            selectGenerate.Checked = false;
            selectTable.Checked = true;
            generatePanel.Visible = false;
            tablePanel.Visible = true;
        }

        private void selectGenerate_Click(object sender, EventArgs e)
        {
            selectTable.Checked = false;
            selectGenerate.Checked = true;
            tablePanel.Visible = false;
            generatePanel.Visible = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Grid rows are grouped by long tag plus IO card, the same key that CopyModbusList
            // uses.
            System.Collections.Hashtable htmapping = new Hashtable();
            // These column names and format codes are the same sets that LoadModBusList passes to
            // CsvImport, so an exported file can be imported again.
            CsvExport csvImport = new CsvExport(new string[]
                                               {"ExpandedDeviceTypeCode", "DeviceId", "IO-Card", "Channel",
                                                "LongTag", "Register", "RegisterType", "InformationCode",
                                                "MappingCode"},
                                                new string[]{"x4", "x6", "i", "i", "s32", "i", "i", "i", "i"});
            for (int row = 1; row < _modBusTable.Rows.Count; row++)
            {
                // Filler rows have no instrument and are not exported.
                InstrumentItemType device = _modBusTable.Rows[row].UserData as InstrumentItemType;
                if (device != null)
                {
                    ModBusType gridMapping = GetModBusTypeFromGrid(row);
                    string tt = _modBusTable.GetData(row, CCOL_LONGTAG).ToString() +
                                _modBusTable.GetData(row, CCOL_IOCARD).ToString();
                    if (htmapping.Contains(tt))
                    {
                        System.Collections.ArrayList tempMap = (System.Collections.ArrayList)htmapping[tt];
                        tempMap.Add(gridMapping);
                    }
                    else
                    {
                        System.Collections.ArrayList tempMap = new System.Collections.ArrayList();
                        tempMap.Add(gridMapping);
                        htmapping.Add(tt, tempMap);
                    }
                }
            }

            System.Collections.ArrayList tolist = new System.Collections.ArrayList();
            if (_instrumentsList.InstrumentItems != null)
            {
                // Instruments are visited in model order, and each mapping becomes its own item
                // that holds one mapping, so sorting can interleave instruments by register.
                foreach (InstrumentItemType comp in _instrumentsList.InstrumentItems)
                {
                    string temp = comp.LongTag + comp.IOCard;
                    if (htmapping.ContainsKey(temp))
                    {
                        System.Collections.ArrayList listmap = (System.Collections.ArrayList)htmapping[temp];
                        foreach (ModBusType map in listmap)
                        {
                            InstrumentItemType mytemp = new InstrumentItemType();
                            mytemp.ExpandedDeviceTypeCode = comp.ExpandedDeviceTypeCode;
                            mytemp.DeviceId = comp.DeviceId;
                            mytemp.IOCard = comp.IOCard;
                            mytemp.Channel = comp.Channel;
                            mytemp.LongTag = comp.LongTag;
                            mytemp.ModBusList = new ModBusType[1];
                            mytemp.ModBusList[0] = map;

                            tolist.Add(mytemp);
                        }
                    }
                }
                // Exported rows are sorted by register through SortRegisterHelper.
                SortRegisterHelper sreg = new SortRegisterHelper();
                tolist.Sort(sreg);
            }
            
            // Each item holds exactly one mapping, built above, so index 0 is its only entry.
            foreach (InstrumentItemType comp in tolist)
            {
                ModBusType map;
                map = comp.ModBusList[0];

                // The register is exported in GUI numbering, the same numbering that import
                // expects.
                csvImport.Append(comp.ExpandedDeviceTypeCode, comp.DeviceId, comp.IOCard, comp.Channel,
                                 comp.LongTag, map.RegisterNumber + _DeviceToGuiRegisterOffset, map.RegisterType,
                                 map.InformationCode, map.MappingCode);
            }
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "ModBus List (*.csv)|*.csv";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.DefaultExt = "csv";
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.ValidateNames = true;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = CsvHelper.GetCsvExportFilename ("ModBus");
                // If writing fails, the save dialog opens again. Cancelling ends the loop.
                bool retry = true;
                while (retry)
                {
                    try
                    {
                        retry = false;
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // FileMode.Create replaces an existing file; the dialog has already
                            // asked before overwriting.
                            FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                            StreamWriter sw = new StreamWriter(fs);
                            sw.Write(csvImport.CsvData);
                            sw.Close();
                            fs.Close();
                        }
                    }
                    catch
                    {
                        // Any exception while writing reopens the dialog without showing a
                        // message.
                        retry = true;
                    }
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "ModBus List (*.csv)|*.csv";
            openFileDialog.FilterIndex = 1;
            openFileDialog.DefaultExt = "csv";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is read as UTF-8.
                    StreamReader sr = new StreamReader(openFileDialog.FileName, System.Text.Encoding.UTF8);
                    LoadModBusList(sr);
                    sr.Close();
                    // The change is marked only after LoadModBusList returns, so Apply stays
                    // disabled when loading throws.
                    _hasValueChanged = true;
                    UpdateButtons();
                }
                catch (Exception ex)
                {
                    CCommonUsed.ShowSdkErrorMessageBox(this.ViewContainer.SDKManager, this.ViewContainer.SdkModuleID,
                                                   _labelFileReadErrorText + " " + ex.Message);

                }
            }
        }

        private void LoadModBusList(StreamReader sr)
        {
            // htdevice keys the first parsed instrument per long tag, and htmapping collects all
            // valid mappings of this register type per long tag.
            System.Collections.Hashtable htdevice = new Hashtable();
            System.Collections.Hashtable htmapping = new Hashtable();
            // Same column names and format codes as the export in btnExport_Click.
            CsvImport csvexport = new CsvImport(new string[]
                                            {"ExpandedDeviceTypeCode", "DeviceId", "IO-Card", "Channel",
                                             "LongTag", "Register", "RegisterType", "InformationCode",
                                             "MappingCode"},
                                             new string[]{"x4", "x6", "i", "i", "s32", "i", "i", "i", "i"},
                                             new object[]{0, 0, 1, 0, string.Empty, 0, 0, 0, 0},
                                             new bool[]{false, false, false, false, true, true, true, true, true});
            // A file whose header cannot be started is reported through the FileLoadException that
            // the caller catches and shows.
            if (!csvexport.Start(sr))
            {
                throw new System.IO.FileLoadException();
            }
            int numberDroppedRecords = 0;
            // Each record read by Next is either grouped or counted as dropped.
            while (!csvexport.Finished)
            {
                object[] values = null;
                // A record that Next cannot read counts as dropped.
                if (csvexport.Next(out values))
                {
                    InstrumentItemType instrument = new InstrumentItemType();
                    bool valid = true;
                    int i = 0;
                    // Out-of-range fields are clamped to a default instead of dropping the record.
                    // Only the register, and the register type not matching this panel, cause a
                    // record to be dropped.
                    instrument.ExpandedDeviceTypeCode = Convert.ToUInt16(values[i]);
                    if (instrument.ExpandedDeviceTypeCode < 0 || instrument.ExpandedDeviceTypeCode > 65535)
                    {
                        instrument.ExpandedDeviceTypeCode = 0;
                    }
                    instrument.DeviceId = (int)values[++i];
                    if (instrument.DeviceId < 0 || instrument.DeviceId > 16777215)
                    {
                        instrument.DeviceId = 0;
                    }
                    // For example, IO card 0 or 251 becomes 1 here. Only the long tag decides
                    // where the mappings go, since further below they are attached to the existing
                    // instrument with that tag.
                    instrument.IOCard = (int)values[++i];
                    if (instrument.IOCard < 1 || instrument.IOCard > 250)
                    {
                        instrument.IOCard = 1;
                    }
                    instrument.Channel = (int)values[++i];
                    if (instrument.Channel < 0 || instrument.Channel > 1)
                    {
                        instrument.Channel = 0;
                    }
                    // A long tag longer than 32 characters becomes empty, and its mappings then
                    // group under the empty tag.
                    instrument.LongTag = values[++i].ToString();
                    if (instrument.LongTag == null || instrument.LongTag.Length > 32)
                    {
                        instrument.LongTag = string.Empty;
                    }
                    ModBusType mapping = new ModBusType();
                    // For example, GUI register 13 is valid on the register panels and is stored
                    // as device register 12. On the coils panel 13 & 7 is 5, so the same record is
                    // dropped.
                    mapping.RegisterNumber = (uint)((int)values[++i]);
                    // Registers are checked in GUI numbering, 1..65536. For coils and input
                    // status, the start must also satisfy 8*n+1 (for example 1, 9, 17), because (r
                    // & 7) == 1.
                    valid &= mapping.RegisterNumber >= _RegisterMinimum && mapping.RegisterNumber <= _RegisterMaximum && (IsRegister() || (mapping.RegisterNumber & 7) == 1); // Register has to be 8*n+1
                    // Converts the GUI number to the device number by subtracting the offset. This
                    // happens after validation, so a dropped record is never converted.
                    mapping.RegisterNumber = mapping.RegisterNumber - _DeviceToGuiRegisterOffset;
                    mapping.RegisterType = (uint)((int)values[++i]);
                    // A type above 0xFF becomes the input register type, so such records are kept
                    // only on the input register panel.
                    if (mapping.RegisterType > 0xFF)
                    {
                        mapping.RegisterType = _RegisterTypeInputRegister;
                    }
                    mapping.InformationCode = (uint)((int)values[++i]);
                    // For example, information code 20 becomes 0, and mapping codes above 0xFF
                    // likewise become 0.
                    if (mapping.InformationCode > _InfoCodeLast)
                    {
                        mapping.InformationCode = 0;
                    }
                    mapping.MappingCode = (uint)((int)values[++i]);
                    if (mapping.MappingCode > 0xFF)
                    {
                        mapping.MappingCode = 0;
                    }
                    // Records for another register type are left out of this panel's import and
                    // counted as dropped.
                    if (mapping.RegisterType == _registerType)
                    {
                        if (valid)
                        {
                            // Imported mappings are grouped by long tag alone, and the first row
                            // seen for a tag supplies that device. They are later matched against
                            // _instrumentsList by LongTag, so tags not present on the device are
                            // silently ignored.
                            string tt = instrument.LongTag;
                            if (htmapping.ContainsKey(tt))
                            {
                                ((System.Collections.ArrayList)htmapping[tt]).Add(mapping);
                            }
                            else
                            {
                                htdevice.Add(tt, instrument);
                                System.Collections.ArrayList tempMap = new System.Collections.ArrayList();
                                tempMap.Add(mapping);
                                htmapping.Add(tt, tempMap);
                            }
                        }
                        else
                        {
                            numberDroppedRecords++;
                        }
                    }
                    else
                    {
                        numberDroppedRecords++;
                    }
                }
                else
                {
                    numberDroppedRecords++;
                }
            }
            if (numberDroppedRecords > 0)
            {
                // One message reports the total; the valid records are still applied.
                CCommonUsed.ShowSdkErrorMessageBox(this.ViewContainer.SDKManager,
                                                   this.ViewContainer.SdkModuleID,
                                                   String.Format(_msgNumberDroppedRecordsInImport,
                                                   numberDroppedRecords));
            }
            // For each known instrument, mappings of other register types are kept unchanged, and
            // this register type's mappings are replaced by the imported ones. An instrument
            // missing from the file loses all of its mappings of this type.
            foreach (InstrumentItemType comp in _instrumentsList.InstrumentItems)
            {
                string tt = comp.LongTag;
                System.Collections.ArrayList tempMap = new System.Collections.ArrayList();
                if (comp.ModBusList != null)
                {
                    foreach (ModBusType map in comp.ModBusList)
                    {
                        if (map.RegisterType != _registerType)
                        {
                            tempMap.Add(map);
                        }
                    }
                }
                // An instrument with a null long tag keeps only its mappings of other types.
                if (tt != null && htmapping.Contains(tt))
                {
                    tempMap.AddRange((System.Collections.ArrayList)htmapping[tt]);
                }
                comp.ModBusList = (ModBusType[])tempMap.ToArray(typeof(ModBusType));
            }
            {
                // A copy of the item array is handed to UpdateModBusList, which makes it the
                // current list.
                InstrumentItemList extendedGuiList = new InstrumentItemList();
                extendedGuiList.InstrumentItems = new InstrumentItemType[_instrumentsList.InstrumentItems.Length];
                _instrumentsList.InstrumentItems.CopyTo(extendedGuiList.InstrumentItems, 0);
                UpdateModBusList(extendedGuiList);
                // _instrumentsList is now the copied list from UpdateModBusList. Its items are the
                // same objects updated above, so this writes the imported map to the observed
                // variable.
                StoreModbusList(_instrumentsList);
                SortMethod();
                SetPlaceHolder();
                SortMethod(); //for empty space
                ErrorHandling();
            }
        }

        private void btnrefresh_Click(object sender, EventArgs e)
        {
            // Refresh takes the same path as auto refresh.
            StartRefreshDeviceData();
        }

        private void StartRefreshDeviceData()
        {
            // Edits not yet applied are dropped because the list is read again from the device.
            _hasValueChanged = false; //all modifications will be lost by reading new values
            UpdateButtons();
            // The grid stays empty until the list notification arrives after the read.
            ClearModbusList();
            ReadInstrumentList();
        }

        private void btnapply_Click(object sender, EventArgs e)
        {
            // Clearing the flag first disables Apply, which also lets auto refresh run again.
            _hasValueChanged = false;
            UpdateButtons();
            // The grid is written into the model and the observed variable before the device write
            // method runs.
            CopyModbusList();

            // Writes the map using the device method that matches this panel's register type. The
            // list itself was stored just before by CopyModbusList.
            switch (GetInitParameter(_InitLabel))
            {
                case _LabelInputStatus:
                    ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_modbus_list_input_status), null, null);
                    break;
                case _LabelInputRegister:
                    ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_modbus_list_input_register), null, null);
                    break;
                case _LabelCoils:
                    ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_modbus_list_coils), null, null);
                    break;
                case _LabelHoldingRegister:
                    ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_modbus_list_holding_register), null, null);
                    break;
            }

        }
        #endregion

        #region Generate Function helper

        private void btngeneratedefault_Click(object sender, EventArgs e)
        {
            // Default generation uses index order.
            comboBoxGenerationOrder.SelectedIndex = _GenerationOrderIndex;
            // Clears every row except the header (row 0) and the last row. The last row is always
            // the empty row used for entering a new value, so it must survive.
            _generateTable.Rows.RemoveRange(1, _generateTable.Rows.Count - 2);
            // Setting the text raises TextChanged, which colors the box. The field is set directly
            // because Leave is not raised here.
            offsettextBox.Text = _DefaultModbusMapStartRegister.ToString();
            _registerOffset = _DefaultModbusMapStartRegister;
            // Each default fills the current empty last row, and then a new empty row is appended.
            // With the seven defaults the table ends with the header, seven value rows and one
            // empty row.
            for (int i = 0; i < _InfoMappingCodesDefault.Length; i++)
            {
                int currentInfoMappingCode = _generateTable.Rows.Count - 1;
                int infoMappingCode = _InfoMappingCodesDefault[i];
                // None of the default codes takes a separate mapping code, so only the value cell
                // is filled.
                _generateTable[currentInfoMappingCode, CCOL_INFOCODE] = _infoMappingCodeLabels[(int)_infoMappingsCodesLabelIndex[infoMappingCode]];
                _generateTable.SetCellImage(currentInfoMappingCode, _generateTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
                GenerateTableAddEmptyRow();
            }
        }

        private void btngenerate_Click(object sender, EventArgs e)
        {
            // A header plus the empty input row means no values are listed.
            if (_generateTable.Rows.Count <= 2)
            {
                // The text holds several languages separated by '|'; UserMessage passes it to
                // LocalizeText.
                UserMessage("The value table should not be empty.|de|Die Wertetabelle sollte nicht leer sein.|jp|値テーブルは空であるべきではありません。");
                return;
            }
            // GenerationOrder returns the instruments in the chosen order.
            InstrumentItemListExtend generatedList = GenerationOrder();
            if (generatedList.List.InstrumentItems != null)
            {
                // registerLength is a rough span: the sum of the lengths of all selected values,
                // times the number of instruments minus one. Existing mappings for this register
                // type that start or end inside [registerMin, registerMax) are removed before the
                // new ones are generated.
                int registerLength = GetRegisterLengthMax() * (generatedList.List.InstrumentItems.Length - 1);
                // _registerOffset is a GUI register number, so subtracting 1 gives the device
                // register number. For example, a GUI offset of 13 becomes device register 12.
                int registerMin = (int)_registerOffset - 1;
                // For example, the seven defaults sum to 12 registers. With 5 instruments
                // registerLength is 48, and with offset 13 the removal range is device registers
                // 12 to 59.
                int registerMax = registerMin + registerLength;
                uint startRegister = (uint)registerMin;

                ModBusType[] mapping;
                // Each instrument keeps its mappings of other register types.
                foreach (InstrumentItemType device in generatedList.List.InstrumentItems)
                {
                    mapping = device.ModBusList;
                    // Gateway entries (IO card 251) never get generated mappings. Their
                    // input-register mappings are cleared only when the delete-all flag is set and
                    // this panel edits input registers.
                    if (device.IOCard == 251)
                    {
                        if (GenerateDeleteAllMappingsFlag.Checked && IsInputRegister())
                        {
                            device.ModBusList = new ModBusType[0];
                        }
                    }
                    else
                    {
                        // Keep registers outside the range of the new ones
                        System.Collections.ArrayList tempMap = new System.Collections.ArrayList();
                        if (mapping != null)
                        {
                            tempMap = new System.Collections.ArrayList(mapping);
                            // Walking backwards keeps the remaining indexes in tempMap valid after
                            // RemoveAt.
                            for (int j = mapping.Length - 1; j >= 0; j--)
                            {
                                if (mapping[j].RegisterType == _registerType)
                                {
                                    int mappingLength = GetRegisterLength(mapping[j].InformationCode) - 1;
                                    // A mapping is removed when the delete-all flag is set, or
                                    // when its first or last register lies inside the range.
                                    if (GenerateDeleteAllMappingsFlag.Checked || ((mapping[j].RegisterNumber >= registerMin) && (mapping[j].RegisterNumber < registerMax)) ||
                                        (mapping[j].RegisterNumber + mappingLength >= registerMin) && (mapping[j].RegisterNumber + mappingLength < registerMax))
                                    {
                                        tempMap.RemoveAt(j);
                                    }
                                }
                            }
                        }
                        device.ModBusList = (ModBusType[])tempMap.ToArray(typeof(ModBusType));
                        // startRegister is passed by ref and advances across all devices, so each
                        // device's block starts right after the previous one in the sorted order.
                        GenerateNewModbusList(device, ref startRegister);
                    }
                }
                // The grid is rebuilt from the generated list and stored, then sorted and filled.
                _hasValueChanged = true;
                UpdateButtons();
                UpdateModBusList(generatedList.List);
                CopyModbusList();
                SortMethod();
                SetPlaceHolder();
                ErrorHandling();
                SortMethod(); //for empty space
            }
            // No confirmation is shown in automatic mode.
            if (!_adressingMethodAuto)
            {
                UserMessage("The generation process succeeded.|de|Die Generierung ist gelungen.|jp|生成プロセスは成功しました。");
            }
        }

        #endregion


        #region Event handlers
        /*eigene Event-Handler*/

        private void ModBusFlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // A filler row that gains a long tag gets the delete image only here.
            if (!(_modBusTable.Rows[e.Row].UserData is InstrumentItemType))
            {
                _modBusTable.SetCellImage(e.Row, _modBusTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
            }
            // Choosing a value resets the mapping code: empty when the label implies it, 0 when
            // the user must supply one. The end register then follows the new value's length.
            if (e.Col == _modBusTable.Cols[CCOL_INFOCODE].Index)
                {
                    string tempstr = _modBusTable.GetData(e.Row, CCOL_INFOCODE).ToString();
                    if (tempstr != string.Empty)
                    {
                        
                        uint tempInt = GetInfoMappingCodeFromGrid(e.Row);
                        if (!HasMappingCode(tempInt))
                        {
                            _modBusTable[e.Row, CCOL_MAPPINGCODE] = string.Empty;
                        }
                        else
                        {
                            _modBusTable[e.Row, CCOL_MAPPINGCODE] = "0";
                        }
                        int registerLength = GetRegisterLength((tempInt) >> 8);
                        // For example, start 13 with a device variable of length 2 gives end
                        // register 14.
                        _modBusTable[e.Row, CCOL_ENDREGISTER] = (uint)GetStartRegister(e.Row) + registerLength - 1;
                    }
                    else
                    {
                        // With no value, the row spans one register.
                        _modBusTable[e.Row, CCOL_ENDREGISTER] = _modBusTable[e.Row, CCOL_REGISTER];
                    }
                }
                // An invalid register edit is rolled back before the end register is recomputed
                // from the start.
                if (e.Col == _modBusTable.Cols[CCOL_REGISTER].Index)
                {
                    if (!_isEditValueValid)
                    {
                        _modBusTable[e.Row, CCOL_REGISTER] = _lastEditValue;
                    }
                    uint informationCode = GetInfoMappingCodeFromGrid(e.Row) >> 8;
                    int registerLength = GetRegisterLength(informationCode);
                    _modBusTable[e.Row, CCOL_ENDREGISTER] = (uint)GetStartRegister(e.Row) + registerLength - 1;
                }
                // An invalid mapping code edit is rolled back.
                if (e.Col == _modBusTable.Cols[CCOL_MAPPINGCODE].Index)
                {
                    if (!_isEditValueValid)
                    {
                        _modBusTable[e.Row, CCOL_MAPPINGCODE] = _lastEditValue;
                    }
                }

                // The long tag picks the instrument whose tag equals the cell text. The loop does
                // not stop at a match, so the last instrument with that tag wins.
                if (e.Col == _modBusTable.Cols[CCOL_LONGTAG].Index)
                {
                    for (int i = 0; i < _instrumentsList.InstrumentItems.Length; i++)
                    {
                        InstrumentItemType component = _instrumentsList.InstrumentItems[i];
                        if (component.LongTag == _modBusTable.GetData(e.Row, CCOL_LONGTAG).ToString())
                        {
                            _modBusTable[e.Row, CCOL_CHANNEL] = component.Channel;
                            _modBusTable[e.Row, CCOL_IOCARD] = component.IOCard;
                            _modBusTable.Rows[e.Row].UserData = component;
                            if (_modBusTable.GetData(e.Row, CCOL_INFOCODE).ToString() != string.Empty)
                            {
                                
                                uint infoMappingCode = GetInfoMappingCodeFromGrid(e.Row);
                                bool gateway = false;
                                foreach (int gatewayCode in _InfoMappingCodesGateway)
                                {
                                    if (infoMappingCode == gatewayCode)
                                    {
                                        gateway = true;
                                        break;
                                    }
                                }

                                // If the chosen instrument no longer suits the value (a gateway
                                // value on a device, or the reverse), the value is cleared and the
                                // row shrinks to one register.
                                if (gateway != (component.IOCard == 251))
                                {
                                    _modBusTable[e.Row, CCOL_INFOCODE] = string.Empty;
                                    _modBusTable[e.Row, CCOL_MAPPINGCODE] = string.Empty;
                                    _modBusTable[e.Row, CCOL_ENDREGISTER] = (uint)GetStartRegister(e.Row);
                                    
                                }
                                else
                                {
                                    uint informationCode = infoMappingCode >> 8;
                                    int registerLength = GetRegisterLength(informationCode);
                                    _modBusTable[e.Row, CCOL_ENDREGISTER] = (uint)GetStartRegister(e.Row) + registerLength - 1;
                                }
                            }
                            else
                            {
                                _modBusTable[e.Row, CCOL_ENDREGISTER] = (uint)GetStartRegister(e.Row);
                            }
                        }
                    }
                }
                // Every edit counts as a change, even one that was rolled back.
                _hasValueChanged = true;
                UpdateButtons();
                // The model and the observed variable are updated at once; Apply only starts the
                // device write.
                CopyModbusList();

                // The grid is sorted, filled with placeholders, then sorted again so the fillers
                // sit in register order, before ErrorHandling, which needs sorted rows.
                SortMethod();
                SetPlaceHolder();
                SortMethod(); //for empty space
                ErrorHandling();
            
        }

        private bool OffsetIsValid()
        {
            // For example, 9 on the coils panel gives 9 & 7 = 1 and is valid, while 10 is not.
            // Text that cannot be parsed leaves offset at 0, which also fails the range test.
            bool valid = true;
            uint offset = 0;
            try
            {
                offset = Convert.ToUInt32(offsettextBox.Text);
            }
            catch
            {
                valid = false;
            };
            // Coils and input status offsets must be 8*n+1, since (offset & 7) must equal 1.
            // Register types accept any value from 1 to 65536.
            if (offset < _RegisterMinimum || offset > _RegisterMaximum || (((offset & 0x07) != _DeviceToGuiRegisterOffset) && !IsRegister()))
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// On leaving the box, an invalid entry reverts to the last accepted offset.
        /// </summary>
        private void offsettextBox_Leave(object sender, EventArgs e)
        {
            if (OffsetIsValid())
            {
                _registerOffset = Convert.ToUInt32(offsettextBox.Text);
            }
            // The box always ends up showing the offset in use.
            offsettextBox.Text = _registerOffset.ToString();
            offsettextBox.BackColor = Color.White;
        }

        private void offsettextBox_TextChanged(object sender, EventArgs e)
        {
            // While typing, only the color changes; the offset is taken on Leave.
            if (OffsetIsValid())
            {
                offsettextBox.BackColor = Color.White;
            }
            else
            {
                offsettextBox.BackColor = Color.Red;
            }
        }

        private void GenerateTableAddEmptyRow()
        {
            // The new row becomes the trailing input row.
            _generateTable.Rows.Add();
            int index = _generateTable.Rows.Count - 1;
            CellRange templateCell = _generateTable.GetCellRange(index, _generateTable.Cols[CCOL_INFOCODE].Index);
            CellBorder templateBoarder = templateCell.StyleNew.Border;
            templateBoarder.Direction = BorderDirEnum.Vertical;
            // Empty strings instead of null let GetMapAttributes, GetRegisterLengthMax and the
            // click handlers call ToString on these cells.
            _generateTable[index, CCOL_INFOCODE] = string.Empty;
            _generateTable[index, CCOL_MAPPINGCODE] = string.Empty;
        }

        private int[] GetInfoMappingCode(uint infocode, uint mappingcode)
        {
            // Returns the label slot in element 0 and the mapping code in element 1.
            int[] infoMappingCode = new int[2];
            infoMappingCode[1] = (int)mappingcode;
            // The combined key is (infocode << 8) + mappingcode. For example, info 2 with mapping
            // 0xF6 gives 0x02F6.
            int infoMappingCodeInt = (int)((infocode << 8) + mappingcode);


            // For example, info 4 with mapping 3 gives 0x0403, which is not in the table, so the
            // slot of 0x0400 is used; info 2 with 0xF6 is found directly.
            if (_infoMappingsCodesLabelIndex.Contains(infoMappingCodeInt))
            {
                infoMappingCode[0] = (int)_infoMappingsCodesLabelIndex[infoMappingCodeInt];
            }
            else
            {
                // When the exact pair is not in the table, the label falls back to the generic
                // entry for the information code alone, which is (info << 8) with mapping 0. Info
                // codes not listed in the switch leave index 0.
                switch (infocode)
                {
                    case _InfoCodeCMD48Status:
                    case _InfoCodeDeviceVariable:
                    case _InfoCodeDiscreteVariableLSB:
                    case _InfoCodeDiscreteVariableMSB:
                    case _InfoCodeCoilsLSB:
                    case _InfoCodeCoilsMSB:
                    case _InfoCodeInputRegisters:
                    case _InfoCodeHoldingRegisters:
                    case _InfoCodeDeviceVariableStatus:
                        infoMappingCode[0] = (int)_infoMappingsCodesLabelIndex[(int)infocode << 8];
                        break;
                }
            }
            return infoMappingCode;
        }

        private void _ModBusFlexGrid_Click(object sender, System.EventArgs e)
        {
            // In automatic mode clicks do nothing.
            if (!_adressingMethodAuto)
            {
                int clickRow = ((C1FlexGrid)sender).MouseRow;
                int clickCol = ((C1FlexGrid)sender).MouseCol;
                // Filler rows, which have no instrument, are skipped.
                if ((clickRow >= 1) && (clickRow < _modBusTable.Rows.Count) && (_modBusTable.Rows[clickRow].UserData != null))
                {
                    if (clickCol == _modBusTable.Cols[CCOL_REGISTER].Index)
                    {
                        // A single click opens the register editor directly.
                        _modBusTable.StartEditing();
                        return;
                    }
                    if (clickCol == _modBusTable.Cols[CCOL_MAPPINGCODE].Index)
                    {
                        // The mapping code editor opens only when the row's value needs a mapping
                        // code.
                        if (HasMappingCode(GetInfoMappingCodeFromGrid(clickRow)))
                        {
                            _modBusTable.StartEditing();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// End register, IO card, channel and the delete column are never edited directly. Filler
        /// rows allow only the long tag to be edited, which turns the row into a mapped one.
        /// </summary>
        private void ModBusFlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The cancel does not return. Later checks only set Cancel and never clear it.
            if (e.Col == _modBusTable.Cols[CCOL_ENDREGISTER].Index ||
                    e.Col == _modBusTable.Cols[CCOL_DELETE].Index ||
                    e.Col == _modBusTable.Cols[CCOL_IOCARD].Index ||
                    e.Col == _modBusTable.Cols[CCOL_CHANNEL].Index ||
                        _adressingMethodAuto)
            {
                e.Cancel = true;
            }
            if (e.Row > 0)
            {
                // The value combo is rebuilt for each edit, because on the input register panel
                // the choices depend on the row's IO card.
                if (e.Col == _modBusTable.Cols[CCOL_INFOCODE].Index)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    int[] diffInfoMappingCodes;
                    switch (_registerType)
                    {
                        case _RegisterTypeInputRegister:
                            // On the input register panel, gateway rows offer only gateway values
                            // and device rows offer only device values.
                            if (_modBusTable[e.Row, CCOL_IOCARD].ToString() == 251.ToString())
                            {
                                diffInfoMappingCodes = _InfoMappingCodesGateway;
                            }
                            else
                            {
                                diffInfoMappingCodes = _InfoMappingCodesDeviceInputRegister;
                            }
                            break;
                        case _RegisterTypeHoldingRegister:
                            diffInfoMappingCodes = _InfoMappingCodesDeviceHoldingRegister;
                            break;
                        case _RegisterTypeCoils:
                            diffInfoMappingCodes = _InfoMappingCodesDeviceCoils;
                            break;
                        case _RegisterTypeInputStatus:
                            diffInfoMappingCodes = _InfoMappingCodesDeviceInputStatus;
                            break;
                        default:
                            diffInfoMappingCodes = _InfoMappingCodesDeviceInputStatus;
                            break;
                    }
                    foreach (int infoMappingCode in diffInfoMappingCodes)
                    {
                        sb.Append(_infoMappingCodeLabels[(int)_infoMappingsCodesLabelIndex[infoMappingCode]]);
                        sb.Append(_ComboBoxItemSeparator);
                    }
                    _modBusTable.Cols[CCOL_INFOCODE].ComboList = sb.ToString();
                }

                // When the row's value takes no mapping code, the mapping code cell cannot be
                // edited, and editing the value clears the mapping code first.
                if (!HasMappingCode(GetInfoMappingCodeFromGrid(e.Row)))
                {
                    if (e.Col == _modBusTable.Cols[CCOL_MAPPINGCODE].Index)
                    {
                        e.Cancel = true;
                    }
                    if (e.Col == _modBusTable.Cols[CCOL_INFOCODE].Index)
                    {
                        _modBusTable[e.Row, _modBusTable.Cols[CCOL_MAPPINGCODE].Index] = string.Empty;
                    }
                }

                if (e.Col == _modBusTable.Cols[CCOL_REGISTER].Index || e.Col == _modBusTable.Cols[CCOL_MAPPINGCODE].Index)
                {
                    // Stores the value from before the edit so AfterEdit can restore it if the
                    // edit was invalid.
                    _lastEditValue = _modBusTable[e.Row, e.Col];
                }

                // Filler rows allow only the long tag.
                if ((e.Row < _modBusTable.Rows.Count) && (_modBusTable.Rows[e.Row].UserData == null) && (e.Col != _modBusTable.Cols[CCOL_LONGTAG].Index))
                {
                    e.Cancel = true;
                }
            }

        }

        private void ModBusFlexGrid_ChangeEdit(object sender, EventArgs e)
        {

            // Only register and mapping code edits are validated as the user types. The result is
            // saved for AfterEdit, which restores _lastEditValue if the final text was invalid.
            if (_modBusTable.Row > 0)
            {
                // isTest holds the validation result, and validation says whether the current
                // column is validated at all.
                bool isTest = true;
                bool validation = true;

                if (_modBusTable.Col == _modBusTable.Cols[CCOL_REGISTER].Index)
                {
                    // For example, on the input status panel 9 passes and 12 fails, because 12 & 7
                    // is 4. Text that cannot be parsed fails even though regis stays 0.
                    int regis = 0;
                    string tests = _modBusTable.Editor.Text;
                    try
                    {
                        regis = Convert.ToInt32(tests);
                    }
                    catch
                    {
                        isTest = false;
                    };
                    // For coils and input status, valid starts are 1, 9, 17 and so on.
                    isTest &= regis >= _RegisterMinimum && regis <= _RegisterMaximum; // Register has to be 8*n+1
                    if (isTest && !IsRegister())
                    {
                        isTest = (((uint)regis & 0x07) == _DeviceToGuiRegisterOffset);
                    }
                }
                else if (_modBusTable.Col == _modBusTable.Cols[CCOL_MAPPINGCODE].Index)
                {
                    // The information code is the high byte of the row's current value.
                    isTest = TestMappingCodeIsValid(_modBusTable.Editor.Text, (int)GetInfoMappingCodeFromGrid(_modBusTable.Row) >> 8);
                }
                else
                {
                    // Other columns leave the editor color and _isEditValueValid unchanged.
                    validation = false;
                }
                if (validation)
                {
                    _isEditValueValid = isTest;
                    if (isTest)
                    {
                        _modBusTable.Editor.BackColor = Color.White;
                    }
                    else
                    {
                        _modBusTable.Editor.BackColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Here the parameter infoCode is the information code, and the local infocode holds the
        /// parsed mapping code. Any text that is not a byte from 0 to 255 fails. Info codes not
        /// listed in the switch accept any byte.
        /// </summary>
        private bool TestMappingCodeIsValid(string mappingcode, int infoCode)
        {
            bool isTest = true;
            int infocode = 0;
            try
            {
                // Convert.ToByte throws for text that is not a number from 0 to 255, and the catch
                // turns that into a failure.
                infocode = Convert.ToByte(mappingcode);
            }
            catch
            {
                isTest = false;
            };
            if (isTest)
            {
                switch (infoCode)
                {
                    case _InfoCodeCMD48Status:
                        // CMD48 status mapping codes range from 0 to 12. This is the same range
                        // that the "all" expansion generates.
                        isTest &= infocode >= _MappingCodeCMD48 && infocode <= 12;
                        break;
                    case _InfoCodeDiscreteVariableLSB:
                    case _InfoCodeDiscreteVariableMSB:
                    case _InfoCodeCoilsLSB:
                    case _InfoCodeCoilsMSB:
                    case _InfoCodeInputRegisters:
                    case _InfoCodeHoldingRegisters:
                        // For example, info 4 accepts any value from 0 to 255.
                        isTest &= infocode >= _MappingCodeModbusStatus && infocode <= _MappingCodeSlot0;
                        break;
                    case _InfoCodeDeviceVariable:
                        // Device variable mappings allow 0..0xF9 or the slot value 0xFF.
                        isTest &= (infocode >= _MappingCodePVStaleStatus && infocode <= _MappingCodeQuaternaryVariable) ||
                                 (infocode == _MappingCodeSlot0);
                        break;
                    case _InfoCodeDeviceVariableStatus:
                        // For example, info 12 accepts 0 to 0xF9, so 255 fails here, unlike for
                        // info 2.
                        isTest &= infocode >= _MappingCodePVStaleStatus && infocode <= _MappingCodeQuaternaryVariable;
                        break;
                }
            }
            return isTest;
        }

        private void ModBusFlexGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Deletion is disabled in automatic mode.
            if (!_adressingMethodAuto)
            {
                HitTestInfo curHTI = _modBusTable.HitTest(new Point(e.X, e.Y));
                // The delete cell in the header row clears every data row after confirmation. In a
                // data row it removes just that row.
                if (e.Button == MouseButtons.Left && curHTI.Column == _modBusTable.Cols[CCOL_DELETE].Index)
                {
                    if ((curHTI.Row >= 0) && (curHTI.Row < _modBusTable.Rows.Count))
                    {
                        if (curHTI.Row > 0)
                        {
                            // Any data row can be removed, fillers included, because
                            // SetPlaceHolder rebuilds the fillers below.
                            _modBusTable.Rows.Remove(curHTI.Row);
                            _hasValueChanged = true;
                            UpdateButtons();
                        }
                        else if (UserAcknowledgesDeletion())
                        {
                            _modBusTable.Rows.RemoveRange(1, _modBusTable.Rows.Count - 1);
                            _hasValueChanged = true;
                            UpdateButtons();
                        }
                        // The model and the observed variable are updated after any click on a
                        // delete cell, including a declined header click.
                        CopyModbusList();
                    }
                    // Here sorting runs once, before SetPlaceHolder.
                    SortMethod();
                    SetPlaceHolder();
                    ErrorHandling();
                }
            }
        }

        private bool UserAcknowledgesDeletion()
        {
            // Defaults to declined.
            bool retval = false;
            SDKTYPELIBLib.ISDKUserInteraction iUI;
            // Without the interaction interface, deletion is treated as declined.
            if (ViewContainer.SDKManager is SDKTYPELIBLib.ISDKUserInteraction)
            {
                iUI = (SDKTYPELIBLib.ISDKUserInteraction)ViewContainer.SDKManager;
                SDKTYPELIBLib.enumSDKMessageBoxButton answer;
                answer = iUI.MessageBox(ViewContainer.SdkModuleID,
                                      _labelDeleteAllEntriesMessage,
                                      SDKTYPELIBLib.enumSDKMessageBoxTypes.enSDKMessageBoxQuestion,
                                      SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupYesNo, enumSDKMessageBoxButton.enSDKMessageBoxButton2);
                // Button1 stands for Yes. The default button is Button2, which is No.
                retval = answer == SDKTYPELIBLib.enumSDKMessageBoxButton.enSDKMessageBoxButton1;
            }

            return retval;
        }

        /// <summary>
        /// Shows a localized text with an OK button. Used for the empty value table check and the
        /// generation note.
        /// </summary>
        private void UserMessage(string messageText)
        {
            SDKTYPELIBLib.ISDKUserInteraction iUI;
            iUI = (SDKTYPELIBLib.ISDKUserInteraction)ViewContainer.SDKManager;
            if (iUI != null)
            {
                iUI.MessageBox(this.ViewContainer.SdkModuleID,
                    this.LocalizeText(messageText),
                    SDKTYPELIBLib.enumSDKMessageBoxTypes.enSDKMessageBoxError,
                    SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupOk,
                    SDKTYPELIBLib.enumSDKMessageBoxButton.enSDKMessageBoxButton1);
            }
        }

        private void GenerateFlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only the mapping code column is guarded; the value column is edited through its
            // combo.
            if (e.Row > 0)
            {
                if (e.Col == _generateTable.Cols[CCOL_MAPPINGCODE].Index)
                {
                    // The text of the row's value is turned back into a code to decide whether it
                    // needs a mapping code.
                    if (HasMappingCode(GetInfoMappingCodeFromText(_generateTable[e.Row, CCOL_INFOCODE].ToString())))
                    {
                        _lastEditValue = _generateTable[e.Row, e.Col];
                    }
                    else
                    {
                        e.Cancel = true;
                        // Rows whose value takes no mapping code keep the cell empty.
                        _generateTable[e.Row, e.Col] = string.Empty;
                    }
                }
            }
        }

        private void GenerateFlexGrid_ChangeEdit(object sender, EventArgs e)
        {
            if (_generateTable.Row > 0)
            {
                if (_generateTable.Col == _generateTable.Cols[CCOL_MAPPINGCODE].Index)
                {
                    // The information code comes from the row's value text, as in
                    // GenerateFlexGrid_BeforeEdit.
                    bool isTest = TestMappingCodeIsValid(_generateTable.Editor.Text, (int)GetInfoMappingCodeFromText(_generateTable[_generateTable.Row, CCOL_INFOCODE].ToString()) >> 8);
                    _isEditValueValid = isTest;
                    if (isTest)
                    {
                        _generateTable.Editor.BackColor = Color.White;
                    }
                    else
                    {
                        _generateTable.Editor.BackColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Takes a combined code where the information code is in the high byte and the mapping
        /// code in the low byte. For example, 0x02F6 means info 0x02 with mapping 0xF6. Inside this
        /// method, the local named mappingcode actually holds the high byte and infocode holds the
        /// low byte. The method returns whether the user must supply a separate mapping code.
        /// </summary>
        private bool HasMappingCode(uint infoMappingCode)
        {
            bool retval = true;
            uint infocode = infoMappingCode & 0xFF;
            uint mappingcode = infoMappingCode >> 8;
            switch (mappingcode)
            {
                // For example, 0x01FF, the CMD48 all entry, needs no mapping code, while 0x0105
                // does.
                case 0x01:
                    retval = infocode != 0xFF;
                    break;
                case 0x04:
                case 0x05:
                case 0x07:
                case 0x08:
                case 0x09:
                case 0x0A:
                    retval = true;
                    break;
                // For info code 0x02, the fixed variable slots (0xF3..0xF9 and 0xFF) already carry
                // their mapping in the label, so no separate mapping code is entered. Any other
                // low byte does need one.
                case 0x02:
                    switch (infocode)
                    {
                        case 0xF3:
                        case 0xF4:
                        case 0xF5:
                        case 0xF6:
                        case 0xF7:
                        case 0xF8:
                        case 0xF9:
                        case 0xFF:
                            retval = false;
                            break;
                        default:
                            retval = true;
                            break;
                    }
                    break;
                case 0x0C:
                    // For example, 0x0C00 needs a mapping code and 0x0CFF does not.
                    retval = infocode <= 0xF9;
                    break;
                // Info codes 0, 3, 6 and 11, for example, never need one.
                default:
                    retval = false;
                    break;
            }
            return retval;
        }

        private void GenerateTableAfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Editing the trailing empty row turns it into a value row and appends a new empty
            // row, so one input row always remains at the end.
            if (e.Row == _generateTable.Rows.Count - 1)
            {
                // The edited row gets its delete image once it becomes a value row.
                GenerateTableAddEmptyRow();
                _generateTable.SetCellImage(e.Row, _generateTable.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
            }
            if (e.Row > 0)
            {
                if (e.Col == _generateTable.Cols[CCOL_INFOCODE].Index)
                {
                    // Same reset rule as in ModBusFlexGrid_AfterEdit, but without register
                    // columns.
                    uint tempInt = GetInfoMappingCodeFromText(_generateTable[e.Row, CCOL_INFOCODE].ToString());
                    if (!HasMappingCode(tempInt))
                    {
                        _generateTable[e.Row, CCOL_MAPPINGCODE] = string.Empty;
                    }
                    else
                    {
                        // Values that need a mapping code start at "0".
                        _generateTable[e.Row, CCOL_MAPPINGCODE] = "0";
                    }
                }
                // An invalid mapping code is rolled back to the value captured in BeforeEdit.
                if (e.Col == _generateTable.Cols[CCOL_MAPPINGCODE].Index)
                {
                    if (!_isEditValueValid)
                    {
                        _generateTable[e.Row, CCOL_MAPPINGCODE] = _lastEditValue;
                    }
                }
            }
        }

        private void _GenerateTable_Click(object sender, System.EventArgs e)
        {
            int clickRow = ((C1FlexGrid)sender).MouseRow;
            int clickCol = ((C1FlexGrid)sender).MouseCol;
            // Clicking a mapping code cell opens its editor only when the row's value needs a
            // mapping code.
            if ((clickRow >= 1) && (clickRow < _generateTable.Rows.Count) && (clickCol == _generateTable.Cols[CCOL_MAPPINGCODE].Index))
            {
                if (HasMappingCode(GetInfoMappingCodeFromText(_generateTable[clickRow, CCOL_INFOCODE].ToString())))
                {
                    _generateTable.StartEditing();
                }
            }
        }

        private void GenerateFlexGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            HitTestInfo curHTI = _generateTable.HitTest(new Point(e.X, e.Y));
            // Deleting here does not set _hasValueChanged, since the generate table is not stored.
            if (e.Button == MouseButtons.Left)
            {
                // The last row, the empty input row, cannot be deleted. Clearing all rows keeps
                // it.
                if ((curHTI.Row >= 0) && (curHTI.Row < _generateTable.Rows.Count - 1) && curHTI.Column == _generateTable.Cols[CCOL_DELETE].Index)
                {
                    if (curHTI.Row > 0)
                    {
                        _generateTable.Rows.Remove(curHTI.Row);
                    }
                    else if (UserAcknowledgesDeletion())
                    {
                        // Clearing keeps the header and the empty input row.
                        _generateTable.Rows.RemoveRange(1, _generateTable.Rows.Count - 2);
                    }
                }
            }

        }

        private int[] GetInfoMappingCodes()
        {
            // Input status is the fallback for an unknown register type.
            int[] diffInfoMappingCodes = _InfoMappingCodesDeviceInputStatus;
            switch (_registerType)
            {
                case _RegisterTypeInputStatus:
                    diffInfoMappingCodes = _InfoMappingCodesDeviceInputStatus;
                    break;
                case _RegisterTypeInputRegister:
                    // The input register panel uses the generate list here, which offers the CMD48
                    // all entry. GetInfoMappingCodeFromText also relies on this list through
                    // IsMappingCodeValid.
                    diffInfoMappingCodes = _InfoMappingCodesDeviceInputRegisterGenerate;
                    break;
                case _RegisterTypeCoils:
                    diffInfoMappingCodes = _InfoMappingCodesDeviceCoils;
                    break;
                case _RegisterTypeHoldingRegister:
                    diffInfoMappingCodes = _InfoMappingCodesDeviceHoldingRegister;
                    break;
            }
            return diffInfoMappingCodes;
        }

        private void GenerateTableCreateSelectionLabels()
        {
            // Builds the generate table's value combo from the labels of this register type's
            // codes.
            int[] diffInfoMappingCodes = GetInfoMappingCodes();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (int infoMappingCode in diffInfoMappingCodes)
            {
                sb.Append(_infoMappingCodeLabels[(int)_infoMappingsCodesLabelIndex[infoMappingCode]]);
                sb.Append(_ComboBoxItemSeparator);
            }
            _generateTable.Cols[CCOL_INFOCODE].ComboList = sb.ToString();
        }

        private InstrumentItemListExtend GenerationOrder()
        {
            InstrumentItemListExtend generatedList = new InstrumentItemListExtend();
            switch (comboBoxGenerationOrder.SelectedIndex)
            {
                case _GenerationOrderIndex:
                    // Index order takes the model as it is. SortMethod here sorts the map grid,
                    // not the list.
                    generatedList = new InstrumentItemListExtend(_instrumentsList);
                    SortMethod();
                    break;
                case _GenerationOrderAlphabetical:
                    SortHelper[] alphabeticalArray = SortArrayAlphabetical();
                    // Array.Sort uses this control's Compare, which appends the source index to
                    // each key.
                    System.Array.Sort(alphabeticalArray, this);
                    generatedList = UpdateGenerateModbusList(alphabeticalArray);
                    break;
                case _GenerationOrderAlphabeticalSub:
                    SortHelper[] alphabeticalSubArray = SortArrayAlphabetical();
                    System.Collections.Hashtable mainDevices = GenerateHashTable();
                    foreach (SortHelper helper in alphabeticalSubArray)
                    {
                        // Channel 1 entries are keyed after the channel 0 long tag on the same IO
                        // card, so each sub-device sorts right behind its main device.
                        if (_instrumentsList.InstrumentItems[helper.index].Channel == 1)
                        {
                            // For example, with channel 0 tag A and channel 1 tag B on the same IO
                            // card, B gets key AB and sorts right after A.
                            helper.Key = mainDevices[_instrumentsList.InstrumentItems[helper.index].IOCard].ToString() + helper.Key;
                        }
                    }
                    System.Array.Sort(alphabeticalSubArray, this);
                    generatedList = UpdateGenerateModbusList(alphabeticalSubArray);
                    break;
                case _GenerationOrderIOcardChannel:
                    SortHelper[] stringArray = SortArrayIOcardChannel();
                    // IO card, channel and instrument index form the key.
                    System.Array.Sort(stringArray, this);
                    generatedList = UpdateGenerateModbusList(stringArray);
                    break;
                case _GenerationOrderIOcardChannelSub:
                    SortHelper[] stringArraySub = SortArrayIOcardChannelSub();
                    // The sub variant's key has no instrument index, so instruments on the same
                    // card and channel are ordered by long tag.
                    System.Array.Sort(stringArraySub, this);
                    generatedList = UpdateGenerateModbusList(stringArraySub);
                    break;
                default:
                    generatedList = new InstrumentItemListExtend(_instrumentsList);
                    SortMethod();
                    break;
            }
            return generatedList;
        }

        private void SortMethod()
        {
            // Sorts the map grid by the register column.
            int temp = _modBusTable.Cols[CCOL_REGISTER].Index;
            _modBusTable.Sort(_sortDirection, temp);
        }

        private uint GetInfoMappingCodeFromGrid(int row)
        {
            return GetInfoMappingCodeFromText(_modBusTable.GetData(row, CCOL_INFOCODE).ToString());
        }

        /// <summary>
        /// Matching is done against the displayed, localized label text. If several table entries
        /// share the same text, the first one valid for this register type wins. If none is valid,
        /// the last match is kept; if nothing matches, the result is 0.
        /// </summary>
        private uint GetInfoMappingCodeFromText(string infoMappingCodeText)
        {
            uint infoMappingCode = 0x00;
            // Each label slot is checked, in the same slot order that GetRegisterLengthMax uses.
            for (int i = 0; i < _infoMappingCodeLabels.Length; i++)
            {
                if (_infoMappingCodeLabels[i] == infoMappingCodeText)
                {
                    infoMappingCode = (uint)_InfoMappingCodesAll[i];
                    if (IsMappingCodeValid(infoMappingCode))
                    {
                        break;
                    }
                }
            }
            return infoMappingCode;
        }

        private bool IsMappingCodeValid(uint infoMappingCode)
        {
            // The generate list for this register type is checked first.
            bool validInfoMappingCode = IsMappingCodeInList(GetInfoMappingCodes(), infoMappingCode);
            if (!validInfoMappingCode && _registerType == _RegisterTypeInputRegister)
            {
                // On the input register panel, gateway values count as valid too.
                validInfoMappingCode = IsMappingCodeInList(_InfoMappingCodesGateway, infoMappingCode);
            }
            return validInfoMappingCode;
        }

        private bool IsMappingCodeInList(int[] infoMappingCodes, uint infoMappingCode)
        {
            bool validInfoMappingCode = false;
            foreach (int infoMappingCodeTemp in infoMappingCodes)
            {
                if (infoMappingCodeTemp == infoMappingCode)
                {
                    validInfoMappingCode = true;
                    break;
                }
            }
            return validInfoMappingCode;
        }

        private ModBusType GetModBusTypeFromGrid(int gridIndex)
        {
            // The combined code comes from the row's value text.
            uint thisInfocode = GetInfoMappingCodeFromGrid(gridIndex);
            ModBusType modbusmapping = new ModBusType();
            modbusmapping.InformationCode = (thisInfocode >> 8);
            // An empty mapping code cell means the mapping is implied by the selected label, so
            // the low byte of the combined code is used.
            if ((_modBusTable.GetData(gridIndex, CCOL_MAPPINGCODE) == null) || (_modBusTable.GetData(gridIndex, CCOL_MAPPINGCODE).ToString() == string.Empty))
            {
                modbusmapping.MappingCode = thisInfocode & 0xFF;
            }
            else
            {
                try
                {
                    // If parsing fails, 0 is stored.
                    modbusmapping.MappingCode = Convert.ToUInt16(_modBusTable.GetData(gridIndex, CCOL_MAPPINGCODE).ToString());
                }
                catch
                {
                    modbusmapping.MappingCode = 0x00;
                }
                ;
            }
            // A start register that GetStartRegister reports as invalid (_RegisterMaximum + 1)
            // becomes device register 65536 after the offset is subtracted.
            modbusmapping.RegisterNumber = GetStartRegister(gridIndex) - _DeviceToGuiRegisterOffset;
            modbusmapping.RegisterType = _registerType;
            modbusmapping.SwapOption = _iSwapOption ;
            return modbusmapping;

        }

        /// <summary>
        /// Writes the grid back into _instrumentsList. Grid rows are grouped by long tag plus IO
        /// card. For each instrument, mappings of other register types are kept and mappings of
        /// this type are replaced by the grid rows. The result is then serialized to the observed
        /// variable. Filler rows have no UserData and are skipped.
        /// </summary>
        private void CopyModbusList()
        {
            System.Collections.Hashtable htmapping = new Hashtable();
            for (int row = 1; row < _modBusTable.Rows.Count; row++)
            {
                InstrumentItemType device = _modBusTable.Rows[row].UserData as InstrumentItemType;
                if (device != null)
                {
                    ModBusType gridMapping = GetModBusTypeFromGrid(row);
                    // The key is the long tag followed by the IO card number; for example, tag A
                    // on card 3 gives A3.
                    string tt = _modBusTable.GetData(row, CCOL_LONGTAG).ToString() + _modBusTable.GetData(row, CCOL_IOCARD).ToString();
                    if (htmapping.Contains(tt))
                    {
                        System.Collections.ArrayList tempMap = (System.Collections.ArrayList)htmapping[tt];
                        tempMap.Add(gridMapping);
                    }
                    else
                    {
                        System.Collections.ArrayList tempMap = new System.Collections.ArrayList();
                        tempMap.Add(gridMapping);
                        htmapping.Add(tt, tempMap);
                    }
                }
            }
            foreach (InstrumentItemType comp in _instrumentsList.InstrumentItems)
            {
                // The key is built the same way, so grid rows match their instrument.
                string tt = comp.LongTag + comp.IOCard.ToString();
                System.Collections.ArrayList tempMap = new System.Collections.ArrayList();
                if (comp.ModBusList != null)
                {
                    foreach (ModBusType map in comp.ModBusList)
                    {
                        if (map.RegisterType != _registerType)
                        {
                            tempMap.Add(map);
                        }
                    }
                }
                // An instrument with no grid rows loses all mappings of this register type.
                if (htmapping.Contains(tt))
                {
                    tempMap.AddRange((System.Collections.ArrayList)htmapping[tt]);
                }
                comp.ModBusList = (ModBusType[])tempMap.ToArray(typeof(ModBusType));
            }
            // The full list is written to the observed variable.
            StoreModbusList(_instrumentsList);
        }

        private void GenerateNewModbusList(InstrumentItemType device, ref uint startRegister)
        {
            // New mappings are appended to the mappings the caller kept.
            System.Collections.ArrayList insertMap = new System.Collections.ArrayList();
            if (device.ModBusList != null)
            {
                insertMap = new System.Collections.ArrayList(device.ModBusList);
            }
            // For example, with startRegister 12 and the values info 2 (two registers) followed by
            // CMD48 all, this device gets device register 12 and then 14 to 26, and the next
            // device starts at 27.
            for (int i = 1; i < _generateTable.Rows.Count; i++)
            {
                CMapItemAttributes xmlMap = GetMapAttributes(i);
                if (xmlMap != null)
                {
                    // The CMD48 "all" entry (info code 1, mapping code 0xFF) expands into 13
                    // separate mappings, using mapping codes 0..12, each placed at its own
                    // register. This matches _AllCMD48RegisterLength, which GetRegisterLengthMax
                    // uses.
                    if (xmlMap.infocode == 0x01 && xmlMap.mappingcode == 0xFF) //CMD48
                    {
                        for (uint j = 0; j < 13; j++)
                        {
                            ModBusType modbusmapping = new ModBusType();
                            modbusmapping.InformationCode = xmlMap.infocode;
                            modbusmapping.MappingCode = j;
                            modbusmapping.RegisterNumber = startRegister;
                            modbusmapping.RegisterType = _registerType;
                            // Each expanded mapping takes the entry's length, which is one
                            // register for info code 1.
                            startRegister = startRegister + xmlMap.length;
                            insertMap.Add(modbusmapping);
                        }
                    }
                    else
                    {
                        ModBusType modbusmapping = new ModBusType();
                        modbusmapping.InformationCode = xmlMap.infocode;
                        modbusmapping.MappingCode = xmlMap.mappingcode;
                        modbusmapping.RegisterNumber = startRegister;
                        modbusmapping.RegisterType = _registerType;
                        startRegister = startRegister + xmlMap.length;
                        insertMap.Add(modbusmapping);
                    }
                }
            }
            device.ModBusList = (ModBusType[])insertMap.ToArray(typeof(ModBusType));
        }

        private SortHelper[] SortArrayAlphabetical()
        {
            SortHelper[] tempList = new SortHelper[_instrumentsList.InstrumentItems.Length];
            for (int i = 0; i < _instrumentsList.InstrumentItems.Length; i++)
            {
                InstrumentItemType component = _instrumentsList.InstrumentItems[i];
                SortHelper temp = new SortHelper();
                temp.index = i;
                // The key is the long tag alone.
                temp.Key = component.LongTag;
                tempList[i] = temp;
            }
            return tempList;
        }

        private SortHelper[] SortArrayIOcardChannel()
        {
            SortHelper[] tempList = new SortHelper[_instrumentsList.InstrumentItems.Length];
            for (int i = 0; i < _instrumentsList.InstrumentItems.Length; i++)
            {
                InstrumentItemType component = _instrumentsList.InstrumentItems[i];
                SortHelper temp = new SortHelper();
                temp.index = i;
                // Padding to fixed widths makes string comparison order IO card and channel
                // numerically. For example, "  2" sorts before " 10".
                temp.Key = component.IOCard.ToString().PadLeft(3) + component.Channel.ToString().PadLeft(3)
                            + component.Index.ToString().PadLeft(3) + component.LongTag.ToString().PadRight(32);
                tempList[i] = temp;
            }
            return tempList;
        }

        private SortHelper[] SortArrayIOcardChannelSub()
        {
            SortHelper[] tempList = new SortHelper[_instrumentsList.InstrumentItems.Length];
            for (int i = 0; i < _instrumentsList.InstrumentItems.Length; i++)
            {
                InstrumentItemType component = _instrumentsList.InstrumentItems[i];
                SortHelper temp = new SortHelper();
                temp.index = i;
                temp.Key = component.IOCard.ToString().PadLeft(3) + component.Channel.ToString().PadLeft(3)
                            + component.LongTag.ToString().PadRight(32);
                tempList[i] = temp;
            }
            return tempList;
        }

        /// <summary>
        /// Maps each IO card to the long tag of its first channel 0 entry.
        /// </summary>
        private System.Collections.Hashtable GenerateHashTable()
        {
            System.Collections.Hashtable tempTable = new Hashtable();
            for (int i = 0; i < _instrumentsList.InstrumentItems.Length; i++)
            {
                InstrumentItemType component = _instrumentsList.InstrumentItems[i];
                // Only the first channel 0 entry per IO card is kept.
                if (component.Channel == 0)
                {
                    if (!tempTable.Contains(component.IOCard))
                    {
                        tempTable.Add(component.IOCard, component.LongTag);
                    }
                }
            }
            return tempTable;
        }

        private InstrumentItemListExtend UpdateGenerateModbusList(SortHelper[] sortArrray)
        {
            InstrumentItemListExtend genModbusList = new InstrumentItemListExtend();
            for (int i = 0; i < sortArrray.Length; i++)
            {
                // Instruments are added in sorted order; sortArrray holds indexes into
                // _instrumentsList.
                genModbusList.AddDevice(_instrumentsList.InstrumentItems[sortArrray[i].index]);
            }
            genModbusList.UpdateDeviceList();
            return genModbusList;
        }

        private CMapItemAttributes GetMapAttributes(int row)
        {
            CMapItemAttributes xmlMap = null;
            // Rows without a value, such as the trailing input row, give null and are skipped by
            // GenerateNewModbusList.
            string infoMap = _generateTable[row, CCOL_INFOCODE].ToString();
            if (infoMap != null && infoMap != string.Empty)
            {
                xmlMap = new CMapItemAttributes();
                uint tempInt = GetInfoMappingCodeFromText(infoMap);
                xmlMap.infocode = tempInt >> 8;
                xmlMap.mappingcode = tempInt & 0xFF;
                // A mapping code typed into the cell overrides the low byte taken from the label.
                // For example, the info 4 label with 3 typed gives info 4 with mapping 3.
                if (_generateTable[row, CCOL_MAPPINGCODE].ToString() != string.Empty)
                {
                    try
                    {
                        xmlMap.mappingcode = Convert.ToByte(_generateTable[row, CCOL_MAPPINGCODE].ToString());
                    }
                    catch
                    {
                        xmlMap.mappingcode = 0x00;
                    }
                }

                // The length follows the information code, for example 8 registers for info 4.
                xmlMap.length = (uint)GetRegisterLength(xmlMap.infocode);
            }
            return xmlMap;
        }

        private int GetRegisterLengthMax()
        {
            int registerLength = 0;
            // Rows are matched to labels by text, and a row that matches no label adds nothing.
            for (int i = 1; i < _generateTable.Rows.Count; i++)
            {
                for (int j = 0; j < _infoMappingCodeLabels.Length; j++)
                {
                    if (_generateTable[i, CCOL_INFOCODE].ToString() == _infoMappingCodeLabels[j])
                    {
                        // For example, the seven defaults add 2 for each of the five info 2
                        // entries and 1 each for 0x0300 and 0x00, a total of 12.
                        uint tempInt = (uint)_InfoMappingCodesAll[j];
                        uint infocode = tempInt >> 8;
                        uint mapping = tempInt - (infocode << 8);
                        // For the CMD48 "all" entry, GetRegisterLength would report only one
                        // register, but generation emits 13 of them. The span must count all 13.
                        if (infocode == 0x01 && mapping == 0xFF) // All => CMD48
                        {
                            registerLength = registerLength + _AllCMD48RegisterLength;
                        }
                        else
                        {
                            registerLength = registerLength + GetRegisterLength(infocode);
                        }
                    }
                }

            }
            return registerLength;
        }

        /// <summary>
        /// Info codes above _InfoCodeLast fall back to one register instead of indexing past the
        /// table.
        /// </summary>
        private int GetRegisterLength(uint infocode)
        {
            // For example, info 4 gives 8 and info 13 gives 1.
            int registerLength = _MinimumRegisterLength;
            {
                if (infocode <= _InfoCodeLast)
                {
                    registerLength = _InfoCodeSize[infocode];
                }
            }
            return registerLength;
        }

        /// <summary>
        /// Rebuilds the filler rows that stand for unused register ranges. It drops every row that
        /// has no instrument in UserData, then inserts a filler before each row that starts past
        /// the current end, and appends one final filler up to _RegisterMaximum. The grid must
        /// already be sorted by register, because the gaps are found by walking the rows in order.
        /// </summary>
        private void SetPlaceHolder()
        {
            // g-- keeps the index on the row that moved up after a removal.
            int g = 1;
            for (; g < _modBusTable.Rows.Count; g++)
            {
                if (_modBusTable.Rows[g].UserData == null)
                {
                    _modBusTable.Rows.Remove(g--);
                }
            }

            // The first gap starts at GUI register 1.
            uint startReg = _DeviceToGuiRegisterOffset;

            for (int i = 1; i < _modBusTable.Rows.Count; i++)
            {
                // endReg is one past this row's last register in GUI numbering. For example, a row
                // covering 13..14 gives 15, which becomes the start of the next possible gap.
                uint endReg = Convert.ToUInt32(_modBusTable[i, CCOL_ENDREGISTER]) + _DeviceToGuiRegisterOffset;
                // For example, rows at 13 to 14 and 21 to 28 produce fillers 1 to 12 and 15 to 20.
                if (startReg < GetStartRegister(i))
                {
                    // The inserted row takes index i, so the current row moves to i + 1. That is
                    // why GetStartRegister(i + 1) gives the end of the gap, and why i is advanced
                    // to skip past it.
                    _modBusTable.Rows.Insert(i);
                    SetGridRowData(i, null, null, startReg, GetStartRegister(i + 1) - _DeviceToGuiRegisterOffset);
                    i++;
                }
                // The next gap starts right after this row's end.
                startReg = endReg;
            }

            // After the last mapped row, any registers left up to _RegisterMaximum are shown as
            // one trailing filler row.
            if (startReg <= _RegisterMaximum)
            {
                // For example, a last row ending at 28 adds a filler from 29 to 65536. A row
                // ending at 65536 leaves startReg at 65537 and adds none.
                _modBusTable.Rows.Add();
                SetGridRowData(_modBusTable.Rows.Count - 1, null, null, startReg, _RegisterMaximum);
            }
        }
        #endregion

        #region Implements IComparer

        /// <summary>
        /// Compares by key with the source index appended, so equal keys keep a stable and
        /// repeatable order.
        /// </summary>
        public int Compare(object x, Object y)
        {
            // Both arguments are SortHelper entries from the arrays built for GenerationOrder.
            SortHelper tempx = x as SortHelper;
            SortHelper tempy = y as SortHelper;
            // The index is compared as text, so for equal keys index 10 sorts before index 2. The
            // order is still the same on every run.
            return String.Compare((tempx.Key + tempx.index), (tempy.Key + tempy.index));

        }

        #endregion
    }
}
