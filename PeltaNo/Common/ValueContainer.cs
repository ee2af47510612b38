/*
 * Abstract base that pairs an InstrumentItemType, fixed at construction, with a modified flag;
 * subclasses convert to and from strings and check ranges, and ApplyWorkflow writes only
 * containers whose flag is set.
 */
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.Common
{
	internal abstract class ValueContainer
	{
		public abstract void SetValueFromString(string stringValue); 
		public abstract object GetValueAsObject();
		public abstract bool IsValueInRanges(string stringValue); 

		private bool _modified; 

		public bool IsModified
		{
			get { return _modified; } 
			set { _modified = value; } 
		} 

		private InstrumentItemType _instrumentItem;
		public InstrumentItemType InstrumentItem 
		{
			get { return _instrumentItem; } 
		} 

		protected ValueContainer(InstrumentItemType instrumentItem) 
		{ 
			_instrumentItem = instrumentItem; 
		} 
	}
} 
