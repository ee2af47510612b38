// Stand-in for the WirelessHART gateway device (no device here): the command tables.
//
// One line per command: "number | request fields | reply fields" (field format in HartValues.cs).
// Layouts follow the device driver's data set (DeviceDriver/CDataSet.DefaultOfflineDataSet.cs, AddCmd list) and the DTM's
// parsers (015 CHARTCmd.cs). A table command is answered generically: a request shorter than its
// fields gives response code 5; the request's values are kept; the reply is built from the
// values, so a write echoes what was kept and a later read returns it. Reply "*" marks a command
// that GatewayDevice answers with its own logic (lists, pass-through, actions); its request
// fields only give the length that is checked and name the parts.
using System;
using System.Collections.Generic;

namespace Frame.Gateway
{
    internal sealed class HartCommand
    {
        public int Number;
        public HartField[] Request;
        /// <summary>Null for a command answered by its own logic ("*").</summary>
        public HartField[] Reply;
    }

    internal static class HartCommands
    {
        /// <summary>Commands every device answers: the gateway and, through command 77, a sub-device.</summary>
        private const string UniversalSpec = @"
0   |  | #254 expanded_device_type:u2 min_preambles_request:u1 hart_revision:u1 device_revision:u1 software_revision:u1 hardware_revision_signaling:u1 flags:u1 device_id:u3 min_preambles_response:u1 max_device_variables:u1 configuration_change_counter:u2 extended_field_device_status:u1 manufacturer_id:u2 private_label:u2 device_profile:u1
12  |  | message:p24
13  |  | short_tag:p6 descriptor:p12 date_code:date
16  |  | assembly_number:u3
17  | message:p24 | message:p24
18  | short_tag:p6 descriptor:p12 date_code:date | short_tag:p6 descriptor:p12 date_code:date
20  |  | long_tag:a32
22  | long_tag:a32 | long_tag:a32
38  | configuration_change_counter:u2 | *
48  |  | *
";

        /// <summary>Process values of a field device (sub-devices only).</summary>
        private const string SubDeviceSpec = @"
1   |  | pv_unit:u1 pv:f4
2   |  | loop_current:f4 percent_of_range:f4
3   |  | loop_current:f4 pv_unit:u1 pv:f4 sv_unit:u1 sv:f4 tv_unit:u1 tv:f4 qv_unit:u1 qv:f4
";

        /// <summary>The gateway's own commands.</summary>
        private const string GatewaySpec = @"
41  |  | *
42  |  | *
74  |  | max_io_cards:u1 max_channels_per_io_card:u1 max_devices_per_channel:u1 number_devices_detected:u2 max_delayed_response_queues:u1 master_mode:u1 retry_count:u1
77  | io_card:u1 channel:u1 preamble_count:u1 delimiter:u1 polling_address:u1 command:u1 byte_count:u1 | *
84  | sub_device_index:u2 | *
88  | retry_count:u1 | retry_count:u1
89  | time_set_code:u1 current_date:date current_time_of_day:time set_time_transmission_compensation:u2 | *
90  |  | current_date:date current_time_of_day:time date_clock_last_set:date time_clock_last_set:time rtc_flags:u1
94  |  | messages_received_through_host:u4 messages_returned_to_host:u4 requests_forwarded_to_io_system:u4 responses_returned_from_io_system:u4
106 |  |
133 |  | active_serial_protocol:u1
134 | active_serial_protocol:u1 | active_serial_protocol:u1
135 |  | hart_active_setting:u1 hart_polling_address:u1 hart_baudrate:u1 hart_rs485_termination:u1 hart_dipswitch_setting:u1 hart_udp_port:u2
136 | hart_active_setting:u1 hart_polling_address:u1 hart_baudrate:u1 hart_rs485_termination:u1 hart_dipswitch_setting:u1 hart_udp_port:u2 | hart_active_setting:u1 hart_polling_address:u1 hart_baudrate:u1 hart_rs485_termination:u1 hart_dipswitch_setting:u1 hart_udp_port:u2
137 |  | modbus_active_setting:u1 modbus_polling_address:u1 modbus_baudrate:u1 modbus_rs485_termination:u1 modbus_dipswitch_setting:u1 modbus_udp_port:u2 modbus_parity:u1 modbus_stopbits:u1
138 | modbus_active_setting:u1 modbus_polling_address:u1 modbus_baudrate:u1 modbus_rs485_termination:u1 modbus_dipswitch_setting:u1 modbus_udp_port:u2 modbus_parity:u1 modbus_stopbits:u1 | modbus_active_setting:u1 modbus_polling_address:u1 modbus_baudrate:u1 modbus_rs485_termination:u1 modbus_dipswitch_setting:u1 modbus_udp_port:u2 modbus_parity:u1 modbus_stopbits:u1
139 |  | ether_mode_setting:u1 ether_netmask:ip ether_gateway_address:ip ether_ip_address:ip ether_dns1:ip ether_dns2:ip
140 | ether_mode_setting:u1 ether_netmask:ip ether_gateway_address:ip ether_ip_address:ip ether_dns1:ip ether_dns2:ip | ether_mode_setting:u1 ether_netmask:ip ether_gateway_address:ip ether_ip_address:ip ether_dns1:ip ether_dns2:ip
141 | reset_action:u1 | *
142 | sub_device_index:u2 | *
143 | sub_device_index:u2 io_card:u1 channel:u1 manufacturer_id:u2 expanded_device_type:u2 device_id:u3 hart_revision:u1 long_tag:a32 mac_address:x8 | *
144 | device_index:u2 | *
145 | sub_device_index:u2 | *
146 | unique_id:x5 fast_pipe:u1 | *
147 |  | *
148 | sub_device_index:u2 | *
150 | modbus_swap:u1 | modbus_swap:u1
151 |  | modbus_swap:u1
152 | global_advertising_timeout:u1 | global_advertising_timeout:u1
154 | unique_id:x5 | *
155 |  | gateway_mac_address:x6
156 | ams_tcp_port:u2 | ams_tcp_port:u2
157 |  | ams_tcp_port:u2
158 | bandwidth_profile_stored:u1 | bandwidth_profile_stored:u1
159 |  | bandwidth_profile_stored:u1 bandwidth_profile_active:u1
162 | addressing_method:u1 | addressing_method:u1
163 |  | addressing_method:u1
165 | reroute_mode:u1 | reroute_mode:u1
166 |  | reroute_mode:u1
167 | unique_id:x5 long_tag:a32 register_type:u1 register_number:u2 information_code:u1 mapping_code:u1 swap_option:u1 | *
168 | unique_id:x5 long_tag:a32 register_type:u1 register_number:u2 unmapping_action:u1 | *
169 | unique_id:x5 long_tag:a32 number_of_entries:u1 start_index:u2 | *
170 | statistics_period:u1 period_index:u1 | *
171 | unique_id:x5 statistics_period:u1 period_index:u1 | *
174 | unique_id:x5 neighbour_index:u2 path_flags:u1 | *
175 | unique_id:x5 | *
176 | unique_id:x5 long_tag:a32 | *
177 | unique_id:x5 long_tag:a32 units_code:u1 range:f4 x:f4 y:f4 z:f4 | *
178 | white_list_index:u2 | *
179 | unique_id:x5 | *
180 | unique_id:x5 | *
181 | unique_id:x5 substitution_loop_current_code:u1 substitution_loop_current:f4 substitution_pv_code:u1 substitution_pv:f4 substitution_sv_code:u1 substitution_sv:f4 substitution_tv_code:u1 substitution_tv:f4 substitution_qv_code:u1 substitution_qv:f4 substitution_warning_threshold:u2 substitution_error_threshold:u2 | *
182 | unique_id:x5 | *
183 | unique_id:x5 downstream_message_number:u1 downstream_publishing_period:u4 downstream_first_variable_index:u2 downstream_number_of_variables:u1 | *
226 | module_index:u1 | *
227 | module_index:u1 | *
228 | module_index:u1 | *
231 | module_index:u1 | *
233 | module_index:u1 | *
512 |  | country_code:u2 si_units_only:u1
513 | country_code:u2 si_units_only:u1 | country_code:u2 si_units_only:u1
768 | join_key_1:u4 join_key_2:u4 join_key_3:u4 join_key_4:u4 | join_key_1:u4 join_key_2:u4 join_key_3:u4 join_key_4:u4
773 | network_id:u2 | network_id:u2
774 |  | network_id:u2
775 | network_tag:a32 | network_tag:a32
776 |  | network_tag:a32
793 | utc_date:date utc_time:time | utc_date:date utc_time:time
794 |  | utc_date:date utc_time:time
797 | radio_power:u1 | radio_power:u1
798 |  | radio_power:u1
814 | device_list_code:u1 number_of_entries:u1 start_index:u2 | *
816 | delete_flags:u1 unique_id:x5 | *
817 |  | channel_blacklist_num_bits:u1 channel_blacklist_current:u2 channel_blacklist_pending:u2
818 | channel_blacklist_num_bits:u1 channel_blacklist_pending:u2 | channel_blacklist_num_bits:u1 channel_blacklist_pending:u2
821 | network_access_mode:u1 | network_access_mode:u1
822 |  | network_access_mode:u1
835 | unique_id:x5 | *
836 | unique_id:x5 | *
840 | unique_id:x5 | *
842 | unique_id:x5 property_flags:u1 | *
843 | unique_id:x5 | *
";

        // Reply parts the list commands build from one device's values.
        internal static readonly HartField[] Status48 = HartField.List("device_specific_status_0:u1 device_specific_status_1:u1 device_specific_status_2:u1 device_specific_status_3:u1 device_specific_status_4:u1 device_specific_status_5:u1 extended_device_status:u1 device_operating_mode:u1 standardized_status_0:u1 standardized_status_1:u1 analog_channel_saturated:u1 standardized_status_2:u1");
        internal static readonly HartField[] Entry84 = HartField.List("io_card:u1 channel:u1 manufacturer_id:u2 expanded_device_type:u2 device_id:u3 hart_revision:u1 long_tag:a32");
        internal static readonly HartField[] Entry142 = HartField.List("io_card:u1 channel_status:u1 manufacturer_id:u2 expanded_device_type:u2 device_id:u3 hart_revision:u1 long_tag:a32 mac_address:x8");
        internal static readonly HartField[] Entry145 = HartField.List("io_card:u1 channel_status:u1 manufacturer_id:u2 expanded_device_type:u2 device_id:u3 hart_revision:u1 long_tag:a32 modbus_base_address:u2");
        internal static readonly HartField[] Entry148 = HartField.List("io_card:u1 channel_status:u1 manufacturer_id:u2 expanded_device_type:u2 device_id:u3 hart_revision:u1 long_tag:a32 extended_unique_id:x8");
        internal static readonly HartField[] Values144 = HartField.List("field_device_status:u1 loop_current:f4 pv_unit:u1 pv:f4 sv_unit:u1 sv:f4 tv_unit:u1 tv:f4 qv_unit:u1 qv:f4");
        internal static readonly HartField[] Statistics = HartField.List("reliability:f4 stability:f4 latency:u4 lost_upstream_packets:u4");
        internal static readonly HartField[] Coordinate176 = HartField.List("unique_id:x5 long_tag:a32 units_code:u1 range:f4 x:f4 y:f4 z:f4");
        internal static readonly HartField[] Coordinate177 = HartField.List("unique_id:x5 long_tag:a32 range:f4 x:f4 y:f4 z:f4");
        internal static readonly HartField[] CoordinateWrite = HartField.List("units_code:u1 range:f4 x:f4 y:f4 z:f4");
        internal static readonly HartField[] TopologyImage = HartField.List("device_id_null:x37 topology_image_units_code:u1 topology_image_resolution:f4 topology_image_origin_horicontal:f4 topology_image_origin_vertical:f4 topology_image_origin_z:f4");
        internal static readonly HartField[] Network840 = HartField.List("unique_id:x5 number_of_graphs:u2 number_of_frames:u2 number_of_links:u2 number_of_neighbours:u1 communication_latency:time number_of_joins:u2 recent_join_date:date recent_join_time:time");
        internal static readonly HartField[] ModbusEntry = HartField.List("register_type:u1 register_number:u2 information_code:u1 mapping_code:u1 swap_option:u1");
        internal static readonly HartField[] Burst = HartField.List("burst_command:u2 burst_packets:u4");
        internal static readonly HartField[] Module = HartField.List("software_version:a16 serial_number:a16 ext_order_code:a20 order_code:a20 diagnostic_status:u1 present_highest_priority_diagnosis_number:u2");
        /// <summary>A device's substitution values (180/181): code (0 keep last value, 1 NaN 1, 2 NaN 2, 3 user defined) and user defined value of loop current, PV, SV, TV, QV; age warning and error thresholds.</summary>
        internal static readonly HartField[] SubstitutionValues = HartField.List("substitution_loop_current_code:u1 substitution_loop_current:f4 substitution_pv_code:u1 substitution_pv:f4 substitution_sv_code:u1 substitution_sv:f4 substitution_tv_code:u1 substitution_tv:f4 substitution_qv_code:u1 substitution_qv:f4 substitution_warning_threshold:u2 substitution_error_threshold:u2");
        /// <summary>A device's downstream period (182/183): message number, publishing period in 1/32 ms (0: off), first discrete variable, number of variables.</summary>
        internal static readonly HartField[] DownstreamPeriod = HartField.List("downstream_message_number:u1 downstream_publishing_period:u4 downstream_first_variable_index:u2 downstream_number_of_variables:u1");

        /// <summary>
        /// Values that no reply carries as such but the settings give or the logic uses:
        /// device_status (the HART device status byte's own bits), status (communication state
        /// kept in channel bits 1-5 of the 142/145 lists: 0 ok, 2 no HART communication,
        /// 4 transient, 6 no communication), parent (long tag of the routing parent, empty for the
        /// gateway), rssi (of the link to the parent), the two parts of the command 0 byte 7,
        /// property_flags (842/843), fast_pipe (146/147), flush_count (the flushes of 836) and
        /// downstream_support (1: the device takes discrete variables downstream, 182/183).
        /// </summary>
        private const string Extra = "device_status:u1 status:u1 parent:a32 rssi:i1 hardware_revision:u1 physical_signaling_code:u1 property_flags:u1 fast_pipe:u1 flush_count:u2 downstream_support:u1";

        internal static readonly Dictionary<int, HartCommand> Universal = Table(UniversalSpec);
        internal static readonly Dictionary<int, HartCommand> SubDevice = Table(UniversalSpec + SubDeviceSpec);
        internal static readonly Dictionary<int, HartCommand> Gateway = Table(UniversalSpec + GatewaySpec);

        /// <summary>Every value name with its type; one name has one type everywhere.</summary>
        internal static readonly Dictionary<string, HartField> Types = BuildTypes();

        private static Dictionary<int, HartCommand> Table(string spec)
        {
            Dictionary<int, HartCommand> table = new Dictionary<int, HartCommand>();
            foreach (string line in spec.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split('|');
                if (parts.Length != 3)
                {
                    continue;
                }
                string reply = parts[2].Trim();
                HartCommand c = new HartCommand
                {
                    Number = int.Parse(parts[0].Trim()),
                    Request = HartField.List(parts[1]),
                    Reply = reply == "*" ? null : HartField.List(reply),
                };
                table.Add(c.Number, c);
            }
            return table;
        }

        private static Dictionary<string, HartField> BuildTypes()
        {
            Dictionary<string, HartField> types = new Dictionary<string, HartField>();
            List<HartField[]> lists = new List<HartField[]>
            {
                Status48, Entry84, Entry142, Entry145, Entry148, Values144, Statistics, Coordinate176, Coordinate177,
                TopologyImage, Network840, ModbusEntry, Burst, Module, SubstitutionValues, DownstreamPeriod, HartField.List(Extra),
            };
            foreach (Dictionary<int, HartCommand> table in new[] { SubDevice, Gateway })
            {
                foreach (HartCommand c in table.Values)
                {
                    lists.Add(c.Request);
                    lists.Add(c.Reply ?? new HartField[0]);
                }
            }
            foreach (HartField[] list in lists)
            {
                foreach (HartField f in list)
                {
                    HartField known;
                    if (f.Constant != null)
                    {
                        continue;
                    }
                    if (types.TryGetValue(f.Name, out known) && known.Type != f.Type)
                    {
                        throw new InvalidOperationException("HART value " + f.Name + " has two types: " + known.Type + ", " + f.Type);
                    }
                    types[f.Name] = f;
                }
            }
            return types;
        }
    }
}
