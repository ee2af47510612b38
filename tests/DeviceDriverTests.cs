/*
 * Exercises CDeviceDriver with no device attached, reading and writing only its offline data set.
 * xUnit makes a new instance per test, so each test gets a fresh driver from NewDriver and Dispose
 * disconnects it; no value set in one test reaches another. A value is reached in three steps: the
 * enumTLO gives its key, the key gives a TLO id, and the id plus an attribute type gives an
 * attribute id. TriggerObserve with that id reads the current value. Writes go through Set, which
 * blocks until the driver's completion callback fires, so assertions made right after it see the
 * handled value.
 */
using System;
using System.Threading;
using DeviceDriver;
using Types;
using Xunit;
using XPComponent.DDSDK1Manager;

namespace Tests
{
    /// <summary>
    /// The device driver offline, started as the DTM base starts it.
    /// </summary>
    public class DeviceDriverTests : IDisposable
    {
        private readonly CDeviceDriver _dd = NewDriver();

        internal static CDeviceDriver NewDriver()
        {
            CDeviceDriver dd = new CDeviceDriver();
            dd.Initialize("module", 0, "", new DDSDKManager());
            dd.StartDeviceDriver();
            return dd;
        }

        public void Dispose()
        {
            _dd.Disconnect();
        }

        private int AttrId(enumTLO tlo, eAttributeTypeId type = eAttributeTypeId.varValue)
        {
            // The key string gives the TLO id, then the id and the attribute type give the
            // attribute id the observe calls need; the type defaults to the value attribute.
            return _dd.GetTLOAttributeId(_dd.GetTLOId(CConsts.GetEnumDescription(tlo)), (short)type);
        }

        private IAttributeValueBase Get(enumTLO tlo, eAttributeTypeId type = eAttributeTypeId.varValue)
        {
            // With no callback, TriggerObserve returns the current offline value directly; the
            // flag outputs are discarded.
            return _dd.TriggerObserve(AttrId(tlo, type), eOnOfflineIdx.Offline, out tAttributeFlags af, out tParamFlags pf);
        }

        private string Text(enumTLO tlo)
        {
            // The cast to IParamValueString fits only string variables; any other value type makes
            // it throw InvalidCastException.
            return ((IParamValueString)Get(tlo)).GetValueString();
        }

        /// <summary>
        /// Sets a value offline as a screen does and waits until the driver has handled it.
        /// </summary>
        internal static void Set(CDeviceDriver dd, enumTLO tlo, object value)
        {
            int attrId = dd.GetTLOAttributeId(dd.GetTLOId(CConsts.GetEnumDescription(tlo)), (short)eAttributeTypeId.varValue);
            // The completion callback sets the event, possibly from another thread, and waiting on
            // it makes the write synchronous for the caller.
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                dd.ValueMenuItemSetValue(attrId, eOnOfflineIdx.Offline, value, (v, f, a, o) => done.Set());
                // Fails after 5 seconds without completion instead of hanging the test run.
                Assert.True(done.Wait(5000));
            }
        }

        [Fact]
        public void DefaultOfflineDataSet_IsBuilt()
        {
            // One variable, one menu and one method show that each TLO reports the kind it has in
            // the data set.
            Assert.Equal(eTLOKind.variable, _dd.GetTLOKind(_dd.GetTLOId(CConsts.GetEnumDescription(enumTLO.var_long_tag))));
            Assert.Equal(eTLOKind.menu, _dd.GetTLOKind(_dd.GetTLOId(CConsts.GetEnumDescription(enumTLO.menu_parameter_identification))));
            Assert.Equal(eTLOKind.method, _dd.GetTLOKind(_dd.GetTLOId(CConsts.GetEnumDescription(enumTLO.method_reset))));
            // These are the values the data set holds before anything is written.
            Assert.Equal("WirelessHART Fieldgate SWG70 V2.", Text(enumTLO.var_long_tag));
            Assert.Equal((ushort)5094, ((IAttrValueUnsignedInteger2)Get(enumTLO.var_hart_udp_port)).GetValue());
        }

        [Fact]
        public void Job10_EveryTloOfTheDataSet_HasALabelText()
        {
            // Every offending label is collected, so a failure lists all of them instead of only
            // the first.
            System.Collections.Generic.List<string> placeholders = new System.Collections.Generic.List<string>();
            foreach (enumTLO tlo in Enum.GetValues(typeof(enumTLO)))
            {
                // A TLO id of 0 is treated as absent from the data set and skipped; the 'as' cast
                // yields null for a label attribute of any other type.
                IAttrValueStringId label = _dd.GetTLOId(CConsts.GetEnumDescription(tlo)) == 0 ? null : Get(tlo, eAttributeTypeId.varLabel) as IAttrValueStringId;
                // A label of the form #word# matches the key-between-hashes text CLabel gives when
                // it has no words, so each match counts as a missing text.
                if (label != null && System.Text.RegularExpressions.Regex.IsMatch(label.GetValueString(), "^#\\w+#$"))
                {
                    placeholders.Add(label.GetValueString());
                }
            }
            Assert.Empty(placeholders);
        }

        [Fact]
        public void ObserveOffline_ToldOfChangesUntilStopped()
        {
            int attrId = AttrId(enumTLO.var_message);
            int calls = 0;
            string last = null;
            tObserverCallBack observer = (v, af, pf, a, o) => { calls++; last = ((IParamValueString)v).GetValueString(); };

            // StartObserve registers the callback and returns the current value at once, which
            // starts out empty.
            IAttributeValueBase value = _dd.StartObserve(attrId, eOnOfflineIdx.Offline, observer, out tAttributeFlags attrFlags, out tParamFlags paramFlags);
            Assert.Equal("", ((IParamValueString)value).GetValueString());
            // Only the cacheddata bit is masked out, because the first offline value must not be
            // marked as cached.
            Assert.Equal((tParamFlags)0, paramFlags & tParamFlags.cacheddata);

            // The test relies on the observer having run by the time Set returns.
            Set(_dd, enumTLO.var_message, "HELLO");
            Assert.Equal("HELLO", last);
            int callsBeforeStop = calls;
            // A write through the driver also sets the data-set-modified add-on value to 1.
            Assert.Equal(1, ((IAttrValueSignedInteger4)Get(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED)).GetValue());

            _dd.StopObserve(attrId, eOnOfflineIdx.Offline, observer);
            Set(_dd, enumTLO.var_message, "WORLD");
            // After StopObserve the call count stays where it was, yet the write itself still
            // takes effect.
            Assert.Equal(callsBeforeStop, calls);
            Assert.Equal("WORLD", Text(enumTLO.var_message));
        }

        [Fact]
        public void TriggerObserve_TellsTheObserverOnce()
        {
            int calls = 0;
            using (ManualResetEventSlim told = new ManualResetEventSlim())
            {
                ((DeviceDriverAccess.ISimpleObserve)_dd).TriggerObserve(AttrId(enumTLO.var_message), eOnOfflineIdx.Offline, (v, af, pf, a, o) => { calls++; told.Set(); }, out tAttributeFlags attrFlags, out tParamFlags paramFlags);
                // Through ISimpleObserve, TriggerObserve delivers the value by calling the
                // callback, possibly later, hence the wait.
                Assert.True(told.Wait(5000));
            }
            Set(_dd, enumTLO.var_message, "AGAIN");
            // The later write does not call it again, so this observer fires only once, unlike one
            // started with StartObserve.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void Labels_FollowTheLanguage()
        {
            // The label object fetched here gives the Japanese text after the language switch, so
            // it follows the current language each time it is read.
            IAttrValueStringId label = (IAttrValueStringId)Get(enumTLO.var_long_tag, eAttributeTypeId.varLabel);
            Assert.Equal("Device Long Tag", label.GetValueString());
            Assert.Equal("Descriptor help", ((IAttrValueStringId)Get(enumTLO.var_descriptor, eAttributeTypeId.varHelp)).GetValueString());

            _dd.OnLanguageIDChange("jp");
            Assert.Equal("デバイス ロングタグ", label.GetValueString());
        }

        [Fact]
        public void Menus_HoldTheirItemsAndStyle()
        {
            // The raw attribute type 2 on a menu returns a CAttrMenuItems whose entries are TLO
            // ids; the first one is var_long_tag.
            CAttrMenuItems items = (CAttrMenuItems)_dd.TriggerObserve(_dd.GetTLOAttributeId(_dd.GetTLOId(CConsts.GetEnumDescription(enumTLO.menu_parameter_identification)), 2), eOnOfflineIdx.Offline, out tAttributeFlags af, out tParamFlags pf);
            Assert.Equal(_dd.GetTLOId(CConsts.GetEnumDescription(enumTLO.var_long_tag)), items.Items[0]);

            // Type 5 on a menu returns its style, which is the key of another TLO.
            CAttrMenuStyle style = (CAttrMenuStyle)_dd.TriggerObserve(_dd.GetTLOAttributeId(_dd.GetTLOId(CConsts.GetEnumDescription(enumTLO.menu_field_control_custominstrumentlist)), 5), eOnOfflineIdx.Offline, out af, out pf);
            Assert.Equal(CConsts.GetEnumDescription(enumTLO.menu_style_control_custominstrumentlist), style.Style);
        }

        [Fact]
        public void PersistentData_IsSavedAndLoaded()
        {
            Set(_dd, enumTLO.var_message, "STORED");
            // The value just set is part of the persistent data, and a second driver then reads
            // that data back.
            object data = _dd.CreatePersistency();

            // A separate driver shows that the value comes from the saved data and not from the
            // fixture's driver.
            CDeviceDriver other = NewDriver();
            try
            {
                Assert.True(other.ReadPersistency(data));
                int attrId = other.GetTLOAttributeId(other.GetTLOId(CConsts.GetEnumDescription(enumTLO.var_message)), (short)eAttributeTypeId.varValue);
                IAttributeValueBase value = other.TriggerObserve(attrId, eOnOfflineIdx.Offline, out tAttributeFlags af, out tParamFlags pf);
                Assert.Equal("STORED", ((IParamValueString)value).GetValueString());
                // A value loaded from persistent data carries the nowriteonofflinecopy flag.
                Assert.Equal(tParamFlags.nowriteonofflinecopy, pf & tParamFlags.nowriteonofflinecopy);
            }
            finally
            {
                // The fixture does not own this driver, so it is disconnected here even when an
                // assertion fails.
                other.Disconnect();
            }
        }

        [Fact]
        public void SettingValues_KeepsToRangesAndEnumerations()
        {
            // 64 is one past the 0..63 range, so the write is refused and the value stays at 1; it
            // is not clamped to 63.
            Set(_dd, enumTLO.var_hart_polling_address, 64);
            Assert.Equal((byte)1, ((IAttrValueUnsignedInteger1)Get(enumTLO.var_hart_polling_address)).GetValue());
            Set(_dd, enumTLO.var_hart_polling_address, 63);
            Assert.Equal((byte)63, ((IAttrValueUnsignedInteger1)Get(enumTLO.var_hart_polling_address)).GetValue());

            // A 33-character text is refused, so the 32-character default stays.
            Set(_dd, enumTLO.var_long_tag, new string('X', 33));
            Assert.Equal("WirelessHART Fieldgate SWG70 V2.", Text(enumTLO.var_long_tag));

            // 6 is not one of the retry count's allowed values and is refused, leaving 3, while 5
            // is accepted.
            Set(_dd, enumTLO.var_retry_count, 6);
            Assert.Equal((byte)3, ((IAttrValueUnsignedInteger1)Get(enumTLO.var_retry_count)).GetValue());
            Set(_dd, enumTLO.var_retry_count, 5);
            Assert.Equal((byte)5, ((IAttrValueUnsignedInteger1)Get(enumTLO.var_retry_count)).GetValue());
        }

        [Fact]
        public void SettingAText_TheRangeAppliesToTheValueItBecomes()
        {
            // var_topology_image_resolution: 0.0001 to 100000.
            Set(_dd, enumTLO.var_topology_image_resolution, "200000");
            // 200000 is above the 100000 maximum, so the text is refused and the previous value,
            // 1, remains.
            Assert.Equal("1", Text(enumTLO.var_topology_image_resolution));
            Set(_dd, enumTLO.var_topology_image_resolution, "7.5");
            Assert.Equal("7.5", Text(enumTLO.var_topology_image_resolution));
        }

        [Fact]
        public void Values_HaveTheirDeviceEncoding()
        {
            Set(_dd, enumTLO.var_short_tag, "ABC");
            // HexStringValue is the value in its device encoding, not its display text.
            Assert.Equal("0420e0820820", ((CAttrVarValue)Get(enumTLO.var_short_tag)).HexStringValue);
            Assert.Equal("ffffff00", ((CAttrVarValue)Get(enumTLO.var_ether_netmask)).HexStringValue);
            Set(_dd, enumTLO.var_date_code, "2024-03-05");
            Assert.Equal("05037c", ((CAttrVarValue)Get(enumTLO.var_date_code)).HexStringValue);
        }

        [Fact]
        public void Conditions_FollowTheVariablesTheyReadFrom()
        {
            // The validity object is fetched once and read after each write, so it is recomputed
            // from var_hart_polling_address_setting.
            CAttrVarValidity validity = (CAttrVarValidity)Get(enumTLO.var_hart_polling_address, eAttributeTypeId.varValidity);
            Set(_dd, enumTLO.var_hart_polling_address_setting, 0);
            Assert.False(validity.IsValid);
            Set(_dd, enumTLO.var_hart_polling_address_setting, 1);
            Assert.True(validity.IsValid);
            // Setting 1 also sets bit 0 of var_hart_active_setting.
            Assert.Equal((byte)1, ((IAttrValueUnsignedInteger1)Get(enumTLO.var_hart_active_setting)).GetValue() & 1);
        }
    }
}
