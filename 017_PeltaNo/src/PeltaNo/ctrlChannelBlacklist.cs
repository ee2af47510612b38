/*
 * A user control that shows a 15-channel blacklist as two rows of checkboxes. The read-only row
 * mirrors the current device value, and the editable row holds the value used after restart.
 * OnInitialized registers observers: string notifications update captions and status messages
 * through OnLabelChanged, and UInt16 notifications are decoded by OnValueChanged into checkbox
 * states, with bit i mapped to list index i. Editing the after-restart row re-encodes the mask and
 * writes it back. Each change also re-runs UpdateChannelSelectionControls, which enables the send
 * button only for a valid selection on an unlocked GUI. m_BlockUpdates stops that write-back while
 * the control sets checkboxes itself.
 */
#region Usings

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;

using GalbeVel.DDCIs;

#endregion Usings

namespace PeltaNo
{
    public class ctrlChannelBlacklist : ctrlCustomBase
	{
		#region Class-Constants
		/// <summary>
		/// Fewest after-restart boxes that must be checked before sending is allowed; with 4
		/// checked the too-few message is shown.
		/// </summary>
		const int _ciMinChannelSelected = 5;
		/// <summary>
		/// Channel count and required length of both checkbox lists; loops cover indexes 0 to 14,
		/// so only bits 0 to 14 of the UInt16 mask are read or written and bit 15 is left at zero
		/// when encoding.
		/// </summary>
		const int _ciMaxChannel = 15;
		#endregion Class-Constants

		#region Constants, enums

		private const string CCOL_INDEX = "INDEX";
		private const string CCOL_DEVICE = "DEVICE";
		private const string CCOL_IOCARD = "IOCARD";
		private const string CCOL_CHANNEL = "CHANNEL";
		private const string CCOL_LONGTAG = "LONGTAG";
		private const string CCOL_STATE = "STATE";

		private const int CIMG_OK = 0;
		private const int CIMG_NOCOMMUNICATION = 1;

		// strings for reading XML-file
		const string _cstrELEMENT_DEVICES = "Devices";
		const string _cstrELEMENT_DEVICE = "Device";
		const string _cstrATTR_ID = "id";
		const string _cstrATTR_MANUFACTURERID = "manufacturerid";
		const string _cstrATTR_MANUFACTURER = "manufacturer";
		const string _cstrATTR_DEVICEID = "deviceid";
		const string _cstrATTR_DEVICETYPE = "devicetype";
		const string _cstrATTR_DEVICE = "device";
		const string _cstrATTR_NAME = "name";
		const string _cstrATTR_ADDRESS = "address";
		const string _cstrATTR_TAG = "tag";
		const string _cstrATTR_NEWTAG = "newTag";
		const string _cstrATTR_NEWADDRESS = "newAddress";
		const string _cstrATTR_CHANNEL = "channel";
		const string _cstrATTR_IOCARD = "iocard";
		const string _cstrATTR_STATE = "state";
		const string _cstrATTR_LONGADDRESS = "longaddress";

		const string _cstr_STATE_OK = "ok";
		const string _cstr_STATE_NOCOMMUNICATION = "nocommunication";
		#endregion Constants, enums

		#region variables
		#region GUI items definition
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label lblHeadline;
		protected System.Windows.Forms.Panel panelDetail;
		private System.Windows.Forms.Label lblActual;
		private System.Windows.Forms.Label lblAfterRestart;
		private System.Windows.Forms.PictureBox picChannelBlacklist;
		private System.Windows.Forms.Label lblCh0;
		private System.Windows.Forms.Label lblCh1;
		private System.Windows.Forms.Label lblCh2;
		private System.Windows.Forms.Label lblCh3;
		private System.Windows.Forms.Label lblCh4;
		private System.Windows.Forms.Label lblCh5;
		private System.Windows.Forms.Label lblCh6;
		private System.Windows.Forms.Label lblCh7;
		private System.Windows.Forms.Label lblCh8;
		private System.Windows.Forms.Label lblCh9;
		private System.Windows.Forms.Label lblCh10;
		private System.Windows.Forms.Label lblCh11;
		private System.Windows.Forms.Label lblCh12;
		private System.Windows.Forms.Label lblCh13;
		private System.Windows.Forms.Label lblCh14;
		private System.Windows.Forms.CheckBox chkActual0;
		private System.Windows.Forms.CheckBox chkActual1;
		private System.Windows.Forms.CheckBox chkActual2;
		private System.Windows.Forms.CheckBox chkActual3;
		private System.Windows.Forms.CheckBox chkActual4;
		private System.Windows.Forms.CheckBox chkActual5;
		private System.Windows.Forms.CheckBox chkActual6;
		private System.Windows.Forms.CheckBox chkActual7;
		private System.Windows.Forms.CheckBox chkActual8;
		private System.Windows.Forms.CheckBox chkActual9;
		private System.Windows.Forms.CheckBox chkActual10;
		private System.Windows.Forms.CheckBox chkActual11;
		private System.Windows.Forms.CheckBox chkActual12;
		private System.Windows.Forms.CheckBox chkActual13;
		private System.Windows.Forms.CheckBox chkActual14;
		private System.Windows.Forms.CheckBox chkAfterRestart14;
		private System.Windows.Forms.CheckBox chkAfterRestart13;
		private System.Windows.Forms.CheckBox chkAfterRestart12;
		private System.Windows.Forms.CheckBox chkAfterRestart11;
		private System.Windows.Forms.CheckBox chkAfterRestart10;
		private System.Windows.Forms.CheckBox chkAfterRestart9;
		private System.Windows.Forms.CheckBox chkAfterRestart8;
		private System.Windows.Forms.CheckBox chkAfterRestart7;
		private System.Windows.Forms.CheckBox chkAfterRestart6;
		private System.Windows.Forms.CheckBox chkAfterRestart5;
		private System.Windows.Forms.CheckBox chkAfterRestart4;
		private System.Windows.Forms.CheckBox chkAfterRestart3;
		private System.Windows.Forms.CheckBox chkAfterRestart2;
		private System.Windows.Forms.CheckBox chkAfterRestart1;
		private System.Windows.Forms.CheckBox chkAfterRestart0;
		private System.Windows.Forms.Label lblChannelSelectStatus;
		private System.Windows.Forms.Button btWriteChannels;
		private System.Windows.Forms.Panel panelBottom;
		#endregion GUI items definition
		/// <summary>
		/// Mirrors the lock state passed to OnLockGuiChanged; while true the send button stays
		/// disabled whatever the selection.
		/// </summary>
		private bool _bGuiLocked = false;

		/// <summary>
		/// True only while OnValueChanged assigns Checked values, so chkAfterRestart_CheckedChanged
		/// does not write the incoming mask straight back.
		/// </summary>
		private bool m_BlockUpdates = false;
		/// <summary>
		/// Both lists are ordered by channel index; position i corresponds to bit i of the
		/// blacklist mask and to label CH(i+1).
		/// </summary>
		private ArrayList m_ChkActualList = null;
		private ArrayList m_ChkAfterRestartList = null;
		/// <summary>
		/// Default texts, replaced at runtime when the matching label observers deliver strings.
		/// </summary>
		private string _strChannelSelectionStatusOkay	= "Selection okay";
		private string _strChannelSelectionStatusTooFew	= "Select 5 channels at least!";
		private string _strLabelChannelSelectionStatusEven = "Number off selected channels must be odd!";
		#endregion variables

		public ctrlChannelBlacklist()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();

			// The order of these Add calls defines the index-to-bit mapping, so it must stay
			// chkActual0 through chkActual14.
			m_ChkActualList = new ArrayList();
			m_ChkActualList.Add(this.chkActual0);
			m_ChkActualList.Add(this.chkActual1);
			m_ChkActualList.Add(this.chkActual2);
			m_ChkActualList.Add(this.chkActual3);
			m_ChkActualList.Add(this.chkActual4);
			m_ChkActualList.Add(this.chkActual5);
			m_ChkActualList.Add(this.chkActual6);
			m_ChkActualList.Add(this.chkActual7);
			m_ChkActualList.Add(this.chkActual8);
			m_ChkActualList.Add(this.chkActual9);
			m_ChkActualList.Add(this.chkActual10);
			m_ChkActualList.Add(this.chkActual11);
			m_ChkActualList.Add(this.chkActual12);
			m_ChkActualList.Add(this.chkActual13);
			m_ChkActualList.Add(this.chkActual14);

			// Same ordering rule as the read-only list; the encoder in
			// chkAfterRestart_CheckedChanged relies on it.
			m_ChkAfterRestartList = new ArrayList();
			m_ChkAfterRestartList.Add(this.chkAfterRestart0);
			m_ChkAfterRestartList.Add(this.chkAfterRestart1);
			m_ChkAfterRestartList.Add(this.chkAfterRestart2);
			m_ChkAfterRestartList.Add(this.chkAfterRestart3);
			m_ChkAfterRestartList.Add(this.chkAfterRestart4);
			m_ChkAfterRestartList.Add(this.chkAfterRestart5);
			m_ChkAfterRestartList.Add(this.chkAfterRestart6);
			m_ChkAfterRestartList.Add(this.chkAfterRestart7);
			m_ChkAfterRestartList.Add(this.chkAfterRestart8);
			m_ChkAfterRestartList.Add(this.chkAfterRestart9);
			m_ChkAfterRestartList.Add(this.chkAfterRestart10);
			m_ChkAfterRestartList.Add(this.chkAfterRestart11);
			m_ChkAfterRestartList.Add(this.chkAfterRestart12);
			m_ChkAfterRestartList.Add(this.chkAfterRestart13);
			m_ChkAfterRestartList.Add(this.chkAfterRestart14);

			
			// Called after InitializeComponent and the list setup, so the size passed is the
			// designer size of 752 by 360.
			SetMinSize(this.Width, this.Height);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Handlers that run after disposal return early on IsDisposed before they would touch
			// these lists.
			if( disposing )
			{
                m_ChkActualList = null;
                m_ChkAfterRestartList = null;
			}
			base.Dispose( disposing );
		}

		#region Init GUI
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
            this.panelDetail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            this.panelDetail.Size = new System.Drawing.Size(752, 324);
            this.panelDetail.TabIndex = 6;
            // 
            // btWriteChannels
            // 
            this.btWriteChannels.Location = new System.Drawing.Point(561, 288);
            this.btWriteChannels.Name = "btWriteChannels";
            this.btWriteChannels.Size = new System.Drawing.Size(141, 23);
            this.btWriteChannels.TabIndex = 52;
            this.btWriteChannels.Text = "Send to Device";
            this.btWriteChannels.Click += new System.EventHandler(this.btnWriteChannels_Click);
            // 
            // lblChannelSelectStatus
            // 
            this.lblChannelSelectStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblChannelSelectStatus.Location = new System.Drawing.Point(9, 288);
            this.lblChannelSelectStatus.Name = "lblChannelSelectStatus";
            this.lblChannelSelectStatus.Size = new System.Drawing.Size(537, 23);
            this.lblChannelSelectStatus.TabIndex = 51;
            this.lblChannelSelectStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAfterRestart14
            // 
            this.chkAfterRestart14.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart14.Location = new System.Drawing.Point(660, 258);
            this.chkAfterRestart14.Name = "chkAfterRestart14";
            this.chkAfterRestart14.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart14.TabIndex = 49;
            this.chkAfterRestart14.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart13
            // 
            this.chkAfterRestart13.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart13.Location = new System.Drawing.Point(621, 258);
            this.chkAfterRestart13.Name = "chkAfterRestart13";
            this.chkAfterRestart13.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart13.TabIndex = 48;
            this.chkAfterRestart13.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart12
            // 
            this.chkAfterRestart12.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart12.Location = new System.Drawing.Point(579, 258);
            this.chkAfterRestart12.Name = "chkAfterRestart12";
            this.chkAfterRestart12.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart12.TabIndex = 47;
            this.chkAfterRestart12.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart11
            // 
            this.chkAfterRestart11.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart11.Location = new System.Drawing.Point(537, 258);
            this.chkAfterRestart11.Name = "chkAfterRestart11";
            this.chkAfterRestart11.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart11.TabIndex = 46;
            this.chkAfterRestart11.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart10
            // 
            this.chkAfterRestart10.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart10.Location = new System.Drawing.Point(498, 258);
            this.chkAfterRestart10.Name = "chkAfterRestart10";
            this.chkAfterRestart10.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart10.TabIndex = 45;
            this.chkAfterRestart10.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart9
            // 
            this.chkAfterRestart9.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart9.Location = new System.Drawing.Point(456, 258);
            this.chkAfterRestart9.Name = "chkAfterRestart9";
            this.chkAfterRestart9.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart9.TabIndex = 44;
            this.chkAfterRestart9.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart8
            // 
            this.chkAfterRestart8.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart8.Location = new System.Drawing.Point(414, 258);
            this.chkAfterRestart8.Name = "chkAfterRestart8";
            this.chkAfterRestart8.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart8.TabIndex = 43;
            this.chkAfterRestart8.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart7
            // 
            this.chkAfterRestart7.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart7.Location = new System.Drawing.Point(375, 258);
            this.chkAfterRestart7.Name = "chkAfterRestart7";
            this.chkAfterRestart7.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart7.TabIndex = 42;
            this.chkAfterRestart7.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart6
            // 
            this.chkAfterRestart6.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart6.Location = new System.Drawing.Point(333, 258);
            this.chkAfterRestart6.Name = "chkAfterRestart6";
            this.chkAfterRestart6.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart6.TabIndex = 41;
            this.chkAfterRestart6.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart5
            // 
            this.chkAfterRestart5.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart5.Location = new System.Drawing.Point(294, 258);
            this.chkAfterRestart5.Name = "chkAfterRestart5";
            this.chkAfterRestart5.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart5.TabIndex = 40;
            this.chkAfterRestart5.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart4
            // 
            this.chkAfterRestart4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart4.Location = new System.Drawing.Point(252, 258);
            this.chkAfterRestart4.Name = "chkAfterRestart4";
            this.chkAfterRestart4.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart4.TabIndex = 39;
            this.chkAfterRestart4.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart3
            // 
            this.chkAfterRestart3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart3.Location = new System.Drawing.Point(210, 258);
            this.chkAfterRestart3.Name = "chkAfterRestart3";
            this.chkAfterRestart3.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart3.TabIndex = 38;
            this.chkAfterRestart3.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart2
            // 
            this.chkAfterRestart2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart2.Location = new System.Drawing.Point(171, 258);
            this.chkAfterRestart2.Name = "chkAfterRestart2";
            this.chkAfterRestart2.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart2.TabIndex = 37;
            this.chkAfterRestart2.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart1
            // 
            this.chkAfterRestart1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart1.Location = new System.Drawing.Point(129, 258);
            this.chkAfterRestart1.Name = "chkAfterRestart1";
            this.chkAfterRestart1.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart1.TabIndex = 36;
            this.chkAfterRestart1.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkAfterRestart0
            // 
            this.chkAfterRestart0.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAfterRestart0.Location = new System.Drawing.Point(87, 258);
            this.chkAfterRestart0.Name = "chkAfterRestart0";
            this.chkAfterRestart0.Size = new System.Drawing.Size(40, 16);
            this.chkAfterRestart0.TabIndex = 35;
            this.chkAfterRestart0.CheckedChanged += new System.EventHandler(this.chkAfterRestart_CheckedChanged);
            // 
            // chkActual14
            // 
            this.chkActual14.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual14.Enabled = false;
            this.chkActual14.Location = new System.Drawing.Point(660, 237);
            this.chkActual14.Name = "chkActual14";
            this.chkActual14.Size = new System.Drawing.Size(40, 16);
            this.chkActual14.TabIndex = 33;
            // 
            // chkActual13
            // 
            this.chkActual13.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual13.Enabled = false;
            this.chkActual13.Location = new System.Drawing.Point(621, 237);
            this.chkActual13.Name = "chkActual13";
            this.chkActual13.Size = new System.Drawing.Size(40, 16);
            this.chkActual13.TabIndex = 32;
            // 
            // chkActual12
            // 
            this.chkActual12.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual12.Enabled = false;
            this.chkActual12.Location = new System.Drawing.Point(579, 237);
            this.chkActual12.Name = "chkActual12";
            this.chkActual12.Size = new System.Drawing.Size(40, 16);
            this.chkActual12.TabIndex = 31;
            // 
            // chkActual11
            // 
            this.chkActual11.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual11.Enabled = false;
            this.chkActual11.Location = new System.Drawing.Point(537, 237);
            this.chkActual11.Name = "chkActual11";
            this.chkActual11.Size = new System.Drawing.Size(40, 16);
            this.chkActual11.TabIndex = 30;
            // 
            // chkActual10
            // 
            this.chkActual10.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual10.Enabled = false;
            this.chkActual10.Location = new System.Drawing.Point(498, 237);
            this.chkActual10.Name = "chkActual10";
            this.chkActual10.Size = new System.Drawing.Size(40, 16);
            this.chkActual10.TabIndex = 29;
            // 
            // chkActual9
            // 
            this.chkActual9.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual9.Enabled = false;
            this.chkActual9.Location = new System.Drawing.Point(456, 237);
            this.chkActual9.Name = "chkActual9";
            this.chkActual9.Size = new System.Drawing.Size(40, 16);
            this.chkActual9.TabIndex = 28;
            // 
            // chkActual8
            // 
            this.chkActual8.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual8.Enabled = false;
            this.chkActual8.Location = new System.Drawing.Point(414, 237);
            this.chkActual8.Name = "chkActual8";
            this.chkActual8.Size = new System.Drawing.Size(40, 16);
            this.chkActual8.TabIndex = 27;
            // 
            // chkActual7
            // 
            this.chkActual7.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual7.Enabled = false;
            this.chkActual7.Location = new System.Drawing.Point(375, 237);
            this.chkActual7.Name = "chkActual7";
            this.chkActual7.Size = new System.Drawing.Size(40, 16);
            this.chkActual7.TabIndex = 26;
            // 
            // chkActual6
            // 
            this.chkActual6.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual6.Enabled = false;
            this.chkActual6.Location = new System.Drawing.Point(333, 237);
            this.chkActual6.Name = "chkActual6";
            this.chkActual6.Size = new System.Drawing.Size(40, 16);
            this.chkActual6.TabIndex = 25;
            // 
            // chkActual5
            // 
            this.chkActual5.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual5.Enabled = false;
            this.chkActual5.Location = new System.Drawing.Point(294, 237);
            this.chkActual5.Name = "chkActual5";
            this.chkActual5.Size = new System.Drawing.Size(40, 16);
            this.chkActual5.TabIndex = 24;
            // 
            // chkActual4
            // 
            this.chkActual4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual4.Enabled = false;
            this.chkActual4.Location = new System.Drawing.Point(252, 237);
            this.chkActual4.Name = "chkActual4";
            this.chkActual4.Size = new System.Drawing.Size(40, 16);
            this.chkActual4.TabIndex = 23;
            // 
            // chkActual3
            // 
            this.chkActual3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual3.Enabled = false;
            this.chkActual3.Location = new System.Drawing.Point(210, 237);
            this.chkActual3.Name = "chkActual3";
            this.chkActual3.Size = new System.Drawing.Size(40, 16);
            this.chkActual3.TabIndex = 22;
            // 
            // chkActual2
            // 
            this.chkActual2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual2.Enabled = false;
            this.chkActual2.Location = new System.Drawing.Point(171, 237);
            this.chkActual2.Name = "chkActual2";
            this.chkActual2.Size = new System.Drawing.Size(40, 16);
            this.chkActual2.TabIndex = 21;
            // 
            // chkActual1
            // 
            this.chkActual1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual1.Enabled = false;
            this.chkActual1.Location = new System.Drawing.Point(129, 237);
            this.chkActual1.Name = "chkActual1";
            this.chkActual1.Size = new System.Drawing.Size(40, 16);
            this.chkActual1.TabIndex = 20;
            // 
            // chkActual0
            // 
            this.chkActual0.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkActual0.Enabled = false;
            this.chkActual0.Location = new System.Drawing.Point(87, 237);
            this.chkActual0.Name = "chkActual0";
            this.chkActual0.Size = new System.Drawing.Size(40, 16);
            this.chkActual0.TabIndex = 19;
            // 
            // lblCh14
            // 
            this.lblCh14.Location = new System.Drawing.Point(660, 210);
            this.lblCh14.Name = "lblCh14";
            this.lblCh14.Size = new System.Drawing.Size(40, 23);
            this.lblCh14.TabIndex = 17;
            this.lblCh14.Text = "CH15";
            this.lblCh14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh13
            // 
            this.lblCh13.Location = new System.Drawing.Point(619, 210);
            this.lblCh13.Name = "lblCh13";
            this.lblCh13.Size = new System.Drawing.Size(40, 23);
            this.lblCh13.TabIndex = 16;
            this.lblCh13.Text = "CH14";
            this.lblCh13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh12
            // 
            this.lblCh12.Location = new System.Drawing.Point(578, 210);
            this.lblCh12.Name = "lblCh12";
            this.lblCh12.Size = new System.Drawing.Size(40, 23);
            this.lblCh12.TabIndex = 15;
            this.lblCh12.Text = "CH13";
            this.lblCh12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh11
            // 
            this.lblCh11.Location = new System.Drawing.Point(537, 210);
            this.lblCh11.Name = "lblCh11";
            this.lblCh11.Size = new System.Drawing.Size(40, 23);
            this.lblCh11.TabIndex = 14;
            this.lblCh11.Text = "CH12";
            this.lblCh11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh10
            // 
            this.lblCh10.Location = new System.Drawing.Point(496, 210);
            this.lblCh10.Name = "lblCh10";
            this.lblCh10.Size = new System.Drawing.Size(40, 23);
            this.lblCh10.TabIndex = 13;
            this.lblCh10.Text = "CH11";
            this.lblCh10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh9
            // 
            this.lblCh9.Location = new System.Drawing.Point(455, 210);
            this.lblCh9.Name = "lblCh9";
            this.lblCh9.Size = new System.Drawing.Size(40, 23);
            this.lblCh9.TabIndex = 12;
            this.lblCh9.Text = "CH10";
            this.lblCh9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh8
            // 
            this.lblCh8.Location = new System.Drawing.Point(414, 210);
            this.lblCh8.Name = "lblCh8";
            this.lblCh8.Size = new System.Drawing.Size(40, 23);
            this.lblCh8.TabIndex = 11;
            this.lblCh8.Text = "CH9";
            this.lblCh8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh7
            // 
            this.lblCh7.Location = new System.Drawing.Point(373, 210);
            this.lblCh7.Name = "lblCh7";
            this.lblCh7.Size = new System.Drawing.Size(40, 23);
            this.lblCh7.TabIndex = 10;
            this.lblCh7.Text = "CH8";
            this.lblCh7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh6
            // 
            this.lblCh6.Location = new System.Drawing.Point(332, 210);
            this.lblCh6.Name = "lblCh6";
            this.lblCh6.Size = new System.Drawing.Size(40, 23);
            this.lblCh6.TabIndex = 9;
            this.lblCh6.Text = "CH7";
            this.lblCh6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh5
            // 
            this.lblCh5.Location = new System.Drawing.Point(292, 210);
            this.lblCh5.Name = "lblCh5";
            this.lblCh5.Size = new System.Drawing.Size(40, 23);
            this.lblCh5.TabIndex = 8;
            this.lblCh5.Text = "CH6";
            this.lblCh5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh4
            // 
            this.lblCh4.Location = new System.Drawing.Point(251, 210);
            this.lblCh4.Name = "lblCh4";
            this.lblCh4.Size = new System.Drawing.Size(40, 23);
            this.lblCh4.TabIndex = 7;
            this.lblCh4.Text = "CH5";
            this.lblCh4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh3
            // 
            this.lblCh3.Location = new System.Drawing.Point(210, 210);
            this.lblCh3.Name = "lblCh3";
            this.lblCh3.Size = new System.Drawing.Size(40, 23);
            this.lblCh3.TabIndex = 6;
            this.lblCh3.Text = "CH4";
            this.lblCh3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh2
            // 
            this.lblCh2.Location = new System.Drawing.Point(169, 210);
            this.lblCh2.Name = "lblCh2";
            this.lblCh2.Size = new System.Drawing.Size(40, 23);
            this.lblCh2.TabIndex = 5;
            this.lblCh2.Text = "CH3";
            this.lblCh2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh1
            // 
            this.lblCh1.Location = new System.Drawing.Point(128, 210);
            this.lblCh1.Name = "lblCh1";
            this.lblCh1.Size = new System.Drawing.Size(40, 23);
            this.lblCh1.TabIndex = 4;
            this.lblCh1.Text = "CH2";
            this.lblCh1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCh0
            // 
            this.lblCh0.Location = new System.Drawing.Point(87, 210);
            this.lblCh0.Name = "lblCh0";
            this.lblCh0.Size = new System.Drawing.Size(40, 23);
            this.lblCh0.TabIndex = 3;
            this.lblCh0.Text = "CH1";
            this.lblCh0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picChannelBlacklist
            // 
            this.picChannelBlacklist.Image = ((System.Drawing.Image)(resources.GetObject("picChannelBlacklist.Image")));
            this.picChannelBlacklist.Location = new System.Drawing.Point(80, 0);
            this.picChannelBlacklist.Name = "picChannelBlacklist";
            this.picChannelBlacklist.Size = new System.Drawing.Size(672, 207);
            this.picChannelBlacklist.TabIndex = 2;
            this.picChannelBlacklist.TabStop = false;
            // 
            // lblAfterRestart
            // 
            this.lblAfterRestart.Location = new System.Drawing.Point(9, 258);
            this.lblAfterRestart.Name = "lblAfterRestart";
            this.lblAfterRestart.Size = new System.Drawing.Size(72, 16);
            this.lblAfterRestart.TabIndex = 1;
            this.lblAfterRestart.Text = "label1";
            // 
            // lblActual
            // 
            this.lblActual.Location = new System.Drawing.Point(9, 237);
            this.lblActual.Name = "lblActual";
            this.lblActual.Size = new System.Drawing.Size(72, 16);
            this.lblActual.TabIndex = 0;
            this.lblActual.Text = "label1";
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 356);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(752, 4);
            this.panelBottom.TabIndex = 8;
            // 
            // ctrlChannelBlacklist
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelDetail);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "ctrlChannelBlacklist";
            this.Size = new System.Drawing.Size(752, 360);
            this.panelTop.ResumeLayout(false);
            this.panelDetail.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Init GUI

		#region GuiAccess
		/// <summary>
		/// Basisroutinen
		/// </summary>
		protected override void OnLockGuiChanged(bool locked)
		{
			base.OnLockGuiChanged (locked);
			_bGuiLocked = locked;		
			// Re-evaluates the button state so that locking or unlocking takes effect immediately.
			UpdateChannelSelectionControls();
		}

		protected override void OnInitialized()
		{
			/// Menüfeldefs
			AddObserver(DeviceDriver.enumTLO.menu_field_control_channelblacklist.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);
			AddObserver(DeviceDriver.enumTLO.var_channel_blacklist_current.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);
			AddObserver(DeviceDriver.enumTLO.var_channel_blacklist_pending.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);
			AddObserver(DeviceDriver.enumTLO.method_write_channel_blacklist.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);

			AddObserver(DeviceDriver.enumTLO.label_channel_selection_status_okay.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);
			AddObserver(DeviceDriver.enumTLO.label_channel_selection_status_too_few.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);
			AddObserver(DeviceDriver.enumTLO.label_channel_selection_status_even.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.Value|SDKTYPELIBLib.enumSDKStdAttributeObserver.IsVisible, OnLabelChanged);
			

			// Value observers for the two masks feed OnValueChanged; the current blacklist is
			// observed twice, and the string and UInt16 type checks in the two handlers keep the
			// notifications apart.
			AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_channel_blacklist_current), SDKTYPELIBLib.enumSDKAccessType.attrONLYLOCAL, SDKTYPELIBLib.enumSDKStdAttributeObserver.Value, OnValueChanged);
			AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_channel_blacklist_pending_local), SDKTYPELIBLib.enumSDKAccessType.attrONLYLOCAL, SDKTYPELIBLib.enumSDKStdAttributeObserver.Value, OnValueChanged);
			
		}

		void UpdateChannelSelectionControls()
		{
			// Starts from the okay state and the lock state, then downgrades when a rule fails.
			bool bBtnWriteEnable	= !_bGuiLocked;
			string strSelectionStatus = _strChannelSelectionStatusOkay;

			int iNumSelectedChans = 0;
			for (int i=0; i<_ciMaxChannel; i++)
			{
				CheckBox chkAfterRestart = m_ChkAfterRestartList[i] as CheckBox;
				if (chkAfterRestart.Checked)
				{
					iNumSelectedChans++;
				}
			}
			// Example: 4 checked gives the too-few message; 6 passes this test but fails the odd
			// test below; 7 is accepted.
			if (iNumSelectedChans < _ciMinChannelSelected)
			{
				strSelectionStatus = _strChannelSelectionStatusTooFew;
				bBtnWriteEnable		= false;
			}
			else if ((iNumSelectedChans & 1) == 0)
			{
				strSelectionStatus = _strLabelChannelSelectionStatusEven;
				bBtnWriteEnable		= false;
			}
			
			btWriteChannels.Enabled = bBtnWriteEnable;
			lblChannelSelectStatus.Text = strSelectionStatus;
			
		}
		
		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (IsDisposed) return;
			// Ignores repeated values and non-string values, which also skips the UInt16 mask
			// notifications that arrive for the current blacklist.
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue)
				&& e.NewValue is string)
			{
                if (e.DDIdentifier == DeviceDriver.enumTLO.menu_field_control_channelblacklist.ToString())
				{
					lblHeadline.Text = e.NewValue as string;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.var_channel_blacklist_pending.ToString())
				{
					lblAfterRestart.Text = e.NewValue as string;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.var_channel_blacklist_current.ToString())
				{
					lblActual.Text = e.NewValue as string;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.method_write_channel_blacklist.ToString())
				{
					btWriteChannels.Text = e.NewValue as string;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_channel_selection_status_okay.ToString())
				{
					// Stores the new message before re-running validation so the status label
					// shows the new text at once.
					_strChannelSelectionStatusOkay = e.NewValue as string;
					UpdateChannelSelectionControls();
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_channel_selection_status_too_few.ToString())
				{
					_strChannelSelectionStatusTooFew = e.NewValue as string;
					UpdateChannelSelectionControls();
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_channel_selection_status_even.ToString())
				{
					_strLabelChannelSelectionStatusEven = e.NewValue as string;
					UpdateChannelSelectionControls();
				}
			}
		}

		private void OnValueChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (IsDisposed) return;
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue)
				&& e.NewValue is UInt16)
			{
				CheckBox chk = null;
				int iIndex;
				// Decoding walks one bit per channel; a mask of 0x0005 checks index 0 and index 2,
				// which are CH1 and CH3.
				UInt16 uiBit = 1;
				UInt16 uiMask = (UInt16)e.NewValue;
				// Setting Checked raises CheckedChanged on the after-restart boxes, so updates are
				// blocked until the loop ends.
				m_BlockUpdates = true;
                // The pending mask fills the editable row and the current mask fills the read-only
                // row; any other identifier changes nothing.
                if (e.DDIdentifier == DeviceDriver.enumTLO.var_channel_blacklist_pending_local.ToString())
				{
					for (iIndex = 0; iIndex < _ciMaxChannel; iIndex++)
					{
						chk = m_ChkAfterRestartList[iIndex] as CheckBox;
						chk.Checked	= ((uiMask & uiBit) == uiBit);
						uiBit	  <<= 1;
					}
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.var_channel_blacklist_current.ToString())
				{
					for (iIndex = 0; iIndex < _ciMaxChannel; iIndex++)
					{
						chk = m_ChkActualList[iIndex] as CheckBox;
						chk.Checked	= ((uiMask & uiBit) == uiBit);
						uiBit	<<= 1;
					}
				}
				m_BlockUpdates = false;
			}
		}
		#endregion GuiAccess

		#region events
        private void btnWriteChannels_Click(object sender, System.EventArgs e)
        {
            // Runs the device write method with no arguments; the button is enabled only for a
            // valid selection on an unlocked GUI.
            ExecuteObject(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_write_channel_blacklist), null, null);
        }

		private void chkAfterRestart_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs before the block check so the status label and button also follow masks applied
			// by OnValueChanged.
			UpdateChannelSelectionControls();
			CheckBox chk = null;
			int iIndex;
			UInt16 uiMask = 0;

			// Skips the write-back while OnValueChanged is applying a device value.
			if (m_BlockUpdates)
				return;
			
			UInt16 uiBit = 1;

			// Encoding is the reverse of OnValueChanged; checking indexes 0 through 4 gives
			// 0x001F.
			for (iIndex = 0; iIndex < _ciMaxChannel; iIndex++)
			{
				chk = m_ChkAfterRestartList[iIndex] as CheckBox;
				if (chk.Checked)
					uiMask |= uiBit;
				uiBit <<= 1;
			}
			// Each single checkbox change writes the whole re-encoded mask; sending to the device
			// happens only through the button.
			WriteValue(DeviceDriver.enumTLO.var_channel_blacklist_pending_local.ToString(), uiMask);
		}

		#endregion events
    
	}
}
