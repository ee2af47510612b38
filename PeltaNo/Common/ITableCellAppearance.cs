using C1.Win.C1FlexGrid;

namespace PeltaNo.Common
{
	/// <summary>
	/// Interface for displaying the value in a cell, e.g. format or appearance.
	/// </summary>
	internal interface ITableCellAppearance
	{
		/// <summary>
		/// Updates the cell with the given row and column.
		/// </summary>
		/// <param name="table">FlexGrid control</param>
		/// <param name="row">Row index</param>
		/// <param name="colName">Column name</param>
		void Update(C1FlexGrid table, int row, string colName);
	}
}
