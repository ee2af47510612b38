using System.Globalization;

namespace DeviceDriver
{
    /// <summary>
    /// Removes one device from the gateway's white list (command 179). The device is the one whose
    /// long address the white list screen wrote into var_device_longaddress_hex before starting
    /// the method: ten hex digits, the expanded device type (4) and the device id (6).
    /// </summary>
    internal class CMethodDeleteFromWhiteList : CMethodDeviceListBase
    {
        public CMethodDeleteFromWhiteList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region States
        protected override void Handle_StartState()
        {
            byte[] abUniqueId = ParseLongAddress(GetValueString(TOnOfflineIndex, enumTLO.var_device_longaddress_hex, string.Empty));
            if (abUniqueId == null)
            {
                UserMessage("No device selected to delete from the white list.|jp|ホワイトリストから削除するデバイスが選択されていません。");
                MethodExecStatus = Types.eMethodExecStatus.Error;
                RunNewState(enumMethodState.Final);
                return;
            }
            Progress.Start("Deleting device from white list. Please wait...|jp|ホワイトリストからデバイスを削除しています。 お待ちください…。");
            ChangeState(enumMethodState.WaitResponse);
            AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_white_list_unique_id), abUniqueId, true);
        }

        protected override void Handle_ResponseState()
        {
            if (!ComSuccess)
            {
                UserMessage(MergeLangs("Deleting the device from the white list failed:|jp|ホワイトリストからのデバイス削除は失敗しました：", ComErrorText()));
                MethodExecStatus = Types.eMethodExecStatus.Error;
            }
            RunNewState(enumMethodState.Final);
        }
        #endregion

        #region Long address
        /// <summary>
        /// The 5 bytes of ten hex digits, for example "E1A10A0001" gives E1 A1 0A 00 01; null for
        /// anything else.
        /// </summary>
        private static byte[] ParseLongAddress(string sHex)
        {
            sHex = (sHex ?? string.Empty).Trim();
            if (sHex.Length != 10)
            {
                return null;
            }
            byte[] abAddress = new byte[5];
            for (int i = 0; i < 5; i++)
            {
                if (!byte.TryParse(sHex.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out abAddress[i]))
                {
                    return null;
                }
            }
            return abAddress;
        }
        #endregion
    }
}
