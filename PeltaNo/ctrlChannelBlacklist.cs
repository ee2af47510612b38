/*
 * Shows a 15-channel mask as two rows of check boxes: a disabled row for the current mask and an
 * editable row for the mask that applies after restart. OnInitialized registers observers. String
 * values go to OnLabelChanged, which sets captions and caches status texts. UInt16 mask values go
 * to OnValueChanged, which turns bits into ticks. A user tick runs chkAfterRestart_CheckedChanged,
 * which recounts through UpdateChannelSelectionControls and packs the boxes back into a mask
 * written to a local pending variable; the send button then runs the device write method.
 * m_BlockUpdates links the decoder and the tick handler, and _bGuiLocked with UserLevelWrite gate
 * the send button.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using DeviceDriver;
using System.Collections;
using SDKTYPELIBLib;

namespace PeltaNo
{
    /// <summary>
    /// Summary description for ctrlChannelBlacklist.
    /// </summary>
    public partial class ctrlChannelBlacklist : ctrlCustomBase
    {
        // private constants for readability
        private const int _ciMinChannelSelected = 5;
        /// <summary>
        /// Also the loop bound for both check box lists and the number of mask bits used, from bit
        /// 0 to bit 14.
        /// </summary>
        private const int _ciMaxChannel = 15;

        /// <summary>
        /// Starts with placeholder text; OnLabelChanged replaces it when the menu field string for
        /// this control arrives.
        /// </summary>
        private Label lblHeadline;
        protected Panel panelDetail;
        private Panel panelTop;
        /// <summary>
        /// Row captions for the current and after-restart rows; both start as designer placeholders
        /// and are filled from the string values of the two mask variables.
        /// </summary>
        private Label lblActual;
        private Label lblAfterRestart;
        /// <summary>
        /// The image comes from the resource manager in InitializeComponent and is placed above the
        /// channel columns; nothing in this class changes it afterwards.
        /// </summary>
        private PictureBox picChannelBlacklist;
        /// <summary>
        /// Channel caption labels are numbered from zero while their designer texts count from CH1.
        /// Each lblChk lines up with box k of both rows and with bit k of the mask.
        /// </summary>
        private Label lblCh0;
        private Label lblCh1;
        private Label lblCh2;
        private Label lblCh3;
        private Label lblCh4;
        private Label lblCh5;
        private Label lblCh6;
        private Label lblCh7;
        private Label lblCh8;
        private Label lblCh9;
        private Label lblCh10;
        private Label lblCh11;
        private Label lblCh12;
        private Label lblCh13;
        private Label lblCh14;
        /// <summary>
        /// Read-only row, disabled in the designer and never enabled here. Only OnValueChanged sets
        /// these boxes, from the current mask, so they have no CheckedChanged handler.
        /// </summary>
        private CheckBox chkActual0;
        private CheckBox chkActual1;
        private CheckBox chkActual2;
        private CheckBox chkActual3;
        private CheckBox chkActual4;
        private CheckBox chkActual5;
        private CheckBox chkActual6;
        private CheckBox chkActual7;
        private CheckBox chkActual8;
        private CheckBox chkActual9;
        private CheckBox chkActual10;
        private CheckBox chkActual11;
        private CheckBox chkActual12;
        private CheckBox chkActual13;
        private CheckBox chkActual14;
        /// <summary>
        /// Editable row, all fifteen wired to chkAfterRestart_CheckedChanged. The declaration order
        /// does not matter, because every loop reaches them through m_ChkAfterRestartList by index.
        /// </summary>
        private CheckBox chkAfterRestart14;
        private CheckBox chkAfterRestart13;
        private CheckBox chkAfterRestart12;
        private CheckBox chkAfterRestart11;
        private CheckBox chkAfterRestart10;
        private CheckBox chkAfterRestart9;
        private CheckBox chkAfterRestart8;
        private CheckBox chkAfterRestart7;
        private CheckBox chkAfterRestart6;
        private CheckBox chkAfterRestart5;
        private CheckBox chkAfterRestart4;
        private CheckBox chkAfterRestart3;
        private CheckBox chkAfterRestart2;
        private CheckBox chkAfterRestart1;
        private CheckBox chkAfterRestart0;
        /// <summary>
        /// Receives one of the three cached status strings each time UpdateChannelSelectionControls
        /// runs.
        /// </summary>
        private Label lblChannelSelectStatus;
        /// <summary>
        /// Enabled only when the selection count is valid, the GUI is not locked and the user level
        /// allows writing.
        /// </summary>
        private Button btWriteChannels;
        private Panel panelBottom;
        /// <summary>
        /// Copy of the lock flag delivered to OnLockGuiChanged. It starts false, so until the first
        /// lock notification the button depends only on the selection and the user level.
        /// </summary>
        private bool _bGuiLocked;
        /// <summary>
        /// True only while OnValueChanged is setting boxes from a device value.
        /// chkAfterRestart_CheckedChanged checks it to skip its write-back.
        /// </summary>
        private bool m_BlockUpdates = false;
        /// <summary>
        /// Index i must hold the box for bit i, because the loops cast each entry to CheckBox and
        /// read indices 0 to 14 without checks. Dispose sets both list references to null.
        /// </summary>
        private ArrayList m_ChkActualList;
        private ArrayList m_ChkAfterRestartList;
        /// <summary>
        /// The three status texts start null and are filled only by OnLabelChanged. Until a text
        /// arrives, choosing that case assigns null to the status label text.
        /// </summary>
        private string _strChannelSelectionStatusOkay;
        private string _strChannelSelectionStatusTooFew;
        private string _strLabelChannelSelectionStatusEven;

        #region consts

        // declare columns
        private const string CCOL_INDEX = "INDEX";
        private const string CCOL_DEVICE = "DEVICE";
        private const string CCOL_IOCARD = "IOCARD";
        private const string CCOL_CHANNEL = "CHANNEL";
        private const string CCOL_LONGTAG = "LONGTAG";
        private const string CCOL_STATE = "STATE";

        // indexes of images for their corresponding state
        private const int CIMG_OK = 0;
        private const int CIMG_NOCOMMUNICATION = 1;

        private const string _cstrELEMENT_DEVICES = "Devices";
        private const string _cstrELEMENT_DEVICE = "Device";
        private const string _cstrATTR_ID = "id";
        private const string _cstrATTR_MANUFACTURERID = "manufacturerid";
        private const string _cstrATTR_MANUFACTURER = "manufacturer";
        private const string _cstrATTR_DEVICEID = "deviceid";
        private const string _cstrATTR_DEVICETYPE = "devicetype";
        private const string _cstrATTR_DEVICE = "device";
        private const string _cstrATTR_NAME = "name";
        private const string _cstrATTR_ADDRESS = "address";
        private const string _cstrATTR_TAG = "tag";
        private const string _cstrATTR_NEWTAG = "newTag";
        private const string _cstrATTR_NEWADDRESS = "newAddress";
        private const string _cstrATTR_CHANNEL = "channel";
        private const string _cstrATTR_IOCARD = "iocard";
        private const string _cstrATTR_STATE = "state";
        private const string _cstrATTR_LONGADDRESS = "longaddress";
        private const string _cstr_STATE_OK = "ok";
        private const string _cstr_STATE_NOCOMMUNICATION = "nocommunication";

        private const string _csChannelBlackListFileName = "ChannelBlacklist.png";

        #endregion

        // static control size
        private readonly Size _StaticSize = new Size( 752, 280 );

        /// <summary>
        /// Only the two list references are cleared here. The check boxes are children of
        /// panelDetail and are disposed with the control tree by base.Dispose.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                m_ChkActualList = null;
                m_ChkAfterRestartList = null;
            }
            // Runs whether disposing is true or false, so the base class always releases its own
            // resources.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Ignores any layout request and restores the fixed size, so the hand-placed 15 columns
        /// always fit.
        /// </summary>
        protected override void OnResize( EventArgs e )
        {
            // force resize to prevent user from resizing the control
            Size = _StaticSize;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlChannelBlacklist));
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblHeadline = new System.Windows.Forms.Label();
            this.panelDetail = new System.Windows.Forms.Panel();
            this.btWriteChannels = new System.Windows.Forms.Button();
            this.lblChannelSelectStatus = new System.Windows.Forms.Label();
            this.chkAfterRestart14 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart13 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart12 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart11 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart10 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart9 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart8 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart7 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart6 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart5 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart4 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart3 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart2 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart1 = new System.Windows.Forms.CheckBox();
            this.chkAfterRestart0 = new System.Windows.Forms.CheckBox();
            this.chkActual14 = new System.Windows.Forms.CheckBox();
            this.chkActual13 = new System.Windows.Forms.CheckBox();
            this.chkActual12 = new System.Windows.Forms.CheckBox();
            this.chkActual11 = new System.Windows.Forms.CheckBox();
            this.chkActual10 = new System.Windows.Forms.CheckBox();
            this.chkActual9 = new System.Windows.Forms.CheckBox();
            this.chkActual8 = new System.Windows.Forms.CheckBox();
            this.chkActual7 = new System.Windows.Forms.CheckBox();
            this.chkActual6 = new System.Windows.Forms.CheckBox();
            this.chkActual5 = new System.Windows.Forms.CheckBox();
            this.chkActual4 = new System.Windows.Forms.CheckBox();
            this.chkActual3 = new System.Windows.Forms.CheckBox();
            this.chkActual2 = new System.Windows.Forms.CheckBox();
            this.chkActual1 = new System.Windows.Forms.CheckBox();
            this.chkActual0 = new System.Windows.Forms.CheckBox();
            this.lblCh14 = new System.Windows.Forms.Label();
            this.lblCh13 = new System.Windows.Forms.Label();
            this.lblCh12 = new System.Windows.Forms.Label();
            this.lblCh11 = new System.Windows.Forms.Label();
            this.lblCh10 = new System.Windows.Forms.Label();
            this.lblCh9 = new System.Windows.Forms.Label();
            this.lblCh8 = new System.Windows.Forms.Label();
            this.lblCh7 = new System.Windows.Forms.Label();
            this.lblCh6 = new System.Windows.Forms.Label();
            this.lblCh5 = new System.Windows.Forms.Label();
            this.lblCh4 = new System.Windows.Forms.Label();
            this.lblCh3 = new System.Windows.Forms.Label();
            this.lblCh2 = new System.Windows.Forms.Label();
            this.lblCh1 = new System.Windows.Forms.Label();
            this.lblCh0 = new System.Windows.Forms.Label();
            this.picChannelBlacklist = new System.Windows.Forms.PictureBox();
            this.lblAfterRestart = new System.Windows.Forms.Label();
            this.lblActual = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.panelDetail.SuspendLayout();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.Controls.Add(this.lblHeadline);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(752, 32);
            this.panelTop.TabIndex = 4;
            //
            // lblHeadline
            //
            this.lblHeadline.Location = new System.Drawing.Point(14, 8);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(272, 16);
            this.lblHeadline.TabIndex = 0;
            this.lblHeadline.Text = "#HEADLINE\'";
            //
            // panelDetail
            //
            this.panelDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDetail.Controls.Add(this.btWriteChannels);
            this.panelDetail.Controls.Add(this.lblChannelSelectStatus);
            this.panelDetail.Controls.Add(this.chkAfterRestart14);
            this.panelDetail.Controls.Add(this.chkAfterRestart13);
            this.panelDetail.Controls.Add(this.chkAfterRestart12);
            this.panelDetail.Controls.Add(this.chkAfterRestart11);
            this.panelDetail.Controls.Add(this.chkAfterRestart10);
            this.panelDetail.Controls.Add(this.chkAfterRestart9);
            this.panelDetail.Controls.Add(this.chkAfterRestart8);
            this.panelDetail.Controls.Add(this.chkAfterRestart7);
            this.panelDetail.Controls.Add(this.chkAfterRestart6);
            this.panelDetail.Controls.Add(this.chkAfterRestart5);
            this.panelDetail.Controls.Add(this.chkAfterRestart4);
            this.panelDetail.Controls.Add(this.chkAfterRestart3);
            this.panelDetail.Controls.Add(this.chkAfterRestart2);
            this.panelDetail.Controls.Add(this.chkAfterRestart1);
            this.panelDetail.Controls.Add(this.chkAfterRestart0);
            this.panelDetail.Controls.Add(this.chkActual14);
            this.panelDetail.Controls.Add(this.chkActual13);
            this.panelDetail.Controls.Add(this.chkActual12);
            this.panelDetail.Controls.Add(this.chkActual11);
            this.panelDetail.Controls.Add(this.chkActual10);
            this.panelDetail.Controls.Add(this.chkActual9);
            this.panelDetail.Controls.Add(this.chkActual8);
            this.panelDetail.Controls.Add(this.chkActual7);
            this.panelDetail.Controls.Add(this.chkActual6);
            this.panelDetail.Controls.Add(this.chkActual5);
            this.panelDetail.Controls.Add(this.chkActual4);
            this.panelDetail.Controls.Add(this.chkActual3);
            this.panelDetail.Controls.Add(this.chkActual2);
            this.panelDetail.Controls.Add(this.chkActual1);
            this.panelDetail.Controls.Add(this.chkActual0);
            this.panelDetail.Controls.Add(this.lblCh14);
            this.panelDetail.Controls.Add(this.lblCh13);
            this.panelDetail.Controls.Add(this.lblCh12);
            this.panelDetail.Controls.Add(this.lblCh11);
            this.panelDetail.Controls.Add(this.lblCh10);
            this.panelDetail.Controls.Add(this.lblCh9);
            this.panelDetail.Controls.Add(this.lblCh8);
            this.panelDetail.Controls.Add(this.lblCh7);
            this.panelDetail.Controls.Add(this.lblCh6);
            this.panelDetail.Controls.Add(this.lblCh5);
            this.panelDetail.Controls.Add(this.lblCh4);
            this.panelDetail.Controls.Add(this.lblCh3);
            this.panelDetail.Controls.Add(this.lblCh2);
            this.panelDetail.Controls.Add(this.lblCh1);
            this.panelDetail.Controls.Add(this.lblCh0);
            this.panelDetail.Controls.Add(this.picChannelBlacklist);
            this.panelDetail.Controls.Add(this.lblAfterRestart);
            this.panelDetail.Controls.Add(this.lblActual);
            this.panelDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetail.Location = new System.Drawing.Point(0, 32);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(752, 240);
            this.panelDetail.TabIndex = 6;
            //
            // btWriteChannels
            //
            this.btWriteChannels.Location = new System.Drawing.Point(561, 201);
            this.btWriteChannels.Name = "btWriteChannels";
            this.btWriteChannels.Size = new System.Drawing.Size(141, 23);
            this.btWriteChannels.TabIndex = 52;
            this.btWriteChannels.Text = "Send to Device";
            this.btWriteChannels.Click += new System.EventHandler(this.btnWriteChannels_Click);
            //
            // lblChannelSelectStatus
            //
            this.lblChannelSelectStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblChannelSelectStatus.Location = new System.Drawing.Point(9, 201);
            this.lblChannelSelectStatus.Name = "lblChannelSelectStatus";
            this.lblChannelSelectStatus.Size = new System.Drawing.Size(537, 23);
            this.lblChannelSelectStatus.TabIndex = 51;
            this.lblChannelSelectStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkAfterRestart14
            //
            this.chkAfterRestart14.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart14.Location = new System.Drawing.Point(660, 171);
            this.chkAfterRestart14.Name = "chkAfterRestart14";
            this.chkAfterRestart14.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart14.TabIndex = 49;
            this.chkAfterRestart14.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart13
            //
            this.chkAfterRestart13.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart13.Location = new System.Drawing.Point(621, 171);
            this.chkAfterRestart13.Name = "chkAfterRestart13";
            this.chkAfterRestart13.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart13.TabIndex = 48;
            this.chkAfterRestart13.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart12
            //
            this.chkAfterRestart12.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart12.Location = new System.Drawing.Point(579, 171);
            this.chkAfterRestart12.Name = "chkAfterRestart12";
            this.chkAfterRestart12.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart12.TabIndex = 47;
            this.chkAfterRestart12.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart11
            //
            this.chkAfterRestart11.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart11.Location = new System.Drawing.Point(537, 171);
            this.chkAfterRestart11.Name = "chkAfterRestart11";
            this.chkAfterRestart11.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart11.TabIndex = 46;
            this.chkAfterRestart11.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart10
            //
            this.chkAfterRestart10.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart10.Location = new System.Drawing.Point(498, 171);
            this.chkAfterRestart10.Name = "chkAfterRestart10";
            this.chkAfterRestart10.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart10.TabIndex = 45;
            this.chkAfterRestart10.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart9
            //
            this.chkAfterRestart9.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart9.Location = new System.Drawing.Point(456, 171);
            this.chkAfterRestart9.Name = "chkAfterRestart9";
            this.chkAfterRestart9.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart9.TabIndex = 44;
            this.chkAfterRestart9.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart8
            //
            this.chkAfterRestart8.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart8.Location = new System.Drawing.Point(414, 171);
            this.chkAfterRestart8.Name = "chkAfterRestart8";
            this.chkAfterRestart8.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart8.TabIndex = 43;
            this.chkAfterRestart8.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart7
            //
            this.chkAfterRestart7.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart7.Location = new System.Drawing.Point(375, 171);
            this.chkAfterRestart7.Name = "chkAfterRestart7";
            this.chkAfterRestart7.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart7.TabIndex = 42;
            this.chkAfterRestart7.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart6
            //
            this.chkAfterRestart6.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart6.Location = new System.Drawing.Point(333, 171);
            this.chkAfterRestart6.Name = "chkAfterRestart6";
            this.chkAfterRestart6.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart6.TabIndex = 41;
            this.chkAfterRestart6.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart5
            //
            this.chkAfterRestart5.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart5.Location = new System.Drawing.Point(294, 171);
            this.chkAfterRestart5.Name = "chkAfterRestart5";
            this.chkAfterRestart5.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart5.TabIndex = 40;
            this.chkAfterRestart5.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart4
            //
            this.chkAfterRestart4.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart4.Location = new System.Drawing.Point(252, 171);
            this.chkAfterRestart4.Name = "chkAfterRestart4";
            this.chkAfterRestart4.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart4.TabIndex = 39;
            this.chkAfterRestart4.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart3
            //
            this.chkAfterRestart3.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart3.Location = new System.Drawing.Point(210, 171);
            this.chkAfterRestart3.Name = "chkAfterRestart3";
            this.chkAfterRestart3.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart3.TabIndex = 38;
            this.chkAfterRestart3.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart2
            //
            this.chkAfterRestart2.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart2.Location = new System.Drawing.Point(171, 171);
            this.chkAfterRestart2.Name = "chkAfterRestart2";
            this.chkAfterRestart2.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart2.TabIndex = 37;
            this.chkAfterRestart2.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart1
            //
            this.chkAfterRestart1.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart1.Location = new System.Drawing.Point(129, 171);
            this.chkAfterRestart1.Name = "chkAfterRestart1";
            this.chkAfterRestart1.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart1.TabIndex = 36;
            this.chkAfterRestart1.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkAfterRestart0
            //
            this.chkAfterRestart0.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkAfterRestart0.Location = new System.Drawing.Point(87, 171);
            this.chkAfterRestart0.Name = "chkAfterRestart0";
            this.chkAfterRestart0.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart0.TabIndex = 35;
            this.chkAfterRestart0.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            //
            // chkActual14
            //
            this.chkActual14.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual14.Enabled = false;
            this.chkActual14.Location = new System.Drawing.Point(660, 150);
            this.chkActual14.Name = "chkActual14";
            this.chkActual14.Size = new System.Drawing.Size(40, 16);
            this.chkActual14.TabIndex = 33;
            //
            // chkActual13
            //
            this.chkActual13.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual13.Enabled = false;
            this.chkActual13.Location = new System.Drawing.Point(621, 150);
            this.chkActual13.Name = "chkActual13";
            this.chkActual13.Size = new System.Drawing.Size(40, 16);
            this.chkActual13.TabIndex = 32;
            //
            // chkActual12
            //
            this.chkActual12.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual12.Enabled = false;
            this.chkActual12.Location = new System.Drawing.Point(579, 150);
            this.chkActual12.Name = "chkActual12";
            this.chkActual12.Size = new System.Drawing.Size(40, 16);
            this.chkActual12.TabIndex = 31;
            //
            // chkActual11
            //
            this.chkActual11.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual11.Enabled = false;
            this.chkActual11.Location = new System.Drawing.Point(537, 150);
            this.chkActual11.Name = "chkActual11";
            this.chkActual11.Size = new System.Drawing.Size(40, 16);
            this.chkActual11.TabIndex = 30;
            //
            // chkActual10
            //
            this.chkActual10.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual10.Enabled = false;
            this.chkActual10.Location = new System.Drawing.Point(498, 150);
            this.chkActual10.Name = "chkActual10";
            this.chkActual10.Size = new System.Drawing.Size(40, 16);
            this.chkActual10.TabIndex = 29;
            //
            // chkActual9
            //
            this.chkActual9.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual9.Enabled = false;
            this.chkActual9.Location = new System.Drawing.Point(456, 150);
            this.chkActual9.Name = "chkActual9";
            this.chkActual9.Size = new System.Drawing.Size(40, 16);
            this.chkActual9.TabIndex = 28;
            //
            // chkActual8
            //
            this.chkActual8.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual8.Enabled = false;
            this.chkActual8.Location = new System.Drawing.Point(414, 150);
            this.chkActual8.Name = "chkActual8";
            this.chkActual8.Size = new System.Drawing.Size(40, 16);
            this.chkActual8.TabIndex = 27;
            //
            // chkActual7
            //
            this.chkActual7.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual7.Enabled = false;
            this.chkActual7.Location = new System.Drawing.Point(375, 150);
            this.chkActual7.Name = "chkActual7";
            this.chkActual7.Size = new System.Drawing.Size(40, 16);
            this.chkActual7.TabIndex = 26;
            //
            // chkActual6
            //
            this.chkActual6.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual6.Enabled = false;
            this.chkActual6.Location = new System.Drawing.Point(333, 150);
            this.chkActual6.Name = "chkActual6";
            this.chkActual6.Size = new System.Drawing.Size(40, 16);
            this.chkActual6.TabIndex = 25;
            //
            // chkActual5
            //
            this.chkActual5.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual5.Enabled = false;
            this.chkActual5.Location = new System.Drawing.Point(294, 150);
            this.chkActual5.Name = "chkActual5";
            this.chkActual5.Size = new System.Drawing.Size(40, 16);
            this.chkActual5.TabIndex = 24;
            //
            // chkActual4
            //
            this.chkActual4.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual4.Enabled = false;
            this.chkActual4.Location = new System.Drawing.Point(252, 150);
            this.chkActual4.Name = "chkActual4";
            this.chkActual4.Size = new System.Drawing.Size(40, 16);
            this.chkActual4.TabIndex = 23;
            //
            // chkActual3
            //
            this.chkActual3.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual3.Enabled = false;
            this.chkActual3.Location = new System.Drawing.Point(210, 150);
            this.chkActual3.Name = "chkActual3";
            this.chkActual3.Size = new System.Drawing.Size(40, 16);
            this.chkActual3.TabIndex = 22;
            //
            // chkActual2
            //
            this.chkActual2.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual2.Enabled = false;
            this.chkActual2.Location = new System.Drawing.Point(171, 150);
            this.chkActual2.Name = "chkActual2";
            this.chkActual2.Size = new System.Drawing.Size(40, 16);
            this.chkActual2.TabIndex = 21;
            //
            // chkActual1
            //
            this.chkActual1.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual1.Enabled = false;
            this.chkActual1.Location = new System.Drawing.Point(129, 150);
            this.chkActual1.Name = "chkActual1";
            this.chkActual1.Size = new System.Drawing.Size(40, 16);
            this.chkActual1.TabIndex = 20;
            //
            // chkActual0
            //
            this.chkActual0.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkActual0.Enabled = false;
            this.chkActual0.Location = new System.Drawing.Point(87, 150);
            this.chkActual0.Name = "chkActual0";
            this.chkActual0.Size = new System.Drawing.Size(40, 16);
            this.chkActual0.TabIndex = 19;
            //
            // lblCh14
            //
            this.lblCh14.Location = new System.Drawing.Point(660, 123);
            this.lblCh14.Name = "lblCh14";
            this.lblCh14.Size = new System.Drawing.Size(40, 23);
            this.lblCh14.TabIndex = 17;
            this.lblCh14.Text = "CH15";
            this.lblCh14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh13
            //
            this.lblCh13.Location = new System.Drawing.Point(619, 123);
            this.lblCh13.Name = "lblCh13";
            this.lblCh13.Size = new System.Drawing.Size(40, 23);
            this.lblCh13.TabIndex = 16;
            this.lblCh13.Text = "CH14";
            this.lblCh13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh12
            //
            this.lblCh12.Location = new System.Drawing.Point(578, 123);
            this.lblCh12.Name = "lblCh12";
            this.lblCh12.Size = new System.Drawing.Size(40, 23);
            this.lblCh12.TabIndex = 15;
            this.lblCh12.Text = "CH13";
            this.lblCh12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh11
            //
            this.lblCh11.Location = new System.Drawing.Point(537, 123);
            this.lblCh11.Name = "lblCh11";
            this.lblCh11.Size = new System.Drawing.Size(40, 23);
            this.lblCh11.TabIndex = 14;
            this.lblCh11.Text = "CH12";
            this.lblCh11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh10
            //
            this.lblCh10.Location = new System.Drawing.Point(496, 123);
            this.lblCh10.Name = "lblCh10";
            this.lblCh10.Size = new System.Drawing.Size(40, 23);
            this.lblCh10.TabIndex = 13;
            this.lblCh10.Text = "CH11";
            this.lblCh10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh9
            //
            this.lblCh9.Location = new System.Drawing.Point(455, 123);
            this.lblCh9.Name = "lblCh9";
            this.lblCh9.Size = new System.Drawing.Size(40, 23);
            this.lblCh9.TabIndex = 12;
            this.lblCh9.Text = "CH10";
            this.lblCh9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh8
            //
            this.lblCh8.Location = new System.Drawing.Point(414, 123);
            this.lblCh8.Name = "lblCh8";
            this.lblCh8.Size = new System.Drawing.Size(40, 23);
            this.lblCh8.TabIndex = 11;
            this.lblCh8.Text = "CH9";
            this.lblCh8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh7
            //
            this.lblCh7.Location = new System.Drawing.Point(373, 123);
            this.lblCh7.Name = "lblCh7";
            this.lblCh7.Size = new System.Drawing.Size(40, 23);
            this.lblCh7.TabIndex = 10;
            this.lblCh7.Text = "CH8";
            this.lblCh7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh6
            //
            this.lblCh6.Location = new System.Drawing.Point(332, 123);
            this.lblCh6.Name = "lblCh6";
            this.lblCh6.Size = new System.Drawing.Size(40, 23);
            this.lblCh6.TabIndex = 9;
            this.lblCh6.Text = "CH7";
            this.lblCh6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh5
            //
            this.lblCh5.Location = new System.Drawing.Point(292, 123);
            this.lblCh5.Name = "lblCh5";
            this.lblCh5.Size = new System.Drawing.Size(40, 23);
            this.lblCh5.TabIndex = 8;
            this.lblCh5.Text = "CH6";
            this.lblCh5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh4
            //
            this.lblCh4.Location = new System.Drawing.Point(251, 123);
            this.lblCh4.Name = "lblCh4";
            this.lblCh4.Size = new System.Drawing.Size(40, 23);
            this.lblCh4.TabIndex = 7;
            this.lblCh4.Text = "CH5";
            this.lblCh4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh3
            //
            this.lblCh3.Location = new System.Drawing.Point(210, 123);
            this.lblCh3.Name = "lblCh3";
            this.lblCh3.Size = new System.Drawing.Size(40, 23);
            this.lblCh3.TabIndex = 6;
            this.lblCh3.Text = "CH4";
            this.lblCh3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh2
            //
            this.lblCh2.Location = new System.Drawing.Point(169, 123);
            this.lblCh2.Name = "lblCh2";
            this.lblCh2.Size = new System.Drawing.Size(40, 23);
            this.lblCh2.TabIndex = 5;
            this.lblCh2.Text = "CH3";
            this.lblCh2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh1
            //
            this.lblCh1.Location = new System.Drawing.Point(128, 123);
            this.lblCh1.Name = "lblCh1";
            this.lblCh1.Size = new System.Drawing.Size(40, 23);
            this.lblCh1.TabIndex = 4;
            this.lblCh1.Text = "CH2";
            this.lblCh1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblCh0
            //
            this.lblCh0.Location = new System.Drawing.Point(87, 123);
            this.lblCh0.Name = "lblCh0";
            this.lblCh0.Size = new System.Drawing.Size(40, 23);
            this.lblCh0.TabIndex = 3;
            this.lblCh0.Text = "CH1";
            this.lblCh0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // picChannelBlacklist
            //
            this.picChannelBlacklist.Image = ((System.Drawing.Image)(resources.GetObject("picChannelBlacklist.Image")));
            this.picChannelBlacklist.Location = new System.Drawing.Point(76, 15);
            this.picChannelBlacklist.Name = "picChannelBlacklist";
            this.picChannelBlacklist.Size = new System.Drawing.Size(636, 100);
            this.picChannelBlacklist.TabIndex = 2;
            this.picChannelBlacklist.TabStop = false;
            //
            // lblAfterRestart
            //
            this.lblAfterRestart.Location = new System.Drawing.Point(9, 171);
            this.lblAfterRestart.Name = "lblAfterRestart";
            this.lblAfterRestart.Size = new System.Drawing.Size(72, 16);
            this.lblAfterRestart.TabIndex = 1;
            this.lblAfterRestart.Text = "label1";
            //
            // lblActual
            //
            this.lblActual.Location = new System.Drawing.Point(9, 150);
            this.lblActual.Name = "lblActual";
            this.lblActual.Size = new System.Drawing.Size(72, 16);
            this.lblActual.TabIndex = 0;
            this.lblActual.Text = "label1";
            //
            // panelBottom
            //
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 272);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(752, 8);
            this.panelBottom.TabIndex = 8;
            //
            // ctrlChannelBlacklist
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelDetail);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "ctrlChannelBlacklist";
            this.Size = new System.Drawing.Size(752, 280);
            this.panelTop.ResumeLayout(false);
            this.panelDetail.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Control-Lifecycle

        /// <summary>
        /// Stores the lock state first, since UpdateChannelSelectionControls reads _bGuiLocked to
        /// decide the button state.
        /// </summary>
        protected override void OnLockGuiChanged( bool locked )
        {
            base.OnLockGuiChanged( locked );

            _bGuiLocked = locked;

            // Refreshes the button straight away, so a lock or unlock takes effect without waiting
            // for a tick or a new device value.
            UpdateChannelSelectionControls();
        }

        /// <summary>
        /// All observers are registered here, once. Each handler later tells its sources apart by
        /// comparing e.DDIdentifier with the enum member name.
        /// </summary>
        protected override void OnInitialized()
        {
            // All label and caption observers share OnLabelChanged, which tells them apart by
            // DDIdentifier.
            AddObserver(
                enumTLO.menu_field_control_channelblacklist.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            // The string value of the current mask variable becomes the caption of the actual row,
            // lblActual.
            AddObserver(
                enumTLO.var_channel_blacklist_current.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            // The string value of the pending mask variable becomes the caption of the
            // after-restart row, lblAfterRestart.
            AddObserver(
                enumTLO.var_channel_blacklist_pending.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            // The string value of the write method becomes the send button caption.
            AddObserver(
                enumTLO.method_write_channel_blacklist.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            // This and the next two observers supply the okay, too-few and even status texts that
            // UpdateChannelSelectionControls chooses between.
            AddObserver(
                enumTLO.label_channel_selection_status_okay.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_status_too_few.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_status_even.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            // Sixteen channel label observers follow, channel_0 to channel_15, all routed to
            // OnLabelChanged.
            AddObserver(
                enumTLO.label_channel_selection_channel_0.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_1.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_2.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_3.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_4.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_5.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_6.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_7.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_8.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_9.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_10.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_11.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_12.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_13.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_14.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );
            AddObserver(
                enumTLO.label_channel_selection_channel_15.ToString(),
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_NEW_VALUE_RECEIVED,
                new ObserverValueChangedEventHandler( this.OnLabelChanged ) );

            // The two mask variables are observed a second time with read access and
            // OnValueChanged, keyed by description rather than by name, so a mask change reaches
            // both handlers.
            AddObserver(
                CConsts.GetEnumDescription( enumTLO.var_channel_blacklist_current ),
                enumSDKAccessType.SDKACCESS_TYPE_READ,
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_CHANGED,
                new ObserverValueChangedEventHandler( this.OnValueChanged ) );

            // Second mask observer. Like the first it uses read access and fires on value changed
            // rather than on new value received.
            AddObserver(
                CConsts.GetEnumDescription( enumTLO.var_channel_blacklist_pending ),
                enumSDKAccessType.SDKACCESS_TYPE_READ,
                enumSDKStdAttributeObserver.SDKSTDATTR_DD_OBSERVER_VALUE_CHANGED,
                new ObserverValueChangedEventHandler( this.OnValueChanged ) );
        }

        /// <summary>
        /// Rule for sending: at least _ciMinChannelSelected boxes ticked and an odd count, the GUI
        /// not locked and the user allowed to write. Example: 4 ticked reports too few, 6 reports
        /// even, 7 passes. The too-few check comes first, so 4 never shows the even message.
        /// </summary>
        private void UpdateChannelSelectionControls()
        {
            // A locked GUI disables sending even when the selection is valid, yet the status text
            // still reports the selection.
            bool bOkay = ( !_bGuiLocked );
            // Starts as okay and is replaced by at most one failing check, because the checks
            // below are an if / else if pair.
            string strStatus = _strChannelSelectionStatusOkay;

            // count channels that will be alive after restart
            int iChannelsSelected = 0;
            // Requires m_ChkAfterRestartList to hold _ciMaxChannel check boxes in channel order; a
            // shorter list throws here.
            for ( int i = 0; i < _ciMaxChannel; i++ )
            {
                // An index past the list end or a non-CheckBox entry would throw here, before the
                // status label is touched.
                CheckBox chkbx = (CheckBox)m_ChkAfterRestartList[ i ];
                if ( chkbx.Checked )
                {
                    iChannelsSelected++;
                }
            }

            // do some static checks here
            if ( iChannelsSelected < _ciMinChannelSelected )
            {
                strStatus = _strChannelSelectionStatusTooFew;
                bOkay = false;
            }
            else if ( ( iChannelsSelected % 2 ) == 0 )
            {
                // Parity test. 5 % 2 = 1 passes, 8 % 2 = 0 fails. With fifteen boxes the counts
                // that pass both checks are 5, 7, 9, 11, 13 and 15.
                strStatus = _strLabelChannelSelectionStatusEven;
                bOkay = false;
            }

            // UserLevelWrite is read on each call, so callers must run this again after a user
            // level change, as UpdateButtons does.
            btWriteChannels.Enabled = bOkay && UserLevelWrite;
            // The text is set even when locked or when the user cannot write, so the label always
            // reflects the ticked boxes.
            lblChannelSelectStatus.Text = strStatus;
        }

        /// <summary>
        /// Routes text for headline, row labels, button caption and channel labels by identifier.
        /// Values that are not strings, or are unchanged, are ignored.
        /// </summary>
        private void OnLabelChanged( IObserver sender, CObserverValueChangedEventArgs e )
        {
            // dispose check, because handlers are not removed currently
            if ( IsDisposed )
            {
                return;
            }

            // VarEquals on old and new values skips repeats. A UInt16 mask value arriving on the
            // same identifiers fails the string test, so numbers never land in captions.
            if ( !CCommonUsed.VarEquals( e.OldValue, e.NewValue ) && ( e.NewValue is string ) )
            {
                string strNewValue = e.NewValue as string;

                // Tested in order and stops at the first match. Each identifier maps to exactly
                // one control caption or one cached status string.
                if ( e.DDIdentifier == enumTLO.menu_field_control_channelblacklist.ToString() )
                {
                    lblHeadline.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.var_channel_blacklist_pending.ToString() )
                {
                    lblAfterRestart.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.var_channel_blacklist_current.ToString() )
                {
                    lblActual.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.method_write_channel_blacklist.ToString() )
                {
                    // Only the caption changes here. Whether the button is enabled is decided in
                    // UpdateChannelSelectionControls.
                    btWriteChannels.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_status_okay.ToString() )
                {
                    // Status strings are cached because the status label is rebuilt from them on
                    // every recount; the label is refreshed now so a new text shows without
                    // waiting for a tick.
                    _strChannelSelectionStatusOkay = strNewValue;
                    UpdateChannelSelectionControls();
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_status_too_few.ToString() )
                {
                    // Same caching and immediate refresh as the okay text, for the message shown
                    // when fewer than _ciMinChannelSelected boxes are ticked.
                    _strChannelSelectionStatusTooFew = strNewValue;
                    UpdateChannelSelectionControls();
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_status_even.ToString() )
                {
                    // Cached text for an even count of ticked boxes; refreshed at once in case
                    // that case is current.
                    _strLabelChannelSelectionStatusEven = strNewValue;
                    UpdateChannelSelectionControls();
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_0.ToString() )
                {
                    // Channel labels follow one pattern: identifier channel_k sets lblChk, for k
                    // from 0 to 14.
                    lblCh0.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_1.ToString() )
                {
                    lblCh1.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_2.ToString() )
                {
                    lblCh2.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_3.ToString() )
                {
                    lblCh3.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_4.ToString() )
                {
                    lblCh4.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_5.ToString() )
                {
                    lblCh5.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_6.ToString() )
                {
                    lblCh6.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_7.ToString() )
                {
                    lblCh7.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_8.ToString() )
                {
                    lblCh8.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_9.ToString() )
                {
                    lblCh9.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_10.ToString() )
                {
                    lblCh10.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_11.ToString() )
                {
                    lblCh11.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_12.ToString() )
                {
                    lblCh12.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_13.ToString() )
                {
                    lblCh13.Text = strNewValue;
                }
                else if ( e.DDIdentifier == enumTLO.label_channel_selection_channel_14.ToString() )
                {
                    // The observer for label_channel_selection_channel_15 registered in
                    // OnInitialized matches no branch here, so its text is never shown.
                    lblCh14.Text = strNewValue;
                }
            }
        }

        /// <summary>
        /// Called by the base when the user level changes. It rereads write permission through
        /// UpdateButtons.
        /// </summary>
        protected override void OnUserLevelUpdate()
        {
            UpdateButtons();
        }

        /// <summary>
        /// Recounts before enabling the boxes, so the send button respects both the selection rules
        /// and the new write level.
        /// </summary>
        private void UpdateButtons()
        {
            // Cached for the box loop below. UpdateChannelSelectionControls reads UserLevelWrite
            // again on its own for the button.
            bool writeAccess = UserLevelWrite;
            UpdateChannelSelectionControls();

            // Changing Enabled does not change Checked, so this loop raises no CheckedChanged and
            // writes nothing back. The actual row is left disabled.
            chkAfterRestart0.Enabled = writeAccess;
            chkAfterRestart1.Enabled = writeAccess;
            chkAfterRestart2.Enabled = writeAccess;
            chkAfterRestart3.Enabled = writeAccess;
            chkAfterRestart4.Enabled = writeAccess;
            chkAfterRestart5.Enabled = writeAccess;
            chkAfterRestart6.Enabled = writeAccess;
            chkAfterRestart7.Enabled = writeAccess;
            chkAfterRestart8.Enabled = writeAccess;
            chkAfterRestart9.Enabled = writeAccess;
            chkAfterRestart10.Enabled = writeAccess;
            chkAfterRestart11.Enabled = writeAccess;
            chkAfterRestart12.Enabled = writeAccess;
            chkAfterRestart13.Enabled = writeAccess;
            chkAfterRestart14.Enabled = writeAccess;
        }


        /// <summary>
        /// Decodes UInt16 masks from the two read observers into the matching row of boxes.
        /// </summary>
        private void OnValueChanged( IObserver sender, CObserverValueChangedEventArgs e )
        {
            // dispose check, because handlers are not removed currently
            if ( IsDisposed )
            {
                return;
            }

            // Only a UInt16 that differs from the old value is applied; other types and repeats
            // leave the boxes unchanged.
            if ( !CCommonUsed.VarEquals( e.OldValue, e.NewValue ) && ( e.NewValue is UInt16 ) )
            {
                CheckBox chkbx = null;
                int iProg;

                // The is UInt16 test above ensures this unboxing succeeds.
                UInt16 attrValueNew = (UInt16)e.NewValue;
                // Suppresses the write-back in chkAfterRestart_CheckedChanged while boxes are set
                // from a device value; it must be cleared again below or user ticks would stop
                // being written.
                m_BlockUpdates = true;

                // Setting a box in this branch raises chkAfterRestart_CheckedChanged for every box
                // whose state changes. Each call recounts the status, while the write-back stays
                // suppressed.
                if ( e.DDIdentifier == enumTLO.var_channel_blacklist_pending.ToString() )
                {
                    // Decodes the pending mask into the after-restart boxes, one bit per box from
                    // bit 0 upward. Example: 0x001F ticks the first five boxes. Bit 15 has no box
                    // and is ignored.
                    UInt16 selectedChannels = 1;
                    for ( iProg = 0; iProg < _ciMaxChannel; iProg++ )
                    {
                        chkbx = (CheckBox)m_ChkAfterRestartList[ iProg ];
                        // Each box is ticked when its single bit is set. Example: 0x0005 & 0x0004
                        // = 0x0004 ticks box 2, and 0x0005 & 0x0002 = 0 clears box 1.
                        chkbx.Checked = ( ( attrValueNew & selectedChannels ) == selectedChannels );
                        // After the last pass the shift leaves 0x8000, which is never tested.
                        selectedChannels <<= 1;
                    }
                }
                else if ( e.DDIdentifier == enumTLO.var_channel_blacklist_current.ToString() )
                {
                    // Same decoding for the current mask, into the read-only row of actual boxes,
                    // which has no CheckedChanged handler.
                    UInt16 selectedChannels = 1;
                    for ( iProg = 0; iProg < _ciMaxChannel; iProg++ )
                    {
                        // The actual row uses the same bit order as the after-restart row, so
                        // column k of both rows shows bit k.
                        chkbx = (CheckBox)m_ChkActualList[ iProg ];
                        chkbx.Checked = ( ( attrValueNew & selectedChannels ) == selectedChannels );
                        selectedChannels <<= 1;
                    }
                }
                // Reset after either branch has run, so later ticks by the user are written back
                // again.
                m_BlockUpdates = false;
            }

        }

        /// <summary>
        /// Reachable only while the button is enabled, which means the last recount found a valid
        /// count, an unlocked GUI and write permission.
        /// </summary>
        private void btnWriteChannels_Click( object sender, EventArgs e )
        {
            // Runs the device method with no arguments; which channels it sends depends on the
            // pending value written earlier by the check box handler.
            ExecuteObject( CConsts.GetEnumDescription( enumTLO.method_write_channel_blacklist ), null, null );
        }

        /// <summary>
        /// Recounts and refreshes the send button on every tick, including ticks made by
        /// OnValueChanged, so the status always matches the boxes; only the write-back below is
        /// skipped while m_BlockUpdates is set.
        /// </summary>
        private void chkAfterRestart_CheckedChanged( object sender, EventArgs e )
        {
            UpdateChannelSelectionControls();

            CheckBox chkbx = null;
            int iProg;
            // Starts at zero, so unticked boxes leave their bits clear. Bit 15 is never set by the
            // loop below.
            UInt16 attrValue = 0;

            // Set while OnValueChanged applies a device value; writing back here would echo the
            // value just received and send one write per box as each of the 15 is set.
            if ( m_BlockUpdates )
            {
                return;
            }

            // Bit i of the mask stands for the box at index i of m_ChkAfterRestartList, so bit 0
            // is the box labelled CH1. Example: boxes 0, 2 and 4 ticked give 1 + 4 + 16 = 21.
            UInt16 selectedChannels = 1;
            // Mirrors the decoding loop in OnValueChanged, so a mask read from the device and
            // packed again gives the same low 15 bits.
            for ( iProg = 0; iProg < _ciMaxChannel; iProg++ )
            {
                chkbx = (CheckBox)m_ChkAfterRestartList[ iProg ];
                if ( chkbx.Checked )
                {
                    attrValue |= selectedChannels;
                }
                // The bit moves in step with the index: pass 0 tests 0x0001, pass 14 tests 0x4000.
                selectedChannels <<= 1;
            }

            // Writes the whole 15-bit mask to the local pending variable after every single tick;
            // the device only receives it through the method run by the send button.
            WriteValue( enumTLO.var_channel_blacklist_pending_local.ToString(), attrValue );
        }
        #endregion

    }
}
