/*
 * Builds CSV text of downstream publishing settings from the rows of a grid and lets the user save
 * it through a file dialog. A row becomes one record when its user data is an InstrumentItemType
 * on a channel other than 251 and its "Upload Period", "HART Index" and "Number of variables"
 * cells hold the expected containers, with upload support. The nine columns and their formats
 * match the ones DownstreamCommunicationImportWorkflow reads, so the two lists must change
 * together.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.IO;

using ZenbeFen.GenericUI.Framework.Interface;

using ZenbeFen.Wgw.Pf.Serializable;

using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication.Workflows
{
	public class DownstreamCommunicationExportWorkflow
	{
        #region Internal

        /// <summary>
        /// The filter has a single entry, which is why FilterIndex below is 1.
        /// </summary>
        internal const string _FileExtensionFilter = "Downstream Period (*.csv)|*.csv";
        internal const string _DefaultFileNameBase = "DownstreamPeriod";
        /// <summary>
        /// These ids must stay equal to the header names the import workflow spells out as
        /// literals.
        /// </summary>
        internal const string _ColumnIdDownstreamMessageNumber = "DownstreamMessageNumber";
        internal const string _ColumnIdDownstreamPublishingPeriod = "DownstreamPublishingPeriod";
        internal const string _ColumnIdIndexOfFirstDiscreteVariable = "IndexOfFirstDiscreteVariable";
        internal const string _ColumnIdNumberOfDiscreteVariables = "NumberOfDiscreteVariables";

        #endregion

        #region Public

        public static void ExportIntoCSVFile(C1FlexGrid treeData, IViewContainer viewContainer)
        {
            string[] headerColumns = new string[]
                {							
							"ExpandedDeviceTypeCode",
                            "DeviceId",
                            "IO-Card",
                            "Channel",
                            "LongTag", 
							_ColumnIdDownstreamMessageNumber,
                            _ColumnIdDownstreamPublishingPeriod,
                            _ColumnIdIndexOfFirstDiscreteVariable,
                            _ColumnIdNumberOfDiscreteVariables
                        };

            // Holds one format per header column, in the same order; the HexByte and String
            // entries carry a numeric suffix in the specifier string.
            string[] columnsType = new string[]
                {
							CsvFormatSpecifier.HexByte + "4",
							CsvFormatSpecifier.HexByte + "6",
							CsvFormatSpecifier.Integer.ToString(),
                            CsvFormatSpecifier.Integer.ToString(),
                            CsvFormatSpecifier.String + "32",
							CsvFormatSpecifier.Integer.ToString(),
							CsvFormatSpecifier.Long.ToString(),
							CsvFormatSpecifier.Integer.ToString(),
                            CsvFormatSpecifier.Integer.ToString()
				        };

            CsvExport csvExport = new CsvExport(headerColumns, columnsType);

            for (int i = 0; i < treeData.Rows.Count; i++)
            {
                InstrumentItemType instrItem = treeData.Rows[i].UserData as InstrumentItemType;
                if (instrItem != null && instrItem.Channel != 251)
                {
                    UploadPeriodContainer uploadPeriod = treeData.GetUserData(i, "Upload Period") as UploadPeriodContainer;
                    HARTIndexContainer hartIndex = treeData.GetUserData(i, "HART Index") as HARTIndexContainer;
                    NumberOfVariablesContainer noV = treeData.GetUserData(i, "Number of variables") as NumberOfVariablesContainer;
                    // A row whose containers are missing, or whose period lacks upload support, is
                    // skipped without notice.
                    if (uploadPeriod != null && uploadPeriod.HasUploadSupport && hartIndex != null && noV != null)
                    {
                        // Values go in header order. The message number is always written as byte
                        // 0, and the period is written in 32nds of a millisecond in the Long
                        // column.
                        csvExport.Append(
                            instrItem.ExpandedDeviceTypeCode,
                            instrItem.DeviceId,
                            instrItem.IOCard,
                            instrItem.Channel,
                            instrItem.LongTag,
                            (Byte)0,
                            uploadPeriod.To32thOfMilliseconds(),
                            hartIndex.Value,
                            noV.Value
							);
                    }
                }
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = _FileExtensionFilter;
            dlg.FilterIndex = 1;
            dlg.DefaultExt = "csv";
            dlg.OverwritePrompt = true;
            dlg.ValidateNames = true;
            dlg.RestoreDirectory = true;

            dlg.FileName = CsvHelper.GetCsvExportFilename(_DefaultFileNameBase);

            // isSaved starts true only to enter the loop, and each pass clears it. Any exception
            // while showing the dialog or writing the file sets it again, so the dialog reopens.
            // Cancel ends the loop without writing.
            bool isSaved = true;
            while (isSaved)
            {
                try
                {
                    isSaved = false;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // FileMode.Create replaces an existing file; the dialog has already asked
                        // before overwriting.
                        FileStream FileToWrite = new FileStream(dlg.FileName, FileMode.Create);
                        StreamWriter strWrite = new StreamWriter(FileToWrite);
                        strWrite.Write(csvExport.CsvData);
                        strWrite.Close();
                        FileToWrite.Close();
                    }
                }
                catch
                {
                    isSaved = true;
                }
            }
        }

        #endregion
	}
}
