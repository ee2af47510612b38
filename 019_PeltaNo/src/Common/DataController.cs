/*
 * Static helpers that keep three things in step: a C1FlexGrid cell's displayed value, its
 * ValueContainer (kept as cell user data) and the dataset's modified flag. They also check whether
 * an offline device list holds any data. UpdateCellData is the single write path, and the
 * row-status helper reuses it for each column.
 */
using C1.Win.C1FlexGrid;
using SDKTYPELIBLib;

namespace PeltaNo.Common
{
    internal abstract class DataController
    {
        public static void UpdateCellData(C1FlexGrid table, int row, string columnName, ValueContainer value, SetDatasetModifiedDelegate setDatasetModifiedState, ITableCellAppearance cellAppearance)
        {
            // The cell shows the container's display form. The container itself is kept as user
            // data so that later edits and lookups can recover it by row and column name.
            table[row, columnName] = value.GetValueAsObject();                                              
            table.SetUserData(row, columnName, value);
            UpdateDatasetModifiedState(value, setDatasetModifiedState);
            
            cellAppearance.Update(table, row, columnName);
        }

        /// <summary>
        /// Only ever sets the dataset flag to true, so clearing a cell's modified state never
        /// clears the dataset flag.
        /// </summary>
        private static void UpdateDatasetModifiedState(ValueContainer value, SetDatasetModifiedDelegate setDatasetModifiedState)
        {
            if (value.IsModified)
            {
                setDatasetModifiedState(true);
            }
        }

        public static void SetRowModificationStatus(C1FlexGrid table, string[] tableColumns, int row, bool modified, SetDatasetModifiedDelegate setDatasetModifiedState, ITableCellAppearance cellAppearance)
        {
            for (int i = 0; i < tableColumns.Length; i++)
            {                
                SetCellModificationStatus(table, row, tableColumns[i], modified, setDatasetModifiedState, cellAppearance);                
            }
        }

        private static void SetCellModificationStatus(C1FlexGrid table, int row, string columnName, bool modified,  SetDatasetModifiedDelegate setDatasetModifiedState,
                                                      ITableCellAppearance cellAppearance)
        {
            // Cells without a ValueContainer, such as empty or header cells, are skipped.
            ValueContainer val = table.GetUserData(row, columnName) as ValueContainer;

            if (val != null)
            {
                val.IsModified = modified;

                UpdateCellData(table, row, columnName, val, setDatasetModifiedState, cellAppearance);                
            }
        }

        /// <summary>
        /// Any access type other than offline counts as complete. When offline, the result is true
        /// as soon as one row, the first row included, has user data in the column, so an empty
        /// table gives false.
        /// </summary>
        public static bool IsDeviceListComplete(C1FlexGrid table, string columnName, enumSDKAccessType sdkAccessType)
        {            
            bool result = true;
                
            if (sdkAccessType == enumSDKAccessType.ACCESS_OFFLINE)
            {
                result = false;

                for (int row = 0; row < table.Rows.Count; row++)
                {
                    if (table.GetUserData(row, columnName) != null)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
