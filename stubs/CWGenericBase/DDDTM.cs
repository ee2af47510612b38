// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the DTM bases
// whose data model is a device driver (business object CWDDBusinessObject): a gateway DTM (with
// channels for sub-devices) and a device DTM.
using DeviceDriverAccess;

namespace CWGenericBase
{
    /// <summary>A gateway DTM run by a device driver; its channels carry the sub-devices' DTMs.</summary>
    public abstract class DDGatewayDTM : CWBaseDTM
    {
        /// <summary>The device driver (every access interface of it); null before InitNew/Load/Config and after Release.</summary>
        public IDeviceDriver DeviceDriver
        {
            get { return DeviceDriverOf(); }
        }
    }

    /// <summary>A device DTM run by a device driver.</summary>
    public abstract class DDDeviceDTM : CWBaseDTM
    {
        /// <summary>The device driver (every access interface of it); null before InitNew/Load/Config and after Release.</summary>
        public IDeviceDriver DeviceDriver
        {
            get { return DeviceDriverOf(); }
        }
    }
}
