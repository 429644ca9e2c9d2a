/*
 * Checks the male companions tracked in the ZALVERO_MIC save data, read back through Play.Saved.
 * The tests cover which templates are tracked and how they age over a year, and the first
 * meetings, event flags and deaths recorded as things happen. They also cover the companions' hub
 * topics, weapons training, and the story that brings Vitomir's family into the player's kingdom.
 * The saved arrays follow the order of the tracked list, so index 1 is Franz's slot and index 2
 * Lethwin's here.
 */
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The male companions (ZALVERO_MIC): spawn and age, the events they track, their conversations and stories.</summary>
    public class MaleCompanionTests
    {
        private const string Story = "You look like you have something to tell me.";

        /// <summary>
        /// Shorthand for a value saved under the ZALVERO_MIC key.
        /// </summary>
        private static T Mic<T>(string key) => Play.Saved<T>("ZALVERO_MIC", key);

        [Fact]
        public void TheyAreTrackedAndAnUnhiredOneKeepsHisTemplateAge()
        {
            using Play play = Play.Start();
            List<Hero> tracked = Mic<List<Hero>>("heroes");
            // Three templates in this order; the order fixes the indexes of the saved arrays.
            Assert.Equal(new[] { "malfoycustom2_50", "malfoycustom2_51", "malfoycustom2_52" }, tracked.Select(h => h.Template.StringId));
            Hero vitomir = play.Recruit("Sir Vitomir");
            play.WaitThrough(399); // 57 weeks: the ages are read just after a weekly tick
            // Franz was never hired and is still 24 after more than a year, while the hired
            // Vitomir has aged.
            Assert.Equal(24, (int)Play.Hero("Franz").Age);
            Assert.True(vitomir.Age >= 28);
        }

        [Fact]
        public void MeetingJoiningAKingdomADesertionAndADeathAreRecorded()
        {
            using Play play = Play.Start();
            Hero franz = Play.Hero("Franz");
            string town = franz.CurrentSettlement.Name.ToString();
            play.Do("enter " + town, "talk Franz", "1", "hire Franz");
            // The first meeting is stored as the settlement's name, with a day count of 0 on the
            // meeting day.
            Assert.Equal(town, Mic<string[]>("firstmet")[1]);
            Assert.Equal(0, Mic<CampaignTime[]>("times1")[1].ElapsedDaysUntilNow);
            play.Do("kingdom Aldric's Realm");
            // Flag 0 is set by joining a kingdom, flag 1 by the desert command.
            Assert.True(Mic<bool[]>("eventcondition")[0]);
            play.Do("desert");
            Assert.True(Mic<bool[]>("eventcondition")[1]);

            Hero lethwin = Play.Hero("Lethwin");
            play.Do("kill Lethwin");
            // Killing Lethwin records his index 2; summoning him creates a new hero from the same
            // template that replaces the dead one in the tracked list and clears the record.
            Assert.Equal(new[] { 2 }, Mic<List<int>>("deactiveheroes"));
            // Enough for summoning a dead hero, which costs 200,000 in the merchant tests.
            play.Do("set gold 300000");
            play.Summon("Lethwin");
            Hero newLethwin = Assert.Single(Hero.AllAliveHeroes, h => h.Template?.StringId == "malfoycustom2_52");
            Assert.Contains(newLethwin, Mic<List<Hero>>("heroes"));
            Assert.DoesNotContain(lethwin, Mic<List<Hero>>("heroes"));
            Assert.Empty(Mic<List<int>>("deactiveheroes"));
        }

        [Fact]
        public void AHiredCompanionTellsHisStoryHowLongAndIsTrainedEveryFiveDays()
        {
            using Play play = Play.Start();
            Hero vitomir = play.Recruit("Sir Vitomir");
            string story = play.Hub("Sir Vitomir") + play.Say("Tell me the story you told me when we first met.");
            Assert.Contains("Sir Vitomir: Yes, Captain?", story);
            Assert.Contains("But that's how I introduce myself.", story);
            Assert.Contains("I've never even been lived like a noble in the first place.", story);
            // The long-time topic is hidden on the hiring day and offered after the 300-day wait
            // below.
            Assert.DoesNotContain("It's been a while since you joined our party.", play.OptionTexts);
            Assert.Contains("We've worked together for 0 days.", play.Say("How long have we been together?"));
            play.Say("I think you need weapons training.");
            // The greyed reason names the player's skill, so One-Handed training stays disabled
            // until the player reaches 100.
            Assert.StartsWith("Your one-handed weapon skill level must be 100 or higher", Campaign.Current.ConversationManager.Options.Single(o => o.Text == "One-Handed weapon").GreyedReason);
            play.Say("That's all for today's training.");
            play.Say("Maybe next time.");

            play.Do("set skill OneHanded 100");
            play.Hub("Sir Vitomir");
            play.Say("I think you need weapons training.");
            play.Say("One-Handed weapon");
            // One session raises his skill into 10 to 29, and the topic is hidden until five days
            // pass.
            Assert.InRange(vitomir.GetSkillValue(DefaultSkills.OneHanded), 10, 29);
            Assert.DoesNotContain("I think you need weapons training.", play.OptionTexts);
            play.Say("Maybe next time.");
            play.Do("wait 5");
            play.Hub("Sir Vitomir");
            Assert.Contains("I think you need weapons training.", play.OptionTexts);
            play.Say("Maybe next time.");

            play.WaitThrough(300);
            play.Hub("Sir Vitomir");
            Assert.Contains("This is a better fit for me.", play.Say("It's been a while since you joined our party."));
        }

        [Fact]
        public void VitomirsFamilyJoinsThePlayersKingdomAndFranzAndLethwinTellTheirStories()
        {
            using Play play = Play.Start();
            foreach (string name in new[] { "Sir Vitomir", "Franz", "Lethwin" }) play.Recruit(name);
            play.Hub("Sir Vitomir");
            // Without a kingdom and a fief, Vitomir has no story topic yet.
            Assert.DoesNotContain(Story, play.OptionTexts);
            play.Say("Maybe next time.");

            // Each command sets up one story: kingdom and fief for Vitomir, the desertion for
            // Franz, and the scout role for Lethwin.
            play.Do("kingdom Aldric's Realm", "set fief Stonebridge", "desert", "set scout Lethwin");
            play.Hub("Sir Vitomir");
            play.Say(Story);
            // The nobles' answer creates the Rubin clan in the player's kingdom: Radovan from
            // malfoycustom3_0 in Stonebridge, a wife from malfoycustom3_1, one child, and a dead
            // father he shares with Vitomir.
            play.Say("The support of the nobles will benefit the kingdom.");
            Clan rubin = Assert.Single(Campaign.Current.Clans, c => c.Name.ToString() == "Rubin");
            Assert.Equal(Clan.PlayerClan.Kingdom, rubin.Kingdom);
            Hero radovan = rubin.Leader;
            Assert.Equal("malfoycustom3_0", radovan.Template.StringId);
            Assert.Equal("Stonebridge", radovan.CurrentSettlement.Name.ToString());
            Assert.Equal("malfoycustom3_1", radovan.Spouse.Template.StringId);
            Assert.Equal(radovan, Assert.Single(radovan.Children).Father);
            Assert.False(radovan.Father.IsAlive);
            Assert.Equal(radovan.Father, Play.Hero("Sir Vitomir").Father);
            // Each story is told once; its topic is gone afterwards.
            Assert.DoesNotContain(Story, play.OptionTexts);
            play.Say("Maybe next time.");

            play.Hub("Franz");
            Assert.Contains("When we ran away from combat recently", play.Say(Story));
            Assert.DoesNotContain(Story, play.OptionTexts);
            play.Say("Maybe next time.");
            play.Hub("Lethwin");
            Assert.Contains("You appointed me as a scout for your party.", play.Say(Story));
        }
    }
}
