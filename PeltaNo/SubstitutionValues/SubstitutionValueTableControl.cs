/*
 * Shows a grid with one row per instrument item, where substitution values for loop current, PV,
 * SV, TV and QV and two age thresholds can be edited per device, and a panel of global settings
 * whose changes are pushed into every row. Each editable cell holds a value container as grid user
 * data; edits, imports and global changes set its IsModified flag, restyle the cell in bold and
 * enable Apply. Apply starts a worker thread that copies modified containers into InstrumentList,
 * serializes the whole list to XML and writes it to the instrument list variable; under DDN4
 * access it then runs a device write method and finishes when that reports a terminal status.
 * OnInitialized must run before anything else touches the grid columns, because it creates the
 * columns, the global panel and the observers, in that order. While a write is in progress,
 * _writeActive makes UpdateDeviceList ignore instrument list changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using SDKTYPELIBLib;

using DeviceDriver;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.Observation;
using C1.Win.C1FlexGrid;

using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.SubstitutionValues
{
    /****************************************************************************************
	 * 
     * GUI-Class for editing the individual substitution values within a substitution value table
     * 
	 * 
	 ***************************************************************************************/
    public class SubstitutionValueTableControl : ctrlExplorerBase
    {
     
        /// <summary>
        /// Index into _editPanel.Controls of the control that EnableDisableUserInterface enables
        /// only while _enableGlobalUserDefinedValue is true; all other panel controls simply follow
        /// the enable flag.
        /// </summary>
        private const int _globalUserDefinedValueControlPosition = 1;
       

        /// <summary>
        /// Label source filled by CLabelCommon.AddLabels in the constructor; it supplies the
        /// localized option texts and is handed to the CSV importer.
        /// </summary>
        private DeviceDriver.CLabel _label;
        /// <summary>
        /// Stays null until OnInitialized builds the global settings panel, which is why
        /// EnableDisableUserInterface checks it for null when the constructor calls it.
        /// </summary>
        private CDeviceParametersLayoutPanel _editPanel;
        /// <summary>
        /// True only after a global substitution value change whose new value equals
        /// IndividualValue; it gates the global user-defined value editor.
        /// </summary>
        private bool _enableGlobalUserDefinedValue;
        /// <summary>
        /// Set at the start of WriteChangedParameters and cleared only in
        /// FinalizeWriteOfChangedParameters, so instrument list notifications arriving during a
        /// write do not rebuild the grid.
        /// </summary>
        private bool _writeActive;
        /// <summary>
        /// Lazily built by GetPossibleSubstitutionValues and never reset in this class, so the
        /// texts keep the language in effect at the first call.
        /// </summary>
        private String[] _possibleVisibleSubstitutionValues;
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Used to marshal calls onto the UI thread; FinalizeWriteOfChangedParameters reuses it
        /// because it has the same single bool parameter.
        /// </summary>
        private delegate void EnableDisableUserInterfaceDelegate(bool enable);

        /*---------------------------------------------------------------------------------------
         * ctor
         *-------------------------------------------------------------------------------------*/
        public SubstitutionValueTableControl()
        {
            // The labels must exist before any option text is looked up through _label.
            _label = new DeviceDriver.CLabel();
            DeviceDriver.CLabelCommon.AddLabels(_label);
           
            _enableGlobalUserDefinedValue = false;

            // Must come before the style and header setup, which work on treeData and the buttons
            // that the base control provides.
            InitializeComponent();

            // Only styles and header are prepared here; the data columns need ViewContainer texts
            // and are created later in OnInitialized.
            InitializeTableStyles();
            InitializeTableHeader();
            // Starts disabled with a wait cursor; the UI is enabled again by AddTreeFinished once
            // the device list is complete, or by a global substitution value change.
            EnableDisableUserInterface(false);
        }

        /*---------------------------------------------------------------------------------------
         * Clean up any resources being used.
         *-------------------------------------------------------------------------------------*/
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing is true; the base class then
            // cleans up its own resources.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /*---------------------------------------------------------------------------------------
         * Create flex grid object with a custom 'sorted by' service
         *-------------------------------------------------------------------------------------*/
        protected override C1.Win.C1FlexGrid.C1FlexGrid CreateFlexGrid()
        {
            // Supplies a SubstitutionValueGrid in place of a plain grid, so treeData is of that
            // type.
            return new SubstitutionValueGrid();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SubstitutionValueTableControl));
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeData
            // 
            this.treeData.AllowEditing = true;
            this.treeData.AutoResize = true;
            this.treeData.Name = "treeData";
            this.treeData.Rows.Count = 1;
            this.treeData.Rows.DefaultSize = 17;
            this.treeData.Size = new System.Drawing.Size(970, 332);
            this.treeData.TabIndex = 3;
            this.treeData.Tree.Column = 1;
            this.treeData.Tree.Indent = 16;
            this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
            this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
            this.treeData.ComboDropDown += new RowColEventHandler(this.treeData_ComboDropDown);
            this.treeData.AfterEdit += new RowColEventHandler(this.treeData_AfterEdit);
            this.treeData.ChangeEdit += new System.EventHandler(this.treeData_ChangeEdit);
            this.treeData.BeforeEdit += new RowColEventHandler(this.treeData_BeforeEdit);
            // 
            // SubstitutionValueTableControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "SubstitutionValueTableControl";
            this.Size = new System.Drawing.Size(988, 400);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /*--------------------------------------------------------------------------------------
        * Initialize the style for the substitution value table cells
        *-------------------------------------------------------------------------------------*/
        private void InitializeTableStyles()
        {
            // Six named styles come in pairs: a plain one and a bold "Changed" one for
            // user-defined cells, value cells and threshold cells. UpdateCellAppearance picks one
            // by column kind and by the container's IsModified flag.
            CellStyle style = treeData.Styles.Add("UserDefinedValue");
            style.BackColor = Color.Moccasin;
            style.TextAlign = TextAlignEnum.RightCenter;

            style = treeData.Styles.Add("ChangedUserDefinedValue");
            style.BackColor = Color.Moccasin;
            // The bold font is derived from the style's current font, so only the weight differs
            // from the unchanged style.
            style.Font = new Font(style.Font, FontStyle.Bold);
            style.TextAlign = TextAlignEnum.RightCenter;

            // Value cells are left-aligned, while user-defined and threshold cells are
            // right-aligned like numbers.
            style = treeData.Styles.Add("NormalValue");
            style.TextAlign = TextAlignEnum.LeftCenter;

            style = treeData.Styles.Add("ChangedNormalValue");
            style.Font = new Font(style.Font, FontStyle.Bold);
            style.TextAlign = TextAlignEnum.LeftCenter;

            style = treeData.Styles.Add("ChangedThresholdValue");
            style.Font = new Font(style.Font, FontStyle.Bold);
            style.TextAlign = TextAlignEnum.RightCenter;

            style = treeData.Styles.Add("NormalThresholdValue");
            style.TextAlign = TextAlignEnum.RightCenter;
        }

        /*--------------------------------------------------------------------------------------
         * Initialize the header of the substitution value table
         *-------------------------------------------------------------------------------------*/
        private void InitializeTableHeader()
        {
        	// Sets the caption variable that the header of the view is labelled with.
        	this.HeadlineVariable = enumTLO.root_menu_substitution_value;
         	this.ConfigureButtons();
        }

        /// <summary>
        /// Hides and then shows the four buttons, leaving all of them visible whatever their
        /// earlier state; their enabled state is set separately in EnableDisableUserInterface.
        /// </summary>
        private void ConfigureButtons()
        {
        	this.ApplyButton.Hide();
        	this.RefreshButton.Hide();
         	this.ExportButton.Hide();
         	this.ImportButton.Hide();
         	
         	this.ApplyButton.Show();
         	this.RefreshButton.Show();
         	this.ExportButton.Show();
         	this.ImportButton.Show();       	
        }

        /*--------------------------------------------------------------------------------------
         * Initialize the colums of the substitution value table
         *-------------------------------------------------------------------------------------*/
        private void InitializeTableColumns()
        {
            // Runs before any column is added, so it locks only the columns that already exist;
            // each column added afterwards sets its own AllowEditing.
            DisableEditingForFixedColumns();
            // Free merging with merging allowed on the header row lets equal neighbouring captions
            // merge. OnLabelChanged writes the same label into a value column and its user-defined
            // companion, so when both are visible they share one header cell.
            treeData.AllowMerging = AllowMergingEnum.Free;
            treeData.Rows[0].AllowMerging = true;

            // Each substitution value call adds two columns, the visible value and its hidden
            // companion. That gives the order LoopCurrent, its companion, PV, its companion and so
            // on through QV, then the two thresholds and the spacer. AutoResizeColumns depends on
            // this order.
            AddTableSubstitutionValueColumn("LoopCurrent", "Loop Current", TableColumns.MinimalSubstitutionValueColumnSize);
            AddTableSubstitutionValueColumn("PV", "PV", TableColumns.MinimalSubstitutionValueColumnSize);
            AddTableSubstitutionValueColumn("SV", "SV", TableColumns.MinimalSubstitutionValueColumnSize);
            AddTableSubstitutionValueColumn("TV", "TV", TableColumns.MinimalSubstitutionValueColumnSize);
            AddTableSubstitutionValueColumn("QV", "QV", TableColumns.MinimalSubstitutionValueColumnSize);
            AddTableThresholdColumn("AgeThresholdWarning", "Age Threshold Warning", TableColumns.MinimalThresholdValueColumnSize);
            AddTableThresholdColumn("AgeThresholdError", "Age Threshold Error", TableColumns.MinimalThresholdValueColumnSize);
            // An empty, non-editable column of width 50 that closes the table on the right.
            AddTableColumn("RightSpacer", string.Empty, 50, false);
        }

        /*--------------------------------------------------------------------------------------
         * Initialize the gui controls for editing the global substitution values
         *-------------------------------------------------------------------------------------*/
        private void InitializeGlobalSettingsPanel()
        {
            // The panel is docked at the top of panelLeft and sized to 180 at first; the height is
            // corrected once the editors exist.
            _editPanel = new CDeviceParametersLayoutPanel();
            _editPanel.AutoScroll = true;
            _editPanel.Dock = DockStyle.Top;
            _editPanel.Location = new System.Drawing.Point(0, 0);
            _editPanel.Size = new System.Drawing.Size(1, 180);
            _editPanel.MaximumWidth = -1;
            panelLeft.Controls.Add(_editPanel);
            // Moving the panel to child index 1 changes its z-order, which WinForms uses to decide
            // the layout order of docked siblings in panelLeft.
            panelLeft.Controls.SetChildIndex(_editPanel, 1);

            // The four editors are not kept in fields. They receive _editPanel as a constructor
            // argument, and EnableDisableUserInterface later reaches the panel's controls only by
            // index.
            CEditParameter editGlobalSubstitutionValue = new CEditParameter(ViewContainer, _editPanel, enumTLO.root_menu_substitution_value.ToString(), enumTLO.var_substitution_values_global_substitution_value.ToString());
            CEditParameter editGlobalUserDefinedValue = new CEditParameter(ViewContainer, _editPanel, enumTLO.root_menu_substitution_value.ToString(), enumTLO.var_substitution_values_global_user_defined_value.ToString());
            CEditParameter editGlobalAgeThresholdWarning = new CEditParameter(ViewContainer, _editPanel, enumTLO.root_menu_substitution_value.ToString(), enumTLO.var_substitution_values_global_warning_threshold.ToString());
            CEditParameter editGlobalAgeThresholdError = new CEditParameter(ViewContainer, _editPanel, enumTLO.root_menu_substitution_value.ToString(), enumTLO.var_substitution_values_global_error_threshold.ToString());
            
            // Runs after all editors are constructed, so VisibleParametersHeight covers them; the
            // extra 20 pixels leave a margin below.
            _editPanel.Height = _editPanel.VisibleParametersHeight + 20;
        }

        /*--------------------------------------------------------------------------------------
         * disable editing for rows, which contain device names 
         *-------------------------------------------------------------------------------------*/
        private void DisableEditingForFixedColumns()
        {
            // Every column present at this point is made read-only.
            for (int i = 0; i < treeData.Cols.Count; i++)
            {
                treeData.Cols[i].AllowEditing = false;
            }
        }

        /*-------------------------------------------------------------------------------------
         * Add a substitution value column to the table (value + hidden, which contains the original value)
         *-------------------------------------------------------------------------------------*/
        private void AddTableSubstitutionValueColumn(string columnName, string defaultColumnCaption, int defaultColumnWidth)
        {
            // This is the visible value column, edited through a drop-down list of option texts.
            Column col = AddTableColumn(columnName, defaultColumnCaption, defaultColumnWidth, true);
            col.DataType = typeof(String);
            col.AllowMerging = true;
            col.Style = treeData.Styles["NormalValue"];
            // The list text is computed once, when the column is created, and is replaced per cell
            // only in treeData_BeforeEdit for companion columns.
            col.ComboList = CreateComboList();


            // The companion column gets the same caption so the header cells can merge, and a
            // width of 30. It stays hidden until DisplayHiddenUserDefinedColumn finds a
            // user-defined value in the main column.
            col = AddTableColumn(TableColumns.GetColumnNameForUserDefinedValue(columnName), defaultColumnCaption, 30, true);
            col.DataType = typeof(String);
            col.TextAlign = TextAlignEnum.RightCenter;
            col.Visible = false;
            col.AllowMerging = true;
            col.Style = treeData.Styles["UserDefinedValue"];
        }

        /// <summary>
        /// Joins the six combo box texts with "|", the separator the grid expects in ComboList. For
        /// example, options A, B and C give "A|B|C", and an empty array gives an empty string.
        /// </summary>
        private string CreateComboList()
        {
            string retVal = String.Empty;
            String[] visibleSubstitutionValues = GetPossibleSubstitutionValuesForCombobox();
            for (int i = 0; i < visibleSubstitutionValues.Length; i++)
            {
                if (i > 0)
                {
                    retVal += "|";
                }
                retVal += visibleSubstitutionValues[i];
            }

            return retVal;
        }

       

        /// <summary>
        /// Appends at the end of the column collection, so the order of the calls defines the order
        /// of the columns.
        /// </summary>
        private Column AddTableColumn(string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            Column col = treeData.Cols.Add();
            col.Caption = defaultColumnCaption;
            col.Name = columnName;
            col.TextAlign = TextAlignEnum.CenterCenter;
            col.Width = defaultColumnWidth;
            col.AllowEditing = allowEditing;

            return col;
        }

     

        /*-------------------------------------------------------------------------------------
         * Returns a list of all substitution values, which can be chosen by a combobox within the table
         *-------------------------------------------------------------------------------------*/
        public String[] GetPossibleSubstitutionValues()
        {
            // Builds a six-element array indexed by the numeric value of
            // VisibleSubstitutionValueOption, so each option's value must lie between 0 and 5.
            // Five texts come from _label, and all six are localized with LangText for the current
            // language.
            if (_possibleVisibleSubstitutionValues == null)
            {
                String[] visibleSubstitutionValues = new string[6];
                visibleSubstitutionValues[Convert.ToInt32(VisibleSubstitutionValueOption.KeepLastValue)] = LangText(_label.GetLabel(enumTLO.enum_substitutionValueType_KeepLastValue), ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
                visibleSubstitutionValues[Convert.ToInt32(VisibleSubstitutionValueOption.NaN1)] = LangText(_label.GetLabel(enumTLO.enum_substitutionValueType_NaN1), ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
                visibleSubstitutionValues[Convert.ToInt32(VisibleSubstitutionValueOption.NaN2)] = LangText(_label.GetLabel(enumTLO.enum_substitutionValueType_NaN2), ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
                visibleSubstitutionValues[Convert.ToInt32(VisibleSubstitutionValueOption.Upscale)] = LangText(_label.GetLabel(enumTLO.enum_substitutionValueType_Upscale), ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
                visibleSubstitutionValues[Convert.ToInt32(VisibleSubstitutionValueOption.Downscale)] = LangText(_label.GetLabel(enumTLO.enum_substitutionValueType_Downscale), ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
                visibleSubstitutionValues[Convert.ToInt32(VisibleSubstitutionValueOption.IndividualValue)] = LangText("Individual Value:|de|Individueller Wert:|jp|個別の値:", ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
                // The cached array itself is returned to callers, so a caller that changes an
                // entry changes the cache; GetPossibleSubstitutionValuesForCombobox copies it for
                // that reason.
                _possibleVisibleSubstitutionValues = visibleSubstitutionValues;
            }
            return _possibleVisibleSubstitutionValues;
        }



        /// <summary>
        /// Copies the cached texts into a fresh array and replaces only the IndividualValue entry
        /// with the label from GetUserDefinedValueStringForComboBox. The drop-down text for that
        /// option therefore differs from the cached one.
        /// </summary>
        public String[] GetPossibleSubstitutionValuesForCombobox()
        {
            String[] retVal = new String[6];
            String[] visibleSubstitutionValues = GetPossibleSubstitutionValues();
            visibleSubstitutionValues.CopyTo(retVal, 0);
            retVal[Convert.ToInt32(VisibleSubstitutionValueOption.IndividualValue)] = GetUserDefinedValueStringForComboBox();
            return retVal;
        }

        /// <summary>
        /// Localized label for the individual-value option. It is used in the drop-down list and as
        /// the editor text for rows that already hold a user-defined value.
        /// </summary>
        private string GetUserDefinedValueStringForComboBox()
        {
            return LangText(_label.GetLabel(enumTLO.enum_substitutionValueType_IndividualSubstitutionValue), ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
        }

        /*-------------------------------------------------------------------------------------
         * Set state of Apply Button and DatasetModified-Flag
         *-------------------------------------------------------------------------------------*/
        private void SetDatasetModifiedState(bool modified)
        {
            // Keeps the base DatasetModified flag and the Apply button in step. The user level is
            // not checked here; EnableDisableUserInterface adds that condition when it re-enables
            // the UI.
            DatasetModified = modified;
            ApplyButton.Enabled = modified;
        }



        /*-------------------------------------------------------------------------------------
         * Add a threshold column to the table
         *-------------------------------------------------------------------------------------*/
        void AddTableThresholdColumn(string columnName, string defaultColumnCaption, int defaultColumnWidth)
        {
            // Threshold cells are typed as UInt16 and edited with a NumericUpDown limited to 100
            // through 65535. treeData_ChangeEdit also colours the editor while the text is out of
            // range.
            Column col = AddTableColumn(columnName, defaultColumnCaption, defaultColumnWidth, true);
            col.DataType = typeof(UInt16);

            NumericUpDown numeric = new NumericUpDown();
            numeric.Visible = false;
            numeric.Minimum = 100;
            numeric.Maximum = 65535;
            numeric.TextAlign = HorizontalAlignment.Right;

            col.Style = treeData.Styles["NormalThresholdValue"];
            col.Editor = numeric;
        }


        /// <summary>
        /// A reconnect triggers the same reload as the Refresh button.
        /// </summary>
        protected override void OnReconnect()
        {
            StartRefreshDeviceData();
        }

        /*-------------------------------------------------------------------------------------
         * this methode is called, as soon as the device model is initialized (means, that
         * all variables are available)
         *-------------------------------------------------------------------------------------*/
        protected override void OnInitialized()
        {
            // The base runs first, then the columns are built, because the combo texts need
            // ViewContainer and the observer handlers address cells by column name. The global
            // panel follows, then the observers; the label observers request initial values, so
            // the header captions are filled immediately. The device data refresh comes last.
            base.OnInitialized();

            // initialize the columns of the table
            InitializeTableColumns();

            // initialize the gui for editing the global settings
            InitializeGlobalSettingsPanel();

            // add an observer for the instrument list variable 
            AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType, (enumSDKStdAttributeObserver)((int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_PROCESS_VALUE + (int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_ON_CHANGE), UpdateDeviceList);

            // add observers for the labels of the table columns
            AddLabelObserversForTableColumns();

            // add observers for the global settings table row
            AddGlobalVariableObservers();

            // Has an effect only under DDN4 access.
            StartRefreshDeviceData();
        }

        /*-------------------------------------------------------------------------------------
        * this methode adds observers for table header labels (e.g. label names for table columns)
        *-------------------------------------------------------------------------------------*/
        private void AddLabelObserversForTableColumns()
        {
        	// One label per data column header. The threshold labels are registered too, but they
        	// have no companion column.
        	AddLabelObserver(enumTLO.var_device_analoguevalue_ascii);
            AddLabelObserver(enumTLO.var_device_pv_ascii);
            AddLabelObserver(enumTLO.var_device_sv_ascii);
            AddLabelObserver(enumTLO.var_device_tv_ascii);
            AddLabelObserver(enumTLO.var_device_qv_ascii);
            AddLabelObserver(enumTLO.label_age_error_threshold);
            AddLabelObserver(enumTLO.label_age_warning_threshold);
        }

        private void AddLabelObserver(enumTLO variableForLabelObservation)
        {
            // The flags are combined by integer addition, which equals a bitwise OR only while
            // they are distinct bits. NOTIFY_ON_INITIAL_VALUES makes the current label arrive
            // right after registration.
            AddObserver(variableForLabelObservation.ToString(), (enumSDKStdAttributeObserver)((int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_ON_INITIAL_VALUES + (int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_PROCESS_VALUE + (int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_ON_CHANGE), OnLabelChanged);
        }

        

        /*-------------------------------------------------------------------------------------
        * this methode is called, as soon as a label changes
        *-------------------------------------------------------------------------------------*/
        private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // Unchanged values and values that are not strings are ignored. Row 0 is the header
            // row, so each label becomes the caption of its value column and, for substitution
            // values, of the companion column too.
            if (!e.OldValue.VarEquals(e.NewValue))
            {
                if (e.NewValue is String)
                {
                    if (e.DDIdentifier == enumTLO.var_device_analoguevalue_ascii.ToString())
                    {
                        treeData[0, "LoopCurrent"] = (String)e.NewValue;
                        treeData[0, TableColumns.GetColumnNameForUserDefinedValue("LoopCurrent")] = (String)e.NewValue;
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_pv_ascii.ToString())
                    {
                        treeData[0, "PV"] = (String)e.NewValue;
                        treeData[0, TableColumns.GetColumnNameForUserDefinedValue("PV")] = (String)e.NewValue;
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_sv_ascii.ToString())
                    {
                        treeData[0, "SV"] = (String)e.NewValue;
                        treeData[0, TableColumns.GetColumnNameForUserDefinedValue("SV")] = (String)e.NewValue;
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_qv_ascii.ToString())
                    {
                        treeData[0, "QV"] = (String)e.NewValue;
                        treeData[0, TableColumns.GetColumnNameForUserDefinedValue("QV")] = (String)e.NewValue;
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_tv_ascii.ToString())
                    {
                        treeData[0, "TV"] = (String)e.NewValue;
                        treeData[0, TableColumns.GetColumnNameForUserDefinedValue("TV")] = (String)e.NewValue;
                    }
                    else if (e.DDIdentifier == enumTLO.label_age_warning_threshold.ToString())
                    {
                        treeData[0, "AgeThresholdWarning"] = (String)e.NewValue;
                    }
                    else if (e.DDIdentifier == enumTLO.label_age_error_threshold.ToString())
                    {
                        treeData[0, "AgeThresholdError"] = (String)e.NewValue;
                    }
                }
            }
        }
        
        /*-------------------------------------------------------------------------------------
        * this methode adds observers for the global settings variables
        *-------------------------------------------------------------------------------------*/
        private void AddGlobalVariableObservers()
        {
            // The four global variables map to bulk updates: the two thresholds, the substitution
            // option and the user-defined value.
            AddGlobalVariableValueObserver(enumTLO.var_substitution_values_global_warning_threshold);
            AddGlobalVariableValueObserver(enumTLO.var_substitution_values_global_error_threshold);
            AddGlobalVariableValueObserver(enumTLO.var_substitution_values_global_substitution_value);
            AddGlobalVariableValueObserver(enumTLO.var_substitution_values_global_user_defined_value);
        }

        private void AddGlobalVariableValueObserver(enumTLO variableForObservation)
        {
            // Unlike the label observers, no initial-value flag is requested, so registering does
            // not rewrite every row with the current global values.
            AddObserver(variableForObservation.ToString(), (enumSDKStdAttributeObserver)((int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_PROCESS_VALUE + (int)enumSDKStdAttributeObserver.STD_ATTR_OBSERVER_NOTIFY_ON_CHANGE), OnGlobalVariableChanged);
        }

        /*-------------------------------------------------------------------------------------
        * this methode is called, as soon as global variable changes
        *-------------------------------------------------------------------------------------*/
        private void OnGlobalVariableChanged(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // A notification with a null OldValue is ignored, so a first report of a value with no
            // previous value does not overwrite the per-device settings.
            if ( (null != e.OldValue) && (!e.OldValue.VarEquals(e.NewValue)) )
            {

                if (e.DDIdentifier == enumTLO.var_substitution_values_global_warning_threshold.ToString())
                {
                    // Convert.ToUInt16 throws an OverflowException for values outside 0 to 65535.
                    UpdateThresholdForAllDevices("AgeThresholdWarning", Convert.ToUInt16(e.NewValue));
                }
                else if (e.DDIdentifier == enumTLO.var_substitution_values_global_error_threshold.ToString())
                {
                    UpdateThresholdForAllDevices("AgeThresholdError", Convert.ToUInt16(e.NewValue));
                }
                else if (e.DDIdentifier == enumTLO.var_substitution_values_global_substitution_value.ToString())
                {
                    // The same option byte goes into all five substitution columns. Afterwards the
                    // global user-defined editor is enabled only when the byte equals
                    // IndividualValue; for any other option the editor is disabled.
                    UpdateSubstitutionValueForAllDevices("LoopCurrent", Convert.ToByte(e.NewValue));
                    UpdateSubstitutionValueForAllDevices("PV", Convert.ToByte(e.NewValue));
                    UpdateSubstitutionValueForAllDevices("SV", Convert.ToByte(e.NewValue));
                    UpdateSubstitutionValueForAllDevices("TV", Convert.ToByte(e.NewValue));
                    UpdateSubstitutionValueForAllDevices("QV", Convert.ToByte(e.NewValue));

                    byte enumValue = Convert.ToByte(e.NewValue);
                    _enableGlobalUserDefinedValue = (enumValue == (byte)VisibleSubstitutionValueOption.IndividualValue);
                    // Re-enables the whole UI, whether or not the device list is complete, so the
                    // state of the global user-defined editor takes effect.
                    EnableDisableUserInterface(true);
                }
                else if (e.DDIdentifier == enumTLO.var_substitution_values_global_user_defined_value.ToString())
                {
                    // Only the UserDefined field of each existing container value changes; the
                    // selected option of every row stays as it is.
                    UpdateUserDefinedValueForAllDevices("LoopCurrent", Convert.ToSingle(e.NewValue));
                    UpdateUserDefinedValueForAllDevices("PV", Convert.ToSingle(e.NewValue));
                    UpdateUserDefinedValueForAllDevices("SV", Convert.ToSingle(e.NewValue));
                    UpdateUserDefinedValueForAllDevices("QV", Convert.ToSingle(e.NewValue));
                    UpdateUserDefinedValueForAllDevices("TV", Convert.ToSingle(e.NewValue));
                }
            }
        }

        /// <summary>
        /// Rows without a ThresholdValueContainer, such as the header and rows that AddTreeEntry
        /// left unfilled, are skipped. Every other row is marked modified, even if its value is
        /// already equal.
        /// </summary>
        private void UpdateThresholdForAllDevices(string columnName, UInt16 value)
        {
            Column col = treeData.Cols[columnName];

            for (int row = 0; row < treeData.Rows.Count; row++)
            {
                ThresholdValueContainer containerWithInitialValue = treeData.GetUserData(row, columnName) as ThresholdValueContainer;
              	if (null != containerWithInitialValue)
                {
                    containerWithInitialValue.IsModified = true;
                    containerWithInitialValue.Value = value;
                    UpdateRowData(row, columnName, containerWithInitialValue);
                }
            }
            // Set unconditionally, so Apply becomes enabled even when no row matched.
            SetDatasetModifiedState(true);

            AutoResizeColumns();
        }

        /// <summary>
        /// The byte is cast to VisibleSubstitutionValueOption and converted into the container's
        /// value type before each row is redrawn.
        /// </summary>
        private void UpdateSubstitutionValueForAllDevices(string columnName, byte value)
        {
            Column col = treeData.Cols[columnName];

            for (int row = 0; row < treeData.Rows.Count; row++)
            {
                SubstitutionValueContainer containerWithInitialValue = treeData.GetUserData(row, columnName) as SubstitutionValueContainer;
                if (null != containerWithInitialValue)
                {
                    containerWithInitialValue.IsModified = true;
                    containerWithInitialValue.Value = VisibleSubstitutionValueOptionConverter.ToSubstitutionValue((VisibleSubstitutionValueOption)((int)value));
                    UpdateRowData(row, columnName, containerWithInitialValue);
                    UpdateCellAppearance(row, columnName);
                }
            }
            SetDatasetModifiedState(true);

            AutoResizeColumns();
        }

        /// <summary>
        /// Each matching container is flagged modified and redrawn, which also refreshes the
        /// visibility of the companion column.
        /// </summary>
        private void UpdateUserDefinedValueForAllDevices(string columnName, float value)
        {
            Column col = treeData.Cols[columnName];

            for (int row = 0; row < treeData.Rows.Count; row++)
            {
                SubstitutionValueContainer containerWithInitialValue = treeData.GetUserData(row, columnName) as SubstitutionValueContainer;
                if (null != containerWithInitialValue)
                {
                    containerWithInitialValue.IsModified = true;
                    containerWithInitialValue.Value.UserDefined = value;
                    UpdateRowData(row, columnName, containerWithInitialValue);
                }
            }
            SetDatasetModifiedState(true);

            AutoResizeColumns();
        }

        /// <summary>
        /// Row 0 is the header, so row 1 is the first device row; once this runs, that row can no
        /// longer be edited. The resize and the re-enable wait until IsDeviceListComplete holds.
        /// </summary>
        protected override void AddTreeFinished()
        {
            if(treeData.Rows.Count>1)
            {
                treeData.Rows[1].AllowEditing = false; //Disable editing of first real device (needed by the global settings)
            }
            if (IsDeviceListComplete())
            {
                AutoResizeColumns();
                EnableDisableUserInterface(true);
            }
        }

        /// <summary>
        /// Without DDN4 access the list always counts as complete. With DDN4 it counts as complete
        /// only when at least one row has a PV container with a non-null Value. For example, when
        /// every row's values are still unread it returns false, and the UI stays disabled with a
        /// wait cursor.
        /// </summary>
        private Boolean IsDeviceListComplete()
        {
            Boolean retVal = true; 
            if (ViewContainer.SdkAccessType == enumSDKAccessType.SDK_ACCESS_DDN4)
            {
                retVal = false;
                for (int i = 0; i < treeData.Rows.Count; i++)
                {
                    SubstitutionValueContainer valueContainer = treeData.GetUserData(i, "PV") as SubstitutionValueContainer;
                    if (valueContainer != null && valueContainer.Value != null)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }
        /*-------------------------------------------------------------------------------------
         * this methode is called, as soon as device list changes
         *-------------------------------------------------------------------------------------*/
        protected override void AddTreeEntry(InstrumentItemType cdesc)
        {
            // The grid row is appended first, so row.Index is the row that this item's values go
            // into.
            Row row = treeData.Rows.Add();


            base.AddTreeEntry(cdesc);
            // True under DDN4 access when the item carries no substitution values. Such rows and
            // rows of IOCard 251 get no containers, so the bulk updates, the write loop and the
            // style updates skip them.
            Boolean notForDD3 = ViewContainer.SdkAccessType == enumSDKAccessType.SDK_ACCESS_DDN4 && cdesc.SubstitutionValues == null;

            if (cdesc.IOCard != 251 && !notForDD3) // 251 = host downstream card
            {
                // Outside DDN4 access the cast value may be null; FillRowData replaces null with
                // an empty object.
                DeviceSubstitutionValuesType substitutionValues = (DeviceSubstitutionValuesType)cdesc.SubstitutionValues;
                FillRowData(row.Index, cdesc, substitutionValues);
                row.AllowEditing = true;
            }
        }

        /// <summary>
        /// Creates a fresh container per data column, each bound to the item, and stores it through
        /// UpdateRowData. It is used both when a row is first added and on import, where the
        /// existing item is combined with imported values.
        /// </summary>
        private void FillRowData(int row, InstrumentItemType item, DeviceSubstitutionValuesType substitutionValues)
        {
            String[] possibleValues = GetPossibleSubstitutionValues();

            // An empty settings object keeps the member accesses below from throwing when no
            // values were supplied.
            if (substitutionValues == null)
                substitutionValues = new DeviceSubstitutionValuesType();

            UpdateRowData(row, "LoopCurrent", new SubstitutionValueContainer(item, ValueContainerType.LoopCurrent, substitutionValues.LoopCurrent, possibleValues));
            UpdateRowData(row, "PV", new SubstitutionValueContainer(item, ValueContainerType.PV, substitutionValues.PV, possibleValues));
            UpdateRowData(row, "SV", new SubstitutionValueContainer(item, ValueContainerType.SV, substitutionValues.SV, possibleValues));
            UpdateRowData(row, "QV", new SubstitutionValueContainer(item, ValueContainerType.QV, substitutionValues.QV, possibleValues));
            UpdateRowData(row, "TV", new SubstitutionValueContainer(item, ValueContainerType.TV, substitutionValues.TV, possibleValues));
            UpdateRowData(row, "AgeThresholdWarning", new ThresholdValueContainer(item, ValueContainerType.WarningThreshold, substitutionValues.WarningStaleThreshold));
            UpdateRowData(row, "AgeThresholdError", new ThresholdValueContainer(item, ValueContainerType.ErrorThreshold, substitutionValues.ErrorStaleThreshold));
        }

        /// <summary>
        /// Sets or clears the modified flag on every container in the row and redraws the cells.
        /// Passing false does not clear the dataset flag, so callers must call
        /// SetDatasetModifiedState themselves.
        /// </summary>
        private void SetRowModificationStatus(int row, bool modified)
        {
            SetSubstitutionValueCellModificationStatus(row, "LoopCurrent", modified);
            SetSubstitutionValueCellModificationStatus(row, "PV", modified);
            SetSubstitutionValueCellModificationStatus(row, "TV", modified);
            SetSubstitutionValueCellModificationStatus(row, "SV", modified);
            SetSubstitutionValueCellModificationStatus(row, "QV", modified);

            SetThresholdValueCellModificationStatus(row, "AgeThresholdWarning", modified);
            SetThresholdValueCellModificationStatus(row, "AgeThresholdError", modified);
        }

        private void SetSubstitutionValueCellModificationStatus(int row, string columnName, bool modified)
        {
            // A container stored on the companion column is updated too if one is present; the
            // main column's container is then redrawn, which also restyles the companion cell.
            SubstitutionValueContainer valueContainerForUserDefinedData = treeData.GetUserData(row, TableColumns.GetColumnNameForUserDefinedValue(columnName)) as SubstitutionValueContainer;
            if (valueContainerForUserDefinedData != null)
            {
                valueContainerForUserDefinedData.IsModified = modified;
            }
            SubstitutionValueContainer valueContainer = treeData.GetUserData(row, columnName) as SubstitutionValueContainer;
            if (valueContainer != null)
            {
                valueContainer.IsModified = modified;
                UpdateRowData(row, columnName, valueContainer);
            }
        }

        private void SetThresholdValueCellModificationStatus(int row, string columnName, bool modified)
        {
            ThresholdValueContainer valueContainer = treeData.GetUserData(row, columnName) as ThresholdValueContainer;
            if (valueContainer != null)
            {
                valueContainer.IsModified = modified;
                UpdateRowData(row, columnName, valueContainer);
            }
        }

        /// <summary>
        /// Writes the option text to the value cell and the formatted number to the companion cell,
        /// then stores the container as the value cell's user data, where all later lookups find
        /// it. It also re-evaluates the visibility of the whole companion column. The dataset is
        /// marked modified only for modified containers and is never cleared here.
        /// </summary>
        private void UpdateRowData(int row, string columnName, SubstitutionValueContainer value)
        {
            if (null != value.Value) //to prevent crash on DD3 (values are not available)
            {
                treeData[row, columnName] = value.FormatSubstitutionValue();
                treeData[row, TableColumns.GetColumnNameForUserDefinedValue(columnName)] = value.FormatUserDefinedValue();
                treeData.SetUserData(row, columnName, value);
                DisplayHiddenUserDefinedColumn(columnName);

                if (value.IsModified)
                {
                    SetDatasetModifiedState(true);
                }
                UpdateCellAppearance(row, columnName);
                UpdateCellAppearance(row, TableColumns.GetColumnNameForUserDefinedValue(columnName));
            }
        }


        /// <summary>
        /// The threshold cell receives the raw numeric value, which matches the UInt16 column type.
        /// Unlike the substitution version, there is no null check.
        /// </summary>
        private void UpdateRowData(int row, string columnName, ThresholdValueContainer value)
        {
            treeData[row, columnName] = value.Value;
            if (value.IsModified)
            {
                SetDatasetModifiedState(true);
            }
            treeData.SetUserData(row, columnName, value);
            UpdateCellAppearance(row, columnName);
        }

        /*-------------------------------------------------------------------------------------
         * calculate width of columns inside the substitution value table
         *-------------------------------------------------------------------------------------*/
        private void AutoResizeColumns()
        {
            // Auto-sizes every column from LoopCurrent through AgeThresholdError with 10 pixels of
            // extra space. Afterwards only plain value columns are widened up to
            // MinimalSubstitutionValueColumnSize, while companion and threshold columns keep their
            // auto-sized width. The range depends on the column order set in
            // InitializeTableColumns.
            Column col1 = treeData.Cols["LoopCurrent"];
            Column col2 = treeData.Cols["AgeThresholdError"];
            treeData.AutoSizeCols(col1.Index, col2.Index, 10);
            for (int i = col1.Index; i <= col2.Index; i++)
            {
                if (!TableColumns.IsUserDefinedValue(treeData.Cols[i].Name) && !TableColumns.IsThresholdValue(treeData.Cols[i].Name))
                {
                    if(treeData.Cols[i].Width < TableColumns.MinimalSubstitutionValueColumnSize)
                        treeData.Cols[i].Width = TableColumns.MinimalSubstitutionValueColumnSize;
                }
            }
        }

        /*-------------------------------------------------------------------------------------
         * unhide hidden userdefined column
         *-------------------------------------------------------------------------------------*/
        private void DisplayHiddenUserDefinedColumn(string columnName)
        {
            // hideUserDefinedColumn ends up true when at least one row of the column holds a
            // user-defined value, and the companion column is then made visible. When no row
            // qualifies, the column is hidden again.
            bool hideUserDefinedColumn = false;
            Column col = treeData.Cols[TableColumns.GetColumnNameForUserDefinedValue(columnName)];
            for (int row = 0; row < treeData.Rows.Count; row++)
            {
                  object data = treeData.GetData(row, columnName);
                  SubstitutionValueContainer substitutionValue = treeData.GetUserData(row, columnName) as SubstitutionValueContainer;
                  if (substitutionValue != null)
                  {
                      if (substitutionValue.IsUserDefined())
                      {
                          // A user-defined row shows its numeric value in the companion cell. Any
                          // other row copies the value cell's text, so with free merging the two
                          // equal cells appear as one.
                          treeData[row, TableColumns.GetColumnNameForUserDefinedValue(columnName)] = substitutionValue.Value.UserDefined;
                          hideUserDefinedColumn = true;
                      }
                      else
                      {
                          treeData[row, TableColumns.GetColumnNameForUserDefinedValue(columnName)] = treeData[row, columnName];
                      }

                  }
            }

            //hiden column depending on if there is a possible user defined value inside the column
            col.Visible = hideUserDefinedColumn;
        }

        /*--------------------------------------------------------------
         * refreh button clicked -> re-read complete device list
         *--------------------------------------------------------------*/
        protected override void RefreshButtonClicked(object sender, EventArgs e)
        {
            // Re-reads the device data; this has an effect only under DDN4 access, the only case
            // in which the button is enabled.
            StartRefreshDeviceData();
        }

        /*--------------------------------------------------------------
         * import button clicked -> import csv file and parse it
         *--------------------------------------------------------------*/
        protected override void ImportButtonClicked(object sender, EventArgs e)
        {
            // The importer returns a table that is looked up by each row's LongTag.
            Hashtable importedInstrumentItems = new Hashtable();
            importedInstrumentItems = SubstitutionValueImporter.ImportFromCSVFile(ViewContainer, _label);
            ApplyMatchedImportedInstrumentItems(importedInstrumentItems);
        }

        /*--------------------------------------------------------------
         * Apply imported substitution values to associated devices
         *--------------------------------------------------------------*/
        private void ApplyMatchedImportedInstrumentItems(Hashtable importedInstrumentItems)
        {
            // Only rows whose user data is an InstrumentItemType with a matching LongTag are
            // refilled. The imported values are bound to the existing item, and every cell of the
            // row is flagged modified even if its value did not change.
            for (int i = 0; i < treeData.Rows.Count; i++)
            {
                InstrumentItemType existingItem = treeData.Rows[i].UserData as InstrumentItemType;
                if (existingItem != null)
                {
                    if (importedInstrumentItems.ContainsKey(existingItem.LongTag))
                    {
                        InstrumentItemType importedItem = importedInstrumentItems[existingItem.LongTag] as InstrumentItemType;
                        FillRowData(i, existingItem, importedItem.SubstitutionValues);
                        SetRowModificationStatus(i, true);
                    }
                }
            }

            // Any non-empty import marks the dataset modified, even when no tag matched. An empty
            // import clears the modified state.
            SetDatasetModifiedState(importedInstrumentItems.Count > 0);

            EnableDisableUserInterface(true);
        }

        /*--------------------------------------------------------------
         * export button clicked -> create new csv file and write parameters into it
         *--------------------------------------------------------------*/
        protected override void ExportButtonClicked(object sender, EventArgs e)
        {
            // The exporter receives the grid itself, together with the view container.
            SubstitutionValueExporter.ExportIntoCSVFile(treeData, ViewContainer);
        }

       
        /// <summary>
        /// Only under DDN4 access: clears the modified state, then runs the instrument list read
        /// asynchronously. Once that command reports any status other than START or PENDING,
        /// whether it succeeded or not, the substitution value read starts without a callback.
        /// </summary>
        private void StartRefreshDeviceData()
        {
            if (ViewContainer.SdkAccessType == enumSDKAccessType.SDK_ACCESS_DDN4)
            {
                SetDatasetModifiedState(false);
                ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_instrument_list), null, delegate(object sender, EventArgs e)
                {
                    CSdkAsyncStatus status = sender as CSdkAsyncStatus;
                    if ((status != null) && (status.Status != enumSDKAsyncStatus.SDK_CMD_START) && (status.Status != enumSDKAsyncStatus.SDK_CMD_PENDING))
                    {
                        ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_substitution_values), null, null);
                    }
                });
            }
        }

        /*----------------------------------------------------------------------------------------
         * Apply button clicked, changed parameters are transmit to device
         *--------------------------------------------------------------------------------------*/
        protected override void ApplyButtonClicked(object sender, EventArgs e)
        {
            // Each click starts a new thread, so the serialization and the synchronous variable
            // write do not block the UI thread; grid access inside it is marshalled back with
            // Invoke.
            Thread writeThread = new Thread(WriteChangedParametersThread);
            writeThread.Start();
        }

        private void WriteChangedParametersThread()
        {
             WriteChangedParameters();
        }

        /*-------------------------------------------------------------------------------------
         * This method is called when the GUI state shall be changed between enabled and disabled
         *-------------------------------------------------------------------------------------*/
        protected override void OnLockGuiChanged(bool locked)
        {
            // The base class handles the lock first; this control then disables its own controls
            // while the GUI is locked and enables them once it is unlocked.
            base.OnLockGuiChanged(locked);
            EnableDisableUserInterface(!locked);
        }

        /// <summary>
        /// An automatic refresh notification reloads the data the same way as the Refresh button.
        /// </summary>
        protected override void AutoRefreshNotification()
        {
            StartRefreshDeviceData();
        }

        /*-------------------------------------------------------------------------------------
         * Helper function to prevent crossthread exception
         *-------------------------------------------------------------------------------------*/
        private void EnableDisableUserInterface(bool enable)
        {
            // Observer callbacks and the write thread may call this off the UI thread. Invoke runs
            // the call on the UI thread and blocks the caller until it completes.
            if (InvokeRequired)
            {
                EnableDisableUserInterfaceDelegate d = EnableDisableUserInterface;
                Invoke(d, new object[] { enable });
            }
            else
            {
            	ConfigureButtons();
            	
                if (enable)
                {
                    // When enabled, grid editing follows the user level, Export needs
                    // PrivateDialogEnabled, Import needs both, Refresh needs DDN4 access and Apply
                    // needs pending changes plus write permission.
                    treeData.AllowEditing = UserLevelAllowsWriting;
                    ExportButton.Enabled = PrivateDialogEnabled();
                    ImportButton.Enabled = UserLevelAllowsWriting && PrivateDialogEnabled();
                    RefreshButton.Enabled = ViewContainer.SdkAccessType == enumSDKAccessType.SDK_ACCESS_DDN4;
                    ApplyButton.Enabled = DatasetModified && UserLevelAllowsWriting;
                    Cursor = Cursors.Default;
               		this.treeData.Cursor = Cursors.Default;
                }
                else
                {
                    treeData.AllowEditing = false;
                    ExportButton.Enabled = false;
                    ImportButton.Enabled = false;
                    RefreshButton.Enabled = false;
                    ApplyButton.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    this.treeData.Cursor = Cursors.WaitCursor;
                }
                // The panel is null when the constructor calls this. Every panel control follows
                // the enable flag, and the control at the fixed index additionally needs
                // _enableGlobalUserDefinedValue.
                if (_editPanel != null)
                {
                    foreach (Control ctrl in _editPanel.Controls)
                    {
                        ctrl.Enabled = enable;
                    }
                    _editPanel.Controls[_globalUserDefinedValueControlPosition].Enabled = enable && _enableGlobalUserDefinedValue;
                }
            }
        }

        /*-------------------------------------------------------------------------------------
         * check, if any new value are written and start these transactions
         *-------------------------------------------------------------------------------------*/
        private void WriteChangedParameters()
        {
            // Runs on the worker thread. _writeActive is set before the instrument list variable
            // is written, so UpdateDeviceList ignores the resulting change. The row loop reads
            // grid user data and therefore runs on the UI thread through Invoke, which blocks
            // until the loop is done.
            _writeActive = true;
            Invoke((MethodInvoker)delegate
            {
                for (int i = 0; i < treeData.Rows.Count; i++)
                {
                    WriteChangedSubstitutionValueParameterIfRequired(i, "LoopCurrent");
                    WriteChangedSubstitutionValueParameterIfRequired(i, "PV");
                    WriteChangedSubstitutionValueParameterIfRequired(i, "SV");
                    WriteChangedSubstitutionValueParameterIfRequired(i, "QV");
                    WriteChangedSubstitutionValueParameterIfRequired(i, "TV");
                    // The thresholds are handled per row, as a pair, after the five substitution
                    // columns.
                    WriteChangedThresholdValuesIfRequired(i);
                }
            });
            // Runs on the worker thread after the loop has copied all modified values into
            // InstrumentList.
            WriteChangesIntoDataset();

            if (ViewContainer.SdkAccessType == enumSDKAccessType.SDK_ACCESS_DDN4)
            {
                // Under DDN4 access, completion is reported asynchronously through
                // OnWriteChangesStatusChanged; otherwise the write counts as successful at once.
                RequestWriteChangesIntoDevice(); //we must wait until device has been accepted
            }
            else
            {
                FinalizeWriteOfChangedParameters(true);
            }
        }

        /// <summary>
        /// Only containers flagged modified are copied into InstrumentList.
        /// </summary>
        private void WriteChangedSubstitutionValueParameterIfRequired(int row, string columnName)
        {
            SubstitutionValueContainer valueContainer = treeData.GetUserData(row, columnName) as SubstitutionValueContainer;
            if (valueContainer != null && valueContainer.IsModified)
            {
                InstrumentListUpdater.UpdateInstrumentItemListWithNewValue(valueContainer, InstrumentList);
            }
        }

        /// <summary>
        /// Both threshold containers must exist. If either is modified, both are written, so the
        /// item always receives the current pair.
        /// </summary>
        private void WriteChangedThresholdValuesIfRequired(int row)
        {
            ThresholdValueContainer warningContainer = treeData.GetUserData(row, "AgeThresholdWarning") as ThresholdValueContainer;
            ThresholdValueContainer errorContainer = treeData.GetUserData(row, "AgeThresholdError") as ThresholdValueContainer;
            if (warningContainer != null && errorContainer != null)
            {
                if (warningContainer.IsModified || errorContainer.IsModified)
                {
                    InstrumentListUpdater.UpdateInstrumentItemListWithNewValue(warningContainer, InstrumentList);
                    InstrumentListUpdater.UpdateInstrumentItemListWithNewValue(errorContainer, InstrumentList);
                }
            }
        }

        /// <summary>
        /// Serializes the whole InstrumentList, not only the changed items, into an XML string and
        /// writes it synchronously to the instrument list variable, which UpdateDeviceList
        /// observes.
        /// </summary>
        private void WriteChangesIntoDataset()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InstrumentItemList));
            StringWriter sWriter = new StringWriter();
            XmlWriter xmlWriter = new XmlTextWriter(sWriter);
            serializer.Serialize(xmlWriter, InstrumentList);
            String xmlString = sWriter.ToString();
            xmlWriter.Close();
            sWriter.Close();
            WriteValueSyncronously(enumTLO.var_instrument_item_list.ToString(), xmlString);
        }

        /// <summary>
        /// Finalization, marshalled to the UI thread with the same-signature delegate. On success
        /// every row's modified flags are cleared and the bold styles are removed. On failure the
        /// flags stay set and the dataset remains modified, so Apply can be pressed again. Either
        /// way the write flag is cleared and the UI is enabled.
        /// </summary>
        private void FinalizeWriteOfChangedParameters(Boolean succeeded)
        {
            if (InvokeRequired)
            {
                Invoke(new EnableDisableUserInterfaceDelegate(FinalizeWriteOfChangedParameters), new object[] { succeeded });
                return;
            }
            if (succeeded)
            {
                for (int i = 0; i < treeData.Rows.Count; i++)
                {
                    SetRowModificationStatus(i, false);
                }
            }

            SetDatasetModifiedState(!succeeded);

            _writeActive = false;
            EnableDisableUserInterface(true);
        }

        /*-------------------------------------------------------------------------------------
         * Request device to write changed instrument item list entries into non-volatile memory
         *-------------------------------------------------------------------------------------*/
        private void RequestWriteChangesIntoDevice()
        {
            // Asks the device to run the write method asynchronously; OnWriteChangesStatusChanged
            // receives each status update.
            ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_substitution_values), null, OnWriteChangesStatusChanged);
        }

        private void OnWriteChangesStatusChanged(object sender, EventArgs e)
        {
            // START and PENDING reports are ignored. Any other status finalizes the write, and
            // both COMPLETED and COMPLETED_INVALID count as success.
            Boolean succeeded = false;
            CSdkAsyncStatus status = sender as CSdkAsyncStatus;
            if ((status != null) && (status.Status != enumSDKAsyncStatus.SDK_CMD_START) && (status.Status != enumSDKAsyncStatus.SDK_CMD_PENDING))
            {
                if (status.Status == enumSDKAsyncStatus.SDK_CMD_COMPLETED || status.Status == enumSDKAsyncStatus.SDK_CMD_COMPLETED_INVALID)
                {
                    succeeded = true;
                }

                FinalizeWriteOfChangedParameters(succeeded);
            }
        }

        /*--------------------------------------------------------------------------------------------------
         * Event on change edit (e.g. by this event minimum or maximum are being checked)
         *-------------------------------------------------------------------------------------------------*/
        private void treeData_ChangeEdit(object sender, EventArgs e)
        {
            // Runs while a cell is being edited. Threshold columns check the text of their
            // NumericUpDown, and companion columns check the grid's active editor. The editor
            // turns Tomato while the text is out of range, but the edit is not blocked.
            Column col = treeData.Cols[treeData.Col];
            if (TableColumns.IsThresholdValue(col.Name))
            {
                bool inRanges = ThresholdValueContainer.IsThresholdValueInRanges(col.Editor.Text);
                ChangeEditorBackground(col.Editor, col.Style.BackColor, inRanges);
            }
            else if (TableColumns.IsUserDefinedValue(col.Name))
            {
                bool inRanges = SubstitutionValueContainer.IsValidUserDefinedValue(treeData.Editor.Text);
                ChangeEditorBackground(treeData.Editor, col.Style.BackColor, inRanges);
            }
        }

        /// <summary>
        /// An in-range value restores the column style's background; anything else shows Tomato.
        /// </summary>
        private void ChangeEditorBackground(Control editor, Color defaultBackground, bool valueInRanges)
        {
            if (valueInRanges)
            {
                editor.BackColor = defaultBackground;
            }
            else
            {
                editor.BackColor = Color.Tomato;
            }
        }

        /*-------------------------------------------------------------------------------------
         * After successfully edited a cell, the value has to be checkted and should be:
         * If threshold column: update current container object
         * If substitution value: check whether the selected substitution value matches a predefined value
         * otherwise it is a userdefined value
         *-------------------------------------------------------------------------------------*/
        private void treeData_AfterEdit(object sender, RowColEventArgs e)
        {
            // Dispatches by column kind and then restyles the edited cell. The dataset is marked
            // modified even when ApplyUserDefinedValue rejected the text.
            Column col = treeData.Cols[e.Col];
            if (TableColumns.IsThresholdValue(col.Name))
            {
                ApplyThresholdValue(e.Row, e.Col);
            }
            else if (TableColumns.IsSubstitutionValue(col.Name))
            {
                ApplySubstitutionValue(e.Row, e.Col);
            } 
            else if (TableColumns.IsUserDefinedValue(col.Name))
            {
                ApplyUserDefinedValue(e.Row, e.Col);
            }
            UpdateCellAppearance(e.Row, col.Name);
            SetDatasetModifiedState(true);

            AutoResizeColumns();
        }

        /// <summary>
        /// The container parses the editor text, and the cell receives the normalized form. The
        /// editor background is reset because ChangeEdit may have coloured it.
        /// </summary>
        private void ApplyThresholdValue(int row, int col)
        {
            Column column = treeData.Cols[col];
            ThresholdValueContainer value = treeData.GetUserData(row, col) as ThresholdValueContainer;
            value.SetValueFromString(column.Editor.Text);
            value.IsModified = true;
            treeData.SetData(row, col, ThresholdValueContainer.NormalizeThresholdValue(column.Editor.Text));

            column.Editor.BackColor = column.Style.BackColor;
        }

        /// <summary>
        /// The chosen drop-down text is mapped back to a value with the cached option texts, and
        /// the cell is rewritten with the container's formatted text. The companion column
        /// visibility is then re-evaluated, since the row may have switched to or from a
        /// user-defined value.
        /// </summary>
        private void ApplySubstitutionValue(int row, int col)
        {
            Column column = treeData.Cols[col];
            string colValue = treeData.GetData(row, col) as string;
            SubstitutionValueContainer substitutionValue = treeData.GetUserData(row, col) as SubstitutionValueContainer;

            substitutionValue.Value = VisibleSubstitutionValueOptionConverter.ToSubstitutionValue(colValue, GetPossibleSubstitutionValues());
            substitutionValue.IsModified = true;
            treeData.SetData(row, col, substitutionValue.FormatSubstitutionValue());
            DisplayHiddenUserDefinedColumn(column.Name);

        }

        /// <summary>
        /// The container lives on the main column, not on the companion cell being edited. Invalid
        /// text leaves the container unchanged, and rewriting the cell from the container then puts
        /// the previous value back.
        /// </summary>
        private void ApplyUserDefinedValue(int row, int col)
        {
            Column column = treeData.Cols[col];
            string colValue = treeData.GetData(row, col) as string;
            
            SubstitutionValueContainer substitutionValue = treeData.GetUserData(row, TableColumns.GetColumnNameFromUserDefined(column.Name)) as SubstitutionValueContainer;
            if (SubstitutionValueContainer.IsValidUserDefinedValue(colValue))
            {
                substitutionValue.SetUserDefinedValueFromString(colValue);
                substitutionValue.IsModified = true;
            }
            treeData.SetData(row, col, substitutionValue.FormatUserDefinedValue());

        }

        /// <summary>
        /// For a companion column the container is read from the main column, while the style is
        /// applied to the companion cell itself. Cells without a container keep their style. For
        /// example, the PV companion cell of a modified row gets ChangedUserDefinedValue.
        /// </summary>
        private void UpdateCellAppearance(int row, string colName)
        {
            Column col = treeData.Cols[colName];
            Column userDefinedCol = treeData.Cols[colName];
            if (TableColumns.IsUserDefinedValue(colName))
            {
                userDefinedCol = treeData.Cols[TableColumns.GetColumnNameFromUserDefined(colName)];
            }

            ValueContainer substitutionValue = treeData.GetUserData(row, userDefinedCol.Index) as ValueContainer;
            if (null != substitutionValue)
            {
                if (substitutionValue.IsModified)
                {
                    if (TableColumns.IsUserDefinedValue(colName))
                    {
                        treeData.SetCellStyle(row, col.Index, "ChangedUserDefinedValue");
                    }
                    else if (TableColumns.IsThresholdValue(colName))
                    {
                        treeData.SetCellStyle(row, col.Index, "ChangedThresholdValue");
                    }
                    else
                    {
                        treeData.SetCellStyle(row, col.Index, "ChangedNormalValue");
                    }
                }
                else
                {
                    if (TableColumns.IsUserDefinedValue(colName))
                    {
                        treeData.SetCellStyle(row, col.Index, "UserDefinedValue");
                    }
                    else if (TableColumns.IsThresholdValue(colName))
                    {
                        treeData.SetCellStyle(row, col.Index, "NormalThresholdValue");
                    }
                    else
                    {
                        treeData.SetCellStyle(row, col.Index, "NormalValue");
                    }
                }
            }
        }

        /// <summary>
        /// Threshold editors start with the normal background. Companion cells of user-defined rows
        /// get no combo list, so they are edited as free text; other rows get the full option list,
        /// matching the merged text they display.
        /// </summary>
        private void treeData_BeforeEdit(object sender, RowColEventArgs e)
        {
            Column column = treeData.Cols[e.Col];

            if (TableColumns.IsThresholdValue(column.Name))
            {
                column.Editor.BackColor = column.Style.BackColor;
            }
            else if (TableColumns.IsUserDefinedValue(column.Name))
            {
                SubstitutionValueContainer substitutionValue = treeData.GetUserData(e.Row, TableColumns.GetColumnNameFromUserDefined(column.Name)) as SubstitutionValueContainer;
                if (substitutionValue != null)
                {
                    if (substitutionValue.IsUserDefined())
                    {
                        column.ComboList = string.Empty;
                    }
                    else
                    {
                        column.ComboList = CreateComboList();
                    }
                }
            }
        }

        void treeData_ComboDropDown(object sender, RowColEventArgs e)
        {
            // Opening the list resets the cell to NormalValue. For value columns the editor text
            // is then set to the current option; for a user-defined row it is set to the
            // individual-value label, the text that this row's entry shows in the drop-down.
            treeData.SetCellStyle(e.Row, e.Col, "NormalValue");

            Column col = treeData.Cols[e.Col];
            if (TableColumns.IsSubstitutionValue(col.Name))
            {
                SubstitutionValueContainer substitutionValue = treeData.GetUserData(e.Row, col.Name) as SubstitutionValueContainer;
                if (substitutionValue != null && treeData.Editor != null)
                {
                    treeData.Editor.Text = substitutionValue.FormatSubstitutionValue();
                    if (substitutionValue.IsUserDefined())
                    {
                        treeData.Editor.Text = GetUserDefinedValueStringForComboBox();
                    }
                }
            }

        }

        /*-------------------------------------------------------------------------------------
         * this methode is called, as soon as the instrument item list changes
         *-------------------------------------------------------------------------------------*/
        protected void UpdateDeviceList(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // Reacts only to real changes made outside a write. The UI is disabled before the
            // change is passed on, and it is enabled again by AddTreeFinished once
            // IsDeviceListComplete holds, or by a later call of EnableDisableUserInterface(true).
            if (!_writeActive && !CCommonUsed.VarEquals(e.OldValue, e.NewValue))
            {
                EnableDisableUserInterface(false);
                OnInstrumentListChanged(sender, e);
            }
        }
    }
}
