using System;

using _DeviceDriver;

namespace DeviceDriver
{
	/// <summary>
	/// Summary description for CLabel.
	/// </summary>
	public partial class CLabel
	{
		#region Private methods
		#region Add
		/// <summary>
		/// Add new label
		/// </summary>
		/// <param name="etlo">Enum value</param>
		/// <param name="slabel">Label value</param>
		/// <param name="shelp">Help text for label value</param>
		private void Add(enumTLO etlo, string slabel, string shelp)
		{
			_hLabels.Add(etlo, new CLabelItem(etlo, slabel, shelp));
		}

		/// <summary>
		/// Add new label
		/// </summary>
		/// <param name="etlo">Enum value</param>
		/// <param name="slabel">Label value</param>
		private void Add(enumTLO etlo, string slabel)
		{
			_hLabels.Add(etlo, new CLabelItem(etlo, slabel, string.Empty));
		}

		/// <summary>
		/// Add new label with enum value
		/// </summary>
		/// <param name="etlo">Enum value</param>
		/// <param name="slabel">Label value</param>
		/// <param name="iEnumValue">Numeric value of the list entry</param>
		private void Add(enumTLO etlo, string slabel, int iEnumValue)
		{
			_hLabels.Add(etlo, new CLabelItem(etlo, slabel, iEnumValue));
		}

		#endregion
		#endregion

		#region Internal methods
		#region GetLabel
		internal string GetLabel(enumTLO tlo)
		{
			string strLabel = "";
			//search for tlo value
			if (_hLabels.ContainsKey(tlo))
			{
				CLabelItem item = _hLabels[tlo] as CLabelItem;
				strLabel = item.Label;
			}
			else
			{
				// Unknown identifiers get a marked placeholder, e.g. "#Foo#" for a member Foo, so
				// a missing text shows up on screen instead of failing.
				strLabel = "#" + tlo.ToString() + "#" ;
			}
			return (strLabel);
		}
		#endregion

		#region GetHelpLabel
		internal string GetHelpLabel(enumTLO tlo)
		{
			string strLabel = "";
			//search for tlo value
			if (_hLabels.ContainsKey(tlo))
			{
				CLabelItem item = _hLabels[tlo] as CLabelItem;
				strLabel = item.Help;
			}
			else
			{
				// Unknown identifiers get the same placeholder as in GetLabel, while a known entry
				// without help text gives an empty string.
				strLabel = "#" + tlo.ToString() + "#" ;
			}
			return (strLabel);
		}

		#endregion
		#region GetValue
		internal int GetValue(enumTLO tlo)
		{
			int iValue = 0;
			//search for tlo value
			if (_hLabels.ContainsKey(tlo))
			{
				CLabelItem item = _hLabels[tlo] as CLabelItem;
				iValue = item.Value;
			}
			else
			{
				// int.MinValue marks an unknown identifier; entries added with texts only return
				// 0, so 0 does not mean "not found".
				iValue = int.MinValue;
			}
			return (iValue);
		}

		#endregion
		#endregion
	}
}
