// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): common helpers — value comparison of observed values, SDK message boxes,
// SDK time values (TimeHelper), and the folder of the framework's user interface images.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using SDKTYPELIBLib;

namespace ZenbeFen.GenericUI.Framework
{
    /// <summary>Helpers shared by the framework's controls.</summary>
    public static class CCommonUsed
    {
        /// <summary>
        /// Whether two observed values are equal: both null, equal values, or arrays with equal
        /// elements.
        /// </summary>
        public static bool VarEquals(this object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }
            IList la = a as IList;
            IList lb = b as IList;
            if (la != null && lb != null && a.GetType().IsArray && b.GetType().IsArray)
            {
                if (la.Count != lb.Count)
                {
                    return false;
                }
                for (int i = 0; i < la.Count; i++)
                {
                    if (!VarEquals(la[i], lb[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return a.Equals(b);
        }

        /// <summary>The content alignment (middle row) of a horizontal alignment.</summary>
        public static System.Drawing.ContentAlignment ConvertAlignmentHorizontalToContent(System.Windows.Forms.HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case System.Windows.Forms.HorizontalAlignment.Right: return System.Drawing.ContentAlignment.MiddleRight;
                case System.Windows.Forms.HorizontalAlignment.Center: return System.Drawing.ContentAlignment.MiddleCenter;
                default: return System.Drawing.ContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// The value formatted by one printf conversion ("%[flags][width][.precision]type", types
        /// d i u x X o f e E g G s c); the text before and after it is kept. No format (or none
        /// found): the value's text.
        /// </summary>
        public static string SinglePrintf(string format, object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            System.Text.RegularExpressions.Match m = string.IsNullOrEmpty(format) ? null
                : System.Text.RegularExpressions.Regex.Match(format, @"%([-+ 0#]*)(\d*)(?:\.(\d+))?(?:hh|h|ll|l|L)?([diuxXofeEgGsc])");
            if (m == null || !m.Success)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            string flags = m.Groups[1].Value;
            int width = m.Groups[2].Value.Length > 0 ? int.Parse(m.Groups[2].Value) : 0;
            int precision = m.Groups[3].Value.Length > 0 ? int.Parse(m.Groups[3].Value) : -1;
            char type = m.Groups[4].Value[0];
            string text;
            try
            {
                switch (type)
                {
                    case 'd': case 'i': case 'u':
                        text = Convert.ToInt64(value).ToString(precision > 0 ? "D" + precision : "D", CultureInfo.CurrentCulture); break;
                    case 'x': text = Convert.ToInt64(value).ToString("x"); break;
                    case 'X': text = Convert.ToInt64(value).ToString("X"); break;
                    case 'o': text = Convert.ToString(Convert.ToInt64(value), 8); break;
                    case 'f': text = Convert.ToDouble(value).ToString("F" + (precision < 0 ? 6 : precision), CultureInfo.CurrentCulture); break;
                    case 'e': case 'E': text = Convert.ToDouble(value).ToString(type + (precision < 0 ? 6 : precision).ToString("000"), CultureInfo.CurrentCulture); break;
                    case 'g': case 'G': text = Convert.ToDouble(value).ToString("G" + (precision < 0 ? "" : precision.ToString()), CultureInfo.CurrentCulture); break;
                    default: text = Convert.ToString(value, CultureInfo.CurrentCulture); break;
                }
            }
            catch (FormatException)
            {
                text = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            catch (InvalidCastException)
            {
                text = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (flags.IndexOf('+') >= 0 && !text.StartsWith("-") && (type == 'd' || type == 'i' || type == 'f' || type == 'e' || type == 'E' || type == 'g' || type == 'G'))
            {
                text = "+" + text;
            }
            if (text.Length < width)
            {
                text = flags.IndexOf('-') >= 0 ? text.PadRight(width) : text.PadLeft(width, flags.IndexOf('0') >= 0 && type != 's' ? '0' : ' ');
            }
            return format.Substring(0, m.Index) + text + format.Substring(m.Index + m.Length);
        }

        /// <summary>The array's elements as "[a, b, …]", at most maxItems of them.</summary>
        public static string ConvertArrayToString(Array array, int maxItems)
        {
            if (array == null)
            {
                return string.Empty;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
            int n = Math.Min(array.Length, maxItems);
            for (int i = 0; i < n; i++)
            {
                sb.Append(i > 0 ? ", " : string.Empty).Append(array.GetValue(i));
            }
            if (array.Length > n)
            {
                sb.Append(", …");
            }
            return sb.Append(']').ToString();
        }

        /// <summary>Shows an error message box through the SDK manager (when it offers user interaction).</summary>
        public static void ShowSdkErrorMessageBox(ISDKManager sdkManager, string moduleId, string text)
        {
            ISDKUserInteraction ui = sdkManager as ISDKUserInteraction;
            if (ui != null)
            {
                ui.MessageBox(moduleId, text, enumSDKMessageBoxTypes.enSDKMessageBoxError, enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupOk, enumSDKMessageBoxButton.enSDKMessageBoxButtonOk);
            }
        }
    }

    /// <summary>
    /// A time value of the SDK. SDKTimeUTC counts 1/32 ms (32000 per second) from 1 January 1972,
    /// 00:00 UTC; it is shown in local time.
    /// </summary>
    public class TimeHelper
    {
        private static readonly DateTime Epoch = new DateTime(1972, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly enumSDKVariableType _type;
        private readonly long _value;
        private readonly bool _valid;

        /// <summary>No time (shown as an empty text).</summary>
        public TimeHelper()
        {
        }

        public TimeHelper(enumSDKVariableType type, long value)
        {
            _type = type;
            _value = value;
            _valid = true;
        }

        /// <summary>The time as UTC; DateTime.MinValue for no time.</summary>
        public DateTime ToDateTimeUtc()
        {
            if (!_valid)
            {
                return DateTime.MinValue;
            }
            // 10,000,000 ticks a second over 32000 units a second: 312.5 ticks a unit.
            return Epoch.AddTicks(_value * 625 / 2);
        }

        /// <summary>
        /// The time in local time as "date time" with the date and time patterns and the AM/PM
        /// designators given; an empty text for no time.
        /// </summary>
        public string ToString(enumSDKVariableType type, string datePattern, string timePattern, string amDesignator, string pmDesignator)
        {
            if (!_valid)
            {
                return string.Empty;
            }
            DateTimeFormatInfo format = (DateTimeFormatInfo)CultureInfo.CurrentCulture.DateTimeFormat.Clone();
            format.AMDesignator = amDesignator ?? string.Empty;
            format.PMDesignator = pmDesignator ?? string.Empty;
            DateTime local = ToDateTimeUtc().ToLocalTime();
            return local.ToString(datePattern, format) + " " + local.ToString(timePattern, format);
        }

        public override string ToString()
        {
            return ToString(_type, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator, CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator);
        }
    }
}

namespace ZenbeFen.GenericUI.Framework.Configuration
{
    /// <summary>Where the framework's files are.</summary>
    public static class CConfiguration
    {
        /// <summary>
        /// The folder of the user interface images the framework ships (DeletePicture.gif,
        /// Button.bmp, ButtonPressed.bmp, …): "UIConfiguration" beside the framework's assembly.
        /// </summary>
        public static string UIConfigurationPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(CConfiguration).Assembly.Location) ?? ".", "UIConfiguration"); }
        }
    }
}
