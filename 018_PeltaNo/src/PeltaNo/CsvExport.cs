/*
 * Builds semicolon-separated CSV text in memory. The constructor writes the escaped header row.
 * Each Append call adds one data row, formatted column by column according to the format codes
 * given at construction. CsvData returns all text written so far, so it can be read at any time.
 */
using System;
using System.Text;

namespace PeltaNo
{
    public class CsvExport
    {
        string[] _ColumnFormats = null;
        StringBuilder _sbExportText = null;

        #region Constructor
        public CsvExport(string[] headers, string[] formats)
        {
            this._ColumnFormats = formats;
            this._sbExportText = new StringBuilder();
            bool first = true;
            foreach (string header in headers)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    this._sbExportText.Append(CsvSupport._cCsvSeparator);
                }
                this._sbExportText.Append(CsvSupport.ConvertToCsvEntry(header));
            }
            this._sbExportText.Append(Environment.NewLine);
        }
        #endregion Constructor

        #region Methods        
        /// <summary>
        /// Supplies an data set to the export (has to match the headers)
        /// </summary>
        /// <param name="data">Object array - ColumnCount entries</param>
        public void Append(object[] data)
        {
            for (int index = 0; index < data.Length; ++index)
            {
                if (index > 0)
                {
                    this._sbExportText.Append(CsvSupport._cCsvSeparator);
                }

                // Only the first character of a column's format string picks the conversion, so
                // data must not have more entries than formats.
                switch (this._ColumnFormats[index][0])
                {
                    case CsvSupport._cColumnFormatDecimal:
                    case CsvSupport._cColumnFormatFloat:
                    case CsvSupport._cColumnFormatString:
                        // A null value in a decimal, float or string column still gets its
                        // separator but leaves the field empty.
                        if (data[index] != null)
                        {
                            this._sbExportText.Append(CsvSupport.ConvertToCsvEntry(data[index].ToString()));
                        }
                        break;
                    case CsvSupport._cColumnFormatHexadecimal:
                        // The rest of the format string is the minimum digit count. For example,
                        // format "x4" and value 255 give "00FF". The result is not passed through
                        // CSV escaping.
                        this._sbExportText.AppendFormat("{0:X" + this._ColumnFormats[index].Substring(1) + "}",
                            Convert.ToInt32(data[index]));
                        break;
                    // An unknown format code writes an empty field.
                    default:
                        break;
                }
            }
            this._sbExportText.Append(Environment.NewLine);
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Returns the exported data string
        /// </summary>
        public string CsvData
        {
            get { return this._sbExportText.ToString(); }
        }
        #endregion Properties
    }
}
