/*
 * Pairs each text-resource identifier with the grid column it titles, so the four custom columns
 * of the downstream view get their captions.
 */
using PeltaNo.Common;
using DeviceDriver;

namespace PeltaNo.DownstreamCommunication
{
	/// <summary>
	/// Column labels of the DownstreamCommunication View.
	/// </summary>
	internal abstract class DownstreamCommunicationLabels
	{		
		/// <summary>
		/// Uses the same ColumName constants the columns are created with, so names must stay in
		/// step.
		/// </summary>
		public static readonly TableColumnLabel[] TableColumnLabels = new TableColumnLabel[] 
		{
			new TableColumnLabel(enumTLO.label_downstream_communication_column_upload_period, DownstreamCommunicationTableColumns.ColumName.UploadPeriod),
			new TableColumnLabel(enumTLO.label_downstream_communication_column_hart_index, DownstreamCommunicationTableColumns.ColumName.HARTIndex),
			new TableColumnLabel(enumTLO.label_downstream_communication_column_number_of_variables, DownstreamCommunicationTableColumns.ColumName.NumberOfVariables),
			new TableColumnLabel(enumTLO.label_downstream_communication_column_disable, DownstreamCommunicationTableColumns.ColumName.Disable)
		};
	}
}
