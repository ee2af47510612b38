/*
 * Shows the sub-devices of an instrument list in a tree grid, with checkbox columns for routing
 * and fast-pipe flags and image-button columns for enforcing identification, flushing a device and
 * deleting it. The constructor appends these columns to the grid inherited from ctrlExplorerBase.
 * OnInitialized registers observers for device-list status and header translations, then requests
 * a first refresh. AddTreeEntry fills each new row from a Device record, and mouse, click and
 * Space-key handlers map a cell to an action that packs the device's long address into bytes and
 * writes it to a device-driver variable. Each refresh clears _bDeviceListReadCompleted until the
 * operating-modes status reads FINISHED, and until then clicks do not toggle routing or fast-pipe
 * flags.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PeltaNo {
    //###########################################################################
    // ctrlInstrumentList's derived form class implementation                 START
    //###########################################################################
    /// <summary>
    /// Derived specialized control class for instrument channel configuration instrument lists.
    /// </summary>
    public class ctrlInstrumentList : ctrlExplorerBase
    {
        //#######################################################################
        // private definitions                                             START
        //#######################################################################
        private enum enDeviceStatusState { IDLE = 0, READS, PAUSED, FINISHED };
        /// <summary>
        /// Prefix of the value that btRefresh_Click writes to the operating-modes control variable;
        /// a new GUID is appended to it on every refresh.
        /// </summary>
        private const string _sRefreshOperatingModesHeader = "REFRESH";
        /// <summary>
        /// Each column constant is used both as the column's name, which every handler looks up
        /// through Cols[...], and as its first header caption until OnLabelChanged replaces the
        /// caption with translated text.
        /// </summary>
        private const string CCOL_ROUTINGDEVICE = "ROUTINGDEVICE";
        private const string CCOL_FASTPIPE = "FASTPIPE";
        private const string CCOL_ENFORCEIDENTIFICATION = "ENFORCEIDENTIFICATION";
        private const string CCOL_FLUSHDEVICE = "FLUSHDEVICE";
        private const string CCOL_DELETE = "DELETE";
        /// <summary>
        /// File names of the unpressed and pressed button bitmaps, which SetButtonImage loads from
        /// the UI configuration directory.
        /// </summary>
        private const string _cApplyFilename = "Button.bmp";
        private const string _cApplyPressedFilename = "ButtonPressed.bmp";

        /// <summary>
        /// Set to false by every refresh request and to true by OnRefreshLivelist once the status
        /// reads FINISHED; treeData_Click toggles routing and fast-pipe flags only while it is
        /// true.
        /// </summary>
        private bool _bDeviceListReadCompleted = false;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Each bitmap is loaded on first use by SetButtonImage and then reused for every cell that
        /// shows it. A failed load stores a blank 10 by 10 bitmap, so the file is not read again.
        /// </summary>
        private System.Drawing.Bitmap _ButtonDepressedBitmap = null;
        private System.Drawing.Bitmap _ButtonPressedBitmap = null;
        private System.Drawing.Bitmap _DeleteButtonBitmap = null;

       
        #region -----=== class constructor ===-----
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Constructor for the class 'ctrlInstrumentList'.
        /// </summary>
        //-------------------------------------------------------------------------------------------------
        public ctrlInstrumentList(): base(false)
        {
            // The designer code runs first so that treeData and its event handlers exist before
            // the columns are appended.
            InitializeComponent();

            // The columns are appended after the base grid's own columns in the order shown here.
            // Every later lookup goes by name, not by position, so the order can change without
            // touching the handlers.
            C1.Win.C1FlexGrid.Column colRouting;
            colRouting = treeData.Cols.Add();
            colRouting.AllowEditing = true;
            colRouting.Caption = CCOL_ROUTINGDEVICE;
            colRouting.Name = CCOL_ROUTINGDEVICE;
            colRouting.ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.CenterCenter;

            C1.Win.C1FlexGrid.Column colFastPipe;
            colFastPipe = treeData.Cols.Add();
            colFastPipe.AllowEditing = true;
            colFastPipe.ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.CenterCenter;
            colFastPipe.Caption = CCOL_FASTPIPE;
            colFastPipe.Name = CCOL_FASTPIPE;

            C1.Win.C1FlexGrid.Column colForceIdent;
            colForceIdent = treeData.Cols.Add();
            colForceIdent.AllowEditing = true;
            colForceIdent.AllowSorting = false;
            colForceIdent.ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.CenterCenter;
            colForceIdent.Caption = CCOL_ENFORCEIDENTIFICATION;
            colForceIdent.Name = CCOL_ENFORCEIDENTIFICATION;
            colForceIdent.Width = 112;

            C1.Win.C1FlexGrid.Column colFlushDevice;
            colFlushDevice = treeData.Cols.Add();
            colFlushDevice.AllowEditing = true;
            colFlushDevice.AllowSorting = false;
            colFlushDevice.ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.CenterCenter;
            colFlushDevice.Caption = CCOL_FLUSHDEVICE;
            colFlushDevice.Name = CCOL_FLUSHDEVICE;
            colFlushDevice.Width = 100;

            C1.Win.C1FlexGrid.Column colDelete;
            colDelete = treeData.Cols.Add();
            // The delete column is not editable; its action comes only from treeData_Click, not
            // from the grid editor.
            colDelete.AllowEditing = false;
            colDelete.AllowSorting = false;
            colDelete.ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.CenterCenter;
            colDelete.Caption = CCOL_DELETE;
            colDelete.Name = CCOL_DELETE;
            colDelete.Width = 40;

            // A trailing column with no name or caption and no action of its own.
            C1.Win.C1FlexGrid.Column colLast;
            colLast = treeData.Cols.Add();
            colLast.AllowEditing = true;
            colLast.AllowSorting = false;
            colLast.ImageAlign = C1.Win.C1FlexGrid.ImageAlignEnum.CenterCenter;
            colLast.Width = -1;

            // colLast.Index - 1 is the delete column, so the header cells of the delete column and
            // the trailing column get their own style with a dark gray horizontal border.
            // AddTreeEntry gives each data row's same pair of cells a horizontal border direction.
            C1.Win.C1FlexGrid.CellBorder left = treeData.GetCellRange(0, colLast.Index - 1, 0, colLast.Index).StyleNew.Border;

            left.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;
            left.Color = System.Drawing.Color.DarkGray;

            HeadlineVariable = DeviceDriver.enumTLO.menu_parameter_wireless_communication_instrumentlist;
        }
        #endregion


        #region -----=== class overrides ===-----
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Overridden base class function 'Dispose'.
        /// </summary>
        /// <param name="disposing">Boolean flag indicating whether the function is called by an object's 
        /// destructor or by the 'Dispose' function.</param>
        //-------------------------------------------------------------------------------------------------
       
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose call. A call with
            // disposing false skips managed objects and only runs the base cleanup.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        //#######################################################################
        // private definitions                                              ENDE
        //#######################################################################


        #region -----=== component designer generated code ===-----
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Required method for designer support.
        /// </summary>
        //-------------------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlInstrumentList));
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(696, 392);
            // 
            // treeData
            // 
            this.treeData.Name = "treeData";
            this.treeData.Rows.Count = 1;
            this.treeData.Rows.DefaultSize = 17;
            this.treeData.Size = new System.Drawing.Size(678, 356);
            this.treeData.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Flat,1,Control,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{Border:Flat,1,WindowText,Both;}\t";
            this.treeData.Tree.Column = 1;
            this.treeData.Tree.Indent = 16;
            this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
            this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
            this.treeData.Click += new System.EventHandler(this.treeData_Click);
            this.treeData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeData_MouseDown);
            this.treeData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeData_MouseUp);
            this.treeData.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeData_KeyUp);
            this.treeData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeData_KeyDown);
            this.treeData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.treeData_BeforeEdit);
            // 
            // panelDetail
            // 
            this.panelDetail.Location = new System.Drawing.Point(696, 32);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(0, 392);
            this.panelDetail.Visible = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(678, 32);
            // 
            // ctrlInstrumentList
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ctrlInstrumentList";
            this.Size = new System.Drawing.Size(696, 424);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        #region -----=== user function implementations ===-----
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Overridden base class function called when the 'OnInitialized' process has finished.
        /// </summary>
        //-------------------------------------------------------------------------------------------------
        protected override void OnInitialized()
        {
            // Base initialization runs before any observer is added and before the first refresh
            // is requested.
            base.OnInitialized();
            // Changes of the sub-device status arrive by callback and are handled by
            // OnDeviceListChanged.
            AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_sub_device_status),
                SDKTYPELIBLib.enumSDKAccessType.enumCallBack,
                SDKTYPELIBLib.enumSDKStdAttributeObserver.enumValueChange, OnDeviceListChanged);
            // The operating-modes status is observed with manual access. OnRefreshLivelist watches
            // it for the FINISHED state that ends a list read.
            AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_operating_modes_status),
                SDKTYPELIBLib.enumSDKAccessType.enumManual,
                SDKTYPELIBLib.enumSDKStdAttributeObserver.enumValueChange, OnRefreshLivelist);

            // This is the variable that btRefresh_Click writes. Its observer callback takes no
            // action.
            AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_operating_modes_control),
                SDKTYPELIBLib.enumSDKAccessType.enumManual,
                SDKTYPELIBLib.enumSDKStdAttributeObserver.enumValueChange, ObserveOperatingModesCallBack);

          

            // Translations
            AddObserver(DeviceDriver.enumTLO.label_operating_modes_column_routing_device.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.enumTranslation, OnLabelChanged);
            // Each header label is observed for translation, and OnLabelChanged routes the new
            // text to the matching column's header cell.
            AddObserver(DeviceDriver.enumTLO.label_operating_modes_column_fast_pipe.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.enumTranslation, OnLabelChanged);
            // The flash-device label is the one that OnLabelChanged maps to the FLUSHDEVICE
            // column.
            AddObserver(DeviceDriver.enumTLO.label_operating_modes_column_flash_device.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.enumTranslation, OnLabelChanged);
            AddObserver(DeviceDriver.enumTLO.label_operating_modes_column_enforce_identification.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.enumTranslation, OnLabelChanged);
            AddObserver(DeviceDriver.enumTLO.label_delete.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.enumTranslation, OnLabelChanged);
            // Called last, after the status observer exists, so the FINISHED report of this first
            // read can reach OnRefreshLivelist and enable the toggles.
            btRefresh_Click(null, null);
        }
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Observer callback function.
        /// </summary>
        /// <param name="sender">
        /// Reference to the calling 'Observer' object. You can use this reference to determine the source
        /// of the callback. This is similar to the Windows forms controls.</param>
        /// <param name="e">A 'CObserverValueChangedEventArgs' object reference for accessing the event arguments.</param>
        //-------------------------------------------------------------------------------------------------
        private void OnLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            // Only an actual change is applied, and a value that is not a string is ignored.
            if (!ZenbeFen.GenericUI.Framework.CCommonUsed.VarEquals(e.OldValue, e.NewValue))
            {
                if (e.NewValue is string)
                {
                    // The identifier is compared against each label in turn, and row 0, the header
                    // row, takes the text. An identifier that matches none of them changes
                    // nothing.
                    if (e.DDIdentifier == DeviceDriver.enumTLO.label_operating_modes_column_routing_device.ToString()) treeData[0, CCOL_ROUTINGDEVICE] = (string)e.NewValue;
                    else if (e.DDIdentifier == DeviceDriver.enumTLO.label_operating_modes_column_fast_pipe.ToString()) treeData[0, CCOL_FASTPIPE] = (string)e.NewValue;
                    else if (e.DDIdentifier == DeviceDriver.enumTLO.label_operating_modes_column_flash_device.ToString()) treeData[0, CCOL_FLUSHDEVICE] = (string)e.NewValue;
                    else if (e.DDIdentifier == DeviceDriver.enumTLO.label_operating_modes_column_enforce_identification.ToString()) treeData[0, CCOL_ENFORCEIDENTIFICATION] = (string)e.NewValue;
                    else if (e.DDIdentifier == DeviceDriver.enumTLO.label_delete.ToString()) treeData[0, CCOL_DELETE] = (string)e.NewValue;
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Observer callback function.
        /// </summary>
        /// <param name="sender">
        /// Reference to the calling 'Observer' object. You can use this reference to determine the source
        /// of the callback. This is similar to the Windows forms controls.</param>
        /// <param name="e">A 'CObserverValueChangedEventArgs' object reference for accessing the event arguments.</param>
        //-------------------------------------------------------------------------------------------------
        private void OnRefreshLivelist(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e) {
            // Any change other than to FINISHED is ignored here. The flag is cleared only by
            // btRefresh_Click, not by later status values.
            if (!ZenbeFen.GenericUI.Framework.CCommonUsed.VarEquals(e.OldValue, e.NewValue)) {
                string sNewVarValue = e.NewValue as string;
                // The enum member's name is compared as text, so the status must read exactly
                // "FINISHED". A non-string value becomes null through the as cast and never
                // matches.
                if (sNewVarValue == enDeviceStatusState.FINISHED.ToString()) {
                    _bDeviceListReadCompleted = true;
                }
            }
        }

        /// <summary>
        /// Registered in OnInitialized for changes of the operating-modes control variable; it
        /// takes no action on them.
        /// </summary>
        private void ObserveOperatingModesCallBack(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Determines whether enforce identification is possible.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>
        ///   <c>true</c> if [is enforce identification possible] [the specified row]; otherwise, <c>false</c>.
        /// </returns>
        private bool EnforceIdentificationPossible(int row)
        {
            // The as cast yields null for a row whose UserData is not a Device, such as the header
            // row, which makes the result false.
            ZenbeFen.Wgw.Pf.Serializable.Device _Device = treeData.Rows[row].UserData as ZenbeFen.Wgw.Pf.Serializable.Device;
            // Identification is offered only for a device whose IOCard is not 251, that sits on
            // channel 0, and only when the session has write access. For example, a device on
            // channel 1 never gets the button.
            bool result = (_Device != null) && _Device.IOCard != 251 && _Device.Channel == 0 && UserLevelWrite;
            return result;
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the enforce identification image.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        private void SetEnforceIdentificationImage(int row, bool pressed)
        {
            // The cell is cleared instead of drawn when identification is not possible, so the
            // button appears only where EnforceIdentification would actually act.
            SetButtonImage(row, treeData.Cols[CCOL_ENFORCEIDENTIFICATION].Index, pressed, !EnforceIdentificationPossible(row));
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the flush device button image.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        private void SetFlushDeviceButtonImage(int row, bool pressed)
        {
            // Rows 0 and 1 never get a flush button, and CachedFlushDevice applies the same row >
            // 1 limit. Without write access the cell is cleared instead.
            if (row > 1)
            {
                SetButtonImage(row, treeData.Cols[CCOL_FLUSHDEVICE].Index, pressed, !UserLevelWrite);
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the button image of a cell.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        private void SetButtonImage(int row, int column, bool pressed)
        {
            // Overload that always draws an image and never clears the cell.
            SetButtonImage(row, column, pressed, false);
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the button image.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        /// <param name="clear">Flag indicating whether to just clear the cell or not.</param>
        private void SetButtonImage(int row, int column, bool pressed, bool clear)
        {
            // Stays null when clear is true, so SetCellImage removes any image from the cell.
            System.Drawing.Bitmap btImage = null;

            if (!clear)
            {
                // The delete column always shows the same image, and pressed is ignored there.
                if (column == treeData.Cols[CCOL_DELETE].Index)
                {
                    if (_DeleteButtonBitmap == null)
                    {
                        // A missing or unreadable file falls back to a blank 10 by 10 bitmap,
                        // which is cached just like a loaded one.
                        try
                        {
                            _DeleteButtonBitmap = new System.Drawing.Bitmap(System.IO.Path.Combine(ZenbeFen.GenericUI.Framework.Configuration.CConfiguration.UIConfigurationPath, "DeletePicture.gif"));
                        }
                        catch
                        {
                            _DeleteButtonBitmap = new System.Drawing.Bitmap(10, 10);
                        }
                    }
                    btImage = _DeleteButtonBitmap;
                }
                else
                {
                    // Other columns swap between the pressed and unpressed bitmaps, giving a
                    // button-press look between mouse or key down and up.
                    if (pressed)
                    {
                        if (_ButtonPressedBitmap == null)
                        {
                            // lag eine neue ButtonPressedBitmap an
                            try
                            {
                                _ButtonPressedBitmap = new System.Drawing.Bitmap(System.IO.Path.Combine(ZenbeFen.GenericUI.Framework.Configuration.CConfiguration.UIConfigurationPath, _cApplyPressedFilename));
                            }
                            catch
                            {
                                _ButtonPressedBitmap = new System.Drawing.Bitmap(10, 10);
                            }
                        }
                        btImage = _ButtonPressedBitmap;
                    }
                    else
                    {
                        if (_ButtonDepressedBitmap == null)
                        {
                            // lag eine neue DepressedBitmap an
                            try
                            {
                                _ButtonDepressedBitmap = new System.Drawing.Bitmap(System.IO.Path.Combine(ZenbeFen.GenericUI.Framework.Configuration.CConfiguration.UIConfigurationPath, _cApplyFilename));
                            }
                            catch
                            {
                                _ButtonDepressedBitmap = new System.Drawing.Bitmap(10, 10);
                            }
                        }
                        btImage = _ButtonDepressedBitmap;
                    }
                }
            }

            treeData.SetCellImage(row, column, btImage);
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the MouseDown event of the treeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void treeData_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseRow and MouseCol give the cell under the pointer. Row 0 is the header and is
            // skipped.
            int row = ((C1.Win.C1FlexGrid.C1FlexGridBase)(sender)).MouseRow;
            int column = ((C1.Win.C1FlexGrid.C1FlexGridBase)(sender)).MouseCol;

            if (row > 0)
            {
                // Only the image changes on press; the actions themselves run from treeData_Click.
                // The press still goes through the row and access checks, so a cell that was
                // cleared stays empty.
                if (column == treeData.Cols[CCOL_FLUSHDEVICE].Index)
                {
                    this.SetFlushDeviceButtonImage(row, true);
                }

                if (column == treeData.Cols[CCOL_ENFORCEIDENTIFICATION].Index)
                {
                    this.SetEnforceIdentificationImage(row, true);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the MouseUp event of the treeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void treeData_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The unpressed image is restored on the cell under the pointer at release. This can
            // differ from the pressed cell if the pointer moved in between.
            int row = ((C1.Win.C1FlexGrid.C1FlexGridBase)(sender)).MouseRow;
            int column = ((C1.Win.C1FlexGrid.C1FlexGridBase)(sender)).MouseCol;

            if (row > 0)
            {
                if (column == treeData.Cols[CCOL_FLUSHDEVICE].Index)
                {
                    this.SetFlushDeviceButtonImage(row, false);
                }

                if (column == treeData.Cols[CCOL_ENFORCEIDENTIFICATION].Index)
                {
                    this.SetEnforceIdentificationImage(row, false);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the KeyDown event of the treeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void treeData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The keyboard path uses the selected cell instead of the pointer. Only the Space key
            // acts, and the header row is skipped.
            int iRow = treeData.RowSel;
            int iCol = treeData.ColSel;

            if (iRow > 0 && iCol >= 0 && e.KeyCode == Keys.Space)
            {
                if (iCol == treeData.Cols[CCOL_FLUSHDEVICE].Index)
                {
                    this.SetFlushDeviceButtonImage(iRow, true);
                    // Flush runs here only with write access, while the routing and fast-pipe
                    // toggles check access themselves. Unlike treeData_Click, the toggles on this
                    // path do not wait for _bDeviceListReadCompleted.
                    if (UserLevelWrite)
                    {
                        CachedFlushDevice(iRow);
                    }
                }
                if (iCol == treeData.Cols[CCOL_ROUTINGDEVICE].Index)
                {
                    ToggleRoutingDeviceFlag(iRow);
                }
                if (iCol == treeData.Cols[CCOL_FASTPIPE].Index)
                {
                    ToggleFastPipeDeviceFlag(iRow);
                }

                // EnforceIdentification checks write access and the identification conditions
                // itself.
                if (iCol == treeData.Cols[CCOL_ENFORCEIDENTIFICATION].Index)
                {
                    this.SetEnforceIdentificationImage(iRow, true);
                    EnforceIdentification(iRow);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the KeyUp event of the treeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void treeData_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing Space restores the unpressed image on whichever cell is selected at that
            // moment.
            int iRow = treeData.RowSel;
            int iCol = treeData.ColSel;

            if (iRow > 0 && iCol >= 0 && e.KeyCode == Keys.Space)
            {
                if (iCol == treeData.Cols[CCOL_FLUSHDEVICE].Index)
                {
                    this.SetFlushDeviceButtonImage(iRow, false);
                }

                if (iCol == treeData.Cols[CCOL_ENFORCEIDENTIFICATION].Index)
                {
                    this.SetEnforceIdentificationImage(iRow, false);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the Click event of the treeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void treeData_Click(object sender, System.EventArgs e)
        {
            // absolute Bereichskontrolle
            int row = ((C1.Win.C1FlexGrid.C1FlexGridBase)sender).MouseRow;
            // Nothing happens on the header row or without write access. Each column test is
            // independent, but since the columns differ, a click triggers at most one action.
            int column = ((C1.Win.C1FlexGrid.C1FlexGridBase)sender).MouseCol;

            // Headline?
            if ((row > 0) && UserLevelWrite) {
                // Routing and fast-pipe toggles wait until the device list read has finished,
                // while flush, identification and delete act immediately.
                if (column == treeData.Cols[CCOL_ROUTINGDEVICE].Index && _bDeviceListReadCompleted) {
                    ToggleRoutingDeviceFlag(row);
                }

                if (column == treeData.Cols[CCOL_FASTPIPE].Index && _bDeviceListReadCompleted) {
                    ToggleFastPipeDeviceFlag(row);
                }

                if (column == treeData.Cols[CCOL_FLUSHDEVICE].Index) {
                    CachedFlushDevice(row);
                }

                if (column == treeData.Cols[CCOL_ENFORCEIDENTIFICATION].Index) {
                    EnforceIdentification(row);
                }

                if (column == treeData.Cols[CCOL_DELETE].Index) {
                    DeleteDevice(row);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Handles the BeforeEdit event of the treeData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="C1.Win.C1FlexGrid.RowColEventArgs"/> instance containing the event data.</param>
        private void treeData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Without write access, any cell edit the grid would start is cancelled. The toggles
            // set checkbox states from code instead.
            if (!this.UserLevelWrite)
            {
                e.Cancel = true;
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Toggles the fast pipe device flag.
        /// </summary>
        /// <param name="row">The row.</param>
        private void ToggleFastPipeDeviceFlag(int row)
        {
         // Rows outside the grid, the header row, and sessions without write access are ignored.
         if ((row > 0) && (row < treeData.Rows.Count) && UserLevelWrite)
          {
            // check for suffient conditions
            ZenbeFen.Wgw.Pf.Serializable.Device _Device = treeData.Rows[row].UserData as ZenbeFen.Wgw.Pf.Serializable.Device;
            // The device must exist, must not have IOCard 251, and must not have both bits valued
            // 2 and 4 set in CommunicationStatus. A status of 6 or 7 blocks the toggle, while 2 or
            // 4 allows it.
            if ((_Device != null) && _Device.IOCard != 251 && ((_Device.CommunicationStatus & 6) != 6))
            {
              int column = treeData.Cols[CCOL_FASTPIPE].Index;
              // Checking a row moves the single fast-pipe mark. The scan from row 1 unchecks the
              // first other checked row and sends it flag 0, then this row is checked and sent
              // flag 1. For example, with row 2 checked and row 4 clicked, the calls are
              // SetFastPipeFlag(2, 0) then SetFastPipeFlag(4, 1). Because of the break, only one
              // other row is cleared.
              if (treeData.GetCellCheck(row, column) == C1.Win.C1FlexGrid.CheckEnum.Unchecked)
              {
                for (int i = 1; i < treeData.Rows.Count; ++i)
                {
                  if (i != row && treeData.GetCellCheck(i, column) == C1.Win.C1FlexGrid.CheckEnum.Checked)
                  {
                    treeData.SetCellCheck(i, column, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    SetFastPipeFlag(i, 0);
                    break;
                  }
                }
                treeData.SetCellCheck(row, column, C1.Win.C1FlexGrid.CheckEnum.Checked);
                SetFastPipeFlag(row, 1);
              }
              else
              {
                // Unchecking sends flag 0 and leaves no row marked.
                treeData.SetCellCheck(row, column, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                SetFastPipeFlag(row, 0);
                }
              }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Toggles the routing device device flag.
        /// </summary>
        /// <param name="row">The row.</param>
        private void ToggleRoutingDeviceFlag(int row)
        {
            // Uses the same row, access and device checks as ToggleFastPipeDeviceFlag, but any
            // number of rows may carry the routing mark.
            if ((row > 0) && (row < treeData.Rows.Count) && UserLevelWrite)
            {
                // check for suffient conditions
                ZenbeFen.Wgw.Pf.Serializable.Device _Device = treeData.Rows[row].UserData as ZenbeFen.Wgw.Pf.Serializable.Device;
                if ((_Device != null) && _Device.IOCard != 251 && ((_Device.CommunicationStatus & 6) != 6))
                {
                    int column = treeData.Cols[CCOL_ROUTINGDEVICE].Index;
                    // The mapping is inverted: a checked cell sends flag 0 and an unchecked cell
                    // sends flag 2. This matches AddTreeEntry, which checks the box when
                    // RoutingDevice is 0.
                    if (treeData.GetCellCheck(row, column) == C1.Win.C1FlexGrid.CheckEnum.Unchecked)
                    {
                        treeData.SetCellCheck(row, column, C1.Win.C1FlexGrid.CheckEnum.Checked);
                        setRoutingsflag(row, 0);

                    }
                    else
                    {
                        treeData.SetCellCheck(row, column, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                        setRoutingsflag(row, 2);
                    }
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Adds tree entry.
        /// </summary>
        /// <param name="cdesc"></param>
        //-------------------------------------------------------------------------------------------------
        protected override void AddTreeEntry(ZenbeFen.Wgw.Pf.Serializable.Device cdesc)
    {
      // Locking on the control keeps concurrent calls from interleaving between adding a row and
      // using its index.
      lock (this)
      {
        int r = 0;

        //####################
        // add row in list
        treeData.Rows.Add();
        // The new row is the last one. r is captured before base.AddTreeEntry runs and is used for
        // every following cell setting.
        r = treeData.Rows.Count - 1;
                // base routine
                base.AddTreeEntry(cdesc);

        // Gives this row's delete cell and its right-hand neighbour a new style with a horizontal
        // border direction, matching the header cells styled in the constructor.
        int column = treeData.Cols[CCOL_DELETE].Index;
        C1.Win.C1FlexGrid.CellBorder left = treeData.GetCellRange(r,column,r,column + 1 ).StyleNew.Border;
        left.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Horizontal;

        // Devices with IOCard 251 get only what base.AddTreeEntry adds: no button images, checkbox
        // states or error text.
        if (cdesc.IOCard != 251)
        {
          // The bit valued 2 in CommunicationStatus decides whether a delete image is shown.
          // DeleteDevice checks the same bit, so a row without the image also ignores delete
          // clicks.
          bool bButtonEnabled = (cdesc.CommunicationStatus & 2) == 2;
            // Both helpers read this row's UserData and the access level. A row at index 1 gets no
            // flush image.
            SetFlushDeviceButtonImage(r, false);
          SetEnforceIdentificationImage(r, false);

                    if (cdesc.Item is ZenbeFen.Wgw.Pf.Serializable.InstrumentListType) {
                        ZenbeFen.Wgw.Pf.Serializable.InstrumentListType _Instrumentdata = new ZenbeFen.Wgw.Pf.Serializable.InstrumentListType();
                        _Instrumentdata = cdesc.Item as ZenbeFen.Wgw.Pf.Serializable.InstrumentListType;
                        // Checkboxes are set only for channel 0 devices that do not have both
                        // status bits 2 and 4 set; otherwise these cells are not set here.
                        if ((cdesc.CommunicationStatus & 6) != 6 && cdesc.Channel == 0) {
                            // RoutingDevice 0 shows as checked and FastPipe 0 shows as unchecked.
                            // The toggles write back using the same mapping.
                            if (_Instrumentdata.RoutingDevice == 0) {
                                treeData.SetCellCheck(r, treeData.Cols[CCOL_ROUTINGDEVICE].Index, C1.Win.C1FlexGrid.CheckEnum.Checked);
                            }
                            else {
                                treeData.SetCellCheck(r, treeData.Cols[CCOL_ROUTINGDEVICE].Index, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                            }

                            if (_Instrumentdata.FastPipe == 0) {
                                treeData.SetCellCheck(r, treeData.Cols[CCOL_FASTPIPE].Index, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                            }
                            else {
                                treeData.SetCellCheck(r, treeData.Cols[CCOL_FASTPIPE].Index, C1.Win.C1FlexGrid.CheckEnum.Checked);
                            }
                        }
                    }
                    if (bButtonEnabled)
          {
            SetButtonImage(r, treeData.Cols[CCOL_DELETE].Index, false);
          }

          // An error item writes its Error value as text into both the routing and fast-pipe
          // cells.
          if (cdesc.Item is ZenbeFen.Wgw.Pf.Serializable.ErrorType)
          {
                        ZenbeFen.Wgw.Pf.Serializable.ErrorType _ErrorType = cdesc.Item as ZenbeFen.Wgw.Pf.Serializable.ErrorType;
            treeData[r, treeData.Cols[CCOL_ROUTINGDEVICE].Index] = _ErrorType.Error;
            treeData[r, treeData.Cols[CCOL_FASTPIPE].Index] = _ErrorType.Error;
          }
        }
      }
    }
        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Enforces the identification.
        /// </summary>
        /// <param name="row">The row.</param>
        private void EnforceIdentification(int row)
        {
			//Aria1044: add UserLevel gating of method execution
			if (UserLevelWrite)
			{
				// EnforceIdentificationPossible requires write access again and a Device on
				// channel 0 whose IOCard is not 251.
				if (EnforceIdentificationPossible(row))
				{
					// The long address string is converted by
					// ctrlTopologie.ConvertStringToByteArray, and the resulting bytes are written
					// as the device to identify.
					byte[] Address = ctrlTopologie.ConvertStringToByteArray(((ZenbeFen.Wgw.Pf.Serializable.Device)treeData.Rows[row].UserData).LongAddress);
					WriteValue(DeviceDriver.enumTLO.var_force_device_identification_unique_id.ToString(), Address);
				}
			}
		}

		//-------------------------------------------------------------------------------------------------
		/// <summary>
		/// Request to flush device output buffer
		/// </summary>
		/// <param name="row">The row.</param>
		private void CachedFlushDevice(int row)
		{
			// Uses the same row > 1 limit as SetFlushDeviceButtonImage. There is no access check
			// here; treeData_Click and treeData_KeyDown check write access before calling.
			if (row > 1)
			{
				byte[] Address = ctrlTopologie.ConvertStringToByteArray(((ZenbeFen.Wgw.Pf.Serializable.Device)treeData.Rows[row].UserData).LongAddress);
				WriteValue(DeviceDriver.enumTLO.var_write_flush_device_request.ToString(), Address);
			}
		}

		//-------------------------------------------------------------------------------------------------
		/// <summary>
		/// Deletes the device.
		/// </summary>
		/// <param name="row">The row.</param>
		private void DeleteDevice(int row)
    {
      // Requires the same CommunicationStatus bit valued 2 that AddTreeEntry uses to show the
      // delete image.
      if (row > 0 && row < treeData.Rows.Count)
      {
        ZenbeFen.Wgw.Pf.Serializable.Device _Device = treeData.Rows[row].UserData as ZenbeFen.Wgw.Pf.Serializable.Device;
        if (_Device != null && (_Device.CommunicationStatus & 2) == 2)
        {
          // The address is written before the delete method runs. The method is executed with null
          // arguments, so the device is identified only by this variable.
          WriteValue(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(), _Device.LongAddress);
          // OnDeleteSubDevice is passed as the completion callback for the asynchronous method.
          ExecuteObject(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_delete_sub_device), null, OnDeleteSubDevice);
        }
      }
    }

    //-------------------------------------------------------------------------------------------------
    /// <summary>
    /// Called when delete device is completed.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnDeleteSubDevice(object sender, System.EventArgs e)
    {
      // Any status other than not started or in progress, success or failure alike, triggers a
      // refresh of the list. A sender that is not a CSdkAsyncStatus is ignored.
      ZenbeFen.GenericUI.Framework.SdkLayer.CSdkAsyncStatus st = sender as ZenbeFen.GenericUI.Framework.SdkLayer.CSdkAsyncStatus;
      if (st != null && st.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumNotStarted && st.Status != SDKTYPELIBLib.enumSDKAsyncStatus.enumInProgress)
      {
        this.btRefresh_Click(null,null);
      }
    }

    /// <summary>
    /// Packs the device address and a flag into 6 bytes. Bytes 0 to 4 come from the first ten hex
    /// characters of LongAddress, two characters per byte, and byte 5 is the flag. For example,
    /// "0A1B2C3D4E" with Flag 2 gives 0A 1B 2C 3D 4E 02.
    /// </summary>
    private void setRoutingsflag(int mouserow,byte Flag)
    {
            
            bool fLoop = false;           
            byte[] val = new byte[6];
            ZenbeFen.Wgw.Pf.Serializable.Device _dev = treeData.Rows[mouserow].UserData as ZenbeFen.Wgw.Pf.Serializable.Device;
            int i;
            for (i = 0; i < 5; i++)
            {
            // A pair that cannot be read becomes 0 instead of throwing. This covers a string that
            // is too short, characters that are not hex, and a row without a Device.
            try
            {
            val[i] = Convert.ToByte(_dev.LongAddress.Substring(i * 2, 2), 16);
            }
            catch
            {
            val[i] = 0;
            }
            // Byte 5 always carries the flag, after the five address bytes.
            val[5] = Flag;
            }
            
            // The loop stops at the first nonzero address byte. The request is written only
            // when at least one address byte is nonzero.
            for (i = 0; i < val.Length - 1; i++)
            {
                    if (val[i] == 0)
                            continue;
                    fLoop = true;
                    break;
            }
            // A device whose five address bytes are all zero, including a row with no Device, gets
            // no routing request.
            if (fLoop)
            {
                WriteValue(DeviceDriver.enumTLO.Var_request842.ToString(), val);
            }
            
    }
    /// <summary>
    /// Builds the same 6-byte layout as setRoutingsflag: five address bytes parsed from
    /// LongAddress, with unreadable pairs becoming 0, followed by the flag byte.
    /// </summary>
    private void SetFastPipeFlag(int mouserow, byte flag)
    {
      byte[] val = new byte[6];
      ZenbeFen.Wgw.Pf.Serializable.Device _dev = treeData.Rows[mouserow].UserData as ZenbeFen.Wgw.Pf.Serializable.Device;
      for (int i = 0; i < 5; i++)
      {
        try
        {
          val[i] = Convert.ToByte(_dev.LongAddress.Substring(i * 2, 2), 16);
        }
        catch
        {
          val[i] = 0;
        }
        val[5] = flag;
      }
      // Unlike setRoutingsflag, the request is written even when all five address bytes are 0.
      WriteValue(DeviceDriver.enumTLO.var_fast_pipe_request.ToString(), val);
        }


        #region -----=== instrument list methods/events ===-----
        //---------------------------------------------------------------------------------------------
        /// <summary>
        /// Specialized refresh device list function. Delete all nodes and reread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //---------------------------------------------------------------------------------------------
        protected override void btRefresh_Click(object sender, EventArgs e) {
            // Cleared first so that clicks on routing and fast-pipe cells are ignored until
            // OnRefreshLivelist sees FINISHED for the new read.
            _bDeviceListReadCompleted = false;
            // The appended GUID makes every written value differ from the previous one, so
            // repeated refresh requests each change the control variable.
            WriteValue(DeviceDriver.enumTLO.var_operating_modes_control.ToString(), _sRefreshOperatingModesHeader + System.Guid.NewGuid().ToString());
        }
        #endregion



        #endregion


    }
    //###########################################################################
    // ctrlInstrumentList's derived form class implementation                   END
    //###########################################################################
}
