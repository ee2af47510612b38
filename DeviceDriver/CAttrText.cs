using System;

namespace DeviceDriver
{
	/// <summary>
	/// Base class of the text attributes (labels and help texts of variables, menus and methods).
	/// The text is kept as given, a multi-language string "English|jp|Japanese"; its value is the
	/// part of the dataset's language. "||" in a text stands for one "|".
	/// </summary>
	public abstract class CAttrText : CAttr, Types.IAttrValueStringId
	{
		#region Members
		/// <summary>
		/// Language id of the leading part of a text, the fallback for any other language.
		/// </summary>
		public const string _csLangIdDefault = "en";
		private const string _csLangIdSeparator = "|";

		private readonly string _sText;
		#endregion

		protected CAttrText(short shAttributeTypeId, string sMultiLanguageText) : base(shAttributeTypeId)
		{
			_sText = sMultiLanguageText ?? string.Empty;
		}

		protected CAttrText(CAttrText src) : base(src)
		{
			_sText = src._sText;
		}

		#region Value

		/// <summary>
		/// The multi-language text as given.
		/// </summary>
		public string Text
		{
			get { return _sText; }
		}

		/// <summary>
		/// The text in the dataset's language; in English for an attribute without dataset.
		/// </summary>
		public string GetValue()
		{
			return LangText(_sText, DataSet != null ? DataSet.LanguageId : _csLangIdDefault);
		}

		public string GetValueString()
		{
			return GetValue();
		}

		#endregion

		#region Language selection

		/// <summary>
		/// The part of a multi-language text for the language: the id is looked up as "|id|" and
		/// gives the part after it; a language the text doesn't hold (usually "en"), or an empty
		/// part, gives the leading part. LangText("Delete|jp|削除", "jp") is "削除".
		/// </summary>
		public static string LangText(string sText, string sLanguageId)
		{
			if (sText == null)
			{
				return string.Empty;
			}
			string sRet = string.Empty;
			if (!string.IsNullOrEmpty(sLanguageId))
			{
				string sKey = _csLangIdSeparator + sLanguageId + _csLangIdSeparator;
				int iPos = sText.IndexOf(sKey, StringComparison.Ordinal);
				if (iPos >= 0)
				{
					sRet = TextFrom(sText, iPos + sKey.Length);
				}
			}
			if (sRet.Length == 0)
			{
				sRet = TextFrom(sText, 0);
			}
			return sRet;
		}

		/// <summary>
		/// The part starting at iStart up to the next single "|" (a "||" pair is part of the text
		/// and becomes "|"). The first character belongs to the part even when it is a "|".
		/// </summary>
		private static string TextFrom(string sText, int iStart)
		{
			int iEnd = Math.Min(iStart + 1, sText.Length);
			while (iEnd < sText.Length)
			{
				int i = sText.IndexOf(_csLangIdSeparator, iEnd, StringComparison.Ordinal);
				if (i < 0)
				{
					iEnd = sText.Length;
				}
				else if (i + 1 < sText.Length && sText[i + 1] == _csLangIdSeparator[0])
				{
					iEnd = i + 2;
					continue;
				}
				else
				{
					iEnd = i;
				}
				break;
			}
			return sText.Substring(iStart, iEnd - iStart).Replace(_csLangIdSeparator + _csLangIdSeparator, _csLangIdSeparator);
		}

		#endregion
	}

	/// <summary>
	/// Label of a variable (slot varLabel).
	/// </summary>
	public class CAttrVarLabel : CAttrText
	{
		public CAttrVarLabel(string sMultiLanguageText) : base((short)Types.eAttributeTypeId.varLabel, sMultiLanguageText)
		{
		}

		public CAttrVarLabel(CAttrVarLabel src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarLabel(this);
		}
	}

	/// <summary>
	/// Help text of a variable (slot varHelp).
	/// </summary>
	public class CAttrVarHelp : CAttrText
	{
		public CAttrVarHelp(string sMultiLanguageText) : base((short)Types.eAttributeTypeId.varHelp, sMultiLanguageText)
		{
		}

		public CAttrVarHelp(CAttrVarHelp src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarHelp(this);
		}
	}

	/// <summary>
	/// Label of a menu (slot menu_label).
	/// </summary>
	public class CAttrMenuLabel : CAttrText
	{
		public CAttrMenuLabel(string sMultiLanguageText) : base((short)enumTLO.menu_label, sMultiLanguageText)
		{
		}

		public CAttrMenuLabel(CAttrMenuLabel src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMenuLabel(this);
		}
	}

	/// <summary>
	/// Help text of a menu (slot menu_help).
	/// </summary>
	public class CAttrMenuHelp : CAttrText
	{
		public CAttrMenuHelp(string sMultiLanguageText) : base((short)enumTLO.menu_help, sMultiLanguageText)
		{
		}

		public CAttrMenuHelp(CAttrMenuHelp src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMenuHelp(this);
		}
	}

	/// <summary>
	/// Label of a method (slot method_label).
	/// </summary>
	public class CAttrMethodLabel : CAttrText
	{
		public CAttrMethodLabel(string sMultiLanguageText) : base((short)enumTLO.method_label, sMultiLanguageText)
		{
		}

		public CAttrMethodLabel(CAttrMethodLabel src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMethodLabel(this);
		}
	}

	/// <summary>
	/// Help text of a method (slot method_help).
	/// </summary>
	public class CAttrMethodHelp : CAttrText
	{
		public CAttrMethodHelp(string sMultiLanguageText) : base((short)enumTLO.method_help, sMultiLanguageText)
		{
		}

		public CAttrMethodHelp(CAttrMethodHelp src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMethodHelp(this);
		}
	}
}
