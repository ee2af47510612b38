/*
 * Shows, for the device picked in the explorer tree, the numbers of the analog value, PV, SV, TV,
 * QV and device status, each in its own read-only text box, and takes the caption of each box from
 * an observed label variable. The constructor wires the selection handler, and OnInitialized
 * registers the observers and asks for the device list, which the refresh button asks for again.
 * On each selection the handler writes fixed offsets from one base number into the six boxes, or
 * the placeholder into all of them when the base is undefined.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SDKTYPELIBLib;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.Wgw.Pf.Serializable;

using WHAGWDD;

namespace PeltaNo
{
    /// <summary>
    /// User control for the display and the configuration of the Modbus addresses of a device, intended to be shown
    /// in the Service Tool field: Control --> Modbus Addresses.
    /// </summary>
    public class ctrlDeviceModbusAddress : ctrlExplorerBase
    {
        #region Constants

        /// <summary>
        /// Placeholder shown in all six boxes when the base address is undefined.
        /// </summary>
        private const string CSTREMPTY = "-/-";
        /// <summary>
        /// Sentinel for an undefined base address: UInt16.MaxValue as an int, 65535, the largest
        /// 16-bit value, so it can't clash with a real 16-bit address.
        /// </summary>
        private const int _ciModbusAddressUndefined = UInt16.MaxValue;

        #endregion

        #region Private attributes

        /// <summary>
        /// The text boxes hold the computed numbers, while the labels start with "#...#" texts that
        /// OnLabelChanged replaces with the observed captions.
        /// </summary>
        private System.Windows.Forms.TextBox txtDeviceStatus;
        private System.Windows.Forms.Label lblDeviceStatus;
        private System.Windows.Forms.TextBox txtQV;
        private System.Windows.Forms.TextBox txtTV;
        private System.Windows.Forms.TextBox txtSV;
        private System.Windows.Forms.Label lblQV;
        private System.Windows.Forms.Label lblTV;
        private System.Windows.Forms.TextBox txtAnalogValue;
        private System.Windows.Forms.TextBox txtPV;
        private System.Windows.Forms.Label lblSV;
        private System.Windows.Forms.Label lblAnalogValue;
        private System.Windows.Forms.Label lblPV;
        private System.Windows.Forms.Label lblModusAddresses;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ctrlDeviceModbusAddress() : base(false)
        {
            // The controls are added to panelDetail, which this class never creates, so the base
            // constructor must already have built it.
            InitializeComponent();
            // Sets the headline variable for this page to the Modbus addresses menu field.
            this.HeadlineVariable     = DeviceDriver.enumTLO.menu_field_control_modbusaddress;
            // Until this handler is wired, selecting a device leaves the boxes unchanged.
            this.DeviceSelected      += new DeviceSelectedDelegate(ctrlDeviceModbusAddress_DeviceSelected);
        }

        #endregion

        #region Component designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
          if( disposing && components != null )
          {
            components.Dispose();
          }
          base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDeviceStatus = new System.Windows.Forms.TextBox();
            this.lblDeviceStatus = new System.Windows.Forms.Label();
            this.txtQV = new System.Windows.Forms.TextBox();
            this.txtTV = new System.Windows.Forms.TextBox();
            this.txtSV = new System.Windows.Forms.TextBox();
            this.lblQV = new System.Windows.Forms.Label();
            this.lblTV = new System.Windows.Forms.Label();
            this.lblSV = new System.Windows.Forms.Label();
            this.txtPV = new System.Windows.Forms.TextBox();
            this.txtAnalogValue = new System.Windows.Forms.TextBox();
            this.lblAnalogValue = new System.Windows.Forms.Label();
            this.lblPV = new System.Windows.Forms.Label();
            this.lblModusAddresses = new System.Windows.Forms.Label();
            this.panelDetail.SuspendLayout();
            this.SuspendLayout();

            // 
            // panelDetail
            // 
            this.panelDetail.Controls.Add(this.lblModusAddresses);
            this.panelDetail.Controls.Add(this.txtQV);
            this.panelDetail.Controls.Add(this.txtTV);
            this.panelDetail.Controls.Add(this.txtSV);
            this.panelDetail.Controls.Add(this.lblQV);
            this.panelDetail.Controls.Add(this.lblTV);
            this.panelDetail.Controls.Add(this.lblSV);
            this.panelDetail.Controls.Add(this.txtPV);
            this.panelDetail.Controls.Add(this.txtAnalogValue);
            this.panelDetail.Controls.Add(this.lblAnalogValue);
            this.panelDetail.Controls.Add(this.lblPV);
            this.panelDetail.Controls.Add(this.txtDeviceStatus);
            this.panelDetail.Controls.Add(this.lblDeviceStatus);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(253, 221);

            // 
            // txtDeviceStatus
            // 
            this.txtDeviceStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDeviceStatus.BackColor = System.Drawing.SystemColors.Control;
            this.txtDeviceStatus.Location = new System.Drawing.Point(112, 160);
            this.txtDeviceStatus.Name = "txtDeviceStatus";
            this.txtDeviceStatus.ReadOnly = true;
            this.txtDeviceStatus.Size = new System.Drawing.Size(131, 20);
            this.txtDeviceStatus.TabIndex = 22;
            this.txtDeviceStatus.TabStop = false;
            this.txtDeviceStatus.Text = "";

            // 
            // lblDeviceStatus
            // 
            this.lblDeviceStatus.Location = new System.Drawing.Point(0, 160);
            this.lblDeviceStatus.Name = "lblDeviceStatus";
            this.lblDeviceStatus.Size = new System.Drawing.Size(104, 16);
            this.lblDeviceStatus.TabIndex = 13;
            this.lblDeviceStatus.Text = "#UniqueId#";
            this.lblDeviceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // txtQV
            // 
            this.txtQV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQV.BackColor = System.Drawing.SystemColors.Control;
            this.txtQV.Location = new System.Drawing.Point(112, 136);
            this.txtQV.Name = "txtQV";
            this.txtQV.ReadOnly = true;
            this.txtQV.Size = new System.Drawing.Size(131, 20);
            this.txtQV.TabIndex = 31;
            this.txtQV.TabStop = false;
            this.txtQV.Text = "";

            // 
            // txtTV
            // 
            this.txtTV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTV.BackColor = System.Drawing.SystemColors.Control;
            this.txtTV.Location = new System.Drawing.Point(112, 112);
            this.txtTV.Name = "txtTV";
            this.txtTV.ReadOnly = true;
            this.txtTV.Size = new System.Drawing.Size(131, 20);
            this.txtTV.TabIndex = 30;
            this.txtTV.TabStop = false;
            this.txtTV.Text = "";

            // 
            // txtSV
            // 
            this.txtSV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSV.BackColor = System.Drawing.SystemColors.Control;
            this.txtSV.Location = new System.Drawing.Point(112, 88);
            this.txtSV.Name = "txtSV";
            this.txtSV.ReadOnly = true;
            this.txtSV.Size = new System.Drawing.Size(131, 20);
            this.txtSV.TabIndex = 29;
            this.txtSV.TabStop = false;
            this.txtSV.Text = "";

            // 
            // lblQV
            // 
            this.lblQV.Location = new System.Drawing.Point(0, 136);
            this.lblQV.Name = "lblQV";
            this.lblQV.Size = new System.Drawing.Size(104, 16);
            this.lblQV.TabIndex = 27;
            this.lblQV.Text = "#QV#";
            this.lblQV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblTV
            // 
            this.lblTV.Location = new System.Drawing.Point(0, 112);
            this.lblTV.Name = "lblTV";
            this.lblTV.Size = new System.Drawing.Size(104, 16);
            this.lblTV.TabIndex = 26;
            this.lblTV.Text = "#TV#";
            this.lblTV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblSV
            // 
            this.lblSV.Location = new System.Drawing.Point(0, 88);
            this.lblSV.Name = "lblSV";
            this.lblSV.Size = new System.Drawing.Size(104, 16);
            this.lblSV.TabIndex = 25;
            this.lblSV.Text = "#SV#";
            this.lblSV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // txtPV
            // 
            this.txtPV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPV.BackColor = System.Drawing.SystemColors.Control;
            this.txtPV.Location = new System.Drawing.Point(112, 64);
            this.txtPV.Name = "txtPV";
            this.txtPV.ReadOnly = true;
            this.txtPV.Size = new System.Drawing.Size(131, 20);
            this.txtPV.TabIndex = 28;
            this.txtPV.TabStop = false;
            this.txtPV.Text = "";

            // 
            // txtAnalogValue
            // 
            this.txtAnalogValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAnalogValue.BackColor = System.Drawing.SystemColors.Control;
            this.txtAnalogValue.Location = new System.Drawing.Point(112, 40);
            this.txtAnalogValue.Name = "txtAnalogValue";
            this.txtAnalogValue.ReadOnly = true;
            this.txtAnalogValue.Size = new System.Drawing.Size(131, 20);
            this.txtAnalogValue.TabIndex = 32;
            this.txtAnalogValue.TabStop = false;
            this.txtAnalogValue.Text = "";

            // 
            // lblAnalogValue
            // 
            this.lblAnalogValue.Location = new System.Drawing.Point(0, 40);
            this.lblAnalogValue.Name = "lblAnalogValue";
            this.lblAnalogValue.Size = new System.Drawing.Size(104, 16);
            this.lblAnalogValue.TabIndex = 23;
            this.lblAnalogValue.Text = "#AnlalogueValue#";
            this.lblAnalogValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblPV
            // 
            this.lblPV.Location = new System.Drawing.Point(0, 64);
            this.lblPV.Name = "lblPV";
            this.lblPV.Size = new System.Drawing.Size(104, 16);
            this.lblPV.TabIndex = 24;
            this.lblPV.Text = "#PV#";
            this.lblPV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblModusAddresses
            // 
            this.lblModusAddresses.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblModusAddresses.Location = new System.Drawing.Point(8, 8);
            this.lblModusAddresses.Name = "lblModusAddresses";
            this.lblModusAddresses.Size = new System.Drawing.Size(224, 24);
            this.lblModusAddresses.TabIndex = 33;
            this.lblModusAddresses.Text = "#ModbusAddresses#";
            this.lblModusAddresses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctrlDeviceModbusAddress
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ctrlDeviceModbusAddress";
            this.Size = new System.Drawing.Size(600, 384);
            this.panelDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        protected override void OnInitialized()
        {
            // The base runs first, and only then are this control's observers registered.
            base.OnInitialized();
            // The devices come with the instrument list, which a refresh request reads.
            AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_sub_device_status), enumSDKAccessType.SDK_write, enumSDKStdAttributeObserver.SDK_value, new ObserverValueChangedEventHandler(OnDeviceListChanged));
            // The device status observer is added before the request, so a value written in reply
            // to it can reach OnDeviceListChanged.
            RequestDeviceList();

            // The synchro read and synchro write flags are cast and ORed into one mask, so
            // OnLabelChanged runs on either kind of access. The six calls below use the same mask
            // and handler for the other captions.
            AddObserver(DeviceDriver.enumTLO.label_device_status.ToString(),
                (enumSDKStdAttributeObserver)enumObservation.ocSdkSynchroRead | (enumSDKStdAttributeObserver)enumObservation.ocSdkSynchroWrite,
                new ObserverValueChangedEventHandler(OnLabelChanged));

            AddObserver(DeviceDriver.enumTLO.var_device_analoguevalue_ascii.ToString(),
                (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroRead) | (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroWrite),
                new ObserverValueChangedEventHandler(OnLabelChanged));

            AddObserver(DeviceDriver.enumTLO.var_device_pv_ascii.ToString(),
                (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroRead) | (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroWrite),
                new ObserverValueChangedEventHandler(OnLabelChanged));
            
            AddObserver(DeviceDriver.enumTLO.var_device_sv_ascii.ToString(),
                (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroRead) | (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroWrite),
                new ObserverValueChangedEventHandler(OnLabelChanged));
            
            AddObserver(DeviceDriver.enumTLO.var_device_tv_ascii.ToString(),
                (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroRead) | (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroWrite),
                new ObserverValueChangedEventHandler(OnLabelChanged));
            
            AddObserver(DeviceDriver.enumTLO.var_device_qv_ascii.ToString(),
                (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroRead) | (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroWrite),
                new ObserverValueChangedEventHandler(OnLabelChanged));

            // The heading caption comes through the same handler but gets no colon.
            AddObserver(DeviceDriver.enumTLO.label_modbus_addresses.ToString(),
                (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroRead) | (enumSDKStdAttributeObserver)(enumObservation.ocSdkSynchroWrite),
                new ObserverValueChangedEventHandler(OnLabelChanged));
        }

        protected override void RefreshButtonClicked(object sender, EventArgs e)
        {
            // Reloads the device list the same way OnInitialized does at start-up.
            RequestDeviceList();
        }

        protected override void AddTreeEntry(Device cdesc)
        {
            // The base fills the last row.
            treeData.Rows.Add();
            base.AddTreeEntry(cdesc);
        }

        /// <summary>
        /// Method is called, for renaming the user control panel labels with respect to the device labels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            // Ignores values that CCommonUsed.VarEquals finds unchanged, and any value that isn't
            // a string, null included, so a caption is only replaced by real text. An identifier
            // that matches no branch is also ignored.
            if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && (e.NewValue is string))
            {
                if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_analoguevalue_ascii.ToString())
                {
                    // Value and status captions get a trailing colon, so "PV" becomes "PV:".
                    this.lblAnalogValue.Text = (string) e.NewValue + ":";
                } 
                else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_pv_ascii.ToString()) 
                {
                    this.lblPV.Text = (string) e.NewValue + ":";
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_sv_ascii.ToString())
                {
                    this.lblSV.Text = (string) e.NewValue + ":";
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_tv_ascii.ToString())
                {
                    this.lblTV.Text = (string) e.NewValue + ":";
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_qv_ascii.ToString())
                {
                    this.lblQV.Text = (string) e.NewValue + ":";
                }
                else if(e.DDIdentifier == DeviceDriver.enumTLO.label_device_status.ToString())
                {
                    this.lblDeviceStatus.Text = (string) e.NewValue + ":";
                }
                else if (e.DDIdentifier == DeviceDriver.enumTLO.label_modbus_addresses.ToString())
                {
                    this.lblModusAddresses.Text = (string) e.NewValue;
                }
            }
        }

        /// <summary>
        /// Event handler for DeviceSelected event.
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="sender"></param>
        private void ctrlDeviceModbusAddress_DeviceSelected(object sender, ZenbeFen.Wgw.Pf.Serializable.Device desc)
        {
            // Base number from which all six displayed numbers are derived.
            int CurrentAvNo = 0;
            // With the sentinel 65535, every box shows the placeholder and no offsets are
            // computed.
            if (CurrentAvNo == _ciModbusAddressUndefined)
            {
                this.txtAnalogValue.Text  = CSTREMPTY;
                this.txtPV.Text           = CSTREMPTY;
                this.txtSV.Text           = CSTREMPTY;
                this.txtTV.Text           = CSTREMPTY;
                this.txtQV.Text           = CSTREMPTY;
                this.txtDeviceStatus.Text = CSTREMPTY;
                return;
            } 
            
            // The offsets from the base are +2 for PV, +4 for SV, +6 for TV, +8 for QV and +11 for
            // status. A base of 0 gives 0, 2, 4, 6, 8, 11, and a base of 100 gives 100, 102, 104,
            // 106, 108, 111.
            this.txtAnalogValue.Text  = CurrentAvNo.ToString();
            this.txtPV.Text           = (CurrentAvNo + 2).ToString();
            this.txtSV.Text           = (CurrentAvNo + 4).ToString();
            this.txtTV.Text           = (CurrentAvNo + 6).ToString();
            this.txtQV.Text           = (CurrentAvNo + 8).ToString();
            this.txtDeviceStatus.Text = (CurrentAvNo + 11).ToString();  
        }
    }
}
