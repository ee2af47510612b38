/*
 * Holds the number of variables for a grid cell as a byte limited to 0 to 25. Editor text is
 * checked with IsValueInRanges and stored through NormalizeThresholdValue, which clamps values
 * above 25 and falls back to 0 on text that does not parse. The Value property bypasses both.
 */
using System.Globalization;
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
    internal class NumberOfVariablesContainer : ValueContainer
    {
        private const byte MinimalValue = 0;
        private const byte MaximalValue = 25;
        private byte _value;

        public NumberOfVariablesContainer(InstrumentItemType instrumentItem, byte numberOfVariables)
            : base(instrumentItem)
        {            
            _value = numberOfVariables;
        }

        public byte Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override object GetValueAsObject()
        {
            return ToString();
        }

        public override void SetValueFromString(string value)
        {
            _value = NormalizeThresholdValue(value);
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.CurrentCulture);
        }

        public override bool IsValueInRanges(string stringValue)
        {
            bool isInRange = false;

            try
            {
                // "30" parses but is out of range. "300" or "-1" do not fit a byte, so they fail
                // to parse and also count as out of range.
                byte val = byte.Parse(stringValue);
                isInRange = IsValueInRanges(val);
            }
            catch { }            
            
            return isInRange;
        }

        public static bool IsValueInRanges(byte value)
        {
            bool isInRange = false;

            if ((value >= MinimalValue) && (value <= MaximalValue))
            {
                isInRange = true;  
            }

            return isInRange;
        }
        
        /// <summary>
        /// For example, "30" is clamped to 25, but "300" overflows byte.Parse and becomes 0, as
        /// does any text that does not parse.
        /// </summary>
        public static byte NormalizeThresholdValue(string stringValue)
        {
            byte value = MinimalValue;

            try
            {
                value = byte.Parse(stringValue);
                value = NormalizeValue(value);
            }
            catch {}
            return value;
        }
        
        public static byte NormalizeValue(byte value)
        {
            byte normalized = value;

            if (value > MaximalValue)
            {
                normalized = MaximalValue;
            }

            return normalized;
        }
    }
}
