/*
 * Clears the downstream settings of one grid row: the upload period becomes zero, and the HART
 * index and number of variables take their DefaultValues. Each container is read from the cell's
 * user data by column name and marked modified. It is then changed through its Value setter, so
 * the range limits are not applied, and handed to
 * DownstreamCommunicationDataController.UpdateCellData.
 */
using System;
using C1.Win.C1FlexGrid;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication.Workflows
{
    internal abstract class DownstreamCommunicationDisableWorkflow
    {  
        public static void DisableDownstreamCommunication(C1FlexGrid table, int row, SetDatasetModifiedDelegate setDatasetModifiedState)       
        {
            ResetUploadPeriod(table, row, setDatasetModifiedState);
            ResetHARTIndex(table, row, setDatasetModifiedState);
            ResetNumberOfVariables(table, row, setDatasetModifiedState);
        }

        private static void ResetUploadPeriod(C1FlexGrid table, int row, SetDatasetModifiedDelegate setDatasetModifiedState)
        {
            // The column names used here must equal the Names given to the grid columns, and each
            // cell must already hold a container of the matching type.
            UploadPeriodContainer value = table.GetUserData(row, "Upload Period") as UploadPeriodContainer;
            value.IsModified = true;            
            // Zero is below the editable minimum of one second. It marks the row as having no
            // upload period, which then blocks edits to the other two columns.
            value.Value = TimeSpan.Zero;

            DownstreamCommunicationDataController.UpdateCellData(table, row, "Upload Period", value, setDatasetModifiedState);
        }

        private static void ResetHARTIndex(C1FlexGrid table, int row, SetDatasetModifiedDelegate setDatasetModifiedState)
        {
            HARTIndexContainer value = table.GetUserData(row, "HART Index") as HARTIndexContainer;
            value.IsModified = true;
            value.Value = DefaultValues.HARTIndex;

            DownstreamCommunicationDataController.UpdateCellData(table, row, "HART Index", value, setDatasetModifiedState);
        }

        private static void ResetNumberOfVariables(C1FlexGrid table, int row, SetDatasetModifiedDelegate setDatasetModifiedState)
        {
            NumberOfVariablesContainer value = table.GetUserData(row, "Number of variables") as NumberOfVariablesContainer;
            value.IsModified = true;
            value.Value = DefaultValues.NumberOfVariables;

            DownstreamCommunicationDataController.UpdateCellData(table, row, "Number of variables", value, setDatasetModifiedState);
        }
    }
}
