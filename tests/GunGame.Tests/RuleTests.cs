/*
 * Checks game rules that need no scene commands: award item lists, default activity points, date
 * conversions, retries against an unreachable server, price doubling and time formatting.
 */
using System;
using NetEngine;
using Xunit;

namespace GunGame.Tests
{
    [Collection("Engine")]
    public class RuleTests
    {
        [Fact]
        public void AwardItemsListGoldAndEnergyFirstAndSkipEmptyItems()
        {
            DataAward award = new DataAward
            {
                gold = 5,
                energy = 0,
                awardItems = new[] { new DataAwardItem { itemId = 0, itemNum = 0 }, new DataAwardItem { itemId = 3, itemNum = 2 } }
            };
            // Gold of 5 comes first as item 1000, energy 0 adds nothing, and the item with id 0
            // and count 0 is dropped, which leaves item 3 with a count of 2.
            DataAwardItem[] items = ToolFunc.GetAwardItems(award);
            Assert.Equal(new[] { 1000, 3 }, Array.ConvertAll(items, i => i.itemId));
            Assert.Equal(new[] { 5, 2 }, Array.ConvertAll(items, i => i.itemNum));

            Assert.False(ToolFunc.IsHaveAward(null));
            Assert.False(ToolFunc.IsHaveAward(new DataAward()));
            Assert.True(ToolFunc.IsHaveAward(new DataAward { energy = 1 }));
            // An empty but non-null awardItems array already counts as an award.
            Assert.True(ToolFunc.IsHaveAward(new DataAward { awardItems = new DataAwardItem[0] }));
        }

        [Fact]
        public void ActivityListSetsUnsetPointsBySubType()
        {
            // Assigning the list fills each point of -1 by subtype: goods count becomes 0 and
            // level becomes 1, while the default puzzle keeps -1 and a set point of 7 is left
            // alone.
            GameInfoManager.instance.DataActivityList = new[]
            {
                new DataActivity { subType = NetEngineManager.ACT_SUBTYPE_GOODS_COUNT, point = -1 },
                new DataActivity { subType = NetEngineManager.ACT_SUBTYPE_LEVEL, point = -1 },
                new DataActivity { subType = NetEngineManager.ACT_SUBTYPE_PUZZLE_DEFAULT, point = -1 },
                new DataActivity { subType = NetEngineManager.ACT_SUBTYPE_LEVEL, point = 7 },
            };
            Assert.Equal(new[] { 0, 1, -1, 7 }, Array.ConvertAll(GameInfoManager.instance.DataActivityList, a => a.point));
        }

        [Fact]
        public void DateTimeConversionsRoundTripAndCountDaysAndHours()
        {
            long ms = 1765000000123;
            Assert.Equal(ms, DateTimeUtils.ConvertDataTime_To_Long(DateTimeUtils.ConvertLong_To_DateTime(ms)));

            DateTimeUtils.initDefaultDateTime(ms);
            // 90000000 ms past the default time is 90000 seconds, which is 25 hours and shows as
            // one day and one hour.
            Assert.Equal(90000, DateTimeUtils.DistanceEndTime((ms + 90000000).ToString()));
            Assert.Equal("1天1小时", DateTimeUtils.DistanceEndTime_To_String0((ms + 90000000).ToString()));
        }

        [Fact]
        public void AnUnreachableServerIsTriedThreeTimesThenTheLoadingOverlayGoes()
        {
            string data = System.IO.Directory.CreateTempSubdirectory("gungame-test").FullName;
            float start = UnityEngine.Time.time;
            // Nothing answers at this address, so every connection attempt fails; the engine clock
            // must move on by 18 to 20 seconds before the constructor returns.
            using (Player.Host host = new Player.Host("Game", "http://127.0.0.1:9/", data))
            {
                Assert.InRange(UnityEngine.Time.time - start, 18, 20);
                string screen = Player.Host.Show();
                Assert.DoesNotContain("Popup_Register", screen);
                Assert.Contains("Panel_Pop_Warning(Clone)/text_warning: ", screen);
                // The loading overlay must be gone, so Find is expected to throw.
                Assert.Throws<ArgumentException>(() => Player.Host.Find("Canvas/Obj_Loading(Clone)/pop_loading"));
            }
        }

        [Fact]
        public void PriceTextIsDoubledWithADecimalDotInAnyLanguage()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // German culture writes decimal commas, yet the expected text uses dots, and every
            // number, including the bare 1, comes back with two decimals; the finally restores the
            // culture for later tests.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Assert.Equal("$3.00 each, 2.00 for $5.00", gungame.StringUtils.multiply2("$1.5 each, 1 for $2.50")); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void SecondsShowAsMinutesAndPaddedSeconds()
        {
            // 65 seconds gives 1 minute and 5 seconds, with the seconds padded to two digits.
            Assert.Equal("1:05", ToolFunc.ConvertInt2Time(65));
            Assert.Equal("10:00", ToolFunc.ConvertInt2Time(600));
        }
    }
}
