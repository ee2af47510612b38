/*
 * Drives the gateway screens' device driver methods through an online frame session and checks
 * both sides of each step: the commands sent, recorded as command:answer pairs, and the state left
 * in the gateway object and in the instrument list the screens show. Most tests run the instrument
 * list read first, because the screen methods fill in items of that list. Edits are made on a
 * fetched list and stored back with SetInstrumentList before the write method runs. Record is
 * taken again before each step whose commands are checked.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Frame;
using Frame.Gateway;
using Types;
using Xunit;
using ZenbeFen.Wgw.Pf.Serializable;
using static Tests.UiHelpers;

namespace Tests
{
    /// <summary>
    /// The device driver's methods behind the white list, substitution value, downstream
    /// communication and Modbus coils/holding register screens (shared/plan/jobs.md 11, 15, 18):
    /// each runs online from the frame, and what it reads comes from the gateway's state, what it
    /// writes reaches it.
    /// </summary>
    public class ScreenDataTests : MethodTestBase
    {
        /// <summary>
        /// Tags of the adapter and the flow device, used alongside PT-101, TT-102 and LT-105 to
        /// pick items out of the instrument list.
        /// </summary>
        private const string Wa103 = "WA-103 Adapter";
        private const string Ft104 = "FT-104 Flow wired";

        /// <summary>
        /// Unique ids of the gateway's white list in their stored order, so a test can compare the
        /// whole list after a change.
        /// </summary>
        private static string[] WhiteList(FrameSession frame)
        {
            return frame.Gateway.WhiteList.Select(w => w["unique_id"]).ToArray();
        }

        [Fact]
        public void ReadWhiteList_MarksTheDevicesOnTheGatewaysList()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list");
            // Four devices start on the gateway's list. Dropping E2-B4-0B-00-17 after the
            // instrument list read leaves three, so the read below sends three 178 commands, each
            // answered 0.
            frame.Gateway.WhiteList.Remove(frame.Gateway.WhiteList.Single(w => w["unique_id"] == "E2-B4-0B-00-17"));
            List<string> commands = Record(frame);

            Run(frame, "method_read_white_list");
            Assert.Equal(new[] { "178:0", "178:0", "178:0" }, Sent(commands));
            InstrumentItemList list = InstrumentList(frame, true);
            // Active follows membership: PT-101 and the adapter are still listed, and the others
            // are not.
            Assert.True(Item(list, Pt101).WhiteListStatus.Active);
            Assert.False(Item(list, Tt102).WhiteListStatus.Active);
            Assert.True(Item(list, Wa103).WhiteListStatus.Active);
            Assert.False(Item(list, Ft104).WhiteListStatus.Active);
            Assert.False(Item(list, Lt105).WhiteListStatus.Active);
            // The item on I/O card 251 gets no status object at all rather than an inactive one,
            // which is why the empty-list test below skips it.
            Assert.Null(list.InstrumentItems.Single(i => i.IOCard == 251).WhiteListStatus);
            // The rest of the list is what the instrument list read gave.
            Assert.Equal(100, Item(list, Pt101).StartingModbusRegister);
        }

        [Fact]
        public void ReadWhiteList_AnEmptyListMarksNoDevice()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list");
            frame.Gateway.WhiteList.Clear();
            List<string> commands = Record(frame);

            Run(frame, "method_read_white_list");
            // With no entries the gateway answers the single 178 with code 2, and every device's
            // flag comes out false.
            Assert.Equal(new[] { "178:2" }, Sent(commands));
            Assert.All(InstrumentList(frame, true).InstrumentItems.Where(i => i.IOCard != 251), i => Assert.False(i.WhiteListStatus.Active));
        }

        [Fact]
        public void DeleteFromWhiteList_RemovesTheSelectedDeviceInTheGateway()
        {
            FrameSession frame = Online();
            List<string> commands = Record(frame);

            // The white list screen writes the selected device's address, then runs the method.
            Set(frame, "var_device_longaddress_hex", "E1A10A0001", true);
            // The hex address has no dashes. It deletes E1-A1-0A-00-01 and leaves the other three
            // entries in their order.
            Run(frame, "method_delete_from_white_list");
            Assert.Equal(new[] { "179:0" }, Sent(commands));
            Assert.Equal(new[] { "E2-B4-0B-00-17", "11-F1-0C-00-42", "E5-10-0F-00-07" }, WhiteList(frame));

            // A device that is not on the list: the gateway refuses, the method ends with an error.
            Assert.Equal(eMethodExecStatus.Error, frame.RunMethod("method_delete_from_white_list"));
            // Contains rather than Equal, because the record also holds the first delete's 179:0.
            Assert.Contains("179:2", Sent(commands));
            // The refused delete leaves the three remaining entries untouched.
            Assert.Equal(3, frame.Gateway.WhiteList.Count);

            // And the screen sees the change when it reads the list again.
            Run(frame, "method_read_instrument_list");
            // The deleted address was PT-101's, so its flag is off after both reads. The
            // instrument list read comes first because the white list read marks items of that
            // list.
            Run(frame, "method_read_white_list");
            Assert.False(Item(InstrumentList(frame, true), Pt101).WhiteListStatus.Active);
        }

        [Fact]
        public void SubstitutionValues_ReadShowsTheGatewaysValues_WriteKeepsTheEditedOnes()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list");
            List<string> commands = Record(frame);

            Run(frame, "method_read_substitution_values");
            // Five 180 commands, one per device, each answered 0. The item on card 251 keeps a
            // null value.
            Assert.Equal(Enumerable.Repeat("180:0", 5), Sent(commands));
            InstrumentItemList list = InstrumentList(frame, true);
            DeviceSubstitutionValuesType pt = Item(list, Pt101).SubstitutionValues;
            // Each variable carries a code and, for code UserDefined, the value itself.
            Assert.Equal(SubstitutionValueCode.UserDefined, pt.LoopCurrent.SubstitutionValueCode);
            Assert.Equal(3.6f, pt.LoopCurrent.UserDefined);
            Assert.Equal(SubstitutionValueCode.KeepLastValue, pt.PV.SubstitutionValueCode);
            Assert.Equal(SubstitutionValueCode.NaN1, pt.SV.SubstitutionValueCode);
            Assert.Equal(SubstitutionValueCode.NaN2, pt.QV.SubstitutionValueCode);
            Assert.Equal(150, pt.WarningStaleThreshold);
            Assert.Equal(300, pt.ErrorStaleThreshold);
            Assert.Equal(-40f, Item(list, Tt102).SubstitutionValues.PV.UserDefined);
            Assert.Null(list.InstrumentItems.Single(i => i.IOCard == 251).SubstitutionValues);

            // The screen's edits: PV upscale (user defined float.MaxValue), a new warning threshold;
            // TT-102's QV NaN 1.
            pt.PV = new SubstitutionValueType { SubstitutionValueCode = SubstitutionValueCode.UserDefined, UserDefined = float.MaxValue };
            pt.WarningStaleThreshold = 200;
            Item(list, Tt102).SubstitutionValues.QV.SubstitutionValueCode = SubstitutionValueCode.NaN1;
            // Edits reach the driver only once the list is stored back into the frame, and the
            // write method takes that stored list.
            SetInstrumentList(frame, list, true);
            commands = Record(frame);

            Run(frame, "method_write_substitution_values");
            // The write sends one 181 per device, edited or not, so five again.
            Assert.Equal(Enumerable.Repeat("181:0", 5), Sent(commands));
            SubDevice gatewayPt = Sub(frame, Pt101);
            // UserDefined is written as code 3 and NaN1 as code 1. The value goes as text, so it
            // is parsed back with the invariant culture rather than compared as a string.
            Assert.Equal("3", gatewayPt["substitution_pv_code"]);
            Assert.Equal(float.MaxValue, float.Parse(gatewayPt["substitution_pv"], CultureInfo.InvariantCulture));
            Assert.Equal("200", gatewayPt["substitution_warning_threshold"]);
            // The loop current was not edited and is written back as it was read.
            Assert.Equal("3.6", gatewayPt["substitution_loop_current"]);
            Assert.Equal("1", Sub(frame, Tt102)["substitution_qv_code"]);

            // Read back, with a change made in the gateway meanwhile.
            Sub(frame, Tt102)["substitution_error_threshold"] = "500";
            Run(frame, "method_read_substitution_values");
            list = InstrumentList(frame, true);
            Assert.Equal(float.MaxValue, Item(list, Pt101).SubstitutionValues.PV.UserDefined);
            Assert.Equal(200, Item(list, Pt101).SubstitutionValues.WarningStaleThreshold);
            Assert.Equal(SubstitutionValueCode.NaN1, Item(list, Tt102).SubstitutionValues.QV.SubstitutionValueCode);
            // TT-102's 500 shows the read takes its values from the gateway, not from the list
            // stored before.
            Assert.Equal(500, Item(list, Tt102).SubstitutionValues.ErrorStaleThreshold);
        }

        [Fact]
        public void SubstitutionValues_GlobalSettingsAreLocalVariablesOfTheScreensMenu()
        {
            FrameSession frame = Online();
            Assert.Equal("0", Get(frame, "var_substitution_values_global_substitution_value", true));
            Assert.Equal("150", Get(frame, "var_substitution_values_global_warning_threshold", true));
            Assert.Equal("300", Get(frame, "var_substitution_values_global_error_threshold", true));
            List<string> commands = Record(frame);

            Set(frame, "var_substitution_values_global_substitution_value", 5, true);
            Set(frame, "var_substitution_values_global_warning_threshold", 90, true);
            Assert.Equal("5", Get(frame, "var_substitution_values_global_substitution_value", true));
            // Read with the other flag, it still shows 90, the value just set.
            Assert.Equal("90", Get(frame, "var_substitution_values_global_warning_threshold", false));
            // Changing these settings sends nothing to the gateway; they stay in the frame's
            // variables.
            Assert.Empty(Sent(commands));
        }

        [Fact]
        public void DownstreamPeriods_ReadShowsTheGatewaysPeriods_WriteKeepsTheEditedOnes()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list");
            List<string> commands = Record(frame);

            Run(frame, "method_read_downstream_periods");
            // Only PT-101 and the adapter take discrete variables downstream.
            Assert.Equal(new[] { "182:0", "182:2", "182:0", "182:2", "182:2" }, Sent(commands));
            InstrumentItemList list = InstrumentList(frame, true);
            DiscreteDeviceDownstreamPeriodType wa = Item(list, Wa103).DiscreteDeviceDownstreamPeriods.Single();
            // Periods count 1/32 ms, as the 2 s edit below shows (2000 * 32 = 64000), so the
            // adapter's 160000 is 5 s. Message number 1 and four variables are as the gateway
            // holds them.
            Assert.Equal(160000u, wa.DownstreamPublishingPeriod);
            Assert.Equal(4, wa.NumberOfDiscreteVariables);
            Assert.Equal(1, wa.DownstreamMessageNumber);
            // PT-101 takes downstream variables but has them turned off: its period is 0.
            Assert.Equal(0u, Item(list, Pt101).DiscreteDeviceDownstreamPeriods.Single().DownstreamPublishingPeriod);
            // A device answered with code 2 keeps a null array.
            Assert.Null(Item(list, Tt102).DiscreteDeviceDownstreamPeriods);

            // The screen's edits: PT-101 publishes every 2 s from variable 2, three variables; the
            // adapter is disabled (period 0).
            DiscreteDeviceDownstreamPeriodType pt = Item(list, Pt101).DiscreteDeviceDownstreamPeriods[0];
            pt.DownstreamPublishingPeriod = 2000 * 32;
            pt.IndexOfFirstDiscreteVariable = 2;
            pt.NumberOfDiscreteVariables = 3;
            // Disabling means period 0 together with no variables.
            wa.DownstreamPublishingPeriod = 0;
            wa.NumberOfDiscreteVariables = 0;
            SetInstrumentList(frame, list, true);
            commands = Record(frame);

            Run(frame, "method_write_downstream_periods");
            // Only the two devices holding a period array are written, each answered 0. The three
            // with null arrays send nothing.
            Assert.Equal(new[] { "183:0", "183:0" }, Sent(commands));
            Assert.Equal("64000", Sub(frame, Pt101)["downstream_publishing_period"]);
            Assert.Equal("2", Sub(frame, Pt101)["downstream_first_variable_index"]);
            Assert.Equal("3", Sub(frame, Pt101)["downstream_number_of_variables"]);
            Assert.Equal("0", Sub(frame, Wa103)["downstream_publishing_period"]);

            Run(frame, "method_read_downstream_periods");
            list = InstrumentList(frame, true);
            Assert.Equal(64000u, Item(list, Pt101).DiscreteDeviceDownstreamPeriods.Single().DownstreamPublishingPeriod);
            Assert.Equal(0u, Item(list, Wa103).DiscreteDeviceDownstreamPeriods.Single().DownstreamPublishingPeriod);

            // A period for a device that takes none: the gateway refuses it, the method ends with an error.
            Item(list, Tt102).DiscreteDeviceDownstreamPeriods = new[] { new DiscreteDeviceDownstreamPeriodType { DownstreamPublishingPeriod = 32000, NumberOfDiscreteVariables = 1 } };
            SetInstrumentList(frame, list, true);
            Assert.Equal(eMethodExecStatus.Error, frame.RunMethod("method_write_downstream_periods"));
            // The refused write leaves the gateway's period for TT-102 at 0.
            Assert.Equal("0", Sub(frame, Tt102)["downstream_publishing_period"]);
        }

        [Fact]
        public void WriteModbusListCoilsAndHoldingRegister_TheMappingsReachTheGatewaysMap()
        {
            FrameSession frame = Online();
            Run(frame, "method_read_instrument_list_upload");
            Run(frame, "method_read_modbus_list_upload");
            // The Modbus list screen's coils (register type 0) and holding registers (4).
            InstrumentItemList list = InstrumentList(frame, false);
            InstrumentItemType pt = Item(list, Pt101);
            // PT-101 gains coil 5 and holding register 40 with mapping code 1. TT-102 gains
            // holding register 44.
            pt.ModBusList = pt.ModBusList.Concat(new[]
            {
                new ModBusType { RegisterType = 0, RegisterNumber = 5, InformationCode = 6 },
                new ModBusType { RegisterType = 4, RegisterNumber = 40, InformationCode = 2, MappingCode = 1 },
            }).ToArray();
            Item(list, Tt102).ModBusList = Item(list, Tt102).ModBusList.Concat(new[] { new ModBusType { RegisterType = 4, RegisterNumber = 44, InformationCode = 2 } }).ToArray();
            SetInstrumentList(frame, list, false);
            List<string> commands = Record(frame);

            Run(frame, "method_write_modbus_list_coils");
            // No coils mapped before: the unmap answers "no mapping to cancel" (8).
            Assert.Equal(new[] { "168:8", "167:0" }, Sent(commands));
            // One 168 unmap comes before the maps, then one 167 for each coil in the list.
            // PT-101's coil is the only one.
            Assert.Equal(new[] { "5" }, Registers(Sub(frame, Pt101), 0));
            // The type 3 mappings already in the gateway stay as they were, and the coil method
            // does not write the holding register.
            Assert.Equal(new[] { "100", "102" }, Registers(Sub(frame, Pt101), 3));
            Assert.Empty(Registers(Sub(frame, Pt101), 4));

            commands = Record(frame);
            Run(frame, "method_write_modbus_list_holding_register");
            // Same order for holding registers: one unmap answered 8, then one 167 each for
            // PT-101's 40 and TT-102's 44.
            Assert.Equal(new[] { "168:8", "167:0", "167:0" }, Sent(commands));
            Assert.Equal(new[] { "40" }, Registers(Sub(frame, Pt101), 4));
            Assert.Equal(new[] { "44" }, Registers(Sub(frame, Tt102), 4));
            // The mapping code travels with the register into the gateway's map.
            Assert.Equal("1", Sub(frame, Pt101).ModbusMap.Single(m => m["register_type"] == "4")["mapping_code"]);

            // A moved coil replaces the one mapped before.
            pt.ModBusList.Single(m => m.RegisterType == 0).RegisterNumber = 7;
            SetInstrumentList(frame, list, false);
            commands = Record(frame);
            Run(frame, "method_write_modbus_list_coils");
            // This time the unmap finds PT-101's coil 5 and answers 0. The new map puts 7 in its
            // place, and holding register 40 is untouched.
            Assert.Equal(new[] { "168:0", "167:0" }, Sent(commands));
            Assert.Equal(new[] { "7" }, Registers(Sub(frame, Pt101), 0));
            Assert.Equal(new[] { "40" }, Registers(Sub(frame, Pt101), 4));
        }
    }
}
