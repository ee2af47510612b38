// Stand-in for the FDT frame application: a plain child DTM, the device DTM of one sub-device
// behind the gateway (in a real project another vendor's HART device DTM). The frame adds it to
// the gateway DTM's channel after a scan; it connects through the channel (IFdtCommunication of
// the channel) with the long tag of its sub-device and sends HART commands, answered through
// its IFdtCommunicationEvents. Its parameter document carries what the gateway's channel reads
// and writes: the bus categories it requires, the FDT HART extension variables (active
// protocol, addressing mode, long tag), its tag and bus address.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using Jigfdt.Fdt100;

namespace Frame
{
    /// <summary>
    /// Plays a child device DTM that talks to its parent only through IFdtCommunication.
    /// SetCommunication stores the parent. Connect sends a HART connect request carrying the long
    /// tag and keeps the communication reference that comes back, and Command sends transactions
    /// under that reference. Each request registers a Pending entry under a fresh invoke id and
    /// blocks until the matching IFdtCommunicationEvents callback fills in the answer, or until the
    /// timeout. GetParameters and SetParameters write and read the tag, slave address and FDT HART
    /// extension variables, and HartReply parses and describes transaction answers.
    /// </summary>
    public class ChildDtm : IDtm, IDtmParameter, IFdtCommunicationEvents
    {
        private const string HartId = "036D1498-387B-11D4-86E1-00E0987270B9";
        private const string HartWirelessId = "74D29D22-F752-40EF-A747-ACA72C791155";
        private static readonly string[] ProtocolNames = { "HART Basic", "", "HART Wireless", "HART RS485", "", "HART IP" };
        private static readonly string[] ProtocolIds = { HartId, "", HartWirelessId, "58001A08-C178-4A59-A76B-9EF9111CB83D", "", "D122D172-F0C7-4B03-965B-512CD4C0871E" };
        private static readonly string[] AddressingNames = { "pollingAddress", "", "longTag" };

        private readonly object _sync = new object();
        private readonly Dictionary<string, Pending> _pending = new Dictionary<string, Pending>();
        private IFdtCommunication _parent;
        private string _commRef;

        public ChildDtm(string systemTag, string tag)
        {
            SystemTag = systemTag;
            Tag = tag;
            LongTag = tag;
        }

        public string SystemTag { get; private set; }

        /// <summary>The tag (fdt:tag of the parameters).</summary>
        public string Tag { get; private set; }

        /// <summary>The long tag the child connects with (HartDeviceAddress/longTag).</summary>
        public string LongTag { get; private set; }

        public int SlaveAddress { get; private set; }

        /// <summary>The FDT HART extension's activeProtocolId index (0 HART, 2 HART Wireless, 3 RS485, 5 HART-IP).</summary>
        public int ProtocolIndex { get; private set; }

        /// <summary>The addressing mode index (0 polling address, 2 long tag).</summary>
        public int AddressingMode { get; private set; }

        public bool Connected
        {
            get { return _commRef != null; }
        }

        /// <summary>Told when the parent dropped the connection (OnAbort).</summary>
        public event Action<ChildDtm> Aborted;

        #region IDtm

        /// <summary>
        /// Only the system tag is taken and the container is dropped, unlike an FDT DTM, which
        /// keeps the container to call back into the frame.
        /// </summary>
        public bool Environment(string systemTag, IFdtContainer container)
        {
            SystemTag = systemTag;
            return true;
        }

        public bool InitNew(string deviceType)
        {
            return true;
        }

        public bool Config(string userInfo)
        {
            return true;
        }

        public bool SetCommunication(IFdtCommunication communication)
        {
            _parent = communication;
            return true;
        }

        public bool SetLanguage(int languageId)
        {
            return true;
        }

        /// <summary>
        /// Returns an empty function list whatever the operation phase, so the frame gets no
        /// functions to offer for this DTM, unlike a device DTM, which describes its own functions
        /// here.
        /// </summary>
        public string GetFunctions(int operationPhase)
        {
            return "<FDT><DtmFunctions/></FDT>";
        }

        /// <summary>
        /// Every function request is refused with false, unlike a DTM that offers functions and
        /// starts the requested one.
        /// </summary>
        public bool InvokeFunctionRequest(string invokeId, string functionCall)
        {
            return false;
        }

        public bool PrivateDialogEnabled(bool enabled)
        {
            return true;
        }

        public bool Release()
        {
            _parent = null;
            _commRef = null;
            return true;
        }

        #endregion

        #region IDtmParameter

        public string GetParameters(string parameterPath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<FDT xmlns=\"x-schema:DTMParameterSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">");
            sb.Append("<fdt:DtmDeviceType><fdt:BusCategories>");
            sb.Append("<fdt:BusCategory busCategory=\"").Append(HartId).Append("\" name=\"HART\"><fdt:CommunicationTypeEntry communicationType=\"required\"/></fdt:BusCategory>");
            sb.Append("<fdt:BusCategory busCategory=\"").Append(HartWirelessId).Append("\" name=\"HART Wireless\"><fdt:CommunicationTypeEntry communicationType=\"required\"/></fdt:BusCategory>");
            sb.Append("</fdt:BusCategories></fdt:DtmDeviceType>");
            sb.Append("<DtmDevice fdt:tag=\"").Append(Esc(Tag)).Append("\"><DtmDeviceType><fdt:VersionInformation name=\"HART device\" vendor=\"Frame\" version=\"1.0\" date=\"2024-01-01\"/></DtmDeviceType>");
            sb.Append("<BusInformation><SlaveAddress slaveAddress=\"").Append(SlaveAddress).Append("\"/></BusInformation>");
            sb.Append("<ExportedVariables><fdt:DtmVariables><fdt:DtmVariables name=\"FdtHartExtension\">");
            sb.Append("<fdt:DtmVariable name=\"activeProtocolId\">").Append(Enumerator(ProtocolIndex, Name(ProtocolNames, ProtocolIndex))).Append("</fdt:DtmVariable>");
            sb.Append("<fdt:DtmVariables name=\"HartDeviceAddress\">");
            sb.Append("<fdt:DtmVariable name=\"addressingMode\">").Append(Enumerator(AddressingMode, Name(AddressingNames, AddressingMode))).Append("</fdt:DtmVariable>");
            sb.Append("<fdt:DtmVariable name=\"longTag\"><fdt:Value><fdt:Variant><fdt:StringData string=\"").Append(Esc(LongTag)).Append("\"/></fdt:Variant></fdt:Value></fdt:DtmVariable>");
            sb.Append("</fdt:DtmVariables></fdt:DtmVariables></fdt:DtmVariables></ExportedVariables>");
            sb.Append("</DtmDevice></FDT>");
            return sb.ToString();
        }

        public bool SetParameters(string parameterPath, string xmlDocument)
        {
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(xmlDocument);
            }
            catch (XmlException)
            {
                return false;
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("x", "x-schema:DTMParameterSchema.xml");
            ns.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
            XmlElement device = doc.SelectSingleNode("/x:FDT/x:DtmDevice", ns) as XmlElement;
            if (device == null)
            {
                return false;
            }
            if (device.HasAttribute("tag", "x-schema:FDTDataTypesSchema.xml"))
            {
                Tag = device.GetAttribute("tag", "x-schema:FDTDataTypesSchema.xml");
            }
            int number;
            XmlElement address = device.SelectSingleNode("x:BusInformation/x:SlaveAddress", ns) as XmlElement;
            if (address != null && int.TryParse(address.GetAttribute("slaveAddress"), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                SlaveAddress = number;
            }
            const string extension = "x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']";
            const string entry = "/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry";
            XmlElement protocol = device.SelectSingleNode(extension + "/fdt:DtmVariable[@name='activeProtocolId']" + entry, ns) as XmlElement;
            if (protocol != null && int.TryParse(protocol.GetAttribute("index"), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                ProtocolIndex = number;
            }
            XmlElement mode = device.SelectSingleNode(extension + "/fdt:DtmVariables[@name='HartDeviceAddress']/fdt:DtmVariable[@name='addressingMode']" + entry, ns) as XmlElement;
            if (mode != null && int.TryParse(mode.GetAttribute("index"), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                AddressingMode = number;
            }
            XmlElement longTag = device.SelectSingleNode(extension + "/fdt:DtmVariables[@name='HartDeviceAddress']/fdt:DtmVariable[@name='longTag']/fdt:Value/fdt:Variant/fdt:StringData", ns) as XmlElement;
            if (longTag != null)
            {
                LongTag = longTag.GetAttribute("string");
            }
            return true;
        }

        #endregion

        #region communication through the parent

        /// <summary>The protocol the child speaks with its parent (from the active protocol index).</summary>
        public string ProtocolId
        {
            get { return ProtocolIndex >= 0 && ProtocolIndex < ProtocolIds.Length && ProtocolIds[ProtocolIndex] != "" ? ProtocolIds[ProtocolIndex] : HartId; }
        }

        /// <summary>Connects through the parent; null on success, else why not.</summary>
        public string Connect(int timeoutMs)
        {
            IFdtCommunication parent = _parent;
            if (parent == null)
            {
                return "no parent communication (not added to a channel)";
            }
            if (_commRef != null)
            {
                return null;
            }
            string request = "<HartConnectRequest protocolId=\"" + ProtocolId + "\" longTag=\"" + Esc(LongTag) + "\"/>";
            string response = Request(timeoutMs, invokeId => parent.ConnectRequest(this, invokeId, ProtocolId, request));
            if (response == null)
            {
                return "the channel refused the connect request or did not answer";
            }
            XmlElement root = FrameChannel.Root(response, "HartConnectResponse");
            if (root == null || root.GetAttribute("result") != "true" || root.GetAttribute("communicationReference") == "")
            {
                return "connect refused by the channel";
            }
            _commRef = root.GetAttribute("communicationReference");
            return null;
        }

        /// <summary>Disconnects; null on success, else why not.</summary>
        public string Disconnect(int timeoutMs)
        {
            IFdtCommunication parent = _parent;
            string commRef = _commRef;
            if (parent == null || commRef == null)
            {
                return "not connected";
            }
            _commRef = null;
            string response = Request(timeoutMs, invokeId => parent.DisconnectRequest(invokeId, commRef));
            return response == null ? "the channel did not answer the disconnect" : null;
        }

        /// <summary>One HART command to the sub-device; null if it could not be sent or was not answered.</summary>
        public HartReply Command(int command, byte[] data, int timeoutMs)
        {
            IFdtCommunication parent = _parent;
            string commRef = _commRef;
            if (parent == null || commRef == null)
            {
                return null;
            }
            string request = "<HartTransactionRequest communicationReference=\"" + Esc(commRef) + "\" command=\"" + command.ToString(CultureInfo.InvariantCulture)
                + "\" data=\"" + Hex.Format(data, "") + "\"/>";
            string response = Request(timeoutMs, invokeId => parent.TransactionRequest(invokeId, request));
            return response == null ? null : HartReply.Read(response);
        }

        /// <summary>Sends a request under a new invoke id and waits for its answer; null if refused or not answered in time.</summary>
        private string Request(int timeoutMs, Func<string, bool> send)
        {
            string invokeId = Guid.NewGuid().ToString().ToLowerInvariant();
            Pending pending = new Pending();
            lock (_sync)
            {
                _pending[invokeId] = pending;
            }
            try
            {
                if (!send(invokeId))
                {
                    return null;
                }
                return pending.Done.WaitOne(timeoutMs) ? pending.Response : null;
            }
            finally
            {
                lock (_sync)
                {
                    _pending.Remove(invokeId);
                }
            }
        }

        private void Answer(string invokeId, string response)
        {
            Pending pending;
            lock (_sync)
            {
                if (invokeId == null || !_pending.TryGetValue(invokeId, out pending))
                {
                    return;
                }
            }
            pending.Response = response;
            pending.Done.Set();
        }

        void IFdtCommunicationEvents.OnConnectResponse(string invokeId, string response)
        {
            Answer(invokeId, response);
        }

        void IFdtCommunicationEvents.OnDisconnectResponse(string invokeId, string response)
        {
            Answer(invokeId, response);
        }

        void IFdtCommunicationEvents.OnTransactionResponse(string invokeId, string response)
        {
            Answer(invokeId, response);
        }

        void IFdtCommunicationEvents.OnAbort(string communicationReference)
        {
            if (communicationReference != null && communicationReference == _commRef)
            {
                _commRef = null;
                Action<ChildDtm> handler = Aborted;
                if (handler != null)
                {
                    handler(this);
                }
            }
        }

        #endregion

        private static string Enumerator(int index, string name)
        {
            return "<fdt:Value><fdt:Variant><fdt:EnumeratorVariable><fdt:Variable><fdt:EnumeratorEntry index=\"" + index + "\" name=\"" + Esc(name)
                + "\"/></fdt:Variable></fdt:EnumeratorVariable></fdt:Variant></fdt:Value>";
        }

        private static string Name(string[] names, int index)
        {
            return index >= 0 && index < names.Length ? names[index] : index.ToString(CultureInfo.InvariantCulture);
        }

        private static string Esc(string text)
        {
            return SecurityElement.Escape(text ?? "");
        }

        private class Pending
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public string Response;
        }
    }

    /// <summary>A HART reply read from the transaction answer document.</summary>
    public class HartReply
    {
        public int Command;
        public string CommError = "NO_COMM_ERROR";
        public byte ResponseCode;
        public byte DeviceStatus;
        public byte[] Data = new byte[0];

        public bool Answered
        {
            get { return CommError == "NO_COMM_ERROR"; }
        }

        internal static HartReply Read(string document)
        {
            XmlElement root = FrameChannel.Root(document, "HartTransactionResponse");
            if (root == null)
            {
                return null;
            }
            HartReply reply = new HartReply();
            int.TryParse(root.GetAttribute("command"), NumberStyles.Integer, CultureInfo.InvariantCulture, out reply.Command);
            if (root.HasAttribute("commError"))
            {
                reply.CommError = root.GetAttribute("commError");
            }
            if (reply.Answered)
            {
                byte.TryParse(root.GetAttribute("responseCode"), NumberStyles.Integer, CultureInfo.InvariantCulture, out reply.ResponseCode);
                byte.TryParse(root.GetAttribute("deviceStatus"), NumberStyles.Integer, CultureInfo.InvariantCulture, out reply.DeviceStatus);
                try
                {
                    reply.Data = Hex.Parse(root.GetAttribute("data"));
                }
                catch (FormatException)
                {
                    return null;
                }
            }
            return reply;
        }

        /// <summary>The reply in words: the universal commands 0, 13 and 20 decoded, others as hex.</summary>
        public string Describe()
        {
            if (!Answered)
            {
                return "command " + Command + ": no answer (" + CommError + ")";
            }
            StringBuilder sb = new StringBuilder("command " + Command + ": response code " + ResponseCode + ", device status 0x" + DeviceStatus.ToString("X2"));
            byte[] d = Data;
            if (Command == 0 && d.Length >= 12)
            {
                sb.AppendFormat(", expanded device type 0x{0:X4}, device revision {1}, HART revision {2}, device id 0x{3:X6}",
                    (d[1] << 8) | d[2], d[5], d[4], (d[9] << 16) | (d[10] << 8) | d[11]);
                if (d.Length >= 19)
                {
                    sb.AppendFormat(", manufacturer {0}", (d[17] << 8) | d[18]);
                }
            }
            else if (Command == 13 && d.Length >= 21)
            {
                sb.AppendFormat(", tag \"{0}\", descriptor \"{1}\", date {2:D2}.{3:D2}.{4}",
                    UnpackAscii(d, 0, 6).TrimEnd(), UnpackAscii(d, 6, 12).TrimEnd(), d[18], d[19], 1900 + d[20]);
            }
            else if ((Command == 20 || Command == 22) && d.Length >= 32)
            {
                sb.AppendFormat(", long tag \"{0}\"", LongTagText(d, 0));
            }
            else if (d.Length > 0)
            {
                sb.Append(", data ").Append(Hex.Format(d));
            }
            return sb.ToString();
        }

        /// <summary>A 32-byte Latin-1 long tag without its padding (zeros or spaces).</summary>
        public static string LongTagText(byte[] d, int offset)
        {
            return Encoding.GetEncoding("iso-8859-1").GetString(d, offset, Math.Min(32, d.Length - offset)).TrimEnd('\0', ' ');
        }

        /// <summary>HART packed ASCII: 4 characters in 3 bytes.</summary>
        public static string UnpackAscii(byte[] d, int offset, int length)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 2 < length; i += 3)
            {
                int v = (d[offset + i] << 16) | (d[offset + i + 1] << 8) | d[offset + i + 2];
                for (int k = 3; k >= 0; k--)
                {
                    int c = (v >> (6 * k)) & 0x3F;
                    sb.Append((char)(c < 32 ? c + 64 : c));
                }
            }
            return sb.ToString();
        }
    }
}
