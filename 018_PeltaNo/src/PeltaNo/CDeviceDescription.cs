using System;
using System.Xml;

namespace PeltaNo
{
	/// <summary>
	/// Klasse zum Kapseln von Geräte-Beschreibungen - Entspricht dem XSD-definierten Device Element
	/// Zudem auch Methoden zum Device Dings
	/// </summary>
	public class CDeviceDescription
	{
		#region Constant Fields
		/// <summary>
		/// XML-Element-Bezeichnung für Geräte-Listen
		/// </summary>
		public const string CELEMENT_DEVICES = "Devices";
		/// <summary>
		/// XML-Element-Bezeichnung für Geräte-Beschreibungen
		/// </summary>
		public const string CELEMENT_DEVICE = "Device";
		/// <summary>
		/// XML-Attribute-Bezeichung für ID-Attribut
		/// </summary>
		public const string CATTR_ID = "id";
		/// <summary>
        /// XML-Attribute-Bezeichung für Hersteller-ID-Attribut
		/// </summary>
        public const string CATTR_MANUFACTURERID = "manufacturerid";
		/// <summary>
		/// XML-Attribute-Bezeichung für Hersteller-Attribut
		/// </summary>
        public const string CATTR_MANUFACTURER = "manufacturer";
        /// <summary>
		/// XML-Attribute-Bezeichung für Geräte-ID-Attribut
		/// </summary>
        public const string CATTR_DEVICEID = "deviceid";
		/// <summary>
		/// XML-Attribute-Bezeichung für Geräte-Typ-Attribut
		/// </summary>
		public const string CATTR_DEVICETYPE = "devicetype";
		/// <summary>
		/// XML-Attribute-Bezeichung für Geräte-Attribut
		/// </summary>
		public const string CATTR_DEVICE = "device";
        /// <summary>
        /// XML-Attribute-Bezeichung für Name-Attribut
        /// </summary>
        public const string CATTR_NAME = "name";
		/// <summary>
		/// XML-Attribute-Bezeichung für Address-Attribut
		/// </summary>
		public const string CATTR_ADDRESS = "address";
		/// <summary>
        /// XML-Attribute-Bezeichung für Tag-Attribut (Long-Tag)
		/// </summary>
		public const string CATTR_TAG = "tag";
        /// <summary>
        /// XML-Attribute-Bezeichung für new Tag-Attribut (neuer Long-Tag)
        /// </summary>
        public const string CATTR_NEWTAG = "newTag";
        /// <summary>
        /// XML-Attribute-Bezeichung für New Address-Attribut
        /// </summary>
        public const string CATTR_NEWADDRESS = "newAddress";
        /// <summary>
		/// XML-Attribute-Bezeichung für Channel-Attribut
		/// </summary>
		public const string CATTR_CHANNEL = "channel";
        /// <summary>
        /// XML-Attribute-Bezeichung für IOCard-Attribut
        /// </summary>
        public const string CATTR_IOCARD = "iocard";
		/// <summary>
		/// XML-Attribute-Bezeichung für State-Attribut
		/// </summary>
		public const string CATTR_STATE = "state";
        /// <summary>
        /// XML-Attribute-Bezeichung für Longaddress-Attribut
        /// </summary>
        public const string CATTR_LONGADDRESS = "longaddress";
        /// <summary>
        /// XML-Attribute-Bezeichung für UniqueID-Attribut
        /// </summary>
        public const string CATTR_UNIQUEID = "uniqueid";
        /// <summary>
        /// XML-Attribute-Bezeichung für CmdRev-Attribut
        /// </summary>
        public const string CATTR_CMDREV = "commandrevision";
        /// <summary>
        /// XML-Attribute-Bezeichung für SystemTag-Attribut
        /// </summary>
        public const string CATTR_SYSTEMTAG = "systemtag";
        /// <summary>
        /// XML-Attribute-Bezeichung für ModbusBaseAddress-Attribut
        /// </summary>
        public const string CATTR_MODBUSBASEADDRESS = "modbusBaseAddress";

        /// <summary>
        /// State values are bit flags combined with OR; zero means no flag is set, so OK can only
        /// be tested by equality, not by masking.
        /// </summary>
        internal const uint CSTATE_OK = 0;
        internal const uint CDEVICESTATE_OK = CSTATE_OK;
        /// <summary>
        /// 0x01 is not defined here, so flag tests must use these named masks rather than assume a
        /// dense numbering.
        /// </summary>
        internal const uint CSTATE_NO_HART_COMMUNICATION = 0x02;
        internal const uint CSTATE_TRANSIENT = 0x04;
        internal const uint CSTATE_DUPLICATED_WIRED_DEVICE = 0x08;
        internal const uint CSTATE_DUPLICATED_LONG_TAG = 0x10;
        internal const uint CSTATE_IDENTIFICATION_ONGOING = 0x20; // Gerät wird gesucht
        /// <summary>
        /// Communication mask and NOCOMMUNICATION hold the same two bits; a state ANDed with either
        /// is non-zero when HART communication is missing or the device is transient.
        /// </summary>
        internal const uint CSTATE_COMMUNICATIONMASK = 
            CSTATE_NO_HART_COMMUNICATION |
            CSTATE_TRANSIENT;
        internal const uint CSTATE_NOCOMMUNICATION = CSTATE_NO_HART_COMMUNICATION | CSTATE_TRANSIENT;

		#endregion Constant Fields

		#region Private Fields
		/// <summary>
        /// Speichert die ID für dieses Gerät (Tabellenspalte "ID") in der Datenbank
		/// </summary>
        private int m_Id = 0;
		/// <summary>
		/// Speichert den Geräte-Typ (Tabellenspalte "DeviceType") aus der Datenbank
		/// </summary>
		private string m_DeviceType = "";
        /// <summary>
        /// Speichert den Geräte-Namen (Tabellenspalte "Device"/"DeviceName") aus der Datenbank
        /// </summary>
        private string m_DeviceName = "";
		/// <summary>
		/// Speichert die Hersteller-ID (Tabellenspalte "Manufacturer") aus der Datenbank
		/// </summary>
		private string m_Manufacturer = "";
        /// <summary>
        /// Speichert den Hersteller-Namen (Tabellenspalte "ManufacturerName") aus der Datenbank
        /// </summary>
        private string m_ManufacturerName = "";
        /// <summary>
        /// Speichert den Long-Tag des Gerätes
        /// </summary>
        private string m_LongTag = "";
		/// <summary>
		/// Speichert den System-Channel
		/// </summary>
		private byte m_Channel = 0;
        /// <summary>
		/// Speichert den IO-Card
		/// </summary>
		private byte m_IOCard = 0;
        /// <summary>
        /// Speichert den Status des Gerätes (State)
        /// </summary>
        private string m_Status = "";
        /// <summary>
        /// Speichert LongAddress
        /// </summary>
        private string m_LongAddress = "";
        /// <summary>
        /// Speichert den Namen der DTM (Tabellenspalte "DTMName") aus der Datenbank
        /// </summary>
        private string m_DtmName = "";
        /// <summary>
        /// Speichert den System-Kommunikations-Tag
        /// </summary>
        private string m_SystemTag = "";
        /// <summary>
        /// Speichert die Geräte-ID (Tabellenspalte "DeviceId") aus der Datenbank
        /// </summary>
        private int m_DeviceId = 0;
        /// <summary>
        /// Speichert die UniqueID as is
        /// </summary>
        private string m_UniqueId = "";
        /// <summary>
        /// Speichert Revisions-Nummer des Geräte-Befehls-Satzes
        /// </summary>
        private string m_CmdRevision = "";
        /// <summary>
        /// Speichert die Modbus-Basisregisteraddresse
        /// </summary>
        private int m_ModbusBaseAddress = 0;
        #endregion Private Fields

		#region Constructors
        /// <summary>
        /// Erzeugt ein Device aus einem XML-Element (vom Typ)
        /// </summary>
        /// <param name="element">XML-Element mit Daten</param>
        public CDeviceDescription(XmlElement element)
        {
            // ID
            if (element.HasAttribute(CATTR_ID))
            {
                // A non-numeric or out-of-range id is swallowed and the field keeps its default of
                // 0, so 0 also stands for "unparsable".
                try
                {
                    this.m_Id = System.Convert.ToInt32(element.Attributes[CATTR_ID].Value, 10);
                }
                catch
                { }
            }
            // Manufacturer
            if (element.HasAttribute(CATTR_MANUFACTURERID))
            {
                // Attribute "manufacturerid" feeds Manufacturer while "manufacturer" feeds
                // ManufacturerName; AddToXmlDoc writes them back the same way, so swapping either
                // side breaks round trips.
                this.m_Manufacturer = element.Attributes[CATTR_MANUFACTURERID].Value;
            }
            // M-Name
            if (element.HasAttribute(CATTR_MANUFACTURER))
            {
                this.m_ManufacturerName = element.Attributes[CATTR_MANUFACTURER].Value;
            }
            // DevName
            if (element.HasAttribute(CATTR_DEVICE))
            {
                this.m_DeviceName = element.Attributes[CATTR_DEVICE].Value;
            }
            // DeviceID
            if (element.HasAttribute(CATTR_DEVICEID))
            {
                // As with id, a bad deviceid leaves DeviceId at 0 without any error.
                try
                {
                    this.m_DeviceId = System.Convert.ToInt32(element.Attributes[CATTR_DEVICEID].Value, 10);
                }
                catch
                {
                }
            }
            // DeviceType
            if (element.HasAttribute(CATTR_DEVICETYPE))
            {
                this.m_DeviceType = element.Attributes[CATTR_DEVICETYPE].Value;
            }
            // UniqueID
            if (element.HasAttribute(CATTR_UNIQUEID))
            {
                this.m_UniqueId = element.Attributes[CATTR_UNIQUEID].Value;
            }
            // LongTag
            if (element.HasAttribute(CATTR_TAG))
            {
                this.m_LongTag = element.Attributes[CATTR_TAG].Value;
            }
            // CmdRev (Revisions-Nummer)
            if (element.HasAttribute(CATTR_CMDREV))
            {
                this.m_CmdRevision = element.Attributes[CATTR_CMDREV].Value;
            }
            // Channel
            if (element.HasAttribute(CATTR_CHANNEL))
            {
                // ToByte rejects values above 255 or below 0; such a channel is dropped silently
                // and Channel stays 0.
                try
                {
                    this.m_Channel = System.Convert.ToByte(element.Attributes[CATTR_CHANNEL].Value, 10);
                }
                catch
                {
                }
            }
            // IOCard
            if (element.HasAttribute(CATTR_IOCARD))
            {
                // Same byte range rule as channel: an iocard of e.g. "300" leaves IOCard at 0.
                try
                {
                    this.m_IOCard = System.Convert.ToByte(element.Attributes[CATTR_IOCARD].Value, 10);
                }
                catch
                {
                }
            }
            // ModbusBaseAddress
            if (element.HasAttribute(CATTR_MODBUSBASEADDRESS))
            {
                // A bad modbusBaseAddress leaves the register at 0, which callers cannot tell from
                // an explicit 0.
                try
                {
                    this.m_ModbusBaseAddress = System.Convert.ToInt32(element.Attributes[CATTR_MODBUSBASEADDRESS].Value, 10);
                }
                catch
                {
                }
            }
            // State
            if (element.HasAttribute(CATTR_STATE))
            {
                // State is kept as raw text; it is not converted to the CSTATE flag values here.
                this.m_Status = element.Attributes[CATTR_STATE].Value;
            }
            // Address
            if (element.HasAttribute(CATTR_LONGADDRESS))
            {
                this.m_LongAddress = element.Attributes[CATTR_LONGADDRESS].Value;
            }
            // SystemTag / DTMName
            if (element.HasAttribute(CATTR_SYSTEMTAG))
            {
                // The name attribute is read only when systemtag is present, matching AddToXmlDoc,
                // which writes name only together with a non-empty systemtag.
                this.m_SystemTag = element.Attributes[CATTR_SYSTEMTAG].Value;
                if (element.HasAttribute(CATTR_NAME))
                {
                    this.m_DtmName = element.Attributes[CATTR_NAME].Value;
                }
            }
        }
        #endregion Constructors

		#region Properties
		/// <summary>
		/// Liefert die ID für dieses Gerät (Tabellenspalte "ID") in der Datenbank
		/// </summary>
		public int Id
		{
			get { return this.m_Id; }
		}
		/// <summary>
		/// Liefert den Geräte-Typ (Tabellenspalte "DeviceType") aus der Datenbank
		/// </summary>
		public string DeviceType
		{
			get { return this.m_DeviceType; }
		}
        /// <summary>
        /// Liefert den Geräte-Namen (Tabellenspalte "Device"/"DeviceName") aus der Datenbank
        /// </summary>
        public string DeviceName
        {
            // Falls back to DeviceType only for an exactly empty string; whitespace counts as a
            // name.
            get
            {
                // use DeviceType if DeviceName is empty
                if (this.m_DeviceName == "")
                {
                    return this.m_DeviceType;
                }
                return this.m_DeviceName;
            }
        }
		/// <summary>
		/// Liefert die ID des Hersteller (Tabellenspalte "Manufacturer") aus der Datenbank
		/// </summary>
		public string Manufacturer
		{
			get { return this.m_Manufacturer; }
		}
        /// <summary>
        /// Liefert den Namen des Herstellers (Tabellenspalte "ManufacturerName") aus der Datenbank
        /// </summary>
        public string ManufacturerName
        {
            // Falls back to the manufacturer ID when no name was given, so callers always get some
            // label if either attribute exists.
            get 
            {
                // use Manufacturer if ManufacturerName is empty
                if (this.m_ManufacturerName == "")
                {
                    return this.m_Manufacturer;
                }
                return this.m_ManufacturerName; 
            }
        }
        /// <summary>
        /// Liefert den Long-Tag des Gerätes
        /// </summary>
        public string LongTag
        {
            get { return this.m_LongTag; }
        }
		/// <summary>
		/// Liefert den Channel im System
		/// </summary>
		public byte Channel
		{
			get { return this.m_Channel; }
		}

		/// <summary>
        /// Liefert den IOCard im System
		/// </summary>
        public byte IOCard
		{
            get { return this.m_IOCard; }
		}

        /// <summary>
        /// Liefert den Status des Gerätes
        /// </summary>
        public string Status
        {
            get { return this.m_Status; }
        }
        /// <summary>
        /// Liefert die Adresse im Netzwerk
        /// </summary>
        public string LongAddress
        {
            get { return this.m_LongAddress; }
        }
        /// <summary>
        /// Liefert die Geräte-ID (Tabellenspalte "DeviceId") aus der Datenbank
        /// </summary>
        public int DeviceId
        {
            get { return this.m_DeviceId; }
        }
        /// <summary>
        /// Liefert die UniqueID as is
        /// </summary>
        public string UniqueId
        {
            get { return this.m_UniqueId; }
        }
        /// <summary>
        /// Liefert die Revisionsnummer des Geräte-Befehlssatzes
        /// </summary>
        public string CmdRevision
        {
            get { return this.m_CmdRevision; }
        }
        /// <summary>
        /// Liefert die Modbus-Basisregisteraddresse
        /// </summary>
        public int ModbusRegister
        {
            get { return this.m_ModbusBaseAddress; }
        }
        /// <summary>
        /// Liefert den Namen der DTM (Tabellenspalte "DTMName") aus der Datenbank
        /// </summary>
        public string DTMName
        {
            get { return this.m_DtmName; }
        }
        /// <summary>
        /// Liefert den System-Kommunikations-Tag
        /// </summary>
        public string SystemTag
        {
            get { return this.m_SystemTag; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Fügt die beschriebene Gerätebeschreibung (setzt aus den verfügbaren Werten ein XML-Element zusammen), 
        /// an den übergebenen (bereits bestehenden) XML-Document-Knoten an
        /// </summary>
        /// <param name="xmldoc">Das Ausgangsdokument für dieses XMLElement zur Erzeugung des Knoten</param>
        /// <param name="pelement">Der Ursprung/Parent für dieses XMLElement</param>
        /// <returns>Das neu erzeugte, an den Parent angebundene XML-Element aus den Werten dieses Objekts</returns>
        public XmlElement AddToXmlDoc(XmlDocument xmldoc, XmlElement pelement)
        {
            // Builds a Device element; every attribute except systemtag/name is always written,
            // even when empty or 0, so parsing the result yields the same values.
            XmlElement el = null;

            el = xmldoc.CreateElement(CELEMENT_DEVICE);
            // ID
            el.SetAttribute(CATTR_ID, this.m_Id.ToString());
            // Channel
            el.SetAttribute(CATTR_CHANNEL, this.m_Channel.ToString());
            // IOCard
            el.SetAttribute(CATTR_IOCARD, this.m_IOCard.ToString());
            // Manufacturer
            el.SetAttribute(CATTR_MANUFACTURERID, this.m_Manufacturer);
            el.SetAttribute(CATTR_MANUFACTURER, this.m_ManufacturerName);
            // DeviceID
            el.SetAttribute(CATTR_DEVICEID, this.m_DeviceId.ToString());
            // DeviceType
            el.SetAttribute(CATTR_DEVICETYPE, this.m_DeviceType);
            el.SetAttribute(CATTR_DEVICE, this.m_DeviceName);
            // UniqueID
            el.SetAttribute(CATTR_UNIQUEID, this.m_UniqueId);
            // CmdRev
            el.SetAttribute(CATTR_CMDREV, this.m_CmdRevision);

            // State, modbusBaseAddress, newTag and newAddress are not written, so a device rebuilt
            // from this element loses its state and register address.
            el.SetAttribute(CATTR_LONGADDRESS, this.m_LongAddress);
            el.SetAttribute(CATTR_TAG, this.m_LongTag);


            // An empty SystemTag omits both systemtag and name; the constructor then ignores name,
            // keeping DTMName empty after a round trip.
            if (this.m_SystemTag != "")
            {
                el.SetAttribute(CATTR_SYSTEMTAG, this.m_SystemTag);
                el.SetAttribute(CATTR_NAME, this.m_DtmName);
            }

            // xmldoc must be the document owning pelement, otherwise AppendChild throws.
            pelement.AppendChild(el);
            return el;

        }

        /// <summary>
        /// Set Value to m_LongTag field
        /// </summary>
        /// <param name="tag">Value</param>
        /// 
        public void SetLongTag(string tag)
        {
            this.m_LongTag = tag;
        }
        #endregion Methods
	}
}
