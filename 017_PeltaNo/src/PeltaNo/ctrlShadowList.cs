/*
 * Shows a list of devices in a grid and lets the user load, edit, import, export and store that
 * list as XML. A list arriving through the observed list variable, or read from a file, goes
 * through FillShadowList, which turns each Device element into a CDeviceDescription and rebuilds
 * the grid rows through RefreshList and AddTreeEntry. Each grid row keeps its description object
 * in UserData. Export and download rebuild XML from those row objects, so the grid, not the parsed
 * list, is what gets written out. m_XmlData holds the last XML applied or produced, and identical
 * incoming values are skipped. Observed labels set the button texts, the message box texts and the
 * header captions.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.IO;

using ZenbeFen.GenericUI.Framework.Controls.Bases;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework;

using SDKTYPELIBLib;
using DeviceDriver;

namespace PeltaNo
{
	public class ctrlShadowList : PeltaNo.ctrlCustomBase
	{
		/// <summary>
		/// Column keys used to index gridData; each must match a Name entry in the ColumnInfo
		/// string set in InitializeComponent, or indexing by name fails.
		/// </summary>
		private const string 	CCOL_LONGTAG      = "LONGTAG";
		private const string 	CCOL_IOCARD      = "IOCARD";
		private const string 	CCOL_CHANNEL      = "CHANNEL";
		private const string 	CCOL_MODBUS      = "MODBUS";
		private const string 	CCOL_MANUFACTURER    = "MANUFACTURER";
		private const string 	CCOL_DEVICEID      = "DEVICEID";
		private const string 	CCOL_DEVICETYPEID    = "DEVICETYPEID";
		private const string 	CCOL_UNIQUEID      = "UNIQUEID";
		private const string 	CCOL_CMDREVISION    = "CMDREVISION";
		private const string 	CCOL_STATE      = "STATE";
		private const string 	CCOL_INDEX      = "INDEX";

		/// <summary>
		/// Positions in imgLstState, so the image list needs at least two images.
		/// </summary>
		private const int		CIMG_OK           = 0;
		private const int		CIMG_NOCOMMUNICATION   = 1;


		/// <summary>
		/// Root element name written by export and download; FillShadowList selects Device elements
		/// at any depth, so it does not require this root.
		/// </summary>
		private const string _cstrELEMENT_DEVICES   = "Devices";
		private const string _cstrELEMENT_DEVICE    = "Device";
		/// <summary>
		/// AddTreeEntry compares a device status only against the ok value; an empty status shows
		/// no icon and any other text shows the no-communication icon.
		/// </summary>
		private const string _cstr_STATE_OK     = "ok";
		private const string _cstr_STATE_NOCOMMUNICATION = "nocommunication";

		/// <summary>
		/// Register value 0xFFFF (65535) marks a device without a Modbus register and is shown as
		/// "-/-" instead of the number.
		/// </summary>
		private const int _ciModBusUndefined		= 0xFFFF;

		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.Panel panelLeftSep;
		private System.Windows.Forms.ImageList imgLstState;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button btDownload;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.Button btExport;
		private System.Windows.Forms.Button btUpload;
		private C1.Win.C1FlexGrid.C1FlexGrid gridData;
		private System.Windows.Forms.Panel panelRightSep;
		private System.Windows.Forms.Button btImport;

		private enumTLO		m_HeadlineVariable	= enumTLO.empty;
		/// <summary>
		/// Rebuilt on every FillShadowList call; the grid rows point at the same objects, but
		/// deleting a row does not remove its entry here.
		/// </summary>
		private ArrayList	m_InstrumentList	= null;

		/// <summary>
		/// Delete confirmation text and message box title, both filled from observed values; they
		/// stay empty until those values arrive.
		/// </summary>
		private string		m_MsgDeleteEntry	= "";
		private string		m_MsgTitle			= "";

		/// <summary>
		/// Compared in OnShadowListChanged to skip refilling the grid with an identical list;
		/// delete clears it, and import and download overwrite it.
		/// </summary>
		private string		m_XmlData			= "";

		public ctrlShadowList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			SetMinSize( this.Width, this.Height );

			// set headline style in grid
			gridData.Rows[0].Style = gridData.Styles["Headline"];
			// Row 0 is the caption row; four times the normal height gives room for the long
			// captions, which the Headline style word-wraps.
			gridData.Rows[0].Height = 4*gridData.Rows[0].HeightDisplay;
			gridData.SetCellStyle( 0, 0, "Headline" );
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlShadowList));
			this.panelLeft = new System.Windows.Forms.Panel();
			this.gridData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btUpload = new System.Windows.Forms.Button();
			this.btImport = new System.Windows.Forms.Button();
			this.btExport = new System.Windows.Forms.Button();
			this.btDownload = new System.Windows.Forms.Button();
			this.btDelete = new System.Windows.Forms.Button();
			this.panelLeftSep = new System.Windows.Forms.Panel();
			this.panelRightSep = new System.Windows.Forms.Panel();
			this.imgLstState = new System.Windows.Forms.ImageList(this.components);
			this.panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeft
			// 
			this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLeft.Controls.Add(this.gridData);
			this.panelLeft.Controls.Add(this.panelButtons);
			this.panelLeft.Controls.Add(this.panelLeftSep);
			this.panelLeft.Controls.Add(this.panelRightSep);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(752, 88);
			this.panelLeft.TabIndex = 3;
			// 
			// gridData
			// 
			this.gridData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.gridData.AllowEditing = false;
			this.gridData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.gridData.ColumnInfo = "11,0,0,0,0,85,Columns:0{Width:103;Name:\"LONGTAG\";Caption:\"Long Tag\";AllowEditing:F" +
				"alse;DataType:System.String;TextAlign:LeftCenter;TextAlignFixed:LeftBottom;}\t1{Widt" +
				"h:43;Name:\"IOCARD\";Caption:\"IO-Card\";DataType:System.String;TextAlign:RightCenter" +
				";TextAlignFixed:LeftBottom;}\t2{Width:49;Name:\"CHANNEL\";Caption:\"Channel\";DataType" +
				":System.String;TextAlign:RightCenter;TextAlignFixed:LeftBottom;}\t3{Width:55;Name:" +
				"\"MODBUS\";Caption:\"Modbus Register\";DataType:System.String;TextAlign:RightCenter;" +
				"TextAlignFixed:LeftBottom;}\t4{Width:100;Name:\"MANUFACTURER\";Caption:\"Manufacturer" +
				" ID\";TextAlign:LeftCenter;TextAlignFixed:LeftBottom;}\t5{Width:53;Name:\"DEVICEID\";" +
				"Caption:\"Device ID\";TextAlign:LeftCenter;TextAlignFixed:LeftBottom;}\t6{Width:57;Na" +
				"me:\"DEVICETYPEID\";Caption:\"Extended Device Type Code\";TextAlign:RightCenter;TextAl" +
				"ignFixed:LeftBottom;}\t7{Width:109;Name:\"UNIQUEID\";Caption:\"Extended Unique Identif" +
				"ier\";TextAlign:RightCenter;TextAlignFixed:LeftBottom;}\t8{Width:60;Name:\"CMDREVISIO" +
				"N\";Caption:\"Universal Command Revision Level\";TextAlign:RightCenter;TextAlignFixed" +
				":LeftBottom;}\t9{Width:40;Name:\"STATE\";Caption:\"Communication Status\";TextAlignFixe" +
				"d:LeftBottom;}\t10{Name:\"INDEX\";Caption:\"Sub Device Index\";TextAlign:RightCenter;Te" +
				"xtAlignFixed:LeftBottom;}\t";
			this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridData.ExtendLastCol = true;
			this.gridData.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.gridData.Location = new System.Drawing.Point(8, 32);
			this.gridData.Name = "gridData";
			this.gridData.Rows.Count = 1;
			this.gridData.Rows.DefaultSize = 17;
			this.gridData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridData.ShowSort = false;
			this.gridData.Size = new System.Drawing.Size(732, 52);
			this.gridData.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlternate{}\tFixed{BackColor:Control;Fo" +
				"reColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColo" +
				"r:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGr" +
				"andTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{B" +
				"ackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{B" +
				"ackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{B" +
				"ackColor:ControlDarkDark;ForeColor:White;}\tHeadline{TextAlign:LeftBottom;WordWrap:True;Border:Flat,1,ControlD" +
				"ark,Both;}\t";
			this.gridData.TabIndex = 2;
			this.gridData.TabStop = false;
			this.gridData.Tree.Column = 1;
			this.gridData.Tree.Indent = 16;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btUpload);
			this.panelButtons.Controls.Add(this.btImport);
			this.panelButtons.Controls.Add(this.btExport);
			this.panelButtons.Controls.Add(this.btDownload);
			this.panelButtons.Controls.Add(this.btDelete);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButtons.Location = new System.Drawing.Point(8, 0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(732, 32);
			this.panelButtons.TabIndex = 4;
			// 
			// btUpload
			// 
			this.btUpload.Location = new System.Drawing.Point(392, 4);
			this.btUpload.Name = "btUpload";
			this.btUpload.Size = new System.Drawing.Size(132, 24);
			this.btUpload.TabIndex = 5;
			this.btUpload.Text = "#Load from device#";
			this.btUpload.Click += new System.EventHandler(this.btUpload_Click);
			// 
			// btImport
			// 
			this.btImport.Location = new System.Drawing.Point(188, 4);
			this.btImport.Name = "btImport";
			this.btImport.Size = new System.Drawing.Size(132, 24);
			this.btImport.TabIndex = 4;
			this.btImport.Text = "#IMPORT FROM FILE#";
			this.btImport.Click += new System.EventHandler(this.btImport_Click);
			// 
			// btExport
			// 
			this.btExport.Location = new System.Drawing.Point(0, 4);
			this.btExport.Name = "btExport";
			this.btExport.Size = new System.Drawing.Size(132, 24);
			this.btExport.TabIndex = 3;
			this.btExport.Text = "#EXPORT TO FILE#";
			this.btExport.Click += new System.EventHandler(this.btExport_Click);
			// 
			// btDownload
			// 
			this.btDownload.Location = new System.Drawing.Point(600, 4);
			this.btDownload.Name = "btDownload";
			this.btDownload.Size = new System.Drawing.Size(132, 24);
			this.btDownload.TabIndex = 2;
			this.btDownload.Text = "#STORE TO DEVICE#";
			this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
			// 
			// btDelete
			// 
			this.btDelete.Location = new System.Drawing.Point(0, 4);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(132, 24);
			this.btDelete.TabIndex = 0;
			this.btDelete.Text = "#DELETE DEVICE#";
			this.btDelete.Visible = false;
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// panelLeftSep
			// 
			this.panelLeftSep.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftSep.Location = new System.Drawing.Point(0, 0);
			this.panelLeftSep.Name = "panelLeftSep";
			this.panelLeftSep.Size = new System.Drawing.Size(8, 84);
			this.panelLeftSep.TabIndex = 3;
			// 
			// panelRightSep
			// 
			this.panelRightSep.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRightSep.Location = new System.Drawing.Point(740, 0);
			this.panelRightSep.Name = "panelRightSep";
			this.panelRightSep.Size = new System.Drawing.Size(8, 84);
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
			this.Size = new System.Drawing.Size(752, 88);
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Resizing
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Guards against resize calls that arrive before the designer has created the buttons;
			// any exception from the layout math is swallowed.
			if( panelButtons != null )
			{
				try 
				{
					int			pos = 0;
					// Spreads the buttons evenly with export fixed at 0: a 732 px panel and 132 px
					// buttons give dist 200, so import, upload and download sit at 200, 400 and
					// 600.
					int			dist = (panelButtons.Width-btExport.Width) / 3;

					pos += dist;
					btImport.Left = pos;

					pos += dist;
					btUpload.Left = pos;

					pos += dist;
					btDownload.Left = pos;
				}
				catch
				{}
			}
		}
		#endregion
		#region Init
		protected override void OnInitialized()
		{
			// Each label identifier is routed to OnLabelChanged, which tells them apart by
			// DDIdentifier, so every identifier added here also needs a branch there.
			AddObserver( enumTLO.button_shadowlist_deletedevice.ToString(), enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.button_shadowlist_export.ToString(),       enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.button_shadowlist_import.ToString(),       enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.button_shadowlist_upload.ToString(),       enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.button_shadowlist_download.ToString(),     enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver( enumTLO.msg_deleteentry.ToString(),                enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			// The device name's help attribute, not its label, becomes the message box title.
			AddObserver( enumTLO.var_device_name.ToString(),                enumSDKStdAttributeObserver.StdAttrHelp,  new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver( enumTLO.label_iocard.ToString(),               	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_channel.ToString(),            		enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_longtag.ToString(),              	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver( enumTLO.label_manufacturer.ToString(),         	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_modbus.ToString(),               	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_deviceid.ToString(),             	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_devicetypeid.ToString(),         	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_uniqueid.ToString(),             	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_subdeviceindex.ToString(),       	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_subdevicecommunicationstate.ToString(), enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver( enumTLO.label_cmdrevision.ToString(),         	enumSDKStdAttributeObserver.StdAttrLabel, new ObserverValueChangedEventHandler(OnLabelChanged));


			// The list itself is watched by value and keyed by the enum description rather than
			// ToString.
			AddObserver( CConsts.GetEnumDescription(enumTLO.var_shadowlist),    
																		enumSDKAccessType.SDKValue,	enumSDKStdAttributeObserver.StdAttrNone, new ObserverValueChangedEventHandler(OnShadowListChanged));
		}

		#endregion
		#region Functions for enable/disable controls
		protected override void OnLockGuiChanged( bool locked )
		{
			this.gridData.Enabled    = !locked;
			this.btDelete.Enabled    = !locked;
			this.btDownload.Enabled  = !locked;
			this.btUpload.Enabled    = !locked;

			// File import and export open file dialogs, so they stay disabled whenever private
			// dialogs are not enabled, whatever the lock state.
			if( !(((ISDKUserInteraction)ViewContainer.SDKManager).PrivateDialogEnabled()) ) 
			{
				this.btExport.Enabled    = false;
				this.btImport.Enabled    = false;
			}
			else
			{
				this.btExport.Enabled    = !locked;
				this.btImport.Enabled    = !locked;
			}
		}

		protected override void OnConnectionStateChanged( enumSDKConnectionState state )
		{}
		#endregion
		#region Process events from DD
		private void OnShadowListChanged(IObserver sender, CObserverValueChangedEventArgs e) 
		{
			string	strList = e.NewValue as string;
			// Ignores null, non-string, empty and unchanged values, so re-sending the same XML
			// does not rebuild the grid or discard deletions.
			if( strList != null && strList != "" && m_XmlData != strList )
			{
				m_XmlData	= strList;
				FillShadowList( strList );
			}
		}

		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Only a real change to a string value is applied; non-string values and repeats are
			// ignored.
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string) 
			{

				if( e.DDIdentifier == enumTLO.button_shadowlist_deletedevice.ToString() )
					btDelete.Text = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.button_shadowlist_export.ToString() )
					btExport.Text = (string) e.NewValue;
				else
				if( e.DDIdentifier == enumTLO.button_shadowlist_import.ToString() )
					btImport.Text = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.button_shadowlist_upload.ToString() )
					btUpload.Text = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.button_shadowlist_download.ToString() )
					btDownload.Text = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.msg_deleteentry.ToString() )
					m_MsgDeleteEntry = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.var_device_name.ToString() )
					m_MsgTitle = (string) e.NewValue;
				else

					if( e.DDIdentifier == enumTLO.label_iocard.ToString() )
					gridData[0, CCOL_IOCARD] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_channel.ToString() )
					gridData[0, CCOL_CHANNEL] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_longtag.ToString() )
					gridData[0, CCOL_LONGTAG] = (string) e.NewValue;
				else

					if( e.DDIdentifier == enumTLO.label_modbus.ToString() )
					gridData[0, CCOL_MODBUS] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_deviceid.ToString() )
					gridData[0, CCOL_DEVICEID] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_devicetypeid.ToString() )
					gridData[0, CCOL_DEVICETYPEID] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_uniqueid.ToString() )
					gridData[0, CCOL_UNIQUEID] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_subdeviceindex.ToString() )
					gridData[0, CCOL_INDEX] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_subdevicecommunicationstate.ToString() )
					gridData[0, CCOL_STATE] = (string) e.NewValue;
				else
					if( e.DDIdentifier == enumTLO.label_cmdrevision.ToString() )
					gridData[0, CCOL_CMDREVISION] = (string) e.NewValue;
			}
		}
		#endregion
		#region Shadow list managament
		private void FillShadowList( string xmldata )
		{
			XmlDataDocument		xDocument	= null;

			m_InstrumentList	= new ArrayList();
			xDocument 			= new XmlDataDocument();
			// With the resolver set to null, the parser does not resolve external resources
			// referenced by the XML; a malformed string makes LoadXml throw.
			xDocument.XmlResolver	= null;
			xDocument.LoadXml( xmldata );

			// Each Device element, at any nesting depth, becomes one CDeviceDescription, in
			// document order.
			XmlNodeList children = xDocument.SelectNodes("//Device");
			foreach (XmlElement child in children)
				m_InstrumentList.Add( new CDeviceDescription( child ) );

			RefreshList();
		}


		private void RefreshList()
		{
			int					i = 0;
			CDeviceDescription	desc = null;

			gridData.SuspendLayout();
			// Removes every data row but keeps row 0, the captions.
			while(gridData.Rows.Count > 1)
				gridData.Rows.Remove(1);

			for(i=0; i<m_InstrumentList.Count; i++ )
			{
				desc = (CDeviceDescription) m_InstrumentList[i];
				AddTreeEntry( desc );
			}
			gridData.ResumeLayout();
		}


		private void AddTreeEntry(CDeviceDescription cdesc)
		{
			int	i = 0;

			// The new row is always the last one, so its index is Count-1.
			gridData.Rows.Add();
			i = gridData.Rows.Count-1;
			gridData[i, CCOL_LONGTAG]     = cdesc.LongTag;
			gridData[i, CCOL_IOCARD]      = cdesc.IOCard.ToString();
			gridData[i, CCOL_CHANNEL]     = cdesc.Channel.ToString();
			gridData[i, CCOL_INDEX]       = cdesc.Id;

			// Shown as six hex digits; for example 0x1A2B becomes "001A2B".
			gridData[i, CCOL_DEVICEID]    = cdesc.DeviceId.ToString("X6");

			if(cdesc.ModbusRegister == _ciModBusUndefined)
				gridData[i, CCOL_MODBUS]      = "-/-";
			else
				gridData[i, CCOL_MODBUS]      = cdesc.ModbusRegister.ToString();

			gridData[i, CCOL_MANUFACTURER]= cdesc.ManufacturerName;
			// UniqueId must be non-null here, since ToUpper is called on it.
			gridData[i, CCOL_UNIQUEID]    = cdesc.UniqueId.ToUpper();
			gridData[i, CCOL_DEVICETYPEID]= cdesc.DeviceName;
			gridData[i, CCOL_CMDREVISION] = cdesc.CmdRevision;

			if( cdesc.Status == _cstr_STATE_OK )
				gridData.SetCellImage( i, gridData.Cols[CCOL_STATE].Index, imgLstState.Images[CIMG_OK] );
			else
				if( cdesc.Status == "" )
				gridData.SetCellImage( i, gridData.Cols[CCOL_STATE].Index, null );
			else
				gridData.SetCellImage( i, gridData.Cols[CCOL_STATE].Index, imgLstState.Images[CIMG_NOCOMMUNICATION] );



			// Delete, export and download all read the description back from here, so every data
			// row needs it set.
			gridData.Rows[i].UserData = cdesc;
		}
		#endregion
		#region Properties
		internal enumTLO HeadlineVariable
		{
			get
			{
				return m_HeadlineVariable;
			}
			set
			{
				m_HeadlineVariable = value;
			}
		}
		#endregion
		#region Userinteraction
		private void btUpload_Click(object sender, System.EventArgs e)
		{
			// Only executes the read method; this handler does not change the grid itself.
			ExecuteObject( CConsts.GetEnumDescription(enumTLO.method_read_shadowlist), null, null );
		}

		private void btDelete_Click(object sender, System.EventArgs e)
		{
			CDeviceDescription	desc = null;
			// Row 0 is the caption row, so only indexes from 1 up select a device.
			int					curindex = gridData.RowSel;

			if( curindex > 0 && curindex < gridData.Rows.Count )
				desc = gridData.Rows[curindex].UserData as CDeviceDescription;

			if( desc != null )
			{
				if( MessageBox.Show( m_MsgDeleteEntry, 
									m_MsgTitle,                                      
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Question) == DialogResult.Yes )
				{
					gridData.Rows.Remove( curindex );
					// Clearing the cache makes the next observed list refill the grid even if it
					// equals the one shown before the delete.
					m_XmlData = "";

					// renumber index
					for( int i=1; i<gridData.Rows.Count; i++ )
					{
						// Indexes are renumbered 1..n to match row positions after the removal,
						// in the grid and in the descriptions that export and download write.
						gridData[i, CCOL_INDEX]   = i;
						((CDeviceDescription) gridData.Rows[i].UserData).Id = i;
					}
				}
			}
		}

		private void btExport_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter	    = "Device List (*.wgwlst)|*.wgwlst";
			saveFileDialog.FilterIndex  = 1;
			saveFileDialog.DefaultExt   = "wgwlst";
			saveFileDialog.OverwritePrompt    = true;
			saveFileDialog.ValidateNames    = true;
			saveFileDialog.RestoreDirectory   = true;
                        
			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				XmlDocument			xDoc;
				XmlElement			xRootElement;
				CDeviceDescription	desc = null;
				XmlTextWriter		writer = null;

				xDoc			= new XmlDocument();
				// Empty encoding and standalone values leave those attributes out of the
				// declaration.
				XmlDeclaration	xdecl	= xDoc.CreateXmlDeclaration("1.0", "", "");
				xDoc.AppendChild(xdecl);
				xRootElement	= xDoc.CreateElement( _cstrELEMENT_DEVICES );
				xDoc.AppendChild( xRootElement );


				// Iterates grid rows rather than m_InstrumentList, so deleted rows are left out
				// and the written order follows the grid.
				for( int i=1; i<gridData.Rows.Count; i++ )
				{
					desc = gridData.Rows[i].UserData as CDeviceDescription;
					if( desc != null )
						desc.AddToXmlDoc( xDoc, xRootElement );
				}

				try 
				{
					// Opening the file can throw as well as saving; both land in the catch, and
					// finally closes whatever writer was opened.
					writer = new XmlTextWriter( saveFileDialog.FileName, Encoding.UTF8);
					writer.Formatting            = Formatting.Indented;
					xDoc.Save(writer);
				}
				catch(Exception exc)
				{
					MessageBox.Show( "File write error: " + exc.Message,
									m_MsgTitle,										
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
				}
				finally
				{
					if( writer != null )
						writer.Close();
				}

			}
		}

		private void btImport_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.Filter           = "Device List (*.wgwlst)|*.wgwlst";
			openFileDialog.FilterIndex	= 1;
			openFileDialog.DefaultExt 	= "wgwlst";
			openFileDialog.CheckFileExists	= true;
			openFileDialog.CheckPathExists	= true;
			openFileDialog.RestoreDirectory	= true;

			if( openFileDialog.ShowDialog() == DialogResult.OK )
			{
				try 
				{
					// ReadToEnd loads the whole file as one string, which FillShadowList parses as
					// XML.
					StreamReader	stream = File.OpenText( openFileDialog.FileName );
					string			data = "";
					data = stream.ReadToEnd();
					stream.Close();

					// The cache is set before parsing, so a later observed value equal to this
					// file does not refill the grid again.
					m_XmlData = data;
					FillShadowList( data );
				}
				catch(Exception exc)
				{
					MessageBox.Show( "File read error: " + exc.Message,
									m_MsgTitle,										
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
				}
			}
		}

		private void btDownload_Click(object sender, System.EventArgs e)
		{
			// write list to dd
			XmlDocument			xDoc;
			XmlElement			xRootElement;
			CDeviceDescription	desc = null;

			xDoc			= new XmlDocument();
			XmlDeclaration	xdecl	= xDoc.CreateXmlDeclaration("1.0", "", "");
			xDoc.AppendChild(xdecl);
			xRootElement	= xDoc.CreateElement( _cstrELEMENT_DEVICES );
			xDoc.AppendChild( xRootElement );

			// Same row walk as export, so the device sends exactly what the grid shows, with the
			// current indexes after any deletion.
			for( int i=1; i<gridData.Rows.Count; i++ )
			{
				desc = gridData.Rows[i].UserData as CDeviceDescription;
				if( desc != null )
					desc.AddToXmlDoc( xDoc, xRootElement );
			}

			// InnerXml includes the declaration and serializes the document without indentation.
			m_XmlData = xDoc.InnerXml;


			//send data to DD
			WriteValue( enumTLO.var_shadowlist.ToString(), m_XmlData );
			// The list value is written first so that the write method, executed next, has the new
			// XML in the variable.
			ExecuteObject( CConsts.GetEnumDescription(enumTLO.method_write_shadowlist), null, null );
		}
		#endregion
	}
}
