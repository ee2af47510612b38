/*
 * A user control that lists a device's instruments in a grid, lets the user edit each instrument's
 * long tag, and writes the changed tags back as XML. OnInitialized hooks label observers and
 * starts the read-instrument-list method. Its callback registers, once, an observer whose XML
 * value FillDeviceAddressList deserializes into the grid. Edits mark cells bold and enable the
 * download button through SetChanged. btDownload_Click sends only rows whose cell text differs
 * from the instrument's stored tag, then clears the marks. The lock state from the base class and
 * m_Changed together decide whether the button is enabled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using SDKTYPELIBLib;

using ZenbeFen.Wgw.Pf.Serializable;
using ZenbeFen.GenericUI.Framework;
using C1.Win.C1FlexGrid.Util;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using System.Xml;


namespace PeltaNo
{
    /// <summary>
    /// Summary description for ctrlDeviceAddress.
    /// </summary>
    public class ctrlDeviceAddress : PeltaNo.ctrlCustomBase
	{
        /// <summary>
        /// These must match the column Name entries in gridData.ColumnInfo, because cells are read
        /// and written by column name rather than by index.
        /// </summary>
        const string CCOL_DTMNAME = "DTMNAME";
        const string CCOL_LONGTAG = "LONGTAG";
        const string CCOL_MANUFACTURER = "MANUFACTURER";

        private DeviceDriver.enumTLO m_HeadlineVariable = DeviceDriver.enumTLO.empty;
        private System.Windows.Forms.TextBox txtEditor;
        private System.Windows.Forms.Panel panelLeftSep;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btDownload;
        private C1.Win.C1FlexGrid.C1FlexGrid gridData;
        private System.Windows.Forms.Panel panelRightSep;

        /// <summary>
        /// Holds only the channel-0 instruments from the latest XML; RefreshList rebuilds the grid
        /// rows from it in the same order.
        /// </summary>
        ArrayList m_InstrumentList = null;
        /// <summary>
        /// Ensures the instrument-list observer is registered at most once, however often the
        /// refresh callback fires.
        /// </summary>
        bool m_DeviceListObserverAdded = false;
        /// <summary>
        /// The last XML applied to the grid; an identical value is ignored so unsent edits are not
        /// wiped by a rebuild.
        /// </summary>
        string m_XmlData = "";
        /// <summary>
        /// True while RefreshList rebuilds rows, so grid events raised by adding and removing rows
        /// neither start editing nor mark the data as changed.
        /// </summary>
        bool m_BlockUpdates = false;
        /// <summary>
        /// True once any cell edit has happened since the last download or full undo; the button
        /// needs this and an unlocked GUI to be enabled.
        /// </summary>
        bool m_Changed = false;
        bool m_Locked = false;

		/// <summary>
		/// Element and attribute names of the XML written by btDownload_Click.
		/// </summary>
		private const string _cstrELEMENT_DEVICES = "Devices";
        private const string _cstrELEMENT_DEVICE = "Device";
        private const string _cstrATTR_NEWTAG = "newTag";
        private const string _cstrATTR_TAG = "tag";
        private const string _cstrATTR_CHANNEL = "channel";
        private const string _cstrATTR_IOCARD = "iocard";
        private const string _cstrATTR_LONGADDRESS = "longaddress";

        public ctrlDeviceAddress()
		{
			InitializeComponent();

            this.SetMinSize(base.Width,base.Height);

            // Column 0 gets the Locked style and row 0 the Headline style; cell (0,0) is then set
            // to Headline explicitly so the header row looks the same across every column.
            gridData.Cols[0].Style = gridData.Styles["Locked"];
            gridData.Rows[0].Style = gridData.Styles["Headline"];
            // Header and data rows use the editor textbox height, so the textbox fits the cell
            // when editing starts.
            gridData.Rows[0].Height = txtEditor.Height;
            gridData.SetCellStyle(0, 0, "Headline");
        }
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


      #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gridData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btDownload = new System.Windows.Forms.Button();
            this.panelLeftSep = new System.Windows.Forms.Panel();
            this.panelRightSep = new System.Windows.Forms.Panel();
            this.txtEditor = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridData
            // 
            this.gridData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridData.ColumnInfo = "3,2,0,0,0,85,Columns:0{Width:201;AllowSorting:False;Name:\"DTMNAME\";Caption:\"Devi" +
                "ce Name\";AllowDragging:False;AllowEditing:False;DataType:System.String;TextAlig" +
                "n:LeftCenter;}\t1{Width:123;Name:\"MANUFACTURER\";Caption:\"Manufactuer\";}\t2{Width" +
                ":103;AllowSorting:False;Name:\"LONGTAG\";Caption:\"Long Tag\";AllowDragging:False;D" +
                "ataType:System.String;TextAlign:LeftCenter;}\t";
            this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridData.EditOptions = C1.Win.C1FlexGrid.EditFlags.None;
            this.gridData.ExtendLastCol = true;
            this.gridData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridData.Location = new System.Drawing.Point(8, 32);
            this.gridData.Name = "gridData";
            this.gridData.Rows.Count = 1;
            this.gridData.Rows.DefaultSize = 17;
            this.gridData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridData.ShowSort = false;
            this.gridData.Size = new System.Drawing.Size(464, 56);
            this.gridData.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Fl" +
                "at,1,ControlDark,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowTex" +
                "t;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSear" +
                "ch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRo" +
                "w{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:Whit" +
                "e;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:C" +
                "ontrolDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:Wh" +
                "ite;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor" +
                ":ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor" +
                ":White;}\tHeadline{TextAlign:LeftBottom;WordWrap:True;}\tLocked{BackColor:Control;" +
                "}\tBold{Font:Microsoft Sans Serif, 8.25pt, style=Bold;TextAlign:LeftCenter;}\t";
            this.gridData.TabIndex = 2;
            this.gridData.TabStop = false;
            this.gridData.Tree.Column = 1;
            this.gridData.Tree.Indent = 16;
            this.gridData.Click += new System.EventHandler(this.gridData_Click);
            this.gridData.ChangeEdit += new System.EventHandler(this.gridData_ChangeEdit);
            this.gridData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridData_BeforeEdit);
            this.gridData.EnterCell += new System.EventHandler(this.gridData_EnterCell);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btDownload);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(8, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(464, 32);
            this.panelButtons.TabIndex = 4;
            // 
            // btDownload
            // 
            this.btDownload.Location = new System.Drawing.Point(260, 4);
            this.btDownload.Name = "btDownload";
            this.btDownload.Size = new System.Drawing.Size(196, 24);
            this.btDownload.TabIndex = 2;
            this.btDownload.Text = "#Update DTMs#";
            this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
            // 
            // panelLeftSep
            // 
            this.panelLeftSep.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeftSep.Location = new System.Drawing.Point(0, 0);
            this.panelLeftSep.Name = "panelLeftSep";
            this.panelLeftSep.Size = new System.Drawing.Size(8, 88);
            this.panelLeftSep.TabIndex = 3;
            // 
            // panelRightSep
            // 
            this.panelRightSep.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRightSep.Location = new System.Drawing.Point(472, 0);
            this.panelRightSep.Name = "panelRightSep";
            this.panelRightSep.Size = new System.Drawing.Size(8, 88);
            this.panelRightSep.TabIndex = 5;
            // 
            // txtEditor
            // 
            this.txtEditor.Location = new System.Drawing.Point(0, 0);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.TabIndex = 0;
            this.txtEditor.Text = "";
            this.txtEditor.Visible = false;
            this.txtEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEditor_KeyPress);
            // 
            // ctrlDeviceAddress
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.txtEditor);
            this.Controls.Add(this.gridData);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelLeftSep);
            this.Controls.Add(this.panelRightSep);
            this.Name = "ctrlDeviceAddress";
            this.Size = new System.Drawing.Size(480, 88);
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.panelButtons != null)
            {
                try
                {
                    // Keeps the button right-aligned inside the button panel when the control is
                    // resized.
                    this.btDownload.Left = this.panelButtons.Width - this.btDownload.Width;
                }
                catch
                {
                }
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Row 0 is the header, so editing starts only when at least one data row exists,
                // in row 1, column 1.
                if (this.gridData.Rows.Count > 1)
                {
                    gridData.StartEditing(1, 1);
                }

            }
            catch (Exception)
            {
            }

        }

        #region Implements ctrlCustomBase
        protected override void OnInitialized()
        {
            // The button caption and the three header cells follow driver-supplied labels;
            // OnLabelChanged routes each one by its identifier.
            this.AddObserver(DeviceDriver.enumTLO.button_deviceaddress_download.ToString(), enumSDKStdAttributeObserver.omLable, OnLabelChanged);
            this.AddObserver(DeviceDriver.enumTLO.label_deviceaddress_devicename.ToString(), enumSDKStdAttributeObserver.omLable, OnLabelChanged);
            this.AddObserver(DeviceDriver.enumTLO.label_deviceaddress_longtag.ToString(), enumSDKStdAttributeObserver.omLable, OnLabelChanged);
            this.AddObserver(DeviceDriver.enumTLO.label_deviceaddress_manufacturer.ToString(), enumSDKStdAttributeObserver.omLable, OnLabelChanged);

            // The instrument list arrives asynchronously; OnRefreshLivelist is the status callback
            // and registers the data observer.
            this.ExecuteObject(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_read_instrument_list),null,OnRefreshLivelist);
        }

        protected override void OnLockGuiChanged(bool locked)
        {
            m_Locked = locked;
            this.gridData.Enabled = !locked;
            // The button needs both an unlocked GUI and pending changes; SetChanged applies the
            // same rule.
            btDownload.Enabled = !locked && m_Changed;
        }
        #endregion

        void OnRefreshLivelist(object sender,System.EventArgs e)
        {
            CSdkAsyncStatus status = sender as CSdkAsyncStatus;
            if (status != null)
            {
                // The observer is added only for statuses other than warning and finished, and
                // m_DeviceListObserverAdded keeps it from being added twice.
                if (status.Status != enumSDKAsyncStatus.asWarning && status.Status != enumSDKAsyncStatus.asFinished)
                {
                    if (m_DeviceListObserverAdded == false)
                    {
                        m_DeviceListObserverAdded = true;
                        // A heartbeat observer on the instrument item list, which delivers the
                        // list as an XML string to OnDeviceAddressListChanged.
                        this.AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_instrument_item_list), enumSDKAccessType.atOperatorValue, enumSDKStdAttributeObserver.omHeartbeat, OnDeviceAddressListChanged);
                    }
                }
            }
        }

        void OnDeviceAddressListChanged(IObserver sender,CObserverValueChangedEventArgs e)
        {
            string newVal = e.NewValue as string;
            // Null, empty or unchanged XML is skipped; rebuilding the grid resets every long-tag
            // cell to the stored tag and drops unsent edits.
            if(newVal != null && newVal != "" && m_XmlData != newVal)
            {
                m_XmlData = newVal;
                FillDeviceAddressList(newVal);
            }
        }
        void OnLabelChanged(IObserver sender,CObserverValueChangedEventArgs e)
        {
            // Reacts only to string values that CCommonUsed.VarEquals reports as different from
            // the old value.
            if(CCommonUsed.VarEquals(e.OldValue,e.NewValue) == false && e.NewValue is string)
            {
                if(e.DDIdentifier == DeviceDriver.enumTLO.button_deviceaddress_download.ToString())
                {
                    btDownload.Text = (string)e.NewValue;
                }
                else if(e.DDIdentifier == DeviceDriver.enumTLO.label_deviceaddress_devicename.ToString())
                {
                    // Header labels go into row 0 of the matching column.
                    this.gridData[0,CCOL_DTMNAME] = (string)e.NewValue;
                }
                else if(e.DDIdentifier == DeviceDriver.enumTLO.label_deviceaddress_longtag.ToString())
                {
                    this.gridData[0,CCOL_LONGTAG] = (string)e.NewValue;
                }
                else if(e.DDIdentifier == DeviceDriver.enumTLO.label_deviceaddress_manufacturer.ToString())
                {
                    this.gridData[0,CCOL_MANUFACTURER] = (string)e.NewValue;
                }
            }
        }

        void SetChanged(bool changed)
        {
            if(m_Changed != changed)
            {
                m_Changed = changed;
                // When locked, the button stays disabled even with pending changes.
                btDownload.Enabled = m_Locked ? false : changed;
            }
        }

        void FillDeviceAddressList(string xmldata)
        {
            // The list is replaced before deserializing, so a failed deserialization leaves an
            // empty list and the grid is not refreshed.
            m_InstrumentList = new ArrayList();

            System.Xml.Serialization.XmlSerializer instrumentListSerializer = new System.Xml.Serialization.XmlSerializer(typeof (InstrumentItemList));
            System.IO.StringReader instrumentListReader    = new System.IO.StringReader(xmldata);
            System.Xml.XmlTextReader xmlListReader = new System.Xml.XmlTextReader(instrumentListReader);
            // With no resolver, the reader does not fetch external resources referenced by the
            // XML.
            xmlListReader.XmlResolver = null;
            InstrumentItemList instrumentItemList = (InstrumentItemList)instrumentListSerializer.Deserialize(xmlListReader);
            if (instrumentItemList.InstrumentItems != null)
            {
                foreach (InstrumentItemType item in instrumentItemList.InstrumentItems)
                {
                    // Only items with channel 0 are shown; all others are dropped.
                    if (item.Channel == 0)
                    {
                        m_InstrumentList.Add(item);
                    }
                }
            }
            RefreshList();
        }

        void RefreshList()
        {
            InstrumentItemType instrument = null;
            this.m_BlockUpdates = true;
            gridData.SuspendLayout();
            // Removes every row but the header row 0.
            while(gridData.Rows.Count > 1)
            {
                gridData.Rows.Remove(1);
            }
            for (int index = 0; index < m_InstrumentList.Count; index++)
            {
                instrument = (InstrumentItemType)m_InstrumentList[index];
                AddTreeEntry(instrument);
            }
            gridData.ResumeLayout();
            m_BlockUpdates = false;
        }
        
        void AddTreeEntry(InstrumentItemType instrument)
        {
            // Each instrument's row stores the instrument as UserData; later code compares its
            // LongTag with the cell text to find edits.
            gridData.Rows.Add();
            int hRow = gridData.Rows.Count - 1;
            gridData[hRow, CCOL_DTMNAME] = instrument.DeviceTypeName;
            gridData[hRow, CCOL_MANUFACTURER] = instrument.ManufacturerName;
            gridData[hRow, CCOL_LONGTAG] = instrument.LongTag;
            gridData.Rows[hRow].UserData = instrument;
            gridData.Rows[hRow].Height = txtEditor.Height;
            // Every data row is edited with the shared textbox, whose font BeforeEdit and
            // ChangeEdit switch between regular and bold.
            gridData.Rows[hRow].Editor  = txtEditor;
        }

        internal DeviceDriver.enumTLO HeadlineVariable {
            set { m_HeadlineVariable = value; }
            get { return (m_HeadlineVariable); }
        }

        private void btDownload_Click(object sender, System.EventArgs e)
        {
            XmlDocument xmlDoc = null;
            XmlElement xmlDevices = null;
            InstrumentItemType devitem = null;
            xmlDoc = new XmlDocument();
            // The declaration is written with empty encoding and standalone values.
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "", ""));
            xmlDevices = xmlDoc.CreateElement(_cstrELEMENT_DEVICES);
            xmlDoc.AppendChild(xmlDevices);
            
            InstrumentItemListExtend addressList = new InstrumentItemListExtend();
            for(int hRow = 1;hRow<gridData.Rows.Count;hRow++)
            {
                devitem = gridData.Rows[hRow].UserData as InstrumentItemType;
                // A row counts as changed only when the long-tag cell text differs from the
                // instrument's stored LongTag; edits to other columns are not sent.
                if(devitem != null && devitem.LongTag != gridData[hRow,CCOL_LONGTAG].ToString())
                {
                    // The DTM sends a device's new tag from a Device element with its old tag,
                    // channel, I/O card and long address (expanded device type and device id).
                    XmlElement xmlDevice = xmlDoc.CreateElement(_cstrELEMENT_DEVICE);
                    xmlDevice.SetAttribute(_cstrATTR_TAG, devitem.LongTag);
                    xmlDevice.SetAttribute(_cstrATTR_NEWTAG, gridData[hRow,CCOL_LONGTAG].ToString());
                    xmlDevice.SetAttribute(_cstrATTR_CHANNEL, devitem.Channel.ToString());
                    xmlDevice.SetAttribute(_cstrATTR_IOCARD, devitem.IOCard.ToString());
                    // The long address joins the expanded device type code as four hex digits and
                    // the device id as six, e.g. 0x1A2B and 0xC3 give "1A2B0000C3".
                    xmlDevice.SetAttribute(_cstrATTR_LONGADDRESS, devitem.ExpandedDeviceTypeCode.ToString("X4") + devitem.DeviceId.ToString("X6"));
                    xmlDevices.AppendChild(xmlDevice);
                    // Storing the new tag makes the row count as unchanged on later clicks and
                    // after a grid rebuild from the same list.
                    devitem.LongTag = gridData[hRow,CCOL_LONGTAG].ToString();
                    addressList.AddDevice(devitem);
                }
            }
            // The XML is written only if the extended list's item array is non-empty after
            // UpdateDeviceList; otherwise nothing is sent.
            addressList.UpdateDeviceList();
            if (addressList._List.InstrumentItems.Length>0)
            {
                this.WriteValue(DeviceDriver.enumTLO.var_sub_device_write_address_data.ToString(), xmlDoc.InnerXml);
            }

            // Bereich von Col=1 ... Cols-1
            for (int hCol = 1; hCol < gridData.Cols.Count; hCol++)
            {
                // Every data cell in columns 1 and up gets its column's style back, which removes
                // the bold marks left by editing.
                CellStyle colStyle = gridData.Cols[hCol].Style;

                // Bereich von Row=1 ... Rows-1
                for (int hRow = 1; hRow < gridData.Rows.Count; hRow++)
                {
                    gridData.SetCellStyle(hRow, hCol, colStyle);
                }
            }
            // Clears pending changes, which disables the button.
            SetChanged(false);
        }

        #region EventHandler
        private void gridData_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clicking the header row or the locked name column does not start editing.
                if (gridData.Row > 0 && gridData.Col > 0)
                {
                    if (!m_BlockUpdates)
                    {
                        gridData.StartEditing();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void gridData_EnterCell(object sender, System.EventArgs e)
        {
            try
            {
                if (gridData.Row > 0 && gridData.Col > 0)
                {
                    if (!m_BlockUpdates)
                    {
                        gridData.StartEditing();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void gridData_ChangeEdit(object sender, System.EventArgs e)
        {
            if (!m_BlockUpdates)
            {
                CellStyle actStyle = null;
                bool enab = true;

                // Any edit keystroke marks the data as changed, even if the text ends up equal to
                // the original.
                SetChanged(true);
                actStyle = gridData.GetCellStyle(gridData.Row, gridData.Col);
                if (actStyle != null)
                {
                    // A cell already bold is left alone; the first edit switches both the cell and
                    // the editor text to bold.
                    if (actStyle.Font.Bold)
                    {
                        enab = false;
                    }
                }
                if (enab == true)
                {
                    gridData.SetCellStyle(gridData.Row, gridData.Col, gridData.Styles["Bold"]);
                    this.txtEditor.Font = new Font(this.txtEditor.Font, FontStyle.Bold);
                }
            }
        }

        private void gridData_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (txtEditor != null)
            {
                // The editor takes on the bold or regular state of the cell about to be edited, so
                // cells edited earlier keep looking bold while being edited again.
                CellStyle actStyle = gridData.GetCellStyle(e.Row, e.Col);
                bool enab = false;
                if (actStyle != null)
                {
                    enab = actStyle.Font.Bold;
                }

                if (enab == true)
                {
                    this.txtEditor.Font = new Font(this.txtEditor.Font, FontStyle.Bold);
                }
                else
                {
                    this.txtEditor.Font = new Font(this.txtEditor.Font, FontStyle.Regular);
                }
            }
        }
        private void txtEditor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Return
                case (char)13:
                    // Cell-Focus auf die nächste Spalte verschieben
                    if (gridData.Col < gridData.Cols.Count - 1)
                    {
                        // Enter moves one column to the right; in the last column it moves down
                        // one row and keeps the column. In the last cell of the last row nothing
                        // moves.
                        gridData.Col += 1;
                    }
                    // wenn letzte Spalte, dann auf die nächste Zeile setzen
                    else
                    {
                        if (gridData.Row < gridData.Rows.Count - 1)
                        {
                            gridData.Row += 1;
                        }
                    }

                    // Marking the key as handled keeps the Enter character out of the textbox.
                    e.Handled = true;
                    break;
                // Esc
                case (char)27:
                    InstrumentItemType instrument = null;
                    int hRow;
                    hRow = gridData.Row;
                    instrument = gridData.Rows[hRow].UserData as InstrumentItemType;
                    // Esc acts only when the current row's long tag equals its stored tag, so it
                    // first checks whether the user has restored the original text.
                    if (instrument != null && instrument.LongTag == gridData[hRow, CCOL_LONGTAG].ToString())
                    {
                        // Every row whose long tag matches its stored tag gets the plain column
                        // style back; any mismatch keeps pending changes set.
                        CellStyle style = gridData.Cols[CCOL_LONGTAG].Style;
                        bool diff = false;
                        for (int row = 1; row < gridData.Rows.Count; row++)
                        {
                            instrument = gridData.Rows[row].UserData as InstrumentItemType;
                            if (instrument.LongTag != gridData[row, CCOL_LONGTAG].ToString())
                            {
                                diff = true;
                            }
                            else
                            {
                                gridData.SetCellStyle(row, gridData.Cols[CCOL_LONGTAG].Index, style);
                            }
                        }
                        if (diff == false)
                        {
                            // Only when no row differs does the button turn off again.
                            SetChanged(false);
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
