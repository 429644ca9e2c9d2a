/*
 * Checks the values that ZALVERO_WIC saves as game events happen, reading them back through Saved.
 * It covers the heroes list, first meetings, partner times, event flags and the won item, hideout
 * wins and children, and the reset on a character switch. It also covers Preserve Age and a config
 * with interactions switched off. The per-heroine arrays are indexed by slot, as the asserts on
 * slot 0 for Sonadel show.
 */
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The game events that ZALVERO_WIC tracks, Preserve Age, and the module without its interactions.</summary>
    public class TrackingTests
    {
        /// <summary>
        /// Reads a ZALVERO_WIC saved value by key, cast to the type the caller names.
        /// </summary>
        private static T Wic<T>(string key) => Play.Saved<T>("ZALVERO_WIC", key);

        [Fact]
        public void DeathFreesTheSlotForANewHeroineOfTheTemplateAndMeetingsJoiningAndWinsAreRecorded()
        {
            using Play play = Play.Start();
            Hero sonadel = Play.Hero("Sonadel");
            string town = sonadel.CurrentSettlement.Name.ToString();
            Assert.Contains(sonadel, Wic<List<Hero>>("heroes"));
            // The talk with Anette leaves her first-met slot 1 null. Sonadel's talk, held after
            // entering her town, records that town at slot 0.
            play.Do("talk Anette", "1");
            Assert.Null(Wic<string[]>("firstmet")[1]);
            play.Do("enter " + town, "talk Sonadel", "1");
            Assert.Equal(town, Wic<string[]>("firstmet")[0]);

            play.Do("wait 3");
            play.Partner("Sonadel");
            // Becoming a partner stamps times1 at slot 0 with the current day. A tournament win
            // sets her event flag and stores the prize as winitem.
            Assert.Equal(0, Wic<CampaignTime[]>("times1")[0].ElapsedDaysUntilNow);
            play.Do("tournament prize_spear");
            Assert.True(Wic<bool[]>("eventcondition")[0]);
            Assert.Equal("prize_spear", Wic<ItemObject>("winitem").StringId);

            // Death resets her stage to 0 and lists slot 0 as inactive. Summoning a new hero of
            // template malfoycustom_0 swaps that hero into the heroes list and empties the
            // inactive list.
            play.Do("kill Sonadel");
            Assert.Equal(0, Wic<short[]>("stage")[0]);
            Assert.Equal(new[] { 0 }, Wic<List<int>>("deactiveheroes"));
            play.Do("set gold 300000");
            play.Summon("Sonadel");
            Hero newSonadel = Assert.Single(Hero.AllAliveHeroes, h => h.Template?.StringId == "malfoycustom_0");
            Assert.Contains(newSonadel, Wic<List<Hero>>("heroes"));
            Assert.DoesNotContain(sonadel, Wic<List<Hero>>("heroes"));
            Assert.Empty(Wic<List<int>>("deactiveheroes"));
        }

        [Fact]
        public void HideoutsCaravansLordPartiesChildrenAndACharacterSwitchAreTracked()
        {
            using Play play = Play.Start();
            foreach (string name in new[] { "Kally", "Fenella", "Yoselin", "Linda" }) play.Recruit(name);
            // Four hideout commands are run, and the saved count reads 3.
            play.Do("hideout", "hideout", "hideout", "hideout");
            Assert.Equal(3, Wic<short>("hidesuccess"));
            // With the roles swapped, neither flag 11 nor flag 13 is set. Only Fenella on a
            // caravan and Yoselin leading a lord party set them.
            play.Do("lordparty Fenella", "caravan Yoselin");
            Assert.False(Wic<bool[]>("eventcondition")[11] || Wic<bool[]>("eventcondition")[13]);
            play.Do("caravan Fenella", "lordparty Yoselin");
            Assert.True(Wic<bool[]>("eventcondition")[11] && Wic<bool[]>("eventcondition")[13]);

            // Linda's story scene makes her pregnant for certain; her child is renamed when born.
            Hero linda = Play.Hero("Linda");
            // The player's OneHanded is 200 and Linda's is 100 before the pregnancy. The child is
            // asserted at 30 OneHanded if male and 0 if female.
            play.Do("set relation 20 Linda", "set skill OneHanded 200", "set skill OneHanded 100 Linda", "tournament prize_horse");
            play.Hub("Linda");
            play.Say("I want to present you with the honor of winning the tournament today.");
            play.Say("Maybe we can meet again later.");
            play.Do("wait 3");
            play.Hub("Linda");
            play.Say("It looks like you have something on your mind.");
            play.Say("Prove it.");
            // Forty days is enough for the child to be born.
            play.Do("wait 40");
            Hero child = Assert.Single(linda.Children);
            Assert.NotEqual("Newborn", child.Name.ToString());
            Assert.True(child.IsWanderer);
            Assert.Equal(child.IsFemale ? 0 : 30, child.GetSkillValue(DefaultSkills.OneHanded));

            play.Do("set gold 100000");
            play.Shop();
            play.Say("Anti-Aging Potion");
            play.Say("Suspicious Anti-Aging Potion");
            play.LeaveShop();
            // Switching the main hero to Kally clears the hideout wins, the event and already3
            // flags and the merchant counters, including the potion just bought.
            play.Do("switch Kally");
            Assert.Equal(Play.Hero("Kally"), Hero.MainHero);
            Assert.Equal(0, Wic<short>("hidesuccess"));
            Assert.DoesNotContain(true, Wic<bool[]>("eventcondition"));
            Assert.DoesNotContain(true, Wic<bool[]>("already3"));
            Assert.Equal(new[] { 0, 0, 0, 0 }, Play.Saved<int[]>("ZALVERO_Merchant", "ChangGGo"));
        }

        [Fact]
        public void PreserveAgeHoldsClanlessHeroinesAtTheirTemplateAge()
        {
            using (Play play = Play.Start())
            {
                Hero sonadel = play.Recruit("Sonadel");
                play.WaitThrough(399); // 57 weeks: the ages are read just after a weekly tick // 57 weeks: the ages are read just after a weekly tick
                // With Preserve Age on, Anette stays at 19 because she has no clan, while Sonadel,
                // hired by the player, ages to at least 21.
                Assert.Equal(19, (int)Play.Hero("Anette").Age);
                Assert.True(sonadel.Age >= 21);
            }
            // With No_Aging_Mode off, about the same span lets Anette reach 20.
            using (Play play = Play.Start(Play.Config(noAging: false)))
            {
                play.Do("wait 400");
                Assert.True(Play.Hero("Anette").Age >= 20);
            }
        }

        [Fact]
        public void WithoutInteractionsHeroinesStillSpawnButNoneIsTrackedOrTalkedTo()
        {
            using Play play = Play.Start(Play.Config(interactions: false));
            // With interactions off, all 14 heroines still spawn, but the heroes list stays empty
            // and a hired heroine offers only the farewell.
            Assert.Equal(14, Campaign.Current.Heroes.Count(h => h.Template?.StringId.StartsWith("malfoycustom_") == true));
            Assert.Empty(Wic<List<Hero>>("heroes"));
            play.Recruit("Sonadel");
            play.Do("talk Sonadel");
            Assert.Equal(new[] { "Farewell." }, play.OptionTexts);
        }
    }
}
