namespace DeviceDriver
{
	/// <summary>
	/// Handling of a variable (slot varHandling): either handling flags, or a condition on other
	/// variables under which the variable is writable.
	/// </summary>
	public class CAttrVarHandling : CAttrCondition
	{
		private readonly Types.eHandling _enHandling = 0;

		public CAttrVarHandling(Types.eHandling enHandling) : base((short)Types.eAttributeTypeId.varHandling)
		{
			_enHandling = enHandling;
		}

		/// <summary>
		/// Writable while the values of a and b compare as given.
		/// </summary>
		public CAttrVarHandling(CTLOvariable a, enumValueComparison enComparison, CTLOvariable b)
			: base((short)Types.eAttributeTypeId.varHandling, a, enComparison, b)
		{
		}

		/// <summary>
		/// Writable while the logic combination of a and b holds.
		/// </summary>
		public CAttrVarHandling(CTLOvariable a, enumLogicComparison enOperation, CTLOvariable b)
			: base((short)Types.eAttributeTypeId.varHandling, a, enOperation, b)
		{
		}

		public CAttrVarHandling(CAttrVarHandling src) : base(src)
		{
			_enHandling = src._enHandling;
		}

		public override CAttr Copy()
		{
			return new CAttrVarHandling(this);
		}

		/// <summary>
		/// The handling flags; 0 for a handling given by a condition.
		/// </summary>
		public Types.eHandling Handling
		{
			get { return _enHandling; }
		}

		/// <summary>
		/// A condition handling: while the condition holds. A flags handling: unless the variable
		/// is constant or volatile (a value the device reports, set by the driver only).
		/// </summary>
		public bool IsWritable
		{
			get
			{
				if (HasCondition)
				{
					return ConditionHolds;
				}
				return (_enHandling & (Types.eHandling.eHdlConstant | Types.eHandling.eHdlVolatile)) == 0;
			}
		}

		protected override bool State
		{
			get { return IsWritable; }
		}
	}
}
