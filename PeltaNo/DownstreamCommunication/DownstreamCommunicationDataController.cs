/*
 * Fills and refreshes the downstream-period cells of device rows. A row is filled from its
 * instrument item's first downstream period, or from a blank period if there is none. Each value
 * is wrapped in a container and passed to the shared cell-update routine with this view's
 * appearance rules. Imported items are matched to rows by long tag and go through the same fill
 * path; those rows are then flagged modified, and the dataset's modified state is reported through
 * the supplied delegate.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using C1.Win.C1FlexGrid;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Configuration;
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
	internal abstract class DownstreamCommunicationDataController
	{
		
		public static void AddInstrumentItem(
			C1.Win.C1FlexGrid.C1FlexGrid table, 
			C1.Win.C1FlexGrid.Row row, 
			InstrumentItemType cdesc, 
			SetDatasetModifiedDelegate setDatasetModifiedState)
		{
			// Only the first period in the array is used; any further entries are ignored.
			DiscreteDeviceDownstreamPeriodType downstreamPeriod = null;
			if (cdesc.DiscreteDeviceDownstreamPeriods != null 
				&& cdesc.DiscreteDeviceDownstreamPeriods.Length > 0)
			{
				downstreamPeriod = cdesc.DiscreteDeviceDownstreamPeriods[0];
			}

			FillRowData(table, row.Index, cdesc, downstreamPeriod, setDatasetModifiedState);
			row.AllowEditing = true;
		}

		private static void FillRowData(
			C1.Win.C1FlexGrid.C1FlexGrid table, 
			int row, 
			InstrumentItemType item, 
			DiscreteDeviceDownstreamPeriodType downstreamPeriod, 
			SetDatasetModifiedDelegate setDatasetModifiedState)
		{
			// Tells the upload period container whether the device really had a downstream
			// configuration, since a blank period is substituted below.
			bool downstreanConfigExists = true;

			// Values for all columns
			if (downstreamPeriod == null)
			{
				downstreamPeriod = new DiscreteDeviceDownstreamPeriodType();
				downstreanConfigExists = false;
			}
			
			// Upload period must be stored before the other two cells, because their appearance
			// check reads the upload period container back from the row.
			UpdateCellData(table, row, DownstreamCommunicationTableColumns.ColumName.UploadPeriod, new UploadPeriodContainer(item, downstreamPeriod.DownstreamPublishingPeriod, downstreanConfigExists), setDatasetModifiedState);
			UpdateCellData(table, row, DownstreamCommunicationTableColumns.ColumName.HARTIndex, new HARTIndexContainer(item, downstreamPeriod.IndexOfFirstDiscreteVariable), setDatasetModifiedState);
			UpdateCellData(table, row, DownstreamCommunicationTableColumns.ColumName.NumberOfVariables, new NumberOfVariablesContainer(item, downstreamPeriod.NumberOfDiscreteVariables), setDatasetModifiedState);
			UpdateCellDataForDisableColumn(table, row);
		}

		public static void UpdateCellData(
			C1.Win.C1FlexGrid.C1FlexGrid table, 
			int row, 
			string columnName,
			ValueContainer value,
			SetDatasetModifiedDelegate setDatasetModifiedState)
		{
			DownstreamCommunicationCellAppearance tableCellAppearance = new DownstreamCommunicationCellAppearance();
			DataController.UpdateCellData(table, row, columnName, value, setDatasetModifiedState, tableCellAppearance);
			// The upload period decides whether the other two cells look inactive, so their styles
			// are recomputed whenever it is written.
			if (columnName == DownstreamCommunicationTableColumns.ColumName.UploadPeriod)
			{	// Upload period changes, we must update some columns the style attributes
				tableCellAppearance.Update(table, row, DownstreamCommunicationTableColumns.ColumName.NumberOfVariables);
				tableCellAppearance.Update(table, row, DownstreamCommunicationTableColumns.ColumName.HARTIndex);
			}
		}

		private static void UpdateCellDataForDisableColumn(C1.Win.C1FlexGrid.C1FlexGrid table, int row)
		{
			// The literal equals ColumName.UploadPeriod. Only devices with upload support get the
			// delete image in the Disable column; other rows get no image.
			UploadPeriodContainer uploadPeriodDeviceData = table.GetUserData(row, "Upload Period") as UploadPeriodContainer;
			if(uploadPeriodDeviceData.HasUploadSupport) 
			{
				Image cellContent = Image.FromFile(Path.Combine(CConfiguration.UIConfigurationPath, "DeletePicture.gif"));		
				table.SetCellImage(row, table.Cols["Disable"].Index, cellContent);
			}
		}

	
		public static void ApplyMatchedImportedInstrumentItems(
			C1.Win.C1FlexGrid.C1FlexGrid table,
			Hashtable importedInstrumentItems,
			SetDatasetModifiedDelegate setDatasetModifiedState)
		{
			// Rows whose user data is not an instrument item are skipped, as are table devices
			// with no imported match; imported items with no matching row are not applied.
			for (int index = 0; index < table.Rows.Count; index++)
			{
				InstrumentItemType tableDevice = table.Rows[index].UserData as InstrumentItemType;
				if (tableDevice != null)
				{
					if (importedInstrumentItems.ContainsKey(tableDevice.LongTag))
					{
						InstrumentItemType importedDevice = importedInstrumentItems[tableDevice.LongTag] as InstrumentItemType;
						UpdateDeviceInTable(table, importedDevice, index, setDatasetModifiedState);
					}
				}
			}

			// The dataset counts as modified whenever the import returned any items, even if none
			// matched a row; an empty import clears the modified state.
			setDatasetModifiedState(importedInstrumentItems.Count > 0);
		}

		private static void UpdateDeviceInTable(C1.Win.C1FlexGrid.C1FlexGrid table, InstrumentItemType importedDevice, int row, SetDatasetModifiedDelegate setDatasetModifiedState)
		{
			InstrumentItemType tableDevice = table.Rows[row].UserData as InstrumentItemType;

			DiscreteDeviceDownstreamPeriodType downstreamPeriod = null;

			if (importedDevice.DiscreteDeviceDownstreamPeriods != null 
				&& importedDevice.DiscreteDeviceDownstreamPeriods.Length > 0)
			{
				downstreamPeriod = importedDevice.DiscreteDeviceDownstreamPeriods[0];
			}
			// The row keeps the table's own instrument item and takes only the imported period
			// values; every editable column of the row is then flagged modified.
			FillRowData(table, row, tableDevice, downstreamPeriod, setDatasetModifiedState);
			DownstreamCommunicationCellAppearance tableCellAppearance = new DownstreamCommunicationCellAppearance();
			DataController.SetRowModificationStatus(table, DownstreamCommunicationTableColumns.EditableColumns, row, true, setDatasetModifiedState, tableCellAppearance);
		}
	}
}
