using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Reads the substitution values of every device of the instrument item list from the gateway
    /// (command 180, one device a transaction: the loop current's and the four process values'
    /// substitution codes and user defined values, the age warning and error thresholds) into the
    /// items' SubstitutionValues, which the substitution value screen shows. A device the gateway
    /// refuses keeps no values; the gateway's own entry (I/O card 251) is skipped.
    /// </summary>
    internal class CMethodReadSubstitutionValues : CMethodDeviceListBase
    {
        public CMethodReadSubstitutionValues(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region States
        protected override void Handle_StartState()
        {
            StartDeviceWalk("Reading substitution values. Please wait...|jp|代替値の読み込み中です。 お待ちください…。",
                "Reading the substitution values failed:|jp|代替値の読み込みは失敗しました：", enumTLO.var_substitution_value_pv, false);
        }

        protected override void Handle_ResponseState()
        {
            HandleDeviceResponse();
        }
        #endregion

        #region Values
        protected override void StoreDeviceValues(InstrumentItemType item, bool bHasValues)
        {
            item.SubstitutionValues = bHasValues ? GetDeviceValues() : null;
        }

        /// <summary>
        /// The values just read: code and value of loop current, PV, SV, TV, QV (consecutive keys),
        /// and the thresholds.
        /// </summary>
        private DeviceSubstitutionValuesType GetDeviceValues()
        {
            SubstitutionValueType[] aValues = new SubstitutionValueType[5];
            for (int i = 0; i < aValues.Length; i++)
            {
                aValues[i] = new SubstitutionValueType();
                aValues[i].SubstitutionValueCode = (SubstitutionValueCode)GetValueUInt(TOnOfflineIndex, enumTLO.var_substitution_value_loop_current_code + 2 * i, 0u);
                aValues[i].UserDefined = GetValueFloat(TOnOfflineIndex, enumTLO.var_substitution_value_loop_current + 2 * i, 0f);
            }
            DeviceSubstitutionValuesType values = new DeviceSubstitutionValuesType();
            values.LoopCurrent = aValues[0];
            values.PV = aValues[1];
            values.SV = aValues[2];
            values.TV = aValues[3];
            values.QV = aValues[4];
            values.WarningStaleThreshold = (ushort)GetValueUInt(TOnOfflineIndex, enumTLO.var_substitution_value_warning_threshold, 0u);
            values.WarningStaleThresholdSpecified = true;
            values.ErrorStaleThreshold = (ushort)GetValueUInt(TOnOfflineIndex, enumTLO.var_substitution_value_error_threshold, 0u);
            values.ErrorStaleThresholdSpecified = true;
            return values;
        }
        #endregion
    }
}
