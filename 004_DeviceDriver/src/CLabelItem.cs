using System;

namespace DeviceDriver
{
	/// <summary>
	/// Summary description for CLabelItem.
	/// </summary>
	internal class CLabelItem
	{
		#region Private fields
		private enumTLO _eTlo;
		private string _sLabel = string.Empty;
		/// <summary>
		/// Stays empty for list-value items, because their constructor sets no help text.
		/// </summary>
		private string _sHelp = string.Empty;

		/// <summary>
		/// Stays 0 for items built by the text constructor, so a value lookup on a plain label
		/// gives 0.
		/// </summary>
		private int _iValue = 0;
		#endregion

		#region Construction
		/// <summary>
		/// ctor for label text
		/// </summary>
		/// <param name="etlo">Enum value</param>
		/// <param name="slabel">Label value</param>
		/// <param name="shelp">Help text for label value</param>
		internal CLabelItem(enumTLO etlo, string slabel, string shelp)
		{
			_eTlo = etlo;
			_sLabel = slabel;
			_sHelp = shelp;
		}

		/// <summary>
		/// ctor for enum values (List)
		/// </summary>
		/// <param name="etlo">Enum value</param>
		/// <param name="slabel">Label value</param>
		/// <param name="iEnumValue">Numeric value of the list entry</param>
		internal CLabelItem(enumTLO etlo, string slabel, int iEnumValue)
		{
			_eTlo = etlo;
			_sLabel = slabel;
			_iValue = iEnumValue;
		}
		#endregion
	
		#region Properties
		internal enumTLO TLO
		{
			get
			{
				return _eTlo;
			}
		}

		internal string Label
		{
			get
			{
				return _sLabel;
			}
		}
		internal string Help
		{
			get
			{
				return _sHelp;
			}
		}

		internal int Value
		{
			get
			{
				return _iValue;
			}
		}
		#endregion
	}
}
