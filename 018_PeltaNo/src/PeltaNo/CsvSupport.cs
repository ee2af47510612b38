/*
 * Shared CSV rules for import and export: single-character column format codes, a semicolon
 * separator, double-quote escaping, a row parser and an entry converter that quotes a value only
 * when needed. A value written by ConvertToCsvEntry that holds no line break is read back by
 * ParseCsvRow unchanged, apart from any leading or trailing NUL characters that were stripped.
 */
using System;
using System.Text;
using System.Collections;

namespace PeltaNo
{
    /// <summary>
    /// Encapsules the support for CSV handling which is performed for topology export
    /// </summary>
    public class CsvSupport
    {
        #region Constants
        /// <summary>
        /// Each format code is matched against the first character of a column's format string. For
        /// hexadecimal export, the characters after it give the minimum digit count.
        /// </summary>
        public const char _cColumnFormatDecimal = 'i';
        public const char _cColumnFormatHexadecimal = 'x';
        public const char _cColumnFormatFloat = 'f';
        public const char _cColumnFormatString = 's';

        public const char _cCsvSeparator = ';';
        public const char _cCsvEscape = '\"';

        public const string _csCVSExportDateFormat = "yyyy:MM:dd";
        #endregion Constants

        #region Enums
        /// <summary>
        /// unescape means outside quotes, escape means inside a quoted section, and postEscape
        /// means right after a quote that closes or doubles.
        /// </summary>
        public enum enCsvParserState
        {
            unescape,
            escape,
            postEscape,
        }
        #endregion Enums

        #region Static methods
        /// <summary>
        /// Returns a row array of column strings (use to parse a csv-row)
        /// </summary>
        /// <param name="sRow">the whole csv-row</param>
        /// <returns>array of strings split at ';'</returns>
        public static string[] ParseCsvRow(string sRow)
        {
            bool parseError = false;
            ArrayList colValues = new ArrayList();
            // A null row gives a null result, in the same way as a malformed row.
            if (sRow == null)
            {
                parseError = true;
            }
            else
            {
                // Tracking/Parsing states
                StringBuilder currentString = new StringBuilder();                
                enCsvParserState state = enCsvParserState.unescape;

                foreach (char c in sRow.ToCharArray())
                {
                    if (parseError)
                    {
                        break;
                    }
                    switch (state)
                    {
                        #region unescaped
                        case enCsvParserState.unescape:
                            if (c == _cCsvSeparator)
                            {
                                colValues.Add(currentString.ToString());
                                currentString = new StringBuilder();
                            }
                            else if (c == _cCsvEscape)
                            {
                                // A quote can open mid-field, and separators inside the quoted
                                // section stay literal. For example, ab"c;d" parses to the single
                                // field abc;d.
                                state = enCsvParserState.escape;
                            }
                            else
                            {
                                currentString.Append(c);
                            }
                            break;
                        #endregion unescaped
                        #region escaped
                        case enCsvParserState.escape:
                            if (c == _cCsvEscape)
                            {
                                state = enCsvParserState.postEscape;
                            }
                            else
                            {
                                currentString.Append(c);
                            }
                            break;
                        #endregion escaped
                        #region post-escaped
                        case enCsvParserState.postEscape:
                            if (c == _cCsvSeparator)
                            {
                                colValues.Add(currentString.ToString());
                                currentString = new StringBuilder();
                                state = enCsvParserState.unescape;
                            }
                            else if (c == _cCsvEscape)
                            {
                                // A doubled quote inside a quoted section adds one literal quote
                                // and stays in quoted mode. For example, "a""b" gives a"b.
                                currentString.Append(c);
                                state = enCsvParserState.escape;
                            }
                            else
                            {
                                // Any character other than a separator or a quote after a closing
                                // quote, as in "a"b, makes the whole row invalid.
                                parseError = true;
                                continue;
                            }
                            break;
                        #endregion post-escaped
                        #region default
                        default:
                            parseError = true;
                            break;
                        #endregion default
                    }
                }
                // The last field is always added. So "" gives one empty field, "a;" gives "a" and
                // "", and an unterminated "abc is accepted as abc.
                colValues.Add(currentString.ToString());
            }
            #region Return values
            // The result is null on a parse error and never contains null entries otherwise.
            string[] retVal = null;
            if (!parseError)
            {
                retVal = new string[colValues.Count];
                for (int i = 0; i < colValues.Count; i++)
                {
                    retVal[i] = colValues[i].ToString();
                }
            }
            return retVal;
            #endregion Return values
        }

        /// <summary>
        /// Turns any object into one CSV field. Null becomes an empty string, and the field is
        /// quoted only when needed.
        /// </summary>
        public static string ConvertToCsvEntry(object o)
        {
            bool escape = false;
            string retString = String.Empty;
            if (o != null)
            {
                retString = o.ToString();
            }
            // Leading and trailing NUL characters are removed before the escaping check, so they
            // never reach the output.
            retString = retString.Trim('\0');
            // Check for special (unallowed) cases
            foreach (char c in retString)
            {
                // Control characters, characters above '~' (including all non-ASCII), the
                // separator and the quote each force quoting.
                if (c < ' ' || c == _cCsvSeparator || c == _cCsvEscape || c > '~')
                {
                    escape = true;
                    break;
                }
            }
            // Check for escaping need
            if (escape)
            {
                // Quotes are doubled and the whole value is wrapped. For example, a;b becomes
                // "a;b", and 5" becomes "5""".
                retString = _cCsvEscape + retString.Replace(_cCsvEscape.ToString(), _cCsvEscape.ToString() + _cCsvEscape.ToString()) + _cCsvEscape;
            }
            return retString;
        }
        #endregion Static methods
    }
}
