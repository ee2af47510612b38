using C1.Win.C1FlexGrid;

namespace PeltaNo.SubstitutionValues
{
	/// <summary>
	/// The grid of the substitution value table.
	/// </summary>
	internal class SubstitutionValueGrid : C1FlexGrid
	{
	}
}
