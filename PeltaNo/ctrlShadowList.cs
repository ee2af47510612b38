/*
 * Shows, edits and checks a list of field instruments in a C1FlexGrid, and exchanges that list
 * with shared variables, CSV files and the device. Observer callbacks bring in the instrument
 * list, the DTM list and the shadow list as XML. Instrument XML is deserialized into
 * _newInstrumentList, RefreshList turns each non-gateway instrument into a grid row whose UserData
 * holds that instrument, and CreateErrorList then checks every row and fills the lower message
 * grid. Edits, imports and deletions go the other way: CopyBackupList rebuilds a list from the
 * grid rows, puts the gateway entry first, serializes it and writes it to the instrument list
 * variable, which the download button then asks the device to store. After each RefreshList, row 0
 * is the headline and the last row is an empty input row, so device rows are 1 to Count-2. Button
 * states are derived from flags these handlers set: _bTableCorrect, _bValueChanged,
 * _bDeviceConnected and _bDtmLocked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using SDKTYPELIBLib;
using DeviceDriver;
using ZenbeFen.Wgw.Pf.Serializable;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Configuration;
using ZenbeFen.GenericUI.Framework.Observation;

namespace PeltaNo
{
	public class ctrlShadowList : ctrlCustomBase
	{
		#region nested class
		/// <summary>
		/// Instrument copy with a Matched flag; OnDtmListChanged uses the flag so that each
		/// existing grid instrument can be claimed by at most one DTM with the same long tag.
		/// </summary>
		private class InstrumentItemTypeMatch : InstrumentItemType
		{
			public bool Matched = false;

			/// <summary>
			/// Instruments built this way are created for new DTMs, so they start as already
			/// matched and cannot be claimed by a later DTM with the same tag.
			/// </summary>
			public InstrumentItemTypeMatch()
			{
				this.Matched = true;
			}
			/// <summary>
			/// Copies every listed property of the given instrument and leaves Matched false so it
			/// can still be claimed; a null argument throws NullReferenceException on the first
			/// property read.
			/// </summary>
			public InstrumentItemTypeMatch(InstrumentItemType instrument)
			{
				this.ModBusList				  = instrument.ModBusList;
				this.Index					  = instrument.Index;
				this.IOCard					  = instrument.IOCard;
				this.Channel				  = instrument.Channel;
				this.CommunicationStatus	  = instrument.CommunicationStatus;
				this.ManufacturerId			  = instrument.ManufacturerId;
				this.ManufacturerName		  = instrument.ManufacturerName;
				this.DeviceTypeName			  = instrument.DeviceTypeName;
				this.ExpandedDeviceTypeCode	  = instrument.ExpandedDeviceTypeCode;
				this.ExpandedUniqueId		  = instrument.ExpandedUniqueId;
				this.DeviceId				  = instrument.DeviceId;
				this.UniversalCommandRevisionLevel = instrument.UniversalCommandRevisionLevel;
				this.LongTag				  = instrument.LongTag;
				this.ProjectTag				  = instrument.ProjectTag;
				this.StartingModbusRegister	  = instrument.StartingModbusRegister;
				this.Xcoordinate			  = instrument.Xcoordinate;
				this.Ycoordinate			  = instrument.Ycoordinate;
				this.Zcoordinate			  = instrument.Zcoordinate;
			}

			/// <summary>
			/// Produces a plain InstrumentItemType with the same values, so InstrumentListSerialize
			/// hands only base-type items, without the Matched flag, to the XmlSerializer for
			/// InstrumentItemList.
			/// </summary>
			public InstrumentItemType GetBase()
			{
				InstrumentItemType instrument = new InstrumentItemType();

				instrument.ModBusList                    = this.ModBusList;
				instrument.Index                         = this.Index;
				instrument.IOCard                        = this.IOCard;
				instrument.Channel                       = this.Channel;
				instrument.CommunicationStatus           = this.CommunicationStatus;
				instrument.ManufacturerId                = this.ManufacturerId;
				instrument.ManufacturerName              = this.ManufacturerName;
				instrument.DeviceTypeName                = this.DeviceTypeName;
				instrument.ExpandedDeviceTypeCode        = this.ExpandedDeviceTypeCode;
				instrument.ExpandedUniqueId              = this.ExpandedUniqueId;
				instrument.DeviceId                      = this.DeviceId;
				instrument.UniversalCommandRevisionLevel = this.UniversalCommandRevisionLevel;
				instrument.LongTag                       = this.LongTag;
				instrument.ProjectTag                    = this.ProjectTag;
				instrument.StartingModbusRegister        = this.StartingModbusRegister;
				instrument.Xcoordinate                   = this.Xcoordinate;
				instrument.Ycoordinate                   = this.Ycoordinate;
				instrument.Zcoordinate                   = this.Zcoordinate;

				return instrument;
			}

		}
		#endregion

		// Constructor
		public ctrlShadowList()
		{
			InitializeComponent();

			// Applies the Headline style defined in the grid's StyleInfo (word wrap, flat border)
			// to the caption row, then fixes its height to the height it is displayed with.
			_DeviceListFlexGrid.Rows[0].Style = _DeviceListFlexGrid.Styles[_cstr_Style_Headline];
			_DeviceListFlexGrid.Rows[0].Height = _DeviceListFlexGrid.Rows[0].HeightDisplay;
			_DeviceListFlexGrid.SetCellStyle(0, 0, _cstr_Style_Headline);

			// add column for index
			C1.Win.C1FlexGrid.Column col1 = _DeviceListFlexGrid.Cols.Insert(0);
			// The inserted index column at position 0 is display only; AddTreeEntry writes the row
			// number into it.
			col1.AllowEditing = false;
			col1.AllowSorting = false;
			col1.ImageAlign = ImageAlignEnum.CenterCenter;
			col1.Width = 40;
			col1.Name = CCOL_Index;

			// no edit for delete column
			_DeviceListFlexGrid.Cols[CCOL_DELETE].AllowEditing = false;
			// Gives the headline cells of the delete column and of the column right after it a new
			// style with a black horizontal border.
			int iBorderStartIndex = _DeviceListFlexGrid.Cols[CCOL_DELETE].Index;
			CellBorder singleBorder = _DeviceListFlexGrid.GetCellRange(
				_cie_rowIndexHeadline,
				iBorderStartIndex,
				_cie_rowIndexHeadline,
				iBorderStartIndex+1).StyleNew.Border;
			singleBorder.Direction = BorderDirEnum.Horizontal;
			singleBorder.Color= System.Drawing.Color.Black;
		}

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
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlShadowList));
			this.panelLeft = new System.Windows.Forms.Panel();
			this._DeviceListFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this._ErrorMessageFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btgenerate = new System.Windows.Forms.Button();
			this.btUpload = new System.Windows.Forms.Button();
			this.btImport = new System.Windows.Forms.Button();
			this.btExport = new System.Windows.Forms.Button();
			this.btDownload = new System.Windows.Forms.Button();
			this.panelLeftSep = new System.Windows.Forms.Panel();
			this.panelRightSep = new System.Windows.Forms.Panel();
			this.imgLstState = new System.Windows.Forms.ImageList(this.components);
			this.panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._DeviceListFlexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorMessageFlexGrid)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeft
			// 
			this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLeft.Controls.Add(this._DeviceListFlexGrid);			
			this.panelLeft.Controls.Add(this._ErrorMessageFlexGrid);			
			this.panelLeft.Controls.Add(this.panelButtons);
			this.panelLeft.Controls.Add(this.panelLeftSep);
			this.panelLeft.Controls.Add(this.panelRightSep);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(904, 240);
			this.panelLeft.TabIndex = 3;
			// 
			// _DeviceListFlexGrid
			// 
			this._DeviceListFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Columns;
			this._DeviceListFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this._DeviceListFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this._DeviceListFlexGrid.ColumnInfo = @"7,0,0,0,0,85,Columns:0{Width:192;Name:""LONGTAG"";Caption:""Long Tag"";TextAlign:LeftCenter;TextAlignFixed:GeneralBottom;}	1{Width:50;Name:""IOCARD"";Caption:""IO-Card"";TextAlign:GeneralBottom;TextAlignFixed:GeneralBottom;}	2{Width:55;Name:""CHANNEL"";Caption:""Channel"";TextAlign:GeneralBottom;TextAlignFixed:GeneralBottom;}	3{Width:64;Name:""DEVICEID"";Caption:""Device ID"";TextAlign:LeftBottom;TextAlignFixed:LeftBottom;}	4{Width:160;Name:""DEVICETYPEID"";Caption:""Extended Device Type Code"";TextAlign:LeftBottom;TextAlignFixed:LeftBottom;}	5{Width:47;Name:""DELETE"";Caption:""Delete"";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}	6{Name:""INDEX"";}	";
			this._DeviceListFlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DeviceListFlexGrid.ExtendLastCol = true;
			this._DeviceListFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this._DeviceListFlexGrid.Location = new System.Drawing.Point(8, 32);
			this._DeviceListFlexGrid.Name = "_DeviceListFlexGrid";
			this._DeviceListFlexGrid.Rows.Count = 1;
			this._DeviceListFlexGrid.Rows.DefaultSize = 17;
			this._DeviceListFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this._DeviceListFlexGrid.ShowSort = false;
			this._DeviceListFlexGrid.Size = new System.Drawing.Size(884, 104);
			this._DeviceListFlexGrid.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftCenter;WordWrap:True;Border:Flat,1,WindowText,Both;}\t";
			this._DeviceListFlexGrid.TabIndex = 2;
			this._DeviceListFlexGrid.TabStop = false;
			this._DeviceListFlexGrid.Tree.Column = 1;
			this._DeviceListFlexGrid.Tree.Indent = 16;
			this._DeviceListFlexGrid.Click += new System.EventHandler(this.gridData_Click);
			this._DeviceListFlexGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DeviceListFlexGrid_AfterEdit);
			this._DeviceListFlexGrid.ChangeEdit += new System.EventHandler(this._DeviceListFlexGrid_ChangeEdit);
			this._DeviceListFlexGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DeviceListFlexGrid_BeforeEdit);
			// 
			// _ErrorMessageFlexGrid
			// 
			this._ErrorMessageFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Columns;
			this._ErrorMessageFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this._ErrorMessageFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this._ErrorMessageFlexGrid.ColumnInfo = @"1,0,0,0,0,85,Columns:0{Width:30;Name:""DESCRIPTION"";Caption:""Description"";AllowDragging:False;AllowEditing:False;}	";
			this._ErrorMessageFlexGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._ErrorMessageFlexGrid.ExtendLastCol = true;
			this._ErrorMessageFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this._ErrorMessageFlexGrid.Location = new System.Drawing.Point(8, 136);
			this._ErrorMessageFlexGrid.Name = "_ErrorMessageFlexGrid";
			this._ErrorMessageFlexGrid.Rows.Count = 1;
			this._ErrorMessageFlexGrid.Rows.DefaultSize = 17;
			this._ErrorMessageFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this._ErrorMessageFlexGrid.ShowSort = false;
			this._ErrorMessageFlexGrid.Size = new System.Drawing.Size(884, 100);
			this._ErrorMessageFlexGrid.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftBottom;WordWrap:True;Border:Flat,1,ControlDark,Both;}\t";
			this._ErrorMessageFlexGrid.TabIndex = 6;
			this._ErrorMessageFlexGrid.TabStop = false;
			this._ErrorMessageFlexGrid.Tree.Column = 1;
			this._ErrorMessageFlexGrid.Tree.Indent = 16;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btgenerate);			
			this.panelButtons.Controls.Add(this.btUpload);			
			this.panelButtons.Controls.Add(this.btImport);			
			this.panelButtons.Controls.Add(this.btExport);			
			this.panelButtons.Controls.Add(this.btDownload);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButtons.Location = new System.Drawing.Point(8, 0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(884, 32);
			this.panelButtons.TabIndex = 4;
			//
			// btgenerate
			//
			this.btgenerate.Location = new System.Drawing.Point(4, 4);
			this.btgenerate.Name = "btgenerate";
			this.btgenerate.Size = new System.Drawing.Size(132, 24);
			this.btgenerate.TabIndex = 6;
			this.btgenerate.Text = "#GENERATE#";
			this.btgenerate.Click += new System.EventHandler(btgenerate_Click);
			// 
			// btUpload
			// 
			this.btUpload.Location = new System.Drawing.Point(410, 4);
			this.btUpload.Name = "btUpload";
			this.btUpload.Size = new System.Drawing.Size(132, 24);
			this.btUpload.TabIndex = 5;
			this.btUpload.Text = "#Load from device#";
			this.btUpload.Click += new System.EventHandler(this.btUpload_Click);
			// 
			// btImport
			// 
			this.btImport.Location = new System.Drawing.Point(275, 4);
			this.btImport.Name = "btImport";
			this.btImport.Size = new System.Drawing.Size(132, 24);
			this.btImport.TabIndex = 4;
			this.btImport.Text = "#IMPORT FROM FILE#";
			this.btImport.Click += new System.EventHandler(this.btImport_Click);
			// 
			// btExport
			// 
			this.btExport.Location = new System.Drawing.Point(140, 4);
			this.btExport.Name = "btExport";
			this.btExport.Size = new System.Drawing.Size(132, 24);
			this.btExport.TabIndex = 3;
			this.btExport.Text = "#EXPORT TO FILE#";
			this.btExport.Click += new System.EventHandler(this.btExport_Click);

			// 
			// btDownload
			// 
			this.btDownload.Location = new System.Drawing.Point(545, 4);
			this.btDownload.Name = "btDownload";
			this.btDownload.Size = new System.Drawing.Size(132, 24);
			this.btDownload.TabIndex = 2;
			this.btDownload.Text = "#STORE TO DEVICE#";
			this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
			// 
			// panelLeftSep
			// 
			this.panelLeftSep.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftSep.Location = new System.Drawing.Point(0, 0);
			this.panelLeftSep.Name = "panelLeftSep";
			this.panelLeftSep.Size = new System.Drawing.Size(8, 236);
			this.panelLeftSep.TabIndex = 3;
			// 
			// panelRightSep
			// 
			this.panelRightSep.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRightSep.Location = new System.Drawing.Point(892, 0);
			this.panelRightSep.Name = "panelRightSep";
			this.panelRightSep.Size = new System.Drawing.Size(8, 236);
			this.panelRightSep.TabIndex = 5;
			// 
			// imgLstState
			// 
			this.imgLstState.ImageSize = new System.Drawing.Size(16, 16);
			this.imgLstState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstState.ImageStream")));
			this.imgLstState.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ctrlShadowList
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelLeft);			
			this.Name = "ctrlShadowList";
			this.Size = new System.Drawing.Size(904, 240);
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._DeviceListFlexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorMessageFlexGrid)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
		}

		/// <summary>
		/// Buttons are re-evaluated on every user level change; without write access the grid
		/// becomes read-only and the delete column is hidden.
		/// </summary>
		protected override void OnUserLevelUpdate()
		{
			UpdateButtons();
			if (!UserLevelWrite)
			{
				this._DeviceListFlexGrid.AllowEditing = false;
				
				this._DeviceListFlexGrid.Cols[CCOL_DELETE].Visible = false;
			}
		}

		/// <summary>
		/// Read access (saRead) shows upload and download and hides generate; every other access
		/// type does the opposite. All visibility is set before ArrangeButtons at the end, because
		/// ArrangeButtons skips hidden buttons.
		/// </summary>
		protected override void OnInitialized()
		{
			if (ViewContainer.SdkAccessType != enumSDKAccessType.saRead)
			{
				btUpload.Visible = false;
				btDownload.Visible = false;
			}
			else
			{
				btgenerate.Visible = false;
			}

			// Every identifier here is observed under its enum name and routed to OnLabelChanged,
			// which matches e.DDIdentifier against the same ToString value. Identifiers without a
			// branch there, such as button_shadowlist_add or label_manufacturer, are observed but
			// their values are not stored.
			enumTLO[] aCorrectEnums = new enumTLO[] {
														enumTLO.button_shadowlist_deletedevice,
														enumTLO.button_shadowlist_export,
														enumTLO.button_shadowlist_import,
														enumTLO.button_shadowlist_upload,
														enumTLO.button_shadowlist_generate,
														enumTLO.button_shadowlist_add,
														enumTLO.button_shadowlist_download,
														enumTLO.msg_deleteentry,
														enumTLO.var_device_name,
														enumTLO.label_index,
														enumTLO.label_iocard,
														enumTLO.label_channel,
														enumTLO.label_longtag,
														enumTLO.label_manufacturer,
														enumTLO.label_modbus,
														enumTLO.label_deviceid,
														enumTLO.label_devicetypeid,
														enumTLO.label_delete,
														enumTLO.label_uniqueid,
														enumTLO.label_subdeviceindex,
														enumTLO.label_subdevicecommunicationstate,
														enumTLO.label_cmdrevision,
														enumTLO.label_button_delete,
														enumTLO.label_file_read_error,
														enumTLO.label_headline_description,
														enumTLO.label_message_export_failed,
														enumTLO.label_message_write_failed,
														enumTLO.label_shadowlist_warning_extendend_device_type_code_wrong,
														enumTLO.label_shadowlist_warning_duplicate_longtag,
														enumTLO.label_shadowlist_warning_duplicate_io_channel,
														enumTLO.label_shadowlist_warning_duplicate_unique_id,
														enumTLO.label_shadowlist_error_empty_field,
														enumTLO.label_shadowlist_error_empty_longtag_unique_id,
														enumTLO.label_shadowlist_error_duplicate_longtag,
														enumTLO.label_shadowlist_error_no_parent,
														enumTLO.label_shadowlist_error_iocard_zero
													};
			foreach(enumTLO nItem in aCorrectEnums)
			{
				AddObserver(nItem.ToString(), enumSDKStdAttributeObserver.esAll, new ObserverValueChangedEventHandler(this.OnLabelChanged));
			}
			// The DTM and shadow lists are observed read-write whatever the view's access type,
			// while the instrument list and the gateway long tag use the view's own access type.
			AddObserver(CConsts.GetEnumDescription(enumTLO.var_dtm_item_list),  enumSDKAccessType.saReadWrite, enumSDKStdAttributeObserver.esValue, new ObserverValueChangedEventHandler(this.OnDtmListChanged));
			AddObserver(CConsts.GetEnumDescription(enumTLO.var_shadow_item_list),  enumSDKAccessType.saReadWrite, enumSDKStdAttributeObserver.esValue, new ObserverValueChangedEventHandler(this.OnshadowChanged));
			AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list),  ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.esValue, new ObserverValueChangedEventHandler(this.OnInstrumentListChanged));
			AddObserver(CConsts.GetEnumDescription(enumTLO.var_long_tag),  ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.esValue, new ObserverValueChangedEventHandler(this.OnGatewayLongTagChanged));

			if (ViewContainer.SdkAccessType == enumSDKAccessType.saRead)
			{
				// In read mode the instrument list is read once at start-up, with the same method
				// call that btUpload_Click makes.
				ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_instrument_list), null, null);
			}

			ArrangeButtons(new Button[] { btgenerate, btExport, btImport, btUpload, btDownload});
		}

		/// <summary>
		/// The lock state is stored because UpdateButtons reads it; the whole grid is disabled
		/// while the GUI is locked.
		/// </summary>
		protected override void OnLockGuiChanged(bool locked)
		{
			_bDtmLocked = locked;

			
			_DeviceListFlexGrid.Enabled = !_bDtmLocked;
			
			UpdateButtons();
		}

		/// <summary>
		/// Connection state is tracked only in read mode, so in other modes _bDeviceConnected stays
		/// false and upload and download stay disabled. A reconnect re-reads the list only after a
		/// first instrument list has arrived, which keeps this path from reading before the initial
		/// load.
		/// </summary>
		protected override void OnConnectionStateChanged(enumSDKConnectionState state)
		{
			if (ViewContainer.SdkAccessType == enumSDKAccessType.saRead)
			{
				_bDeviceConnected = (state == enumSDKConnectionState.scsOnline);
				if (_bDeviceConnected && _bGotInitialInstrumentList)
				{
					// read device state when gateway reconnects:
					btUpload_Click(this, EventArgs.Empty);  // only update grid 
				}
				UpdateButtons();
			}
		}

		private void OnshadowChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// A null, non-string or empty value leaves this empty list unused and adds no
			// messages.
			ShadowItemList list = new ShadowItemList();
			
			// Entries are appended to the message grid without clearing it; CreateErrorList clears
			// it on its next run. AddErrorEntry can clear _bTableCorrect here, but the buttons
			// reflect that only at the next UpdateButtons call.
			if(e.NewValue is string && ((string)e.NewValue) != "")
			{
				XmlSerializer xs= new XmlSerializer(typeof(ShadowItemList));
				StringReader sw = new StringReader((string)e.NewValue);
				XmlTextReader tr = new XmlTextReader(sw);
				// With no resolver, the reader does not fetch external DTDs or entities referenced
				// by the XML text.
				tr.XmlResolver = null;
				list = (ShadowItemList)xs.Deserialize(tr);

				//search for not matched shadowitems
				if(list.ShadowItems != null)
				{
					for(int i=0; i<list.ShadowItems.Length; i++)
					{
						// A MacAddress of 0 means the shadow item has no device; channel 0 is
						// reported with the duplicate long tag message and any other channel as a
						// missing parent. Item i is the gateway's slot i + 1, shown in grid row
						// i + 1 below the headline; items past the grid's device rows have no row.
						if(list.ShadowItems[i].MacAddress == 0 && i + 1 < _DeviceListFlexGrid.Rows.Count - 1)
						{
							if(list.ShadowItems[i].Channel == 0)
							{
								//longtag missing
								AddErrorEntry(_sLabel_shadowlist_error_duplicate_longtag, i + 1, true);
							}
							else
							{
								//parent missing
								AddErrorEntry(_sLabel_shadowlist_error_no_parent, i + 1, true);
							}
						}
						
					}
				}
			}
		}

		/// <summary>
		/// Null, non-string, empty, or identical to _oldBackupItemListXml are all ignored. Because
		/// OnDtmListChanged stores the XML it writes in that field first, a notification carrying
		/// that same text does not rebuild the grid.
		/// </summary>
		private void OnInstrumentListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			//update gui
			if(e.NewValue is string && (((string)e.NewValue) != string.Empty) && _oldBackupItemListXml != ((string)e.NewValue ))
			{
				// Stored before the rebuild so that a repeat of this same XML is ignored next
				// time.
				_oldBackupItemListXml = ((string)e.NewValue);

				//extend new instrumentlist with index (new variable)
				_newInstrumentList = new InstrumentItemListExtend(InstrumentListDeserialize((string)e.NewValue));

				// This flag lets OnConnectionStateChanged re-read the list after a reconnect.
				_bGotInitialInstrumentList = true;
				//refresh grid
				RefreshList();

				//after grid was changed new errorlist has to be created
				CreateErrorList();
			}
		}

		private void OnGatewayLongTagChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			string sTagName = e.NewValue as string;
			
			if(sTagName == null)
				sTagName = string.Empty;

			_sGatewayLongTag = sTagName;
		}

		/// <summary>
		/// The reset of _newInstrumentList runs on every notification. The merge itself runs only
		/// after btgenerate_Click set _isDtmUpdateActiv, and clearing that flag first makes one
		/// click merge at most once. Existing grid rows are kept; each DTM whose tag matches no
		/// unclaimed row becomes a new instrument with an assigned IO card and channel.
		/// </summary>
		private void OnDtmListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			_newInstrumentList = new InstrumentItemListExtend();
			// update local list
			if (e.NewValue is string && ((string)e.NewValue) != "" && _isDtmUpdateActiv)
			{
				_isDtmUpdateActiv = false;
				m_XmlData = ((string) e.NewValue);

				//extend dtmlist with index (new variable)
				InstrumentItemListExtend dtmList = GetListfromGui();
				dtmList.UpdateDeviceList();

				//update dtm list with index from instrument for non wireless devices
				_newDtmItemList = new DtmItemListExtend(DtmListDeserialize((string)e.NewValue));

				// Starting from 0, GetNextFreeIoCard yields the lowest IO card in 1..249 that no
				// grid row uses. For example, used cards {1, 2, 4} give 3.
				int	iIndex = 0;
				GetNextFreeIoCard(ref iIndex, dtmList);

				// Card for wired DTMs whose parent has no instrument; it follows the card most
				// recently given to a wireless DTM.
				int iGatewayIo = iIndex;

				if (_newDtmItemList != null && 
					_newDtmItemList._List != null && 
					_newDtmItemList._List.DtmItems != null)
				{
					foreach (DtmItemType aDtm in _newDtmItemList._List.DtmItems)
					{
						// A DTM without Tag is matched and named by its ProjectTag.
						string sTag = aDtm.Tag;
						if (sTag == null || sTag == string.Empty)
							sTag = aDtm.ProjectTag; 

						bool bIsNew = true;
						foreach (InstrumentItemType aInstrument in dtmList._List.InstrumentItems)
						{
							// Every item here is an InstrumentItemTypeMatch, both the wrapped grid
							// rows and the instruments added below, so the cast yields a usable
							// object.
							InstrumentItemTypeMatch aInstrumentMatch = aInstrument as InstrumentItemTypeMatch;
							//check if dtm tab has been used before
							if (aInstrumentMatch.LongTag == sTag && aInstrumentMatch.Matched == false)
							{
								aInstrumentMatch.Matched = true;
								bIsNew = false;
								break;
							}
						}
						if (bIsNew)
						{
							InstrumentItemTypeMatch instrument = new InstrumentItemTypeMatch();

							if (aDtm.Wireless == true)
							{
								instrument.Channel = 0;
								// Wireless devices get their own free card on channel 0. The next
								// free card is then searched with this card already excluded. For
								// example, with {1, 2, 4} used, this device gets 3 and the next
								// wireless device gets 5.
								instrument.IOCard = iGatewayIo = iIndex;
								
								GetNextFreeIoCard(ref iIndex, dtmList);

							}
							else
							{//wired
								instrument.Channel = 1;
								// Wired devices go on channel 1 under the IO card of the
								// instrument whose long tag equals the parent DTM's name, or -1 if
								// none is found.
								int iIo = GetDtmIoCard(aDtm.ParentIndex, _newDtmItemList._List.DtmItems, dtmList._List.InstrumentItems);
								if(iIo != _InvalidIoCard)
								{
									instrument.IOCard = iIo;
								}
								else
								{
									instrument.IOCard = iGatewayIo;
								}
							}
							instrument.ProjectTag = aDtm.ProjectTag;
							instrument.LongTag = sTag;
							// Appends after the current items, so the new instrument's Index
							// equals the list length before the add.
							instrument.Index = dtmList._List.InstrumentItems.Length;
							// ExpandedDeviceTypeCode is the numeric sum of the DTM's manufacturer
							// ID and device type ID.
							instrument.ExpandedDeviceTypeCode = aDtm.ManufacturerId + aDtm.DeviceTypeId;
							instrument.CommunicationStatus = 6;//comErrorConfigurationError
							//check if device is gateway
							if (aDtm.ParentIndex == -1)
							{
								// A DTM without parent (ParentIndex -1) is the gateway; card 251
								// keeps it out of the grid, and RefreshList stores it in
								// _GatewayDevice.
								instrument.IOCard = _cie_gateway_iocard;
							}
							dtmList.AddDevice(instrument);//add new instrument to list
							
							// Refreshed after each add, since the next DTM reads
							// dtmList._List.InstrumentItems for its Index, its tag match and its
							// parent's IO card.
							dtmList.UpdateDeviceList();//update list
						}
					}
				}
				dtmList.UpdateDeviceList();

				// RefreshList reads _newInstrumentList, so it must be set before the grid is
				// rebuilt, and CreateErrorList reads the rebuilt grid rows.
				_newInstrumentList = new InstrumentItemListExtend(dtmList._List);

				//refresh gridview
				RefreshList();

				//after grid was changed new errorlist has to be created
				CreateErrorList();

				//backup current list
				_oldBackupItemListXml = InstrumentListSerialize(dtmList);
				// The XML is stored in _oldBackupItemListXml before it is written, so
				// OnInstrumentListChanged skips the identical value.
				WriteValue(enumTLO.var_instrument_item_list.ToString(), _oldBackupItemListXml);
			}
		}

		/// <summary>
		/// Finds the DTM with the given Index, takes its Tag (or its ProjectTag if Tag is empty),
		/// and returns the IO card of the first instrument with that long tag. It returns
		/// _InvalidIoCard (-1) if either lookup fails.
		/// </summary>
		private int GetDtmIoCard(int dtmIndex, DtmItemType[] dtms, InstrumentItemType[] instruments)
		{
			int iIoCard = _InvalidIoCard;

			string sDtmName = null;
			//find dtm name
			foreach(DtmItemType nDtm in dtms)
			{
				if(nDtm.Index == dtmIndex)
				{
					sDtmName = nDtm.Tag;
					if(sDtmName == null || sDtmName == string.Empty)
					{
						sDtmName = nDtm.ProjectTag;
					}
					break;
				}
			}
			if(sDtmName != null)
			{
				//search in instrument list
				foreach(InstrumentItemType nInstrument in instruments)
				{
					if(nInstrument.LongTag == sDtmName)
					{
						iIoCard = nInstrument.IOCard;
						break;
					}
				}
			}
			return iIoCard;
		}

		/// <summary>
		/// Collects the given card plus every card used in the list, then returns the lowest card
		/// from _ciIoCardMin up to _ciIoCardMax - 1 (1..249) that is in neither. Seeding with the
		/// given card excludes a card just handed out but not yet added to the list. If every card
		/// in that range is taken, nextIoCard keeps its input value.
		/// </summary>
		private void GetNextFreeIoCard(ref int nextIoCard, InstrumentItemListExtend instrumentList)
		{
			Hashtable ht = new Hashtable();
			ht.Add(nextIoCard, null);
			foreach (InstrumentItemType nInstrumentItemType in instrumentList._List.InstrumentItems)
			{
				if(!ht.ContainsKey(nInstrumentItemType.IOCard))
				{
					ht.Add(nInstrumentItemType.IOCard, null);
				}
			}
			for(int i=_ciIoCardMin; i<_ciIoCardMax; i++)
			{
				if(!ht.ContainsKey(i))
				{
					nextIoCard = i;
					break;
				}
			}
		}

		/// <summary>
		/// Handles only a non-null string value that differs from the old one. Button texts and
		/// grid captions change at once; message strings and error templates are stored for later
		/// use. The templates are formatted by AddErrorEntry with {0} for the long tag and {1} for
		/// the row number.
		/// </summary>
		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue!= null && e.NewValue is System.String)
			{
				if (e.DDIdentifier == enumTLO.button_shadowlist_export.ToString())
				{
					btExport.Text  = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.button_shadowlist_import.ToString())
				{
					btImport.Text = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.button_shadowlist_upload.ToString())
				{
					btUpload.Text = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.button_shadowlist_generate.ToString())
				{
					btgenerate.Text = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.button_shadowlist_download.ToString())
				{
					btDownload.Text = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.msg_deleteentry.ToString())
				{
					m_MsgDeleteEntry = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.var_device_name.ToString())
				{
					m_MsgTitle = (System.String)e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_index.ToString())
				{
					// Captions go into headline row 0, addressed by column name, so they follow
					// columns the user has dragged.
					_DeviceListFlexGrid[0, CCOL_Index] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_iocard.ToString())
				{
					_DeviceListFlexGrid[0, CCOL_IOCARD] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_channel.ToString())
				{
					_DeviceListFlexGrid[0, CCOL_CHANNEL] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_longtag.ToString())
				{
					_DeviceListFlexGrid[0, CCOL_LONGTAG] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_deviceid.ToString())
				{
					_DeviceListFlexGrid[0, CCOL_DEVICEID] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_devicetypeid.ToString())
				{
					_DeviceListFlexGrid[0, CCOL_DEVICETYPEID] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_delete.ToString())
				{
					_DeviceListFlexGrid[0, CCOL_DELETE] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_headline_description.ToString())
				{
					_ErrorMessageFlexGrid[0, CCOL_DESCRIPTION] = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_file_read_error.ToString())
				{
					_sLabelFileReadError = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_message_export_failed.ToString())
				{
					_sLabelExportFailed = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_message_write_failed.ToString())
				{
					_sLabelWriteFailed = (string) e.NewValue;
					return;
				}

				//error messages
				if (e.DDIdentifier == enumTLO.label_shadowlist_warning_duplicate_longtag.ToString())
				{
					_sLabel_shadowlist_warning_duplicate_longtag = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_warning_extendend_device_type_code_wrong.ToString())
				{
					_sLabel_shadowlist_warning_extendend_device_type_code_wrong = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_warning_duplicate_io_channel.ToString())
				{
					_sLabel_shadowlist_warning_duplicate_io_channel = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_warning_duplicate_unique_id.ToString())
				{
					_sLabel_shadowlist_warning_duplicate_unique_id = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_error_empty_field.ToString())
				{
					_sLabel_shadowlist_error_empty_field = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_error_empty_longtag_unique_id.ToString())
				{
					_sLabel_shadowlist_error_empty_longtag_unique_id = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_error_duplicate_longtag.ToString())
				{
					_sLabel_shadowlist_error_duplicate_longtag = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_error_no_parent.ToString())
				{
					_sLabel_shadowlist_error_no_parent = (string) e.NewValue;
					return;
				}
				if (e.DDIdentifier == enumTLO.label_shadowlist_error_iocard_zero.ToString())
				{
					_sLabel_shadowlist_error_iocard_zero = (string) e.NewValue;
					return;
				}
			}
		}

		/// <summary>
		/// Download also needs Rows.Count &gt; 2, meaning at least one device row between the
		/// headline and the trailing empty input row.
		/// </summary>
		private void UpdateButtons()
		{
			// Export needs a table without errors; warnings do not clear _bTableCorrect, so they
			// never block it.
			btExport.Enabled	 = UserLevelWrite && !_bDtmLocked && _bTableCorrect;
			btImport.Enabled	 = UserLevelWrite && !_bDtmLocked;
			// _bDeviceConnected is only set in read mode, so upload and download stay disabled in
			// other modes.
			btUpload.Enabled	 = UserLevelWrite && !_bDtmLocked && _bDeviceConnected;
			//check if one device is on the list because itsnt allowed to delete the gateway
			//check also if there is at least one entry in the list beside the gateway. If the list is empty, one can't change anything. This prevents an empty list
			btDownload.Enabled	 = UserLevelWrite && !_bDtmLocked && _bDeviceConnected && _bTableCorrect && _bValueChanged && _DeviceListFlexGrid.Rows.Count > 2;
		}

		#region error list functions
		/// <summary>
		/// Rebuilds every message from scratch. _bTableCorrect becomes false only when an error
		/// (red), not a warning (yellow), is added. Device rows 1 to Count-2 are scanned; each must
		/// carry an InstrumentItemType in UserData, since a null there throws on the first property
		/// read. The parent check needs every channel-0 card first, so it runs in a second pass
		/// after the full scan; a parent may appear below its child.
		/// </summary>
		private void CreateErrorList()
		{
			//check for longtag duplicates
			Hashtable htLongTagMacAdress = new Hashtable();
			// Each table maps a key (long tag, unique key or IO card) to the list of rows that
			// have it, so the first occurrence can be flagged once a duplicate appears.
			Hashtable htLongtag = new Hashtable();
			Hashtable htMacAdress = new Hashtable();
			Hashtable htIO_Channel = new Hashtable();

			//remove all entries
			_ErrorMessageFlexGrid.Rows.RemoveRange(1,_ErrorMessageFlexGrid.Rows.Count-1);

			//default is every device is ok
			_bTableCorrect = true;

			//first search for unixue device id and longtag
			for (int nRow=1; nRow < _DeviceListFlexGrid.Rows.Count-1; nRow++)
			{
				// The unique key joins the type code as 4 hex digits and the device ID as 6 hex
				// digits. For example, 0x1234 and 0x00ABCD give "123400ABCD"; all zeros gives
				// "0000000000".
				InstrumentItemType device = _DeviceListFlexGrid.Rows[nRow].UserData as InstrumentItemType;

				string sLongTag = string.Empty;
				if(device.LongTag != null)
					sLongTag = device.LongTag.Trim();

				//check if keys are similar then create corresponding message
				string Key = device.ExpandedDeviceTypeCode.ToString("X4") + device.DeviceId.ToString("X6");

				//error 3.7
				if(device.IOCard == 0)
				{
					// IO card 0 is an error, and such a row skips the IO-card duplicate check
					// below.
					AddErrorEntry(_sLabel_shadowlist_error_iocard_zero, nRow , true);
				}
				//error device may not have a a double io channel pair
				else if(device.Channel == _cie_channelDevice)
				{

					// Only channel-0 rows own an IO card. A second channel-0 row on the same card
					// warns once for the first row (list count 1) and then for each later row, so
					// three rows on card 5 give three warnings.
					if (htIO_Channel.Contains(device.IOCard))
					{
						System.Collections.ArrayList rows = htIO_Channel[device.IOCard] as System.Collections.ArrayList;
						
						if (rows.Count == 1) 
						{
							//create error entry for first element
							AddErrorEntry(_sLabel_shadowlist_warning_duplicate_io_channel, (int)rows[0], false);
						}
						rows.Add(nRow);
						AddErrorEntry(_sLabel_shadowlist_warning_duplicate_io_channel, nRow, false);
					}
					else 
					{
						System.Collections.ArrayList rows = new System.Collections.ArrayList();
						rows.Add(nRow);
						htIO_Channel.Add(device.IOCard, rows); 
					}
				}

				//warning 3.3.3
				if(device.ExpandedDeviceTypeCode < 0)
				{
					//warning no error
					AddErrorEntry(_sLabel_shadowlist_warning_extendend_device_type_code_wrong, nRow , false);
				}

				// 3.4.1
				//check if longtag is empty
				if (sLongTag != string.Empty)
				{
					//long tag is not error missing mac address is means for error
					if (htLongtag.Contains(sLongTag))
					{
						// Non-empty long tags must be unique; each duplicate, including the first
						// occurrence, is an error that blocks export and download.
						System.Collections.ArrayList rows = htLongtag[sLongTag] as System.Collections.ArrayList;
						if (rows.Count == 1) 
						{
							//create error entry for first element
							AddErrorEntry(_sLabel_shadowlist_error_duplicate_longtag, (int)rows[0], true);
						}
						rows.Add(nRow);

						AddErrorEntry(_sLabel_shadowlist_error_duplicate_longtag, nRow, true);
					}
					else 
					{
						System.Collections.ArrayList rows = new System.Collections.ArrayList();
						rows.Add(nRow);
						htLongtag.Add(sLongTag, rows); 
					}
				}//end longtag not empty

				//3.4.2
				//check if macaddress is missing then longtag is missing too
				if(Key == "0000000000")
				{
					//mac address missing then longtag must also empty --> otherwise error
					if(sLongTag == string.Empty)
					{
						//autobuilt error
						AddErrorEntry(_sLabel_shadowlist_error_empty_longtag_unique_id, nRow, true);
					}
				}
				else
				{
					//error 3.4.3
					//search for duplicate unique id (macadress)
					if (htMacAdress.Contains(Key))
					{
						// Reached only with a non-zero key; an all-zero key with an empty long tag
						// is an error instead. Equal keys are warnings, with the first row flagged
						// once as above.
						System.Collections.ArrayList rows = htMacAdress[Key] as System.Collections.ArrayList;
						//minimum = 2
						if (rows.Count == 1) 
						{
							//create warning entry for first element
							AddErrorEntry(_sLabel_shadowlist_warning_duplicate_unique_id, (int)rows[0], false);
						}
						rows.Add(nRow);
						AddErrorEntry(_sLabel_shadowlist_warning_duplicate_unique_id, nRow, false);
					}
					else 
					{
						System.Collections.ArrayList rows = new System.Collections.ArrayList();
						rows.Add(nRow);
						htMacAdress.Add(Key, rows); 
					}

					//warning 3.4.1
					//automatic built error
					//search for double-check long tags
					if (htLongTagMacAdress.Contains(sLongTag))
					{
						// Among rows with a non-zero key, a repeated long tag also gives a
						// warning, on top of the error above. An empty long tag is keyed here too,
						// so two keyed rows with empty tags warn as duplicates.
						System.Collections.ArrayList rows = htLongTagMacAdress[sLongTag] as System.Collections.ArrayList;
						if (rows.Count == 1) 
						{
							//create error entry for first element
							AddErrorEntry(_sLabel_shadowlist_warning_duplicate_longtag, (int)rows[0], false);
						}
						rows.Add(nRow); 
						AddErrorEntry(_sLabel_shadowlist_warning_duplicate_longtag, nRow, false);
					}
					else 
					{
						System.Collections.ArrayList rows = new System.Collections.ArrayList();
						rows.Add(nRow);
						htLongTagMacAdress.Add(sLongTag, rows); 
					}
				}
			}

			//3.7
			for (int nRow=1; nRow < _DeviceListFlexGrid.Rows.Count-1; nRow++)
			{
				// Channel-1 rows need a channel-0 row on the same non-zero IO card; card 0 was
				// already reported in the first pass.
				InstrumentItemType device = _DeviceListFlexGrid.Rows[nRow].UserData as InstrumentItemType;
				//error device may not have a a double io channel pair
				if(device.Channel == _cie_channelMultiple)
				{
					//check if device has the right parent
					if(device.IOCard != 0 && !htIO_Channel.Contains(device.IOCard))
					{
						//create error entry for first element
						AddErrorEntry(_sLabel_shadowlist_error_no_parent, nRow, true);
					}
				}
			}
			// Buttons read the _bTableCorrect value just computed.
			UpdateButtons();
		}

		/// <summary>
		/// Adds one message row, formatting the template with {0} = the row's long tag (empty if
		/// missing) and {1} = the grid row number. The message row becomes red for errors and
		/// yellow for warnings, and so does the device row unless it is already red, so a later
		/// warning never hides an error colour. Until OnLabelChanged supplies a template, it is
		/// empty and the message text is blank.
		/// </summary>
		private void AddErrorEntry(string description, int instrRow, bool error)
		{
			//search for device with same index
			InstrumentItemType device = _DeviceListFlexGrid.Rows[instrRow].UserData as InstrumentItemType;
			string sLongtag = string.Empty;

			if(device!=null && device.LongTag != null)
				sLongtag = device.LongTag;

			_ErrorMessageFlexGrid.Rows.Add();
			// The row just added is the last one; row 0 is the headline.
			int index = _ErrorMessageFlexGrid.Rows.Count - 1;		//we know that error has to be '0'
			int iIndex = _ErrorMessageFlexGrid.Cols[CCOL_DESCRIPTION].Index;
			_ErrorMessageFlexGrid[index, iIndex] = string.Format(description,  sLongtag, instrRow);

			System.Drawing.Color backcolor = (error == true ? System.Drawing.Color.Red : System.Drawing.Color.Yellow);

			_ErrorMessageFlexGrid.Rows[index].StyleNew.BackColor = backcolor;
			if (_DeviceListFlexGrid.Rows[instrRow].StyleNew.BackColor != System.Drawing.Color.Red)
				_DeviceListFlexGrid.Rows[instrRow].StyleNew.BackColor = backcolor;

			if (error == true)
				_bTableCorrect = false;
		}
		#endregion

		#region fill list functions

		/// <summary>
		/// Null or empty XML gives an empty DtmItemList instead of an exception; other text is
		/// deserialized without external resolution.
		/// </summary>
		private DtmItemList DtmListDeserialize(string xmldata)
		{
			DtmItemList list = new DtmItemList();
			
			if(xmldata != null && xmldata != "")
			{
				XmlSerializer xs= new XmlSerializer(typeof(DtmItemList));
				StringReader sw = new StringReader(xmldata);
				XmlTextReader tr = new XmlTextReader(sw);
				tr.XmlResolver = null;
				list = (DtmItemList)xs.Deserialize(tr);
			}
			return list;
		}

		/// <summary>
		/// Null or empty XML gives an empty InstrumentItemList; other text is deserialized without
		/// external resolution.
		/// </summary>
		private InstrumentItemList InstrumentListDeserialize(string xmldata)
		{
			InstrumentItemList list = new InstrumentItemList();
			
			if(xmldata != null && xmldata != "")
			{
				XmlSerializer xs= new XmlSerializer(typeof(InstrumentItemList));
				StringReader sw = new StringReader(xmldata);
				XmlTextReader tr = new XmlTextReader(sw);
				tr.XmlResolver = null;
				list = (InstrumentItemList)xs.Deserialize(tr);
			}
			return list;
		}

		/// <summary>
		/// Copies the items into a new list, turning InstrumentItemTypeMatch objects back into base
		/// objects, and serializes that list's InstrumentItemList to an XML string. After a grid
		/// edit, rows hold Match copies from GetListfromGui, which is why both cases occur.
		/// </summary>
		private string InstrumentListSerialize(InstrumentItemListExtend List)
		{
			InstrumentItemListExtend newList = new InstrumentItemListExtend();
			//remove index (cos new variable)
			foreach(InstrumentItemType instrument in List._List.InstrumentItems)
			{
				InstrumentItemTypeMatch matchInstrument = instrument as InstrumentItemTypeMatch;
				if (matchInstrument != null)
				{
					newList.AddDevice(matchInstrument.GetBase());
				}
				else
				{
					newList.AddDevice(instrument);
				}
			}
			newList.UpdateDeviceList();//update list

			XmlSerializer xs= new XmlSerializer(typeof(InstrumentItemList));
			StringWriter strWriter = new StringWriter();
			XmlWriter xtr = new XmlTextWriter(strWriter);
			xs.Serialize(xtr, newList._List);

			return strWriter.ToString();
		}

		/// <summary>
		/// Replaces the list with the gateway plus the CSV rows. Out-of-range values are replaced:
		/// type code outside 0..0xFFFF and device ID outside 0..0xFFFFFF become 0, IO card outside
		/// 1..250 becomes 1, channel outside 0..1 becomes 0, and a missing or over-long tag becomes
		/// empty. RefreshList must run before CopyBackupList, which reads the rebuilt grid and
		/// writes it to the instrument list variable.
		/// </summary>
		private void FillShadowList(StreamReader sr)
		{
			_newInstrumentList = new InstrumentItemListExtend();
			CsvImport import = new CsvImport(new string []{"ExpandedDeviceTypeCode","DeviceId","IO-Card", "Channel", "LongTag" },
				new string []{"x4","x6",'i'.ToString(), 'i'.ToString(), 's'+_cie_longTagLength.ToString()},
				new object[] {0, 0,_cie_iIoCardMin,_cie_channelDevice, string.Empty},
				new bool[]{false, false, false, false, true});

			// A failed start throws FileLoadException, which btImport_Click catches and reports.
			if (import.Start(sr)==false)
				throw new System.IO.FileLoadException();

			// The gateway entry uses the last long tag from OnGatewayLongTagChanged and becomes
			// the remembered gateway used by CopyBackupList.
			InstrumentItemType instrument = CreateGatewayDevice();
			_newInstrumentList.AddDevice(instrument);//add gateway
			_GatewayDevice = instrument;

			while (import.Finished == false)
			{
				object[] output = null;

				// Rows for which Next returns false are skipped.
				if (import.Next(out output) == true)
				{
					instrument = new InstrumentItemType();
					int index = 0;
					instrument.ExpandedDeviceTypeCode = (int) output[index++];
					//bug 846 limit ExpandedDeviceTypeCode
					if(instrument.ExpandedDeviceTypeCode <0 || instrument.ExpandedDeviceTypeCode > _ciModBusUndefined)
						instrument.ExpandedDeviceTypeCode = 0;
					instrument.DeviceId = (int) output[index++];
					//bug 846 limit Deviceid
					if(instrument.DeviceId <0 || instrument.DeviceId > 0xFFFFFF)
						instrument.DeviceId = 0;
					instrument.IOCard = (int) output[index++];
					//bug 846 limit IO-Card
					if(instrument.IOCard < _cie_iIoCardMin || instrument.IOCard > _cie_iIoCardMax)
						instrument.IOCard = _cie_iIoCardMin;
					instrument.Channel = (int) output[index++];
					//bug 846 limit Channel
					if(instrument.Channel < _cie_channelDevice || instrument.Channel > _cie_channelMultiple)
						instrument.Channel	= _cie_channelDevice;
					instrument.LongTag = (string) output[index];
					//bug 846 limit long tag to 32 characters
					if(instrument.LongTag == null || instrument.LongTag.Length > _cie_longTagLength)
						instrument.LongTag = string.Empty;

					// Imported instruments carry no coordinates, so NaN is used, as for the
					// gateway entry.
					instrument.Xcoordinate = float.NaN;
					instrument.Ycoordinate = float.NaN;
					instrument.Zcoordinate = float.NaN;
					//bug 846 gateway can't be read
					if(instrument.IOCard != _cie_gateway_iocard)
						_newInstrumentList.AddDevice(instrument);
				}
			}
			_newInstrumentList.UpdateDeviceList();//update list
			RefreshList();
			CopyBackupList();
		}

		/// <summary>
		/// Rebuilds _newInstrumentList from a copy of a subset of each item's fields (index, tags,
		/// card, channel, Modbus start, IDs, revision, status) and redraws the grid; names and
		/// coordinates are not copied.
		/// </summary>
		private void FillInstrumentList(InstrumentItemList instrumentList)
		{
			_newInstrumentList = new InstrumentItemListExtend();
			for (int i=0; i<instrumentList.InstrumentItems.Length; i++)
			{
				InstrumentItemType instr = new InstrumentItemType();
				instr.Index = instrumentList.InstrumentItems[i].Index;
				instr.ProjectTag = instrumentList.InstrumentItems[i].ProjectTag;
				instr.LongTag = instrumentList.InstrumentItems[i].LongTag;
				instr.IOCard = instrumentList.InstrumentItems[i].IOCard;
				instr.Channel = instrumentList.InstrumentItems[i].Channel;
				instr.StartingModbusRegister = instrumentList.InstrumentItems[i].StartingModbusRegister;
				instr.ManufacturerId = instrumentList.InstrumentItems[i].ManufacturerId;
				instr.DeviceId = instrumentList.InstrumentItems[i].DeviceId;
				instr.ExpandedDeviceTypeCode = instrumentList.InstrumentItems[i].ExpandedDeviceTypeCode;
				instr.UniversalCommandRevisionLevel = instrumentList.InstrumentItems[i].UniversalCommandRevisionLevel;
				instr.CommunicationStatus = instrumentList.InstrumentItems[i].CommunicationStatus;
				
				_newInstrumentList.AddDevice(instr);
			}
			_newInstrumentList.UpdateDeviceList();//update list
			RefreshList();
		}

		/// <summary>
		/// Clears every row except the headline, then adds one row per instrument, in list order,
		/// except the gateway (IO card 251), which is only remembered in _GatewayDevice. It
		/// finishes with the empty input row. Row UserData holds the list's own instrument objects,
		/// so AfterEdit changes those objects in place. A list without items leaves only the
		/// headline and the empty row.
		/// </summary>
		private void RefreshList()
		{
			int i = 0;
			InstrumentItemType instrumentItemType = null;

			//remove the hole list
			_DeviceListFlexGrid.SuspendLayout();
			_DeviceListFlexGrid.Rows.RemoveRange(1,_DeviceListFlexGrid.Rows.Count-1);
			//==============================================================
			if(_newInstrumentList._List.InstrumentItems != null)
			{
				i =0;
				for (; i < _newInstrumentList._List.InstrumentItems.Length; i++)
				{
					instrumentItemType = _newInstrumentList._List.InstrumentItems[i];
					
					if (instrumentItemType.IOCard != _cie_gateway_iocard)
					{
						AddTreeEntry(instrumentItemType);
					}
					else
					{
						_GatewayDevice = instrumentItemType;
					}
				}
			}
			AddEmptyRow();

			// resume layout
			_DeviceListFlexGrid.ResumeLayout();
		}

		/// <summary>
		/// The trailing input row has no UserData, which is how gridData_Click and AfterEdit
		/// recognise it.
		/// </summary>
		private void AddEmptyRow()
		{
			_DeviceListFlexGrid.Rows.Add();
			int rowNum = _DeviceListFlexGrid.Rows.Count - 1;

			int iIndex = _DeviceListFlexGrid.Cols[CCOL_DELETE].Index;
			CellBorder singleBorder = _DeviceListFlexGrid.GetCellRange(rowNum,iIndex).StyleNew.Border;
			singleBorder.Direction = BorderDirEnum.Horizontal;
		}

		/// <summary>
		/// Gateway entry on IO card 251, with channel also 251, zero IDs, the current gateway long
		/// tag and NaN coordinates.
		/// </summary>
		private InstrumentItemType CreateGatewayDevice()
		{
			InstrumentItemType device = new InstrumentItemType();
			device.ExpandedDeviceTypeCode = 0;
			device.DeviceId = 0;
			device.IOCard = _cie_gateway_iocard;
			device.Channel = _cie_gateway_iocard;
			device.LongTag = _sGatewayLongTag;
			device.Xcoordinate = float.NaN;
			device.Ycoordinate = float.NaN;
			device.Zcoordinate = float.NaN;
			return device;
		}

		/// <summary>
		/// Writes the grid's content to the instrument list variable: the remembered gateway (or a
		/// new one) first, then the UserData of each device row. _oldBackupItemListXml is not
		/// updated here.
		/// </summary>
		private void CopyBackupList()
		{
			_newInstrumentList = new InstrumentItemListExtend();
			//try to find gateway
			InstrumentItemType device = _GatewayDevice;
			if(device == null)
				device = CreateGatewayDevice();

			// always add gateway
			_newInstrumentList.AddDevice(device);

			for (int i=1; i<_DeviceListFlexGrid.Rows.Count-1; i++)
			{
				device = _DeviceListFlexGrid.Rows[i].UserData as InstrumentItemType;
				_newInstrumentList.AddDevice(device);
			}
			_newInstrumentList.UpdateDeviceList();//update list

			//write instrumentlist to shared memory from gui
			string xmlList = InstrumentListSerialize(_newInstrumentList);
			WriteValue(enumTLO.var_instrument_item_list.ToString(), xmlList);
		}

		/// <summary>
		/// The shown index is the row number, the device ID is 6 hex digits and the type code 4 hex
		/// digits. For example, DeviceId 43981 shows as "00ABCD" and type code 26 as "001A". The
		/// delete icon is loaded from the UI configuration folder for every row.
		/// </summary>
		private void AddTreeEntry(InstrumentItemType cdesc)
		{
			_DeviceListFlexGrid.Rows.Add(); // add new row

			int rowNum = _DeviceListFlexGrid.Rows.Count - 1;

			//add delete icon to the end
			int iIndex = _DeviceListFlexGrid.Cols[CCOL_DELETE].Index;
			CellBorder singleBorder = _DeviceListFlexGrid.GetCellRange(rowNum,iIndex).StyleNew.Border;
			singleBorder.Direction = BorderDirEnum.Horizontal;

			_DeviceListFlexGrid[rowNum, CCOL_Index] = rowNum;
			_DeviceListFlexGrid[rowNum, CCOL_LONGTAG] = cdesc.LongTag;
			_DeviceListFlexGrid[rowNum, CCOL_DEVICEID] = cdesc.DeviceId.ToString("X6");
			_DeviceListFlexGrid[rowNum, CCOL_CHANNEL] = cdesc.Channel;
			_DeviceListFlexGrid[rowNum, CCOL_IOCARD] = cdesc.IOCard;
			_DeviceListFlexGrid[rowNum, CCOL_DEVICETYPEID] = cdesc.ExpandedDeviceTypeCode.ToString("X4");

			Bitmap imageDelete = new Bitmap(System.IO.Path.Combine(CConfiguration.UIConfigurationPath,_cDeleteFilename) );
			_DeviceListFlexGrid.SetCellImage(rowNum, _DeviceListFlexGrid.Cols[CCOL_DELETE].Index, imageDelete);

			//same link to the backup List
			_DeviceListFlexGrid.Rows[rowNum].UserData = cdesc;
		}
		#endregion

		internal enumTLO HeadlineVariable
		{
			get
			{
				return m_HeadlineVariable;
			}
			set
			{
				this.m_HeadlineVariable = value;
			}
		}
		/// <summary>
		/// Places visible buttons left to right from x = 0 with 8 px gaps; three visible 132 px
		/// buttons land at 0, 140 and 280. Hidden buttons keep their position and take no space.
		/// </summary>
		internal static void ArrangeButtons(Button[] buttons)
		{
			if (buttons != null)
			{
				int buttonsMinSpace = _ciButtonsSpace;
				int x = 0;
				foreach (Button button in buttons)
				{
					if (button.Visible == true)
					{
						button.Left = x;
						x += button.Width + buttonsMinSpace;
					}
				}
			}
		}

		#region buttons events
		/// <summary>
		/// Reading from the device discards unsent changes, so download stays disabled until the
		/// next edit, import or delete.
		/// </summary>
		private void btUpload_Click(object sender, System.EventArgs e)
		{
			//read
			ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_instrument_list), null, null);
			
			_bValueChanged = false;
			UpdateButtons();
		}

		/// <summary>
		/// Returns new InstrumentItemTypeMatch copies of the device rows (1 to Count-2), with the
		/// gateway left out, so callers can change them without touching the grid's UserData
		/// objects.
		/// </summary>
		private InstrumentItemListExtend GetListfromGui()
		{
			InstrumentItemListExtend instrumentList = new InstrumentItemListExtend();
			for (int i=1; i<_DeviceListFlexGrid.Rows.Count-1; i++)
			{
				instrumentList.AddDevice(new InstrumentItemTypeMatch(_DeviceListFlexGrid.Rows[i].UserData as InstrumentItemType));
			}
			instrumentList.UpdateDeviceList();
			return instrumentList;
		}

		/// <summary>
		/// Writes device rows to CSV with the same five columns and formats that FillShadowList
		/// reads, so an exported file can be imported again. Gateway rows are left out, and write
		/// failures are shown with the export-failed label.
		/// </summary>
		private void btExport_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.Filter = "Device List (*.csv)|*.csv";
			saveFileDialog.FilterIndex = 1 ;
			saveFileDialog.DefaultExt = "csv";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.ValidateNames = true;
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.FileName = CsvHelper.GetCsvExportFilename("Instrumentlist");

			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				CsvExport export = new CsvExport(new string []{"ExpandedDeviceTypeCode","DeviceId","IO-Card", "Channel", "LongTag" },
					new string []{"x4", "x6", 'i'.ToString(), 'i'.ToString(), 's'+_cie_longTagLength.ToString()}); 
				
				InstrumentItemListExtend instrumentList = GetListfromGui();
				foreach (InstrumentItemType instrument in instrumentList._List.InstrumentItems)
				{
					//export all except gateway
					if (instrument.IOCard != _cie_gateway_iocard)
					{
						export.Append(
							instrument.ExpandedDeviceTypeCode,
							instrument.DeviceId,
							instrument.IOCard,
							instrument.Channel,
							instrument.LongTag);
					}
				}
				
				try
				{
				using (FileStream fs = new FileStream(saveFileDialog.FileName, System.IO.FileMode.Create))
				{
					using (StreamWriter sw = new StreamWriter(fs))
					{
						sw.Write(export.CsvData) ;
						sw.Close();
						fs.Close();
					}
				}
				}
				catch(System.Exception ecp)
				{
					CCommonUsed.ShowSdkErrorMessageBox(ViewContainer.SDKManager, ViewContainer.SdkModuleID, _sLabelExportFailed + " " + ecp.Message);
				}
			}
		}

		/// <summary>
		/// The file is read as UTF-8. Only a successful import marks the list as changed; any
		/// exception from reading or FillShadowList is shown with the file-read-error label.
		/// </summary>
		private void btImport_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			openFileDialog.Filter = "Device List (*.csv)|*.csv";
			openFileDialog.FilterIndex = 1 ;
			openFileDialog.DefaultExt = "csv";
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.RestoreDirectory = true;

			if(openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					StreamReader sr = new StreamReader(openFileDialog.FileName, System.Text.Encoding.UTF8);
					FillShadowList(sr);
					sr.Close();
					_bValueChanged = true;
					UpdateButtons();
				}
				catch(System.Exception ecp)
				{
					CCommonUsed.ShowSdkErrorMessageBox(ViewContainer.SDKManager, ViewContainer.SdkModuleID, _sLabelFileReadError + " " + ecp.Message);
				}
			}
		}
		
		/// <summary>
		/// The grid is written to the instrument list variable first, so the write-shadow-list
		/// method that runs next works on the current grid content.
		/// </summary>
		private void btDownload_Click(object sender, System.EventArgs e)
		{
			CopyBackupList();//write current list to shared memeory
			ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_shadow_list), null, null);
			_bValueChanged = false;
			UpdateButtons();
		}

		/// <summary>
		/// Arms the merge in OnDtmListChanged and writes a counter that grows with each click (the
		/// first click writes 2), so every click writes a new value.
		/// </summary>
		private void btgenerate_Click(object sender, System.EventArgs e)
		{
			_isDtmUpdateActiv = true;
			WriteValue(enumTLO.var_trigger_dtm_item_list_read.ToString(), ++_iDtmListReadCounter);
		}

		#endregion

		#region grid events
		/// <summary>
		/// Keeps the value before editing so AfterEdit can restore it when ChangeEdit found the new
		/// text invalid.
		/// </summary>
		private void _DeviceListFlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// do not change headline
			if (e.Row > _cie_rowIndexHeadline)
			{
				// editable colums
				if (   e.Col == _DeviceListFlexGrid.Cols[CCOL_LONGTAG].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_IOCARD].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_CHANNEL].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICEID].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICETYPEID].Index)

				{
					_oLastEditValue = _DeviceListFlexGrid[e.Row, e.Col];
				}
			}
		}

		/// <summary>
		/// Checks the editor text on each change. The long tag may have at most 32 characters, each
		/// with a code of 255 or less. IO card must be 1..250 and channel 0..1, both decimal.
		/// Device ID must be exactly 6 hex digits (e.g. "00ABCD") and type code exactly 4 hex
		/// digits. An invalid value turns the editor red and sets _bEditValueValid for AfterEdit.
		/// </summary>
		private void _DeviceListFlexGrid_ChangeEdit(object sender, System.EventArgs e)
		{
			if (_DeviceListFlexGrid.Row > 0)
			{
				// editable colums
				if (   _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_LONGTAG].Index
					|| _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_IOCARD].Index
					|| _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_CHANNEL].Index
					|| _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICEID].Index
					|| _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICETYPEID].Index)
				{
					bool bValueOK = true;
					string sNewValue = _DeviceListFlexGrid.Editor.Text;

					if (_DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_LONGTAG].Index)
					{
						// Long Tag specific checks
						bValueOK = (sNewValue != null && sNewValue.Length <= 32);
						if (bValueOK)
						{
							//check if it's a 8-bit(SDK-Standard conform) character (performance bottleneck)
							foreach (char ch in sNewValue)
							{
								UInt32 ui32 = Convert.ToUInt32(ch);
								if (ui32 > Byte.MaxValue)
								{
									bValueOK = false;
									break;
								}
							}
						}
					}
					else
					{
						// integer specific checks
						int iNumberBase = 10;
						if (   _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICEID].Index
							|| _DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICETYPEID].Index)
						{
							iNumberBase = 16;
						}

						int iNumber = 0;
						try
						{
							// Text that does not parse, such as "12x" in base 10, leaves bValueOK
							// false instead of throwing.
							iNumber= Convert.ToInt32(sNewValue, iNumberBase);
						}
						catch
						{
							bValueOK = false;
						}

						if (bValueOK)
						{
							if (_DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_IOCARD].Index)
							{
								bValueOK = (iNumber >= _ciIoCardMin && iNumber <= _ciIoCardMax);
							}
							else if (_DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_CHANNEL].Index)
							{
								//bug 846 limit Channel
								bValueOK = (iNumber >= _cie_channelDevice && iNumber <= _cie_channelMultiple);
							}
							else if (_DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICEID].Index)
							{
								//bug 846 limit Deviceid
								bValueOK = (iNumber >= 0 && iNumber <= 0xFFFFFF && sNewValue.Length == 6);
							}
							// ExpandedDeviceTypeCode						
							else if (_DeviceListFlexGrid.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICETYPEID].Index)
							{
								//bug 846 limit ExpandedDeviceTypeCode
								bValueOK = (iNumber >= 0 && iNumber <= _ciModBusUndefined && sNewValue.Length == 4);
							}
						}
					}
					
					_bEditValueValid = bValueOK;
					
					_DeviceListFlexGrid.Editor.BackColor = bValueOK ? Color.White : Color.Red;
				}
			}
		}

		/// <summary>
		/// Applies a committed edit. Editing the empty last row creates a new instrument, adds a
		/// new empty row and gives the edited row a delete icon. Invalid text is replaced by the
		/// value saved in BeforeEdit. The edited column is parsed from its display text into the
		/// instrument. The grid is then rebuilt from copies (which renumbers rows), written to the
		/// instrument list variable and checked again.
		/// </summary>
		private void _DeviceListFlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			InstrumentItemType item = _DeviceListFlexGrid.Rows[e.Row].UserData as InstrumentItemType;
			
			// when row is new the launch new list of devices again
			if (item == null)
			{
				// New instruments from the input row get NaN coordinates like imported ones.
				item = new InstrumentItemType();
				item.Xcoordinate = float.NaN;
				item.Ycoordinate = float.NaN;
				item.Zcoordinate = float.NaN;
			}

			bool bEmptyRow = true;
			// add empty row if user write in last full row
			if (e.Row == _DeviceListFlexGrid.Rows.Count - 1)
			{
				AddEmptyRow();
				Bitmap imageDelete = new Bitmap(System.IO.Path.Combine(CConfiguration.UIConfigurationPath, _cDeleteFilename));
				_DeviceListFlexGrid.SetCellImage(e.Row, _DeviceListFlexGrid.Cols[CCOL_DELETE].Index, imageDelete);
			}

			if (_DeviceListFlexGrid.Rows[e.Row].UserData != null)
			{
				item = _DeviceListFlexGrid.Rows[e.Row].UserData as InstrumentItemType;
				bEmptyRow = false;
			}

			// do not change headline
			if (e.Row > 0)
			{
				if (   e.Col == _DeviceListFlexGrid.Cols[CCOL_LONGTAG].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_IOCARD].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_CHANNEL].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICEID].Index
					|| e.Col == _DeviceListFlexGrid.Cols[CCOL_DEVICETYPEID].Index)

				{
					// An invalid value is put back to its old text and does not mark the list as
					// changed.
					if (_bEditValueValid == false)
					{
						// reset value
						_DeviceListFlexGrid[e.Row, e.Col] = _oLastEditValue;
					}
					else
					{
						_bValueChanged = true;
						UpdateButtons();
					}
				}
			}

			// update changed value
			if (   e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_LONGTAG)
				&& _DeviceListFlexGrid.GetData(e.Row, CCOL_LONGTAG) != null)
			{
				item.LongTag = _DeviceListFlexGrid.GetData(e.Row, CCOL_LONGTAG).ToString();
			}

			if (    e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_DEVICEID)
				&& _DeviceListFlexGrid.GetData(e.Row,CCOL_DEVICEID) != null)
			{
				item.DeviceId = (int) GetGridDataNumber(e.Row, CCOL_DEVICEID, _cie_iNumBaseHex, typeof(int));
			}
			if (   e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_CHANNEL)
				&& _DeviceListFlexGrid.GetData(e.Row, CCOL_CHANNEL) != null)
			{
				item.Channel = (int) GetGridDataNumber(e.Row, CCOL_CHANNEL, _cie_iNumBaseDecimal, typeof(int));
			}
			if (   e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_IOCARD) 
				&& _DeviceListFlexGrid.GetData(e.Row, CCOL_IOCARD) != null)
			{
				item.IOCard = (int) GetGridDataNumber(e.Row, CCOL_IOCARD, _cie_iNumBaseDecimal, typeof(int));
			}
			if (   e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_MANUFACTURER)
				&& _DeviceListFlexGrid.GetData(e.Row, CCOL_MANUFACTURER) != null)
			{
				item.ManufacturerId = (int) GetGridDataNumber(e.Row, CCOL_MANUFACTURER, _cie_iNumBaseHex, typeof(int));
			}
			if (   e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_UNIQUEID) )
			{
				item.ExpandedUniqueId = GetGridDataNumber(e.Row, CCOL_UNIQUEID, _cie_iNumBaseHex, typeof(long)).ToString();
			}
			if (   e.Col == _DeviceListFlexGrid.Cols.IndexOf(CCOL_DEVICETYPEID) )
			{
				item.ExpandedDeviceTypeCode = (int) GetGridDataNumber(e.Row, CCOL_DEVICETYPEID, _cie_iNumBaseHex, typeof(int));
			}
			// A new instrument is marked with communication status 6 and takes its row number as
			// Index.
			if (bEmptyRow == true)
			{
				item.CommunicationStatus = 6;//comErrorConfigurationError
				item.Index = e.Row;
			}
			//save changes
			_DeviceListFlexGrid.Rows[e.Row].UserData = item;

			//make string of all instruments and update shared memory
			_newInstrumentList = GetListfromGui();

			// RefreshList must come before CopyBackupList and CreateErrorList, which both read the
			// rebuilt rows.
			RefreshList();
			CopyBackupList();
			//after grid was changed new errorlist has to be created
			CreateErrorList();
		}

		/// <summary>
		/// Parses the cell's display text in the given base into a boxed int, long or Int16; text
		/// that does not parse, including empty text, yields 0 of that type. For example, "00ABCD"
		/// in base 16 gives 43981. Any other type yields a boxed byte 0, which the (int) casts of
		/// the callers could not unbox.
		/// </summary>
		private object GetGridDataNumber(int row, string columnId, int nbrBase, System.Type typ)
		{
			object number = (Byte)0;
			string data = GetGridDataString(row, columnId);

			if (typ == typeof(int))
			{
				try
				{
					number = Convert.ToInt32(data, nbrBase);
				}
				catch
				{
					number = 0;
				}
			} 
			else if (typ == typeof(long))
			{
				try
				{
					number = Convert.ToInt64(data, nbrBase);
				}
				catch
				{
					number = (long)0;
				}
			}
			else if (typ == typeof(System.Int16))
			{
				try
				{
					number = Convert.ToInt16(data, nbrBase);
				}
				catch
				{
					number = (Int16)0;
				}
			}
			return number;
		}

		private string GetGridDataString(int row, string columnId)
		{
			// The display text is used, so numbers are parsed as shown, e.g. hex digits for the ID
			// columns; a null value becomes empty.
			string data = _DeviceListFlexGrid.GetDataDisplay(row, columnId);
			
			if (data == null)
			{
				data = string.Empty;
			}
			return data;
		}

		/// <summary>
		/// A click in the delete column of a device row removes that row and marks the list as
		/// changed; the empty input row has no UserData, so it cannot be deleted. A click on an
		/// editable column starts editing. Every click, whether or not a row was removed, ends by
		/// writing the grid's list to the instrument list variable.
		/// </summary>
		private void gridData_Click(object sender, System.EventArgs e)
		{
			InstrumentItemType item = null;

			int iMouseRow = _DeviceListFlexGrid.MouseRow;
			int iMouseCol = _DeviceListFlexGrid.MouseCol;
			
			if (iMouseRow > 0 && iMouseRow < _DeviceListFlexGrid.Rows.Count)
			{
				// check if clicked on deleteIcon
				if (iMouseCol == _DeviceListFlexGrid.Cols[CCOL_DELETE].Index)
				{
					// the save instrument
					item = _DeviceListFlexGrid.Rows[iMouseRow].UserData as InstrumentItemType;
				}
				
				// check if clicked on longtag to edit it
				if ( iMouseCol == _DeviceListFlexGrid.Cols[CCOL_LONGTAG].Index
					|| iMouseCol == _DeviceListFlexGrid.Cols[CCOL_IOCARD].Index
					|| iMouseCol == _DeviceListFlexGrid.Cols[CCOL_CHANNEL].Index
					|| iMouseCol == _DeviceListFlexGrid.Cols[CCOL_DEVICEID].Index
					|| iMouseCol == _DeviceListFlexGrid.Cols[CCOL_DEVICETYPEID].Index)
				{
					_DeviceListFlexGrid.StartEditing();
				}
			}

			if (item != null)
			{
				_bValueChanged = true;
				UpdateButtons();
				_DeviceListFlexGrid.Rows.Remove(iMouseRow);
				m_XmlData = "";
			}

			// handle new element
			CopyBackupList();    // write current list to shared memeory
		}
		#endregion

		// vars
		private const int _cie_channelDevice = 0;
		/// <summary>
		/// Channel 0 is a device owning its IO card; channel 1 is a device under a parent with the
		/// same IO card, as checked in CreateErrorList.
		/// </summary>
		private const int _cie_channelMultiple = 1;

		/// <summary>
		/// One above the largest user card (250), so the gateway can be told apart and kept out of
		/// the grid.
		/// </summary>
		private const int _cie_gateway_iocard = 251;

		//--------------------------------------------------------------
		// view attribute
		//--------------------------------------------------------------

		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.Panel panelLeftSep;
		private System.Windows.Forms.ImageList imgLstState;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Row 0 is the headline, rows 1 to Count-2 hold device rows with their instrument in
		/// UserData, and the last row is the empty input row.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid _DeviceListFlexGrid;
		/// <summary>
		/// Message grid; row 0 is its headline and CreateErrorList rebuilds the rows below it.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid _ErrorMessageFlexGrid;

		private const int _cie_rowIndexHeadline = 0;

		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button btDownload;

		private System.Windows.Forms.Button btExport;
		private System.Windows.Forms.Button btUpload;
		private System.Windows.Forms.Panel panelRightSep;
		private System.Windows.Forms.Button btImport;
		private System.Windows.Forms.Button btgenerate;

		/// <summary>
		/// Last instrument list XML taken in or written by OnDtmListChanged; an equal notification
		/// is ignored.
		/// </summary>
		private string _oldBackupItemListXml;

		//result message
		private string _sLabelFileReadError = "File read error:";
		/// <summary>
		/// Defaults used until OnLabelChanged supplies the configured texts.
		/// </summary>
		private string _sLabelExportFailed = "Export failed";
		private string _sLabelWriteFailed = "Write failed";

		//Error messages
		private string _sLabel_shadowlist_warning_extendend_device_type_code_wrong = string.Empty;
		/// <summary>
		/// Templates for AddErrorEntry ({0} long tag, {1} row); they stay empty until their label
		/// notifications arrive.
		/// </summary>
		private string _sLabel_shadowlist_warning_duplicate_longtag = string.Empty;
		private string _sLabel_shadowlist_warning_duplicate_io_channel = string.Empty;
		private string _sLabel_shadowlist_warning_duplicate_unique_id = string.Empty;
		private string _sLabel_shadowlist_error_empty_field = string.Empty;
		private string _sLabel_shadowlist_error_empty_longtag_unique_id = string.Empty;
		private string _sLabel_shadowlist_error_duplicate_longtag = string.Empty;
		private string _sLabel_shadowlist_error_no_parent = string.Empty;
		private string _sLabel_shadowlist_error_iocard_zero = string.Empty;

		#region local variable
		// Field ranges
		// Column 'IO Card'
		private const int _cie_iIoCardMin				= 1;
		/// <summary>
		/// Inclusive range for user IO cards in import clamping; the gateway uses 251 outside it.
		/// </summary>
		private const int _cie_iIoCardMax				= 250;
		/// <summary>
		/// Result of GetDtmIoCard when no parent instrument is found.
		/// </summary>
		private const int _InvalidIoCard				= -1;

		private const string CCOL_LONGTAG = "LONGTAG";
		private const string CCOL_IOCARD = "IOCARD";
		private const string CCOL_CHANNEL = "CHANNEL";
		private const string CCOL_MODBUS = "MODBUS";
		private const string CCOL_MANUFACTURER = "MANUFACTURER";
		private const string CCOL_DEVICEID = "DEVICEID";
		private const string CCOL_DEVICETYPEID = "DEVICETYPEID";
		private const string CCOL_UNIQUEID = "UNIQUEID";

		private const string CCOL_CMDREVISION = "CMDREVISION";
		private const string CCOL_STATE = "STATE";
		private const string CCOL_DELETE = "DELETE";
		private const string CCOL_DESCRIPTION = "DESCRIPTION";
		private const string CCOL_Index = "Index";
		// Icons
		private const int CIMG_OK = 0;
		private const int CIMG_NOCOMMUNICATION = 1;
		// style names
		private const string _cstr_STATE_OK = "ok";
		private const string _cstr_STATE_NOCOMMUNICATION = "nocommunication";
		private const string _cstrELEMENT_DEVICES = "Devices";
		private const string _cstrELEMENT_DEVICE = "Device";
		private const string _cstr_Style_Headline = "Headline";

		/// <summary>
		/// Upper bound for the expanded device type code in import and editing.
		/// </summary>
		private const int _ciModBusUndefined = 0xFFFF; //65535;

		private const int _ciButtonsSpace = 8;
		internal const string _cDeleteFilename = "DeletePicture.gif";

		// number bases
		private const int _cie_iNumBaseDecimal = 10;
		private const int _cie_iNumBaseHex = 16;

		/// <summary>
		/// Instance copies of the card range: ChangeEdit treats the maximum as inclusive, while
		/// GetNextFreeIoCard searches only below it.
		/// </summary>
		private int	_ciIoCardMin = _cie_iIoCardMin;
		private int	_ciIoCardMax = _cie_iIoCardMax;

		private const string Header = "LongTag,IOCard,Channel,DeviceId,ExpandedDeviceTypeCode";

		#endregion

		/// <summary>
		/// Set by the first accepted instrument list; allows the re-read on reconnect.
		/// </summary>
		private bool _bGotInitialInstrumentList = false;
		private object _oLastEditValue = null;
		/// <summary>
		/// Result of the last ChangeEdit check, read by AfterEdit.
		/// </summary>
		private bool _bEditValueValid = false;

		/// <summary>
		/// True after an edit, import or delete; cleared by upload and download; part of the
		/// download condition.
		/// </summary>
		private bool _bValueChanged = false;

		private DeviceDriver.enumTLO m_HeadlineVariable = DeviceDriver.enumTLO.empty;

		private DtmItemListExtend			_newDtmItemList	= null;
		/// <summary>
		/// List that RefreshList draws from; many handlers replace it before redrawing.
		/// </summary>
		private InstrumentItemListExtend	_newInstrumentList = null;

		/// <summary>
		/// Counter written to trigger a DTM list read; incremented before each write.
		/// </summary>
		private int		_iDtmListReadCounter = 1;
		/// <summary>
		/// Set by generate and cleared when the next DTM list is merged.
		/// </summary>
		private bool	_isDtmUpdateActiv = false;

		private string m_MsgDeleteEntry = "";
		private string m_MsgTitle = "";

		private string m_XmlData = "";

		/// <summary>
		/// False until the first CreateErrorList, so export and download start disabled.
		/// </summary>
		private bool _bTableCorrect = false;

		private bool _bDeviceConnected = false;

		private bool _bDtmLocked = false;

		/// <summary>
		/// Maximum long tag length, used in the CSV format code "s32" and in import clamping.
		/// </summary>
		private const int _cie_longTagLength = 32;

		private string _sGatewayLongTag = string.Empty;
		/// <summary>
		/// Gateway entry put first by CopyBackupList; set by imports and by RefreshList when the
		/// list contains IO card 251.
		/// </summary>
		private InstrumentItemType _GatewayDevice = null;

	}
}
