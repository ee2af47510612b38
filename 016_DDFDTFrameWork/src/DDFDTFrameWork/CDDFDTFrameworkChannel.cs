/*
 * Bridges FDT hosts and HART devices reached through a gateway: HART requests from child DTMs are
 * wrapped in or remapped to command 77, sent through the comm module, and the gateway's replies
 * are turned back into plain device responses. A connect request picks the XML converter for the
 * requested protocol and, for non-wireless protocols, first rewrites the calling child's FDT
 * parameters. Accepted connections go to a connect helper, and scans are run by a scan helper that
 * is created per request. Child parameters are also rewritten when children are added or
 * validated, and when a device list gives their long tags. The label pool given through
 * SetLabelPool is shared with the connect helper and with the command 77 decoders.
 */
using System;
using System.Collections;
using System.Xml;
using ZenbeFen.Communication.Hart;
using ZenbeFen.BaseDefinitions;

namespace DDFDTFrameWork
{
	/// <summary>
	/// Channel object, used by the FDT FrameWork.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CDDFDTFrameworkChannel : CWGenericBase.CWChannel, ZenbeFen.Communication.ITransactionCallback, Jigfdt.Fdt100.IFdtChannelScan, Jigfdt.Fdt100.IFdtChannelSubTopology2
	{
		#region Private Constants
		/// <summary>
		/// Pieces of an XPath built as _BuscategoryPath + prefix + busCategory value + postfix,
		/// selecting the communication type entries of one bus category.
		/// </summary>
		private const string _BusCategoryAttributePrefix = "[@busCategory='";
		private const string _CommunicationTypeSubPathPostfix = "']/fdt:CommunicationTypeEntry";
		private const string _CommunicationTypeSubPathPostfixRequired = "']/fdt:CommunicationTypeEntry[@communicationType='required']";
		private const string _CommunicationTypeSubPath = "fdt:CommunicationTypeEntry";
		private const string _BuscategoryPath = "//x:FDT/fdt:DtmDeviceType/fdt:BusCategories/fdt:BusCategory";
		/// <summary>
		/// Enumerator index written into a child's activeProtocolId variable, paired with the
		/// protocol id that BusCategoryFits checks first.
		/// </summary>
		public const string _HartWirelessProtocolIdIndex = "2";
		private const string _AddressingModeLongTagIndex = "2";
		private const string _AddressingModeLongTagName = "longTag";
		#endregion
		#region Private Constants V4.0 (Wireless)
		private const string _DeviceListBusAddressPath = "//x:FDT/x:DeviceList/x:Device/x:BusAddressList/x:BusAddress";
		private const string _DeviceListBusAddressAttribute = "fdt:busAddress";
		private const string _DeviceListSystemTagAttribute = "fdt:systemTag";
		private const char _DeviceListBusAddressSeparator = '|';
		/// <summary>
		/// Token position in a '|'-separated busAddress where the long tag starts; the tag runs
		/// from here to the end of the string.
		/// </summary>
		private const int _DeviceListBusAddressLongTagIndex = 12;
		#endregion

		#region Members
		/// <summary>
		/// Receives accepted connect requests; created in the constructor and disposed with the
		/// channel.
		/// </summary>
		CChannelConnectHelper _connectHelper = null;
		/// <summary>
		/// Non-null only while a scan is running; a second scan request is refused until
		/// ScanResponseDone clears it.
		/// </summary>
		CChannelScanHelper _scanHelper = null;
		LabelPool _labelPool = null;
		#endregion
		#region Constructors / Destructors

		public CDDFDTFrameworkChannel(string strChannelName, CWGenericBase.CWBaseDTM uDTMModule, CWGenericBase.CWBaseComm uCommunicationModule, CWGenericBase.CWBaseBusinessObject uBOModule, string[] astrSupportedProtocols) :
			base(strChannelName, uDTMModule, uCommunicationModule, uBOModule, false, astrSupportedProtocols)
		{
			// Starts with the converter for the HART protocol id;
			// HandleIFdtCommunication_ConnectRequest may replace it per request.
			base.SetXMLConverter = new CWHARTGWChannelXmlConverter(base.DTMModule.Tracer, "036D1498-387B-11D4-86E1-00E0987270B9");
			_connectHelper = new CChannelConnectHelper(this);
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && _connectHelper != null)
				_connectHelper.Dispose();

			// The label pool is only dropped, not disposed, and the connect helper reference is
			// cleared even when Disposing is false.
			_connectHelper = null;
			if (_labelPool != null)
			{
				_labelPool = null;
			}

			base.Dispose (Disposing);
		}
		/// <summary>
		/// Stores the pool for the command 77 decoders in this class and passes it on to the
		/// existing connect helper.
		/// </summary>
		public void SetLabelPool (LabelPool labelPool) {
			_labelPool = labelPool;
			if (_connectHelper != null)
			{
				_connectHelper.SetLabelPool(labelPool);
			}
		}
		#endregion

		#region Handling Transaction Requests From DTM Framework

		/// <summary>
		/// Sends the final negative connect answer through the base class once a queued request is
		/// refused.
		/// </summary>
		internal void RefuseConnectRequest(CWHARTGWChannelConnectInfo cinfo)
		{
			try
			{
				base.Tracer.TraceIn();
				base.Handle_OnConnectResponse(false, cinfo);
				base.Tracer.TraceOut();
			}
			catch(Exception E)
			{
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
			}
		}

		/// <summary>
		/// Sends the final positive connect answer through the base class once a queued request is
		/// accepted.
		/// </summary>
		internal void AcceptConnectRequest(CWHARTGWChannelConnectInfo cinfo)
		{
			try
			{
				base.Tracer.TraceIn();
				base.Handle_OnConnectResponse(true, cinfo);
				base.Tracer.TraceOut();
			}
			catch(Exception E)
			{
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
			}
		}

				
		/// <summary>
		/// Protocol ids are compared in upper case, so the requested id is normalised before it is
		/// matched against the converter and the two known ids.
		/// </summary>
		protected override bool HandleIFdtCommunication_ConnectRequest(Jigfdt.Fdt100.IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
		{
			protocolId = protocolId.ToUpper();

			//Case of non-converted FDT1.2 host
			if (base.XMLConverter == null || base.XMLConverter.ProtocolId.ToUpper() != protocolId)
			{
				if (protocolId == "74D29D22-F752-40EF-A747-ACA72C791155")
				{
					base.SetXMLConverter = new CWHARTGWChannelXmlConverter(base.DTMModule.Tracer, "74D29D22-F752-40EF-A747-ACA72C791155");
				}
				else
				{
					base.SetXMLConverter = new CWHARTGWChannelXmlConverter(base.DTMModule.Tracer, "036D1498-387B-11D4-86E1-00E0987270B9");
				}
			}

			//Setting child parameters
			if (protocolId != "74D29D22-F752-40EF-A747-ACA72C791155" && callBack != null)
			{
				SetChildParameters(callBack as Jigfdt.Fdt100.IDtmParameter, null);
			}

			return base.HandleIFdtCommunication_ConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
		}
		
		/// <summary>
		/// An acceptance is checked before it is acted on: a missing connect info or an empty
		/// LongTag turns it into a refusal. Accepted requests go to the connect helper instead of
		/// the base handler; only refusals reach the base here.
		/// </summary>
		protected override bool Handle_OnConnectResponse( bool bResult, ZenbeFen.Communication.BaseChannelConnectInfo CInfo) 
		{
			bool bBaseResult = false;

			try
			{
				base.Tracer.TraceIn();

				CWHARTGWChannelConnectInfo connectInfo = CInfo as CWHARTGWChannelConnectInfo;
				if (bResult)
				{
					if (connectInfo == null)
					{
						bResult = false;
						base.Tracer.Trace(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, ZenbeFen.Tracer.TRACE_LEVEL.LEVEL_ERROR, "Invalid or null connectinfo object");
					}
					// The bResult test short-circuits, so LongTag is never read when connectInfo
					// is null.
					if (bResult && connectInfo.LongTag=="")
					{
						bResult = false;
						base.Tracer.Trace(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, ZenbeFen.Tracer.TRACE_LEVEL.LEVEL_ERROR, "Empty Tag");
					}
				}

				//Did the DTM accept ?
				if (bResult)
				{
					_connectHelper.AddConnectRequest(connectInfo);
				}
				else
					bBaseResult = base.Handle_OnConnectResponse(bResult, CInfo);
				
				base.Tracer.TraceOut();
			}
			catch (Exception E)
			{
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
				
				
			}

			return bBaseResult;

		}

		/// <summary>
		/// Builds one command 77 gateway request per host transaction and queues it with this
		/// channel as callback. The context stores the origin invoke id, comm reference, command
		/// and original IO card and channel, which OnTransactionResponse needs to rebuild the
		/// reply. Returns false on any lookup, decode or queue failure.
		/// </summary>
		protected override bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
		{
			bool bResult = false;
			try
			{
				base.Tracer.TraceIn();

				HARTTransactionInfo tInfo = base.XMLConverter.ConvertTransactionRequest(fieldbusFrame) as HARTTransactionInfo;
				CWHARTGWChannelConnectInfo connectInfo =null;
				CWHARTGWContextInfo contextInfo = null;
				byte ioCard = 0;
				byte channel = 0;
				byte[] Cmd77Request = null;

				bResult = (tInfo != null);
				if (bResult)
				{
					//Looking for connection
					connectInfo = base.GetCommInfo(tInfo.CommRef) as CWHARTGWChannelConnectInfo;
					bResult = connectInfo != null;
				}

				if (bResult)
				{
					// Plain commands are wrapped in an 11-byte header followed by the request
					// data. For example command 1 with 3 data bytes gives 14 bytes: IO card,
					// channel, two fixed bytes, the five-byte long address, 1, then 3 and the
					// data.
					if (tInfo.Command != 77)
					{
						//Direct commands don't need any decoding done
						int nSize = 11;
						if (tInfo.DataRequest != null)
							nSize += tInfo.DataRequest.Length;

						Cmd77Request = new byte[nSize];
						Cmd77Request[0] = connectInfo.DeviceIOCard;
						Cmd77Request[1] = connectInfo.DeviceChannel;
						Cmd77Request[2] = 6;
						Cmd77Request[3] = 130;
						Cmd77Request[4] = connectInfo.DeviceLongAddress[0];
						Cmd77Request[5] = connectInfo.DeviceLongAddress[1];
						Cmd77Request[6] = connectInfo.DeviceLongAddress[2];
						Cmd77Request[7] = connectInfo.DeviceLongAddress[3];
						Cmd77Request[8] = connectInfo.DeviceLongAddress[4];
						Cmd77Request[9] = (byte)tInfo.Command;
						if (tInfo.DataRequest != null)
						{
							// The data length is stored as a single byte.
							Cmd77Request[10] = (byte)tInfo.DataRequest.Length;
							tInfo.DataRequest.CopyTo(Cmd77Request, 11);
						}
						else
						{
							Cmd77Request[10] = 0;
						}

					}
					else
					{
						//Decode Command 77 for Subdevice Selection
						CHARTCmd77Request commandChannelRequest = new CHARTCmd77Request(base.Tracer, tInfo, _labelPool);
						CChannelSubDevice subDevice = null;

						bResult = commandChannelRequest.ValidRequest;
						if (bResult)
						{
							subDevice = connectInfo.GetSubDevice(commandChannelRequest.EmbeddedAddress);
							bResult = subDevice != null;
						}
						if (bResult)
						{
							// Copies the request so that overwriting the first two bytes leaves
							// tInfo's data unchanged.
							Cmd77Request = new byte[tInfo.DataRequest.Length];
							tInfo.DataRequest.CopyTo(Cmd77Request, 0);
							ioCard = Cmd77Request[0];
							channel = Cmd77Request[1];
							Cmd77Request[0] = subDevice.IOCard;
							Cmd77Request[1] = subDevice.Channel;
						}

					}
				}

				if (bResult)
				{
					HARTTransactionInfo transactInfo;
					// ioCard and channel stay 0 for wrapped commands, since only command 77
					// requests had routing bytes to save.
					transactInfo = ((DDFDTFrameWorkComm)base.CommModule).HARTMakeTransaction(77, Cmd77Request);
					contextInfo = transactInfo.ContextInfo as CWHARTGWContextInfo;
					if (contextInfo != null)
					{
						contextInfo.OriginInvokeId = invokeId;
						contextInfo.CommRef = tInfo.CommRef;
						contextInfo.OriginCommand = (byte)tInfo.Command;
						contextInfo.OriginChannel = channel;
						contextInfo.OriginIOCard = ioCard;

						bResult = ((DDFDTFrameWorkComm)base.CommModule).HARTAddTransaction(transactInfo, this);
					}
					else
						bResult = false;
				}

				base.Tracer.TraceOut();
			}
			catch (Exception E)
			{
				bResult = false;
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
			}
			return bResult;
		}

		#endregion

		#region Sub Transactions preprocessing

		#region ZenbeFen.Communication.ITransactionCallback Members
		
		/// <summary>
		/// Block state changes are ignored; only final responses are handled.
		/// </summary>
		void ZenbeFen.Communication.ITransactionCallback.OnTransactionBlockStateChange(ZenbeFen.Communication.TransactionBlock TBlock, ZenbeFen.BaseDefinitions.TBLOCK_STATE blockState)
		{}
		
		/// <summary>
		/// Turns a gateway command 77 response back into what the original requester expects and
		/// sends it through the connection's callback. Responses without a HART transaction,
		/// context info or live connection are dropped with no callback.
		/// </summary>
		void ZenbeFen.Communication.ITransactionCallback.OnTransactionResponse(ZenbeFen.Communication.BaseTransactionInfo TInfo)
		{
			try
			{
				base.Tracer.TraceIn();

				HARTTransactionInfo hartTInfo = TInfo as HARTTransactionInfo;
				CWHARTGWChannelConnectInfo connectInfo = null;
				CWHARTGWContextInfo contextInfo = null;
				
				base.Tracer.Assert(hartTInfo != null, "Invalid TransactionInfo in OnTransactionResponse!");

				if (hartTInfo != null)
				{
					if (hartTInfo.Command != 77)
					{
						base.Tracer.Assert(hartTInfo != null, "Invalid CmdResponse number in OnTransactionResponse!");
						hartTInfo = null;
					}
				}

				if (hartTInfo != null)
				{
					contextInfo = hartTInfo.ContextInfo as CWHARTGWContextInfo;
					if (contextInfo != null)
					{
						connectInfo = base.GetCommInfo(hartTInfo.ContextInfo.CommRef) as CWHARTGWChannelConnectInfo;
						if (connectInfo == null)
						{
							base.Tracer.Assert(true, "No communication reference in OnTransactionResponse!");
							hartTInfo = null;
						}
					}
					else
					{
						base.Tracer.Assert(true, "No contextinfo in transactionresponse in OnTransactionResponse!");
						hartTInfo = null;
					}
				}

				if (hartTInfo != null)
				{
					//Conversion of the responses from the gateway into the standard DD Reponse. Browsing DD is indifferent to the fact of having accessed a device directly or through the gateway
					HARTTransactionInfo returnTInfo = new HARTTransactionInfo("", "", 0);

					returnTInfo.InvokeID = contextInfo.OriginInvokeId;
					returnTInfo.CommRef = connectInfo.CommRef;
					if (hartTInfo.CommError == ZenbeFen.BaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_SUCCESS)
					{
						// A wrapped command is unpacked, so the requester sees the embedded device
						// command, data, response code and status as if the device had been
						// reached directly.
						if (contextInfo.OriginCommand != 77)
						{
							CHARTCmd77 cmd77 = new CHARTCmd77(base.Tracer, hartTInfo, _labelPool);
							if (cmd77.ValidResponse)
							{
								returnTInfo.Command = cmd77.EmbeddedCommand;
								returnTInfo.DataResponse = cmd77.EmbeddedResponseData;
								returnTInfo.CommandResponse = cmd77.EmbeddedCommandResponse;
								returnTInfo.DeviceStatus = cmd77.EmbeddedDeviceStatus;
							}
							else
							{
								base.Tracer.Assert(true, "Invalid communication response in OnTransactionResponse!");
								returnTInfo.CommError = ZenbeFen.BaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_INVALID_RESPONSE;
							}
													
						}
						else
						{
							// For a host command 77 the reply keeps the same array as the gateway
							// response, and its first two bytes are overwritten in place with the
							// IO card and channel the host originally sent.
							if (hartTInfo.DataResponse != null && hartTInfo.DataResponse.Length >= 2)
							{
								returnTInfo.Command = 77;
								returnTInfo.DataResponse = hartTInfo.DataResponse;
								returnTInfo.DataResponse[0] = contextInfo.OriginIOCard;
								returnTInfo.DataResponse[1] = contextInfo.OriginChannel;
								returnTInfo.CommandResponse = hartTInfo.CommandResponse;
								returnTInfo.DeviceStatus = hartTInfo.DeviceStatus;
							}
							else
							{
								base.Tracer.Assert(true, "Invalid communication response in OnTransactionResponse!");
								returnTInfo.CommError = ZenbeFen.BaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_INVALID_RESPONSE;
							}
						}
					}
					else
					{
						// Communication errors are passed on unchanged, and no command or data is
						// set.
						returnTInfo.CommError = hartTInfo.CommError;
					}
					
					// The response is sent under the invoke id saved in the transaction context
					// and converted with the channel's current XML converter.
					connectInfo.Callback.OnTransactionResponse(hartTInfo.ContextInfo.OriginInvokeId, this.XMLConverter.ConvertTransactionResponse(returnTInfo));
				}

				base.Tracer.TraceOut();

			}
			catch (Exception E)
			{
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
			}
		}
		#endregion
		#endregion

		#region Scan

		/// <summary>
		/// Starts a sub-topology scan only if none is running. While another is active it returns
		/// false without touching the running helper.
		/// </summary>
		protected override bool HandleIFdtChannelSubTopology_ScanRequest(string invokeId)
		{
			bool bResult = false;
			try
			{
				base.Tracer.TraceIn();

				if (_scanHelper == null) 
				{
					_scanHelper = new CChannelScanHelper(this);
					bResult = _scanHelper.Start(invokeId);
				}

				base.Tracer.TraceOut();
			}
			catch (Exception E)
			{
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
			}
			
			return bResult;
		}

		/// <summary>
		/// Clearing the helper is what allows the next scan request to start.
		/// </summary>
		public void ScanResponseDone()
		{
			_scanHelper = null;
		}


		#endregion

		#region Set Subdevice parameters
		/// <summary>
		/// Looks up the child DTM by system tag, rewrites its parameters and releases the lookup
		/// again. Returns false if no DTM is found.
		/// </summary>
		private bool SetChildParameters(string childsystemTag, string longTag)
		{
			bool result = false;

			Jigfdt.Fdt100.IDtm aDtm;
			aDtm = base.DTMModule.Topology.GetDtmForSystemTag(childsystemTag);

			if (aDtm != null)
			{
				result = SetChildParameters(aDtm as Jigfdt.Fdt100.IDtmParameter, longTag);

				base.DTMModule.Topology.ReleaseDtmForSystemTag(childsystemTag);
			}

			return result;
		}

		/// <summary>
		/// Reads the child's FDT parameters, checks its bus categories, then sets activeProtocolId
		/// to the wireless entry, addressingMode to longTag and the long tag itself before writing
		/// them back. Any exception, such as parameters that cannot be read yet, is swallowed and
		/// yields false.
		/// </summary>
		private bool SetChildParameters(Jigfdt.Fdt100.IDtmParameter pParameter, string longTag)
		{
			bool result = false;

			if (pParameter != null)
			{
				/* V4.0 : If the quickscan is made before creating the objects the child parameters can't be gotten */
				try
				{
					XmlSeeker xmlSeeker = new XmlSeeker(pParameter.GetParameters("FDT"));

					result = BusCategoryFits(xmlSeeker);
					if (result)
					{
						XmlElement xmlEnumeratorEntry = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariable[@name='activeProtocolId']/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry") as XmlElement;
						// Without an activeProtocolId variable nothing is written, and the result
						// stays true from BusCategoryFits.
						if (xmlEnumeratorEntry != null)
						{
							SetEnumVariableValue(xmlEnumeratorEntry, _HartWirelessProtocolIdIndex, "74D29D22-F752-40EF-A747-ACA72C791155");

							xmlEnumeratorEntry = xmlSeeker.SelectSingleNode("//x:FDT/x:DtmDevice/x:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables[@name='FdtHartExtension']/fdt:DtmVariables[@name='HartDeviceAddress']/fdt:DtmVariable[@name='addressingMode']/fdt:Value/fdt:Variant/fdt:EnumeratorVariable/fdt:Variable/fdt:EnumeratorEntry") as XmlElement;
							SetEnumVariableValue(xmlEnumeratorEntry, _AddressingModeLongTagIndex, _AddressingModeLongTagName);

							((DDFDTFrameWorkMain)(base.DTMModule)).SetLongTagInParameters(xmlSeeker, longTag);
							result = pParameter.SetParameters("FDT", xmlSeeker.XmlDocument.OuterXml);
						}
					}
				}
				catch(Exception)
				{}
			}

			return result;
        }
		
		/// <summary>
		/// A bus category counts as supported if it has no communication type entries, or if at
		/// least one of them is marked required. A child fits if the wireless protocol id is
		/// supported, or if HART is supported and none of the four other listed ids is.
		/// </summary>
		private bool BusCategoryFits (XmlSeeker xmlSeeker)
		{
			XmlNodeList XmlBusCategories = xmlSeeker.SelectNodes(_BuscategoryPath);
			bool result = false;
			if (XmlBusCategories != null)
            {
				//Computing the list of supported protocol
				Hashtable supportedProtocol = new Hashtable();
				foreach (XmlNode node in XmlBusCategories)
				{
					XmlElement element = node as XmlElement;
					if (element != null && element.HasAttribute("busCategory"))
					{
						string busCatgory = element.Attributes["busCategory"].Value;
						XmlNodeList XmlCommType = xmlSeeker.SelectNodes(_BuscategoryPath + _BusCategoryAttributePrefix+busCatgory+_CommunicationTypeSubPathPostfix);
						if (XmlCommType == null || XmlCommType.Count == 0)
						{
							supportedProtocol.Add(busCatgory.ToUpper(), null);
						}
						else
						{
							XmlNodeList XmlCommTypeReq = xmlSeeker.SelectNodes(_BuscategoryPath + _BusCategoryAttributePrefix+busCatgory+_CommunicationTypeSubPathPostfixRequired);
							if (XmlCommTypeReq.Count > 0)
							{
								supportedProtocol.Add(element.Attributes["busCategory"].Value.ToUpper(), null);
							}
						}
					}
				}

				//Checking that the device supports WirelessHART
				if (supportedProtocol.ContainsKey("74D29D22-F752-40EF-A747-ACA72C791155"))
				{
					result = true;
				}
				else
				{
					//Otherwise the device must support HART and none of the other listed protocols
					if (supportedProtocol.ContainsKey("036D1498-387B-11D4-86E1-00E0987270B9") && 
						!supportedProtocol.ContainsKey("D122D172-F0C7-4B03-965B-512CD4C0871E") && 
						!supportedProtocol.ContainsKey("58001A08-C178-4A59-A76B-9EF9111CB83D") &&
						!supportedProtocol.ContainsKey("EF708CB7-A2A1-42AF-890C-15CEB680CC12") &&
						!supportedProtocol.ContainsKey("98503B8F-0FFB-4EB7-BB67-F4D6BD16DB8D"))
					{
						result = true;
					}
				}
			}

			return result;
		}

		#endregion

		#region Add DTM Overrides

		/// <summary>
		/// Once the base class accepts a new child, its parameters are rewritten too; failing to do
		/// so rejects the add.
		/// </summary>
		protected override bool HandleIFdtChannelSubTopology_OnAddChild(string childsystemTag)
		{
			bool result = base.HandleIFdtChannelSubTopology_OnAddChild(childsystemTag);
			if (result)
			{
				result = SetChildParameters(childsystemTag, null);
			}
			
			return result;

		}

		/// <summary>
		/// Validation applies the same parameter rewrite, so a child that cannot be configured is
		/// refused before it is added.
		/// </summary>
		protected override bool HandleIFdtChannelSubTopology_ValidateAddChild(string childsystemTag)
		{
			bool result = base.HandleIFdtChannelSubTopology_ValidateAddChild(childsystemTag);
			if (result)
			{
				result = SetChildParameters(childsystemTag, null);
			}
			return result;
		}

		/// <summary>
		/// Sets the index and name attributes of an enumerator entry; other attributes and a null
		/// element are left alone.
		/// </summary>
		private void SetEnumVariableValue(XmlElement element, string index, string name)
		{
			if (element != null)
			{
				foreach (XmlAttribute attribute in element.Attributes)
				{
					if (attribute.Name == "index")
						attribute.Value = index;
					else if (attribute.Name == "name")
						attribute.Value = name;
				}
			}
		}

		#endregion
		#region Extensions v4.0

		/// <summary>
		/// Same single-scan rule as the sub-topology scan, but the helper also gets the host's
		/// request string.
		/// </summary>
		protected override bool HandleIFdtChannelScan_ScanRequest(string invokeId, string request)
		{
			bool bResult = false;
			try
			{
				base.Tracer.TraceIn();

				if (_scanHelper == null) 
				{
					_scanHelper = new CChannelScanHelper(this, request);
					bResult = _scanHelper.Start(invokeId);
				}

				base.Tracer.TraceOut();
			}
			catch (Exception E)
			{
				base.Tracer.Exception(ZenbeFen.Tracer.TRACE_MODULE.MODULE_USER, E);
			}
			
			return bResult;
		}

		/// <summary>
		/// For each bus address in the device list, takes the long tag from token 12 onwards and
		/// writes it into the child found by the Device element's systemTag. For example
		/// "a|…|l|TAG|X" with 14 tokens gives "TAG|X", because the remaining tokens are joined
		/// again with '|'.
		/// </summary>
		public string SetChildrenAdresses(string dtmDeviceList)
		{
			string result = null;

			XmlNodeList busAddresses = null;
			try
			{
				XmlSeeker xmlDeviceList = new XmlSeeker(dtmDeviceList);
				busAddresses = xmlDeviceList.SelectNodes(_DeviceListBusAddressPath);
			}
			catch
			{
			}

			// An unreadable list leaves busAddresses null, and null is returned. Otherwise the
			// input is returned unchanged, even when some children could not be updated.
			if (busAddresses != null)
			{
				foreach (XmlElement busAddress in busAddresses)
				{
					if (busAddress != null)
					{
						XmlNode busAddressAttribute = busAddress.Attributes.GetNamedItem(_DeviceListBusAddressAttribute);
						// Two levels up from BusAddress, past BusAddressList, is the Device
						// element that holds the system tag.
						XmlNode sytemTagAttribute = busAddress.ParentNode.ParentNode.Attributes.GetNamedItem(_DeviceListSystemTagAttribute);

						if (busAddressAttribute != null && sytemTagAttribute != null)
						{
							string[] tokens = busAddressAttribute.Value.Split(_DeviceListBusAddressSeparator);
							if (tokens.Length > _DeviceListBusAddressLongTagIndex)
							{
								string longTag = string.Join(_DeviceListBusAddressSeparator.ToString(), tokens, _DeviceListBusAddressLongTagIndex , tokens.Length-_DeviceListBusAddressLongTagIndex);
								SetChildParameters(sytemTagAttribute.Value, longTag);
							}
						}
					}
				}

				result = dtmDeviceList;
			}

			return result;
		}

		/// <summary>
		/// Accepts parameters the base class accepts, but rejects them when the FDTBasicChannel id
		/// is present and differs from "WGWSerialChannel". A missing id keeps the base result.
		/// </summary>
		protected override bool HandleIFdtChannel_SetChannelParameters (string strParameterPath, string strProtocolId, string xmlDocument)
		{
			bool bResult = base.HandleIFdtChannel_SetChannelParameters (strParameterPath, strProtocolId, xmlDocument);
			if (bResult)
			{
				XmlSeeker seeker = new XmlSeeker(xmlDocument);
				try
				{
					XmlNode node = seeker.SelectSingleNode("//x:FDT/x:FDTBasicChannel/@fdt:id");
					if (node != null)
					{
						string id = node.InnerText;
						bResult = (id == "WGWSerialChannel");
					}
				}
				catch
				{
					bResult = false;
				}
			}
			return bResult;
		}
		#endregion

		#region IFdtChannelScan Members

		/// <summary>
		/// Both IFdtChannelScan members forward to the base class, which is expected to dispatch to
		/// the overridden handlers above.
		/// </summary>
		bool Jigfdt.Fdt100.IFdtChannelScan.ScanRequest(string invokeId, string request)
		{
			return base.ScanRequest(invokeId, request);
		}

		bool Jigfdt.Fdt100.IFdtChannelScan.CancelAction(string invokeId)
		{
			return base.CancelAction(invokeId);
		}

		#endregion
	}
}
