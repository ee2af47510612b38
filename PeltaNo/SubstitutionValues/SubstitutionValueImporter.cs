using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.Wgw.Pf.Serializable;

using DeviceDriver;

namespace PeltaNo.SubstitutionValues
{
	/// <summary>
	/// Reads a CSV file written by SubstitutionValueExporter: per device (keyed by long tag) an
	/// InstrumentItemType with its substitution values. As the downstream period import, a file
	/// with any dropped record imports nothing.
	/// </summary>
	internal abstract class SubstitutionValueImporter
	{
		/// <summary>
		/// Asks for a file and reads it; an empty table on cancel, on a read error (after showing
		/// a message) or when any record was dropped.
		/// </summary>
		internal static Hashtable ImportFromCSVFile(IViewContainer viewContainer, CLabel labels)
		{
			Hashtable hashItems = new Hashtable();
			try
			{
				string fileName = SelectFileNameWithDialog();
				if (fileName != string.Empty)
				{
					using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
					{
						int dropped;
						hashItems = ParseCSVDataStream(sr, out dropped);
						if (dropped > 0)
						{
							CCommonUsed.ShowSdkErrorMessageBox(viewContainer.SDKManager, viewContainer.SdkModuleID,
								string.Format(LangText(labels.GetLabel(enumTLO.msg_number_dropped_records_in_import), viewContainer), dropped));
						}
					}
				}
			}
			catch (Exception e)
			{
				CCommonUsed.ShowSdkErrorMessageBox(viewContainer.SDKManager, viewContainer.SdkModuleID,
					LangText(labels.GetLabel(enumTLO.label_file_read_error), viewContainer) + " " + e.Message);
			}
			return hashItems;
		}

		private static string LangText(string text, IViewContainer viewContainer)
		{
			return ctrlCustomBase.LangText(text, viewContainer.SDKManager.DDInformation.LanguageIdentifier);
		}

		private static string SelectFileNameWithDialog()
		{
			string selectedFileName = string.Empty;
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = SubstitutionValueExporter._FileExtensionFilter;
			dlg.FilterIndex = 1;
			dlg.DefaultExt = CsvHelper._FileExtension;
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				selectedFileName = dlg.FileName;
			}
			return selectedFileName;
		}

		/// <summary>
		/// The devices of the CSV text by long tag; all dropped (an empty table) when any record
		/// could not be read or repeats a tag. A header that does not match throws FileLoadException.
		/// </summary>
		internal static Hashtable ParseCSVDataStream(TextReader reader, out int dropped)
		{
			Hashtable importedItemData = new Hashtable();
			object[] columnDefValues = { 0, 0, 1, 0, string.Empty, 0, 0f, 0, 0f, 0, 0f, 0, 0f, 0, 0f, (int)DefaultValues.ThresholdWarning, (int)DefaultValues.ThresholdError };
			// the device's identification is informative; the tag and the values are needed
			bool[] columnUse = { false, false, false, false, true, true, true, true, true, true, true, true, true, true, true, true, true };

			CsvImport csvImport = new CsvImport(SubstitutionValueExporter._HeaderColumns, SubstitutionValueExporter._ColumnsType, columnDefValues, columnUse);
			StreamReader sr = reader as StreamReader ?? new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(reader.ReadToEnd())), Encoding.UTF8);
			if (!csvImport.Start(sr))
			{
				throw new FileLoadException();
			}
			dropped = 0;
			while (!csvImport.Finished)
			{
				object[] columns = null;
				if (!csvImport.Next(out columns))
				{
					dropped++;
					continue;
				}
				InstrumentItemType newItem = new InstrumentItemType();
				int iColumn = 0;
				newItem.ExpandedDeviceTypeCode = (ushort)((int)columns[iColumn++] & 0xFFFF);
				newItem.DeviceId = (int)columns[iColumn++] & 0x00FFFFFF;
				newItem.IOCard = (int)columns[iColumn++];
				newItem.Channel = (int)columns[iColumn++];
				newItem.LongTag = Convert.ToString(columns[iColumn++]);
				if (newItem.LongTag == null || newItem.LongTag.Length > 32)
				{
					dropped++;
					continue;
				}
				DeviceSubstitutionValuesType values = new DeviceSubstitutionValuesType();
				bool valid = true;
				SubstitutionValueType[] read = new SubstitutionValueType[SubstitutionValueExporter._ValueColumns.Length];
				for (int v = 0; v < read.Length; v++)
				{
					int code = (int)columns[iColumn++];
					float userDefined = (float)columns[iColumn++];
					if (!Enum.IsDefined(typeof(SubstitutionValueCode), code) || float.IsNaN(userDefined))
					{
						valid = false;
					}
					read[v] = new SubstitutionValueType { SubstitutionValueCode = (SubstitutionValueCode)code, UserDefined = userDefined };
				}
				values.LoopCurrent = read[0];
				values.PV = read[1];
				values.SV = read[2];
				values.TV = read[3];
				values.QV = read[4];
				int warning = (int)columns[iColumn++];
				int error = (int)columns[iColumn++];
				if (!ThresholdValueContainer.IsThresholdValueInRanges((ushort)Math.Min(Math.Max(warning, 0), 65535)) || warning > 65535
					|| !ThresholdValueContainer.IsThresholdValueInRanges((ushort)Math.Min(Math.Max(error, 0), 65535)) || error > 65535)
				{
					valid = false;
				}
				values.WarningStaleThreshold = (ushort)Math.Min(Math.Max(warning, 0), 65535);
				values.WarningStaleThresholdSpecified = true;
				values.ErrorStaleThreshold = (ushort)Math.Min(Math.Max(error, 0), 65535);
				values.ErrorStaleThresholdSpecified = true;
				newItem.SubstitutionValues = values;

				if (!valid || importedItemData.ContainsKey(newItem.LongTag))
				{
					dropped++;
				}
				else
				{
					importedItemData.Add(newItem.LongTag, newItem);
				}
			}
			if (dropped > 0)
			{
				importedItemData.Clear();
			}
			return importedItemData;
		}
	}
}
