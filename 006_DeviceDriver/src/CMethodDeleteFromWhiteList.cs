using System;
using System.Globalization;

namespace DeviceDriver
{
    /// <summary>
    /// Removes one device from the gateway's white list (command 179). The device is the one whose
    /// long address the white list screen wrote into var_device_longaddress_hex before starting
    /// the method: ten hex digits, the expanded device type (4) and the device id (6).
    /// </summary>
    internal class CMethodDeleteFromWhiteList : CMethodBase
    {
        private enum enumMethodState
        {
            Idle,
            Start,
            WaitDeleted,
            Final
        }

        private enumMethodState _enState = enumMethodState.Idle;

        public CMethodDeleteFromWhiteList(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.Start);
        }

        protected override bool Handle_ExecuteState()
        {
            bool bRetVal = true;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    bRetVal = false;
                    break;

                case enumMethodState.Start:
                    byte[] abUniqueId = ParseLongAddress(GetValueString(TOnOfflineIndex, enumTLO.var_device_longaddress_hex, string.Empty));
                    if (abUniqueId == null)
                    {
                        UserMessage("No device selected to delete from the white list.|jp|ホワイトリストから削除するデバイスが選択されていません。");
                        MethodExecStatus = Types.eMethodExecStatus.Error;
                        RunNewState(enumMethodState.Final);
                        break;
                    }
                    Progress.Start("Deleting device from white list. Please wait...|jp|ホワイトリストからデバイスを削除しています。 お待ちください…。");
                    ChangeState(enumMethodState.WaitDeleted);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_white_list_unique_id), abUniqueId, true);
                    break;

                case enumMethodState.WaitDeleted:
                    if (!ComSuccess)
                    {
                        UserMessage(MergeLangs("Deleting the device from the white list failed:|jp|ホワイトリストからのデバイス削除は失敗しました：", ComErrorText()));
                        MethodExecStatus = Types.eMethodExecStatus.Error;
                    }
                    RunNewState(enumMethodState.Final);
                    break;

                case enumMethodState.Final:
                    Progress.Stop();
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);
                    break;

                default:
                    bRetVal = false;
                    break;
            }
            return bRetVal;
        }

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

        private void RunNewState(enumMethodState newState)
        {
            bool bSuccess = ChangeState(newState);
            if (bSuccess)
            {
                bSuccess = ExecuteState();
            }
            if (!bSuccess)
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Any move not listed forces Final and returns false.
        /// </summary>
        private bool ChangeState(enumMethodState newState)
        {
            bool bValid = false;
            switch (_enState)
            {
                case enumMethodState.Idle:
                    bValid = newState == enumMethodState.Start || newState == enumMethodState.Final;
                    break;
                case enumMethodState.Start:
                    bValid = newState == enumMethodState.WaitDeleted || newState == enumMethodState.Final;
                    break;
                case enumMethodState.WaitDeleted:
                    bValid = newState == enumMethodState.Final;
                    break;
                case enumMethodState.Final:
                    bValid = newState == enumMethodState.Idle;
                    break;
            }
            _enState = bValid ? newState : enumMethodState.Final;
            return bValid;
        }
    }
}
