/*
 * Finds the instrument item that a single edited value belongs to and writes that value into the
 * item's substitution values. An item matches when its expanded device type code, expanded unique
 * id and device id all equal those of the container's item. The search stops at the first match.
 * The item's SubstitutionValues object is created if it is missing, and then the value is routed
 * by its runtime container type. Substitution containers write one of LoopCurrent, PV, SV, TV or
 * QV, and threshold containers write the warning or error stale threshold.
 */
using System;
using ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo.SubstitutionValues
{
    abstract class InstrumentListUpdater
    {
        /// <summary>
        /// Returns true when a matching item was found, even if the container's Type selects no
        /// field to write; an empty item array returns false without changing anything.
        /// </summary>
        public static bool UpdateInstrumentItemListWithNewValue(ValueContainer value, ZenbeFen.Wgw.Pf.Serializable.InstrumentItemList instrumentList)
        {
            bool result = false;

            for (int i = 0; i < instrumentList.InstrumentItems.Length; i++)
            {
                InstrumentItemType item = instrumentList.InstrumentItems[i];

                // Only the first matching item is updated, so a duplicate item that appears later
                // in the list keeps its old values.
                if (IsSameInstrumentItem(value, item))
                {
                    // Must run before any write below, because every TryUpdate helper dereferences
                    // item.SubstitutionValues without checking it for null.
                    CreateDefaultSubstitutionValuesWhenEmpty(item);

                    UpdateValueForInstrumentItem(value, item);

                    result = true;
                    break;
                }
            }

            return result;
        }

        private static bool IsSameInstrumentItem(ValueContainer value, InstrumentItemType item)
        {
            // All three keys must be equal; an item that differs from the container's item in any
            // one of them is skipped.
            bool result = ((item.ExpandedDeviceTypeCode == value.InstrumentItem.ExpandedDeviceTypeCode) &&
                           (item.ExpandedUniqueId == value.InstrumentItem.ExpandedUniqueId) &&
                           (item.DeviceId == value.InstrumentItem.DeviceId));

            return result;
        }

        private static void CreateDefaultSubstitutionValuesWhenEmpty(InstrumentItemType item)
        {
            if (item.SubstitutionValues == null)
            {
                item.SubstitutionValues = new DeviceSubstitutionValuesType();
            }
        }

        private static void UpdateValueForInstrumentItem(ValueContainer value, InstrumentItemType item)
        {
            // Each 'as' cast yields null unless the container is that subclass, so at most one
            // overload does any work; a container of another ValueContainer type passes null to
            // both and nothing is written.
            TryUpdateValueForInstrumentItem(value as SubstitutionValueContainer, item);
            TryUpdateValueForInstrumentItem(value as ThresholdValueContainer, item);
        }

        private static void TryUpdateValueForInstrumentItem(SubstitutionValueContainer value, InstrumentItemType item)
        {
            if (value != null)
            {
                // Each helper checks value.Type itself, so exactly one field is written for a
                // substitution type, and none if the Type is a threshold kind.
                TryUpdateLoopCurrent(value, item);
                TryUpdatePV(value, item);
                TryUpdateSV(value, item);
                TryUpdateTV(value, item);
                TryUpdateQV(value, item);
            }
        }

        private static void TryUpdateLoopCurrent(SubstitutionValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.LoopCurrent)
            {
                item.SubstitutionValues.LoopCurrent = value.Value;
            }
        }

        private static void TryUpdatePV(SubstitutionValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.PV)
            {
                item.SubstitutionValues.PV = value.Value;
            }
        }

        private static void TryUpdateSV(SubstitutionValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.SV)
            {
                item.SubstitutionValues.SV = value.Value;
            }
        }

        private static void TryUpdateTV(SubstitutionValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.TV)
            {
                item.SubstitutionValues.TV = value.Value;
            }
        }

        private static void TryUpdateQV(SubstitutionValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.QV)
            {
                item.SubstitutionValues.QV = value.Value;
            }
        }

        private static void TryUpdateValueForInstrumentItem(ThresholdValueContainer value, InstrumentItemType item)
        {
            if (value != null)
            {
                TryUpdateThresholdWarning(value, item);
                TryUpdateThresholdError(value, item);
            }
        }

        private static void TryUpdateThresholdWarning(ThresholdValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.WarningThreshold)
            {
                // Thresholds are written together with their Specified flag set to true, while the
                // substitution values above have no such flag.
                item.SubstitutionValues.WarningStaleThreshold = value.Value;
                item.SubstitutionValues.WarningStaleThresholdSpecified = true;
            }
        }

        private static void TryUpdateThresholdError(ThresholdValueContainer value, InstrumentItemType item)
        {
            if (value.Type == ValueContainerType.ErrorThreshold)
            {
                item.SubstitutionValues.ErrorStaleThreshold = value.Value;
                item.SubstitutionValues.ErrorStaleThresholdSpecified = true;
            }
        }
    }
}
