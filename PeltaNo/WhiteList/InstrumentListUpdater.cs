/*
 * Copies a whitelist flag from a ValueContainer into the matching item of an instrument list. An
 * item matches only when expanded device type code, expanded unique id and device id all agree.
 */
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.WhiteList
{
    internal sealed class InstrumentListUpdater : IInstrumentListUpdater
    {
        public bool UpdateInstrumentItemListWithNewValue(ValueContainer value, InstrumentItemList instrumentList)
        {
            var updated = false;

            // Stops at the first match; an empty list returns false.
            for(var i = 0; i < instrumentList.InstrumentItems.Length; i++)
            {
                var item = instrumentList.InstrumentItems[i];
                if(IsSameInstrumentItem(value, item))
                {
                    CreateDefaultWhiteListStatusWhenEmpty(item);
                    UpdateValueForInstrumentItem(value, item);

                    // A match counts as updated even when the container is not a
                    // WhiteListStatusContainer and Active was left alone.
                    updated = true;
                    break;
                }
            }

            return updated;
        }

        private static bool IsSameInstrumentItem(ValueContainer value, InstrumentItemType item)
        {
            var isSameInstrument = item.ExpandedDeviceTypeCode == value.InstrumentItem.ExpandedDeviceTypeCode &&
                                   item.ExpandedUniqueId == value.InstrumentItem.ExpandedUniqueId &&
                                   item.DeviceId == value.InstrumentItem.DeviceId;

            return isSameInstrument;
        }

        private static void CreateDefaultWhiteListStatusWhenEmpty(InstrumentItemType item)
        {
            // Creates WhiteListStatus when it is missing so that Active can be assigned.
            if(item.WhiteListStatus == null)
            {
                item.WhiteListStatus = new WhiteListStatusType();
            }
        }

        private static void UpdateValueForInstrumentItem(ValueContainer value, InstrumentItemType item)
        {
            TryUpdateValueForInstrumentItem(value as WhiteListStatusContainer, item);
        }

        private static void TryUpdateValueForInstrumentItem(WhiteListStatusContainer value, InstrumentItemType item)
        {
            if(value != null)
            {
                item.WhiteListStatus.Active = value.Value;
            }
        }
    }
}
