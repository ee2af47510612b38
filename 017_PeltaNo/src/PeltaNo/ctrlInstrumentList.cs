/*
 * A user control built on ctrlExplorerBase that shows five device readings, the analogue value and
 * PV, SV, TV and QV, in read-only text boxes on the detail panel. Once the control is initialized
 * it registers one observer for each reading's label, edit value and unit. Each observer callback
 * stores the incoming string in a field, or writes it to a label, and then rebuilds that reading's
 * text box from its stored value and unit. Selecting a device writes the device's index and IO
 * card, then executes a read method.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
 
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Classic;
using DeviceDriver;
using SDKTYPELIBLib;

namespace PeltaNo
{
	public class ctrlInstrumentList : PeltaNo.ctrlExplorerBase
	{
		

		private System.Windows.Forms.Label lblAnalogValue;


        private System.Windows.Forms.Label lblQV;
        private System.Windows.Forms.Label lblTV;
        private System.Windows.Forms.Label lblSV;
        private System.Windows.Forms.Label lblPV;
        private System.Windows.Forms.TextBox txtQV;
        private System.Windows.Forms.TextBox txtTV;
        private System.Windows.Forms.TextBox txtSV;
        private System.Windows.Forms.TextBox txtPV;
        private System.Windows.Forms.TextBox txtAnalogValue;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Shown in a text box in place of a reading whose stored value is the empty string.
        /// </summary>
        private const string CSTREMPTY = "-/-";








        #region Member Variables
        

		private System.ComponentModel.Container components = null;


        /// <summary>
        /// Each reading keeps its value and unit in separate fields because separate observers
        /// deliver them. A unit that arrives while the value is still empty is kept, and it is
        /// shown as soon as a value arrives.
        /// </summary>
        private string m_AnalogValue = "";
        private string m_AnalogValueUnit = "";
        private string m_PVValue = "";
        private string m_PVValueUnit = "";
        private string m_SVValue = "";
        private string m_SVValueUnit = "";
        private string m_TVValue = "";
        private string m_TVValueUnit = "";
        private string m_QVValue = "";
        private string m_QVValueUnit = "";
        #endregion Member Variables
        #region Constructor
        /// <summary>
        /// The constructor passes false to the base constructor and builds the designer controls
        /// first, so the size read by SetMinSize is the 600 by 400 set in InitializeComponent.
        /// </summary>
        public ctrlInstrumentList() : base(false)
		{
		
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetMinSize(this.Width,this.Height);


            
            

            // Gives the base class the identifier used for this view's headline.
            HeadlineVariable = enumTLO.menu_parameter_wireless_communication_instrumentlist;

			ButtonDeleteVisible = true;

            // Hooks device selection so that choosing a device loads its variables. See
            // ctrlInstrumentList_DeviceSelected.
            DeviceSelected +=new DeviceSelectedDelegate(ctrlInstrumentList_DeviceSelected);
		}

        #endregion Constructor
        #region Destructor

        /// <summary>
        /// The components container is released only when disposing is true and the container is
        /// not null. base.Dispose runs in every case, so the base class always gets to clean up.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Destructor
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtAnalogValue = new System.Windows.Forms.TextBox();
            this.txtQV = new System.Windows.Forms.TextBox();
            this.txtTV = new System.Windows.Forms.TextBox();
            this.txtSV = new System.Windows.Forms.TextBox();
            this.txtPV = new System.Windows.Forms.TextBox();
            this.lblQV = new System.Windows.Forms.Label();
            this.lblTV = new System.Windows.Forms.Label();
            this.lblSV = new System.Windows.Forms.Label();
            this.lblPV = new System.Windows.Forms.Label();
            this.lblAnalogValue = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDetail
            // 
            this.panelDetail.Controls.Add(this.txtAnalogValue);
            this.panelDetail.Controls.Add(this.txtQV);
            this.panelDetail.Controls.Add(this.txtTV);
            this.panelDetail.Controls.Add(this.txtSV);
            this.panelDetail.Controls.Add(this.txtPV);
            this.panelDetail.Controls.Add(this.lblQV);
            this.panelDetail.Controls.Add(this.lblTV);
            this.panelDetail.Controls.Add(this.lblSV);
            this.panelDetail.Controls.Add(this.lblPV);
            this.panelDetail.Controls.Add(this.lblAnalogValue);
            this.panelDetail.Controls.Add(this.label1);
            this.panelDetail.Controls.Add(this.label2);
            this.panelDetail.Controls.Add(this.label3);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(253, 237);
            // 
            // txtAnalogValue
            // 
            this.txtAnalogValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAnalogValue.BackColor = System.Drawing.SystemColors.Control;
            this.txtAnalogValue.Location = new System.Drawing.Point(112, 12);
            this.txtAnalogValue.Name = "txtAnalogValue";
            this.txtAnalogValue.ReadOnly = true;
            this.txtAnalogValue.Size = new System.Drawing.Size(131, 20);
            this.txtAnalogValue.TabIndex = 22;
            this.txtAnalogValue.TabStop = false;
            this.txtAnalogValue.Text = "";
            this.txtAnalogValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtQV
            // 
            this.txtQV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQV.BackColor = System.Drawing.SystemColors.Control;
            this.txtQV.Location = new System.Drawing.Point(112, 108);
            this.txtQV.Name = "txtQV";
            this.txtQV.ReadOnly = true;
            this.txtQV.Size = new System.Drawing.Size(131, 20);
            this.txtQV.TabIndex = 21;
            this.txtQV.TabStop = false;
            this.txtQV.Text = "";
            this.txtQV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTV
            // 
            this.txtTV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTV.BackColor = System.Drawing.SystemColors.Control;
            this.txtTV.Location = new System.Drawing.Point(112, 84);
            this.txtTV.Name = "txtTV";
            this.txtTV.ReadOnly = true;
            this.txtTV.Size = new System.Drawing.Size(131, 20);
            this.txtTV.TabIndex = 20;
            this.txtTV.TabStop = false;
            this.txtTV.Text = "";
            this.txtTV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtSV
            // 
            this.txtSV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSV.BackColor = System.Drawing.SystemColors.Control;
            this.txtSV.Location = new System.Drawing.Point(112, 60);
            this.txtSV.Name = "txtSV";
            this.txtSV.ReadOnly = true;
            this.txtSV.Size = new System.Drawing.Size(131, 20);
            this.txtSV.TabIndex = 19;
            this.txtSV.TabStop = false;
            this.txtSV.Text = "";
            this.txtSV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtPV
            // 
            this.txtPV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPV.BackColor = System.Drawing.SystemColors.Control;
            this.txtPV.Location = new System.Drawing.Point(112, 36);
            this.txtPV.Name = "txtPV";
            this.txtPV.ReadOnly = true;
            this.txtPV.Size = new System.Drawing.Size(131, 20);
            this.txtPV.TabIndex = 18;
            this.txtPV.TabStop = false;
            this.txtPV.Text = "";
            this.txtPV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblQV
            // 
            this.lblQV.Location = new System.Drawing.Point(8, 112);
            this.lblQV.Name = "lblQV";
            this.lblQV.Size = new System.Drawing.Size(96, 16);
            this.lblQV.TabIndex = 17;
            this.lblQV.Text = "#QV#";
            this.lblQV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTV
            // 
            this.lblTV.Location = new System.Drawing.Point(8, 88);
            this.lblTV.Name = "lblTV";
            this.lblTV.Size = new System.Drawing.Size(96, 16);
            this.lblTV.TabIndex = 16;
            this.lblTV.Text = "#TV#";
            this.lblTV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSV
            // 
            this.lblSV.Location = new System.Drawing.Point(8, 64);
            this.lblSV.Name = "lblSV";
            this.lblSV.Size = new System.Drawing.Size(96, 16);
            this.lblSV.TabIndex = 15;
            this.lblSV.Text = "#SV#";
            this.lblSV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPV
            // 
            this.lblPV.Location = new System.Drawing.Point(8, 40);
            this.lblPV.Name = "lblPV";
            this.lblPV.Size = new System.Drawing.Size(96, 16);
            this.lblPV.TabIndex = 14;
            this.lblPV.Text = "#PV#";
            this.lblPV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAnalogValue
            // 
            this.lblAnalogValue.Location = new System.Drawing.Point(8, 16);
            this.lblAnalogValue.Name = "lblAnalogValue";
            this.lblAnalogValue.Size = new System.Drawing.Size(96, 16);
            this.lblAnalogValue.TabIndex = 13;
            this.lblAnalogValue.Text = "#AnlalogueValue#";
            this.lblAnalogValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 15;
            this.label1.Text = "#SV#";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "#AnlalogueValue#";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 16);
            this.label3.TabIndex = 14;
            this.label3.Text = "#PV#";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctrlInstrumentList
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ctrlInstrumentList";
            this.Size = new System.Drawing.Size(600, 400);
            this.panelDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
        #region Method Implementations
        
        
        
        
        /// <summary>
        /// Composes the analogue text box from the stored value and unit. For example, value "4.01"
        /// and unit "mA" give "4.01 mA ", and an empty value gives "-/- " whatever the unit. Both
        /// branches end with a trailing space.
        /// </summary>
        private void UpdateAnalogValue()
        {
            if (m_AnalogValue == "")
            {
                txtAnalogValue.Text = CSTREMPTY + " ";
            }
            else
            {
                txtAnalogValue.Text = m_AnalogValue + " " + m_AnalogValueUnit + " ";
            }
        }


        /// <summary>
        /// Same composition for PV. An empty m_PVValue shows the placeholder, and the stored unit
        /// is ignored until a value arrives.
        /// </summary>
        private void UpdatePVValue()
        {
            if (m_PVValue == "")
            {
                txtPV.Text = CSTREMPTY + " ";
            }
            else
            {
                txtPV.Text = m_PVValue + " " + m_PVValueUnit + " ";
            }
        }


        /// <summary>
        /// Same composition for SV, from m_SVValue and m_SVValueUnit.
        /// </summary>
        private void UpdateSVValue()
        {
            if (m_SVValue == "")
            {
                txtSV.Text = CSTREMPTY + " ";
            }
            else
            {
                txtSV.Text = m_SVValue + " " + m_SVValueUnit + " ";
            }
        }


        /// <summary>
        /// Same composition for TV, from m_TVValue and m_TVValueUnit.
        /// </summary>
        private void UpdateTVValue()
        {
            if (m_TVValue == "")
            {
                txtTV.Text = CSTREMPTY + " ";
            }
            else
            {
                txtTV.Text = m_TVValue + " " + m_TVValueUnit + " ";
            }
        }


        /// <summary>
        /// Same composition for QV, from m_QVValue and m_QVValueUnit.
        /// </summary>
        private void UpdateQVValue()
        {
            if (m_QVValue == "")
            {
                txtQV.Text = CSTREMPTY + " ";
            }
            else
            {
                txtQV.Text = m_QVValue + " " + m_QVValueUnit + " ";
            }
        }

        #region overrides

        /// <summary>
        /// The base initialization runs first, and then fifteen observers are added: five variables
        /// times three attributes. The label attribute goes to OnLabelChanged, the edit value to
        /// OnValueChanged and the unit to OnUnitChanged. Each variable is registered under its enum
        /// name, and the handlers compare that same name with e.DDIdentifier to find the target
        /// control.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();			

            AddObserver(((enumTLO.var_device_analoguevalue_ascii)).ToString(), enumSDKStdAttributeObserver.AO_LABEL, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(((enumTLO.var_device_pv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_LABEL, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(((enumTLO.var_device_sv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_LABEL, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(((enumTLO.var_device_tv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_LABEL, new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(((enumTLO.var_device_qv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_LABEL, new ObserverValueChangedEventHandler(OnLabelChanged));
            
            AddObserver(((enumTLO.var_device_analoguevalue_ascii)).ToString(), enumSDKStdAttributeObserver.AO_EDITVALUE, new ObserverValueChangedEventHandler(OnValueChanged));
            AddObserver(((enumTLO.var_device_pv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_EDITVALUE, new ObserverValueChangedEventHandler(OnValueChanged));
            AddObserver(((enumTLO.var_device_sv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_EDITVALUE, new ObserverValueChangedEventHandler(OnValueChanged));
            AddObserver(((enumTLO.var_device_tv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_EDITVALUE, new ObserverValueChangedEventHandler(OnValueChanged));
            AddObserver(((enumTLO.var_device_qv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_EDITVALUE, new ObserverValueChangedEventHandler(OnValueChanged));
            
            AddObserver(((enumTLO.var_device_analoguevalue_ascii)).ToString(), enumSDKStdAttributeObserver.AO_UNIT, new ObserverValueChangedEventHandler(OnUnitChanged));
            AddObserver(((enumTLO.var_device_pv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_UNIT, new ObserverValueChangedEventHandler(OnUnitChanged));
            AddObserver(((enumTLO.var_device_sv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_UNIT, new ObserverValueChangedEventHandler(OnUnitChanged));
            AddObserver(((enumTLO.var_device_tv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_UNIT, new ObserverValueChangedEventHandler(OnUnitChanged));
            AddObserver(((enumTLO.var_device_qv_ascii)).ToString(), enumSDKStdAttributeObserver.AO_UNIT, new ObserverValueChangedEventHandler(OnUnitChanged));
        
        }
        #endregion overrides
        #endregion Method Implementations
        #region Observer Methods

        /// <summary>
        /// Adds a colon to a new label text, so "PV" becomes "PV:". The label is left alone when
        /// the value is unchanged according to CCommonUsed.VarEquals, when the new value is not a
        /// string, or when the identifier matches none of the five variables.
        /// </summary>
        private void OnLabelChanged (ZenbeFen.GenericUI.Framework.Observation.IObserver sender,CObserverValueChangedEventArgs e)
        {
            if (!(CCommonUsed.VarEquals(e.OldValue, e.NewValue)))
            {
                if (e.NewValue is System.String)
                {
                    if (e.DDIdentifier == enumTLO.var_device_analoguevalue_ascii.ToString())
                    {
                        lblAnalogValue.Text = (string)e.NewValue + ":";
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_pv_ascii.ToString())
                    {
                        lblPV.Text = (string)e.NewValue + ":";
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_sv_ascii.ToString())
                    {
                        lblSV.Text = (string)e.NewValue + ":";
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_tv_ascii.ToString())
                    {
                        lblTV.Text = (string)e.NewValue + ":";
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_qv_ascii.ToString())
                    {
                        lblQV.Text = (string)e.NewValue + ":";
                    }
                }
            }
        }

        /// <summary>
        /// Stores a new value string and rebuilds only the matching text box. The update reads both
        /// the value field and the unit field, so the text box comes out the same whichever of the
        /// two arrives first. An unchanged value, a non-string value or an unknown identifier
        /// leaves the fields and text boxes as they are.
        /// </summary>
        private void OnValueChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, CObserverValueChangedEventArgs e)
        {
            if (!(CCommonUsed.VarEquals(e.OldValue, e.NewValue)))
            {
                if (e.NewValue is System.String)
                {
                    if (e.DDIdentifier == enumTLO.var_device_analoguevalue_ascii.ToString())
                    {
                        m_AnalogValue = (string)e.NewValue;
                        UpdateAnalogValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_pv_ascii.ToString())
                    {
                        m_PVValue = (string)e.NewValue;
                        UpdatePVValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_sv_ascii.ToString())
                    {
                        m_SVValue = (string)e.NewValue;
                        UpdateSVValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_tv_ascii.ToString())
                    {
                        m_TVValue = (string)e.NewValue;
                        UpdateTVValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_qv_ascii.ToString())
                    {
                        m_QVValue = (string)e.NewValue;
                        UpdateQVValue();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OnValueChanged for units. It replaces the stored unit and rebuilds the matching
        /// text box, which still shows the placeholder if that reading's value is empty.
        /// </summary>
        private void OnUnitChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, CObserverValueChangedEventArgs e)
        {
            if (!(CCommonUsed.VarEquals(e.OldValue, e.NewValue)))
            {
                if (e.NewValue is System.String)
                {
                    if (e.DDIdentifier == enumTLO.var_device_analoguevalue_ascii.ToString())
                    {
                        m_AnalogValueUnit = (string)e.NewValue;
                        UpdateAnalogValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_pv_ascii.ToString())
                    {
                        m_PVValueUnit = (string)e.NewValue;
                        UpdatePVValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_sv_ascii.ToString())
                    {
                        m_SVValueUnit = (string)e.NewValue;
                        UpdateSVValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_tv_ascii.ToString())
                    {
                        m_TVValueUnit = (string)e.NewValue;
                        UpdateTVValue();
                    }
                    else if (e.DDIdentifier == enumTLO.var_device_qv_ascii.ToString())
                    {
                        m_QVValueUnit = (string)e.NewValue;
                        UpdateQVValue();
                    }
                }
            }
        }

        #endregion Observer Methods

        #region EventHandler


        /// <summary>
        /// Runs when the base raises DeviceSelected. Convert.ToUInt16 throws if desc.Id cannot be
        /// converted to a value from 0 to 65535, and in that case nothing below it runs. The index
        /// and IO card are written before the read method is executed, so they are already set when
        /// it runs.
        /// </summary>
        private void ctrlInstrumentList_DeviceSelected(object sender, CDeviceDescription desc)
        {
            WriteValue(enumTLO.var_device_index.ToString(), Convert.ToUInt16(desc.Id));
            WriteValue(enumTLO.var_device_iocard.ToString(), desc.IOCard);

            // The method is addressed by its enum description from CConsts.GetEnumDescription, not
            // by ToString as used for the variables above.
            ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_read_device_variables));
        }

        #endregion EventHandler
    }
}
