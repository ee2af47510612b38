/*
 * Holds one substitution value for an instrument item, together with the display strings that the
 * value can be shown as. Upscale and downscale are both stored with the UserDefined code, using
 * float.MaxValue and float.MinValue as marker values in the UserDefined field, and the query
 * methods tell them apart from a real user number. Text is parsed and formatted with the current
 * culture.
 */
using System;
using System.Globalization;
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.SubstitutionValues
{
    class SubstitutionValueContainer : ValueContainer
    {
        SubstitutionValueType _value;
        string[] _possibleSubstitutionValues;

        public SubstitutionValueContainer(InstrumentItemType instrumentItem, ValueContainerType containerType, SubstitutionValueType value, string[] possibleSubstitutionValues)
            : base(instrumentItem, containerType)
        {
            _possibleSubstitutionValues = possibleSubstitutionValues;

            // A null value is replaced by the default and IsModified is set, so callers can tell
            // that the stored data no longer matches what was passed in.
            if (null != value)
            {
                _value = value;
            }
            else
            {
                _value = DefaultValues.CreateSubstitutionValue();
                this.IsModified = true;
            }
        }

        public SubstitutionValueType Value
        {
            get{ return _value; }
            set{ _value = value; }
        }

        public bool IsUserDefined()
        {
            bool result = false;

            // True only for a genuine user number: the code is UserDefined and UserDefined holds
            // neither the upscale nor the downscale marker.
            if ((_value.SubstitutionValueCode == SubstitutionValueCode.UserDefined) &&
                (IsUpscaleUserDefinedValue() == false) && (IsDownscaleUserDefinedValue() == false))
            {
                result = true;
            }

            return result;
        }

        public bool IsUpscaleUserDefinedValue()
        {
            return (_value.UserDefined == float.MaxValue);
        }

        public bool IsDownscaleUserDefinedValue()
        {
            return (_value.UserDefined == float.MinValue);
        }

        public void SetUserDefinedValueFromString(string userDefinedValue)
        {
            _value.UserDefined = NormalizeUserDefinedValue(userDefinedValue);
        }

        static float NormalizeUserDefinedValue(string userDefinedValue)
        {
            float normalizedValue = 0;

            try
            {
                // Text that cannot be converted becomes 0 rather than an error, so for example
                // "abc" stores 0.
                normalizedValue = Convert.ToSingle(userDefinedValue, CultureInfo.CurrentCulture);
            } catch
            {
                // Use default value of zero!
            }

            return normalizedValue;
        }

        public static bool IsValidUserDefinedValue(string userDefinedValue)
        {
            bool result = false;

            try
            {
                // Convert.ToSingle(string) also uses the current culture, and it returns 0 for
                // null, so null counts as valid here.
                Convert.ToSingle(userDefinedValue);

                result = true;
            }
            catch
            {
                // Not convertable!
            }

            return result;
        }

        public override string ToString()
        {
            return FormatSubstitutionValue();
        }

        public string FormatUserDefinedValue()
        {
            return _value.UserDefined.ToString(CultureInfo.CurrentCulture);
        }

        public string FormatSubstitutionValue()
        {
            VisibleSubstitutionValueOption visible = VisibleSubstitutionValueOptionConverter.GetFromSubstitutionValue(this);

            // The visible option's numeric value is used as an index, so the array must list the
            // display strings in the enum's order and contain an entry for every option. For
            // example, a value with the float.MaxValue marker maps to Upscale and shows the string
            // at Upscale's position.
            return _possibleSubstitutionValues[Convert.ToInt32(visible)];
        }
    }
}
