/*
 * Shows a list of field devices in a C1FlexGrid inside a user control derived from ctrlCustomBase,
 * either as a tree grouped by IO card and channel or as a flat list. XML text for a DeviceList or
 * an InstrumentItemList arrives through OnDeviceListChanged or OnInstrumentListChanged and passes
 * through the FloodProtect throttle. RunListChanged then deserializes it and hands it to
 * RefreshDeviceList or RefreshInstrumentList, which either rebuild all rows through AddTreeEntry
 * or update changed texts and icons in place. Column captions, button texts and status texts come
 * from dictionary entries observed in OnInitialized and are applied by OnLabelChanged. Status
 * icons, a blink timer for identification in progress and mouse-over tooltips show each row's
 * communication and device status, and a row change raises DeviceSelected unless m_BlockUpdates or
 * m_DeviceListReadActive is set while rows are rewritten or a list is awaited.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

using C1.Win.C1FlexGrid;
using SDKTYPELIBLib;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.Wgw.Pf.Serializable;
namespace PeltaNo
{
	/// <summary>
	/// Summary description for ctrlExplorerBase.
	/// </summary>
	public class ctrlExplorerBase : ctrlCustomBase
	{
		//
		// Tell the world what dictionary entry tags I need:
		//
		DeviceDriver.enumTLO[] _labelIds = 
			new DeviceDriver.enumTLO[] 
			{
                                        DeviceDriver.enumTLO.label_index,
                                        DeviceDriver.enumTLO.label_iocard,
                                        DeviceDriver.enumTLO.label_channel,
                                        DeviceDriver.enumTLO.label_device,
                                        DeviceDriver.enumTLO.label_longtag,
                                        DeviceDriver.enumTLO.label_manufacturer,
                                        DeviceDriver.enumTLO.label_status,
                                        DeviceDriver.enumTLO.label_button_refresh,
                                        DeviceDriver.enumTLO.label_button_export,
                                        DeviceDriver.enumTLO.label_button_import,
                                        DeviceDriver.enumTLO.label_button_apply,
                                        DeviceDriver.enumTLO.label_button_delete,
                                        DeviceDriver.enumTLO.label_no_communication_tooltip,
                                        DeviceDriver.enumTLO.label_checkbox_treemode,
                                        DeviceDriver.enumTLO.label_devicestatus,
                                        DeviceDriver.enumTLO.label_communication_status_communication_failure,
                                        DeviceDriver.enumTLO.label_communication_status_mote_operational,
                                        DeviceDriver.enumTLO.label_communication_status_duplicated_wired_device,
                                        DeviceDriver.enumTLO.label_communication_status_duplicated_longtag,
                                        DeviceDriver.enumTLO.label_communication_status_indetification_ongoing,
                                        DeviceDriver.enumTLO.label_communication_status_join_key_change_pending,
                                        
                                        // Device status text:
                                        DeviceDriver.enumTLO.en_device_specific_status_3_primary_variable_out_of_limits,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_non_primary_variable_out_of_limits,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_saturated,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_fixed,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_more_status_available,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_cold_start,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_configuration_changed,
                                        DeviceDriver.enumTLO.en_device_specific_status_3_device_malfunction,
                                        
			}	;


		/// <summary>
		/// Dictionary entry whose value becomes the headline text. OnInitialized reads it once:
		/// while it is still empty the top panel and the left separator are hidden, otherwise an
		/// observer is added for it.
		/// </summary>
		private DeviceDriver.enumTLO m_HeadlineVariable = DeviceDriver.enumTLO.empty;

		// func delegate to register
		protected delegate void DeviceSelectedDelegate(object sender, Device desc);
		// event to tell the world we have selected a new device
		protected event DeviceSelectedDelegate DeviceSelected;

		/// <summary>
		/// Column names used to address grid cells; each must match a Name in the ColumnInfo string
		/// set in InitializeFlexGrid. The *SORT names are hidden width-0 columns holding
		/// zero-padded or coded text, which GetSortColumn sorts on in place of the visible column.
		/// </summary>
		private const string CCOL_INDEX = "INDEX";
		public const string CCOL_DEVICE = "DEVICE";
        public const string CCOL_DEVICESTATUS = "DEVICESTATUS";
		private const string CCOL_IOCARD = "IOCARD";
		private const string CCOL_CHANNEL = "CHANNEL";
		protected const string CCOL_LONGTAG = "LONGTAG";
		public const string CCOL_STATE = "STATE";
        private const string CCOL_IOCARDSORT = "IOCARDSORT";
        private const string CCOL_CHANNELSORT = "CHANNELSORT";
        private const string CCOL_INDEXSORT = "INDEXSORT";
        private const string CCOL_STATESORT = "STATESORT";
		private const string CCOL_MANUFACTURER = "MANUFACTERER";
		protected const string CCOL_UNIQUEID = "UNIQUEID";

		private const int CIMG_OK = 0;
		private const int CIMG_TRANSIENT = 1;
		private const int CIMG_NOCOMMUNICATION = 2;
		private const int CIMG_OUTOFSPECIFICATION = 3;
		private const int CIMG_MAINTENANCE_REQUIRED = 4;

		/// <summary>
		/// Bit masks for the device status byte, tested in SetDeviceStatus.
		/// </summary>
		private const int _ciDeviceStatusFailure = 0x80;
		private const int _cideviceStatusOutOfSpecification = 0x01;

		/// <summary>
		/// Prefix of the value RequestDeviceList writes; a new Guid is appended each time, so the
		/// written value differs from the previous one.
		/// </summary>
		private const string _sRefreshOperatingModesHeader = "REFRESH";

		/// <summary>
		/// Flat copy of the items of the last deserialized list, in document order. It holds Device
		/// objects after a DeviceList and InstrumentItemType objects after an InstrumentItemList,
		/// and feeds both the flat view and the in-place text update.
		/// </summary>
		private ArrayList m_InstrumentList = null;

		#region Explorer Variables
		/// <summary>
		/// Last deserialized lists. _path is rebuilt from DeviceList.Path on each device list and
		/// is left untouched by instrument lists.
		/// </summary>
		private DeviceList _deviceList = null;
		private InstrumentItemList _instrumentList = null;
		public  ArrayList      _path = null;

		
		/// <summary>
		/// Maps a long address to its row item. It is rebuilt only on a full reload, and when two
		/// items share an address the first one added is kept.
		/// </summary>
		protected System.Collections.Hashtable _htDevices = new System.Collections.Hashtable();

        /// <summary>
        /// True shows the tree, false the flat list; changed by chkTreeMode or DisplayTableAsTree
        /// and applied on the next refresh.
        /// </summary>
        private bool m_TreeMode = true;

		

		protected System.Windows.Forms.Panel panelLeft;
		protected System.Windows.Forms.Panel panelLeftSep;
		/// <summary>
		/// Created by CreateFlexGrid in InitializeFlexGrid rather than in InitializeComponent. Row
		/// 0 is the header row and data rows start at 1, each carrying its Device or
		/// InstrumentItemType in UserData.
		/// </summary>
		protected C1.Win.C1FlexGrid.C1FlexGrid  treeData;
		/// <summary>
		/// Owns the image list, the refresh timer and both tooltips, and is handed to
		/// InitializeAutoRefresh.
		/// </summary>
		private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.CheckBox chkTreeMode;
		protected Panel panelButtons;
		protected Button ImportButton;
        protected Button ExportButton;
		protected Button RefreshButton;
		protected Button ApplyButton;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label lblHeadline;
		protected System.Windows.Forms.Panel panelDetail;
		private System.Windows.Forms.ImageList imgLstState;
		private System.Windows.Forms.ToolTip toolTipCommunicationStatus;
		private System.Windows.Forms.ToolTip toolTipDeviceStatus;

		/// <summary>
		/// _bBlinkIconTimerRuns tells whether _BlinkTimer's Tick handler is attached.
		/// _bBlinkIconShowToggle flips on each tick to show or hide the icon of rows still
		/// identifying.
		/// </summary>
		bool _bBlinkIconTimerRuns = false;
		bool _bBlinkIconShowToggle = true;
		#endregion

		#region DeviceList_Reading
		/// <summary>
		/// Set by ReadList and cleared in RunListChanged once a list was applied. While it is true,
		/// further ReadList calls return at once and treeData_RowColChange does not forward the
		/// selection.
		/// </summary>
		private bool m_DeviceListReadActive = false;
		/// <summary>
		/// Passed to the refresh methods as reloadlist; true forces a full rebuild of the rows.
		/// </summary>
		protected bool m_DeviceListReload = false;

		/// <summary>
		/// Prevents GridEvents from firing (during updates)
		/// </summary>
		private bool m_BlockUpdates = false;
		#endregion
		#region Sorting
		/// <summary>
		/// Visible column the user last sorted on, and its direction; each rebuild sorts again by
		/// these. In tree mode INDEX is replaced by LONGTAG, since INDEX is hidden there.
		/// </summary>
		private string m_SortColumn = CCOL_LONGTAG;
		private C1.Win.C1FlexGrid.SortFlags m_SortDirection = C1.Win.C1FlexGrid.SortFlags.Ascending;
                #endregion

		#region private fields
		/// <summary>
		/// Set in OnDeviceSelected for the last selected device.
		/// </summary>
		private bool m_DeleteDevicePossible = false;
		/// <summary>
		/// Created on first activation in ActivatBlinkTimer and reused afterwards.
		/// </summary>
		System.Windows.Forms.Timer _BlinkTimer = null;

		/// <summary>
		/// Tooltip texts indexed by bit number: slot n is shown when status bit 1&lt;&lt;n is set.
		/// OnLabelChanged fills communication slots 1 to 6 and device slots 0 to 7; slots still
		/// null are skipped.
		/// </summary>
		string [] _saCommunicationStatusTexts = new string[ 8 ];
		string [] _saDeviceStatusTexts = new string[ 8 ];
		/// <summary>
		/// Appended to the device-status tooltip whenever the communication status has bit value 2
		/// or 4 set.
		/// </summary>
		string _slabel_no_communication_tooltip = string.Empty;

		/// <summary>
		/// Once started, ticks every 30 seconds and calls ReadList(false) through
		/// timRefreshList_Tick.
		/// </summary>
		System.Windows.Forms.Timer timRefreshList;

		/// <summary>
		/// this class serializes any function to throttle datavalues coming in
		/// </summary>
		private class FloodProtect
		{
			/// <summary>
			/// Throttles calls to one delegate. The first Trigger calls it at once and opens a 100
			/// ms timer; Triggers while that timer runs only store their parameters, so only the
			/// latest set is passed on. A pending call fires on the tick where the count of waited
			/// ticks exceeds _fireHysteresis, and each Fire raises that threshold to h*2+2, capped
			/// at 50. Example: thresholds 2, 6, 14, 30 and 50 make successive delayed calls wait 3,
			/// 7, 15, 31 and 51 ticks.
			/// </summary>
			const int _FloodTimeDuration = 100;		// time in ms 

			/// <summary>
			/// The cap means a steady stream of triggers gets at most one call per 51 ticks, about
			/// five seconds.
			/// </summary>
			const int _FireHysteresisMax = 50;		// number of events which are fired from the timer
			const int _FireHysteresisGrowFactor = 2;// next event immidiately but harder
			const int _FireHysteresisGrowOffset = 2;// next event immidiately but harder

			/// <summary>
			/// Also sets how long a quiet timer keeps running: each tick without a new Trigger
			/// lowers it by one, and the timer stops at zero. Example: at 6 with no further
			/// triggers, the timer runs 6 more ticks.
			/// </summary>
			int _fireHysteresis = 0;				// start consuming from the start
			/// <summary>
			/// Ticks waited so far for the pending call; reset by each Fire.
			/// </summary>
			int _firePressure = 0;	

			/// <summary>
			/// Cleared by Shutdown, after which Trigger returns before reaching Fire.
			/// </summary>
			Delegate _protectedFunction = null;
			object[] _lastParameters = null;
			bool _retriggered = false;
			bool _shutdown = false;
			

			/// <summary>
			/// Non-null while a throttle window is open; Trigger uses this to choose between
			/// calling at once and only marking _retriggered.
			/// </summary>
			System.Windows.Forms.Timer _timer = null;
			/// <summary>
			/// Monitor locks are re-entrant, so Shutdown can call OnTimerTick while holding this
			/// lock. The delegate itself runs inside the lock.
			/// </summary>
			object _memberLock = new object();

			public FloodProtect(Delegate protectedFunction)
			{
				_protectedFunction = protectedFunction;
			}
			/// <summary>
			/// With no window open, the delegate runs synchronously on the caller's thread. The
			/// timer is a Windows Forms timer, so delayed calls run on the UI thread from
			/// OnTimerTick.
			/// </summary>
			public void Trigger(object[] parameters)
			{
				lock(_memberLock)
				{
					if (_shutdown)
						return;

					// Stored before the branch, so both an immediate call and a later delayed call
					// use these newest parameters.
					_lastParameters = parameters;
					
					if (_timer == null)
					{
						// if the timer was not running, perform the call
						Fire();
						
						// after that, start the timer to check for consecutive calls
						// 	during a time span of 100ms
						_timer = new System.Windows.Forms.Timer();
						_timer.Interval = _FloodTimeDuration;
						_timer.Tick += new EventHandler(OnTimerTick);
						_timer.Start();
					}
					else
					{
						// remember we needed a recall
						_retriggered = true;
					}
				}
			}

			/// <summary>
			/// Closes the window without running a pending call. With _shutdown set, OnTimerTick
			/// takes its cleanup branch and stops the timer, and the delegate and parameters are
			/// dropped; a second call does nothing.
			/// </summary>
			public void Shutdown()
			{
				lock(_memberLock)
				{
					if (!_shutdown)
					{
						_shutdown = true;
						OnTimerTick(null, null);

						_protectedFunction = null;
						_lastParameters = null;
					}
				}
			}


			/// <summary>
			/// Resets the waited ticks and the pending flag before invoking, so counting for the
			/// next call starts fresh. An exception from the delegate reaches the caller wrapped in
			/// TargetInvocationException.
			/// </summary>
			private void Fire()
			{
				// make sure that we never run for ever
				_fireHysteresis *= _FireHysteresisGrowFactor;
				_fireHysteresis += _FireHysteresisGrowOffset;
				_fireHysteresis = Math.Min( _fireHysteresis, _FireHysteresisMax );

				// reset internal counters and fire
				_firePressure = 0;
				_retriggered = false;
				_protectedFunction.DynamicInvoke(_lastParameters);
			}

			
			/// <summary>
			/// we use this timer to measure the time between calls to ListChanged. 
			/// used to throtle screen updates
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			/// <returns></returns>
			private void OnTimerTick(object sender, EventArgs e)
			{
				// While a call is pending, each tick counts up and fires once past the threshold
				// without lowering it; only quiet ticks lower the threshold.
				lock(_memberLock)
				{
					// check whether trigger is already pending
					if (_retriggered && !_shutdown)
					{
						//set internal loop counter
						if (++_firePressure > _fireHysteresis)
						{
							Fire();
						}
					}
					else
					{
						// clean up
						if (_fireHysteresis > 0)
							_fireHysteresis--;
						
						if (_timer != null)
						{
							// Stops on shutdown or when the threshold has worn down to zero; the
							// next Trigger then calls at once again.
							if (_shutdown || _fireHysteresis == 0)
							{
								try {
									_timer.Stop();
									_timer.Tick -= new EventHandler(this.OnTimerTick);
									_timer = null;
								}
								catch {}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// One throttle is shared by both list kinds, so a device list and an instrument list
		/// triggered in the same window collapse into whichever came last.
		/// </summary>
		FloodProtect _DeviceListChangedProtection = null;


		/// <summary>
		/// Sets of long tag texts (values are null) for rows the user expanded. _expandedDevices is
		/// reapplied after each rebuild; _expandedDeviceItems is read only through
		/// HasExpandedDeviceItems.
		/// </summary>
		private System.Collections.Hashtable _expandedDevices = new Hashtable();
		private System.Collections.Hashtable _expandedDeviceItems = new Hashtable();
		#endregion

		/// <summary>
		/// InitializeComponent must run first because InitializeFlexGrid adds the grid to
		/// panelLeft. The throttle is created before any list can arrive, and the row 0 header
		/// styling needs the grid to exist.
		/// </summary>
		public ctrlExplorerBase()
		{
			InitializeComponent();
			InitializeFlexGrid();

			_DeviceListChangedProtection = new FloodProtect(new delRunListChanged(RunListChanged));

			treeData.Rows[0].Style = treeData.Styles["Headline"];
            treeData.SetCellStyle(0, 0, "Headline");

            // mouse move handler für tool tip
			treeData.MouseMove += new MouseEventHandler(this.treeData_MouseMove);

			// The handler reads the node's Expanded state after the change, so it records
			// expansion as well as collapse.
			treeData.AfterCollapse += new RowColEventHandler(treeData_AfterCollapse);

			// Sets the initial enabled state from the GUI lock and the user's rights.
			EnableDisableUserInterface();
		}

		/// <summary>
		/// Constructor of the lists with a refresh button of their own (btRefresh_Click).
		/// </summary>
		/// <param name="expertbuttonflag">shows or hides the tree/list switch</param>
		public ctrlExplorerBase(bool expertbuttonflag)
			: this()
		{
			this.chkTreeMode.Visible = expertbuttonflag;
			this.RefreshButton.Visible = true;
			// With this constructor a click runs both RefreshButtonClicked, wired in
			// InitializeComponent, and btRefresh_Click.
			this.RefreshButton.Click += new EventHandler(this.btRefresh_Click);
		}

		/// <summary>
		/// Empty hook for subclasses; attached only by the bool constructor.
		/// </summary>
		protected virtual void btRefresh_Click(object sender, EventArgs e)
		{
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Stops the blink timer and shuts down the throttle, so no queued list update runs
				// on a disposed control.
				DeactivatBlinkTimer();
				if (_DeviceListChangedProtection != null)
				{
					_DeviceListChangedProtection.Shutdown();
					_DeviceListChangedProtection = null;
				}
			}
			
			base.Dispose( disposing );
		}
		/// <summary>
		/// Called from InitializeFlexGrid during the base constructor. An override therefore runs
		/// before the derived constructor body and can rely only on field initializers.
		/// </summary>
		protected virtual C1FlexGrid CreateFlexGrid()
		{
			return new C1FlexGrid();
		}
		#endregion Dispose
        
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
             

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlExplorerBase));
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.ImportButton = new System.Windows.Forms.Button();
            this.ExportButton = new System.Windows.Forms.Button();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.chkTreeMode = new System.Windows.Forms.CheckBox();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.panelLeftSep = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblHeadline = new System.Windows.Forms.Label();
            this.panelDetail = new System.Windows.Forms.Panel();
            this.imgLstState = new System.Windows.Forms.ImageList(this.components);
            this.timRefreshList = new System.Windows.Forms.Timer(this.components);
            this.toolTipDeviceStatus = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipCommunicationStatus = new System.Windows.Forms.ToolTip(this.components);
            this.panelLeft.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLeft.Controls.Add(this.panelButtons);
            this.panelLeft.Controls.Add(this.panelLeftSep);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeft.Location = new System.Drawing.Point(0, 32);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(896, 488);
            this.panelLeft.TabIndex = 3;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.ImportButton);
            this.panelButtons.Controls.Add(this.ExportButton);
            this.panelButtons.Controls.Add(this.ApplyButton);
            this.panelButtons.Controls.Add(this.chkTreeMode);
            this.panelButtons.Controls.Add(this.RefreshButton);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(14, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(878, 48);
            this.panelButtons.TabIndex = 4;
            // 
            // ImportButton
            // 
            this.ImportButton.Location = new System.Drawing.Point(0, 12);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(100, 24);
            this.ImportButton.TabIndex = 1;
            this.ImportButton.Text = "#IMPORT#";
            this.ImportButton.Visible = false;
            this.ImportButton.Click += new System.EventHandler(this.ImportButtonClicked);
            this.ImportButton.VisibleChanged += new System.EventHandler(this.Button_VisibleChanged);
            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(96, 12);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(100, 24);
            this.ExportButton.TabIndex = 2;
            this.ExportButton.Text = "#EXPORT#";
            this.ExportButton.Visible = false;
            this.ExportButton.Click += new System.EventHandler(this.ExportButtonClicked);
            this.ExportButton.VisibleChanged += new System.EventHandler(this.Button_VisibleChanged);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(288, 12);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(100, 24);
            this.ApplyButton.TabIndex = 4;
            this.ApplyButton.Text = "#APPLY#";
            this.ApplyButton.Visible = false;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButtonClicked);
            this.ApplyButton.VisibleChanged += new System.EventHandler(this.Button_VisibleChanged);
            // 
            // chkTreeMode
            // 
            this.chkTreeMode.Checked = true;
            this.chkTreeMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTreeMode.Location = new System.Drawing.Point(392, 18);
            this.chkTreeMode.Name = "chkTreeMode";
            this.chkTreeMode.Size = new System.Drawing.Size(104, 16);
            this.chkTreeMode.TabIndex = 5;
            this.chkTreeMode.Text = "#EXPERT#";
            this.chkTreeMode.Visible = false;
            this.chkTreeMode.VisibleChanged += new System.EventHandler(this.Button_VisibleChanged);
            this.chkTreeMode.CheckedChanged += new System.EventHandler(this.chkTreeMode_CheckedChanged);
            // 
            // RefreshButton
            // 
            this.RefreshButton.Location = new System.Drawing.Point(192, 12);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(100, 24);
            this.RefreshButton.TabIndex = 3;
            this.RefreshButton.Text = "#REFRESH#";
            this.RefreshButton.Visible = false;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButtonClicked);
            this.RefreshButton.VisibleChanged += new System.EventHandler(this.Button_VisibleChanged);
            // 
            // panelLeftSep
            // 
            this.panelLeftSep.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeftSep.Location = new System.Drawing.Point(0, 0);
            this.panelLeftSep.Name = "panelLeftSep";
            this.panelLeftSep.Size = new System.Drawing.Size(14, 484);
            this.panelLeftSep.TabIndex = 4;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblHeadline);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(896, 32);
            this.panelTop.TabIndex = 4;
            // 
            // lblHeadline
            // 
            this.lblHeadline.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeadline.Location = new System.Drawing.Point(5, 8);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(272, 24);
            this.lblHeadline.TabIndex = 0;
            this.lblHeadline.Text = "#HEADLINE\'";
            // 
            // panelDetail
            // 
            this.panelDetail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDetail.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDetail.Location = new System.Drawing.Point(896, 32);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(0, 488);
            this.panelDetail.TabIndex = 6;
            // 
            // imgLstState
            // 
            this.imgLstState.ImageSize = new System.Drawing.Size(16, 16);
            this.imgLstState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstState.ImageStream")));
            this.imgLstState.TransparentColor = System.Drawing.Color.Transparent;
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
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelTop);
            this.Name = "ctrlExplorerBase";
            this.Size = new System.Drawing.Size(896, 520);
            this.panelLeft.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		/// <summary>
		/// Builds the grid through CreateFlexGrid and sets it up between BeginInit and EndInit. It
		/// must run after InitializeComponent, which creates panelLeft.
		/// </summary>
		private void InitializeFlexGrid()
		{
			this.panelLeft.SuspendLayout();

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlExplorerBase));

			this.treeData = CreateFlexGrid();
			((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
			// 
			// treeData
			// 
			this.panelLeft.Controls.Add(this.treeData);
			// Child index 0 is docked last, so the Fill-docked grid takes only the space left by
			// panelButtons and panelLeftSep.
			this.panelLeft.Controls.SetChildIndex(this.treeData, 0);
			this.treeData.AllowEditing = false;
			this.treeData.AutoResize = false;
			// Eleven columns: the visible INDEX, LONGTAG, IOCARD, CHANNEL, DEVICE, STATE and
			// DEVICESTATUS, then the hidden STATESORT, IOCARDSORT, CHANNELSORT and INDEXSORT. The
			// names must stay in step with the CCOL constants.
			this.treeData.ColumnInfo = "11,0,0,0,0,85,Columns:0{Width:32;Name:\"INDEX\";Caption:\"Index\";AllowDragging:False;}\t1{Width:117;Name:\"LONGTAG\";Caption:\"Long Tag\";AllowDragging:False;AllowEditing:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t2{Width:46;Name:\"IOCARD\";Caption:\"IO-Card\";AllowDragging:False;}\t3{Width:49;Name:\"CHANNEL\";Caption:\"Channel\";AllowDragging:False;}\t4{Width:70;Name:\"DEVICE\";Caption:\"Device\";AllowDragging:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t5{Width:66;Name:\"STATE\";Caption:\"Status\";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t6{Width:64;Name:\"DEVICESTATUS\";Caption:\"Device Status\";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t7{Width:0;Name:\"STATESORT\";Visible:False;AllowResizing:False;}\t8{Width:0;Name:\"IOCARDSORT\";Visible:False;AllowResizing:False;}\t9{Width:0;Name:\"CHANNELSORT\";Visible:False;AllowResizing:False;}\t10{Width:0;Name:\"INDEXSORT\";Visible:False;AllowResizing:False;}\t";
			this.treeData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeData.ExtendLastCol = true;
			this.treeData.Location = new System.Drawing.Point(14, 32);
			this.treeData.Name = "treeData";
			// Starts with only the header row; the refresh methods remove everything after row 0
			// before rebuilding.
			this.treeData.Rows.Count = 1;
			this.treeData.Rows.DefaultSize = 17;
			this.treeData.Size = new System.Drawing.Size(878, 452);
			this.treeData.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{Border:Flat,1,ControlDark,Both;}\t";
			this.treeData.TabIndex = 2;
			this.treeData.TabStop = false;
			// Tree lines and expand images are drawn in column 1, the long tag column.
			this.treeData.Tree.Column = 1;
			this.treeData.Tree.Indent = 16;
			this.treeData.Tree.NodeImageCollapsed = (Image)resources.GetObject("treeData.Tree.NodeImageCollapsed");
			this.treeData.Tree.NodeImageExpanded = (Image)resources.GetObject("treeData.Tree.NodeImageExpanded");
			this.treeData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
			// BeforeSort replaces the grid's own sort; RowColChange drives the DeviceSelected
			// event.
			this.treeData.BeforeSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.treeData_BeforeSort);
			this.treeData.RowColChange += new System.EventHandler(this.treeData_RowColChange);
			this.treeData.Dock = System.Windows.Forms.DockStyle.Fill;
			((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();

			this.panelLeft.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		/// <summary>
		/// ReadList only records that a full reload is expected. The rows themselves come with the
		/// first value delivered to OnDeviceListChanged or OnInstrumentListChanged.
		/// </summary>
		protected override void OnInitialized()
		{
			// read the list initially (DO NOT use the imported parameter server)
			ReadList(true);

			if (m_HeadlineVariable == DeviceDriver.enumTLO.empty)
			{
				panelTop.Visible = false;
				panelLeftSep.Visible = false;
			}
			else
			{
				AddObserver(m_HeadlineVariable.ToString(), enumSDKStdAttributeObserver.SDKCV_LCL_VALUE, 
					  new ObserverValueChangedEventHandler(OnLabelChanged));
			}

			// Every entry of _labelIds gets the same handler; OnLabelChanged tells them apart by
			// DDIdentifier.
			foreach(DeviceDriver.enumTLO tlatId in this._labelIds)
			{
				AddObserver(tlatId.ToString(), 
					enumSDKStdAttributeObserver.SDKCV_LCL_VALUE, 
					new ObserverValueChangedEventHandler(OnLabelChanged));
			}

			InitializeAutoRefresh(this.components);
		}


		/// <summary>
		/// A locked GUI disables everything. Otherwise Export and Import need PrivateDialogEnabled,
		/// Apply needs DatasetModified, and the grid, Refresh and the tree checkbox are enabled.
		/// Example: unlocked, not expert and unmodified leaves the grid, Refresh and the checkbox
		/// enabled and the rest disabled.
		/// </summary>
		protected virtual void EnableDisableUserInterface()
		{
			bool userIsExpert = PrivateDialogEnabled();

            this.treeData.Enabled = !(m_GuiLocked);
		    this.ExportButton.Enabled = m_GuiLocked ? false : userIsExpert;
            this.ImportButton.Enabled = m_GuiLocked ? false : userIsExpert;
            this.RefreshButton.Enabled = !m_GuiLocked;
            this.ApplyButton.Enabled = (!m_GuiLocked && this.DatasetModified);
            this.chkTreeMode.Enabled = !m_GuiLocked;
		}

		/// <summary>
		/// Records the lock before EnableDisableUserInterface reads it.
		/// </summary>
		protected override void OnLockGuiChanged(bool locked)
		{
			m_GuiLocked = locked;
			this.EnableDisableUserInterface();
		}

		/// <summary>
		/// Uses the row under the mouse rather than the event's row, so a change made while the
		/// mouse is over the header or outside the cells (MouseRow 0 or below) is not recorded.
		/// </summary>
		private void treeData_AfterCollapse(object sender, RowColEventArgs e)
		{
			int mouseRow = treeData.MouseRow;
			if (mouseRow > 0)
			{
				if (treeData.Rows[mouseRow].Node.Expanded)
					this.UpdateExpandedDevices(mouseRow, ExpandAction.Expand);
				else
					this.UpdateExpandedDevices(mouseRow, ExpandAction.Collapse);
			}
		}


		/// <summary>
		/// (Injects the xml data read from the parameter server into the treeview-object.)
		/// Handles both the device list and the instrument list.
		/// </summary>
		private delegate void delRunListChanged(string xmlData, System.Type itemType);
		/// <summary>
		/// Runs through the throttle with the latest XML and its list type. Any other type is
		/// ignored but still clears m_DeviceListReadActive; if deserialization throws, the flag
		/// stays set.
		/// </summary>
		private void RunListChanged(string xmlData, Type itemType)
		{
			// deserialize 
			if (itemType == typeof(DeviceList))
			{
				RunDeviceListChanged(xmlData);
			}
			else if (itemType == typeof(InstrumentItemList))
			{
				RunInstrumentItemListChanged(xmlData);
			}
			m_DeviceListReadActive = false;	// the list has been read
		}

		/// <summary>
		/// Replaces m_InstrumentList and _path before filling them, so a list without devices or
		/// paths leaves them empty rather than stale. XmlResolver is null so the reader resolves no
		/// external resources.
		/// </summary>
		private void RunDeviceListChanged(string xmldata)
		{
			m_InstrumentList = new ArrayList();
			_path = new ArrayList();

			XmlSerializer serializer = new XmlSerializer(typeof(DeviceList));
			StringReader sr = new StringReader(xmldata);
			XmlTextReader tr = new XmlTextReader(sr);
			tr.XmlResolver = null;
			this._deviceList = (DeviceList) serializer.Deserialize(tr);
			if (this._deviceList.Device != null)
			{
				for(int i=0; i<this._deviceList.Device.Length; i++)
				{
					m_InstrumentList.Add(this._deviceList.Device[i]);
				}
			}

			if (this._deviceList.Path != null)
			{
				for (int i=0; i<this._deviceList.Path.Length; i++)
				{
					_path.Add(this._deviceList.Path[i]);
				} 
			}
			tr.Close();
			sr.Close();
			
			// m_DeviceListReload is whatever the last accepted ReadList stored; it is not reset
			// here.
			this.RefreshDeviceList(m_DeviceListReload);
		}

		/// <summary>
		/// Works like RunDeviceListChanged for an InstrumentItemList, except that _path is left as
		/// it was.
		/// </summary>
		private void RunInstrumentItemListChanged(string xmldata)
		{
			m_InstrumentList = new ArrayList();

			XmlSerializer serializer = new XmlSerializer(typeof(InstrumentItemList));
			StringReader sr = new StringReader(xmldata);
			XmlTextReader tr = new XmlTextReader(sr);
			tr.XmlResolver = null;
			this._instrumentList = (InstrumentItemList)serializer.Deserialize(tr);
			if (this._instrumentList.InstrumentItems != null)
			{
				for (int i=0; i<this._instrumentList.InstrumentItems.Length; i++)
				{
					m_InstrumentList.Add(this._instrumentList.InstrumentItems[i]);
				}
			}
			tr.Close();
			sr.Close();
			
			this.RefreshInstrumentList(m_DeviceListReload);

		}

		/// <summary>
		/// Null or empty XML is dropped. A value equal to the previous one does not reload but
		/// re-raises DeviceSelected for the selected row.
		/// </summary>
		protected void OnDeviceListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				// Do the actual update
				string xmlData = e.NewValue as string;
				if (xmlData != null && xmlData != "") 
				{
					// Parameters are packed in the order of delRunListChanged, since the throttle
					// calls it through DynamicInvoke.
					_DeviceListChangedProtection.Trigger( new object[]{xmlData,typeof(DeviceList)} );	// pass parameters as an array
				}
			}
			else
			{
				//Datenbank nicht verändert sie damit vorher selektierter Datensatz behalten werden sollte
				UpdateSelectedRow();
			}
		}

		/// <summary>
		/// Unlike OnDeviceListChanged, an empty string calls AddTreeFinished without touching the
		/// rows; null does nothing.
		/// </summary>
		protected void OnInstrumentListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				// Do the actual update
				string xmlData = e.NewValue as string;
				if (xmlData != null && xmlData != "") 
				{
					_DeviceListChangedProtection.Trigger( new object[]{xmlData,typeof(InstrumentItemList)} ); 
				}
				else if (xmlData == "")
				{
					//The instrument list is empty
					AddTreeFinished();
				}
			}
			else
			{
				//Datenbank nicht verändert sie damit vorher selektierter Datensatz behalten werden sollte
				UpdateSelectedRow();
			}
		}

		/// <summary>
		/// Maps a visible column to the column actually sorted. INDEX, IOCARD, CHANNEL and STATE
		/// use their hidden *SORT twins; any other name sorts on itself. Example: IO cards 5 and 12
		/// sort as text with "12" before "5", but their IOCARDSORT values "005" and "012" sort in
		/// numeric order.
		/// </summary>
		private int GetSortColumn(string colname)
		{
			int retVal = 0;
			switch (colname)
			{
				case CCOL_INDEX:
					retVal = this.treeData.Cols[CCOL_INDEXSORT].Index;
					break;
				case CCOL_IOCARD:
					retVal = this.treeData.Cols[CCOL_IOCARDSORT].Index;
					break;
				case CCOL_CHANNEL:
					retVal = this.treeData.Cols[CCOL_CHANNELSORT].Index;
					break;
				case CCOL_STATE:
					retVal = this.treeData.Cols[CCOL_STATESORT].Index;
					break;
				default:
					retVal = this.treeData.Cols[colname].Index;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Finds the selected Device and raises a corresponding event
		/// </summary>
        protected void UpdateSelectedRow()
		{
			// Only rows whose UserData is a Device raise the event; row 0 and out-of-range
			// selections are skipped.
			int rowSel = this.treeData.RowSel;
			// Make sure it's a valid row
			if (rowSel > 0 && rowSel < (treeData.Rows.Count)) 
			{
				// Actually, it should be an Instrument item
                Device desc = treeData.Rows[rowSel].UserData as Device;
				if (desc != null) 
				{
					// Fire the event
					OnDeviceSelected(desc);
				}
			}
		}

		/// <summary>
		/// Reads the list from the parameter server
		/// </summary>
		/// <param name="devicelistreload"></param>
		private void ReadList(bool devicelistreload)
		{
			// Only records the request. m_DeviceListReadActive stays true until the list has been
			// read (RunListChanged), so calls meanwhile return here at once.
			if (m_DeviceListReadActive) return;	// only read once at the same time

			m_DeviceListReadActive = true;
			// A later ReadList made while a read is active cannot change this flag, so the first
			// caller's choice holds until the list arrives.
			m_DeviceListReload = devicelistreload;
		}

	
		#region Baue den Baum auf

		/// <summary>
		/// Reads the list in memory into the actual Table
		/// </summary>
		/// <param name="reloadlist"></param>
		protected void RefreshDeviceList(bool reloadlist)
		{
			// Builds the row order, then either rebuilds all rows or only refreshes the texts of
			// the existing ones. Tree mode orders rows by key strings; flat mode keeps document
			// order.
			int index = 1;
			int i = 0;
            Device cdesc = null;
            Device pdesc = null;
			string tmp = "";
            string key = "";
			ArrayList rowslist = null;

			m_BlockUpdates = true;

			rowslist = new ArrayList();

			if (m_TreeMode)
			{
				SortedList tree = null;
				SortedList tree2 = null;
				
				tree = new SortedList();
				
				// Liste der Einträge aufbauen
				i = 0;
				// First key: card and channel zero-padded to three digits, then long address,
				// status and Id. Devices at card 251 and channel 251 start with spaces, which sort
				// ahead of the digits. Example: card 3, channel 1, status 2 and Id 7 give
				// "003_001_" + address + "002_7_" + long tag. SortedList.Add throws if two devices
				// produce the same key.
				while (this._deviceList.Device != null && i < this._deviceList.Device.Length)
				{
					cdesc = this._deviceList.Device[i];
					key = "";
					if (cdesc.Channel == 251 && cdesc.IOCard == 251)
					{
						key += "   _   ";
					}
					else
					{
						key += cdesc.IOCard.ToString("000") + "_" + cdesc.Channel.ToString("000") + "_" + cdesc.LongAddress;
					}
					key += cdesc.CommunicationStatus.ToString("000") + "_" + cdesc.Id + "_" + cdesc.LongTag;
					tree.Add(key, cdesc);
					i++;
				}


				tree2 = new SortedList();

				i = 0;
				while (i < tree.Count)
				{
					// The second pass inserts a group letter after the card, normally "A". A
					// channel-0 device with non-zero status that follows another channel-0 device
					// of the same card in the first order gets "B" when status & 6 is 2 or 4, and
					// "C" otherwise. Example: on card 3, "003_B_000_..." sorts after
					// "003_A_005_...", so such a device moves behind all channels of its card.
					cdesc = (Device)tree.GetByIndex(i);
					tmp = "A";
					if ((i>0) && (cdesc.Channel == 0) && (cdesc.CommunicationStatus != 0))
					{
						pdesc = (Device)tree.GetByIndex(i-1);
						if ((pdesc.Channel == 0) && (pdesc.IOCard == cdesc.IOCard))
						{
							if (((cdesc.CommunicationStatus&6) == 4) || ((cdesc.CommunicationStatus&6) == 2))
							{
								tmp = "B";
							}
							else
							{
								tmp = "C";
							}
						}
					}

					key = "";
					if (cdesc.Channel == 251 && cdesc.IOCard == 251)
					{
						key += "   _   ";
					}
					else
					{
						key += cdesc.IOCard.ToString("000") + "_" + tmp + "_" + cdesc.Channel.ToString("000") + "_" + cdesc.LongAddress;
					}
					key += "_" + cdesc.CommunicationStatus.ToString("000");
					key += "_" + cdesc.Id;
					tree2.Add(key, cdesc);

					i++;
				}

				// Konvertierung in Arraylist
				i = 0;
				while (i < tree2.Count)
				{
					rowslist.Add(tree2.GetByIndex(i));
					i++;
				}
			}
			else
			{
				// Flat mode keeps the order of the XML; the grid sort later applies the chosen
				// column.
				i = 0;
				while (i < this.m_InstrumentList.Count)
				{
					rowslist.Add(this.m_InstrumentList[i]);
					i++;
				}
			}

			treeData.SuspendLayout();
            // INDEX is shown only in flat mode. If its visibility does not match the current mode,
            // the mode changed since the last build, so the column is flipped and a full rebuild
            // forced.
            if (treeData.Cols[CCOL_INDEX].Visible == this.m_TreeMode)
            {
                treeData.Cols[CCOL_INDEX].Visible = !(this.m_TreeMode);
                reloadlist = true;
            }

			// Without a forced reload, the rows are kept only if the count matches and every row
			// still holds the same Id, Channel and IOCard at the same position; any difference
			// forces a rebuild.
			if (reloadlist == false)
			{
				// Überprüfen ob die Größe der Liste anders ist als vorher
				if (rowslist.Count != (treeData.Rows.Count - 1))
				{
					reloadlist = true;
				}

				// gleich lange Listen vergleichen nach mapping
				if (reloadlist == false)
				{
					i = 0;
					while (i < rowslist.Count) 
					{
						cdesc = (Device)rowslist[i];
						pdesc = (Device)treeData.Rows[i + 1].UserData;
						if (cdesc.Id != pdesc.Id || cdesc.Channel != pdesc.Channel || cdesc.IOCard != pdesc.IOCard)
						{
							reloadlist = true;
							break;
						}
						i++;
					}
				}
			}

			// if the list needs sorting again, then:
			if (reloadlist == true)
			{
                int index1 = 0;
				// Removes all data rows but keeps header row 0.
				if (treeData.Rows.Count > 1)
					treeData.Rows.RemoveRange(1, treeData.Rows.Count-1);

				//Hashtable für Select nach UniqueID pflegen
				this._htDevices.Clear();

				// Einträge aufbauen
				i = 0;
				while (i < rowslist.Count)
				{
                    cdesc = (Device)rowslist[i];
                    if (!this._htDevices.Contains(cdesc.LongAddress))
                        this._htDevices.Add(cdesc.LongAddress, cdesc);
					// AddTreeEntry fills the grid's last row without adding one, so a row has to
					// be appended before each call for the entry to land in a new row.
					AddTreeEntry(cdesc);
					i++;
				}

				// Slave collapsen
				if (m_TreeMode)
				{
					// In tree mode every level-1 node starts collapsed; RestoreDeviceExpansion
					// reopens the ones the user had expanded.
					index = 1;
					while (index < treeData.Rows.Count)
					{
						if (treeData.Rows[index].Node.Level == 1)
							treeData.Rows[index].Node.Expanded = false;
						index++;
					}

					// Row 1 holds the first entry and acts as the tree's root; sorting its node
					// orders the nodes beneath it on the mapped column while keeping the tree
					// structure.
					if (m_SortColumn == CCOL_INDEX)
					{
						m_SortColumn = CCOL_LONGTAG;
					}
					index1 = GetSortColumn(m_SortColumn);
					if (treeData.Rows.Count > 1)
						treeData.Rows[1].Node.Sort(m_SortDirection, index1, index1);
				}
				else
				{
					index1 = GetSortColumn(m_SortColumn);
					treeData.Sort(m_SortDirection, index1);
				}

				// The sort glyph is shown on the visible column even when the data was sorted on
				// its hidden twin.
				this.treeData.ShowSortAt(m_SortDirection, this.treeData.Cols[m_SortColumn].Index);

				// Runs after the collapse and the sort because it finds rows by long tag text, not
				// by position.
				RestoreDeviceExpansion();

				// Only a full rebuild calls AddTreeFinished.
				AddTreeFinished();
			}
			else
			{
				// Nur die Texte aktualisieren
				i = 0;
				// In-place update: each item is matched to a row by Id with a linear scan.
				// UserData is always replaced, while the name, long tag and state icon are
				// rewritten only when they differ, and the state icon only from row 2 on. The
				// device-status icon keeps what AddTreeEntry drew.
				while (i < this.m_InstrumentList.Count)
				{
					cdesc = (Device)this.m_InstrumentList[i];
					index = 1;
					while (index < treeData.Rows.Count) 
					{
						pdesc = (Device)treeData.Rows[index].UserData;
						if (pdesc.Id == cdesc.Id)
						{
							treeData.Rows[index].UserData = cdesc;
							if (pdesc.DeviceName != cdesc.DeviceName)
								treeData[index, CCOL_DEVICE] = cdesc.DeviceName;
							if (pdesc.LongTag != cdesc.LongTag)
								treeData[index, CCOL_LONGTAG] = cdesc.LongTag;
							if (index > 1 && pdesc.CommunicationStatus != cdesc.CommunicationStatus)
								SetRowCommunicationStatusImage(index, cdesc.CommunicationStatus);
							break;
						}
						index++;
					}
					i++;
				}
			}
			treeData.ResumeLayout();

			// RowColChange events raised while rows were rewritten were ignored; the selection is
			// reported once below instead.
			m_BlockUpdates = false;

			// Finally, refresh what is displayed
			UpdateSelectedRow();
		}

		/// <summary>
		/// Reads the list in memory into the actual Table
		/// </summary>
		/// <param name="reloadlist"></param>
		protected void RefreshInstrumentList(bool reloadlist)
		{
			// Works like RefreshDeviceList for InstrumentItemType rows, with DeviceId in place of
			// Id, DeviceTypeName as the device text and the long address built by GetLongAddress.
			int index = 1;
			int i = 0;
            InstrumentItemType cdesc = null;
            InstrumentItemType pdesc = null;
			string tmp = "";
            string key = "";
			ArrayList rowslist = null;

			m_BlockUpdates = true;

			rowslist = new ArrayList();

			if (m_TreeMode)
			{
				SortedList tree = null;
				SortedList tree2 = null;
				
				tree = new SortedList();
				
				// Liste der Einträge aufbauen
				i = 0;
				while (this._instrumentList.InstrumentItems != null && i <  this._instrumentList.InstrumentItems.Length)
				{
					cdesc = this._instrumentList.InstrumentItems[i];
					key = "";
					if (cdesc.Channel == 251 && cdesc.IOCard == 251)
					{
						key += "   _   ";
					}
					else
					{
						key += cdesc.IOCard.ToString("000") + "_" + cdesc.Channel.ToString("000") + "_" + this.GetLongAddress(cdesc);
					}
					key += cdesc.CommunicationStatus.ToString("000") + "_" + cdesc.DeviceId + "_" + cdesc.LongTag;
					tree.Add(key, cdesc);
					i++;
				}
				
				
				tree2 = new SortedList();
				
				i = 0;
				while (i < tree.Count)
				{
					cdesc = (InstrumentItemType)tree.GetByIndex(i);
					tmp = "A";
					if ((i>0) && (cdesc.Channel == 0) && (cdesc.CommunicationStatus != 0))
					{
						pdesc = (InstrumentItemType)tree.GetByIndex(i-1);
						if ((pdesc.Channel == 0) && (pdesc.IOCard == cdesc.IOCard))
						{
							if (((cdesc.CommunicationStatus&6) == 4) || ((cdesc.CommunicationStatus&6) == 2))
							{
								tmp = "B";
							}
							else
							{
								tmp = "C";
							}
						}
					}

					key = "";
					if (cdesc.Channel == 251 && cdesc.IOCard == 251)
					{
						key += "   _   ";
					}
					else
					{
						key += cdesc.IOCard.ToString("000") + "_" + tmp + "_" + cdesc.Channel.ToString("000") + "_" + this.GetLongAddress(cdesc);
					}
					key += "_" + cdesc.CommunicationStatus.ToString("000");
					key += "_" + cdesc.DeviceId;
					tree2.Add(key, cdesc);
					
					i++;
				}
				
				// Konvertierung in Arraylist
				i = 0;
				while (i < tree2.Count)
				{
					rowslist.Add(tree2.GetByIndex(i));
					i++;
				}
			}
			else
			{
				i = 0;
				while (i < this.m_InstrumentList.Count)
				{
					rowslist.Add(this.m_InstrumentList[i]);
					i++;
				}
			}
			
			treeData.SuspendLayout();
            if (treeData.Cols[CCOL_INDEX].Visible == this.m_TreeMode)
            {
                treeData.Cols[CCOL_INDEX].Visible = !(this.m_TreeMode);
                reloadlist = true;
            }

			if (reloadlist == false)
			{
				// Überprüfen ob die Größe der Liste anders ist als vorher
				if (rowslist.Count != (treeData.Rows.Count - 1))
				{
					reloadlist = true;
				}

				// gleich lange Listen vergleichen nach mapping
				if (reloadlist == false)
				{
					i = 0;
					while (i < rowslist.Count) 
					{
						cdesc = (InstrumentItemType)rowslist[i];
						pdesc = (InstrumentItemType)treeData.Rows[i + 1].UserData;
						if (cdesc.DeviceId != pdesc.DeviceId || cdesc.Channel != pdesc.Channel || cdesc.IOCard != pdesc.IOCard)
						{
							reloadlist = true;
							break;
						}
						i++;
					}
				}
			}

			// if the list needs sorting again, then:
			if (reloadlist == true)
			{
                int index1 = 0;
				if (treeData.Rows.Count > 1)
					treeData.Rows.RemoveRange(1, treeData.Rows.Count-1);
				
				//Hashtable für Select nach UniqueID pflegen
				this._htDevices.Clear();
				
				// Einträge aufbauen
				i = 0;
				while (i < rowslist.Count)
				{
					cdesc = (InstrumentItemType)rowslist[i];
					// The key is built by GetLongAddress, so it matches the addresses used in the
					// sort keys.
					if (!this._htDevices.Contains(this.GetLongAddress(cdesc)))
						this._htDevices.Add(this.GetLongAddress(cdesc), cdesc);
					AddTreeEntry(cdesc);
					i++;
				}
				
				// Slave collapsen
				if (m_TreeMode)
				{
					index = 1;
					while (index < treeData.Rows.Count)
					{
						if (treeData.Rows[index].Node.Level == 1)
							treeData.Rows[index].Node.Expanded = false;
						index++;
					}

					if (m_SortColumn == CCOL_INDEX)
					{
						m_SortColumn = CCOL_LONGTAG;
					}
					index1 = GetSortColumn(m_SortColumn);
					if (treeData.Rows.Count > 1)
						treeData.Rows[1].Node.Sort(m_SortDirection, index1, index1);
				}
				else
				{
					index1 = GetSortColumn(m_SortColumn);
					treeData.Sort(m_SortDirection, index1);
				}

				this.treeData.ShowSortAt(m_SortDirection, this.treeData.Cols[m_SortColumn].Index);
				
				RestoreDeviceExpansion();
				
				AddTreeFinished();
			}
			else
			{
				// Nur die Texte aktualisieren
				i = 0;
				while (i < this.m_InstrumentList.Count)
				{
					cdesc = (InstrumentItemType)this.m_InstrumentList[i];
					index = 1;
					while (index < treeData.Rows.Count) 
					{
						pdesc = (InstrumentItemType)treeData.Rows[index].UserData;
						if (pdesc.DeviceId == cdesc.DeviceId)
						{
							treeData.Rows[index].UserData = cdesc;
							if (pdesc.DeviceTypeName != cdesc.DeviceTypeName)
								treeData[index, CCOL_DEVICE] = cdesc.DeviceTypeName;
							if (pdesc.LongTag != cdesc.LongTag)
								treeData[index, CCOL_LONGTAG] = cdesc.LongTag;
							// Blinking in HandleBlinkStatus needs the row's UserData to be a
							// Device.
							if (index > 1 && pdesc.CommunicationStatus != cdesc.CommunicationStatus)
								SetRowCommunicationStatusImage(index, cdesc.CommunicationStatus);
							break;
						}
						index++;
					}
					i++;
				}
			}
			treeData.ResumeLayout();
			
			m_BlockUpdates = false;
			
			// Finally, refresh what is displayed
			UpdateSelectedRow();
		}




        /// <summary>
        /// Four upper-case hex digits of the expanded device type code followed by six of the
        /// device id. Example: type code 0x1A2B and id 255 give "1A2B0000FF"; values wider than
        /// those widths add digits.
        /// </summary>
        public string GetLongAddress(InstrumentItemType item)
        {
            string longaddress = item.ExpandedDeviceTypeCode.ToString("X4") + item.DeviceId.ToString("X6");
            return longaddress;
        }


		#endregion

		#region Expanding rows
		/// <summary>
		/// Direction recorded by UpdateExpandedState.
		/// </summary>
		protected enum ExpandAction
		{
			Expand,
			Collapse
		};

		/// <summary>
		/// True when the row's long tag is in _expandedDeviceItems, which only
		/// UpdateExpandedDeviceItems fills; a null cell gives false.
		/// </summary>
		protected bool HasExpandedDeviceItems(int row)
		{
			bool expanded = false;
			object lt = treeData[row, CCOL_LONGTAG];
			if (lt != null)
			{
				string value = lt.ToString();
				lock(_expandedDeviceItems)
				{
					expanded = value != null && _expandedDeviceItems.ContainsKey(value);
				}
			}
			return expanded;
		}

		protected void UpdateExpandedDeviceItems(int row, ExpandAction action)
		{
			UpdateExpandedState(_expandedDeviceItems, row, action);
		}

		private void UpdateExpandedDevices(int row, ExpandAction action)
		{
			UpdateExpandedState(_expandedDevices, row, action);
		}

		/// <summary>
		/// Adds or removes the row's long tag text in the given set. Expanding twice keeps one
		/// entry, collapsing an absent tag does nothing, and a null cell is ignored; rows sharing a
		/// long tag share one entry.
		/// </summary>
		private void UpdateExpandedState(Hashtable table, int row, ExpandAction action)
		{
			string value = null;
			object lt = treeData[row, CCOL_LONGTAG];
			if (lt != null)
				value = lt.ToString();

			if (value != null)
			{
				lock(table)
				{
					if (action == ExpandAction.Expand)
					{
						if (!table.ContainsKey(value))
							table.Add(value, null);
					}
					else if (table.ContainsKey(value))
					{
						table.Remove(value);
					}
				}
			}
		}

		/// <summary>
		/// Only expands: rows not in the set keep the state the rebuild left them in.
		/// </summary>
		private void RestoreDeviceExpansion()
		{
			for(int row = 1; row < treeData.Rows.Count; row++) 
			{
				object lt = treeData[row, CCOL_LONGTAG];
				if (lt != null) 
				{
					string value = lt.ToString();
					if (value != null) 
					{
						lock(_expandedDevices) 
						{
							if (_expandedDevices.ContainsKey(value) &&	treeData.Rows[row].Node != null) 
							{
								treeData.Rows[row].Node.Expanded = true;
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Besonderheit: Vorher wurde geprüft ob sich hinter dem Status im PS etwas geändert hat. Das Setzen ist unbedingt notwenig wegen blink oder nicht unter anderem wegen des ToolTip-Texts als Hinweis auf online/offline.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="communicationStatus"></param>
		private void SetRowCommunicationStatusImage(int row, uint communicationStatus)
		{
			// Icon by priority: bit 64 gives image 4, else bit 2 gives image 2, else any of bits
			// 4, 8 or 16 (mask 28) gives image 1, else image 0. Example: status 66 gives 4, status
			// 10 gives 2, status 8 gives 1.
			int icon;
			string spStatus;

			// Rows identifying while online are drawn by HandleBlinkStatus, which also writes
			// STATESORT.
			if( HandleBlinkStatus( row ) )
				return;

			// Status setzen
			if ((communicationStatus & 64) != 0)		// 0100 0000
				icon = 4; //  PLCD
			else if ((communicationStatus&2) == 2)	// not on line
				icon = 2; // := Communication failure
			else if ( ( communicationStatus & 28 ) != 0 )
				icon = 1; // := Performing Update 
			else
				icon = 0; // := ok

			treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, imgLstState.Images[icon]);

			// STATESORT gets the icon number as a single digit of text, so sorting on STATE groups
			// rows by icon in numeric order.
			spStatus = icon.ToString();

			treeData[row, CCOL_STATESORT] = spStatus;
		}

		/// <summary>
		/// A row blinks when it is in range and its UserData is a Device not on card 251, with
		/// status bit 2 clear and bit 32 set. Example: status 32 blinks; status 34 does not and
		/// gets the failure icon instead. Blinking rows always sort as "1", whatever the current
		/// toggle.
		/// </summary>
		private bool HandleBlinkStatus(int row)
		{
			bool bRet = false;

			if( row > 0 && row < (treeData.Rows.Count) )
			{
                Device deviceInfo = treeData.Rows[row].UserData as Device;
				if( ( deviceInfo != null ) &&
					( deviceInfo.IOCard != 251 ) &&
					// status online but indetification ongoing?
					( ( deviceInfo.CommunicationStatus & 2 ) == 0 ) && 
					// CSTAT_IDENTIFICATION_ONGOING
					( deviceInfo.CommunicationStatus & 32 ) != 0 )
				{
					bRet = true;
					// toggle icon show
					if( _bBlinkIconShowToggle )
						treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, imgLstState.Images[1]);// update
					else
						treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, null );

					// write always sorting value ( not dependings on toggling )
					treeData[row, CCOL_STATESORT] = 1.ToString();

					ActivatBlinkTimer();
				}
			}

			return bRet;
		}

		
		/// <summary>
		/// Guarded by _bBlinkIconTimerRuns, so the Tick handler is attached once per activation and
		/// detached in DeactivatBlinkTimer; nothing starts once Released is true.
		/// </summary>
		private void ActivatBlinkTimer()
		{
			if( !_bBlinkIconTimerRuns && !Released )
			{
				_bBlinkIconTimerRuns = true;

				if( _BlinkTimer == null )
				{
					_BlinkTimer = new System.Windows.Forms.Timer();
					_BlinkTimer.Interval = 500; // 0.5s
				}
				_BlinkTimer.Tick += new EventHandler(this.BlinkTimer_Tick);
				_BlinkTimer.Start();
			}
		}
		private void DeactivatBlinkTimer()
		{
			if( _bBlinkIconTimerRuns )
			{
				_bBlinkIconTimerRuns = false;

				if( _BlinkTimer != null)
				{
					_BlinkTimer.Tick -= new EventHandler(this.BlinkTimer_Tick);
					_BlinkTimer.Stop();
				}
			}
		}

		/// <summary>
		/// Flips the toggle, then redraws every blinking row through HandleBlinkStatus. If no row
		/// blinks any more, or the control is Released, the timer is stopped. HandleBlinkStatus's
		/// call to ActivatBlinkTimer has no effect here, because the timer is already marked
		/// running.
		/// </summary>
		private void BlinkTimer_Tick(object sender, System.EventArgs e)
		{
			if( _bBlinkIconTimerRuns )
			{
				// handle next toggling of icons
				bool bActive = false;

				if( !Released )
				{
					// toggle on/off infos
					_bBlinkIconShowToggle = _bBlinkIconShowToggle ? false : true;

					// through all flexgrid rows
					for( int row = 1; treeData != null && row < (treeData.Rows.Count); row++ )
					{
						if( HandleBlinkStatus( row ) )
							bActive = true;
					}
				}
				if( !bActive )
					DeactivatBlinkTimer();
			}
		}
           
		#region Gitter füllen
		/// <summary>
		/// Event func, after tree was filled to update current selected device. (not used in this class)
		/// </summary>
		protected virtual void AddTreeFinished()
		{
		}

		/// <summary>
		/// Adds a Row to the (device) tree. This is actually necessary to override!
		/// </summary>
		/// <param name="cdesc"></param>
		protected virtual void AddTreeEntry(Device cdesc)
		{
			// Row 1 gets index, name and long tag only, and its state image is cleared. Later rows
			// also get card, channel, their sort texts, both status icons and, in tree mode, a
			// level. INDEX shows the position from 0 and INDEXSORT the same value as two hex
			// digits: row 12 gives 11 and "0B".
			int index = 0;
            Device desc = null;

			// Spalte INDEX wird später benutzt für sortieren
			index = treeData.Rows.Count - 1;
			treeData[index, CCOL_INDEX] = index - 1;
			treeData[index, CCOL_INDEXSORT] = (index - 1).ToString("X2");
			treeData[index, CCOL_DEVICE] = cdesc.DeviceName;
			treeData[index, CCOL_LONGTAG] = cdesc.LongTag.TrimEnd(new char[] {'\0'}); // remove trailing zero char

			treeData.Rows[index].IsNode = m_TreeMode;
			treeData.Rows[index].UserData = cdesc;

			if (index > 1)
			{
				treeData[index, CCOL_IOCARD] = cdesc.IOCard.ToString();
				treeData[index, CCOL_CHANNEL] = cdesc.Channel.ToString();

				treeData[index, CCOL_IOCARDSORT] = cdesc.IOCard.ToString("000");
				treeData[index, CCOL_CHANNELSORT] = cdesc.Channel.ToString("000");

				SetRowCommunicationStatusImage(index, cdesc.CommunicationStatus);
				// Convert.ToByte throws OverflowException if DeviceStatus is outside 0 to 255.
				SetDeviceStatus(index, Convert.ToByte(cdesc.DeviceStatus));

				// Level rule: channel 0 is level 1. Other channels are level 2 when the previous
				// row is a Device on the same card, else level 1. Example: card 3 channel 0 is
				// level 1, card 3 channel 2 is level 2, and card 4 channel 1 after it is level 1.
				if (m_TreeMode)
				{
					// Level muss angepasst werden
					if (cdesc.Channel == 0)
					{
						treeData.Rows[index].Node.Level = 1;
					}
					else
					{
						int level = 2;
						
						desc = treeData.Rows[index-1].UserData as Device;
						if (desc == null)
						{
							level = 1;
						}
						// Hier wird auf IOCard unterschieden, im Rahmen der Feldbusintegration
						// wird es bei 2 Masteren auf jeden Fall auf den Masternamen als
						// Basisschlüssel umgestellt werden müssen.
						else if (desc.IOCard != cdesc.IOCard)
						{
							level = 1;
						}
						treeData.Rows[index].Node.Level = level;
					}
				}
			}
			else
			{
				treeData.SetCellImage(index, this.treeData.Cols[CCOL_STATE].Index, null);
				treeData[index, CCOL_STATESORT] = "";
			}  
		}

		/// <summary>
		/// Adds a Row to the (device) tree
		/// </summary>
		/// <param name="cdesc"></param>
        protected virtual void AddTreeEntry(InstrumentItemType cdesc)
        {
            // Works like the Device overload, with DeviceTypeName as the device text and the
            // previous row checked as InstrumentItemType.
            int index = 0;
            InstrumentItemType desc = null;

            // Spalte INDEX wird später benutzt für sortieren
            index = treeData.Rows.Count - 1;
            treeData[index, CCOL_INDEX] = index - 1;
            treeData[index, CCOL_INDEXSORT] = (index - 1).ToString("X2");
            treeData[index, CCOL_DEVICE] = cdesc.DeviceTypeName;
            treeData[index, CCOL_LONGTAG] = cdesc.LongTag.TrimEnd(new char[] { '\0' }); // remove trailing zero char

            treeData.Rows[index].IsNode = m_TreeMode;
            treeData.Rows[index].UserData = cdesc;

            if (index > 1)
            {
                treeData[index, CCOL_IOCARD] = cdesc.IOCard.ToString();
                treeData[index, CCOL_CHANNEL] = cdesc.Channel.ToString();

                treeData[index, CCOL_IOCARDSORT] = cdesc.IOCard.ToString("000");
                treeData[index, CCOL_CHANNELSORT] = cdesc.Channel.ToString("000");

                SetRowCommunicationStatusImage(index, cdesc.CommunicationStatus);
                SetDeviceStatus(index, Convert.ToByte(cdesc.DeviceStatus));

                if (m_TreeMode)
                {
                    // Level muss angepasst werden
                    if (cdesc.Channel == 0)
                    {
                        treeData.Rows[index].Node.Level = 1;
                    }
                    else
                    {
                        int level = 2;

                        desc = treeData.Rows[index - 1].UserData as InstrumentItemType;
                        if (desc == null)
                        {
                            level = 1;
                        }
                        // Hier wird auf IOCard unterschieden, im Rahmen der Feldbusintegration
                        // wird es bei 2 Masteren auf jeden Fall auf den Masternamen als
                        // Basisschlüssel umgestellt werden müssen.
                        else if (desc.IOCard != cdesc.IOCard)
                        {
                            level = 1;
                        }
                        treeData.Rows[index].Node.Level = level;
                    }
                }
            }
            else
            {
                treeData.SetCellImage(index, this.treeData.Cols[CCOL_STATE].Index, null);
                treeData[index, CCOL_STATESORT] = "";
            }
        }

		#endregion


		/// <summary>
		/// This event func gets the variables that are required in the dictionary
		/// (The event does not care which variability he listens to - that is why we need 
		/// to check the variability here.)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Only a changed, non-null string is applied. The headline identifier is tested first,
			// so it wins if it equals one of the label ids. Slot numbers match status bits: the
			// communication failure text in slot 1 belongs to bit 2, which
			// SetRowCommunicationStatusImage treats as offline, and identification ongoing in slot
			// 5 belongs to bit 32, which HandleBlinkStatus blinks for.
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue)) 
			{
				// Do the actual update
				string newValue = e.NewValue as string;
				if (newValue != null) 
				{
					if (e.DDIdentifier == m_HeadlineVariable.ToString()) 
					{
						lblHeadline.Text = newValue;
					}
					else if  (e.DDIdentifier == DeviceDriver.enumTLO.label_index.ToString()) 
					{
						treeData[0, CCOL_INDEX] = newValue;
					}
					else if  (e.DDIdentifier == DeviceDriver.enumTLO.label_iocard.ToString()) 
					{
						treeData[0, CCOL_IOCARD] = newValue;
					}
					else if  (e.DDIdentifier == DeviceDriver.enumTLO.label_channel.ToString()) 
					{
						treeData[0, CCOL_CHANNEL] = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_device.ToString()) 
					{
						treeData[0, CCOL_DEVICE] = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_longtag.ToString()) 
					{
						treeData[0, CCOL_LONGTAG] = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_status.ToString()) 
					{
						treeData[0, CCOL_STATE] = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_export.ToString()) 
					{
						this.ExportButton.Text = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_import.ToString()) 
					{
						this.ImportButton.Text = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_refresh.ToString()) 
					{
						this.RefreshButton.Text = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_apply.ToString()) 
					{
						this.ApplyButton.Text = newValue;
					}
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_checkbox_treemode.ToString()) 
					{
						chkTreeMode.Text = newValue;
					}
                    else if (e.DDIdentifier == DeviceDriver.enumTLO.label_devicestatus.ToString())
                    {
                        treeData[0, CCOL_DEVICESTATUS] = newValue;
                    }
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_communication_failure.ToString())
						_saCommunicationStatusTexts[1] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_mote_operational.ToString())
						_saCommunicationStatusTexts[2] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_duplicated_wired_device.ToString())
						_saCommunicationStatusTexts[3] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_duplicated_longtag.ToString())
						_saCommunicationStatusTexts[4] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_indetification_ongoing.ToString())
						_saCommunicationStatusTexts[5] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_join_key_change_pending.ToString())
						_saCommunicationStatusTexts[6] = newValue;

					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_primary_variable_out_of_limits.ToString())
						_saDeviceStatusTexts[0] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_non_primary_variable_out_of_limits.ToString())
						_saDeviceStatusTexts[1] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_saturated.ToString())
						_saDeviceStatusTexts[2] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_fixed.ToString())
						_saDeviceStatusTexts[3] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_more_status_available.ToString())
						_saDeviceStatusTexts[4] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_cold_start.ToString())
						_saDeviceStatusTexts[5] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_configuration_changed.ToString())
						_saDeviceStatusTexts[6] = newValue;
					else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_device_malfunction.ToString())
						_saDeviceStatusTexts[7] = newValue;

					else if (e.DDIdentifier == DeviceDriver.enumTLO.label_no_communication_tooltip.ToString())
						_slabel_no_communication_tooltip = newValue;
				}
			}
		}

		private void treeData_MouseMove(object sender, MouseEventArgs e)
		{
            bool bToolTipSetCom = false;
            bool bToolTipSetDev = false;
            // Tooltips appear only for data rows from 2 on, matching the rows that carry status
            // icons.
            if (treeData.MouseRow > 1 && treeData.MouseRow < treeData.Rows.Count)
			{
				if (treeData.MouseCol == treeData.Cols[CCOL_STATE].Index)
				{
                    // Only Device rows get a tooltip; other UserData leaves both tooltips switched
                    // off below.
                    Device deviceInfo = treeData.Rows[treeData.MouseRow].UserData as Device;
					if (deviceInfo != null)
					{
						uint status = deviceInfo.CommunicationStatus;
						if (status != 0)	// a state is displayed
						{
                            bToolTipSetCom = true;
							string toolTipMessage = string.Empty;
							// Bits 1 to 6 (masks 2 to 64) pick communication texts. Example:
							// status 34 joins slot 1 and slot 5 with a line break.
							for( int iTestBit=1,testMask=iTestBit<<1; iTestBit<=6; iTestBit++, testMask<<=1)
                                if((status&testMask)!=0 && _saCommunicationStatusTexts[iTestBit]!=null)
								{
									if(toolTipMessage!=string.Empty)
										toolTipMessage += "\r\n";
									toolTipMessage += _saCommunicationStatusTexts[iTestBit];
								}

							// The text is set only while the tooltip is inactive, so it stays
							// fixed until the mouse leaves the cell and the tooltip is switched
							// off below.
							if(!toolTipCommunicationStatus.Active)
								toolTipCommunicationStatus.SetToolTip( treeData, toolTipMessage );
						}
					}
				}

                if (treeData.MouseCol == treeData.Cols[CCOL_DEVICESTATUS].Index)
                {
                    Device deviceInfo = treeData.Rows[treeData.MouseRow].UserData as Device;
                    if (deviceInfo != null)
                    {
                        int devicestatus = deviceInfo.DeviceStatus;
                        string toolTipMessage = string.Empty;

						if (devicestatus != 0)
						{
                            bToolTipSetDev = true;
							// Bits 0 to 7 pick device texts. Example: 0x81 joins slots 0 and 7.
							for( int iTestBit=0,testMask=1; iTestBit<8; iTestBit++, testMask<<=1)
								if((devicestatus&testMask)!=0 && _saDeviceStatusTexts[iTestBit]!=null)
								{
									if(toolTipMessage!=string.Empty)
										toolTipMessage += "\r\n";
									toolTipMessage += _saDeviceStatusTexts[iTestBit];
								}
						}

						// Communication bit 2 or 4 adds the no-communication text after a blank
						// line, even when the device status is zero.
						if((deviceInfo.CommunicationStatus &6 )!=0) 
						{
							if(toolTipMessage != string.Empty)
								toolTipMessage += "\r\n\r\n";
							toolTipMessage += _slabel_no_communication_tooltip;
							
							bToolTipSetDev = true;
						}

						if(toolTipMessage != string.Empty && !toolTipDeviceStatus.Active)
							toolTipDeviceStatus.SetToolTip( treeData, toolTipMessage );
                    }
                }
			}

			// Each tooltip stays active only while the mouse rests on a cell that set it. Any
			// other position switches it off, which lets the next cell set new text.
			if(bToolTipSetCom)
			{
				if(!toolTipCommunicationStatus.Active)
					toolTipCommunicationStatus.Active = bToolTipSetCom;
			}
			else
				toolTipCommunicationStatus.Active = false;

			if(bToolTipSetDev)
			{
				if(!toolTipDeviceStatus.Active)
					toolTipDeviceStatus.Active = bToolTipSetDev;
			}
			else
				toolTipDeviceStatus.Active = false;
        }

        /// <summary>
        /// Image 2 for bit 0x80, else image 3 for bit 0x01, else image 0. Example: 0x81 gives image
        /// 2, while 0x40 gives image 0 but still appears in the tooltip.
        /// </summary>
        private void SetDeviceStatus(int row, byte deviceStatus)
        {
            System.Drawing.Image image = null;

            if ((deviceStatus & _ciDeviceStatusFailure) == _ciDeviceStatusFailure) // the Status == 0x80 this is supposed to be an "Anwenderfehler"?????
            {
                image = this.imgLstState.Images[2];
            }
            else if ((deviceStatus & _cideviceStatusOutOfSpecification) == _cideviceStatusOutOfSpecification)
            {
                image = this.imgLstState.Images[3];
            }
            else
            {
                image = this.imgLstState.Images[0];
            }

            treeData.SetCellImage(row, treeData.Cols[CCOL_DEVICESTATUS].Index, image);
        }       


		/// <summary>
		/// Read only in OnInitialized, so a value set later changes neither the headline observer
		/// nor the panel visibility.
		/// </summary>
		internal DeviceDriver.enumTLO HeadlineVariable
		{
			get { return m_HeadlineVariable; }
			set { m_HeadlineVariable = value; }
		}

        /// <summary>
        /// The last deserialized InstrumentItemList, or null before one arrives.
        /// </summary>
        protected InstrumentItemList InstrumentList
        {
            get { return _instrumentList; }
        }
        /// <summary>
        /// The setter neither refreshes the rows nor updates chkTreeMode; the next refresh notices
        /// the INDEX column mismatch and rebuilds.
        /// </summary>
        protected bool DisplayTableAsTree
		{
			get { return this.m_TreeMode; }
			set { m_TreeMode = value; }
		}

		/// <summary>
		/// Behaviour when row is selected
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void treeData_RowColChange(object sender, System.EventArgs e)
        {
            // Check wether a valid device was selected
            if (!m_BlockUpdates && !m_DeviceListReadActive)
                UpdateSelectedRow();
        }

		/// <summary>
		/// In beiden Modi muß nach Spalte sortiert werden
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeData_BeforeSort(object sender, SortColEventArgs e)
		{
			// Sort Coloumn extrahieren
		    int sortcol = 0;
		    
			// The clicked column name is stored so rebuilds sort the same way; the sort itself
			// runs on the hidden twin from GetSortColumn.
			this.m_SortColumn = treeData.Cols[e.Col].Name;
			
			//Mapping from user fields to internal fields
			sortcol = GetSortColumn(m_SortColumn);

			// Sortierrichtung speichern
			this.m_SortDirection = e.Order;

			if (m_TreeMode)
			{
				if (treeData.Rows.Count > 1)
                    treeData.Rows[1].Node.Sort(m_SortDirection, sortcol, sortcol);
			}
			else
			{
				treeData.Sort(m_SortDirection, sortcol);
			}

			// Marks the event handled so the grid does not also sort by the visible column's text.
			e.Handled = true;
		}



	

        /// <summary>
        /// Raise the DeviceSelected Event, do any necessary housekeeping (EngTool-specific)
        /// </summary>
		/// <param name="desc"></param>
        protected virtual void OnDeviceSelected(Device desc) 
        {
            // needed in DDDesc, but has to be deleted if device is not on line or is missing
            // delete is possible if no communication is available, but never for wired HART...:
            if (desc.IOCard == 251 && desc.Channel == 251)
            {
                // For card 251 and channel 251 the flag is false whatever the status.
                m_DeleteDevicePossible = false;
            }
            else if ((((desc.CommunicationStatus & 6 ) == 6) //not online and missing, removed or replaced
				|| ((desc.CommunicationStatus & 6) == 4 && desc.Channel % 2 == 0) //on HART-Master, not online and missing, removed or replaced
				|| (desc.CommunicationStatus & 6) == 2 && desc.Channel % 2 != 0)) //on HART-Master not online and not missing
            {
                // Delete is possible when status & 6 is 6 on any channel, 4 on an even channel, or
                // 2 on an odd channel. Example: status 4 on channel 2 allows it and on channel 3
                // does not; status 2 on channel 3 allows it.
                m_DeleteDevicePossible = true;	// either 'not online' or ('missing'/'removed' or 'replaced') or 'missing (masterFreischalten wurde noch nicht betätigt)'
            }
            else
            {
                m_DeleteDevicePossible = false;
            }

           
			// Raised after the flag is updated, and only if a handler is attached.
			if (DeviceSelected != null)
				this.DeviceSelected(this, desc);
        }

		#region AutoRefresh
		/// <summary>
		/// Auto refresh is also held back while Apply is enabled, which EnableDisableUserInterface
		/// allows only for an unlocked GUI with a modified dataset.
		/// </summary>
		protected override bool CanExecuteAutoRefresh()
		{
			// do not refresh to often ( do not, when user has made changes that should be applied... )
			bool bCanExecute = base.CanExecuteAutoRefresh();

			bCanExecute = bCanExecute && !ApplyButton.Enabled;

			return bCanExecute;
		}
		#endregion AutoRefresh

		#region Button
		/// <summary>
		/// Empty hooks for subclasses, wired to the buttons in InitializeComponent.
		/// </summary>
		protected virtual void RefreshButtonClicked(object sender, System.EventArgs e)
		{}

		/// <summary>
		/// Requests the device list again: a new value ("REFRESH" and a new Guid) written to the
		/// operating modes control starts the read of the list.
		/// </summary>
		protected void RequestDeviceList()
		{
			WriteValue(DeviceDriver.enumTLO.var_operating_modes_control.ToString(), _sRefreshOperatingModesHeader + Guid.NewGuid().ToString());
		}

		protected virtual void ApplyButtonClicked(object sender, System.EventArgs e)
		{}
		protected virtual void ExportButtonClicked(object sender, System.EventArgs e)
		{}
		protected virtual void ImportButtonClicked(object sender, System.EventArgs e)
		{}
		#endregion Button

		#region Layout

		/// <summary>
		/// A control that becomes visible moves to child index 0 and so to the left end;
		/// SortButtons then lays out the whole row.
		/// </summary>
		private void Button_VisibleChanged(object sender, System.EventArgs e)
		{
			Control button = sender as Control;
			if(button.Visible == true)
				this.panelButtons.Controls.SetChildIndex(button, 0);
			
			// Sort the buttons
			SortButtons();
		}

		/// <summary>
		/// Place visible buttons with fixed space in between
		/// </summary>
		private const Int32 SpaceBetweenButtons = 16;
		/// <summary>
		/// Places every control of panelButtons, visible or not, in Controls order, each 16 px
		/// after the previous one's right edge. Example: two 100 px buttons get Left 0 and 116.
		/// </summary>
		private void SortButtons()
		{
			int pos = 0;
			for(int i = 0; i < panelButtons.Controls.Count; i++)
			{
				Control button = panelButtons.Controls[i];
				int x = panelButtons.Controls.GetChildIndex(button);
				button.Left = pos;
				pos += button.Width + SpaceBetweenButtons; // space in between
			}
		}

		/// <summary>
		/// Always forces a full rebuild through RefreshDeviceList.
		/// </summary>
		private void chkTreeMode_CheckedChanged(object sender, System.EventArgs e)
		{
			this.m_TreeMode = chkTreeMode.Checked;
			this.RefreshDeviceList(true);
		}
		#endregion Layout

		/// <summary>
		/// Auto-refresh
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timRefreshList_Tick(object sender, System.EventArgs e)
		{
			// Skipped while disposing or locked. ReadList(false) only marks a read as pending and
			// asks for no full rebuild.
			if(!IsDisposed && !Disposing && !m_GuiLocked)
				ReadList(false);
		}
	}
}
