/*
 * Pushes edited parameter values from a grid to the dataset and then, when device access allows
 * it, to the device. ApplyChanges marks a write as active, disables the user interface and hands
 * each modified ValueContainer in the known columns to the list updater. It then serializes the
 * resulting InstrumentItemList to XML and writes it synchronously. If device access is pending, it
 * starts an asynchronous write method whose status callback finishes the work; otherwise it
 * finishes at once as a success. Finishing clears row modification marks on success, reports the
 * outcome to the dataset, clears the active flag and re-enables the interface.
 */
using System.IO; 
using System.Xml; 
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;
using ZenbeFen.Wgw.Pf.Serializable;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using SDKTYPELIBLib;

namespace PeltaNo.Common.Workflows
{
	internal class ApplyWorkflow
	{
        /// <summary>
        /// True from the start of ApplyChanges until FinalizeWriteOfChangedParameters runs; for an
        /// asynchronous device write, that is when the callback reports a terminal status.
        /// </summary>
        private bool _writeActive;		
		private C1FlexGrid _table;
		private WriteValueSyncronouslyDelegate _writeValueSynchronouslyFunction;
		private SetDatasetModifiedDelegate _setDatasetModifiedStateFunction;
		private ExecuteObjectDelegate _executeObjectFunction; 
		private IButtonState _buttons;
		private enumSDKAccessType _sdkAccessType;
		private string[] _knownColumns; 
		private ITableCellAppearance _cellAppearance; 
		private IInstrumentListUpdater _instrumentListUpdater;

		public bool IsWriteActive 
		{ 
			get { return _writeActive; } 
		}

		public ApplyWorkflow( 
			C1FlexGrid table, 
			IButtonState buttons, 
			string[] knownColumns,
			enumSDKAccessType sdkAccessType, 
			WriteValueSyncronouslyDelegate writeValueSynchronouslyFunction,
			ExecuteObjectDelegate executeObjectFunction,
			SetDatasetModifiedDelegate setDatasetModifiedStateFunction,
			ITableCellAppearance cellAppearance,
			IInstrumentListUpdater instrumentListUpdater)
		{ 
			_table = table; 
			_buttons = buttons; 
			_sdkAccessType = sdkAccessType; 
			_writeValueSynchronouslyFunction = writeValueSynchronouslyFunction; 
			_setDatasetModifiedStateFunction = setDatasetModifiedStateFunction; 
			_executeObjectFunction = executeObjectFunction; 
			_knownColumns = knownColumns; 
			_cellAppearance = cellAppearance; 
			_instrumentListUpdater = instrumentListUpdater; 
		} 

		public void ApplyChanges( 
			InstrumentItemList instrumentItemList) 
		{
			_writeActive = true;
			_buttons.EnableDisableUserInterface(false);
			WriteAllChangedCells(instrumentItemList);
			WriteChangesIntoDataset(instrumentItemList);
			// When no device write starts, only the dataset was updated, and the run is finalized
			// at once as successful.
			if(!TryStartWriteToDevice())
			{
				FinalizeWriteOfChangedParameters(true);
			} 
		} 

		private void WriteAllChangedCells(InstrumentItemList instrumentItemList)
		{
			for(int rowIdx = 0; rowIdx < _table.Rows.Count; rowIdx++)
            {
                // Only columns named in _knownColumns are visited, so a modified cell in any other
                // column is never written.
                for(int colIdx = 0; colIdx < _knownColumns.Length; colIdx++)
                {
					WriteChangedCellIfRequired(rowIdx, _knownColumns[colIdx], instrumentItemList); 
				}
			}
		}

		private void WriteChangedCellIfRequired(int row, string columnName, InstrumentItemList instrumentItemList)
		{ 
			ValueContainer valueContainer = _table.GetUserData(row, columnName) as ValueContainer; 

			// Only writes if the table-cell was both been assigned a ValueContainer
			// and signals change modification 
			if((valueContainer != null) && (valueContainer.IsModified))
			{
				_instrumentListUpdater.UpdateInstrumentItemListWithNewValue(valueContainer, instrumentItemList);
			} 
		}

		private void WriteChangesIntoDataset(InstrumentItemList instrumentItemList)
		{ 
			// The list is serialized to a string because the synchronous write takes the value as
			// text under the instrument item list name.
			XmlSerializer serializer = new XmlSerializer(typeof (InstrumentItemList));
			StringWriter outputString = new StringWriter();
			XmlWriter xmlTextWriter = new XmlTextWriter(outputString);
			serializer.Serialize(xmlTextWriter, instrumentItemList);
			string instrumentItemListAsString = outputString.ToString();
			xmlTextWriter.Close();
			outputString.Close();

            // Writes the changed parameters synchronously ( =! write to device)
			// into the GUI. Device write happens asynchronously
			_writeValueSynchronouslyFunction.Invoke(
				DeviceDriver.enumTLO.var_instrument_item_list.ToString(),
				instrumentItemListAsString);
		}

		private bool TryStartWriteToDevice()
		{ 
			bool started = false;
			// Only the pending access type starts a device write; any other value returns false.
			if(_sdkAccessType == enumSDKAccessType.enumSDKAccessPending)
			{
				this.RequestWriteChangesIntoDevice();
				started = true;
			}
			return started;
        }

        private void RequestWriteChangesIntoDevice()
		{
			_executeObjectFunction(
				DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_write_downstream_periods),
				null, 
				this.OnWriteChangesStatusChanged); 
		} 

		private void OnWriteChangesStatusChanged(object sender, System.EventArgs e)
		{
			bool writeSuccessful = false; 
		
			CSdkAsyncStatus sdkAccess = sender as CSdkAsyncStatus;
			if(sdkAccess != null)
			{
				// The callback can fire while the method is still requested or executing; those
				// states are ignored, and only a later status finalizes.
				if((sdkAccess.Status != enumSDKAsyncStatus.enumSDKAsyncExecuting)
					&& (sdkAccess.Status != enumSDKAsyncStatus.enumSDKAsyncExecutionRequested))
				{
					// Success and success with warnings count as success; every other terminal
					// status finalizes as failed.
					if((sdkAccess.Status == enumSDKAsyncStatus.enumSDKAsyncExecutedWithSuccess)
						|| (sdkAccess.Status == enumSDKAsyncStatus.enumSDKAsyncExecutedWithSuccessWithWarnings))
					{
						writeSuccessful = true;
					}
					this.FinalizeWriteOfChangedParameters(writeSuccessful);
				}
			}
		}

		private void FinalizeWriteOfChangedParameters(bool succeeded)
		{
			// On failure the rows keep their modification marks, so the edits stay marked as
			// modified.
			if(succeeded)
			{
				for(int rowIdx = 0; rowIdx < _table.Rows.Count; rowIdx++)
				{
					DataController.SetRowModificationStatus(
						_table, 
						_knownColumns, 
						rowIdx, 
						false, 
						_setDatasetModifiedStateFunction, 
						_cellAppearance); 
				}
			}

			bool workWasNotFinishedAsExpected = !succeeded;
			// Passes true on failure and false on success, so the dataset stays flagged as
			// modified only when the write did not succeed.
			_setDatasetModifiedStateFunction(workWasNotFinishedAsExpected); 

			_writeActive = false;
			_buttons.EnableDisableUserInterface(true); 
		}
	} 
} 
