/*
 * xUnit tests that open the DTM's configuration screens inside a GUI container connected to a
 * simulated frame session. They drive the screens' private handlers and fields by reflection
 * (Call, Field, Pump and RowOf come from UiHelpers) and check that edits, imports, exports and
 * mouse actions reach the simulated gateway or the frame's variables. Most tests follow one order:
 * OnlineFrame, then Screen, then Pump until the grid is filled, then an edit, then apply, then
 * Pump until the gateway shows the new value. The tests at the end need no frame: they build a
 * substitution grid in memory and check the CSV exporter and importer against each other. Each
 * test registers its sessions and forms in the instance lists, and Dispose releases them
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CWGUICONTAINER;
using Frame;
using Frame.Gateway;
using PeltaNo;
using PeltaNo.SubstitutionValues;
using ZenbeFen.Wgw.Pf.Serializable;
using Xunit;
using static Tests.UiHelpers;

namespace Tests
{
    /// <summary>
    /// Screens, part 2: the substitution value CSV rules, the format letters of the
    /// CSV columns, the substitution table's column names, and the grid members the screens use.
    /// </summary>
    public class Screen2Tests : IDisposable
    {
        /// <summary>
        /// Every session a test opens is added here, so Dispose can release it after the forms that
        /// use it.
        /// </summary>
        private readonly List<FrameSession> _sessions = new List<FrameSession>();
        /// <summary>
        /// Forms created by Screen. Dispose releases the containers on them before disposing each
        /// form.
        /// </summary>
        private readonly List<Form> _forms = new List<Form>();

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so these lists
        /// only ever hold one test's forms and sessions.
        /// </summary>
        public void Dispose()
        {
            Pump(() => false, 300); // the screens' last answers (sent to the window thread) arrive first
            // Forms go first: each container is told to PrepareToRelease while the session behind
            // it is still alive, and only then is the form disposed.
            foreach (Form form in _forms)
            {
                foreach (EHSWG70GUIContainer c in form.Controls.OfType<EHSWG70GUIContainer>())
                {
                    c.PrepareToRelease();
                }
                form.Dispose();
            }
            // Sessions are disposed last, once no screen is left to use them.
            foreach (FrameSession session in _sessions)
            {
                session.Dispose();
            }
        }

        #region Screen helpers (as in ScreenTests: the container creates the screen for an online frame)

        /// <summary>
        /// Starts a simulated frame with a 20 s timeout and puts it online, asserting both the
        /// start and the "connect: ok" reply.
        /// </summary>
        private FrameSession OnlineFrame()
        {
            FrameSession session = new FrameSession { TimeoutMs = 20000 };
            // Registered before Start is asserted, so Dispose still cleans up a session whose
            // start failed.
            _sessions.Add(session);
            Assert.True(session.Start());
            Assert.Contains("connect: ok", session.Execute("online"));
            return session;
        }

        /// <summary>The screen of the class in the function's menu tree, as the container creates it.</summary>
        private T Screen<T>(FrameSession frame, int functionId, string menu = null) where T : Control
        {
            // The form is shown before the container is initialised, so the screen is built inside
            // a real, visible window of this size.
            Form form = new Form { Width = 1100, Height = 700 };
            _forms.Add(form);
            EHSWG70GUIContainer container = new EHSWG70GUIContainer { Dock = DockStyle.Fill };
            form.Controls.Add(container);
            form.Show();
            // The function id picks what the container opens: these tests use 2 for the online
            // screens, 4 for the offline topology, 9 for the topology configuration, and 33 and 34
            // for the address screens.
            Assert.True(container.Init(frame.Dtm, "screen2-test", FrameSession.FunctionCall(functionId)));
            Pump(() => true);
            // With a menu name, the container opens that menu and the screen is the last menu
            // element of type T. Without one, ShowMenuElement creates the element by the class
            // name and must not return null.
            if (menu != null)
            {
                Assert.True(container.ShowMenu(menu), menu);
                Pump(() => true);
                return (T)container.MenuElements.Last(e => e is T);
            }
            T screen = (T)container.ShowMenuElement(typeof(T).Name);
            Assert.NotNull(screen);
            return screen;
        }

        /// <summary>
        /// Joins the column's cell texts from row 1 on (row 0 is the header), separated by '|'. It
        /// only builds assertion messages, so a failure shows what the grid held. Example: rows
        /// "A", "B" and an empty cell give "A|B|".
        /// </summary>
        private static string Texts(C1FlexGrid grid, string column)
        {
            List<string> texts = new List<string>();
            for (int r = 1; r < grid.Rows.Count; r++)
            {
                texts.Add(Convert.ToString(grid[r, column]));
            }
            return string.Join("|", texts);
        }

        /// <summary>A left mouse-down on the centre of a cell, given to the grid's MouseDown handler of the control.</summary>
        private static void MouseDownOn(object control, string handler, C1FlexGrid grid, int row, string column)
        {
            // ShowCell scrolls the cell into view and DoEvents lets the grid lay itself out, so
            // GetCellRect returns the cell's current on-screen rectangle.
            grid.ShowCell(row, grid.Cols[column].Index);
            Application.DoEvents();
            System.Drawing.Rectangle rect = grid.GetCellRect(row, grid.Cols[column].Index);
            // The handler is invoked by name with the grid as sender and a left click at the
            // rectangle's centre. Example: a rectangle with X 100 and width 80 gives x = 140.
            Call(control, handler, grid, new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0));
        }

        #endregion

        [Fact]
        public void Job18_WhiteList_ShowsTheGatewaysListAndDeletesADevice()
        {
            FrameSession frame = OnlineFrame();
            PeltaNo.WhiteList.WhiteListTableControl screen = Screen<PeltaNo.WhiteList.WhiteListTableControl>(frame, 2);
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "treeData");
            // The screen fills the grid asynchronously, so the test first waits for the device row
            // and then for its Whitelisted cell to hold true. Both messages show the column texts
            // if the wait fails.
            Assert.True(Pump(() => RowOf(grid, "ExtendendId", "E2B40B0017") > 0), Texts(grid, "ExtendendId"));
            Assert.True(Pump(() => true.Equals(grid[RowOf(grid, "ExtendendId", "E2B40B0017"), "Whitelisted"])), Texts(grid, "ExtendendId") + " / " + Texts(grid, "Whitelisted"));
            // The row is saved before the delete, because the click must target exactly this row.
            int tt = RowOf(grid, "ExtendendId", "E2B40B0017");
            // The simulated gateway starts with four white-listed devices, and the delete must
            // bring the count down to three.
            Assert.Equal(4, frame.Gateway.WhiteList.Count);

            // A click on the delete icon removes the device from the gateway's list; the table is read again.
            Assert.True(Pump(() => Field<Button>(screen, "RefreshButton").Enabled), "buttons enabled");
            MouseDownOn(screen, "treeData_MouseDown", grid, tt, "Delete");
            Assert.True(Pump(() => frame.Gateway.WhiteList.Count == 3), "gateway list " + frame.Gateway.WhiteList.Count);
            // The gateway's unique_id is compared after removing dashes and upper-casing, so it
            // matches the grid's form of the id.
            Assert.DoesNotContain(frame.Gateway.WhiteList, w => w["unique_id"].Replace("-", "").ToUpperInvariant() == "E2B40B0017");

            // Refresh: the row of the deleted device is no longer white listed.
            Field<Button>(screen, "RefreshButton").PerformClick();
            // After Refresh the device's row is still there but is no longer marked, so the screen
            // reread the list instead of dropping the row.
            Assert.True(Pump(() => RowOf(grid, "ExtendendId", "E2B40B0017") > 0 && !true.Equals(grid[RowOf(grid, "ExtendendId", "E2B40B0017"), "Whitelisted"])), Texts(grid, "Whitelisted"));
            // Another device keeps its mark, which shows that only the clicked device was removed.
            Assert.Equal(true, grid[RowOf(grid, "ExtendendId", "E1A10A0001"), "Whitelisted"]);
        }
        /// <summary>
        /// Six option labels handed to every SubstitutionValueContainer that Table builds. Their
        /// order and meaning are up to the container.
        /// </summary>
        private static readonly string[] Options = { "Keep", "NaN1", "NaN2", "Up", "Down", "Individual" };

        /// <summary>
        /// Builds an instrument item on channel 0 with expanded device type code 0xE1A2. The export
        /// test expects this code as the first CSV field "E1A2", and DeviceId 0x123456 as "123456".
        /// </summary>
        private static InstrumentItemType Device(string tag, int ioCard, int deviceId)
        {
            return new InstrumentItemType { LongTag = tag, IOCard = ioCard, Channel = 0, DeviceId = deviceId, ExpandedDeviceTypeCode = 0xE1A2 };
        }

        /// <summary>A table as the substitution value screen fills it: a row per device with its value containers.</summary>
        private static C1FlexGrid Table(params InstrumentItemType[] devices)
        {
            // Only the fixed header row is left, so device rows start at index 1, which Texts and
            // RowOfDevice both expect.
            C1FlexGrid grid = new C1FlexGrid();
            grid.Rows.Count = 1;
            // The column names match the ones the screen's own grid uses (see "PV" and
            // "AgeThresholdError" in the screen tests), because the exporter is run on both kinds
            // of grid.
            foreach (string name in new[] { "Name", "LoopCurrent", "PV", "SV", "TV", "QV", "AgeThresholdWarning", "AgeThresholdError" })
            {
                grid.Cols.Add().Name = name;
            }
            foreach (InstrumentItemType device in devices)
            {
                Row row = grid.Rows.Add();
                // The device is stored as the row's UserData, which is what RowOfDevice searches
                // by.
                row.UserData = device;
                DeviceSubstitutionValuesType values = device.SubstitutionValues;
                // Each value cell gets a container as user data: five substitution containers
                // built with Options, then two threshold containers for the warning and error
                // stale thresholds.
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

        /// <summary>
        /// UserDefined defaults to 0, which is the value carried for codes other than UserDefined.
        /// </summary>
        private static SubstitutionValueType Value(SubstitutionValueCode code, float userDefined = 0)
        {
            return new SubstitutionValueType { SubstitutionValueCode = code, UserDefined = userDefined };
        }

        /// <summary>
        /// Builds one set that covers the cases the CSV test checks: KeepLastValue for LoopCurrent,
        /// a chosen user value for PV, NaN1 for SV, and the float extremes for TV and QV. An export
        /// followed by an import must keep these exactly.
        /// </summary>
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

        /// <summary>
        /// Single throws unless exactly one simulated sub-device carries this long tag, so a
        /// duplicate or missing tag fails the test at the lookup.
        /// </summary>
        private static SubDevice Device(FrameSession frame, string tag)
        {
            return frame.Gateway.SubDevices.Single(d => d["long_tag"] == tag);
        }

        /// <summary>
        /// Finds a row by the device object in its UserData, not by cell text. It returns -1 when
        /// the device is absent, so callers test for a value greater than 0.
        /// </summary>
        private static int RowOfDevice(C1FlexGrid grid, string tag)
        {
            for (int r = 1; r < grid.Rows.Count; r++)
            {
                InstrumentItemType item = grid.Rows[r].UserData as InstrumentItemType;
                if (item != null && item.LongTag == tag)
                {
                    return r;
                }
            }
            return -1;
        }

        /// <summary>Edits a cell as the user does (start, type, finish: the grid's AfterEdit follows).</summary>
        private static void Edit(C1FlexGrid grid, int row, string column, string text)
        {
            // Both steps are asserted with the column name as the message, so a read-only cell
            // fails here. FinishEditing commits the editor text into the cell.
            Assert.True(grid.StartEditing(row, grid.Cols[column].Index), column);
            grid.Editor.Text = text;
            Assert.True(grid.FinishEditing(), column);
        }

        /// <summary>The CSV text with one field of the line of a long tag replaced.</summary>
        private static string ReplaceField(string csv, string tag, int field, string value)
        {
            // The first line, the header, is skipped. Each later line that contains the tag
            // anywhere and has more than `field` fields gets that field replaced. Example: field
            // 16 of a substitution line is the error threshold, so "...;500;240" becomes
            // "...;500;999".
            string[] lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(';');
                if (fields.Length > field && lines[i].Contains(tag))
                {
                    fields[field] = value;
                    lines[i] = string.Join(";", fields);
                }
            }
            return string.Join(Environment.NewLine, lines);
        }

        [Fact]
        public void Job18_SubstitutionValues_EditApplyExportImport_ReachTheGateway()
        {
            FrameSession frame = OnlineFrame();
            SubstitutionValueTableControl screen = Screen<SubstitutionValueTableControl>(frame, 2);
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "treeData");
            // Looks the row up again on every call, so it can be polled while the screen is still
            // filling the grid. It returns null until the row and its PV container exist.
            Func<string, SubstitutionValueContainer> pv = tag => RowOfDevice(grid, tag) > 0 ? grid.GetUserData(RowOfDevice(grid, tag), "PV") as SubstitutionValueContainer : null;
            // Waits until the PV container holds a value read from the gateway, not only an empty
            // container.
            Assert.True(Pump(() => pv("TT-102 Temperature outlet") != null && pv("TT-102 Temperature outlet").Value != null), "the gateway's substitution values");
            // The simulated gateway gives TT-102 a PV user value of -40 and an error threshold of
            // 240. Later steps change these starting values.
            Assert.Equal(-40f, pv("TT-102 Temperature outlet").Value.UserDefined);
            Assert.Equal("240", Convert.ToString(grid[RowOfDevice(grid, "TT-102 Temperature outlet"), "AgeThresholdError"]));
            Button apply = Field<Button>(screen, "ApplyButton");
            Assert.True(Pump(() => Field<Button>(screen, "RefreshButton").Enabled), "ready");

            // Edit the warning threshold of TT-102 (the first device row is not editable), apply: command 181 stores it.
            Edit(grid, RowOfDevice(grid, "TT-102 Temperature outlet"), "AgeThresholdWarning", "500");
            // An edit marks the dataset modified, which enables Apply.
            Assert.True(apply.Enabled, "apply after an edit");
            // The click handler is invoked directly, with the button as sender.
            Call(screen, "ApplyButtonClicked", apply, EventArgs.Empty);
            // The gateway is written asynchronously, so the test polls the sub-device's stored
            // warning threshold until it reads "500".
            Assert.True(Pump(() => Device(frame, "TT-102 Temperature outlet")["substitution_warning_threshold"] == "500"), Device(frame, "TT-102 Temperature outlet")["substitution_warning_threshold"]);
            // Apply is disabled again once the write is done, so this confirms the screen
            // considers the data clean.
            Assert.True(Pump(() => !apply.Enabled), "applied");

            // Export (the CSV text the export button writes), change TT-102's error threshold in the file, import it, apply.
            string file = Path.Combine(Path.GetTempPath(), "s2b-substitution-" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                string csv = SubstitutionValueExporter.CreateCsvData(grid);
                Assert.Contains(";TT-102 Temperature outlet;", csv);
                // The warning threshold just applied (500) followed by the error threshold (240)
                // are the last two fields of TT-102's line.
                Assert.Contains(";500;240", csv);
                // Fields are counted from 0: five identity fields (0 to 4), then the code/value
                // pairs of AV, PV, SV, TV and QV (5 to 14), then the warning (15) and error (16)
                // thresholds. So 999 replaces 240.
                File.WriteAllText(file, ReplaceField(csv, "TT-102 Temperature outlet", 16, "999"));
                Hashtable imported;
                int dropped;
                using (StreamReader reader = new StreamReader(file, System.Text.Encoding.UTF8))
                {
                    // The file is read back as UTF-8. `dropped` counts refused records, and this
                    // edited file must have none.
                    imported = SubstitutionValueImporter.ParseCSVDataStream(reader, out dropped);
                }
                Assert.Equal(0, dropped);
                // The parsed items are handed to the screen's private method that copies matching
                // devices into the grid. The grid is updated at once, before anything reaches the
                // gateway.
                Call(screen, "ApplyMatchedImportedInstrumentItems", imported);
                Assert.Equal("999", Convert.ToString(grid[RowOfDevice(grid, "TT-102 Temperature outlet"), "AgeThresholdError"]));
                Assert.True(apply.Enabled, "apply after an import");
                Call(screen, "ApplyButtonClicked", apply, EventArgs.Empty);
                Assert.True(Pump(() => Device(frame, "TT-102 Temperature outlet")["substitution_error_threshold"] == "999"), Device(frame, "TT-102 Temperature outlet")["substitution_error_threshold"]);
                // The imported line also carried the warning threshold 500 that was applied
                // earlier, so the gateway keeps it.
                Assert.Equal("500", Device(frame, "TT-102 Temperature outlet")["substitution_warning_threshold"]);
                Assert.True(Pump(() => !apply.Enabled && Field<Button>(screen, "RefreshButton").Enabled), "applied from the file");
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Job15_ModbusInputRegister_ShowsTheMapImportsAndWritesToTheGateway()
        {
            FrameSession frame = OnlineFrame();
            // The swap option is set before the screen opens. The write after the import must
            // carry it (checked below).
            frame.Gateway.Values["modbus_swap"] = "1";
            ctrlModBusList screen = Screen<ctrlModBusList>(frame, 2, "Input Register");
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "_modBusTable");
            SubDevice pt = Device(frame, "PT-101 Pressure inlet");
            // Register type 3 is the same type used to select `entry` below and written in the
            // import records.
            string[] before = Registers(pt, 3);
            Assert.NotEmpty(before);
            // The grid shows the gateway's input registers in GUI numbering (device register + 1).
            string firstGui = (int.Parse(before[0]) + 1).ToString();
            Assert.True(Pump(() => Enumerable.Range(1, grid.Rows.Count - 1).Any(r => Convert.ToString(grid[r, "LONGTAG"]) == "PT-101 Pressure inlet" && Convert.ToString(grid[r, "REGISTER"]) == firstGui)),
                Texts(grid, "LONGTAG") + " / " + Texts(grid, "REGISTER"));
            // The first type 3 mapping of PT-101. Its information and mapping codes are reused in
            // the import records, so only the register changes.
            HartValues entry = pt.ModbusMap.First(m => m["register_type"] == "3");
            // The Value column shows the information code's text, not its number.
            string value = Convert.ToString(grid[RowOf(grid, "REGISTER", firstGui), "INFOCODE"]);
            // The cell must begin with a non-digit, so a raw number shown as text fails.
            Assert.True(value.Length > 0 && !char.IsDigit(value[0]), value);

            // Import (the routine the import button calls) a file that moves PT-101's input registers to 301, then apply.
            string file = Path.Combine(Path.GetTempPath(), "s2c-modbus-" + Guid.NewGuid().ToString("N") + ".csv");
            // Each record: long tag and GUI register of one of PT-101's input register mappings.
            Action<string[][]> import = records =>
            {
                // Each record gets a dummy type code and device id, card 1, channel 0, register
                // type 3 and the codes from `entry`. The rows are matched by long tag.
                File.WriteAllText(file, "ExpandedDeviceTypeCode;DeviceId;IO-Card;Channel;LongTag;Register;RegisterType;InformationCode;MappingCode" + Environment.NewLine
                    + string.Concat(records.Select(r => "0000;000000;1;0;" + r[0] + ";" + r[1] + ";3;" + entry["information_code"] + ";" + entry["mapping_code"] + Environment.NewLine)));
                using (StreamReader reader = new StreamReader(file, System.Text.Encoding.UTF8))
                {
                    // LoadModBusList is the screen's private reader behind the import button. It
                    // replaces the grid's entries with the file's records.
                    Call(screen, "LoadModBusList", reader);
                }
            };
            try
            {
                import(new[] { new[] { "PT-101 Pressure inlet", "301" } });
                Assert.True(RowOf(grid, "REGISTER", "301") > 0, Texts(grid, "REGISTER"));
                Assert.Equal("PT-101 Pressure inlet", Convert.ToString(grid[RowOf(grid, "REGISTER", "301"), "LONGTAG"]));
                // Invoked with a null sender, which the handler accepts in this test.
                Call(screen, "btnapply_Click", null, EventArgs.Empty);
                // The gateway must end with exactly one type 3 register, 300, which is the GUI 301
                // minus 1.
                Assert.True(Pump(() => Registers(Device(frame, "PT-101 Pressure inlet"), 3).SequenceEqual(new[] { "300" })),
                    string.Join(",", Registers(Device(frame, "PT-101 Pressure inlet"), 3)));
                // Written with the gateway's swap option.
                Assert.Equal("1", Device(frame, "PT-101 Pressure inlet").ModbusMap.First(m => m["register_type"] == "3")["swap_option"]);
                // Two devices on one register, a third between them in the file: the overlap is found.
                import(new[] { new[] { "WA-103 Adapter", "401" }, new[] { "TT-102 Temperature outlet", "450" }, new[] { "PT-101 Pressure inlet", "401" } });
                // WA-103 and PT-101 share 401 but are not next to each other in the file. The
                // screen's table check must still mark the table as not correct.
                Assert.False(Field<bool>(screen, "_isTableCorrect"), Texts(grid, "LONGTAG") + " / " + Texts(grid, "REGISTER"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Job15_ModbusGenerate_AlphabeticalFromTheStartRegister_WrittenToTheGateway()
        {
            FrameSession frame = OnlineFrame();
            ctrlModBusList screen = Screen<ctrlModBusList>(frame, 2, "Input Register");
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "_modBusTable");
            // Waits until the grid has read the gateway's devices before generating.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0), Texts(grid, "LONGTAG"));

            // Default values (start register 13), alphabetical order: each device's block follows the previous one.
            Call(screen, "btngeneratedefault_Click", null, EventArgs.Empty);
            // The test relies on entry 1 of this box being the alphabetical generation order.
            Field<ComboBox>(screen, "comboBoxGenerationOrder").SelectedIndex = 1;
            Call(screen, "btngenerate_Click", null, EventArgs.Empty);
            // Pairs of long tag and register for device rows with a register set. Rows without an
            // InstrumentItemType in UserData and empty registers are left out.
            List<KeyValuePair<string, int>> rows = Enumerable.Range(1, grid.Rows.Count - 1)
                .Where(r => grid.Rows[r].UserData is InstrumentItemType && Convert.ToString(grid[r, "REGISTER"]) != string.Empty)
                .Select(r => new KeyValuePair<string, int>(Convert.ToString(grid[r, "LONGTAG"]), int.Parse(Convert.ToString(grid[r, "REGISTER"])))).ToList();
            // The lowest generated register equals the default start register, 13.
            Assert.Equal(13, rows.Min(r => r.Value));
            // Tags starting with "GW" are left out. The remaining tags are ordered by each one's
            // lowest register, which gives the order of the devices' blocks, and that must equal
            // an ordinal sort of the tags. Example: PT-101, then TT-102, then WA-103.
            List<string> byFirstRegister = rows.Where(r => !r.Key.StartsWith("GW")).GroupBy(r => r.Key).OrderBy(g => g.Min(r => r.Value)).Select(g => g.Key).ToList();
            Assert.Equal(byFirstRegister.OrderBy(t => t, StringComparer.Ordinal), byFirstRegister);
            // The generated rows are also listed in rising register order.
            Assert.Equal(rows.Select(r => r.Value).OrderBy(v => v), rows.Select(r => r.Value)); // the grid is sorted by register

            Call(screen, "btnapply_Click", null, EventArgs.Empty);
            // The first device's block starts at GUI 13, so the gateway must hold device register
            // 12.
            Assert.True(Pump(() => Registers(Device(frame, byFirstRegister[0]), 3).Contains("12")),
                string.Join(",", Registers(Device(frame, byFirstRegister[0]), 3)));
        }

        [Fact]
        public void Job15_ModbusGenerate_AllCmd48DeviceStates_ThirteenRegistersADevice()
        {
            FrameSession frame = OnlineFrame();
            ctrlModBusList screen = Screen<ctrlModBusList>(frame, 2, "Input Register");
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "_modBusTable");
            // The generate table holds the information codes the generator assigns to each device.
            C1FlexGrid values = Field<C1FlexGrid>(screen, "_generateTable");
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0), Texts(grid, "LONGTAG"));

            // The user picks "All CMD48 Device States" as the only value of the generate table.
            Call(screen, "btngeneratedefault_Click", null, EventArgs.Empty);
            // Removes rows 1 to Count-2, keeping the header and the last row, which moves to index
            // 1. Example: with 5 rows, rows 1 to 3 go and the old row 4 becomes row 1.
            values.Rows.RemoveRange(1, values.Rows.Count - 2);
            string[] labels = Field<string[]>(screen, "_infoMappingCodeLabels");
            // The label and code arrays are parallel, so the label for a code is found at that
            // code's index in _InfoMappingCodesAll.
            values[1, "INFOCODE"] = labels[Array.IndexOf(Field<int[]>(screen, "_InfoMappingCodesAll"), 0x01FF)];
            // The cell was set in code rather than edited, so the screen's after-edit handler is
            // called by hand for that row and column.
            Call(screen, "GenerateTableAfterEdit", values, new RowColEventArgs(1, values.Cols["INFOCODE"].Index));
            Call(screen, "btngenerate_Click", null, EventArgs.Empty);
            // Each device gets the status registers of mapping codes 0 to 12.
            string status = labels[Array.IndexOf(Field<int[]>(screen, "_InfoMappingCodesAll"), 0x0100)];
            IEnumerable<string> codes = Enumerable.Range(1, grid.Rows.Count - 1)
                .Where(r => Convert.ToString(grid[r, "LONGTAG"]) == "TT-102 Temperature outlet" && Convert.ToString(grid[r, "INFOCODE"]) == status)
                .Select(r => Convert.ToString(grid[r, "MAPPINGCODE"]));
            // Codes 0 to 12 must each appear once. They are sorted as numbers, because a string
            // sort would put "10" before "2".
            Assert.Equal(Enumerable.Range(0, 13).Select(c => c.ToString()), codes.OrderBy(c => int.Parse(c)));
        }

        [Fact]
        public void Job18_DownstreamCommunication_EditDisableImport_ReachTheGateway()
        {
            FrameSession frame = OnlineFrame();
            PeltaNo.DownstreamCommunication.DownstreamCommunicationTableControl screen = Screen<PeltaNo.DownstreamCommunication.DownstreamCommunicationTableControl>(frame, 2);
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "treeData");
            const string wa = "WA-103 Adapter", pt = "PT-101 Pressure inlet";
            // Reads the UploadPeriodContainer from the "Upload Period" cell. It returns null until
            // the device's row exists.
            Func<string, PeltaNo.DownstreamCommunication.UploadPeriodContainer> period = tag => RowOfDevice(grid, tag) > 0
                ? grid.GetUserData(RowOfDevice(grid, tag), "Upload Period") as PeltaNo.DownstreamCommunication.UploadPeriodContainer : null;
            Assert.True(Pump(() => period(wa) != null && period(wa).Value == TimeSpan.FromSeconds(5)), "the gateway's period of WA-103 (160000/32 ms)");
            Assert.True(Pump(() => Field<Button>(screen, "RefreshButton").Enabled), "ready");
            Button apply = Field<Button>(screen, "ApplyButton");

            // Edit WA-103's upload period to 2 s, apply: command 183 stores 64000 (1/32 ms).
            Edit(grid, RowOfDevice(grid, wa), "Upload Period", "00:00:02");
            Assert.True(apply.Enabled, "apply after an edit");
            Call(screen, "ApplyButtonClicked", apply, EventArgs.Empty);
            Assert.True(Pump(() => Device(frame, wa)["downstream_publishing_period"] == "64000"), Device(frame, wa)["downstream_publishing_period"]);
            Assert.True(Pump(() => !apply.Enabled && Field<Button>(screen, "RefreshButton").Enabled), "applied");

            // A click in the Disable column switches WA-103's downstream communication off.
            MouseDownOn(screen, "treeData_MouseDown", grid, RowOfDevice(grid, wa), "Disable");
            Assert.Equal(TimeSpan.Zero, period(wa).Value);
            Call(screen, "ApplyButtonClicked", apply, EventArgs.Empty);
            // The period written for a disabled device is 0.
            Assert.True(Pump(() => Device(frame, wa)["downstream_publishing_period"] == "0"), Device(frame, wa)["downstream_publishing_period"]);
            Assert.True(Pump(() => !apply.Enabled && Field<Button>(screen, "RefreshButton").Enabled), "disabled");

            // Import (the routine the import workflow reads the chosen file with): PT-101 at 3 s, HART index 1, 2 variables.
            string file = Path.Combine(Path.GetTempPath(), "s2c-downstream-" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                string header = "ExpandedDeviceTypeCode;DeviceId;IO-Card;Channel;LongTag;DownstreamMessageNumber;DownstreamPublishingPeriod;IndexOfFirstDiscreteVariable;NumberOfDiscreteVariables" + Environment.NewLine;
                // Writes the header and one record to the file, then calls the import workflow's
                // private static parser through reflection. The parser gets the reader, the
                // screen's view container (through its property getter) and the screen's _labels.
                Func<string, Hashtable> parse = record =>
                {
                    File.WriteAllText(file, header + record + Environment.NewLine);
                    using (StreamReader reader = new StreamReader(file, System.Text.Encoding.UTF8))
                    {
                        return (Hashtable)typeof(PeltaNo.DownstreamCommunication.Workflows.DownstreamCommunicationImportWorkflow)
                            .GetMethod("ParseCSVDataStream", BindingFlags.Static | BindingFlags.NonPublic)
                            .Invoke(null, new object[] { reader, Call(screen, "get_ViewContainer"), Field<object>(screen, "_labels") });
                    }
                };
                // A malformed record is refused with the DTM's text, not its key.
                Assert.Empty(parse("0000;000000;1;0;" + pt + ";0;three;1;2").Keys.Cast<object>());
                Assert.Contains("* message box: The import contained 1 wrong records which were not imported!", frame.Log);
                // 96000 units of 1/32 ms is 3000 ms, so the grid must show 3 s.
                Hashtable imported = parse("0000;000000;1;0;" + pt + ";0;96000;1;2");
                Assert.Single(imported.Keys.Cast<object>());
                // The callback forwards the modified state to the screen, which is what enables
                // Apply after the import.
                PeltaNo.DownstreamCommunication.DownstreamCommunicationDataController.ApplyMatchedImportedInstrumentItems(grid, imported, b => Call(screen, "OnSetDatasetModifiedState", b));
                Assert.Equal(TimeSpan.FromSeconds(3), period(pt).Value);
                Call(screen, "ApplyButtonClicked", apply, EventArgs.Empty);
                Assert.True(Pump(() => Device(frame, pt)["downstream_publishing_period"] == "96000"), Device(frame, pt)["downstream_publishing_period"]);
                // The index of the first variable (1) and the number of variables (2) come from
                // the record's last two fields.
                Assert.Equal("1", Device(frame, pt)["downstream_first_variable_index"]);
                Assert.Equal("2", Device(frame, pt)["downstream_number_of_variables"]);
                Assert.True(Pump(() => !apply.Enabled && Field<Button>(screen, "RefreshButton").Enabled), "applied from the file");
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Job17_DeviceAddress_TheScreenRenamesTheChangedDevice()
        {
            FrameSession frame = OnlineFrame();
            // Function 34 opens the device address screen on the online frame.
            ctrlDeviceAddress screen = Screen<ctrlDeviceAddress>(frame, 34);
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "gridData");
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0), Texts(grid, "LONGTAG"));
            // Only this cell is changed, directly, with no editor involved.
            grid[RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "LONGTAG"] = "TT-102 NEW TAG";
            Call(screen, "btDownload_Click", null, EventArgs.Empty);
            // Only the changed device is sent; the DTM writes its new tag to the sub-device (22 in 77).
            Assert.True(Pump(() => frame.Gateway.SubDevices.Any(d => d["long_tag"].TrimEnd() == "TT-102 NEW TAG")), frame.GetValue("var_sub_device_write_address_data"));
            // The write data must not mention the unchanged PT-101.
            Assert.DoesNotContain("PT-101", frame.GetValue("var_sub_device_write_address_data"));
        }

        [Fact]
        public void Job17_DtmAddress_TheScreensWriteRenamesTheChildDtm()
        {
            // This frame is not put online. Instead "scan" and "add 1 2" give it child DTMs, and
            // the first child carries PT-101.
            FrameSession frame = new FrameSession { TimeoutMs = 20000 };
            _sessions.Add(frame);
            Assert.True(frame.Start());
            frame.Execute("scan");
            frame.Execute("add 1 2");
            // Function 33 opens the DTM address screen.
            ctrlDtmAddress screen = Screen<ctrlDtmAddress>(frame, 33);
            C1FlexGrid grid = Field<C1FlexGrid>(screen, "gridData");
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "PT-101 Pressure inlet") > 0), Texts(grid, "LONGTAG"));
            grid[RowOf(grid, "LONGTAG", "PT-101 Pressure inlet"), "LONGTAG"] = "PT-101 RENAMED";
            Call(screen, "btDownload_Click", null, EventArgs.Empty);
            // Both the child's Tag and its LongTag must take the new name.
            Assert.True(Pump(() => frame.Children[0].Tag == "PT-101 RENAMED"), frame.Children[0].Tag);
            Assert.Equal("PT-101 RENAMED", frame.Children[0].LongTag);
        }

        [Fact]
        public void Job13_Topology_ZoomSliderChangesTheZoom()
        {
            FrameSession frame = OnlineFrame();
            ctrlTopologie screen = Screen<ctrlTopologie>(frame, 2, "Topology View");
            PictureBox slider = Field<PictureBox>(screen, "_PictureBoxZoomSlider");
            PictureBox view = Field<PictureBox>(screen, "_pictureBoxView");
            // The zoom starts at 1.0 before the slider is moved.
            Assert.Equal(1.0, Field<double>(screen, "_ZoomFactor"));
            // Waits until TT-102 is shown and the view holds more than one control (markers and
            // the info box).
            Assert.True(Pump(() => Shown(screen, "TT-102 Temperature outlet") != null && view.Controls.Count > 1));
            AssertTheScaleLabelFitsItsBar(screen);
            Control marker = view.Controls[0]; // the markers come to the front, the info box last

            // The slider is pressed at y 0, moved to y -60 and released. Moving up must raise the
            // zoom above 1.0.
            Call(screen, "ZoomSlider_MouseDown", slider, new MouseEventArgs(MouseButtons.Left, 1, 5, 0, 0));
            Call(screen, "ZoomSlider_MouseMove", slider, new MouseEventArgs(MouseButtons.Left, 1, 5, -60, 0));
            Call(screen, "ZoomSlider_MouseUp", slider, new MouseEventArgs(MouseButtons.Left, 1, 5, -60, 0));
            Assert.True(Field<double>(screen, "_ZoomFactor") > 1.0);
            AssertTheScaleLabelFitsItsBar(screen);
            // The rebuild freed the old markers and left the view one mouse handler of each kind.
            Assert.True(marker.IsDisposed);
            // Reads the view's protected event list through reflection to count the handlers
            // attached to it.
            System.ComponentModel.EventHandlerList events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            // Either field name is accepted as the key of the MouseMove event. Single requires
            // exactly one of them to exist.
            FieldInfo mouseMove = typeof(Control).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Single(f => f.Name == "EventMouseMove" || f.Name == "MouseMoveEvent");
            // Exactly one MouseMove handler remains, so rebuilding the view did not attach its
            // handlers a second time.
            Assert.Single(events[mouseMove.GetValue(null)].GetInvocationList());
        }

        /// <summary>The scale bar's label names the length that its pixels span on the map.</summary>
        private static void AssertTheScaleLabelFitsItsBar(ctrlTopologie screen)
        {
            // The label is a number and a unit separated by a space. The unit is turned into
            // metres, so "2 km" gives 2000.
            string[] label = Field<string>(screen, "_sScaleUnitText").Split(' ');
            double meters = double.Parse(label[0]) * new Dictionary<string, double> { { "mm", 0.001 }, { "cm", 0.01 }, { "m", 1 }, { "km", 1000 } }[label[1]];
            // Image points 0 and 100 on one row are mapped to map coordinates. Their X difference
            // divided by 100 gives metres per pixel.
            object left = Call(screen, "ImagePointToCoordinate", new System.Drawing.Point(0, 0));
            object right = Call(screen, "ImagePointToCoordinate", new System.Drawing.Point(100, 0));
            double metersPerPixel = (Field<double>(right, "X") - Field<double>(left, "X")) / 100;
            // The bar must span between 97 % and 100 % of the labelled length. Example: a label of
            // "50 m" with 0.41 m per pixel needs a bar of 119 to 121 pixels (48.8 to 49.6 m).
            Assert.InRange(Field<int>(screen, "_iScaleLength") * metersPerPixel, meters * 0.97, meters);
        }

        [Fact]
        public void Job13_Topology_OnlineShowsThePositions_AMovedDeviceIsWrittenToTheGateway()
        {
            FrameSession frame = OnlineFrame();
            ctrlTopologie screen = Screen<ctrlTopologie>(frame, 2, "Topology View");
            SubDevice tt = Device(frame, "TT-102 Temperature outlet");
            Device shown = null;
            // Polls until the screen's device list contains TT-102, keeping the found device for
            // the checks below.
            Assert.True(Pump(() => (shown = Shown(screen, tt["long_tag"])) != null));
            // The gateway places TT-102 at x 30 with range 45.
            Assert.Equal(30f, shown.Xcoordinate);
            Assert.Equal(45f, shown.Range);
            DragRight(screen, shown);
            Assert.True(shown.Xcoordinate > 30f, shown.Xcoordinate.ToString());
            Call(screen, "buttonStoreToDevice_Click", null, EventArgs.Empty);
            // The new x is written as invariant-culture text. y (42) and range (45) must stay
            // unchanged.
            Assert.True(Pump(() => tt["x"] == shown.Xcoordinate.ToString(System.Globalization.CultureInfo.InvariantCulture)), tt["x"]);
            Assert.Equal("42", tt["y"]);
            Assert.Equal("45", tt["range"]);
        }

        [Fact]
        public void Job13_Topology_TheRefreshConfigurationOnlyShows()
        {
            FrameSession frame = OnlineFrame();
            // The existing comment explains the NaN. The second assertion below shows this
            // variable's value if the wait fails.
            frame.Gateway.Values["topology_image_resolution"] = "NaN"; // unset: the view is built as at the start
            ctrlTopologie screen = Screen<ctrlTopologie>(frame, 9);
            Assert.True(Pump(() => Shown(screen, "TT-102 Temperature outlet") != null));
            Assert.True(Pump(() => Field<PictureBox>(screen, "_pictureBoxView").Controls.Count > 1), frame.GetValue("var_topology_image_resolution", true));
            // With the resolution unset, the view uses 1.0.
            Assert.Equal(1.0, Field<double>(screen, "_dImageResolution"));
            Assert.False(Field<Button>(screen, "buttonStoreToDevice").Visible);
            Assert.False(Field<Button>(screen, "buttonCSVImport").Visible);
            Assert.True(Field<bool>(screen, "_isdiagnosis")); // markers cannot be dragged
            // The image origin and resolution editors are usable: as wide as an editor, below the buttons.
            Control editors = Field<Control>(screen, "_EditPanel");
            // The editor panel is at least 100 pixels wide and starts more than 30 pixels from the
            // top.
            Assert.True(editors.Width >= 100 && editors.Top > 30, editors.Bounds.ToString());
        }

        [Fact]
        public void Job13_Topology_OfflineShowsTheUploadedList_AMovedDeviceIsKeptInIt()
        {
            FrameSession frame = OnlineFrame();
            // The instrument list and the topology are uploaded into the frame's variables and
            // engineering mode is set before the offline screen (function 4) opens.
            Assert.Contains(": Success", frame.Execute("run method_read_instrument_list_upload"));
            Assert.Contains(": Success", frame.Execute("run method_read_topology_upload"));
            Assert.True(frame.SetValue("var_engineering_mode", "1", false));
            ctrlTopologie screen = Screen<ctrlTopologie>(frame, 4);
            Device shown = null;
            Assert.True(Pump(() => (shown = Shown(screen, "TT-102 Temperature outlet")) != null));
            Assert.Equal(30f, shown.Xcoordinate);
            DragRight(screen, shown);
            Assert.True(shown.Xcoordinate > 30f, shown.Xcoordinate.ToString());
            Func<float> stored = () =>
            {
                // The variable's text holds the XML between its first '<' and last '>'. Only that
                // part is deserialised.
                string xml = frame.GetValue("var_instrument_item_list", false);
                InstrumentItemList list = (InstrumentItemList)new System.Xml.Serialization.XmlSerializer(typeof(InstrumentItemList))
                    .Deserialize(new StringReader(xml.Substring(xml.IndexOf('<'), xml.LastIndexOf('>') - xml.IndexOf('<') + 1)));
                return list.InstrumentItems.Single(i => i.LongTag.TrimEnd() == "TT-102 Temperature outlet").Xcoordinate;
            };
            // Polls until the stored x equals the dragged marker's x, so the move was written into
            // the offline list.
            Assert.True(Pump(() => stored() == shown.Xcoordinate), stored().ToString());
        }

        private static Device Shown(ctrlTopologie screen, string tag)
        {
            DeviceListExtend list = Field<DeviceListExtend>(screen, "_DeviceList");
            // Returns null while the list or its Device array is missing, so it can be polled.
            // Tags are compared after TrimEnd.
            return list == null || list._DeviceList.Device == null ? null : list._DeviceList.Device.FirstOrDefault(d => (d.LongTag ?? string.Empty).TrimEnd() == tag);
        }

        /// <summary>Drags the device's marker 40 pixels to the right, as the user does with the mouse.</summary>
        private static void DragRight(ctrlTopologie screen, Device device)
        {
            PictureBox marker = null;
            // A marker's TabIndex is its device's index in _DeviceList. Markers with a negative
            // TabIndex are skipped.
            Assert.True(Pump(() => (marker = Field<PictureBox>(screen, "_pictureBoxView").Controls.OfType<PictureBox>()
                .FirstOrDefault(p => p.TabIndex >= 0 && Field<DeviceListExtend>(screen, "_DeviceList")._DeviceList.Device[p.TabIndex] == device)) != null));
            // Down at x 0, move to x 40, up at x 40: the 40-pixel drag is relative to the marker.
            Call(screen, "PictureBoxDD_MouseDown", marker, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Call(screen, "PictureBoxDD_MouseMove", marker, new MouseEventArgs(MouseButtons.Left, 1, 40, 0, 0));
            Call(screen, "PictureBoxDD_MouseUp", marker, new MouseEventArgs(MouseButtons.Left, 1, 40, 0, 0));
        }

        [Fact]
        public void SubstitutionValuesCsvExportReadsBack()
        {
            // DeviceId 0x123456 must come out as "123456". The host on IO card 251 must not be
            // exported at all.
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
            // The fields are: type code, id, card 1, channel 0, tag, then AV code 0 with value 0
            // (LoopCurrent's KeepLastValue), PV code 3 with 12.5 (UserDefined), SV code 1 (NaN1),
            // and TV code 3.
            Assert.StartsWith("E1A2;123456;1;0;PT-101;0;0;3;12.5;1;0;3;", lines[1]);

            int dropped;
            // The read-back table is keyed by long tag, so each exported device can be looked up
            // by name.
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
    }
}
