/*
 * Holds a device's upload period for a grid cell as a TimeSpan, converting to and from the
 * device's unit of 1/32 ms. Edited text is parsed as a TimeSpan, checked against the range 1 s to
 * 23:59:59 and clamped into it. A zero period, set through Value, marks the row as having no
 * upload period. HasUploadSupport is fixed at construction, and the edit workflow reads it to
 * decide whether the row may be edited.
 */
using System;
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
    internal class UploadPeriodContainer : ValueContainer
    {
        private const int MinimalValueInSeconds = 1;
        private const int MaximalValueInSeconds = 86399; // 23:59:59
        private TimeSpan _value;
        private bool _hasUploadSupport;

        public UploadPeriodContainer(InstrumentItemType instrumentItem, uint updatePeriodIn32thOfMillisecond, bool hasUploadSupport) : base(instrumentItem)
        {
            // The uint division drops any remainder before the conversion: 320000 gives 10000 ms,
            // and 320010 gives the same.
            _value = TimeSpan.FromMilliseconds(Convert.ToDouble(updatePeriodIn32thOfMillisecond / 32));
            _hasUploadSupport = hasUploadSupport;
        }

        public bool HasUploadSupport
        {
            get { return _hasUploadSupport; }
        }
        
        public TimeSpan Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override object GetValueAsObject()
        {
            return FormatValue();
        }

        /// <summary>
        /// A zero period lies outside the editable range, so it can only come from the constructor
        /// or the Value setter.
        /// </summary>
        public bool IsEmpty()
        {
            return _value == TimeSpan.Zero;
        }

        public uint To32thOfMilliseconds()
        {
            // Reverses the constructor's scaling: 00:00:10 gives 10000 × 32 = 320000.
            return Convert.ToUInt32(_value.TotalMilliseconds * 32);
        }

        public override void SetValueFromString(string value)
        {
            _value = NormalizeValue(value);
        }

        public override string ToString()
        {
            return FormatValue();
        }

        public string FormatValue()
        {           
            // Default TimeSpan text; for example, five minutes shows as 00:05:00.
            return _value.ToString();
        }

        public override bool IsValueInRanges(string stringValue)
        {
            bool isInRange = false;
            try
            {
                // TimeSpan.Parse reads a bare number as days, so "10" means ten days and is out of
                // range. "00:00:00" is below the one-second minimum.
                TimeSpan val = TimeSpan.Parse(stringValue);
                isInRange = IsValueInRanges(val);
            }
            catch { }

            return isInRange;
        }

        public static bool IsValueInRanges(TimeSpan value)
        {
            bool isInRange = false;

            if ((value.TotalSeconds >= MinimalValueInSeconds) && (value.TotalSeconds <= MaximalValueInSeconds))
            {
                isInRange = true;
            }

            return isInRange;
        }    

        /// <summary>
        /// Text that does not parse gives 1 s. "10" (ten days) is clamped to 23:59:59, and
        /// "00:00:00.5" is raised to 1 s.
        /// </summary>
        public static TimeSpan NormalizeValue(string stringValue)
        {
            TimeSpan value = TimeSpan.FromSeconds(MinimalValueInSeconds);

            try
            {
                value = TimeSpan.Parse(stringValue);
                value = NormalizeValue(value);
            }
            catch { }
            return value;
        }

        public static TimeSpan NormalizeValue(TimeSpan value)
        {
            TimeSpan normalizedValue = value;

            if (normalizedValue.TotalSeconds > MaximalValueInSeconds)
            {
                normalizedValue = TimeSpan.FromSeconds(MaximalValueInSeconds);
            }
            else if (normalizedValue.TotalSeconds < MinimalValueInSeconds)
            {
                normalizedValue = TimeSpan.FromSeconds(MinimalValueInSeconds);
            }
            return normalizedValue ;
        }
    }
}
