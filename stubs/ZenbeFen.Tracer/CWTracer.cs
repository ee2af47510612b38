// Stand-in for the tracing library ZenbeFen.Tracer (outside code, no package is served): the
// tracer object every DTM part writes to, its modules and levels. Trace lines go to one shared
// sink chosen by the environment variable ZENBEFEN_TRACE: unset, errors and exceptions go to
// standard error; "off" writes nothing; "all" also writes informational lines and every
// TraceIn/TraceOut; any other value is a file that all lines are appended to.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ZenbeFen.Tracer
{
    /// <summary>The part of the program a trace line comes from.</summary>
    public enum TRACE_MODULE
    {
        TRC_MODULE_DEFAULT = 0,
        /// <summary>The DTM's own code.</summary>
        USER = 1,
        /// <summary>A channel of the DTM.</summary>
        TM_CHANNEL = 2,
        /// <summary>The gateway communication.</summary>
        WGCOMM = 3,
    }

    /// <summary>Weight of a trace line.</summary>
    public enum TRACE_LEVEL
    {
        ERROR = 0,
        INFO = 1,
        DEBUG = 2,
    }

    /// <summary>Writes the trace lines of one DTM instance, each with time, thread and its name.</summary>
    public class CWTracer
    {
        private static readonly object _sinkLock = new object();
        private static TextWriter _sink;
        private static TRACE_LEVEL _maxLevel;
        private static bool _sinkChosen;

        private readonly string _name;

        public CWTracer(string name)
        {
            _name = name ?? "";
        }

        /// <summary>The name written with every line (the DTM's).</summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The shared sink and its highest level; set them to trace elsewhere (null writes nothing).
        /// </summary>
        public static void SetSink(TextWriter sink, TRACE_LEVEL maxLevel)
        {
            lock (_sinkLock)
            {
                _sink = sink;
                _maxLevel = maxLevel;
                _sinkChosen = true;
            }
        }

        /// <summary>Marks the entry into the calling method (written at DEBUG level).</summary>
        public void TraceIn()
        {
            Write(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.DEBUG, "> " + CallerName());
        }

        /// <summary>Marks the return from the calling method (written at DEBUG level).</summary>
        public void TraceOut()
        {
            Write(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.DEBUG, "< " + CallerName());
        }

        public void Trace(TRACE_MODULE module, TRACE_LEVEL level, string message)
        {
            Write(module, level, message);
        }

        /// <summary>Writes a caught exception (ERROR level) with the method that caught it.</summary>
        public void Exception(TRACE_MODULE module, Exception e)
        {
            Write(module, TRACE_LEVEL.ERROR, "Exception in " + CallerName() + ": " + (e == null ? "(null)" : e.ToString()));
        }

        /// <summary>Writes the message (ERROR level) when the condition does not hold.</summary>
        public void Assert(bool condition, string message)
        {
            if (!condition)
            {
                Write(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.ERROR, "Assertion failed: " + message);
            }
        }

        private static string CallerName()
        {
            StackFrame frame = new StackFrame(2, false);
            System.Reflection.MethodBase method = frame.GetMethod();
            return method == null ? "?" : method.DeclaringType?.Name + "." + method.Name;
        }

        private void Write(TRACE_MODULE module, TRACE_LEVEL level, string message)
        {
            lock (_sinkLock)
            {
                if (!_sinkChosen)
                {
                    ChooseSink();
                }
                if (_sink == null || level > _maxLevel)
                {
                    return;
                }
                _sink.WriteLine("{0:HH:mm:ss.fff} [{1}] {2} {3} {4}: {5}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, _name, module, level, message);
                _sink.Flush();
            }
        }

        private static void ChooseSink()
        {
            _sinkChosen = true;
            string setting = System.Environment.GetEnvironmentVariable("ZENBEFEN_TRACE");
            if (string.IsNullOrEmpty(setting))
            {
                _sink = Console.Error;
                _maxLevel = TRACE_LEVEL.ERROR;
            }
            else if (setting == "off")
            {
                _sink = null;
            }
            else if (setting == "all")
            {
                _sink = Console.Error;
                _maxLevel = TRACE_LEVEL.DEBUG;
            }
            else
            {
                try
                {
                    _sink = TextWriter.Synchronized(new StreamWriter(setting, true));
                    _maxLevel = TRACE_LEVEL.DEBUG;
                }
                catch (IOException)
                {
                    _sink = Console.Error;
                    _maxLevel = TRACE_LEVEL.ERROR;
                }
            }
        }
    }
}
