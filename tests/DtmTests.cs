/*
 * Drives a complete DTM through FrameSession the way a host frame does: text commands through
 * Execute, typed helpers such as GetValue, SetValue and RunMethod, and a gateway device object
 * behind the frame's HART channel. Each test starts its own session with Frame. Every session and
 * temporary file is registered, so Dispose removes them after the test. Commands that reach the
 * channel are seen through its TransactionDone event; RecordCommands collects them in a list
 * filled from the channel's thread, so the list is read only under a lock. Asynchronous effects
 * are awaited either by polling with WaitUntil or in the session's event log through Mark and
 * WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CWGenericBase;
using Frame;
using Jigfdt.Fdt100;
using Xunit;
using XPComponent.DDSDK1Manager;

namespace Tests
{
    /// <summary>
    /// The DTM's jobs (shared/plan/jobs.md 1, 2, 4-9), each run as the frame stand-in
    /// (stubs/Frame) drives DDFDTFrameWorkMain: the frame's own session, its typed commands, the
    /// gateway device stand-in behind the frame's channel.
    /// </summary>
    public class DtmTests : IDisposable
    {
        /// <summary>
        /// The GUI container that functions 4, 33 and 34 open their screens in.
        /// </summary>
        private const string ContainerProgId = "CWGUICONTAINER.EHSWG70GUIContainer";

        private readonly List<FrameSession> _sessions = new List<FrameSession>();
        private readonly List<string> _files = new List<string>();

        public void Dispose()
        {
            foreach (FrameSession session in _sessions)
            {
                // xUnit calls Dispose after each test, so this cleanup runs even when an assertion
                // failed.
                session.Dispose();
            }
            foreach (string file in _files)
            {
                File.Delete(file);
            }
        }

        /// <summary>A frame with a started DTM on the gateway of the settings file (default: the frame's gateway.xml).</summary>
        private FrameSession Frame(string gatewaySettings = null)
        {
            FrameSession session = new FrameSession(gatewaySettings) { TimeoutMs = 20000 };
            // The session is registered before Start, so Dispose also releases one that fails to
            // start.
            _sessions.Add(session);
            Assert.True(session.Start());
            return session;
        }

        /// <summary>The HART commands (and for 77 the wrapped command) the frame's channel passes on.</summary>
        private static List<string> RecordCommands(FrameSession session)
        {
            List<string> commands = new List<string>();
            // The handler runs on the thread that completes the transaction, so each addition is
            // locked against reads from the test thread.
            session.Channel.TransactionDone += (command, data, rc) =>
            {
                lock (commands)
                {
                    // For command 77 the wrapped command number is taken from byte 9 of the data,
                    // giving entries such as "77/13"; a 77 with 9 bytes or fewer is recorded as
                    // plain "77".
                    commands.Add(command == 77 && data.Length > 9 ? "77/" + data[9] : command.ToString());
                }
            };
            return commands;
        }

        private static bool Seen(List<string> commands, string command)
        {
            lock (commands)
            {
                // Uses the same lock as the handler that fills the list.
                return commands.Contains(command);
            }
        }

        private static void WaitUntil(Func<bool> condition)
        {
            // Polls every 20 ms for up to 20 seconds.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!condition() && DateTime.UtcNow < end)
            {
                Thread.Sleep(20);
            }
            // The condition is checked once more after the loop, so a timeout fails the test and a
            // success at the last moment still passes.
            Assert.True(condition());
        }

        private static string FunctionLine(FrameSession session, int id)
        {
            // Takes the one line of the "functions" listing that starts with the id and a space,
            // so id 2 does not match 20002; Single throws if the line is missing or appears twice.
            return session.Execute("functions").Split('\n').Single(l => l.TrimStart().StartsWith(id + " "));
        }

        [Fact]
        public void Job1_Start_InformationAndConfiguration()
        {
            FrameSession frame = Frame();

            // After Start the DTM is ready as a module and has created its device driver.
            Assert.Equal(FDT_STATE.StateDMModuleReady, frame.Dtm.State);
            Assert.NotNull(frame.Dtm.DeviceDriver);
            Assert.Contains("configured: channel WGWSerialChannel", frame.Log);
            Assert.Contains("communication: the frame's HART channel", frame.Log);
            string info = frame.Execute("info");
            Assert.Contains("device type WHAGWEHFdtFrameWork (Landezo+Dradalio", info);
            Assert.Contains("protocol HART 036D1498-387B-11D4-86E1-00E0987270B9", info);
            Assert.Contains("protocol HART Wireless 74D29D22-F752-40EF-A747-ACA72C791155", info);
            Assert.Contains("protocol HART RS485 58001A08-C178-4A59-A76B-9EF9111CB83D", info);
            Assert.Contains("protocol HART IP D122D172-F0C7-4B03-965B-512CD4C0871E", info);
            Assert.Contains("tag \"WGW-1\", slave address 0, active protocol 0", frame.Execute("params"));
            // The frame answers an unknown command, a non-numeric id and an id the DTM does not
            // offer.
            Assert.Contains("unknown command", frame.Execute("bogus"));
            Assert.Contains("usage: open <functionId>", frame.Execute("open four"));
            Assert.Contains("function 99: the DTM has no such function", frame.Execute("open 99"));
        }

        [Fact]
        public void Job2_FunctionList_RecalculatedWhenAScreenOpensAndCloses()
        {
            FrameSession frame = Frame();
            // Every listed function starts enabled.
            foreach (int id in new[] { 4, 2, 9, 30, 36, 33, 34, 37, 20002 })
            {
                Assert.Contains("enabled", FunctionLine(frame, id));
            }
            Assert.Contains("ProgId " + ContainerProgId, frame.Execute("progid 4"));
            Assert.Contains("ProgId CWGC7SIMPLE.CWGC7SimpleCtrl.1", frame.Execute("progid 20002"));

            // WaitFor searches only events logged after this mark, so an older function-list event
            // cannot end the wait.
            long mark = frame.Mark();
            Assert.Contains("invoke function 4: accepted, finished ok", frame.Execute("invoke 4"));
            // Opening a screen makes the DTM recalculate its function list, reported as a
            // "functions" event; the opened function is then disabled and marked FORMVIEW, while
            // the others stay enabled.
            Assert.NotNull(frame.WaitFor(mark, e => e.Kind == "functions", 5000));
            Assert.Contains("disabled", FunctionLine(frame, 4));
            Assert.Contains("FORMVIEW", FunctionLine(frame, 4));
            Assert.Contains("enabled", FunctionLine(frame, 2));

            Assert.Contains("screen closed", frame.Execute("close 4"));
            Assert.Contains("enabled", FunctionLine(frame, 4));

            // Function 20002 opens a different control, and it is disabled while that control is
            // open.
            Assert.Contains("screen CWGC7SIMPLE.CWGC7SimpleCtrl open in a window", frame.Execute("open 20002"));
            Assert.Contains("disabled", FunctionLine(frame, 20002));
        }

        [Fact]
        public void Job2_Job10_HostLanguage_FunctionsAndMenuLabelsInJapaneseThenEnglishAgain()
        {
            FrameSession frame = Frame();
            // 0x0411 switches function names and method texts to Japanese, and 0x0409 switches
            // them back to English.
            Assert.Contains("language 0x0411 (ja-JP)", frame.Execute("language 0x0411"));
            Assert.Contains("リセット", FunctionLine(frame, 30));
            Assert.Contains("\"デバイス リセット\"", frame.Execute("run 30 none"));

            frame.Execute("language 0x0409");
            Assert.Contains("Reset", FunctionLine(frame, 30));
            Assert.Contains("\"Device Reset\"", frame.Execute("run 30 none"));
        }

        [Fact]
        public void Job4_OfflineData_SavedAndLoadedWithTheInstance()
        {
            FrameSession frame = Frame();
            // A unique temporary file, registered so Dispose deletes it.
            string file = Path.Combine(Path.GetTempPath(), "dtm-instance-" + Guid.NewGuid() + ".xml");
            _files.Add(file);

            Assert.Contains("var_long_tag = \"WirelessHART Fieldgate SWG70 V2.\" (offline)", frame.Execute("get var_long_tag"));
            Assert.Contains("var_message = \"SAVED OFFLINE\" (offline)", frame.Execute("set var_message \"SAVED OFFLINE\""));
            Assert.Contains("instance data saved", frame.Execute("save " + file));

            // "new" replaces the instance, so var_message is empty again until the file is loaded.
            Assert.Contains("new instance", frame.Execute("new"));
            Assert.Equal("\"\"", frame.GetValue("var_message"));
            Assert.Contains("instance data loaded", frame.Execute("load " + file));
            Assert.Equal("\"SAVED OFFLINE\"", frame.GetValue("var_message"));
            Assert.Contains("communication: the frame's HART channel", frame.Log);
        }

        [Fact]
        public void Job5_Online_ValidatesWithCommands0And106_ThenOffline()
        {
            FrameSession frame = Frame();
            List<string> commands = RecordCommands(frame);

            string online = frame.Execute("online");
            Assert.Contains("* online", online);
            Assert.Contains("connect: ok", online);
            // Only the first two transactions are compared: connecting sends command 0 and then
            // 106 before anything else.
            Assert.Equal(new[] { "0", "106" }, commands.Take(2));
            Assert.Equal(FDT_STATE.StateConnected, frame.Dtm.State);

            Assert.Contains("disconnect: ok", frame.Execute("offline"));
            Assert.Equal(FDT_STATE.StateDisconnected, frame.Dtm.State);
            // Going offline leaves the channel with no open connection.
            Assert.Equal(0, frame.Channel.Connections);
        }

        [Fact]
        public void Job5_AnotherDeviceType_ConnectRefusedWithTheDtmsMessage()
        {
            // This settings file from the test output's Data folder gives a gateway that reports
            // another device type.
            FrameSession frame = Frame(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "gateway-other-type.xml"));

            string online = frame.Execute("online");
            Assert.Contains("connect: failed", online);
            Assert.Contains("* error message: Connection to device couldn't be established - Reason: Invalid DeviceType Id", online);
            // The refusal message appears exactly once.
            Assert.Equal(1, online.Split('\n').Count(l => l.StartsWith("* error message")));
            Assert.NotEqual(FDT_STATE.StateConnected, frame.Dtm.State);
        }

        [Fact]
        public void Job5_GatewayNotAnswering_ConnectAndDownloadFail()
        {
            FrameSession frame = Frame();
            // With the gateway unplugged nothing answers, so connect fails with a timeout.
            frame.Execute("gateway unplug");
            string online = frame.Execute("online");
            Assert.Contains("connect: failed", online);
            Assert.Contains("Reason: Communication error (TIMEOUT)", online);

            frame.Execute("gateway plug");
            Assert.Contains("connect: ok", frame.Execute("online"));
            // Unplugging after a successful connect makes the download fail, and the gateway keeps
            // its earlier message.
            frame.Execute("gateway unplug");
            frame.Execute("set var_message \"NOT SENT\"");
            string download = frame.Execute("download");
            Assert.Contains("* download finished: failed", download);
            Assert.NotEqual("NOT SENT", frame.Gateway.Values["message"]);
        }

        [Fact]
        public void Job6_DownloadAndUpload()
        {
            FrameSession frame = Frame();
            frame.Execute("online");

            frame.Execute("set var_message \"FROM THE FRAME\"");
            Assert.Contains("* download finished: ok", frame.Execute("download"));
            Assert.Equal("FROM THE FRAME", frame.Gateway.Values["message"]);

            // Setting the gateway's value directly shows that upload copies device values into the
            // offline data set; the long tag also takes the gateway's value.
            frame.Gateway.Values["descriptor"] = "GW DESC";
            Assert.Contains("* upload finished: ok", frame.Execute("upload"));
            Assert.Equal("\"GW DESC\"", frame.GetValue("var_descriptor"));
            Assert.Equal("\"GW-01 WirelessHART Fieldgate\"", frame.GetValue("var_long_tag"));
        }

        [Fact]
        public void Job12_CancelUpload_NoFurtherRequestAndNoEndReport()
        {
            FrameSession frame = Frame();
            frame.Execute("online");
            // Recording starts after going online, so the list does not hold the connect's
            // commands 0 and 106.
            List<string> commands = RecordCommands(frame);
            // The upload's first request is answered once the cancel is in.
            ManualResetEventSlim cancelled = new ManualResetEventSlim();
            // Handlers run in subscription order, so "512" is recorded before this one blocks the
            // channel thread until the cancel is in.
            frame.Channel.TransactionDone += (command, data, rc) => cancelled.Wait(5000);
            long mark = frame.Mark();
            // "nowait" returns at once and leaves the upload running.
            frame.Execute("upload nowait");
            WaitUntil(() => Seen(commands, "512"));
            Assert.Contains("cancel: the DTM cancelled it", frame.Execute("cancel"));
            cancelled.Set();
            // After the cancel nothing is running, and no "upload" end event arrives within two
            // seconds.
            Assert.Contains("no upload or download running", frame.Execute("wait"));
            Assert.Null(frame.WaitFor(mark, e => e.Kind == "upload", 2000));
            lock (commands)
            {
                // Exactly one command went out, so the upload stopped after its first request.
                Assert.Equal(new[] { "512" }, commands);
            }
            // The offline long tag keeps its default, so nothing from the cancelled upload was
            // stored.
            Assert.Equal("\"WirelessHART Fieldgate SWG70 V2.\"", frame.GetValue("var_long_tag"));
        }

        [Fact]
        public void Job7_Scan_ChildConnectsThroughTheChannel_CommandsPassThrough77()
        {
            FrameSession frame = Frame();
            List<string> commands = RecordCommands(frame);

            string scan = frame.Execute("scan");
            // The scan finds three devices, two of them named here; "add 1" adds the first as a
            // child.
            Assert.Contains("scan: 3 device(s)", scan);
            Assert.Contains("\"PT-101 Pressure inlet\"", scan);
            Assert.Contains("\"TT-102 Temperature outlet\"", scan);
            Assert.Contains("added (protocol index 2, addressing mode 2", frame.Execute("add 1"));

            // Connecting the child sends command 84 on the gateway channel; the child's own
            // commands then travel wrapped in 77 and are recorded as "77/n".
            Assert.Contains("connected through the gateway's channel", frame.Execute("child 1 connect"));
            Assert.True(Seen(commands, "84"));
            Assert.Contains("expanded device type 0xE1A1", frame.Execute("child 1 cmd 0"));
            Assert.Contains("tag \"PT101\", descriptor \"PRESSURE\"", frame.Execute("child 1 cmd 13"));
            Assert.Contains("long tag \"PT-101 Pressure inlet\"", frame.Execute("child 1 cmd 20"));
            Assert.True(Seen(commands, "77/0"));
            Assert.True(Seen(commands, "77/13"));
            Assert.True(Seen(commands, "77/20"));

            // A child whose long tag the gateway does not list is refused.
            ChildDtm stranger = new ChildDtm("WGW-1/XX-999", "XX-999 Not there");
            // This child takes the DTM's first channel directly, without being added from a scan.
            stranger.SetCommunication((IFdtCommunication)((IDtmChannel)frame.Dtm).GetChannels()[0]);
            // Connect returns the refusal as text instead of throwing.
            Assert.Equal("connect refused by the channel", stranger.Connect(20000));
        }

        [Fact]
        public void Job8_OfflineAndOnlinePrint_WithTheModbusRows()
        {
            FrameSession frame = Frame();
            string offline = frame.Execute("print offline");
            Assert.Contains("Device Long Tag = WirelessHART Fieldgate SWG70 V2.", offline);

            Assert.Contains("connect: ok", frame.Execute("online"));
            // The device list with the Modbus base addresses, read from the system capabilities
            // menu, is the data the online print's Modbus rows come from.
            Assert.Equal(Types.eMethodExecStatus.Success, frame.RunMethod("method_refresh_device_list"));

            // The online print shows the gateway's long tag instead of the offline default, plus a
            // Modbus section for each device.
            string online = frame.Execute("print online");
            Assert.Contains("Device Long Tag = GW-01 WirelessHART Fieldgate", online);
            Assert.Contains("[Modbus Addresses]", online);
            Assert.Contains("E1A10A0001 - ", online);
            Assert.Contains("PT-101 Pressure inlet]", online);
            Assert.Contains(" = 102", online);
            Assert.Contains(" = 211", online);
        }

        [Fact]
        public void Job9_AddressData_ObservedWhileTheAddressScreensAreOpen()
        {
            FrameSession frame = Frame();
            List<string> commands = RecordCommands(frame);
            frame.Execute("scan");
            // "add 1 2" adds two scanned devices as children, which the checks below name as
            // PT-101 and TT-102.
            frame.Execute("add 1 2");

            // DTM addresses: the children are listed; a new tag and address reach the child DTM.
            Assert.Contains("screen CWGUICONTAINER.EHSWG70GUIContainer open in a window", frame.Execute("open 33"));
            // The children list fills in asynchronously after screen 33 opens, so the test waits
            // until the second child appears.
            WaitUntil(() => frame.GetValue("var_sub_dtm_read_address_data", true).Contains("TT-102"));
            string children = frame.GetValue("var_sub_dtm_read_address_data", true);
            Assert.Contains("systemtag=\"WGW-1/PT-101 Pressure inlet\"", children);
            Assert.Contains("tag=\"TT-102 Temperature outlet\"", children);
            // Address data with newTag and newAddress renames the child picked by its systemtag
            // and moves it to slave address 5.
            frame.SetValue("var_sub_dtm_write_address_data", "<Devices><Device systemtag=\"WGW-1/PT-101 Pressure inlet\" newTag=\"PT-101 RENAMED\" newAddress=\"5\"/></Devices>", true);
            ChildDtm child = frame.Children[0];
            // The change reaches the child asynchronously, and both Tag and LongTag take the new
            // text.
            WaitUntil(() => child.Tag == "PT-101 RENAMED");
            Assert.Equal(5, child.SlaveAddress);
            Assert.Equal("PT-101 RENAMED", child.LongTag);
            frame.Execute("close 33");

            // Device addresses: a new long tag goes to the sub-device as command 22 wrapped in 77.
            frame.Execute("online");
            // Device addresses need a connected DTM, which is checked before screen 34 opens.
            Assert.Equal(FDT_STATE.StateConnected, frame.Dtm.State);
            Assert.Contains("screen CWGUICONTAINER.EHSWG70GUIContainer open in a window", frame.Execute("open 34"));
            frame.SetValue("var_sub_device_write_address_data", "<Devices><Device tag=\"TT-102 Temperature outlet\" newTag=\"TT-102 NEW TAG\" channel=\"0\" iocard=\"2\" longaddress=\"E2B40B0017\"/></Devices>");
            // TrimEnd removes trailing padding from the stored long tag; index 1 is the second
            // sub-device, TT-102.
            WaitUntil(() => frame.Gateway.SubDevices[1].LongTag.TrimEnd() == "TT-102 NEW TAG");
            WaitUntil(() => Seen(commands, "77/22"));
            frame.Execute("close 34");
        }
    }
}
