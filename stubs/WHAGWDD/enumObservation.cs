// Stand-in for the older gateway device driver library "WHAGWDD" (outside code): its observation
// kinds, which callers cast to SDKTYPELIBLib.enumSDKStdAttributeObserver and combine. Its caller
// (the device Modbus address screen) observes the device description texts with them: a
// synchronous read or write of a variable both report through the label text observation.
namespace WHAGWDD
{
    public enum enumObservation
    {
        /// <summary>Notify when the text is read synchronously (the label text observation).</summary>
        ocSdkSynchroRead = 0x0004,

        /// <summary>Notify when the text is written synchronously (the label text observation).</summary>
        ocSdkSynchroWrite = 0x0004,
    }
}
