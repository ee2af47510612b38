// Stand-in for the "IniFile" library: the manufacturer and device type names that the gateway
// methods look up in the device description's ini file (whagwconfig.ini in the DD data folder).
//
// File format (plain ini; a line starting with ';' or '#' is a comment; numbers are decimal or
// 0x hex):
//   [Manufacturers]
//   17=Landezo+Dradalio
//   [DeviceTypes]
//   17,0x11F0=WirelessHART Gateway
// "[Manufacturers]" maps a manufacturer id to its name; "[DeviceTypes]" maps a manufacturer id
// and an expanded device type to the device type's description.
// A missing or unreadable file gives an empty data base: every look-up finds nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace IniFile
{
    /// <summary>The names read from one ini file.</summary>
    public class CIniFileDataBase
    {
        private const string _cstrSectionManufacturers = "Manufacturers";
        private const string _cstrSectionDeviceTypes = "DeviceTypes";

        private readonly Dictionary<uint, string> _manufacturers = new Dictionary<uint, string>();
        private readonly Dictionary<ulong, CIniFileDeviceType> _deviceTypes = new Dictionary<ulong, CIniFileDeviceType>();

        /// <summary>Reads the ini file at path.</summary>
        public CIniFileDataBase(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return;
            }

            string section = string.Empty;
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();

                if (string.Equals(section, _cstrSectionManufacturers, StringComparison.OrdinalIgnoreCase))
                {
                    uint id;
                    if (TryParseNumber(key, out id))
                    {
                        _manufacturers[id] = value;
                    }
                }
                else if (string.Equals(section, _cstrSectionDeviceTypes, StringComparison.OrdinalIgnoreCase))
                {
                    string[] parts = key.Split(',');
                    uint manufacturerId, deviceType;
                    if (parts.Length == 2 && TryParseNumber(parts[0].Trim(), out manufacturerId) && TryParseNumber(parts[1].Trim(), out deviceType))
                    {
                        _deviceTypes[Key(manufacturerId, deviceType)] = new CIniFileDeviceType(value);
                    }
                }
            }
        }

        /// <summary>The manufacturer's name, or "" when the file does not name it.</summary>
        public string Name(uint manufacturerId)
        {
            string name;
            return _manufacturers.TryGetValue(manufacturerId, out name) ? name : string.Empty;
        }

        /// <summary>The device type of a manufacturer, or null when the file does not list it.</summary>
        public CIniFileDeviceType DeviceData(uint manufacturerId, uint deviceType)
        {
            CIniFileDeviceType device;
            return _deviceTypes.TryGetValue(Key(manufacturerId, deviceType), out device) ? device : null;
        }

        private static ulong Key(uint manufacturerId, uint deviceType)
        {
            return ((ulong)manufacturerId << 32) | deviceType;
        }

        private static bool TryParseNumber(string text, out uint value)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return uint.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
            }
            return uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
        }
    }

    /// <summary>One device type of the ini file.</summary>
    public class CIniFileDeviceType
    {
        public CIniFileDeviceType(string description)
        {
            Description = description;
        }

        /// <summary>The device type's name.</summary>
        public string Description { get; }
    }
}
