/*
 * Shows a list of devices in a tree grid, one row per device, with loop current, PV, SV, TV, QV
 * and age columns plus an empty right-hand column. When a row is added, AddTreeEntry reads the
 * device's variables, turns each number and its unit code into text through GetUnitText and a
 * 256-entry unit table, and colours the age cell by stale status. Observers registered in
 * OnInitialized feed translated captions into row 0 and the current mA unit text into _sUnitmA.
 * The refresh button and auto refresh both ask for new data by writing "REFRESH" to the
 * measurement status variable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.Wgw.Pf.Serializable;
using C1.Win.C1FlexGrid;
using DeviceDriver;

namespace PeltaNo
{
    /// <summary>
    /// Control for the measurementlist.
    /// </summary>
    public class CtrlMeasurementList : ctrlExplorerBase
    {
        #region private Const variables

        /// <summary>
        /// Device type ids compared after GetUnitText uppercases its input, so these must stay in
        /// upper case to match.
        /// </summary>
        private const string DeviceTypeIdValvabexEH = "11F0";
        private const string DeviceTypeIdValvabexPF = "5DE1";
        /// <summary>
        /// Unit codes 240 and 241 are given their own labels only for the two device types above;
        /// for any other device they go through the lookup table like any other code.
        /// </summary>
        private const int ValvabexCustomUnitIdAh = 240;
        private const int ValvabexCustomUnitDb = 241;
        /// <summary>
        /// Placeholder text shown in a cell whose value is NaN or, for age, missing.
        /// </summary>
        private const string CSTREMPTY = "-/-";

        //column names
        private const string CCOL_LOOPCURRENT = "LOOPCURRENT";
        private const string CCOL_PV = "PV";
        private const string CCOL_AGE = "Age";
        private const string CCOL_SV = "SV";
        private const string CCOL_TV = "TV";
        private const string CCOL_QV = "QV";
        /// <summary>
        /// Name of the captionless last column, added after Age so that it is the rightmost column.
        /// </summary>
        private const string CCOL_RIGHT_BOUND = "RIGHT_BOUND";

        //cell styles for flexgrid
        private const string CellStyle_Yellow = "CellStyle_Yellow";
        private const string CellStyle_Green = "CellStyle_Green";
        private const string CellStyle_Red = "CellStyle_Red";
        private const string CellStyle_White = "CellStyle_White";

        #endregion private Const variables

        #region private Variables

        /// <summary>
        /// Label source used both to build the unit table and to turn unit enums into display text.
        /// </summary>
        private DeviceDriver.CLabel _label = new CLabel();

        /// <summary>
        /// Indexed by raw unit code (0 to 255); each slot holds the enum whose label value equals
        /// that code.
        /// </summary>
        private enumTLO[] _unitLookUpTable = null;

        /// <summary>
        /// Unit text appended to loop current values; stays "mA" until the observer on
        /// en_unit_code_mA delivers other text, and only rows added after that change use the new
        /// text.
        /// </summary>
        private string _sUnitmA = "mA";

        #endregion private Variables

        /// <summary>
        /// Initializes a new instance of the CtrlMeasurementList class.
        /// </summary>
        public CtrlMeasurementList()
            : base()
        {
            // AddLabels runs before InitializeUnitLookUpTable, which reads values from the same
            // _label.
            DeviceDriver.CLabelCommon.AddLabels(_label);
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            this.InitializeUnitLookUpTable();
            this.HeadlineVariable = enumTLO.menu_parameter_wireless_communication_measurentlist;
            this.RefreshButton.Visible = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms designed code

        /// <summary>
        /// Required by Windows.Forms Designer!
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required function by Windows.Forms Designer.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(CtrlMeasurementList));

            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
            this.SuspendLayout();
            //
            // panelLeft
            //
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(980, 368);
            //
            // treeData
            //
            this.treeData.AutoResize = true;
            this.treeData.Name = "treeData";
            this.treeData.Rows.Count = 1;
            this.treeData.Rows.DefaultSize = 17;
            this.treeData.Size = new System.Drawing.Size(960, 332);
            this.treeData.Tree.Column = 1;
            this.treeData.Tree.Indent = 16;
            this.treeData.Tree.NodeImageCollapsed = (System.Drawing.Image)resources.GetObject("treeData.Tree.NodeImageCollapsed");
            this.treeData.Tree.NodeImageExpanded = (System.Drawing.Image)resources.GetObject("treeData.Tree.NodeImageExpanded");
            //
            // panelDetail
            //
            this.panelDetail.Location = new System.Drawing.Point(584, 32);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(8, 368);
            this.panelDetail.Visible = false;
            //
            // panelButtons
            //
            this.panelButtons.Name = "panelButtons";
            //
            // treeData
            //
            Column colInfos = this.treeData.Cols.Add();
            colInfos.Caption = "Loop Current";
            colInfos.Name = CCOL_LOOPCURRENT;
            colInfos.TextAlign = TextAlignEnum.RightCenter;

            Column colPV = this.treeData.Cols.Add();
            colPV.Caption = CCOL_PV;
            colPV.Name = CCOL_PV;
            colPV.TextAlign = TextAlignEnum.RightCenter;

            Column colSV = this.treeData.Cols.Add();
            colSV.Caption = CCOL_SV;
            colSV.Name = CCOL_SV;
            colSV.TextAlign = TextAlignEnum.RightCenter;

            Column colTV = this.treeData.Cols.Add();
            colTV.Caption = CCOL_TV;
            colTV.Name = CCOL_TV;
            colTV.TextAlign = TextAlignEnum.RightCenter;

            Column colQV = this.treeData.Cols.Add();
            colQV.Caption = CCOL_QV;
            colQV.Name = CCOL_QV;
            colQV.TextAlign = TextAlignEnum.RightCenter;

            Column colAge = this.treeData.Cols.Add();
            colAge.Caption = CCOL_AGE;
            colAge.Name = CCOL_AGE;
            colAge.TextAlign = TextAlignEnum.RightCenter;

            //setup cell styles for flexgrid
            //
            //light green
            CellStyle styGreen = this.treeData.Styles.Add(CellStyle_Green);
            styGreen.BackColor = Color.LightGreen;

            //yellow
            CellStyle styYellow = this.treeData.Styles.Add(CellStyle_Yellow);
            styYellow.BackColor = Color.Gold;

            //red
            CellStyle styRed = this.treeData.Styles.Add(CellStyle_Red);
            styRed.BackColor = Color.Tomato;

            //white
            CellStyle styWhite = this.treeData.Styles.Add(CellStyle_White);
            styWhite.BackColor = Color.White;

            // column for right bound
            Column colRightBound = this.treeData.Cols.Add();
            colRightBound.Caption = "";
            colRightBound.Name = CCOL_RIGHT_BOUND;
            colRightBound.TextAlign = TextAlignEnum.RightCenter;

            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CtrlMeasurementList";
            this.Size = new System.Drawing.Size(988, 400);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows.Forms designed code

        /// <summary>
        /// Returns unit string.
        /// </summary>
        /// <param name="deviceType">device type id</param>
        /// <param name="iunit">unit value enum</param>
        /// <returns>unit string</returns>
        private string GetUnitText(string deviceType, uint iunit)
        {
            // A null device type throws here; uppercasing makes a lower-case id such as "5de1"
            // match the constant.
            deviceType = deviceType.ToUpper();

            // iunit must be below 256, the table size, or the index throws; unmapped codes give
            // en_unit_code_Invalid_Value.
            enumTLO eunit = _unitLookUpTable[iunit];
            // Example: code 241 on a device of type "11f0" becomes "11F0", so the dbm label
            // replaces the table entry; the same code on any other device type keeps the table
            // entry.
            if (iunit == ValvabexCustomUnitIdAh || iunit == ValvabexCustomUnitDb)
            {
                if (deviceType == DeviceTypeIdValvabexEH || deviceType == DeviceTypeIdValvabexPF)
                {
                    eunit = iunit == ValvabexCustomUnitIdAh ? enumTLO.label_connection_unit_ah : enumTLO.label_connection_unit_dbm;
                }
            }
            string sunit = _label.GetLabel(eunit);
            // The label text is passed through LangText with the SDK's current language
            // identifier, so the returned unit follows the active language.
            sunit = LangText(sunit, ViewContainer.SDKManager.DDInformation.LanguageIdentifier);
            return sunit;
        }

        /// <summary>
        /// Initialize unit lookup table.
        /// </summary>
        private void InitializeUnitLookUpTable()
        {
            this._unitLookUpTable = new enumTLO[256];

            // Every slot starts as invalid, so codes that no enum maps to still return a usable
            // label.
            for (int i = 0; i <= 255; i++)
            {
                this._unitLookUpTable[i] = enumTLO.en_unit_code_Invalid_Value;
            }
            // Walks the enum from en_unit_code_Invalid_Value up to, but not including,
            // label_unit_temperature_short, relying on those members being contiguous unit
            // entries; if two enums share one value, the later one wins that slot.
            for (enumTLO unit = enumTLO.en_unit_code_Invalid_Value; (int)unit < (int)enumTLO.label_unit_temperature_short; ++unit)
            {
                this._unitLookUpTable[_label.GetValue(unit)] = unit;
            }
        }

        #region ctrlCustomView overrides

        /// <summary>
        /// Override initialization logic.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Device data reads go to OnDeviceListChanged, which is not defined in this class.
            this.AddObserver(CConsts.GetEnumDescription(enumTLO.var_sub_device_read_device_data), SDKTYPELIBLib.enumSDKAccessType.SDKRead, SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC, OnDeviceListChanged);
            // Watches the variable that StartRefreshDeviceData writes "REFRESH" to.
            this.AddObserver(CConsts.GetEnumDescription(enumTLO.var_Observer_Status_Measurement), SDKTYPELIBLib.enumSDKAccessType.SDKWrite, SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC, OnRefreshLivelist);
            // The next observers deliver the text for the top-row captions and the mA unit; all of
            // them go to OnLabelChanged, which dispatches on DDIdentifier.
            this.AddObserver(enumTLO.var_device_analoguevalue_ascii.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
            this.AddObserver(enumTLO.var_device_pv_ascii.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
            this.AddObserver(enumTLO.var_device_sv_ascii.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
            this.AddObserver(enumTLO.var_device_tv_ascii.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
            this.AddObserver(enumTLO.var_device_qv_ascii.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
            this.AddObserver(enumTLO.en_unit_code_mA.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
            this.AddObserver(enumTLO.label_pv_age.ToString(), SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_OPTIMIZEDCYCLIC|SDKTYPELIBLib.enumSDKStdAttributeObserver.OBSERVER_STA_CURRENT_VALUE_GENERIC, OnLabelChanged);
        }

        /// <summary>
        /// Auto refresh notification.
        /// </summary>
        protected override void AutoRefreshNotification()
        {
            this.StartRefreshDeviceData();
        }

        /// <summary>
        /// Label changed event handler.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        void OnLabelChanged(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
            // Acts only on a real change to a string value; other types and repeated values are
            // ignored.
            if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is System.String)
            {
                if (e.DDIdentifier == enumTLO.var_device_analoguevalue_ascii.ToString())
                {
                    // Row 0 is the single row the designer code creates (Rows.Count = 1), so these
                    // strings replace the column headings there and not values in device rows.
                    this.treeData[0, CCOL_LOOPCURRENT] = (String)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.var_device_pv_ascii.ToString())
                {
                    this.treeData[0, CCOL_PV] = (String)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.var_device_sv_ascii.ToString())
                {
                    this.treeData[0, CCOL_SV] = (String)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.var_device_tv_ascii.ToString())
                {
                    this.treeData[0, CCOL_TV] = (String)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.var_device_qv_ascii.ToString())
                {
                    this.treeData[0, CCOL_QV] = (String)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.label_pv_age.ToString())
                {
                    this.treeData[0, CCOL_AGE] = (String)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.en_unit_code_mA.ToString())
                {
                    // Stored instead of shown, because it is the unit suffix for later loop
                    // current values.
                    this._sUnitmA = (String)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Refresh live list event handler.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event arguments</param>
        void OnRefreshLivelist(ZenbeFen.GenericUI.Framework.Observation.IObserver sender, ZenbeFen.GenericUI.Framework.Observation.CObserverValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Add a new tree entry.
        /// </summary>
        /// <param name="cdesc">Device.</param>
        protected override void AddTreeEntry(Device cdesc)
        {
            // The row index is taken right after Rows.Add, so it is the new last row; the values
            // below go into that row.
            int iRow = 0;
            this.treeData.Rows.Add();
            iRow = this.treeData.Rows.Count - 1;
            base.AddTreeEntry(cdesc);

            DeviceVariablesType item = new DeviceVariablesType();

            // Devices with IOCard 251 get a row but none of the measurement cells below.
            if (cdesc.IOCard != 251)    
            {
                //cast of variables into base device entries
                item = cdesc.Item as DeviceVariablesType;
                // A device whose Item is not DeviceVariablesType leaves the measurement cells
                // empty.
                if (item != null)
                {
                    if (float.IsNaN(item.Loopcurrent))
                    {
                        this.treeData[iRow, CCOL_LOOPCURRENT] = CSTREMPTY;
                    }
                    else
                    {
                        // Number and unit are joined with one space, e.g. Loopcurrent 4 with
                        // _sUnitmA "mA" gives "4 mA"; the number is formatted with the current
                        // culture.
                        this.treeData[iRow, CCOL_LOOPCURRENT] = item.Loopcurrent + " " + this._sUnitmA;
                    }

                    if (float.IsNaN(item.PV))
                    {
                        this.treeData[iRow, CCOL_PV] = CSTREMPTY;
                    }
                    else
                    {
                        // Each value uses its own unit code, so PV, SV, TV and QV of one device
                        // can show different units.
                        string sunit = this.GetUnitText(cdesc.DeviceType, item.PVUnit);
                        this.treeData[iRow, CCOL_PV] = item.PV + " " + sunit;
                    }

                    if (float.IsNaN(item.SV))
                    {
                        this.treeData[iRow, CCOL_SV] = CSTREMPTY;
                    }
                    else
                    {
                        string sunit = this.GetUnitText(cdesc.DeviceType, item.SVUnit);
                        this.treeData[iRow, CCOL_SV] = item.SV + " " + sunit;
                    }

                    if (float.IsNaN(item.TV))
                    {
                        this.treeData[iRow, CCOL_TV] = CSTREMPTY;
                    }
                    else
                    {
                        string sunit = this.GetUnitText(cdesc.DeviceType, item.TVUnit);
                        this.treeData[iRow, CCOL_TV] = item.TV + " " + sunit;
                    }

                    if (float.IsNaN(item.QV))
                    {
                        this.treeData[iRow, CCOL_QV] = CSTREMPTY;
                    }
                    else
                    {
                        string sunit = this.GetUnitText(cdesc.DeviceType, item.QVUnit);
                        this.treeData[iRow, CCOL_QV] = item.QV + " " + sunit;
                    }

                    // Age defaults to the placeholder and is overwritten only by a non-null,
                    // non-empty PVAge.
                    this.treeData[iRow, CCOL_AGE] = CSTREMPTY;
                    if (item.PVAge != null && item.PVAge != string.Empty)
                    {
                        this.treeData[iRow, CCOL_AGE] = item.PVAge;
                    }
                    // Only the Age cell is coloured, by its column index: Off green, Yellow gold,
                    // Unknown white, Red tomato; any other status leaves the style unchanged.
                    int col = treeData.Cols[CCOL_AGE].Index;
                    switch (item.PVStaleStatus)
                    {
                        case PVStaleStatusType.Off:
                            this.treeData.SetCellStyle(iRow, col, CellStyle_Green);
                            break;
                        case PVStaleStatusType.Yellow:
                            this.treeData.SetCellStyle(iRow, col, CellStyle_Yellow);
                            break;
                        case PVStaleStatusType.Unknown:
                            this.treeData.SetCellStyle(iRow, col, CellStyle_White);
                            break;
                        case PVStaleStatusType.Red:
                            this.treeData.SetCellStyle(iRow, col, CellStyle_Red);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Refresh button clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">event arguments</param>
        protected override void RefreshButtonClicked(object sender, System.EventArgs e)
        {
            // The base handling runs first, then a new data request is sent.
            base.RefreshButtonClicked(sender, e);
            this.StartRefreshDeviceData();
        }

        /// <summary>
        /// Start refresh list of devices.
        /// </summary>
        private void StartRefreshDeviceData()
        {
            // Writing "REFRESH" triggers the refresh; the observer on this variable set in
            // OnInitialized watches the same write.
            this.WriteValue(enumTLO.var_Observer_Status_Measurement.ToString(), "REFRESH");
        }
        #endregion
    }
}
