// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the
// information, parameter and function lists a DTM fills in (InformationInfo, DeviceTypeInfo,
// ParameterInfo, FunctionInfo) and the enums they use. The library turns them into the FDT
// documents of GetInformation, GetParameters and GetFunctions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using ZenbeFen.BaseDefinitions;
using ZenbeFen.Communication.Hart;

namespace CWGenericBase
{
    /// <summary>State of a DTM in the FDT state machine.</summary>
    public enum FDT_STATE
    {
        /// <summary>Created, no data yet.</summary>
        StateStart = 0,
        /// <summary>The device driver (data model) is created and started.</summary>
        StateDMModuleReady,
        /// <summary>A connect request went to the parent.</summary>
        StateConnecting,
        /// <summary>Connected; the validation transactions are running.</summary>
        StateValidate,
        /// <summary>Online: validated connection.</summary>
        StateConnected,
        /// <summary>A connect failed.</summary>
        StateError,
        /// <summary>Offline again after a connection (or a failed connect).</summary>
        StateDisconnected,
    }

    /// <summary>Whether a function can be invoked.</summary>
    public enum STATUS
    {
        enabled = 0,
        disabled = 1,
    }

    /// <summary>Features of a function (flags).</summary>
    [Flags]
    public enum FEATURE
    {
        /// <summary>No feature beyond the others given.</summary>
        NOFUNCTION = 0,
        /// <summary>The function has a print document (GetDocumentation).</summary>
        PRINT = 0x01,
        /// <summary>The function's screen is open as a form view.</summary>
        FORMVIEW = 0x02,
    }

    /// <summary>The data set a function works on.</summary>
    public enum DATASET
    {
        /// <summary>The HART device's data set (offline copy mapped to the device).</summary>
        Hart_MapToDevice = 0,
    }

    /// <summary>The FDT standard functions (application ids).</summary>
    public enum APPLIDS
    {
        /// <summary>fdtOfflineParameterize.</summary>
        op_param_ParameterizeID = 0,
        /// <summary>fdtOnlineParameterize.</summary>
        op_param_OnlineParameterizeID = 1,
        /// <summary>fdtDiagnosis.</summary>
        op_diag_DiagnosisID = 2,
    }

    /// <summary>How a device type communicates over a bus category.</summary>
    public enum COMMTYPE
    {
        /// <summary>Requests and answers.</summary>
        bidirect = 0,
        /// <summary>One direction only.</summary>
        singledirect = 1,
        /// <summary>Not stated.</summary>
        typeless = 2,
    }

    /// <summary>What the DTM's information gives access to.</summary>
    public enum DTMACCESS
    {
        /// <summary>The version data (name, vendor, version, date).</summary>
        op_versiondata = 0,
    }

    /// <summary>A bus category (protocol) of a device type.</summary>
    public class BusCategoryEntry
    {
        public BusCategoryEntry(string busCategory, string name, COMMTYPE commType)
        {
            BusCategory = busCategory;
            Name = name;
            CommType = commType;
        }

        public string BusCategory { get; private set; }

        public string Name { get; private set; }

        public COMMTYPE CommType { get; private set; }

        internal static BusCategoryEntry Of(BUSCATEGORIES category, COMMTYPE commType)
        {
            return new BusCategoryEntry(BaseFunctions.GetCategoryGUID(category), category.ToString(), commType);
        }

        internal string ToXml(string prefix)
        {
            return "<" + prefix + "BusCategory busCategory=\"" + Xml.Esc(BusCategory) + "\" name=\"" + Xml.Esc(Name) + "\" commType=\"" + CommType + "\"/>";
        }
    }

    /// <summary>Version data shared by the information lists.</summary>
    public abstract class VersionedInfo
    {
        public string Name { get; protected set; }

        public string Vendor { get; protected set; }

        public DTMACCESS Access { get; protected set; }

        public string Version { get; protected set; }

        public DateTime Date { get; protected set; }

        internal string VersionAttributes()
        {
            return "name=\"" + Xml.Esc(Name) + "\" vendor=\"" + Xml.Esc(Vendor) + "\" version=\"" + Xml.Esc(Version)
                + "\" date=\"" + Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\"";
        }
    }

    /// <summary>One device type a DTM serves.</summary>
    public class DeviceTypeInfo : VersionedInfo
    {
        private readonly List<LANGUAGE_ID> _languages = new List<LANGUAGE_ID>();
        private readonly List<BusCategoryEntry> _busCategories = new List<BusCategoryEntry>();

        public DeviceTypeInfo(string name, string vendor, string manufacturerId, string deviceTypeId, string deviceRevision, DTMACCESS access, string version, DateTime date)
        {
            Name = name;
            Vendor = vendor;
            ManufacturerId = manufacturerId;
            DeviceTypeId = deviceTypeId;
            DeviceRevision = deviceRevision;
            Access = access;
            Version = version;
            Date = date;
        }

        public string ManufacturerId { get; private set; }

        public string DeviceTypeId { get; private set; }

        public string DeviceRevision { get; private set; }

        /// <summary>The icon file shown for the device type (null: none).</summary>
        public string IconPath { get; private set; }

        public IList<BusCategoryEntry> BusCategories
        {
            get { return _busCategories.AsReadOnly(); }
        }

        public void AddLanguage(LANGUAGE_ID language)
        {
            _languages.Add(language);
        }

        public void AddBusCategory(string busCategory, string name, COMMTYPE commType)
        {
            _busCategories.Add(new BusCategoryEntry(busCategory, name, commType));
        }

        public void AddBusCategory(BUSCATEGORIES category, COMMTYPE commType)
        {
            _busCategories.Add(BusCategoryEntry.Of(category, commType));
        }

        public void SetIcon(string iconPath)
        {
            IconPath = iconPath;
        }

        internal string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<DtmDeviceType ").Append(VersionAttributes());
            sb.Append(" manufacturerId=\"").Append(Xml.Esc(ManufacturerId)).Append("\" deviceTypeId=\"").Append(Xml.Esc(DeviceTypeId));
            sb.Append("\" deviceRevision=\"").Append(Xml.Esc(DeviceRevision)).Append("\"");
            if (IconPath != null)
            {
                sb.Append(" icon=\"").Append(Xml.Esc(IconPath)).Append("\"");
            }
            sb.Append(">");
            foreach (LANGUAGE_ID language in _languages)
            {
                sb.Append("<Language id=\"").Append((int)language).Append("\" name=\"").Append(language).Append("\"/>");
            }
            foreach (BusCategoryEntry entry in _busCategories)
            {
                sb.Append(entry.ToXml(""));
            }
            sb.Append("</DtmDeviceType>");
            return sb.ToString();
        }
    }

    /// <summary>The DTM's information: its version data, schema paths and device types.</summary>
    public class InformationInfo : VersionedInfo
    {
        private readonly List<KeyValuePair<string, string>> _schemaPaths = new List<KeyValuePair<string, string>>();
        private readonly List<DeviceTypeInfo> _deviceTypes = new List<DeviceTypeInfo>();

        public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date)
        {
            Name = name;
            Vendor = vendor;
            Access = access;
            Version = version;
            Date = date;
        }

        /// <summary>Where the XML schemas of a bus category's documents are.</summary>
        public void AddSchemaPath(string busCategory, string path)
        {
            _schemaPaths.Add(new KeyValuePair<string, string>(busCategory, path));
        }

        public IList<DeviceTypeInfo> DeviceTypes
        {
            get { return _deviceTypes.AsReadOnly(); }
        }

        internal void AddDeviceType(DeviceTypeInfo deviceType)
        {
            _deviceTypes.Add(deviceType);
        }

        internal string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<FDT><DtmInfo ").Append(VersionAttributes()).Append(" access=\"").Append(Access).Append("\">");
            foreach (KeyValuePair<string, string> schema in _schemaPaths)
            {
                sb.Append("<SchemaPath busCategory=\"").Append(Xml.Esc(schema.Key)).Append("\" path=\"").Append(Xml.Esc(schema.Value)).Append("\"/>");
            }
            foreach (DeviceTypeInfo deviceType in _deviceTypes)
            {
                sb.Append(deviceType.ToXml());
            }
            sb.Append("</DtmInfo></FDT>");
            return sb.ToString();
        }
    }

    /// <summary>The DTM's parameters: version data, languages, bus categories and bus information.</summary>
    public class ParameterInfo : VersionedInfo
    {
        private readonly List<LANGUAGE_ID> _languages = new List<LANGUAGE_ID>();
        private readonly List<BusCategoryEntry> _busCategories = new List<BusCategoryEntry>();

        public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date)
        {
            Name = name;
            Vendor = vendor;
            Access = access;
            Version = version;
            Date = date;
        }

        public void AddLanguage(LANGUAGE_ID language)
        {
            _languages.Add(language);
        }

        public void AddBusCategory(string busCategory, string name, COMMTYPE commType)
        {
            _busCategories.Add(new BusCategoryEntry(busCategory, name, commType));
        }

        public void AddBusCategory(BUSCATEGORIES category, COMMTYPE commType)
        {
            _busCategories.Add(BusCategoryEntry.Of(category, commType));
        }

        /// <summary>The bus information (HART: the polling address); null: none.</summary>
        public CWHartBusInformation BusInformation { get; set; }

        /// <summary>The parameter document (IDtmParameter.GetParameters) with the tag.</summary>
        internal string ToXml(string tag, string exportedVariables)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<FDT xmlns=\"x-schema:DTMParameterSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">");
            sb.Append("<DtmDevice fdt:tag=\"").Append(Xml.Esc(tag ?? "")).Append("\"><DtmDeviceType>");
            sb.Append("<fdt:VersionInformation ").Append(VersionAttributes()).Append("/>");
            foreach (LANGUAGE_ID language in _languages)
            {
                sb.Append("<fdt:Language id=\"").Append((int)language).Append("\"/>");
            }
            sb.Append("<fdt:BusCategories>");
            foreach (BusCategoryEntry entry in _busCategories)
            {
                sb.Append(entry.ToXml("fdt:"));
            }
            sb.Append("</fdt:BusCategories></DtmDeviceType>");
            if (BusInformation != null)
            {
                sb.Append(BusInformation.ToXml());
            }
            sb.Append(exportedVariables ?? "");
            sb.Append("</DtmDevice></FDT>");
            return sb.ToString();
        }
    }

    /// <summary>One function of the DTM, as CalculateFunctions gave it.</summary>
    public class FunctionEntry
    {
        public int FunctionId { get; internal set; }

        /// <summary>The FDT application id of a standard function; null for a user function.</summary>
        public string ApplicationId { get; internal set; }

        /// <summary>The function's name (the DTM's key for it).</summary>
        public string Name { get; internal set; }

        /// <summary>The text the frame shows.</summary>
        public string Label { get; internal set; }

        public string Description { get; internal set; }

        public STATUS Status { get; internal set; }

        public FEATURE Features { get; internal set; }

        /// <summary>The ProgId of the module that shows the function (inside its screen).</summary>
        public string ProgId { get; internal set; }

        /// <summary>The initialization string of that module (e.g. "OnlineDataSet=True|RootMenu=…").</summary>
        public string InitString { get; internal set; }

        public DATASET DataSet { get; internal set; }

        /// <summary>The icon file of the function (null: none).</summary>
        public string IconPath { get; internal set; }

        internal string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Function functionId=\"").Append(FunctionId).Append("\" name=\"").Append(Xml.Esc(Name));
            sb.Append("\" label=\"").Append(Xml.Esc(Label)).Append("\"");
            if (ApplicationId != null)
            {
                sb.Append(" applicationId=\"").Append(ApplicationId).Append("\"");
            }
            sb.Append(" status=\"").Append(Status).Append("\" features=\"").Append(Features).Append("\" progId=\"").Append(Xml.Esc(ProgId));
            sb.Append("\" dataset=\"").Append(DataSet).Append("\"");
            if (IconPath != null)
            {
                sb.Append(" icon=\"").Append(Xml.Esc(IconPath)).Append("\"");
            }
            sb.Append("/>");
            return sb.ToString();
        }
    }

    /// <summary>The DTM's function list, filled by CalculateFunctions.</summary>
    public class FunctionInfo
    {
        private readonly List<FunctionEntry> _functions = new List<FunctionEntry>();
        private readonly Resource _resource;

        internal FunctionInfo(Resource resource)
        {
            _resource = resource;
        }

        public IList<FunctionEntry> Functions
        {
            get { return _functions.AsReadOnly(); }
        }

        /// <summary>
        /// A standard FDT function; its label is the resource text of the name, else the standard
        /// label of the application id.
        /// </summary>
        public void AddStandardFunction(APPLIDS applicationId, string name, string description, int functionId, STATUS status, FEATURE features, string progId, string initString, DATASET dataSet)
        {
            string label = _resource != null ? _resource.GetString(name) : null;
            Add(new FunctionEntry
            {
                FunctionId = functionId,
                ApplicationId = FdtApplicationId(applicationId),
                Name = name,
                Label = string.IsNullOrEmpty(label) ? StandardLabel(applicationId) : label,
                Description = description,
                Status = status,
                Features = features,
                ProgId = progId,
                InitString = initString,
                DataSet = dataSet,
            });
        }

        /// <summary>A function of the DTM's own, shown with the label.</summary>
        public void AddUserFunction(string label, string name, string description, int functionId, STATUS status, FEATURE features, string progId, string initString, DATASET dataSet)
        {
            AddUserFunction(label, name, description, functionId, status, features, progId, initString, dataSet, null);
        }

        public void AddUserFunction(string label, string name, string description, int functionId, STATUS status, FEATURE features, string progId, string initString, DATASET dataSet, string iconPath)
        {
            Add(new FunctionEntry
            {
                FunctionId = functionId,
                Name = name,
                Label = string.IsNullOrEmpty(label) ? name : label,
                Description = description,
                Status = status,
                Features = features,
                ProgId = progId,
                InitString = initString,
                DataSet = dataSet,
                IconPath = iconPath,
            });
        }

        public FunctionEntry Find(int functionId)
        {
            return _functions.Find(f => f.FunctionId == functionId);
        }

        internal string ToXml()
        {
            StringBuilder sb = new StringBuilder("<FDT><DtmFunctions>");
            foreach (FunctionEntry function in _functions)
            {
                sb.Append(function.ToXml());
            }
            sb.Append("</DtmFunctions></FDT>");
            return sb.ToString();
        }

        private void Add(FunctionEntry entry)
        {
            // A function id is listed once; a later entry replaces an earlier one.
            _functions.RemoveAll(f => f.FunctionId == entry.FunctionId);
            _functions.Add(entry);
        }

        private static string FdtApplicationId(APPLIDS applicationId)
        {
            switch (applicationId)
            {
                case APPLIDS.op_param_ParameterizeID:
                    return "fdtOfflineParameterize";
                case APPLIDS.op_param_OnlineParameterizeID:
                    return "fdtOnlineParameterize";
                default:
                    return "fdtDiagnosis";
            }
        }

        private static string StandardLabel(APPLIDS applicationId)
        {
            switch (applicationId)
            {
                case APPLIDS.op_param_ParameterizeID:
                    return "Offline Parameterize";
                case APPLIDS.op_param_OnlineParameterizeID:
                    return "Online Parameterize";
                default:
                    return "Diagnosis";
            }
        }
    }

    /// <summary>XML text helpers of the library.</summary>
    internal static class Xml
    {
        /// <summary>The text escaped for an attribute value or element content ("" for null).</summary>
        internal static string Esc(string text)
        {
            return text == null ? "" : SecurityElement.Escape(text);
        }
    }
}
