using System;
using PeltaNo.Common;
using ZenbeFen.Wgw.Pf.Serializable;
using System.Windows.Forms;

namespace PeltaNo.SubstitutionValues
{
	/// <summary>
	/// A instance of this class represents an value in a cell of the device data table.
	/// This instance keeps track of specific informations for a cell in the table.
	/// </summary>
	internal abstract class ValueContainer
	{
		private bool _modified;
		private InstrumentItemType _instrumentItem;
		protected ValueContainerType _containerType;

		public ValueContainer(InstrumentItemType instrumentItem, ValueContainerType containerType)
		{
			_instrumentItem = instrumentItem;
			_containerType = containerType;
		}

		public bool IsModified
		{
			get	{ return _modified; }
			set	{ _modified = value; }
		}

		public InstrumentItemType InstrumentItem{ get { return _instrumentItem;}}
		public ValueContainerType Type{get{return _containerType; }}
	}
}
