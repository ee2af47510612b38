using System.Collections;
using System.IO;
using System.Globalization;
 
namespace PeltaNo
{ 
	/// <summary>
	/// Class CSVImport
	/// </summary> 
	public class CsvImport 
	{
		#region Member

		// Columns specification 

		/// <summary>
		/// Case-insensitive heading of column
		/// </summary> 
		private string[] _ColumnHeaderIds = null; 

		/// <summary>
		/// Default value(s) and type for column parsing (dynamic typing)
		/// </summary> 
		private string[] _ColumnFormats = null; 

		/// <summary>
		/// Default value for column
		/// </summary> 
		private object[] _ColumnDefaultValues = null; 

		/// <summary>
		/// Mandatory column flag
		/// </summary> 
		private bool[] _ColumnMandatoryFlags = null; 

		/// <summary>
		/// Converts case insensitive column names to columns
		/// </summary> 
		private Hashtable _htIdToColumn = new Hashtable(); 

		/// <summary>
		/// Converts stream columns to defined columns 
		/// </summary> 
		private Hashtable _htStreamToDefinedColumn = new Hashtable(); 
  
		/// <summary>
		/// Defines enumeration names
		/// </summary> 
		private enum State
		{ 
			Initialized = 0, 

			Read, 

			Fin 
		} 

		/// <summary>
		/// Parser state member
		/// </summary> 
		private  CsvImport.State _state = CsvImport.State.Fin; 

		/// <summary>
		/// Stream, active during (CI_SEState.Read)
		/// </summary> 
		private StreamReader _importStream = null; 
 
 		#endregion
	
		/// <summary>
		/// Constructor
		/// </summary>
		public CsvImport( 
			string[] headers, 
			string[] formats, 
			object[] defaultValues, 
			bool[] mandatory) 
		{
			//
			// Parameter checking is only fractionally performed (no reference-nulls, range checks 
			// only - format match unchecked.). 
			//
 
			bool bOk = false; 

			// All four arrays must be non-null, non-empty and of equal length, otherwise the
			// instance stays in Fin and Start always fails.
			if(
				( headers!=null)&&
				( formats!=null)&&
				( defaultValues!= null)&&
				( mandatory != null)&&
				( headers.Length > 0)&&
				( headers.Length == formats.Length)&&
				( headers.Length == defaultValues.Length)&&
				( headers.Length == mandatory.Length)
				)
			{ 
				bOk = true; 
				int i = 0; 

				string clUpperCaseheader;

				foreach( string header in headers)
				{ 
					if( header == null)
					{ 
						bOk = false; 
						break; 
					}

					// Headers are trimmed and upper-cased, so "Channel " and "CHANNEL" count as
					// duplicates and reject the whole definition.
					clUpperCaseheader = header.Trim().ToUpper();

					// ensure case-insensitive uniqueness
					if(_htIdToColumn.Contains(clUpperCaseheader))
					{
						bOk = false; 
						break; 
					}

					_htIdToColumn.Add(clUpperCaseheader,i++); 
 				} 
			} 

			if(bOk)
			{
				_ColumnHeaderIds = headers; 
				_ColumnFormats = formats; 
				_ColumnDefaultValues = defaultValues;
				_ColumnMandatoryFlags = mandatory; 
				_state = CsvImport.State.Initialized; 
			} 
			else 
			{ 
				_state = CsvImport.State.Fin; 
			} 
		} 

 		/// <summary>
 		/// Initializes reading/access from un/seekable stream
 		/// </summary>
		/// <param name="sr"></param>
 		/// <returns></returns>
		public bool Start(StreamReader sr) 
		{ 
			// Start only works once, from Initialized; later calls return false without reading.
			bool bRetVal = ((_state == CsvImport.State.Initialized)&&(sr!=null)); 
 
			// Reads first line (headers); 
			if( bRetVal)
			{ 
				string line = null; 

				try 
				{ 
					line = sr.ReadLine(); 
				} 
				catch 
				{
					bRetVal = false; 
				} 

				if( bRetVal)
				{ 
					string[] headers = CsvSupport.ParseCsvRow(line); 
 
					// There should be at least one header. 
					if((headers == null)||(headers.Length<1)) 
					{ 
						bRetVal = false; 
					}
					else
					{
						// Compares the header values with all known headers; order of elements in
						// this set (those known to the implementor) is not relevant.
  
						bool[] bMandatoryLeft = new bool[_ColumnHeaderIds.Length]; 

						for(int i = 0; i < bMandatoryLeft.Length; ++i)
						{
							bMandatoryLeft[i] = false; 
						} 
 
						int iStreamIndex = 0;
						string sUpperCaseHeader;

						for(;iStreamIndex < headers.Length; iStreamIndex++)
						{  
							sUpperCaseHeader = headers[iStreamIndex].Trim().ToUpper();

							// CSV supports any column order
							if(_htIdToColumn.Contains(sUpperCaseHeader))
							{ 
								// Each stream index is added once per pass, so this check cannot
								// trip within one call.
								if(_htStreamToDefinedColumn.Contains(iStreamIndex))
								{
									bRetVal = false; 
									break; 
								} 

								// Map stream column index to defined list of columns
								_htStreamToDefinedColumn.Add(
									iStreamIndex,
									_htIdToColumn[sUpperCaseHeader] //int
									);
 
								// Mark mandaory interpretation schedule (as detailed as every item in the list of headers)
								bMandatoryLeft[(int)_htIdToColumn[sUpperCaseHeader]] = true;
							}
						} 
 
						// Are all mandatory columns available (?)
						for(int i = 0; ( bRetVal && (i < bMandatoryLeft.Length));++i)
						{
							// Every column flagged mandatory must appear in the file header; a
							// missing one makes Start fail.
							if(_ColumnMandatoryFlags[i] && (!bMandatoryLeft[i]))
							{
								bRetVal = false; 
							} 
						} 
					} 
				} 
			} 
 
			if(_state == CsvImport.State.Initialized)
			{ 
				bool bEndOfStream = true; 

				if( bRetVal)
				{ 
					try 
					{ 
						bEndOfStream = ( sr.Peek() < 0);
					} 
					catch 
					{
						bRetVal = false; 
					} 
				} 

				// A header-only file ends in Fin with Start still returning true, so Next then
				// yields nothing.
				if( ( bEndOfStream)||( !bRetVal)) // read until (end of stream)will not yield any results 
				{ 
					_state = CsvImport.State.Fin; 
				} 
				else // remains in sub states of (state == CI_SEState.Read).
				{ 
					// Store until end of enumeration
					_importStream = sr; 
					_state = CsvImport.State.Read; 
				} 
			} 

			return bRetVal; 
		}
  
		/// <summary>
		/// Load next data from a valid instance
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool Next(out object[] data) 
		{ 
			data = null; 
			bool bRetVal = ( _state == CsvImport.State.Read);
			string[] sValues = null; 

			if( bRetVal)
			{
		 		string line = null; 
				try 
				{ 
					line = _importStream.ReadLine(); 
					// The peek after reading marks the last line, so the call that returns the
					// last row already sets Finished.
					if( _importStream.Peek() < 0) // uses a nonconsuming operation
					{
						// Announce end of stream 
						_state = CsvImport.State.Fin; 
						_importStream = null;
					} 
				} 
				catch 
				{ 
					bRetVal = false; 
				} 

				if( bRetVal)
				{ 
					// syntax check 
					bRetVal = ( line != null);
				}
 
				if( bRetVal)
				{
					//	split string
					sValues = CsvSupport.ParseCsvRow(line); 
					bRetVal = ( sValues != null);
				} 

				if( bRetVal)
				{ 
					// For each of the requested column outside world - locate the stream column and convert to internal interpretation 
					data = new object[_ColumnDefaultValues.Length]; 
					// Columns absent from the file, or with unparsable non-mandatory values, keep
					// their default values.
					_ColumnDefaultValues.CopyTo(data,0); 
					for(int i = 0; i < sValues.Length; ++i)
					{
						if( _htStreamToDefinedColumn.Contains(i))
						{ 
							int iDefinedIndex = (int)_htStreamToDefinedColumn[i];
 
							// convert to internal columm data values 
							try
							{
								// Only the first character of the format string selects the
								// conversion; an unknown letter leaves the default.
								switch(_ColumnFormats[iDefinedIndex][0])
								{ 
									case CsvSupport._cColumnFormatDecimal:
										data[iDefinedIndex] = System.Convert.ToInt32(sValues[i]);
										break; 
									case CsvSupport._cColumnFormatLong:
										data[iDefinedIndex] = System.Convert.ToInt64(sValues[i]);
										break; 
									case CsvSupport._cColumnFormatHexadecimal:
										data[iDefinedIndex] = System.Convert.ToInt32(sValues[i],16); // attempts to parse base-16
										break; 
									case CsvSupport._cColumnFormatFloat:
										data[iDefinedIndex] = ParseFloat( sValues[i] );
										break; 
									case CsvSupport._cColumnFormatString:
										data[iDefinedIndex] = System.Convert.ToString(sValues[i]); // force internal invariant string behavior
										break; 
								} 
							} 
							catch
							{
								// A conversion failure rejects the row only for mandatory columns.
								if( _ColumnMandatoryFlags[iDefinedIndex]) 
								{ 
									bRetVal = false; 
									break;
								}
							}
						} 

						// Other colums are ignored. 
					} 
				} 
			} 

			return bRetVal; 
		}

		/// <summary>
		/// Indicates successful data evaluation
		/// </summary>
		public bool Finished
		{ 
			get 
			{ 
				return ( _state == CsvImport.State.Fin);
			} 
		} 

		/// <summary>
		/// Helper converts a columb to float
		/// </summary>
		private float ParseFloat(string number) 
		{ 
			float result = 0.0f; 

			// Local behavior definition 
			number = number.Trim().ToUpper(); 
			if( ( number == "NAN")||( number == "#NUM!"))
			{ 
				result = float.NaN; 
			} 
			else // replace french formatting base-10 Numbers with invariant standard
			{ 
				number = number.Replace(" ", ""); 
				// Commas become dots and then every dot but the last is dropped, so "1.234,5"
				// becomes "1234.5".
				number = number.Replace(",", ".");

				//dealing with numbers in exponential formular (ie "2.0123E-5")
				string[] numbers=number.Split('.');
				if(numbers.Length>1)
				{ 
					number = string.Join("",numbers,0,numbers.Length-1); 
					number = number + "." + numbers[numbers.Length-1];
				}

				// Unparsable text throws here; Next treats that like any other conversion failure.
				double value=double.Parse(number, NumberFormatInfo.InvariantInfo); 
				// Values beyond the float range are clamped to float.MinValue or float.MaxValue
				// instead of overflowing.
				if(value<=(double)float.MinValue)
				{
					result =float.MinValue;
				}
				else if(value>=(double)float.MaxValue)
				{
					result =float.MaxValue; 
				}
				else
				{
					result = float.Parse(number, NumberFormatInfo.InvariantInfo);
				} 
			} 
			
			return result; 
		} 
	}
}
