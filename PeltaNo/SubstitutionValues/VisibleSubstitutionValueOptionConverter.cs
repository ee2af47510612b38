/*
 * Converts between the options offered in the user interface and the stored substitution value.
 * Options numbered below UserDefined share their numbers with SubstitutionValueCode and are cast
 * directly. Upscale and downscale are stored as UserDefined with float.MaxValue and float.MinValue
 * markers, and any other value at or above UserDefined is treated as an individual value.
 */
using System;
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.SubstitutionValues
{
    abstract class VisibleSubstitutionValueOptionConverter
    {
        public static SubstitutionValueType ToSubstitutionValue(VisibleSubstitutionValueOption visibleSubstitutionValue)
        {
            SubstitutionValueType result = new SubstitutionValueType();

            SubstitutionValueCode svc = SubstitutionValueCode.UserDefined;
            // This relies on the two enums having the same numbers for every option below
            // UserDefined; other options fall back to the UserDefined code.
            if (Convert.ToInt32(visibleSubstitutionValue) < Convert.ToInt32(SubstitutionValueCode.UserDefined))
            {
                svc = (SubstitutionValueCode)visibleSubstitutionValue;
            }
            result.SubstitutionValueCode = svc;

            if (visibleSubstitutionValue == VisibleSubstitutionValueOption.Upscale)
            {
                result.UserDefined = float.MaxValue;
            } else if (visibleSubstitutionValue == VisibleSubstitutionValueOption.Downscale)
            {
                result.UserDefined = float.MinValue;
            } else
            {
                // Every other option, including an individual value, starts with 0 as its user
                // number.
                result.UserDefined = 0f;
            }

            return result;
        }

        public static SubstitutionValueType ToSubstitutionValue(string substitutionValue, string[] possibleSubstitutionValues)
        {
            return ToSubstitutionValue(GetFromString(substitutionValue, possibleSubstitutionValues));
        }

        public static VisibleSubstitutionValueOption GetFromSubstitutionValue(SubstitutionValueContainer substitutionValue)
        {
            VisibleSubstitutionValueOption result = VisibleSubstitutionValueOption.IndividualValue;

            // This reverses ToSubstitutionValue. A UserDefined code without a marker stays
            // IndividualValue.
            if (Convert.ToInt32(substitutionValue.Value.SubstitutionValueCode) < Convert.ToInt32(SubstitutionValueCode.UserDefined))
            {
                result = (VisibleSubstitutionValueOption)substitutionValue.Value.SubstitutionValueCode;
            } else if (result == VisibleSubstitutionValueOption.IndividualValue && substitutionValue.IsUpscaleUserDefinedValue())
            {
                result = VisibleSubstitutionValueOption.Upscale;
            } else if (result == VisibleSubstitutionValueOption.IndividualValue && substitutionValue.IsDownscaleUserDefinedValue())
            {
                result = VisibleSubstitutionValueOption.Downscale;
            }

            return result;
        }

        public static VisibleSubstitutionValueOption GetFromString(string substitutionValue, string[] possibleSubstitutionValues)
        {
            int selectedIndex = 0;

            // The first array entry that is equal to the text wins. If nothing matches,
            // selectedIndex ends equal to the array length, and that number is cast to the option.
            for (selectedIndex = 0; selectedIndex < possibleSubstitutionValues.Length;selectedIndex++)
            {
                if (possibleSubstitutionValues[selectedIndex] == substitutionValue)
                    break;
            }
            VisibleSubstitutionValueOption result = (VisibleSubstitutionValueOption)selectedIndex;

            return result;
        }
    }
}
