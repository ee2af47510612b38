using System; 
using System.Text;
using System.Windows.Forms;

namespace PeltaNo 
{ 
	/// <summary>
	/// Builds CSV text from a header row and data rows.
	/// </summary> 
	public class CsvExport
	{
		#region Member

		// Export specifications 
		private string[] _ColumnFormats= null;

		private System.Text.StringBuilder _sbExportText = null; 

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public CsvExport(string[] headers, string[] formats) 
		{
			//
			// don't check nulls or count
			//

			_ColumnFormats = formats;
 
			_sbExportText = new StringBuilder();

			bool bIsFirstColumn = true; 
			// Headers are not checked; a null header array throws here.
			foreach(string sHeader in headers)
			{ 
				if(bIsFirstColumn)
				{ 
					bIsFirstColumn = false; 
				}
				else
				{ 
					_sbExportText.Append(CsvSupport._cCsvSeparator);
				} 
				_sbExportText.Append(CsvSupport.ConvertToCsvEntry(sHeader));
			} 
			_sbExportText.Append(Environment.NewLine);
		}
		#endregion
 
		public void Append(params object[] data) 
		{ 
			//
			// no error handling - just using the CSV-Format to pass to higher level components.
			// 

			for(int iColumn = 0; iColumn < data.Length; iColumn ++)
			{ 
				if(iColumn > 0) // first column doesn't need a starter 
				{ 
					_sbExportText.Append(CsvSupport._cCsvSeparator);
				} 

				// Only the first format character selects output; for hexadecimal the rest of the
				// string is the digit width, e.g. "x4" writes 255 as 00FF.
				switch(_ColumnFormats[iColumn][0])
				{

					// !!! data[iColumn] may retain object values of null!
  
					case CsvSupport._cColumnFormatHexadecimal: 

						_sbExportText.AppendFormat("{0:X" + _ColumnFormats[iColumn].Substring(1) + "}",
							System.Convert.ToInt32(data[iColumn]));

						break;
					case CsvSupport._cColumnFormatDecimal: 
					case CsvSupport._cColumnFormatLong:
					case CsvSupport._cColumnFormatFloat:
					case CsvSupport._cColumnFormatString:
						// A null value in a non-hex column leaves the field empty while keeping
						// its separator.
						if(data[iColumn] != null)
						{
							_sbExportText.Append(CsvSupport.ConvertToCsvEntry(data[iColumn]));
						}
						break; 
				} 
			} 
			_sbExportText.Append(Environment.NewLine); 
		} 
 
		/// <summary>
		/// Read accesor
		/// </summary>
		public string CsvData
		{
			get 
			{ 
				return _sbExportText.ToString();
			}
		}
	}
} 
