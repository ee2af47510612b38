// Stand-in for the WirelessHART gateway device (no device here): a HART device answering from its
// values (the gateway itself, and each sub-device behind it).
using System;
using System.Collections.Generic;

namespace Frame.Gateway
{
    /// <summary>
    /// A HART device: its values and the commands of its table. A generic write that changes a
    /// value counts up configuration_change_counter and sets the "configuration changed" bit
    /// (0x40) of the device status until command 38 resets it.
    /// </summary>
    public class HartDevice : HartValues
    {
        internal const byte RcSuccess = 0, RcInvalidSelection = 2, RcTooFewData = 5, RcDeviceSpecific = 6,
            RcWarning = 8, RcNoMatch = 9, RcNotImplemented = 64;

        private readonly Dictionary<int, HartCommand> _commands;
        private bool _configurationChanged;

        internal HartDevice(Dictionary<int, HartCommand> commands)
            : base(HartCommands.Types)
        {
            _commands = commands;
        }

        /// <summary>The unique id (long address without the master and burst bits): expanded device type and device id.</summary>
        public byte[] UniqueId
        {
            get { return Bytes("unique_id"); }
        }

        public string LongTag
        {
            get { return this["long_tag"]; }
            set { this["long_tag"] = value; }
        }

        /// <summary>The status byte sent with every reply of this device.</summary>
        public byte DeviceStatus
        {
            get
            {
                int status = (int)Number("device_status") | (_configurationChanged ? 0x40 : 0);
                for (int i = 0; i < 6; i++)
                {
                    if (Number("device_specific_status_" + i) != 0)
                    {
                        status |= 0x10; // more status available
                    }
                }
                return (byte)status;
            }
        }

        /// <summary>True when the 5 address bytes name this device (the top two bits of the first byte are the master and burst flags).</summary>
        internal bool IsAddressed(byte[] address, int offset)
        {
            byte[] id = UniqueId;
            if ((address[offset] & 0x3F) != (id[0] & 0x3F))
            {
                return false;
            }
            for (int i = 1; i < 5; i++)
            {
                if (address[offset + i] != id[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal override byte[] Read(HartField f)
        {
            switch (f.Name)
            {
                case "unique_id":
                    byte[] id = new byte[5];
                    Array.Copy(Bytes("expanded_device_type"), 0, id, 0, 2);
                    Array.Copy(Bytes("device_id"), 0, id, 2, 3);
                    return id;
                case "hardware_revision_signaling":
                    return new[] { (byte)((Number("hardware_revision") << 3) | (Number("physical_signaling_code") & 7)) };
                case "channel_status":
                    // The gateway's own entry (I/O card 251) has its plain channel; a sub-device's
                    // channel byte carries the communication state in bits 1-5.
                    long channel = Number("channel");
                    return new[] { (byte)(Number("io_card") == 251 ? channel : (channel & 1) | (Number("status") & 0x3E)) };
                case "field_device_status":
                    return new[] { DeviceStatus };
            }
            return base.Read(f);
        }

        /// <summary>One command to this device: the reply data and the response code.</summary>
        internal byte[] Answer(int command, byte[] request, out byte rc)
        {
            HartCommand c;
            request = request ?? new byte[0];
            if (!_commands.TryGetValue(command, out c))
            {
                rc = RcNotImplemented;
                return new byte[0];
            }
            if (request.Length < HartField.MinLength(c.Request))
            {
                rc = RcTooFewData;
                return new byte[0];
            }
            rc = RcSuccess;
            if (c.Reply == null)
            {
                return Special(command, request, ref rc);
            }
            if (c.Request.Length > 0 && Store(c.Request, request))
            {
                ConfigurationChanged();
            }
            return Build(c.Reply);
        }

        internal void ConfigurationChanged()
        {
            SetNumber("configuration_change_counter", (Number("configuration_change_counter") + 1) & 0xFFFF);
            _configurationChanged = true;
        }

        /// <summary>The commands with their own logic (reply "*" in the table).</summary>
        internal virtual byte[] Special(int command, byte[] request, ref byte rc)
        {
            switch (command)
            {
                case 38:
                    // Reset configuration changed flag: only with the current counter.
                    if (HartField.ToNumber(request, 0, 2) != Number("configuration_change_counter"))
                    {
                        rc = RcNoMatch;
                        return new byte[0];
                    }
                    _configurationChanged = false;
                    return Bytes("configuration_change_counter");
                case 48:
                    // Read additional status; with request data the bits sent are acknowledged
                    // and cleared (the driver's "reset diagnostic bits" reads and writes back).
                    if (request.Length >= HartField.MinLength(HartCommands.Status48))
                    {
                        int off = 0;
                        foreach (HartField f in HartCommands.Status48)
                        {
                            Write(f, new[] { (byte)(Read(f)[0] & ~request[off++]) });
                        }
                    }
                    return Build(HartCommands.Status48);
            }
            rc = RcNotImplemented;
            return new byte[0];
        }
    }

    /// <summary>
    /// A device behind the gateway, identified by I/O card and channel and by its unique id. It
    /// answers the universal commands and 1, 2, 3 from its values when the gateway forwards a
    /// command 77 to it.
    /// </summary>
    public class SubDevice : HartDevice
    {
        internal SubDevice()
            : base(HartCommands.SubDevice)
        {
        }

        public int IoCard
        {
            get { return (int)Number("io_card"); }
        }

        /// <summary>Channel (0 for a wireless device, 1 for a wired device behind an adapter).</summary>
        public int Channel
        {
            get { return (int)Number("channel"); }
        }

        /// <summary>Communication state: 0 ok, 2 no HART communication, 4 transient, 6 no communication.</summary>
        public int Status
        {
            get { return (int)Number("status"); }
        }

        public int ExpandedDeviceType
        {
            get { return (int)Number("expanded_device_type"); }
        }

        public int DeviceId
        {
            get { return (int)Number("device_id"); }
        }

        /// <summary>The Modbus register mappings (values register_type, register_number, information_code, mapping_code, swap_option).</summary>
        public IList<HartValues> ModbusMap { get; } = new List<HartValues>();

        /// <summary>The burst messages (values burst_command, burst_packets: the packets sent so far).</summary>
        public IList<HartValues> BurstMessages { get; } = new List<HartValues>();
    }
}
