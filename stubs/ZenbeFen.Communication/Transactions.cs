// Stand-in for the communication library ZenbeFen.Communication (outside code, no package is
// served): the transaction objects a DTM sends through its FDT communication (transaction info,
// its context, blocks and queues of them, the callback that gets their answers) and the base
// classes of the XML converters and connect infos. Only what the callers use.
using System;
using System.Collections.Generic;
using Jigfdt.Fdt100;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Tracer;

namespace ZenbeFen.Communication
{
    /// <summary>Gets the answers of transactions and the state changes of their blocks.</summary>
    public interface ITransactionCallback
    {
        void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);

        /// <summary>One transaction of a block is done: answered, or with its CommError set.</summary>
        void OnTransactionResponse(BaseTransactionInfo TInfo);
    }

    /// <summary>
    /// What the sender of a transaction needs to route its answer back: the invoke id and the
    /// connection it came from. Protocols and DTMs derive their own.
    /// </summary>
    public class BaseContextInfo
    {
        public BaseContextInfo()
        {
        }

        public BaseContextInfo(string originInvokeId, string commRef)
        {
            OriginInvokeId = originInvokeId;
            CommRef = commRef;
        }

        /// <summary>The invoke id of the request this transaction serves.</summary>
        public string OriginInvokeId { get; set; }

        /// <summary>The connection (communication reference) the request came from.</summary>
        public string CommRef { get; set; }
    }

    /// <summary>One transaction: request, answer, error and the block that runs it.</summary>
    public class BaseTransactionInfo
    {
        public BaseTransactionInfo(string invokeId, string commRef)
        {
            InvokeID = invokeId;
            CommRef = commRef;
        }

        /// <summary>Identifies the transaction towards the communication.</summary>
        public string InvokeID { get; set; }

        /// <summary>The connection the transaction goes through.</summary>
        public string CommRef { get; set; }

        public COMM_ERROR CommError { get; set; }

        /// <summary>The sender's routing information (may be null).</summary>
        public BaseContextInfo ContextInfo { get; set; }

        /// <summary>The block that runs the transaction (set when it is queued).</summary>
        public TransactionBlock TBlock { get; set; }
    }

    /// <summary>Transactions to run as one block (a validation, an upload).</summary>
    public class TransactionQueue : Queue<BaseTransactionInfo>
    {
    }

    /// <summary>
    /// A block of transactions run one after the other by a transaction manager, with one
    /// callback and one result.
    /// </summary>
    public class TransactionBlock
    {
        private readonly List<BaseTransactionInfo> _transactions;

        public TransactionBlock(TRANSACTION_TYPE type, IEnumerable<BaseTransactionInfo> transactions, ITransactionCallback callback)
        {
            Type = type;
            Callback = callback;
            _transactions = new List<BaseTransactionInfo>(transactions);
            foreach (BaseTransactionInfo info in _transactions)
            {
                info.TBlock = this;
            }
            BlockResult = BLOCK_RESULT.BLOCK_RESULT_OK;
            State = TBLOCK_STATE.TBLOCK_QUEUED;
        }

        public TRANSACTION_TYPE Type { get; private set; }

        /// <summary>OK until a transaction fails or a callback sets it to ERROR.</summary>
        public BLOCK_RESULT BlockResult { get; set; }

        public TBLOCK_STATE State { get; internal set; }

        public ITransactionCallback Callback { get; private set; }

        /// <summary>The invoke id of the action the block serves (upload, download), if any.</summary>
        public string ActionInvokeId { get; set; }

        public IList<BaseTransactionInfo> Transactions
        {
            get { return _transactions.AsReadOnly(); }
        }

        /// <summary>Called once when the block has ended (finished or aborted), after the callback.</summary>
        public Action<TransactionBlock> Completed { get; set; }
    }

    #region XML converters and connect infos

    /// <summary>
    /// A DTM's own connection to its parent, as its XML converter writes and reads it.
    /// </summary>
    public class BaseCommConnectInfo
    {
        public BaseCommConnectInfo(string invokeId, string protocolId)
        {
            InvokeId = invokeId;
            ProtocolId = protocolId;
        }

        public string InvokeId { get; private set; }

        public string ProtocolId { get; private set; }

        /// <summary>The connection's reference, from the parent's connect answer.</summary>
        public string CommRef { get; set; }

        /// <summary>Whether the parent accepted the connection.</summary>
        public bool Result { get; set; }
    }

    /// <summary>
    /// Writes a DTM's requests to its parent as FDT documents (connect, disconnect, transactions)
    /// and reads the parent's answers. Each protocol has its own.
    /// </summary>
    public abstract class BaseCommXMLConverter
    {
        protected BaseCommXMLConverter(CWTracer tracer)
        {
            Tracer = tracer;
        }

        public CWTracer Tracer { get; private set; }

        /// <summary>The protocol (bus category id) the converter speaks.</summary>
        public abstract string ProtocolId { get; }

        /// <summary>The fieldbus frame of IFdtCommunication.ConnectRequest.</summary>
        public abstract string ConvertConnectRequest(BaseCommConnectInfo CInfo);

        /// <summary>Reads a connect answer into the connect info (Result, CommRef); false if it can't be read.</summary>
        public abstract bool ConvertConnectResponse(string response, BaseCommConnectInfo CInfo);

        /// <summary>The document of IFdtCommunication.TransactionRequest for the transaction.</summary>
        public abstract string ConvertTransactionRequest(BaseTransactionInfo TInfo);

        /// <summary>Reads a transaction answer into the transaction; false if it can't be read.</summary>
        public abstract bool ConvertTransactionResponse(string response, BaseTransactionInfo TInfo);
    }

    /// <summary>A child's connection through a channel, as the channel's converter read it.</summary>
    public class BaseChannelConnectInfo
    {
        public BaseChannelConnectInfo(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fieldbusFrameRequest)
        {
            Callback = callback;
            InvokeId = invokeId;
            ProtocolId = protocolId;
            FieldbusFrameRequest = fieldbusFrameRequest;
        }

        /// <summary>The child's communication events (where its answers go).</summary>
        public IFdtCommunicationEvents Callback { get; private set; }

        /// <summary>The invoke id of the connect request.</summary>
        public string InvokeId { get; private set; }

        public string ProtocolId { get; private set; }

        /// <summary>The child's connect document.</summary>
        public string FieldbusFrameRequest { get; private set; }

        /// <summary>The connection's reference, given by the channel.</summary>
        public string CommRef { get; set; }
    }

    /// <summary>
    /// Reads a child's requests to a channel (connect, transactions) and writes the channel's
    /// answers. Each protocol has its own.
    /// </summary>
    public abstract class BaseChannelXMLConverter
    {
        protected BaseChannelXMLConverter(CWTracer tracer, string protocolId)
        {
            Tracer = tracer;
            ProtocolId = protocolId;
        }

        public CWTracer Tracer { get; private set; }

        /// <summary>The protocol (bus category id) the converter speaks.</summary>
        public string ProtocolId { get; private set; }

        /// <summary>Reads a child's connect request; null if it can't be read.</summary>
        public abstract BaseChannelConnectInfo ConvertConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fieldbusFrame);

        public abstract string ConvertConnectResponse(BaseChannelConnectInfo CInfo, bool bResult);

        public abstract string ConvertDisconnectResponse(string commRef, bool bResult);

        /// <summary>Reads a child's transaction request; null if it can't be read.</summary>
        public abstract BaseTransactionInfo ConvertTransactionRequest(string fieldbusFrame);

        public abstract string ConvertTransactionResponse(BaseTransactionInfo TInfo);
    }

    #endregion
}
