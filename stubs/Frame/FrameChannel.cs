// Stand-in for the FDT frame application: the frame's communication channel (in a real frame,
// the channel of a HART communication DTM, e.g. a modem) that the gateway DTM hangs on. It
// implements the FDT IFdtCommunication the DTM's communication module expects: connect,
// transaction and disconnect requests in the HART XML form (DDFDTFrameWork/
// CWHARTGWXmlConverter.cs), each answered later, on another thread, through the DTM's
// IFdtCommunicationEvents, as FDT does. Each transaction goes to the gateway device stand-in
// (Gateway/GatewayDevice.cs). With DeviceAnswers false the line stays open but the device keeps
// silent: every transaction is answered with commError TIMEOUT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using Frame.Gateway;
using Jigfdt.Fdt100;

namespace Frame
{
    public class FrameChannel : IFdtCommunication
    {
        /// <summary>HART, HART RS485 and HART-IP: the protocols of the channel (the document form is the same).</summary>
        public static readonly string[] Protocols =
        {
            "036D1498-387B-11D4-86E1-00E0987270B9",
            "58001A08-C178-4A59-A76B-9EF9111CB83D",
            "D122D172-F0C7-4B03-965B-512CD4C0871E",
        };

        private readonly object _sync = new object();
        private readonly Dictionary<string, IFdtCommunicationEvents> _connections = new Dictionary<string, IFdtCommunicationEvents>();
        private readonly GatewayDevice _gateway;
        private long _transactions;

        public FrameChannel(GatewayDevice gateway)
        {
            _gateway = gateway;
            DeviceAnswers = true;
        }

        /// <summary>False: the device behind the channel does not answer (each transaction ends with commError TIMEOUT).</summary>
        public bool DeviceAnswers { get; set; }

        /// <summary>Told of every transaction: command, request data, response code (-1: no answer).</summary>
        public event Action<int, byte[], int> TransactionDone;

        /// <summary>The number of transactions the channel passed on.</summary>
        public long Transactions
        {
            get { return Interlocked.Read(ref _transactions); }
        }

        /// <summary>The number of open connections.</summary>
        public int Connections
        {
            get
            {
                lock (_sync)
                {
                    return _connections.Count;
                }
            }
        }

        public string GetSupportedProtocols()
        {
            StringBuilder sb = new StringBuilder("<FDT xmlns=\"x-schema:FDTCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"><fdt:BusCategories>");
            foreach (string protocol in Protocols)
            {
                sb.Append("<fdt:BusCategory busCategory=\"").Append(protocol).Append("\"/>");
            }
            return sb.Append("</fdt:BusCategories></FDT>").ToString();
        }

        public bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            XmlElement request = Root(fieldbusFrame, "HartConnectRequest");
            if (callBack == null || request == null || Array.IndexOf(Protocols, (protocolId ?? "").ToUpperInvariant()) < 0)
            {
                return false;
            }
            string commRef = Guid.NewGuid().ToString().ToLowerInvariant();
            lock (_sync)
            {
                _connections[commRef] = callBack;
            }
            Later(() => callBack.OnConnectResponse(invokeId, "<HartConnectResponse communicationReference=\"" + commRef + "\" result=\"true\"/>"));
            return true;
        }

        public bool DisconnectRequest(string invokeId, string communicationReference)
        {
            IFdtCommunicationEvents callBack;
            lock (_sync)
            {
                if (communicationReference == null || !_connections.TryGetValue(communicationReference, out callBack))
                {
                    return false;
                }
                _connections.Remove(communicationReference);
            }
            Later(() => callBack.OnDisconnectResponse(invokeId, "<HartDisconnectResponse communicationReference=\"" + communicationReference + "\" result=\"true\"/>"));
            return true;
        }

        public bool TransactionRequest(string invokeId, string fieldbusFrame)
        {
            XmlElement request = Root(fieldbusFrame, "HartTransactionRequest");
            int command;
            if (request == null || !int.TryParse(request.GetAttribute("command"), NumberStyles.Integer, CultureInfo.InvariantCulture, out command))
            {
                return false;
            }
            string commRef = request.GetAttribute("communicationReference");
            IFdtCommunicationEvents callBack;
            lock (_sync)
            {
                if (!_connections.TryGetValue(commRef, out callBack))
                {
                    return false;
                }
            }
            byte[] data;
            byte[] address;
            try
            {
                data = Hex.Parse(request.GetAttribute("data"));
                address = Hex.Parse(request.GetAttribute("longAddress"));
            }
            catch (FormatException)
            {
                return false;
            }
            Interlocked.Increment(ref _transactions);
            Later(() => callBack.OnTransactionResponse(invokeId, Answer(commRef, command, data, address)));
            return true;
        }

        public void Abort(string communicationReference)
        {
            lock (_sync)
            {
                if (communicationReference != null)
                {
                    _connections.Remove(communicationReference);
                }
            }
        }

        /// <summary>The device's answer to one transaction, as the answer document.</summary>
        private string Answer(string commRef, int command, byte[] data, byte[] address)
        {
            StringBuilder sb = new StringBuilder("<HartTransactionResponse communicationReference=\"").Append(SecurityElement.Escape(commRef))
                .Append("\" command=\"").Append(command.ToString(CultureInfo.InvariantCulture)).Append("\"");
            // A device that is not addressed (another long address) keeps silent, as on a HART line.
            if (!DeviceAnswers || (address.Length > 0 && !Addressed(address)))
            {
                Done(command, data, -1);
                return sb.Append(" commError=\"TIMEOUT\"/>").ToString();
            }
            byte responseCode;
            byte deviceStatus;
            byte[] reply = _gateway.Transaction(command, data, out responseCode, out deviceStatus);
            Done(command, data, responseCode);
            return sb.Append(" responseCode=\"").Append(responseCode).Append("\" deviceStatus=\"").Append(deviceStatus)
                .Append("\" data=\"").Append(Hex.Format(reply, "")).Append("\" commError=\"NO_COMM_ERROR\"/>").ToString();
        }

        private bool Addressed(byte[] address)
        {
            byte[] id = _gateway.Values.UniqueId;
            if (address.Length != 5 || (address[0] & 0x3F) != (id[0] & 0x3F))
            {
                return false;
            }
            for (int i = 1; i < 5; i++)
            {
                if (address[i] != id[i])
                {
                    return false;
                }
            }
            return true;
        }

        private void Done(int command, byte[] data, int responseCode)
        {
            Action<int, byte[], int> handler = TransactionDone;
            if (handler != null)
            {
                handler(command, data, responseCode);
            }
        }

        /// <summary>Answers after the request call has returned, on another thread.</summary>
        private static void Later(Action answer)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("frame channel: " + e.Message);
                }
            });
        }

        internal static XmlElement Root(string document, string name)
        {
            if (string.IsNullOrEmpty(document))
            {
                return null;
            }
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(document);
                return doc.DocumentElement != null && doc.DocumentElement.LocalName == name ? doc.DocumentElement : null;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }

    /// <summary>Hex byte strings ("0A1B", "0A-1B", "0A 1B").</summary>
    public static class Hex
    {
        public static byte[] Parse(string text)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c == '-' || c == ':' || c == '.' || char.IsWhiteSpace(c))
                {
                    continue;
                }
                if (!Uri.IsHexDigit(c))
                {
                    throw new FormatException("not a hex byte string: " + text);
                }
                digits.Append(c);
            }
            if (digits.Length % 2 != 0)
            {
                throw new FormatException("odd number of hex digits: " + text);
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(digits.ToString(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return bytes;
        }

        public static string Format(byte[] bytes, string separator = " ")
        {
            if (bytes == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(separator);
                }
                sb.Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }
    }
}
