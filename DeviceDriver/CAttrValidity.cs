namespace DeviceDriver
{
	/// <summary>
	/// Base class of the validity attributes of variables, menus and methods: the TLO is valid
	/// (shown, usable) while its condition holds.
	/// </summary>
	public abstract class CAttrValidity : CAttrCondition
	{
		protected CAttrValidity(short shAttributeTypeId, CTLOvariable a, enumValueComparison enComparison, CTLOvariable b)
			: base(shAttributeTypeId, a, enComparison, b)
		{
		}

		protected CAttrValidity(short shAttributeTypeId, CTLOvariable a, enumValueComparison enComparison, long[] alValues)
			: base(shAttributeTypeId, a, enComparison, alValues)
		{
		}

		protected CAttrValidity(short shAttributeTypeId, CTLOvariable a, enumLogicComparison enOperation, CTLOvariable b)
			: base(shAttributeTypeId, a, enOperation, b)
		{
		}

		protected CAttrValidity(CAttrValidity src) : base(src)
		{
		}

		public bool IsValid
		{
			get { return ConditionHolds; }
		}
	}

	/// <summary>
	/// Validity of a variable (slot varValidity).
	/// </summary>
	public class CAttrVarValidity : CAttrValidity
	{
		public CAttrVarValidity(CTLOvariable a, enumValueComparison enComparison, CTLOvariable b)
			: base((short)Types.eAttributeTypeId.varValidity, a, enComparison, b)
		{
		}

		/// <summary>
		/// enEqual: valid while the value of a is one of the values; enUnequal: while it is none.
		/// </summary>
		public CAttrVarValidity(CTLOvariable a, enumValueComparison enComparison, long[] alValues)
			: base((short)Types.eAttributeTypeId.varValidity, a, enComparison, alValues)
		{
		}

		public CAttrVarValidity(CTLOvariable a, enumLogicComparison enOperation, CTLOvariable b)
			: base((short)Types.eAttributeTypeId.varValidity, a, enOperation, b)
		{
		}

		public CAttrVarValidity(CAttrVarValidity src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValidity(this);
		}
	}

	/// <summary>
	/// Validity of a menu (slot menu_valid): the menu is shown while it holds.
	/// </summary>
	public class CAttrMenuValidity : CAttrValidity
	{
		public CAttrMenuValidity(CTLOvariable a, enumValueComparison enComparison, CTLOvariable b)
			: base((short)enumTLO.menu_valid, a, enComparison, b)
		{
		}

		public CAttrMenuValidity(CTLOvariable a, enumValueComparison enComparison, long[] alValues)
			: base((short)enumTLO.menu_valid, a, enComparison, alValues)
		{
		}

		public CAttrMenuValidity(CTLOvariable a, enumLogicComparison enOperation, CTLOvariable b)
			: base((short)enumTLO.menu_valid, a, enOperation, b)
		{
		}

		public CAttrMenuValidity(CAttrMenuValidity src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMenuValidity(this);
		}
	}

	/// <summary>
	/// Validity of a method (slot method_valid): the method can run while it holds.
	/// </summary>
	public class CAttrMethodValidity : CAttrValidity
	{
		public CAttrMethodValidity(CTLOvariable a, enumValueComparison enComparison, CTLOvariable b)
			: base((short)enumTLO.method_valid, a, enComparison, b)
		{
		}

		public CAttrMethodValidity(CTLOvariable a, enumValueComparison enComparison, long[] alValues)
			: base((short)enumTLO.method_valid, a, enComparison, alValues)
		{
		}

		public CAttrMethodValidity(CTLOvariable a, enumLogicComparison enOperation, CTLOvariable b)
			: base((short)enumTLO.method_valid, a, enOperation, b)
		{
		}

		public CAttrMethodValidity(CAttrMethodValidity src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrMethodValidity(this);
		}
	}
}
