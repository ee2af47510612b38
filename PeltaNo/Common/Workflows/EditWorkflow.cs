/*
 * Handlers for a C1FlexGrid's edit events that act on cells whose user data is a ValueContainer.
 * Before and during editing, the editor background turns tomato when the typed text is outside the
 * container's ranges and goes back to the column colour otherwise. After editing, the text is
 * parsed into the container and the container is marked modified. DataController.UpdateCellData
 * then rewrites the cell and raises the dataset flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace PeltaNo.Common.Workflows
{
    internal abstract class EditWorkflow
    {
        public static void ProcessBeforeEditEvent(C1.Win.C1FlexGrid.C1FlexGrid table, RowColEventArgs e)
        {
            var col = table.Cols[e.Col];
            if(col.Editor != null)
            {
                // Reset first so the editor shows the column colour even when the cell has no
                // ValueContainer.
                col.Editor.BackColor = col.Style.BackColor;

                var valueContainer = table.GetUserData(e.Row, col.Index) as ValueContainer;
                if(valueContainer != null)
                {
                    ChangeEditorBackground(col.Editor, col.Style.BackColor, valueContainer, col.Editor.Text);
                }
            }
        }

        private static void ChangeEditorBackground(Control editor, Color defaultBackground, ValueContainer val,
                                                   string newValueAsString)
        {
            if (val.IsValueInRanges(newValueAsString))
            {
                editor.BackColor = defaultBackground;
            }
            else
            {
                editor.BackColor = Color.Tomato;
            }
        }

        public static void ProcessAfterEditEvent(C1.Win.C1FlexGrid.C1FlexGrid table, RowColEventArgs e, SetDatasetModifiedDelegate setDatasetModifiedState,
                                                 ITableCellAppearance cellAppearance)
        {
            var col = table.Cols[e.Col];

            // Cells without a ValueContainer keep whatever the grid itself stored.
            if (col.Editor != null && table.GetUserData(e.Row, col.Index) is ValueContainer)
            {
                ApplyChangedValue(table, e.Row, e.Col, setDatasetModifiedState, cellAppearance);
            }
        }

        private static void ApplyChangedValue(C1.Win.C1FlexGrid.C1FlexGrid table, int row, int col, SetDatasetModifiedDelegate setDatasetModifiedState,
                                              ITableCellAppearance cellAppearance)
        {
            var column = table.Cols[col];
            var val = table.GetUserData(row, col) as ValueContainer;

            // The container is marked modified even when the text equals the old value, so every
            // committed edit raises the dataset flag.
            val.SetValueFromString(column.Editor.Text);
            val.IsModified = true;
            DataController.UpdateCellData(table, row, column.Name, val, setDatasetModifiedState, cellAppearance);
            column.Editor.BackColor = column.Style.BackColor;
        }

        /// <summary>
        /// Uses the grid's current Row and Col because the change event carries no cell position.
        /// </summary>
        public static void ProcessChangeEditEvent(C1.Win.C1FlexGrid.C1FlexGrid table, EventArgs e)
        {
            var col = table.Cols[table.Col];

            var userData = table.GetUserData(table.Row, col.Index) as ValueContainer;
            if (col.Editor != null && userData != null)
            {
                ChangeEditorBackground(table.Editor, col.Style.BackColor, userData, col.Editor.Text);
            }
        }
    }
}
