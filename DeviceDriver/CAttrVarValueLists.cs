using System;

namespace DeviceDriver
{
	/// <summary>
	/// Status of the instrument list screen (var_Observer_Status_IL): a text of any length that
	/// the screen writes (e.g. "REFRESH" to ask for a new list) and observes.
	/// </summary>
	public class CAttrVarValueInstrumentList : CAttrVarValueAsciiString
	{
		public CAttrVarValueInstrumentList() : base(string.Empty, 0)
		{
		}

		public CAttrVarValueInstrumentList(CAttrVarValueInstrumentList src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueInstrumentList(this);
		}
	}

	/// <summary>
	/// Control of the operating modes of the sub devices (var_operating_modes_control): a text of
	/// any length; the instrument list screen writes "REFRESH" followed by a new GUID, so that
	/// each request is a new value.
	/// </summary>
	public class CAttrVarValueDeviceStatus : CAttrVarValueAsciiString
	{
		public CAttrVarValueDeviceStatus() : base(string.Empty, 0)
		{
		}

		public CAttrVarValueDeviceStatus(CAttrVarValueDeviceStatus src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueDeviceStatus(this);
		}
	}

	/// <summary>
	/// Status of the measurement list screen (var_Observer_Status_Measurement): a text of any
	/// length that the screen writes ("REFRESH") and observes.
	/// </summary>
	public class CAttrVarValueMeasurementList : CAttrVarValueAsciiString
	{
		public CAttrVarValueMeasurementList() : base(string.Empty, 0)
		{
		}

		public CAttrVarValueMeasurementList(CAttrVarValueMeasurementList src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueMeasurementList(this);
		}
	}

	/// <summary>
	/// Status of the burst list screen (var_Observer_Status_BurstList): a text of any length that
	/// the screen writes ("REFRESH") and observes.
	/// </summary>
	public class CAttrVarValueBurstList : CAttrVarValueAsciiString
	{
		public CAttrVarValueBurstList() : base(string.Empty, 0)
		{
		}

		public CAttrVarValueBurstList(CAttrVarValueBurstList src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueBurstList(this);
		}
	}

	/// <summary>
	/// Status of the topology screen (var_Observer_Status_Topology): a text of any length that
	/// the screen writes ("REFRESH") and observes.
	/// </summary>
	public class CAttrVarValueTopologie : CAttrVarValueAsciiString
	{
		public CAttrVarValueTopologie() : base(string.Empty, 0)
		{
		}

		public CAttrVarValueTopologie(CAttrVarValueTopologie src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueTopologie(this);
		}
	}

	/// <summary>
	/// Status of the KPI list screen (var_Observer_Status_KpiList): a text of any length that
	/// the screen writes ("REFRESH") and observes.
	/// </summary>
	public class CAttrVarValueKpiList : CAttrVarValueAsciiString
	{
		public CAttrVarValueKpiList() : base(string.Empty, 0)
		{
		}

		public CAttrVarValueKpiList(CAttrVarValueKpiList src) : base(src)
		{
		}

		public override CAttr Copy()
		{
			return new CAttrVarValueKpiList(this);
		}
	}
}
