/*
 * Orders instrument items ascending by the register number of their first ModBus entry, for
 * non-generic sorts, and declares a separate index-and-key pair.
 */
using ZenbeFen.Wgw.Pf.Serializable;
using System.Collections;
using System.Collections.Generic;

namespace PeltaNo
{
    public class SortRegisterHelper : IComparer
    {
        public int Compare(object x, object y)
        {
            InstrumentItemType _instrument = (InstrumentItemType) x;
            InstrumentItemType _other = (InstrumentItemType) y;
            // Each item needs at least one ModBus entry; registers 40 and 12 return 1.
            return _instrument.ModBusList[0].RegisterNumber > _other.ModBusList[0].RegisterNumber
                ? 1
                : _instrument.ModBusList[0].RegisterNumber < _other.ModBusList[0].RegisterNumber ? -1 : 0;
        }
    }

    public class SortHelper
    {
        public int index;
        public string Key;
    }
}
