using C1.Win.C1FlexGrid;

namespace PeltaNo.SubstitutionValues
{
	/// <summary>
	/// The grid of the substitution value table. Sorting by a value column orders the devices by
	/// what the cells mean rather than by their texts: thresholds by number, substitution values
	/// by their option (in the order of the combo list), then by the user defined value.
	/// </summary>
	internal class SubstitutionValueGrid : C1FlexGrid
	{
		public SubstitutionValueGrid()
		{
			BeforeSort += OnBeforeSort;
		}

		private void OnBeforeSort(object sender, SortColEventArgs e)
		{
			if (e.Col < 0 || e.Col >= Cols.Count || (e.Order & (SortFlags.Ascending | SortFlags.Descending)) == 0)
			{
				return;
			}
			string name = Cols[e.Col].Name;
			if (!TableColumns.IsThresholdValue(name) && !TableColumns.IsSubstitutionValue(name))
			{
				return;
			}
			// The cells hold the sort keys while the rows are sorted (the user data moves with
			// them), then the texts are written back from the user data.
			for (int r = Rows.Fixed; r < Rows.Count; r++)
			{
				object userData = GetUserData(r, e.Col);
				if (userData != null)
				{
					SetData(r, e.Col, SortKey(userData));
				}
			}
			Sort(e.Order, e.Col);
			for (int r = Rows.Fixed; r < Rows.Count; r++)
			{
				object userData = GetUserData(r, e.Col);
				if (userData != null)
				{
					SetData(r, e.Col, userData is ThresholdValueContainer ? (object)((ThresholdValueContainer)userData).Value : userData.ToString());
				}
			}
			e.Handled = true;
		}

		private static double SortKey(object userData)
		{
			ThresholdValueContainer threshold = userData as ThresholdValueContainer;
			if (threshold != null)
			{
				return threshold.Value;
			}
			SubstitutionValueContainer substitution = userData as SubstitutionValueContainer;
			if (substitution != null && substitution.Value != null)
			{
				int option = (int)VisibleSubstitutionValueOptionConverter.GetFromSubstitutionValue(substitution);
				double value = substitution.IsUserDefined() ? substitution.Value.UserDefined : 0;
				// the option first, then the value (scaled into the fraction)
				return option * 1e6 + System.Math.Atan(value) / System.Math.PI;
			}
			return double.MaxValue;
		}
	}
}
