/*
 * Tests the per-heroine story scenes behind the Scene option, and the tournament gift. Each test
 * hires heroines and triggers the events that open a scene with host commands such as tournament,
 * hideout, caravan, lordparty, waits or stamina. It then talks through the hub and checks the
 * reply, the relation change and any gold, item, point or pregnancy reward. Hire leaves every
 * heroine at relation 20, so each asserted relation is that base plus the gift or scene effect. A
 * scene that was already seen, or is not yet open, is absent from the options.
 */
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Party;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The per-heroine story scenes ("It looks like you have something on your mind.") and the tournament gift.</summary>
    public class StoryTests
    {
        private const string Scene = "It looks like you have something on your mind.";

        /// <summary>
        /// The player's current relation with the named heroine, read again from the campaign at
        /// each call.
        /// </summary>
        private static int Relation(string name) => Hero.MainHero.GetRelation(Play.Hero(name));

        private static void Hire(Play play, params string[] names)
        {
            foreach (string name in names) play.Recruit(name);
            // The relations are set in a second loop, after every hire, so each heroine starts
            // from 20.
            foreach (string name in names) play.Do($"set relation 20 {name}");
        }

        [Fact]
        public void TheTournamentGiftPleasesHerByHerTasteWhileFreshAndOpensHerStory()
        {
            using Play play = Play.Start();
            Hire(play, "Laura", "Adrianne", "Linda");
            play.Do("tournament prize_helmet");
            play.Hub("Laura");
            string gift = play.Say("I want to present you with the honor of winning the tournament today.");
            Assert.Contains("Tournament prize item, Gilded Helmet has been removed from your inventory.", gift);
            // From the base of 20, the helmet gives Laura +12, and her scene below adds 10 more
            // before it disappears from the options.
            Assert.Equal(32, Relation("Laura"));
            Assert.DoesNotContain(MobileParty.MainParty.ItemRoster, e => e.EquipmentElement.Item.StringId == "prize_helmet");
            Assert.Contains("with the helmet you gave me last time, that won't happen anymore.", play.Say(Scene));
            Assert.Equal(42, Relation("Laura"));
            Assert.DoesNotContain(Scene, play.OptionTexts);
            play.Say("Maybe we can meet again later.");

            // Three days after the axe prize, the gift option is no longer offered. A new prize on
            // the same day as the talk brings it back.
            play.Do("tournament prize_axe", "wait 3");
            play.Hub("Adrianne");
            Assert.DoesNotContain("I want to present you with the honor of winning the tournament today.", play.OptionTexts);
            play.Say("Maybe we can meet again later.");
            play.Do("tournament prize_axe");
            play.Hub("Adrianne");
            play.Say("I want to present you with the honor of winning the tournament today.");
            Assert.Equal(32, Relation("Adrianne"));
            play.Say(Scene);
            // The gold total after her scene is the check for its reward.
            Assert.Equal(155000, Hero.MainHero.Gold);
            play.Say("Maybe we can meet again later.");

            play.Do("tournament prize_sword");
            play.Hub("Linda");
            play.Say("I want to present you with the honor of winning the tournament today.");
            // The sword raises Linda by only 6 and opens no scene for her.
            Assert.Equal(26, Relation("Linda"));
            Assert.DoesNotContain(Scene, play.OptionTexts);
            play.Say("Maybe we can meet again later.");

            // A finest horse opens Linda's scene, and its pregnancy is applied when the scene ends.
            play.Do("tournament prize_horse");
            play.Hub("Linda");
            play.Say("I want to present you with the honor of winning the tournament today.");
            play.Say("Maybe we can meet again later.");
            // The scene command puts the player in a scene before the talk. After Prove it, no
            // mission is left running, and the pregnancy behaviour records the player as the
            // father.
            play.Do("wait 3", "scene");
            play.Hub("Linda");
            play.Say(Scene);
            play.Say("Prove it.");
            Assert.Null(TaleWorlds.MountAndBlade.Mission.Current);
            Assert.True(Play.Hero("Linda").IsPregnant);
            Assert.Equal(Hero.MainHero, Campaign.Current.GetCampaignBehavior<PregnancyCampaignBehavior>().FatherOfChildOf(Play.Hero("Linda")));
        }

        [Fact]
        public void TheStoriesOfTheEngineerTheHideoutsTheCaravanAndTheLordPartyFollowTheirEvents()
        {
            using Play play = Play.Start();
            Hire(play, "Su Lan", "Kally", "Fenella", "Yoselin");
            // The engineer role, three hideout clears, Fenella's caravan and Yoselin's lord party
            // are the events that open these four scenes.
            play.Do("set engineer Su Lan", "hideout", "hideout", "hideout", "caravan Fenella", "lordparty Yoselin");

            play.Hub("Su Lan");
            Assert.Contains("I'm excited to be able to work as an engineer so soon.", play.Say(Scene));
            Assert.Equal(25, Relation("Su Lan"));
            play.Say("Maybe we can meet again later.");
            play.Hub("Kally");
            Assert.Contains("We once attacked a bandits' hideout.", play.Say(Scene));
            Assert.Equal(25, Relation("Kally"));
            play.Say("Maybe we can meet again later.");
            play.Hub("Fenella");
            Assert.Contains("last time you put me in charge of the caravan...", play.Say(Scene));
            // Fenella's caravan scene lowers her relation from 20 to 15 and cannot be opened
            // again.
            Assert.Equal(15, Relation("Fenella"));
            Assert.DoesNotContain(Scene, play.OptionTexts);
            play.Say("Maybe we can meet again later.");
            play.Hub("Yoselin");
            Assert.Contains("I was appointed as the commander of a clan's party!", play.Say(Scene));
            Assert.Equal(30, Relation("Yoselin"));
        }

        [Fact]
        public void TheStoriesOfTimeComeAfterTheirDaysAndHerdisProposes()
        {
            using Play play = Play.Start(modules: new[] { "NavalDLC" });
            Hire(play, "Mina", "Audre", "Herdis");
            Hero mina = Play.Hero("Mina");
            play.Hub("Mina");
            // Right after hiring, Mina's time scene is not open yet.
            Assert.DoesNotContain(Scene, play.OptionTexts);
            play.Say("Maybe we can meet again later.");

            // WaitThrough puts off each visit request so that none blocks the days. After 101 days
            // her scene opens, and her relation is set back to 20 before the talk.
            play.WaitThrough(101);
            play.Do("set relation 20 Mina");
            play.Hub("Mina");
            Assert.Contains("If you don't remember and start to remember all of a sudden", play.Say(Scene));
            // Mina's scene grants 5 attribute points and 4 focus points.
            Assert.Equal(5, mina.HeroDeveloper.UnspentAttributePoints);
            Assert.Equal(4, mina.HeroDeveloper.UnspentFocusPoints);
            play.Say("Maybe we can meet again later.");

            // 264 more days, 365 in all, open the scenes of Audre and Herdis.
            play.WaitThrough(264);
            // A relation of 18 is enough for their scenes and too little for them to confess first.
            play.Do("set relation 18 Audre", "set relation 18 Herdis", "set skill Charm 50");
            play.Hub("Audre");
            play.Say(Scene);
            Assert.Equal(25000, Hero.MainHero.Gold);
            play.Say("Maybe we can meet again later.");

            play.Hub("Herdis");
            // Herdis's scene is a proposal in itself. Accepting it pays the 20000 dowry and moves
            // her straight to stage 2.
            Assert.Contains("Um… so, would you marry me?", play.Say(Scene));
            string answer = play.Say("I feel the same way.");
            Assert.Contains("I promise I will become someone worthy of you, Captain.", answer);
            Assert.Contains("You received 20000 Golds as a dowry from Herdis!", answer);
            Assert.Equal(2, Play.Wic("stage", "Herdis"));
        }

        [Fact]
        public void SonadelGivesHerSwordAfterThreeRestsAtTheForge()
        {
            using Play play = Play.Start();
            play.Partner("Sonadel");
            // Three rests, four days apart, each with stamina at 30. The reply depends on which
            // option the hub offers, and stamina is restored to 100 after each rest.
            for (int rest = 0; rest < 3; rest++)
            {
                play.Do("wait 4", "set stamina 30");
                play.Hub("Sonadel");
                play.Say("Blacksmithing is always tough work.");
                play.Say(play.OptionTexts.Contains("Right, so I'd like you to fill a bit.") ? "Right, so I'd like you to fill a bit." : "But I still have stamina left for other tasks.");
                play.Do("set stamina 100");
            }
            play.Hub("Sonadel");
            Assert.Contains("I made this sword for you!", play.Say(Scene));
            // The gift message is looked for in the whole session log rather than in the scene
            // reply.
            Assert.Contains("You received Sonadel's Sword item as a gift from Sonadel.", play.Log);
            Assert.Contains(MobileParty.MainParty.ItemRoster, e => e.EquipmentElement.Item.StringId == "wic_sword_sonadel");
        }
    }
}
