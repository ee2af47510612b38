// Stand-in for the WirelessHART gateway device (no device here): the frame puts it behind its
// communication channel, and it answers each HART command the DTM and its device driver send,
// computed from a small state read from the settings file (gateway.xml) and kept in memory.
// Nothing is canned: replies are built from the state, writes change the state, reads reflect
// the writes.
//
// The state: the gateway's own values (identity, settings, topology image, ...), its I/O modules,
// and the sub-devices (wireless devices on I/O card 1..250, channel 0; wired devices behind an
// adapter on the adapter's card, channel 1), each with its values, Modbus mappings and burst
// messages. The instrument list (84, 144, 145, 148) has the gateway itself at index 0 (I/O card
// 251) and the sub-devices from index 1; past its end the reply is response code 2 without data.
// The shadow list (142/143, activated by 141) is a separate list from index 1. The white list
// is a list of unique ids (devices admitted to the network, present or not).
//
// Command families (tables and the generic read/write handling in HartCommands.cs):
//   0, 12-22, 38, 48, 74, 88-94, 133-140, 150-166, 512/513, 768-822: values of the gateway.
//   77  pass-through: the addressed device (by the long address when the long frame carries one,
//       else by I/O card and channel) answers the wrapped command, its reply comes back wrapped
//       (card, channel, delimiter, address, command, byte count, response code, status, data).
//       The gateway itself can be addressed too. Unknown or not communicating device: code 2.
//   84, 142-148 lists by index; 141 reset actions (1 reset instrument list, 2 device reset,
//       4 reform network, 5 start shadow list, 8 probe shadow list); 167-169 Modbus map;
//       170/171/174/175/840 statistics and neighbours; 176/177 coordinates and topology image;
//       178 white list entry by index (code 2 past the end), 179 delete from the white list (code 2:
//       not on it); 180/181 read/write a sub-device's substitution values, 182/183 its downstream
//       period (code 2: the device takes no discrete variables downstream, downstream_support 0);
//       226-233 module information; 814 device list; 816 delete; 835 burst list (20 slots); 836 flush;
//       842/843 property flags; 146/147 fast pipe; 41 self test; 42 device reset; 106 accepted.
//   Any other command: response code 64 (not implemented); a request too short: code 5.
//   A command made to fail (FailCommand, for tests) answers with the code given and no data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Frame.Gateway
{
    public class GatewayDevice
    {
        private const byte RcSuccess = HartDevice.RcSuccess, RcInvalid = HartDevice.RcInvalidSelection,
            RcWarning = HartDevice.RcWarning, RcNoMatch = HartDevice.RcNoMatch;
        private const int GatewayIoCard = 251;
        private const int BurstSlots = 20;
        private static readonly byte[] Empty = new byte[0];

        private readonly object _lock = new object();
        private readonly GatewayValues _gw;
        private readonly List<SubDevice> _subDevices = new List<SubDevice>();
        private readonly List<SubDevice> _shadow = new List<SubDevice>();
        private readonly List<HartValues> _modules = new List<HartValues>();
        private readonly List<HartValues> _whiteList = new List<HartValues>();
        private readonly Dictionary<int, byte> _failing = new Dictionary<int, byte>();
        private bool _shadowProbed;
        private TimeSpan _clockOffset = TimeSpan.Zero;
        private long _received, _returned, _forwarded, _answeredByIo;

        public GatewayDevice(string settingsPath)
        {
            _gw = new GatewayValues(this);
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(settingsPath);
            XmlElement root = doc.DocumentElement;
            _gw.Load(root);
            if (!_gw.Has("io_card"))
            {
                _gw.SetNumber("io_card", GatewayIoCard);
            }
            foreach (XmlElement e in root.ChildNodes.OfType<XmlElement>())
            {
                if (e.Name == "Module")
                {
                    _modules.Add(ValuesOf(e));
                }
                else if (e.Name == "WhiteList")
                {
                    _whiteList.Add(ValuesOf(e));
                }
                else if (e.Name == "SubDevice")
                {
                    SubDevice d = new SubDevice();
                    d.Load(e);
                    foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
                    {
                        (c.Name == "Modbus" ? d.ModbusMap : c.Name == "Burst" ? d.BurstMessages : throw new FormatException("Settings: unknown element " + c.Name)).Add(ValuesOf(c));
                    }
                    _subDevices.Add(d);
                }
                else
                {
                    throw new FormatException("Settings: unknown element " + e.Name);
                }
            }
        }

        /// <summary>The gateway's own values (identity, settings), e.g. Values["long_tag"].</summary>
        public HartDevice Values
        {
            get { return _gw; }
        }

        /// <summary>The state's sub-devices.</summary>
        public IList<SubDevice> SubDevices
        {
            get { return _subDevices; }
        }

        /// <summary>The white list: its entries' unique_id (the 5 bytes of expanded device type and device id).</summary>
        public IList<HartValues> WhiteList
        {
            get { return _whiteList; }
        }

        /// <summary>
        /// Makes the gateway refuse a command: from now on it answers the command with this
        /// response code and no data, changing nothing (a response code 0 lets it answer again).
        /// </summary>
        public void FailCommand(int command, byte responseCode)
        {
            lock (_lock)
            {
                if (responseCode == RcSuccess)
                {
                    _failing.Remove(command);
                }
                else
                {
                    _failing[command] = responseCode;
                }
            }
        }

        /// <summary>One HART transaction to the gateway: returns the reply data; responseCode/deviceStatus as in a HART reply.</summary>
        public byte[] Transaction(int command, byte[] request, out byte responseCode, out byte deviceStatus)
        {
            lock (_lock)
            {
                _received++;
                byte[] reply;
                try
                {
                    reply = _failing.TryGetValue(command, out responseCode) ? Empty : _gw.Answer(command, request, out responseCode);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException)
                {
                    // A request whose values make no sense (a date that doesn't exist, ...).
                    responseCode = HartDevice.RcDeviceSpecific;
                    reply = Empty;
                }
                deviceStatus = _gw.DeviceStatus;
                _returned++;
                return reply;
            }
        }

        private static HartValues ValuesOf(XmlElement e)
        {
            HartValues v = new HartValues(HartCommands.Types);
            v.Load(e);
            return v;
        }

        #region Lists and look-ups

        /// <summary>The instrument list: the gateway at index 0, then the sub-devices.</summary>
        private List<HartDevice> Entries()
        {
            List<HartDevice> list = new List<HartDevice> { _gw };
            list.AddRange(_subDevices);
            return list;
        }

        /// <summary>The device a request names by unique id at off; 5 bytes 0x00 or 0xFF name it by the long tag at tagOff (-1: none).</summary>
        private HartDevice Find(byte[] r, int off, int tagOff = -1)
        {
            bool wildcard = r.Skip(off).Take(5).All(b => b == 0xFF) || r.Skip(off).Take(5).All(b => b == 0);
            if (!wildcard)
            {
                return Entries().FirstOrDefault(d => d.IsAddressed(r, off));
            }
            string tag = tagOff >= 0 ? Tag(r, tagOff) : "";
            return tag == "" ? null : Entries().FirstOrDefault(d => d.LongTag == tag);
        }

        private static string Tag(byte[] r, int off)
        {
            return HartField.Latin1(r.Skip(off).Take(32).ToArray()).TrimEnd(' ', '\0');
        }

        /// <summary>The routing parent: the device whose long tag the parent value names, else the gateway.</summary>
        private HartDevice Parent(HartDevice d)
        {
            string tag = d["parent"];
            return _subDevices.FirstOrDefault(s => s != d && tag != "" && s.LongTag == tag) ?? (HartDevice)_gw;
        }

        /// <summary>A device's neighbours: its parent and its children, each with the child of the link.</summary>
        private List<KeyValuePair<HartDevice, HartDevice>> Neighbours(HartDevice d)
        {
            List<KeyValuePair<HartDevice, HartDevice>> links = new List<KeyValuePair<HartDevice, HartDevice>>();
            if (d != _gw)
            {
                links.Add(new KeyValuePair<HartDevice, HartDevice>(Parent(d), d));
            }
            foreach (SubDevice s in _subDevices.Where(s => s != d && Parent(s) == d))
            {
                links.Add(new KeyValuePair<HartDevice, HartDevice>(s, s));
            }
            return links;
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>The entry at the request's 2-byte index, echoing the index; code 2 past the end.</summary>
        private static byte[] ListEntry(byte[] r, IList<HartDevice> list, HartField[] fields, ref byte rc)
        {
            int index = (int)HartField.ToNumber(r, 0, 2);
            if (index >= list.Count)
            {
                rc = RcInvalid;
                return Empty;
            }
            return Concat(r.Take(2).ToArray(), list[index].Build(fields));
        }

        #endregion

        #region Commands with their own logic

        private byte[] Special(int command, byte[] r, ref byte rc)
        {
            HartDevice d;
            switch (command)
            {
                case 41: // self test: passes
                    return Empty;
                case 42: // device reset
                    DeviceReset();
                    return Empty;
                case 77:
                    return PassThrough(r, ref rc);
                case 84:
                    return ListEntry(r, Entries(), HartCommands.Entry84, ref rc);
                case 89: // write date and time (time set code 1): the clock runs on from the time set
                    DateTime set = new DateTime(1900 + r[3], Math.Max((int)r[2], 1), Math.Max((int)r[1], 1)).AddMilliseconds(HartField.ToNumber(r, 4, 4) / 32.0);
                    if (r[0] == 1)
                    {
                        _clockOffset = set - DateTime.Now;
                        _gw.Store(HartField.List("date_clock_last_set:date time_clock_last_set:time"), r.Skip(1).Take(7).ToArray());
                    }
                    return Concat(new[] { r[0] }, _gw.Build(HartField.List("current_date:date current_time_of_day:time")));
                case 141:
                    return ResetAction(r, ref rc);
                case 142:
                    return ListEntry(r, new List<HartDevice> { _gw }.Concat(_shadow).ToList(), HartCommands.Entry142, ref rc);
                case 143:
                    return WriteShadowEntry(r, ref rc);
                case 144:
                    return ListEntry(r, Entries(), HartCommands.Values144, ref rc);
                case 145:
                    return ListEntry(r, Entries(), HartCommands.Entry145, ref rc);
                case 148:
                    return ListEntry(r, Entries(), HartCommands.Entry148, ref rc);
                case 146: // fast pipe on/off for one device; only one device at a time
                    return FastPipe(r, ref rc);
                case 147:
                    HartDevice pipe = Entries().FirstOrDefault(e => e.Number("fast_pipe") != 0);
                    return pipe == null ? new byte[6] : Concat(pipe.UniqueId, pipe.Bytes("fast_pipe"));
                case 154: // force device identification
                case 836: // flush the device's cached data (counted in flush_count)
                    if ((d = Find(r, 0)) == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    if (command == 836)
                    {
                        d.SetNumber("flush_count", d.Number("flush_count") + 1);
                    }
                    return r.Take(5).ToArray();
                case 167:
                case 168:
                case 169:
                    return Modbus(command, r, ref rc);
                case 170: // network statistics over the communicating sub-devices; one period (index 0)
                    return NetworkStatistics(r, ref rc);
                case 171:
                    if ((d = Find(r, 0)) == null || r[6] != 0)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    return Concat(d.UniqueId, r.Skip(5).Take(2).ToArray(), d.Build(HartCommands.Statistics));
                case 174: // one path of a device: request echo, neighbour's unique id, RSSI, path stability
                    if ((d = Find(r, 0)) == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    List<KeyValuePair<HartDevice, HartDevice>> links = Neighbours(d);
                    int n = (int)HartField.ToNumber(r, 5, 2);
                    if (n >= links.Count)
                    {
                        rc = 14; // index too large
                        return Empty;
                    }
                    return Concat(r.Take(8).ToArray(), links[n].Key.UniqueId, links[n].Value.Bytes("rssi"), links[n].Value.Bytes("stability"));
                case 175: // neighbour list: unique id, count, per neighbour unique id and RSSI
                    if ((d = Find(r, 0)) == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    List<KeyValuePair<HartDevice, HartDevice>> all = Neighbours(d);
                    return Concat(d.UniqueId, new[] { (byte)all.Count }, all.SelectMany(l => Concat(l.Key.UniqueId, l.Value.Bytes("rssi"))).ToArray());
                case 176:
                case 177:
                    return Coordinates(command, r, ref rc);
                case 178: // white list entry: index, number of entries, unique id
                    int entry = (int)HartField.ToNumber(r, 0, 2);
                    if (entry >= _whiteList.Count)
                    {
                        rc = RcInvalid; // end of list
                        return Empty;
                    }
                    return Concat(r.Take(2).ToArray(), HartField.Number(_whiteList.Count, 2), _whiteList[entry].Bytes("unique_id"));
                case 179: // delete from the white list
                    HartValues listed = _whiteList.FirstOrDefault(w => SameDevice(w.Bytes("unique_id"), r));
                    if (listed == null)
                    {
                        rc = RcInvalid; // not on the list
                        return Empty;
                    }
                    _whiteList.Remove(listed);
                    _gw.ConfigurationChanged();
                    return r.Take(5).ToArray();
                case 180:
                case 181:
                case 182:
                case 183:
                    return DeviceSettings(command, r, ref rc);
                case 226:
                case 227:
                case 228:
                case 231:
                case 233:
                    if (r[0] >= _modules.Count)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    string part = command == 226 ? "software_version:a16" : command == 227 ? "serial_number:a16" : command == 228 ? "ext_order_code:a20"
                        : command == 231 ? "diagnostic_status:u1 present_highest_priority_diagnosis_number:u2" : "order_code:a20";
                    return Concat(new[] { r[0] }, _modules[r[0]].Build(HartField.List(part)));
                case 814:
                    return DeviceList(r, ref rc);
                case 816: // delete a sub-device by its unique id
                    SubDevice gone = _subDevices.FirstOrDefault(s => s.IsAddressed(r, 1));
                    if (gone == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    _subDevices.Remove(gone);
                    _gw.ConfigurationChanged();
                    return r.Take(6).ToArray();
                case 835: // burst messages: unique id, count, then 20 slots of command and packets sent (unused slots zero)
                    SubDevice b = Find(r, 0) as SubDevice;
                    if (b == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    byte[] slots = new byte[BurstSlots * HartField.MinLength(HartCommands.Burst)];
                    b.BurstMessages.Take(BurstSlots).SelectMany(m => m.Build(HartCommands.Burst)).ToArray().CopyTo(slots, 0);
                    return Concat(b.UniqueId, new[] { (byte)Math.Min(b.BurstMessages.Count, BurstSlots) }, slots);
                case 840:
                    if ((d = Find(r, 0)) == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    d.SetNumber("number_of_neighbours", Neighbours(d).Count);
                    return d.Build(HartCommands.Network840);
                case 842: // write property flags
                    if ((d = Find(r, 0)) == null)
                    {
                        rc = 65; // unknown unique id
                        return Empty;
                    }
                    d.SetNumber("property_flags", r[5]);
                    return r.Take(6).ToArray();
                case 843:
                    if ((d = Find(r, 0)) == null)
                    {
                        rc = RcInvalid;
                        return Empty;
                    }
                    return Concat(d.UniqueId, d.Bytes("property_flags"));
            }
            return null; // the universal ones (38, 48)
        }

        /// <summary>Command 77: the wrapped command to the addressed device, its reply wrapped.</summary>
        private byte[] PassThrough(byte[] r, ref byte rc)
        {
            bool longFrame = (r[3] & 0x80) != 0;
            int al = longFrame ? 5 : 1;
            if (r.Length < 6 + al || r.Length < 6 + al + r[5 + al])
            {
                rc = HartDevice.RcTooFewData;
                return Empty;
            }
            int command = r[4 + al];
            byte[] data = r.Skip(6 + al).Take(r[5 + al]).ToArray();
            HartDevice target = longFrame && ((r[4] & 0x3F) != 0 || r.Skip(5).Take(4).Any(b => b != 0))
                ? Entries().FirstOrDefault(d => d.IsAddressed(r, 4))
                : Entries().FirstOrDefault(d => d.Number("io_card") == r[0] && (d == _gw ? d.Number("channel") == r[1] : (d.Number("channel") & 1) == (r[1] & 1)));
            if (target == null || (target != _gw && (target.Number("status") & 0x06) != 0))
            {
                rc = RcInvalid;
                return Empty;
            }
            byte subRc;
            byte[] subReply;
            if (target == _gw)
            {
                subReply = _gw.Answer(command, data, out subRc);
            }
            else
            {
                _forwarded++;
                subReply = target.Answer(command, data, out subRc);
                _answeredByIo++;
            }
            return Concat(new[] { r[0], r[1], (byte)(longFrame ? 0x86 : 0x06) }, r.Skip(4).Take(al).ToArray(),
                new[] { (byte)command, (byte)(2 + subReply.Length), subRc, target.DeviceStatus }, subReply);
        }

        private byte[] ResetAction(byte[] r, ref byte rc)
        {
            switch (r[0])
            {
                case 1: // reset instrument list: devices that don't communicate are forgotten
                    _subDevices.RemoveAll(s => s.Status != 0);
                    break;
                case 2:
                    DeviceReset();
                    break;
                case 4: // reform network: every device joins again
                    foreach (SubDevice s in _subDevices)
                    {
                        s.SetNumber("number_of_joins", s.Number("number_of_joins") + 1);
                        s["recent_join_date"] = DateTime.Now.ToString("yyyy-MM-dd");
                        s["recent_join_time"] = DateTime.Now.ToString("HH:mm:ss");
                    }
                    break;
                case 5: // start writing a new shadow list
                    _shadow.Clear();
                    _shadowProbed = false;
                    break;
                case 8: // probe the shadow list; errors are marked in the entries' status (read with 142)
                    if (_shadow.Count == 0)
                    {
                        rc = 24; // list empty
                        break;
                    }
                    _shadowProbed = CheckShadowList();
                    if (!_shadowProbed)
                    {
                        rc = HartDevice.RcDeviceSpecific;
                    }
                    break;
                default:
                    rc = RcInvalid;
                    return Empty;
            }
            return new[] { r[0] };
        }

        /// <summary>Device reset: a probed shadow list becomes the instrument list, the pending channel blacklist the current one.</summary>
        private void DeviceReset()
        {
            if (_shadowProbed)
            {
                List<SubDevice> list = new List<SubDevice>();
                foreach (SubDevice entry in _shadow)
                {
                    SubDevice known = _subDevices.FirstOrDefault(s => entry.UniqueId.Any(b => b != 0) && s.IsAddressed(entry.UniqueId, 0))
                        ?? _subDevices.FirstOrDefault(s => entry.LongTag != "" && s.LongTag == entry.LongTag);
                    if (known != null)
                    {
                        known.SetNumber("io_card", entry.IoCard);
                        known.SetNumber("channel", entry.Channel);
                        known.LongTag = entry.LongTag;
                        list.Add(known);
                    }
                    else
                    {
                        entry.SetNumber("status", 6); // configured, not joined yet
                        list.Add(entry);
                    }
                }
                list.AddRange(_subDevices.Where(s => !list.Contains(s) && s.Status == 0));
                _subDevices.Clear();
                _subDevices.AddRange(list);
                _shadow.Clear();
                _shadowProbed = false;
            }
            _gw.SetNumber("channel_blacklist_current", _gw.Number("channel_blacklist_pending"));
            _received = _returned = _forwarded = _answeredByIo = 0;
        }

        /// <summary>Marks errors in the shadow entries' status: 0x02 long tag twice, 0x04 card/channel twice, 0x08 card or channel out of range, 0x10 neither tag nor unique id.</summary>
        private bool CheckShadowList()
        {
            foreach (SubDevice e in _shadow)
            {
                int error = 0;
                if (e.LongTag != "" && _shadow.Count(o => o.LongTag == e.LongTag) > 1)
                {
                    error |= 0x02;
                }
                if (_shadow.Count(o => o.IoCard == e.IoCard && o.Channel == e.Channel) > 1)
                {
                    error |= 0x04;
                }
                if (e.IoCard < 1 || e.IoCard > 250 || e.Channel > 1)
                {
                    error |= 0x08;
                }
                if (e.LongTag == "" && e.UniqueId.All(b => b == 0))
                {
                    error |= 0x10;
                }
                e.SetNumber("status", error);
            }
            return _shadow.All(e => e.Status == 0);
        }

        private byte[] WriteShadowEntry(byte[] r, ref byte rc)
        {
            int index = (int)HartField.ToNumber(r, 0, 2);
            if (index < 1 || index > _shadow.Count + 1)
            {
                rc = RcInvalid;
                return Empty;
            }
            HartField[] fields = HartCommands.Gateway[143].Request.Skip(1).ToArray();
            SubDevice entry = new SubDevice();
            entry.Store(fields, r.Skip(2).ToArray());
            if (index > _shadow.Count)
            {
                _shadow.Add(entry);
            }
            else
            {
                _shadow[index - 1] = entry;
            }
            _shadowProbed = false;
            return Concat(r.Take(2).ToArray(), entry.Build(fields));
        }

        private byte[] FastPipe(byte[] r, ref byte rc)
        {
            HartDevice d = Find(r, 0);
            if (d == null)
            {
                rc = RcInvalid;
                return Empty;
            }
            if (r[5] != 0 && Entries().Any(e => e != d && e.Number("fast_pipe") != 0))
            {
                rc = RcNoMatch; // the fast pipe belongs to another device
                return Empty;
            }
            if (d.Number("fast_pipe") == r[5])
            {
                rc = RcWarning; // already so
            }
            d.SetNumber("fast_pipe", r[5]);
            return r.Take(6).ToArray();
        }

        /// <summary>167 map a register, 168 unmap (0 one register, 1 all of the register type; unique id 0 and no tag: all devices), 169 read a device's map from start index (a device without a map, the gateway itself too: code 14).</summary>
        private byte[] Modbus(int command, byte[] r, ref byte rc)
        {
            bool everyDevice = command == 168 && r.Take(5).All(b => b == 0) && Tag(r, 5) == "";
            HartDevice found = everyDevice ? null : Find(r, 0, 5);
            SubDevice d = found as SubDevice;
            if (command == 169 && found == _gw)
            {
                rc = 14; // the gateway maps no registers of its own
                return Empty;
            }
            if (d == null && !everyDevice)
            {
                rc = RcNoMatch; // no match within the command 145 list
                return Empty;
            }
            HartField[] key = HartField.List("register_type:u1 register_number:u2");
            byte[] reqKey = r.Skip(37).Take(3).ToArray();
            Func<HartValues, bool> sameRegister = m => m.Build(key).SequenceEqual(reqKey);
            switch (command)
            {
                case 167:
                    HartValues entry = d.ModbusMap.FirstOrDefault(sameRegister);
                    if (entry == null)
                    {
                        d.ModbusMap.Add(entry = new HartValues(HartCommands.Types));
                    }
                    entry.Store(HartCommands.ModbusEntry, r.Skip(37).Take(6).ToArray());
                    _gw.ConfigurationChanged();
                    return r.Take(43).ToArray();
                case 168:
                    int removed = 0;
                    foreach (SubDevice s in everyDevice ? _subDevices : new List<SubDevice> { d })
                    {
                        removed += r[40] == 0 ? Remove(s.ModbusMap, sameRegister) : Remove(s.ModbusMap, m => m.Number("register_type") == r[37]);
                    }
                    if (removed == 0)
                    {
                        rc = RcWarning; // no mapping to cancel was found
                    }
                    else
                    {
                        _gw.ConfigurationChanged();
                    }
                    return r.Take(40).ToArray();
                default:
                    int total = d.ModbusMap.Count;
                    int start = (int)HartField.ToNumber(r, 38, 2);
                    if (start > total || total == 0)
                    {
                        rc = 14; // index too large
                        return Empty;
                    }
                    int n = Math.Min(Math.Min((int)r[37], total - start), 40);
                    if (start + n >= total)
                    {
                        rc = RcWarning; // last index read
                    }
                    return Concat(d.UniqueId, HartField.Ascii(d.LongTag, 32), new[] { (byte)n }, HartField.Number(start, 2), HartField.Number(total, 2),
                        new[] { (byte)HartField.MinLength(HartCommands.ModbusEntry) }, d.ModbusMap.Skip(start).Take(n).SelectMany(m => m.Build(HartCommands.ModbusEntry)).ToArray());
            }
        }

        /// <summary>True when the unique id names the device of the request's first 5 bytes (master and burst bits aside).</summary>
        private static bool SameDevice(byte[] id, byte[] r)
        {
            return (id[0] & 0x3F) == (r[0] & 0x3F) && id.Skip(1).SequenceEqual(r.Skip(1).Take(4));
        }

        /// <summary>180 read, 181 write a sub-device's substitution values; 182 read, 183 write its downstream period (only a device with downstream_support).</summary>
        private byte[] DeviceSettings(int command, byte[] r, ref byte rc)
        {
            SubDevice d = Find(r, 0) as SubDevice;
            bool downstream = command >= 182;
            if (d == null || (downstream && d.Number("downstream_support") == 0))
            {
                rc = RcInvalid;
                return Empty;
            }
            HartField[] fields = downstream ? HartCommands.DownstreamPeriod : HartCommands.SubstitutionValues;
            if ((command == 181 || command == 183) && d.Store(fields, r.Skip(5).Take(HartField.MinLength(fields)).ToArray()))
            {
                _gw.ConfigurationChanged();
            }
            return Concat(d.UniqueId, d.Build(fields));
        }

        private static int Remove(IList<HartValues> list, Func<HartValues, bool> match)
        {
            List<HartValues> gone = list.Where(match).ToList();
            gone.ForEach(m => list.Remove(m));
            return gone.Count;
        }

        private byte[] NetworkStatistics(byte[] r, ref byte rc)
        {
            if (r[1] != 0)
            {
                rc = RcInvalid; // end of list: one statistics period only
                return Empty;
            }
            List<SubDevice> active = _subDevices.Where(s => s.Status == 0).ToList();
            Func<string, float> avg = name => active.Count == 0 ? 0f : (float)active.Average(s => (double)HartField.ToFloat(s.Bytes(name), 0));
            return Concat(r.Take(2).ToArray(), HartField.Float(avg("reliability")), HartField.Float(avg("stability")),
                HartField.Number(active.Count == 0 ? 0 : (long)active.Average(s => s.Number("latency")), 4),
                HartField.Number(active.Sum(s => s.Number("lost_upstream_packets")), 4));
        }

        /// <summary>176 read, 177 write: a device's coordinates (addressed by unique id, or 0xFF..FF and the long tag), or the topology image settings (37 zero bytes).</summary>
        private byte[] Coordinates(int command, byte[] r, ref byte rc)
        {
            if (r.Take(37).All(b => b == 0))
            {
                if (command == 177 && _gw.Store(HartCommands.TopologyImage.Skip(1).ToArray(), r.Skip(37).Take(17).ToArray()))
                {
                    _gw.ConfigurationChanged();
                }
                return _gw.Build(HartCommands.TopologyImage);
            }
            HartDevice d = Find(r, 0, 5);
            if (d == null)
            {
                rc = RcInvalid;
                return Empty;
            }
            if (command == 176)
            {
                return d.Build(HartCommands.Coordinate176);
            }
            if (d.Store(HartCommands.CoordinateWrite, r.Skip(37).Take(17).ToArray()))
            {
                _gw.ConfigurationChanged();
            }
            return d.Build(HartCommands.Coordinate177);
        }

        /// <summary>814: list code 0 the communicating devices, 1 all sub-devices; reply code, count, start, total, unique ids.</summary>
        private byte[] DeviceList(byte[] r, ref byte rc)
        {
            if (r[0] > 1)
            {
                rc = RcInvalid;
                return Empty;
            }
            List<SubDevice> list = _subDevices.Where(s => r[0] == 1 || s.Status == 0).ToList();
            int start = (int)HartField.ToNumber(r, 2, 2);
            int n = Math.Max(0, Math.Min(r[1], list.Count - start));
            if (n < r[1])
            {
                rc = RcWarning; // set to nearest possible value
            }
            return Concat(new[] { r[0], (byte)n }, HartField.Number(start, 2), HartField.Number(list.Count, 2), list.Skip(start).Take(n).SelectMany(s => s.UniqueId).ToArray());
        }

        #endregion

        /// <summary>The gateway's own values: a few are computed from the state.</summary>
        private sealed class GatewayValues : HartDevice
        {
            private readonly GatewayDevice _owner;

            public GatewayValues(GatewayDevice owner)
                : base(HartCommands.Gateway)
            {
                _owner = owner;
            }

            internal override byte[] Read(HartField f)
            {
                switch (f.Name)
                {
                    case "number_devices_detected":
                        return HartField.Number(_owner._subDevices.Count + 1, 2);
                    case "messages_received_through_host":
                        return HartField.Number(_owner._received, 4);
                    case "messages_returned_to_host":
                        return HartField.Number(_owner._returned, 4);
                    case "requests_forwarded_to_io_system":
                        return HartField.Number(_owner._forwarded, 4);
                    case "responses_returned_from_io_system":
                        return HartField.Number(_owner._answeredByIo, 4);
                    case "current_date":
                        DateTime now = DateTime.Now + _owner._clockOffset;
                        return new[] { (byte)now.Day, (byte)now.Month, (byte)(now.Year - 1900) };
                    case "current_time_of_day":
                        return HartField.Time((DateTime.Now + _owner._clockOffset).TimeOfDay);
                }
                return base.Read(f);
            }

            internal override byte[] Special(int command, byte[] request, ref byte rc)
            {
                return _owner.Special(command, request, ref rc) ?? base.Special(command, request, ref rc);
            }
        }
    }
}
