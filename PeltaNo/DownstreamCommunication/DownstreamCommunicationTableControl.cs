/*
 * Hosts the downstream communication grid inside the explorer base control and ties its lifecycle
 * to workflows. After base initialization it sets up buttons, the apply workflow and the columns,
 * observes the instrument list and starts a read. Reconnects, auto-refresh and the refresh button
 * start that same read. Rows arrive one device at a time through AddTreeEntry, and the UI is
 * re-enabled once the device list is complete. Edits, imports, disable clicks and the apply
 * workflow report the modified state through OnSetDatasetModifiedState, which keeps the flag and
 * the buttons in step.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Configuration;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.Wgw.Pf.Serializable;
using DeviceDriver;
using PeltaNo.Common;
using PeltaNo.Common.Workflows;
using PeltaNo.DownstreamCommunication.Workflows;
using SDKTYPELIBLib;
using System.Collections;

namespace PeltaNo.DownstreamCommunication
{
	/// <summary>
	/// Class inherits from the class ctrlExplorerBase. In addition the control does the user interface for the configuration
	/// of the downstream connection.
	/// </summary>
	public class DownstreamCommunicationTableControl : ctrlExplorerBase
	{
		private LabelAccessor _labels;
		private DownstreamCommunicationButtonState _buttons;
		/// <summary>
		/// Created in PerformAdditionalInitialization, so UpdateDeviceList and the apply button
		/// depend on OnInitialized having run.
		/// </summary>
		private ApplyWorkflow _applyWorkflow;
		private ITableCellAppearance _cellAppearance;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		
		public DownstreamCommunicationTableControl()
		{
			InitializeComponent();

			_cellAppearance = new DownstreamCommunicationCellAppearance();
			_labels = new LabelAccessor(treeData, new AddObserverDelegate(AddObserver), DownstreamCommunicationLabels.TableColumnLabels);
			_buttons = new DownstreamCommunicationButtonState(this, treeData, this.RefreshButton, this.ApplyButton, this.ImportButton, this.ExportButton);
			// Registers the named styles before any row is filled, because the cell appearance
			// applies them by name.
			DownstreamCommunicationTableStyles.InitializeTableStyles(treeData);
		}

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



		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DownstreamCommunicationTableControl));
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
			this.treeData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.treeData_AfterEdit);
			this.treeData.ChangeEdit += new System.EventHandler(this.treeData_ChangeEdit);
			this.treeData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.treeData_BeforeEdit);
			// 
			// DownstreamCommunicationTableControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "DownstreamCommunicationTableControl";
			this.Size = new System.Drawing.Size(988, 400);
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void OnInitialized()
		{
			base.OnInitialized();

			PerformAdditionalInitialization();

			AddObservers();
			StartRefreshDeviceData();
		}

		protected override void OnReconnect() 
		{
			StartRefreshDeviceData();
		}

		protected override void OnUserLevelUpdate()
		{
			// The private-dialog state goes to the buttons before the base update and the write
			// permission after it; the disable column is shown only to users allowed to write.
			_buttons.SetPrivateDialogState(this.PrivateDialogEnabled());
			base.OnUserLevelUpdate();
			_buttons.SetUserLevelAllowsWriting(this.UserLevelAllowsWriting);

			DownstreamCommunicationTableColumns.SetDisableColumnVisibility(treeData, this.UserLevelAllowsWriting);
		}

		private void PerformAdditionalInitialization()
		{
			this.DisplayTableAsTree = false;
			this.panelLeftSep.Visible = true;
			_buttons.SetSdkAccessType(ViewContainer.SdkAccessType);
			// The UI stays disabled until a complete device list has been loaded.
			_buttons.EnableDisableUserInterface(false);

			_applyWorkflow = new ApplyWorkflow(
				treeData,
				_buttons,
				DownstreamCommunicationTableColumns.EditableColumns,
				ViewContainer.SdkAccessType,
				new WriteValueSyncronouslyDelegate(WriteValueSyncronously),
				new ExecuteObjectDelegate(ExecuteObject),
				new SetDatasetModifiedDelegate(this.OnSetDatasetModifiedState),
				_cellAppearance,
				new InstrumentListUpdater()
				);
			// Columns are created after the apply workflow and before the observers and first read
			// fill any rows.
			DownstreamCommunicationTableColumns.InitializeTableColumns(treeData);
		}

		private void AddObservers()
		{
			// Instrument List //
			this.AddObserver(CConsts.GetEnumDescription(enumTLO.var_instrument_item_list), ViewContainer.SdkAccessType,
				enumSDKStdAttributeObserver.enumActivObserver,
				new ObserverValueChangedEventHandler(this.UpdateDeviceList));
			
			this._labels.InitializeTableColumnLabel(this.SdkAccessType);
		}

		protected void UpdateDeviceList(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Instrument list changes that arrive while a write is active are ignored, as are
			// notifications whose old and new values are equal.
			if (!this._applyWorkflow.IsWriteActive)
			{
				if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
				{
					_buttons.EnableDisableUserInterface(false);
					this.OnInstrumentListChanged(sender, e);
				}
			}
		}

		private void StartRefreshDeviceData()
		{
			// The UI stays disabled during the read and is re-enabled by AddTreeFinished once the
			// device list is complete, or when the GUI is unlocked.
			this._buttons.EnableDisableUserInterface(false);
			RefreshWorkflow workflow = new RefreshWorkflow(
				new ExecuteObjectDelegate(this.ExecuteObject), 
				new SetDatasetModifiedDelegate(this.OnSetDatasetModifiedState), 
				enumTLO.method_read_downstream_periods);
			workflow.StartRefreshDeviceData(ViewContainer.SdkAccessType);
		}

		/// <summary>
		/// Override the AddTreeEntry method for the using of an own add interface.
		/// On this add possibility the using of new functions is possible.
		/// </summary>
		/// <param name="cdesc">the device from the right tree zone</param>
		protected override void AddTreeEntry(InstrumentItemType cdesc)
		{
			// The row is added before the base call and filled after it; the data controller
			// writes into this row's index.
			Row row = treeData.Rows.Add();
			
			base.AddTreeEntry(cdesc);

			// Devices with IOCard 251 get no downstream cells, and their row is hidden.
			if (cdesc.IOCard != 251)
			{
				DownstreamCommunicationDataController.AddInstrumentItem(treeData, row, cdesc, this.OnSetDatasetModifiedState);
			}
			else
			{
				row.Visible = false;
			}
		}

		protected override void AddTreeFinished()
		{
			// Rows.Count starts at 1, so index 1 is the first added row; it is made read-only
			// whenever it exists.
			if (treeData.Rows.Count > 1)
			{
				treeData.Rows[1].AllowEditing = false;
			}
			if (DataController.IsDeviceListComplete(this.treeData, DownstreamCommunicationTableColumns.ColumName.UploadPeriod, ViewContainer.SdkAccessType))
			{
				_buttons.EnableDisableUserInterface(true);
			}
		}

		protected override void OnLockGuiChanged(bool locked)
		{
			base.OnLockGuiChanged(locked);
			_buttons.EnableDisableUserInterface(!locked);
		}

		protected override void AutoRefreshNotification()
		{
			// Start new read workflow
			this.StartRefreshDeviceData();
		}

		private void OnSetDatasetModifiedState(bool modified)
		{
			DatasetModified = modified;
			_buttons.NotifyDatasetState(modified);
		}

		#region Implement button handler for user interface

		protected override void ExportButtonClicked(object sender, System.EventArgs e)
		{
			// Export and import run on the UI thread with the buttons disabled, and re-enable them
			// when done.
			_buttons.EnableDisableUserInterface(false);
			DownstreamCommunication.Workflows.DownstreamCommunicationExportWorkflow.ExportIntoCSVFile(this.treeData, this.ViewContainer);
			_buttons.EnableDisableUserInterface(true);
		}

		protected override void ImportButtonClicked(object sender, System.EventArgs e)
		{
			_buttons.EnableDisableUserInterface(false);
			Hashtable importedInstrumentItems = DownstreamCommunicationImportWorkflow.ImportFromCSVFile(this.ViewContainer, _labels);
			DownstreamCommunicationDataController.ApplyMatchedImportedInstrumentItems(this.treeData, importedInstrumentItems, this.OnSetDatasetModifiedState);
			_buttons.EnableDisableUserInterface(true);
		}

		protected override void RefreshButtonClicked(object sender, System.EventArgs e)
		{
			this.StartRefreshDeviceData();
		}

		protected override void ApplyButtonClicked(object sender, System.EventArgs e)
		{
			// Writing runs on its own thread so the UI stays responsive; UpdateDeviceList checks
			// IsWriteActive to avoid rebuilding the list meanwhile.
			Thread writeThread = new Thread(new ThreadStart(WriteChangedParametersThread));
			writeThread.Start();
		}

		private void WriteChangedParametersThread()
		{
			_applyWorkflow.ApplyChanges(this.InstrumentList);
		}
		#endregion

		#region Special handling for table cells in case of editing

		private void treeData_BeforeEdit(object sender, RowColEventArgs e)
		{
			DownstreamCommunicationEditWorkflow.ProcessBeforeEditEvent(treeData, UserLevelAllowsWriting, e);
		}

		private void treeData_ChangeEdit(object sender, System.EventArgs e)
		{			
			DownstreamCommunicationEditWorkflow.ProcessChangeEditEvent(this.treeData, e);
		}

		private void treeData_AfterEdit(object sender, RowColEventArgs e)
		{
			DownstreamCommunicationEditWorkflow.ProcessAfterEditEvent(this.treeData, e, this.OnSetDatasetModifiedState);
		}

		#endregion

		#region Implement handling for device list interaction

		private void treeData_MouseDown(object sender, MouseEventArgs e)
		{
			HitTestInfo hti = this.treeData.HitTest(new Point(e.X, e.Y));
			// A click counts only for a user allowed to write, with the left button, in the
			// disable column, on a data row that holds an upload period container.
			if (UserLevelAllowsWriting
				&& e.Button == MouseButtons.Left  
				&& hti.Column == this.treeData.Cols["Disable"].Index 
				&& hti.Row > 0 
				&& hti.Row < this.treeData.Rows.Count
				&& this.treeData.GetUserData(hti.Row, DownstreamCommunicationTableColumns.ColumName.UploadPeriod) != null)
			{		
				UploadPeriodContainer uploadPeriodDeviceData = this.treeData.GetUserData(hti.Row, DownstreamCommunicationTableColumns.ColumName.UploadPeriod) as UploadPeriodContainer;
				// Rows without upload support show no delete image, and clicks on them do nothing.
				if(uploadPeriodDeviceData.HasUploadSupport) 
				{
					DownstreamCommunicationDisableWorkflow.DisableDownstreamCommunication(
						this.treeData, hti.Row, this.OnSetDatasetModifiedState);
					_buttons.EnableDisableUserInterface(true);
				}
			}
		}

		#endregion
		

	}
}
