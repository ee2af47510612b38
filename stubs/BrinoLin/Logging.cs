// Stand-in for the logging library "BrinoLin.Infrastructure.Logging" (outside code, no package is
// served): the static log the framework's controls write debug lines and errors to. Lines go to
// the trace listeners, prefixed with the level and the type of the object that logs.
using System;
using System.Diagnostics;

namespace BrinoLin.Infrastructure.Logging
{
    public static class Log
    {
        public static void Debug(object sender, string message)
        {
            Write("DEBUG", sender, message, null);
        }

        public static void Error(object sender, string message)
        {
            Write("ERROR", sender, message, null);
        }

        public static void Error(object sender, string message, Exception exception)
        {
            Write("ERROR", sender, message, exception);
        }

        private static void Write(string level, object sender, string message, Exception exception)
        {
            string source = sender == null ? "-" : sender.GetType().Name;
            Trace.WriteLine(string.Format("{0} [{1}] {2}{3}", level, source, message, exception == null ? string.Empty : ": " + exception.Message));
        }
    }
}
