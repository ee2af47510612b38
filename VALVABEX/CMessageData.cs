namespace VALVABEX
{
    /// <summary>
    /// Data of one message of the message list, carried by the message list jobs.
    /// </summary>
    public class CMessageData
    {
    }
}
