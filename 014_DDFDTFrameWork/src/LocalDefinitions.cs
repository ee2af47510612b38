using System;

namespace DDFDTFrameWork
{
    /// <summary>
    /// ローカル定義メモリ “WHA-GWE-V0X”
    /// </summary>
    public class LocalDefinitions
    {
#region 製品依存
        /// <summary>
        /// デバイス名
        /// </summary>
        public const string DEVICE_NAME_DDFDTFrameWork = "SWG70EHV03DDFDTFW";

        /// <summary>
        /// DTM [CLSID]
        /// </summary>
        public const string DTM_CLASSID = "4AB05B08-9D79-4D56-B5A1-5A9E87EC9657";

        /// <summary>
        /// DTM [ProgID]
        /// </summary>
        public const string DTM_PROGID  = "DDFDTFrameWork.WHAGWEHV03StandardCode";
        
        /// <summary>
        /// ベンダー名（XML記述用）日本語名等でもOKです。
        /// ※既存のDTMと同じベンダー名とすること
        /// </summary>
        public const string VENDORNAME = "Example Devices";
        /// <summary>
        /// Kept apart from VENDORNAME so the device vendor can differ from the driver vendor; both
        /// now hold the same text.
        /// </summary>
        public const string DEVICEVENDORNAME = "Example Devices";

        //簡易子局アドレス設定ダイアログ
        public const string CINNERPROGID_DTM_ADDRESS   = "SDKSetChildAddress.WHAGWEHV03DtmAddrCtrl";
        /// <summary>
        /// The driver-side and device-side address dialogs are separate components and take
        /// separate ids.
        /// </summary>
        public const string CINNERPROGID_DEVICE_ADDRESS = "SDKSetChildAddress.WHAGWEHV03DevAddrCtrl";

        //標準UI（XP DD対応）
        public const string CINNERPROGID_STANDARD_UI = "EHWGWSDKModule.EHWGWV03";

        /// <summary>
        /// 開発者キー（開発者識別用）
        /// </summary>
        public const string DEVELOPERKEY = @"YOUR_DEVELOPER_KEY";

        /// <summary>
        /// デバイスグループ
        /// </summary>
        public const string DEVICEGROUP_HART = "HART";

        // Simple GUI ProgIDの記述
        public const string _cstrProgIdSimpleGUIContainer = @"CWGC7SIMPLE.CWGC7SimpleCtrl.1";
        // GUI ProgIDの記述
        public const string _cstrProgIdCustomerGUIContainer = @"CWGUICONTAINER.EHSWG70V03GUIContainer";

        // Simple GUI GUIDの記述
        public const string _cstrGUIDSimpleGUIContainer = @"B932E95E-6DD2-40E5-954B-52334E79E75F";
        // Customer GUI GUIDの記述
        public const string _cstrGUIDCustomerGUIContainer = @"7D152F40-2847-44E7-873A-688DA6D3A098";


        /// <summary>
        /// ACCS用、監査ログファイル出力フラグ
        /// </summary>
        public const bool ENABLE_AUDIT_TRAIL_LOG = false;

        /// <summary>
        /// /ABOUTBOX用PROGID
        /// </summary>
        public const string ABOUT_BOX_DTM_PROGID = "ZenbeFen.AboutBox.WGWEHV03AboutBox";

        /// <summary>
        /// DDHelperｺﾝﾊﾟｲﾗｰ 用定義
        /// </summary>
        public const string _ManufacturerId            = @"17";                // 製造者ID（製造者により異なります）
        /// <summary>
        /// Regex alternation: a device matches when its device type is 241 or 4593, so one driver
        /// serves both forms of the product. Adding a type means adding another alternative here.
        /// </summary>
        public const string _DeviceTypeRegExp          = @"(241|4593)";        // DEVICE TYPE（アドレスにより形状変更対応品は正規表現で対応）
        public const string _HardwareRevisionId        = @"1";
        /// <summary>
        /// Matches any hardware revision, so the fixed revision above does not narrow which devices
        /// are recognised.
        /// </summary>
        public const string _HardwareRevisionIdRegExp  = @".*";
        public const string _DeviceCommandRevisionLevel= @"3";
        public const string _DeviceFlag = @"0";

        /// <summary>
        /// DTMコンパイル日
        /// </summary>
        internal static readonly DateTime CCOMPILEDATE = DateTime.Now;

#endregion
    }
}
