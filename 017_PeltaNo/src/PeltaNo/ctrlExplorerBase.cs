/*
 * Shows the sub-devices reported by the driver in a C1FlexGrid, either as a tree grouped by IO
 * card and channel or as a flat list, and fills read-only detail boxes for the selected row.
 * OnInitialized and the refresh button call ReadList, which runs the driver's refresh method
 * asynchronously; OnRefreshLivelist then registers an observer on the device-data variable once
 * and starts the 30-second timer. OnDeviceListChanged parses the observed XML into
 * m_InstrumentList and calls RefreshList, which either rebuilds all rows through AddTreeEntry or
 * patches changed cells in place. UpdateSelectedRow then passes the selected row's description to
 * OnDeviceSelected and the DeviceSelected event. The flags m_DeviceListReadActive, m_BlockUpdates
 * and m_GuiLocked keep reads from overlapping and stop selection updates while the grid is being
 * rebuilt.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using SDKTYPELIBLib;
using C1.Win.C1FlexGrid;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using ZenbeFen.GenericUI.Framework.Observation;

namespace PeltaNo
{
	/// <summary>
	/// Derived controls can put their own content into the protected panelDetail, subscribe to
	/// DeviceSelected, or override OnDeviceSelected to react to the selected device.
	/// </summary>
	public class ctrlExplorerBase : ObvoTix.ctrlCustomBase
	{

		# region Definitionen

		//Varibalennamen
		private const string CCOL_INDEX = "INDEX";
		/// <summary>
		/// Every column name here must match a Name entry in the grid's ColumnInfo string, because
		/// cells and columns are addressed by these names.
		/// </summary>
		private const string CCOL_DEVICE = "DEVICE";
		private const string CCOL_IOCARD = "IOCARD";
		private const string CCOL_CHANNEL = "CHANNEL";
		private const string CCOL_LONGTAG = "LONGTAG";
		private const string CCOL_STATE = "STATE";
		/// <summary>
		/// The *SORT columns are hidden and have zero width. They hold zero-padded text so that a
		/// text sort gives numeric order: IO card 2 versus 10 compares "002" &lt; "010", whereas
		/// "2" would sort after "10".
		/// </summary>
		private const string CCOL_IOCARDSORT = "IOCARDSORT";
		private const string CCOL_CHANNELSORT = "CHANNELSORT";
		private const string CCOL_INDEXSORT = "INDEXSORT";
		private const string CCOL_STATESORT = "STATESORT";
		
		//Image-List Indexe
		private const int CIMG_OK = 0;
		/// <summary>
		/// These are indexes into imgLstState. The same numbers are also written as text into
		/// STATESORT, so sorting by state orders ok (0) before transient (1) before error (2).
		/// </summary>
		private const int CIMG_TRANSIENT = 1;
		private const int CIMG_NOCOMMUNICATION = 2;

		# endregion


		/// <summary>
		/// Raised from OnDeviceSelected, after the detail text boxes have been filled, with the
		/// description stored in the selected row's UserData.
		/// </summary>
		protected delegate void DeviceSelectedDelegate(object sender,CDeviceDescription desc);
		
		protected event DeviceSelectedDelegate DeviceSelected;
		
		/// <summary>
		/// When this is left at empty, OnInitialized hides the headline panel. Otherwise
		/// OnInitialized observes the variable and OnLabelChanged writes its value into
		/// lblHeadline.
		/// </summary>
		private DeviceDriver.enumTLO m_HeadlineVariable = DeviceDriver.enumTLO.empty;

		/// <summary>
		/// Stays null until the first non-empty device XML arrives. It is replaced by a new list on
		/// every change, so rows hold references to the descriptions of the latest read.
		/// </summary>
		private ArrayList m_InstrumentList = null;

		private System.Windows.Forms.Splitter splitVertical;
		private System.Windows.Forms.Panel panelLeft;
		private C1.Win.C1FlexGrid.C1FlexGrid treeData;
		private System.Windows.Forms.Panel panelLeftSep;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label lblHeadline;
		private System.Windows.Forms.Panel panelDevice;
		protected System.Windows.Forms.Panel panelDetail;
		private System.Windows.Forms.TextBox txtChannel;
		private System.Windows.Forms.TextBox txtDevice;
		private System.Windows.Forms.TextBox txtLongTag;
		private System.Windows.Forms.TextBox txtManufacturer;
		private System.Windows.Forms.TextBox txtIoCard;
		private System.Windows.Forms.Panel panelData;
		private System.Windows.Forms.Panel panelLabel;
		private System.Windows.Forms.Label lblManufacturer;
		private System.Windows.Forms.Label lblLongTag;
		private System.Windows.Forms.Label lblDevice;
		private System.Windows.Forms.Label lblChannel;
		private System.Windows.Forms.Label lblIOCard;
		private System.Windows.Forms.ImageList imgLstState;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button btRefresh;
		private System.Windows.Forms.Timer timRefreshList;
		/// <summary>
		/// Mirrors chkTreeMode. AddTreeEntry and RefreshList read it to decide between tree levels
		/// and the flat list.
		/// </summary>
		private bool m_TreeMode = true;
		/// <summary>
		/// Ensures that the observer on the device-data variable and the timer start are set up
		/// only once, on the first completed refresh.
		/// </summary>
		private bool m_DeviceListObserverAdded = false;
		/// <summary>
		/// Set by ReadList and cleared by OnRefreshLivelist. It prevents a second refresh request
		/// while one is pending, and it suppresses selection updates from row changes during that
		/// time.
		/// </summary>
		private bool m_DeviceListReadActive = false;
		/// <summary>
		/// Remembers whether the pending read asked for a full rebuild; OnDeviceListChanged passes
		/// it on to RefreshList.
		/// </summary>
		private bool m_DeviceListReload = false;
		/// <summary>
		/// True while RefreshList adds, removes or updates rows, so the RowColChange events those
		/// edits raise do not push half-built selections.
		/// </summary>
		private bool m_BlockUpdates = false;
		private bool m_GuiLocked = false;
		/// <summary>
		/// Holds the visible column the user sorted by. GetSortColumn maps it to the hidden column
		/// the grid actually sorts on.
		/// </summary>
		private string m_SortColumn = CCOL_LONGTAG;
		private SortFlags m_SortDirection = SortFlags.Ascending;
		private bool m_DeleteDevicePossible = false;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.CheckBox chkTreeMode;


		/// <summary>
		/// Row 0 is the grid's single fixed header row. It gets the Headline style defined in
		/// StyleInfo.
		/// </summary>
		public ctrlExplorerBase() 		{

			// Initialisierungen
			this.InitializeComponent();

			// Dem Headline-Style wird ein Wert zugewiesen
			this.treeData.Rows[0].Style = this.treeData.Styles["Headline"];

			// Der Style wird auf die Headline gesetzt...
			this.treeData.SetCellStyle(0,0,"Headline");
		
		}

		/// <summary>
		/// The flag shows or hides the tree-mode checkbox. The grid still starts in tree mode,
		/// because the checkbox is checked by default.
		/// </summary>
		public ctrlExplorerBase(bool expertbuttonflag) : this() 
		{
			this.chkTreeMode.Visible = expertbuttonflag;
		}

		# region Von IDevice/ISubDevice übernommen

		/// <summary>
		/// Only forwards to the base class; the designer container holding the image list and timer
		/// is not disposed here.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			base.Dispose( disposing );
		}

		# endregion

		#region private void InitializeComponent()
		/// <summary>
		/// Designer layout. The grid gets ten columns, four of them the hidden sort columns, with
		/// the tree drawn in column 1 (LONGTAG). The timer gets a 30000 ms interval but is not
		/// enabled here.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlExplorerBase));
			this.splitVertical = new System.Windows.Forms.Splitter();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.treeData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btDelete = new System.Windows.Forms.Button();
			this.chkTreeMode = new System.Windows.Forms.CheckBox();
			this.btRefresh = new System.Windows.Forms.Button();
			this.panelLeftSep = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.lblHeadline = new System.Windows.Forms.Label();
			this.panelDevice = new System.Windows.Forms.Panel();
			this.panelData = new System.Windows.Forms.Panel();
			this.txtChannel = new System.Windows.Forms.TextBox();
			this.txtLongTag = new System.Windows.Forms.TextBox();
			this.txtIoCard = new System.Windows.Forms.TextBox();
			this.txtManufacturer = new System.Windows.Forms.TextBox();
			this.txtDevice = new System.Windows.Forms.TextBox();
			this.panelLabel = new System.Windows.Forms.Panel();
			this.lblManufacturer = new System.Windows.Forms.Label();
			this.lblLongTag = new System.Windows.Forms.Label();
			this.lblDevice = new System.Windows.Forms.Label();
			this.lblChannel = new System.Windows.Forms.Label();
			this.lblIOCard = new System.Windows.Forms.Label();
			this.panelDetail = new System.Windows.Forms.Panel();
			this.imgLstState = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.timRefreshList = new System.Windows.Forms.Timer(this.components);
			this.panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.panelDevice.SuspendLayout();
			this.panelData.SuspendLayout();
			this.panelLabel.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitVertical
			// 
			this.splitVertical.Location = new System.Drawing.Point(344, 32);
			this.splitVertical.Name = "splitVertical";
			this.splitVertical.Size = new System.Drawing.Size(3, 392);
			this.splitVertical.TabIndex = 2;
			this.splitVertical.TabStop = false;
			// 
			// panelLeft
			// 
			this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelLeft.Controls.Add(this.treeData);
			this.panelLeft.Controls.Add(this.panelButtons);
			this.panelLeft.Controls.Add(this.panelLeftSep);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 32);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(344, 392);
			this.panelLeft.TabIndex = 3;
			// 
			// treeData
			// 
			this.treeData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.treeData.AllowEditing = false;
			this.treeData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Flat;
			this.treeData.ColumnInfo = "10,0,0,0,0,85,Columns:0{Width:32;Name:\"INDEX\";Caption:\"Index\";TextAlign:RightCe" +
				"nter;TextAlignFixed:LeftCenter;}\t1{Width:103;Name:\"LONGTAG\";Caption:\"Long Tag" +
				"\";AllowEditing:False;DataType:System.String;TextAlign:LeftCenter;TextAlignFixed" +
				":LeftCenter;}\t2{Width:43;Name:\"IOCARD\";Caption:\"IO-Card\";DataType:System.String;" +
				"TextAlign:RightCenter;TextAlignFixed:LeftCenter;}\t3{Width:49;Name:\"CHANNEL\";Cap" +
				"tion:\"Channel\";DataType:System.String;TextAlign:RightCenter;TextAlignFixed:Left" +
				"Center;}\t4{Width:70;Name:\"DEVICE\";Caption:\"Device\";DataType:System.String;TextAli" +
				"gn:LeftCenter;TextAlignFixed:LeftCenter;}\t5{Width:26;Name:\"STATE\";TextAlign:LeftC" +
				"enter;TextAlignFixed:LeftCenter;}\t6{Width:0;Name:\"STATESORT\";Visible:False;Allow" +
				"Resizing:False;}\t7{Width:0;Name:\"IOCARDSORT\";Visible:False;AllowResizing:False;}" +
				"\t8{Width:0;Name:\"CHANNELSORT\";Visible:False;AllowResizing:False;}\t9{Width:0;Name" +
				":\"INDEXSORT\";Visible:False;AllowResizing:False;}\t";
			this.treeData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeData.ExtendLastCol = true;
			this.treeData.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.treeData.Location = new System.Drawing.Point(14, 32);
			this.treeData.Name = "treeData";
			this.treeData.Rows.Count = 1;
			this.treeData.Rows.DefaultSize = 17;
			this.treeData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.treeData.Size = new System.Drawing.Size(326, 356);
			this.treeData.StyleInfo = @"Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Flat,0,Control,Both;}	Alternate{}	Fixed{BackColor:Control;ForeColor:WindowText;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Focus{}	Editor{}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	NewRow{}	EmptyArea{BackColor:Transparent;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	Headline{Border:Flat,1,ControlDark,Both;}	";
			this.treeData.TabIndex = 2;
			this.treeData.TabStop = false;
			this.treeData.Tree.Column = 1;
			this.treeData.Tree.Indent = 16;
			this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
			this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
			this.treeData.BeforeSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.treeData_BeforeSort);
			this.treeData.RowColChange += new System.EventHandler(this.treeData_RowColChange);
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btDelete);
			this.panelButtons.Controls.Add(this.chkTreeMode);
			this.panelButtons.Controls.Add(this.btRefresh);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButtons.Location = new System.Drawing.Point(14, 0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(326, 32);
			this.panelButtons.TabIndex = 4;
			// 
			// btDelete
			// 
			this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btDelete.Location = new System.Drawing.Point(152, 4);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(84, 24);
			this.btDelete.TabIndex = 3;
			this.btDelete.Text = "#DELETE#";
			this.btDelete.Visible = false;
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// chkTreeMode
			// 
			this.chkTreeMode.Checked = true;
			this.chkTreeMode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTreeMode.Location = new System.Drawing.Point(8, 8);
			this.chkTreeMode.Name = "chkTreeMode";
			this.chkTreeMode.Size = new System.Drawing.Size(104, 16);
			this.chkTreeMode.TabIndex = 1;
			this.chkTreeMode.Text = "#EXPERT#";
			this.chkTreeMode.CheckedChanged += new System.EventHandler(this.chkTreeMode_CheckedChanged);
			// 
			// btRefresh
			// 
			this.btRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btRefresh.Location = new System.Drawing.Point(240, 4);
			this.btRefresh.Name = "btRefresh";
			this.btRefresh.Size = new System.Drawing.Size(84, 24);
			this.btRefresh.TabIndex = 0;
			this.btRefresh.Text = "#REFRESH#";
			this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
			// 
			// panelLeftSep
			// 
			this.panelLeftSep.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftSep.Location = new System.Drawing.Point(0, 0);
			this.panelLeftSep.Name = "panelLeftSep";
			this.panelLeftSep.Size = new System.Drawing.Size(14, 388);
			this.panelLeftSep.TabIndex = 3;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.lblHeadline);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(616, 32);
			this.panelTop.TabIndex = 4;
			// 
			// lblHeadline
			// 
			this.lblHeadline.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeadline.Location = new System.Drawing.Point(5, 8);
			this.lblHeadline.Name = "lblHeadline";
			this.lblHeadline.Size = new System.Drawing.Size(272, 24);
			this.lblHeadline.TabIndex = 0;
			this.lblHeadline.Text = "#HEADLINE\'";
			// 
			// panelDevice
			// 
			this.panelDevice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDevice.Controls.Add(this.panelData);
			this.panelDevice.Controls.Add(this.panelLabel);
			this.panelDevice.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDevice.Location = new System.Drawing.Point(347, 32);
			this.panelDevice.Name = "panelDevice";
			this.panelDevice.Size = new System.Drawing.Size(269, 128);
			this.panelDevice.TabIndex = 5;
			// 
			// panelData
			// 
			this.panelData.Controls.Add(this.txtChannel);
			this.panelData.Controls.Add(this.txtLongTag);
			this.panelData.Controls.Add(this.txtIoCard);
			this.panelData.Controls.Add(this.txtManufacturer);
			this.panelData.Controls.Add(this.txtDevice);
			this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelData.Location = new System.Drawing.Point(104, 0);
			this.panelData.Name = "panelData";
			this.panelData.Size = new System.Drawing.Size(161, 124);
			this.panelData.TabIndex = 13;
			// 
			// txtChannel
			// 
			this.txtChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtChannel.BackColor = System.Drawing.SystemColors.Control;
			this.txtChannel.Location = new System.Drawing.Point(8, 28);
			this.txtChannel.Name = "txtChannel";
			this.txtChannel.ReadOnly = true;
			this.txtChannel.Size = new System.Drawing.Size(145, 20);
			this.txtChannel.TabIndex = 6;
			this.txtChannel.TabStop = false;
			this.txtChannel.Text = "";
			// 
			// txtLongTag
			// 
			this.txtLongTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtLongTag.BackColor = System.Drawing.SystemColors.Control;
			this.txtLongTag.Location = new System.Drawing.Point(8, 76);
			this.txtLongTag.Name = "txtLongTag";
			this.txtLongTag.ReadOnly = true;
			this.txtLongTag.Size = new System.Drawing.Size(145, 20);
			this.txtLongTag.TabIndex = 8;
			this.txtLongTag.TabStop = false;
			this.txtLongTag.Text = "";
			// 
			// txtIoCard
			// 
			this.txtIoCard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtIoCard.BackColor = System.Drawing.SystemColors.Control;
			this.txtIoCard.Location = new System.Drawing.Point(8, 4);
			this.txtIoCard.Name = "txtIoCard";
			this.txtIoCard.ReadOnly = true;
			this.txtIoCard.Size = new System.Drawing.Size(145, 20);
			this.txtIoCard.TabIndex = 12;
			this.txtIoCard.TabStop = false;
			this.txtIoCard.Text = "";
			// 
			// txtManufacturer
			// 
			this.txtManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtManufacturer.BackColor = System.Drawing.SystemColors.Control;
			this.txtManufacturer.Location = new System.Drawing.Point(8, 100);
			this.txtManufacturer.Name = "txtManufacturer";
			this.txtManufacturer.ReadOnly = true;
			this.txtManufacturer.Size = new System.Drawing.Size(145, 20);
			this.txtManufacturer.TabIndex = 9;
			this.txtManufacturer.TabStop = false;
			this.txtManufacturer.Text = "";
			// 
			// txtDevice
			// 
			this.txtDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDevice.BackColor = System.Drawing.SystemColors.Control;
			this.txtDevice.Location = new System.Drawing.Point(8, 52);
			this.txtDevice.Name = "txtDevice";
			this.txtDevice.ReadOnly = true;
			this.txtDevice.Size = new System.Drawing.Size(145, 20);
			this.txtDevice.TabIndex = 7;
			this.txtDevice.TabStop = false;
			this.txtDevice.Text = "";
			// 
			// panelLabel
			// 
			this.panelLabel.Controls.Add(this.lblManufacturer);
			this.panelLabel.Controls.Add(this.lblLongTag);
			this.panelLabel.Controls.Add(this.lblDevice);
			this.panelLabel.Controls.Add(this.lblChannel);
			this.panelLabel.Controls.Add(this.lblIOCard);
			this.panelLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLabel.Location = new System.Drawing.Point(0, 0);
			this.panelLabel.Name = "panelLabel";
			this.panelLabel.Size = new System.Drawing.Size(104, 124);
			this.panelLabel.TabIndex = 14;
			// 
			// lblManufacturer
			// 
			this.lblManufacturer.Location = new System.Drawing.Point(8, 104);
			this.lblManufacturer.Name = "lblManufacturer";
			this.lblManufacturer.Size = new System.Drawing.Size(92, 16);
			this.lblManufacturer.TabIndex = 9;
			this.lblManufacturer.Text = "#MANUFACTURER#";
			this.lblManufacturer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblLongTag
			// 
			this.lblLongTag.Location = new System.Drawing.Point(8, 80);
			this.lblLongTag.Name = "lblLongTag";
			this.lblLongTag.Size = new System.Drawing.Size(92, 16);
			this.lblLongTag.TabIndex = 8;
			this.lblLongTag.Text = "#LONGTAG#";
			this.lblLongTag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDevice
			// 
			this.lblDevice.Location = new System.Drawing.Point(8, 56);
			this.lblDevice.Name = "lblDevice";
			this.lblDevice.Size = new System.Drawing.Size(92, 16);
			this.lblDevice.TabIndex = 7;
			this.lblDevice.Text = "#DEVICE#";
			this.lblDevice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblChannel
			// 
			this.lblChannel.Location = new System.Drawing.Point(8, 32);
			this.lblChannel.Name = "lblChannel";
			this.lblChannel.Size = new System.Drawing.Size(92, 16);
			this.lblChannel.TabIndex = 6;
			this.lblChannel.Text = "#CHANNEL#";
			this.lblChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblIOCard
			// 
			this.lblIOCard.Location = new System.Drawing.Point(8, 8);
			this.lblIOCard.Name = "lblIOCard";
			this.lblIOCard.Size = new System.Drawing.Size(92, 16);
			this.lblIOCard.TabIndex = 5;
			this.lblIOCard.Text = "#IOCARD#";
			this.lblIOCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panelDetail
			// 
			this.panelDetail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDetail.Location = new System.Drawing.Point(347, 163);
			this.panelDetail.Name = "panelDetail";
			this.panelDetail.Size = new System.Drawing.Size(269, 261);
			this.panelDetail.TabIndex = 6;
			// 
			// imgLstState
			// 
			this.imgLstState.ImageSize = new System.Drawing.Size(16, 16);
			this.imgLstState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstState.ImageStream")));
			this.imgLstState.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(347, 160);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(269, 3);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// timRefreshList
			// 
			this.timRefreshList.Interval = 30000;
			this.timRefreshList.Tick += new System.EventHandler(this.timRefreshList_Tick);
			// 
			// ctrlExplorerBase
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelDetail);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelDevice);
			this.Controls.Add(this.splitVertical);
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.panelTop);
			this.Name = "ctrlExplorerBase";
			this.Size = new System.Drawing.Size(616, 424);
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.panelDevice.ResumeLayout(false);
			this.panelData.ResumeLayout(false);
			this.panelLabel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Protected method OnInitialized()
		/// <summary>
		/// The 'connected' status of the subdevice es established.
		/// Now perform some intialization.
		/// </summary>
		protected override void OnInitialized()
		{
			// The first read requests a full rebuild, so the grid is filled from scratch once the
			// device XML arrives.
			this.ReadList(true);

			// With no headline variable, the top panel and the left separator are hidden, and no
			// observer is attached for the headline.
			if (this.m_HeadlineVariable == DeviceDriver.enumTLO.empty) 
			{
				// Die Box auf der rechten Seite wird unsichtbar gemacht...
				this.panelTop.Visible = false;
				this.panelLeftSep.Visible = false;
			}
			else 
			{
				// An die gelesene Variable wird ein Observer angehängt
				this.AddObserver(
					this.m_HeadlineVariable.ToString(),
					enumSDKStdAttributeObserver.sdkValueChanged, 
					new ObserverValueChangedEventHandler(OnLabelChanged));
			}

			// Each label variable gets its own observer, but all of them call OnLabelChanged,
			// which picks the target control by comparing the DDIdentifier.
			this.AddObserver(
				DeviceDriver.enumTLO.label_index.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		
	
			this.AddObserver(
				DeviceDriver.enumTLO.label_iocard.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		
	
			this.AddObserver(
				DeviceDriver.enumTLO.label_channel.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		
	
			this.AddObserver(
				DeviceDriver.enumTLO.label_device.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		
	
			this.AddObserver(
				DeviceDriver.enumTLO.label_longtag.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		
	
			this.AddObserver(
				DeviceDriver.enumTLO.label_manufacturer.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		
	
			this.AddObserver(
				DeviceDriver.enumTLO.label_status.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		

			this.AddObserver(
				DeviceDriver.enumTLO.label_button_refresh.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		

			this.AddObserver(
				DeviceDriver.enumTLO.label_button_delete.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		

			this.AddObserver(
				DeviceDriver.enumTLO.label_checkbox_treemode.ToString(),
				enumSDKStdAttributeObserver.sdkValueChanged, 
				new ObserverValueChangedEventHandler(OnLabelChanged));		

		}
		#endregion

		/// <summary>
		/// GuiXml-Control wurde gesperrt oder freigegeben
		/// </summary>
		protected override void OnLockGuiChanged(bool locked)
		{
			// The delete button is not disabled directly here. UpdateDeleteButton combines the
			// lock with whether the selected device may be deleted.
			this.m_GuiLocked = locked;
			this.treeData.Enabled = !locked;
			this.btRefresh.Enabled = !locked;
			this.chkTreeMode.Enabled = !locked;
			this.UpdateDeleteButton();
		}

		#region private void OnDeleteSubDevice(...)
		/// <summary>
		/// Die Childdevices sollen ausgelesen werden.
		/// </summary>
		private void OnDeleteSubDevice (object sender, EventArgs e)
		{
			// Runs when the asynchronous delete finishes. A lock or lock-wait status is ignored;
			// any other status triggers a full reload so the removed device disappears from the
			// grid.
			CSdkAsyncStatus st = sender as CSdkAsyncStatus;

			if(st != null && st.Status != enumSDKAsyncStatus.sdkLock && st.Status != enumSDKAsyncStatus.sdkLockWait)
				this.ReadList(true);
		}
		#endregion

		#region private void OnRefreshLivelist(...)
		/// <summary>
		/// Die Childdevices sollen ausgelesen werden.
		/// </summary>
		private void OnRefreshLivelist (object sender, EventArgs e)
		{
			// Runs when the asynchronous refresh method reports back. For statuses other than lock
			// and lock-wait, it releases the read flag so ReadList can start again.
			CSdkAsyncStatus st = sender as CSdkAsyncStatus;

			if (st != null && st.Status != enumSDKAsyncStatus.sdkLock && st.Status != enumSDKAsyncStatus.sdkLockWait)
			{
				this.m_DeviceListReadActive = false;

				// The observer and the periodic timer are set up only on the first completed
				// refresh. Later refreshes deliver their data through the same observer into
				// OnDeviceListChanged.
				if (!this.m_DeviceListObserverAdded)
				{
					this.m_DeviceListObserverAdded = true;

					this.AddObserver(
						DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_sub_device_read_device_data),
						enumSDKAccessType.sdkMethod,
						enumSDKStdAttributeObserver.sdkValueChanged,
						new ObserverValueChangedEventHandler(OnDeviceListChanged));
				
					this.timRefreshList.Enabled = true;
				}
			}
		}
		#endregion

		# region private void OnDeviceListChanged(...)
		/// <summary>
		/// If the observed value did not change, the selected row is only re-sent to
		/// OnDeviceSelected. For a null or empty string, nothing happens and the previous list
		/// stays.
		/// </summary>
		private void OnDeviceListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (!CCommonUsed.VarEquals(e.OldValue,e.NewValue))
			{
				string strData = e.NewValue as string;

				if (strData != null && strData != "")
				{
					XmlDataDocument	xmlDataDoc = null;

					this.m_InstrumentList = new ArrayList();

					xmlDataDoc = new XmlDataDocument();
					// A null resolver keeps LoadXml from fetching external DTDs or entities
					// referenced by the device XML.
					xmlDataDoc.XmlResolver = null;
					xmlDataDoc.LoadXml(strData);
	
					// "//Device" matches Device elements at any depth. Elements without an id
					// attribute are skipped, so they never reach the grid.
					XmlNodeList nodeList = xmlDataDoc.SelectNodes("//Device");

					foreach (XmlElement element in nodeList)
					{
						if (element.HasAttribute("id"))
						{
							m_InstrumentList.Add(new CDeviceDescription(element));
						}
					}

					// Referesh the shown list with the new data
					this.RefreshList(this.m_DeviceListReload);
				}
			}
			else 
			{
				this.UpdateSelectedRow();
			}
		}
		# endregion private void OnDeviceListChanged(...)

		# region private void UpdateDeleteButton
		/// <summary>
		/// Entscheiden ob der Lösch-Knopf enabled werden soll, oder nicht
		/// </summary>
		private void UpdateDeleteButton()
		{
			// For example, while the GUI is unlocked, a selected device in status "transient"
			// enables the button. Locking the GUI disables it, whatever the status.
			this.btDelete.Enabled = !this.m_GuiLocked && this.m_DeleteDevicePossible;
		}
		# endregion private void UpdateDeleteButton

		#region private int GetSortColumn(...)
		/// <summary>
		/// Ermittle den Index für eine Änderung der Sortierreihenfolge
		/// </summary>
		/// <param name="colname">Der Name der Spalte (CCOL_INDEX, CCOL_IOCARD, CCOL_CHANNEL, CCOL_STATE)</param>
		/// <returns>Der zu nutzende Index</returns>
		private int GetSortColumn(string colname)
		{
			// Maps a visible column name to the column index the grid should sort on. INDEX,
			// IOCARD, CHANNEL and STATE map to their zero-padded hidden twins; LONGTAG, DEVICE and
			// any other name sort on the column itself.
			int sortcol = 0;

			switch (colname)
			{
				case CCOL_INDEX :
					sortcol = this.treeData.Cols[CCOL_INDEXSORT].Index;
					break;

				case CCOL_IOCARD :
					sortcol = this.treeData.Cols[CCOL_IOCARDSORT].Index;
					break;

				case CCOL_CHANNEL :
					sortcol = this.treeData.Cols[CCOL_CHANNELSORT].Index;
					break;

				case CCOL_STATE :
					sortcol = this.treeData.Cols[CCOL_STATESORT].Index;
					break;
				
				default :
					sortcol = this.treeData.Cols[colname].Index;
					break;
			}

			return sortcol;
		}
		#endregion

		#region private void UpdateSelectedRow()
		/// <summary>
		/// Update the current selected (highlighted) row.
		/// </summary>
		private void UpdateSelectedRow()
		{ 
			// RowSel is 0 for the header row and can be outside the row range when the grid is
			// empty, hence the bounds check before reading UserData.
			int curSel   = this.treeData.RowSel;
	
			if (curSel > 0 && curSel < this.treeData.Rows.Count)
			{
				CDeviceDescription desc = this.treeData.Rows[curSel].UserData as CDeviceDescription;

				if (desc != null)
					this.OnDeviceSelected(desc);
			}
		}
		# endregion

		#region private void ReadList()
		/// <summary>
		/// Die Childdevices sollen ausgelesen werden.
		/// </summary>
		private void ReadList(bool devicelistreload)
		{
			// A second call while a read is pending is dropped entirely, including its reload
			// flag.
			if (!this.m_DeviceListReadActive)
			{
				this.m_DeviceListReadActive = true;
				this.m_DeviceListReload = devicelistreload;

				this.ExecuteObject(
					DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_refresh_device_list),
					null,
					new EventHandler(OnRefreshLivelist));
			}
		}
		#endregion

		#region private void RefreshList()
		/// <summary>
		/// Builds the display order of m_InstrumentList, decides whether the existing rows can be
		/// kept, and then either rebuilds the rows or updates only changed cells. It ends by
		/// re-sending the selected row.
		/// </summary>
		private void RefreshList(bool reloadlist)
		{
			int				i;
			CDeviceDescription	descNew;
			CDeviceDescription	descAct;
			string			treeindex = "";
			ArrayList       sortedList;
			
			// Set before any row edits, so treeData_RowColChange ignores the selection changes
			// caused by Rows.Add and Rows.Remove.
			this.m_BlockUpdates = true;
			sortedList = new ArrayList();
			
			// Tree mode orders the devices in two passes through SortedList keys. The second pass
			// depends on the neighbour order produced by the first.
			if (m_TreeMode) 
			{
				SortedList tempList = null;

				//Schritt 1: Erzeugen der Sortierdaten und sortieren der Einträge.
				tempList = new SortedList();
				for (i = 0; i < this.m_InstrumentList.Count; i++)
				{
					descNew = this.m_InstrumentList[i] as CDeviceDescription;

					// The first-pass key is IOCard_Channel_Status_Id. For example, card 3, channel
					// 1, status "transient", id 7 gives "003_001_1_7". Devices with card and
					// channel 251 get "   _   " instead; space sorts before digits, so they come
					// first.
					treeindex = "";
					
					//Schritt 1A: Erzeuge Sortierkriterium fuer aktuellen Eintrag
					//                                    IOCard_Channel_Status_Id
					if (descNew.Channel == 251 && descNew.IOCard == 251)
					{
						treeindex += "   _   ";  //Fuer Master-Devices von Quasar-AP
					} else {
						treeindex += descNew.IOCard.ToString("000") + "_" + descNew.Channel.ToString("000");
					}
					
					//Schritt 1B: Erzeuge Sortierdaten bzgl. Status
					//Hinweis:    0 == OK, 1 == transient / keine HART-Kommunikation, 2 == Fehler
					switch(descNew.Status)
					{
						case "ok":
							treeindex += "_0";
							break;
						case "noHARTcommunication":
						case "transient":
							treeindex += "_1";
							break;
						default:
							treeindex += "_2";
							break;
					}
					
					//Schritt 1C: Geräte-Id anhängen
					treeindex = treeindex + "_" + descNew.Id.ToString();

					//Erzeuge Sortierreihenfolge
					tempList.Add(treeindex,descNew);
				}
		
				
				SortedList tempList2 = null;
				string description;
				
				//Schritt 2: Erzeuge Sortierung, so dass Adapter + Ports als Erste kommen bzw. danach intelligent gewurschtelt
				//           Hierzu erfolgt eine Umsortierung, bei der Adapter+Port als Erste kommen,
				//           davor noch Sortiermerkmal einfuegen.
				//Bsp: 003_003_A_0                 Port/Adapter I.O.
				//     003_001_B_2                   Module 1
				//     003_002_C_1                   Module 2
				//     004_001_B_1                   Module 3
				//     004_002_C_2                   Module 4		
				tempList2 = new SortedList();
				// The first entry gets "A". A later entry with channel 0 and a status other than
				// ok gets "B" (transient or noHART) or "C" (other statuses), but only if the
				// preceding entry in first-pass order also has channel 0 and the same IO card.
				// Every other entry keeps "A".
				for (i = 0; i < tempList.Count; i++)
				{
					descNew = (CDeviceDescription)tempList.GetByIndex(i);
					description = "A";
					if (i > 0)
					{ 
						//liegen wir hier newIOCard/channel belegt ?
						if ((descNew.Channel == 0) && (descNew.Status != "ok"))
						{
							//....ja, let's try the IOcard ;-)
							descAct = (CDeviceDescription)tempList.GetByIndex(i-1);
							if (descAct.Channel == 0 && descAct.IOCard == descNew.IOCard)
							{
								if (descNew.Status == "transient" || descNew.Status == "noHARTcommunication")
									description = "B";
								else
									description = "C";
							}
						}
					}

					//Schritt 2B: Erzeuge Sortierdaten bzgl. Status
					//Hinweis:    A == ChannelAdapter, B == Module transient, C == Module Status fehlerhaft
					//Hinweis:    0 == OK, 1 == transient / keine HART-Kommunikation, 2 == Fehler
					treeindex = "";
					if(descNew.Channel == 251 && descNew.IOCard == 251)
					{
						treeindex += "   _   ";  //Fuer Master-Devices von Quasar-AP
					} else {
						// The letter sits between card and channel. For example, "003_A_000_0_5",
						// "003_A_001_0_8" and "003_C_000_2_6" sort so that card 3's C entry
						// follows all of card 3's A entries, including those with higher channels.
						treeindex +=        descNew.IOCard.ToString("000") 
							+ "_" + description
							+ "_" + descNew.Channel.ToString("000");
					}
					switch(descNew.Status)
					{
						case "ok":
							treeindex += "_0";
							break;
						case "transient":
						case "noHARTcommunication":
							treeindex += "_1";
							break;
						default:
							treeindex += "_2";
							break;
					}
					treeindex = treeindex + "_" + descNew.Id.ToString();

					//Erzeuge Sortierreihenfolge
					tempList2.Add(treeindex,descNew);
				}
				//Schritt 3: Sortiere die Liste
				for (i = 0; i < tempList2.Count; i++)
				{
					// GetByIndex walks the SortedList in key order, so sortedList ends up in the
					// second-pass order.
					sortedList.Add(tempList2.GetByIndex(i));
				}
			}
			else
			{
				// Create devices by ascending index
				for (i = 0; i < this.m_InstrumentList.Count; i++)
				{
					// Flat mode keeps the order of the Device elements in the XML.
					sortedList.Add(this.m_InstrumentList[i] as CDeviceDescription);
				}
			}

			// Suspend the RefreshList during data refresh
			this.treeData.SuspendLayout();

			// Check if we have to unhide or hide the index column
			if (this.treeData.Cols[CCOL_INDEX].Visible == this.m_TreeMode)
			{
				this.treeData.Cols[CCOL_INDEX].Visible = !this.m_TreeMode;
				reloadlist = true;	
			}

			if (!reloadlist)
			{
				// Same count ?
				if (sortedList.Count != this.treeData.Rows.Count - 1)
				{
					reloadlist = true;
				}

				if (!reloadlist)
				{
					for (i = 0; i < sortedList.Count; i ++)
					{
						descNew = sortedList[i] as CDeviceDescription;
						descAct = this.treeData.Rows[i+1].UserData as CDeviceDescription;

						// Same id ?
						if (descNew.Id != descAct.Id || descNew.Channel != descAct.Channel || descNew.IOCard != descAct.IOCard)
						{
							reloadlist = true;
							break;
						}
					}
				}
			}

			if (reloadlist)
			{
				// Clear rows
				while (this.treeData.Rows.Count > 1)
				{
					// Row 0 is the header and is never removed.
					this.treeData.Rows.Remove(1);
				}

				// Reload of rows needed
				for (i = 0; i < sortedList.Count; i ++)
				{
					descNew = sortedList[i] as CDeviceDescription;
					
					// add entry to the flextree
					this.AddTreeEntry(descNew);
				}

				int sortcol = 0;

				if (this.m_TreeMode)
				{
					for (i = 1; i < this.treeData.Rows.Count; i++)
					{
						// Level-1 nodes start collapsed after each rebuild, so the user's
						// expansion state is lost.
						if (this.treeData.Rows[i].Node.Level == 1)
						{
							this.treeData.Rows[i].Node.Expanded = false;
						}
					}

					// INDEX is hidden in tree mode and cannot be sorted on there, so the sort
					// falls back to the long tag.
					if (this.m_SortColumn == CCOL_INDEX) 
					{
						this.m_SortColumn = CCOL_LONGTAG;
					}
            
					sortcol = this.GetSortColumn(this.m_SortColumn);

					// Sorting the children of row 1's node orders the rows below it without
					// breaking the tree, because AddTreeEntry gives all later rows levels 1 and 2.
					if (this.treeData.Rows.Count > 1)
						this.treeData.Rows[1].Node.Sort(this.m_SortDirection, sortcol, sortcol);
				}
				else 
				{
					sortcol = this.GetSortColumn(this.m_SortColumn);

					this.treeData.Sort(this.m_SortDirection, sortcol);
				}

				// The sort glyph goes on the visible column, even when the data was sorted on its
				// hidden twin.
				this.treeData.ShowSortAt(this.m_SortDirection, this.treeData.Cols[this.m_SortColumn].Index);
			} 
			else 
			{
				// Incremental path: rows are matched to new descriptions by Id only, and only the
				// cells whose values changed are rewritten.
				for (i = 0; i < this.m_InstrumentList.Count; i ++)
				{
					descNew = this.m_InstrumentList[i] as CDeviceDescription;

					for (int j = 1; j < this.treeData.Rows.Count; j ++)
					{
						descAct = this.treeData.Rows[j].UserData as CDeviceDescription;

						// Same id ?
						if (descAct.Id == descNew.Id)
						{
                            // Update iif the device affected
                            this.treeData.Rows[j].UserData = descNew;

							// Description changed ?
							if (descAct.DeviceName != descNew.DeviceName)
							{
								this.treeData[j,CCOL_DEVICE] = descNew.DeviceName;
							}

							// User tag changed ?
							if (descAct.LongTag != descNew.LongTag)
							{
								this.treeData[j,CCOL_LONGTAG] = descNew.LongTag;
							}

							// Status changed ?
							if (j > 1 && descAct.Status != descNew.Status)
							{
								switch(descNew.Status)
								{
									case "ok":
										this.treeData.SetCellImage(j,this.treeData.Cols[CCOL_STATE].Index,this.imgLstState.Images[CIMG_OK] as Image);
										this.treeData[j,CCOL_STATESORT] = CIMG_OK.ToString(); 
										break;
									case "transient":
									case "noHARTcommunication":
										this.treeData.SetCellImage(j,this.treeData.Cols[CCOL_STATE].Index,this.imgLstState.Images[CIMG_TRANSIENT] as Image);
										this.treeData[j,CCOL_STATESORT] = CIMG_TRANSIENT.ToString(); 
										break;
									default:
										this.treeData.SetCellImage(j,this.treeData.Cols[CCOL_STATE].Index,this.imgLstState.Images[CIMG_NOCOMMUNICATION] as Image);
										this.treeData[j,CCOL_STATESORT] = CIMG_NOCOMMUNICATION.ToString(); 
										break;
								}
							}

							break;
						}
					}
				}
			}
		
			// Restart the frame
			this.treeData.ResumeLayout();
			
			// Selection handling is re-enabled before UpdateSelectedRow, so the detail boxes show
			// the refreshed description of the same row.
			this.m_BlockUpdates = false;

			this.UpdateSelectedRow();
		}
		#endregion

		#region private void AddTreeEntry()
		/// <summary>
		/// Appends one row at the end of the grid. Its tree level depends on the row added just
		/// before it, so callers must add rows in display order.
		/// </summary>
		private void AddTreeEntry(CDeviceDescription cdesc)
		{
			int row = 0;
			CDeviceDescription desc;
			int	level = 0;

			this.treeData.Rows.Add();
		
			// Index of the row
			row = this.treeData.Rows.Count - 1;

			// Device id
			// Index of the instrument
			this.treeData[row,CCOL_INDEX] = cdesc.Id; 
			// The hidden sort copy is zero-padded: id 7 becomes "007", so that it sorts after
			// "005" and before "012".
			this.treeData[row,CCOL_INDEXSORT] = cdesc.Id.ToString("000"); 

			// Description of the instrument
			this.treeData[row,CCOL_DEVICE] = cdesc.DeviceName;

			// Details of the instrument
			this.treeData[row,CCOL_LONGTAG] = cdesc.LongTag;

			// Select row as node if expert mode is enabled
			this.treeData.Rows[row].IsNode = this.m_TreeMode;

			// The description object itself is stored on the row. Selection, the incremental
			// update and delete all read it back from here.
			this.treeData.Rows[row].UserData = cdesc;

			// Do not check the master row
			if (row > 1)
			{
				// IOCard id
				// IOCard of the instrument
				this.treeData[row,CCOL_IOCARD] = cdesc.IOCard.ToString();
				this.treeData[row,CCOL_CHANNEL] = cdesc.Channel.ToString();

				// IOCard sort
				// IOCard of the instrument
				this.treeData[row,CCOL_IOCARDSORT] = cdesc.IOCard.ToString("000");
				this.treeData[row,CCOL_CHANNELSORT] = cdesc.Channel.ToString("000");

				// Status of the instrument
				switch(cdesc.Status)
				{
					case "ok":
						this.treeData.SetCellImage(row,this.treeData.Cols[CCOL_STATE].Index,this.imgLstState.Images[CIMG_OK] as Image);
						this.treeData[row,CCOL_STATESORT] = CIMG_OK.ToString(); 
						break;
					case "transient":
					case "noHARTcommunication":
						this.treeData.SetCellImage(row,this.treeData.Cols[CCOL_STATE].Index,this.imgLstState.Images[CIMG_TRANSIENT] as Image);
						this.treeData[row,CCOL_STATESORT] = CIMG_TRANSIENT.ToString(); 
						break;
					default:
						this.treeData.SetCellImage(row,this.treeData.Cols[CCOL_STATE].Index,this.imgLstState.Images[CIMG_NOCOMMUNICATION] as Image);
						this.treeData[row,CCOL_STATESORT] = CIMG_NOCOMMUNICATION.ToString(); 
						break;
				}
				
				// Do not show the tree mode if not required
				if (this.m_TreeMode)
				{
					// Module mit Kanalzahl 0 
					if(cdesc.Channel == 0)
					{
						this.treeData.Rows[row].Node.Level = 1;
					} else {    
						level = 2;
					
						desc = this.treeData.Rows[row-1].UserData as CDeviceDescription;
					
						if(desc == null)
						{
							level = 1;
						} else {
							if (desc.IOCard != cdesc.IOCard)
								level = 1;
						}

						this.treeData.Rows[row].Node.Level = level;
					}
				}
			}
			else
			{
				// Remove cell image if the state is unknown
				this.treeData.SetCellImage(row,this.treeData.Cols[CCOL_STATE].Index, null);
				// Row 1 gets no IO card, channel or state, and an empty STATESORT, so it sorts
				// apart from the "0"/"1"/"2" rows.
				this.treeData[row,CCOL_STATESORT] = "";
			}
		}
		#endregion private void AddTreeEntry()

		# region private void OnLabelChanged(...)
		/// <summary>
		/// Dispatches by the observed variable's identifier. Values that are not strings are
		/// ignored. Detail labels get a trailing colon, while grid headers and buttons take the
		/// text as is.
		/// </summary>
		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (!CCommonUsed.VarEquals(e.OldValue,e.NewValue))
			{
				// The headline is checked first in the else-if chain, so a headline variable equal
				// to one of the label variables would update only lblHeadline.
				if (e.DDIdentifier == this.m_HeadlineVariable.ToString() && e.NewValue is string) 
				{
					this.lblHeadline.Text = (string)e.NewValue;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_index.ToString() && e.NewValue is string) 
				{
					this.treeData[0,CCOL_INDEX] = (string)e.NewValue;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_iocard.ToString() && e.NewValue is string) 
				{
					this.treeData[0,CCOL_IOCARD] = (string)e.NewValue;
					this.lblIOCard.Text = ((string)e.NewValue) + ":";
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_channel.ToString() && e.NewValue is string) 
				{
					this.treeData[0,CCOL_CHANNEL] = (string)e.NewValue;
					this.lblChannel.Text = ((string)e.NewValue) + ":";
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_device.ToString() && e.NewValue is string) 
				{
					this.treeData[0,CCOL_DEVICE] = (string)e.NewValue;
					this.lblDevice.Text = ((string)e.NewValue) + ":";
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_longtag.ToString() && e.NewValue is string) 
				{
					this.treeData[0,CCOL_LONGTAG] = (string)e.NewValue;
					this.lblLongTag.Text = ((string)e.NewValue) + ":";
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_status.ToString() && e.NewValue is string) 
				{
					this.treeData[0,CCOL_STATE] = (string)e.NewValue;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_manufacturer.ToString() && e.NewValue is string) 
				{
					this.lblManufacturer.Text = ((string)e.NewValue) + ":";
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_refresh.ToString() && e.NewValue is string) 
				{
					this.btRefresh.Text = (string)e.NewValue;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_delete.ToString() && e.NewValue is string) 
				{
					this.btDelete.Text = (string)e.NewValue;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_checkbox_treemode.ToString() && e.NewValue is string) 
				{
					this.chkTreeMode.Text = (string)e.NewValue;
				}
			}
		}
		# endregion

		#region Properties
		/// <summary>
		/// Must be set before OnInitialized runs, because the observer is chosen there and is not
		/// re-registered when the value changes.
		/// </summary>
		internal DeviceDriver.enumTLO HeadlineVariable 
		{
			get { return this.m_HeadlineVariable;}
			set { this.m_HeadlineVariable = value;}
		}

		internal bool ButtonDeleteVisible 
		{
			get { return this.btDelete.Visible;}
			set { this.btDelete.Visible = value;}
		}

		#endregion

		#region Button click  events

		#region private void treeData_RowColChange
		private void treeData_RowColChange(object sender, EventArgs e)
		{
			// Ignores row changes during a rebuild or while a read is pending, so OnDeviceSelected
			// is not called with rows that are about to be replaced.
			if (!this.m_BlockUpdates && !this.m_DeviceListReadActive)
				this.UpdateSelectedRow();			
		}
		#endregion private void treeData_RowColChange

		/// <summary>
		/// Replaces the grid's own header-click sort. It records the clicked column and direction
		/// so later rebuilds can reapply them, and it sorts by the mapped hidden column.
		/// </summary>
		private void treeData_BeforeSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
		{
			int sortcol = 0;

			this.m_SortColumn = this.treeData.Cols[e.Col].Name;

			sortcol = this.GetSortColumn(this.m_SortColumn);

			this.m_SortDirection = e.Order;
				
			if (this.m_TreeMode) 
			{
				// In tree mode, only the children of row 1's node are sorted, which keeps the node
				// hierarchy intact.
				if (this.treeData.Rows.Count > 1) 
					this.treeData.Rows[1].Node.Sort(this.m_SortDirection, sortcol, sortcol);
			} 
			else 
			{
				this.treeData.Sort(this.m_SortDirection, sortcol);
			}

			// Do not sort default
			e.Handled = true;
		}

		/// <summary>
		/// A device was selected
		/// </summary>
		/// <param name="desc">The current active device description</param>
		protected virtual void OnDeviceSelected(CDeviceDescription desc)
		{
			// The card-251/channel-251 device shows no card or channel and can never be deleted.
			if (desc.IOCard == 251 && desc.Channel == 251)
			{
				this.txtIoCard.Text = "";
				this.txtChannel.Text = "";
				this.m_DeleteDevicePossible = false;
			}
			else
			{
				this.txtIoCard.Text = " " + desc.IOCard.ToString();
				this.txtChannel.Text = " " + desc.Channel.ToString();
				
				// Get the state to allow the deletion of the device from the network
				this.m_DeleteDevicePossible = desc.Status == "nocommunication" 
					|| desc.Status == "transient" 
                    || desc.Status == "noHARTcommunication";
			}

			// Show or hide the button for destroying the instrument	
			this.UpdateDeleteButton();

			// The leading space is added only to the displayed text.
			this.txtDevice.Text = " " + desc.DeviceName;
			this.txtLongTag.Text = " " + desc.LongTag;
			this.txtManufacturer.Text = " " + desc.ManufacturerName;

			// Overrides should call this base method, or the text boxes, delete state and
			// DeviceSelected event are not updated.
			if (this.DeviceSelected != null)
				this.DeviceSelected(this, desc);
		}

		/// <summary>
		/// Read the instruments from the bus into the list.
		/// </summary>
		private void btRefresh_Click(object sender, EventArgs e)
		{
			// Read all connected devices from the bus
			this.ReadList(true);
		}

		/// <summary>
		/// Delete the current selected instrument from the network.
		/// </summary>
		private void btDelete_Click(object sender, EventArgs e)
		{
			// The selection is read again at click time rather than taken from OnDeviceSelected,
			// with the same header and range check.
			int curSel = this.treeData.RowSel;

			if (curSel > 0 && curSel < this.treeData.Rows.Count)
			{
				CDeviceDescription desc = this.treeData.Rows[curSel].UserData as CDeviceDescription;

                if (desc != null)
                {
                    // The long address has to be written before the delete method runs, because
                    // the method call itself carries no argument identifying the device.
                    this.WriteValue(
                        DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(),
                        desc.LongAddress);

                    this.ExecuteObject(
                        DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_delete_sub_device),
                        null,
                        new EventHandler(OnDeleteSubDevice));
                }
			}
		}
		#endregion

		/// <summary>
		/// Switching modes changes levels, IsNode and the INDEX column, so the list is always fully
		/// rebuilt from m_InstrumentList.
		/// </summary>
		private void chkTreeMode_CheckedChanged(object sender, EventArgs e)
		{
			this.m_TreeMode = this.chkTreeMode.Checked;
			this.RefreshList(true);
		}

		private void timRefreshList_Tick(object sender, System.EventArgs e)
		{
			// Periodic reads ask for no full rebuild, so unchanged device sets only get their
			// cells patched. Reads are skipped while the GUI is locked or the control is being
			// disposed.
			if (!this.IsDisposed && !this.Disposing && !this.m_GuiLocked)
			{
				this.ReadList(false);
			}
		}
	}
}
