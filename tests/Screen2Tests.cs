using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PeltaNo;
using PeltaNo.SubstitutionValues;
using ZenbeFen.Wgw.Pf.Serializable;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Screens, part 2 (issue 7): the substitution value CSV rules, the format letters of the
    /// CSV columns, the substitution table's column names, and the grid members the screens use.
    /// </summary>
    public class Screen2Tests
    {
        private static readonly string[] Options = { "Keep", "NaN1", "NaN2", "Up", "Down", "Individual" };

        private static InstrumentItemType Device(string tag, int ioCard, int deviceId)
        {
            return new InstrumentItemType { LongTag = tag, IOCard = ioCard, Channel = 0, DeviceId = deviceId, ExpandedDeviceTypeCode = 0xE1A2 };
        }

        /// <summary>A table as the substitution value screen fills it: a row per device with its value containers.</summary>
        private static C1FlexGrid Table(params InstrumentItemType[] devices)
        {
            C1FlexGrid grid = new C1FlexGrid();
            grid.Rows.Count = 1;
            foreach (string name in new[] { "Name", "LoopCurrent", "PV", "SV", "TV", "QV", "AgeThresholdWarning", "AgeThresholdError" })
            {
                grid.Cols.Add().Name = name;
            }
            foreach (InstrumentItemType device in devices)
            {
                Row row = grid.Rows.Add();
                row.UserData = device;
                DeviceSubstitutionValuesType values = device.SubstitutionValues;
                grid.SetUserData(row.Index, "LoopCurrent", new SubstitutionValueContainer(device, ValueContainerType.LoopCurrent, values.LoopCurrent, Options));
                grid.SetUserData(row.Index, "PV", new SubstitutionValueContainer(device, ValueContainerType.PV, values.PV, Options));
                grid.SetUserData(row.Index, "SV", new SubstitutionValueContainer(device, ValueContainerType.SV, values.SV, Options));
                grid.SetUserData(row.Index, "TV", new SubstitutionValueContainer(device, ValueContainerType.TV, values.TV, Options));
                grid.SetUserData(row.Index, "QV", new SubstitutionValueContainer(device, ValueContainerType.QV, values.QV, Options));
                grid.SetUserData(row.Index, "AgeThresholdWarning", new ThresholdValueContainer(device, ValueContainerType.WarningThreshold, values.WarningStaleThreshold));
                grid.SetUserData(row.Index, "AgeThresholdError", new ThresholdValueContainer(device, ValueContainerType.ErrorThreshold, values.ErrorStaleThreshold));
            }
            return grid;
        }

        private static SubstitutionValueType Value(SubstitutionValueCode code, float userDefined = 0)
        {
            return new SubstitutionValueType { SubstitutionValueCode = code, UserDefined = userDefined };
        }

        private static DeviceSubstitutionValuesType Values(float pvUserDefined, ushort warning, ushort error)
        {
            return new DeviceSubstitutionValuesType
            {
                LoopCurrent = Value(SubstitutionValueCode.KeepLastValue),
                PV = Value(SubstitutionValueCode.UserDefined, pvUserDefined),
                SV = Value(SubstitutionValueCode.NaN1),
                TV = Value(SubstitutionValueCode.UserDefined, float.MaxValue),
                QV = Value(SubstitutionValueCode.UserDefined, float.MinValue),
                WarningStaleThreshold = warning,
                ErrorStaleThreshold = error,
            };
        }

        [Fact]
        public void CsvFormatLettersAreTheOnesCsvSupportReads()
        {
            Assert.Equal("x4", CsvFormatSpecifier.HexByte + "4");
            Assert.Equal("i", CsvFormatSpecifier.Integer.ToString());
            Assert.Equal("l", CsvFormatSpecifier.Long.ToString());
            Assert.Equal("s32", CsvFormatSpecifier.String + "32");
            CsvExport export = new CsvExport(new[] { "A", "B" }, new[] { CsvFormatSpecifier.HexByte + "4", CsvFormatSpecifier.Long.ToString() });
            export.Append(255, 4294967295L);
            Assert.Equal("A;B" + Environment.NewLine + "00FF;4294967295" + Environment.NewLine, export.CsvData);
        }

        [Fact]
        public void SubstitutionTableColumnNames()
        {
            Assert.Equal("PVUserDefined", TableColumns.GetColumnNameForUserDefinedValue("PV"));
            Assert.Equal("PV", TableColumns.GetColumnNameFromUserDefined("PVUserDefined"));
            Assert.True(TableColumns.IsUserDefinedValue("LoopCurrentUserDefined"));
            Assert.False(TableColumns.IsUserDefinedValue("PV"));
            Assert.True(TableColumns.IsSubstitutionValue("QV"));
            Assert.True(TableColumns.IsThresholdValue("AgeThresholdError"));
            Assert.False(TableColumns.IsThresholdValue("PV"));
        }

        [Fact]
        public void SubstitutionValuesCsvExportReadsBack()
        {
            InstrumentItemType pt = Device("PT-101", 1, 0x123456);
            pt.SubstitutionValues = Values(12.5f, 200, 400);
            InstrumentItemType tt = Device("TT-102", 2, 0x0000AB);
            tt.SubstitutionValues = Values(-3.25f, 150, 300);
            InstrumentItemType host = Device("HOST", 251, 1);
            host.SubstitutionValues = Values(1, 150, 300);

            string csv = SubstitutionValueExporter.CreateCsvData(Table(pt, tt, host));
            string[] lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length); // the header and two devices (not the host's card 251)
            Assert.StartsWith("ExpandedDeviceTypeCode;DeviceId;IO-Card;Channel;LongTag;AVCode;AVUserValue;PVCode", lines[0]);
            Assert.StartsWith("E1A2;123456;1;0;PT-101;0;0;3;12.5;1;0;3;", lines[1]);

            int dropped;
            Hashtable read = SubstitutionValueImporter.ParseCSVDataStream(new StringReader(csv), out dropped);
            Assert.Equal(0, dropped);
            Assert.Equal(2, read.Count);
            DeviceSubstitutionValuesType back = ((InstrumentItemType)read["PT-101"]).SubstitutionValues;
            Assert.Equal(SubstitutionValueCode.UserDefined, back.PV.SubstitutionValueCode);
            Assert.Equal(12.5f, back.PV.UserDefined);
            Assert.Equal(SubstitutionValueCode.NaN1, back.SV.SubstitutionValueCode);
            Assert.Equal(float.MaxValue, back.TV.UserDefined); // upscale comes back exactly
            Assert.Equal(float.MinValue, back.QV.UserDefined); // downscale too
            Assert.Equal(200, back.WarningStaleThreshold);
            Assert.Equal(400, back.ErrorStaleThreshold);
            Assert.Equal(-3.25f, ((InstrumentItemType)read["TT-102"]).SubstitutionValues.PV.UserDefined);
        }

        [Fact]
        public void SubstitutionValuesCsvImportRefusesBadRecords()
        {
            InstrumentItemType pt = Device("PT-101", 1, 5);
            pt.SubstitutionValues = Values(1, 200, 400);
            string csv = SubstitutionValueExporter.CreateCsvData(Table(pt));
            int dropped;

            // a repeated tag: the whole file is refused
            Hashtable read = SubstitutionValueImporter.ParseCSVDataStream(new StringReader(csv + csv.Split('\n')[1] + "\n"), out dropped);
            Assert.Equal(1, dropped);
            Assert.Empty(read);

            // a threshold below 100 and an unknown code
            string bad = csv.Replace(";200;400", ";50;400");
            read = SubstitutionValueImporter.ParseCSVDataStream(new StringReader(bad), out dropped);
            Assert.Equal(1, dropped);
            Assert.Empty(read);

            // another header: not a substitution value file
            Assert.Throws<FileLoadException>(() => SubstitutionValueImporter.ParseCSVDataStream(new StringReader("A;B\n1;2\n"), out dropped));
        }

        [Fact]
        public void GridComboListEditorAndEnterCell()
        {
            using (Form form = new Form())
            {
                C1FlexGrid grid = new C1FlexGrid { Dock = DockStyle.Fill, AllowEditing = true };
                form.Controls.Add(grid);
                form.Show();
                grid.Rows.Count = 3;
                grid.Cols.Count = 2;
                grid.Cols[1].ComboList = "Keep|NaN1|Up";
                int entered = 0;
                grid.EnterCell += delegate { entered++; };
                grid.Select(1, 1);
                Assert.Equal(1, entered);
                Assert.True(grid.StartEditing(1, 1));
                ComboBox combo = Assert.IsType<ComboBox>(grid.Editor);
                Assert.Equal(new object[] { "Keep", "NaN1", "Up" }, new ArrayList(combo.Items).ToArray());
                combo.Text = "Up";
                Assert.True(grid.FinishEditing());
                Assert.Equal("Up", grid[1, 1]);
                TextBox rowEditor = new TextBox();
                grid.Rows[2].Editor = rowEditor;
                Assert.True(grid.StartEditing(2, 1));
                Assert.Same(rowEditor, grid.Editor);
                grid.FinishEditing(true);
            }
        }
    }
}
