namespace PeltaNo.SubstitutionValues
{
	/// <summary>
	/// Names and sizes of the substitution value table's columns. Each substitution value column
	/// ("LoopCurrent", "PV", "SV", "TV", "QV") has a companion column with the user defined value,
	/// named after it with the suffix "UserDefined"; the threshold columns are
	/// "AgeThresholdWarning" and "AgeThresholdError".
	/// </summary>
	internal abstract class TableColumns
	{
		private const string _UserDefinedSuffix = "UserDefined";

		private static readonly string[] _SubstitutionValueColumns = { "LoopCurrent", "PV", "SV", "TV", "QV" };

		private static readonly string[] _ThresholdValueColumns = { "AgeThresholdWarning", "AgeThresholdError" };

		/// <summary>Narrowest width of a substitution value column (it shows the option texts).</summary>
		public const int MinimalSubstitutionValueColumnSize = 90;

		/// <summary>Narrowest width of a threshold column.</summary>
		public const int MinimalThresholdValueColumnSize = 70;

		/// <summary>The name of the user defined value column of a substitution value column.</summary>
		public static string GetColumnNameForUserDefinedValue(string columnName)
		{
			return columnName + _UserDefinedSuffix;
		}

		/// <summary>The substitution value column of a user defined value column.</summary>
		public static string GetColumnNameFromUserDefined(string userDefinedColumnName)
		{
			if (IsUserDefinedValue(userDefinedColumnName))
			{
				return userDefinedColumnName.Substring(0, userDefinedColumnName.Length - _UserDefinedSuffix.Length);
			}
			return userDefinedColumnName;
		}

		public static bool IsSubstitutionValue(string columnName)
		{
			return System.Array.IndexOf(_SubstitutionValueColumns, columnName) >= 0;
		}

		public static bool IsUserDefinedValue(string columnName)
		{
			return columnName != null && columnName.EndsWith(_UserDefinedSuffix)
				&& IsSubstitutionValue(columnName.Substring(0, columnName.Length - _UserDefinedSuffix.Length));
		}

		public static bool IsThresholdValue(string columnName)
		{
			return System.Array.IndexOf(_ThresholdValueColumns, columnName) >= 0;
		}
	}
}
