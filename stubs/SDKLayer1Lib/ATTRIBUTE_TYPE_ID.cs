// Stand-in for the SDK layer-1 library "SDKLayer1Lib": the attribute type numbers with which a
// module asks a device driver for one attribute of a top level object (TLO).
namespace SDKLayer1Lib
{
    /// <summary>
    /// Attribute type numbers (short, as IAttributeIDTable.GetTLOAttributeId takes them). The
    /// numbering is fixed: it matches Types.eAttributeTypeId (2 = handling, 7 = value).
    /// </summary>
    public static class ATTRIBUTE_TYPE_ID
    {
        /// <summary>A method's execute attribute.</summary>
        public const short VALUE_FLAGS = 2;

        /// <summary>A variable's value.</summary>
        public const short CUSTOM_VAR = 7;
    }
}
