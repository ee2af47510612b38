using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.SubstitutionValues
{
	/// <summary>
	/// Writes the substitution values of the table's devices into a CSV file: the device's
	/// identification (as the other list exports), per variable the code and the user defined
	/// value, and the two age thresholds. SubstitutionValueImporter reads it back.
	/// </summary>
	internal abstract class SubstitutionValueExporter
	{
		internal const string _FileExtensionFilter = "Substitution Values (*.csv)|*.csv";
		internal const string _DefaultFileNameBase = "SubstitutionValues";

		/// <summary>The variables in the file's column order, by their table column names.</summary>
		internal static readonly string[] _ValueColumns = { "LoopCurrent", "PV", "SV", "TV", "QV" };

		internal static readonly string[] _HeaderColumns = new string[]
			{
				CsvHelper._csColumnIdExpandedDeviceTypeCode,
				CsvHelper._csColumnIdDeviceId,
				CsvHelper._csColumnIdIoCard,
				CsvHelper._csColumnIdChannel,
				CsvHelper._csColumnIdLongTag,
				CsvHelper._csColumnIdAVCode,
				CsvHelper._csColumnIdAVUserValue,
				CsvHelper._csColumnIdPVCode,
				CsvHelper._csColumnIdPVUserValue,
				CsvHelper._csColumnIdSVCode,
				CsvHelper._csColumnIdSVUserValue,
				CsvHelper._csColumnIdTVCode,
				CsvHelper._csColumnIdTVUserValue,
				CsvHelper._csColumnIdQVCode,
				CsvHelper._csColumnIdQVUserValue,
				CsvHelper._csColumnIdAgeThresholdWarning,
				CsvHelper._csColumnIdAgeThresholdError
			};

		/// <summary>Must match the header order; the import reads with the same formats.</summary>
		internal static readonly string[] _ColumnsType = new string[]
			{
				CsvFormatSpecifier.HexByte + "4",
				CsvFormatSpecifier.HexByte + "6",
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.String + "32",
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Float.ToString(),
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Float.ToString(),
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Float.ToString(),
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Float.ToString(),
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Float.ToString(),
				CsvFormatSpecifier.Integer.ToString(),
				CsvFormatSpecifier.Integer.ToString()
			};

		/// <summary>Asks for a file name and writes the table's CSV text into it.</summary>
		public static void ExportIntoCSVFile(C1FlexGrid treeData, IViewContainer viewContainer)
		{
			string csvData = CreateCsvData(treeData);

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = _FileExtensionFilter;
			dlg.FilterIndex = 1;
			dlg.DefaultExt = CsvHelper._FileExtension;
			dlg.OverwritePrompt = true;
			dlg.ValidateNames = true;
			dlg.RestoreDirectory = true;
			dlg.FileName = CsvHelper.GetCsvExportFilename(_DefaultFileNameBase);

			// As the downstream period export: a failed write opens the dialog again.
			bool retry = true;
			while (retry)
			{
				try
				{
					retry = false;
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						File.WriteAllText(dlg.FileName, csvData);
					}
				}
				catch
				{
					retry = true;
				}
			}
		}

		/// <summary>
		/// The CSV text of the table: one line per device row (a row whose user data is its
		/// InstrumentItemType, not on the host's downstream card 251) that has substitution values.
		/// </summary>
		internal static string CreateCsvData(C1FlexGrid treeData)
		{
			CsvExport csvExport = new CsvExport(_HeaderColumns, _ColumnsType);

			for (int i = 0; i < treeData.Rows.Count; i++)
			{
				InstrumentItemType instrItem = treeData.Rows[i].UserData as InstrumentItemType;
				if (instrItem == null || instrItem.IOCard == 251)
				{
					continue;
				}
				object[] data = new object[_HeaderColumns.Length];
				int column = 0;
				data[column++] = instrItem.ExpandedDeviceTypeCode;
				data[column++] = instrItem.DeviceId;
				data[column++] = instrItem.IOCard;
				data[column++] = instrItem.Channel;
				data[column++] = instrItem.LongTag;
				bool complete = true;
				foreach (string valueColumn in _ValueColumns)
				{
					SubstitutionValueContainer value = treeData.GetUserData(i, valueColumn) as SubstitutionValueContainer;
					if (value == null || value.Value == null)
					{
						complete = false;
						break;
					}
					data[column++] = (int)value.Value.SubstitutionValueCode;
					// round-trip format, so upscale (float.MaxValue) and downscale come back exactly
					data[column++] = value.Value.UserDefined.ToString("R", CultureInfo.InvariantCulture);
				}
				ThresholdValueContainer warning = treeData.GetUserData(i, "AgeThresholdWarning") as ThresholdValueContainer;
				ThresholdValueContainer error = treeData.GetUserData(i, "AgeThresholdError") as ThresholdValueContainer;
				if (!complete || warning == null || error == null)
				{
					continue;
				}
				data[column++] = (int)warning.Value;
				data[column++] = (int)error.Value;
				csvExport.Append(data);
			}
			return csvExport.CsvData;
		}
	}
}
