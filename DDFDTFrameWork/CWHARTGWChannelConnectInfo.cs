using System.Collections;
using Jigfdt.Fdt100;
using ZenbeFen.Communication;

namespace DDFDTFrameWork
{
    /// <summary>
    /// A child DTM's connection through the gateway's channel: the long tag the child asked for
    /// and, once the connect helper found it in the gateway's sub-device list (command 84), the
    /// sub-device's IO card, channel and long address, and the list of the sub-devices.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CWHARTGWChannelConnectInfo : BaseChannelConnectInfo
    {
        private readonly string m_LongTag;
        private byte m_DeviceIOCard = 0;
        private byte m_DeviceChannel = 0;
        private byte[] m_DeviceLongAddress = null;
        private ArrayList m_SubDeviceList = new ArrayList();

        internal CWHARTGWChannelConnectInfo(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fieldbusFrame, string longTag)
            : base(callback, invokeId, protocolId, fieldbusFrame)
        {
            m_LongTag = longTag ?? "";
        }

        /// <summary>The long tag of the sub-device the child connects to ("" if the child gave none).</summary>
        public string LongTag
        {
            get { return m_LongTag; }
        }

        public byte DeviceIOCard
        {
            get { return m_DeviceIOCard; }
        }

        public byte DeviceChannel
        {
            get { return m_DeviceChannel; }
        }

        /// <summary>The sub-device's 5-byte long address; null until the sub-device was found.</summary>
        public byte[] DeviceLongAddress
        {
            get { return m_DeviceLongAddress; }
        }

        /// <summary>The route to the sub-device, as the gateway's sub-device list gives it.</summary>
        public void SetIOCardAndChannel(byte iocard, byte channel, byte[] longaddress)
        {
            m_DeviceIOCard = iocard;
            m_DeviceChannel = channel;
            m_DeviceLongAddress = longaddress;
        }

        /// <summary>The gateway's sub-devices (CChannelSubDevice) read while connecting.</summary>
        public void SetSubDeviceList(ArrayList subdevices)
        {
            m_SubDeviceList = subdevices ?? new ArrayList();
        }

        /// <summary>The sub-device of the long address; null if the list has none.</summary>
        public CChannelSubDevice GetSubDevice(byte[] longaddress)
        {
            if (longaddress == null)
            {
                return null;
            }
            foreach (object item in m_SubDeviceList)
            {
                CChannelSubDevice sd = item as CChannelSubDevice;
                if (sd != null && sd.LongAddress != null && sd.LongAddress.Length == longaddress.Length)
                {
                    bool bSame = true;
                    for (int i = 0; i < longaddress.Length && bSame; i++)
                    {
                        bSame = (sd.LongAddress[i] == longaddress[i]);
                    }
                    if (bSame)
                    {
                        return sd;
                    }
                }
            }
            return null;
        }
    }
}
