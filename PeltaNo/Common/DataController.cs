/*
 * Static helpers that keep a C1FlexGrid cell and its ValueContainer in step. The shown value goes
 * into the cell and the container into the cell's user data. A modified container raises the
 * dataset-modified flag through a caller delegate, and then the cell appearance is refreshed. The
 * row-status and device-list helpers read containers back from user data, so they depend on cells
 * that were filled through UpdateCellData.
 */
using SDKTYPELIBLib;

namespace PeltaNo.Common
{
    internal abstract class DataController
    {
        public static void UpdateCellData(C1.Win.C1FlexGrid.C1FlexGrid table, int row,
                                          string columnName, ValueContainer value,
                                          SetDatasetModifiedDelegate setDatasetModifiedState,
                                          ITableCellAppearance cellAppearance)
        {
            // Both writes address the column by name, so columnName must match a Column.Name in
            // the grid.
            table[row, columnName] = value.GetValueAsObject();
            table.SetUserData(row, columnName, value);

            UpdateDatasetModifiedState(value, setDatasetModifiedState);
            cellAppearance.Update(table, row, columnName);
        }

        /// <summary>
        /// Only ever reports true. Calling SetRowModificationStatus with modified false clears the
        /// cells' flags but leaves the dataset flag as it was.
        /// </summary>
        private static void UpdateDatasetModifiedState(ValueContainer value,
                                                       SetDatasetModifiedDelegate setDatasetModifiedState)
        {
            if(value.IsModified)
            {
                setDatasetModifiedState.Invoke(true);
            }
        }

        public static void SetRowModificationStatus(C1.Win.C1FlexGrid.C1FlexGrid table, string[] tableColumns,
                                                    int row,
                                                    bool modified, SetDatasetModifiedDelegate setDatasetModifiedState,
                                                    ITableCellAppearance cellAppearance)
        {
            for(var col = 0; col < tableColumns.Length; col++)
            {
                SetCellModificationStatus(table, row, tableColumns[col], modified, setDatasetModifiedState, 
                                          cellAppearance);
            }
        }

        /// <summary>
        /// Cells whose user data is not a ValueContainer are skipped.
        /// </summary>
        private static void SetCellModificationStatus(C1.Win.C1FlexGrid.C1FlexGrid table, int row, string columnName,
                                                      bool modified, SetDatasetModifiedDelegate setDatasetModifiedState,
                                                      ITableCellAppearance cellAppearance)
        {
            var val = table.GetUserData(row, columnName) as ValueContainer;

            if(val != null)
            {
                val.IsModified = modified;
                UpdateCellData(table, row, columnName, val, setDatasetModifiedState, cellAppearance);
            }
        }

        /// <summary>
        /// Any access type other than Unspecified counts as complete at once. For Unspecified, the
        /// list is complete when any row, row 0 included, has user data in the column. A grid of
        /// three rows with no user data there gives false.
        /// </summary>
        public static bool IsDeviceListComplete(C1.Win.C1FlexGrid.C1FlexGrid table, string columnName,
                                                enumSDKAccessType sdkAccessType)
        {
            var deviceListComplete = true;

            if(sdkAccessType == enumSDKAccessType.enumSDKAccessType_Unspecified)
            {
                deviceListComplete = false;

                for(var i = 0; i < table.Rows.Count; i++)
                {
                    if(table.GetUserData(i, columnName) != null)
                    {
                        deviceListComplete = true;
                        break;
                    }
                }
            }

            return deviceListComplete;
        }
    }
}
