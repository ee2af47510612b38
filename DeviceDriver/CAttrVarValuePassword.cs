/*
 * Password attribute value that keeps the ASCII string storage and device byte size of its base,
 * adding only its own Copy.
 */
namespace DeviceDriver
{
  public class CAttrVarValuePassword : CAttrVarValueAsciiString
  {
    public CAttrVarValuePassword(string Value, int iByteSizeInDevice) : base(Value, iByteSizeInDevice)
    {
    }
    public CAttrVarValuePassword(CAttrVarValuePassword src) : base(src)
    {
    }
    /// <summary>
    /// Builds the copy through the copy constructor, so a copied password stays a
    /// CAttrVarValuePassword rather than the base type.
    /// </summary>
    public override CAttr Copy()
    {
      return new CAttrVarValuePassword(this);
    }
  }
}
