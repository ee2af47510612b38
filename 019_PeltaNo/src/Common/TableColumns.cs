/*
 * Static helpers for C1FlexGrid columns. They make every column read-only with the fixed-column
 * look, hide columns by name, and append or insert a column while setting its caption, name, width
 * and editability.
 */
using C1.Win.C1FlexGrid;

namespace PeltaNo.Common
{
    internal abstract class TableColumns
    {
        public static void DisableEditingForAllColumns(C1FlexGrid table)
        {
            for (int i = 0; i < table.Cols.Count; i++)
            {
                table.Cols[i].AllowEditing = false;
                // Reusing each column's fixed style makes the read-only columns look like the
                // header columns.
                table.Cols[i].Style = table.Cols[i].StyleFixed;
            }
        }

        public static void HideNotRequiredColumns(C1FlexGrid table, string[] columnsToHide)
        {
            for (int i = 0; i < columnsToHide.Length; i++)
            {
                // Columns are looked up by Name, as set by ConfigureTableColumn.
                table.Cols[columnsToHide[i]].Visible = false;
            }
        }

        public static Column AddTableColumn(C1FlexGrid table, string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            Column col = table.Cols.Add();

            ConfigureTableColumn(col, columnName, defaultColumnCaption, defaultColumnWidth, allowEditing);

            return col;
        }

        public static Column InsertTableColumn(C1FlexGrid table, int insertAfterIndex, string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            Column col = table.Cols.Insert(insertAfterIndex);

            ConfigureTableColumn(col, columnName, defaultColumnCaption, defaultColumnWidth, allowEditing);

            return col;
        }

        public static void ConfigureTableColumn(Column col, string columnName, string defaultColumnCaption, int defaultColumnWidth, bool allowEditing)
        {
            col.Caption = defaultColumnCaption;
            // The Name is the key other code uses to read and write cells by column name. The
            // caption is only a default that label observers may later replace in row 0.
            col.Name = columnName;
            col.Width = defaultColumnWidth;
            col.AllowEditing = allowEditing;
        }
    }
}
