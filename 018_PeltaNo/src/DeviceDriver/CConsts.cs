/*
 * Builds display strings for enum values. Three listed enumTLO members take the text of their
 * Description attribute, other values take their own name, and any index numbers are then
 * appended, each after the underscore prefix.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace DeviceDriver
{
    class CConsts
    {
        /// <summary>
        /// Separator placed before every appended index.
        /// </summary>
        internal const string _cstrIndexPrefix = "_";

        internal CConsts() { }

        /// <summary>
        /// 적용이 필요한 enum의 ITEM처럼 획일화된 Resource관리가 필요한 것은 이 함수를 작성하라.
        /// </summary>
        /// <param name="value">대상 ASSembly에서 enum으로 정의된 대상Value</param>
        /// <param name="index">Index가 있다면 차례로 입력한다.</param>
        public static string GetEnumDescription(Enum value, params int[] index)
        {
            string strResult = string.Empty;
            
            // The boxed value is unboxed as enumTLO so its members can be matched by case.
            switch ((enumTLO)value)
            {
                    case enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED:
                    case enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT:
                    case enumTLO.__DDC_ADDONS_0_DDC_MENU_TOP:
                    FieldInfo field = value.GetType().GetField(value.ToString());
                    DescriptionAttribute[] descAttr = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // If a listed member has no Description attribute, the result stays empty and
                    // only index suffixes follow.
                    if (descAttr.Length > 0)
                    {
                        strResult = descAttr[0].Description;
                    }
                break;
                default:
                    strResult = value.ToString();
                break;
            }

            // With no index arguments, params passes an empty array, so this check matters only
            // for an explicit null. For example, a name A with indexes 1 and 2 yields A_1_2.
            if (index != null)
            {
                foreach (int nIndex in index)
                {
                    strResult = strResult + CConsts._cstrIndexPrefix + nIndex;
                }
            }

            return strResult;
        }
    }
}
