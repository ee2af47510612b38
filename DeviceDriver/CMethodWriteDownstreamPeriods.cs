using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Writes the downstream periods of the instrument item list's devices (the first of
    /// DiscreteDeviceDownstreamPeriods, as the downstream communication screen left it in the
    /// list) into the gateway, one device a transaction (command 183); a period of 0 switches the
    /// device's downstream publishing off. Devices without a period and the gateway's own entry
    /// (I/O card 251) are skipped; a device the gateway refuses ends the method with an error.
    /// </summary>
    internal class CMethodWriteDownstreamPeriods : CMethodDeviceListBase
    {
        public CMethodWriteDownstreamPeriods(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region States
        protected override void Handle_StartState()
        {
            StartDeviceWalk("Writing downstream periods. Please wait...|jp|ダウンストリーム周期の書き込み中です。 お待ちください…。",
                "Writing the downstream period of {0} failed:|jp|{0} のダウンストリーム周期の書き込みは失敗しました：", enumTLO.var_downstream_publishing_period, true);
        }

        protected override void Handle_ResponseState()
        {
            HandleDeviceResponse();
        }
        #endregion

        #region Values
        protected override bool IsDeviceToWrite(InstrumentItemType item)
        {
            return item.DiscreteDeviceDownstreamPeriods != null && item.DiscreteDeviceDownstreamPeriods.Length > 0;
        }

        /// <summary>
        /// The first period of the item.
        /// </summary>
        protected override void SetDeviceValues(InstrumentItemType item)
        {
            DiscreteDeviceDownstreamPeriodType period = item.DiscreteDeviceDownstreamPeriods[0];
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_message_number, period.DownstreamMessageNumber);
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_publishing_period, period.DownstreamPublishingPeriod);
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_first_variable_index, period.IndexOfFirstDiscreteVariable);
            SetValue(TOnOfflineIndex, enumTLO.var_downstream_number_of_variables, period.NumberOfDiscreteVariables);
        }
        #endregion
    }
}
