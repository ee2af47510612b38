/*
 * These xUnit tests host the GUI container in real WinForms windows on the test thread, start a
 * frame session that drives the DTM and talks to a gateway, then drive the list screens by
 * reflection, simulated clicks and key events. They check what the grids show and which gateway
 * commands go out. Each test builds its sessions and forms through the helpers, which record them
 * in the two lists that Dispose walks, so every window and session is torn down after each test.
 * The last two tests check the semicolon CSV export and import rules, the last one through the
 * shadow list's import path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CWGUICONTAINER;
using Frame;
using PeltaNo;
using Xunit;
using ZenbeFen.Wgw.Pf.Serializable;
using static Tests.UiHelpers;

namespace Tests
{
    /// <summary>
    /// The screens (shared/plan/jobs.md 3, 14, 16, 19): each function's screen as the GUI container
    /// stand-in shows it for the DTM that the frame stand-in drives, the list screens as the
    /// container creates them from the control map, with the gateway stand-in behind the frame;
    /// and the CSV rules.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// Every session Frame starts, kept so Dispose can end it even when an assertion fails
        /// partway through a test.
        /// </summary>
        private readonly List<FrameSession> _sessions = new List<FrameSession>();
        /// <summary>
        /// Forms in the order Open created them; tests index into this list, so its order must
        /// match the order of the Open calls.
        /// </summary>
        private readonly List<Form> _forms = new List<Form>();

        public void Dispose()
        {
            // Forms go first, so each container is prepared for release while the session whose
            // DTM it was initialised with is still alive.
            foreach (Form form in _forms)
            {
                foreach (EHSWG70GUIContainer c in form.Controls.OfType<EHSWG70GUIContainer>())
                {
                    c.PrepareToRelease();
                }
                form.Dispose();
            }
            foreach (FrameSession session in _sessions)
            {
                session.Dispose();
            }
        }

        #region Helpers

        /// <summary>
        /// Starts a session with a 20-second timeout and optionally brings it online. When
        /// userLevel is null the session keeps its own default level.
        /// </summary>
        private FrameSession Frame(bool online, string userLevel = null)
        {
            FrameSession session = new FrameSession { TimeoutMs = 20000 };
            if (userLevel != null)
            {
                session.UserLevel = userLevel;
            }
            // Registered before Start so that a failed start is still disposed.
            _sessions.Add(session);
            Assert.True(session.Start());
            if (online)
            {
                // Going online must report a successful connect, otherwise the test fails here
                // rather than later on a screen that never fills.
                Assert.Contains("connect: ok", session.Execute("online"));
            }
            return session;
        }

        /// <summary>The container of the function, shown in a window on the test's thread.</summary>
        private EHSWG70GUIContainer Open(FrameSession frame, int functionId)
        {
            // The fixed size gives the grids room, so the cells the tests click have a real
            // on-screen rectangle.
            Form form = new Form { Width = 1100, Height = 700 };
            // Added before Init, so a failing Init still leaves the form for Dispose.
            _forms.Add(form);
            EHSWG70GUIContainer container = new EHSWG70GUIContainer { Dock = DockStyle.Fill };
            form.Controls.Add(container);
            form.Show();
            // Init needs the form already shown, because the container is docked into a visible
            // window. It is passed the DTM and the call for the function id.
            Assert.True(container.Init(frame.Dtm, "screen-test", FrameSession.FunctionCall(functionId)));
            Pump(() => true);
            return container;
        }

        /// <summary>The texts of the visible controls in the control.</summary>
        private static List<string> Texts(Control control)
        {
            // Walks depth first: each visible child gives its own text, then the texts beneath it.
            // A hidden control is dropped together with its whole subtree, because the Where
            // filter runs before the recursion. The starting control's own text is not included.
            return control.Controls.Cast<Control>().Where(c => c.Visible).SelectMany(c => new[] { c.Text }.Concat(Texts(c))).ToList();
        }

        /// <summary>
        /// Most list screens name their grid treeData. The shadow list passes its own field name.
        /// </summary>
        private static C1FlexGrid Grid(Control control, string name = "treeData")
        {
            return Field<C1FlexGrid>(control, name);
        }

        /// <summary>The data rows' texts of a column (row 0 is the header).</summary>
        private static List<string> Column(C1FlexGrid grid, string column)
        {
            List<string> texts = new List<string>();
            // Starting at row 1 skips the header. A grid with only a header gives an empty list,
            // and a null cell becomes an empty string through Convert.ToString.
            for (int r = 1; r < grid.Rows.Count; r++)
            {
                texts.Add(Convert.ToString(grid[r, column]));
            }
            return texts;
        }

        /// <summary>A left click on a cell as the user makes it (move, down, up, click).</summary>
        private static void Click(C1FlexGrid grid, int row, string column)
        {
            // The cell is scrolled into view and the message queue is run once, so GetCellRect
            // returns the position where the cell is now drawn.
            grid.ShowCell(row, grid.Cols[column].Index);
            Application.DoEvents();
            System.Drawing.Rectangle rect = grid.GetCellRect(row, grid.Cols[column].Index);
            // The click point is the cell's centre. For example, a rectangle at x 200 with width
            // 80 is clicked at x 240.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            // The protected On* handlers are called directly, in the order a real click produces
            // them, so the grid's own mouse logic runs as it would for a user.
            Invoke(grid, "OnMouseMove", e);
            Invoke(grid, "OnMouseDown", e);
            Invoke(grid, "OnMouseUp", e);
            Invoke(grid, "OnClick", EventArgs.Empty);
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            // The method is looked up by the argument's runtime type: MouseEventArgs for the mouse
            // handlers and EventArgs for OnClick.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Returns a list that grows with each transaction the channel completes. Callers must lock
        /// it, because the handler adds to it under that lock.
        /// </summary>
        private static List<int> RecordCommands(FrameSession frame)
        {
            List<int> commands = new List<int>();
            frame.Channel.TransactionDone += (command, data, rc) =>
            {
                lock (commands)
                {
                    // Command 77 is split by the byte at index 9 of its data. For example, data[9]
                    // = 5 is recorded as 7705, while a command 77 with ten bytes or fewer stays
                    // 77.
                    commands.Add(command == 77 && data.Length > 9 ? 7700 + data[9] : command);
                }
            };
            return commands;
        }

        /// <summary>A number of the gateway stand-in's values (decimal, or hex with 0x).</summary>
        private static long Number(string text)
        {
            // Null becomes an empty string, which long.Parse then rejects with a FormatException.
            // The prefix test ignores case, so "0X7F" and "0x7F" both give 127, and " 31744 "
            // gives 31744.
            text = (text ?? string.Empty).Trim();
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt64(text.Substring(2), 16) : long.Parse(text);
        }

        /// <summary>
        /// Locks the same list the recording handler writes to, so the check never reads it
        /// mid-add.
        /// </summary>
        private static bool Has(List<int> commands, int command)
        {
            lock (commands)
            {
                return commands.Contains(command);
            }
        }

        #endregion

        [Fact]
        public void Job3_OpenEachFunction_ShowsItsMenuTree()
        {
            // Offline, so function 4 can be checked for not forcing a connection.
            FrameSession frame = Frame(false);
            // The forms list follows this order: index 0 is function 4, 1 is 2, 3 is 30, 4 is 36,
            // 5 is 37, 6 is 33 and 7 is 34. The lookups below rely on this mapping.
            foreach (int id in new[] { 4, 2, 9, 30, 36, 37, 33, 34 })
            {
                EHSWG70GUIContainer c = Open(frame, id);
                Assert.Equal(id, c.FunctionId);
                Assert.Equal(1, c.MenuTree.Nodes.Count);
                // Each function is opened once, so exactly one instance per id is expected.
                Assert.True(frame.Dtm.ActiveX.InstanceCount(id) == 1);
                if (id == 4)
                {
                    // An offline function's screen asks for no connection.
                    Assert.NotEqual(CWGenericBase.FDT_STATE.StateConnected, frame.Dtm.State);
                }
            }
            // Index 1 holds function 2, whose container reports the online parameterization root
            // menu.
            EHSWG70GUIContainer online = _forms[1].Controls.OfType<EHSWG70GUIContainer>().Single();
            Assert.Equal("root_menu_online_parameterization", online.RootMenu);
            // Index 5 is function 37, whose only menu element is the shadow list.
            Control shadow = _forms[5].Controls.OfType<EHSWG70GUIContainer>().Single().MenuElements.Single();
            Assert.IsType<ctrlShadowList>(shadow);
            // With the tree hidden the page shows what the root menu leads to: the reset and self
            // test buttons, the address screens.
            Assert.Contains("Device Reset", Texts(_forms[3]));
            // Index 3 is function 30 and index 4 is function 36.
            Assert.Contains("Perform Self-Test", Texts(_forms[4]));
            // Indexes 6 and 7 are functions 33 and 34, which show the DTM address screen and the
            // device address screen.
            Assert.IsType<ctrlDtmAddress>(_forms[6].Controls.OfType<EHSWG70GUIContainer>().Single().MenuElements.Single());
            Assert.IsType<ctrlDeviceAddress>(_forms[7].Controls.OfType<EHSWG70GUIContainer>().Single().MenuElements.Single());
        }

        [Fact]
        public void Job14_InstrumentList_ShowsTheGatewaysDevices_RefreshFlushIdentifyRoutingDelete()
        {
            // Online, because every list on this screen reads from the gateway.
            FrameSession frame = Frame(true);
            List<int> commands = RecordCommands(frame);
            EHSWG70GUIContainer c = Open(frame, 2);
            ctrlInstrumentList list = (ctrlInstrumentList)c.ShowMenuElement("ctrlInstrumentList");
            Assert.NotNull(list);
            C1FlexGrid grid = Grid(list);
            // The gateway's devices, each with its routing flag read from the gateway (843).
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0), string.Join("|", Column(grid, "LONGTAG")));
            // The failure message names the missing tag. The test waited only for TT-102 above, so
            // the other devices must already be in place once it appears.
            foreach (string tag in new[] { "GW-01 WirelessHART Fieldgate", "PT-101 Pressure inlet", "WA-103 Adapter", "FT-104 Flow wired", "LT-105 Level tank" })
            {
                Assert.True(RowOf(grid, "LONGTAG", tag) > 0, tag);
            }
            Assert.True(Has(commands, 145) && Has(commands, 843), string.Join(",", commands));
            // The TT-102 row is shown on I/O card 2 and has a routing check box set from the
            // gateway.
            int tt = RowOf(grid, "LONGTAG", "TT-102 Temperature outlet");
            Assert.Equal("2", grid[tt, "IOCARD"]);
            Assert.NotEqual(CheckEnum.None, grid.GetCellCheck(tt, grid.Cols["ROUTINGDEVICE"].Index));
            // Clicks are made only after the device list read has finished, so a click is not lost
            // while the grid is still being filled.
            Assert.True(Pump(() => Field<bool>(list, "_bDeviceListReadCompleted")), "step 2");

            // Flush (836), identify (154) and the routing flag (842) of a device, each by a click.
            Click(grid, tt, "FLUSHDEVICE");
            // Each click is followed by waiting for its own command, so the next click starts from
            // a settled grid.
            Assert.True(Pump(() => Has(commands, 836)), "step 3");
            // The row is looked up by tag again rather than reusing tt, so the check does not
            // depend on the row index staying the same after a click.
            Click(grid, RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "ENFORCEIDENTIFICATION");
            Assert.True(Pump(() => Has(commands, 154)), "step 4");
            // Remembers the check state, so the test can see the click toggle it after command
            // 842.
            CheckEnum routing = grid.GetCellCheck(tt, grid.Cols["ROUTINGDEVICE"].Index);
            Click(grid, RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "ROUTINGDEVICE");
            Assert.True(Pump(() => Has(commands, 842)), "step 5");
            // The routing box must differ from its state before the click.
            Assert.NotEqual(routing, grid.GetCellCheck(RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), grid.Cols["ROUTINGDEVICE"].Index));

            // Delete the device that does not communicate (816); the list is read again without it.
            int lt = RowOf(grid, "LONGTAG", "LT-105 Level tank");
            // Only the device that does not communicate gets a delete image. A communicating
            // device such as TT-102 has none, so it offers no delete.
            Assert.NotNull(grid.GetCellImage(lt, grid.Cols["DELETE"].Index));
            Assert.Null(grid.GetCellImage(RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), grid.Cols["DELETE"].Index));
            // Deleting sends 816. The list must then be read again without LT-105 while PT-101
            // stays.
            Click(grid, lt, "DELETE");
            Assert.True(Pump(() => Has(commands, 816)), "step 6");
            // On failure the message adds whether the gateway's sub-device status still names
            // LT-105.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "LT-105 Level tank") < 0 && RowOf(grid, "LONGTAG", "PT-101 Pressure inlet") > 0), string.Join("|", Column(grid, "LONGTAG")) + " LT in list: " + frame.GetValue("var_sub_device_status", true).Contains("LT-105"));

            // Refresh: a new request reads the list again.
            lock (commands)
            {
                // Cleared under the lock, so the next 145 seen can only come from the refresh
                // button.
                commands.Clear();
            }
            // The button is a private field, read by reflection and clicked in code.
            Field<Button>(list, "RefreshButton").PerformClick();
            Assert.True(Pump(() => Has(commands, 145)), "step 8");
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0), "step 9");
        }
            /// <summary>
            /// The KPI list starts empty and is filled only by the refresh button, which sends 840.
            /// </summary>
            [Fact]
        public void Job16_KpiList_ShowsJoinsAndLatencyFromTheGateway()
        {
            // Every list test goes online, because the lists read from the gateway.
            FrameSession frame = Frame(true);
            List<int> commands = RecordCommands(frame);
            // Function 9 holds the KPI, burst and measurement lists.
            EHSWG70GUIContainer c = Open(frame, 9);
            ctrlKpilist list = (ctrlKpilist)c.ShowMenuElement("ctrlKpilist");
            C1FlexGrid grid = Grid(list);
            // The KPI grid is filled by the refresh, not by opening the screen.
            Field<Button>(list, "RefreshButton").PerformClick();
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            Assert.True(Has(commands, 840));
            int tt = RowOf(grid, "LONGTAG", "TT-102 Temperature outlet");
            Assert.Equal("2", Convert.ToString(grid[tt, "NumberJoins"]));
            // Values carry a unit after a space, so only the number and the space are compared.
            Assert.StartsWith("2.000 ", Convert.ToString(grid[tt, "Latency"]));
            // Reliability (171) and the path to its one neighbour (174), its routing parent.
            Assert.StartsWith("98.2 ", Convert.ToString(grid[tt, "Reliability"]));
            // The neighbour column shows the neighbour's long tag rather than an address.
            Assert.Equal("PT-101 Pressure inlet", Convert.ToString(grid[tt, "Neighbors"]));
            int pt = RowOf(grid, "LONGTAG", "PT-101 Pressure inlet");
            // Only the hour and minute of the local time are compared for the join time, so the
            // check holds in any time zone.
            Assert.StartsWith("1.250 ", Convert.ToString(grid[pt, "Latency"]));
            // The join time of the gateway (2024-03-01 08:15:00 UTC), shown in local time.
            Assert.Contains(new DateTime(2024, 3, 1, 8, 15, 0, DateTimeKind.Utc).ToLocalTime().ToString("HH:mm"), Convert.ToString(grid[pt, "TimeJoins"]));
            // The device that does not communicate has no KPIs.
            Assert.Equal(string.Empty, Convert.ToString(grid[RowOf(grid, "LONGTAG", "LT-105 Level tank"), "Latency"]));
        }

        [Fact]
        public void Job16_BurstList_ShowsTheGatewaysDevicesAndAsksForTheirBursts()
        {
            // The burst list shows the gateway's devices and then requests their burst settings
            // with 835.
            FrameSession frame = Frame(true);
            List<int> commands = RecordCommands(frame);
            EHSWG70GUIContainer c = Open(frame, 9);
            ctrlBurstList list = (ctrlBurstList)c.ShowMenuElement("ctrlBurstList");
            C1FlexGrid grid = Grid(list);
            Field<Button>(list, "RefreshButton").PerformClick();
            // Waiting on TT-102 is enough for WA-103 to be present as well.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            Assert.True(RowOf(grid, "LONGTAG", "WA-103 Adapter") > 0);
            // The burst request may come after the rows, so it gets its own wait.
            Assert.True(Pump(() => Has(commands, 835)));
        }

        [Fact]
        public void Job16_MeasurementList_ShowsTheDevicesValuesWithUnits()
        {
            FrameSession frame = Frame(true);
            List<int> commands = RecordCommands(frame);
            EHSWG70GUIContainer c = Open(frame, 9);
            CtrlMeasurementList list = (CtrlMeasurementList)c.ShowMenuElement("CtrlMeasurementList");
            C1FlexGrid grid = Grid(list);
            Field<Button>(list, "RefreshButton").PerformClick();
            // The wait covers both the row and its PV cell, because the values arrive after the
            // device rows do.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "PT-101 Pressure inlet") > 0 && grid[RowOf(grid, "LONGTAG", "PT-101 Pressure inlet"), "PV"] != null));
            // Command 144 carries the device values.
            Assert.True(Has(commands, 144));
            // The first device's values (command 144) with their units (pv_unit 7: bar).
            int pt = RowOf(grid, "LONGTAG", "PT-101 Pressure inlet");
            // Loop current and PV are shown as the value, a space and the unit name.
            Assert.Equal("12.5 mA", grid[pt, "LOOPCURRENT"]);
            Assert.Equal("4.25 bar", grid[pt, "PV"]);
            // Row 1 is the first row after the header.
            Assert.Equal(1, RowOf(grid, "LONGTAG", "GW-01 WirelessHART Fieldgate")); // the gateway is the tree's root
            // Each device its own values.
            Assert.Equal("8.2 mA", grid[RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "LOOPCURRENT"]);
            // An age with no value is shown as "-/-".
            Assert.Equal("-/-", grid[pt, "Age"]);
            // The device that does not communicate has no values.
            Assert.Null(grid[RowOf(grid, "LONGTAG", "LT-105 Level tank"), "PV"]);
            // The headline label confirms that the measurement screen, not another list, was
            // created.
            Assert.Equal("Measurement List", Field<Label>(list, "lblHeadline").Text);
        }

        [Fact]
        public void Job16_DeviceStatistics_ShowsTheSelectedDevicesStatistics()
        {
            // Device statistics are read for the device the user selects in the grid.
            FrameSession frame = Frame(true);
            EHSWG70GUIContainer c = Open(frame, 9);
            ctrlDeviceStatistics statistics = (ctrlDeviceStatistics)c.ShowMenuElement("ctrlDeviceStatistics");
            Assert.NotNull(statistics);
            C1FlexGrid grid = Grid(statistics);
            // The grid is filled without a refresh click.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            // The statistics of the selected device are read when it is selected.
            Click(grid, RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "LONGTAG");
            // The text boxes are private fields, read by reflection.
            TextBox joins = Field<TextBox>(statistics, "txtNumJoins");
            TextBox latency = Field<TextBox>(statistics, "txtCommunicationLatency");
            // The failure message dumps the selection and the gateway's address and join values,
            // so a mismatch between the selected row and what was read can be seen.
            Assert.True(Pump(() => joins.Text.Trim() == "2"), "joins [" + joins.Text + "] id [" + Field<TextBox>(statistics, "txtUniqueId").Text + "] sel " + grid.RowSel + " " + frame.GetValue("var_device_longaddress_hex", true) + " " + frame.GetValue("var_device_number_of_joins_ascii", true));
            // The two-second latency is shown as a time span.
            Assert.Contains("00:00:02", latency.Text);
            Assert.Contains("E2B40B0017", Field<TextBox>(statistics, "txtUniqueId").Text);
        }

        [Fact]
        public void Job17_DeviceModbusAddress_ShowsTheSelectedDevicesRegisters()
        {
            // Function 2 is the online screen that holds the Modbus register addresses.
            FrameSession frame = Frame(true);
            EHSWG70GUIContainer c = Open(frame, 2);
            ctrlDeviceModbusAddress addresses = (ctrlDeviceModbusAddress)c.ShowMenuElement("ctrlDeviceModbusAddress");
            Assert.NotNull(addresses); // in the online Modbus settings
            C1FlexGrid grid = Grid(addresses);
            // The grid fills by itself once the screen is shown.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            // The selected device is reported at once.
            Click(grid, RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "LONGTAG");
            // Selecting TT-102 fills its register boxes; its PV register is shown as 2.
            Assert.True(Pump(() => Field<TextBox>(addresses, "txtPV").Text == "2"), "[" + Field<TextBox>(addresses, "txtPV").Text + "]");
            // The device status register is shown as 11.
            Assert.Equal("11", Field<TextBox>(addresses, "txtDeviceStatus").Text);
            Assert.Equal("PV:", Field<Label>(addresses, "lblPV").Text);
        }

        [Fact]
        public void Job16_ChannelBlacklist_ShowsTheGatewaysMaskAndWritesTheNewOne()
        {
            FrameSession frame = Frame(true);
            List<int> commands = RecordCommands(frame);
            // Both the current and the pending mask are set before the screen opens, so the first
            // read shows them. 31744 is 0x7C00, which sets bits 10 to 14.
            frame.Gateway.Values["channel_blacklist_current"] = "31744"; // 0x7C00: channels 11 to 15
            frame.Gateway.Values["channel_blacklist_pending"] = "31744";
            EHSWG70GUIContainer c = Open(frame, 2);
            ctrlChannelBlacklist blacklist = (ctrlChannelBlacklist)c.ShowMenuElement("ctrlChannelBlacklist");
            Assert.NotNull(blacklist);
            // The check boxes are numbered by bit, so chkActual14 shows bit 14 (set) and
            // chkActual0 shows bit 0 (clear).
            CheckBox actual14 = Field<CheckBox>(blacklist, "chkActual14");
            CheckBox actual0 = Field<CheckBox>(blacklist, "chkActual0");
            Assert.True(Pump(() => actual14.Checked), "the current mask of the gateway");
            Assert.False(actual0.Checked);

            // Seven channels ticked after restart (an odd count, five at least), then written.
            for (int i = 0; i < 7; i++)
            {
                Field<CheckBox>(blacklist, "chkAfterRestart" + i).Checked = true;
            }
            // Unticks the rest of the after-restart boxes, indexes 7 to 14, so exactly boxes 0 to
            // 6 are ticked.
            for (int i = 7; i < 15; i++)
            {
                Field<CheckBox>(blacklist, "chkAfterRestart" + i).Checked = false;
            }
            // The write button is enabled only while the ticked count is allowed; seven, odd and
            // at least five, passes.
            Button write = Field<Button>(blacklist, "btWriteChannels");
            Assert.True(Pump(() => write.Enabled));
            write.PerformClick();
            // Boxes 0 to 6 set bits 0 to 6, so the pending mask written to the gateway is 0x7F,
            // which is 127. Number accepts both the decimal and the hex form the gateway may hold.
            Assert.True(Pump(() => Number(frame.Gateway.Values["channel_blacklist_pending"]) == 0x7F), frame.Gateway.Values["channel_blacklist_pending"]);
            // Six ticked boxes are an even count, so the button must become disabled.
            Field<CheckBox>(blacklist, "chkAfterRestart6").Checked = false;
            Assert.True(Pump(() => !write.Enabled), "an even count is refused");
        }

        [Fact]
        public void Job16_ShadowList_ShowsTheInstrumentListAndWritesTheEditedList()
        {
            FrameSession frame = Frame(true);
            // Keeps each completed request with its data, so the download can be found by command
            // 143 and the tag in its bytes.
            List<KeyValuePair<int, byte[]>> requests = new List<KeyValuePair<int, byte[]>>();
            // The handler may run off the test thread, hence the lock on the list.
            frame.Channel.TransactionDone += (command, data, rc) =>
            {
                lock (requests)
                {
                    requests.Add(new KeyValuePair<int, byte[]>(command, data));
                }
            };
            // Function 37 shows the shadow list as its only menu element.
            EHSWG70GUIContainer c = Open(frame, 37);
            ctrlShadowList shadow = (ctrlShadowList)c.MenuElements.Single();
            C1FlexGrid grid = Grid(shadow, "_DeviceListFlexGrid");
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            // GetDataDisplay gives the formatted text, which shows the device id as six hex
            // digits.
            Assert.Equal("0B0017", Convert.ToString(grid.GetDataDisplay(RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "DEVICEID")));

            // The gateway's error list after a failed probe: its first slot (the first device row) has no
            // parent; it holds more slots than the grid has rows.
            ShadowItemList errors = new ShadowItemList { ShadowItems = Enumerable.Range(0, grid.Rows.Count + 1).Select(i => new ShadowItemType { Channel = 1, MacAddress = i == 0 ? 0ul : 1ul }).ToArray() };
            // Both the first and the last slot have MAC address 0. The last slot is beyond the
            // grid's rows, so it must have no row to mark.
            errors.ShadowItems[grid.Rows.Count].MacAddress = 0;
            StringWriter xml = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(ShadowItemList)).Serialize(xml, errors);
            // The XML list is written to the DTM variable, which the screen turns into row
            // colours.
            Assert.True(frame.SetValue("var_shadow_item_list", xml.ToString()));
            // Slot 0 maps to grid row 1, the first device row below the header, which is turned
            // red.
            Assert.True(Pump(() => grid.Rows[1].StyleNew.BackColor == System.Drawing.Color.Red));
            // The header row, row 0, must stay uncoloured.
            Assert.NotEqual(System.Drawing.Color.Red, grid.Rows[0].StyleNew.BackColor);

            // Edit a long tag, then store the list to the gateway (command 143 with the new tag).
            int row = RowOf(grid, "LONGTAG", "TT-102 Temperature outlet");
            // StartEditing returns false when editing is not allowed, so this also checks that the
            // grid is editable at this user level.
            Assert.True(grid.StartEditing(row, grid.Cols["LONGTAG"].Index));
            grid.Editor.Text = "TT-102 NEW TAG";
            // FinishEditing commits the editor text to the cell.
            Assert.True(grid.FinishEditing());
            Assert.Equal("TT-102 NEW TAG", grid[row, "LONGTAG"]);
            // Download is enabled only after the edit has been made.
            Button download = Field<Button>(shadow, "btDownload");
            Assert.True(Pump(() => download.Enabled));
            download.PerformClick();
            // The request must be command 143 with the new tag in its ASCII data, proving the
            // edited list is what was written.
            Assert.True(Pump(() =>
            {
                lock (requests)
                {
                    return requests.Any(r => r.Key == 143 && System.Text.Encoding.ASCII.GetString(r.Value).Contains("TT-102 NEW TAG"));
                }
            }));
        }

        [Fact]
        public void Job16_ShadowList_GenerateFromProjectTree_HoldsTheChildDtms()
        {
            // Three devices are found by the scan and added to the project tree as child DTMs
            // before the screen opens.
            FrameSession frame = Frame(true);
            Assert.Contains("scan: 3 device(s)", frame.Execute("scan"));
            frame.Execute("add all");
            // Function 4 is the offline function, from which the shadow list is opened through the
            // menu.
            ctrlShadowList shadow = (ctrlShadowList)Open(frame, 4).ShowMenuElement("ctrlShadowList");
            C1FlexGrid grid = Grid(shadow, "_DeviceListFlexGrid");
            Pump(() => true); // the screen's first values
            // Generate builds the list from the child DTMs in the project tree.
            Field<Button>(shadow, "btgenerate").PerformClick();
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0), string.Join("|", Column(grid, "LONGTAG")));
            // Five rows: the header, the three child DTMs with no gateway row, and one new empty
            // row.
            Assert.Equal(5, grid.Rows.Count); // the header, the three child DTMs (no gateway row), the new row
        }

        [Fact]
        public void Job19_AutoRefresh_RefreshesTheMeasurementListWhenSwitchedOn()
        {
            FrameSession frame = Frame(true);
            EHSWG70GUIContainer c = Open(frame, 9);
            CtrlMeasurementList list = (CtrlMeasurementList)c.ShowMenuElement("CtrlMeasurementList");
            C1FlexGrid grid = Grid(list);
            // The auto-refresh controller is a private object, so its members are reached by
            // reflection.
            object controller = Field<object>(list, "_autoRefreshController");
            Func<bool> activated = () => (bool)controller.GetType().GetMethod("Activated").Invoke(controller, null);
            Assert.False(activated());
            // The cycle time is written before the flag, so the timer starts with the one-minute
            // interval.
            Assert.True(frame.SetValue("var_auto_refresh_cycle_time", (byte)1));
            Assert.True(frame.SetValue("var_auto_refresh_flags", (byte)1));
            Assert.True(Pump(activated));
            System.Windows.Forms.Timer timer = Field<System.Windows.Forms.Timer>(controller, "_timer");
            // Cycle time code 1 gives 60000 ms.
            Assert.Equal(60000, timer.Interval);
            Assert.True(timer.Enabled);
            // Only the header is present, so the rows found next can only come from the timer
            // cycle.
            Assert.Equal(1, grid.Rows.Count);
            // One cycle of the timer: the list is asked for and comes from the gateway.
            controller.GetType().GetMethod("timerFunction", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, new object[] { timer, EventArgs.Empty });
            // Calling the private timer handler runs one cycle at once instead of waiting a
            // minute.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "PT-101 Pressure inlet") > 0));
            // Clearing the flag switches the refresh off again.
            Assert.True(frame.SetValue("var_auto_refresh_flags", (byte)0));
            Assert.True(Pump(() => !activated()));
            // A cycle time code above 4 gives the longest interval the timer takes.
            Assert.True(frame.SetValue("var_auto_refresh_cycle_time", (byte)5));
            // int.MaxValue / 1000 * 1000 is 2147483000, the largest whole number of seconds in
            // milliseconds that fits the interval.
            Assert.True(Pump(() => timer.Interval == int.MaxValue / 1000 * 1000), timer.Interval.ToString());
        }

        [Fact]
        public void Job19_BelowTheWriteUserLevel_TheScreensAreReadOnly()
        {
            // The Operator level comes out as user level 2, below the level that allows writes.
            FrameSession frame = Frame(true, "Operator");
            List<int> commands = RecordCommands(frame);
            EHSWG70GUIContainer c = Open(frame, 2);
            Assert.Equal(2, c.UserLevel);
            ctrlInstrumentList list = (ctrlInstrumentList)c.ShowMenuElement("ctrlInstrumentList");
            C1FlexGrid grid = Grid(list);
            // Clicks are made only after the read has completed, so a missing command cannot be
            // put down to an unfinished list.
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            Assert.True(Pump(() => Field<bool>(list, "_bDeviceListReadCompleted")));
            // Without write rights the flush cell shows no image.
            Assert.Null(grid.GetCellImage(RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), grid.Cols["FLUSHDEVICE"].Index));
            // Both the flush and the routing cell are clicked; neither may send a command.
            Click(grid, RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "FLUSHDEVICE");
            Click(grid, RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), "ROUTINGDEVICE");
            // Space on the flush cell, the keyboard's way to the flush.
            grid.Select(RowOf(grid, "LONGTAG", "TT-102 Temperature outlet"), grid.Cols["FLUSHDEVICE"].Index);
            // The private key handler is called directly with Space, the keyboard route to the
            // flush.
            Call(list, "treeData_KeyDown", grid, new KeyEventArgs(Keys.Space));
            // The condition never holds, so Pump waits the full second, giving any command time to
            // go out before the check.
            Pump(() => false, 1000);
            // Neither flush (836) nor routing (842) may have been sent by any of the three
            // attempts.
            Assert.False(Has(commands, 836) || Has(commands, 842), string.Join(",", commands));

            ctrlChannelBlacklist blacklist = (ctrlChannelBlacklist)c.ShowMenuElement("ctrlChannelBlacklist");
            // The after-restart boxes and the write button are disabled at this level.
            Assert.True(Pump(() => !Field<CheckBox>(blacklist, "chkAfterRestart0").Enabled), "blacklist box");
            Assert.False(Field<Button>(blacklist, "btWriteChannels").Enabled, "blacklist write");

            // The shadow list opens in a second form on the same session and user level.
            EHSWG70GUIContainer shadowScreen = Open(frame, 37);
            ctrlShadowList shadow = (ctrlShadowList)shadowScreen.MenuElements.Single();
            C1FlexGrid shadowGrid = Grid(shadow, "_DeviceListFlexGrid");
            Assert.True(Pump(() => RowOf(shadowGrid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            // Editing, the delete column and import are all turned off below the write level.
            Assert.False(shadowGrid.AllowEditing, "shadow edit");
            Assert.False(shadowGrid.Cols["DELETE"].Visible, "shadow delete");
            Assert.False(Field<Button>(shadow, "btImport").Enabled, "shadow import");
        }

        [Fact]
        public void Csv_ExportWritesTheFormatLetters_ImportReadsThemBack_AndRefusesAMalformedLine()
        {
            // Each column has a format letter: x4 and x6 are hex padded to that width, i and l are
            // integers, f is a float, and s32 is text.
            CsvExport export = new CsvExport(new[] { "ExpandedDeviceTypeCode", "DeviceId", "IO-Card", "LongTag", "Latency", "Joins" },
                new[] { "x4", "x6", "i", "s32", "f", "l" });
            // The text holds both ';' and '"', so it must be quoted with the inner quotes doubled.
            export.Append(0xE2B4, 0x0B0017, 2, "TT-102; \"outlet\"", "2.5", 12345678901L);
            // A null value is written as an empty field.
            export.Append(0x11F1, 0x0C0042, 3, "WA-103", null, 1L);
            // Lines are split on Environment.NewLine, because that is how the export ends each
            // line.
            string[] lines = export.CsvData.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The header is the column names joined with ';'.
            Assert.Equal("ExpandedDeviceTypeCode;DeviceId;IO-Card;LongTag;Latency;Joins", lines[0]);
            // x4/x6: hex of that width; s: text, quoted (quotes doubled) when it holds ';' or '"'.
            Assert.Equal("E2B4;0B0017;2;\"TT-102; \"\"outlet\"\"\";2.5;12345678901", lines[1]);
            // 0x11F1 is padded to four digits and 0x0C0042 to six.
            Assert.Equal("11F1;0C0042;3;WA-103;;1", lines[2]);

            // Two lines are appended: one with "x" in the non-mandatory Latency column, and one
            // with text after a closing quote.
            string csv = export.CsvData + "E4D2;0E0005;4;LT-105;x;1" + Environment.NewLine + "1111;2;\"bad\"x;;;" + Environment.NewLine;
            // The import names its columns in a different order from the file, so the fields are
            // matched by header name. Each column has a type, a default and a mandatory flag.
            CsvImport import = new CsvImport(new[] { "LongTag", "IO-Card", "DeviceId", "ExpandedDeviceTypeCode", "Latency" },
                new[] { "s", "i", "x", "x", "f" }, new object[] { "", 0, 0, 0, 0f }, new[] { true, true, true, true, false });
            // The CSV is read from memory as UTF-8.
            using (StreamReader reader = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(csv))))
            {
                // Start reads the header and checks that every mandatory column is present.
                Assert.True(import.Start(reader));
                object[] row;
                Assert.True(import.Next(out row));
                // Values come back in the import's column order and types: the tag, the card as
                // int, the ids as int and the latency as float.
                Assert.Equal(new object[] { "TT-102; \"outlet\"", 2, 0x0B0017, 0xE2B4, 2.5f }, row);
                Assert.True(import.Next(out row));
                // The empty latency field gives the default 0f.
                Assert.Equal(new object[] { "WA-103", 3, 0x0C0042, 0x11F1, 0f }, row);
                // A value that does not parse in a column that is not mandatory keeps the default.
                Assert.True(import.Next(out row));
                // "x" does not parse as a float, and Latency is not mandatory, so the row is still
                // accepted with 0f.
                Assert.Equal(0f, row[4]);
                // Text after a closing quote: the line is refused.
                Assert.False(import.Next(out row));
                // After the refused line no lines are left, so the import reports it has finished.
                Assert.True(import.Finished);
            }
            // ParseCsvRow returns null for a malformed line.
            Assert.Null(CsvSupport.ParseCsvRow("a;\"b\"c"));
            Assert.Null(CsvSupport.ParseCsvRow("a;\"b;c")); // a quote that is never closed
            // Empty fields at both ends are kept, and the quoted field keeps its ';'.
            Assert.Equal(new[] { "", "a;b", "" }, CsvSupport.ParseCsvRow(";\"a;b\";"));
            // A file without a mandatory column is refused at its header.
            CsvImport strict = new CsvImport(new[] { "LongTag", "Channel" }, new[] { "s", "i" }, new object[] { "", 0 }, new[] { true, true });
            // The header has no Channel column, which is mandatory here.
            using (StreamReader reader = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("LongTag;IO-Card\nA;1\n"))))
            {
                Assert.False(strict.Start(reader));
            }
        }

        [Fact]
        public void Csv_ShadowListImport_FillsTheListFromAnExportedFile()
        {
            // The shadow list is filled from the gateway first, so the import adds to a populated
            // grid.
            FrameSession frame = Frame(true);
            EHSWG70GUIContainer c = Open(frame, 37);
            ctrlShadowList shadow = (ctrlShadowList)c.MenuElements.Single();
            C1FlexGrid grid = Grid(shadow, "_DeviceListFlexGrid");
            Assert.True(Pump(() => RowOf(grid, "LONGTAG", "TT-102 Temperature outlet") > 0));
            // The export uses the same column names the shadow list reads, including Channel.
            CsvExport export = new CsvExport(new[] { "ExpandedDeviceTypeCode", "DeviceId", "IO-Card", "Channel", "LongTag" }, new[] { "x4", "x6", "i", "i", "s32" });
            export.Append(0xE1A1, 0x0A0001, 1, 0, "PT-101 FROM FILE");
            // A device not on the gateway, which must appear as a new row after the import.
            export.Append(0xE5E5, 0x0F0F0F, 7, 0, "NEW-107 From file");
            using (StreamReader reader = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(export.CsvData))))
            {
                // The private import method is called with the reader directly, bypassing the file
                // dialog.
                typeof(ctrlShadowList).GetMethod("FillShadowList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shadow, new object[] { reader });
            }
            // Gives the screen's queued updates a turn before the grid is checked.
            Pump(() => true);
            Assert.True(RowOf(grid, "LONGTAG", "NEW-107 From file") > 0, string.Join("|", Column(grid, "LONGTAG")));
            // The new row's device id is shown as six hex digits, the same form as the export's
            // x6.
            Assert.Equal("0F0F0F", grid.GetDataDisplay(RowOf(grid, "LONGTAG", "NEW-107 From file"), "DEVICEID"));
        }
    }
}
