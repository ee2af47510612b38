/*
 * Provides fixed names for CSV export and import files, the column headings used in those files
 * and the save-dialog settings. It also has a helper that builds a time-stamped CSV file name. The
 * class holds no state; GetCsvExportFilename reads the local clock each time it is called.
 */
using System; 
using ZenbeFen.Wgw.Pf.Serializable;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Controls;
using System.Windows.Forms;

namespace PeltaNo 
{ 
	/// <summary>
	/// CSV file names and column identifiers
	/// </summary>
	public class CsvHelper
	{
		#region Constants

		// Predefined CSV export/import file names
		internal const string _csTopologyExportFileName			= "Topology";
		/// <summary>
		/// Base names for GetCsvExportFilename, which adds the time stamp and the extension.
		/// </summary>
		internal const string _csModbusExportFileName			= "ModBus";
		internal const string _csInstrumentlistExportFileName	= "Instrumentlist";
		internal const string _csKPIListExportFileName			= "Details"; // Home-user-view-menu-item-"Details"

		/// <summary>
		/// Extension without a leading dot, unlike the pattern in the filter part below.
		/// </summary>
		internal const string _FileExtension = "csv";  
		/// <summary>
		/// In file-dialog filter syntax the text before the bar is the displayed label and the text
		/// after it is the pattern; the leading space keeps this apart from any label text placed
		/// before it.
		/// </summary>
		internal const string _FileNameExtensionFilterPart = " (*.csv)|*.csv"; 
		/// <summary>
		/// File-dialog filter indexes start at 1, so this selects the first filter entry.
		/// </summary>
		internal const int _SaveDialogFilterIndex = 1;

		// csv column identifier
		internal const string _csColumnIdExpandedDeviceTypeCode	= "ExpandedDeviceTypeCode";
		internal const string _csColumnIdDeviceId				= "DeviceId";
		internal const string _csColumnIdIoCard					= "IO-Card";
		internal const string _csColumnIdChannel				= "Channel";       
		internal const string _csColumnIdLongTag				= "LongTag";	    
		internal const string _csColumnIdRegister				= "Register";	    
		internal const string _csColumnIdRegisterType			= "RegisterType";
		internal const string _csColumnIdInformationCode		= "InformationCode";	    
		internal const string _csColumnIdMappingCode			= "MappingCode";	    
		internal const string _csColumnIdUnitsCode				= "UnitsCode";
		internal const string _csColumnIdRange					= "Range"; 

		internal const string _csColumnIdXCoordinate			= "X-Coordinate";
		internal const string _csColumnIdYCoordinate			= "Y-Coordinate";
		internal const string _csColumnIdZCoordinate			= "Z-Coordinate";

		internal const string _csColumnIdStatus					= "ComStatus";
		internal const string _csColumnIdDeviceStatus			= "DevStatus";
		internal const string _csColumnIdNumberOfJoins			= "NumberOfJoins";
		internal const string _csColumnIdRecentJoinDate			= "TimeOfJoin";
		internal const string _csColumnIdReliability			= "Reliability";
		internal const string _csColumnIdLatency				= "Latency";
		internal const string _csColumnIdNeighbors				= "Neighbors";
		internal const string _csColumnIdRSSI					= "RSSI";
		internal const string _csColumnIdStability				= "Stability";

		internal const string _csColumnIdAVCode					= "AVCode";
		internal const string _csColumnIdAVUserValue			= "AVUserValue";
		internal const string _csColumnIdPVCode					= "PVCode";
		internal const string _csColumnIdPVUserValue			= "PVUserValue";
		internal const string _csColumnIdSVCode					= "SVCode";
		internal const string _csColumnIdSVUserValue			= "SVUserValue";
		internal const string _csColumnIdTVCode					= "TVCode";
		internal const string _csColumnIdTVUserValue			= "TVUserValue";
		internal const string _csColumnIdQVCode					= "QVCode";
		internal const string _csColumnIdQVUserValue			= "QVUserValue";
		internal const string _csColumnIdAgeThresholdWarning	= "AgeThresholdWarning";
		internal const string _csColumnIdAgeThresholdError		= "AgeThresholdError";

		#endregion

		#region public functions

		/// <summary>
		/// Appends a timestamp and the csv extension to a file name (MyFileName_yyyy-mm-dd_hh-mm-ss.csv). 
		/// </summary>
		/// <param name="fileName">Source file name without extension</param> 
		/// <returns>File name with added timestamp in format _yyyy-mm-dd_hh-mm-ss and csv 
		/// ending.</returns> 
		internal static string GetCsvExportFilename(string fileName) 
		{ 
			// DateTime.Now is local time and is read once, so all fields of the stamp come from
			// the same instant.
			DateTime dtNow = DateTime.Now; 

			// The year is padded to four digits and the other fields to two, with hours from 0 to
			// 23; for Topology at 9:05:07 the time part is _09-05-07, giving
			// Topology_YYYY-MM-DD_09-05-07.csv.
			fileName = string.Format("{0}_{1:0000}-{2:00}-{3:00}_{4:00}-{5:00}-{6:00}.csv",
				fileName,
				dtNow.Year,
				dtNow.Month,
				dtNow.Day,
				dtNow.Hour,
				dtNow.Minute,
				dtNow.Second);

			return fileName; 
		}
		#endregion

	}
} 
