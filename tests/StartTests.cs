/*
 * Starts host sessions and checks what the module does when the campaign starts. It checks which
 * campaign behaviours are registered under each config, which heroines and other module heroes
 * spawn and where, the weekly wanderer refill, and that save and load keep each behaviour's data.
 * Configs come from Play.Config strings. The beforeLaunch hook lets a test change the world after
 * Prepare and before Launch. Each session is disposed before the next one starts.
 */
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The module as the host starts it: campaign start, first launch, the replacement companion behaviour, save and load.</summary>
    public class StartTests
    {
        /// <summary>
        /// The behaviour type names in registration order, so that the whole sequence can be
        /// compared exactly.
        /// </summary>
        private static List<string> Behaviours() => Campaign.Current.Behaviors.Select(b => b.GetType().Name).ToList();

        [Fact]
        public void CampaignStartReplacesTheStockCompanionBehavioursAndAddsTheSwitchedOnOnes()
        {
            using (Play.Start())
            {
                Assert.Equal(new[] { "PregnancyCampaignBehavior", "CraftingCampaignBehavior", "ZALVERO_TWKhajiit", "ZALVERO_WIC", "ZALVERO_MIC", "ZALVERO_Merchant" }, Behaviours());
            }
            // With male companions and the merchant switched off, their two behaviours are
            // dropped, and no merchant or malfoycustom2_ hero is spawned.
            using (Play.Start(Play.Config(male: false, merchant: false)))
            {
                Assert.Equal(new[] { "PregnancyCampaignBehavior", "CraftingCampaignBehavior", "ZALVERO_TWKhajiit", "ZALVERO_WIC" }, Behaviours());
                Assert.DoesNotContain(Campaign.Current.Heroes, h => h.Template?.StringId == "ZALVERO_Merchant" || h.Template?.StringId.StartsWith("malfoycustom2_") == true);
            }
        }

        [Fact]
        public void FirstLaunchSpawnsEachHeroineOnceInTownsNotUnderSiegeAndReshapesTheLords()
        {
            float rhagaeaAge = 0;
            // The hook runs before Launch, so the siege is set, and Rhagaea's age is read, before
            // the first launch spawns heroines and reshapes lords.
            using (Play play = Play.Start(beforeLaunch: p =>
            {
                Play.Place("Redhaven").IsUnderSiege = true;
                rhagaeaAge = Play.Hero("Rhagaea").Age;
            }))
            {
                // Templates 0 to 13 each give exactly one heroine with the template's name and
                // whole-year age, placed in a town other than the besieged Redhaven.
                for (int i = 0; i < 14; i++)
                {
                    CharacterObject template = CharacterObject.Find("malfoycustom_" + i);
                    Hero heroine = Assert.Single(Campaign.Current.Heroes, h => h.Template == template);
                    Assert.Equal(template.GetName().ToString(), heroine.Name.ToString());
                    Assert.Equal((int)template.Age, (int)heroine.Age);
                    Assert.True(heroine.CurrentSettlement.IsTown);
                    Assert.NotEqual("Redhaven", heroine.CurrentSettlement.Name.ToString());
                }
                // Template 14 spawns only when the NavalDLC module is active, as the last session
                // in this test shows.
                Assert.DoesNotContain(Campaign.Current.Heroes, h => h.Template?.StringId == "malfoycustom_14");
                Assert.All(new[] { "malfoycustom2_50", "malfoycustom2_51", "malfoycustom2_52", "ZALVERO_Merchant" }, id => Assert.Single(Campaign.Current.Heroes, h => h.Template?.StringId == id));

                Hero rhagaea = Play.Hero("Rhagaea");
                // Rhagaea and Ira take the static body properties of their wic_ templates, and
                // Rhagaea ends between 4 and 5 years younger than before launch.
                Assert.Equal(CharacterObject.Find("wic_rhagaea").GetBodyPropertiesMin().StaticProperties, rhagaea.StaticBodyProperties);
                Assert.InRange(rhagaeaAge - rhagaea.Age, 4f, 5f);
                Assert.Equal(CharacterObject.Find("wic_ira").GetBodyPropertiesMin().StaticProperties, Play.Hero("Ira").StaticBodyProperties);

                // The hero count and the reshaped age stay the same across save and load, so
                // loading neither spawns the heroines again nor reshapes the lords again.
                int heroes = Campaign.Current.Heroes.Count;
                float reshapedAge = rhagaea.Age;
                play.Do("save", "load");
                Assert.Equal(heroes, Campaign.Current.Heroes.Count);
                Assert.Equal(reshapedAge, rhagaea.Age);
            }
            using (Play.Start(modules: new[] { "NavalDLC" }))
            {
                Assert.Single(Campaign.Current.Heroes, h => h.Template?.StringId == "malfoycustom_14");
            }
        }

        [Fact]
        public void EachWeekATownWithoutWandererGetsAnOrdinaryOne()
        {
            using Play play = Play.Start();
            Settlement ashford = Play.Place("Ashford");
            Settlement stonebridge = Play.Place("Stonebridge");
            // ToList copies the wanderers before the kill commands change the settlements' hero
            // collections.
            foreach (Hero wanderer in ashford.HeroesWithoutParty.Concat(stonebridge.HeroesWithoutParty).Where(h => h.IsWanderer).ToList())
            {
                play.Do("kill " + wanderer.StringId);
            }
            // Stonebridge is besieged before the weekly wait, so only Ashford of the two gets a
            // new ordinary wanderer. Afterwards, every town not under siege has one.
            play.Do("set siege Stonebridge on", "wait 7");

            Hero newcomer = Assert.Single(ashford.HeroesWithoutParty, h => h.IsWanderer);
            Assert.StartsWith("wanderer_", newcomer.Template.StringId);
            Assert.DoesNotContain(stonebridge.HeroesWithoutParty, h => h.IsWanderer);
            Assert.All(Settlement.All.Where(s => s.IsTown && !s.IsUnderSiege), town => Assert.Contains(town.HeroesWithoutParty, h => h.IsWanderer));
        }

        [Fact]
        public void SaveAndLoadKeepTheProgressOfEachBehaviour()
        {
            using Play play = Play.Start();
            Hero kally = Play.Hero("Kally");
            // A score of 29 (relation 20, charm 7, clan tier 2) wins her over and is too low for her to confess first.
            play.Do("enter " + kally.CurrentSettlement.StringId, "hire Kally", "set relation 40 Kally", "set skill Charm 70", "wait 14");
            play.Do("talk Kally");
            play.Say("There is something to talk about.");
            play.Say("I want to become a little closer to you.");
            play.Say("Maybe we can meet again later.");
            play.Do("set gold 100000");
            // The first talk with the merchant may open with his greeting, which is answered only
            // when it is offered.
            play.Do("talk Suspicious Peddler");
            if (play.OptionTexts.Contains("Who are you? What do you do?")) play.Say("Who are you?");
            play.Say("Anti-Aging Potion");
            play.Say("Suspicious Anti-Aging Potion");
            play.Say("Go Back");
            play.Say("That's all for today.");
            // The second potion is bought after saving, so the counter at index 0 reads 2 before
            // loading and 1 after. This shows that loading restores the saved value.
            play.Do("save", "talk Suspicious Peddler");
            play.Say("Anti-Aging Potion");
            play.Say("Suspicious Anti-Aging Potion");
            play.Say("Go Back");
            play.Say("That's all for today.");
            Assert.Equal(2, Play.Saved<int[]>("ZALVERO_Merchant", "ChangGGo")[0]);
            play.Do("load");

            // Index 10 is the stage slot asserted for Kally, the only heroine courted here, who is
            // at stage 1 after the closeness talk.
            Assert.Equal(1, Play.Saved<short[]>("ZALVERO_WIC", "stage")[10]);
            Assert.Contains(kally, Play.Saved<List<Hero>>("ZALVERO_WIC", "heroes"));
            Assert.Equal(1, Play.Saved<int[]>("ZALVERO_Merchant", "ChangGGo")[0]);
            Assert.Equal(1, Play.Saved<int>("ZALVERO_Merchant", "buycount"));
            // The relationship text appears only if the story option is still offered after
            // loading.
            Assert.Contains("Your relationship with Kally", play.Do("talk Kally") + play.Say("There is something to talk about.") + play.Say("Tell me the story"));
        }
    }
}
