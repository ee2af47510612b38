/*
 * Static handlers for the grid's edit events, acting on cells whose user data is a ValueContainer.
 * Before and during editing, the editor background is coloured by whether its current text is in
 * the container's range. After editing, the text is written into the container, which is marked
 * modified and pushed back to the cell through DataController.UpdateCellData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace PeltaNo.Common.Workflows
{
    /// <summary>
    ///   Process the Windows-Forms edit events on the C1.FlexGird ("Single Responsibility Principle")
    /// </summary>
    internal abstract class EditWorkflow
    {
        public static void ProcessBeforeEditEvent(C1FlexGrid table, RowColEventArgs e)
        {
            Column column = table.Cols[e.Col];

            if (column.Editor != null)
            {
                // Reset first so that a Tomato colour left from a previous cell does not carry
                // over. Cells without a container keep the column colour.
                column.Editor.BackColor = column.Style.BackColor;

                ValueContainer value = table.GetUserData(e.Row, column.Index) as ValueContainer;
                if (value != null)
                {
                    ChangeEditorBackground(column.Editor, column.Style.BackColor, value, column.Editor.Text);
                }
            }
        }

        /// <summary>
        /// In range keeps the column colour and out of range turns the editor Tomato. The container
        /// decides what counts as in range; for example, "300" is out of range for a HART index,
        /// whose limit is 255.
        /// </summary>
        private static void ChangeEditorBackground(Control editor, Color defaultBackground, ValueContainer val, string newValueAsString)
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

        public static void ProcessAfterEditEvent(C1FlexGrid table, RowColEventArgs e, SetDatasetModifiedDelegate setDatasetModifiedState,
                                                 ITableCellAppearance cellAppearance)
        {
            Column col = table.Cols[e.Col];

            ApplyChangedValue(table, e.Row, e.Col, setDatasetModifiedState, cellAppearance);
        }

        private static void ApplyChangedValue(C1FlexGrid table, int row, int col, SetDatasetModifiedDelegate setDatasetModifiedState,
                                              ITableCellAppearance cellAppearance)
        {
            Column column = table.Cols[col];
            // Only cells that carry a value container and a column editor are committed here.
            ValueContainer value = table.GetUserData(row, col) as ValueContainer;
            if (value == null || column.Editor == null)
            {
                return;
            }

            // The container parses and normalizes the text itself, so the stored value can differ
            // from what was typed. For example, "300" in a HART index cell becomes 255.
            value.SetValueFromString(column.Editor.Text);
            // Set before the update so that UpdateCellData also raises the dataset's modified
            // flag.
            value.IsModified = true;
            DataController.UpdateCellData(table, row, column.Name, value, setDatasetModifiedState, cellAppearance);

            // Clears any warning colour before the next edit.
            column.Editor.BackColor = column.Style.BackColor;
        }

        /// <summary>
        /// Called as the editor text changes. The cell is taken from the grid's current row and
        /// column, not from the event arguments.
        /// </summary>
        public static void ProcessChangeEditEvent(C1FlexGrid table, EventArgs e)
        {
            Column column = table.Cols[table.Col];
            ValueContainer value = table.GetUserData(table.Row, column.Index) as ValueContainer;

            if (value != null && column.Editor != null)
            {
                ChangeEditorBackground(table.Editor, column.Style.BackColor, value, column.Editor.Text);
            }
        }
    }
}
