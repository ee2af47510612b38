/*
 * Builds a default whitelist status that starts inactive.
 */
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.WhiteList
{
    internal abstract class DefaultValues
    {
        public static WhiteListStatusType CreateWhiteListStatusValue()
        {
            var status = new WhiteListStatusType();

            status.Active = false;

            return status;
        }
    }
}
