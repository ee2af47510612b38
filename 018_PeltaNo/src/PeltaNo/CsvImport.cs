/*
 * Reads a semicolon-separated CSV stream into typed rows for a fixed set of expected columns. The
 * constructor checks the column definitions and builds a case-insensitive map from header name to
 * defined column index. Start reads the stream's header line and maps each stream position to a
 * defined column, failing if a mandatory column is absent. Next then reads one line per call and
 * overwrites a copy of the default values with the converted mapped fields. The state field
 * enforces the order of calls: constructor, then Start once, then Next until Finished is true.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace PeltaNo
{
    public class CsvImport
    {
        /// <summary>
        /// Initialized is reached only through a valid constructor, and Read only after a
        /// successful Start with rows left. Fin marks a rejected setup, a failed start or an
        /// exhausted stream. No code leaves Fin.
        /// </summary>
        private enum State
        {
            Initialized = 0,
            Read,
            Fin,
        }

        string[] _ColumnHeaderIds = null;
        string[] _ColumnFormats = null;
        object[] _ColumnDefaultValues = null;
        bool[] _ColumnMandatoryFlags = null;

        /// <summary>
        /// Keys are trimmed upper-case header names; values are indexes into the four constructor
        /// arrays.
        /// </summary>
        Hashtable _htIdToColumn = new Hashtable();
        /// <summary>
        /// Maps a column position in the stream's header line to a defined column index. Positions
        /// whose header is not defined have no entry, and their fields are ignored in data rows.
        /// </summary>
        Hashtable _htStreamToDefinedColumn = new Hashtable();

        /// <summary>
        /// Starts as Fin, so a constructor that rejects its arguments leaves the importer finished
        /// and unusable.
        /// </summary>
        State _state = State.Fin;

        StreamReader _importStream = null;

        #region Constructor
        /// <summary>
        /// Constructor, to specify the values to be imported - Stream comes along with Open
        /// </summary>
        /// <param name="headers">The headers used in the file for specific columns to import</param>
        /// <param name="formats">The formats used for the internally used values/objects</param>
        /// <param name="defaultValues">Default values for the objects to be supplied, if none given</param>
        /// <param name="mandatory">Defines, if the columns/values are mandatory to be supplied for successfull import</param>
        public CsvImport(string[] headers, string[] formats, object[] defaultValues, bool[] mandatory)
        {
            bool ok = false;
            // All four arrays must be non-null and non-empty, and they must have equal lengths.
            if (headers != null && formats != null && defaultValues != null && mandatory != null &&
                headers.Length > 0 && headers.Length == formats.Length &&
                headers.Length == defaultValues.Length && headers.Length == mandatory.Length)
            {
                ok = true;
                int index = 0;
                string upperHeader;
                foreach (string header in headers)
                {
                    if (header == null)
                    {
                        ok = false;
                        break;
                    }
                    upperHeader = header.Trim().ToUpper();
                    // Headers that collide after trimming and case folding are rejected. For
                    // example, "Channel" and " CHANNEL " count as the same header.
                    if (this._htIdToColumn.Contains(upperHeader))
                    {
                        ok = false;
                        break;
                    }
                    this._htIdToColumn.Add(upperHeader, index++);
                }
            }
            if (ok)
            {
                this._ColumnHeaderIds = headers;
                this._ColumnFormats = formats;
                this._ColumnDefaultValues = defaultValues;
                this._ColumnMandatoryFlags = mandatory;
                this._state = State.Initialized;
            }
            else
            {
                this._state = State.Fin;
            }
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Starts the import (Read header line and parse for to import columns)
        /// </summary>
        /// <param name="sr">Stream to read the csv content from</param>
        /// <returns>True, if start could be done successfully</returns>
        public bool Start(StreamReader sr)
        {
            // Succeeds only from Initialized, so a second Start call returns false and leaves the
            // state as it is.
            bool success = this._state == State.Initialized && sr != null;

            // read header line
            if (success)
            {
                string line = null;
                try
                {
                    line = sr.ReadLine();
                }
                catch
                {
                    success = false;
                }
                // parse idcolumns, create column map
                if (success)
                {
                    string[] columnNames = CsvSupport.ParseCsvRow(line);
                    // A null line at end of stream or a malformed header makes ParseCsvRow return
                    // null, and the start fails.
                    if (columnNames == null || columnNames.Length < 1)
                    {
                        success = false;
                    }
                    else
                    {
                        bool[] resolved = new bool[this._ColumnHeaderIds.Length];
                        int rIndex;
                        for (rIndex = 0; rIndex < resolved.Length; ++rIndex)
                        {
                            resolved[rIndex] = false;
                        }
                        int lIndex;
                        string columnName;
                        // Compare given column names and create map
                        for (lIndex = 0; lIndex < columnNames.Length; ++lIndex)
                        {
                            columnName = columnNames[lIndex].Trim().ToUpper();
                            if (this._htIdToColumn.Contains(columnName))
                            {
                                if (this._htStreamToDefinedColumn.Contains(lIndex))
                                {
                                    success = false;
                                    break;
                                }
                                // If the stream header repeats a defined name, both positions map
                                // to the same defined column. In Next the later position is
                                // converted last and overwrites the earlier value.
                                this._htStreamToDefinedColumn.Add(lIndex, this._htIdToColumn[columnName]);
                                resolved[(int)this._htIdToColumn[columnName]] = true;
                            }
                        }
                        // Check for mandatory columns left open
                        for (rIndex = 0; success && rIndex < resolved.Length; ++rIndex)
                        {
                            // A missing optional column only means its default value appears in
                            // every row.
                            if (this._ColumnMandatoryFlags[rIndex] && !resolved[rIndex])
                            {
                                success = false;
                            }
                        }
                    }
                }
            }

            // Create state
            if (this._state == State.Initialized)
            {
                bool endReached = true;
                if (success)
                {
                    try
                    {
                        // A file holding only a header moves to Fin, yet Start still returns true;
                        // the first Next call then returns false.
                        endReached = sr.Peek() < 0;
                    }
                    catch
                    {
                        success = false;
                    }
                }
                if (endReached || !success)
                {
                    this._state = State.Fin;
                }
                else
                {
                    // The reader is kept and read further by each Next call.
                    this._importStream = sr;
                    this._state = State.Read;
                }
            }

            return success;
        }

        /// <summary>
        /// Reads and converts the next data row
        /// </summary>
        /// <param name="data">The converted column values</param>
        /// <returns>True, if the row could be read and converted</returns>
        public bool Next(out object[] data)
        {
            data = null;
            bool success = this._state == State.Read;
            string[] parsed = null;
            // Parse next line from stream
            if(success)
            {
                string line = null;
                try
                {
                    line = this._importStream.ReadLine();
                    // Peeking after the read marks the last line. Finished therefore turns true in
                    // the same call that returns the final row, so the caller must handle that row
                    // before testing Finished.
                    if (this._importStream.Peek() < 0)
                    {
                        this._state = State.Fin;
                        this._importStream = null;
                    }
                }
                catch
                {
                    success = false;
                }
                // ReadLine yields null at end of stream, which makes the call fail.
                success = success && line != null;
                // Parse line
                if (success)
                {
                    // A blank line parses to one empty field. It keeps the defaults unless the
                    // first mapped column is mandatory and its conversion of "" fails.
                    parsed = CsvSupport.ParseCsvRow(line);
                    success = parsed != null;
                }
                // Convert columns into data-format
                if (success)
                {
                    data = new object[this._ColumnDefaultValues.Length];
                    // Unmapped columns, fields beyond the end of a short row, and failed optional
                    // conversions all keep the default values copied here.
                    this._ColumnDefaultValues.CopyTo(data, 0);
                    for (int rIndex = 0; rIndex < parsed.Length; ++rIndex)
                    {
                        if (this._htStreamToDefinedColumn.Contains(rIndex))
                        {
                            int definedIndex = (int)this._htStreamToDefinedColumn[rIndex];
                            try
                            {
                                switch (this._ColumnFormats[definedIndex][0])
                                {
                                    case CsvSupport._cColumnFormatDecimal:
                                        data[definedIndex] = Convert.ToInt32(parsed[rIndex]);
                                        break;
                                    case CsvSupport._cColumnFormatHexadecimal:
                                        // Hexadecimal fields are read in base 16, so "FF" becomes
                                        // 255.
                                        data[definedIndex] = Convert.ToInt32(parsed[rIndex], 16);
                                        break;
                                    case CsvSupport._cColumnFormatFloat:
                                        data[definedIndex] = ParseFloat(parsed[rIndex]);
                                        break;
                                    case CsvSupport._cColumnFormatString:
                                        data[definedIndex] = Convert.ToString(parsed[rIndex]);
                                        break;
                                }
                            }
                            catch
                            {
                                // A failed mandatory conversion returns false, but the partly
                                // filled array still comes back through data. The state stays Read
                                // unless this was the last line, so the next Next call moves on to
                                // the following row.
                                if (this._ColumnMandatoryFlags[definedIndex])
                                {
                                    success = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Hex and decimal conversions that throw, and a ParseFloat call that fails, all arrive
            // here through the catch and are judged only by the mandatory flag.
            return success;
        }

        /// <summary>
        /// Parses a float value, accepting ',' or '.' as separators
        /// </summary>
        /// <param name="number">The text to parse</param>
        /// <returns>The parsed value</returns>
        private float ParseFloat(string number)
        {
            float data = 0.0f;
            // Case folding lets "nan" and "NaN" both map to NaN, the same as "#NUM!".
            number = number.Trim().ToUpper();
            if (number == "NAN" || number == "#NUM!")
            {
                data = float.NaN;
            }
            else
            {
                // Spaces are dropped and commas are treated like dots, so the last separator
                // becomes the decimal point and the ones before it are dropped. For example,
                // "1.234,5" becomes "1234.5", "1 234,5" becomes 1234.5, and "1,234" becomes 1.234.
                number = number.Replace(" ", "").Replace(",", ".");
                string[] parts = number.Split('.');
                if (parts.Length > 1)
                {
                    number = string.Join("", parts, 0, parts.Length - 1);
                    number = string.Format("{0}.{1}", number, parts[parts.Length - 1]);
                }
                // Invariant culture fixes the dot as the decimal point whatever the machine's
                // locale. Text that still cannot be parsed throws to the caller.
                data = float.Parse(number, NumberFormatInfo.InvariantInfo);
            }
            return data;
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Delivers the information, if the import is finished
        /// </summary>
        public bool Finished
        {
            // Also true after a rejected constructor or a failed Start, not only when the data
            // rows are used up.
            get { return this._state == State.Fin; }
        }
        #endregion Properties
    }
}
