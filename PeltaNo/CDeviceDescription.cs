/*
 * Holds one device's identity, addressing and status values read from the attributes of an XML
 * device element, and writes them back as a new Device element. The constructor copies each
 * attribute that is present into a private field. Absent attributes, and numeric ones that fail to
 * parse, leave the field at its initial 0 or empty string. The read-only properties expose those
 * fields, and two of them fall back to another field when theirs is empty. After construction only
 * Id and the long tag can change. AddToXmlDoc writes every field as an attribute, except that
 * systemtag and name are written only when a system tag is set, which mirrors the constructor
 * reading name only alongside systemtag.
 */
using System;
using System.Xml;

namespace PeltaNo
{
	/// <summary>
	/// Device description class defines attribute names and their encoding and decoding methods.
	/// </summary>
	public class CDeviceDescription 
	{
		// Contant strings for accessing xml device descriptions
		public const string	CELEMENT_DEVICES				= "Devices";
		public const string CELEMENT_DEVICE					= "Device";
		public const string CATTR_ID						= "id";
		public const string CATTR_MANUFACTURERID			= "manufacturerid";
		public const string CATTR_MANUFACTURER				= "manufacturer";
		/// <summary>
		/// Holds the integer short address exposed by DeviceId, parsed as base 10; the device name
		/// string comes from the "device" attribute instead.
		/// </summary>
		public const string CATTR_DEVICEID					= "deviceid";
		public const string CATTR_DEVICETYPE				= "devicetype";	// symbolic device type
		public const string CATTR_DEVICE					= "device";
		public const string CATTR_NAME						= "name";
		public const string	CATTR_ADDRESS					= "address";
		public const string	CATTR_TAG						= "tag";
		public const string CATTR_NEWTAG					= "newTag";
		public const string	CATTR_NEWADDRESS				= "newAddress";
		public const string CATTR_CHANNEL					= "channel";
		public const string CATTR_IOCARD					= "iocard";
		public const string CATTR_STATE						= "state";
		public const string CATTR_LONGADDRESS				= "longaddress";
		public const string CATTR_UNIQUEID					= "uniqueid";
		public const string CATTR_CMDREV					= "commandrevision";
		public const string CATTR_SYSTEMTAG					= "systemtag";
		public const string CATTR_MODBUSBASEADDRESS			= "modbusBaseAddress";

        // Device state values
        internal const uint CSTATE_OK						= 0;							// No device error
        /// <summary>
        /// Same value as CSTATE_OK.
        /// </summary>
        internal const uint CDEVICESTATE_OK					= 0;
		/// <summary>
		/// State values are single bits, so several can be combined in one word; for example 0x0002
		/// and 0x0040 give 0x0042.
		/// </summary>
		internal const uint CSTATE_NO_HART_COMMUNICATION	= 0x0002;						// Error, devices is not answering to HART commands
        internal const uint CSTATE_TRANSIENT				= 0x0004;						// Warning, transient
        internal const uint CSTATE_DUPLICATED_WIRED_DEVICE	= 0x0008;                       // Error, device has another device with same address
        internal const uint CSTATE_DUPLICATED_LONG_TAG		= 0x0010;                       // Error, devices has another device with same tag
        internal const uint CSTATE_IDENTIFICATION_ONGOING	= 0x0020;						// For wireless device after join method execution
        internal const uint CSTATE_JOIN_KEY_CHANGE_PENDING	= 0x0040;						// For wireless device after joinkey change method execution
           	
		/// <summary>
		/// Combines the no-communication and transient bits into 0x0006; ANDing a state word with
		/// it gives a non-zero result if either bit is set.
		/// </summary>
		internal const uint CSTATE_COMMUNICATIONMASK		= (CSTATE_NO_HART_COMMUNICATION | CSTATE_TRANSIENT);

		/// <summary>
		/// Has the same value, 0x0006, as the communication mask above.
		/// </summary>
		internal const uint CSTATE_NOCOMMUNICATION			= (CSTATE_NO_HART_COMMUNICATION | CSTATE_TRANSIENT);			

		/// <summary>
		/// These initial values are what the properties return when the matching attribute is
		/// missing or could not be converted.
		/// </summary>
		private int m_Id					= 0;
		private string m_DeviceType			= "";
		private string m_DeviceName			= "";
		private string m_Manufacturer		= "";
		private string m_ManufacturerName	= "";
		private string m_LongTag			= "";
		private byte m_Channel				= 0;
		private byte m_IOCard				= 0;
		private string m_Status				= "";
		private string m_LongAddress		= "";
		private string m_DtmName			= "";
		private string m_SystemTag			= "";
		private int m_DeviceId				= 0;
		private string m_UniqueId			= "";
		private string m_CmdRevision		= "";
		private int m_ModbusBaseAddress			= 0;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">Xml device menu description element</param>
		public CDeviceDescription(XmlElement element)
		{
			if (element.HasAttribute(CATTR_ID))
			{
				try
				{
					// Convert.ToInt32 with base 10 throws on empty, non-numeric or out-of-range
					// text; the empty catch swallows it and leaves m_Id at 0.
					m_Id = Convert.ToInt32(((XmlNode) element).Attributes[CATTR_ID].Value,10);
				}
				catch
				{
				}
			}

			if (element.HasAttribute(CATTR_MANUFACTURERID))
			{
				// String attributes are copied as given, with no trimming or checking.
				m_Manufacturer = ((XmlNode)element).Attributes[CATTR_MANUFACTURERID].Value;
			}

			if (element.HasAttribute(CATTR_MANUFACTURER))
			{
				m_ManufacturerName = ((XmlNode)element).Attributes[CATTR_MANUFACTURER].Value;
			}

			if (element.HasAttribute(CATTR_DEVICE))
			{
				m_DeviceName = ((XmlNode)element).Attributes[CATTR_DEVICE].Value;
			}

			if (element.HasAttribute(CATTR_DEVICEID))
			{
				try
				{
					m_DeviceId = Convert.ToInt32(((XmlNode)element).Attributes[CATTR_DEVICEID].Value,10);
				}
				catch
				{}
			}
		
			if (element.HasAttribute(CATTR_DEVICETYPE))
			{
				m_DeviceType = ((XmlNode) element).Attributes[CATTR_DEVICETYPE].Value;
			}

			if (element.HasAttribute(CATTR_UNIQUEID))
			{
				m_UniqueId = ((XmlNode) element).Attributes[CATTR_UNIQUEID].Value;
			}

			if (element.HasAttribute(CATTR_TAG))
			{
				m_LongTag = ((XmlNode) element).Attributes[CATTR_TAG].Value;
			}

			if (element.HasAttribute(CATTR_CMDREV))
			{
				m_CmdRevision = ((XmlNode) element).Attributes[CATTR_CMDREV].Value;
			}

			if (element.HasAttribute(CATTR_CHANNEL))
			{
				try
				{
					// Convert.ToByte limits the channel to 0..255: a value such as "300" throws an
					// overflow exception, which is caught, so the channel stays 0.
					m_Channel = Convert.ToByte(((XmlNode) element).Attributes[CATTR_CHANNEL].Value,10);
				}
				catch
				{
				}
			}

			if (element.HasAttribute(CATTR_IOCARD))
			{
				try
				{
					// Same 0..255 limit and fallback to 0 as the channel.
					m_IOCard = Convert.ToByte(((XmlNode) element).Attributes[CATTR_IOCARD].Value,10);
				}
				catch
				{
				}
			}

			if (element.HasAttribute(CATTR_MODBUSBASEADDRESS))
			{
				try
				{
					m_ModbusBaseAddress = Convert.ToInt32(((XmlNode) element).Attributes[CATTR_MODBUSBASEADDRESS].Value,10);
				}
				catch
				{
				}
			}

			if (element.HasAttribute(CATTR_STATE))
			{
				m_Status = ((XmlNode) element).Attributes[CATTR_STATE].Value;
			}

			if (element.HasAttribute(CATTR_LONGADDRESS))
			{
				m_LongAddress = ((XmlNode) element).Attributes[CATTR_LONGADDRESS].Value;
			}

			if (element.HasAttribute(CATTR_SYSTEMTAG))
			{
				m_SystemTag = ((XmlNode) element).Attributes[CATTR_SYSTEMTAG].Value;

				// The name attribute is read only when systemtag is present, so an element that
				// carries name alone leaves DTMName empty.
				if (element.HasAttribute(CATTR_NAME))
				{
					m_DtmName = ((XmlNode) element).Attributes[CATTR_NAME].Value;
				}
			}
		}

		/// <summary>
		/// Unlike the other values, Id has a setter, and AddToXmlDoc writes whatever value was last
		/// assigned.
		/// </summary>
		public int Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		/// <summary>
		/// symbolic (human readable) device type name
		/// </summary>
		public string DeviceType
		{
			get	{ return m_DeviceType;  }
		}

		/// <summary>
		/// Device type name
		/// </summary>
		public string DeviceName
		{
			get 
			{ 
				// Falls back to the symbolic device type when no device attribute was read; with
				// device missing and devicetype "X", this returns "X".
				if (m_DeviceName == "")
				{
					return m_DeviceType;
				}

				return m_DeviceName;
			}
		}

		/// <summary>
		/// manufacturer id
		/// </summary>
		public string Manufacturer
		{
			get	{ return m_Manufacturer; }
		}

		/// <summary>
		/// manufacturer name
		/// </summary>
		public string ManufacturerName
		{
			get 
			{ 
				// Falls back to the manufacturer id when no manufacturer name was read.
				if (m_ManufacturerName == "")
				{
					return m_Manufacturer;
				}

				return m_ManufacturerName;
			}
		}

		public string LongTag
		{
			get { return m_LongTag; }
		}

		/// <summary>
		/// Channel number
		/// </summary>
		public byte Channel
		{
			get { return m_Channel; }
		}

		/// <summary>
		/// IO-Card Number
		/// </summary>
		public byte IOCard
		{
			get { return m_IOCard; }
		}

		/// <summary>
		/// Device status
		/// </summary>
		public string Status
		{
			get{ return m_Status; }
		}

		/// <summary>
		/// Device long address
		/// </summary>
		public string LongAddress
		{
			get { return m_LongAddress; }
		}

		/// <summary>
		/// Short device address
		/// </summary>
		public int DeviceId
		{
			get { return m_DeviceId; }
		}

		public string UniqueId
		{
			get { return m_UniqueId; }
		}

		public string CmdRevision
		{
			get { return m_CmdRevision; }
		}

		/// <summary>
		/// Returns the value read from the modbusBaseAddress attribute.
		/// </summary>
		public int ModbusRegister
		{
			get { return m_ModbusBaseAddress; }
		}

		public string DTMName
		{
			get { return m_DtmName; }
		}

		public string SystemTag
		{
			get { return m_SystemTag; }
		}

		/// <summary>
		/// Adds a CDeviceDescription object to an xml document tree
		/// </summary>
		/// <param name="xmldoc">Owning xml document</param>
		/// <param name="pelement">Parent element</param>
		public XmlElement AddToXmlDoc(XmlDocument xmldoc, XmlElement pelement)
		{
			XmlElement element = null;
		
			// The element is created by xmldoc, so pelement must belong to that same document for
			// AppendChild to accept it.
			element = xmldoc.CreateElement(CELEMENT_DEVICE);
			// Numbers are written with ToString, so a value that failed to parse on reading is
			// written back as 0.
			element.SetAttribute(CATTR_ID,m_Id.ToString());
			element.SetAttribute(CATTR_CHANNEL, m_Channel.ToString());
			element.SetAttribute(CATTR_IOCARD, m_IOCard.ToString());
			// Empty fields are still written, as empty attributes, so a reloaded element has each
			// of these attributes present.
			element.SetAttribute(CATTR_MANUFACTURERID, m_Manufacturer);
			element.SetAttribute(CATTR_MANUFACTURER, m_ManufacturerName);
			element.SetAttribute(CATTR_DEVICEID, m_DeviceId.ToString());
			element.SetAttribute(CATTR_DEVICETYPE, m_DeviceType);
			element.SetAttribute(CATTR_DEVICE, m_DeviceName);

			element.SetAttribute(CATTR_UNIQUEID, m_UniqueId);
			element.SetAttribute(CATTR_CMDREV, m_CmdRevision);
			element.SetAttribute(CATTR_LONGADDRESS, m_LongAddress);
			element.SetAttribute(CATTR_TAG, m_LongTag);
			element.SetAttribute(CATTR_STATE, m_Status);
			element.SetAttribute(CATTR_MODBUSBASEADDRESS, m_ModbusBaseAddress.ToString());

			// An empty system tag omits both systemtag and name, matching the constructor, which
			// ignores name when systemtag is absent.
			if (m_SystemTag != "")
			{
				element.SetAttribute(CATTR_SYSTEMTAG, m_SystemTag);
				element.SetAttribute(CATTR_NAME, m_DtmName);
			}

			pelement.AppendChild(element);

			// Returns the appended element so the caller can add children or further attributes.
			return element;
		}

		/// <summary>
		/// Changes the value that LongTag returns and that AddToXmlDoc later writes as the tag
		/// attribute.
		/// </summary>
		public void SetLongTag(string tag)
		{
			m_LongTag = tag;
		}
	}
}
