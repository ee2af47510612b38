/*
 * Writes one edited downstream value into the matching item of an instrument list. The list is
 * scanned for the first item whose expanded device type code, expanded unique id and device id all
 * equal those of the container's item. That item gets a one-element
 * DiscreteDeviceDownstreamPeriods array if it has none, and the container's value is written into
 * element 0 according to its concrete type. The return value says whether a matching item was
 * found.
 */
using System;
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.DownstreamCommunication
{  
    /// <summary>
    ///   Updates the data of the InstrumentItemList according a valuecontainer and the instrumentitem.
    ///   ("Single Responsibility Principle", downstreamcommunication is only responsible for downstream variables)
    /// </summary>
    internal sealed class InstrumentListUpdater : IInstrumentListUpdater
    {
        public bool UpdateInstrumentItemListWithNewValue(ValueContainer value, InstrumentItemList instrumentList)
        {
            bool updated = false;

            for (int i = 0; i < instrumentList.InstrumentItems.Length; i++)
            {
                InstrumentItemType item = instrumentList.InstrumentItems[i];

                if (IsSameInstrumentItem(value, item))
                {
                    CreateDefaultDiscreteDeviceDownstreamPeriodsWhenEmpty(item);
                    UpdateValueForInstrumentItem(value, item);
                    updated = true;
                    // Only the first matching item is updated.
                    break;
                }
            }

            // True once an item matched, even if the container is none of the three known types
            // and nothing was written.
            return updated;
        }

        private static bool IsSameInstrumentItem(ValueContainer value, InstrumentItemType item)
        {
            bool result = (item.ExpandedDeviceTypeCode == value.InstrumentItem.ExpandedDeviceTypeCode)
                && (item.ExpandedUniqueId == value.InstrumentItem.ExpandedUniqueId)
                && (item.DeviceId == value.InstrumentItem.DeviceId);

            return result;
        }

        private static void CreateDefaultDiscreteDeviceDownstreamPeriodsWhenEmpty(InstrumentItemType item)
        {
            // Only a null array is replaced, since the writers below always use element 0.
            if (item.DiscreteDeviceDownstreamPeriods == null)
            {
                item.DiscreteDeviceDownstreamPeriods = new DiscreteDeviceDownstreamPeriodType[1];
                item.DiscreteDeviceDownstreamPeriods[0] = new DiscreteDeviceDownstreamPeriodType();
            }
        }

        private static void UpdateValueForInstrumentItem(ValueContainer value, InstrumentItemType item)
        {
            // Each as-cast yields null for the other container types, so at most one of the three
            // writers changes the item.
            TryUpdateHARTIndex(value as HARTIndexContainer, item);
            TryUpdateNumberOfVariables(value as NumberOfVariablesContainer, item);
            TryUpdateTheUpdatePeriod(value as UploadPeriodContainer, item);
        }

        private static void TryUpdateHARTIndex(HARTIndexContainer value, InstrumentItemType item)
        {
            if (value != null)
            {
                item.DiscreteDeviceDownstreamPeriods[0].IndexOfFirstDiscreteVariable = value.Value;
            }
        }

        private static void TryUpdateNumberOfVariables(NumberOfVariablesContainer value, InstrumentItemType item)
        {
            if (value != null)
            {
                item.DiscreteDeviceDownstreamPeriods[0].NumberOfDiscreteVariables = value.Value;
            }
        }

        private static void TryUpdateTheUpdatePeriod(UploadPeriodContainer value, InstrumentItemType item)
        {
            if(value != null)
            {                
                // Stored in units of 1/32 ms; for example, a period of 00:00:10 is written as
                // 320000.
                item.DiscreteDeviceDownstreamPeriods[0].DownstreamPublishingPeriod = value.To32thOfMilliseconds();
            }
        }
    }
}
