using System;

namespace DDFDTFrameWork
{
	/// <summary>
	/// This class specifies some DTM properties, it is a central class to minimize effort 
	/// with changes in relevant definitions.
	/// </summary>
	 public class LocalDefinitions
	{
		#region public variables
		/// <summary>
		/// Device Driver name, which should be treated also in CWMessageQueueDefinitions.cs
		/// </summary>
		public const string DEVICE_NAME_DDFDTFrameWork = "WHAGWEHFdtFrameWork";

		/// <summary>
		/// DTM interfaces GUID in registry.  Important for ButlerTool.exe !!!
		/// </summary>
		public const string DTM_CLASSID = "565495D1-326C-45F6-B57C-45D66980E2C9";

		/// <summary>
		/// Interface of the DTM. Important for .NET !!!
		/// </summary>
        public const string DTM_PROGID = "DDFDTFrameWork.WHAGWEHStandardCode";

		/// <summary>
		/// Vendor name. Must be added in file 'Definitions.cs' , too.
		/// </summary>
		public const string VENDORNAME = "Landezo+Dradalio";

        //------------------------------------------------------------------------

        /// <summary>
        /// Device Vendor name which can differ from VendorName. Se also GatewayDataHandling.GetVendorName()
        /// </summary>
        public const string DEVICEVENDORNAME = "Landezo+Dradalio";

		//------------------------------------------------------------------------

		/// <summary>
		/// Inner ProgID of the dtm address control
		/// </summary>
		public const string CINNERPROGID_DTM_ADDRESS = "SDKSetChildAddress.WHAGWEHDtmAddressControl";

        /// <summary>
        /// Inner ProgID of the device address control
        /// </summary>
        public const string CINNERPROGID_DEVICE_ADDRESS = "SDKSetChildAddress.WHAGWEHDeviceAddressControl";

		/// <summary>
		/// Inner ProgID of the dd based ui control
		/// </summary>
        public const string CINNERPROGID_STANDARD_UI = "EHWGWSDKModule.EHWGW";

		//-------------------------------------------------------------------------

		/// <summary>
		/// Name of the device developer. Needed for service/metro device driver
		/// </summary>
        public const string DEVELOPERKEY = "LANDEZO_DRADALIO_WHAWGW";

		//-------------------------------------------------------------------------

		/// <summary>
		/// Device group for device identification
		/// </summary>
		public const string DEVICEGROUP_HART		= "HART";

        //-------------------------------------------------------------------------
        
        public const string _cstrProgIdSimpleGUIContainer = "CWGC7SIMPLE.CWGC7SimpleCtrl.1";
        /// <summary>
        ///  The Customer GUI version number of the container used in ReadMe
        /// </summary>
        public const string _cstrProgIdCustomerGUIContainer = "CWGUICONTAINER.EHSWG70GUIContainer";
        
		///<summary>The GUID of the simple GUI container. Both are necessary to differentiate the correct devices to show
		///the Simple GUI. The protocol driver is not able to differentiate the devices.</summary>
		public const string _cstrGUIDSimpleGUIContainer = "B932E95E-6DD2-40E5-954B-52334E79E75F";

		///<summary>The GUID of the Customer GUI container. Both are necessary to differentiate the correct devices to show
		///the Simple GUI. The protocol driver is not able to differentiate the devices.</summary>
		public const string _cstrGUIDCustomerGUIContainer = "2BAAC7CE-605A-4EA7-841D-2EDDD679B206";

		//-------------------------------------------------------------------------

		/// <summary>
		/// The ProgId of the about box DTM used in the About functionality
		/// </summary>
		public const string ABOUT_BOX_DTM_PROGID = "ZenbeFen.AboutBox.WGWEHAboutBox";

		//-------------------------------------------------------------------------

		/// <summary>
		/// Used only for development purposes, DEACTIVATE IN RELASE VERSION!!!
		/// </summary>
		public const bool ENABLE_AUDIT_TRAIL_LOG = false;

		//-------------------------------------------------------------------------

	    /// <summary>
        /// Compile Date/Time of Device Driver Project.
        /// This value is used in "DIFF-Report" (see "LandezoLogging.cs").
        /// </summary>
        internal static readonly DateTime CCOMPILEDATE = DateTime.Now;
		#endregion //public variables
	}
}
