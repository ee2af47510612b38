/*
 * Builds a display string for an enumTLO value. Three listed members use their Description
 * attribute text and every other member uses its enum name. Any index numbers passed are then
 * appended, each after an underscore.
 */
#region Using
using System;
using System.ComponentModel;
using System.Reflection;

#endregion
namespace DeviceDriver
{
	/// <summary>
	/// CConsts
	/// </summary>
    internal class CConsts
	{
		#region variables
		internal const string _cstrIndexPrefix = "_";
		#endregion variables
		#region methods
		#region construction/destruction
		/// <summary>
        /// Initializes a new instance of the <see cref="CConsts"/> class.
		/// </summary>
        internal CConsts()
		{
		}
		#endregion construction/destruction
		public static string GetEnumDescription(Enum value, params int[] index)
		{
			string sRet = string.Empty;
			switch ((enumTLO)value)
			{
				//Enum avec no ident
				case enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED:
				case enumTLO.__DDC_ADDONS_0___DDC__IDENTCHECKRESULT:
				case enumTLO.__DDC_ADDONS_0_DDC_MENU_TOP:

					FieldInfo fi = value.GetType().GetField(value.ToString());
					DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
					// With no Description attribute on the member, the result stays empty, apart
					// from any index suffixes.
					if (attributes.Length > 0)
					{
						sRet = attributes[0].Description;
					}
					break;
				//Les autres n'ont pas de description;
				default:
					sRet = value.ToString();
					break;

			}

			// Calling with no index arguments passes an empty array, so nothing is appended; the
			// array is null only when null is passed explicitly.
			if (index != null)
			{
				foreach (int i in index)
				{
					// For example, a member named "A" with indexes 2 and 5 gives "A_2_5".
					sRet += "_" + i;
				}
			}
			return sRet;
		}
		#endregion methods
	}
}
