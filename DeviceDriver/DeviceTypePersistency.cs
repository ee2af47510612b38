using System;
using System.Collections;
using System.Xml.Serialization;

namespace DeviceDriver
{
	/// <summary>
	/// The stored data set of the device (the DTM's instance data): a format version and one
	/// parameter per stored variable. It is written and read as XML by
	/// DeviceTypePersistencyXmlSerializer:
	/// &lt;DeviceTypePersistency Version="2"&gt;&lt;Parameter Name=".." Value="0a1b" ToBeWritten="false" /&gt;...
	/// </summary>
	[XmlRoot("DeviceTypePersistency")]
	public class DeviceTypePersistency
	{
		#region Members
		private int _iVersion = 0;
		private ParameterCollection _parameters = new ParameterCollection();
		#endregion

		/// <summary>
		/// The format version of the stored data; older data is converted when it is read.
		/// </summary>
		[XmlAttribute("Version")]
		public int Version
		{
			get { return _iVersion; }
			set { _iVersion = value; }
		}

		[XmlElement("Parameter")]
		public ParameterCollection Parameters
		{
			get { return _parameters; }
			set { _parameters = value ?? new ParameterCollection(); }
		}

		public void Add(Parameter par)
		{
			_parameters.Add(par);
		}

		public void Remove(Parameter par)
		{
			_parameters.Remove(par);
		}

		/// <summary>
		/// The parameters in order (foreach over the persistency object).
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _parameters.GetEnumerator();
		}
	}

	/// <summary>
	/// One stored variable: its TLO name, its value in the device encoding as a hex string, and
	/// whether it was edited and not yet written to the device.
	/// </summary>
	public class Parameter
	{
		#region Members
		private string _sName = string.Empty;
		private string _sValue = string.Empty;
		private bool _bToBeWritten = false;
		#endregion

		[XmlAttribute("Name")]
		public string Name
		{
			get { return _sName; }
			set { _sName = value; }
		}

		[XmlAttribute("Value")]
		public string Value
		{
			get { return _sValue; }
			set { _sValue = value; }
		}

		[XmlAttribute("ToBeWritten")]
		public bool ToBeWritten
		{
			get { return _bToBeWritten; }
			set { _bToBeWritten = value; }
		}
	}

	/// <summary>
	/// An ordered list of parameters.
	/// </summary>
	public class ParameterCollection : CollectionBase
	{
		public Parameter this[int index]
		{
			get { return (Parameter)List[index]; }
			set { List[index] = value; }
		}

		public int Add(Parameter par)
		{
			return List.Add(par);
		}

		public void Remove(Parameter par)
		{
			List.Remove(par);
		}
	}

	/// <summary>
	/// The XML serializer of the stored data set (DeviceTypePersistency).
	/// </summary>
	public class DeviceTypePersistencyXmlSerializer : XmlSerializer
	{
		public DeviceTypePersistencyXmlSerializer() : base(typeof(DeviceTypePersistency))
		{
		}
	}
}
