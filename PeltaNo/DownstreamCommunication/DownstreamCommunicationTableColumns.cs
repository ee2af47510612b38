/*
 * Builds the column layout of the downstream communication grid. The grid's existing columns are
 * made non-editable and filtered against three status and device names. The upload period, HART
 * index, number-of-variables and disable columns are then appended in that order, followed by a
 * right spacer. The three value columns get a hidden right-aligned text box as their editor, while
 * the disable column only shows a centered image and cannot be sorted.
 */
using C1.Win.C1FlexGrid;
using System.Windows.Forms;

using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
	/// <summary>
	/// This class describes the column orientated look for the
	/// DownstreamCommunication View.
	/// </summary>
	internal abstract class DownstreamCommunicationTableColumns
	{		
		/// <summary>
		/// All columns are represents a linear sequence
		/// </summary>
		public static readonly string[] AllColumns = new string[] {
			ColumName.UploadPeriod,
			ColumName.HARTIndex,
			ColumName.NumberOfVariables,
			ColumName.Disable
		};

		/// <summary>
		/// Overview over columns that can be edited.
		/// </summary>
		public static readonly string[] EditableColumns = new string[] {
			ColumName.UploadPeriod,
			ColumName.HARTIndex,
			ColumName.NumberOfVariables
		};

		/// <summary>
		/// Toogle visiblity of the disable column
		/// </summary>
		public static void SetDisableColumnVisibility(C1.Win.C1FlexGrid.C1FlexGrid table, bool visible)
		{
			// Looked up by the literal, which equals ColumName.Disable; the column must already
			// have been added by InitializeTableColumns.
			table.Cols["Disable"].Visible = visible;
		}
		
		/// <summary>
		/// Control specific methods to initially create the table columns.
		/// </summary>
		public static void InitializeTableColumns(C1.Win.C1FlexGrid.C1FlexGrid table)
		{
			// Runs before the custom columns are added, so it only touches the columns the grid
			// already has.
			TableColumns.DisableEditingForAllColumns(table);
			
			string[] visib_cols = 
				{			
					"DEVICESTATUS",
					"STATE",
					"DEVICE"
				};
			
			TableColumns.HideNotRequiredColumns(table, visib_cols);
			AddCustomColumns(table);
			// Added last so the spacer sits to the right of the disable column.
			TableColumns.AddTableColumn(table, "RightSpacer", "", ColumnSize.RightSpacerColumnSize, false);
		}

		private static void AddCustomColumns(C1.Win.C1FlexGrid.C1FlexGrid table)
		{
			AddTableUploadPeriodColumn(table);
			AddTableHARTIndexColumn(table);
			AddTableNumberOfVariablesColumn(table);
			AddTableDisableColumn(table);
		}

		private static void AddTableUploadPeriodColumn(C1.Win.C1FlexGrid.C1FlexGrid table)
		{
			Column column = TableColumns.AddTableColumn(
				table, ColumName.UploadPeriod, "#UploadPeriod#", ColumnSize.MinimalUploadPeriodColumnSize, true);
			column.DataType = typeof(string);
			column.AllowSorting = true;
			SetupTextEditor(column);
		}

		private static void AddTableDisableColumn(C1.Win.C1FlexGrid.C1FlexGrid table)
		{
			Column column = TableColumns.AddTableColumn(
				table, "Disable", "#Disabled#", ColumnSize.MinimalDisableColumnSize, false);
			column.ImageAlign = ImageAlignEnum.CenterCenter;	
			column.AllowSorting = false;
		}

		private static void AddTableHARTIndexColumn(C1.Win.C1FlexGrid.C1FlexGrid table)
		{
			Column column = TableColumns.AddTableColumn(
				table, ColumName.HARTIndex, "#HARTIndex#", ColumnSize.MinimalHARTIndexColumnSize, true);
			column.DataType = typeof(string);
			column.AllowSorting = true;
			SetupTextEditor(column);
		}

		private static void AddTableNumberOfVariablesColumn(C1.Win.C1FlexGrid.C1FlexGrid table)
		{
			Column column = TableColumns.AddTableColumn(
				table, ColumName.NumberOfVariables, "#NumberOfVariables#", ColumnSize.MinimalNumberOfVariablesColumnSize, true);
			column.DataType = typeof(string);
			column.AllowSorting = true;
			SetupTextEditor(column);
		}

		private static void SetupTextEditor(Column col)
		{
			// The text box starts hidden; the grid shows it over the cell while editing. Right
			// alignment matches the right-aligned cell styles.
			TextBox texteditor = new TextBox();
			texteditor.Visible = false;
			texteditor.TextAlign = HorizontalAlignment.Right;
			col.Editor = (Control)texteditor;
		}

		/// Natural numbers witch describe the column width on initially creation
		public struct ColumnSize
		{	
			public static int MinimalUploadPeriodColumnSize = 80;
			public static int MinimalHARTIndexColumnSize = 80;
			public static int MinimalNumberOfVariablesColumnSize = 120;
			public static int MinimalDisableColumnSize = 70;
			public static int RightSpacerColumnSize = 50;
		}
		/// String constants that describe the column names
		public struct ColumName
		{
			public const string UploadPeriod = "Upload Period";
			public const string HARTIndex = "HART Index";
			public const string NumberOfVariables = "Number of variables";
			public const string Disable = "Disable";
			public const string RightSpacer = "RightSpacer";
		}
	}
}
