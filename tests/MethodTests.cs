/*
 * Runs driver methods on a frame session that is online against its gateway, then checks three
 * things: the frame's printed output, the HART transactions recorded from the session's channel as
 * "command:response code" strings, and the state left in the gateway or in the driver's variables.
 * Each test opens its session through Online, which keeps it for disposal when the test ends.
 * Record only sees transactions that finish after it subscribes, so each test attaches it after
 * any setup traffic it wants to leave out. MethodTests checks the methods one by one, and
 * ReformNetworkTests holds the long reform case and the check that only one method runs at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Frame;
using Frame.Gateway;
using Types;
using Xunit;
using XPComponent.DDSDK1Manager;
using ZenbeFen.Wgw.Pf.Serializable;
using static Tests.UiHelpers;

namespace Tests
{
    /// <summary>
    /// What the tests of the gateway methods (shared/plan/jobs.md 11, 12) share: a frame stand-in
    /// online on its gateway stand-in, the HART commands its channel passes on, the frame's
    /// commands to run a method, and the driver's variables and the gateway's state to read the
    /// result from.
    /// </summary>
    public abstract class MethodTestBase : IDisposable
    {
        /// <summary>
        /// Every session opened by Online during the current test. xUnit builds a new instance of
        /// the test class for each test and calls Dispose after it, so a session never outlives its
        /// test.
        /// </summary>
        private readonly List<FrameSession> _sessions = new List<FrameSession>();

        public void Dispose()
        {
            // Runs after each test, including one that failed an assertion, so each session
            // started by Online is disposed.
            foreach (FrameSession session in _sessions)
            {
                session.Dispose();
            }
        }

        /// <summary>A frame with a started DTM, online on the gateway of gateway.xml.</summary>
        protected FrameSession Online()
        {
            FrameSession session = new FrameSession { TimeoutMs = 20000 };
            // The session is added to the list before Start is asserted, so it is still disposed
            // if starting fails and the assertion throws.
            _sessions.Add(session);
            Assert.True(session.Start());
            // Each test starts from this connected state; Record is always attached after it, so
            // the connect traffic is never counted.
            Assert.Contains("connect: ok", session.Execute("online"));
            return session;
        }

        /// <summary>The HART commands the frame's channel passes on: "command:response code", for 77 "77/wrapped".</summary>
        protected static List<string> Record(FrameSession session)
        {
            List<string> commands = new List<string>();
            // The handler runs on whichever thread completes a transaction, which may run
            // alongside the test thread, so it writes to the list only under the lock that Sent
            // also takes.
            session.Channel.TransactionDone += (command, data, rc) =>
            {
                lock (commands)
                {
                    // Command 77 carries another command, and the entry takes its number from byte
                    // 9 of the data: data[9] = 0 with response 0 gives "77/0:0". A payload of nine
                    // bytes or fewer falls back to the plain "77:0".
                    commands.Add((command == 77 && data.Length > 9 ? "77/" + data[9] : command.ToString()) + ":" + rc);
                }
            };
            // The returned list keeps growing after this returns, so read it only through Sent.
            return commands;
        }

        protected static string[] Sent(List<string> commands)
        {
            // The copy is taken under the same lock the handler uses, so an assertion works on a
            // fixed snapshot while transactions keep arriving.
            lock (commands)
            {
                return commands.ToArray();
            }
        }

        /// <summary>Runs a method by the frame's command and checks that it ends with Success; returns what the frame printed.</summary>
        protected static string Run(FrameSession frame, string method)
        {
            // Execute returns all the text the frame printed during the run, including the "*
            // message box:" and "* progress:" lines that the tests match.
            string output = frame.Execute("run " + method);
            // Fails the test unless the method reports Success. Runs that are expected to end
            // another way call Execute or RunMethod directly.
            Assert.Contains("method " + method + ": Success", output);
            return output;
        }

        /// <summary>A variable of the driver as text, without the quotes of a string.</summary>
        protected static string Get(FrameSession frame, string variable, bool online)
        {
            string value = frame.GetValue(variable, online);
            Assert.NotNull(value);
            // Strips one pair of quotes only when the value has at least two characters and starts
            // and ends with a quote: "\"ab\"" becomes "ab", while "12" or a lone quote is returned
            // unchanged.
            return value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"' ? value.Substring(1, value.Length - 2) : value;
        }

        protected static void Set(FrameSession frame, string variable, object value, bool online)
        {
            // SetValue returns a nullable bool, and both null and false fail the test.
            Assert.True(frame.SetValue(variable, value, online));
        }

        protected static InstrumentItemList InstrumentList(FrameSession frame, bool online)
        {
            // The driver holds the instrument list as XML text in a string variable. Checking for
            // the declaration first turns an empty or non-XML value into a clear assertion failure
            // instead of a serializer exception.
            string xml = Get(frame, "var_instrument_item_list", online);
            Assert.StartsWith("<?xml", xml);
            using (StringReader reader = new StringReader(xml))
            {
                // The result is a new object built from the text, so editing it changes nothing in
                // the driver until SetInstrumentList writes it back.
                return (InstrumentItemList)new XmlSerializer(typeof(InstrumentItemList)).Deserialize(reader);
            }
        }

        protected static void SetInstrumentList(FrameSession frame, InstrumentItemList list, bool online)
        {
            // This is the other half of InstrumentList: the edited object is serialized again and
            // replaces the whole variable value.
            Set(frame, "var_instrument_item_list", Serialize(list), online);
        }

        protected static string Serialize<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                // Writing into a StringWriter makes the serializer name UTF-16 in the XML
                // declaration; the declaration check in InstrumentList only looks at its start.
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        protected static InstrumentItemType Item(InstrumentItemList list, string longTag)
        {
            // Single throws when no item, or more than one item, has the tag, and that also fails
            // the test.
            return list.InstrumentItems.Single(i => i.LongTag == longTag);
        }

        protected static SubDevice Sub(FrameSession frame, string longTag)
        {
            // Reads the gateway's own state, not the driver's list. It returns null for a missing
            // tag, which the tests use to prove a deletion, and throws if two sub-devices share a
            // tag.
            return frame.Gateway.SubDevices.SingleOrDefault(d => d.LongTag == longTag);
        }

        /// <summary>The XML document of a list variable (devices, burst commands, device variables).</summary>
        protected static XmlDocument Xml(FrameSession frame, string variable, bool online)
        {
            // With XmlResolver set to null, loading never fetches external entities or DTDs.
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(Get(frame, variable, online));
            return doc;
        }

        protected static void WaitUntil(Func<bool> condition)
        {
            // Polls every 20 ms for up to 20 seconds. The final assertion evaluates the condition
            // once more, so a condition that turns true just at the deadline still passes.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!condition() && DateTime.UtcNow < end)
            {
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        protected static DDSDKManager SdkManager(FrameSession frame)
        {
            // The cast throws if the component registered under that name is of another type.
            return (DDSDKManager)frame.Dtm.Components.GetComponent("SDKManager");
        }

        /// <summary>
        /// Long tags of sub-devices the gateway starts with; the tests look devices up by these
        /// tags, both on the gateway and in the driver's lists.
        /// </summary>
        protected const string Pt101 = "PT-101 Pressure inlet";
        protected const string Tt102 = "TT-102 Temperature outlet";
        protected const string Lt105 = "LT-105 Level tank";
    }

    /// <summary>The gateway methods (jobs.md 11) and the running method's progress, response codes and the one-at-a-time rule (jobs.md 12).</summary>
    public class MethodTests : MethodTestBase
    {
        [Fact]
        public void Reset_FromFunction30_GatewayResetsAndTakesThePendingBlacklist()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // The pending blacklist is put straight into the gateway so the reset can be seen
            // moving it into the current one.
            frame.Gateway.Values["channel_blacklist_pending"] = "12";

            // Given both a function number and a method name, the frame runs that method from the
            // function's list and prints the method's label instead of its identifier.
            string output = frame.Execute("run 30 method_reset");
            Assert.Contains("function 30: method \"Device Reset\": Success", output);
            Assert.Contains("* message box: Perform device reset?", output);
            Assert.Contains("* message box: Device reset finished.", output);
            // Contains rather than Equal: other transactions may surround the reset, and only a 42
            // with response 0 is required.
            Assert.Contains("42:0", Sent(commands));
            Assert.Equal("12", frame.Gateway.Values["channel_blacklist_current"]);
        }

        [Fact]
        public void ResetInstrumentList_DevicesThatDoNotCommunicateAreForgotten()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            string output = Run(frame, "method_reset_instrumentlist");
            Assert.Contains("* message box: Perform rebuild of instrument list?", output);
            Assert.Contains("141:0", Sent(commands));
            // The gateway starts with five sub-devices, as the delete test shows by leaving four.
            // The rebuild drops only LT-105, the device the other tests see as not communicating.
            Assert.Equal(4, frame.Gateway.SubDevices.Count);
            Assert.Null(Sub(frame, Lt105));
        }

        [Fact]
        public void ReadInstrumentList_HoldsTheSubDevicesOfTheGatewaysState()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // The tag is renamed on the gateway before the read, so the list can only show the new
            // name if it is built from the gateway's current state.
            Sub(frame, Tt102).LongTag = "TT-102 RENAMED";

            string output = Run(frame, "method_read_instrument_list");
            Assert.Contains("* progress: Reading live list. Please wait...", output);
            InstrumentItemList list = InstrumentList(frame, true);
            // The gateway comes first and its sub-devices follow in a fixed order, with the
            // renamed tag in TT-102's place.
            Assert.Equal(new[] { "GW-01 WirelessHART Fieldgate", Pt101, "TT-102 RENAMED", "WA-103 Adapter", "FT-104 Flow wired", Lt105 }, list.InstrumentItems.Select(i => i.LongTag));
            InstrumentItemType pt = Item(list, Pt101);
            Assert.Equal(1, pt.IOCard);
            Assert.Equal(100, pt.StartingModbusRegister);
            Assert.Equal("Pressure transmitter", pt.DeviceTypeName);
            // Revisions from command 0 of each communicating wireless device, through command 77.
            Assert.Equal(1, pt.DeviceRevisionLevel);
            Assert.Equal(3, pt.SoftwareRevisionLevel);
            // LT-105, the device other tests list as not communicating, reports communication
            // status 6.
            Assert.Equal(6u, Item(list, Lt105).CommunicationStatus);
            // Record writes command 77 carrying command 0 with response 0 as "77/0:0".
            Assert.Contains("77/0:0", Sent(commands));
        }

        [Fact]
        public void ReadInstrumentListUpload_FillsTheOfflineListWithoutCommand0()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            Run(frame, "method_read_instrument_list_upload");
            InstrumentItemList list = InstrumentList(frame, false);
            Assert.Equal(6, list.InstrumentItems.Length);
            Assert.Equal(200, Item(list, Tt102).StartingModbusRegister);
            // The upload variant reads the gateway's list through 145, whose response code 2 still
            // leaves the method at Success.
            Assert.Contains("145:2", Sent(commands));
            // No command 77 at all: the upload variant never queries the devices themselves.
            Assert.DoesNotContain(Sent(commands), c => c.StartsWith("77/"));
        }

        [Fact]
        public void ReadTopologyUpload_CoordinatesOfEachDeviceInTheOfflineList()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list_upload");
            // Changed after the list upload, so only the topology read can bring 17.25 into the
            // offline list; y and z keep the gateway's 40 and 1.5.
            Sub(frame, Pt101)["x"] = "17.25";

            Run(frame, "method_read_topology_upload");
            InstrumentItemList list = InstrumentList(frame, false);
            // The precision of 3 compares to three decimal places, so float coordinates read back
            // from text still match.
            Assert.Equal(17.25, Item(list, Pt101).Xcoordinate, 3);
            Assert.Equal(40, Item(list, Pt101).Ycoordinate, 3);
            Assert.Equal(1.5, Item(list, Pt101).Zcoordinate, 3);
            Assert.Equal(50, Item(list, "GW-01 WirelessHART Fieldgate").Xcoordinate, 3);
        }

        [Fact]
        public void WriteEthernetVariables_TheDriversValuesReachTheGateway()
        {
            FrameSession frame = Online();
            Set(frame, "var_ether_ip_address", "192.168.1.77", true);
            // The gateway holds a different address, so the final assertion proves the method
            // wrote the driver's value.
            frame.Gateway.Values["ether_ip_address"] = "192.168.1.1";
            List<string> commands = Record(frame);

            string output = Run(frame, "method_write_ethernet_variables");
            Assert.Contains("* message box: Do you want to write the Ethernet Parameters to the device?", output);
            Assert.Contains("* message box: The Ethernet Parameters have been written successfully.", output);
            // Exactly one transaction, because the driver's value was set before Record was
            // attached.
            Assert.Equal(new[] { "140:0" }, Sent(commands));
            Assert.Equal("192.168.1.77", frame.Gateway.Values["ether_ip_address"]);
        }

        [Fact]
        public void WriteEthernetVariablesQuiet_OfflineValuesWrittenWithoutAsking()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // Offline Ethernet values are kept by the driver without a transaction.
            Set(frame, "var_ether_dns2", "10.0.0.9", false);
            Assert.Empty(Sent(commands));

            // The quiet variant skips both confirmation boxes and still writes with a single 140.
            string output = Run(frame, "method_write_ethernet_variables_quiet");
            Assert.DoesNotContain("* message box", output);
            Assert.Equal(new[] { "140:0" }, Sent(commands));
            Assert.Equal("10.0.0.9", frame.Gateway.Values["ether_dns2"]);
        }

        [Fact]
        public void JoinNetwork_TheGatewayHoldsTheNewNetworkIdAndJoinKey()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // Both values go into the driver's offline data, and the method writes them from
            // there.
            Set(frame, "var_network_id", "1300", false);
            Set(frame, "var_join_key_2", "CAFE0001", false);

            string output = Run(frame, "method_join_network");
            Assert.Contains("* message box: Confirm to write the new join key", output);
            Assert.Contains("* message box: The new Network ID and Join Key have been written successfully.", output);
            // The order is fixed: 135 comes first, and 773 and 768 follow only when security mode
            // is active, as the next test shows.
            Assert.Equal(new[] { "135:0", "773:0", "768:0" }, Sent(commands));
            Assert.Equal("1300", frame.Gateway.Values["network_id"]);
            Assert.Equal("3405643777", frame.Gateway.Values["join_key_2"]);
        }

        [Fact]
        public void JoinNetwork_WithoutSecurityMode_NothingIsWritten()
        {
            FrameSession frame = Online();
            // A dip switch setting of 0 is the case this test treats as security mode off.
            frame.Gateway.Values["hart_dipswitch_setting"] = "0";
            List<string> commands = Record(frame);
            Set(frame, "var_network_id", "1300", false);

            string output = Run(frame, "method_join_network");
            Assert.Contains("* message box: Changing join key is only possible when security mode is active", output);
            // Only 135 is sent before the method stops with its message.
            Assert.Equal(new[] { "135:0" }, Sent(commands));
            // The network ID keeps the gateway's initial 1229, so nothing was written.
            Assert.Equal("1229", frame.Gateway.Values["network_id"]);
        }

        [Fact]
        public void ActivateGlobalAdvertising_TheTimeoutReachesTheGateway()
        {
            FrameSession frame = Online();
            // The driver holds 9 and the gateway 5, so a 9 on the gateway afterwards can only come
            // from the method.
            Set(frame, "var_global_advertising_timeout", "9", true);
            frame.Gateway.Values["global_advertising_timeout"] = "5";

            string output = Run(frame, "method_activate_global_advertising");
            Assert.Contains("* message box: The Global Advertising Timeout has been written successfully.", output);
            Assert.Equal("9", frame.Gateway.Values["global_advertising_timeout"]);
        }

        [Fact]
        public void WriteChannelBlacklist_ThePendingBlacklistReachesTheGateway()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // As the channel blacklist screen does: the new blacklist into its local copy.
            Set(frame, "var_channel_blacklist_pending_local", "12", true);
            Assert.Empty(Sent(commands));

            string output = Run(frame, "method_write_channel_blacklist");
            Assert.Contains("* message box: Execute a Device Reset in order to activate the written channel black list.", output);
            // Only 818 is sent. The new list waits as pending until a device reset, so the current
            // list stays 0, while the reset test shows 42 moving pending into current.
            Assert.Equal(new[] { "818:0" }, Sent(commands));
            Assert.Equal("12", frame.Gateway.Values["channel_blacklist_pending"]);
            Assert.Equal("0", frame.Gateway.Values["channel_blacklist_current"]);
        }

        [Fact]
        public void ReadDeviceStatistics_OfTheSelectedDevice()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // A gateway-side value that the statistics read below must return as text.
            Sub(frame, Pt101)["number_of_joins"] = "4";
            // As the statistics screen does when a device is selected.
            Set(frame, "var_device_longaddress_hex", "E1A10A0001", true);
            Set(frame, "var_device_iocard", "1", true);

            Run(frame, "method_read_device_statistics");
            Assert.Equal(new[] { "840:0" }, Sent(commands));
            // The _ascii variables hold the method's text forms of the 840 reply; the neighbour
            // count and the latency come from the gateway's initial data for PT-101.
            Assert.Equal("2", Get(frame, "var_device_number_of_neighbours_ascii", true));
            Assert.Equal("4", Get(frame, "var_device_number_of_joins_ascii", true));
            Assert.Equal("00:00:01.250", Get(frame, "var_device_communication_latency_ascii", true));
            Assert.Equal("2024-03-01 08:15:00", Get(frame, "var_device_recent_join_date_ascii", true));
        }

        [Fact]
        public void SelfTest_FromFunction36()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            // Given only a function number, the frame runs function 36's method, whereas "run 30"
            // below lists function 30's methods instead of running one.
            string output = frame.Execute("run 36");
            Assert.Contains("function 36: method \"Perform Self-Test\": Success", output);
            Assert.Contains("* message box: Self-test started. See status flags for result.", output);
            Assert.Equal(new[] { "41:0" }, Sent(commands));
        }

        [Fact]
        public void Function30_ListsItsMethods()
        {
            FrameSession frame = Online();
            string output = frame.Execute("run 30");
            Assert.Contains("methods \"Device Reset\", \"Rebuild Instrument List\", \"Reform Network\", \"Reset Diagnostic Bits\"", output);
            // A method that function 30 does not offer is refused, even though the frame runs it
            // elsewhere as function 36's method.
            Assert.Contains("is not one of them", frame.Execute("run 30 method_perform_self_test"));
        }

        [Fact]
        public void WriteShadowList_TheEditedListBecomesTheGatewaysInstrumentList()
        {
            FrameSession frame = Online();
            // The list is read from the gateway, edited in memory and written back to the online
            // variable before Record is attached, so none of this traffic is counted.
            Run(frame, "method_read_instrument_list");
            InstrumentItemList list = InstrumentList(frame, true);
            Item(list, Lt105).LongTag = "LT-105 Level tank 2";
            SetInstrumentList(frame, list, true);
            List<string> commands = Record(frame);

            string output = Run(frame, "method_write_shadow_list");
            Assert.Contains("* message box: Applying the instrument list will take some time", output);
            string[] sent = Sent(commands);
            // The gateway's list is read (145), the device no longer listed that does not
            // communicate is deleted (816), the shadow list started (141), written (143), probed
            // (141) and made the instrument list by a device reset (141).
            Assert.Equal(new[] { "816:0", "141:0", "143:0", "143:0", "143:0", "143:0", "143:0", "141:0", "141:0" }, sent.SkipWhile(c => c.StartsWith("145")).Where(c => c != "48:0"));
            // The edited tag now exists on the gateway as a sub-device and the old one is gone;
            // the count stays at five.
            Assert.NotNull(Sub(frame, "LT-105 Level tank 2"));
            Assert.Null(Sub(frame, Lt105));
            Assert.Equal(5, frame.Gateway.SubDevices.Count);
        }

        [Fact]
        public void WriteShadowList_NoStoredList_EndsWithTheDriversMessage()
        {
            FrameSession frame = Online();
            // Execute instead of Run: the test asserts only the driver's message, not how the
            // method ends.
            string output = frame.Execute("run method_write_shadow_list");
            Assert.Contains("* message box: Can't write Shadow List with errors into the device.", output);
        }

        [Fact]
        public void WriteShadowListDownload_OnlyInEngineeringMode()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list_upload");
            InstrumentItemList list = InstrumentList(frame, false);
            Item(list, Pt101).LongTag = "PT-101 DOWNLOADED";
            SetInstrumentList(frame, list, false);
            List<string> commands = Record(frame);

            // Engineering mode off: the download variant does nothing.
            string output = Run(frame, "method_write_shadow_list_download");
            // With engineering mode off, nothing is shown and nothing is sent, yet Run still sees
            // Success.
            Assert.DoesNotContain("* message box", output);
            Assert.Empty(Sent(commands));

            // Engineering mode is set in the offline data and the edited list is copied to the
            // online variable; only then does the download write with 143.
            Set(frame, "var_engineering_mode", "1", false);
            SetInstrumentList(frame, list, true);
            Run(frame, "method_write_shadow_list_download");
            Assert.Contains("143:0", Sent(commands));
            Assert.NotNull(Sub(frame, "PT-101 DOWNLOADED"));
        }

        [Fact]
        public void DeleteSubDevice_TheSelectedDeviceLeavesTheGateway()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // As the instrument list screen does before it runs the method.
            Set(frame, "var_device_longaddress_hex", "E2B40B0017", true);

            string output = Run(frame, "method_delete_sub_device");
            Assert.Contains("* message box: Delete selected device?", output);
            Assert.Contains("* message box: Sub device deleted.", output);
            // A single 816 deletes the device after both message boxes.
            Assert.Equal(new[] { "816:0" }, Sent(commands));
            Assert.Null(Sub(frame, Tt102));
            // Five sub-devices less the deleted one.
            Assert.Equal(4, frame.Gateway.SubDevices.Count);
        }

        [Fact]
        public void WriteCoordinate_TheTopologysDeviceListReachesTheGateway()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // As the topology screen does: the device list into var_coordinate, then the method.
            DeviceList devices = new DeviceList
            {
                Device = new[]
                {
                    new Device
                    {
                        // One device carrying coordinates, a range and a units code, all of which
                        // the method writes to the gateway.
                        IOCard = 1, LongTag = Pt101, Unitscode = 45, Range = 35f, Xcoordinate = 7.5f, Ycoordinate = 8.5f, Zcoordinate = 2f,
                        LongTagHex = string.Concat(Pt101.PadRight(32).Select(c => ((int)c).ToString("X2"))),
                    },
                },
            };
            // The topology screen's XML is written as the variable's value; the method reads the
            // device list from it.
            Set(frame, "var_coordinate", Serialize(devices), true);

            Run(frame, "method_write_coordinate");
            // One 177 for the one device in the list.
            Assert.Equal(new[] { "177:0" }, Sent(commands));
            SubDevice pt = Sub(frame, Pt101);
            // The gateway stores the written floats as text, with whole numbers such as 2f and 35f
            // shown without a decimal point.
            Assert.Equal("7.5", pt["x"]);
            Assert.Equal("8.5", pt["y"]);
            Assert.Equal("2", pt["z"]);
            Assert.Equal("35", pt["range"]);
        }

        [Fact]
        public void WriteCoordinateDownload_TheOfflineListsCoordinatesInEngineeringMode()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list_upload");
            // Both uploads fill the offline list and its coordinates before TT-102's x is edited.
            Run(frame, "method_read_topology_upload");
            InstrumentItemList list = InstrumentList(frame, false);
            Item(list, Tt102).Xcoordinate = 61.5f;
            SetInstrumentList(frame, list, false);
            List<string> commands = Record(frame);

            Run(frame, "method_write_coordinate_download");
            // Engineering mode is still off, so the download sends nothing.
            Assert.Empty(Sent(commands));

            Set(frame, "var_engineering_mode", "1", false);
            Run(frame, "method_write_coordinate_download");
            // One 177 for each of the six list items, the gateway included.
            Assert.Equal(6, Sent(commands).Count(c => c == "177:0"));
            Assert.Equal("61.5", Sub(frame, Tt102)["x"]);
            // Unedited coordinates are written as well: PT-101's y of 40 from the topology upload
            // reaches the gateway unchanged.
            Assert.Equal("40", Sub(frame, Pt101)["y"]);
        }

        [Fact]
        public void ResetDiagnosticBits_StatusBitsAndConfigurationChangedFlagCleared()
        {
            FrameSession frame = Online();
            frame.Gateway.Values["device_specific_status_0"] = "5";
            // Writing the message through the driver sets 0x40 in the gateway's device status, and
            // the line below checks that before the reset.
            Set(frame, "var_message", "CHANGED", true);
            Assert.NotEqual(0, frame.Gateway.Values.DeviceStatus & 0x40);
            List<string> commands = Record(frame);

            string output = Run(frame, "method_reset_diagnostic_bits");
            Assert.Contains("* message box: Perform Diagnostic Bits Reset?", output);
            Assert.Contains("* message box: Method finished with success.", output);
            // The exact sequence: 814 first, then the reads that follow it, ending with 48. Any
            // extra or reordered transaction fails the test.
            Assert.Equal(new[] { "814:0", "48:0", "48:0", "0:0", "38:0", "84:0", "48:0" }, Sent(commands));
            Assert.Equal("0", frame.Gateway.Values["device_specific_status_0"]);
            // 0x50 is 0x40 | 0x10, so both bits must be clear after the reset.
            Assert.Equal(0, frame.Gateway.Values.DeviceStatus & 0x50);
        }

        [Fact]
        public void ReadModbusList_AndItsUploadVariant_MapsOfTheGatewaysDevices()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list_upload");
            // Index 1 is PT-101's second mapping, so the read must show 150 in the middle of its
            // three registers.
            Sub(frame, Pt101).ModbusMap[1]["register_number"] = "150";

            Run(frame, "method_read_modbus_list");
            ModBusType[] map = Item(InstrumentList(frame, false), Pt101).ModBusList;
            // PT-101 has two register-type-3 mappings (100, and now 150) and one type-1 mapping at
            // 10; TT-102 has a single mapping at 200.
            Assert.Equal(new uint[] { 100, 150, 10 }, map.Select(m => m.RegisterNumber));
            Assert.Equal(new uint[] { 3, 3, 1 }, map.Select(m => m.RegisterType));
            Assert.Equal(200u, Item(InstrumentList(frame, false), Tt102).ModBusList.Single().RegisterNumber);

            // Changed after the first read, so only a new upload read can bring 250 into the
            // offline list.
            Sub(frame, Tt102).ModbusMap[0]["register_number"] = "250";
            Run(frame, "method_read_modbus_list_upload");
            Assert.Equal(250u, Item(InstrumentList(frame, false), Tt102).ModBusList.Single().RegisterNumber);
        }

        /// <summary>Online, with the instrument list and its Modbus maps read into the offline list.</summary>
        private FrameSession OnlineWithModbusList()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list_upload");
            Run(frame, "method_read_modbus_list_upload");
            return frame;
        }

        [Fact]
        public void WriteModbusListInputRegister_TheEditedRegistersReachTheGateway()
        {
            FrameSession frame = OnlineWithModbusList();
            InstrumentItemList list = InstrumentList(frame, false);
            // PT-101's input register at 102 moves to 110; its other mappings are unchanged.
            Item(list, Pt101).ModBusList.Single(m => m.RegisterNumber == 102).RegisterNumber = 110;
            SetInstrumentList(frame, list, false);
            List<string> commands = Record(frame);

            Run(frame, "method_write_modbus_list_input_register");
            // 168 first, then one 167 for each of the three register-type-3 mappings in the list
            // (two on PT-101, one on TT-102).
            Assert.Equal(new[] { "168:0", "167:0", "167:0", "167:0" }, Sent(commands));
            // The second argument picks the register type: 3 for input registers and 1 for status
            // registers, as in the list's RegisterType.
            Assert.Equal(new[] { "100", "110" }, Registers(Sub(frame, Pt101), 3));
            Assert.Equal(new[] { "10" }, Registers(Sub(frame, Pt101), 1));
        }

        [Fact]
        public void WriteModbusListInputStatus_TheEditedStatusRegistersReachTheGateway()
        {
            FrameSession frame = OnlineWithModbusList();
            InstrumentItemList list = InstrumentList(frame, false);
            // The status register 10 spans 10 and 11: a second status mapping at 11 overlaps it.
            ModBusType tt = Item(list, Tt102).ModBusList.Single();
            tt.RegisterType = 1;
            tt.RegisterNumber = 11;
            SetInstrumentList(frame, list, false);
            List<string> commands = Record(frame);
            // The overlapping mapping is refused before any transaction, and the frame shows the
            // driver's error text.
            Assert.Contains("ModBus List has errors", frame.Execute("run method_write_modbus_list_input_status"));
            Assert.Empty(Sent(commands));

            // TT-102 gets its input register back, and PT-101's status mapping moves to 20, clear
            // of every other status register.
            tt.RegisterType = 3;
            tt.RegisterNumber = 200;
            Item(list, Pt101).ModBusList.Single(m => m.RegisterType == 1).RegisterNumber = 20;
            SetInstrumentList(frame, list, false);

            Run(frame, "method_write_modbus_list_input_status");
            // One 167 for the single status mapping; PT-101's input registers keep their values.
            Assert.Equal(new[] { "168:0", "167:0" }, Sent(commands));
            Assert.Equal(new[] { "20" }, Registers(Sub(frame, Pt101), 1));
            Assert.Equal(new[] { "100", "102" }, Registers(Sub(frame, Pt101), 3));
        }

        [Fact]
        public void WriteModbusListInputRegisterDownload_OnlyInEngineeringMode()
        {
            FrameSession frame = OnlineWithModbusList();
            InstrumentItemList list = InstrumentList(frame, false);
            Item(list, Tt102).ModBusList.Single().RegisterNumber = 210;
            SetInstrumentList(frame, list, false);
            List<string> commands = Record(frame);

            Run(frame, "method_write_modbus_list_input_register_download");
            // Engineering mode is still off, so nothing is sent.
            Assert.Empty(Sent(commands));

            // Engineering mode is set online here, whereas the shadow list and coordinate
            // downloads set it offline.
            Set(frame, "var_engineering_mode", "1", true);
            Run(frame, "method_write_modbus_list_input_register_download");
            Assert.Contains("167:0", Sent(commands));
            Assert.Equal(new[] { "210" }, Registers(Sub(frame, Tt102), 3));
        }

        [Fact]
        public void ReadDeviceVariables_OfTheSelectedDevice()
        {
            FrameSession frame = Online();
            Sub(frame, Tt102)["pv"] = "70.5";
            // The device's index in the instrument list and its I/O card.
            Set(frame, "var_device_index", "2", true);
            Set(frame, "var_device_iocard", "2", true);
            List<string> commands = Record(frame);

            Run(frame, "method_read_device_variables");
            // One 144 reads the variables. The reply lands as XML in a variable read offline,
            // where loop current 8.2 and SV 25.1 come from the gateway's data for TT-102.
            Assert.Equal(new[] { "144:0" }, Sent(commands));
            XmlDocument doc = Xml(frame, "var_read_device_variables", false);
            Assert.Equal("70.5", doc.SelectSingleNode("//PV").InnerText);
            Assert.Equal("8.2", doc.SelectSingleNode("//Loopcurrent").InnerText);
            Assert.Equal("25.1", doc.SelectSingleNode("//SV").InnerText);
        }

        [Fact]
        public void ReadBurstCommands_OfTheSelectedDevice()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            // Index 1 is the second burst message, which the XML lists with id 2.
            Sub(frame, Pt101).BurstMessages[1]["burst_packets"] = "400";
            Set(frame, "var_device_longaddress_hex", "E1A10A0001", true);
            Set(frame, "var_device_iocard", "1", true);

            Run(frame, "method_read_burst_list");
            Assert.Equal(new[] { "835:0" }, Sent(commands));
            XmlDocument doc = Xml(frame, "var_device_burst_list", true);
            // Each Cmd element as "id cmd packets": message 1 keeps its initial packet count and
            // message 2 shows the 400 set above.
            Assert.Equal(new[] { "1 9 1520", "2 48 400" }, doc.SelectNodes("/Cmds/Cmd").Cast<XmlElement>()
                .Select(e => e.GetAttribute("id") + " " + e.GetAttribute("cmd") + " " + e.GetAttribute("packets")));
        }

        private static string[] Devices(FrameSession frame, string variable)
        {
            // Flattens each Device element of an offline list variable into "id tag", adding "
            // state" only when the element has that attribute, for example "5 LT-105 Level tank
            // nocommunication".
            return Xml(frame, variable, false).SelectNodes("/Devices/Device").Cast<XmlElement>()
                .Select(e => e.GetAttribute("id") + " " + e.GetAttribute("tag") + (e.HasAttribute("state") ? " " + e.GetAttribute("state") : "")).ToArray();
        }

        [Fact]
        public void RefreshScanList_CommunicatingDevicesWithTheirCommand0Data()
        {
            FrameSession frame = Online();
            // The instrument list leaves the last device's long address in command 77's variables.
            Run(frame, "method_read_instrument_list");
            List<string> commands = Record(frame);

            // Record was attached after the instrument list read, so the 77 checked below was sent
            // by the refresh itself.
            Run(frame, "method_refresh_scan_list");
            // The gateway itself (I/O card and channel 251) is no sub-device to scan.
            Assert.Equal(new[] { "1 PT-101 Pressure inlet ok", "2 TT-102 Temperature outlet ok", "3 WA-103 Adapter ok" }, Devices(frame, "var_sub_device_read_scan_data"));
            XmlElement tt = (XmlElement)Xml(frame, "var_sub_device_read_scan_data", false).SelectSingleNode("//Device[@id='2']");
            // TT-102's revision and long address come from command 0, queried through 77.
            Assert.Equal("2", tt.GetAttribute("devicerevisionlevel"));
            Assert.Equal("E2B40B0017", tt.GetAttribute("longaddress"));
            Assert.Contains("77/0:0", Sent(commands));
        }

        [Fact]
        public void RefreshLiveList_CommunicatingSubDevices()
        {
            FrameSession frame = Online();
            // With status 4, TT-102 drops out of the live list; only PT-101 and WA-103 remain.
            Sub(frame, Tt102)["status"] = "4";

            Run(frame, "method_refresh_live_list");
            Assert.Equal(new[] { "1 PT-101 Pressure inlet ok", "3 WA-103 Adapter ok" }, Devices(frame, "var_sub_device_read_live_data"));
        }

        [Fact]
        public void ReadShadowList_SubDevicesWithTheirExtendedUniqueIds()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            Run(frame, "method_read_shadowlist");
            string[] devices = Devices(frame, "var_shadowlist");
            // Five entries, one for each sub-device and none for the gateway; the last one carries
            // the nocommunication state.
            Assert.Equal(5, devices.Length);
            Assert.Equal("5 LT-105 Level tank nocommunication", devices[4]);
            Assert.Contains("148:0", Sent(commands));
        }

        [Fact]
        public void RefreshDeviceList_TheGatewayAndAllSubDevicesWithModbusBaseAddresses()
        {
            FrameSession frame = Online();
            Run(frame, "method_refresh_device_list");
            XmlDocument doc = Xml(frame, "var_sub_device_read_device_data", false);
            // Six entries, because this list includes the gateway itself.
            Assert.Equal(6, doc.SelectNodes("/Devices/Device").Count);
            // Device id 4 has Modbus base address 400, taken from the gateway's data.
            Assert.Equal("400", ((XmlElement)doc.SelectSingleNode("//Device[@id='4']")).GetAttribute("modbusBaseAddress"));
        }

        [Fact]
        public void FlushDevice_RunsWhenItsRequestIsWritten()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            // As the instrument list screen does: the device's long address into the request.
            Set(frame, "var_write_flush_device_request", "E1A10A0001", true);
            // Writing the request variable alone sends 836, without any method being run.
            Assert.Equal(new[] { "836:0" }, Sent(commands));
            // Only the addressed device's flush count rises.
            Assert.Equal("1", Sub(frame, Pt101)["flush_count"]);
            Assert.Equal("0", Sub(frame, Tt102)["flush_count"]);
        }

        [Fact]
        public void ResponseCodeError_TheFrameShowsTheResponseCodesText()
        {
            FrameSession frame = Online();
            // From now on the gateway answers 816 with response code 16, until FailCommand is
            // called again with 0.
            frame.Gateway.FailCommand(816, 16);
            Set(frame, "var_device_longaddress_hex", "E2B40B0017", true);

            string output = Run(frame, "method_delete_sub_device");
            // The driver's message carries the frame's error text, with no space before the 16.
            Assert.Contains("* message box: Delete sub device was not possible. Error:[command failed with response code16]", output);
            // The SDK's own message: the text the data set gives the command's response code 16.
            WaitUntil(() => frame.Log.Contains("* message box: Access Restricted (response code 16)"));
            // The failed delete left TT-102 on the gateway.
            Assert.NotNull(Sub(frame, Tt102));

            // Code 0 ends the failure, so the same delete now succeeds.
            frame.Gateway.FailCommand(816, 0);
            Run(frame, "method_delete_sub_device");
            Assert.Null(Sub(frame, Tt102));
            // The successful delete adds no second Access Restricted message.
            Assert.Equal(1, frame.Log.Count(l => l.StartsWith("* message box: Access Restricted")));

            // Command 816 does not list code 2, the gateway's answer for a device it doesn't
            // know: the text names the code once.
            Set(frame, "var_device_longaddress_hex", "E2B40B0099", true);
            Run(frame, "method_delete_sub_device");
            WaitUntil(() => frame.Log.Contains("* message box: Response code 2"));
        }

        [Fact]
        public void MethodThatThrows_EndsAsFailedAndTheNextMethodRuns()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            // With var_coordinate empty the method's reading of the device list throws.
            Assert.Equal(eMethodExecStatus.Error, frame.RunMethod("method_write_coordinate"));
            // The failed method left the dispatcher free, so the next method runs at once.
            Run(frame, "method_perform_self_test");
            // Only 41: the method that threw sent nothing.
            Assert.Equal(new[] { "41:0" }, Sent(commands));
        }

        [Fact]
        public void SetOnline_TheValueReachesTheGatewayWhenAReadsReplyComesAfterIt()
        {
            FrameSession frame = Online();
            // Stays unset until the test sees the new value, which holds the handler for command
            // 12 in its wait.
            ManualResetEventSlim valueSet = new ManualResetEventSlim();
            // The message's read is answered once the new value is set; the next read is slow.
            frame.Channel.TransactionDone += (command, data, rc) =>
            {
                if (command == 12)
                {
                    valueSet.Wait(5000);
                }
                else if (command == 74)
                {
                    Thread.Sleep(200);
                }
            };
            frame.GetValue("var_message", true);
            frame.GetValue("var_retry_count", true);
            // SetValue runs in a task so the test thread can keep polling the value while the set
            // is still in progress.
            Task<bool?> setting = Task.Run(() => frame.SetValue("var_message", "NEW MESSAGE", true));
            // The frame returns string values with their quotes, hence the quoted comparison.
            WaitUntil(() => frame.GetValue("var_message", true) == "\"NEW MESSAGE\"");
            // Releases the command 12 handler once the new value is visible.
            valueSet.Set();
            // The set must still end with true after the delayed reply.
            Assert.True(setting.Result);
            // Both the gateway and the driver's online read hold the new text afterwards.
            Assert.Equal("NEW MESSAGE", frame.Gateway.Values["message"]);
            Assert.Equal("NEW MESSAGE", Get(frame, "var_message", true));
        }

        [Fact]
        public void ResponseCodeSuppressedByTheMethod_NoSdkMessage()
        {
            FrameSession frame = Online();
            // The Modbus list read takes code 14 of a device without a map as "no map" and
            // suppresses the SDK's message of it.
            Run(frame, "method_read_instrument_list_upload");
            Run(frame, "method_read_modbus_list");
            Run(frame, "method_perform_self_test");
            // The whole log is checked after all three methods, so the suppressed message appears
            // at no point during the read.
            Assert.DoesNotContain(frame.Log, l => l.Contains("Index too large"));
        }

        [Fact]
        public void Progress_OfARunningMethodReachesTheFrame()
        {
            FrameSession frame = Online();
            List<string> progress = new List<string>();
            // Each progress step is stored as "text percent", so the percentage can be matched at
            // the end of the string.
            SdkManager(frame).ProgressShown += (text, percent) =>
            {
                lock (progress)
                {
                    progress.Add(text + " " + percent);
                }
            };

            Run(frame, "method_read_instrument_list_upload");
            lock (progress)
            {
                // The upload's steps are cleared so only the topology read's steps are counted.
                progress.Clear();
            }
            string output = Run(frame, "method_read_topology_upload");
            Assert.Contains("* progress: Reading live list. Please wait...", output);
            lock (progress)
            {
                // One step a device (6), from the start to the stop.
                Assert.True(progress.Count >= 6);
                // At least one step reports 0 percent.
                Assert.Contains(progress, p => p.EndsWith(" 0"));
            }
        }
    }

    /// <summary>
    /// Reform network waits for the network manager (about ten seconds): a class of its own runs
    /// beside the others; while it waits, the one-method-at-a-time rule of the dispatcher shows.
    /// </summary>
    public class ReformNetworkTests : MethodTestBase
    {
        [Fact]
        public void ReformNetwork_EveryDeviceJoinsAgain()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            string output = Run(frame, "method_reform_network");
            Assert.Contains("* message box: Reform network? Depending on the network size", output);
            Assert.Contains("* message box: Reform network finished.", output);
            Assert.Contains("* progress: Reform network active. Please wait.", output);
            // Only 141 and a closing 48: the wait for the network manager sends nothing that is
            // recorded.
            Assert.Equal(new[] { "141:0", "48:0" }, Sent(commands));
            // The gateway's join counts afterwards show that the devices joined again.
            Assert.Equal("2", Sub(frame, Pt101)["number_of_joins"]);
            Assert.Equal("3", Sub(frame, Tt102)["number_of_joins"]);
        }

        [Fact]
        public void OneMethodAtATime_ASecondMethodEndsWithErrorAtOnce()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);
            List<string> progress = new List<string>();
            SdkManager(frame).ProgressShown += (text, percent) =>
            {
                lock (progress)
                {
                    progress.Add(text);
                }
            };

            // The reform runs: the gateway took the request, the driver waits for the network manager.
            Task<eMethodExecStatus?> reform = Task.Run(() => frame.RunMethod("method_reform_network"));
            // Waits for the 141 and for the reform's progress text, so the reform is surely inside
            // its wait before the other methods are tried.
            WaitUntil(() => Sent(commands).Contains("141:0"));
            WaitUntil(() =>
            {
                lock (progress)
                {
                    return progress.Contains("Reform network active. Please wait.");
                }
            });

            DateTime start = DateTime.UtcNow;
            // Both methods are refused with Error instead of waiting their turn.
            Assert.Equal(eMethodExecStatus.Error, frame.RunMethod("method_perform_self_test"));
            Assert.Equal(eMethodExecStatus.Error, frame.RunMethod("method_reset"));
            // Both refusals must come back within 5 seconds, well under the reform's wait, which
            // shows they were rejected and not queued behind it.
            Assert.True(DateTime.UtcNow - start < TimeSpan.FromSeconds(5));
            // The reform is still running, and the refused methods sent no transaction.
            Assert.False(reform.IsCompleted);
            Assert.Equal(new[] { "141:0" }, Sent(commands));

            // Result blocks until the reform finishes with Success.
            Assert.Equal(eMethodExecStatus.Success, reform.Result);
            // Afterwards the next method runs.
            Run(frame, "method_perform_self_test");
            // Once the reform is done the self-test runs, and its 41 follows the reform's own two
            // transactions.
            Assert.Equal(new[] { "141:0", "48:0", "41:0" }, Sent(commands));
        }
    }
}
