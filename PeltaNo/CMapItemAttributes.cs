/*
 * Plain record of three public unsigned integer fields, without behavior.
 */
namespace PeltaNo
{
   public class CMapItemAttributes
    {
        public uint length;
        public uint infocode;
        public uint mappingcode;

    };
}
