// Stand-in for the HART part of the communication library, ZenbeFen.Communication.Hart (outside
// code, no package is served): the HART transaction info (command, request and answer data,
// response code, device status) and the HART bus information of a DTM's parameters.

namespace ZenbeFen.Communication.Hart
{
    /// <summary>One HART command sent to a device, and its answer.</summary>
    public class HARTTransactionInfo : BaseTransactionInfo
    {
        public HARTTransactionInfo(string invokeId, string commRef, long command)
            : this(invokeId, commRef, command, null)
        {
        }

        public HARTTransactionInfo(string invokeId, string commRef, long command, byte[] dataRequest)
            : base(invokeId, commRef)
        {
            Command = command;
            DataRequest = dataRequest;
        }

        /// <summary>The HART command number.</summary>
        public long Command { get; set; }

        /// <summary>The request data bytes (null: none).</summary>
        public byte[] DataRequest { get; set; }

        /// <summary>The answer's data bytes, after response code and device status.</summary>
        public byte[] DataResponse { get; set; }

        /// <summary>The answer's response code (first status byte; 0 = success).</summary>
        public byte CommandResponse { get; set; }

        /// <summary>The answer's device status (second status byte).</summary>
        public byte DeviceStatus { get; set; }
    }

    /// <summary>
    /// The HART bus information of a DTM's parameters: the device's polling (slave) address.
    /// </summary>
    public class CWHartBusInformation
    {
        public CWHartBusInformation()
        {
            SlaveAddress = 0;
        }

        /// <summary>The HART polling address (0..63).</summary>
        public int SlaveAddress { get; set; }

        /// <summary>The BusInformation element of the parameter document.</summary>
        public string ToXml()
        {
            return "<BusInformation><SlaveAddress slaveAddress=\"" + SlaveAddress + "\"/></BusInformation>";
        }
    }
}
