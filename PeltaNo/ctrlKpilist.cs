/*
 * Shows a tree grid of devices with KPI columns (join count, last join time, reliability, latency)
 * and, for each device, its link paths to neighbours with RSSI and stability, and exports the same
 * data as CSV. Device rows arrive through AddTreeEntry, which fills the KPI cells. Once the tree
 * is built, AddTreeFinished writes a device's single path straight into its row and marks devices
 * with several paths with a plus image in the expand column. Clicking that column calls
 * ExpandNeighbors, which inserts one extra row per further path, or CollapseNeighbors, which
 * removes them; rows without a Device in UserData are treated as such neighbour rows. Captions and
 * unit texts arrive through observers registered in OnInitialized, and the export button writes
 * one CSV line per device and path.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.Wgw.Pf.Serializable;
using DeviceDriver;
using SDKTYPELIBLib;

namespace PeltaNo {
	/// <summary>
	/// kpilist
	/// </summary>
	public class ctrlKpilist : ctrlExplorerBase {
    // Variable declaration
    private string _sCsvHeader = "csv header";

    /// <summary>
    /// These names serve as initial header captions and as keys for addressing cells through
    /// treeData[row, name]; Reliability and Latency also reappear as CSV column names in the
    /// export.
    /// </summary>
    private const string CCOL_NumberJoins = "NumberJoins";
    private const string CCOL_TimeJoins   = "TimeJoins";
    private const string CCOL_Reliability = "Reliability";
    private const string CCOL_Latency     = "Latency";

    /// <summary>
    /// EXPAND holds only the plus/minus image. CollapseNeighbors clears the cell range from EXPAND
    /// to Stability, so these four columns must stay adjacent and in this order.
    /// </summary>
    private const string CCOL_Neighbors   = "Neighbors";
    private const string CCOL_RSSI        = "RSSI";
    private const string CCOL_Stability   = "Stability";
    private const string CCOL_EXPAND      = "EXPAND";
    
    /// <summary>
    /// Grid index of the EXPAND column, cached once in the constructor; click handling compares
    /// MouseCol against it.
    /// </summary>
    private int _iExpandColumnId;

    /// <summary>
    /// Taken from the tree's own node images so the expand column shows the same glyphs. Cell
    /// images are compared against these instances by reference, so only these two objects count as
    /// plus or minus.
    /// </summary>
    private Bitmap  _bmpPlus;
    private Bitmap  _bmpMinus;

    /// <summary>
    /// Unit texts are appended to cells as they are written. Observer updates replace them, but
    /// cells already filled keep the old text.
    /// </summary>
    private string _sUnitSecond    = "s";
    /// <summary>
    /// Multiplier for raw latency values, e.g. a raw 1500 becomes 1.5, shown as 1.500.
    /// </summary>
    private double _dUnitRescal    = 0.001;
    private string _sUnitPercent   = "%";
    private string _sUnit_dBm = "dbm";

    /// <summary>
    /// The EXPAND column object; its Index is cached in _iExpandColumnId.
    /// </summary>
    private Column subtable;

    private System.Windows.Forms.Button btExport;
    private System.ComponentModel.Container components = null;

    /// <summary>
		///  Constructor.
		/// </summary>
    public ctrlKpilist()
      : base(true) {
      // Designer setup must run first, because the node images read below and the base columns
      // come from InitializeComponent.
      InitializeComponent();

      _bmpMinus = (Bitmap)treeData.Tree.NodeImageExpanded;
      _bmpPlus  = (Bitmap)treeData.Tree.NodeImageCollapsed;

      // Every column added here has dragging disabled, which keeps the EXPAND..Stability range
      // used by CollapseNeighbors contiguous.
      Column col = treeData.Cols.Add();
      col.Caption = CCOL_NumberJoins;
      col.AllowDragging = false;
      col.AllowSorting = false;
      col.Name = CCOL_NumberJoins;
      col.Width = 90;
      col.TextAlign = TextAlignEnum.CenterCenter;

      col = treeData.Cols.Add();
      col.Caption = CCOL_TimeJoins;
      col.AllowDragging = false;
      col.AllowSorting = false;
      col.Name = CCOL_TimeJoins;
      col.Width = 112;
      col.TextAlign = TextAlignEnum.CenterCenter; 


      col = treeData.Cols.Add();
      col.Caption = CCOL_Reliability;
      col.AllowDragging = false;
      col.AllowSorting = false;
      col.Name = CCOL_Reliability;
      col.Width = 60;
      col.TextAlign = TextAlignEnum.CenterCenter;

      col = treeData.Cols.Add();
      col.Caption = CCOL_Latency;
      col.AllowDragging = false;
      col.AllowSorting = false;
      col.Name = CCOL_Latency;
      col.Width = 60;
      col.TextAlign = TextAlignEnum.CenterCenter;

      // neighbors-table
      subtable = treeData.Cols.Add();
      subtable.Caption = "";
      subtable.Name = CCOL_EXPAND;
      subtable.AllowSorting = false;
      subtable.AllowDragging = false;
      subtable.Width = 12;

      col = treeData.Cols.Add();
      col.Caption = CCOL_Neighbors;
      col.AllowDragging = false;
      col.Name = CCOL_Neighbors;
      col.Width = 160;
      col.TextAlign = TextAlignEnum.LeftCenter;
      col = treeData.Cols.Add();
      col.Caption = CCOL_RSSI;
      col.AllowDragging = false;
      col.Name = CCOL_RSSI;
      col.Width = 54;
      col.TextAlign = TextAlignEnum.RightCenter;
      col = treeData.Cols.Add();
      col.Caption = CCOL_Stability;
      col.AllowDragging = false;
      col.Name = CCOL_Stability;
      col.TextAlign = TextAlignEnum.LeftCenter;

      HeadlineVariable = enumTLO.menu_parameter_wireless_communication_kpilist;

      // Cached after all columns exist; since none of them can be dragged, the index stays valid.
      _iExpandColumnId = subtable.Index;
      
      // Needed so that collapsing a tree node does not hide the neighbour rows inserted under an
      // expanded device; see treeData_AfterCollapse.
      treeData.AfterCollapse += new RowColEventHandler(treeData_AfterCollapse);
    }

    #region dispose ...
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

		#region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlKpilist));
      this.btExport = new System.Windows.Forms.Button();
      this.panelLeft.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
      this.panelButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelLeft
      // 
      this.panelLeft.Name = "panelLeft";
      this.panelLeft.Size = new System.Drawing.Size(1136, 392);
      // 
      // treeData
      // 
      this.treeData.ColumnInfo = "13,0,0,0,0,85,Columns:0{Width:32;Name:\"INDEX\";Caption:\"Index\";AllowDragging:False;}\t1{Width:127;Name:\"LONGTAG\";Caption:\"Long Tag\";AllowDragging:False;AllowEditing:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t2{Width:47;Name:\"IOCARD\";Caption:\"IO-Card\";AllowDragging:False;}\t3{Width:49;Name:\"CHANNEL\";Caption:\"Channel\";AllowDragging:False;}\t4{Width:85;Name:\"DEVICE\";Caption:\"Device\";AllowDragging:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t5{Width:66;Name:\"STATE\";Caption:\"Status\";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t6{Width:64;Name:\"DEVICESTATUS\";Caption:\"DeviceStatus\";ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t7{Width:26;Name:\"MANUFACTERER\";Caption:\"Manufacterer\";Visible:False;AllowResizing:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t8{Width:0;Name:\"UNIQUEID\";Caption:\"UniqueID\";Visible:False;AllowResizing:False;TextAlign:LeftCenter;TextAlignFixed:LeftCenter;}\t9{Width:0;Name:\"STATESORT\";Visible:False;AllowResizing:False;}\t10{Width:0;Name:\"IOCARDSORT\";Visible:False;AllowResizing:False;}\t11{Width:0;Name:\"CHANNELSORT\";Visible:False;AllowResizing:False;}\t12{Width:0;Name:\"INDEXSORT\";Visible:False;AllowResizing:False;}\t";
      this.treeData.Name = "treeData";
      this.treeData.Rows.Count = 1;
      this.treeData.Rows.DefaultSize = 17;
      this.treeData.Size = new System.Drawing.Size(1118, 356);
      this.treeData.Tree.Column = 1;
      this.treeData.Tree.Indent = 16;
      this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
      this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
      this.treeData.Click += new System.EventHandler(this.treeData_Click);
      // 
      // panelDetail
      // 
      this.panelDetail.Name = "panelDetail";
      this.panelDetail.Size = new System.Drawing.Size(240, 392);
      this.panelDetail.Visible = false;
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.btExport);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(1118, 32);
      this.panelButtons.Controls.SetChildIndex(this.btExport, 0);
      // 
      // btExport
      // 
      this.btExport.Location = new System.Drawing.Point(95, 4);
      this.btExport.Name = "btExport";
      this.btExport.Size = new System.Drawing.Size(132, 24);
      this.btExport.TabIndex = 4;
      this.btExport.Text = "#EXPORT TO FILE#";
      this.btExport.Click += new System.EventHandler(this.btExport_Click);
      // 
      // ctrlKpilist
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Name = "ctrlKpilist";
      this.Size = new System.Drawing.Size(1136, 424);
      this.panelLeft.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

    /// <summary>
    /// The device KPI list (read access) drives OnDeviceListChanged. The KPI-list status variable
    /// (write access) is the one btRefresh_Click writes REFRESH to. Every other entry is a text
    /// routed by its identifier in OnLabelChanged.
    /// </summary>
    protected override void OnInitialized() {
      base.OnInitialized();
      
      AddObserver(CConsts.GetEnumDescription(enumTLO.var_device_kpi_list), enumSDKAccessType.AR, enumSDKStdAttributeObserver.CurrentValue, OnDeviceListChanged);
      AddObserver(CConsts.GetEnumDescription(enumTLO.var_Observer_Status_KpiList), enumSDKAccessType.AW, enumSDKStdAttributeObserver.CurrentValue, OnRefreshLivelist);

      AddObserver(enumTLO.button_shadowlist_export.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);

      AddObserver(enumTLO.label_csv_header.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
      AddObserver(enumTLO.var_device_number_of_joins_ascii.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);

      AddObserver(enumTLO.label_kpi_headline_time_of_joins.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
      AddObserver(enumTLO.Var_reliability.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
      AddObserver(enumTLO.Var_latency.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);

      AddObserver(enumTLO.label_kpi_headline_neighbors.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
      AddObserver(enumTLO.label_kpi_headline_rssi.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
      AddObserver(enumTLO.Var_stability.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);

      AddObserver(enumTLO.en_unit_code_s.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
      AddObserver(enumTLO.en_unit_code_percent.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);

      AddObserver(enumTLO.label_unit_code_db.ToString(), enumSDKStdAttributeObserver.Text, OnLabelChanged);
    }

    /// <summary>
    /// Runs after the tree is filled. Row 0 gets a plus in the expand cell, since clicking there
    /// expands or collapses all rows. A device with exactly one path shows it in its own row. Only
    /// devices with two or more paths get a plus, because only those need extra rows. Devices
    /// without paths get neither.
    /// </summary>
    protected override void AddTreeFinished() {
      // set expand button on first row
      treeData.SetCellImage(0, _iExpandColumnId, _bmpPlus);
      
      // show paths to all devices
      for(int i = 1; i < treeData.Rows.Count; i++) {
        Device cd = treeData.Rows[i].UserData as Device;
        if(cd != null) {
          PathType[] pt = DevicePaths(cd.LongAddress);
          if(pt.Length > 0) {
            if(pt.Length == 1) {
              ShowPathInformation(cd.LongAddress, i, pt[0]);
            }            
            else {
              // set expand button on row for this device
              treeData.SetCellImage(i, treeData.Cols[CCOL_EXPAND].Index, _bmpPlus);
            }
          }
        }
      }

      // The second pass restores the expanded state recorded by UpdateExpandedDeviceItems, which
      // ExpandNeighbors and CollapseNeighbors call with the row index.
      for(int i = 1; i < treeData.Rows.Count; i++) {
        if(HasExpandedDeviceItems(i)) {
          ExpandNeighbors(i);
        }
      }
    }
    
    protected override void OnResize(EventArgs e) {
      base.OnResize(e);
    }

    /// <summary>
    /// This only disables export when write access is missing; nothing here enables it again.
    /// </summary>
    protected override void OnUserLevelUpdate() {
      if(!UserLevelWrite) {
        this.btExport.Enabled = false;
      }
    }

    // Events
    //------------------
    #region Events

    #region OnLabelChanged
    private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e) {
      // avoiding of update to the same text
      if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string) {

        // labels
        if(e.DDIdentifier == enumTLO.button_shadowlist_export.ToString()) { this.btExport.Text = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.label_csv_header.ToString()) { _sCsvHeader = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.var_device_number_of_joins_ascii.ToString()) { treeData[0, CCOL_NumberJoins] = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.label_kpi_headline_time_of_joins.ToString()) { treeData[0, CCOL_TimeJoins] = (string)e.NewValue; }

        // kpi
        else if(e.DDIdentifier == enumTLO.Var_reliability.ToString()) { treeData[0, CCOL_Reliability] = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.Var_latency.ToString()) { treeData[0, CCOL_Latency] = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.label_kpi_headline_neighbors.ToString()) { treeData[0, CCOL_Neighbors] = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.label_kpi_headline_rssi.ToString()) { treeData[0, CCOL_RSSI] = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.Var_stability.ToString()) { treeData[0, CCOL_Stability] = (string)e.NewValue; }

        else if(e.DDIdentifier == enumTLO.en_unit_code_s.ToString()) { _sUnitSecond = (string)e.NewValue; }
        else if(e.DDIdentifier == enumTLO.en_unit_code_percent.ToString()) { _sUnitPercent = (string)e.NewValue; }

        else if(e.DDIdentifier == enumTLO.label_unit_code_db.ToString()) { _sUnit_dBm = (string)e.NewValue; }
      }
    }
    #endregion

    #region OnRefreshLivelist
    /// <summary>
    /// Does nothing on change; the status variable it observes is written with REFRESH by
    /// btRefresh_Click.
    /// </summary>
    private void OnRefreshLivelist(IObserver sender, CObserverValueChangedEventArgs e) {
    }
    #endregion

    #endregion

    #region Util

    /// <summary>
    /// Turns the first eight characters of a join time into a UTC TimeHelper. The bytes returned by
    /// ctrlTopologie.ConvertStringToByteArray are folded big-endian into a long, the fixed offset
    /// 63072000 is subtracted, and the result is multiplied by 32000. Null or shorter input yields
    /// a default TimeHelper; characters after the eighth are ignored.
    /// </summary>
    private TimeHelper JoinDateTimeToTimeHelper(string joinTime) {
      TimeHelper timeHelper = new TimeHelper();

      if((joinTime != null) && (joinTime.Length >= 8)) {
        byte[] bArray = ctrlTopologie.ConvertStringToByteArray(joinTime.Substring(0, 8));
        long timeUTC = 0;
        // Big-endian fold: bytes 0x01 then 0x02 give (0x01 << 8) + 0x02 = 258, and each further
        // byte shifts the total left by another 8 bits.
        foreach(byte bValue in bArray) {
          timeUTC = timeUTC << 8;
          timeUTC = timeUTC + bValue;
        }
        // Example: a folded value of 63072001 becomes 1 after the subtraction, then 32000 after
        // scaling.
        timeUTC = timeUTC - 63072000;
        timeUTC *= 32000;

        timeHelper = new TimeHelper(enumSDKVariableType.SDKTimeUTC, timeUTC);
      }
      
      return timeHelper;
    }


    /// <summary>
    /// Formats with the current culture's short date and long time patterns and AM/PM designators,
    /// for display in the TimeJoins cell.
    /// </summary>
    private string JoinDateTimeToString(string joinTime) {
      TimeHelper timeHelper = JoinDateTimeToTimeHelper(joinTime);
       
      string sTime = timeHelper.ToString(enumSDKVariableType.SDKTimeUTC, 
                                         CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                                         CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                                         CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator,
                                         CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator); 
      return sTime;
    }
    
    /// <summary>
    /// Same conversion, but with a fixed yyyy:MM:dd date pattern so the CSV date part does not
    /// depend on culture; the time part still follows the culture's long time pattern.
    /// </summary>
    private string JoinDateTimeToCSVString(string joinTime) {
      TimeHelper timeHelper = JoinDateTimeToTimeHelper(joinTime);

      string sTime = timeHelper.ToString(enumSDKVariableType.SDKTimeUTC, 
        "yyyy:MM:dd",
        CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
        CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator,
        CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator); 
       

      
      return sTime;
    }


    /// <summary>
    /// The new row's index is taken before base.AddTreeEntry runs, so the KPI cells below are
    /// written into the row created here.
    /// </summary>
    protected override void AddTreeEntry(Device cdesc) {
      int nNewRow = treeData.Rows.Add().Index;
      
      base.AddTreeEntry(cdesc);

      // KPI cells are filled only for devices whose Item is a KPIListType; other devices leave
      // them empty.
      if(cdesc.Item is KPIListType) { 
        KPIListType kpi = (KPIListType)cdesc.Item;    
        treeData[nNewRow, CCOL_TimeJoins] = JoinDateTimeToString(cdesc.RecentJoinDate);        
        // IO card 251 shows a blank join count instead of NumberOfJoins.
        if(cdesc.IOCard == 251) {
          treeData[nNewRow, CCOL_NumberJoins] = string.Empty;
        } else {
          treeData[nNewRow, CCOL_NumberJoins] = cdesc.NumberOfJoins;
        }
        if(kpi != null) {
          // An empty Reliability leaves the cell untouched. Latency is always written, so an
          // unparsable value shows just the unit.
          if(kpi.Reliability != "") {
            treeData[nNewRow, CCOL_Reliability] = kpi.Reliability + " " + _sUnitPercent;
          }
          treeData[nNewRow, CCOL_Latency] = RawComLatencyToReadableText(kpi.AverageComLatency) + " " + _sUnitSecond;
        }
      }      
    }


    /// <summary>
    /// The first pass maps each device's LongAddress to its LongTag for naming neighbours; on
    /// duplicate addresses the first row wins.
    /// </summary>
    private void btExport_Click(object sender, System.EventArgs e) {
      System.Collections.Hashtable htLongtags = new Hashtable();
      for(int j = 1; j < treeData.Rows.Count; j++) {
        Device cloneDevice = treeData.Rows[j].UserData as Device;
        if(cloneDevice != null) {
          if(!htLongtags.ContainsKey(cloneDevice.LongAddress)) {
            htLongtags.Add(cloneDevice.LongAddress, cloneDevice.LongTag);
          }
        }
      }

      // Names are paired by position with the format codes in the second array, so both arrays
      // must keep the same length and order as the values passed to Append.
      CsvExport exShadow = new CsvExport(
        new String[] {
                   "ExpandedDeviceTypeCode",
                   "DeviceId",
                   "IO-Card",
                   "Channel",
                   "LongTag",
                   "ComStatus",
                   "DevStatus",
                   "NumberOfJoins",
                   "TimeOfJoin",
                   CCOL_Reliability,
                   CCOL_Latency,
                   CCOL_Neighbors,
                   CCOL_RSSI,
                   CCOL_Stability},
        new String[] {
                   "x4",
                   "x6",
                   "i",
                   "i",
                   "s32",
                   "x2",
                   "x2",
                   "i",
                   "s19",
                   "f",
                   "f",
                   "s32",
                   "i",
                   "f" });

      // The second pass writes one CSV line for a device without paths, or one line per path
      // touching the device, repeating the device fields on each line.
      for(int j = 1; j < treeData.Rows.Count; j++) {
        StringBuilder sb = new StringBuilder();

        Device cloneDevice = treeData.Rows[j].UserData as Device;
        if(cloneDevice != null) {

          string sRecentJoinDateTime = string.Empty;
          string sReliability = string.Empty;
          string sLatency = string.Empty;
          // Join time is exported only when at least eight characters are present; otherwise the
          // field stays empty.
          if((cloneDevice.RecentJoinDate != null) && (cloneDevice.RecentJoinDate.Length >= 8)) {
            sRecentJoinDateTime = JoinDateTimeToCSVString(cloneDevice.RecentJoinDate);
          }

          if(cloneDevice.Item != null && cloneDevice.Item is KPIListType) {
            KPIListType kpiList = (KPIListType)cloneDevice.Item;
            sReliability = CsvSupport.ConvertToCsvEntry(kpiList.Reliability);
            sLatency = CsvSupport.ConvertToCsvEntry(RawComLatencyToReadableText(kpiList.AverageComLatency));
          }


          // Collects every path with the device at either end, the same filter DevicePaths
          // applies.
          ArrayList neighbors = new ArrayList();
          foreach(PathType pt in _path) {
            if((pt.DeviceAID == cloneDevice.LongAddress) || (pt.DeviceBID == cloneDevice.LongAddress)) {
              neighbors.Add(pt);
            }
          }


          // LongAddress is split as hex: characters 0-3 give the type code and 4-9 the device id.
          // For example, 1A2B3C4D5E gives 6699 and 3951966. An address shorter than ten characters
          // makes Substring throw.
          if(neighbors.Count <= 0) {
            exShadow.Append(
                      Convert.ToInt32(cloneDevice.LongAddress.Substring(0, 4), 16),
                      Convert.ToInt32(cloneDevice.LongAddress.Substring(4, 6), 16),
                      cloneDevice.IOCard,
                      cloneDevice.Channel,
                      cloneDevice.LongTag,
                      cloneDevice.CommunicationStatus,
                      cloneDevice.DeviceStatus,
                      cloneDevice.NumberOfJoins,
                      sRecentJoinDateTime,
                      sReliability, // kpi
                      sLatency,  // kpi
                      string.Empty, // neighbor              
                      string.Empty, // rssi
                      string.Empty //stability                   
                      );

          } // for neighbor empty
          else {
            /* NEIGHBOR */
            string save = sb.ToString();
            for(int i = 0; i < neighbors.Count; i++) {
              PathType pt = (PathType)neighbors[i];

              if(i > 0) {
                sb.Append(System.Environment.NewLine);
                sb.Append(save);
              }

              // When the device is end A, the neighbour is B and RSSI comes from RSSIA. The else
              // branch mirrors this with A and RSSIB, matching ShowPathInformation.
              if(pt.DeviceAID == cloneDevice.LongAddress) { // our device is a


                string sB = string.Empty;
                // The neighbour name comes from the long-tag map, so a neighbour not present in
                // the grid exports an empty name.
                if(htLongtags.Contains(pt.DeviceBID)) {
                  sB = htLongtags[pt.DeviceBID].ToString();
                }

                exShadow.Append(Convert.ToInt32(cloneDevice.LongAddress.Substring(0, 4), 16),
                  Convert.ToInt32(cloneDevice.LongAddress.Substring(4, 6), 16),
                      cloneDevice.IOCard,
                      cloneDevice.Channel,
                      cloneDevice.LongTag,
                      cloneDevice.CommunicationStatus,
                      cloneDevice.DeviceStatus,
                      cloneDevice.NumberOfJoins,
                      sRecentJoinDateTime,
                      sReliability, // kpi
                      sLatency, // kpi                    
                      sB,
                      RawRssiToReadableNumber(pt.RSSIA).ToString(),
                      pt.Stability.ToString()
                      );
              } else {
                string sA = string.Empty;
                if(htLongtags.Contains(pt.DeviceAID)) {
                  sA = htLongtags[pt.DeviceAID].ToString();
                }

                exShadow.Append(Convert.ToInt32(cloneDevice.LongAddress.Substring(0, 4), 16),
                  Convert.ToInt32(cloneDevice.LongAddress.Substring(4, 6), 16),
                      cloneDevice.IOCard,
                      cloneDevice.Channel,
                      cloneDevice.LongTag,
                      cloneDevice.CommunicationStatus,
                      cloneDevice.DeviceStatus,
                      cloneDevice.NumberOfJoins,
                      sRecentJoinDateTime,
                      sReliability, // kpi
                      sLatency, // kpi                    
                      sA,
                      RawRssiToReadableNumber(pt.RSSIB).ToString(),
                      pt.Stability.ToString()
                      );
              }

            }


          }
        }
      }


      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = "Device List (*.csv)|*.csv";
      saveFileDialog.FilterIndex = 1;
      saveFileDialog.DefaultExt = "csv";
      saveFileDialog.OverwritePrompt = true;
      saveFileDialog.ValidateNames = true;
      saveFileDialog.RestoreDirectory = true;
      saveFileDialog.FileName = CsvHelper.GetCsvExportFilename("Details");

      // Any exception while showing the dialog or writing the file reopens the dialog. The loop
      // ends after a successful write or when the user cancels.
      bool retry = true;
      while(retry) {
        try {
          retry = false;
          if(saveFileDialog.ShowDialog() == DialogResult.OK) {
            // FileMode.Create overwrites an existing file; OverwritePrompt above lets the user
            // confirm that first.
            FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(exShadow.CsvData);
            sw.Close();
            fs.Close();
          }
        } catch {
          retry = true;
        }
      }
    }

    /// <summary>
    /// Reads raw RSSI as a signed byte: 128..255 map to -128..-1, e.g. 200 becomes -56; values up
    /// to 127 pass unchanged.
    /// </summary>
    int RawRssiToReadableNumber(int rssi) {
      if(rssi > 127) {
        rssi = rssi - 256;
      }
      return rssi;
    }

    /// <summary>
    /// Parses raw latency as an integer, scales it by _dUnitRescal and formats three decimals in
    /// the current culture, e.g. "1500" gives "1.500". Null or unparsable input yields an empty
    /// string because the conversion exception is swallowed.
    /// </summary>
    string RawComLatencyToReadableText(string comLatency) {
      string readable = string.Empty;
      if(comLatency != null) {
        try {
          double d = Convert.ToInt32(comLatency) * _dUnitRescal;
          readable = string.Format("{0:0.000}", d);
        } catch {
        }
      }
      return readable;
    }

    /// <summary>
    /// After the base refresh, writes REFRESH to the KPI-list status variable.
    /// </summary>
    protected override void btRefresh_Click(object sender, System.EventArgs e) {
      base.btRefresh_Click(sender, e);

      WriteValue(enumTLO.var_Observer_Status_KpiList.ToString(), "REFRESH");
    }

    #endregion

    /// <summary>
    /// Only clicks in the expand column act. A cell not showing minus expands and one showing minus
    /// collapses; row 0 applies the action to all rows.
    /// </summary>
    private void treeData_Click(object sender, System.EventArgs e) {
      int nRow = this.treeData.MouseRow;
      if(nRow >= 0) {
        if(this.treeData.MouseCol == _iExpandColumnId) {
          if(this.treeData.GetCellImage(nRow, _iExpandColumnId) != _bmpMinus) {
            ExpandNeighbors(nRow);
          }
          else {
            CollapseNeighbors(nRow);
          }
        }
      }
    }

    /// <summary>
    /// Collapsing a tree node hides its child rows, including inserted neighbour rows. If the
    /// device row under the mouse still shows minus, the following rows without a Device are made
    /// visible again so its neighbours stay listed. The row comes from MouseRow, not from the event
    /// arguments.
    /// </summary>
    private void treeData_AfterCollapse(object sender, RowColEventArgs e) {
      int row = this.treeData.MouseRow;
      if(row > 0) {
        if(!this.treeData.Rows[row].Node.Expanded) {
          if(this.treeData.GetCellImage(row, _iExpandColumnId) == _bmpMinus) {
            row++;
            while(row < this.treeData.Rows.Count && this.treeData.Rows[row].UserData == null) {
              this.treeData.Rows[row++].Visible = true;
            }
          }
        }
      }
    }

    /// <summary>
    /// Row 0 stands for all rows. If row 1 has a collapsed node, only row 1 is expanded; otherwise
    /// every row is. The header then gets the minus image.
    /// </summary>
    private void ExpandNeighbors(int row) {
      if(row < 1) {
        // expand all to show paths
        // and set to minus image any row expanded
        if(this.treeData.Rows.Count > 1 && this.treeData.Rows[1].Node != null && !this.treeData.Rows[1].Node.Expanded) {
          ExpandNeighbors(1);
        }
        else {
          for(int i = 1; i < this.treeData.Rows.Count; i++) {
            ExpandNeighbors(i);
          }
        }
        treeData.SetCellImage(row, _iExpandColumnId, _bmpMinus);
      }
      else {
        // write down opened node
        UpdateExpandedDeviceItems(row, ExpandAction.Expand);
        // The state is recorded before the checks below, so it is stored even when no rows get
        // inserted.
        Device cd = this.treeData.Rows[row].UserData as Device;
        if(cd != null && _path != null) {
          if(_path.Count == 0) {
            return;
          }
          // A minus image means the rows are already inserted; expanding again would duplicate
          // them.
          if(this.treeData.GetCellImage(row, _iExpandColumnId) != _bmpMinus) {
            // The first matching path goes into the device row itself (index 0) and each further
            // one into a new row inserted below it. For example, three paths fill row, row+1 and
            // row+2.
            int index = 0;
            foreach(PathType pt in _path) {
              if(pt.DeviceAID == cd.LongAddress || pt.DeviceBID == cd.LongAddress) {
                if(index > 0) {
                  this.treeData.Rows.Insert(row + index);
                  this.treeData.Rows[row + index].Visible = true;
                }
                ShowPathInformation(cd.LongAddress, row + index, pt);
                index++;
              }
            }
            // Minus is set only when extra rows were inserted; with a single path the row looks
            // the same as before.
            if(index > 1) {
              treeData.SetCellImage(row, _iExpandColumnId, _bmpMinus);
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes the far end's long tag, the RSSI measured on this device's side as signed dBm, and
    /// the raw stability. Nothing is written if the path does not touch longAddress.
    /// </summary>
    private void ShowPathInformation(string longAddress, int row, PathType pt) {
      // Row 0 is the header, so only rows 1 through the last one are filled.
      if((row > 0) && (row < treeData.Rows.Count)) {
        if(pt.DeviceAID == longAddress || pt.DeviceBID == longAddress) {
          int rssi = 0;
          string device = string.Empty;
          if(pt.DeviceAID == longAddress) {
            device = pt.DeviceBID;
            rssi = pt.RSSIA;
          }
          else {
            device = pt.DeviceAID;
            rssi = pt.RSSIB;
          }
          
          rssi = RawRssiToReadableNumber(rssi);

          this.treeData[row, CCOL_Neighbors] = GetDeviceLongTag(device);
          this.treeData[row, CCOL_RSSI] = rssi.ToString() + " " + _sUnit_dBm;
          this.treeData[row, CCOL_Stability] = pt.Stability;
        }
      }
      else {
        this.treeData[row, CCOL_Neighbors] = string.Empty;
        this.treeData[row, CCOL_RSSI] = string.Empty;
        this.treeData[row, CCOL_Stability] = string.Empty;
      }
    }

    /// <summary>
    /// Row 0 collapses every device row and resets the header to plus. For a device row, the state
    /// is recorded first, and work continues only if the row shows minus.
    /// </summary>
    private void CollapseNeighbors(int row) {
      if(row < 1) {
        // collapse all paths
        for(int i = 1; i < treeData.Rows.Count; i++) {
          CollapseNeighbors(i);
        }
        treeData.SetCellImage(row, _iExpandColumnId, _bmpPlus);
      }
      else {
        // update node in data structure
        UpdateExpandedDeviceItems(row, ExpandAction.Collapse);
        Device cd = this.treeData.Rows[row].UserData as Device;
        if(cd == null) {
          return;
        }
        // device clicked
        if(this.treeData.GetCellImage(row, _iExpandColumnId) != _bmpMinus) {
          return;
        }
        // With several paths, the device row's cells from EXPAND to Stability are cleared,
        // dropping the first path shown there, and the plus is restored.
        PathType[] pt = DevicePaths(cd.LongAddress);
        if(pt.Length > 1) {
          CellRange cr = treeData.GetCellRange(row, _iExpandColumnId,
            row, treeData.Cols[CCOL_Stability].Index);
          cr.Data = null;
          treeData.SetCellImage(row, _iExpandColumnId, _bmpPlus);
        }
        // Removes the inserted neighbour rows: every following row without a Device in UserData,
        // up to the next device row or the end of the grid.
        row++;
        while(row < treeData.Rows.Count && treeData.Rows[row].UserData == null) {
          treeData.Rows.Remove(row);
        }
      }
    }

    /// <summary>
    /// Looks up the Device by LongAddress in _htDevices and trims trailing NUL characters from its
    /// LongTag; unknown addresses yield an empty string.
    /// </summary>
    private string GetDeviceLongTag(string longAddress) {
      string res = string.Empty;
      if(_htDevices.Contains(longAddress)) {
        res = ((Device)_htDevices[longAddress]).LongTag;
        res = res.TrimEnd(new char[] { '\0' });
      }
      return res;
    }

    /// <summary>
    /// Returns every entry of _path with longAddress at either end, in _path order, or an empty
    /// array when none match.
    /// </summary>
    private PathType[] DevicePaths(string longAddress) {
      ArrayList paths = new ArrayList();

      foreach(PathType pt in _path) {
        if(pt.DeviceAID == longAddress || pt.DeviceBID == longAddress) {
          paths.Add(pt);
        }
      }

      return (PathType[])paths.ToArray(typeof(PathType));
    }

	}
}
