using System;

namespace DeviceDriver
{
    /// -------------------------------------------------------

internal class LocalDefinitions
{
    internal const uint CMANUFACTURERID = 17;
    /// <summary>
    /// This is null rather than an empty string, so readers of the classification name must handle
    /// null.
    /// </summary>
    internal const string CCLASSIFICATIONNAME = null;

    internal const string CSUBDEVICETYPE = "DT_EH_SWA70_V1.xx";

    internal const string CVENDORNAME = "Landezo+Dradalio";

    /// <summary>
    /// The "&amp;#xA;" stays literal text in this C# string and only becomes a line break if a
    /// consumer interprets the text as XML. The DD-Vers fields 17-240-1-1 repeat CMANUFACTURERID,
    /// CUIDEVICETYPEID, CUIDDREVISIONID and CUIDEVICEREVISIONID, so change them together.
    /// </summary>
    internal const string CINFORMATION = "WirelessHART Adapter / SWA70 / V1.xx&#xA;DD-Vers.:17-240-1-1";

    internal const string CDEVICENAME = "WirelessHART Adapter / SWA70 / V1.xx";

    /// <summary>
    /// Needed to create and open the device driver handle
    /// Classification ID of the device driver
    /// </summary>
    internal const int CCLASSIFICATIONID = 0;

    /// <summary>
    /// Needed to create and open the device driver handle
    /// Device type ID of the device driver
    /// </summary>
    internal const uint CUIDEVICETYPEID = 240;

    /// <summary>
    /// Needed to create and open the device driver handle
    /// Device Driver revision ID
    /// </summary>
    internal const uint CUIDDREVISIONID = 1;

    /// <summary>
    /// Needed to create and open the device driver handle
    /// Device revision ID
    /// </summary>
    internal const uint CUIDEVICEREVISIONID = 1;

    /// <summary>
    /// Name of the configuration ini file
    /// </summary>
    internal const string _cstrIniFileName = "ehswa70config.ini";

    /// <summary>
    /// Device Type version
    /// </summary>
    internal const string CSDEVICETYPEVERSION = "1.04.01";

    /// <summary>
    /// Compile time stamp
    /// </summary>
    internal static readonly DateTime CCOMPILEDATE = new DateTime(0);
}
}
