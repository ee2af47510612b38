/*
 * Parses the data bytes of HART command 0, 74, 77 and 84 transactions into typed properties, and
 * runs a per-channel search that maps queued connect requests to sub-devices. Each response class
 * has its base constructor check the transaction's communication error first. It then checks the
 * DataResponse length before reading fixed offsets; on any failure it stores an error message,
 * ValidResponse becomes false and the fields keep their defaults. CHARTCmd77Request does the same
 * for the request bytes. CChannelConnectHelper queues connect requests and sends command 84 for
 * list indexes 0, 1, 2 and so on. In its transaction callback it parses each reply with
 * CHARTCmd84, matches long tags to pending requests, and accepts or refuses every pending request
 * when the scan stops.
 */
using System;
using ZenbeFen.Tracer;

namespace DDFDTFrameWork
{
    #region enumerations
    #endregion

    #region structures
    #endregion

    #region CHARTCmdBase
    /// <summary>
    /// Base for parsed HART responses: keeps the tracer, an error message and a validity flag that
    /// derived constructors test before reading DataResponse.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmdBase : IDisposable
    {
        #region private variables
        /// <summary>
        /// Set to 1 by Interlocked.Exchange on the first Dispose call, so repeated or concurrent
        /// calls run the cleanup once.
        /// </summary>
        private int m_Disposed = 0;
        private CWTracer m_Tracer = null;
        private string m_ErrorMsg = "";
        /// <summary>
        /// Starts true; cleared by the constructor on a communication error, or by SetErrorMsg with
        /// a non-empty message.
        /// </summary>
        private bool m_ValidResponse = true;
        #endregion
        
        #region constructor / destructor
        /// <summary>
        /// Runs before each derived constructor body, so a transaction with a communication error
        /// is already invalid when the derived class tests ValidResponse, and then no data bytes
        /// are read.
        /// </summary>
        internal CHARTCmdBase(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
        {
            this.m_Tracer = tracer;
            if (hinfo.CommError != ZenbeFen.BaseDefinitions.COMM_ERROR.NO_COMM_ERROR)
            {
                this.m_ErrorMsg = "Communication error (" + hinfo.CommError.ToString() + ")";
                this.m_ValidResponse = false;
            }
        }
        /// <summary>
        /// The finalizer calls Dispose(false) directly and does not consult m_Disposed.
        /// </summary>
        ~CHARTCmdBase()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            // Only the caller that swaps 0 to 1 proceeds; any later call sees 1 and returns
            // without work.
            if (System.Threading.Interlocked.Exchange(ref this.m_Disposed, 1) == 0)
            {
                if (this.Dispose(true))
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Both branches set bret to true, so the tracer reference is always dropped and Dispose()
        /// always suppresses finalization; an override returning false would keep the finalizer
        /// registered.
        /// </summary>
        protected virtual bool Dispose(bool disposing)
        {
            bool bret = false;

            if (disposing)
            {
                bret = true;

            }
            else
            {
                bret = true;
            }

            if (bret)
            {
                this.m_Tracer = null;

            }

            return bret;
        }
        #endregion

        #region internal methods
        #endregion

        #region internal property access methods
        protected CWTracer Tracer
        {
            get
            {
                return this.m_Tracer;
            }
        }
        /// <summary>
        /// Validity follows the message: an empty string marks the response valid again, any other
        /// text marks it invalid. Example: SetErrorMsg("Invalid response length") makes
        /// ValidResponse false.
        /// </summary>
        protected void SetErrorMsg(string errormsg)
        {
            this.m_ErrorMsg = errormsg;
            this.m_ValidResponse = (errormsg == "");
        }
        #endregion

        #region public property access methods
        public bool ValidResponse
        {
            get
            {
                return this.m_ValidResponse;
            }
        }
        /// <summary>
        /// Empty while the response is valid; otherwise the communication error text or the last
        /// message passed to SetErrorMsg.
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return this.m_ErrorMsg;
            }
        }
        #endregion
    }

    #endregion

    #region CHARTCmd0
    /// <summary>
    /// Reads manufacturer id, device type id and device revision from a command 0 reply at offsets
    /// 1, 2 and 5.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmd0 : CHARTCmdBase
    {
        #region private variables
        /// <summary>
        /// -1 marks a value that was never read because the response was invalid; values that are
        /// read lie in 0..255, taken from one byte each.
        /// </summary>
        private int m_ManufacturerId = -1;
        private int m_DeviceTypeId = -1;
        private int m_DeviceRevison = -1;
        #endregion

        #region constructor / destructor
        /// <summary>
        /// A transaction already marked invalid by the base constructor skips all parsing, so the
        /// fields stay -1.
        /// </summary>
        internal CHARTCmd0(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
            : base(tracer, hinfo)
        {
            if (this.ValidResponse)
            {
                if (hinfo.DataResponse == null)
                {
                    // The return leaves all three fields at -1; callers must test ValidResponse
                    // before using them.
                    this.SetErrorMsg("No data response");
                    return;
                }
                else if (hinfo.DataResponse.Length <= 8)
                {
                    // The reply must hold at least 9 bytes (Length > 8); shorter replies leave all
                    // three fields at -1.
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                this.m_ManufacturerId = hinfo.DataResponse[1];
                this.m_DeviceTypeId = hinfo.DataResponse[2];
                this.m_DeviceRevison = hinfo.DataResponse[5];
            }
        }
        #endregion


        #region internal methods
        #endregion

        #region internal property access methods
        #endregion

        #region public property access methods
        public int ManufacturerId
        {
            get
            {
                return this.m_ManufacturerId;
            }
        }
        public int DeviceTypeId
        {
            get
            {
                return this.m_DeviceTypeId;
            }
        }
        public int DeviceRevison
        {
            get
            {
                return this.m_DeviceRevison;
            }
        }
        #endregion
    }
    #endregion

    #region CHARTCmd74
    /// <summary>
    /// Parses a command 74 reply: eight fixed bytes giving card, channel and device limits, a
    /// 16-bit detected-device count, a queue count, the master mode and the retry count.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmd74 : CHARTCmdBase
    {
        #region private variables
        /// <summary>
        /// These stay 0 when the response is invalid, so a 0 does not tell a real zero from a
        /// failed parse; test ValidResponse first.
        /// </summary>
        private int m_MaxIOCards = 0;
        private int m_MaxChannelsPerIOCard = 0;
        private int m_MaxDevicesPerChannel = 0;
        private int m_NumberDevicesDetected = 0;
        private int m_MaxDelayedResponsQueues = 0;
        private int m_MasterMode = 0;
        private int m_RetryCount = 0;
        #endregion

        #region constructor / destructor
        internal CHARTCmd74(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
            : base(tracer, hinfo)
        {
            if (this.ValidResponse)
            {
                // Scratch buffer for swapping the two count bytes into the order BitConverter
                // expects.
                byte[] barr = new byte[2];

                if (hinfo.DataResponse == null)
                {
                    this.SetErrorMsg("No data response");
                    return;
                }
                else if (hinfo.DataResponse.Length < 8)
                {
                    // Eight bytes cover offsets 0 to 7, the highest offset read below.
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                this.m_MaxIOCards = hinfo.DataResponse[0];
                this.m_MaxChannelsPerIOCard = hinfo.DataResponse[1];
                this.m_MaxDevicesPerChannel = hinfo.DataResponse[2];
                // Bytes 3 and 4 are swapped before BitConverter reads them; on a little-endian
                // host the bytes 0x01, 0x02 give 0x0102 = 258 devices.
                barr[0] = hinfo.DataResponse[4];
                barr[1] = hinfo.DataResponse[3];
                this.m_NumberDevicesDetected = BitConverter.ToUInt16(barr, 0);
                this.m_MaxDelayedResponsQueues = hinfo.DataResponse[5];
                this.m_MasterMode = hinfo.DataResponse[6];
                this.m_RetryCount = hinfo.DataResponse[7];
            }
        }
        #endregion

       

        #region internal methods
        #endregion

        #region internal property access methods
        #endregion

        #region public property access methods
        public int MaxIOCards
        {
            get
            {
                return this.m_MaxIOCards;
            }
        }
        public int MaxChannelsPerIOCard
        {
            get
            {
                return this.m_MaxChannelsPerIOCard;
            }
        }
        public int MaxDevicesPerChannel
        {
            get
            {
                return this.m_MaxDevicesPerChannel;
            }
        }
        public int NumberDevicesDetected
        {
            get
            {
                return this.m_NumberDevicesDetected;
            }
        }
        public int MaxDelayedResponsQueues
        {
            get
            {
                return this.m_MaxDelayedResponsQueues;
            }
        }
        public int MasterMode
        {
            get
            {
                return this.m_MasterMode;
            }
        }
        public int RetryCount
        {
            get
            {
                return this.m_RetryCount;
            }
        }
        #endregion
    }
    #endregion

    #region CHARTCmd77
    /// <summary>
    /// Parses a command 77 reply that wraps another device's response: card, channel, a 5-byte
    /// address, the embedded command number, its two status bytes and its data.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmd77 : CHARTCmdBase
    {
        #region private variables
        private byte m_IOCard = 0;
        private byte m_Channel = 0;
        /// <summary>
        /// Stays null when the response is invalid; otherwise always 5 bytes taken from offsets 3
        /// to 7.
        /// </summary>
        private byte[] m_EmbeddedAddress = null;
        private byte m_EmbeddedCommand = 0;
        /// <summary>
        /// Stays null on an invalid response; otherwise its length is the byte at offset 9 minus 2,
        /// which may be 0.
        /// </summary>
        private byte[] m_EmbeddedResponseData = null;
        private byte m_EmbeddedDeviceStatus = 0;
        private byte m_EmbeddedCommandResponse = 0;
        #endregion

        #region constructor / destructor
        /// <summary>
        /// Nothing is assigned until every check passes, so a rejected reply never leaves some
        /// fields set and others null.
        /// </summary>
        internal CHARTCmd77(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
            : base(tracer, hinfo)
        {
            if (this.ValidResponse)
            {
                // Taken together, the checks below pass only when the reply has at least 10 bytes,
                // the count at offset 9 is at least 2, and all bytes that count announces after
                // offset 9 are present.
                if (hinfo.DataResponse == null)
                {
                    this.SetErrorMsg("No data response");
                    return;
                }
                else if (hinfo.DataResponse.Length < 6)
                {
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                else if (hinfo.DataResponse.Length < 10)
                {
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                else if (hinfo.DataResponse[9] < 2)
                {
                    // The count at offset 9 covers the two status bytes plus the data, so below 2
                    // the data length computed later would be negative.
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                else if (hinfo.DataResponse.Length < 10 + hinfo.DataResponse[9])
                {
                    // Offsets 10 to 9 + count must exist. Example: a count of 5 needs at least 15
                    // bytes.
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                // The address is always 5 bytes here, so the offsets below resolve to: command at
                // 8, count at 9, command response at 10, device status at 11, data from 12.
                this.m_EmbeddedAddress = new byte[5];
                this.m_EmbeddedAddress[0] = hinfo.DataResponse[3];
                this.m_EmbeddedAddress[1] = hinfo.DataResponse[4];
                this.m_EmbeddedAddress[2] = hinfo.DataResponse[5];
                this.m_EmbeddedAddress[3] = hinfo.DataResponse[6];
                this.m_EmbeddedAddress[4] = hinfo.DataResponse[7];

                // Offset 2 is not read by this parser.
                this.m_IOCard = hinfo.DataResponse[0];
                this.m_Channel = hinfo.DataResponse[1];

                this.m_EmbeddedCommand = hinfo.DataResponse[3 + m_EmbeddedAddress.Length];
                // Subtracting 2 drops the two status bytes at offsets 10 and 11 that the count
                // includes. Example: count 5 gives a 3-byte array filled from offsets 12, 13 and
                // 14, which the length check guaranteed.
                this.m_EmbeddedResponseData  = new byte[ hinfo.DataResponse[4 + m_EmbeddedAddress.Length] - 2];
                this.m_EmbeddedCommandResponse = hinfo.DataResponse[5 + m_EmbeddedAddress.Length];
                this.m_EmbeddedDeviceStatus = hinfo.DataResponse[6 + m_EmbeddedAddress.Length];
                for (int i = 0; i < m_EmbeddedResponseData.Length; i++)
                {
                    this.m_EmbeddedResponseData[i] = hinfo.DataResponse[7 + m_EmbeddedAddress.Length + i];
                }
            }
        }        
        #endregion


        #region internal methods
        #endregion

        #region internal property access methods
        #endregion

        #region public property access methods
        public byte IOCard
        {
            get
            {
                return this.m_IOCard;
            }
        }
        public byte Channel
        {
            get
            {
                return this.m_Channel;
            }
        }
        public byte[] EmbeddedAddress
        {
            get
            {
                return this.m_EmbeddedAddress;
            }
        }
        public byte EmbeddedCommand
        {
            get
            {
                return this.m_EmbeddedCommand;
            }
        }
        public byte[] EmbeddedResponseData
        {
            get
            {
                return this.m_EmbeddedResponseData;
            }
        }
        public byte EmbeddedDeviceStatus
        {
            get
            {
                return this.m_EmbeddedDeviceStatus;
            }
        }
        public byte EmbeddedCommandResponse
        {
            get
            {
                return this.m_EmbeddedCommandResponse;
            }
        }
        #endregion
    }
    #endregion

    #region CHARTCmdBaseRequest
    /// <summary>
    /// Base for parsed HART requests, mirroring CHARTCmdBase but exposing ValidRequest; its
    /// constructor stores only the tracer and does not look at the transaction, so a request starts
    /// valid even if the transaction reports a communication error.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmdBaseRequest : IDisposable
    {
        #region private variables
        private int m_Disposed = 0;
        private CWTracer m_Tracer = null;
        private string m_ErrorMsg = "";
        /// <summary>
        /// Starts true and changes only through SetErrorMsg.
        /// </summary>
        private bool m_ValidRequest = true;
        #endregion
        
        #region constructor / destructor
        internal CHARTCmdBaseRequest(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
        {
            this.m_Tracer = tracer;          
        }
        ~CHARTCmdBaseRequest()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            if (System.Threading.Interlocked.Exchange(ref this.m_Disposed, 1) == 0)
            {
                if (this.Dispose(true))
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Same pattern as the response base: returns true on both paths, drops the tracer, and
        /// lets Dispose() suppress finalization.
        /// </summary>
        protected virtual bool Dispose(bool disposing)
        {
            bool bret = false;

            if (disposing)
            {
                bret = true;

            }
            else
            {
                bret = true;
            }

            if (bret)
            {
                this.m_Tracer = null;

            }

            return bret;
        }
        #endregion

        #region internal methods
        #endregion

        #region internal property access methods
        protected CWTracer Tracer
        {
            get
            {
                return this.m_Tracer;
            }
        }
        /// <summary>
        /// Same rule as the response base: empty text means valid, anything else invalid.
        /// </summary>
        protected void SetErrorMsg(string errormsg)
        {
            this.m_ErrorMsg = errormsg;
            this.m_ValidRequest = (errormsg == "");
        }
        #endregion

        #region public property access methods
        public bool ValidRequest
        {
            get
            {
                return this.m_ValidRequest;
            }
        }
        public string ErrorMsg
        {
            get
            {
                return this.m_ErrorMsg;
            }
        }
        #endregion
    }

    #endregion

    #region CHARTCmd77Request
    /// <summary>
    /// Parses the data of a command 77 request: card, channel, preamble count, then an embedded
    /// frame whose address is 5 bytes or 1 byte, depending on bit 0x80 of offset 3.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmd77Request : CHARTCmdBaseRequest
    {
        #region private variables
        private byte m_IOCard = 0;
        private byte m_Channel = 0;
        /// <summary>
        /// Length 5 for a long-frame request and 1 otherwise; this length shifts every later
        /// offset.
        /// </summary>
        private byte[] m_EmbeddedAddress = null;
        private byte m_EmbeddedCommand = 0;
        /// <summary>
        /// Stays null when the request is invalid; otherwise sized by the count byte, which may be
        /// 0.
        /// </summary>
        private byte[] m_EmbeddedRequestData = null;
        private byte m_PreambleCount = 0;
        #endregion

        #region constructor / destructor
        /// <summary>
        /// Reads DataRequest, not DataResponse; ValidRequest is always true on entry because the
        /// base constructor sets only the tracer, so the null check always runs.
        /// </summary>
        internal CHARTCmd77Request(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
            : base(tracer, hinfo)
        {
            if (this.ValidRequest)
            {
                //if the request is wrong the calling object get this information
                if (hinfo.DataRequest == null)
                {
                    this.SetErrorMsg("No data request");
                    return;
                }
                //WG Websever seems to send only four byte of address
                else if (hinfo.DataRequest.Length < 6)
                {
                    this.SetErrorMsg("Invalid request length");
                    return;
                }
                //check if long frame address or not
                if ((hinfo.DataRequest[3] & 0x80) == 0x80)
                {
                    // Long frame: the count at offset 10 must fit, so the length must be at least
                    // 11 + count. Example: count 3 needs 14 bytes and gives data at offsets 11 to
                    // 13.
                    if (hinfo.DataRequest.Length < 11)
                    {
                        this.SetErrorMsg("Invalid Request length");
                        return;
                    }
                    else if (hinfo.DataRequest.Length < 11 + hinfo.DataRequest[10])
                    {
                        this.SetErrorMsg("Invalid Request length");
                        return;
                    }
                    // Address bytes come from offsets 4 to 8, so the embedded command sits at 9,
                    // the data count at 10 and the data from 11.
                    this.m_EmbeddedAddress = new byte[5];
                    this.m_EmbeddedAddress[0] = hinfo.DataRequest[4];
                    this.m_EmbeddedAddress[1] = hinfo.DataRequest[5];
                    this.m_EmbeddedAddress[2] = hinfo.DataRequest[6];
                    this.m_EmbeddedAddress[3] = hinfo.DataRequest[7];
                    this.m_EmbeddedAddress[4] = hinfo.DataRequest[8];
                }
                else
                {
                    // Short frame: one address byte at offset 4, so the embedded command sits at
                    // 5, the data count at 6 and the data from 7.
                    this.m_EmbeddedAddress = new byte[1];
                    this.m_EmbeddedAddress[0] = hinfo.DataRequest[4];
                }
                // Offsets 0 to 2 mean the same for both frame types.
                this.m_IOCard = hinfo.DataRequest[0];
                this.m_Channel = hinfo.DataRequest[1];
                this.m_PreambleCount = hinfo.DataRequest[2];
                this.m_EmbeddedCommand = hinfo.DataRequest[4 + m_EmbeddedAddress.Length];
                
                // The count byte (0..255) sets the array size directly, with no status-byte
                // adjustment as in the response parser.
                this.m_EmbeddedRequestData = new byte[(int)hinfo.DataRequest[5 + m_EmbeddedAddress.Length]];
                for (int i = 0; i < m_EmbeddedRequestData.Length; i++)
                {
                    this.m_EmbeddedRequestData[i] = hinfo.DataRequest[6 + m_EmbeddedAddress.Length + i];
                }
            }
        }        
        #endregion


        #region internal methods
        #endregion

        #region internal property access methods
        #endregion

        #region public property access methods
        public byte IOCard
        {
            get
            {
                return this.m_IOCard;
            }
        }
        public byte Channel
        {
            get
            {
                return this.m_Channel;
            }
        }
        public byte[] EmbeddedAddress
        {
            get
            {
                return this.m_EmbeddedAddress;
            }
        }
        public byte EmbeddedCommand
        {
            get
            {
                return this.m_EmbeddedCommand;
            }
        }
        public byte[] EmbeddedRequestData
        {
            get
            {
                return this.m_EmbeddedRequestData;
            }
        }
        public byte PreambleCount
        {
            get
            {
                return this.m_PreambleCount;
            }
        }
        #endregion
    }
    #endregion

    #region CHARTCmd84
    /// <summary>
    /// Parses a command 84 reply describing one sub-device: index, card, channel, manufacturer,
    /// expanded type, device id, command revision and a long tag, plus a 5-byte long address.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CHARTCmd84 : CHARTCmdBase
    {
        #region private variables
        /// <summary>
        /// Multi-byte fields arrive most significant byte first and are reversed into barr before
        /// BitConverter reads them.
        /// </summary>
        ushort m_SubDeviceIndex = 0;
        byte m_IOCard = 0;
        byte m_Channel = 0;
        ushort m_ManufacturerId = 0;
        ushort m_ExpandedDeviceTypeCode = 0;
        uint m_DeviceID = 0;
        byte m_UniversalCommandRevision = 0;
        /// <summary>
        /// Stays empty on an invalid reply, or when the tag bytes start with NUL or hold only
        /// trailing white space.
        /// </summary>
        string m_LongTag = "";
        /// <summary>
        /// Null when the response is invalid; otherwise 5 bytes.
        /// </summary>
        byte[] m_LongAddress = null;
        #endregion

        #region constructor / destructor
        internal CHARTCmd84(CWTracer tracer, ZenbeFen.Communication.Hart.HARTTransactionInfo hinfo)
            : base(tracer, hinfo)
        {
            if (this.ValidResponse)
            {
                byte[] barr = new byte[2];
                int pos = 0;
                //if the response is wrong the calling object get this information
                if (hinfo.DataResponse == null)
                {
                    this.SetErrorMsg("No data response");
                    return;
                }
                else if (hinfo.DataResponse.Length < 13)
                {
                    this.SetErrorMsg("Invalid response length");
                    return;
                }
                // Length 13 covers the fixed offsets 0 to 11 and at least one tag byte at offset
                // 12. On a little-endian host, offsets 0 and 1 holding 0x00, 0x05 give index 5.
                barr[0] = hinfo.DataResponse[1];
                barr[1] = hinfo.DataResponse[0];
                this.m_SubDeviceIndex = BitConverter.ToUInt16(barr, 0);

                this.m_IOCard = hinfo.DataResponse[2];
                this.m_Channel = hinfo.DataResponse[3];

                barr[0] = hinfo.DataResponse[5];
                barr[1] = hinfo.DataResponse[4];
                this.m_ManufacturerId = BitConverter.ToUInt16(barr, 0);

                barr[0] = hinfo.DataResponse[7];
                barr[1] = hinfo.DataResponse[6];
                this.m_ExpandedDeviceTypeCode = BitConverter.ToUInt16(barr, 0);

                // Bytes 8 to 10 go into the upper three bytes of a 4-byte buffer with a zero in
                // barr[0]; on a little-endian host, offsets 8, 9, 10 = 0x01, 0x02, 0x03 yield
                // 0x01020300.
                barr = new byte[4];
                barr[0] = 0;
                barr[1] = hinfo.DataResponse[10];
                barr[2] = hinfo.DataResponse[9];
                barr[3] = hinfo.DataResponse[8];
                this.m_DeviceID = BitConverter.ToUInt32(barr, 0);

                this.m_UniversalCommandRevision = hinfo.DataResponse[11];
                // Decodes every byte from offset 12 to the end as windows-1252, one character per
                // byte.
                this.m_LongTag = System.Text.Encoding.GetEncoding("windows-1252").GetString(hinfo.DataResponse, 12, hinfo.DataResponse.Length-12);
                // A NUL ends the tag: text after the first NUL is dropped, a NUL at position 0
                // gives an empty tag, and -1 (no NUL) keeps the whole text.
                pos = m_LongTag.IndexOf("\0");
                if (pos > 0)
                {
                    this.m_LongTag = m_LongTag.Substring(0, pos);
                }
                else if (pos == 0)
                {
                    this.m_LongTag = "";
                }
                // TrimEnd with an empty character array removes trailing white space, so space
                // padding is stripped as well.
                this.m_LongTag = m_LongTag.TrimEnd(new char[0]);

                // The long address reuses offsets 6 to 10, the same bytes that form the expanded
                // type code and the device id.
                this.m_LongAddress = new byte[5];
                for (int i = 0; i < 5; i++)
                {
                    this.m_LongAddress[i] = hinfo.DataResponse[6 + i];
                }
            }
        }
        #endregion


        #region internal methods
        #endregion

        #region internal property access methods
        #endregion

        #region public property access methods
        public ushort SubDeviceIndex
        {
            get
            {
                return this.m_SubDeviceIndex;
            }
        }
        public byte IOCard
        {
            get
            {
                return this.m_IOCard;
            }
        }
        public byte Channel
        {
            get
            {
                return this.m_Channel;
            }
        }
        public ushort ManufacturerId
        {
            get
            {
                return this.m_ManufacturerId;
            }
        }
        public ushort ExpandedDeviceTypeCode
        {
            get
            {
                return this.m_ExpandedDeviceTypeCode;
            }
        }
        public uint DeviceID
        {
            get
            {
                return this.m_DeviceID;
            }
        }
        public byte UniversalCommandRevision
        {
            get
            {
                return this.m_UniversalCommandRevision;
            }
        }
        public string LongTag
        {
            get
            {
                return this.m_LongTag;
            }
        }
        public byte[] LongAddress
        {
            get
            {
                return this.m_LongAddress;
            }
        }
        #endregion
    }
    #endregion

    #region CChannelConnectHelper
    /// <summary>
    /// Drives a command 84 scan for one channel to resolve queued connect requests.
    /// AddConnectRequest queues a request and starts the scan when idle. Each reply arrives in
    /// OnTransactionResponse, which records the sub-device, passes card, channel and address to
    /// requests whose long tag matches, and asks for the next index. When a reply is invalid,
    /// requests whose DeviceLongAddress is set are accepted with the collected sub-device list and
    /// the rest are refused.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CChannelConnectHelper : IDisposable, ZenbeFen.Communication.ITransactionCallback
    {
        #region enumerations       
        /// <summary>
        /// Idle: no scan is running and the index is -1. DeviceSearch: the scan is running and
        /// command 84 replies are accepted.
        /// </summary>
        enum enumConnectHelperState
        {
            Idle = 0,
            DeviceSearch
        }
        #endregion
       
        #region private variables
        #region management variables
        private int m_Disposed = 0;
        private CWTracer m_Tracer = null;
        #endregion
        #region caller
        /// <summary>
        /// Receives the accept and refuse decisions for each connect request.
        /// </summary>
        private CDDFDTFrameworkChannel m_Channel = null;
        /// <summary>
        /// Obtained with an "as" cast, so it is null if the channel's comm module is another type;
        /// queuing a transaction then throws, and the catch blocks trace it.
        /// </summary>
        private DDFDTFrameWorkComm m_Comm = null;
        #endregion
        #region state variables
        private enumConnectHelperState m_State = enumConnectHelperState.Idle;
        #endregion
        #region connect management variables
        /// <summary>
        /// Holds CChannelConnectHelperDataItem objects; additions and the copy-and-clear steps lock
        /// its SyncRoot, and channel calls then work on the copy outside the lock.
        /// </summary>
        private System.Collections.ArrayList m_PendingConnectRequests = null;
        /// <summary>
        /// The index last requested with command 84; -1 while idle.
        /// </summary>
        private int m_CurrentListIndex = -1;
        /// <summary>
        /// Wrap limit for the index; set to 0x7FFF when a scan starts and not changed by any reply,
        /// so the index returns to 0 after 0x7FFE.
        /// </summary>
        private int m_ListNumberDevices = 0;
        /// <summary>
        /// Collects a CChannelSubDevice for every valid reply of the current scan; SetState(Idle)
        /// replaces it with a new list instead of clearing it.
        /// </summary>
        private System.Collections.ArrayList m_SubDeviceList = null;
        #endregion
        #endregion

        #region constructor / destructor
        /// <summary>
        /// Reads the tracer and comm module through the channel, so channel and its DTMModule must
        /// be non-null.
        /// </summary>
        internal CChannelConnectHelper(CDDFDTFrameworkChannel channel)
        {
            this.m_Tracer = channel.DTMModule.Tracer;
            this.m_Channel = channel;
            this.m_Comm = channel.CommModule as DDFDTFrameWorkComm;
            this.m_PendingConnectRequests = new System.Collections.ArrayList();
            this.m_SubDeviceList = new System.Collections.ArrayList();
        }
        ~CChannelConnectHelper()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            if (System.Threading.Interlocked.Exchange(ref this.m_Disposed, 1) == 0)
            {
                if (this.Dispose(true))
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// On explicit disposal both lists are cleared first; both paths then drop every reference
        /// the helper holds.
        /// </summary>
        protected virtual bool Dispose(bool disposing)
        {
            bool bret = false;

            if (disposing)
            {
                bret = true;
                if (this.m_PendingConnectRequests != null)
                {
                    this.m_PendingConnectRequests.Clear();
                }
                if (this.m_SubDeviceList != null)
                {
                    this.m_SubDeviceList.Clear();
                }
            }
            else
            {
                bret = true;
            }

            if (bret)
            {
                this.m_Tracer = null;
                this.m_Channel = null;
                this.m_Comm = null;
                this.m_PendingConnectRequests = null;
                this.m_SubDeviceList = null;
            }

            return bret;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Advances the scan one step. From Idle it starts at index 0; from DeviceSearch it moves
        /// to the next index, or returns to Idle when nothing is pending. Each step queues one
        /// command 84 transaction, and its reply comes back through OnTransactionResponse, which
        /// calls this method again.
        /// </summary>
        private void ReadNextListEntry()
        {
            try
            {
                this.Tracer.TraceIn();

                switch (m_State)
                {
                    case enumConnectHelperState.Idle:
                        if (m_PendingConnectRequests.Count > 0)
                        {
                            byte[] barr = new byte[2];
                            byte[] uid = null;
                            // The reply handler accepts command 84 only in DeviceSearch, so the
                            // state is set before the transaction is queued.
                            this.SetState(enumConnectHelperState.DeviceSearch);
                            //start searching for device 
                            m_CurrentListIndex = 0;
                            // Upper bound for the index before it wraps to 0.
                            m_ListNumberDevices = 0x7FFF;
                            uid = BitConverter.GetBytes((UInt16)m_CurrentListIndex);

                            // Sends the index most significant byte first. Example: index 300 is
                            // 0x012C; GetBytes on a little-endian host gives 0x2C, 0x01, and the
                            // swap sends 0x01, 0x2C.
                            barr[0] = uid[1];
                            barr[1] = uid[0];
                            // A false return means the transaction was not queued, so no reply
                            // will advance the scan; the helper returns to Idle and refuses
                            // everything pending.
                            if (!this.m_Comm.HARTAddTransaction(84, barr, this))
                            {
                                this.SetState(enumConnectHelperState.Idle);
                                RefuseAllPendingConnectRequests();
                            }
                        }
                        break;
                    case enumConnectHelperState.DeviceSearch:
                        // Incremented even when nothing is pending, but returning to Idle resets
                        // it to -1.
                        m_CurrentListIndex++;
                        if (m_PendingConnectRequests.Count > 0)
                        {
                            byte[] barr = new byte[2];
                            byte[] uid = null;

                            // Wraps back to 0 once the index reaches 0x7FFF, the limit set when
                            // the scan started.
                            if (m_CurrentListIndex >= m_ListNumberDevices)
                            {
                                m_CurrentListIndex = 0;
                            }
                            uid = BitConverter.GetBytes((UInt16)m_CurrentListIndex);

                            barr[0] = uid[1];
                            barr[1] = uid[0];
                            if (!this.m_Comm.HARTAddTransaction(84, barr, this))
                            {
                                this.SetState(enumConnectHelperState.Idle);
                                RefuseAllPendingConnectRequests();
                            }
                        }
                        else
                        {
                            // No requests are left, so the scan stops without queuing another
                            // transaction.
                            this.SetState(enumConnectHelperState.Idle);
                        }
                        break;
                }

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                // Exceptions are traced and not rethrown, so TraceOut is skipped and the state
                // stays as it was when the exception occurred.
                this.Tracer.Exception(TRACE_MODULE.WGCOMM, ex);
            }
        }
        /// <summary>
        /// Takes every pending request out of the list under the lock, then refuses each one
        /// through the channel; clearing under the lock means this method refuses a request once,
        /// and the channel calls run without the lock held.
        /// </summary>
        private void RefuseAllPendingConnectRequests()
        {
            try
            {
                this.Tracer.TraceIn();
                //Check if there are not yet accepted connect
                System.Collections.ArrayList localpendings = null;
                CChannelConnectHelperDataItem ditem = null;
                lock (this.m_PendingConnectRequests.SyncRoot)
                {
                    //copy arraylist
                    localpendings = new System.Collections.ArrayList();
                    for (int i = 0; i < this.m_PendingConnectRequests.Count; i++)
                    {
                        // The list holds only items added by AddConnectRequest, all of type
                        // CChannelConnectHelperDataItem.
                        ditem = this.m_PendingConnectRequests[i] as CChannelConnectHelperDataItem;
                        localpendings.Add(ditem);
                    }
                    this.m_PendingConnectRequests.Clear();
                }
                for (int i = 0; i < localpendings.Count; i++)
                {
                    ditem = localpendings[i] as CChannelConnectHelperDataItem;
                    this.m_Channel.RefuseConnectRequest(ditem.ConnectInfo);
                }

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.WGCOMM, ex);
            }
        }

        #endregion
      
        #region internal property access methods
        /// <summary>
        /// Entering Idle also resets the index to -1 and starts a new, empty sub-device list;
        /// entering DeviceSearch changes only the state.
        /// </summary>
        private void SetState(enumConnectHelperState state)
        {
            this.m_State = state;
            switch (this.m_State)
            {
                case enumConnectHelperState.Idle:
                    this.m_CurrentListIndex = -1;
                    this.m_SubDeviceList= new System.Collections.ArrayList();
                    break;
            }
        }
        private CWTracer Tracer
        {
            get
            {
                return this.m_Tracer;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Queues the request with the current index (-1 if no scan is running) and starts the scan
        /// only when idle; a request added during a running scan is matched only against replies
        /// that arrive after it was added.
        /// </summary>
        public void AddConnectRequest(CWHARTGWChannelConnectInfo cinfo)
        {
            try
            {
                this.Tracer.TraceIn();

                CChannelConnectHelperDataItem ditem = null;
                ditem = new CChannelConnectHelperDataItem(cinfo, this.m_CurrentListIndex);
                lock (this.m_PendingConnectRequests.SyncRoot)
                {
                    this.m_PendingConnectRequests.Add(ditem);
                }
                if (this.m_State == enumConnectHelperState.Idle)
                {
                    //start the state machine ...
                    this.ReadNextListEntry();
                }

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.WGCOMM, ex);
            }
        }
        #endregion

        #region interface implementation
        /// <summary>
        /// Block state changes are ignored; only individual responses drive the scan.
        /// </summary>
        void ZenbeFen.Communication.ITransactionCallback.OnTransactionBlockStateChange(ZenbeFen.Communication.TransactionBlock TBlock, ZenbeFen.BaseDefinitions.TBLOCK_STATE blockState)
        {
        }
        /// <summary>
        /// Handles each finished transaction. A communication error, a command other than 84, or a
        /// command 84 reply outside DeviceSearch sets error, which returns the helper to Idle and
        /// refuses all pending requests.
        /// </summary>
        void ZenbeFen.Communication.ITransactionCallback.OnTransactionResponse(ZenbeFen.Communication.BaseTransactionInfo TInfo)
        {
            try
            {
                this.Tracer.TraceIn();
                bool error = false;

                // The cast gives null for other transaction types, and the next line then throws;
                // the catch traces it and the scan state is left unchanged.
                ZenbeFen.Communication.Hart.HARTTransactionInfo cmdInfo = TInfo as ZenbeFen.Communication.Hart.HARTTransactionInfo;
                if (cmdInfo.CommError != ZenbeFen.BaseDefinitions.COMM_ERROR.NO_COMM_ERROR)
                {
                    error = true;
                }
                else
                {
                    switch (cmdInfo.Command)
                    {
                        case 84:
                            //we should be in DeviceSearch state
                            error = (this.m_State != enumConnectHelperState.DeviceSearch);
                            if (!error)
                            {
                                // CHARTCmd84 checks the communication error and the reply length
                                // again; a reply that fails these checks stops the scan and
                                // settles all pending requests.
                                CHARTCmd84 cmd84 = new CHARTCmd84(this.Tracer, cmdInfo);
                                error = !cmd84.ValidResponse;
                                if (!error)
                                {
                                    // Every valid reply is recorded, with or without a tag, so
                                    // accepted requests later receive the whole list.
                                    this.m_SubDeviceList.Add(new CChannelSubDevice(cmd84.Channel, cmd84.IOCard, cmd84.LongAddress, cmd84.LongTag));
                                    // A reply with an empty tag cannot match any request by name.
                                    if (cmd84.LongTag != "")
                                    {
                                        //Search for the long tag in Pendings
                                        System.Collections.ArrayList localpendings = null;
                                        CChannelConnectHelperDataItem ditem = null;
                                        lock (this.m_PendingConnectRequests.SyncRoot)
                                        {
                                            //copy arraylist
                                            localpendings = new System.Collections.ArrayList();
                                            for (int i = 0; i < this.m_PendingConnectRequests.Count; i++)
                                            {
                                                ditem = this.m_PendingConnectRequests[i] as CChannelConnectHelperDataItem;
                                                // Only requests with no long address yet and with
                                                // exactly equal, case-sensitive tag text are
                                                // updated; matched requests stay in the pending
                                                // list.
                                                if ((ditem.ConnectInfo.DeviceLongAddress == null) && (ditem.ConnectInfo.LongTag == cmd84.LongTag))
                                                {
                                                    localpendings.Add(ditem);
                                                }
                                            }
                                        }
                                        for (int i = 0; i < localpendings.Count; i++)
                                        {
                                            ditem = localpendings[i] as CChannelConnectHelperDataItem;
                                            // Runs outside the lock, on the copied matches.
                                            ditem.ConnectInfo.SetIOCardAndChannel(cmd84.IOCard, cmd84.Channel, cmd84.LongAddress);
                                        }
                                    }
                                }
                                // A valid reply continues with the next index; otherwise the
                                // pending requests are settled at once.
                                if (!error)
                                {
                                    this.ReadNextListEntry();
                                }
                                else
                                {
                                    //refuse all pending connect requests...
                                    //copy pending connections
                                    CChannelConnectHelperDataItem[] ditemarr = null;
                                    lock (this.m_PendingConnectRequests.SyncRoot)
                                    {
                                        // ToArray with the item type copies the list into a typed
                                        // array; clearing under the same lock keeps a request from
                                        // being settled twice.
                                        ditemarr = (CChannelConnectHelperDataItem[])this.m_PendingConnectRequests.ToArray(typeof(CChannelConnectHelperDataItem));
                                        this.m_PendingConnectRequests.Clear();
                                    }
                                    foreach (CChannelConnectHelperDataItem ditem in ditemarr)
                                    {
                                        // A request whose DeviceLongAddress is still null is
                                        // refused; one with an address set is given the sub-device
                                        // list and accepted.
                                        if (ditem.ConnectInfo.DeviceLongAddress == null)
                                        {
                                            this.m_Channel.RefuseConnectRequest(ditem.ConnectInfo);
                                        }
                                        else
                                        {
                                            // Handed over before SetState(Idle) runs below; that
                                            // call assigns a new list to the field and does not
                                            // clear this one.
                                            ditem.ConnectInfo.SetSubDeviceList(this.m_SubDeviceList);
                                            this.m_Channel.AcceptConnectRequest(ditem.ConnectInfo);
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            error = true;
                            break;
                    }
                }
                // After the accept/refuse loop the pending list is already empty, so in that case
                // this refuse call finds nothing left.
                if (error)
                {
                    this.SetState(enumConnectHelperState.Idle);
                    this.RefuseAllPendingConnectRequests();
                }

                this.Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.WGCOMM, ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Pairs a connect request with the scan index current when it was queued.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CChannelConnectHelperDataItem : IDisposable
    {
        #region private variables
        private int m_Disposed = 0;
        private CWHARTGWChannelConnectInfo m_ConnectInfo = null;
        /// <summary>
        /// -1 when the request was queued while the helper was idle.
        /// </summary>
        private int m_StartListIndex = -1;
        #endregion

        #region constructor / destructor
        internal CChannelConnectHelperDataItem(CWHARTGWChannelConnectInfo connectinfo, int startlistindex)
        {
            this.m_ConnectInfo = connectinfo;
            this.m_StartListIndex = startlistindex;
        }
        ~CChannelConnectHelperDataItem()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            if (System.Threading.Interlocked.Exchange(ref this.m_Disposed, 1) == 0)
            {
                if (this.Dispose(true))
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Returns true on both paths and drops the connect info reference; the connect info object
        /// itself is not disposed here.
        /// </summary>
        protected virtual bool Dispose(bool disposing)
        {
            bool bret = false;

            if (disposing)
            {
                bret = true;

            }
            else
            {
                bret = true;
            }

            if (bret)
            {
                this.m_ConnectInfo = null;

            }

            return bret;
        }
        #endregion

        #region public property access methods
        public CWHARTGWChannelConnectInfo ConnectInfo
        {
            get
            {
                return this.m_ConnectInfo;
            }
        }
        public int StartListIndex
        {
            get
            {
                return this.m_StartListIndex;
            }
        }
        #endregion
    }
    #endregion
}
