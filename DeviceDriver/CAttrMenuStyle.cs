namespace DeviceDriver
{
	/// <summary>
	/// Style of a menu (slot menu_style): the name of the custom control that the user
	/// interface shows for the menu.
	/// </summary>
	public class CAttrMenuStyle : CAttr, Types.IAttrValueStringId
	{
		private readonly string _sStyle;

		public CAttrMenuStyle(string sStyle) : base((short)enumTLO.menu_style)
		{
			_sStyle = sStyle ?? string.Empty;
		}

		public CAttrMenuStyle(CAttrMenuStyle src) : base(src)
		{
			_sStyle = src._sStyle;
		}

		public override CAttr Copy()
		{
			return new CAttrMenuStyle(this);
		}

		public string Style
		{
			get { return _sStyle; }
		}

		public string GetValueString()
		{
			return _sStyle;
		}
	}
}
