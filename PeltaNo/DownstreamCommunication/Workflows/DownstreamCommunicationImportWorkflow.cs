/*
 * Lets the user pick a CSV file and reads it into a Hashtable of InstrumentItemType records keyed
 * by long tag, in the column layout the export workflow writes. ImportFromCSVFile runs the dialog,
 * hands the stream to ParseCSVDataStream, and turns any exception into an SDK error message box.
 * Parsing replaces out-of-range identifying fields with defaults and keeps the period fields as
 * read. If even one row is dropped, the whole import is rejected.
 */
using System;
using System.Collections;
using System.Text;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.IO;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Interface;

using ZenbeFen.Wgw.Pf.Serializable;

using PeltaNo.Common;

using DeviceDriver;

namespace PeltaNo.DownstreamCommunication.Workflows
{
    public abstract class DownstreamCommunicationImportWorkflow
	{
        #region Internal

        internal static Hashtable ImportFromCSVFile(IViewContainer viewContainer, LabelAccessor labels)
        {
            Hashtable hashItems = new Hashtable();
            try
            {
                string fileName = SelectFileNameWithDialog();
                // An empty name means the dialog was cancelled, so nothing is read and an empty
                // table is returned.
                if (fileName != string.Empty)
                {
                    StreamReader sr = new StreamReader(fileName, Encoding.UTF8);

                    hashItems = ParseCSVDataStream(sr, viewContainer, labels);

                    sr.Close();
                }
            }
            catch (Exception e)
            {
                CCommonUsed.ShowSdkErrorMessageBox(viewContainer.SDKManager, viewContainer.SdkModuleID,
                    labels.GetLocalizedText(enumTLO.label_file_read_error.ToString(), viewContainer.SDKManager.DDInformation.LanguageIdentifier)
                    + " " + e.Message);
            }
            // When parsing throws, hashItems still holds the empty table created above.
            return hashItems;
        }

        private static string SelectFileNameWithDialog()
        {
            string selectedFileName = string.Empty;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = @"Downstream Period (*.csv)|*.csv";
            dlg.FilterIndex = 1;
            dlg.DefaultExt = "csv";

            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;

            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                selectedFileName = dlg.FileName;
            }
            return selectedFileName;
        }

        private static Hashtable ParseCSVDataStream(StreamReader sr, IViewContainer viewContainer, LabelAccessor labels)
        {
            Hashtable importedItemData = new Hashtable();
            string[] headerColumns = new string[]
            {
                            "ExpandedDeviceTypeCode",
                            "DeviceId",
                            "IO-Card",
                            "Channel",
                            "LongTag", 
							"DownstreamMessageNumber",
                            "DownstreamPublishingPeriod",
                            "IndexOfFirstDiscreteVariable",
                            "NumberOfDiscreteVariables"
            };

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

            // Default values per column, in header order. The IO card default of 1 matches the
            // fallback used in the range checks below.
            object[] columnDefValues = { 0x00, 0x00, 0x01, 0x00, string.Empty, 0x00, 0x00, 0x00, 0x00 };

            bool[] columnUse = { false, false, false, false, true, true, true, true, true };


            CsvImport csvImport = new CsvImport(
                headerColumns,
                columnsType,
                columnDefValues,
                columnUse
                );
            // A failed start throws, and ImportFromCSVFile reports it as a file read error.
            if (!csvImport.Start(sr))
                throw new FileLoadException();
            int iDropped = 0;
            while (!csvImport.Finished)
            {
                object[] columns = null;
                // A false result counts the row as dropped. Reading goes on until Finished, so the
                // full count is known.
                if (csvImport.Next(out columns))
                {
                    InstrumentItemType newItem = new InstrumentItemType();
                    int iColumn = 0;
                    newItem.ExpandedDeviceTypeCode = Convert.ToUInt16(columns[iColumn]);
                    if (newItem.ExpandedDeviceTypeCode < 0x00000000 || newItem.ExpandedDeviceTypeCode > 0x0000FFFF)
                        newItem.ExpandedDeviceTypeCode = 0;
                    // The casts need CsvImport to return boxed int values for Integer and HexByte
                    // columns and Int64 for Long. Any other boxed type throws
                    // InvalidCastException, which the caller reports.
                    newItem.DeviceId = (int)columns[++iColumn];
                    if (newItem.DeviceId < 0x00000000 || newItem.DeviceId > 0x00FFFFFF)
                        newItem.DeviceId = 0;
                    newItem.IOCard = (int)columns[++iColumn];
                    // The IO card must be 1 to 250 (0xFA) and the channel 0 or 1. A card of 251
                    // becomes 1, a channel of 2 becomes 0, and a device id of 0x1000000 becomes 0.
                    if (newItem.IOCard < 0X00000001 || newItem.IOCard > 0x000000FA)
                        newItem.IOCard = 1;
                    newItem.Channel = (int)columns[++iColumn];
                    if (newItem.Channel < 0x00000000 || newItem.Channel > 0x00000001)
                        newItem.Channel = 0;
                    newItem.LongTag = columns[++iColumn].ToString();
                    // Tags longer than 32 characters become empty, so such rows all share the
                    // empty key.
                    if (newItem.LongTag == null || newItem.LongTag.Length > 32)
                        newItem.LongTag = string.Empty;
                    DiscreteDeviceDownstreamPeriodType periodsRecord = new DiscreteDeviceDownstreamPeriodType();
                    // These casts narrow by truncation in an unchecked context; a message number
                    // of 300, for example, is stored as 44.
                    periodsRecord.DownstreamMessageNumber = (Byte)(int)columns[++iColumn];
                    periodsRecord.DownstreamPublishingPeriod = (UInt32)(Int64)columns[++iColumn];
                    periodsRecord.IndexOfFirstDiscreteVariable = (UInt16)(int)columns[++iColumn];
                    periodsRecord.NumberOfDiscreteVariables = (Byte)(int)columns[++iColumn];
                    // A period of 0 means no downstream period, so the array stays null; otherwise
                    // one CSV row gives exactly one period record.
                    if (periodsRecord.DownstreamPublishingPeriod > 0)
                        newItem.DiscreteDeviceDownstreamPeriods = new DiscreteDeviceDownstreamPeriodType[] { periodsRecord };
                    else
                        newItem.DiscreteDeviceDownstreamPeriods = null;

                    string key = newItem.LongTag;

                    // A later row repeating a long tag counts as dropped, and the first row with
                    // that tag is kept.
                    if (importedItemData.ContainsKey(key))
                        iDropped++;
                    else
                        importedItemData.Add(key, newItem);
                }
                else
                    iDropped++;
            }

            // Any dropped row discards every parsed record after the localized count message is
            // shown, so the caller receives an empty table.
            if (iDropped > 0)
            {
                CCommonUsed.ShowSdkErrorMessageBox(viewContainer.SDKManager, viewContainer.SdkModuleID,
                    string.Format((labels.GetLocalizedText(enumTLO.msg_number_dropped_records_in_import.ToString(), viewContainer.SDKManager.DDInformation.LanguageIdentifier)), iDropped));
                importedItemData.Clear();
            }

            return importedItemData;
        }

        #endregion
    }
}
