namespace PeltaNo
{
	/// <summary>
	/// The column format letters of CsvExport and CsvImport (see CsvSupport), for building the
	/// column format strings: a letter, followed for hexadecimal and string columns by the
	/// width, e.g. HexByte + "4" or String + "32".
	/// </summary>
	public static class CsvFormatSpecifier
	{
		/// <summary>Hexadecimal integer; the digits after the letter give the width.</summary>
		public const char HexByte = CsvSupport._cColumnFormatHexadecimal;

		/// <summary>Decimal integer (Int32).</summary>
		public const char Integer = CsvSupport._cColumnFormatDecimal;

		/// <summary>Decimal long (Int64).</summary>
		public const char Long = CsvSupport._cColumnFormatLong;

		/// <summary>Floating point value.</summary>
		public const char Float = CsvSupport._cColumnFormatFloat;

		/// <summary>Text as is; the digits after the letter give the maximum length.</summary>
		public const char String = CsvSupport._cColumnFormatString;
	}
}
