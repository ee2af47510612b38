/*
 * Holds a device's HART index for a grid cell as a ushort limited to 0 to 255. Editor text is
 * checked with IsValueInRanges and stored through NormalizeValue, which clamps values above 255
 * and falls back to 0 on text that does not parse. The Value property bypasses both.
 */
using System.Globalization;
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{
    internal class HARTIndexContainer : ValueContainer
    {
        private const ushort MinimalValue = 0;
        private const ushort MaximalValue = 255;
        private ushort _value;

        public HARTIndexContainer(InstrumentItemType instrumentItem, ushort HARTIndex): base(instrumentItem)
        {            
           _value = HARTIndex;
        }

        public ushort Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override object GetValueAsObject()
        {
            // The grid cell gets the current-culture text, not the number.
            return ToString();
        }

        public override void SetValueFromString(string value)
        {
            _value = NormalizeValue(value);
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
                // Text that is empty, not a whole number, negative or above 65535 fails to parse
                // and counts as out of range. "300" parses but is still out of range.
                ushort val = ushort.Parse(stringValue);
                isInRange = IsValueInRanges(val);
            }
            catch { }            
            
            return isInRange;
        }

        public static bool IsValueInRanges(ushort value)
        {
            bool isInRange = false;

            if ((value >= MinimalValue) && (value <= MaximalValue))
            {
                isInRange = true;  
            }

            return isInRange;
        }
        
        /// <summary>
        /// For example, "300" becomes 255, while "abc" or "-1" becomes 0.
        /// </summary>
        public static ushort NormalizeValue(string stringValue)
        {
            ushort value = MinimalValue;

            try
            {
                value = ushort.Parse(stringValue);
                value = NormalizeValue(value);
            }
            catch {}
            return value;
        }
        
        public static ushort NormalizeValue(ushort value)
        {
            ushort normalized = value;

            if (value > MaximalValue)
            {
                normalized = MaximalValue;
            }

            return normalized;
        }
    }
}
