using System.Globalization;
using System.Resources;
using DeviceDriverAccess;
using Types;

namespace DDFDTFrameWork
{
	/// <summary>
	/// The texts of the host (the DTM library's resource texts) taken from the device driver: the
	/// text of a name is the label of the driver's object of that name, in the driver's language.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CHostResource : ResourceManager
	{
		/// <summary>Attribute 0 of a TLO is its label.</summary>
		private const short _ciAttrLabel = 0;

		private IDeviceDriver _deviceDriver = null;

		public CHostResource()
		{
		}

		/// <summary>The device driver the texts come from; null: no texts.</summary>
		public IDeviceDriver DeviceDriver
		{
			get { return _deviceDriver; }
			set { _deviceDriver = value; }
		}

		public override string GetString(string name)
		{
			return GetString(name, CultureInfo.CurrentUICulture);
		}

		/// <summary>The label of the driver's object of the name; null if there is none.</summary>
		public override string GetString(string name, CultureInfo culture)
		{
			IDeviceDriver dd = _deviceDriver;
			if (dd == null || string.IsNullOrEmpty(name))
			{
				return null;
			}
			short tlo = dd.GetTLOId(name);
			int attr = (tlo == 0) ? 0 : dd.GetTLOAttributeId(tlo, _ciAttrLabel);
			if (attr == 0)
			{
				return null;
			}
			tAttributeFlags attrFlags;
			tParamFlags paramFlags;
			IAttrValueStringId label = dd.TriggerObserve(attr, eOnOfflineIdx.Offline, out attrFlags, out paramFlags) as IAttrValueStringId;
			return (label == null) ? null : label.GetValueString();
		}

		/// <summary>Drops the device driver.</summary>
		public void Release()
		{
			_deviceDriver = null;
		}
	}
}
