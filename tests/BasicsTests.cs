/*
 * Checks three helpers on their own, with no driver: how CConsts turns an enumTLO into its key,
 * the text CLabel returns, and the CPerformanceTime interval timer.
 */
using System.Threading;
using DeviceDriver;
using Xunit;
using ZenbeFen.EMuxComm;

namespace Tests
{
    public class BasicsTests
    {
        [Fact]
        public void EnumDescription_PlainKeyIndexedKeyAndSpecialCasedKey()
        {
            Assert.Equal("var_long_tag", CConsts.GetEnumDescription(enumTLO.var_long_tag));
            // The two extra numbers are appended to the key with underscores, so 2 and 5 give the
            // suffix _2_5.
            Assert.Equal("var_long_tag_2_5", CConsts.GetEnumDescription(enumTLO.var_long_tag, 2, 5));
            Assert.Equal("__DDC_ADDONS.0.__DDC__DATASETMODIFIED",
                CConsts.GetEnumDescription(enumTLO.__DDC_ADDONS_0___DDC__DATASETMODIFIED));
        }

        [Fact]
        public void Label_HoldsEnglishAndJapaneseText()
        {
            // One string holds both languages, split at the "|jp|" separator; for
            // __DDC__UPLOAD_MENU the label is its key between '#' signs.
            string[] parts = new CLabel().GetLabel(enumTLO.var_long_tag).Split(new[] { "|jp|" }, System.StringSplitOptions.None);
            Assert.Equal("Device Long Tag", parts[0]);
            Assert.Equal("デバイス ロングタグ", parts[1]);
            Assert.Equal("#__DDC__UPLOAD_MENU#", new CLabel().GetLabel(enumTLO.__DDC__UPLOAD_MENU));
        }

        [Fact]
        public void PerformanceTime_MeasuresAnInterval()
        {
            CPerformanceTime time = new CPerformanceTime();
            time.SetStart();
            Thread.Sleep(50);
            double elapsed = time.TimeElapstMS;
            Assert.InRange(elapsed, 45.0, 5000.0);
            // 1.5 ms gives 15000 ticks, so one millisecond is 10000 ticks.
            Assert.Equal(15000, time.MS2Ticks(1.5));
        }
    }
}
