/*
 * Collects the fixed identifiers and strings the component shares: COM class ids paired with
 * ProgIDs for the DTM and for its configuration, address and GUI container controls, plus display
 * names, vendor names, an icon file name and a default background color.
 */
using System;

using System.Drawing;

namespace ZenbeFen.EMuxComm
{
    //#####################################################################################

    internal class CLocalDefinitions
    {
  		/// <summary>
  		/// This is a relative path, so where it points depends on the directory it is resolved
  		/// from.
  		/// </summary>
  		public const String CSTRONGNAMEFILE = @"..\..\EHEMUXCOMM.SNK";

		public const String CDTM_CLASSID = "DF38658E-4C0B-4218-BA6A-E93AC600999D";
		public const String CDTM_PROGID = "EHFDTCOMM.EMUXCOMM";

		public const String CUI_CONFIGURATION_CLASSID = "73143C58-09A9-4DD5-B51B-A4CC43C1FC82";
		public const String CUI_CONFIGURATION_PROGID = "EHFDTCOMM.EMUXCOMM.ConfigurationControl";

		public const String CUI_DTM_ADDRESS_CLASSID = "B6A626DC-0230-49D7-AD90-5A3EBB0AC510";
		public const String CUI_DTM_ADDRESS_PROGID = "EHFDTCOMM.EMUXCOMM.DtmAddressControl";

		public const String CGUI_PROGID = "CWGUICONTAINER.EHEMUXGUIContainer";
		public const String CGUI_CLASSID = "928853CF-E553-4BEE-A4C7-168862169F7E";

		public const String CUI_ABOUTBOX_PROGID = "ZenbeFen.AboutBox.RaltaNoAboutBox";

		public const String CUI_LOGMODULE_PROGID = "VeltaNorSDKModule.LogCtrl";

		public const String CDTM_DEVICENAME = "HART IP Communication";
		public const String CDTM_PROJECTTAG = "HART IP Communication";
		public const string CDTM_CHANNELNAME = "HARTCH";
		public const String CDTM_VENDOR = "Landezo+Dradalio";

		public const String CDEVICE_VENDOR = "Landezo+Dradalio";

		/// <summary>
		/// Unlike the constants above, these three are mutable static fields and can be reassigned
		/// at run time.
		/// </summary>
		public static string CLICENCEDEVELOPEKEY = "";
		public static string CLICENCEALLOWEDVENDOR = "Landezo+Dradalio";
		public static string CDEVICEICON = "Device.ico";

		/// <summary>
		/// Color cannot be const, so this is static readonly; FromArgb with three arguments sets
		/// alpha to 255, so this is opaque white.
		/// </summary>
		public static readonly Color CCOLOR_DEFBACKCOLOR = Color.FromArgb(255, 255, 255);
   	}

	//#####################################################################################

}
