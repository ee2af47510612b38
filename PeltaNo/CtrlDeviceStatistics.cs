using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.Wgw.Pf.Serializable;
using C1.Win.C1FlexGrid;

namespace PeltaNo
{
	/// <summary>
	/// Control for showing the statistics of the selected device
	/// </summary>
	public class ctrlDeviceStatistics : ctrlExplorerBase 
	{
		private const string CSTREMPTY = "-/-";
		private System.Windows.Forms.TextBox txtUniqueId;
		private System.Windows.Forms.Label lblUniqueId;
		private System.Windows.Forms.Label lblNumNeighbours;
		private System.Windows.Forms.TextBox txtNumNeighbours;
		private System.Windows.Forms.Label lblCommunicationLatency;
		private System.Windows.Forms.TextBox txtCommunicationLatency;
		private System.Windows.Forms.TextBox txtNumJoins;
		private System.Windows.Forms.Label lblNumJoins;
		private System.Windows.Forms.TextBox txtRecentJoinDate;
		private System.Windows.Forms.Label lblRecentJoinDate;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// constructor
		/// </summary>
		public ctrlDeviceStatistics()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			HeadlineVariable = DeviceDriver.enumTLO.menu_operating_modes;
			DeviceSelected += new ctrlExplorerBase.DeviceSelectedDelegate(ctrlInstrumentList_DeviceSelected);
			chkTreeMode.Visible = true;
			RefreshButton.Visible = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Designer ( do not edit!) 
		private void InitializeComponent()
		{
			this.txtUniqueId = new System.Windows.Forms.TextBox();
			this.txtRecentJoinDate = new System.Windows.Forms.TextBox();
			this.txtNumJoins = new System.Windows.Forms.TextBox();
			this.txtCommunicationLatency = new System.Windows.Forms.TextBox();
			this.txtNumNeighbours = new System.Windows.Forms.TextBox();
			this.lblRecentJoinDate = new System.Windows.Forms.Label();
			this.lblNumJoins = new System.Windows.Forms.Label();
			this.lblCommunicationLatency = new System.Windows.Forms.Label();
			this.lblNumNeighbours = new System.Windows.Forms.Label();
			this.lblUniqueId = new System.Windows.Forms.Label();
			this.panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
			this.panelDetail.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeft
			// 
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(944, 296);
			// 
			// treeData
			// 
			this.treeData.Location = new System.Drawing.Point(14, 48);
			this.treeData.Name = "treeData";
			this.treeData.Rows.Count = 1;
			this.treeData.Rows.DefaultSize = 17;
			this.treeData.Size = new System.Drawing.Size(926, 244);
			this.treeData.Tree.Column = 1;
			this.treeData.Tree.Indent = 16;
			// 
			// panelLeftSep
			// 
			this.panelLeftSep.Name = "panelLeftSep";
			this.panelLeftSep.Size = new System.Drawing.Size(14, 292);
			// 
			// panelDetail
			// 
			this.panelDetail.Controls.Add(this.txtUniqueId);
			this.panelDetail.Controls.Add(this.txtRecentJoinDate);
			this.panelDetail.Controls.Add(this.txtNumJoins);
			this.panelDetail.Controls.Add(this.txtCommunicationLatency);
			this.panelDetail.Controls.Add(this.txtNumNeighbours);
			this.panelDetail.Controls.Add(this.lblRecentJoinDate);
			this.panelDetail.Controls.Add(this.lblNumJoins);
			this.panelDetail.Controls.Add(this.lblCommunicationLatency);
			this.panelDetail.Controls.Add(this.lblNumNeighbours);
			this.panelDetail.Controls.Add(this.lblUniqueId);
			this.panelDetail.Location = new System.Drawing.Point(691, 32);
			this.panelDetail.Name = "panelDetail";
			this.panelDetail.Size = new System.Drawing.Size(253, 296);
			// 
			// panelButtons
			// 
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(926, 48);
			// 
			// ImportButton
			// 
			this.ImportButton.Name = "ImportButton";
			// 
			// ExportButton
			// 
			this.ExportButton.Name = "ExportButton";
			// 
			// RefreshButton
			// 
			this.RefreshButton.Location = new System.Drawing.Point(200, 12);
			this.RefreshButton.Name = "RefreshButton";
			// 
			// ApplyButton
			// 
			this.ApplyButton.Name = "ApplyButton";
			// 
			// txtUniqueId
			// 
			this.txtUniqueId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtUniqueId.BackColor = System.Drawing.SystemColors.Control;
			this.txtUniqueId.Location = new System.Drawing.Point(176, 12);
			this.txtUniqueId.Name = "txtUniqueId";
			this.txtUniqueId.ReadOnly = true;
			this.txtUniqueId.Size = new System.Drawing.Size(64, 20);
			this.txtUniqueId.TabIndex = 22;
			this.txtUniqueId.TabStop = false;
			this.txtUniqueId.Text = "";
			// 
			// txtRecentJoinDate
			// 
			this.txtRecentJoinDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtRecentJoinDate.BackColor = System.Drawing.SystemColors.Control;
			this.txtRecentJoinDate.Location = new System.Drawing.Point(176, 108);
			this.txtRecentJoinDate.Name = "txtRecentJoinDate";
			this.txtRecentJoinDate.ReadOnly = true;
			this.txtRecentJoinDate.Size = new System.Drawing.Size(64, 20);
			this.txtRecentJoinDate.TabIndex = 21;
			this.txtRecentJoinDate.TabStop = false;
			this.txtRecentJoinDate.Text = "";
			// 
			// txtNumJoins
			// 
			this.txtNumJoins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNumJoins.BackColor = System.Drawing.SystemColors.Control;
			this.txtNumJoins.Location = new System.Drawing.Point(176, 84);
			this.txtNumJoins.Name = "txtNumJoins";
			this.txtNumJoins.ReadOnly = true;
			this.txtNumJoins.Size = new System.Drawing.Size(64, 20);
			this.txtNumJoins.TabIndex = 20;
			this.txtNumJoins.TabStop = false;
			this.txtNumJoins.Text = "";
			// 
			// txtCommunicationLatency
			// 
			this.txtCommunicationLatency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtCommunicationLatency.BackColor = System.Drawing.SystemColors.Control;
			this.txtCommunicationLatency.Location = new System.Drawing.Point(176, 60);
			this.txtCommunicationLatency.Name = "txtCommunicationLatency";
			this.txtCommunicationLatency.ReadOnly = true;
			this.txtCommunicationLatency.Size = new System.Drawing.Size(64, 20);
			this.txtCommunicationLatency.TabIndex = 19;
			this.txtCommunicationLatency.TabStop = false;
			this.txtCommunicationLatency.Text = "";
			// 
			// txtNumNeighbours
			// 
			this.txtNumNeighbours.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNumNeighbours.BackColor = System.Drawing.SystemColors.Control;
			this.txtNumNeighbours.Location = new System.Drawing.Point(176, 36);
			this.txtNumNeighbours.Name = "txtNumNeighbours";
			this.txtNumNeighbours.ReadOnly = true;
			this.txtNumNeighbours.Size = new System.Drawing.Size(64, 20);
			this.txtNumNeighbours.TabIndex = 18;
			this.txtNumNeighbours.TabStop = false;
			this.txtNumNeighbours.Text = "";
			// 
			// lblRecentJoinDate
			// 
			this.lblRecentJoinDate.Location = new System.Drawing.Point(8, 112);
			this.lblRecentJoinDate.Name = "lblRecentJoinDate";
			this.lblRecentJoinDate.Size = new System.Drawing.Size(160, 16);
			this.lblRecentJoinDate.TabIndex = 17;
			this.lblRecentJoinDate.Text = "#RecentJoinDate#";
			this.lblRecentJoinDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblNumJoins
			// 
			this.lblNumJoins.Location = new System.Drawing.Point(8, 88);
			this.lblNumJoins.Name = "lblNumJoins";
			this.lblNumJoins.Size = new System.Drawing.Size(160, 16);
			this.lblNumJoins.TabIndex = 16;
			this.lblNumJoins.Text = "#NumJoins#";
			this.lblNumJoins.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblCommunicationLatency
			// 
			this.lblCommunicationLatency.Location = new System.Drawing.Point(8, 64);
			this.lblCommunicationLatency.Name = "lblCommunicationLatency";
			this.lblCommunicationLatency.Size = new System.Drawing.Size(160, 16);
			this.lblCommunicationLatency.TabIndex = 15;
			this.lblCommunicationLatency.Text = "#CommunicationLatency#";
			this.lblCommunicationLatency.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblNumNeighbours
			// 
			this.lblNumNeighbours.Location = new System.Drawing.Point(8, 40);
			this.lblNumNeighbours.Name = "lblNumNeighbours";
			this.lblNumNeighbours.Size = new System.Drawing.Size(160, 16);
			this.lblNumNeighbours.TabIndex = 14;
			this.lblNumNeighbours.Text = "#Number of neighbours#";
			this.lblNumNeighbours.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblUniqueId
			// 
			this.lblUniqueId.Location = new System.Drawing.Point(8, 16);
			this.lblUniqueId.Name = "lblUniqueId";
			this.lblUniqueId.Size = new System.Drawing.Size(160, 16);
			this.lblUniqueId.TabIndex = 13;
			this.lblUniqueId.Text = "#UniqueId#";
			this.lblUniqueId.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ctrlDeviceStatistics
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "ctrlDeviceStatistics";
			this.Size = new System.Drawing.Size(944, 328);
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
			this.panelDetail.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Is called after object is initialized.
		/// Here we observe object values and events.
		/// </summary>
		protected override void OnInitialized()
		{
			base.OnInitialized();
			AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_sub_device_status), SDKTYPELIBLib.enumSDKAccessType.SDK_write, SDKTYPELIBLib.enumSDKStdAttributeObserver.SDK_value, new ObserverValueChangedEventHandler(OnDeviceListChanged));
			RequestDeviceList();
			
			AddObserver(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(),DeviceDriver.enumPropertyObserver.declaration, new ObserverValueChangedEventHandler(OnLabelChanged)); 
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString(),DeviceDriver.enumPropertyObserver.declaration, new ObserverValueChangedEventHandler(OnLabelChanged)); 
			AddObserver(DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString(),DeviceDriver.enumPropertyObserver.declaration, new ObserverValueChangedEventHandler(OnLabelChanged)); 
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString(),DeviceDriver.enumPropertyObserver.declaration, new ObserverValueChangedEventHandler(OnLabelChanged)); 
			AddObserver(DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString(),DeviceDriver.enumPropertyObserver.declaration, new ObserverValueChangedEventHandler(OnLabelChanged)); 

			AddObserver(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(),DeviceDriver.enumPropertyObserver.value, new ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString(),DeviceDriver.enumPropertyObserver.value, new ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString(),DeviceDriver.enumPropertyObserver.value, new ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString(),DeviceDriver.enumPropertyObserver.value, new ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString(),DeviceDriver.enumPropertyObserver.value, new ObserverValueChangedEventHandler(OnValueChanged));
		}

		protected override void AutoRefreshNotification()
		{
		}

		protected override void RefreshButtonClicked(object sender, EventArgs e)
		{
			RequestDeviceList();
		}

		protected override void AddTreeEntry(Device cdesc)
		{
			// The base fills the last row.
			treeData.Rows.Add();
			base.AddTreeEntry(cdesc);
		}

		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (CCommonUsed.VarEquals(e.OldValue, e.NewValue))
				return;

			if (e.NewValue is string) 
			{
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_longaddress_hex.ToString())
				{
					lblUniqueId.Text = (string)e.NewValue + ":";
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString())
				{
					lblNumNeighbours.Text = (string)e.NewValue + ":";
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString())
				{
					lblCommunicationLatency.Text = (string)e.NewValue + ":";
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString())
				{
					lblNumJoins.Text = (string)e.NewValue + ":";
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString())
				{
					lblRecentJoinDate.Text = (string) e.NewValue + ":";
					return;
				}
			}
		}

		private void OnValueChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if (CCommonUsed.VarEquals(e.OldValue, e.NewValue))
				return;

			string sKeyword="";
			if (e.NewValue is string) 
			{
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_longaddress_hex.ToString())
				{
					sKeyword=(string)e.NewValue;
					if (sKeyword=="")
						txtUniqueId.Text=" "+CSTREMPTY;
					else
						txtUniqueId.Text=" "+sKeyword;
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString())
				{
					sKeyword=(string)e.NewValue;
					if (sKeyword=="")
						txtNumNeighbours.Text=" "+CSTREMPTY;
					else
						txtNumNeighbours.Text=" "+sKeyword;
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString())
				{
					sKeyword=(string)e.NewValue;
					if (sKeyword=="")
						txtCommunicationLatency.Text=" "+CSTREMPTY;
					else
						txtCommunicationLatency.Text=" "+sKeyword;
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString())
				{
					sKeyword=(string)e.NewValue;
					if (sKeyword=="")
						txtNumJoins.Text=" "+CSTREMPTY;
					else
						txtNumJoins.Text=" "+sKeyword;
					return;
				}
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString())
				{
					sKeyword=(string)e.NewValue;
					if (sKeyword=="")
						txtRecentJoinDate.Text=" "+CSTREMPTY;
					else
						txtRecentJoinDate.Text=" "+sKeyword;
					return;
				}
			}
		}
	
		/// <summary>
		/// After the selecting a device in the device list we read the variables for this device.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="desc"></param>
		private void ctrlInstrumentList_DeviceSelected(object sender, Device desc)
		{
			WriteValue(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(), desc.LongAddress);
			WriteValue(DeviceDriver.enumTLO.var_device_iocard.ToString(), (object)desc.IOCard);
			ExecuteObject(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_read_device_statistics), null, null); 
		}
	}
}
