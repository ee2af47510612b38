using System;
using System.Collections.Generic;

namespace PeltaNo
{
    public class CsvHelper
    {
        #region Constants
        internal const string _csTopologyExportFileName = "Topology";
        internal const string _csModbusExportFileName = "ModBus";
        internal const string _csInstrumentlistExportFileName = "Instrumentlist";
        internal const string _csKPIListExportFileName = "Details";
        #endregion Constants

        #region Columns
        internal const string _csColumnIdExpandedDeviceTypeCode = "ExpandedDeviceTypeCode";
        internal const string _csColumnIdDeviceId = "DeviceId";
        internal const string _csColumnIdIoCard = "IO-Card";
        internal const string _csColumnIdChannel = "Channel";
        internal const string _csColumnIdLongTag = "LongTag";
        internal const string _csColumnIdRegister = "Register";
        internal const string _csColumnIdRegisterType = "RegisterType";
        internal const string _csColumnIdInformationCode = "InformationCode";
        internal const string _csColumnIdMappingCode = "MappingCode";
        internal const string _csColumnIdUnitsCode = "UnitsCode";
        internal const string _csColumnIdRange = "Range";
        internal const string _csColumnIdXCoordinate = "X-Coordinate";
        internal const string _csColumnIdYCoordinate = "Y-Coordinate";
        internal const string _csColumnIdZCoordinate = "Z-Coordinate";
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Displays device communication status.
        /// </summary>
        internal const string _csColumnIdStatus = "ComStatus"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Displays device status.
        /// </summary>
        internal const string _csColumnIdDeviceStatus = "DevStatus"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Number of Joins.
        /// </summary>
        internal const string _csColumnIdNumberOfJoins = "NumberOfJoins"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Date of last join.
        /// </summary>
        internal const string _csColumnIdRecentJoinDate = "TimeOfJoin"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Last measured value of reliability.
        /// </summary>
        internal const string _csColumnIdReliability = "Reliability"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Last measured value of latency.
        /// </summary>
        internal const string _csColumnIdLatency = "Latency"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Number of neighbor connections.
        /// </summary>
        internal const string _csColumnIdNeighbors = "Neighbors"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Last measured value of rssi.
        /// </summary>
        internal const string _csColumnIdRSSI = "RSSI"; 
        /// <summary>
        /// Used as column name in Kpi List View due to customers request.
        /// Last measured value of stability.
        /// </summary>
        internal const string _csColumnIdStability = "Stability";
        #endregion Columns

        #region Static methods
        /// <summary>
        /// Generates a filename that is unique and has the current time in the end
        /// to prevent overriting (Base on date and time)
        /// </summary>
        /// <param name="fileName">The filename to be saved</param>
        /// <returns>the filename valid</returns>
        internal static string GetCsvExportFilename(string fileName)
        {
            // Uses local time with second resolution; two exports of the same base name within one
            // second get the same file name.
            DateTime now = DateTime.Now;
            // Example: "Topology" at 2:05:09 PM on 7 March of year 2024 gives
            // "Topology_2024-03-07_14-05-09.csv". Hyphens replace colons because colons are not
            // allowed in Windows file names.
            fileName = string.Format("{0}_{1:0000}-{2:00}-{3:00}_{4:00}-{5:00}-{6:00}.csv",
                                fileName, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            return fileName;
        }
        #endregion Static methods
    }        
}
