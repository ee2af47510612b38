using System.Collections.Generic;
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.Common
{
	/// <summary>
	/// Interface to update an instrument item list with a new value coming from the 
	/// G2 by means of an observer.
	/// </summary>
	internal interface IInstrumentListUpdater
	{
		/// <summary>
		/// Updates the given instrument list with the value coming maybe from the
		/// G2 by observer.
		/// </summary>
		/// <param name="value">New value</param>
		/// <param name="instrumentList">List of instruments</param>
		/// <returns>True if list was updated.</returns>
		bool UpdateInstrumentItemListWithNewValue(ValueContainer value, InstrumentItemList instrumentList);
	}
}
