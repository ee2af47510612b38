/*
 * Implements a gateway channel that carries HART requests from child devices to the connected
 * gateway and returns the answers. A child request is rewritten into a command 77 (0x4d) request
 * addressed by the child's IO card, channel and long address. It is submitted through
 * DDFDTFrameWorkComm with this channel as callback. The reply is unpacked in
 * ITransactionCallback.OnTransactionResponse and handed to the child's callback.
 * CWHARTGWContextInfo on the outgoing transaction carries the child's invoke id, communication
 * reference and original addressing across this round trip. Accepted connect requests go to a
 * connect helper and scans to a scan helper. Children being added are checked by bus category and
 * get their protocol and addressing parameters rewritten.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication;
using ZenbeFen.Tracer;
using ZenbeFen.Communication.Hart;
using DeviceDriverAccess;

using Jigfdt.Fdt100;
using CWGenericBase;



namespace DDFDTFrameWork
{
    /// <summary>
    /// Class CDDFDTFrameworkChannel
    /// This class inherits <see cref="T:CWGenericBase.CWChannel" /> and routes HART related communication
    /// of its child devices through the gateway.
    /// </summary>
    [ComVisible(true)]
    public class CDDFDTFrameworkChannel:CWChannel, ITransactionCallback, IFdtChannelScan
    {
        /// <summary>
        /// Pieces of an XPath that BusCategoryFits joins around a bus category id to find a
        /// required communication type entry for that category.
        /// </summary>
        const string _CommunicationTypeSubPathPrefix = "[@busCategory='";
        const string _CommunicationTypeSubPathPostfix = "']/fdt:CommunicationTypeEntry[@communicationType='required']";
        /// <summary>
        /// Selects every bus category the child DTM declares.
        /// </summary>
        const string _BuscategoryPath = "//x:FDT/fdt:DtmDeviceType/fdt:BusCategories/fdt:BusCategory";
        /// <summary>
        /// Enumerator index and name pairs that SetChildParameters writes into the child's
        /// activeProtocolId and addressingMode entries.
        /// </summary>
        public const string _HartWirelessProtocolIdIndex = "2";
        const string _AddressingModeLongTagIndex = "2";
        const string _AddressingModeLongTagName = "longTag";

        /// <summary>
        /// Created in the constructor and disposed in Dispose. Accepted connect requests are handed
        /// to it.
        /// </summary>
        CChannelConnectHelper m_ConnectHelper = null;
        /// <summary>
        /// Created by the first scan request of either kind and then reused for later scans.
        /// </summary>
        CChannelScanHelper m_ScanHelper = null;

        // --------------------------------------------------------
        // constructors and destructors
        // --------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DDFDTFrameWork.CDDFDTFrameworkChannel" /> class.
        /// </summary>
        /// <param name="strChannelName">Name of the channel.</param>
        /// <param name="uDTMModule">The DTM module.</param>
        /// <param name="uCommunicationModule">The communication module.</param>
        /// <param name="uBOModule">The business object module.</param>
        /// <param name="astrSupportedProtocols">The supported protocols.</param>
        public CDDFDTFrameworkChannel(string strChannelName, CWGenericBase.CWBaseDTM uDTMModule, CWGenericBase.CWBaseComm uCommunicationModule, CWGenericBase.CWBaseBusinessObject uBOModule, string [] astrSupportedProtocols)
            :base(strChannelName, uDTMModule, uCommunicationModule, uBOModule, false, astrSupportedProtocols)
        {
            // The channel starts with the converter for 036D1498-387B-11D4-86E1-00E0987270B9.
            // HandleIFdtCommunication_ConnectRequest replaces it when a child connects with a
            // different protocol id.
            this.SetXMLConverter = new CWHARTGWChannelXmlConverter(this.DTMModule.Tracer, "036D1498-387B-11D4-86E1-00E0987270B9");
            m_ConnectHelper = new CChannelConnectHelper(this);
        }

        
        // --------------------------------------------------------
        // overridables and overrides Handlers for IFdtHART- interface
        // --------------------------------------------------------

        protected override void Dispose(bool Disposing)
        {
            // The helper is disposed only on an explicit dispose, but the reference is dropped in
            // both cases.
            if (Disposing && (null != m_ConnectHelper))
            {
                m_ConnectHelper.Dispose();
            }
            m_ConnectHelper = null;
            base.Dispose(Disposing);
        }

        internal void RefuseConnectRequest(CWHARTGWChannelConnectInfo cinfo)
        {
            try
            {
                this.Tracer.TraceIn();
                // Calls the base handler directly. Calling this class's Handle_OnConnectResponse
                // with true would hand the request to the connect helper again instead of
                // answering it.
                base.Handle_OnConnectResponse(false, cinfo);
                this.Tracer.TraceOut();
            }
            catch (Exception e)
            {
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }
        }

        internal void AcceptConnectRequest(CWHARTGWChannelConnectInfo cinfo)
        {
            try
            {
                this.Tracer.TraceIn();
                base.Handle_OnConnectResponse(true, cinfo);
                this.Tracer.TraceOut();
            }
            catch (Exception e)
            {
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }
        }

        protected override bool HandleIFdtCommunication_ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            // The id is upper-cased so the comparison with the converter's protocol id ignores
            // case.
            protocolId = protocolId.ToUpper();
            // The converter is replaced only when none exists or its protocol id differs.
            // 74D29D22-F752-40EF-A747-ACA72C791155 gets its own converter, and any other id gets
            // the default one.
            if (null == this.XMLConverter || (this.XMLConverter.ProtocolId.ToUpper() != protocolId))
            {
                if (protocolId == "74D29D22-F752-40EF-A747-ACA72C791155")
                {
                    this.SetXMLConverter = new CWHARTGWChannelXmlConverter(this.DTMModule.Tracer, "74D29D22-F752-40EF-A747-ACA72C791155");
                }
                else
                {
                    this.SetXMLConverter = new CWHARTGWChannelXmlConverter(this.DTMModule.Tracer, "036D1498-387B-11D4-86E1-00E0987270B9");
                }
            }

            return base.HandleIFdtCommunication_ConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
        }

        protected override bool Handle_OnConnectResponse(bool bResult, BaseChannelConnectInfo CInfo)
        {
            bool bReturn = false;
            try
            {
                this.Tracer.TraceIn();

                // A successful response is kept only when the connect info is a
                // CWHARTGWChannelConnectInfo with a non-empty LongTag. Testing bResult before
                // LongTag keeps a null cinfo from being dereferenced.
                CWHARTGWChannelConnectInfo cinfo = CInfo as CWHARTGWChannelConnectInfo;
                if (bResult)
                {
                    if (null == cinfo)
                    {
                        bResult = false;
                        this.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.ERROR, "Invalid or null connectinfo object");
                    }

                    if ((bResult) && (cinfo.LongTag == ""))
                    {
                        bResult = false;
                        this.Tracer.Trace(TRACE_MODULE.USER, TRACE_LEVEL.ERROR, "Empty Tag");
                    }
                }

                // Accepted requests are queued to the connect helper, and this method then returns
                // false. Refused ones go straight to the base, whose result is returned.
                if (bResult)
                {
                    m_ConnectHelper.AddConnectRequest(cinfo);
                }
                else
                {
                    bReturn = base.Handle_OnConnectResponse(bResult, CInfo);
                }
                this.Tracer.TraceOut();
            }
            catch (Exception e)
            {
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }

            return bReturn;
        }

        protected override bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
        {
            bool bResult = false;
            try
            {
                this.Tracer.TraceIn();
                // The child's frame is parsed first. A result that is not a HART transaction, or a
                // CommRef with no connect info, makes the request fail with false.
                HARTTransactionInfo trninfo = XMLConverter.ConvertTransactionRequest(fieldbusFrame) as HARTTransactionInfo;
                CWHARTGWChannelConnectInfo cinfo = null;
                CWHARTGWContextInfo ccinfo = null;

                byte originChannel = 0;
                byte originIOcard = 0;

                byte[] niRequest = null;

                bResult = (null != trninfo);

                //Check if device channel is known ... if not signal GetTag ... otherwise do transaction
                if (bResult)
                {
                    cinfo = GetCommInfo(trninfo.CommRef) as CWHARTGWChannelConnectInfo;
                    bResult = (null != cinfo);
                }

                if (bResult)
                {
                    // Any command other than 77 is wrapped into a new command 77 request body.
                    if (trninfo.Command != 0x4d)
                    {
                        // The body is an 11-byte header followed by the child's request data.
                        // Example: a request with 3 data bytes gives 14 bytes, with byte 10 set to
                        // 3 and the data at bytes 11 to 13. With no data the body is 11 bytes and
                        // byte 10 is 0.
                        int requestSize = 11;
                        if (null != trninfo.DataRequest)
                        {
                            requestSize += trninfo.DataRequest.Length;
                        }
                        niRequest = new byte[requestSize];

                        // Bytes 0 and 1 route the request to the IO card and channel recorded for
                        // the child, and byte 9 carries the child's own command.
                        niRequest[0] = cinfo.DeviceIOCard;
                        niRequest[1] = cinfo.DeviceChannel;
                        niRequest[2] = 0x06; // embedded device long address constant
                        niRequest[3] = 0x82; // embedded device long address constant
                        niRequest[4] = cinfo.DeviceLongAddress[0]; // embedded device long address
                        niRequest[5] = cinfo.DeviceLongAddress[1]; // embedded device long address
                        niRequest[6] = cinfo.DeviceLongAddress[2]; // embedded device long address
                        niRequest[7] = cinfo.DeviceLongAddress[3]; // embedded device long address
                        niRequest[8] = cinfo.DeviceLongAddress[4]; // embedded device long address
                        niRequest[9] = (byte)trninfo.Command; // embedded command

                        if (null != trninfo.DataRequest)
                        {
                            // The cast keeps only the low eight bits of the data length.
                            niRequest[10] = (byte)trninfo.DataRequest.Length; // embedded request size
                            trninfo.DataRequest.CopyTo(niRequest, 11);
                        }
                        else
                        {
                            niRequest[10] = 0;
                        }
                    }
                    else //Command 77 goes to subdevice resp. gateway
                    {
                        
                        // A command 77 request from the child is forwarded rather than wrapped
                        // again. The subdevice named by its embedded address must be known to the
                        // connect info, or the request fails.
                        CHARTCmd77Request cmdRequest = new CHARTCmd77Request(this.Tracer, trninfo);
                        bResult = cmdRequest.ValidRequest;

                        CChannelSubDevice sd = null;

                        if (bResult)
                        {
                            sd = cinfo.GetSubDevice(cmdRequest.EmbeddedAddress);

                            bResult = (null != sd);
                        }

                        if (bResult)
                        {
                            // The request is copied, so the child's buffer stays unchanged. Its
                            // first two bytes are saved as the origin IO card and channel, then
                            // replaced by the subdevice's so the gateway routes the request there.
                            niRequest = new byte[trninfo.DataRequest.Length];
                            trninfo.DataRequest.CopyTo(niRequest, 0);

                            originIOcard = niRequest[0];
                            originChannel = niRequest[1];

                            niRequest[0] = sd.IOCard;
                            niRequest[1] = sd.Channel;
                        }
                    }
                }
                if (bResult)
                {
                    HARTTransactionInfo niTransaction = null;
                    // The outgoing transaction is always command 77 (0x4d). Its context records
                    // the child's invoke id, CommRef and original command. For forwarded command
                    // 77 requests it also records the original IO card and channel; for wrapped
                    // commands these stay 0.
                    niTransaction = (CommModule as DDFDTFrameWorkComm).HARTMakeTransaction(0x4d, niRequest);
                    ccinfo = niTransaction.ContextInfo as CWHARTGWContextInfo;

                    if (null != ccinfo)
                    {
                        ccinfo.OriginInvokeId = invokeId;
                        ccinfo.CommRef = trninfo.CommRef;
                        ccinfo.OriginCommand = (byte)trninfo.Command;
                        ccinfo.OriginChannel = originChannel;
                        ccinfo.OriginIOCard = originIOcard;
                        // This channel is passed as the callback, so the reply arrives in
                        // ITransactionCallback.OnTransactionResponse.
                        bResult = (CommModule as DDFDTFrameWorkComm).HARTAddTransaction(niTransaction, this);
                    }
                    else
                    {
                        bResult = false;
                    }         
                }             
            

                this.Tracer.TraceOut();
            }
            catch (Exception e)
            {
                // An exception anywhere is traced and makes the request fail with false.
                bResult = false;
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }

            return bResult;
        }

        /// <summary>
        /// Block state changes need no handling in this channel.
        /// </summary>
        void ITransactionCallback.OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
        }

        void ITransactionCallback.OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            try
            {
                Tracer.TraceIn();

                HARTTransactionInfo trninfo = TInfo as HARTTransactionInfo;
                CWHARTGWChannelConnectInfo cinfo = null;
                CWHARTGWContextInfo ccinfo = null;

                Tracer.Assert(null != trninfo, "Invalid TransactionInfo in OnTransactionResponse!");

                // Only command 77 replies are processed. Any other reply, or one without context
                // info or a known CommRef, is dropped without calling the child back.
                if ((null != trninfo) && (0x4d != trninfo.Command))
                {
                    Tracer.Assert(null != trninfo, "Invalid CmdResponse number in OnTransactionResponse!");
                    trninfo = null;
                }

                if (null != trninfo)
                {
                    ccinfo = trninfo.ContextInfo as CWHARTGWContextInfo;
                    if (null != ccinfo)
                    {
                        cinfo = GetCommInfo(trninfo.ContextInfo.CommRef) as CWHARTGWChannelConnectInfo;

                        if (null == cinfo)
                        {
                            Tracer.Assert(true, "No communication reference in OnTransactionResponse!");
                            trninfo = null;
                        }

                    }
                    else
                    {
                        Tracer.Assert(true, "No contextinfo in transactionresponse in OnTransactionResponse!");
                        trninfo = null;
                    }
                }

                if (null != trninfo)
                {
                    // The child's answer is built fresh, addressed with the invoke id saved in the
                    // context and the CommRef of the connect info.
                    HARTTransactionInfo niTrn = new HARTTransactionInfo("", "", 0);
                    niTrn.InvokeID = ccinfo.OriginInvokeId;
                    niTrn.CommRef = cinfo.CommRef;

                    if (TInfo.CommError == COMMUNICATION_ERROR.NOERROR)
                    {
                        // A wrapped command is unpacked: the embedded command, response data,
                        // command response and device status from the command 77 reply become the
                        // child's answer. A reply that cannot be parsed becomes a PROTOCOL error.
                        if (ccinfo.OriginCommand != 0x4d) // mixed up many to one ... 
                        {
                            CHARTCmd77 smapsse = new CHARTCmd77(Tracer, trninfo);
                            if (smapsse.ValidResponse)
                            {
                                niTrn.Command = smapsse.EmbeddedCommand;
                                niTrn.DataResponse = smapsse.EmbeddedResponseData;
                                niTrn.CommandResponse = smapsse.EmbeddedCommandResponse;
                                niTrn.DeviceStatus = smapsse.EmbeddedDeviceStatus;
                            }
                            else
                            {
                                Tracer.Assert(true, "Invalid communication response in OnTransactionResponse!");
                                niTrn.CommError = COMMUNICATION_ERROR.PROTOCOL;
                            }
                        }
                        else
                        {
                            // A forwarded command 77 reply is passed through with its first two
                            // bytes set back to the IO card and channel the child sent, undoing
                            // the rewrite made in the request. This writes into the reply's own
                            // array, which niTrn shares. A reply shorter than two bytes becomes a
                            // PROTOCOL error.
                            if ((null != trninfo.DataResponse) && (trninfo.DataResponse.Length >= 2))
                            {
                                niTrn.Command = 0x4d;
                                niTrn.DataResponse = trninfo.DataResponse;
                                niTrn.DataResponse[0] = ccinfo.OriginIOCard;
                                niTrn.DataResponse[1] = ccinfo.OriginChannel;
                                niTrn.CommandResponse = trninfo.CommandResponse;
                                niTrn.DeviceStatus = trninfo.DeviceStatus;
                            }
                            else
                            {
                                Tracer.Assert(true, "Invalid communication response in OnTransactionResponse!");
                                niTrn.CommError = COMMUNICATION_ERROR.PROTOCOL;
                            }
                        }
                    }
                    else
                    {
                        // A communication error is passed on to the child without response data.
                        niTrn.CommError = trninfo.CommError;
                    }

                    // The answer is converted to XML with the current converter and delivered to
                    // the child's callback under the original invoke id.
                    cinfo.Callback.OnTransactionResponse(trninfo.ContextInfo.OriginInvokeId, XMLConverter.ConvertTransactionResponse(niTrn));
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }
        }

        protected override bool HandleIFdtChannelSubTopology_ScanRequest(string invokeId)
        {
            bool bResult = false;
            try
            {
                this.Tracer.TraceIn();
                // The helper is created on first use and reused, so a later scan runs on the same
                // helper.
                if (null == m_ScanHelper)
                {
                    m_ScanHelper = new CChannelScanHelper(this);
                }
                bResult = m_ScanHelper.Start(invokeId);
                this.Tracer.TraceOut();
            }
            catch (Exception e)
            {
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }
            return bResult;
        }

        

        private Boolean SetChildParameters(string childsystemTag)
        {
            bool bRet = false;
            // Returns false when no DTM exists for the tag. Otherwise the DTM is released at the
            // end, also after an exception in the parameter handling.
            IDtm childDtm = DTMModule.Topology.GetDtmForSystemTag(childsystemTag);
            if (null != childDtm)
            {
                IDtmParameter parameters = childDtm as IDtmParameter;
                if (null != parameters)
                {
                    try
                    {
                        string para = parameters.GetParameters("FDT");
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.LoadXml(para);
                        System.Xml.XmlNamespaceManager nsMgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
                        ZenbeFen.BaseDefinitions.BaseFunctions.InitializeXMLNSManager(ref nsMgr, doc.DocumentElement);

                        // Only children whose declared bus categories pass BusCategoryFits have
                        // their parameters rewritten.
                        bRet = BusCategoryFits(new XmlSeeker(para));

                        if (bRet)
                        {
                            // When the child exports activeProtocolId, it is set to index 2 with
                            // the id 74D29D22-F752-40EF-A747-ACA72C791155, and the result of
                            // writing the document back becomes the return value. When that entry
                            // is missing, nothing is written and the method still returns true.
                            System.Xml.XmlElement xmlProtokollVariable = doc.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariable[@name='activeProtocolId']/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry", nsMgr) as System.Xml.XmlElement;
                            if (null != xmlProtokollVariable)
                            {
                                SetEnumVariableValue(xmlProtokollVariable, _HartWirelessProtocolIdIndex, "74D29D22-F752-40EF-A747-ACA72C791155");

                                xmlProtokollVariable = doc.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariables[@name='HartDeviceAddress']/fdt:DtmVariable[@name='addressingMode']/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry", nsMgr) as System.Xml.XmlElement;
                                // SetEnumVariableValue ignores a null element, so a missing
                                // addressingMode entry leaves that part of the document as it was.
                                SetEnumVariableValue(xmlProtokollVariable, _AddressingModeLongTagIndex, _AddressingModeLongTagName);

                                string sPara = doc.OuterXml;
                                bRet = parameters.SetParameters("FDT", sPara);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Just catch it, here it isn't fatal if we can't set the parameter
                    }
                }
                DTMModule.Topology.ReleaseDtmForSystemTag(childsystemTag);
            }
            return bRet;
        }

        private Boolean BusCategoryFits(XmlSeeker xmlSeeker)
        {
            System.Xml.XmlNodeList categoryList = xmlSeeker.SelectNodes(_BuscategoryPath);
            bool bFound = false;
            if (null != categoryList)
            {
                // Category ids with at least one required communication type entry are collected
                // upper-cased. Hashtable.Add throws on a repeated key, so a category listed twice
                // with a required entry raises an exception, which SetChildParameters catches.
                System.Collections.Hashtable uniqueCategory = new System.Collections.Hashtable(2);
                foreach (System.Xml.XmlNode element in categoryList)
                {
                    System.Xml.XmlElement xmlElement = element as System.Xml.XmlElement;
                    if (null != xmlElement && xmlElement.HasAttribute("busCategory"))
                    {
                        string temp = xmlElement.Attributes["busCategory"].Value;
                        System.Xml.XmlNodeList cl = xmlSeeker.SelectNodes(_BuscategoryPath + _CommunicationTypeSubPathPrefix + temp + _CommunicationTypeSubPathPostfix);
                        if (0 < cl.Count)
                        {
                            uniqueCategory.Add(xmlElement.Attributes["busCategory"].Value.ToUpper(), null);
                        }
                    }
                }
                // A child fits when it requires 74D29D22-F752-40EF-A747-ACA72C791155. It also fits
                // when it requires 036D1498-387B-11D4-86E1-00E0987270B9 and none of the four other
                // listed ids. Example: {036D1498-…} fits, {036D1498-…, D122D172-…} does not, and
                // an empty list gives false.
                if (uniqueCategory.ContainsKey("74D29D22-F752-40EF-A747-ACA72C791155"))
                {
                    bFound = true;
                }
                else if (uniqueCategory.ContainsKey("036D1498-387B-11D4-86E1-00E0987270B9")
                    &&!uniqueCategory.ContainsKey("D122D172-F0C7-4B03-965B-512CD4C0871E")
                    && !uniqueCategory.ContainsKey("58001A08-C178-4A59-A76B-9EF9111CB83D")
                    && !uniqueCategory.ContainsKey("EF708CB7-A2A1-42AF-890C-15CEB680CC12")
                    && !uniqueCategory.ContainsKey("98503B8F-0FFB-4EB7-BB67-F4D6BD16DB8D"))
                {
                    bFound = true;
                }
            }
            return bFound;
        }

        protected override bool HandleIFdtChannelSubTopology_OnAddChild(string childsystemTag)
        {
            // The child is added only if the base accepts it. The parameter rewrite then decides
            // the final result, so a child whose categories do not fit is rejected.
            bool bRet = base.HandleIFdtChannelSubTopology_OnAddChild(childsystemTag);

            if (bRet)
            {
                bRet = SetChildParameters(childsystemTag);
            }

            return bRet;
        }

        protected override bool HandleIFdtChannelSubTopology_ValidateAddChild(string childsystemTag)
        {
            bool bRet = base.HandleIFdtChannelSubTopology_ValidateAddChild(childsystemTag);

            if (bRet)
            {
                // Runs the same check as the add handler at validation time, so a fitting child's
                // parameters are already rewritten when the add is validated.
                bRet = SetChildParameters(childsystemTag);
            }
            return bRet;
        }

        private void SetEnumVariableValue(System.Xml.XmlElement element, string index, string name)
        {
            if (null != element)
            {
                // Only existing index and name attributes are changed; missing ones are not added.
                System.Xml.XmlAttributeCollection enumAttributes = element.Attributes;
                foreach (System.Xml.XmlAttribute attribute in enumAttributes)
                {
                    if (attribute.Name == "index")
                    {
                        attribute.Value = index;
                    }
                    else if (attribute.Name == "name")
                    {
                        attribute.Value = name;
                    }
                }
            }
        }

        protected override bool HandleIFdtChannelScan_ScanRequest(string invokeId, string request)
        {
            bool bResult = false;
            try
            {
                this.Tracer.TraceIn();
                // The request text is used only when the helper is created here. An existing
                // helper, including one made by a sub-topology scan without a request, is reused
                // and keeps its original setup.
                if (null == m_ScanHelper)
                {
                    m_ScanHelper = new CChannelScanHelper(this, request);
                }
                bResult = m_ScanHelper.Start(invokeId);
                this.Tracer.TraceOut();
            }
            catch (Exception e)
            {
                this.Tracer.Exception(TRACE_MODULE.USER, e);
            }
            return bResult;
        
        }        
            #region IFdtChannelScan Members

        bool IFdtChannelScan.ScanRequest(string invokeId, string request)
        {
 	        // Both explicit IFdtChannelScan members forward to the base channel's implementations.
 	        return    base.ScanRequest(invokeId, request);
        }

        bool IFdtChannelScan.CancelAction(string invokeId)
        {
            return base.CancelAction(invokeId);
        }
        #endregion
    }
}
