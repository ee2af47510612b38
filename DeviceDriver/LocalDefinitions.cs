/*
 * Compile-time constants that identify the device this driver targets: descriptive strings,
 * numeric manufacturer, device-type and revision ids, a configuration ini file name, a version
 * string and a build timestamp.
 */
using System;

namespace DeviceDriver
{
    internal class LocalDefinitions
    {
        internal const string CCLASSIFICATIONNAME = null;
        internal const string CSUBDEVICETYPE = "DT_EH_SWA70_V2.xx";
        internal const string CVENDORNAME = "Landezo+Dradalio";
        /// <summary>
        /// &amp;#xA; is an XML character reference for a line feed, so the two parts appear on
        /// separate lines once the text is parsed as XML.
        /// </summary>
        internal const string CINFORMATION = "WirelessHART Adapter / SWA70 / V2.xx" + "&#xA;" + "DD-Vers.:17-240-2-1";
        internal const string CDEVICENAME = "WirelessHART Adapter / SWA70 / V2.xx";
        internal const int CCLASSIFICATIONID = 0;

        internal const uint CMANUFACTURERID = 0x11;
        internal const uint CUIDEVICETYPEID = 0xF0;
        internal const uint CUIDDREVISIONID = 0x1;
        internal const uint CUIDEVICEREVISIONID = 0x2;
        internal const string _cstrIniFileName = "ehswa70config.ini";
        internal const string CSDEVICETYPEVERSION = "2.02.03";
        /// <summary>
        /// It is static readonly rather than const because a DateTime cannot be a compile-time
        /// constant.
        /// </summary>
        internal static readonly DateTime CCOMPILEDATE = new DateTime(2014, 08, 19, 15, 10, 00);

        public LocalDefinitions()
        {
        }
    }
}
