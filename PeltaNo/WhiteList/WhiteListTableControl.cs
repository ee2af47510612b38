/*
 * Hosts the white list grid in ctrlExplorerBase. OnInitialized sets up row selection, builds the
 * columns, registers observers and starts a read through RefreshWorkflow. Rows arrive through
 * AddTreeEntry, and AddTreeFinished re-enables the buttons once DataController reports the list as
 * complete. A new read starts on reconnect, on auto-refresh, on the refresh button, when the
 * trigger variable changes and after a delete. A left click on a filled row's delete icon starts
 * WhiteListDeleteWorkflow.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DeviceDriver;

using SDKTYPELIBLib;

using C1.Win.C1FlexGrid;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.Configuration;


using ZenbeFen.Wgw.Pf.Serializable;

using PeltaNo.Common;
using PeltaNo.Common.Workflows;
using PeltaNo.WhiteList.Workflows;

namespace PeltaNo.WhiteList {
  /// <summary>
  /// White list table control
  /// </summary>
  public class WhiteListTableControl : ctrlExplorerBase {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private LabelAccessor               _labels   = null;
    private WhiteListButtonState        _buttons  = null;
    /// <summary>
    /// Assigned in the constructor but not read in this code.
    /// </summary>
    private ITableCellAppearance        _cellAppearance;

    public WhiteListTableControl() {
      InitializeComponent();
      
      _cellAppearance   = new WhiteListCellAppearance();
      // The labels register their observers through this control's AddObserver, pairing each label
      // with its column.
      _labels           = new LabelAccessor(treeData,  new AddObserverDelegate(AddObserver), WhiteListLabels.TableColumnLabels);
      _buttons          = new WhiteListButtonState(this, treeData, RefreshButton);

      // The NormalValue style has to exist before WhiteListCellAppearance assigns it to cells.
      WhiteListTableStyles.InitializeTableStyles(treeData);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if ( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
    
      base.Dispose( disposing );
    }

    #region Regions with automatically generated code. 
 
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WhiteListTableControl));
      this.panelLeft.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
      this.panelButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // treeData
      // 
      this.treeData.AllowEditing = true;
      this.treeData.AutoResize = true;
      this.treeData.Name = "treeData";
      this.treeData.Rows.Count = 1;
      this.treeData.Rows.DefaultSize = 17;
      this.treeData.Size = new System.Drawing.Size(970, 332);
      this.treeData.TabIndex = 3;
      this.treeData.Tree.Column = 1;
      this.treeData.Tree.Indent = 16;
      this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
      this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
      this.treeData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeData_MouseDown);
      // 
      // SubstitutionValueTableControl
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Name = "SubstitutionValueTableControl";
      this.Size = new System.Drawing.Size(988, 400);
      this.panelLeft.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// The base initializes first. The columns are then built before the observers are added and
    /// the first read starts, so the columns exist before any row is filled.
    /// </summary>
    protected override void OnInitialized() {
      base.OnInitialized();
      PerformAdditionalInitialization();

      AddObservers();
      StartRefreshDeviceData();
    }

    protected override void OnReconnect() {
      StartRefreshDeviceData();
    }

    protected override void AutoRefreshNotification() {
      StartRefreshDeviceData();
    }

    private void PerformAdditionalInitialization() {
      panelLeftSep.Visible          = true;

      treeData.SelectionMode        = SelectionModeEnum.Row;
      treeData.FocusRect            = FocusRectEnum.None;
      treeData.HighLight            = HighLightEnum.Always;

      _buttons.SetSdkAccessType(base.ViewContainer.SdkAccessType);
      // The user interface stays disabled until a complete list has been loaded.
      _buttons.EnableDisableUserInterface(false);

      WhiteListTableColumns.InitializeTableColumns(treeData);
    }

    private void AddObservers() {
      AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), base.ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.evOnChanged, new ObserverValueChangedEventHandler(UpdateDeviceList));
      // A change of the instrument list rebuilds the rows through UpdateDeviceList, while a change
      // of the trigger variable only starts a new read.
      AddObserver(CConsts.GetEnumDescription(enumTLO.var_trigger_whitelist_refresh), base.ViewContainer.SdkAccessType, enumSDKStdAttributeObserver.evOnChanged, new ObserverValueChangedEventHandler(RefreshDeviceList));
      _labels.InitializeTableColumnLabel(base.SdkAccessType);
    }

    /// <summary>
    /// ObserverValueChangedEventHandler to update the complete device list
    /// </summary>
    protected void UpdateDeviceList(IObserver sender, CObserverValueChangedEventArgs e) {
      // Notifications whose old and new values are equal are ignored.
      if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue)) {
        _buttons.EnableDisableUserInterface(false);
        OnInstrumentListChanged(sender, e);
      }
    }

    protected void RefreshDeviceList(IObserver sender, CObserverValueChangedEventArgs e) {
      // The first value delivered, which has no old value, does not start a read; OnInitialized
      // has already started one.
      if ( !CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.OldValue!=null) {
        StartRefreshDeviceData();
      }
    }

    private void StartRefreshDeviceData() {
      // Buttons are disabled at the start of every read. AddTreeFinished or a lock change turns
      // them back on.
      _buttons.EnableDisableUserInterface(false);

      RefreshWorkflow workflow = new RefreshWorkflow(new ExecuteObjectDelegate(ExecuteObject), 
                                                     new SetDatasetModifiedDelegate(OnSetDatasetModifiedState),
                                                     enumTLO.method_read_white_list);
      workflow.StartRefreshDeviceData(base.ViewContainer.SdkAccessType);
    }

    protected override void AddTreeEntry(InstrumentItemType cdesc) {
      // A row is added for every item, even one that is then skipped below, so skipped items leave
      // a row with no data.
      Row row = treeData.Rows.Add();
      base.AddTreeEntry(cdesc);
      
      // In editing mode, an item with no whitelist status counts as unused and is not shown with
      // data.
      bool isUnusedDevice = (base.ViewContainer.SdkAccessType == enumSDKAccessType.atEditing) && (cdesc.WhiteListStatus == null);
      
      // Items whose IOCard is 251 are also left unfilled.
      if(cdesc.IOCard != 251 && !isUnusedDevice) {
        WhiteListDataController.AddInstrumentItem(treeData, row, cdesc, new SetDatasetModifiedDelegate(OnSetDatasetModifiedState));
      }
    }

    protected override void AddTreeFinished() {
      // Row 0 is the header (Rows.Count starts at 1), so the first data row is row 1. That row is
      // made read-only when it exists.
      if (treeData.Rows.Count > 1) {
        treeData.Rows[1].AllowEditing = false;
      }

      // Buttons are only re-enabled when the Whitelisted column shows the device list as complete.
      if (DataController.IsDeviceListComplete(treeData, "Whitelisted", base.ViewContainer.SdkAccessType)) {
        _buttons.EnableDisableUserInterface(true);
      }
    }

    protected override void OnLockGuiChanged(bool locked) {
      // The private dialog state is set before the base handler runs. The buttons then follow the
      // lock state.
      _buttons.SetPrivateDialogState(PrivateDialogEnabled());
      base.OnLockGuiChanged(locked);
      _buttons.EnableDisableUserInterface(!locked);
    }

    protected override void OnUserLevelUpdate() {
      _buttons.SetPrivateDialogState(PrivateDialogEnabled());
      base.OnUserLevelUpdate(); 
      _buttons.SetUserLevelAllowsWriting(UserLevelAllowsWriting);
      // The delete column is hidden for users who cannot write, which matches the write check in
      // treeData_MouseDown.
      WhiteListTableColumns.SetDeleteColumnVisibility(treeData, UserLevelAllowsWriting);
    }

    /// <summary>
    /// Sets the dataset modified state.
    /// </summary>
    private void OnSetDatasetModifiedState(bool modified) {
      this.DatasetModified = modified;
    }
   
    protected override void RefreshButtonClicked(object sender, EventArgs e)  {
      StartRefreshDeviceData();
    }

    private void treeData_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      HitTestInfo hitTestInfo = treeData.HitTest(new Point(e.X, e.Y));
      
      // The delete workflow starts only for a left click by a user who may write, on the Delete
      // column, and on a data row (row 0 is the header). The row must also hold whitelisted user
      // data, so unfilled rows from AddTreeEntry are ignored.
      if ((UserLevelAllowsWriting) && (e.Button == System.Windows.Forms.MouseButtons.Left) && (hitTestInfo.Column == treeData.Cols["Delete"].Index) 
        && (hitTestInfo.Row > 0) && (hitTestInfo.Row < treeData.Rows.Count) && (treeData.GetUserData(hitTestInfo.Row, "Whitelisted")!=null)) {
        
        WhiteListCellAppearance cellAppearance = new WhiteListCellAppearance();  
        WhiteListDeleteWorkflow workflow   = new WhiteListDeleteWorkflow(treeData, _buttons, new WriteValueDelegate(WriteValue), 
                                                                         new ExecuteObjectDelegate(ExecuteObject), 
                                                                         new SetDatasetModifiedDelegate(OnSetDatasetModifiedState), 
                                                                         new WhiteListDeleteWorkflow.DeleteFromListCompletedDelegate(OnDeleteFinished), 
                                                                         cellAppearance);

        // When the delete completes, OnDeleteFinished is called and reloads the list.
        workflow.StartDeleteFromDeviceWhiteList(hitTestInfo.Row);
      }
    }

    /// <summary>
    /// Refresh data table after a device was deleted from the white list
    /// </summary>
    private void OnDeleteFinished() {
      StartRefreshDeviceData();
    }

  }

}
