namespace DeviceDriver
{
	/// <summary>
	/// Unit of a variable (slot varUnit): a fixed text, or the text of the unit code held by
	/// another variable (the label of the enumeration item of its current value), which follows
	/// that variable.
	/// </summary>
	public class CAttrVarUnit : CAttr, Types.IAttrValueStringId
	{
		private readonly string _sUnit = string.Empty;
		private readonly short _shUnitTloId = 0;
		private string _sLastUnit = null;

		/// <summary>
		/// A fixed unit text (may be multi-language).
		/// </summary>
		public CAttrVarUnit(string sUnit) : base((short)Types.eAttributeTypeId.varUnit)
		{
			_sUnit = sUnit ?? string.Empty;
		}

		/// <summary>
		/// The unit is the label of the enumeration item whose code is the value of unitVar.
		/// </summary>
		public CAttrVarUnit(CTLOvariable unitVar) : base((short)Types.eAttributeTypeId.varUnit)
		{
			_shUnitTloId = unitVar == null ? (short)0 : unitVar.TloId;
		}

		public CAttrVarUnit(CAttrVarUnit src) : base(src)
		{
			_sUnit = src._sUnit;
			_shUnitTloId = src._shUnitTloId;
		}

		public override CAttr Copy()
		{
			return new CAttrVarUnit(this);
		}

		/// <summary>
		/// The unit text in the dataset's language; empty when the unit variable's code has no
		/// item.
		/// </summary>
		public string GetValue()
		{
			CDataSetBase ds = DataSet;
			string sLangId = ds != null ? ds.LanguageId : CAttrText._csLangIdDefault;
			if (_shUnitTloId == 0)
			{
				return CAttrText.LangText(_sUnit, sLangId);
			}
			if (ds == null)
			{
				return string.Empty;
			}
			CTLO tlo = ds.GetTlo(_shUnitTloId);
			CAttrVarEnums enums = tlo == null ? null : tlo.GetAttr((short)Types.eAttributeTypeId.varEnums) as CAttrVarEnums;
			CAttrVarValue value = ds.GetAttrVarValue(_shUnitTloId);
			if (enums == null || value == null)
			{
				return string.Empty;
			}
			return enums.GetLabel(CAttrCondition.ValueAsLong(value)) ?? string.Empty;
		}

		public string GetValueString()
		{
			return GetValue();
		}

		public override bool DependsOn(short shTloId)
		{
			return _shUnitTloId != 0 && shTloId == _shUnitTloId;
		}

		protected override bool Handle_Recalc()
		{
			string sUnit = GetValue();
			bool bChanged = sUnit != _sLastUnit;
			_sLastUnit = sUnit;
			return bChanged;
		}
	}
}
