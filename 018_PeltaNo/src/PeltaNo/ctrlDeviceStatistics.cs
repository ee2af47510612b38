/*
 * A user control that shows wireless statistics for a selected device in five read-only text
 * boxes, each with a label. When a device is selected, its long address and IO card are written
 * into device-driver variables and the statistics method is run. After initialization, each of the
 * five variables gets two observers. Change observers rewrite the label captions, and read
 * observers fill the text boxes. Both handlers ignore values that have not changed or are not
 * strings, and they pick the target control by comparing the variable identifier with enum names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ZenbeFen.Wgw.Pf.Serializable;
using SDKTYPELIBLib;
using System.Xml;

namespace PeltaNo
{
	public class ctrlDeviceStatistics : ctrlExplorerBase
	{
		#region fields 
		/// <summary>
		/// Placeholder shown in a text box when a read value is an empty string. It gets the same
		/// leading space as real values, so an empty value shows as " -/-".
		/// </summary>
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
		
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region constructor/destructor
		public ctrlDeviceStatistics() : base(true)
		{			
			InitializeComponent();
			// Sets the headline variable shown by the base control.
			HeadlineVariable = DeviceDriver.enumTLO.menu_parameter_wireless_communication_instrumentlist;
			// Selecting a device starts the write-then-execute sequence in
			// ctrlInstrumentList_DeviceSelected.
			DeviceSelected += new DeviceSelectedDelegate(ctrlInstrumentList_DeviceSelected);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on explicit disposal, while the base class
			// is called on both paths so that it can release its own resources.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Code innerhalb dieser Methode darf nicht mit dem Code-Editor bearbeitet werden.
		/// </summary>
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
			this.panelDetail.SuspendLayout();
			this.SuspendLayout();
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
			this.panelDetail.Name = "panelDetail";
			this.panelDetail.Size = new System.Drawing.Size(253, 165);
			// 
			// txtUniqueId
			// 
			this.txtUniqueId.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
			this.txtRecentJoinDate.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
			this.txtNumJoins.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
			this.txtCommunicationLatency.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
			this.txtNumNeighbours.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
			this.lblRecentJoinDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNumJoins
			// 
			this.lblNumJoins.Location = new System.Drawing.Point(8, 88);
			this.lblNumJoins.Name = "lblNumJoins";
			this.lblNumJoins.Size = new System.Drawing.Size(160, 16);
			this.lblNumJoins.TabIndex = 16;
			this.lblNumJoins.Text = "#NumJoins#";
			this.lblNumJoins.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCommunicationLatency
			// 
			this.lblCommunicationLatency.Location = new System.Drawing.Point(8, 64);
			this.lblCommunicationLatency.Name = "lblCommunicationLatency";
			this.lblCommunicationLatency.Size = new System.Drawing.Size(160, 16);
			this.lblCommunicationLatency.TabIndex = 15;
			this.lblCommunicationLatency.Text = "#CommunicationLatency#";
			this.lblCommunicationLatency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNumNeighbours
			// 
			this.lblNumNeighbours.Location = new System.Drawing.Point(8, 40);
			this.lblNumNeighbours.Name = "lblNumNeighbours";
			this.lblNumNeighbours.Size = new System.Drawing.Size(160, 16);
			this.lblNumNeighbours.TabIndex = 14;
			this.lblNumNeighbours.Text = "#Number of neighbours#";
			this.lblNumNeighbours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblUniqueId
			// 
			this.lblUniqueId.Location = new System.Drawing.Point(8, 16);
			this.lblUniqueId.Name = "lblUniqueId";
			this.lblUniqueId.Size = new System.Drawing.Size(160, 16);
			this.lblUniqueId.TabIndex = 13;
			this.lblUniqueId.Text = "#UniqueId#";
			this.lblUniqueId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ctrlDeviceStatistics
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "ctrlDeviceStatistics";
			this.Size = new System.Drawing.Size(600, 328);
			this.panelDetail.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnInitialized()
		{
			// The base initialization runs first, before any observer is registered.
			base.OnInitialized();
			// These ON_CHANGE observers feed OnLabelChanged, so label captions follow the variable
			// values. The same five identifiers are registered again below with READ.
			AddObserver(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_ON_CHANGE,	new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_ON_CHANGE,	new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_ON_CHANGE,	new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_ON_CHANGE,	new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_ON_CHANGE,	new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnLabelChanged));

			// These READ observers feed OnValueChanged, which writes into the text boxes. A
			// variable needs both registrations for both its label and its text box to update.
			AddObserver(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_READ,		new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_READ,		new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_READ,		new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_READ,		new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnValueChanged));
			AddObserver(DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString(), enumSDKStdAttributeObserver.enumSDK_OBSERVE_READ,		new ZenbeFen.GenericUI.Framework.Observation.ObserverValueChangedEventHandler(OnValueChanged));
		}

		private void OnLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			// Unchanged values are dropped, and so are non-strings, which includes null because
			// "is string" is false for null. In either case the label keeps its previous caption.
			if (ZenbeFen.GenericUI.Framework.CCommonUsed.VarEquals(e.OldValue, e.NewValue) ||
				!(e.NewValue is string))
				return;

			// The chain compares the identifier with enum names turned into strings, and an
			// identifier that matches none of them changes nothing. For example, a new value
			// "Neighbours" for the neighbour-count variable sets that caption to "Neighbours:".
			if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_longaddress_hex.ToString())
				lblUniqueId.Text = (string)e.NewValue + ":";
			else
			if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString())
				lblNumNeighbours.Text = (string)e.NewValue + ":";
				else
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString())
					lblCommunicationLatency.Text = (string)e.NewValue + ":";
				else
					if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString()) 
						lblNumJoins.Text = (string)e.NewValue + ":";
			else
				if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString())
					lblRecentJoinDate.Text = (string)e.NewValue + ":";
		}

		private void OnValueChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
		{
			// Same filter as OnLabelChanged. It means a repeated read of an identical value leaves
			// the text box untouched.
			if (ZenbeFen.GenericUI.Framework.CCommonUsed.VarEquals(e.OldValue, e.NewValue))
				return;

			// strCurrent only ever holds the cast value of the branch that matched.
			string strCurrent = "";
			if (!(e.NewValue is string))
				return;

			if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_longaddress_hex.ToString())
			{
				strCurrent = (string)e.NewValue;

				// Example: an empty address gives " -/-", and "00A1" gives " 00A1". Every branch
				// below follows the same pattern.
				if (strCurrent == "")
					txtUniqueId.Text = " " + CSTREMPTY;
				else
					this.txtUniqueId.Text = " " + strCurrent;
			}
			else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_neighbours_ascii.ToString())
			{
				strCurrent = (string)e.NewValue;

				if (strCurrent == "")
					txtNumNeighbours.Text = " " + CSTREMPTY;
				else
					this.txtNumNeighbours.Text = " " + strCurrent;
			}
			else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_communication_latency_ascii.ToString())
			{
				strCurrent = (string)e.NewValue;

				if(strCurrent == "") 
					txtCommunicationLatency.Text = " " + CSTREMPTY;
				else
					txtCommunicationLatency.Text = " " + strCurrent;
			}
			else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_number_of_joins_ascii.ToString())
			{
				strCurrent = (string)e.NewValue;

				if(strCurrent == "") 
					txtNumJoins.Text = " " + CSTREMPTY;
				else
					txtNumJoins.Text = " " + strCurrent;
			}
			else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_recent_join_date_ascii.ToString())
			{
				strCurrent = (string)e.NewValue;

				if(strCurrent == "") 
					txtRecentJoinDate.Text = " " + CSTREMPTY;
				else
					txtRecentJoinDate.Text = " " + strCurrent;
			}
		}

		private void ctrlInstrumentList_DeviceSelected(object sender, Device desc)
		{
			// The device's long address and IO card are written before the statistics method is
			// executed.
			this.WriteValue(DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(), desc.LongAddress);
			WriteValue(DeviceDriver.enumTLO.var_device_iocard.ToString(), desc.IOCard);
			// The method is looked up by its enum description string and called with null for both
			// remaining arguments.
			ExecuteObject(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_read_device_statistics), null, null);
		}
	}
}
