/*
 * Keeps a variable's data type, fixed from construction onward, as an attribute whose copies carry
 * the same type.
 */
namespace DeviceDriver
{
	/// <summary>
	/// Data type of a variable (slot varType).
	/// </summary>
	public class CAttrVarType : CAttr
	{
		private readonly DDType _enType;

		public CAttrVarType(DDType enType) : base((short)Types.eAttributeTypeId.varType)
		{
			_enType = enType;
		}

		/// <summary>
		/// Copy relies on this constructor, so the copy takes over the same type.
		/// </summary>
		public CAttrVarType(CAttrVarType src) : base(src)
		{
			_enType = src._enType;
		}

		public override CAttr Copy()
		{
			return new CAttrVarType(this);
		}

		public DDType Type
		{
			get { return _enType; }
		}
	}
}
