/*
 * Static helpers that add, insert, configure, hide and lock C1FlexGrid columns. The column Name
 * set here is what the grid's name-based lookups in the other helpers rely on.
 */
using C1.Win.C1FlexGrid;

namespace PeltaNo.Common
{
    internal abstract class TableColumns
    {
        public static void DisableEditingForAllColumns(C1.Win.C1FlexGrid.C1FlexGrid table)
        {
            // Walks every column, fixed ones included, and gives each the fixed-cell style so that
            // locked cells take the fixed look.
            for(var row = 0; row < table.Cols.Count; row++)
            {
                table.Cols[row].AllowEditing = false;
                table.Cols[row].Style = table.Cols[row].StyleFixed;
            }
        }

        public static void HideNotRequiredColumns(C1.Win.C1FlexGrid.C1FlexGrid table, string[] columnsToHide)
        {
            for(var i = 0; i < columnsToHide.Length; i++)
            {
                // Columns are found by Name, so each entry must match a name set through
                // ConfigureTableColumn.
                table.Cols[columnsToHide[i]].Visible = false;
            }
        }

        public static Column AddTableColumn(C1.Win.C1FlexGrid.C1FlexGrid table, string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            var col = table.Cols.Add();

            ConfigureTableColumn(col, columnName, defaultColumnCaption, defaultColumnWidth, allowEditing);
            return col;
        }

        /// <summary>
        /// Configures the column in the same way as AddTableColumn but places it at the given index
        /// instead of at the end.
        /// </summary>
        public static Column InsertTableColumn(C1.Win.C1FlexGrid.C1FlexGrid table, int insertAfterIndex, string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            var col = table.Cols.Insert(insertAfterIndex);

            ConfigureTableColumn(col, columnName, defaultColumnCaption, defaultColumnWidth, allowEditing);
            return col;
        }

        public static void ConfigureTableColumn(Column col, string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            col.Caption = defaultColumnCaption;
            col.Name = columnName;
            col.Width = defaultColumnWidth;
            col.AllowEditing = allowEditing;
        }
    }
}
