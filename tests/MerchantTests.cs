/*
 * Checks the Suspicious Peddler run under the ZALVERO_Merchant save key: where he stands and
 * travels, paid rumours, anti-aging potions, invisible equipment, butter against jealousy, and
 * summons of dead or never-spawned heroes. Play.Shop opens his trade dialog and Play.LeaveShop
 * closes it, so every purchase sits between the two. Play.GreyedReason gives the text shown for a
 * disabled option, which carries the price or limit. Gold is set just before each purchase, so the
 * gold left over shows the exact price paid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The merchant (ZALVERO_Merchant): his moves, rumours, potions, equipment, butter and summons.</summary>
    public class MerchantTests
    {
        /// <summary>
        /// Looked up by his display name on every use.
        /// </summary>
        private static Hero Merchant => Play.Hero("Suspicious Peddler");

        [Fact]
        public void HeWaitsInTheTavernWhenThePlayerComesAndRoamsTownsNotUnderSiegeKeepingHisAge()
        {
            using Play play = Play.Start();
            // He starts in a town, standing in the center; the player's arrival moves him into the
            // tavern.
            Settlement home = Merchant.CurrentSettlement;
            Assert.True(home.IsTown);
            Assert.Equal("center", home.LocationComplex.GetLocationOfCharacter(Merchant).StringId);
            play.Do("enter " + home.StringId);
            Assert.Equal("tavern", home.LocationComplex.GetLocationOfCharacter(Merchant).StringId);

            Settlement other = Settlement.All.First(s => s.IsTown && s != home);
            // Every other town is under siege, so a move can only go to other; the loop waits one
            // week at a time, at most 57, and he must never appear anywhere else.
            foreach (Settlement town in Settlement.All.Where(s => s.IsTown && s != home && s != other)) play.Do("set siege " + town.StringId + " on");
            int weeks = 0;
            for (; weeks < 57 && Merchant.CurrentSettlement != other; weeks++)
            {
                play.Do("wait 7");
                Assert.Contains(Merchant.CurrentSettlement, new[] { home, other });
            }
            Assert.Equal(other, Merchant.CurrentSettlement);
            // Waits out the rest so the total is 57 weeks (399 days); he is still 45 afterwards.
            play.Do("wait " + (57 - weeks) * 7);
            Assert.Equal(45, (int)Merchant.Age);
        }

        [Fact]
        public void RumoursCostAThousandFiveADayAndComeInFourKinds()
        {
            using Play play = Play.Start();
            play.Do("set gold 999");
            play.Shop();
            play.Say("Ask about rumors");
            // 999 gold is one short of a rumour's 1,000.
            Assert.Equal("1,000 Gold is required for this action. You can only do it five times a day.", Play.GreyedReason("Tell me what you heard."));
            play.LeaveShop();

            // Four rumour kinds told apart by their text: tournament gifts, whom someone prefers,
            // hearsay opening with "It is said", and perk, forgetting or butter hints; Single
            // below requires each rumour to match exactly one kind.
            Regex[] kinds = { new Regex("favorite tournament gift|is fine with any gift"), new Regex("prefers someone"), new Regex("^(It is said|It's said)"), new Regex("If you have .* perk|I forgot|hot butter") };
            HashSet<int> heard = new HashSet<int>();
            play.Do("set gold 100000");
            // Buys five rumours a day on up to 20 days and stops once every kind has been heard.
            for (int day = 0; day < 20 && heard.Count < kinds.Length; day++)
            {
                play.Shop();
                play.Say("Ask about rumors");
                for (int rumour = 0; rumour < 5; rumour++)
                {
                    // Keeps the text after the speaker's name; no "{" means every placeholder was
                    // filled in.
                    string said = Regex.Match(play.Say("Tell me what you heard."), "Suspicious Peddler: (.*)").Groups[1].Value;
                    Assert.DoesNotContain("{", said);
                    heard.Add(Enumerable.Range(0, kinds.Length).Single(k => kinds[k].IsMatch(said)));
                    play.Say("That information will be useful.");
                }
                // After five rumours the option is greyed for the day; on day one that leaves
                // 100,000 - 5 × 1,000 = 95,000, and waiting a day opens it again.
                Assert.NotNull(Play.GreyedReason("Tell me what you heard."));
                if (day == 0) Assert.Equal(95000, Hero.MainHero.Gold);
                play.LeaveShop();
                play.Do("wait 1");
            }
            Assert.Equal(kinds.Length, heard.Count);
        }

        [Fact]
        public void PotionsRiseInPriceAndMakeThePlayerALordOrACompanionYoungerButNeverBelowNineteen()
        {
            using Play play = Play.Start();
            play.Do("set gold 0");
            play.Shop();
            play.Say("Anti-Aging Potion");
            // With no gold, the greyed texts show the three prices: 10,000, 25,000 and 50,000.
            Assert.Equal("This item is priced at 10000 Gold. 10000 Gold is required.", Play.GreyedReason("Suspicious Anti-Aging Potion"));
            Assert.Equal("This item is priced at 25000 Gold. 25000 Gold is required.", Play.GreyedReason("Anti-Aging Potion"));
            Assert.Equal("This item is priced at 50000 Gold. 50000 Gold is required.", Play.GreyedReason("Proven Anti-Aging Potion"));
            play.LeaveShop();

            play.Do("set gold 10000000");
            play.Shop();
            play.Say("Anti-Aging Potion");
            play.Say("Suspicious Anti-Aging Potion");
            play.Say("Anti-Aging Potion");
            // One Suspicious and one plain potion cost 35,000 and 18 Proven ones 900,000; after
            // the price question the 19th costs 60,000.
            Assert.Equal(10000000 - 35000, Hero.MainHero.Gold);
            for (int potion = 0; potion < 18; potion++) play.Say("Proven Anti-Aging Potion");
            Assert.Equal(10000000 - 35000 - 18 * 50000, Hero.MainHero.Gold);
            Assert.Contains("It's such a rare ingredient that the price has gone up...", play.Say("Wait, I think the price of the potion is different?"));
            play.Say("Proven Anti-Aging Potion");
            Assert.Equal(10000000 - 35000 - 18 * 50000 - 60000, Hero.MainHero.Gold);
            // The array holds how many of each potion the player has: 1, 1, 19 and 0, and giving
            // one away lowers its count to 0.
            Assert.Equal(new[] { 1, 1, 19, 0 }, Play.Saved<int[]>("ZALVERO_Merchant", "ChangGGo"));
            play.LeaveShop();

            // Rhagaea at relation 20 can receive a potion, but war or relation 19 hides the
            // option, and so does being an unhired heroine like Anette until she is hired; either
            // outcome of the potion is accepted, and the talk returns to "Anything else?".
            play.Do("set relation 20 Rhagaea", "talk Rhagaea");
            play.Say("I want to give you an anti-aging potion.");
            Assert.Matches("Rhagaea has been aged from|But nothing happened!", play.Say("Suspicious Anti-Aging Potion"));
            Assert.Equal(0, Play.Saved<int[]>("ZALVERO_Merchant", "ChangGGo")[0]);
            Assert.Contains("Rhagaea: Anything else?", play.Log);
            play.Say("Farewell.");
            play.Do("set war Northern Realm on", "talk Rhagaea");
            Assert.DoesNotContain("I want to give you an anti-aging potion.", play.OptionTexts);
            play.Say("Farewell.");
            play.Do("set war Northern Realm off", "set relation 19 Rhagaea", "talk Rhagaea");
            Assert.DoesNotContain("I want to give you an anti-aging potion.", play.OptionTexts);
            play.Say("Farewell.");
            play.Do("talk Anette");
            Assert.DoesNotContain("I want to give you an anti-aging potion.", play.OptionTexts);
            play.Say("Farewell.");
            play.Do("hire Anette", "talk Anette");
            play.Say("I want to give you an anti-aging potion.");
            Assert.Matches("Anette has been aged from|But nothing happened!", play.Say("Anti-Aging Potion"));
            Assert.Equal(0, Play.Saved<int[]>("ZALVERO_Merchant", "ChangGGo")[1]);
            play.Say("Farewell.");

            // Each Proven potion makes the player younger but never below 19, which is reached
            // within 18 uses; at least one of the 19 bought remains, so the missing option at the
            // end comes from the age limit, not an empty stock.
            for (int use = 0; use < 18 && Hero.MainHero.Age > 19f; use++)
            {
                play.Shop();
                play.Say("(Try the anti-aging potion you have.)");
                play.Say("Proven Anti-Aging Potion");
                Assert.True(Hero.MainHero.Age >= 19f);
                play.LeaveShop();
            }
            Assert.Equal(19f, Hero.MainHero.Age);
            play.Shop();
            Assert.DoesNotContain("(Try the anti-aging potion you have.)", play.OptionTexts);
        }

        [Fact]
        public void EachPieceOfInvisibleEquipmentLandsInThePartyForItsPrice()
        {
            using Play play = Play.Start();
            play.Do("set gold 1339999");
            play.Shop();
            string[] pieces = { "Worn Invisible Helmet", "Invisible Helmet", "Fine Invisible Helmet", "Legendary Invisible Helmet", "Worn Invisible Shouler Guards", "Invisible Shouler Guards", "Fine Invisible Shouler Guards", "Legendary Invisible Shouler Guards" };
            // The worn helmet is moved to the end, so after the other seven 1,339,999 - 1,310,000
            // = 29,999 is left, one short of its 30,000.
            foreach (string piece in pieces.Skip(1).Append(pieces[0]))
            {
                play.Say("Invisible Equipment");
                if (piece == pieces[0]) Assert.Equal("This item is priced at 30,000 Gold. 30,000 Gold is required.", Play.GreyedReason(piece));
                else play.Say(piece);
            }
            Assert.Equal(29999, Hero.MainHero.Gold);
            // Seven wic_ items: all four shoulder guards and three helmets.
            Assert.Equal(7, MobileParty.MainParty.ItemRoster.Count(e => e.EquipmentElement.Item.StringId.StartsWith("wic_")));
            play.Say("It's ridiculously expensive!");
            play.LeaveShop();
            play.Do("set gold 30000");
            play.Shop();
            play.Say("Invisible Equipment");
            play.Say(pieces[0]);
            // With exactly 30,000 the worn helmet leaves 0 gold and completes all eight ids,
            // compared in sorted order.
            Assert.Equal(0, Hero.MainHero.Gold);
            Assert.Equal(new[] { "wic_helmet_0", "wic_helmet_1", "wic_helmet_2", "wic_helmet_3", "wic_shoulder_0", "wic_shoulder_1", "wic_shoulder_2", "wic_shoulder_3" }, MobileParty.MainParty.ItemRoster.Select(e => e.EquipmentElement.Item.StringId).Where(id => id.StartsWith("wic_")).OrderBy(id => id));
        }

        [Fact]
        public void HotButterIsSoldOnceAndSoftensTheReproaches()
        {
            using Play play = Play.Start();
            play.Recruit("Anette");
            play.Do("set relation 100 Anette", "wait 10", "set gold 300000");
            play.Shop();
            play.Say("Jealousy reduction cheese");
            play.Say("I'm going to buy that butter right now.");
            // The butter takes exactly the 300,000 set above, and once bought it is no longer for
            // sale.
            Assert.Equal(0, Hero.MainHero.Gold);
            play.Say("Jealousy reduction cheese");
            Assert.DoesNotContain("I'm going to buy that butter right now.", play.OptionTexts);
            play.LeaveShop();

            play.Partner("Sonadel");
            play.CourtAnother("Anette");
            Assert.Contains("I heard you're getting close with another woman.", play.Hub("Sonadel"));
            // The same reproach that costs 10 in the jealousy tests costs 4 here, 100 to 96.
            Assert.Equal(96, Hero.MainHero.GetRelation(Play.Hero("Sonadel")));
        }

        [Fact]
        public void SummonsSkipTheLivingCostGoldForTheDeadAndBringHerdisWithTheNavalModule()
        {
            using Play play = Play.Start();
            play.Shop();
            play.Say("Hero Spawn");
            // A living Sonadel is not offered, nor is Herdis while the naval module is absent.
            Assert.DoesNotContain("Sonadel", play.OptionTexts);
            Assert.DoesNotContain("Herdis", play.OptionTexts);
            play.LeaveShop();

            play.Do("kill Sonadel", "set gold 0");
            play.Shop();
            play.Say("Hero Spawn");
            // A dead hero costs 200,000, greyed while the player has no gold.
            Assert.Contains("A little extra is needed in this case.", play.Say("Sonadel"));
            Assert.Equal("200,000 Gold is required for this action.", Play.GreyedReason("Please do that."));
            play.LeaveShop();
            play.Do("set gold 250000", "enter Greyhold", "enter Ashford");
            play.Summon("Sonadel");
            // 250,000 leaves 50,000, and the new Sonadel from template malfoycustom_0 stands in
            // Ashford, the town entered last.
            Assert.Equal(50000, Hero.MainHero.Gold);
            Assert.Equal("Ashford", Assert.Single(Hero.AllAliveHeroes, h => h.Template?.StringId == "malfoycustom_0").CurrentSettlement.Name.ToString());

            // The naval module added to a running campaign: Herdis never spawned, so she comes for free.
            play.Do("save", "load NavalDLC");
            play.Shop();
            play.Say("Hero Spawn");
            Assert.Contains("Do you want to spawn that character?", play.Say("Herdis"));
            play.Say("Please do that.");
            play.LeaveShop();
            // Herdis never spawned, so summoning her leaves the 50,000 untouched.
            Assert.Equal(50000, Hero.MainHero.Gold);
            Hero herdis = Assert.Single(Hero.AllAliveHeroes, h => h.Template?.StringId == "malfoycustom_14");

            // Once spawned and dead she costs 200,000 like any other dead hero, and only one of
            // her is alive afterwards.
            play.Do("kill " + herdis.StringId, "set gold 200000");
            play.Summon("Herdis");
            Assert.Equal(0, Hero.MainHero.Gold);
            Assert.Single(Hero.AllAliveHeroes, h => h.Template?.StringId == "malfoycustom_14");
        }
    }
}
