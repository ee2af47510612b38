/*
 * Registers the three named cell styles the cell appearance assigns: right-aligned normal values,
 * bold changed values and gray inactive values. Must run before cells are styled by these names.
 */
using PeltaNo.Common;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Drawing;

namespace PeltaNo.DownstreamCommunication
{
	internal abstract class DownstreamCommunicationTableStyles
	{
		public const string ChangedValue = "ChangedValue";
		public const string NormalValue = "NormalValue";
		public const string InactiveValue = "InactiveValue";
		
		public static void InitializeTableStyles(C1FlexGrid table)
		{
			// create different cell styles
			CellStyle style1 = table.Styles.Add(NormalValue);
			style1.TextAlign = TextAlignEnum.RightCenter;

			CellStyle style2 = table.Styles.Add(ChangedValue);
			style2.Font = new Font(style2.Font, FontStyle.Bold);
			style2.TextAlign = TextAlignEnum.RightCenter;

			CellStyle style3 = table.Styles.Add(InactiveValue);
			style3.TextAlign = TextAlignEnum.RightCenter;
			style3.ForeColor = Color.Gray;
		}
	}
}
