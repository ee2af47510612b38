/*
 * Builds a display string for an enumTLO value: three listed members take their Description
 * attribute text, any other member takes its own name, and each optional index number is then
 * appended after an underscore prefix.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace DeviceDriver
{
    /// <summary>デバイスドライバ上で使用する定数を定義するクラス</summary>
    class CConsts
    {
        /// <summary>インデックス文字列につける接頭辞</summary>
        internal const string _cstrIndexPrefix = "_";

        /// <summary>コンストラクタ</summary>
        internal CConsts()
        { }
        
        /// <summary>列挙型にマークされたDescription属性を取得する</summary>
        /// <param name="value">列挙型クラスのインスタンス</param>
        /// <param name="index">列挙型につけるインデックス（省略可能）</param>
        /// <returns>列挙型にマークされたDescription属性</returns>
        public static string GetEnumDescription(Enum value, params int[] index)
        {
            string desc = string.Empty;

            // The cast unboxes value, so it must hold an enumTLO; a value of any other enum type
            // throws InvalidCastException.
            switch ((enumTLO)value)
            {
                case enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED:
                case enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT:
                case enumTLO.__DDC_ADDONS_0_DDC_MENU_TOP:
                    // Description属性のみを取得
                    FieldInfo field = value.GetType().GetField(value.ToString());
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // If one of these members has no Description attribute, desc stays empty and
                    // the result is only the index suffixes.
                    if (attributes.Length > 0)
                    {
                        desc = attributes[0].Description;
                    }
                    break;
                default:
                    // 列挙子の名前をそのまま使用
                    desc = value.ToString();
                    break;
            }

            // 参照渡しされたインデックスが存在する場合
            if (null != index)
            {
                // 型に対応したインデックス文字列に変換して連結
                foreach (int num in index)
                {
                    // Indexes are added in the order given, so a name X with indexes 1 and 2
                    // becomes X_1_2; a call with no indexes gets an empty array and adds nothing.
                    desc += _cstrIndexPrefix + num.ToString();
                }
            }
            return desc;
        }
    }
}
