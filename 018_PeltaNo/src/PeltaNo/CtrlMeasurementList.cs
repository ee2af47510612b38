/*
 * A Windows Forms explorer control that shows devices as rows of a tree grid, with columns for
 * loop current and the four measured variables PV, SV, TV and QV. The constructor builds the
 * columns and a 256-slot table that maps raw unit codes to label enums. Once initialized, it
 * observes the label-name variables and the mA unit text, and writes the new text into the caption
 * row. When the base class adds a device, AddTreeEntry fills that row with each value plus its
 * translated unit, or "-/-" when the value is NaN.
 */
namespace PeltaNo
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using ZenbeFen.Wgw.Pf.Serializable;
  using C1.Win.C1FlexGrid;
  using ZenbeFen.GenericUI.Framework.Observation;
  using ZenbeFen.GenericUI.Framework;
  using SDKTYPELIBLib;

  /// <summary>
  /// Control documentation.
  /// </summary>
  public class CtrlMeasurementList : ctrlExplorerBase
  {
    private const string DeviceTypeIdValvabexEH = "11F0";
    private const string DeviceTypeIdValvabexPF = "5DE1";
    /// <summary>
    /// Codes 240 and 241 bypass the lookup table only when the device type is one of the two ids
    /// above; for every other device they resolve through the table like any other code.
    /// </summary>
    private const int ValvabexCustomUnitIdAh = 240;
    private const int ValvabexCustomUnitDb = 241;
    /// <summary>
    /// Shown in place of any measured value that is NaN.
    /// </summary>
    private const string CSTREMPTY = "-/-";
    private const string CCOL_LOOPCURRENT = "LOOPCURRENT";
    private const string CCOL_PV = "PV";
    private const string CCOL_SV = "SV";
    private const string CCOL_TV = "TV";
    private const string CCOL_QV = "QV";
    private const string CCOL_RIGHT_BOUND = "RIGHT_BOUND";
    private DeviceDriver.CLabel _label = new DeviceDriver.CLabel();
    /// <summary>
    /// Indexed by the raw unit byte, 0 to 255, and filled once in the constructor; GetUnitText
    /// reads it for every non-NaN PV, SV, TV or QV cell.
    /// </summary>
    private DeviceDriver.enumTLO[] _unitLookUpTable = null;

    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Appended to every loop current cell; OnLabelChanged replaces it when the mA label arrives,
    /// but rows written earlier keep the old text.
    /// </summary>
    private string _sUnitmA = "mA";

    /// <summary>
    /// Initializes a new instance of the <see cref="CtrlMeasurementList"/> class.
    /// </summary>
    public CtrlMeasurementList()
      : base(false)
    {
      this.InitializeComponent();
      // Built here, before any device can be added, because AddTreeEntry reaches this table
      // through GetUnitText.
      this.InitializeUnitLookUpTable();
      this.HeadlineVariable = DeviceDriver.enumTLO.menu_parameter_wireless_communication_measurentlist;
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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CtrlMeasurementList));

      this.panelLeft.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
      this.SuspendLayout();

      this.panelLeft.Name = "panelLeft";
      this.panelLeft.Size = new System.Drawing.Size(980, 368);

      this.treeData.AutoResize = true;
      this.treeData.Name = "treeData";
      this.treeData.Rows.Count = 1;
      this.treeData.Rows.DefaultSize = 17;
      this.treeData.Size = new System.Drawing.Size(960, 332);
      this.treeData.Tree.Column = 1;
      this.treeData.Tree.Indent = 16;
      this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
      this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));

      this.panelDetail.Location = new System.Drawing.Point(584, 32);
      this.panelDetail.Name = "panelDetail";
      this.panelDetail.Size = new System.Drawing.Size(8, 368);
      this.panelDetail.Visible = false;

      this.panelButtons.Name = "panelButtons";

      Column posColumn = null;

      posColumn = this.treeData.Cols.Add();
      posColumn.Caption = "Loop Current";
      posColumn.Name = CCOL_LOOPCURRENT;
      posColumn.TextAlign = TextAlignEnum.LeftCenter;

      posColumn = this.treeData.Cols.Add();
      posColumn.Caption = CCOL_PV;
      posColumn.Name = CCOL_PV;
      posColumn.TextAlign = TextAlignEnum.LeftCenter;

      posColumn = this.treeData.Cols.Add();
      posColumn.Caption = CCOL_SV;
      posColumn.Name = CCOL_SV;
      posColumn.TextAlign = TextAlignEnum.LeftCenter;

      posColumn = this.treeData.Cols.Add();
      posColumn.Caption = CCOL_TV;
      posColumn.Name = CCOL_TV;
      posColumn.TextAlign = TextAlignEnum.LeftCenter;

      posColumn = this.treeData.Cols.Add();
      posColumn.Caption = CCOL_QV;
      posColumn.Name = CCOL_QV;
      posColumn.TextAlign = TextAlignEnum.LeftCenter;

      posColumn = this.treeData.Cols.Add();
      posColumn.Caption = string.Empty;
      posColumn.Name = CCOL_RIGHT_BOUND;
      posColumn.TextAlign = TextAlignEnum.LeftCenter;

      this.BackColor = System.Drawing.SystemColors.Control;
      this.Name = "CtrlMeasurementList";
      this.Size = new System.Drawing.Size(988, 400);
      this.panelLeft.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Returns the unit description. Unit 240: Amperehour and 241: Decibel are
    /// handled differently only for Loradevices EH and PF.
    /// </summary>
    /// <param name="deviceType">Device type</param>
    /// <param name="iunit">Measurement unit code</param>
    /// <returns>Unit description</returns>
    private string GetUnitText(string deviceType, uint iunit)
    {
      // Upper-casing makes the id comparison case-insensitive, so "5de1" matches the constant
      // "5DE1".
      deviceType = deviceType.ToUpper();
      // The table has 256 slots, so iunit must lie in 0 to 255; a larger code makes this index
      // throw.
      DeviceDriver.enumTLO unit = this._unitLookUpTable[iunit];
      if (iunit == ValvabexCustomUnitIdAh || iunit == ValvabexCustomUnitDb)
      {
        if (deviceType == DeviceTypeIdValvabexEH || deviceType == DeviceTypeIdValvabexPF)
        {
          // Example: code 240 on device type "11f0" gives unit_special_ah_capacity_consumed, while
          // code 240 on any other device keeps the entry from the table.
          unit = iunit == ValvabexCustomUnitIdAh ? DeviceDriver.enumTLO.unit_special_ah_capacity_consumed : DeviceDriver.enumTLO.unit_special_db;
        }
      }

      string unittext = this._label.GetLabel(unit);
      // The raw label is translated into the SDK's current language before it is joined to the
      // value.
      unittext = ctrlCustomBase.LangText(unittext, this.ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
      return unittext;
    }

    /// <summary>
    /// Initializes the lookup table.
    /// </summary>
    private void InitializeUnitLookUpTable()
    {
      this._unitLookUpTable = new DeviceDriver.enumTLO[256];
      // Every slot starts as invalid, so a code with no matching enum resolves to the invalid-unit
      // label rather than to the enum's default value.
      for (int i = 0; i <= 255; ++i)
      {
        this._unitLookUpTable[i] = DeviceDriver.enumTLO.en_unit_code_Invalid_Value;
      }

      // Walks the enum from the invalid value up to, but not including,
      // plc_hfg_mux_channel_1_statistics, and files each member under the code that GetValue
      // returns for it; when two members share a code, the later one overwrites the earlier.
      for (DeviceDriver.enumTLO i = DeviceDriver.enumTLO.en_unit_code_Invalid_Value; i < DeviceDriver.enumTLO.plc_hfg_mux_channel_1_statistics; ++i)
      {
        this._unitLookUpTable[this._label.GetValue(i)] = i;
      }
    }

    /// <summary>
    /// Override to provide event subscriptions.
    /// </summary>
    protected override void OnInitialized()
    {
      base.OnInitialized();
      this.AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_sub_device_read_device_data), enumSDKAccessType.ReadOnly, enumSDKStdAttributeObserver.ValueChange, new ObserverValueChangedEventHandler(this.OnDeviceListChanged));
      this.AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_Observer_Status_Measurement), enumSDKAccessType.WriteOnly, enumSDKStdAttributeObserver.ValueChange, new ObserverValueChangedEventHandler(this.OnRefreshLivelist));

      // The five column-label variables and the mA unit text all go to the same handler, which
      // tells them apart by DDIdentifier.
      this.AddObserver(DeviceDriver.enumTLO.var_device_analoguevalue_ascii.ToString(), enumSDKStdAttributeObserver.ValueChange | enumSDKStdAttributeObserver.OtherVariableAttribute, this.OnLabelChanged);
      this.AddObserver(DeviceDriver.enumTLO.var_device_pv_ascii.ToString(), enumSDKStdAttributeObserver.ValueChange | enumSDKStdAttributeObserver.OtherVariableAttribute, this.OnLabelChanged);
      this.AddObserver(DeviceDriver.enumTLO.var_device_sv_ascii.ToString(), enumSDKStdAttributeObserver.ValueChange | enumSDKStdAttributeObserver.OtherVariableAttribute, this.OnLabelChanged);
      this.AddObserver(DeviceDriver.enumTLO.var_device_tv_ascii.ToString(), enumSDKStdAttributeObserver.ValueChange | enumSDKStdAttributeObserver.OtherVariableAttribute, this.OnLabelChanged);
      this.AddObserver(DeviceDriver.enumTLO.var_device_qv_ascii.ToString(), enumSDKStdAttributeObserver.ValueChange | enumSDKStdAttributeObserver.OtherVariableAttribute, this.OnLabelChanged);
      this.AddObserver(DeviceDriver.enumTLO.en_unit_code_mA.ToString(), enumSDKStdAttributeObserver.ValueChange | enumSDKStdAttributeObserver.OtherVariableAttribute, this.OnLabelChanged);
    }

    /// <summary>
    /// Called when Analog, PV, SV, TV, QV or mA labelnames changed.
    /// </summary>
    /// <param name="sender">Observer sender</param>
    /// <param name="e">Event arguments</param>
    private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
    {
      // Nothing changes unless the value really differs and is a string; any other type is
      // ignored.
      if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue) &&
        (e.NewValue is string))
      {
        if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_analoguevalue_ascii.ToString())
        {
          // Row 0 is the grid's caption row, so the label text replaces the column heading instead
          // of a device's value.
          this.treeData[0, CCOL_LOOPCURRENT] = (string)e.NewValue;
        }
        else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_pv_ascii.ToString())
        {
          this.treeData[0, CCOL_PV] = (string)e.NewValue;
        }
        else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_sv_ascii.ToString())
        {
          this.treeData[0, CCOL_SV] = (string)e.NewValue;
        }
        else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_tv_ascii.ToString())
        {
          this.treeData[0, CCOL_TV] = (string)e.NewValue;
        }
        else if (e.DDIdentifier == DeviceDriver.enumTLO.var_device_qv_ascii.ToString())
        {
          this.treeData[0, CCOL_QV] = (string)e.NewValue;
        }
        else if (e.DDIdentifier == DeviceDriver.enumTLO.en_unit_code_mA.ToString())
        {
          // The mA text has no column of its own; it is kept for loop current cells written by
          // later AddTreeEntry calls.
          this._sUnitmA = (string)e.NewValue;
        }
      }
    }

    /// <summary>
    /// Refreshs the livelist on change of update rate of livelist.
    /// </summary>
    /// <param name="sender">Observer sender</param>
    /// <param name="e">Event arguments</param>
    private void OnRefreshLivelist(IObserver sender, CObserverValueChangedEventArgs e)
    {
    }

    /// <summary>
    /// Adds a device to the live list.
    /// </summary>
    /// <param name="cdesc">Device</param>
    protected override void AddTreeEntry(Device cdesc)
    {

      int irow = 0;
      // The list adds the row before this call; its index is taken before the base call, so the
      // cells below go into this device's row.
      irow = this.treeData.Rows.Count - 1;

      base.AddTreeEntry(cdesc);

      DeviceVariablesType columndet = new DeviceVariablesType();

      // A device whose IOCard is 251 gets a row from the base call but no measurement cells.
      if (cdesc.IOCard != 251)
      { 
          // If Item is not a DeviceVariablesType, the cast yields null and all five cells stay
          // empty.
          columndet = cdesc.Item as DeviceVariablesType;
          if (columndet != null)
          {
            // Loopcurrent
            if (float.IsNaN(columndet.Loopcurrent))
            {
              this.treeData[irow, CCOL_LOOPCURRENT] = CSTREMPTY;
            }
            else
            {
              // Example: Loopcurrent 12.5 with the default unit text gives "12.5 mA"; the number
              // is formatted with the current culture.
              this.treeData[irow, CCOL_LOOPCURRENT] = columndet.Loopcurrent + " " + this._sUnitmA;
            }

            // PV
            if (float.IsNaN(columndet.PV))
            {
              this.treeData[irow, CCOL_PV] = CSTREMPTY;
            }
            else
            {
              // Each variable carries its own unit code, and the device type decides whether codes
              // 240 and 241 get their special meaning.
              string sUnit = this.GetUnitText(cdesc.DeviceType, columndet.PVUnit);
              this.treeData[irow, CCOL_PV] = columndet.PV + " " + sUnit;
            }

            // SV
            if (float.IsNaN(columndet.SV))
            {
              this.treeData[irow, CCOL_SV] = CSTREMPTY;
            }
            else
            {
              string sUnit = this.GetUnitText(cdesc.DeviceType, columndet.SVUnit);
              this.treeData[irow, CCOL_SV] = columndet.SV + " " + sUnit;
            }

            // TV
            if (float.IsNaN(columndet.TV))
            {
              this.treeData[irow, CCOL_TV] = CSTREMPTY;
            }
            else
            {
              string sUnit = this.GetUnitText(cdesc.DeviceType, columndet.TVUnit);
              this.treeData[irow, CCOL_TV] = columndet.TV + " " + sUnit;
            }

            // Quaternary variable
            if (float.IsNaN(columndet.QV))
            {
              this.treeData[irow, CCOL_QV] = CSTREMPTY;
            }
            else
            {
              string sUnit = this.GetUnitText(cdesc.DeviceType, columndet.QVUnit);
              this.treeData[irow, CCOL_QV] = columndet.QV + " " + sUnit;
            }
          }
      }
    }

    /// <summary>
    /// Called when Refresh-Button has been clicked.
    /// </summary>
    /// <param name="sender">Button sender</param>
    /// <param name="e">Event arguments</param>
    protected override void btRefresh_Click(object sender, System.EventArgs e)
    {
      base.btRefresh_Click(sender, e);
      // After the base refresh, "REFRESH" is written to the status measurement variable that
      // OnInitialized registered as a write-only observer.
      this.WriteValue(DeviceDriver.enumTLO.var_Observer_Status_Measurement.ToString(), "REFRESH");
    }

  }
}
