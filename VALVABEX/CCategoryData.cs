namespace VALVABEX
{
    /// <summary>
    /// Data of a message category, carried by the message list jobs.
    /// </summary>
    public class CCategoryData
    {
    }
}
