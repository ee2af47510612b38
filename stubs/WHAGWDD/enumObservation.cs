// Stand-in for the older gateway device driver library "WHAGWDD" (outside code): its observation
// kinds, which callers cast to SDKTYPELIBLib.enumSDKStdAttributeObserver and combine. A
// synchronous read or write of a variable both report through the value observation.
namespace WHAGWDD
{
    public enum enumObservation
    {
        /// <summary>Notify when the value is read synchronously (the value observation).</summary>
        ocSdkSynchroRead = 0x0001,

        /// <summary>Notify when the value is written synchronously (the value observation).</summary>
        ocSdkSynchroWrite = 0x0001,
    }
}
