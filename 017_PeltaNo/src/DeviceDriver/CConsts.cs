/*
 * Turns an enum value into a display string. Three listed enumTLO members take their
 * DescriptionAttribute text, and every other value takes its ToString name. Each index passed in
 * is then appended as an underscore followed by the number.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Reflection;

namespace DeviceDriver
{
    class CConsts
    {
        internal const string _cstrIndexPrefix = "_";
        internal CConsts() { }

        public static string GetEnumDescription(Enum value, params int[] index)
        {
            string desc = string.Empty;
             switch((enumTLO)value)
            {
                case enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED:
                case enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT:
                case enumTLO.__DDC_ADDONS_0_DDC_MENU_TOP:
                    FieldInfo fi = value.GetType().GetField(value.ToString());
                    DescriptionAttribute[] attributes =
                        (DescriptionAttribute[])fi.GetCustomAttributes(
                        typeof(DescriptionAttribute), false);
                    // If one of the three members has no DescriptionAttribute, desc stays empty,
                    // so only the index suffixes are returned.
                    if (attributes.Length > 0)
                    {
                        desc = attributes[0].Description;
                    }
                    break;

                default:
                    desc = value.ToString();
                    break;

            }
            if (index != null)
            {
                foreach(int i in index)
                {
                    // For example, indices 2 and 5 turn "X" into "X_2_5".
                    desc += string.Format("{0}{1}", _cstrIndexPrefix, i);
                }
            }
            return desc;
        }
    }
}
