/*
 * Holds a warning or error stale threshold for an instrument item as an unsigned 16-bit value that
 * must be at least 100. The constructor replaces a value below 100 with the default for its kind
 * and sets IsModified. The static helpers check and clamp text that a user has entered.
 */
using System;
using System.Globalization;

namespace PeltaNo.SubstitutionValues
{
    class ThresholdValueContainer : ValueContainer
    {
        ushort _value;

        public ThresholdValueContainer(ZenbeFen.Wgw.Pf.Serializable.InstrumentItemType instrumentItem, ValueContainerType containerType, ushort value)
            : base(instrumentItem, containerType)
        {
            _value = value;

            // Only values below 100 fail this check. A container type other than warning or error
            // keeps its value but is still marked as modified.
            if (IsThresholdValueInRanges(value) == false)
            {
                if (containerType == ValueContainerType.WarningThreshold)
                {
                    _value = DefaultValues.ThresholdWarning;
                } else if (containerType == ValueContainerType.ErrorThreshold)
                {
                    _value = DefaultValues.ThresholdError;
                }

                this.IsModified = true;
            }
        }

        public ushort Value
        {
            get{ return _value; }
            set{ _value = value; }
        }

        public void SetValueFromString(string value)
        {
            _value = NormalizeThresholdValue(value);
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.CurrentCulture);
        }

        public static bool IsThresholdValueInRanges(string stringValue)
        {
            bool result = false;

            try
            {
                ushort value = ushort.Parse(stringValue);

                result = IsThresholdValueInRanges(value);
            } catch
            {
                // Error converting so return invalid!
            }

            return result;
        }

        public static bool IsThresholdValueInRanges(ushort value)
        {
            bool result = false;

            // The upper bound equals ushort.MaxValue, so in effect only the lower limit of 100 is
            // checked.
            if ((value >= 100) && (value <= 65535))
            {
                result = true;
            }

            return result;
        }

        public static ushort NormalizeThresholdValue(string stringValue)
        {
            // If parsing fails, the result is 65535: "abc", "-5" and "70000" all give 65535, while
            // "42" parses and is raised to 100.
            ushort value = 65535;

            try
            {
                value = ushort.Parse(stringValue);

                value = NormalizeThresholdValue(value);
            }
            catch
            {
                // Error converting so return max value as default!
            }

            return value;
        }

        public static ushort NormalizeThresholdValue(ushort value)
        {
            ushort normalizedValue = value;

            if (value < 100) normalizedValue = (ushort)100;

            return normalizedValue;
        }
    }
}
