using ZenbeFen.Wgw.Pf.Serializable;

namespace DeviceDriver
{
    /// <summary>
    /// Reads the downstream period of every device of the instrument item list from the gateway
    /// (command 182, one device a transaction: message number, publishing period in 1/32 ms, first
    /// discrete variable and number of variables) into the items' DiscreteDeviceDownstreamPeriods
    /// (one period), which the downstream communication screen shows. A device that publishes no
    /// discrete variables downstream (the gateway refuses it) keeps none; the gateway's own entry
    /// (I/O card 251) is skipped.
    /// </summary>
    internal class CMethodReadDownstreamPeriods : CMethodDeviceListBase
    {
        public CMethodReadDownstreamPeriods(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {
        }

        #region States
        protected override void Handle_StartState()
        {
            StartDeviceWalk("Reading downstream periods. Please wait...|jp|ダウンストリーム周期の読み込み中です。 お待ちください…。",
                "Reading the downstream periods failed:|jp|ダウンストリーム周期の読み込みは失敗しました：", enumTLO.var_downstream_publishing_period, false);
        }

        protected override void Handle_ResponseState()
        {
            HandleDeviceResponse();
        }
        #endregion

        #region Values
        protected override void StoreDeviceValues(InstrumentItemType item, bool bHasValues)
        {
            item.DiscreteDeviceDownstreamPeriods = bHasValues ? new DiscreteDeviceDownstreamPeriodType[] { GetDevicePeriod() } : null;
        }

        /// <summary>
        /// The period just read.
        /// </summary>
        private DiscreteDeviceDownstreamPeriodType GetDevicePeriod()
        {
            DiscreteDeviceDownstreamPeriodType period = new DiscreteDeviceDownstreamPeriodType();
            period.DownstreamMessageNumber = (byte)GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_message_number, 0u);
            period.DownstreamPublishingPeriod = GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_publishing_period, 0u);
            period.IndexOfFirstDiscreteVariable = (ushort)GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_first_variable_index, 0u);
            period.NumberOfDiscreteVariables = (byte)GetValueUInt(TOnOfflineIndex, enumTLO.var_downstream_number_of_variables, 0u);
            return period;
        }
        #endregion
    }
}
