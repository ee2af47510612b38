// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the XPath
// helpers for FDT documents. XmlSeeker queries a document with its own prefixes ("x" for the
// default namespace, the document's prefixes such as "fdt"); XmlParameters reads the identity of
// a DTM from its parameter document (IDtmParameter.GetParameters).
using System.Text.RegularExpressions;
using System.Xml;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Tracer;

namespace CWGenericBase
{
    /// <summary>
    /// An FDT document with XPath access. The default namespace is the prefix "x" and every
    /// prefix the root declares is known; a prefix of the query that the document does not declare
    /// stands for no namespace (so "//x:FDT/fdt:BusCategories" also finds the elements of a
    /// document without namespaces).
    /// </summary>
    public class XmlSeeker
    {
        private static readonly Regex _prefixPattern = new Regex(@"(?<![\w.-])([A-Za-z_][\w.-]*):(?=[A-Za-z_*@])");

        private readonly XmlDocument _document;
        private readonly XmlNamespaceManager _nsManager;

        /// <summary>Loads the document; throws XmlException if it is not well formed.</summary>
        public XmlSeeker(string xmlDocument)
        {
            _document = new XmlDocument();
            _document.XmlResolver = null;
            _document.LoadXml(xmlDocument);
            _nsManager = new XmlNamespaceManager(_document.NameTable);
            BaseFunctions.InitializeXMLNSManager(ref _nsManager, _document.DocumentElement);
        }

        public XmlDocument XmlDocument
        {
            get { return _document; }
        }

        public XmlNamespaceManager NamespaceManager
        {
            get { return _nsManager; }
        }

        public XmlNodeList SelectNodes(string xpath)
        {
            return _document.SelectNodes(Adapt(xpath), _nsManager);
        }

        public XmlNode SelectSingleNode(string xpath)
        {
            return _document.SelectSingleNode(Adapt(xpath), _nsManager);
        }

        /// <summary>Drops the prefixes of the query that the document does not declare.</summary>
        private string Adapt(string xpath)
        {
            return _prefixPattern.Replace(xpath, m =>
            {
                string prefix = m.Groups[1].Value;
                // Quoted text ('…:…') keeps its colons: a prefix is only taken outside quotes.
                int quotes = 0;
                for (int i = 0; i < m.Index; i++)
                {
                    if (xpath[i] == '\'' || xpath[i] == '"')
                    {
                        quotes++;
                    }
                }
                if (quotes % 2 == 1 || _nsManager.HasNamespace(prefix))
                {
                    return m.Value;
                }
                return "";
            });
        }
    }

    /// <summary>The identity of a DTM read from its parameter document.</summary>
    public class XmlParameters
    {
        private readonly XmlSeeker _seeker;
        private readonly CWTracer _tracer;

        /// <summary>
        /// Reads the parameter document; schemaPath and dataPath name where the document's schemas
        /// and the DTM's data are (kept, the document is not validated).
        /// </summary>
        public XmlParameters(string parameters, CWTracer tracer, string schemaPath, string dataPath)
        {
            _tracer = tracer;
            SchemaPath = schemaPath;
            DataPath = dataPath;
            _seeker = new XmlSeeker(parameters);
            DeviceType = new DtmDeviceTypeParameters(new VersionInformation(Attribute("//x:FDT/x:DtmDevice/x:DtmDeviceType/fdt:VersionInformation", "name"),
                Attribute("//x:FDT/x:DtmDevice/x:DtmDeviceType/fdt:VersionInformation", "vendor"),
                Attribute("//x:FDT/x:DtmDevice/x:DtmDeviceType/fdt:VersionInformation", "version")));
        }

        public string SchemaPath { get; private set; }

        /// <summary>The document itself.</summary>
        public XmlSeeker Seeker
        {
            get { return _seeker; }
        }

        public string DataPath { get; private set; }

        /// <summary>The device type the DTM serves.</summary>
        public DtmDeviceTypeParameters DeviceType { get; private set; }

        /// <summary>The bus (slave) address; "" if the document has none.</summary>
        public string SlaveAddress
        {
            get { return Attribute("//x:FDT/x:DtmDevice/x:BusInformation/x:SlaveAddress", "slaveAddress"); }
        }

        /// <summary>The tag of the device (fdt:tag of DtmDevice); "" if the document has none.</summary>
        public string FDTTag
        {
            get { return Attribute("//x:FDT/x:DtmDevice", "fdt:tag"); }
        }

        private string Attribute(string path, string attribute)
        {
            XmlElement element = _seeker.SelectSingleNode(path) as XmlElement;
            if (element == null || !element.HasAttribute(attribute))
            {
                _tracer?.Trace(TRACE_MODULE.TRC_MODULE_DEFAULT, TRACE_LEVEL.DEBUG, "No " + attribute + " at " + path);
                return "";
            }
            return element.GetAttribute(attribute);
        }
    }

    /// <summary>The device type part of a parameter document.</summary>
    public class DtmDeviceTypeParameters
    {
        internal DtmDeviceTypeParameters(VersionInformation versionInformation)
        {
            VersionInformation = versionInformation;
        }

        public VersionInformation VersionInformation { get; private set; }
    }

    /// <summary>Name, vendor and version of a device type.</summary>
    public class VersionInformation
    {
        internal VersionInformation(string name, string vendor, string version)
        {
            Name = name;
            Vendor = vendor;
            Version = version;
        }

        public string Name { get; private set; }

        public string Vendor { get; private set; }

        public string Version { get; private set; }
    }
}
