/*
 * Default values for downstream settings: the HART index and variable count are zero, and the
 * update period is TimeSpan.MinValue.
 */
namespace PeltaNo.DownstreamCommunication
{
    internal abstract class DefaultValues
    {
        public static System.TimeSpan UpdatePeriod()
        {
            System.TimeSpan result = System.TimeSpan.MinValue;
            return result;
        }

        public static ushort HARTIndex { get { return 0; } }

        public static byte NumberOfVariables { get { return 0; } }
    }
}
