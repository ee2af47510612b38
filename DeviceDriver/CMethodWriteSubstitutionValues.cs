using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Writes the substitution values of the instrument item list's devices (SubstitutionValues,
    /// as the substitution value screen left them in the list) into the gateway, one device a
    /// transaction (command 181). Devices without values and the gateway's own entry (I/O card
    /// 251) are skipped; a device the gateway refuses ends the method with an error.
    /// </summary>
    internal class CMethodWriteSubstitutionValues : CMethodDeviceListBase
    {
        public CMethodWriteSubstitutionValues(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region States
        protected override void Handle_StartState()
        {
            StartDeviceWalk("Writing substitution values. Please wait...|jp|代替値の書き込み中です。 お待ちください…。",
                "Writing the substitution values of {0} failed:|jp|{0} の代替値の書き込みは失敗しました：", enumTLO.var_substitution_value_pv, true);
        }

        protected override void Handle_ResponseState()
        {
            HandleDeviceResponse();
        }
        #endregion

        #region Values
        protected override bool IsDeviceToWrite(InstrumentItemType item)
        {
            return item.SubstitutionValues != null;
        }

        /// <summary>
        /// Code and value of loop current, PV, SV, TV, QV (consecutive keys; a value the list
        /// doesn't hold is sent as keep last value) and the thresholds.
        /// </summary>
        protected override void SetDeviceValues(InstrumentItemType item)
        {
            DeviceSubstitutionValuesType values = item.SubstitutionValues;
            SubstitutionValueType[] aValues = new SubstitutionValueType[] { values.LoopCurrent, values.PV, values.SV, values.TV, values.QV };
            for (int i = 0; i < aValues.Length; i++)
            {
                SetValue(TOnOfflineIndex, enumTLO.var_substitution_value_loop_current_code + 2 * i, aValues[i] == null ? (byte)SubstitutionValueCode.KeepLastValue : (byte)aValues[i].SubstitutionValueCode);
                SetValue(TOnOfflineIndex, enumTLO.var_substitution_value_loop_current + 2 * i, aValues[i] == null ? 0f : aValues[i].UserDefined);
            }
            SetValue(TOnOfflineIndex, enumTLO.var_substitution_value_warning_threshold, values.WarningStaleThreshold);
            SetValue(TOnOfflineIndex, enumTLO.var_substitution_value_error_threshold, values.ErrorStaleThreshold);
        }
        #endregion
    }
}
