#region Using
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Tracer;
using DeviceDriver;
#endregion
namespace DDFDTFrameWork
{
	#region CChannelScanHelper	
	/// <summary>
	/// CChannelScanHelper
	/// </summary>
	/// <remarks>
	/// Implements IDisposable, do not forget to release when finished<br></br>
	/// </remarks>
	[ComVisibleAttribute(false)]
	public class CChannelScanHelper:IDisposable
	{
		#region attributes_element_definitions
		private const string _cstrELEMENT_DEVICES		= "Devices";
		private const string _cstrELEMENT_DEVICE		= "Device";
		private const string _cstrATTR_ID				= "id";
		private const string _cstrATTR_MANUFACTURERID	= "manufacturerid";
		private const string _cstrATTR_MANUFACTURER     = "manufacturer";
		private const string _cstrATTR_DEVICEID			= "deviceid";
		private const string _cstrATTR_DEVICETYPE		= "devicetype";
		private const string _cstrATTR_DEVICE			= "device";
		private const string _cstrATTR_CHANNEL			= "channel";
		private const string _cstrATTR_IOCARD			= "iocard";
		private const string _cstrATTR_LONGADDRESS		= "longaddress";
		private const string _cstrATTR_ADDRESS			= "address";
		private const string _cstrATTR_TAG				= "tag";
		private const string _cstrATTR_STATE			= "state";
		private const string _cstrATTR_NEWTAG			= "newTag";
		private const string _cstrATTR_NEWADDRESS		= "newAddress";
		#endregion
		#region attributes
		// Use of interlocked for handling concurrent thread
		private int							_disposed				= 0;
		private ZenbeFen.Tracer.CWTracer	_tracer					= null;
		private CDDFDTFrameworkChannel		_channel				= null;
		private DDFDTFrameWorkComm			_comm					= null;
		private string						_scanInvokeId			= "";
		private bool						_sdkObserves			= false;
		private string						_request				= "";//Request xml string
		#endregion
		#region construction/destruction
		internal CChannelScanHelper(CDDFDTFrameworkChannel channel)
		{
			_tracer		= channel.DTMModule.Tracer;
			_channel	= channel;
			_comm		= (channel.CommModule as DDFDTFrameWorkComm);
		}
		internal CChannelScanHelper(CDDFDTFrameworkChannel channel,string request)
			:this(channel)
		{
			_request=request;
		}
		~CChannelScanHelper()
		{
			// Call Dispose in case it has not been done
			Dispose(false);
		}
		public void Dispose()
		{
			// Use of interlocked for handling concurrent thread
			if(Interlocked.Exchange(ref _disposed, 1) == 0)
			{
				// The executing instance shall release the resources and memory used
				// and unregister the object from the Garbage collector list
				// Any calling after should not happen !!!
				// it's only there if a previous thread did not finish the disposing
				if(Dispose (true))
				{
					GC.SuppressFinalize (this);
				}
			}
		}
		/// <summary>
		/// In charge of releasing resources and memory
		/// </summary>
		/// <remarks>
		/// If you modify this method you shall take care of implementing a clean and safe protection against the 
		/// concurrent thread
		/// </remarks>
		/// <param name="disposing">True if called from IDispose interface, False if called from destructor</param>
		/// <returns>True if success False if failure</returns>
		protected virtual bool Dispose (bool disposing)
		{
			// in case of concurrent thread the method shall return false !!!
			// Then this method can be called more than one time
			bool bBol=false;
			// Only an explicit Dispose stops the scan data observer; the finalizer path does not
			// touch the communication module.
			if(disposing)
			{
				// Free other state (managed objects).
				bBol=true;
				StopObservers();
			}
			// Free your own state (unmanaged objects).
			// Set large fields to null.
			else
			{
				bBol=true;
			}
			// Do not forget to release also the parent and all sub objects
			if(bBol)
			{
				_tracer		= null;
				_channel	= null;
				_comm		= null;
				_scanInvokeId="";
				_sdkObserves=false;
			}
			return bBol;
		}
		#endregion construction/destruction
		#region Read only public property for wrapper management
		private ZenbeFen.Tracer.CWTracer Tracer
		{
			get{return this._tracer;}
		}
		#endregion Read only public property for wrapper management
		#region Private/Internal Implementation			
		private void DoScanResponse(string xmldata)
		{
 			// The saved invoke id decides the response format: when it equals the channel's
 			// IFdtChannelScan invoke id the newer scheme is produced, otherwise the older
 			// TopologyScan format.
 			if(this._scanInvokeId == _channel.IFdtChannelScanInvokeId)
			{
				// FDT_1_2_1 version
				DoScanResponseFDT_1_2_1(xmldata);
			}
			else
			{
				// FDT_1_2 version
				DoScanResponseFDT_1_2(xmldata);
			}
		}
		private void DoScanResponseFDT_1_2(string xmldata)
		{
			// An empty invoke id means no scan is pending or the response was already sent;
			// nothing is produced then.
			if(_scanInvokeId != "")
			{
				StringBuilder scanResponse	= new StringBuilder();
				// The invoke id is cleared before responding, so later scan data updates or a Stop
				// call find it empty and send no second response for the same scan.
				_scanInvokeId="";
				StopObservers();
				// Create Scan request
				scanResponse.Append("<?xml version=\"1.0\"?>");
				scanResponse.Append("<"+"TopologyScan"+" xmlns=\"x-schema:DTMTopologyScanSchema.xml\"");
				scanResponse.Append(" xmlns:fdthart=\"x-schema:FDTHARTCommunicationSchema.xml\"");
				scanResponse.Append(" xmlns:dtminfo=\"x-schema:DTMInformationSchema.xml\"");
				scanResponse.Append(" xmlns:fdthartdevice=\"x-schema:DTMHARTDeviceSchema.xml\"");
				scanResponse.Append(" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">");
				// Empty data, sent on Stop or on a failed read, still yields a well-formed
				// TopologyScan with no devices.
				if(xmldata!="")
				{
					XmlDocument		xSDdoc=null;
					XmlNodeList		xSDnodelist=null;
					// Load the comparison XML Document
					xSDdoc = new XmlDocument();
					// A null resolver keeps the parser from fetching any external DTD or entity
					// referenced by the scan data.
					xSDdoc.XmlResolver = null;
					xSDdoc.LoadXml(xmldata);
					xSDnodelist=xSDdoc.SelectNodes("//"+_cstrELEMENT_DEVICE);
					if(xSDnodelist!=null)
					{
						byte[]		longaddress	= null;
						string		tag			= "";
						string		strladdress	= "";
						string		devicemanufacturerid	= "";
						string		devicetype	= "";
						foreach(XmlElement xSDelementnode in xSDnodelist)
						{
							if(xSDelementnode.HasAttribute(_cstrATTR_MANUFACTURERID))
							{
								devicemanufacturerid=xSDelementnode.Attributes[_cstrATTR_MANUFACTURERID].Value;
							}
							else
							{
								devicemanufacturerid="";
							}
							if(xSDelementnode.HasAttribute(_cstrATTR_DEVICETYPE))
							{
								devicetype=xSDelementnode.Attributes[_cstrATTR_DEVICETYPE].Value;
							}
							else
							{
								devicetype="";
							}
							if(xSDelementnode.HasAttribute(_cstrATTR_TAG))
							{
								tag=xSDelementnode.Attributes[_cstrATTR_TAG].Value;
							}
							else
							{
								tag="";
							}
							if(xSDelementnode.HasAttribute(_cstrATTR_LONGADDRESS))
							{
								strladdress=xSDelementnode.Attributes[_cstrATTR_LONGADDRESS].Value;
							}
							else
							{
								strladdress="";
							}
							if(strladdress!="")
							{
								try
								{
									longaddress=BaseFunctions.ConvertStringToByteArray(strladdress);	
								}
								catch
								{
									longaddress=null;
								}
								// A long address needs at least five bytes, read below as
								// manufacturer, device type and three address bytes; shorter or
								// unparsable values drop the LongAddress element entirely.
								if((longaddress!=null)&&(longaddress.Length<5))
								{
									longaddress=null;
								}
							}
							else
							{
								longaddress=null;
							}
							scanResponse.Append("<fdthartdevice:HARTDevice ");
							scanResponse.Append(" fdthart:manufacturerId=\"");
							scanResponse.Append(devicemanufacturerid);
							scanResponse.Append("\" fdthart:deviceTypeId=\"");
							// The "0" prefix lets an empty device type parse as zero instead of
							// throwing; only the low byte is kept, so "1A2B" gives 0x2B, written
							// as 43.
							scanResponse.Append((Convert.ToInt32("0"+devicetype,16) & 0xFF).ToString());
							scanResponse.Append("\" fdt:tag=\"");
							scanResponse.Append(tag);
							scanResponse.Append("\">");
							if(longaddress!=null)
							{
								scanResponse.Append("<fdthart:LongAddress");
								scanResponse.Append(" manufacturerId=\"");
								scanResponse.Append(longaddress[0].ToString());
								scanResponse.Append("\" deviceTypeId=\"");
								scanResponse.Append(longaddress[1].ToString());
								scanResponse.Append("\" address1=\"");
								scanResponse.Append(longaddress[2].ToString());
								scanResponse.Append("\" address2=\"");
								scanResponse.Append(longaddress[3].ToString());
								scanResponse.Append("\" address3=\"");
								scanResponse.Append(longaddress[4].ToString());
								scanResponse.Append("\" />");
							}
							scanResponse.Append("</fdthartdevice:HARTDevice>");
						}
					}
				}
				scanResponse.Append("</"+"TopologyScan"+">");
				_channel.OnScanResponse(scanResponse.ToString());				
			}
		}

		private void DoScanResponseFDT_1_2_1(string xmldata)
		{
			// An empty invoke id means no scan is pending or the response was already sent;
			// nothing is produced then.
			if(_scanInvokeId != "")
			{
				_scanInvokeId="";
				StopObservers();
				// new scheme
				StringBuilder scanResponse		= new StringBuilder();
				//header
				scanResponse.Append("<?xml version=\"1.0\"?>\n");
				scanResponse.Append("<FDT xmlns=\"x-schema:FDTHART_ExtendedScanIdentSchema.xml\" ");
				scanResponse.Append("xmlns:ident=\"x-schema:FDTHART_ExtendedIdentSchema.xml\" ");
				scanResponse.Append("xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n");
				scanResponse.Append("<ScanIdentifications ");
				scanResponse.Append("fdt:busCategory=\"");
				scanResponse.Append(GetRequestBusCategory());
				scanResponse.Append("\" resultState=\"final\">\n");

				if(xmldata!="")
				{
					XmlDocument xSDdoc = new XmlDocument();
					xSDdoc.XmlResolver = null;
					xSDdoc.LoadXml(xmldata);		
					XmlNamespaceManager xSDnsManager = new XmlNamespaceManager (xSDdoc.NameTable);
					// The default namespace of the root is bound to prefix "x" so that namespaced
					// XPath queries can address it.
					InitializeXMLNSManager(ref xSDnsManager,xSDdoc.DocumentElement,"x");
					string pathItem = "//"+_cstrELEMENT_DEVICE;
					XmlNodeList listDevice=xSDdoc.SelectNodes(pathItem,xSDnsManager);
					if(listDevice!=null)
					{
						foreach (XmlNode item in listDevice)
						{
							AddIfWirelessDevice(item as XmlElement, scanResponse);
						}
					}
				}
				// Closing
				scanResponse.Append("</ScanIdentifications>\n");
				scanResponse.Append("</FDT>\n");
				this._channel.IFdtChannelScanOnScanResponse(scanResponse.ToString());
			}
		}

		private string GetRequestBusCategory()
		{
			// default bus category string
			string reqBusCategory="036D1498-387B-11D4-86E1-00E0987270B9";
			if((_request!=null)&&(_request!=""))
			{
				// initialize the Xml Document with the Xml passed by the container in the TopologyScan method 
				XmlDocument xSDdoc = new XmlDocument();
				xSDdoc.XmlResolver = null;
				xSDdoc.LoadXml(this._request);		
				XmlNamespaceManager xSDnsManager = new XmlNamespaceManager (xSDdoc.NameTable);
				InitializeXMLNSManager(ref xSDnsManager,xSDdoc.DocumentElement,"x");
				// Get BusCategory from Xml
				string nodepathscanmode = "//x:ScanMode";
				XmlNode xSDnodescanmode=xSDdoc.SelectSingleNode(nodepathscanmode,xSDnsManager);
				if(xSDnodescanmode!=null)
				{
					string format=SaveAttribute(xSDnodescanmode as XmlElement,"fdt:busCategory");
					if(format!="")
					{
						reqBusCategory=format;
					}
				}
			}
			return reqBusCategory;
		}

		/// <summary>
		/// Returns an empty string, never null, when the attribute is absent, so callers can
		/// compare against "".
		/// </summary>
		private string SaveAttribute(XmlElement item, string attributeId)
		{
			string value="";
			if(item.Attributes.GetNamedItem(attributeId)!=null)
			{
				value=item.Attributes.GetNamedItem(attributeId).Value;
			}
			return value;
		}

		private void AddIfWirelessDevice(XmlElement item, StringBuilder scanResponse)
		{
			if((item!=null)&&
				// Only Wireless devices 
				(item.Attributes.GetNamedItem("physicalsignalingcode")!=null)&&
				(item.Attributes.GetNamedItem("physicalsignalingcode").Value.Trim()=="4")&&
				// Mandatory attributes
				(item.Attributes.GetNamedItem(_cstrATTR_MANUFACTURERID)!=null)&&
				(item.Attributes.GetNamedItem(_cstrATTR_MANUFACTURERID).Value.Trim()!="")&&
				(item.Attributes.GetNamedItem(_cstrATTR_DEVICETYPE)!=null)&&
				(item.Attributes.GetNamedItem(_cstrATTR_DEVICETYPE).Value.Trim()!="")
				)
			{
				scanResponse.Append("<ScanIdentification configuredState=\"configuredAndPhysicallyAvailable\">\n");
				// Bus protocol type
				scanResponse.Append("<IdBusProtocol ident:busProtocol=\"HART_Wireless\"/>\n");
				scanResponse.Append("<IdBusProtocolVersion ident:universalCommandRevisionLevel=\"");
				scanResponse.Append(SaveAttribute(item,"commandrevision"));
				scanResponse.Append("\" />\n");
				scanResponse.Append("<IdAddress ident:shortAddress=\"");
				scanResponse.Append("0");
				scanResponse.Append("\" />\n");
				ushort iddevice=0;
				try
				{
					// Device type carries two bytes in hex: "1A2B" gives 0x1A2B, so the
					// manufacturer code written below is 26 (high byte) and the type id is 43 (low
					// byte). A parse failure leaves both at zero.
					iddevice= Convert.ToUInt16(item.Attributes.GetNamedItem(_cstrATTR_DEVICETYPE).Value.Trim().TrimStart('0'),16);
				}
				catch
				{
				}
				scanResponse.Append("<IdManufacturer ident:manufacturerIdentificationCode=\"");
				scanResponse.Append(iddevice>>8);
				scanResponse.Append("\" />\n");
				scanResponse.Append("<IdTypeID ident:deviceTypeID=\"");
				scanResponse.Append(iddevice&0x00ff);
				scanResponse.Append("\" />\n");
				// Mandatory data for expert device
				scanResponse.Append("<IdSoftwareRevision ident:softwareRevision=\"");
				// Software and hardware revision, tag and device id are optional here; a missing
				// one is written as an empty value.
				scanResponse.Append(SaveAttribute(item,"softwarerevisionlevel").Trim());
				scanResponse.Append("\" />\n");
				scanResponse.Append("<IdHardwareRevision ident:hardwareRevision=\"");
				scanResponse.Append(SaveAttribute(item,"hardwarerevisionlevel").Trim());
				scanResponse.Append("\" />\n");
				scanResponse.Append("<IdTag ident:tag=\"");
				scanResponse.Append(SaveAttribute(item,_cstrATTR_TAG));
				scanResponse.Append("\" />\n");
				scanResponse.Append("<IdSerialNumber ident:deviceID=\"");
				scanResponse.Append(SaveAttribute(item,_cstrATTR_DEVICEID).Trim());
				scanResponse.Append("\" />\n");
				scanResponse.Append("</ScanIdentification>\n");
			}
		}
		/// <summary>
		/// Observation is started only in OnMethodScanCompleted; the flag keeps the stop call from
		/// running unless that start happened.
		/// </summary>
		private void StopObservers()
		{
			if(_sdkObserves==true)
			{
				_sdkObserves=false;
				DDFDTFrameWorkMain _tlo=_comm.DTMModule as DDFDTFrameWorkMain;
				// observeur sur cette variable utile UNIQUEMENT pour le scan (task ouverte pendant le scan)
                _tlo.StopObservingStringValue(enumTLO.var_sub_device_read_scan_data.ToString(),new Types.tObserverCallBack(OnScanDataUpdate), Types.eOnOfflineIdx.Offline);
			}
		}
		#endregion Private/Internal Implementation
		#region public Properties and Methodes of CChannelScanHelper
		/// <summary>
		/// Returns false without starting anything while a previous scan is still pending. The
		/// invoke id is stored before the method runs, so the completion callback can check it.
		/// </summary>
		public bool Start(string invokeid)
		{
			var bRet=false;
			try
			{
				Tracer.TraceIn();
				if(_scanInvokeId=="")
				{
					_scanInvokeId=invokeid;
					DDFDTFrameWorkMain _tlo=_comm.DTMModule as DDFDTFrameWorkMain;
                    bRet = _tlo.ExecuteMethod(enumTLO.method_refresh_scan_list.ToString(), new Types.tMethodExecCallBack(OnMethodScanCompleted));
				}
				Tracer.TraceOut();
			}
			catch(Exception ex)
			{
				Tracer.Exception(TRACE_MODULE.TM_CHANNEL, ex);
				System.Diagnostics.Debug.WriteLine(ex.ToString());
			}
			return bRet;
		}
		/// <summary>
		/// Registers every prefixed namespace declaration of the node under its own prefix and the
		/// default namespace under DefaultAlias, "x" when empty. Always returns true.
		/// </summary>
		public static bool InitializeXMLNSManager(ref XmlNamespaceManager nsMgr, XmlNode node, string DefaultAlias)
		{
			if (DefaultAlias == string.Empty)
			{
				DefaultAlias = "x";
			}
			foreach (XmlAttribute definition in node.Attributes)
			{
				if (definition.Prefix == "xmlns")
				{
					nsMgr.AddNamespace(definition.LocalName ,definition.Value );
				}
				else if (definition.LocalName == "xmlns")
				{
					nsMgr.AddNamespace(DefaultAlias ,definition.Value );
				}
			}

			return true;
		}

		/// <summary>
		/// Aborts a pending scan by sending an empty response, which also clears the invoke id and
		/// stops observation.
		/// </summary>
		public void Stop()
		{
			if(_scanInvokeId!="")
			{
				DoScanResponse("");
			}
		}
		#endregion public Properties and Methodes of CChannelScanHelper
		#region public CallBack of CChannelScanHelper
		/// <summary>
		/// The execution status is not checked; scan data observation starts whenever a scan is
		/// still pending.
		/// </summary>
		private void OnMethodScanCompleted(Types.eMethodExecStatus es)
		{
			if(_scanInvokeId!="")
			{
				// Using a method, start observing the scan_data
				_sdkObserves=true;
				DDFDTFrameWorkMain _tlo=_comm.DTMModule as DDFDTFrameWorkMain;
				// observeur sur cette variable utile UNIQUEMENT pour le scan (task ouverte pendant le scan)
                _tlo.StartObservingStringValue(enumTLO.var_sub_device_read_scan_data.ToString(),new Types.tObserverCallBack(OnScanDataUpdate), Types.eOnOfflineIdx.Offline);
			}
		}
		private void OnScanDataUpdate(Types.IAttributeValueBase pValue,
									  Types.tAttributeFlags enAttrflags,
									  Types.tParamFlags enParamflags,
									  int Attr,
									  Types.eOnOfflineIdx enStatus)
		{
			// Updates arriving after the response was sent are ignored because the invoke id has
			// been cleared.
			if(_scanInvokeId!="")
			{
				if((pValue!=null)&&(pValue is Types.IParamValueString))
				{
					// If no error, we got the XML scan data
					var xmldata=(((Types.IParamValueString)pValue).GetValueString()); 
					DoScanResponse(xmldata);
				}
				else
				{
					// In error, we respond with empty data
					DoScanResponse("");
				}
			}
		}
		#endregion public CallBack of CChannelScanHelper
	}
	#endregion CChannelScanHelper
	#region CChannelSubDevice
	/// <summary>
	/// CChannelSubDevice
	/// </summary>
	/// <remarks>
	/// Implements IDisposable, do not forget to release when finished<br></br>
	/// </remarks>
	[ComVisibleAttribute(false)]
	public class CChannelSubDevice:IDisposable
	{
		#region attributes
		// Use of interlocked for handling concurrent thread
		private int							m_Disposed			= 0;
		private byte						m_IOCard			= 0;
		private byte						m_Channel			= 0;
		private byte[]						m_LongAddress		= null;
		private string						m_LongTag			= "";
		#endregion attributes
		#region construction/destruction
		internal CChannelSubDevice(byte channel , byte iocard , byte[] longaddress , string longtag)
		{
			m_Channel		= channel;
			m_IOCard		= iocard;
			m_LongAddress	= longaddress;
			m_LongTag		= longtag;
		}
		~CChannelSubDevice()
		{
			// Call Dispose in case it has not been done
			Dispose(false);
		}
		public void Dispose()
		{
			// Use of interlocked for handling concurrent thread
			if(Interlocked.Exchange(ref m_Disposed, 1) == 0)
			{
				// The executing instance shall release the resources and memory used
				// and unregister the object from the Garbage collector list
				// Any calling after should not happen !!!
				// it's only there if a previous thread did not finish the disposing
				if(Dispose (true))
				{
					GC.SuppressFinalize (this);
				}
			}
		}
		/// <summary>
		/// In charge of releasing resources and memory
		/// </summary>
		/// <remarks>
		/// If you modify this method you shall take care of implementing a clean and safe protection against the 
		/// concurrent thread
		/// </remarks>
		/// <param name="disposing">True if called from IDispose interface, False if called from destructor</param>
		/// <returns>True if success False if failure</returns>
		protected virtual bool Dispose (bool disposing)
		{
			// in case of concurrent thread the method shall return false !!!
			// Then this method can be called more than one time
			bool bBol=false;
			if(disposing)
			{
				// Free other state (managed objects).
				bBol=true;
			}
			// Free your own state (unmanaged objects).
			// Set large fields to null.
			else
			{
				bBol=true;
			}
			// Do not forget to release also the parent and all sub objects
			if(bBol)
			{
				m_LongAddress	= null;
			}
			return bBol;
		}
		#endregion construction/destruction
		#region public Read Only Properties of CChannelSubDevice
		/// <summary>IOCARD</summary>
		/// <returns>IOCARD of SubDevice</returns>
		public byte IOCard
		{
			get {return m_IOCard;}
		}
		/// <summary>CHANNEL</summary>
		/// <returns>CHANNEL of SubDevice</returns>
		public byte Channel
		{
			get {return m_Channel;}
		}
		/// <summary>LONG ADDRESS</summary>
		/// <returns>LONG ADDRESS of SubDevice</returns>
		public byte[] LongAddress
		{
			get {return m_LongAddress;}
		}
		/// <summary>LONG TAG</summary>
		/// <returns>LONG TAG of SubDevice</returns>
		public string LongTag
		{
			get {return m_LongTag;}
		}
		#endregion public Read Only Properties of CChannelSubDevice
	}
	#endregion CChannelSubDevice
}
