// HART transaction documents of the gateway DTM: one plain XML form (no namespaces), spoken with
// the parent's IFdtCommunication (the frame's channel) by the DTM's communication
// (CWHARTGWXmlConverter and its HART RS485 / HART-IP forms), and with the child DTMs by the DTM's
// channel (CWHARTGWChannelXmlConverter). Numbers are decimal, byte strings are hex digits
// without separators ("" or a missing attribute: no bytes).
//
//   connect request (fieldbusFrame of ConnectRequest):
//     <HartConnectRequest protocolId="036D1498-387B-11D4-86E1-00E0987270B9" longTag="…"/>
//       optional: longTag (a child names the sub-device it wants), tag, address, port (HART-IP)
//   connect answer (OnConnectResponse):
//     <HartConnectResponse communicationReference="…" result="true"/>     result="false": refused
//   disconnect answer (OnDisconnectResponse):
//     <HartDisconnectResponse communicationReference="…" result="true"/>
//   transaction request (TransactionRequest(invokeId, document)):
//     <HartTransactionRequest communicationReference="…" command="0" data="" longAddress="…"/>
//       command: the HART command number; data: the request data bytes; longAddress: the device's
//       5-byte long address once known (after command 0), else missing
//   transaction answer (OnTransactionResponse(invokeId, document)):
//     <HartTransactionResponse communicationReference="…" command="0" responseCode="0"
//       deviceStatus="0" data="FE…" commError="NO_COMM_ERROR"/>
//       responseCode, deviceStatus: the two status bytes; data: the reply data bytes after them;
//       commError: a COMM_ERROR name (missing: NO_COMM_ERROR); any other value means the device
//       did not answer and the other attributes are not read.
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using Jigfdt.Fdt100;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Communication.Hart;
using ZenbeFen.Tracer;

namespace DDFDTFrameWork
{
    /// <summary>
    /// The DTM's converter for the HART protocol (036D1498-387B-11D4-86E1-00E0987270B9). It also
    /// keeps the flag that validation found another device type, and the device's long address
    /// from the answer to command 0.
    /// </summary>
    public class CWHARTGWXmlConverter : BaseCommXMLConverter
    {
        private const string _cstrHartProtocolId = "036D1498-387B-11D4-86E1-00E0987270B9";

        private bool _bInvalidDeviceDetected = false;
        private byte[] _abLongAddress = null;

        public CWHARTGWXmlConverter(CWTracer tracer)
            : base(tracer)
        {
        }

        public override string ProtocolId
        {
            get { return _cstrHartProtocolId; }
        }

        /// <summary>Whether the last validation found a device of another type.</summary>
        public bool InvalidDeviceDetected
        {
            get { return _bInvalidDeviceDetected; }
        }

        public void SetInvalidDeviceDetectedFlag(bool bInvalid)
        {
            _bInvalidDeviceDetected = bInvalid;
        }

        /// <summary>The attributes of the connect request beyond the protocol id.</summary>
        protected virtual void AppendConnectAttributes(StringBuilder sb)
        {
        }

        public override string ConvertConnectRequest(BaseCommConnectInfo CInfo)
        {
            StringBuilder sb = new StringBuilder("<HartConnectRequest");
            AppendAttribute(sb, "protocolId", ProtocolId);
            AppendConnectAttributes(sb);
            sb.Append("/>");
            return sb.ToString();
        }

        public override bool ConvertConnectResponse(string response, BaseCommConnectInfo CInfo)
        {
            XmlElement root = ReadRoot(response, "HartConnectResponse");
            if (root == null)
            {
                return false;
            }
            CInfo.Result = root.GetAttribute("result") == "true";
            CInfo.CommRef = root.GetAttribute("communicationReference");
            return true;
        }

        public override string ConvertTransactionRequest(BaseTransactionInfo TInfo)
        {
            HARTTransactionInfo hinfo = (HARTTransactionInfo)TInfo;
            return WriteTransactionRequest(hinfo.CommRef, hinfo.Command, hinfo.DataRequest, _abLongAddress);
        }

        public override bool ConvertTransactionResponse(string response, BaseTransactionInfo TInfo)
        {
            HARTTransactionInfo hinfo = (HARTTransactionInfo)TInfo;
            if (!ReadTransactionResponse(response, hinfo))
            {
                return false;
            }
            // The long address of a HART device: the manufacturer id (6 bits), the device type and
            // the 3-byte device id of the answer to command 0.
            if (hinfo.Command == 0 && hinfo.CommError == COMM_ERROR.NO_COMM_ERROR && hinfo.CommandResponse == 0
                && hinfo.DataResponse != null && hinfo.DataResponse.Length >= 12)
            {
                _abLongAddress = new byte[] { (byte)(hinfo.DataResponse[1] & 0x3F), hinfo.DataResponse[2], hinfo.DataResponse[9], hinfo.DataResponse[10], hinfo.DataResponse[11] };
            }
            return true;
        }

        #region the document form (shared with the channel's converter)

        internal static string WriteTransactionRequest(string commRef, long command, byte[] data, byte[] longAddress)
        {
            StringBuilder sb = new StringBuilder("<HartTransactionRequest");
            AppendAttribute(sb, "communicationReference", commRef);
            AppendAttribute(sb, "command", command.ToString(CultureInfo.InvariantCulture));
            AppendAttribute(sb, "data", BaseFunctions.ConvertByteArrayToString(data));
            if (longAddress != null)
            {
                AppendAttribute(sb, "longAddress", BaseFunctions.ConvertByteArrayToString(longAddress));
            }
            sb.Append("/>");
            return sb.ToString();
        }

        /// <summary>Reads a transaction request into a new transaction info; null if it can't be read.</summary>
        internal static HARTTransactionInfo ReadTransactionRequest(string request)
        {
            XmlElement root = ReadRoot(request, "HartTransactionRequest");
            long command;
            if (root == null || !long.TryParse(root.GetAttribute("command"), NumberStyles.Integer, CultureInfo.InvariantCulture, out command))
            {
                return null;
            }
            byte[] data = Bytes(root.GetAttribute("data"));
            return new HARTTransactionInfo("", root.GetAttribute("communicationReference"), command, data.Length == 0 ? null : data);
        }

        internal static string WriteTransactionResponse(HARTTransactionInfo hinfo)
        {
            StringBuilder sb = new StringBuilder("<HartTransactionResponse");
            AppendAttribute(sb, "communicationReference", hinfo.CommRef);
            AppendAttribute(sb, "command", hinfo.Command.ToString(CultureInfo.InvariantCulture));
            AppendAttribute(sb, "responseCode", hinfo.CommandResponse.ToString(CultureInfo.InvariantCulture));
            AppendAttribute(sb, "deviceStatus", hinfo.DeviceStatus.ToString(CultureInfo.InvariantCulture));
            AppendAttribute(sb, "data", BaseFunctions.ConvertByteArrayToString(hinfo.DataResponse));
            AppendAttribute(sb, "commError", hinfo.CommError.ToString());
            sb.Append("/>");
            return sb.ToString();
        }

        /// <summary>Reads a transaction answer into the transaction info; false if it can't be read.</summary>
        internal static bool ReadTransactionResponse(string response, HARTTransactionInfo hinfo)
        {
            XmlElement root = ReadRoot(response, "HartTransactionResponse");
            if (root == null)
            {
                return false;
            }
            COMM_ERROR commError = COMM_ERROR.NO_COMM_ERROR;
            if (root.HasAttribute("commError") && !Enum.TryParse(root.GetAttribute("commError"), out commError))
            {
                return false;
            }
            hinfo.CommError = commError;
            if (commError != COMM_ERROR.NO_COMM_ERROR)
            {
                return true;
            }
            byte responseCode;
            byte deviceStatus;
            if (!byte.TryParse(root.GetAttribute("responseCode"), NumberStyles.Integer, CultureInfo.InvariantCulture, out responseCode)
                || !byte.TryParse(root.GetAttribute("deviceStatus"), NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceStatus))
            {
                return false;
            }
            hinfo.CommandResponse = responseCode;
            hinfo.DeviceStatus = deviceStatus;
            hinfo.DataResponse = Bytes(root.GetAttribute("data"));
            return true;
        }

        /// <summary>The root element of the document if it has the name; null otherwise (traced).</summary>
        internal static XmlElement ReadRoot(string document, string name)
        {
            if (string.IsNullOrEmpty(document))
            {
                return null;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(document);
                return doc.DocumentElement != null && doc.DocumentElement.LocalName == name ? doc.DocumentElement : null;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        internal static void AppendAttribute(StringBuilder sb, string name, string value)
        {
            sb.Append(' ').Append(name).Append("=\"").Append(System.Security.SecurityElement.Escape(value ?? "")).Append('"');
        }

        private static byte[] Bytes(string hex)
        {
            try
            {
                return string.IsNullOrEmpty(hex) ? new byte[0] : BaseFunctions.ConvertStringToByteArray(hex);
            }
            catch (FormatException)
            {
                return new byte[0];
            }
        }

        #endregion
    }

    /// <summary>The DTM's converter for HART over RS485 (58001A08-C178-4A59-A76B-9EF9111CB83D).</summary>
    public class CHARTRS485CommXmlConverter : CWHARTGWXmlConverter
    {
        public CHARTRS485CommXmlConverter(CWTracer tracer)
            : base(tracer)
        {
        }

        public override string ProtocolId
        {
            get { return "58001A08-C178-4A59-A76B-9EF9111CB83D"; }
        }
    }

    /// <summary>
    /// The DTM's converter for HART-IP (D122D172-F0C7-4B03-965B-512CD4C0871E): the connect request
    /// names the gateway by long tag, tag, IP address and port.
    /// </summary>
    public class CHARTUDPCommXmlConverter : CWHARTGWXmlConverter
    {
        private readonly string _strLongTag;
        private readonly string _strTag;
        private readonly string _strAddress;
        private readonly ushort _uPort;

        public CHARTUDPCommXmlConverter(CWTracer tracer, string longTag, string tag, string address, ushort port)
            : base(tracer)
        {
            _strLongTag = longTag;
            _strTag = tag;
            _strAddress = address;
            _uPort = port;
        }

        public override string ProtocolId
        {
            get { return "D122D172-F0C7-4B03-965B-512CD4C0871E"; }
        }

        protected override void AppendConnectAttributes(StringBuilder sb)
        {
            AppendAttribute(sb, "longTag", _strLongTag);
            AppendAttribute(sb, "tag", _strTag);
            AppendAttribute(sb, "address", _strAddress);
            AppendAttribute(sb, "port", _uPort.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The channel's converter: reads the child DTMs' connect and transaction requests and writes
    /// the channel's answers (the form above); the protocol is the one the child connects with.
    /// </summary>
    public class CWHARTGWChannelXmlConverter : BaseChannelXMLConverter
    {
        public CWHARTGWChannelXmlConverter(CWTracer tracer, string protocolId)
            : base(tracer, protocolId)
        {
        }

        /// <summary>The child's connect request with the long tag of the sub-device; null if it can't be read.</summary>
        public override BaseChannelConnectInfo ConvertConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fieldbusFrame)
        {
            XmlElement root = CWHARTGWXmlConverter.ReadRoot(fieldbusFrame, "HartConnectRequest");
            if (root == null)
            {
                Tracer.Trace(TRACE_MODULE.TM_CHANNEL, TRACE_LEVEL.ERROR, "Unreadable connect request: " + fieldbusFrame);
                return null;
            }
            return new CWHARTGWChannelConnectInfo(callback, invokeId, protocolId, fieldbusFrame, root.GetAttribute("longTag"));
        }

        public override string ConvertConnectResponse(BaseChannelConnectInfo CInfo, bool bResult)
        {
            StringBuilder sb = new StringBuilder("<HartConnectResponse");
            CWHARTGWXmlConverter.AppendAttribute(sb, "communicationReference", bResult ? CInfo.CommRef : "");
            CWHARTGWXmlConverter.AppendAttribute(sb, "result", bResult ? "true" : "false");
            sb.Append("/>");
            return sb.ToString();
        }

        public override string ConvertDisconnectResponse(string commRef, bool bResult)
        {
            StringBuilder sb = new StringBuilder("<HartDisconnectResponse");
            CWHARTGWXmlConverter.AppendAttribute(sb, "communicationReference", commRef);
            CWHARTGWXmlConverter.AppendAttribute(sb, "result", bResult ? "true" : "false");
            sb.Append("/>");
            return sb.ToString();
        }

        public override BaseTransactionInfo ConvertTransactionRequest(string fieldbusFrame)
        {
            return CWHARTGWXmlConverter.ReadTransactionRequest(fieldbusFrame);
        }

        public override string ConvertTransactionResponse(BaseTransactionInfo TInfo)
        {
            return CWHARTGWXmlConverter.WriteTransactionResponse((HARTTransactionInfo)TInfo);
        }
    }
}
