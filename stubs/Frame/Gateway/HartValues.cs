// Stand-in for the WirelessHART gateway device (no device here): the value store and the HART
// field encodings that the gateway and its sub-devices share.
//
// A device's state is a set of named values, each kept as the bytes it has on the wire. The names
// are those of the device driver's data set without "var_" (var_long_tag -> long_tag). A command's
// request and reply are lists of fields "name:type" (HartField.List):
//   u1..u4 unsigned, high byte first    i1 signed byte         f4 IEEE float, high byte first
//   aN  text, N bytes, blank padded      pN HART packed ASCII (N bytes, 4 characters in 3 bytes)
//   date 3 bytes day, month, year-1900   time 4 bytes, 1/32 ms since midnight
//   ip  IPv4 address, 4 bytes            xN N raw bytes (x* = all remaining bytes)
//   #254 a constant byte (not a value)
// In the settings file a value is given as text: numbers decimal or 0x hex, floats invariant,
// dates yyyy-MM-dd, times HH:mm:ss[.fff], addresses a.b.c.d, raw bytes as hex ("00-1B-1E-...").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Frame.Gateway
{
    /// <summary>One field of a request or reply: a named value and its encoding.</summary>
    internal sealed class HartField
    {
        public string Name;
        public string Type;
        /// <summary>Bytes on the wire; 0 for x* (the rest of the data).</summary>
        public int Size;
        /// <summary>The byte of a constant field (#254), else null.</summary>
        public byte[] Constant;

        public static HartField[] List(string spec)
        {
            List<HartField> fields = new List<HartField>();
            foreach (string token in (spec ?? "").Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (token.StartsWith("#"))
                {
                    fields.Add(new HartField { Name = token, Type = "u1", Size = 1, Constant = new[] { byte.Parse(token.Substring(1), CultureInfo.InvariantCulture) } });
                    continue;
                }
                int colon = token.IndexOf(':');
                if (colon <= 0)
                {
                    throw new FormatException("HART field without type: " + token);
                }
                HartField f = new HartField { Name = token.Substring(0, colon), Type = token.Substring(colon + 1) };
                f.Size = SizeOf(f.Type);
                fields.Add(f);
            }
            return fields.ToArray();
        }

        private static int SizeOf(string type)
        {
            switch (type)
            {
                case "date": return 3;
                case "time": return 4;
                case "ip": return 4;
                case "f4": return 4;
                case "x*": return 0;
            }
            int n;
            if (type.Length >= 2 && "uiapx".IndexOf(type[0]) >= 0 && int.TryParse(type.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out n) && n > 0)
            {
                return n;
            }
            throw new FormatException("Unknown HART field type: " + type);
        }

        /// <summary>Bytes a request must at least hold for these fields.</summary>
        public static int MinLength(HartField[] fields)
        {
            int n = 0;
            foreach (HartField f in fields)
            {
                n += f.Size;
            }
            return n;
        }

        #region Text <-> bytes

        public byte[] FromText(string text)
        {
            text = text ?? "";
            switch (Type[0])
            {
                case 'f':
                    return BigEndian(BitConverter.GetBytes(float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture)));
                case 'a':
                    return Ascii(text, Size);
                case 'p':
                    return Packed(text, Size);
                case 'x':
                    return Fit(Hex(text), Size);
                case 'i' when Type != "ip":
                case 'u':
                    return Number(ParseNumber(text), Size);
            }
            switch (Type)
            {
                case "date":
                    DateTime d = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return new[] { (byte)d.Day, (byte)d.Month, (byte)(d.Year - 1900) };
                case "time":
                    return Time(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
                case "ip":
                    string[] parts = text.Split('.');
                    if (parts.Length != 4)
                    {
                        throw new FormatException("Not an IPv4 address: " + text);
                    }
                    return Array.ConvertAll(parts, p => byte.Parse(p, CultureInfo.InvariantCulture));
            }
            throw new FormatException("Unknown HART field type: " + Type);
        }

        public string ToText(byte[] b)
        {
            switch (Type[0])
            {
                case 'f':
                    return ToFloat(b, 0).ToString("R", CultureInfo.InvariantCulture);
                case 'a':
                    return Latin1(b).TrimEnd(' ', '\0');
                case 'p':
                    return Unpack(b).TrimEnd(' ');
                case 'x':
                    return BitConverter.ToString(b);
                case 'i' when Type != "ip":
                    return ((sbyte)b[0]).ToString(CultureInfo.InvariantCulture);
                case 'u':
                    return ToNumber(b, 0, b.Length).ToString(CultureInfo.InvariantCulture);
            }
            switch (Type)
            {
                case "date":
                    return (1900 + b[2]).ToString("0000") + "-" + b[1].ToString("00") + "-" + b[0].ToString("00");
                case "time":
                    return TimeSpan.FromMilliseconds(ToNumber(b, 0, 4) / 32.0).ToString();
                case "ip":
                    return b[0] + "." + b[1] + "." + b[2] + "." + b[3];
            }
            return BitConverter.ToString(b);
        }

        #endregion

        #region Encodings

        public static long ParseNumber(string text)
        {
            text = text.Trim();
            bool negative = text.StartsWith("-");
            if (negative)
            {
                text = text.Substring(1);
            }
            long value = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? long.Parse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)
                : long.Parse(text, NumberStyles.None, CultureInfo.InvariantCulture);
            return negative ? -value : value;
        }

        public static byte[] Number(long value, int size)
        {
            byte[] b = new byte[size];
            for (int i = size - 1; i >= 0; i--, value >>= 8)
            {
                b[i] = (byte)value;
            }
            return b;
        }

        public static long ToNumber(byte[] b, int offset, int size)
        {
            long v = 0;
            for (int i = 0; i < size; i++)
            {
                v = (v << 8) | b[offset + i];
            }
            return v;
        }

        public static byte[] Float(float value)
        {
            return BigEndian(BitConverter.GetBytes(value));
        }

        public static float ToFloat(byte[] b, int offset)
        {
            byte[] f = new byte[4];
            Array.Copy(b, offset, f, 0, 4);
            return BitConverter.ToSingle(BigEndian(f), 0);
        }

        public static byte[] Time(TimeSpan t)
        {
            return Number((long)(t.TotalMilliseconds * 32) % (24L * 3600 * 1000 * 32), 4);
        }

        private static byte[] BigEndian(byte[] b)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(b);
            }
            return b;
        }

        /// <summary>ISO Latin-1 text, blank padded (cut) to size bytes.</summary>
        public static byte[] Ascii(string text, int size)
        {
            byte[] b = new byte[size];
            for (int i = 0; i < size; i++)
            {
                char c = i < text.Length ? text[i] : ' ';
                b[i] = c < 256 ? (byte)c : (byte)'?';
            }
            return b;
        }

        public static string Latin1(byte[] b)
        {
            StringBuilder sb = new StringBuilder(b.Length);
            foreach (byte c in b)
            {
                sb.Append((char)c);
            }
            return sb.ToString();
        }

        private static byte[] Packed(string text, int size)
        {
            string s = text.ToUpperInvariant().PadRight(size * 4 / 3, ' ');
            byte[] b = new byte[size];
            for (int bit = 0; bit < size * 8; bit++)
            {
                int code = s[bit / 6] & 0x3F;
                if ((code & (0x20 >> (bit % 6))) != 0)
                {
                    b[bit / 8] |= (byte)(0x80 >> (bit % 8));
                }
            }
            return b;
        }

        private static string Unpack(byte[] b)
        {
            StringBuilder sb = new StringBuilder();
            for (int ch = 0; ch < b.Length * 8 / 6; ch++)
            {
                int code = 0;
                for (int bit = ch * 6; bit < ch * 6 + 6; bit++)
                {
                    code = (code << 1) | ((b[bit / 8] >> (7 - bit % 8)) & 1);
                }
                sb.Append((char)(code < 0x20 ? code + 0x40 : code));
            }
            return sb.ToString();
        }

        private static byte[] Hex(string text)
        {
            string digits = text.Replace("-", "").Replace(":", "").Replace(" ", "");
            if (digits.Length % 2 != 0)
            {
                throw new FormatException("Odd number of hex digits: " + text);
            }
            byte[] b = new byte[digits.Length / 2];
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = byte.Parse(digits.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }
            return b;
        }

        /// <summary>The bytes cut or zero filled to size (kept as they are for size 0).</summary>
        public static byte[] Fit(byte[] b, int size)
        {
            if (size <= 0 || b.Length == size)
            {
                return b;
            }
            byte[] r = new byte[size];
            Array.Copy(b, r, Math.Min(b.Length, size));
            return r;
        }

        #endregion
    }

    /// <summary>
    /// The named values of one HART device (the gateway itself, a sub-device, an I/O module),
    /// kept as wire bytes. Reading a value never set gives zeros. Values are read and set as text
    /// through the indexer, e.g. device["long_tag"] = "TT-101".
    /// </summary>
    public class HartValues
    {
        private readonly Dictionary<string, byte[]> _values = new Dictionary<string, byte[]>();
        private readonly IDictionary<string, HartField> _types;

        internal HartValues(IDictionary<string, HartField> types)
        {
            _types = types;
        }

        /// <summary>A value as text (see the file header for the formats).</summary>
        public string this[string name]
        {
            get { return Type(name).ToText(Read(Type(name))); }
            set { Write(Type(name), Type(name).FromText(value)); }
        }

        /// <summary>True when the settings or a write gave the value.</summary>
        public bool Has(string name)
        {
            return _values.ContainsKey(name);
        }

        internal HartField Type(string name)
        {
            HartField f;
            if (!_types.TryGetValue(name, out f))
            {
                throw new ArgumentException("Unknown value name: " + name);
            }
            return f;
        }

        /// <summary>The value of a field, cut or zero filled to its size; computed values first.</summary>
        internal virtual byte[] Read(HartField f)
        {
            if (f.Constant != null)
            {
                return f.Constant;
            }
            byte[] b;
            if (!_values.TryGetValue(f.Name, out b))
            {
                b = new byte[f.Size];
            }
            return HartField.Fit(b, f.Size);
        }

        /// <summary>Keeps a value; true when it changed.</summary>
        internal bool Write(HartField f, byte[] b)
        {
            if (f.Constant != null)
            {
                return false;
            }
            byte[] old;
            bool changed = !_values.TryGetValue(f.Name, out old) || !Same(old, b);
            _values[f.Name] = (byte[])b.Clone();
            return changed;
        }

        internal long Number(string name)
        {
            byte[] b = Read(Type(name));
            return HartField.ToNumber(b, 0, b.Length);
        }

        internal void SetNumber(string name, long value)
        {
            HartField f = Type(name);
            Write(f, HartField.Number(value, f.Size));
        }

        internal byte[] Bytes(string name)
        {
            return Read(Type(name));
        }

        /// <summary>The reply bytes of the fields, in order.</summary>
        internal byte[] Build(HartField[] fields)
        {
            List<byte> reply = new List<byte>();
            foreach (HartField f in fields)
            {
                reply.AddRange(Read(f));
            }
            return reply.ToArray();
        }

        /// <summary>Stores the request's fields (the caller checked the length); true when a value changed.</summary>
        internal bool Store(HartField[] fields, byte[] data)
        {
            bool changed = false;
            int off = 0;
            foreach (HartField f in fields)
            {
                int size = f.Size > 0 ? f.Size : data.Length - off;
                byte[] b = new byte[size];
                Array.Copy(data, off, b, 0, size);
                off += size;
                changed |= Write(f, b);
            }
            return changed;
        }

        /// <summary>Sets the values given as attributes of a settings element.</summary>
        internal void Load(System.Xml.XmlElement element, params string[] skip)
        {
            foreach (System.Xml.XmlAttribute a in element.Attributes)
            {
                if (Array.IndexOf(skip, a.Name) < 0)
                {
                    try
                    {
                        this[a.Name] = a.Value;
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
                    {
                        throw new FormatException("Settings: <" + element.Name + " " + a.Name + "=\"" + a.Value + "\">: " + ex.Message, ex);
                    }
                }
            }
        }

        private static bool Same(byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
