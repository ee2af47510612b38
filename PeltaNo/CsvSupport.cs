using System.Text; 
using System.Collections; 

namespace PeltaNo 
{ 
	/// <summary>
	/// Class CSV support
	/// </summary> 
	public class CsvSupport
	{ 
		/// <summary>
		/// Defined export date format; could be fixed to culture info
		/// </summary> 
		public const string _csCVSExportDateFormat = "yyyy:MM:dd";

		/// <summary>
		/// Attempts to interpret an integer value
		/// </summary> 
		public const char _cColumnFormatDecimal = 'i'; 

		/// <summary>
		/// Attempts to interpret a long value
		/// </summary> 
		public const char _cColumnFormatLong = 'l'; 

		/// <summary>
		/// Attempts to interpret a hexadecimal integer value
		/// </summary> 
		public const char _cColumnFormatHexadecimal = 'x'; 

		/// <summary>
		/// Attempts to interpret a float value
		/// </summary> 
		public const char _cColumnFormatFloat = 'f'; 

		/// <summary>
		/// Save value as is
		/// </summary> 
		public const char _cColumnFormatString = 's'; 

		//
		// defines the returned enumeration member type; defines mapping from enumeration
		// members to character code
		//  

		/// <summary>
		/// Separator character code
		/// </summary> 
		public const char _cCsvSeparator = ';'; // see XMLCommunication.dll -> IFHCommConstants.cs 

		/// <summary>
		/// Escape character code
		/// </summary> 
		public const char _cCsvEscape    = '"'; 

		// csv parser state machine states 
		public enum enCsvParserState 
		{ 
			unescape = 0, // unescape, parses all values until escape,separator or end of string 

			escape, // parses escaped value and scans for next escape character 

			postEscape,  // evaluates next character for matching '"' & != '"' (escape doubled) 
		} 

		//
		// returns an array of strings from a separator-delimited string, handles "-escapement
		// special cases: empty columns (";;") results in additional empty tuple, empty 
		// strings ("") yields one empty column, properly escaped empty values ("\"\";\"I have
		// an empty string at the beginning\"" result in an empty string at beginning.
		//  
		// missing "-escape at end - not handled (fails parsing).
		// unescaped '"'s - not handled (fails parsing).
		// Other syntax errors fail parsing.
		//  

		/// <summary>
		/// returns an array of strings from a separator-delimited string,
		/// </summary>
		/// <remarks>
		/// handles "-escapement
		/// special cases: empty columns (";;") results in additional empty tuple, empty 
		/// strings ("") yields one empty column, properly escaped empty values 
		/// ("\"\";\"I have an empty string at the beginning\"" 
		/// result in an empty string at beginning.
		//  
		/// missing "-escape at end - not handled (fails parsing).
		/// unescaped '"'s - not handled (fails parsing).
		/// Other syntax errors fail parsing.
		/// </remarks>
		/// <param name="sRow"></param>
		/// <returns></returns>
		public static string[] ParseCsvRow(string sRow) 
		{ 
			bool bError = false; 
			ArrayList alResult = new ArrayList();

			if (sRow != null) 
			{ 
				//
				// build max. length array, fill arraylist, copy to array object and return
				//  
				StringBuilder sbScannedHeader = new StringBuilder();
 
				CsvSupport.enCsvParserState enCSVParserState = CsvSupport.enCsvParserState.unescape;
 
				foreach(char cScanned in sRow.ToCharArray())
				{
					if( bError)
						break;
					
					switch( enCSVParserState)
					{
						case CsvSupport.enCsvParserState.unescape:
							if(cScanned == _cCsvSeparator)
							{
								// A separator outside quotes closes the current field, so ";;"
								// produces an empty field between them.
								alResult.Add( sbScannedHeader.ToString());
								sbScannedHeader = new StringBuilder(); 
							}
							else if(cScanned == _cCsvEscape)
							{
								enCSVParserState = CsvSupport.enCsvParserState.escape; 
							}
							else // naive implementation: any character is appended, but no '"'
								 // or separator is contained 
							{ 
								sbScannedHeader.Append(cScanned);
							} 
							break; 
						case CsvSupport.enCsvParserState.escape:
							if(cScanned == _cCsvEscape)
							{
								enCSVParserState = CsvSupport.enCsvParserState.postEscape;
							}
							else // naive implementation: any character is appended, eg lone '"'
								 // is appended (there is no error handling).
							{ 
								sbScannedHeader.Append(cScanned);
							} 
							break; 
						case CsvSupport.enCsvParserState.postEscape:
							if(cScanned == _cCsvSeparator)
							{
								// A closing quote followed directly by a separator ends the
								// escaped field.
								alResult.Add( sbScannedHeader.ToString());
								sbScannedHeader = new StringBuilder(); 
								enCSVParserState = CsvSupport.enCsvParserState.unescape; 
							}
							else if(cScanned == _cCsvEscape)
							{
								// append doubled '"' character as an char for the resulting value
								sbScannedHeader.Append(cScanned);
								// A doubled quote inside an escaped field appends one quote and
								// continues the escaped field.
								enCSVParserState = CsvSupport.enCsvParserState.escape;
							}
							else
							{
								// Any other character after a closing quote, as in "ab"x, makes
								// the whole row invalid.
								bError = true;
							}
							break; 
						default: 
							bError = true; 
							break; 
					} 
				} 

				// There is nothing more to be read.
				// Any open "-escape is an error.
				if(enCSVParserState == CsvSupport.enCsvParserState.escape)
				{
					bError = true;
				}
				// Append the last value of the array.
				alResult.Add( sbScannedHeader.ToString());
			} 
			else
			{
				bError = true;
			}

			if(!bError)
			{
				string[] result = new string[ alResult.Count];

				for(int i = 0; i < alResult.Count; ++i)
				{
					result[i] = (string)alResult[i];
				}
 
				return result; 
			} 
			else 
			{ 
				return null; 
			} 
		} 

		public static string ConvertToCsvEntry(object o) 
		{ 
			bool bEsacpeCharacterFound = false; 

			string sValue = string.Empty; 

			if( o != null)
			{
				sValue = o.ToString();
			}

			// Null characters are trimmed from both ends before checking, but embedded nulls still
			// force quoting.
			sValue = sValue.Trim(new char[]{'\0'}); 

			// check for control, non-ASCII or separator characters in string
			foreach(char c in sValue )
			{
				// Escape character check is currently hard-coded. Number interval should be
				// available through constants or similar. 
				if( (c < ' ')||( c == CsvSupport._cCsvSeparator)||( c == CsvSupport._cCsvEscape)||( c > '~'))
				{ 
					bEsacpeCharacterFound = true; 
					break; 
				}
			} 

			if( bEsacpeCharacterFound)
			{
 				// There is no error checking in the following evaluation.
				sValue = "\"" + sValue.Replace("\"", "\"\"") + "\""; 
			}

			return sValue; 
		}
	} 
} 
