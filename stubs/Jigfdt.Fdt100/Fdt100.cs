// Stand-in for the FDT 1.2 interop library "Jigfdt.Fdt100" (outside code, no package is served):
// the FDT 1.2 COM interfaces between a frame application, a DTM, its channels and its ActiveX
// screens, as .NET interfaces. Only the members the DTM, its library (CWGenericBase) and a frame
// use. The XML documents passed through them are plain forms, each described at its method; the
// HART transaction documents are described at the top of the DTM's converter file
// (DDFDTFrameWork/CWHARTGWXmlConverter.cs). How a frame drives a DTM, call by call, is
// at the top of stubs/CWGenericBase/CWBaseDTM.cs.
using System.IO;

namespace Jigfdt.Fdt100
{
    #region DTM side (implemented by the DTM)

    /// <summary>The main interface of a DTM.</summary>
    public interface IDtm
    {
        /// <summary>First call after creation: the DTM's system tag (its name in the project) and the frame.</summary>
        bool Environment(string systemTag, IFdtContainer container);

        /// <summary>
        /// A new instance: the DTM creates its default data set. deviceType: null, "" or the
        /// name of one of the device types of the information (GetInformation).
        /// </summary>
        bool InitNew(string deviceType);

        /// <summary>The DTM finishes its setup (after InitNew or Load); userInfo may be null.</summary>
        bool Config(string userInfo);

        /// <summary>The parent's communication (the channel the DTM hangs on); null takes it away.</summary>
        bool SetCommunication(IFdtCommunication communication);

        /// <summary>The user interface language as a Windows locale id (0x0409 English US).</summary>
        bool SetLanguage(int languageId);

        /// <summary>
        /// The DTM's functions: &lt;FDT&gt;&lt;DtmFunctions&gt;&lt;Function functionId="4"
        /// name="…" label="…" applicationId="…" status="enabled|disabled" features="PRINT, FORMVIEW"
        /// progId="…" dataset="…"/&gt;…&lt;/DtmFunctions&gt;&lt;/FDT&gt;. operationPhase is not used.
        /// </summary>
        string GetFunctions(int operationPhase);

        /// <summary>
        /// Opens a function: functionCall is &lt;FDT&gt;&lt;FunctionCall functionId="4"/&gt;&lt;/FDT&gt;
        /// (any element with a functionId attribute will do). The DTM asks the frame to open the
        /// function's screen (IFdtActiveX.OpenActiveXControlRequest) and reports the end through
        /// IDtmEvents.OnInvokedFunctionFinished.
        /// </summary>
        bool InvokeFunctionRequest(string invokeId, string functionCall);

        /// <summary>Whether the DTM may open dialogs of its own (file dialogs and the like).</summary>
        bool PrivateDialogEnabled(bool enabled);

        /// <summary>Last call: the DTM goes offline and releases everything.</summary>
        bool Release();
    }

    /// <summary>FDT 1.2.1 additions to IDtm.</summary>
    public interface IDtm2
    {
        /// <summary>As IDtm.Environment, with the frame's user information.</summary>
        bool Environment2(string systemTag, IFdtContainer container, string userInfo);

        /// <summary>The label the frame shows for the DTM.</summary>
        bool SetSystemGuiLabel(string label);
    }

    /// <summary>Information about the DTM and the device types it serves.</summary>
    public interface IDtmInformation
    {
        /// <summary>
        /// &lt;FDT&gt;&lt;DtmInfo name vendor version date access&gt;&lt;SchemaPath
        /// busCategory path/&gt;…&lt;DtmDeviceType name vendor version …&gt;&lt;Language
        /// id/&gt;…&lt;BusCategory busCategory name commType/&gt;…&lt;/DtmDeviceType&gt;…&lt;/DtmInfo&gt;&lt;/FDT&gt;.
        /// request is not used.
        /// </summary>
        string GetInformation(string request);
    }

    /// <summary>The DTM's parameters (identity, tag, bus address).</summary>
    public interface IDtmParameter
    {
        /// <summary>
        /// &lt;FDT xmlns="x-schema:DTMParameterSchema.xml" xmlns:fdt="x-schema:FDTDataTypesSchema.xml"&gt;
        /// &lt;DtmDevice fdt:tag="…"&gt;&lt;DtmDeviceType&gt;&lt;fdt:VersionInformation name vendor
        /// version date/&gt;&lt;fdt:BusCategories&gt;&lt;fdt:BusCategory busCategory name/&gt;…&lt;/fdt:BusCategories&gt;&lt;/DtmDeviceType&gt;
        /// &lt;BusInformation&gt;&lt;SlaveAddress slaveAddress="0"/&gt;&lt;/BusInformation&gt;
        /// &lt;ExportedVariables&gt;&lt;fdt:DtmVariables&gt;&lt;fdt:DtmVariables name="FdtHartExtension"&gt;&lt;fdt:DtmVariable
        /// name="activeProtocolId"&gt;&lt;fdt:Value&gt;&lt;fdt:Variant&gt;&lt;fdt:EnumeratorVariable&gt;&lt;fdt:Variable&gt;&lt;fdt:EnumeratorEntry
        /// index="0" name="HART Basic"/&gt;…&lt;/ExportedVariables&gt;&lt;/DtmDevice&gt;&lt;/FDT&gt;.
        /// parameterPath "FDT" (or empty) is the whole document.
        /// </summary>
        string GetParameters(string parameterPath);

        /// <summary>
        /// Takes over fdt:tag, slaveAddress and the EnumeratorEntry index of activeProtocolId (the
        /// HART protocol the DTM speaks with its parent: 0 HART, 3 HART RS485, 5 HART-IP) from a
        /// document of the GetParameters form.
        /// </summary>
        bool SetParameters(string parameterPath, string xmlDocument);
    }

    /// <summary>Upload from and download to the device.</summary>
    public interface IDtmOnlineParameter
    {
        /// <summary>Starts an upload (connecting first if needed); the end comes as IDtmEvents.OnUploadFinished.</summary>
        bool UploadRequest(string invokeId);

        /// <summary>Starts a download (connecting first if needed); the end comes as IDtmEvents.OnDownloadFinished.</summary>
        bool DownloadRequest(string invokeId);

        /// <summary>Cancels a running upload or download.</summary>
        bool CancelAction(string invokeId);
    }

    /// <summary>Print documents of the DTM's functions.</summary>
    public interface IDtmDocumentation
    {
        /// <summary>The document of a function (functionCall as for InvokeFunctionRequest); "" if there is none.</summary>
        string GetDocumentation(string functionCall);
    }

    /// <summary>Which ActiveX control shows a function.</summary>
    public interface IDtmActiveXInformation
    {
        /// <summary>The control's class GUID for the function (functionCall as for InvokeFunctionRequest).</summary>
        string GetActiveXGuid(string functionCall);

        /// <summary>The control's ProgId for the function (functionCall as for InvokeFunctionRequest).</summary>
        string GetActiveXProgId(string functionCall);
    }

    /// <summary>The channels of a DTM that has children (gateways, multiplexers).</summary>
    public interface IDtmChannel
    {
        IFdtChannel[] GetChannels();
    }

    /// <summary>An ActiveX screen of a DTM (implemented by the control the frame creates).</summary>
    public interface IDtmActiveXControl
    {
        /// <summary>Connects the control to its DTM for the function call.</summary>
        bool Init(IDtm dtm, string invokeId, string functionCall);

        /// <summary>The control is about to be closed.</summary>
        bool PrepareToRelease();
    }

    /// <summary>
    /// Persistence of a DTM instance (the COM IPersistStreamInit an FDT 1.2 frame uses, in managed
    /// form): InitNew for a new instance, Load for a stored one, Save to store it.
    /// </summary>
    public interface IPersistStreamInit
    {
        void InitNew();

        void Load(Stream stream);

        void Save(Stream stream);
    }

    #endregion

    #region Communication (IFdtCommunication: implemented by a parent; events: by the child's communication)

    /// <summary>The communication a parent (a frame's channel, a gateway DTM's channel) offers its child.</summary>
    public interface IFdtCommunication
    {
        /// <summary>
        /// The protocols: &lt;FDT xmlns="x-schema:FDTCommunicationSchema.xml"
        /// xmlns:fdt="x-schema:FDTDataTypesSchema.xml"&gt;&lt;fdt:BusCategories&gt;&lt;fdt:BusCategory
        /// busCategory="036D1498-387B-11D4-86E1-00E0987270B9"/&gt;…&lt;/fdt:BusCategories&gt;&lt;/FDT&gt;.
        /// </summary>
        string GetSupportedProtocols();

        /// <summary>Asks for a connection; the answer comes as callBack.OnConnectResponse(invokeId, …).</summary>
        bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame);

        /// <summary>Ends a connection; the answer comes as OnDisconnectResponse(invokeId, …).</summary>
        bool DisconnectRequest(string invokeId, string communicationReference);

        /// <summary>Sends one transaction (the document names the connection); the answer comes as OnTransactionResponse(invokeId, …).</summary>
        bool TransactionRequest(string invokeId, string fieldbusFrame);

        /// <summary>Drops a connection without answer.</summary>
        void Abort(string communicationReference);
    }

    /// <summary>The answers of a communication, implemented by the one that asked.</summary>
    public interface IFdtCommunicationEvents
    {
        void OnConnectResponse(string invokeId, string response);

        void OnDisconnectResponse(string invokeId, string response);

        void OnTransactionResponse(string invokeId, string response);

        /// <summary>The parent dropped the connection.</summary>
        void OnAbort(string communicationReference);
    }

    #endregion

    #region Channel (implemented by a DTM's channel)

    /// <summary>A channel of a DTM: children hang on it and communicate through it (IFdtCommunication).</summary>
    public interface IFdtChannel
    {
        /// <summary>
        /// &lt;FDT&gt;&lt;Channel name="…" channelPath="…" systemTag="…"&gt;&lt;BusCategory
        /// busCategory="…"/&gt;…&lt;/Channel&gt;&lt;/FDT&gt;; the arguments are not used.
        /// </summary>
        string GetChannelParameters(string parameterPath, string protocolId);
    }

    /// <summary>The children of a channel.</summary>
    public interface IFdtChannelSubTopology
    {
        /// <summary>Scans the devices behind the channel; the answer comes as IDtmEvents.OnScanResponse.</summary>
        bool ScanRequest(string invokeId);

        bool ValidateAddChild(string childSystemTag);

        bool OnAddChild(string childSystemTag);

        bool ValidateRemoveChild(string childSystemTag);

        bool OnRemoveChild(string childSystemTag);
    }

    /// <summary>FDT 1.2.1 scan of a channel, with a request document; the answer comes as IDtmEvents.OnScanResponse.</summary>
    public interface IFdtChannelScan
    {
        bool ScanRequest(string invokeId, string request);

        bool CancelAction(string invokeId);
    }

    #endregion

    #region Frame side (implemented by the frame; the DTM gets them from the container)

    /// <summary>
    /// The frame object handed to the DTM in Environment; the DTM asks it for IDtmEvents,
    /// IFdtTopology and IFdtActiveX (whichever it implements).
    /// </summary>
    public interface IFdtContainer
    {
    }

    /// <summary>What a DTM tells its frame.</summary>
    public interface IDtmEvents
    {
        void OnErrorMessage(string systemTag, string errorMessage);

        /// <summary>Progress of an action: percent 0..100, show false ends the display.</summary>
        void OnProgress(string systemTag, string title, short percent, bool show);

        void OnUploadFinished(string systemTag, string invokeId, bool success);

        void OnDownloadFinished(string systemTag, string invokeId, bool success);

        /// <summary>The function list changed; the frame asks GetFunctions again.</summary>
        void OnFunctionChanged(string systemTag);

        void OnOnlineStateChanged(string systemTag, bool online);

        /// <summary>The answer to a channel scan (either scan interface), with the scan's invoke id.</summary>
        void OnScanResponse(string systemTag, string invokeId, string response);

        void OnInvokedFunctionFinished(string systemTag, string invokeId, bool success);
    }

    /// <summary>The project tree of the frame.</summary>
    public interface IFdtTopology
    {
        /// <summary>
        /// The children of a DTM: &lt;DtmSystemTagList&gt;&lt;DtmSystemTag systemTag="…"
        /// channelPath="…"/&gt;…&lt;/DtmSystemTagList&gt; (channelPath: the channel they hang on).
        /// </summary>
        string GetChildNodes(string systemTag);

        /// <summary>The DTM of a system tag; each call is paired with ReleaseDtmForSystemTag.</summary>
        IDtm GetDtmForSystemTag(string systemTag);

        bool ReleaseDtmForSystemTag(string systemTag);
    }

    /// <summary>The frame's side of ActiveX screens.</summary>
    public interface IFdtActiveX
    {
        /// <summary>The DTM asks the frame to open the screen of a function (functionCall as for InvokeFunctionRequest).</summary>
        bool OpenActiveXControlRequest(string systemTag, string functionCall);
    }

    #endregion
}
