// Stand-in for the FDT frame application (no FDT frame runs here): the program that starts the
// gateway DTM DDFDTFrameWork.DDFDTFrameWorkMain and drives it as a frame does (FrameSession),
// with the WirelessHART gateway device stand-in (Gateway/GatewayDevice.cs) behind the frame's
// communication channel (FrameChannel). Commands are read from standard input, one per line, and
// what comes back is printed to standard output; "help" lists the commands, "quit" ends.
//
//   Frame.exe [--gateway <settings.xml>] [--load <instance file>]
//
// The gateway's settings default to gateway.xml beside the program; the device driver finds its
// names file (whagwconfig.ini) there too.
using System;
using System.IO;

namespace Frame
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string gateway = null;
            string load = null;
            for (int i = 0; i < args.Length; i++)
            {
                if ((args[i] == "--gateway" || args[i] == "--load") && i + 1 < args.Length)
                {
                    if (args[i] == "--gateway")
                    {
                        gateway = args[++i];
                    }
                    else
                    {
                        load = args[++i];
                    }
                }
                else
                {
                    Console.Error.WriteLine("usage: Frame.exe [--gateway <settings.xml>] [--load <instance file>]");
                    return 2;
                }
            }

            FrameSession session;
            try
            {
                session = new FrameSession(gateway);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException || e is System.Xml.XmlException)
            {
                Console.Error.WriteLine("gateway settings " + (gateway ?? "gateway.xml") + ": " + e.Message);
                return 1;
            }
            object console = new object();
            session.Line += line =>
            {
                lock (console)
                {
                    Console.WriteLine(line);
                }
            };
            using (session)
            {
                Console.WriteLine("FDT frame stand-in; gateway " + session.GatewaySettingsPath + " (help lists the commands)");
                bool started;
                try
                {
                    started = session.Start(load);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    started = false;
                }
                if (!started)
                {
                    Console.WriteLine("the DTM did not start completely; new or load tries again");
                }
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lock (console)
                    {
                        Console.WriteLine("> " + line);
                    }
                    if (FrameSession.IsQuit(line))
                    {
                        break;
                    }
                    session.Execute(line);
                }
            }
            return 0;
        }
    }
}
