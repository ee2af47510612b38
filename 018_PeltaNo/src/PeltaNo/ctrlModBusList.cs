/*
 * Implements a WinForms user control that edits one register type, input status or input register,
 * of the Modbus map stored in a device's instrument item list. The list arrives as an XML string
 * through an SDK observer, is deserialized into _InstrumentsList and shown in _ModBusFlexGrid as
 * one row per mapping, with placeholder rows filling the unused register ranges. Edits, deletions,
 * imports and generation write the grid back into _InstrumentsList, which CopyModbusList and
 * StoreModbusList serialize to the device variable. After a change the grid is sorted by register,
 * placeholders are rebuilt, it is sorted again, and ErrorHandling refills the error grid and the
 * button states. A second grid holds a template of info codes that btngenerate_Click lays out
 * consecutively for every instrument from a start register, in the order chosen in a combo box.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ZenbeFen.GenericUI.Framework;
using C1.Win.C1FlexGrid;
using ZenbeFen.Wgw.Pf.Serializable;
using DeviceDriver;
using SDKTYPELIBLib;
namespace PeltaNo
{
	public  partial class ctrlModBusList : ctrlCustomBase, IComparer
	{
		/// <summary>
		/// Column names used to address grid cells by name; they must equal the Name entries in the
		/// designer's ColumnInfo strings, or the indexers will not find the column.
		/// </summary>
		private const string CCOL_LONGTAG = "LONGTAG";
		private const string CCOL_IOCARD = "IOCARD";
		private const string CCOL_CHANNEL = "CHANNEL";
		private const string CCOL_REGISTER = "REGISTER";
		private const string CCOL_ENDREGISTER = "ENDREGISTER";
		private const string CCOL_INFOCODE = "INFOCODE";
		private const string CCOL_MAPPINGCODE = "MAPPINGCODE";
		/// <summary>
		/// The error grid has its own REGISTER and INFO columns; CCOL_REGISTER_ERROR shares its
		/// text with CCOL_REGISTER but indexes _ErrorListFlexGrid.
		/// </summary>
		private const string CCOL_INFO_ERROR = "INFO";
		private const string CCOL_REGISTER_ERROR = "REGISTER";
		private const string CCOL_DELETE = "DELETE";
		private const string CCOL_VALUE = "VALUE";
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
		/// Information codes 0 to 6, the part of a combined code above the low 8 bits.
		/// LoadModBusList resets any imported code above 6 to 0, and GetRegisterLength maps each of
		/// them to a register count.
		/// </summary>
		private const int _ciInfoCodeHartStatus = 0;
		private const int _ciInfoCodeCMD48Status = 1;
		private const int _ciInfoCodeDeviceVariable = 2;
		private const int _ciInfoCodeModbusStatus = 3;
		private const int _ciInfoCodeDiscreteVariableLSB = 4;
		private const int _ciInfoCodeDiscreteVariableMSB = 5;
		private const int _ciInfoCodeNetworkStatistic = 6;
		/// <summary>
		/// Register counts per info code as used by GetRegisterLength. The value 13 is both the
		/// count of entries generated for CMD48 with mapping code 255 and one more than the highest
		/// mapping code TestMappingCodeIsValid accepts for CMD48.
		/// </summary>
		private const int _ciMinimumRegisterLength = 1;
		private const int _ciDeviceVariableRegisterLength = 2;
		private const int _ciDiscreteRegisterLength = 8;
		private const int _ciAllCMD48RegisterLength = 13;
		private const int _ciErrorListHeightFraction = 6;
		private const int _ciErrorListHeightMinimum = 48;
		private const string _cstrInitLabel = "Label";
		private const string _cstrLabelInputStatus = "label_modbus_input_status";
		private const string _cstrLabelInputRegister = "label_modbus_input_register";
		/// <summary>
		/// Mapping codes, the low 8 bits of a combined code. With device variables, 243 to 249 and
		/// 255 are fixed choices that HasMappingCode treats as having no editable mapping code; 255
		/// with CMD48 makes GenerateNewModbusList emit thirteen entries.
		/// </summary>
		private const int _ciMappingCodeCMD48 = 0;
		private const int _ciMappingCodeBatterylife = 243;
		private const int _ciMappingCodePercentRange = 244;
		private const int _ciMappingCodeLoopCurrent = 245;
		private const int _ciMappingCodePrimaryVariable = 246;
		private const int _ciMappingCodeSecondaryVariable = 247;
		private const int _ciMappingCodeTertiaryVariable = 248;
		private const int _ciMappingCodeQuaternaryVariable = 249;
		private const int _ciMappingCodeSlot0 = 255;
		private const int _ciMappingCodeModbusStatus = 0;
		private const int _ciMappingCodeDeviceStatus = 0;
		private const int _ciMappingCodeExtendedDeviceStatus = 1;
		private const int _ciHartstatus = 0;
		private const int _ciCmd48status = 1;
		private const int _ciDeviceVariables = 2;
		private const int _ciModbusStatus = 3;
		/// <summary>
		/// Generation order values equal the index of the chosen item in comboBoxGenerationOrder,
		/// which GenerationOrder switches on; _GenerationOrderItem has exactly five slots to match.
		/// </summary>
		private const int _ciGenerationOrderIndex = 0;
		private const int _ciGenerationOrderAlphabetical = 1;
		private const int _ciGenerationOrderAlphabeticalSub = 2;
		private const int _ciGenerationOrderIOcardChannel = 3;
		private const int _ciGenerationOrderIOcardChannelSub = 4;
		/// <summary>
		/// Values compared with ModBusType.RegisterType; a control shows and writes only mappings
		/// whose type equals _uiRegisterType.
		/// </summary>
		private const uint _cuiRegisterTypeInputStatus = 1;
		private const uint _cuiRegisterTypeInputRegister = 3;
		/// <summary>
		/// Card address 251 marks the gateway entry in the instrument list. Its mappings are listed
		/// only in the input register view, and only the codes in _ciInfoMappingCodesGateway are
		/// offered for it.
		/// </summary>
		private const int _ciIOCardAddressModbus = 251;
		/// <summary>
		/// Combo lists of the grid are plain strings with items separated by this character; the
		/// builders leave a trailing separator after the last item.
		/// </summary>
		private const char _ccComboBoxItemSeparator = '|';
		private const string _cDeleteFilename = "DeletePicture.gif";
		private string _warningsSameValue;
		private string _errorDoubleEntries;
		private string _errorRegisterRange;
		private string _errorIncompleteMapping;
		/// <summary>
		/// Map an enumTLO identifier string to the slot of its label, so observer callbacks can
		/// find which array entry to update.
		/// </summary>
		private Hashtable _InfoMappingCodeLabelIds;
		private Hashtable _OrderGenerationLabelIds;
		/// <summary>
		/// Label texts of the combined codes; slot i belongs to _ciInfoMappingCodes[i], and cells
		/// store these texts instead of numbers.
		/// </summary>
		private string[] _sInfoMappingCodeLabels;
		/// <summary>
		/// Reverse lookup from a combined code to its slot in _sInfoMappingCodeLabels, filled in
		/// OnInitialized.
		/// </summary>
		private Hashtable _InfoMappingsCodesLabelIndex;
		private object[] _GenerationOrderItem;
		/// <summary>
		/// Last swap option seen from the device; GetModBusTypeFromGrid copies it into every
		/// mapping it builds.
		/// </summary>
		private uint _iSwapOption;
		/// <summary>
		/// Each entry is (info code &lt;&lt; 8) + mapping code. Example: 757 = (2 &lt;&lt; 8) +
		/// 245, device variable with the loop current code; 511 = (1 &lt;&lt; 8) + 255, all CMD48
		/// bytes; 768 = 3 &lt;&lt; 8, Modbus status; 1536 to 1539 = info 6 with mapping 0 to 3. The
		/// order here must match the order of the labels loaded in OnInitialized.
		/// </summary>
		private int[] _ciInfoMappingCodes = { 0, 1, 2, 511, 256, 512, 755, 756, 757, 758, 759, 760, 761, 767, 768, 1024, 1280, 1536, 1537, 1538, 1539 };
		/// <summary>
		/// Offered in the Generate grid for input registers; unlike the table list below it also
		/// contains 511, which generation expands into thirteen CMD48 entries.
		/// </summary>
		private int[] _ciInfoMappingCodesDeviceInputRegisterGenerate = { 757, 756, 758, 759, 760, 761, 512, 755, 767, 0, 1, 2, 256, 511, 768 };
		private int[] _ciInfoMappingCodesDeviceInputRegister = { 757, 756, 758, 759, 760, 761, 512, 755, 767, 0, 1, 2, 256, 768 };
		/// <summary>
		/// Discrete info codes 4 and 5 with mapping code 0, the only choices for input status.
		/// </summary>
		private int[] _ciInfoMappingCodesDeviceInputStatus = { 1024, 1280 };
		private int[] _ciInfoMappingCodesGateway = { 1536, 1537, 1538, 1539 };
		/// <summary>
		/// Template written by btngeneratedefault_Click: five fixed device variables (245 to 249),
		/// Modbus status and HART status, twelve registers per instrument in total.
		/// </summary>
		private int[] _ciInfoMappingCodesDefault = { 757, 758, 759, 760, 761, 768, 0 };
		private string m_MsgDeleteEntryModBusList = "";
		private string m_MsgDeleteEntryGenerateMap = "";
		private string m_MsgTitle = "";

		/// <summary>
		/// Loaded when the control is constructed from the UI configuration folder; the Bitmap
		/// constructor throws if the file cannot be read, so construction fails with it.
		/// </summary>
		private Bitmap _bmpDeleteImage = new Bitmap(Path.Combine(ZenbeFen.GenericUI.Framework.Configuration.CConfiguration.UIConfigurationPath, _cDeleteFilename));
		/// <summary>
		/// Set once a non-empty list has been deserialized; OnConnectionStateChanged only refreshes
		/// after that.
		/// </summary>
		private bool _bGotInitialList = false;
		/// <summary>
		/// True when the grid holds changes not yet applied; it gates the Apply button together
		/// with _bTableCorrect.
		/// </summary>
		private bool _bValueChanged = false;
		/// <summary>
		/// Cleared by AddErrorEntry for errors (not warnings) and reset to true at the start of
		/// each ErrorHandling pass.
		/// </summary>
		private bool _bTableCorrect = false;
		private string _sLabelDeleteAllEntriesMessage = string.Empty;
		private string _sMsg_number_dropped_records_in_import = string.Empty;
		/// <summary>
		/// Cell value saved by a BeforeEdit handler and restored by AfterEdit when
		/// _bEditValueValid, set by ChangeEdit while typing, is false.
		/// </summary>
		private object _oLastEditValue = null;
		private bool _bEditValueValid = false;
		/// <summary>
		/// Last XML text received or written; OnModBusListChanged ignores a value equal to it, so
		/// the echo of StoreModbusList's own write does not rebuild the grid.
		/// </summary>
		private string _sModBusListXmlDoc = null;
		/// <summary>
		/// Start register typed on the Generate panel, one-based as shown to the user; it only
		/// changes when offsettextBox_Leave sees a valid value.
		/// </summary>
		private uint _uiRegisterOffset = _ciDeviceToGuiRegisterOffset;
		private string _sLabelFileReadError = "File read error:";
		private string _sCsvHeader = "csv header";
		private bool _badressingmethodauto = false;
		private bool _isobserve = false;
		private C1.Win.C1FlexGrid.SortFlags _sortDirection = SortFlags.Ascending;
		private InstrumentItemList _InstrumentsList = null;
		/// <summary>
		/// Stays 0 unless the init parameter names one of the two known labels in OnInitialized.
		/// </summary>
		private uint _uiRegisterType = 0;
		//provieded functions
		/// <summary>
		/// cTor
		/// </summary>
		public ctrlModBusList()
		{
			// The designer builds the grids first; everything below addresses their columns, so it
			// must come after this call.
			InitializeComponent();

			//Add frame for column deletion.
			Column tmpCol = ((C1FlexGridBase)_ModBusFlexGrid).Cols.Add();
			tmpCol.AllowEditing = false;
			tmpCol.AllowSorting = false;
			tmpCol.ImageAlign = ImageAlignEnum.CenterCenter;
			tmpCol.Width = -1;
			CellBorder tmpBorder = ((C1FlexGridBase)_ModBusFlexGrid).GetCellRange(0, tmpCol.Index - 1, 0, tmpCol.Index).StyleNew.Border;
			tmpBorder.Direction = BorderDirEnum.Horizontal;
			tmpBorder.Color = System.Drawing.SystemColors.ControlDark;

			tmpCol = ((C1FlexGridBase)_GenerateFlexGrid).Cols.Add();
			tmpCol.AllowEditing = false;
			tmpCol.AllowSorting = false;
			tmpCol.ImageAlign = ImageAlignEnum.CenterCenter;
			tmpCol.Width = -1;
			tmpBorder = ((C1FlexGridBase)_GenerateFlexGrid).GetCellRange(0, tmpCol.Index - 1, 0, tmpCol.Index).StyleNew.Border;
			tmpBorder.Direction = BorderDirEnum.Horizontal;
			tmpBorder.Color = System.Drawing.SystemColors.ControlDark;

			// Apply, Import and Export are wired here instead of in InitializeComponent, which
			// wires Refresh and the grids.
			btnExport.Click += new EventHandler(btnExport_Click);
			btnapply.Click += new EventHandler(btnapply_Click);
			btnImport.Click += new EventHandler(btnImport_Click);

			// Grid symbols
			_GenerateFlexGrid.SetCellImage(0, _GenerateFlexGrid.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
			// The header cell of the delete column gets the image too; clicking it asks to delete
			// every entry (see the MouseDown handlers).
			_ModBusFlexGrid.SetCellImage(0, _ModBusFlexGrid.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
		}	//ctrlModBusList(...)

		/// <summary>
		/// Dispose of clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}	//Dispose(...)

		/// <summary>
		/// This function comes from onInitialized so right after the Generic UI Framework has been initialized.
		/// </summary>
		protected override void OnInitialized()
		{
			// Base initialization runs first because GetInitParameter, AddObserver and
			// ViewContainer below depend on it.
			base.OnInitialized ();

			CLabel tmpDLL = new CLabel();

			_InfoMappingCodeLabelIds = new Hashtable();
			_OrderGenerationLabelIds = new Hashtable();
			// Five order labels and 21 code labels; the label loops below must fill exactly these
			// slots, and 21 equals the length of _ciInfoMappingCodes.
			_GenerationOrderItem = new object[5];
			_sInfoMappingCodeLabels = new string[21];
			_InfoMappingsCodesLabelIndex = new Hashtable();
			// Indices of info code + mapping code combo to the index in array _sInfoMappingCodeLabels
			for (int i = 0; i < _ciInfoMappingCodes.Length; i++)
			{
				// Example: code 757 maps to 8 because it is the ninth entry of
				// _ciInfoMappingCodes.
				_InfoMappingsCodesLabelIndex.Add(_ciInfoMappingCodes[i], i);
			}

			// The control's "Label" init parameter decides which register type this instance
			// edits; anything other than the two known labels leaves _uiRegisterType at 0.
			if (((string)GetInitParameter(_cstrInitLabel)) == _cstrLabelInputStatus)
			{
				_uiRegisterType = _cuiRegisterTypeInputStatus;
			}
			else if (((string)GetInitParameter(_cstrInitLabel)) == _cstrLabelInputRegister)
			{
				_uiRegisterType = _cuiRegisterTypeInputRegister;
			}

			// Walks a contiguous range of enumTLO values; the offset from the first value becomes
			// the slot in _sInfoMappingCodeLabels, so the enum order must follow
			// _ciInfoMappingCodes for label text and code to line up. Each label is also observed
			// for later changes.
			for (enumTLO i = enumTLO.en_info_mapping_code_device_status; i <= enumTLO.en_info_mapping_code_flash_loopcurrent_polarity_normally; i++)
			{
				_InfoMappingCodeLabelIds.Add(i.ToString(), (int)i - (int)enumTLO.en_info_mapping_code_device_status);
				_sInfoMappingCodeLabels[(int)i - (int)enumTLO.en_info_mapping_code_device_status] = tmpDLL.GetLabel(i);
				AddObserver(i.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnInfoCodeLabelChanged));
			}

			// Same scheme for the five generation order labels, which end up as the combo items in
			// the order of the _ciGenerationOrder constants.
			for (enumTLO i = enumTLO.en_index; i <= enumTLO.en_order_map_item_attributes; i++)
			{
				_OrderGenerationLabelIds.Add(i.ToString(), (int)i - (int)enumTLO.en_index);
				_GenerationOrderItem[(int)i - (int)enumTLO.en_index] = tmpDLL.GetLabel(i);
				AddObserver(i.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnGenerationOrderItemChanged));
			}
			comboBoxGenerationOrder.Items.AddRange(_GenerationOrderItem);
			// Index 0 selects the index order in GenerationOrder.
			comboBoxGenerationOrder.SelectedIndex = 0;

			// Gives the Generate grid its trailing empty row; btngeneratedefault_Click and
			// GenerateFlexGrid_MouseDown assume that row exists.
			AddEmptyRow();

			// All UI texts and messages come from device driver labels and are applied by
			// OnLabelChanged when their values arrive.
			AddObserver(enumTLO.label_iocard.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_channel.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_longtag.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_register.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_endregister.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_info_code.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_mapping_code.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_info_error.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_register_error.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_offset.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_start.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_order.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_btn_generate.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_btn_generate_default.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_button_refresh.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_button_apply.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_button_import.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_button_export.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_lock_message.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_csv_header_modbus_map.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_file_read_error.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_warnings_same_value.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_error_double_entries.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_error_register_range.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_error_incomplete_mapping.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver(enumTLO.msg_deleteentry_modbus.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.msg_deleteentry_generate_map.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			// The device name is observed on its pre-validation change event and kept as
			// m_MsgTitle.
			AddObserver(enumTLO.var_device_name.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValuePreValidationChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver(enumTLO.label_flag.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_value.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.label_delete_complete_list.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(enumTLO.msg_number_dropped_records_in_import.ToString(), enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			// Addressing method and swap option are observed with the SDK access type, unlike the
			// plain labels above.
			AddObserver(enumTLO.var_addressing_method.ToString(), ViewContainer.SdkAccessType,  enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnadressingmethodChanged));
			AddObserver(enumTLO.var_modbus_swap.ToString(), ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnSwapOptionChanged));

			// In runtime access the list is only observed, so Apply and Refresh are hidden and no
			// read command is issued; otherwise the instrument list is requested, and observation
			// starts from the read callbacks.
			if(ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessRunTime)
			{
				btnapply.Visible = false;
				btnrefresh.Visible = false;
				AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnModBusListChanged));
				_isobserve = true;
			}
			else
			{
				ReadInstrumentList();
			}
		}	//OnInitialized

		/// <summary>
		///	Is called when the user level changes. The sdkmanager checks the userlevel from the FlashConfigurationTool and notifies all observers after the change.
		/// </summary>
		protected override void OnUserLevelUpdate()
		{
			// Nothing is restored when write access returns; the call only handles losing it.
			// Without write access the table becomes read-only, the delete column and the tab
			// buttons are hidden, and the table panel moves up to where the tab buttons were.
			if (!UserLevelWrite)
			{
				UpdateButtons();
				_ModBusFlexGrid.AllowEditing = false;
				_ModBusFlexGrid.Cols[CCOL_DELETE].Visible = false;
				selectTable.Visible = false;
				selectGenerate.Visible = false;
				tablePanel.Top = selectTable.Top;

			}
		}	//OnUserLevelUpdate()

		/// <summary>
		/// is called when SDK connection status changes via the control's CustomBase
		/// </summary>
		/// <param name="state"></param>
		protected override void OnConnectionStateChanged(SDKTYPELIBLib.enumSDKConnectionState state)
		{
			// Reloads the list when an offline session reports the offline state, but only after a
			// first list was received, so the initial load in OnInitialized is not repeated.
			if (ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessOffLine
				&& state == SDKTYPELIBLib.enumSDKConnectionState.enumSDKConnectionStateOffline
				&& _bGotInitialList)
			{
				btnrefresh_Click(this, EventArgs.Empty);
			}
		}	//OnConnectionStateChanged(...)

		/// <summary>
		/// Request the instrument list via SDK command execution
		/// </summary>
		private void ReadInstrumentList()
		{
			// Clearing the cache makes OnModBusListChanged treat the next non-empty document as
			// new even if it equals the previous one.
			_sModBusListXmlDoc = string.Empty;
			// call method for refresh InstrumentitemList and the Modbuslist
			ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_instrument_list), null, new EventHandler(OnRefreshinstrumentlist));
		}	//ReadInstrumentList()

		/// <summary>
		/// Result feedback from trying to execute the command to read the instrument list
		/// </summary>
		private void OnRefreshinstrumentlist(object sender, EventArgs e)
		{
			ZenbeFen.GenericUI.Framework.SdkLayer.CSdkAsyncStatus tmpSdkAsyncStatus = sender as ZenbeFen.GenericUI.Framework.SdkLayer.CSdkAsyncStatus;
			if (tmpSdkAsyncStatus != null)
			{
				// Acts only once the command has left the in-progress and idle states, i.e. has
				// finished with some result.
				if (tmpSdkAsyncStatus.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKInProgress && tmpSdkAsyncStatus.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKIdle)
				{
					// in automatic addressing mode only the instrument list is observed
					if (_badressingmethodauto)
					{
						// In automatic addressing the Modbus list is not read; observing the
						// instrument list is enough because OnModBusListChanged generates the
						// mappings itself.
						AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnModBusListChanged));
						_isobserve = true;
						return;
					}
					// Manual addressing reads the Modbus list as a second command; observation of
					// the instrument list starts in its callback.
					ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_modbus_list), null, new EventHandler(OnRefreshModbusList));
				}
			}
		}	//OnRefreshinstrumentlist(...)
		private bool IsInputRegister()
		{
			// True for the input register control, false for input status and for an unset
			// register type.
			return _uiRegisterType == _cuiRegisterTypeInputRegister;
		}

		/// <summary>
		/// Registers are zero-based in the device and one-based in the grid and in CSV files; this
		/// is added when showing and subtracted when storing.
		/// </summary>
		private const uint _ciDeviceToGuiRegisterOffset = 1;
		// used as default value
		private const uint _ciDefaultModbusMapStartRegister = 13;
		private const uint _cuiRegisterMinimum = 1;
		/// <summary>
		/// Largest one-based register; GetStartRegister returns this plus 1 as its "no valid
		/// register" result.
		/// </summary>
		private const uint _cuiRegisterMaximum = 65536;

		/// <summary>
		/// Result when seeing that the modbus_list variable is updated and requesting update via SDK command execution
		/// </summary>
		private void OnRefreshModbusList(object sender, EventArgs e)
		{
			ZenbeFen.GenericUI.Framework.SdkLayer.CSdkAsyncStatus tmpSdkAsyncStatus = sender as ZenbeFen.GenericUI.Framework.SdkLayer.CSdkAsyncStatus;
			if (tmpSdkAsyncStatus != null)
			{
				// Same completion test as OnRefreshinstrumentlist.
				if (tmpSdkAsyncStatus.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKInProgress && tmpSdkAsyncStatus.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKIdle)
				{
					// after modbus list refresh goes to GUI mode, observe changes
					if (!_isobserve)
					{
						if (ViewContainer != null)
						{
							AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueChangedEvent, new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnModBusListChanged));
							_isobserve = true;
						}
					}
				}
			}
		}	//OnRefreshModbusList(...)

		/// <summary>
		/// Recieved a new Modbus list
		/// </summary>
		private void OnModBusListChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			// A non-string value becomes null here, and null and empty documents leave an empty
			// list without touching the grid.
			string newdoc = e.NewValue as string;

			if (_sModBusListXmlDoc != newdoc)
			{
				_sModBusListXmlDoc = newdoc;
				// A new empty list is created before parsing so _InstrumentsList never keeps the
				// previous instrument set once the document differs.
				_InstrumentsList = new InstrumentItemList();

				if (newdoc != null && newdoc != "")
				{
					_bGotInitialList = true;

					XmlSerializer serializer = new XmlSerializer(typeof(InstrumentItemList));
					StringReader sr = new StringReader(newdoc);
					XmlTextReader xtr = new XmlTextReader(sr);
					// With no resolver, references to external resources in the document are not
					// fetched while parsing.
					xtr.XmlResolver = null;

					_InstrumentsList = (InstrumentItemList)serializer.Deserialize(xtr);

					// generate mappings automatically and disable further modbus handling
					if (_badressingmethodauto && IsInputRegister())
					{
						GenerateDeleteAllMappingsFlag.Checked = true;
						btngeneratedefault_Click(null, EventArgs.Empty);
						btngenerate_Click(null, EventArgs.Empty);
						_GenerateFlexGrid.Rows.RemoveRange(1, _GenerateFlexGrid.Rows.Count - 2);
					}

					// A document without instrument items leaves the grid as it was before this
					// call.
					if (_InstrumentsList.InstrumentItems != null)
					{
						// update modbuslist, registers of pilot dd is then also up to date
						UpdateModBusList(_InstrumentsList);
					}

					// Sort by register, insert placeholder rows for the gaps, sort again so rows
					// are in register order for ErrorHandling, which compares each row with the
					// next one.
					SortMethod();
					SetPlaceHolder();
					SortMethod();
					ErrorHandling();
				}
			}
		}	//OnModBusListChanged(...)

		/// <summary>
		/// the swap option for modbus map item is set
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSwapOptionChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			// Convert.ToUInt16 throws for values outside 0..65535; the value is stored as uint.
			_iSwapOption = Convert.ToUInt16(e.NewValue);
		}

		/// <summary>
		/// Update the ModbusList and the ComboBox
		/// </summary>
		private void UpdateModBusList(InstrumentItemList modbusList)
		{
			// Rebuilds the table from scratch; only the header row survives.
			ClearModbusList();

			StringBuilder tmpCombiBoxContent = new StringBuilder();
			//Update the content of the longtag-combobox with all longtags from the modbus list
			foreach (InstrumentItemType device in modbusList.InstrumentItems)
			{
				// Card 0 entries are never listed, and the gateway card 251 only in the input
				// register view.
				if (device.IOCard != 0 && (device.IOCard != _ciIOCardAddressModbus || IsInputRegister()))
				{
					tmpCombiBoxContent.Append(device.LongTag);
					tmpCombiBoxContent.Append(_ccComboBoxItemSeparator);
				}
			}
			// The long tag column offers every listed instrument as a drop-down choice.
			_ModBusFlexGrid.Cols[CCOL_LONGTAG].ComboList = tmpCombiBoxContent.ToString();

			// Adds the modbus mappings to the MODBUS Mappings window.
			foreach (InstrumentItemType device in modbusList.InstrumentItems)
			{
				if (device.IOCard != 0 && (device.IOCard != _ciIOCardAddressModbus || IsInputRegister()))
				{
					AddDeviceMappingsToGrid(device);
				}
			}
			// The passed list becomes the working list that CopyModbusList and export read from.
			_InstrumentsList = modbusList;
		}	//UpdateModBusList(...)

		/// <summary>
		/// Store modbuslist to the dd and create a serialized xml-document
		/// </summary>
		private void StoreModbusList(InstrumentItemList modbuslist)
		{
			// Serializes the whole list, both register types, and writes it to the device
			// variable.
			XmlSerializer serializer = new XmlSerializer(typeof(ZenbeFen.Wgw.Pf.Serializable.InstrumentItemList));

			StringWriter sw = new StringWriter();
			XmlWriter xw = new XmlTextWriter(sw);
			serializer.Serialize(xw, modbuslist);
			// Caching before writing lets OnModBusListChanged recognise the echo of this write as
			// unchanged.
			_sModBusListXmlDoc = sw.ToString();
			WriteValue(enumTLO.var_instrument_item_list.ToString(), _sModBusListXmlDoc);
			sw.Close();
			xw.Close();
		}	//StoreModbusList(...)

		/// <summary>
		/// Clears Array and table
		/// </summary>
		private void ClearModbusList()
		{
			//Clear the modbus-table
			if (_ModBusFlexGrid != null && _ModBusFlexGrid.Rows.Count > 1)
			{
				// RemoveRange(1, n) keeps row 0, the header.
				_ModBusFlexGrid.Rows.RemoveRange(1, _ModBusFlexGrid.Rows.Count - 1);
			}
		}

		/// <summary>
		/// Is called when Adressing method changes
		/// </summary>
		private void OnadressingmethodChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			// CLabel supplies the numeric value that stands for automatic addressing.
			CLabel tmpDLL = new CLabel();

			//Check for initialization
			if (e.OldValue != null)
			{
				// Change state of the modbus list editor
				if (tmpDLL.GetValue(enumTLO.en_addressing_method_auto) == Convert.ToInt32(e.NewValue))
				{
					_badressingmethodauto = true;
				}
				else
				{
					_badressingmethodauto = false;
				}

				// Automatic addressing disables every editing control and enables the lock
				// messages; in runtime access Refresh and Apply stay hidden in either mode.
				offset.Enabled = !_badressingmethodauto;
				order.Enabled = !_badressingmethodauto;
				offsettextBox.Enabled = !_badressingmethodauto;
				comboBoxGenerationOrder.Enabled = !_badressingmethodauto;
				panel2.Enabled = !_badressingmethodauto;
				_GenerateFlexGrid.Enabled = !_badressingmethodauto;
				btngeneratedefault.Enabled = !_badressingmethodauto;
				btngenerate.Enabled = !_badressingmethodauto;
				btnImport.Enabled = !_badressingmethodauto;
				_ErrorListFlexGrid.Enabled = !_badressingmethodauto;
				ControlPanel.Enabled = !_badressingmethodauto;
				labelmessage.Enabled = _badressingmethodauto;
				labellockmessage.Enabled = _badressingmethodauto;
				GenerateDeleteAllMappingsFlag.Enabled = !_badressingmethodauto;
				groupBox1.Enabled = !_badressingmethodauto;
				groupBox2.Enabled = !_badressingmethodauto;
				btnrefresh.Visible = !(ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessRunTime)
					&& !_badressingmethodauto;
				btnapply.Visible = !(ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessRunTime)
					&& !_badressingmethodauto;

				// Default generation is only offered on the input register control.
				groupBox1.Visible = IsInputRegister();
				btngeneratedefault.Visible = IsInputRegister();

			}
		}	//OnadressingmethodChanged(...)

		//Globalized device driver labels

		/// <summary>
		/// Is called when one of the info codes is changed
		/// </summary>
		private void OnInfoCodeLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			// CCommonUsed.VarEquals filters notifications that do not change the value.
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				if (_InfoMappingCodeLabelIds.Contains(e.DDIdentifier))
				{
					int tmpIndex = (int)_InfoMappingCodeLabelIds[e.DDIdentifier];
					string tmpOldLabel = _sInfoMappingCodeLabels[tmpIndex];
					// Cells store the label text, not the code, so every cell still showing the
					// old text is rewritten; otherwise GetInfoMappingCodeFromText would no longer
					// find its code and return 0.
					_sInfoMappingCodeLabels[tmpIndex] = e.NewValue.ToString();
					// Cells still showing the previous label text get the new one.
					if (!string.IsNullOrEmpty(tmpOldLabel))
					{
						foreach (C1.Win.C1FlexGrid.C1FlexGrid tmpGrid in new C1.Win.C1FlexGrid.C1FlexGrid[] { _ModBusFlexGrid, _GenerateFlexGrid })
						{
							for (int r = 1; r < tmpGrid.Rows.Count; r++)
							{
								if (tmpOldLabel.Equals(tmpGrid[r, CCOL_INFOCODE]))
								{
									tmpGrid[r, CCOL_INFOCODE] = _sInfoMappingCodeLabels[tmpIndex];
								}
							}
						}
					}
				}
				// update combo box
				UpdateComboBoxLabels();
			}
		}	//OnInfoCodeLabelChanged(...)

		/// <summary>
		/// Is called when one of the info code labels is changed
		/// </summary>
		private void OnGenerationOrderItemChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				if (_OrderGenerationLabelIds.Contains(e.DDIdentifier))
				{
					int tmpIndex = (int)_OrderGenerationLabelIds[e.DDIdentifier];
					// Only the array slot is updated; the items added to comboBoxGenerationOrder
					// in OnInitialized are not rebuilt here.
					_GenerationOrderItem[tmpIndex] = e.NewValue.ToString();
				}
			}
		}	//OnGenerationOrderItemChanged(...)

		/// <summary>
		/// Is called when a change to a global label item occurs. The labels are exported from the device driver automatically.
		/// </summary>
		private void OnLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				// Non-string values are ignored for every identifier.
				if (e.NewValue is string)
				{
					if (e.DDIdentifier == enumTLO.label_iocard.ToString())
					{
						_ModBusFlexGrid[0, CCOL_IOCARD] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_channel.ToString())
					{
						_ModBusFlexGrid[0, CCOL_CHANNEL] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_longtag.ToString())
					{
						_ModBusFlexGrid[0, CCOL_LONGTAG] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_register.ToString())
					{
						_ModBusFlexGrid[0, CCOL_REGISTER] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_endregister.ToString())
					{
						_ModBusFlexGrid[0, CCOL_ENDREGISTER] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_start.ToString())
					{
						// label_start sets the caption next to the offset text box; label_offset
						// is observed but has no branch here.
						offset.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_order.ToString())
					{
						order.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_btn_generate.ToString())
					{
						btngenerate.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_btn_generate_default.ToString())
					{
						btngeneratedefault.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_button_refresh.ToString())
					{
						btnrefresh.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_button_apply.ToString())
					{
						btnapply.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_button_import.ToString())
					{
						btnImport.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_button_export.ToString())
					{
						btnExport.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_lock_message.ToString())
					{
						// Both lock messages get the same text.
						labelmessage.Text = (string)e.NewValue;
						labellockmessage.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_csv_header_modbus_map.ToString())
					{
						_sCsvHeader = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_file_read_error.ToString())
					{
						_sLabelFileReadError = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_warnings_same_value.ToString())
					{
						_warningsSameValue = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_error_double_entries.ToString())
					{
						_errorDoubleEntries = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_error_register_range.ToString())
					{
						_errorRegisterRange = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_error_incomplete_mapping.ToString())
					{
						_errorIncompleteMapping = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_info_error.ToString())
					{
						_ErrorListFlexGrid[0, CCOL_INFO_ERROR] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_register_error.ToString())
					{
						_ErrorListFlexGrid[0, CCOL_REGISTER_ERROR] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.msg_deleteentry_modbus.ToString())
					{
						m_MsgDeleteEntryModBusList = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.msg_deleteentry_generate_map.ToString())
					{
						m_MsgDeleteEntryGenerateMap = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.var_device_name.ToString())
					{
						m_MsgTitle = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_flag.ToString())
					{
						GenerateDeleteAllMappingsFlag.Text = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_value.ToString())
					{
						// label_value titles the info code column of both grids.
						_ModBusFlexGrid[0, CCOL_INFOCODE] = (string)e.NewValue;
						_GenerateFlexGrid[0, CCOL_INFOCODE] = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.label_delete_complete_list.ToString())
					{
						// Shown by UserAcknowledgesDeletion.
						_sLabelDeleteAllEntriesMessage = (string)e.NewValue;
					}
					else if (e.DDIdentifier == enumTLO.msg_number_dropped_records_in_import.ToString())
					{
						// Used as a format string by LoadModBusList, with the dropped record count
						// as {0}.
						_sMsg_number_dropped_records_in_import = (string)e.NewValue;
					}
				}
			}
		}	//OnLabelChanged(...)

		/// <summary>
		/// Adds the ModbusList to the Modbus table.
		/// </summary>
		private void AddDeviceMappingsToGrid(InstrumentItemType item)
		{
			if (item.ModBusList != null)
			{
				foreach (ModBusType mapping in item.ModBusList)
				{
					// Mappings of the other register type stay in the instrument but are not shown
					// by this control.
					if (mapping.RegisterType == _uiRegisterType)
					{
						_ModBusFlexGrid.Rows.Add();
						// Register arguments are unused when a mapping is given; they only matter
						// for placeholder rows.
						SetGridRowData(_ModBusFlexGrid.Rows.Count - 1, item, mapping, 0, 0);
					}
				}
			}
		}	//AddDeviceMappingsToGrid(...)

		/// <summary>
		/// Adds a row to the _ModBusFlexGrid with the data inserted as parameters.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="desc"></param>
		/// <param name="mapping"></param>
		/// <param name="startRegister"></param>
		/// <param name="endRegister"></param>
		private void SetGridRowData(int row, InstrumentItemType desc, ModBusType mapping, uint startRegister, uint endRegister)
		{
			// The delete column index is fetched once for the image calls below.
			int delIndex = _ModBusFlexGrid.Cols[CCOL_DELETE].Index;
			if (desc != null)
			{
				_ModBusFlexGrid[row, CCOL_LONGTAG] = desc.LongTag;
				_ModBusFlexGrid[row, CCOL_IOCARD] = desc.IOCard;
				_ModBusFlexGrid[row, CCOL_CHANNEL] = desc.Channel;
				// UserData marks a row as a real mapping; SetPlaceHolder removes every row whose
				// UserData is null, and export and CopyModbusList only read rows that have it.
				_ModBusFlexGrid.Rows[row].UserData = desc;
			}
			else
			{
				// SPECIAL GATEWAY PLACEHOLDER MAPPINGS
				_ModBusFlexGrid[row, CCOL_LONGTAG] = string.Empty;
				_ModBusFlexGrid[row, CCOL_IOCARD] = string.Empty;
				_ModBusFlexGrid[row, CCOL_CHANNEL] = string.Empty;
				_ModBusFlexGrid.Rows[row].UserData = null;
			}

			if (mapping != null)
			{
				// Example: device variable (info 2, length 2) at RegisterNumber 12 shows Register
				// 13 and EndRegister 13 + 2 - 1 = 14; a discrete code at 0 shows 1 to 8.
				_ModBusFlexGrid[row, CCOL_REGISTER] = mapping.RegisterNumber + _ciDeviceToGuiRegisterOffset;
				_ModBusFlexGrid[row, CCOL_ENDREGISTER] = mapping.RegisterNumber + _ciDeviceToGuiRegisterOffset + GetRegisterLength(mapping.InformationCode) - _ciMinimumRegisterLength;
				// HART status with mapping code 0 on the gateway card is shown with empty code
				// cells.
				if (mapping.InformationCode == _ciInfoCodeHartStatus
					&& mapping.MappingCode == 0
					&& desc.IOCard == _ciIOCardAddressModbus)
				{
					// SPECIAL GATEWAY PLACEHOLDER MAPPINGS
					_ModBusFlexGrid[row, CCOL_INFOCODE] = string.Empty;
					_ModBusFlexGrid[row, CCOL_MAPPINGCODE] = string.Empty;
					_ModBusFlexGrid.SetCellImage(row, delIndex, _bmpDeleteImage);
				}
				else
				{
					// Example: info 1, mapping 5 gives key 261, which is not in the table, so
					// GetInfoMappingCode falls back to the label of 256 and returns 5 as mapping
					// code.
					int[] tmpCodeLabel = GetInfoMappingCode(mapping.InformationCode, mapping.MappingCode);
					_ModBusFlexGrid[row, CCOL_INFOCODE] = _sInfoMappingCodeLabels[tmpCodeLabel[0]];
					// The mapping code column shows a number only when HasMappingCode says the
					// combination has an editable code; fixed codes such as 758 show empty.
					if (HasMappingCode((mapping.InformationCode << 8) + mapping.MappingCode))
					{
						_ModBusFlexGrid[row, CCOL_MAPPINGCODE] = tmpCodeLabel[1];
					}
					else
					{
						_ModBusFlexGrid[row, CCOL_MAPPINGCODE] = string.Empty;
					}
					_ModBusFlexGrid.SetCellImage(row, delIndex, _bmpDeleteImage);
				}
			}
			else
			{
				// Placeholder row: empty codes and the register range passed in by SetPlaceHolder.
				_ModBusFlexGrid[row, CCOL_INFOCODE] = string.Empty;
				_ModBusFlexGrid[row, CCOL_MAPPINGCODE] = string.Empty;
				_ModBusFlexGrid[row, CCOL_REGISTER] = startRegister;
				_ModBusFlexGrid[row, CCOL_ENDREGISTER] = endRegister;
			}
			// Gives the info code cell and the delete cell of this row the horizontal border used
			// on the header.
			int linecol = _ModBusFlexGrid.Cols[CCOL_INFOCODE].Index;
			CellBorder tmpBorder = _ModBusFlexGrid.GetCellRange(row, linecol).StyleNew.Border;
			tmpBorder.Direction = BorderDirEnum.Horizontal;
			tmpBorder = _ModBusFlexGrid.GetCellRange(row, _ModBusFlexGrid.Cols[CCOL_DELETE].Index, row, _ModBusFlexGrid.Cols[CCOL_DELETE].Index).StyleNew.Border;
			tmpBorder.Direction = BorderDirEnum.Horizontal;
			tmpBorder.Color = System.Drawing.SystemColors.ControlDark;
		}	//SetGridRowData(...)

		/// <summary>
		/// Checks the modbus table for errors and warnings
		/// </summary>
		private void ErrorHandling()
		{
			// Assumes the table is correct until AddErrorEntry reports an error in this pass.
			_bTableCorrect = true;

			//Clear Error List
			if (_ErrorListFlexGrid.Rows.Count > 1)
			{
				_ErrorListFlexGrid.Rows.RemoveRange(1, _ErrorListFlexGrid.Rows.Count - 1);
			}

			Hashtable identicalEntries = new Hashtable();
			//Clear Background colors
			for (int i = 1; i < _ModBusFlexGrid.Rows.Count; i++)
			{
				// Removes the red and yellow marks of the previous pass before checking again.
				_ModBusFlexGrid.Rows[i].StyleNew.BackColor = System.Drawing.Color.Transparent;
			}

			//Error And Overwriting Detection
			for (int i = 1; i < _ModBusFlexGrid.Rows.Count; i++)
			{
				//Check incomplete entries
				if (_ModBusFlexGrid[i, CCOL_LONGTAG].ToString() != string.Empty)
				{
					if (_ModBusFlexGrid[i, CCOL_INFOCODE].ToString() == string.Empty)
					{
						AddErrorEntry(_errorIncompleteMapping, i, true);
					}
					else
					{
						uint tmpKey = GetInfoMappingCodeFromGrid(i);
						if (HasMappingCode(tmpKey))
						{
							// The key's high part is the info code, so TestMappingCodeIsValid
							// applies its per-code range.
							if (!TestMappingCodeIsValid(_ModBusFlexGrid[i, CCOL_MAPPINGCODE].ToString(), (int)tmpKey >> 8))
							{
								AddErrorEntry(_errorIncompleteMapping, i, true);
							}
						}
						else if (_ModBusFlexGrid[i, CCOL_MAPPINGCODE].ToString() != string.Empty)
						{
							AddErrorEntry(_errorIncompleteMapping, i, true);
						}
					}
				}
				//Check identical entries
				if (_ModBusFlexGrid[i, CCOL_LONGTAG].ToString() != string.Empty ||
					_ModBusFlexGrid[i, CCOL_INFOCODE].ToString() != string.Empty)
				{
					string mapped = "";
					if (_ModBusFlexGrid[i, CCOL_MAPPINGCODE] != null)
					{
						mapped = _ModBusFlexGrid[i, CCOL_MAPPINGCODE].ToString();
					}
					// Key made of long tag, card, info code label and mapping code; two rows with
					// the same key are both marked yellow, and a third copy marks the first row
					// again.
					string key = _ModBusFlexGrid[i, CCOL_LONGTAG].ToString()
						+ _ModBusFlexGrid[i, CCOL_IOCARD].ToString()
						+ _ModBusFlexGrid[i, CCOL_INFOCODE].ToString()
						+ mapped;
					if (!identicalEntries.Contains(key))
					{
						identicalEntries.Add(key, i);

					}
					else
					{
						AddErrorEntry(_warningsSameValue, (int)identicalEntries[key], false);
						AddErrorEntry(_warningsSameValue, i, false);
					}

					//Check double entries
					if (i > 0 && i < _ModBusFlexGrid.Rows.Count - 1)
					{
						uint predecessorstart = GetStartRegister(i);
						uint predecessorend = Convert.ToUInt32(_ModBusFlexGrid[i, CCOL_ENDREGISTER]);
						uint successorstart = GetStartRegister(i + 1);
						// Rows are sorted by register, so only neighbours are compared. Example:
						// 13 to 14 followed by a row starting at 14 marks both rows red.
						if (successorstart >= predecessorstart && successorstart <= predecessorend)
						{
							AddErrorEntry(_errorDoubleEntries + _ModBusFlexGrid[i, CCOL_LONGTAG].ToString(), i, true);
							AddErrorEntry(_errorDoubleEntries + _ModBusFlexGrid[i + 1, CCOL_LONGTAG].ToString(), i + 1, true);
						}
					}
				}
			}

			//Check out of range entries
			for (int i = _ModBusFlexGrid.Rows.Count - 1; i > 0; i--)
			{
				if (_ModBusFlexGrid[i, CCOL_LONGTAG].ToString() != string.Empty)
				{
					uint endreg = Convert.ToUInt32(_ModBusFlexGrid[i, CCOL_ENDREGISTER]);
					if (endreg > _cuiRegisterMaximum)
					{
						AddErrorEntry(_errorRegisterRange, i, true);
					}
					break;
				}
			}
			// Button states depend on _bTableCorrect, so they are updated after the checks.
			UpdateButtons();
		}	//ErrorHandling()

		/// <summary>
		/// Update buttons on error or change in grid.
		/// </summary>
		private void UpdateButtons()
		{
			// Import needs write access; Export only needs an error-free table; Apply needs both
			// plus unsaved changes; automatic addressing disables all of them.
			btnImport.Enabled = UserLevelWrite && !_badressingmethodauto;
			btnExport.Enabled = _bTableCorrect && !_badressingmethodauto;
			btnapply.Enabled = _bTableCorrect && UserLevelWrite && _bValueChanged  && !_badressingmethodauto ;
			btngeneratedefault.Enabled = IsInputRegister() && !_badressingmethodauto ;
		}	//UpdateButtons()

		/// <summary>
		/// Adds an error message to the error list.
		/// </summary>
		private void AddErrorEntry(string message, int row, bool error)
		{
			//Change background
			if (_ModBusFlexGrid.Rows[row].StyleNew.BackColor != Color.Red) //No yellowing of red
				_ModBusFlexGrid.Rows[row].StyleNew.BackColor = error ? Color.Red : Color.Yellow;

			//Add entry to errorlist
			_ErrorListFlexGrid.Rows.Add();
			int i = _ErrorListFlexGrid.Rows.Count - 1;
			// The error row shows the register of the table row it refers to.
			_ErrorListFlexGrid[i, CCOL_REGISTER_ERROR] = _ModBusFlexGrid[row, CCOL_REGISTER];
			_ErrorListFlexGrid[i, CCOL_INFO_ERROR] = message;
			_ErrorListFlexGrid.Rows[i].StyleNew.BackColor = error ? Color.Red : Color.Yellow;

			//all errors change background, warnings and notices do not
			if (error)
			{
				_bTableCorrect = false;
			}
		}	//AddErrorEntry(...)

		/// <summary>
		/// Returns the start register number from the specified row. Maximum register + 1 on error.
		/// </summary>
		/// <returns></returns>
		private uint GetStartRegister(int row)
		{
			// Default result is 65537, above any valid register; it is returned for the header
			// row, rows outside the grid, text that does not parse as a uint, and values outside
			// 1..65536.
			uint tmpNum = _cuiRegisterMaximum + _cuiRegisterMinimum;
			if (row > 0 && row < _ModBusFlexGrid.Rows.Count)
			{
				try
				{
					//Try to parse the String and return it
					tmpNum = Convert.ToUInt32(_ModBusFlexGrid[row, CCOL_REGISTER].ToString());
				}
				catch { } //No mesage because wrong value will be detected later

				// Example: "0" parses but is below 1 and gives 65537; "-1" fails to convert and
				// also gives 65537.
				if (tmpNum < _cuiRegisterMinimum || tmpNum > _cuiRegisterMaximum)
				{
					tmpNum = _cuiRegisterMaximum + _cuiRegisterMinimum;
				}
			}
			return tmpNum;
		}	//GetStartRegister(...)

		/// <summary>
		/// shows modbus map entry tab
		/// </summary>
		private void selectTable_Click(object sender, EventArgs e)
		{
			// Both panels sit at the same location; the tab buttons just swap which one is
			// visible.
			selectGenerate.Checked = false;
			selectTable.Checked = true;
			generatePanel.Visible = false;
			tablePanel.Visible = true;

		}	//selectTable_Click(...)

		/// <summary>
		/// shows modbus generation tab
		/// </summary>
		private void selectGenerate_Click(object sender, System.EventArgs e)
		{
			selectTable.Checked = false;
			selectGenerate.Checked = true;
			tablePanel.Visible = false;
			generatePanel.Visible = true;
		}	//selectGenerate_Click(...)

		/// <summary>
		/// Export-button is clicked. (modbus table)
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			Hashtable modbuList = new Hashtable();
			// Create table structures
			CsvExport tmpExporter = new CsvExport(new string[]{"ExpandedDeviceTypeCode",
																  "DeviceId",
																  "IO-Card",
																  "Channel",
																  "LongTag",
																  "Register",
																  "RegisterType",
																  "InformationCode",
																  "MappingCode"},
												  new string[]{'x'+"4",
																  'x'+"6",
																  'i'+"",
																  'i'+"",
																  's'+"32",
																  'i'+"",
																  'i'+"",
																  'i'+"",
																  'i'+""});
			// Build filtered list from the grid
			for (int i = 1; i < _ModBusFlexGrid.Rows.Count; i++)
			{
				// Placeholder rows have no instrument in UserData and are not exported.
				InstrumentItemType longTagIoCardTuple = _ModBusFlexGrid.Rows[i].UserData as InstrumentItemType;
				if (longTagIoCardTuple != null)
				{
					//Generate tuple for the row
					ModBusType tmpTuple = GetModBusTypeFromGrid(i);
					// Rows are grouped by long tag plus card text, the same key built from the
					// instrument below.
					string tmpKey = _ModBusFlexGrid.GetData(i, CCOL_LONGTAG).ToString() + _ModBusFlexGrid.GetData(i, CCOL_IOCARD).ToString();
					//Add tuple of row to the hashtable
					if (modbuList.Contains(tmpKey))
					{
						ArrayList tmpArray = (ArrayList)modbuList[tmpKey];
						tmpArray.Add(tmpTuple);
					}
					else
					{
						ArrayList tmpArray = new ArrayList();
						tmpArray.Add(tmpTuple);
						modbuList.Add(tmpKey, tmpArray);
					}
				}
			}
			ArrayList list = new ArrayList();
			//Pick  the longtag from the device and assign the modbus list to the device and add it to the output
			if (_InstrumentsList.InstrumentItems != null)
			{
				// Records are produced per instrument in list order, one per mapping, then
				// reordered by SortRegisterHelper.
				foreach (InstrumentItemType longtagIoCardTuple in _InstrumentsList.InstrumentItems)
				{
					string key = longtagIoCardTuple.LongTag + longtagIoCardTuple.IOCard;
					if (modbuList.ContainsKey(key))
					{
						foreach (ModBusType tuple in (ArrayList)modbuList[key])
						{
							InstrumentItemType instrument = new InstrumentItemType();
							instrument.ExpandedDeviceTypeCode = longtagIoCardTuple.ExpandedDeviceTypeCode;
							instrument.DeviceId = longtagIoCardTuple.DeviceId;
							instrument.IOCard = longtagIoCardTuple.IOCard;
							instrument.Channel = longtagIoCardTuple.Channel;
							instrument.LongTag = longtagIoCardTuple.LongTag;
							instrument.ModBusList = new ModBusType[] { tuple };
							list.Add(instrument);
						}
					}
				}
				SortRegisterHelper comparer = new SortRegisterHelper();
				list.Sort(comparer);
			}

			foreach (InstrumentItemType item in list)
			{
				ModBusType subitem = item.ModBusList[0];
				// Register is written one-based, matching what LoadModBusList expects when reading
				// it back.
				tmpExporter.Append(item.ExpandedDeviceTypeCode, item.DeviceId, item.IOCard, item.Channel, item.LongTag,
									subitem.RegisterNumber + _ciDeviceToGuiRegisterOffset,
									subitem.RegisterType, subitem.InformationCode, subitem.MappingCode);
			}
			//Export filtered list to the file
			{
				SaveFileDialog m_SelectFileDialog = new SaveFileDialog();
				m_SelectFileDialog.Filter = "ModBus List (*.csv)|*.csv";
				m_SelectFileDialog.FilterIndex = 1;
				m_SelectFileDialog.DefaultExt = "csv";
				m_SelectFileDialog.OverwritePrompt = true;
				m_SelectFileDialog.ValidateNames = true;
				m_SelectFileDialog.RestoreDirectory = true;
				m_SelectFileDialog.FileName = CsvHelper.GetCsvExportFilename("ModBus");

				bool loop = true;
				// Any exception while writing reopens the dialog; cancelling the dialog leaves the
				// loop.
				while (loop == true)
				{
					try
					{
						loop = false;
						if (m_SelectFileDialog.ShowDialog() == DialogResult.OK)
						{
							FileStream fs = new FileStream(m_SelectFileDialog.FileName, FileMode.Create);
							StreamWriter sr = new StreamWriter(fs);
							sr.Write(tmpExporter.CsvData);
							sr.Close();
							fs.Close();
						}
					}
					catch
					{
						loop = true; //Loop until there is a proper value
					}
				}
			}
		}	//btnExport_Click(...)

		/// <summary>
		/// Import-button of the modbus table has been clicked
		/// </summary>
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			//Open file dialog
			OpenFileDialog m_LoadFileDialog = new OpenFileDialog();
			m_LoadFileDialog.Filter = "ModBus List (*.csv)|*.csv";
			m_LoadFileDialog.FilterIndex = 1;
			m_LoadFileDialog.DefaultExt = "csv";
			m_LoadFileDialog.CheckFileExists = true;
			m_LoadFileDialog.CheckPathExists = true;
			m_LoadFileDialog.RestoreDirectory = true;

			if (m_LoadFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					//Open file
					StreamReader r = new StreamReader(m_LoadFileDialog.FileName,System.Text.Encoding.UTF8);

					LoadModBusList(r);
					r.Close();
					// A successful import counts as an unsaved change; the list was already
					// written by StoreModbusList inside LoadModBusList.
					_bValueChanged = true;
					UpdateButtons();
				}
				catch (Exception eFile)
				{
					CCommonUsed.ShowSdkErrorMessageBox(ViewContainer.SDKManager, ViewContainer.SdkModuleID, _sLabelFileReadError + " " + eFile.Message);
				}
			}
		}	//btnImport_Click(...)
		private void LoadModBusList(StreamReader sr)
		{
			Hashtable devicelist = new Hashtable();
			Hashtable mappinglists = new Hashtable();

			//read csv table
			CsvImport tmpImporter = new CsvImport(new string[]{"ExpandedDeviceTypeCode",
																  "DeviceId",
																  "IO-Card",
																  "Channel",
																  "LongTag",
																  "Register",
																  "RegisterType",
																  "InformationCode",
																  "MappingCode"},
												  new string[]{'x'+"4",
																  'x'+"6",
																  'i'+"",
																  'i'+"",
																  's'+"32",
																  'i'+"",
																  'i'+"",
																  'i'+"",
																  'i'+""},
												  new object[]{0, 0, 1, 0, string.Empty, 0, 0, 0, 0},
												  new bool[] { false,          false,     false,      false,        true,      true,       true,       true,          true});
			if (!tmpImporter.Start(sr))
			{
				// Caught by btnImport_Click, which shows the read error message.
				throw new FileLoadException();
			}

			int dropped = 0;

			// Parse values, perform sanity checks, sort in device list
			while (!tmpImporter.Finished)
			{
				object[] result = null;
				if (tmpImporter.Next(out result))
				{
					bool valid = true;
					// Parse device information
					InstrumentItemType device = new InstrumentItemType();
					int col = 0;
					device.ExpandedDeviceTypeCode = Convert.ToUInt16(result[col]);
					// Device fields out of range are clamped instead of dropping the record:
					// DeviceId outside 0..16777215 becomes 0, card outside 1..250 becomes 1,
					// channel other than 0 or 1 becomes 0, and a long tag over 32 characters
					// becomes empty.
					device.DeviceId = (int)result[++col];
					if (device.DeviceId > 16777215 || device.DeviceId < 0)
					{
						device.DeviceId = 0;
					}
					device.IOCard = (int)result[++col];
					if (device.IOCard > 250 || device.IOCard < 1)
					{
						device.IOCard = 1;
					}
					device.Channel = (int)result[++col];
					if (device.Channel > 1 || device.Channel < 0)
					{
						device.Channel = 0;
					}
					device.LongTag = result[++col].ToString();
					if (device.LongTag == null || device.LongTag.Length > 32)
					{
						device.LongTag = string.Empty;
					}

					// Parse device ModBus information
					ModBusType mapping = new ModBusType();
					// A negative CSV value turns into a large uint and fails the range test;
					// example -5 becomes 4294967291.
					mapping.RegisterNumber = (uint)(int)result[++col];
					// Input status registers must be 1 modulo 8 (1, 9, 17, ...), tested as (n & 7)
					// == 1; input registers accept any value from 1 to 65536.
					valid = mapping.RegisterNumber >= _cuiRegisterMinimum && mapping.RegisterNumber <= _cuiRegisterMaximum
						&& (IsInputRegister() || (mapping.RegisterNumber & 7) == 1);
					// Stored zero-based as in the device.
					mapping.RegisterNumber -= _ciDeviceToGuiRegisterOffset;
					mapping.RegisterType = (uint)(int)result[++col];
					// Register type, info code and mapping code out of range are replaced by 3, 0
					// and 0 instead of dropping the record.
					if (mapping.RegisterType > 255)
					{
						mapping.RegisterType = _cuiRegisterTypeInputRegister;
					}
					mapping.InformationCode = (uint)(int)result[++col];
					if (mapping.InformationCode > _ciInfoCodeNetworkStatistic)
					{
						mapping.InformationCode = _ciInfoCodeHartStatus;
					}
					mapping.MappingCode = (uint)(int)result[++col];
					if (mapping.MappingCode > 255)
					{
						mapping.MappingCode = 0;
					}

					// Records of the other register type are counted as dropped, like invalid ones
					// and ones CsvImport could not read.
					if (mapping.RegisterType == _uiRegisterType && valid != false)
					{
						System.Collections.ArrayList mappinglist;
						// Mappings are grouped by long tag only; the device fields of a repeated
						// long tag are not compared.
						string tmpKey = device.LongTag;
						if (mappinglists.ContainsKey(tmpKey))
						{
							//Entry already exists for example because of the IO-card entry, add mapping to mapping-list
							mappinglist = (System.Collections.ArrayList)mappinglists[tmpKey];
							mappinglist.Add(mapping);
						}
						else
						{
							//Entry does not exist, add it
							devicelist.Add(tmpKey, device);
							mappinglist = new System.Collections.ArrayList();
							mappinglist.Add(mapping);
							mappinglists.Add(tmpKey, mappinglist);
						}
					}
					else
					{
						++dropped;
					}
				}
				else
				{
					++dropped;
				}
			}
			// alert about invalid entries being dismissed
			if (dropped > 0)
			{
				// The count is reported once after reading the whole file.
				CCommonUsed.ShowSdkErrorMessageBox(ViewContainer.SDKManager, ViewContainer.SdkModuleID, String.Format(_sMsg_number_dropped_records_in_import, dropped));
			}

			// copy all mappings of the other register type to the imported list.
			foreach (InstrumentItemType desc in _InstrumentsList.InstrumentItems)
			{
				string tmpKey = desc.LongTag;
				System.Collections.ArrayList tmpArrayList = new System.Collections.ArrayList();
				if (desc.ModBusList != null)
				{
					foreach (ModBusType tuple in desc.ModBusList)
					{
						if (tuple.RegisterType != _uiRegisterType)
						{
							tmpArrayList.Add(tuple);
						}
					}
				}
				if (mappinglists.Contains(tmpKey))
				{
					tmpArrayList.AddRange((System.Collections.ArrayList)mappinglists[tmpKey]);
				}
				desc.ModBusList = (ModBusType[])tmpArrayList.ToArray(typeof(ModBusType));
			}

			{
				//Update whole list on the main window
				InstrumentItemList tmpModBusList = new InstrumentItemList();
				// Grid and stored XML are rebuilt from the merged list; UpdateModBusList makes the
				// copied array the working list, with the same instrument objects.
				tmpModBusList.InstrumentItems = new InstrumentItemType[_InstrumentsList.InstrumentItems.Length];
				_InstrumentsList.InstrumentItems.CopyTo(tmpModBusList.InstrumentItems, 0);
				UpdateModBusList(tmpModBusList);
				StoreModbusList(_InstrumentsList);

				SortMethod();
				SetPlaceHolder();
				SortMethod();
				ErrorHandling();
			}
		}	//LoadModBusList(...)

		/// <summary>
		/// Refresh button: reloads the instrument list
		/// </summary>
		private void btnrefresh_Click(object sender, System.EventArgs e)
		{
			// Pending changes are discarded; the grid is emptied and refilled when the device list
			// arrives again.
			_bValueChanged = false;
			UpdateButtons();

			ClearModbusList();
			ReadInstrumentList();
		}	//btnrefresh_Click(...)

		/// <summary>
		/// Apply button: writes the modbus list via the device driver
		/// </summary>
		private void btnapply_Click(object sender, System.EventArgs e)
		{
			_bValueChanged = false;
			UpdateButtons();

			// The grid is written to the device variable first, so the write method executed next
			// works on the current list.
			CopyModbusList();
			// The same init parameter as in OnInitialized picks which write method is executed.
			if (((string)GetInitParameter(_cstrInitLabel)) == _cstrLabelInputStatus)
			{
				ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_modbus_list_input_status), null, null);
			}
			else
			{
				ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_modbus_list_input_register), null, null);
			}
		}	//btnapply_Click(...)

		/// <summary>
		/// Generate default button of page Generate has been clicked.
		/// </summary>
		private void btngeneratedefault_Click(object sender, System.EventArgs e)
		{
			// The default template is laid out in index order.
			comboBoxGenerationOrder.SelectedIndex = 0;
			// Removes every row except the header and the trailing empty row; this needs at least
			// those two rows, which OnInitialized creates.
			_GenerateFlexGrid.Rows.RemoveRange(1, _GenerateFlexGrid.Rows.Count - 2);
			offsettextBox.Text = _ciDefaultModbusMapStartRegister.ToString();
			// Sets the register offset directly; 13 is 5 modulo 8, so it would not pass
			// OffsetIsValid on the input status control, where this button is not enabled.
			_uiRegisterOffset = _ciDefaultModbusMapStartRegister;

			// generate map entries
			for (int i = 0; i < _ciInfoMappingCodesDefault.Length; i++)
			{
				// Fills the current trailing empty row, then AddEmptyRow appends a new one, so the
				// grid always ends with an empty row.
				int currOWMRow = _GenerateFlexGrid.Rows.Count - 1;
				int tmpCodeItem = _ciInfoMappingCodesDefault[i];
				_GenerateFlexGrid[currOWMRow, CCOL_INFOCODE] = _sInfoMappingCodeLabels[(int)_InfoMappingsCodesLabelIndex[tmpCodeItem]];
				_GenerateFlexGrid.SetCellImage(currOWMRow, _GenerateFlexGrid.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
				AddEmptyRow();
			}
		}	//btngeneratedefault_Click(...)

		/// <summary>
		/// Generate button of page Generate has been clicked.
		/// </summary>
		private void btngenerate_Click(object sender, System.EventArgs e)
		{
			// no mappings defined?
			if (_GenerateFlexGrid.Rows.Count <= 2)
			{
				UserMessage("The value table should not be empty.|jp|値テーブルは空であるべきではありません。");
				return;
			}

			InstrumentItemListExtend SortedDeviceList = GenerationOrder();
			if (SortedDeviceList._List.InstrumentItems != null)
			{
				// Example: default template (12 registers) and 4 instruments give 36; offset 13
				// gives minimum 12 (zero-based) and maximum 48, and existing mappings of this
				// register type starting or ending in 12..47 are removed before generation.
				int generatedlength = GetRegisterLengthMax() * (SortedDeviceList._List.InstrumentItems.Length - 1);	// Length of registers added
				int generationvaluerangemin = (int)_uiRegisterOffset - (int)_ciDeviceToGuiRegisterOffset;							// Minimum value of the range changed
				int generationvaluerangemax = generationvaluerangemin + generatedlength;							// Maximum value of the range changed
				// Running zero-based register, advanced by GenerateNewModbusList and shared across
				// all instruments in the chosen order.
				uint startRegister = (uint)generationvaluerangemin;
				foreach (InstrumentItemType item in SortedDeviceList._List.InstrumentItems)
				{
					ModBusType[] modbuslist = item.ModBusList;
					// The gateway card gets no generated entries; with the delete-all flag on the
					// input register control all its mappings, of both register types, are
					// removed.
					if (item.IOCard == _ciIOCardAddressModbus)
					{
						if ((GenerateDeleteAllMappingsFlag.Checked && IsInputRegister()))
						{
							item.ModBusList = new ModBusType[0];
						}
					}
					else
					{
						ArrayList tmpArrayList = new ArrayList();
						if (modbuslist != null)
						{
							tmpArrayList = new ArrayList(modbuslist);
							// Walks backwards so RemoveAt does not shift the indices still to be
							// visited; modbuslist and tmpArrayList hold the same order.
							for (int i = modbuslist.Length - 1; i >= 0; i--)
							{
								if (modbuslist[i].RegisterType == _uiRegisterType)
								{
									int tmpLen = GetRegisterLength(modbuslist[i].InformationCode) - _ciMinimumRegisterLength;
									// With the delete-all flag every mapping of this register type
									// is removed; otherwise only those overlapping the generated
									// range.
									if (GenerateDeleteAllMappingsFlag.Checked
										|| (modbuslist[i].RegisterNumber >= generationvaluerangemin && modbuslist[i].RegisterNumber < generationvaluerangemax)
										|| (modbuslist[i].RegisterNumber + tmpLen >= generationvaluerangemin && modbuslist[i].RegisterNumber + tmpLen < generationvaluerangemax))
									{
										tmpArrayList.RemoveAt(i);
									}
								}
							}
						}
						item.ModBusList = (ModBusType[])tmpArrayList.ToArray(typeof(ModBusType));
						GenerateNewModbusList(item, ref startRegister);
					}
				}
				//Update list and refresh window
				_bValueChanged = true;
				UpdateButtons();

				// The grid and the stored XML are rebuilt from the generated list.
				UpdateModBusList(SortedDeviceList._List);
				CopyModbusList();

				SortMethod();
				SetPlaceHolder();
				ErrorHandling();
				SortMethod();
			}
			// In automatic addressing generation runs from OnModBusListChanged without a success
			// message.
			if (!_badressingmethodauto)
			{
				UserMessage("The generation process succeeded.|jp|生成プロセスは成功しました。");
			}
		}	//btngenerate_Click(...)

		/// <summary>
		/// Is called after the update of modbus grid values
		/// </summary>
		private void ModBusFlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// rows without instrument get the delete symbol
			if (!(_ModBusFlexGrid.Rows[e.Row].UserData is InstrumentItemType))
			{
				// Rows without an instrument get the delete image after any edit.
				_ModBusFlexGrid.SetCellImage(e.Row, _ModBusFlexGrid.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
			}

			//Edit Infocode
			if (e.Col == _ModBusFlexGrid.Cols[CCOL_INFOCODE].Index)
			{
				string tmpInfoCodeLabel = _ModBusFlexGrid.GetData(e.Row, CCOL_INFOCODE).ToString();
				if (tmpInfoCodeLabel != string.Empty)
				{
					uint tmpMappingCode = GetInfoMappingCodeFromGrid(e.Row);
					if (HasMappingCode(tmpMappingCode))
					{
						// A code with an editable mapping code starts at "0"; fixed codes clear
						// the column.
						_ModBusFlexGrid[e.Row, CCOL_MAPPINGCODE] = "0";
					}
					else
					{
						_ModBusFlexGrid[e.Row, CCOL_MAPPINGCODE] = string.Empty;
					}
					//Autofill the endrow
					int tmpLength = GetRegisterLength(tmpMappingCode >> 8);
					_ModBusFlexGrid[e.Row, CCOL_ENDREGISTER] = GetStartRegister(e.Row) + tmpLength - _ciMinimumRegisterLength;
				}
				else
				{    // info code cleared
					// Without an info code the row covers just its start register.
					_ModBusFlexGrid[e.Row, CCOL_ENDREGISTER] = _ModBusFlexGrid[e.Row, CCOL_REGISTER];
				}
			}
			//Edit value for start register
			if (e.Col == _ModBusFlexGrid.Cols[CCOL_REGISTER].Index)
			{
				// bogus value rejected
				if (!_bEditValueValid)
				{
					_ModBusFlexGrid[e.Row, CCOL_REGISTER] = _oLastEditValue;
				}
				//Autofill the endrow
				uint tmpInfoCode = GetInfoMappingCodeFromGrid(e.Row) >> 8;
				int tmpLength = GetRegisterLength(tmpInfoCode);
				_ModBusFlexGrid[e.Row, CCOL_ENDREGISTER] = GetStartRegister(e.Row) + tmpLength - _ciMinimumRegisterLength;
			}
			//Edit MappingCode
			if (e.Col == _ModBusFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
			{
				// bogus value rejected
				if (!_bEditValueValid)
				{
					_ModBusFlexGrid[e.Row, CCOL_MAPPINGCODE] = _oLastEditValue;
				}
			}

			if (e.Col == _ModBusFlexGrid.Cols[CCOL_LONGTAG].Index)
			{
				// Every instrument with a matching long tag is applied, so the last match in the
				// list sets the row.
				for (int i = 0; i < _InstrumentsList.InstrumentItems.Length; i++)
				{
					InstrumentItemType device = _InstrumentsList.InstrumentItems[i];
					if (device.LongTag == _ModBusFlexGrid.GetData(e.Row, CCOL_LONGTAG).ToString())
					{
						//Case Setchannel
						_ModBusFlexGrid[e.Row, CCOL_CHANNEL] = device.Channel;
						//Case SetIOCard
						_ModBusFlexGrid[e.Row, CCOL_IOCARD] = device.IOCard;
						//Point Row To Long Tag Entry
						_ModBusFlexGrid.Rows[e.Row].UserData = device;

						//EndRegister has to be calculated because the Gateway info code requires only one register, otherwise the HART infocode could be entered which would need two registers.
						if (_ModBusFlexGrid.GetData(e.Row, CCOL_INFOCODE).ToString() != string.Empty)
						{
							uint infocode = GetInfoMappingCodeFromGrid(e.Row);
							bool isGateway = false;
							foreach (int gatewayinfocode in _ciInfoMappingCodesGateway)
							{
								if (infocode == gatewayinfocode)
								{
									isGateway = true;
									break;
								}
							}
							// Old Infomapping code is not suitable for the IO-Card anymore, delete IO-Card Mapping
							if (isGateway != (device.IOCard == _ciIOCardAddressModbus))
							{
								_ModBusFlexGrid[e.Row, CCOL_INFOCODE] = string.Empty;
								_ModBusFlexGrid[e.Row, CCOL_MAPPINGCODE] = string.Empty;
								_ModBusFlexGrid[e.Row, CCOL_ENDREGISTER] = GetStartRegister(e.Row);
							}
							else
							{
								uint infocode1 = infocode >> 8;
								int tmpLength = GetRegisterLength(infocode1);
								_ModBusFlexGrid[e.Row, CCOL_ENDREGISTER] = GetStartRegister(e.Row) + tmpLength - _ciMinimumRegisterLength;
							}
						}
						else
						{
							_ModBusFlexGrid[e.Row, CCOL_ENDREGISTER] = GetStartRegister(e.Row);
						}
					}
				}
			}

			// Every edit is written to the stored XML immediately, then the grid is sorted,
			// placeholders rebuilt, sorted again and checked.
			_bValueChanged = true;
			UpdateButtons();

			CopyModbusList();
			SortMethod();
			SetPlaceHolder();
			SortMethod();
			ErrorHandling();
		}	//ModBusFlexGrid_AfterEdit(...)

		/// <summary>
		/// Determines if the textbox value is valid.
		/// </summary>
		private bool OffsetIsValid()
		{
			bool isvalid = true;
			uint tmpOffset = 0;
			try
			{
				// A failed parse leaves 0, which fails the range test below as well.
				tmpOffset = Convert.ToUInt32(offsettextBox.Text);
			}
			catch
			{
				isvalid = false;
			}

			//Perform n % 8 = 1 test
			if (tmpOffset < _cuiRegisterMinimum || tmpOffset > _cuiRegisterMaximum || ((tmpOffset & 7) != 1 && !IsInputRegister()))
			{
				isvalid = false;
			}
			return isvalid;
		}	//OffsetIsValid()

		/// <summary>
		/// Input field of start register changed
		/// </summary>
		private void offsettextBox_Leave(object sender, System.EventArgs e)
		{
			if (OffsetIsValid())
			{
				// An invalid entry is replaced by the last valid offset when the box loses focus.
				_uiRegisterOffset = Convert.ToUInt32(offsettextBox.Text);
			}
			offsettextBox.Text = _uiRegisterOffset.ToString();
			offsettextBox.BackColor = Color.White;
		}	//offsettextBox_Leave(...)

		/// <summary>
		/// Input field of start register changes
		/// </summary>
		private void offsettextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (OffsetIsValid())
			{
				offsettextBox.BackColor = Color.White;
			}
			else
			{
				// Red only signals invalid text while typing; the value is committed or reverted
				// in offsettextBox_Leave.
				offsettextBox.BackColor = Color.Red;
			}
		}	//offsettextBox_TextChanged(...)

		/// <summary>
		/// Formats a empty row in the Generate Map
		/// </summary>
		private void AddEmptyRow()
		{
			_GenerateFlexGrid.Rows.Add();
			int i = _GenerateFlexGrid.Rows.Count - 1;
			CellRange cRange = _GenerateFlexGrid.GetCellRange(i, _GenerateFlexGrid.Cols[CCOL_INFOCODE].Index);
			CellBorder topBorder = cRange.StyleNew.Border;
			topBorder.Direction = BorderDirEnum.Horizontal;
			// Empty strings rather than null, because other methods call ToString on these cells.
			_GenerateFlexGrid[i, CCOL_INFOCODE] = string.Empty;
			_GenerateFlexGrid[i, CCOL_MAPPINGCODE] = string.Empty;
			// Refreshes the info code choices, which may have new label texts.
			UpdateComboBoxLabels();
		}	//AddEmptyRow()

		/// <summary>
		/// returns the the rows infocode and the mappingcode as array
		/// </summary>
		private int[] GetInfoMappingCode(uint infocode, uint mappingcode)
		{
			int[] tmpArray = new int[2];
			// Result: [0] is the slot in _sInfoMappingCodeLabels, [1] the mapping code.
			tmpArray[1] = (int)mappingcode;
			int tmpKey = ((int)infocode << 8) + (int)mappingcode;
			if (_InfoMappingsCodesLabelIndex.Contains(tmpKey))
			{
				tmpArray[0] = (int)_InfoMappingsCodesLabelIndex[tmpKey];
			}
			else
			{
				// Combinations not in the table fall back to the label of mapping code 0 for the
				// info codes with a free mapping code; for other info codes slot 0 is kept.
				switch (infocode)
				{
					case _ciInfoCodeCMD48Status:
					case _ciInfoCodeDeviceVariable:
					case _ciInfoCodeDiscreteVariableLSB:
					case _ciInfoCodeDiscreteVariableMSB:
						tmpArray[0] = (int)_InfoMappingsCodesLabelIndex[(int)infocode << 8];
						break;
				}
			}
			return tmpArray;
		}	//GetInfoMappingCode(...)

		/// <summary>
		/// connects cell data to modbus map editor
		/// </summary>
		private void _ModBusFlexGrid_Click(object sender, System.EventArgs e)
		{
			if (!_badressingmethodauto)
			{
				int row = ((C1FlexGridBase)sender).MouseRow;
				int col = ((C1FlexGridBase)sender).MouseCol;

				// Only rows bound to an instrument start editing here, and only in the register
				// column or in a mapping code column that applies.
				if (row >= 1 && row < _ModBusFlexGrid.Rows.Count && _ModBusFlexGrid.Rows[row].UserData != null)
				{
					//Start editing
					if (col == _ModBusFlexGrid.Cols[CCOL_REGISTER].Index)
					{
						_ModBusFlexGrid.StartEditing();
					}
					else if (col == _ModBusFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
					{
						if (HasMappingCode(GetInfoMappingCodeFromGrid(row)))
						{
							_ModBusFlexGrid.StartEditing();
						}
					}
				}
			}
		}	//_ModBusFlexGrid_Click(...)

		/// <summary>
		/// Modbus List is about to edit a cell, this function allows, denies the edit depending on the row and column of the cell.
		/// </summary>
		private void ModBusFlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			//Columns which must not be changed
			if (e.Col == _ModBusFlexGrid.Cols[CCOL_ENDREGISTER].Index
				|| e.Col == _ModBusFlexGrid.Cols[CCOL_DELETE].Index
				|| e.Col == _ModBusFlexGrid.Cols[CCOL_IOCARD].Index
				|| e.Col == _ModBusFlexGrid.Cols[CCOL_CHANNEL].Index
				|| _badressingmethodauto)
			{
				// Cancels for computed and read-only columns and in automatic addressing; the
				// checks below still run but cannot undo the cancel.
				e.Cancel = true;
			}

			//Skip the header row
			if (e.Row > 0)
			{
				if (e.Col == _ModBusFlexGrid.Cols[CCOL_INFOCODE].Index)
				{
					//Make new combobox with workable infocodes
					StringBuilder tmpCombiBoxContent = new StringBuilder();
					int[] ciArray;
					if (IsInputRegister())
					{
						// Gateway card rows get gateway codes, other input register rows device
						// codes, input status rows the two discrete codes; the card cell is
						// compared as text with "251".
						if (_ModBusFlexGrid[e.Row, CCOL_IOCARD].ToString() == _ciIOCardAddressModbus.ToString())
						{
							ciArray = _ciInfoMappingCodesGateway;
						}
						else
						{
							ciArray = _ciInfoMappingCodesDeviceInputRegister;
						}
					}
					else
					{
						ciArray = _ciInfoMappingCodesDeviceInputStatus;
					}
					foreach (int _ciIncfoMappingCode in ciArray)
					{
						tmpCombiBoxContent.Append(_sInfoMappingCodeLabels[(int)_InfoMappingsCodesLabelIndex[_ciIncfoMappingCode]]);
						tmpCombiBoxContent.Append(_ccComboBoxItemSeparator);
					}
					_ModBusFlexGrid.Cols[CCOL_INFOCODE].ComboList = tmpCombiBoxContent.ToString();
				}
				// Uses the code currently in the row, before any new choice.
				if (!HasMappingCode(GetInfoMappingCodeFromGrid(e.Row)))
				{
					if (e.Col == _ModBusFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
					{
						e.Cancel = true;
					}
					if (e.Col == _ModBusFlexGrid.Cols[CCOL_INFOCODE].Index)
					{
						// Opening the info code editor on a row whose code has no mapping code
						// clears the mapping code cell.
						_ModBusFlexGrid[e.Row, _ModBusFlexGrid.Cols[CCOL_MAPPINGCODE].Index] = string.Empty;
					}
				}
				if (e.Col == _ModBusFlexGrid.Cols[CCOL_REGISTER].Index || e.Col == _ModBusFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
				{
					// Saved so AfterEdit can restore it if the typed value turns out invalid.
					_oLastEditValue = _ModBusFlexGrid[e.Row, e.Col];
				}
				//Prevent editing lines without specified longtag
				if (e.Row < _ModBusFlexGrid.Rows.Count)
				{
					// Rows without an instrument, including placeholders, can only get a long tag
					// first.
					if (_ModBusFlexGrid.Rows[e.Row].UserData == null
						&& e.Col != _ModBusFlexGrid.Cols[CCOL_LONGTAG].Index)
					{
						e.Cancel = true;
					}
				}
			}
		}	//ModBusFlexGrid_BeforeEdit(...)

		/// <summary>
		/// Is called when the content of a modbus grid cell edit changes
		/// </summary>
		private void ModBusFlexGrid_ChangeEdit(object sender, System.EventArgs e)
		{
			if (_ModBusFlexGrid.Row > 0)
			{
				//value changes (has changed?)
				bool valid = true;
				bool check = true;
				if (_ModBusFlexGrid.Col == _ModBusFlexGrid.Cols[CCOL_REGISTER].Index)
				{
					int number = 0;
					// The editor text is checked on every change and the editor turns red while
					// invalid.
					string tmpStr = (string)_ModBusFlexGrid.Editor.Text;
					try
					{
						number = Convert.ToInt32(tmpStr);
					}
					catch
					{
						valid = false;
					}
					// Register range 1..65536, and for input status also 1 modulo 8, the same rule
					// as OffsetIsValid.
					valid &= number >= _cuiRegisterMinimum && number <= _cuiRegisterMaximum;
					if (valid && !IsInputRegister())
					{
						valid = (number & 7) == 1;
					}
				}
				else if (_ModBusFlexGrid.Col == _ModBusFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
				{
					valid = TestMappingCodeIsValid(_ModBusFlexGrid.Editor.Text, (int)GetInfoMappingCodeFromGrid(_ModBusFlexGrid.Row) >> 8);
				}
				else
				{
					// Other columns leave _bEditValueValid as it was.
					check = false;
				}

				if (check)
				{
					_bEditValueValid = valid;
					if (valid)
					{
						_ModBusFlexGrid.Editor.BackColor = Color.White;
					}
					else
					{
						_ModBusFlexGrid.Editor.BackColor = Color.Red;
					}
				}
			}
		}	//ModBusFlexGrid_ChangeEdit(...)

		/// <summary>
		/// Test if value is valid mapping code
		/// </summary>
		private bool TestMappingCodeIsValid(string mappingcode, int infoCode)
		{
			bool valid = true;
			int number = 0;
			try
			{
				// Text that is not a byte (0..255), such as "300" or "", fails.
				number = Convert.ToByte(mappingcode);
			}
			catch
			{
				valid = false;
			}
			if (valid)
			{
				// CMD48 accepts 0..12, discrete codes any byte, device variables 0..249; other
				// info codes accept any byte. Example: "250" fails for a device variable.
				if (infoCode == _ciInfoCodeCMD48Status)
				{
					valid &= (number >= 0 && number <= 12);
				}
				else if (infoCode == _ciInfoCodeDiscreteVariableLSB
					|| infoCode == _ciInfoCodeDiscreteVariableMSB)
				{
					valid &= (number >= 0 && number <= _ciMappingCodeSlot0);
				}
				else if (infoCode == _ciInfoCodeDeviceVariable)
				{
					valid &= (number >= 0 && number <= _ciMappingCodeQuaternaryVariable);
				}
			}
			return valid;
		}	//TestMappingCodeIsValid(...)

		/// <summary>
		/// call field modbus editor for start and mapping register
		/// </summary>
		private void ModBusFlexGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!_badressingmethodauto)
			{
				HitTestInfo hti = _ModBusFlexGrid.HitTest(new Point(e.X, e.Y));

				//Check if delete was hit
				if (e.Button == System.Windows.Forms.MouseButtons.Left && hti.Column == _ModBusFlexGrid.Cols[CCOL_DELETE].Index)
				{
					if (hti.Row >= 0 && hti.Row < _ModBusFlexGrid.Rows.Count)
					{
						if (hti.Row > 0)
						{
							// Deleting a placeholder has no lasting effect; SetPlaceHolder below
							// recreates it.
							_ModBusFlexGrid.Rows.Remove(hti.Row);
							_bValueChanged = true;
							UpdateButtons();
						}
						else
						{
							if (UserAcknowledgesDeletion())
							{
								_ModBusFlexGrid.Rows.RemoveRange(1, _ModBusFlexGrid.Rows.Count - 1);
								_bValueChanged = true;
								UpdateButtons();
							}
						}
						// The list is written out even if the user declined, then the grid is
						// sorted, placeholders rebuilt and checked.
						CopyModbusList();
					}
					SortMethod();
					SetPlaceHolder();
					ErrorHandling();
				}
			}
		}	//ModBusFlexGrid_MouseDown(...)

		/// <summary>
		/// Ask user to delete all entries
		/// </summary>
		/// <returns>true->proceed</returns>
		private bool UserAcknowledgesDeletion()
		{
			bool ret = false;
			// Returns false, keeping the entries, when the SDK manager offers no message box
			// interface; the default button is No.
			if (ViewContainer.SDKManager is SDKTYPELIBLib.ISDKUserInteraction)
			{
				SDKTYPELIBLib.ISDKUserInteraction sdkUser = (SDKTYPELIBLib.ISDKUserInteraction)ViewContainer.SDKManager;
				SDKTYPELIBLib.enumSDKMessageBoxButton answer = sdkUser.MessageBox(ViewContainer.SdkModuleID, _sLabelDeleteAllEntriesMessage, SDKTYPELIBLib.enumSDKMessageBoxTypes.enumSDKMessageBoxTypeQuestion, SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupYesNo, SDKTYPELIBLib.enumSDKMessageBoxButton.enumSDKMessageBoxButtonNo);
				ret = (answer == SDKTYPELIBLib.enumSDKMessageBoxButton.enumSDKMessageBoxButtonYes);
			}
			return ret;
		}	//UserAcknowledgesDeletion()

		/// <summary>
		/// Show simple message to the user
		/// </summary>
		/// <param name="messageText"></param>
		private void UserMessage(string messageText)
		{
			// The cast throws if the manager does not implement the interface; the null check only
			// covers a null manager.
			SDKTYPELIBLib.ISDKUserInteraction sdkUser = (SDKTYPELIBLib.ISDKUserInteraction)ViewContainer.SDKManager;
			if (null != sdkUser)
			{
				sdkUser.MessageBox(ViewContainer.SdkModuleID,
					messageText,
					SDKTYPELIBLib.enumSDKMessageBoxTypes.enumSDKMessageBoxTypeInformation,
					SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupOk,
					SDKTYPELIBLib.enumSDKMessageBoxButton.enumSDKMessageBoxButtonOK);
			}
		}	//UserMessage(...)

		/// <summary>
		/// Is called before editing a cell of the generate map grid
		/// </summary>
		private void GenerateFlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Row > 0)
			{
				// The mapping code can be edited only for codes that have one; otherwise the edit
				// is cancelled and the cell cleared.
				if (e.Col == _GenerateFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
				{
					if (HasMappingCode(GetInfoMappingCodeFromText(_GenerateFlexGrid[e.Row, CCOL_INFOCODE].ToString())))
					{
						_oLastEditValue = _GenerateFlexGrid[e.Row, e.Col];
						return;
					}
					e.Cancel = true;
					_GenerateFlexGrid[e.Row, e.Col] = string.Empty;
				}
			}
		}	//GenerateFlexGrid_BeforeEdit(...)

		/// <summary>
		/// Spread Sheet changing the code of the current cell
		/// </summary>
		private void GenerateFlexGrid_ChangeEdit(object sender, System.EventArgs e)
		{
			if (_GenerateFlexGrid.Row > 0 && _GenerateFlexGrid.Col == _GenerateFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
			{
				// Validated against the info code of the same row, as on the table.
				bool valid = TestMappingCodeIsValid(_GenerateFlexGrid.Editor.Text, (int)GetInfoMappingCodeFromText(_GenerateFlexGrid[_GenerateFlexGrid.Row, CCOL_INFOCODE].ToString()) >> 8);
				_bEditValueValid = valid;
				if (valid)
				{
					_GenerateFlexGrid.Editor.BackColor = Color.White;
				}
				else
				{
					_GenerateFlexGrid.Editor.BackColor = Color.Red;
				}
			}
		}	//GenerateFlexGrid_ChangeEdit(...)

		/// <summary>
		/// returns if the given mapping code is has a mapping code
		/// </summary>
		/// <param name="infoMappingCode"></param>
		/// <returns></returns>
		private bool HasMappingCode(uint infoMappingCode)
		{
			bool hasMappingCode = true;
			// Example: 512 is info 2 with mapping 0 and has a mapping code; 758 (mapping 246) and
			// 511 (info 1, mapping 255) do not.
			uint mappingCode = infoMappingCode & 255;
			uint infoCode = infoMappingCode >> 8;
			// CMD48 and discrete codes have one unless mapping is 255; device variables have one
			// unless it is 243 to 249 or 255; all other info codes have none.
			switch (infoCode)
			{
				case _ciInfoCodeCMD48Status:
				case _ciInfoCodeDiscreteVariableLSB:
				case _ciInfoCodeDiscreteVariableMSB:
					hasMappingCode = (mappingCode != _ciMappingCodeSlot0);
					break;
				case _ciInfoCodeDeviceVariable:
					switch (mappingCode)
					{
						case _ciMappingCodeBatterylife:
						case _ciMappingCodePercentRange:
						case _ciMappingCodeLoopCurrent:
						case _ciMappingCodePrimaryVariable:
						case _ciMappingCodeSecondaryVariable:
						case _ciMappingCodeTertiaryVariable:
						case _ciMappingCodeQuaternaryVariable:
						case _ciMappingCodeSlot0:
							hasMappingCode = false;
							break;
						default:
							hasMappingCode = true;
							break;
					}
					break;
				default:
					hasMappingCode = false;
					break;
			}
			return hasMappingCode;
		}	//HasMappingCode(...)

		/// <summary>
		/// Row or column of generate grid changed
		/// </summary>
		private void GenerateFlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Editing the trailing empty row appends a new one and gives the edited row its delete
			// image, so the template always ends with an empty row.
			if (e.Row == _GenerateFlexGrid.Rows.Count - 1)
			{
				AddEmptyRow();
				_GenerateFlexGrid.SetCellImage(e.Row, _GenerateFlexGrid.Cols[CCOL_DELETE].Index, _bmpDeleteImage);
			}

			if (e.Row > 0)
			{
				//Edit Mapingcode
				if (e.Col == _GenerateFlexGrid.Cols[CCOL_INFOCODE].Index)
				{
					uint infocode = GetInfoMappingCodeFromText(_GenerateFlexGrid[e.Row, CCOL_INFOCODE].ToString());
					if (HasMappingCode(infocode))
					{
						_GenerateFlexGrid[e.Row, CCOL_MAPPINGCODE] = "0";
					}
					else
					{
						_GenerateFlexGrid[e.Row, CCOL_MAPPINGCODE] = string.Empty;
					}
				}
				//Edit value for Mapingcode
				else if (e.Col == _GenerateFlexGrid.Cols[CCOL_MAPPINGCODE].Index && !_bEditValueValid)
				{
					_GenerateFlexGrid[e.Row, CCOL_MAPPINGCODE] = _oLastEditValue;
				}
			}
		}	//GenerateFlexGrid_AfterEdit(...)

		/// <summary>
		/// Open the editor for the mapping code (generation page)
		/// </summary>
		private void _GenerateFlexGrid_Click(object sender, System.EventArgs e)
		{
			int row = ((C1FlexGridBase)sender).MouseRow;
			int col = ((C1FlexGridBase)sender).MouseCol;

			//Start editing
			if (row >= 1 && row < _GenerateFlexGrid.Rows.Count && col == _GenerateFlexGrid.Cols[CCOL_MAPPINGCODE].Index)
			{
				if (HasMappingCode(GetInfoMappingCodeFromText(_GenerateFlexGrid[row, CCOL_INFOCODE].ToString())))
				{
					_GenerateFlexGrid.StartEditing();
				}
			}
		}	//_GenerateFlexGrid_Click(...)

		/// <summary>
		/// Mouse button was pressed within the spread sheet
		/// </summary>
		private void GenerateFlexGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			HitTestInfo hti = _GenerateFlexGrid.HitTest(new Point(e.X, e.Y));

			//Check if delete was hit
			if (e.Button == System.Windows.Forms.MouseButtons.Left && hti.Row >= 0 && hti.Row < _GenerateFlexGrid.Rows.Count - 1 && hti.Column == _GenerateFlexGrid.Cols[CCOL_DELETE].Index)
			{
				if (hti.Row > 0)
				{
					_GenerateFlexGrid.Rows.Remove(hti.Row);
				}
				else
					if (UserAcknowledgesDeletion())
					{
						_GenerateFlexGrid.Rows.RemoveRange(1, _GenerateFlexGrid.Rows.Count - 2);
					}
			}
		}	//GenerateFlexGrid_MouseDown(...)

		/// <summary>
		/// Recreation of the Combobox
		/// </summary>
		private void UpdateComboBoxLabels()
		{
			//Recreation of combolist
			StringBuilder tmpCombiBoxContent = new StringBuilder();
			int[] ciArray;
			// The Generate combo uses the generate list, including 511, for input registers and
			// the discrete codes for input status.
			if (IsInputRegister())
			{
				ciArray = _ciInfoMappingCodesDeviceInputRegisterGenerate;
			}
			else
			{
				ciArray = _ciInfoMappingCodesDeviceInputStatus;
			}
			foreach (int _ciIncfoMappingCode in ciArray)
			{
				tmpCombiBoxContent.Append(_sInfoMappingCodeLabels[(int)_InfoMappingsCodesLabelIndex[_ciIncfoMappingCode]]);
				tmpCombiBoxContent.Append(_ccComboBoxItemSeparator);
			}
			_GenerateFlexGrid.Cols[CCOL_INFOCODE].ComboList = tmpCombiBoxContent.ToString();
		}	//UpdateComboBoxLabels()

		/// <summary>
		/// Reorders the modbus list and returns the new modbuslist with its offset values
		/// </summary>
		private InstrumentItemListExtend GenerationOrder()
		{
			InstrumentItemListExtend SortedInstrumentList = new InstrumentItemListExtend();
			// Each branch returns a new list holding the instruments in the chosen order; index
			// order and unknown values keep the list order and re-sort the table.
			int modbuslistOrder = comboBoxGenerationOrder.SelectedIndex;
			switch (modbuslistOrder)
			{
				case _ciGenerationOrderIndex:
					SortedInstrumentList = new InstrumentItemListExtend(_InstrumentsList);
					SortMethod();
					break;
				case _ciGenerationOrderAlphabetical:
					SortHelper[] tmpModbusNameArray1 = SortArrayAlphabetical();
					// this is the IComparer; see Compare below.
					Array.Sort(tmpModbusNameArray1, this);			//Sort the array via icomparer function
					SortedInstrumentList = UpdateGenerateModbusList(tmpModbusNameArray1);
					break;
				case _ciGenerationOrderAlphabeticalSub:
					SortHelper[] tmpModbusNameArray2 = SortArrayAlphabetical();
					Hashtable CardnameHashtable = GenerateHashTable();
					foreach (SortHelper key in tmpModbusNameArray2)
					{
						// Channel 1 instruments get the long tag of their card's channel 0
						// instrument as prefix. Example: "FT100" on channel 0 and "AB" on channel
						// 1 of the same card give key "FT100AB", sorting right after "FT100".
						if (_InstrumentsList.InstrumentItems[key.index].Channel == 1)
						{
							key.Key = Convert.ToString(CardnameHashtable[_InstrumentsList.InstrumentItems[key.index].IOCard]) + key.Key;
						}
					}
					Array.Sort(tmpModbusNameArray2, this);			//Sort the array via icomparer function
					SortedInstrumentList = UpdateGenerateModbusList(tmpModbusNameArray2);
					break;
				case _ciGenerationOrderIOcardChannel:
					SortHelper[] tmpModbusNameArray3 = SortArrayIOcardChannel();
					Array.Sort(tmpModbusNameArray3, this);
					SortedInstrumentList = UpdateGenerateModbusList(tmpModbusNameArray3);
					break;
				case _ciGenerationOrderIOcardChannelSub:
					SortHelper[] tmpModbusNameArray4 = SortArrayIOcardChannelSub();
					Array.Sort(tmpModbusNameArray4, this);
					SortedInstrumentList = UpdateGenerateModbusList(tmpModbusNameArray4);
					break;
				default:
					SortedInstrumentList = new InstrumentItemListExtend(_InstrumentsList);
					SortMethod();
					break;
			}
			return SortedInstrumentList;
		}	//GenerationOrder()

		/// <summary>
		/// performs sort of modbus map by Register
		/// </summary>
		private void SortMethod()
		{
			int index = _ModBusFlexGrid.Cols[CCOL_REGISTER].Index;
			// Sorts by register; SetPlaceHolder and ErrorHandling depend on this order.
			_ModBusFlexGrid.Sort(_sortDirection, index);
		}	//SortMethod()

		/// <summary>
		/// Returns the InfoMappingCode from the specified grid.
		/// </summary>
		private uint GetInfoMappingCodeFromGrid(int row)
		{
			return GetInfoMappingCodeFromText(_ModBusFlexGrid.GetData(row, CCOL_INFOCODE).ToString());
		}	//GetInfoMappingCodeFromGrid(...)

		/// <summary>
		/// Returns the InfoMappingCode from the label text
		/// </summary>
		private uint GetInfoMappingCodeFromText(string infoMappingCodeText)
		{
			uint retVar = 0;
			// First matching label wins; empty or unknown text returns 0, the same value as HART
			// status with mapping 0.
			for (int i = 0; i < _sInfoMappingCodeLabels.Length; i++)
			{
				if (_sInfoMappingCodeLabels[i] == infoMappingCodeText)
				{
					retVar = (uint)_ciInfoMappingCodes[i];
					break;
				}
			}
			return retVar;
		}	//GetInfoMappingCodeFromText(...)

		/// <summary>
		/// Returns the ModBus Tuple from the specified grid line
		/// </summary>
		private ModBusType GetModBusTypeFromGrid(int gridIndex)
		{
			uint infomappingcode = GetInfoMappingCodeFromGrid(gridIndex);
			ModBusType tuple = new ModBusType();
			tuple.InformationCode = infomappingcode >> 8;
			//No value has been assigned so use the mapping code of the label
			if (_ModBusFlexGrid.GetData(gridIndex, CCOL_MAPPINGCODE) == null
				|| _ModBusFlexGrid.GetData(gridIndex, CCOL_MAPPINGCODE).ToString() == string.Empty)
			{
				tuple.MappingCode = infomappingcode & 255;
			}
			else
			{
				try
				{
					tuple.MappingCode = Convert.ToUInt16(_ModBusFlexGrid.GetData(gridIndex, CCOL_MAPPINGCODE).ToString());
				}
				catch
				{
					tuple.MappingCode = 0;
				}
			}
			// An invalid start register gives 65537 - 1 = 65536 here.
			tuple.RegisterNumber = GetStartRegister(gridIndex) - _ciDeviceToGuiRegisterOffset;
			tuple.RegisterType = _uiRegisterType;
			tuple.SwapOption = _iSwapOption;
			return tuple;
		}	//GetModBusTypeFromGrid(...)

		/// <summary>
		/// Copies the modbus list from the modbus grid window to string
		/// </summary>
		private void CopyModbusList()
		{
			Hashtable modbuList = new Hashtable();
			// Build filtered list from the grid
			for (int i = 1; i < _ModBusFlexGrid.Rows.Count; i++)
			{
				InstrumentItemType longTagIoCardTuple = _ModBusFlexGrid.Rows[i].UserData as InstrumentItemType;
				if (longTagIoCardTuple != null)
				{
					//Generate tuple for the row
					ModBusType tmpTuple = GetModBusTypeFromGrid(i);
					// Same long tag plus card key as btnExport_Click, built from the grid cells.
					string tmpKey = _ModBusFlexGrid.GetData(i, CCOL_LONGTAG).ToString() + _ModBusFlexGrid.GetData(i, CCOL_IOCARD).ToString();
					//Add tuple of row to the hashtable
					if (modbuList.Contains(tmpKey))
					{
						ArrayList tmpArray = (ArrayList)modbuList[tmpKey];
						tmpArray.Add(tmpTuple);
					}
					else
					{
						ArrayList tmpArray = new ArrayList();
						tmpArray.Add(tmpTuple);
						modbuList.Add(tmpKey, tmpArray);
					}
				}
			}

			//Copy the modbusList of the ddxml-file
			foreach (InstrumentItemType longTagIoCardTuple in _InstrumentsList.InstrumentItems)
			{
				// The instrument key uses IOCard.ToString(), matching the card cell written as an
				// int by SetGridRowData.
				string tmpKey = longTagIoCardTuple.LongTag + longTagIoCardTuple.IOCard.ToString();
				ArrayList tmpArrayList = new ArrayList();
				if (longTagIoCardTuple.ModBusList != null)
				{
					foreach (ModBusType tuple in longTagIoCardTuple.ModBusList)
					{
						// Mappings of the other register type survive untouched; those of this
						// type are replaced by what the grid holds, so an instrument without rows
						// loses them.
						if (tuple.RegisterType != _uiRegisterType)
						{
							tmpArrayList.Add(tuple);
						}
					}
				}
				if (modbuList.Contains(tmpKey))
				{
					tmpArrayList.AddRange((ArrayList)modbuList[tmpKey]);
				}
				longTagIoCardTuple.ModBusList = (ModBusType[])tmpArrayList.ToArray(typeof(ModBusType));
			}
			// Serializes and writes the whole list to the device variable.
			StoreModbusList(_InstrumentsList);
		}	//CopyModbusList()

		/// <summary>
		/// Generates a consecutive modbus list.
		/// </summary>
		private void GenerateNewModbusList(InstrumentItemType device, ref uint startRegister)
		{
			//Write to the device's modbus list which is sorted first
			ArrayList tmpArrayList = new ArrayList();
			// New entries are appended after the mappings kept by btngenerate_Click.
			if (device.ModBusList != null)
			{
				tmpArrayList = new ArrayList(device.ModBusList);
			}

			//foreach line in Map List
			for (int j = 1; j < _GenerateFlexGrid.Rows.Count; j++)
			{
				CMapItemAttributes newEntry = GetMapAttributes(j);
				if (newEntry != null)
				{
					// all CMD48 bytes get an entry of their own
					if (newEntry.infocode == _ciInfoCodeCMD48Status
						&& newEntry.mappingcode == _ciMappingCodeSlot0)
					{
						for (uint b = 0; b < _ciAllCMD48RegisterLength; b++)
						{
							ModBusType tmpTuple = new ModBusType();
							tmpTuple.InformationCode = newEntry.infocode;
							tmpTuple.MappingCode = b;
							tmpTuple.RegisterNumber = startRegister;
							tmpTuple.RegisterType = _uiRegisterType;
							startRegister = startRegister + newEntry.length;
							tmpArrayList.Add(tmpTuple);
						}
					}
					else
					{
						ModBusType tmpTuple = new ModBusType();
						tmpTuple.InformationCode = newEntry.infocode;
						tmpTuple.MappingCode = newEntry.mappingcode;
						tmpTuple.RegisterNumber = startRegister;
						tmpTuple.RegisterType = _uiRegisterType;
						// startRegister is passed by ref so the next instrument continues after
						// this one. Example with the default template from zero-based 12: 757 at
						// 12, 758 at 14, 759 at 16, 760 at 18, 761 at 20, 768 at 22, 0 at 23; the
						// next instrument starts at 24.
						startRegister = startRegister + newEntry.length;
						tmpArrayList.Add(tmpTuple);
					}
				}
			}
			device.ModBusList = (ModBusType[])tmpArrayList.ToArray(typeof(ModBusType));
		}	//GenerateNewModbusList(...)

		/// <summary>
		/// Sort instruments by name
		/// </summary>
		private SortHelper[] SortArrayAlphabetical()
		{
			SortHelper[] tmpSortHelperArray = new SortHelper[_InstrumentsList.InstrumentItems.Length];

			//Generate list insert the current position and the name of the instrument
			for (int i = 0; i < _InstrumentsList.InstrumentItems.Length; i++)
			{
				InstrumentItemType instrument = _InstrumentsList.InstrumentItems[i];
				SortHelper tmpKeyValue = new SortHelper();
				// The original position is kept so the sorted helpers can be mapped back to
				// instruments.
				tmpKeyValue.index = i;
				tmpKeyValue.Key = instrument.LongTag;
				tmpSortHelperArray[i] = tmpKeyValue;
			}
			return tmpSortHelperArray;
		}	//SortArrayAlphabetical()

		/// <summary>
		/// Sort instruments by their address
		/// </summary>
		private SortHelper[] SortArrayIOcardChannel()
		{
			SortHelper[] tmpSortHelperArray = new SortHelper[_InstrumentsList.InstrumentItems.Length];
			for (int i = 0; i < _InstrumentsList.InstrumentItems.Length; i++)
			{
				InstrumentItemType instrument = _InstrumentsList.InstrumentItems[i];
				SortHelper tmpKeyValue = new SortHelper();
				tmpKeyValue.index = i;
				// Padding makes string order follow numeric order for values below 1000. Example:
				// card 5, channel 1, index 12, tag "FT1" gives "  5  1 12FT1" followed by spaces
				// to 32 tag characters.
				tmpKeyValue.Key = instrument.IOCard.ToString().PadLeft(3, ' ')
					+ instrument.Channel.ToString().PadLeft(3, ' ')
					+ instrument.Index.ToString().PadLeft(3, ' ')
					+ instrument.LongTag.ToString().PadRight(32, ' ');
				tmpSortHelperArray[i] = tmpKeyValue;
			}
			return tmpSortHelperArray;
		}	//SortArrayIOcardChannel()

		/// <summary>
		/// Sort instruments by their address including their names as additional layer
		/// </summary>
		private SortHelper[] SortArrayIOcardChannelSub()
		{
			SortHelper[] tmpSortHelperArray = new SortHelper[_InstrumentsList.InstrumentItems.Length];
			for (int i = 0; i < _InstrumentsList.InstrumentItems.Length; i++)
			{
				InstrumentItemType instrument = _InstrumentsList.InstrumentItems[i];
				SortHelper tmpKeyValue = new SortHelper();
				tmpKeyValue.index = i;
				// Same as SortArrayIOcardChannel without the instrument index, so instruments on
				// the same card and channel are ordered by long tag.
				tmpKeyValue.Key = instrument.IOCard.ToString().PadLeft(3, ' ') + instrument.Channel.ToString().PadLeft(3, ' ') + instrument.LongTag.ToString().PadRight(32, ' '); ;
				tmpSortHelperArray[i] = tmpKeyValue;
			}
			return tmpSortHelperArray;
		}	//SortArrayIOcardChannelSub()

		/// <summary>
		/// Generates a hashtable with the iocard-adress as main key
		/// </summary>
		private Hashtable GenerateHashTable()
		{
			Hashtable tmpHashTable = new Hashtable();
			for (int i = 0; i < _InstrumentsList.InstrumentItems.Length; i++)
			{
				InstrumentItemType instrument = _InstrumentsList.InstrumentItems[i];
				// The first channel 0 instrument of each card names the card.
				if (instrument.Channel == 0 && !tmpHashTable.Contains(instrument.IOCard))
				{
					tmpHashTable.Add(instrument.IOCard, instrument.LongTag);
				}
			}
			return tmpHashTable;
		}	//GenerateHashTable()

		/// <summary>
		/// sorts the modbuslist by cmp arraylist. after that update labels
		/// </summary>
		private InstrumentItemListExtend UpdateGenerateModbusList(SortHelper[] sortArrray)
		{
			InstrumentItemListExtend instrumentList = new InstrumentItemListExtend();
			foreach (SortHelper index in sortArrray)
			{
				instrumentList.AddDevice(_InstrumentsList.InstrumentItems[index.index]);
			}
			instrumentList.UpdateDeviceList();
			return instrumentList;
		}	//UpdateGenerateModbusList(...)

		/// <summary>
		/// Returns the  row from the generation list on the specified row.
		/// </summary>
		private CMapItemAttributes GetMapAttributes(int row)
		{
			CMapItemAttributes tmpNewEntry = null;
			// ToString on the cell needs a non-null value, which AddEmptyRow and the edit handlers
			// provide.
			string tmpCheckForNil = _GenerateFlexGrid[row, CCOL_INFOCODE].ToString();
			//Only allow entries when there is a valid infocode, mappingcode can be zero
			if (tmpCheckForNil != null && tmpCheckForNil != string.Empty)
			{
				tmpNewEntry = new CMapItemAttributes();

				uint tmpMap = GetInfoMappingCodeFromText(tmpCheckForNil);
				//Separate the address to long infocode and the mapping code
				tmpNewEntry.infocode = tmpMap >> 8;
				tmpNewEntry.mappingcode = tmpMap & 255;
				//Take the value of the mapping code text field if it exists

				if (_GenerateFlexGrid[row, CCOL_MAPPINGCODE].ToString() != string.Empty)
				{
					try
					{
						// A mapping code that does not parse as a byte becomes 0.
						tmpNewEntry.mappingcode = Convert.ToByte(_GenerateFlexGrid[row, CCOL_MAPPINGCODE].ToString());
					}
					catch
					{
						tmpNewEntry.mappingcode = 0;
					}
				}
				// Length comes from the info code; CMD48 with 255 keeps length 1 per entry and is
				// expanded by GenerateNewModbusList.
				tmpNewEntry.length = (uint)GetRegisterLength(tmpNewEntry.infocode);
			}
			return tmpNewEntry;
		}	//GetMapAttributes(...)

		/// <summary>
		/// Returns the register count of the list contained in the generate map
		/// </summary>
		private int GetRegisterLengthMax()
		{
			int count = 0;
			//Count length of all codes+length
			for (int i = 1; i < _GenerateFlexGrid.Rows.Count; i++)
			{
				// Every label equal to the row text is counted; empty rows match no label and add
				// nothing.
				for (int j = 0; j < _sInfoMappingCodeLabels.Length; j++)
				{
					if (_GenerateFlexGrid[i, CCOL_INFOCODE].ToString() == _sInfoMappingCodeLabels[j])
					{
						uint tmpMap = (uint)_ciInfoMappingCodes[j];
						uint tmpMapInfo = tmpMap >> 8;
						uint tmpMapMapping = tmpMap - (tmpMapInfo << 8);
						//Padding needed?
						if (tmpMapInfo == _ciInfoCodeCMD48Status
							&& tmpMapMapping == _ciMappingCodeSlot0)
						{
							// CMD48 with mapping 255 counts thirteen registers, matching the
							// entries GenerateNewModbusList emits for it.
							count += _ciAllCMD48RegisterLength;
						}
						else
						{
							//Add length of info code to total value
							count += GetRegisterLength(tmpMapInfo);
						}
					}
				}
			}
			return count;
		}	//GetRegisterLengthMax()

		/// <summary>
		/// Returns the register length for the given infocode from the generate map
		/// </summary>
		private int GetRegisterLength(uint infocode)
		{
			// Unknown info codes, like 0, 1 and 3, use one register.
			int length = 1;
			//set length by infocode
			switch (infocode)
			{
				case _ciInfoCodeHartStatus:
					length = 1;
					break;
				case _ciInfoCodeCMD48Status:
					length = _ciMinimumRegisterLength;
					break;
				case _ciInfoCodeDeviceVariable:
					length = _ciDeviceVariableRegisterLength;
					break;
				case _ciInfoCodeModbusStatus:
					length = _ciMinimumRegisterLength;
					break;
				case _ciInfoCodeDiscreteVariableLSB:
					length = _ciDiscreteRegisterLength;
					break;
				case _ciInfoCodeDiscreteVariableMSB:
					length = _ciDiscreteRegisterLength;
					break;
				case _ciInfoCodeNetworkStatistic:
					length = _ciDeviceVariableRegisterLength;
					break;
			}
			return length;
		}	//GetRegisterLength(...)

		/// <summary>
		/// inserts placeholder rows for the unused register ranges
		/// </summary>
		private void SetPlaceHolder()
		{
			int i;
			//delete the placeholder rows
			for (i = 1; i < _ModBusFlexGrid.Rows.Count; i++)
			{
				// Removes every row without an instrument; i-- re-examines the row that moved up
				// into this position.
				if (_ModBusFlexGrid.Rows[i].UserData == null)
				{
					_ModBusFlexGrid.Rows.Remove(i--);
				}
			}
			// Tracks the first register after the previous row; starts at 1, the lowest valid
			// register.
			uint tmpStartRegister = 1;
			//Fill the gaps between entries
			for (i = 1; i < _ModBusFlexGrid.Rows.Count; i++)
			{
				// Read before insertion, so it belongs to the original row that will sit at i + 1.
				uint nextval = Convert.ToUInt32(_ModBusFlexGrid[i, CCOL_ENDREGISTER]) + 1;
				//Check if next row is skip
				if (tmpStartRegister < GetStartRegister(i))
				{
					//If yes add row
					_ModBusFlexGrid.Rows.Insert(i);
					//and set content
					SetGridRowData(i, null, null, tmpStartRegister, GetStartRegister(i + 1) - 1);
					// Skips over the original row that the insertion pushed to i + 1.
					i++;
				}
				tmpStartRegister = nextval;
			}
			//Check last entry
			if (tmpStartRegister <= _cuiRegisterMaximum)
			{
				//Add last row at the end
				_ModBusFlexGrid.Rows.Add();
				SetGridRowData(_ModBusFlexGrid.Rows.Count - 1, null, null, tmpStartRegister, _cuiRegisterMaximum);
			}
		}	//SetPlaceHolder()

		/// <summary>
		/// Is called when nested sorting is used
		/// </summary>
		public int Compare(object x, object y)
		{
			SortHelper oX = x as SortHelper;
			SortHelper oY = y as SortHelper;
			// The original index is appended as text to break ties, compared as a string, so index
			// 10 sorts before index 9 when the keys are equal.
			return String.Compare(oX.Key + oX.index, oY.Key + oY.index);
		}	//Compare(...)
	}	//class ctrlModBusList
	#region Private Class
	/// <summary>
	/// Mapping attributes for import of format-mapping (auto-generation)
	/// </summary>
	class CMapItemAttributes
	{
		/// <summary>
		/// Information code of the mapping know from DDXML
		/// </summary>
		public uint infocode
		{
			get
			{
				return _infocode;
			}
			set
			{
				_infocode = value;
			}
		}
		/// <summary>
		/// The defaults come from DDXML enums; GetMapAttributes overwrites info code, mapping code
		/// and length on every instance it returns.
		/// </summary>
		private uint _infocode = (int)enumInformationOverview.infoOvrvw_hart;

		/// <summary>
		/// Mapping code of the mapping code know from DDXML
		/// </summary>
		public uint mappingcode
		{
			get
			{
				return _mappingcode;
			}
			set
			{
				_mappingcode = value;
			}
		}
		private uint _mappingcode = (int)enumInfoMappingCodeDeviceVariable.primary_variable;

		/// <summary>
		/// Length of the information composed of information code and mapping code
		/// </summary>
		public uint length
		{
			get
			{
				return _length;
			}
			set
			{
				_length = value;
			}
		}
		private uint _length = (int)enumRegisterMaxMin.cminModBusRegisterAddress;
	}	//class CMapItemAttributes
	#endregion
}	//namespace PeltaNo
