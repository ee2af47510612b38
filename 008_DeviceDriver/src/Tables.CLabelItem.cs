/*
 * Holds one label entry for a TLO: its label plus either help text or an integer enum value,
 * depending on which constructor is used. The part not set keeps its default, an empty string or
 * 0, and nothing changes after construction.
 */
namespace DeviceDriver
{
    internal class CLabelItem
    {
        private enumTLO _eTlo;
        private string _sLabel = string.Empty;
        private string _sHelp = string.Empty;
        private int _iValue = 0;

        internal CLabelItem(enumTLO etlo, string slabel, string shelp)
        {
            _eTlo = etlo;
            _sLabel = slabel;
            _sHelp = shelp;
        }
        internal CLabelItem(enumTLO etlo, string slabel, int iEnumValue)
        {
            _eTlo = etlo;
            _sLabel = slabel;
            _iValue = iEnumValue;
        }

        internal enumTLO TLO { get { return _eTlo; } }
        internal string Label { get { return _sLabel; } }
        internal string Help { get { return _sHelp; } }
        internal int Value { get { return _iValue; } }
    }
}
