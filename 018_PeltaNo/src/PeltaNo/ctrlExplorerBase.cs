using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using System.Xml.Serialization;     // Namespace for XMLSerializer
using System.Xml;                   // Namespace for XML
using System.IO;                    // IO

using SDKTYPELIBLib;

using ZenbeFen.Wgw.Pf.Serializable;      // Serializable Classen 
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;

namespace PeltaNo
{
	/// <summary>
	/// Base control listing the devices as tree or list.
	/// </summary>
	public class ctrlExplorerBase : PeltaNo.ctrlCustomBase
	{
		// Col-Names
		private const string CCOL_INDEX         = "INDEX";
		private const string CCOL_DEVICE        = "DEVICE";
		private const string CCOL_DEVICESTATUS  = "DEVICESTATUS";
        private const string CCOL_IOCARD        = "IOCARD";
		private const string CCOL_CHANNEL       = "CHANNEL";
        protected const string CCOL_LONGTAG     = "LONGTAG";
        private const string CCOL_STATE         = "STATE";
        /// <summary>
        /// The four ...SORT names are hidden zero-width columns holding padded or coded text copies
        /// of visible values; GetSortColumn redirects sorting to them so that plain string
        /// comparison yields numeric order.
        /// </summary>
        private const string CCOL_IOCARDSORT    = "IOCARDSORT";
        private const string CCOL_CHANNELSORT   = "CHANNELSORT";
        private const string CCOL_INDEXSORT     = "INDEXSORT";
        private const string CCOL_STATESORT     = "STATESORT";
		private const string CCOL_MANUFACTURER  = "MANUFACTERER";
	    protected const string CCOL_UNIQUEID = "UNIQUEID";

        // Images
        private const int CIMG_OK               = 0;
        /// <summary>
        /// Indices into imgLstState. SetRowCommunicationStatusImage and HandleBlinkStatus also
        /// store the chosen index as text in the STATESORT column, so sorting by status groups rows
        /// by icon.
        /// </summary>
        private const int CIMG_TRANSIENT        = 1;
        private const int CIMG_NOCOMMUNICATION  = 2;
        private const int CIMG_OUTOFSPECIFICATION = 3;

        // Masks
        private const int _ciDeviceStatusFailure            = 128;
        /// <summary>
        /// Device status bits tested by SetDeviceStatus. Bit 128 is checked first, so a status of
        /// 129 shows the no-communication icon, not the out-of-specification one.
        /// </summary>
        private const int _cideviceStatusOutOfSpecification = 1;

        // Communication status masks
        private const uint _cuiCommunicationStatusFailure           = 2;
        /// <summary>
        /// Single bits of Device.CommunicationStatus. The tooltip loop in treeData_MouseMove pairs
        /// bit n (mask 2 to the n) with _saCommunicationStatusTexts[n] for n from 1 to 5, so
        /// failure is slot 1 and identifying is slot 5.
        /// </summary>
        private const uint _cuiCommunicationStatusMoteOperational   = 4;
        private const uint _cuiCommunicationStatusDuplicateWired    = 8;
        private const uint _cuiCommunicationStatusDuplicateLongTag  = 16;
        private const uint _cuiCommunicationStatusIdentifying       = 32;

        // Controls
        protected System.Windows.Forms.Panel panelLeft;
        /// <summary>
        /// Serves as both tree and flat list. Row 0 is the header, and every data row keeps its
        /// Device in UserData, which the refresh, selection, blink and tooltip code read back.
        /// </summary>
        protected C1.Win.C1FlexGrid.C1FlexGrid treeData;
        private System.Windows.Forms.CheckBox chkTreeMode;
        private System.Windows.Forms.Panel panelLeftSep;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblHeadline;
        protected System.Windows.Forms.Panel panelDetail;
        /// <summary>
        /// Status icons loaded from resources; the CIMG_ constants index into this list.
        /// </summary>
        private System.Windows.Forms.ImageList imgLstState;
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btRefresh;
        /// <summary>
        /// Ticks every 30 seconds; its handler only requests a list read through ReadList, and only
        /// while the GUI is not locked.
        /// </summary>
        private System.Windows.Forms.Timer timRefreshList;
        private System.Windows.Forms.ToolTip toolTipCommunicationStatus;
        private System.Windows.Forms.ToolTip toolTipDeviceStatus;

        /// <summary>
        /// Filled from DeviceList.Path by RunDeviceListChanged and replaced with a new list on
        /// every parsed update.
        /// </summary>
        public ArrayList _path;

        /// <summary>
        /// Raised by OnDeviceSelected with the device of the selected row; being protected, it can
        /// only be subscribed to from this class or derived classes.
        /// </summary>
        protected delegate void DeviceSelectedDelegate( object sender, Device desc);
        protected event DeviceSelectedDelegate DeviceSelected;

        /// <summary>
        /// Tells UpdateExpandedState whether to add a long tag to an expansion table or remove it.
        /// </summary>
        protected enum ExpandAction
        {
            Expand = 0,
            Collapse = 1,
        }

        /////////////////////////////////
        /// class member variables begin
		private DeviceDriver.enumTLO m_HeadlineVariable = DeviceDriver.enumTLO.empty;
        /// <summary>
        /// Devices in the order they appear in the deserialized XML; used as the flat-list order
        /// and by the in-place update path of RefreshList.
        /// </summary>
        private ArrayList m_InstrumentList = null;
        /// <summary>
        /// True shows the tree grouped by IO card; it follows chkTreeMode, which starts checked.
        /// </summary>
        private bool m_TreeMode = true;
        /// <summary>
        /// Set by ReadList and cleared at the end of RunDeviceListChanged. While set, further
        /// ReadList calls keep the first reload flag, and row changes do not announce a selection.
        /// </summary>
        private bool m_DeviceListReadActive = false;
        protected bool m_DeviceListReload = false;
        /// <summary>
        /// Set during RefreshList so that RowColChange events caused by row removal, addition and
        /// sorting announce nothing; RefreshList announces once at its end.
        /// </summary>
        private bool m_BlockUpdates = false;
        private bool m_GuiLocked = false;
        /// <summary>
        /// Name of the column the user last sorted by; RefreshList reuses it and the direction
        /// below after rebuilding rows.
        /// </summary>
        private string m_SortColumn = CCOL_LONGTAG;
        private C1.Win.C1FlexGrid.SortFlags m_SortDirection = SortFlags.Ascending;
        /// <summary>
        /// Computed by OnDeviceSelected from the selected device's communication status and
        /// channel.
        /// </summary>
        private bool m_DeleteDevicePossible = false;
        /// <summary>
        /// Last deserialized list; RefreshList builds the tree order from its Device array.
        /// </summary>
        private DeviceList _instrumentList = null;
        /// <summary>
        /// Maps LongAddress to Device for the rows built by the last full reload. When two devices
        /// share an address, only the first is kept.
        /// </summary>
        protected Hashtable _htDevices = new Hashtable();

        // Kommunikationsstatus-Texte
        private string[]    _saCommunicationStatusTexts = new string[8];
        /// <summary>
        /// Localized tooltip texts filled by OnLabelChanged. The communication array uses slots 1
        /// to 5, slot n for mask 2 to the n; the device array uses slots 0 to 7, slot n for device
        /// status mask 2 to the n.
        /// </summary>
        private string[]    _saDeviceStatusTexts        = new string[8];

        /// <summary>
        /// Appended to the device status tooltip when the failure or mote-operational communication
        /// bit is set.
        /// </summary>
        private string _slabel_no_communication_tooltip = string.Empty;

        /// <summary>
        /// Flips on each blink tick; true draws the transient icon, false clears the cell.
        /// </summary>
        private bool _bBlinkIconShowToggle    = true;     // Ein/Aus
        private bool _bBlinkIconTimerRuns     = false;    // Timer läuft
        /// <summary>
        /// Created on the first activation and reused afterwards. The Tick handler is attached on
        /// each activation and removed on each deactivation, so one handler is attached while the
        /// timer runs.
        /// </summary>
        private Timer _BlinkTimer             = null;

        
        // Class for debunching IN-Calls
        private class FloodProtect 
        {
            // Timeout bis zum ausführen der Funktion (5 Sekunden)
            private int _FloodTimeOut = 5000;

            // Die Funktion die mit Verzögerung aufgerufen wird
            private Delegate _ProtectedFunction = null;

            // Parameter des letzten IN-Calls
            private Object[] _LastParameters = null;

            // Durchsetzzähler zum transperenten Ausführen der Funktion
            private bool _Retriggered = false;

            // Shutdown-Flag
            private bool _Shutdown = false;

            // Timer
            private Timer _Timer = null;

            // Sperre zum Thread-puffern der Timer-Instanz
            private object _MemberLock = new object();

            #region Construction

            /// <summary>
            /// Debounces calls to a delegate. The first Trigger runs it at once and starts a timer;
            /// later Triggers while the timer exists only store their parameters. Each tick runs
            /// the delegate once with the latest parameters if any arrived, and otherwise stops the
            /// timer so that the next Trigger fires immediately again. This constructor keeps the
            /// default 5000 ms window.
            /// </summary>
            public FloodProtect( Delegate protectedFunction)
            {
                // Store our parameters in the internal member variables
                _ProtectedFunction = protectedFunction;
            }

            /// <summary>
            /// Same as above, with a custom window in milliseconds used as the Windows Forms timer
            /// interval.
            /// </summary>
            public FloodProtect( Delegate protectedFunction, int timeout)
            {
                // Store our parameters in the internal member variables
                _ProtectedFunction = protectedFunction;
                _FloodTimeOut = timeout;
            }

            #endregion

            /// <summary>
            /// Example with 5000 ms: calls at 0 s, 1 s and 2 s run the function at 0 s with the
            /// first parameters and at the 5 s tick with those from 2 s. With no new call by the 10
            /// s tick, the timer is removed. After Shutdown, every call is ignored.
            /// </summary>
            public void Trigger( Object[] parameters)
            {
                // Guards _LastParameters, _Retriggered and _Timer against Trigger, tick and
                // Shutdown interleaving.
                lock( _MemberLock)
                {
                    // Check if object is more active
                    if( !_Shutdown)
                    {
                        // Store last parameter set
                        _LastParameters = parameters;

                        // Check if anytime more than one IN_bound trigger, then fire imediatly
                        if( _Timer == null)
                        {
                            // First call, process command unimpeded
                            Fire();

                            // Start time to event log
                            _Timer              = new Timer();
                            // A Windows Forms timer raises Tick through the UI thread's message
                            // loop, so the delayed run happens on that thread.
                            _Timer.Interval     = _FloodTimeOut;
                            _Timer.Tick         += new EventHandler( OnTimerTick);
                            _Timer.Start();
                        }
                        else
                        {
                            // Set event flag
                            _Retriggered = true;
                        }
                    } // if( !_Shutdown)
                } // lock( _MemberLock)
            } // public void Trigger( Object[] parameters)

            // Call by Dispose from owner, to stop timer-flood
            public void Shutdown()
            {
                // Monitor locks are reentrant, so calling OnTimerTick while holding the lock does
                // not deadlock. Because _Shutdown is already true, that tick only stops the timer;
                // a pending retriggered call is dropped, not run.
                lock( _MemberLock)
                {
                    // If first call
                    if( !_Shutdown)
                    {
                        // ... then set flag
                        _Shutdown = true;

                        // call timeout, for forced idle event, if IN_calls exists
                        OnTimerTick(null, null);

                        // At shutdown remove function pointer
                        _ProtectedFunction = null;
                        // With the delegate and parameters cleared, no later tick can run
                        // anything.
                        _LastParameters = null;
                    }
                } // lock( _MemberLock)
            } // public void Shutdown()

            #region private functions

            /// <summary>
            /// Runs the stored delegate with the latest parameter array through DynamicInvoke. The
            /// array must match the delegate signature, here one string, and an exception thrown by
            /// the target comes out wrapped in a TargetInvocationException.
            /// </summary>
            private void Fire()
            {
                // Clear event flag
                _Retriggered = false;

                // Execute protected function directly
                _ProtectedFunction.DynamicInvoke( _LastParameters);
            }

            /// <summary>
            /// On a tick with a pending retrigger, runs the function and keeps the timer going for
            /// another window. Otherwise, or after Shutdown, stops the timer and drops it so that
            /// the next Trigger counts as a first call.
            /// </summary>
            private void OnTimerTick(object sender, EventArgs e)
            {
                lock( _MemberLock)
                {
                    // Check if retriggered within delay by IN-Call
                    if( (_Retriggered) && (!_Shutdown))
                    {
                        // Run protected function
                        Fire();
                    }
                    else
                    {
                        // No further IN-Calls, stop timer to prevend stack overflow
                        if( _Timer != null)
                        {
                            // Stopping and unhooking inside try keeps a failure here from
                            // escaping, including when Shutdown calls this during Dispose.
                            try
                            {
                                // Stop and remove timer
                                _Timer.Stop();
                                _Timer.Tick     -= new EventHandler( OnTimerTick);
                                _Timer          = null;
                            }
                            catch
                            {
                                // Ignore, prevend destructor crash
                            }
                        }
                    }
                } // lock( _MemberLock)
            } // private void OnTimerTick(object sender, EventArgs e)

            #endregion
        } // private class FloodProtect 


        ///////////////////////////////////////////////////////////
        /// Tree node expansion tracking variables
        private Hashtable _expandedDevices = new Hashtable();
        /// <summary>
        /// Both tables use a long tag as key with a null value, so presence alone marks a node as
        /// expanded. Keying by long tag rather than row index lets the mark survive a full row
        /// rebuild; devices sharing a long tag share the mark.
        /// </summary>
        private Hashtable _expandedDeviceItems = new Hashtable();
#region Delegate Declarations
	    /// <summary>
	    /// Signature of RunDeviceListChanged; FloodProtect invokes it through DynamicInvoke with a
	    /// one-element object array holding the XML string.
	    /// </summary>
	    delegate void delRunDeviceListChanged(string xmlData);
#endregion

		/// <summary>
		/// class used to delay the action of device list changed.
		/// Changing the device list of the UI when the UI
		/// is executing the DeviceListChanged event causes ~15s 
		/// processing time on a 32 Device List.
		/// </summary>
		private FloodProtect _DeviceListChangedProtection = null;

        /// class member variables end
        ///////////////////////////////

		#region Windows Form Designer generated code
		public ctrlExplorerBase()
		{
			// Designer setup has to run first because the lines below use treeData.
			InitializeComponent();

			 // Every changed, non-empty device list update is routed through this protector with
			 // its default 5000 ms window.
			 _DeviceListChangedProtection = new FloodProtect( new delRunDeviceListChanged( RunDeviceListChanged));

            // Set Headline style
            treeData.Rows[0].Style = treeData.Styles["Headline"];
            // Gives header row 0 and its first cell the Headline style defined in the grid's
            // StyleInfo.
            treeData.SetCellStyle(0,0,"Headline");

            // MouseMove drives the status tooltips; AfterCollapse records expand and collapse
            // changes for RestoreDeviceExpansion.
            treeData.MouseMove += new MouseEventHandler(treeData_MouseMove);
            treeData.AfterCollapse += new RowColEventHandler(treeData_AfterCollapse);
		}

		/// <summary>
		/// Hides the tree mode checkbox unless the flag is true; the grid still starts in tree mode
		/// because m_TreeMode defaults to true.
		/// </summary>
		public ctrlExplorerBase(bool expertbuttonflag)
			: this()
		{
            this.chkTreeMode.Visible = expertbuttonflag;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed cleanup path touches the timers; on the finalizer path only the
			// base class runs.
			if( disposing )
			{
                // Stops blinking first so that no tick touches the grid while the control is torn
                // down.
                DeactivatBlinkTimer();

				if( _DeviceListChangedProtection != null)
				{
					// Shutdown stops its timer and discards any pending device list, so no parse
					// runs after disposal.
					_DeviceListChangedProtection.Shutdown();
					_DeviceListChangedProtection = null;
				}
			}

			base.Dispose( disposing );
		}
		#endregion

        /// <summary>
        /// Designer-generated layout. The grid gets eleven named columns, of which the four sort
        /// columns have zero width and are hidden. It starts with a header-only row count of 1,
        /// shows tree indicators in the Long Tag column, and has the BeforeSort and RowColChange
        /// handlers attached. The refresh timer interval is 30000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlExplorerBase));
            this.panelLeft = new System.Windows.Forms.Panel();
            this.treeData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.chkTreeMode = new System.Windows.Forms.CheckBox();
            this.btRefresh = new System.Windows.Forms.Button();
            this.panelLeftSep = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblHeadline = new System.Windows.Forms.Label();
            this.panelDetail = new System.Windows.Forms.Panel();
            this.imgLstState = new System.Windows.Forms.ImageList(this.components);
            this.timRefreshList = new System.Windows.Forms.Timer(this.components);
            this.toolTipDeviceStatus = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipCommunicationStatus = new System.Windows.Forms.ToolTip(this.components);
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLeft.Controls.Add(this.treeData);
            this.panelLeft.Controls.Add(this.panelButtons);
            this.panelLeft.Controls.Add(this.panelLeftSep);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeft.Location = new System.Drawing.Point(0, 32);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(896, 488);
            this.panelLeft.TabIndex = 3;
            // 
            // treeData
            // 
            this.treeData.AllowEditing = false;
            this.treeData.AutoResize = false;
            this.treeData.ColumnInfo = "11,0,0,0,0,85,Columns:0{Width:32;Name:\"INDEX\";Caption:\"Index\";AllowDragging:False;}\t1{Width:117;Name:\"LONGTAG\";Caption:\"Long Tag\";AllowDragging:False;AllowEditing:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t2{Width:46;Name:\"IOCARD\";Caption:\"IO-Card\";AllowDragging:False;}\t3{Width:49;Name:\"CHANNEL\";Caption:\"Channel\";AllowDragging:False;}\t4{Width:70;Name:\"DEVICE\";Caption:\"Device\";AllowDragging:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t5{Width:66;Name:\"STATE\";Caption:\"Status\";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t6{Width:64;Name:\"DEVICESTATUS\";Caption:\"Device Status\";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t7{Width:0;Name:\"STATESORT\";Visible:False;AllowResizing:False;}\t8{Width:0;Name:\"IOCARDSORT\";Visible:False;AllowResizing:False;}\t9{Width:0;Name:\"CHANNELSORT\";Visible:False;AllowResizing:False;}\t10{Width:0;Name:\"INDEXSORT\";Visible:False;AllowResizing:False;}\t";
            this.treeData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeData.ExtendLastCol = true;
            this.treeData.Location = new System.Drawing.Point(14, 32);
            this.treeData.Name = "treeData";
            this.treeData.Rows.Count = 1;
            this.treeData.Rows.DefaultSize = 17;
            this.treeData.Size = new System.Drawing.Size(878, 452);
            this.treeData.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{Border:Flat,1,ControlDark,Both;}\t";
            this.treeData.TabIndex = 2;
            this.treeData.TabStop = false;
            this.treeData.Tree.Column = 1;
            this.treeData.Tree.Indent = 16;
            this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
            this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
            this.treeData.BeforeSort += new SortColEventHandler(this.treeData_BeforeSort);
            this.treeData.RowColChange += new System.EventHandler(this.treeData_RowColChange);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.chkTreeMode);
            this.panelButtons.Controls.Add(this.btRefresh);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(14, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(878, 32);
            this.panelButtons.TabIndex = 4;
            // 
            // chkTreeMode
            // 
            this.chkTreeMode.Checked = true;
            this.chkTreeMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTreeMode.Location = new System.Drawing.Point(232, 8);
            this.chkTreeMode.Name = "chkTreeMode";
            this.chkTreeMode.Size = new System.Drawing.Size(104, 16);
            this.chkTreeMode.TabIndex = 1;
            this.chkTreeMode.Text = "#EXPERT#";
            this.chkTreeMode.CheckedChanged += new System.EventHandler(this.chkTreeMode_CheckedChanged);
            // 
            // btRefresh
            // 
            this.btRefresh.Location = new System.Drawing.Point(8, 4);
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
            this.panelLeftSep.Size = new System.Drawing.Size(14, 484);
            this.panelLeftSep.TabIndex = 3;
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
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#region Overrides of ctrlCustomBase
		/// <summary>
		/// Called once the base control is initialized. Requests a full list load, then registers
		/// OnLabelChanged as observer for the headline and for every label, tooltip and status text
		/// this control shows.
		/// </summary>
		protected override void OnInitialized()
		{
            // Only sets the read-active and reload flags; rows appear once a device list arrives
            // and RunDeviceListChanged calls RefreshList with the stored reload flag.
            ReadList(true);

			// only if a valid headline variable has been set, respond to
			// changes, otherwise cleanup the label space to be used for 
			// the instrument list.
			if (m_HeadlineVariable == DeviceDriver.enumTLO.empty)
			{
				// Without a headline variable, the top panel and the left spacer are hidden so the
				// grid takes their space.
				this.panelTop.Visible = false;
				this.panelLeftSep.Visible = false;
			}
			else
			{
				// The headline variable's values reach lblHeadline through OnLabelChanged.
				AddObserver(m_HeadlineVariable.ToString(),enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			}

			// Spalten-Headline
            AddObserver(DeviceDriver.enumTLO.label_index.ToString(),							enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_iocard.ToString(),							enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_channel.ToString(),							enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_device.ToString(),							enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_longtag.ToString(),							enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_manufacturer.ToString(),                     enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_status.ToString(),							enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));

            // Buttons
            AddObserver(DeviceDriver.enumTLO.label_button_refresh.ToString(),					enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_button_delete.ToString(),					enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_no_communication_tooltip.ToString(),			enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(DeviceDriver.enumTLO.label_checkbox_treemode.ToString(),				enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));

			// Device-Status-Tooltips
			AddObserver(DeviceDriver.enumTLO.label_devicestatus.ToString(),						enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));

			// Communication status
			AddObserver(DeviceDriver.enumTLO.label_communication_status_communication_failure.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.label_communication_status_mote_operational.ToString(),	enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.label_communication_status_duplicated_wired_device.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.label_communication_status_duplicated_longtag.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.label_communication_status_indetification_ongoing.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));

			// Device status
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_primary_variable_out_of_limits.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_non_primary_variable_out_of_limits.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_saturated.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_fixed.ToString(),	enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_more_status_available.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_cold_start.ToString(),				enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_configuration_changed.ToString(), enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.en_device_specific_status_3_device_malfunction.ToString(),		enumSDKStdAttributeObserver.eUserInterface, new ObserverValueChangedEventHandler(OnLabelChanged));
		}

        /// <summary>
        /// Stores the lock for timRefreshList_Tick and disables the grid, refresh button and tree
        /// mode checkbox together.
        /// </summary>
        protected override void OnLockGuiChanged(bool locked)
        {
            // Store lock status
            m_GuiLocked = locked;

            // Disable whole panel
            treeData.Enabled = !locked;
            btRefresh.Enabled = !locked;
            chkTreeMode.Enabled = !locked;
        }
		#endregion


        /// <summary>
        /// Reads the row under the mouse, not the event row, and records whichever expanded state
        /// that row's node now has. Row 0 is the header and MouseRow is negative outside the rows,
        /// hence the check below.
        /// </summary>
        private void treeData_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Check if we have a valid row
            int row = treeData.MouseRow;
            if (row > 0)
            {
                // Check if the row is expanded
                if (treeData.Rows[row].Node.Expanded == true)
                {
                    UpdateExpandedDevices(row, ExpandAction.Expand);
                }
                else
                {
                    UpdateExpandedDevices(row, ExpandAction.Collapse);
                }
            }
        }

        /// <summary>
        /// Looks up the row's long tag in _expandedDeviceItems; a row with a null long tag cell
        /// counts as not expanded. Being protected, it is meant to be used by derived classes
        /// together with UpdateExpandedDeviceItems.
        /// </summary>
        protected bool HasExpandedDeviceItems(int row)
        {
            // Initialize return value
            bool bhasExpandedItems = false;

            // Get the long tag as a string
            object objLongTag = treeData[row, CCOL_LONGTAG];
            if (objLongTag != null)
            {
                // Convert to string
                string sLongTag = objLongTag.ToString();

                // Determine if we have the device marked as expanded
                lock (_expandedDeviceItems)
                {
                    bhasExpandedItems = (sLongTag != null && this._expandedDeviceItems.ContainsKey(sLongTag));
                }
            }
            return bhasExpandedItems;
        }

        /// <summary>
        /// Records the row's long tag in the item table, which is separate from the device table
        /// used by RestoreDeviceExpansion.
        /// </summary>
        protected void UpdateExpandedDeviceItems(int row, ExpandAction action)
        {
            UpdateExpandedState(this._expandedDeviceItems, row, action);
        }

        private void UpdateExpandedDevices(int row, ExpandAction action)
        {
            UpdateExpandedState(this._expandedDevices, row, action);
        }

        /// <summary>
        /// On Expand, adds the row's long tag unless it is already present, which avoids the
        /// exception Hashtable.Add throws on a duplicate key. On Collapse, removes it if present. A
        /// row whose long tag cell is null changes nothing.
        /// </summary>
        private void UpdateExpandedState(Hashtable table, int row, ExpandAction action)
        {
            // Define string for long tag
            string sLongTag = null;

            // Get the long tag as a string
            object objLongTag = treeData[row, CCOL_LONGTAG];
            if (objLongTag != null)
            {
                // Convert long tag to string
                sLongTag = objLongTag.ToString();
            }
            
            // Check if we have a valid long tag
            if (sLongTag != null)
            {
                // Locks the table object itself; HasExpandedDeviceItems and RestoreDeviceExpansion
                // lock the same objects.
                lock (table)
                {
                    // Determine if we need to mark the device as expanded
                    if (action == ExpandAction.Expand)
                    {
                        // If an expanded row does not already contain the long tag, add it to our record of expanded devices
                        if (!table.ContainsKey(sLongTag))
                        {
                            table.Add(sLongTag, null);
                        }
                    }
                    else if (table.ContainsKey(sLongTag))
                    {
                        table.Remove(sLongTag);
                    }
                }
            }
        }        

		/// <summary>
		/// Only called in contructor, is therefore not mor overridable.
		/// </summary>
        private void RunDeviceListChanged(string xmldata)
        {
            // Create an ArrayList to store the Devices
            m_InstrumentList = new ArrayList();
            // Both lists are replaced rather than cleared, so references handed out earlier keep
            // the previous contents.
            _path = new ArrayList();

            XmlSerializer xmlSerial = new XmlSerializer(typeof(DeviceList));
            StringReader strReader = new StringReader(xmldata);
            XmlTextReader r = new XmlTextReader(strReader);
            // No resolver is set, so the reader does not fetch external DTDs or entities
            // referenced by the XML.
            r.XmlResolver = null;
            // Deserialization errors are not caught here; they leave this method and surface from
            // FloodProtect.Fire wrapped by DynamicInvoke.
            _instrumentList = (DeviceList)xmlSerial.Deserialize(r);

            // A null Device or Path array leaves the corresponding list empty.
            if (_instrumentList.Device != null)
            {
                for (int i = 0; i < _instrumentList.Device.Length; i++)
                {
                    // Add Device to the ArrayList
                    m_InstrumentList.Add(_instrumentList.Device[i]);
                }
            }
            if (_instrumentList.Path != null)
            {
                for (int i = 0; i < _instrumentList.Path.Length; i++)
                {
                    // Add Device to the ArrayList
                    _path.Add(_instrumentList.Path[i]);
                }
            }

            // Close the XMLReader
            r.Close();
            strReader.Close();

			// Uses the reload flag stored by the last ReadList. Read-active is cleared only after
			// the grid has been rebuilt, so row changes during the refresh do not announce
			// selections.
			this.RefreshList(m_DeviceListReload);
			m_DeviceListReadActive = false;
        }

        /// <summary>
        /// Observer callback for the device list XML. A changed, non-empty string goes through the
        /// flood protector. An unchanged value only re-announces the current selection, since the
        /// selection can change while the list does not. A changed value that is empty or not a
        /// string is ignored.
        /// </summary>
        protected void OnDeviceListChanged(IObserver sender,CObserverValueChangedEventArgs e)
        {
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				// Test if argument is string and it's valid
				string newList = e.NewValue as string;
				if ((newList != null) && (newList != ""))
				{
					// Execute the changes delayed (ignore all IN_bounds within timeout)
					_DeviceListChangedProtection.Trigger( new object[] {newList});
				}
			}
			else
			{
				// Sometimes the list will be the same but the selected row is different
				this.UpdateSelectedRow();
			}
        }

        /// <summary>
        /// This function returns the real column index of the tree data object
        /// depending on special meaning, to improve sorting.
        /// </summary>
        private int GetSortColumn(string colname)
        {
            // Maps a visible column name to the grid column that holds its sort key. Index, IO
            // card, channel and state map to their hidden text columns: for IO cards 9 and 10, the
            // keys 009 and 010 order numerically where 9 and 10 would not. Any other name sorts on
            // its own column.
            int sortCol = 0;

            // Split special sort columns
            switch (colname)
            {
                case CCOL_INDEX:
                    {
                        sortCol = treeData.Cols[CCOL_INDEXSORT].Index;
                        break;
                    }
                case CCOL_IOCARD:
                    {
                        sortCol = treeData.Cols[CCOL_IOCARDSORT].Index;
                        break;
                    }
                case CCOL_CHANNEL:
                    {
                        sortCol = treeData.Cols[CCOL_CHANNELSORT].Index;
                        break;
                    }
                case CCOL_STATE:
                    {
                        sortCol = treeData.Cols[CCOL_STATESORT].Index;
                        break;
                    }
                default:
                    {
                        sortCol = treeData.Cols[colname].Index;
                        break;
                    }
            }

            return sortCol;
        }

        /// <summary>
        /// Announces the device of the grid's selected row through OnDeviceSelected. The header
        /// row, out-of-range indexes and rows without a Device in UserData announce nothing.
        /// </summary>
        protected void UpdateSelectedRow()
        {
			int rowIndex = this.treeData.RowSel;


			// Check if rowIndex is valid, select row
			if ((rowIndex > 0) && (rowIndex < treeData.Rows.Count))
			{
                Device desc = treeData.Rows[rowIndex].UserData as Device;

				if (desc != null)
				{
					OnDeviceSelected(desc);
				}
			}
        }

		/// <summary>
		/// Only the first request since the last completed parse sets the reload flag. A timer
		/// request with false after a full-reload request with true leaves the true in place until
		/// RunDeviceListChanged clears read-active.
		/// </summary>
		private void ReadList(bool devicelistreload)
		{
            if(!m_DeviceListReadActive)
            {
                m_DeviceListReadActive = true;
                m_DeviceListReload = devicelistreload;
            }
		}

        /// <summary>
        /// Rebuilds or updates the grid from _instrumentList. It computes the display order, then
        /// decides whether the rows still match that order. It then either recreates every row and
        /// re-sorts, or leaves the rows in place and only patches names, tags and communication
        /// icons. Passing true forces the full rebuild.
        /// </summary>
        protected void RefreshList(bool reloadlist)
        {
            int rownum = 1;
            int i = 0;
            Device deviceFirst = null;
            Device desc = null;
            string sortnum = "";
            ArrayList newlist = null;

            // Suppresses selection announcements from RowColChange while rows change; cleared
            // before the single UpdateSelectedRow at the end.
            m_BlockUpdates = true;

            newlist = new ArrayList();
            // Tree mode orders devices by IO card, channel and address in two passes; flat mode
            // keeps the XML order.
            if (m_TreeMode)
            {
                // Pass one: Build the sorted list of devices
                //////////////////////////////////////////////
                SortedList tmplist1 = null;
                SortedList tmplist2 = null;

                // SortedList orders by the key text, so the zero-padded numbers below sort
                // numerically. Add throws ArgumentException if two devices produce the same key.
                tmplist1 = new SortedList();
                // The loop condition tolerates a list without a Device array, giving an empty
                // grid.
                for (i = 0; (_instrumentList.Device != null) && (i < _instrumentList.Device.Length); i++)
                {
                    desc = _instrumentList.Device[i];

                    // create sort string
                    sortnum = "";
                    // A device with IO card and channel both 251 gets a fixed blank prefix instead
                    // of card, channel and address, so its position does not depend on those
                    // values.
                    if ((desc.Channel == 251) && (desc.IOCard == 251))
                    {
                        sortnum += "   _   ";
                    }
                    else
                    {
                        // Example: IO card 3, channel 0, LongAddress ABC, communication status 2,
                        // Id 7 and long tag TT give 003_000_ABC002_7_TT, with the status digits
                        // following the address directly.
                        sortnum += desc.IOCard.ToString("000") + "_" + desc.Channel.ToString("000") + "_" + desc.LongAddress;
                    }

                    sortnum += desc.CommunicationStatus.ToString("000");

                    sortnum += "_" + desc.Id + "_" + desc.LongTag;

                    // Add control device with floating i.e. (#Performance Indicator 1)
                    tmplist1.Add(sortnum, desc);
                }

                // Pass two: Build the pre-device sort number
                /////////////////////////////////////////////
                tmplist2 = new SortedList();
                for (i = 0; i < tmplist1.Count; i++)
                {
                    // Pass two walks the devices in pass-one order. A channel 0 device with a
                    // non-zero communication status, whose predecessor is also on channel 0 of the
                    // same IO card, gets letter B when exactly one of the failure and
                    // mote-operational bits is set, and C otherwise; every other device gets A.
                    // Status 4 gives B, status 6 gives C, and status 8 gives C because neither bit
                    // is set.
                    desc = (Device)tmplist1.GetByIndex(i);

                    // Set initial pre-device sort number
                    string preDeviceSortNumber = "A";

                    // Determine if we need to adjust the pre-device sort number based on the communication status.
                    if ((i > 0) && (desc.Channel == 0) && (desc.CommunicationStatus != 0))
                    {
                        // Get the communication status from ourselves and one previous
                        Device previousDevice = (Device)tmplist1.GetByIndex(i - 1);

                        // Determine if the previous device really is the previous device
                        if ((previousDevice.Channel == 0) && (previousDevice.IOCard == desc.IOCard))
                        {
                            // Get the communication failure and mote operational states of the device
                            uint noCommunication = desc.CommunicationStatus & (_cuiCommunicationStatusFailure | _cuiCommunicationStatusMoteOperational);

                            // Determine if we should put the device under the device it is conflicting with
                            if ((noCommunication == _cuiCommunicationStatusMoteOperational) ||
                                (noCommunication == _cuiCommunicationStatusFailure))
                            {
                                // Change the pre-device sort number to make this device sort under the device the conflict
                                preDeviceSortNumber = "B";
                            }
                            else
                            {
                                // Change the pre-device sort number to force this device to sort under the master device, not under the device it is conflicting with
                                preDeviceSortNumber = "C";
                            }
                        }
                    }

                    // create sort string
                    sortnum = "";
                    if ((desc.Channel == 251) && (desc.IOCard == 251))
                    {
                        sortnum += "   _   ";
                    }
                    else
                    {
                        // The letter sits between card and channel, so on one IO card every A
                        // entry sorts before the B and C entries. The earlier example becomes
                        // 003_A_000_ABC_002_7.
                        sortnum += desc.IOCard.ToString("000") + "_" + preDeviceSortNumber + "_" + desc.Channel.ToString("000") + "_" + desc.LongAddress;
                    }

                    sortnum += "_" + desc.CommunicationStatus.ToString("000");

                    sortnum += "_" + desc.Id;

                    // Add control device with floating i.e. (#Performance Indicator 1)
                    tmplist2.Add(sortnum, desc);
                }

                // Pass three: Create the ordered list of devices
                /////////////////////////////////////////////////
                for (i = 0; i < tmplist2.Count; i++)
                {
                    // The SortedList order becomes the row order handed to AddTreeEntry.
                    newlist.Add(tmplist2.GetByIndex(i));
                }
            }
            else
            {
                // Return the original list of devices
                for (i = 0; i < m_InstrumentList.Count; i++)
                    newlist.Add(m_InstrumentList[i]);
            }

            this.treeData.SuspendLayout();

            // The Index column is shown only in flat mode. When its visibility has to change, the
            // mode has changed and a full rebuild is forced.
            if (treeData.Cols[CCOL_INDEX].Visible == m_TreeMode)
            {
                treeData.Cols[CCOL_INDEX].Visible = !m_TreeMode;
                reloadlist = true;
            }

            // Without a forced reload, rows are kept only if the count matches and each row's
            // device has the same Id, channel and IO card as the device at that position.
            if (!reloadlist)
            {
                // Example: 5 devices against 6 grid rows (header plus 5) pass this check; 6
                // devices force a reload.
                if (newlist.Count != treeData.Rows.Count - 1)
                {
                    reloadlist = true;
                }
                // List-Size is equal, test content
                if (!reloadlist)
                {
                    for (i = 0; i < newlist.Count; i++)
                    {
                        desc = (Device)newlist[i];
                        // Row i + 1 because row 0 is the header.
                        deviceFirst = (Device)treeData.Rows[i + 1].UserData;
                    
                        if ((desc.Id != deviceFirst.Id) || (desc.Channel != deviceFirst.Channel) || (desc.IOCard != deviceFirst.IOCard))
                        {
                            reloadlist = true;
                            break;
                        }
                    }
                }
            }
            
            if (reloadlist)
            {
                int SortCol = 0;

                ////////////////////////////////////////////
                /////// RELOAD WHOLE LIST
                if (treeData.Rows.Count > 1)
                {
                    // Removes every data row and keeps header row 0.
                    this.treeData.Rows.RemoveRange(1, treeData.Rows.Count - 1);
                }

				this._htDevices.Clear();
                for (i = 0; i < newlist.Count; i++)
                {
                    desc = (Device)newlist[i];

					// Duplicate long addresses keep the first device in _htDevices, but every
					// device still gets its own row.
					if (!this._htDevices.Contains(desc.LongAddress))
					{
						this._htDevices.Add(desc.LongAddress, desc);
					}

                    // AddTreeEntry fills the row just appended, taking it as the last row of the
                    // grid.
                    this.treeData.Rows.Add();
                    this.AddTreeEntry(desc);
                }

                // Collapse tree
                if (m_TreeMode)
                {
                    // Collapses every level-1 node so that a rebuilt tree starts folded;
                    // RestoreDeviceExpansion below reopens the remembered ones.
                    for (rownum = 1; rownum < treeData.Rows.Count; rownum++)
                    {
                        if (treeData.Rows[rownum].Node.Level == 1)
                        {
                            treeData.Rows[rownum].Node.Expanded = false;
                        }
                    }

                    // The Index column is hidden in tree mode, so a stored Index sort falls back
                    // to Long Tag.
                    if (m_SortColumn == CCOL_INDEX)
                        m_SortColumn = CCOL_LONGTAG;

                    SortCol = GetSortColumn(m_SortColumn);

                    if (treeData.Rows.Count > 1)
                    {
                        // In tree mode, sorting goes through the node of row 1, with the mapped
                        // column given as both first and last sort column.
                        treeData.Rows[1].Node.Sort(m_SortDirection, SortCol, SortCol);
                    }
                }
                else
                {
                    SortCol = GetSortColumn(m_SortColumn);

                    treeData.Sort(m_SortDirection, SortCol);
                }

                // Draws the sort glyph on the visible column, not on the hidden column actually
                // sorted.
                treeData.ShowSortAt(m_SortDirection, treeData.Cols[m_SortColumn].Index);

                // Runs after collapsing and sorting, so remembered nodes end up expanded wherever
                // they now sit.
                this.RestoreDeviceExpansion();

				// Hook for derived classes, called only after a full rebuild.
				this.AddTreeFinished();
            }
            else
            {
                ////////////////////////////////////////////
                /////// UDPATE LIST WITHOUT DRAWING AND SORTING
                /////// Only to update the selected line
                for (i = 0; i < m_InstrumentList.Count; i++)
                {
                    // In-place path: for each device of the new XML, finds the row whose device
                    // has the same Id and swaps in the new object, so later reads of UserData see
                    // the current status.
                    desc = (Device)m_InstrumentList[i];

                    for (rownum = 1; rownum < treeData.Rows.Count; rownum++)
                    {
                        deviceFirst = (Device)treeData.Rows[rownum].UserData;

                        // Cells are written only when the name or long tag changed. The
                        // communication icon is redrawn only when the status changed, and never
                        // for row 1, which AddTreeEntry leaves without status.
                        if (deviceFirst.Id == desc.Id)
                        {
                            treeData.Rows[rownum].UserData = desc;

                            if (deviceFirst.DeviceName != desc.DeviceName)
                            {
                                treeData[rownum, CCOL_DEVICE] = desc.DeviceName;
                            }
                            if (deviceFirst.LongTag != desc.LongTag)
                            {
                                treeData[rownum, CCOL_LONGTAG] = desc.LongTag;
                            }
                            // Determine if the communication status of the device has changed
                            if ((rownum > 1) && (deviceFirst.CommunicationStatus != desc.CommunicationStatus))
                            {
                                // Set the communication status icon
                                SetRowCommunicationStatusImage(rownum, desc.CommunicationStatus);
                            }
                            // Only the first row with a matching Id is updated.
                            break;
                        }
                    }
                }
            }

            this.treeData.ResumeLayout();

            m_BlockUpdates = false;

            // Announces the selected row once, after the rows and their devices are final.
            this.UpdateSelectedRow();
        }

        /// <summary>
        /// Used by RefreshList() to expand devices in the list that were expanded before the list was refreshed.
        /// </summary>
        private void RestoreDeviceExpansion()
        {
            // Set initial row for external access
            int i = 1;

            // Itterate through the rows
            for (; i < treeData.Rows.Count; i++)
            {
                // Get the long tag as a string
                object objLongTag = treeData[i, CCOL_LONGTAG];
                // Walks all data rows and expands each node whose long tag is in _expandedDevices;
                // rows whose Node is null are skipped.
                if (objLongTag != null)
                {
                    // Convert long tag to string
                    string sLongTag = objLongTag.ToString();
                    
                    // Check if we have a valid long tag
                    if (sLongTag != null)
                    {
                        lock (_expandedDevices)
                        {
                            // Determine if the row should be marked expanded
                            if (this._expandedDevices.ContainsKey(sLongTag))
                            {
                                // Check if row is a valid node
                                if (this.treeData.Rows[i].Node != null)
                                {
                                    // Expand the device node of the tree
                                    this.treeData.Rows[i].Node.Expanded = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the state icon from the communication bits unless the row is blinking, in which
        /// case HandleBlinkStatus has already drawn it. Failure wins over everything; then any of
        /// mote operational, duplicate wired or duplicate long tag gives the transient icon;
        /// otherwise OK. Example: status 12 has no failure bit and 12 AND 28 is 12, so the
        /// transient icon and sort text 1 are set.
        /// </summary>
        private void SetRowCommunicationStatusImage(int row, uint communicationStatus)
        {
            // Handle bink state
            if (!HandleBlinkStatus(row))
            {
                // Initialize image index 
                int imgIndex = CIMG_NOCOMMUNICATION;

                // Setup mask for master device communication
                if ((communicationStatus & _cuiCommunicationStatusFailure) == _cuiCommunicationStatusFailure)
                {
                    // Use no-communication icon
                    imgIndex = CIMG_NOCOMMUNICATION;
                }
                else
                {
                    // Setup mask of the communication statuses that require the transient icon
                    const uint CommunicationStatusTransientMask = _cuiCommunicationStatusMoteOperational |
                                                                  _cuiCommunicationStatusDuplicateWired |
                                                                  _cuiCommunicationStatusDuplicateLongTag;

                    // Determine if one of these communication statuses is set
                    if ((communicationStatus & CommunicationStatusTransientMask) != 0)
                    {
                        // Change icon to transient
                        imgIndex = CIMG_TRANSIENT;
                    }
                    else
                    {
                        // Use OK icon
                        imgIndex = CIMG_OK;
                    }
                }

                // Update status image
                treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, (Image)imgLstState.Images[imgIndex]);
                // The icon index as text feeds the hidden STATESORT column.
                treeData[row, CCOL_STATESORT] = imgIndex.ToString();
            }
        }

        /// <summary>
        /// Blink implementation
        /// </summary>
        private bool HandleBlinkStatus(int row)
        {
            // Initialize return value
            bool blinkingStatus = false;

            // Make sure call is valid
            if ((row > 0) && (row < treeData.Rows.Count))
            {
                // Get device to the current row
                Device desc = treeData.Rows[row].UserData as Device;
                if (desc != null)
                {
                    // A row blinks when its device is not on IO card 251, has the identifying bit
                    // and lacks the failure bit: status 36 blinks, status 34 does not. Each call
                    // draws the icon for the current toggle phase and makes sure the blink timer
                    // runs.
                    if ((desc.IOCard != 251) &&
                        ((desc.CommunicationStatus & _cuiCommunicationStatusFailure) == 0) &&
                        ((desc.CommunicationStatus & _cuiCommunicationStatusIdentifying) == _cuiCommunicationStatusIdentifying))
                    {
                        // Set return value to blinking
                        blinkingStatus = true;

                        // Determine if we need to show or hide icon
                        if (_bBlinkIconShowToggle)
                        {
                            treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, (Image)imgLstState.Images[CIMG_TRANSIENT]);
                        }
                        else
                        {
                            treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, (Image)null);
                        }
                        // The sort text stays at the transient index in both phases, so sorting
                        // does not change as the icon blinks.
                        treeData[row, CCOL_STATESORT] = CIMG_TRANSIENT.ToString();

                        // Check if we still need to run the timer
                        ActivatBlinkTimer();

                    } // if identifying device
                } // if (desc != null)
            } // if ((row > 0) && (row < treeData.Rows.Count))
            // True tells callers the cell is already drawn and that at least one row is still
            // blinking.
            return blinkingStatus;
        } // HandleBlinkStatus(int row)

        /// <summary> 
        /// Start Blink-Timer
        /// </summary>
        private void ActivatBlinkTimer()
        {
            // Does nothing when the timer is already running or when the base control reports
            // Released. The timer is created once with a 500 ms interval, so the icon changes
            // phase twice per second.
            if ((!_bBlinkIconTimerRuns) && (!Released))
            {
                _bBlinkIconTimerRuns = true;

                if (_BlinkTimer == null)
                {
                    // Start our own timer
                    _BlinkTimer             = new Timer();
                    _BlinkTimer.Interval    = 500;
                }

                // First time use
                _BlinkTimer.Tick    += new EventHandler(BlinkTimer_Tick);
                _BlinkTimer.Start();
            }
        } // private void ActivatBlinkTimer()

        /// <summary> 
        /// Stop Blink-Timer
        /// </summary>
        private void DeactivatBlinkTimer()
        {
            // Unhooks the Tick handler so that the next activation can attach it again without
            // doubling; the timer object is kept for reuse.
            if (_bBlinkIconTimerRuns == true)
            {
                _bBlinkIconTimerRuns = false;

                if (_BlinkTimer != null)
                {
                    // Remove event handler
                    _BlinkTimer.Tick -= new EventHandler (BlinkTimer_Tick);
                    _BlinkTimer.Stop();
                }
            }
        } // private void DeactivatBlinkTimer()

        /// <summary>
        /// Timer event handler to take care of blinking icons
        /// </summary>
        private void BlinkTimer_Tick(object sender, EventArgs e)
        {
            // Timer independ blinking state
            if (_bBlinkIconTimerRuns == true)
            {
                // Preset stoping state
                bool stopTimer = false;

                // Check for relese state
                if (!base.Released)
                {
                    // Toggle state
                    _bBlinkIconShowToggle = !_bBlinkIconShowToggle;

                    // Go for all row objects
                    for (int i = 1; treeData != null && i < treeData.Rows.Count; i++)
                    {
                        // The row scan both redraws every blinking row in the new phase and
                        // detects whether any remain. Once none does, or once the control is
                        // Released, the timer is deactivated below.
                        if (HandleBlinkStatus(i))
                        {
                            stopTimer = true;
                        }
                    } // for 

                } // if (!base.Released)

                // Stop blinking when equals empty
                if (stopTimer == false)
                {
                    this.DeactivatBlinkTimer();
                }
            } // if (_bBlinkIconTimerRuns == true)
        } // private void BlinkTimer_Tick(object sender, EventArgs e)

        /// <summary>
        /// Empty hook run after each full rebuild; derived classes override it to act on the
        /// finished rows.
        /// </summary>
        protected virtual void AddTreeFinished()
        {
        }

        /// <summary>
        /// Fills the last grid row, which the caller has just added, from one device. Row 1 only
        /// gets index, name, long tag and node flag. From row 2 on, card, channel, their padded
        /// sort copies, both status icons and, in tree mode, the node level are set. Convert.ToByte
        /// throws OverflowException for a device status outside 0 to 255.
        /// </summary>
        protected virtual void AddTreeEntry(Device cdesc)
		{
            int row = 0;
            Device newDesc = null;

            row = treeData.Rows.Count - 1;

            // Index counts data rows from zero; the hex sort copy for row 12 is 0B.
            treeData[row, CCOL_INDEX]                   = row-1;
            treeData[row, CCOL_INDEXSORT]               = (row-1).ToString("X2");
            treeData[row, CCOL_DEVICE]                  = cdesc.DeviceName;
            // Trailing NUL characters are trimmed from the long tag; the trimmed text is also the
            // key of the expansion tables.
            treeData[row, CCOL_LONGTAG]                 = cdesc.LongTag.TrimEnd(new char[] {'\0'});
            // Rows become tree nodes only in tree mode.
            treeData.Rows[row].IsNode                   = m_TreeMode;
            treeData.Rows[row].UserData                 = cdesc;
            // Row 1 gets no IO card, channel or status; the else branch clears its state image and
            // sort text.
            if (row > 1)
            {
                treeData[row, CCOL_IOCARD]              = cdesc.IOCard.ToString();
                treeData[row, CCOL_CHANNEL]             = cdesc.Channel.ToString();
                treeData[row, CCOL_IOCARDSORT]          = cdesc.IOCard.ToString("000");
                treeData[row, CCOL_CHANNELSORT]         = cdesc.Channel.ToString("000");

                // Set image of row, depending on connection state
                this.SetRowCommunicationStatusImage(row, cdesc.CommunicationStatus);

                // Determine what the icon should be for the device status
                SetDeviceStatus(row, Convert.ToByte(cdesc.DeviceStatus));

                // Determine if we are expert-mode
                if (m_TreeMode)
                {
                    // Determine if we need to put the device under the IOCard or Master device
                    if (cdesc.Channel == 0)
                    {
                        // Treat this device as a master-level device
                        treeData.Rows[row].Node.Level = 1;
                    }
                    else
                    {
                        // Setup initial node level for master devices
                        int nodeLevel = 2;
                        
                        // Get the previous next-level device
                        newDesc = treeData.Rows[row - 1].UserData as Device;

                        // Determine if the device we are looking at is a master-level device
                        if (newDesc == null)
                        {
                            // Channel 0 devices are level 1. Any other device is level 2 under the
                            // row above, unless that row has no Device or is on another IO card,
                            // in which case it is level 1 too. Example: rows for card 2 channel 0,
                            // card 2 channel 1 and card 3 channel 1 get levels 1, 2 and 1.
                            nodeLevel = 1;
                        }
                        // Determine if the current device does not belong to the same IOCard as the previous device
                        else if (newDesc.IOCard != cdesc.IOCard)
                        {
                            nodeLevel = 1;
                        }

                        // Set the indent level of the device
                        treeData.Rows[row].Node.Level = nodeLevel;
                    }
                }
            }
            else
            {
                treeData.SetCellImage(row, treeData.Cols[CCOL_STATE].Index, null);
                treeData[row, CCOL_STATESORT] = "";
            }
		}
        #region Event Handler
        /// <summary>
        /// Routes observer values by identifier to the headline, header cells, button texts and
        /// tooltip text slots; only changed values that are strings are used.
        /// </summary>
        private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
        {
            if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string)
            {
                if (e.DDIdentifier == m_HeadlineVariable.ToString())
                {
                    this.lblHeadline.Text = (string)e.NewValue;
                }
                // Spalten-Headline
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_index.ToString())
                    treeData[0, CCOL_INDEX]             = (string)e.NewValue;
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_iocard.ToString())
                    treeData[0, CCOL_IOCARD]            = (string)e.NewValue;
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_channel.ToString())
                    treeData[0, CCOL_CHANNEL]           = (string)e.NewValue;
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_device.ToString())
                    treeData[0, CCOL_DEVICE]            = (string)e.NewValue;
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_longtag.ToString())
                    treeData[0, CCOL_LONGTAG]           = (string)e.NewValue;
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_status.ToString())
                    treeData[0, CCOL_STATE]             = (string)e.NewValue;
                // Buttons
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_button_refresh.ToString())
                    btRefresh.Text                      = (string)e.NewValue;
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_checkbox_treemode.ToString())
                    chkTreeMode.Text                    = (string)e.NewValue;
                // Device Status Texte
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_devicestatus.ToString())
                {
                    treeData[0, CCOL_DEVICESTATUS]        = (string)e.NewValue;
                }
                // Communication status
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_communication_failure.ToString())
                {
                    // Slot n matches communication mask 2 to the n, from failure 2 in slot 1
                    // through identifying 32 in slot 5, as read by treeData_MouseMove.
                    _saCommunicationStatusTexts[1] = (string)e.NewValue;
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_mote_operational.ToString())
                {
                    _saCommunicationStatusTexts[2] = (string)e.NewValue;
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_duplicated_wired_device.ToString())
                {
                    _saCommunicationStatusTexts[3] = (string)e.NewValue;
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_duplicated_longtag.ToString())
                {
                    _saCommunicationStatusTexts[4] = (string)e.NewValue;
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_communication_status_indetification_ongoing.ToString())
                {
                    _saCommunicationStatusTexts[5] = (string)e.NewValue;
                }
				// Device status
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_primary_variable_out_of_limits.ToString())
                { _saDeviceStatusTexts[0] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_non_primary_variable_out_of_limits.ToString())
                { _saDeviceStatusTexts[1] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_saturated.ToString())
                { _saDeviceStatusTexts[2] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_loop_current_fixed.ToString())
                { _saDeviceStatusTexts[3] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_more_status_available.ToString())
                { _saDeviceStatusTexts[4] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_cold_start.ToString())
                { _saDeviceStatusTexts[5] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_configuration_changed.ToString())
                { _saDeviceStatusTexts[6] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.en_device_specific_status_3_device_malfunction.ToString())
                { _saDeviceStatusTexts[7] = (string)e.NewValue; }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_no_communication_tooltip.ToString())
                {
                    _slabel_no_communication_tooltip = (string)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Builds tooltips for the state and device status columns of the data row under the mouse,
        /// from row 2 on. At the end it activates each tooltip only if this move produced content
        /// for it, so moving elsewhere hides them.
        /// </summary>
        private void treeData_MouseMove(object sender, MouseEventArgs e)
        {
            // Initialize flags to determine if we should display tooltips
            bool dispCommunicationStatus = false;
            bool dispDeviceStatus = false;
            
            // Check for possible row
            if ((treeData.MouseRow > 1) && (treeData.MouseRow < treeData.Rows.Count))
            {
                // Check if we are covering the state-column
                if (treeData.MouseCol == treeData.Cols[CCOL_STATE].Index)
                {
                    // Get the device the mouse row is over
                    Device device = treeData.Rows[treeData.MouseRow].UserData as Device;
                    if (device != null)
                    {
                        // Acquire the communication status of the device.
                        uint communicationStatus = device.CommunicationStatus;

                        // Determine if the communication status is non-zero
                        if (communicationStatus != 0)
                        {
                            // Prepare to display tooltip
                            dispCommunicationStatus = true;
                            string strDevTransStatus = string.Empty;

                            // Format string to be displayed in the tooltip
                            for (int bitnum = 1, mask = 2; bitnum < 6; bitnum++, mask *= 2)
                            {
                                // Checks bits 1 to 5 (masks 2 to 32) and joins the texts of the
                                // set bits with line breaks; a status of 6 lists the failure text,
                                // then the mote-operational text. Bits with no text yet are
                                // skipped.
                                if (((communicationStatus & (uint)mask) != 0) && (_saCommunicationStatusTexts[bitnum] != null))
                                {
                                    if (strDevTransStatus != string.Empty)
                                    {
                                        strDevTransStatus += "\r\n";
                                    }
                                    strDevTransStatus += _saCommunicationStatusTexts[bitnum];
                                }
                            }

                            // Set tooltip title
                            toolTipCommunicationStatus.SetToolTip(treeData, strDevTransStatus);
                        }
                    }
                }
                    
                // Check if we are covering the device status column
                if (treeData.MouseCol == treeData.Cols[CCOL_DEVICESTATUS].Index)
                {
                    Device instrument = treeData.Rows[treeData.MouseRow].UserData as Device;

                    if (instrument != null)
                    {
                        int deviceStatus = instrument.DeviceStatus;
                        string strDeviceStatus = string.Empty;
                        
                        if (deviceStatus != 0)
                        {
                            // Enable showing of tooltip
                            dispDeviceStatus = true;

                            // Format string to be displayed in tooltip
                            for (int bitnum = 0, mask = 1; bitnum < _saDeviceStatusTexts.Length; bitnum++, mask *= 2)
                            {
                                // Device status bits 0 to 7 map to the eight device texts; a
                                // status of 129 lists slot 0, then slot 7.
                                if (((deviceStatus & mask) != 0) && (_saDeviceStatusTexts[bitnum] != null))
                                {
                                    if (strDeviceStatus != string.Empty)
                                    {
                                        strDeviceStatus += "\r\n";
                                    }
                                    strDeviceStatus += _saDeviceStatusTexts[bitnum];
                                }
                            }
                        }

                        // Indicate no communication, if no communication was established
                        if ((instrument.CommunicationStatus & (_cuiCommunicationStatusFailure | _cuiCommunicationStatusMoteOperational)) != 0)
                        {
                            // If failure or mote operational is set, the no-communication text is
                            // added after a blank line, and the tooltip shows even when the device
                            // status is 0.
                            if (strDeviceStatus != string.Empty)
                                strDeviceStatus += "\r\n\r\n";

                            strDeviceStatus += _slabel_no_communication_tooltip;

                            dispDeviceStatus = true;
                        }

                        // If anything was generated, show tooltip
                        if (strDeviceStatus != string.Empty)
                        {
                            toolTipDeviceStatus.SetToolTip(treeData, strDeviceStatus);
                        }
                    } // if (inst != null)
                } // if (_treeData.MouseCol == _treeData.Cols[CCOL_DEVICESTATUS].Index)
            } // if ((_treeData.MouseRow > 1) && (_treeData.MouseRow < _treeData.Rows.Count))

            // Update the flags that enable the tooltips.
            toolTipCommunicationStatus.Active = dispCommunicationStatus;
            toolTipDeviceStatus.Active = dispDeviceStatus;
        } // private void treeData_MouseMove(object sender, MouseEventArgs e)

        /// <summary>
        /// Picks the device status icon by priority: bit 128 gives the no-communication image, else
        /// bit 1 the out-of-specification image, else OK. Unlike the state column, no sort text is
        /// written.
        /// </summary>
        private void SetDeviceStatus(int row, byte deviceStatus)
        {
            Image img = null;

            if ((deviceStatus & _ciDeviceStatusFailure) == _ciDeviceStatusFailure)
            {
                img = imgLstState.Images[CIMG_NOCOMMUNICATION];
            }
            else if ((deviceStatus & _cideviceStatusOutOfSpecification) == _cideviceStatusOutOfSpecification)
            {
                img = imgLstState.Images[CIMG_OUTOFSPECIFICATION];
            }
            else
            {
                img = imgLstState.Images[CIMG_OK];
            }

            treeData.SetCellImage(row, treeData.Cols[CCOL_DEVICESTATUS].Index, img );
        }

        #endregion

		/// <summary>
		/// Selects the observed variable shown in the headline. It is read in OnInitialized, so it
		/// has to be set before initialization to take effect.
		/// </summary>
		internal DeviceDriver.enumTLO HeadlineVariable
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

        /// <summary>
        /// Announces selection changes made by the user, but not while RefreshList is rebuilding or
        /// while a requested list read has not completed.
        /// </summary>
        private void treeData_RowColChange(object sender, EventArgs e)
        {
            // Update if control is active, otherwise it is unnecessary.
            if (!m_BlockUpdates)
            {
                // Skip while the device list is being read.
                if(!m_DeviceListReadActive)
                {
                    this.UpdateSelectedRow();
                }
            }
        }

        #region Tree sort event handling
        /// <summary>
        /// Replaces the grid's own sort. Stores the clicked column name and order for later
        /// rebuilds, sorts on the mapped sort column the same way RefreshList does, then marks the
        /// event handled.
        /// </summary>
        private void treeData_BeforeSort(object sender, SortColEventArgs e)
        {
            // Get the real column index of the table depending on special meaning, to improve sorting.
            int sortCol = 0;

            m_SortColumn = treeData.Cols[e.Col].Name;
            sortCol = GetSortColumn(m_SortColumn);

            m_SortDirection = e.Order;

            if (m_TreeMode)
            {
                if (treeData.Rows.Count > 1)
                {
                    treeData.Rows[1].Node.Sort(m_SortDirection, sortCol, sortCol);
                }
            }
            else
            {
                treeData.Sort(m_SortDirection, sortCol);
            }

            // Handled keeps the grid from also sorting on the visible column.
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Decides whether the selected device may be deleted, then raises DeviceSelected; the
        /// device with IO card and channel 251 never may. Otherwise, with f the failure bit and m
        /// the mote-operational bit: both set allows it, only m allows it on even channels, only f
        /// on odd channels, and neither never. Example: channel 3 with status 2 may be deleted,
        /// channel 4 with status 2 may not.
        /// </summary>
        protected virtual void OnDeviceSelected(Device desc)
        {
            // Determine if we are selecting the logical iocard
            if ((desc.IOCard == 251) && (desc.Channel == 251))
            {
                // Logical-IOCard is the maintenance device
                this.m_DeleteDevicePossible = false;
            }
            else
            {                                
                // Determine if the device is delatable
                uint noCommunication = desc.CommunicationStatus & (_cuiCommunicationStatusFailure | _cuiCommunicationStatusMoteOperational);
                bool evenChannel = ((desc.Channel & 1) == 0);

                this.m_DeleteDevicePossible = (noCommunication == (_cuiCommunicationStatusFailure | _cuiCommunicationStatusMoteOperational)) ||
                                              ((noCommunication == _cuiCommunicationStatusMoteOperational) && evenChannel) ||
                                              ((noCommunication == _cuiCommunicationStatusFailure) && !evenChannel);
            }

			if (DeviceSelected != null)
			{
				DeviceSelected( this, desc);
			}
        }

        /// <summary>
        /// Empty handler; derived classes override it to react to the refresh button.
        /// </summary>
        protected virtual void btRefresh_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switching mode always forces a full rebuild, which also flips the Index column and the
        /// node structure.
        /// </summary>
        private void chkTreeMode_CheckedChanged(object sender, EventArgs e)
        {
            this.m_TreeMode = this.chkTreeMode.Checked;
            this.RefreshList(true);
        }

		private void timRefreshList_Tick(object sender, System.EventArgs e)
		{
			// Skips requests while disposing or while the GUI is locked; otherwise requests a list
			// read without forcing a full reload.
			if ((!this.IsDisposed) && (!this.Disposing) && (!m_GuiLocked))
			{
                // Call base class to update the instrument list on the list control.
				this.ReadList(false);
			}
		}
    }
}
