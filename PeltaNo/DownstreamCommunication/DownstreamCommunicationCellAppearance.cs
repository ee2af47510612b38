/*
 * Picks a style for each grid cell from the value stored in it. A cell whose user data is a value
 * container gets the normal style, or the changed style once it is modified. It gets the inactive
 * style when its row's upload period is empty and unedited.
 */
using System;
using C1.Win.C1FlexGrid;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
	internal class DownstreamCommunicationCellAppearance: ITableCellAppearance
	{		
		public void Update(C1.Win.C1FlexGrid.C1FlexGrid table, int row, string colName)
		{
			Column col = table.Cols[colName];
			ValueContainer containerInfo = table.GetUserData(row, col.Index) as ValueContainer;
			// Cells whose user data is not a value container keep whatever style they already
			// have.
			if (containerInfo != null)
			{
				string cellStyle = GetStyleAccordingToCellState(table, row, containerInfo);
				table.SetCellStyle(row, col.Index, cellStyle);
			}
		}

		private static string GetStyleAccordingToCellState(C1.Win.C1FlexGrid.C1FlexGrid table, int row, ValueContainer val)
		{
			string newCellStyle = DownstreamCommunicationTableStyles.NormalValue;
			if (val.IsModified)
			{
				newCellStyle = DownstreamCommunicationTableStyles.ChangedValue;
			}
			// Checked last, so the inactive style wins even over a modified value.
			if(IsUploadPeriodDeactivated(table, row))
			{
				newCellStyle = DownstreamCommunicationTableStyles.InactiveValue;
			}
			return newCellStyle;
		}

		private static bool IsUploadPeriodDeactivated(C1.Win.C1FlexGrid.C1FlexGrid table, int row)
		{
			bool deactivated = false;
			UploadPeriodContainer uploadPeriodContainer = table.GetUserData(row, DownstreamCommunicationTableColumns.ColumName.UploadPeriod) as UploadPeriodContainer;
			if(uploadPeriodContainer.IsEmpty() && !uploadPeriodContainer.IsModified)
			{
				deactivated = true;
			}
			return deactivated;
		}
	}
}
