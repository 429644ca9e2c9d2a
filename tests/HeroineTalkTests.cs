/*
 * Drives whole campaigns through Play's text commands and dialog choices to check heroine
 * conversations: the hub only opens for hired heroines, and its story, time and scene topics pay
 * one-time relation bonuses. The tests also check that a courtship attempt succeeds or fails with
 * her score, and that a confession's answer sets the stage read back through Play.Wic. Each test
 * starts its own campaign inside a using block. Steps must stay in order, because every Say picks
 * an option from the dialog left open by the previous Hub, Do or Say, and "Maybe we can meet again
 * later." closes the hub before the next command.
 */
using System.Linq;
using TaleWorlds.CampaignSystem;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>Heroine conversations from the host: the hub and its topics, courtship and her confession.</summary>
    public class HeroineTalkTests
    {
        [Fact]
        public void TheHubOpensForTrackedHeroinesOfTheClanWithTheirStoryTimeAndSettlementBonus()
        {
            using Play play = Play.Start();
            // Sonadel is not hired yet, so talking to her or to Rhagaea must not offer the hub
            // entry.
            Hero sonadel = Play.Hero("Sonadel");
            // Captured now because the hub later names this town as the place of first meeting,
            // and only a visit here pays the scene bonus.
            string town = sonadel.CurrentSettlement.Name.ToString();
            play.Do("enter " + sonadel.CurrentSettlement.StringId, "talk Sonadel");
            Assert.DoesNotContain("There is something to talk about.", play.OptionTexts);
            play.Say("Farewell.");
            play.Do("talk Rhagaea");
            Assert.DoesNotContain("There is something to talk about.", play.OptionTexts);
            play.Say("Farewell.");

            // Hiring makes the hub open with her greeting from now on.
            play.Do("hire Sonadel");
            Assert.Contains("Sonadel: Yes, Captain?", play.Hub("Sonadel"));
            string story = play.Say("Tell me the story you told me when we first met.");
            Assert.Contains("My name is Sonadel. I'm helping my parents, who are blacksmiths.", story);
            Assert.Contains("I secretly made my sword for a day like this!", story);
            // The story pays +3 only the first time; asking again in the same talk gives the text
            // without a bonus.
            Assert.Contains("Your relationship with Sonadel has increased. (+ 3)", story);
            Assert.DoesNotContain("(+ 3)", play.Say("Tell me the story you told me when we first met."));
            // The long-time topic is absent on the hiring day; after the 300-day wait below it
            // appears and pays +5 once.
            Assert.DoesNotContain("It's been a while since you joined the party.", play.OptionTexts);
            // The day counter reads 0 on the hiring day and 300 after the wait, so it counts days
            // since she joined.
            Assert.Contains($"We met for the first time in {town}. We've worked together for 0 days.", play.Say("How long have we been together?"));
            play.Say("Maybe we can meet again later.");

            play.Do("leave", "wait 300");
            play.Hub("Sonadel");
            string longTime = play.Say("It's been a while since you joined the party.");
            Assert.Contains("I enjoy the days of being by your side on the battlefield", longTime);
            Assert.Contains("(+ 5)", longTime);
            Assert.DoesNotContain("(+ 5)", play.Say("It's been a while since you joined the party."));
            Assert.Contains($"We met for the first time in {town}. We've worked together for 300 days.", play.Say("How long have we been together?"));
            play.Say("Maybe we can meet again later.");

            // Kept so that the scene bonus can be checked as exactly one point.
            int relation = Hero.MainHero.GetRelation(sonadel);
            // The first hub after entering the meeting town's scene carries a +1; a second hub in
            // the same visit carries none, so the relation ends exactly one higher.
            play.Do("enter " + town, "scene");
            Assert.Contains("(+ 1)", play.Hub("Sonadel"));
            play.Say("Maybe we can meet again later.");
            Assert.DoesNotContain("(+ 1)", play.Hub("Sonadel"));
            Assert.Equal(relation + 1, Hero.MainHero.GetRelation(sonadel));
        }

        [Fact]
        public void CourtshipFailsOnALowScoreSucceedsOnAGoodOneAndAsksAboutTheOtherPartner()
        {
            using Play play = Play.Start();
            Hero sonadel = play.Recruit("Sonadel");
            Hero anette = play.Recruit("Anette");
            // Two weeks together are not enough yet, so the first attempt below fails.
            play.Do("wait 14");

            play.Hub("Sonadel");
            // A failed attempt costs 3 relation (0 to -3), leaves stage 0 and hides the option; it
            // is offered again in the hub after the seven-day wait below.
            Assert.Contains("I'm not sure yet because I've only been here for a short time.", play.Say("I want to become a little closer to you."));
            Assert.Equal(0, Play.Wic("stage", "Sonadel"));
            Assert.Equal(-3, Hero.MainHero.GetRelation(sonadel));
            Assert.DoesNotContain("I want to become a little closer to you.", play.OptionTexts);
            play.Say("Maybe we can meet again later.");

            // Relation 20, charm 6, three weeks together 1 and clan tier 2 make 29: enough to win her, too little for her to confess first.
            play.Do("set relation 40 Sonadel", "set skill Charm 60", "wait 7");
            play.Hub("Sonadel");
            Assert.Contains("I'm glad you said that.", play.Say("I want to become a little closer to you."));
            // Stage 1 marks a won courtship.
            Assert.Equal(1, Play.Wic("stage", "Sonadel"));
            // Both outputs are joined, so the new greeting passes whether it comes with the
            // farewell or with the reopened hub.
            Assert.Contains("Sonadel: I hope we can talk like today more often.", play.Say("Maybe we can meet again later.") + play.Hub("Sonadel"));
            string opinion = play.Say("What do you think about me?");
            Assert.Contains("Sonadel: ", opinion);
            // The placeholder must be filled in, not printed raw.
            Assert.DoesNotContain("{ZALVERO_StrongPoint}", opinion);
            // The opinion question is hidden once asked and comes back three days later.
            Assert.DoesNotContain("What do you think about me?", play.OptionTexts);
            play.Say("Maybe we can meet again later.");
            play.Do("wait 3");
            play.Hub("Sonadel");
            Assert.Contains("What do you think about me?", play.OptionTexts);
            play.Say("Maybe we can meet again later.");

            play.Do("set relation 40 Anette");
            play.Hub("Anette");
            // With a partner already in the party, Anette first asks about her; insisting at
            // relation 40 and charm 60 is refused and leaves stage 0.
            Assert.Contains("But you already have someone with you, right?", play.Say("I want to become a little closer to you."));
            Assert.Contains("No, I won't do that.", play.Say("It doesn't matter. I don't care about that."));
            Assert.Equal(0, Play.Wic("stage", "Anette"));
            play.Say("Maybe we can meet again later.");

            play.Do("set relation 100 Anette", "set skill Charm 300", "wait 7");
            play.Hub("Anette");
            play.Say("I want to become a little closer to you.");
            // At relation 100 and charm 300 the same insistence succeeds, and Sonadel's punishment
            // becomes 2, the value that courting another partner sets in the jealousy tests.
            Assert.Contains("Okay, why not?", play.Say("It doesn't matter. I don't care about that."));
            Assert.Equal(1, Play.Wic("stage", "Anette"));
            Assert.Equal(2, Play.Wic("punishment", "Sonadel"));
        }

        [Fact]
        public void AHeroineWhoLikesThePlayerConfessesAndTheAnswerSetsHerStage()
        {
            using Play play = Play.Start();
            play.Recruit("Mina");
            play.Recruit("Qiana");
            // Relation 100, charm 300 and a week together score high enough for each heroine to
            // confess first.
            play.Do("set relation 100 Mina", "set relation 100 Qiana", "set skill Charm 300", "wait 7");

            // Mina's confession comes through the plain talk topic, not through the hub.
            string confession = play.Do("talk Mina") + play.Say("There is something to talk about.");
            Assert.Contains("Captain, I have something to share with you.", confession);
            Assert.Contains("I was thinking that I want to get closer to you, Captain.", confession);
            // Rejecting her sets stage -1 and costs 10 relation, 100 to 90.
            Assert.Contains("Oh... I'm sorry...", play.Say("That proposal is not acceptable."));
            Assert.Equal(-1, Play.Wic("stage", "Mina"));
            Assert.Equal(90, Hero.MainHero.GetRelation(Play.Hero("Mina")));
            play.Say("Maybe we can meet again later.");

            // Qiana's confession is answered straight from her hub, and accepting gives stage 1,
            // the same as a won courtship.
            play.Hub("Qiana");
            Assert.Contains("I promise I will become someone worthy of you, Captain.", play.Say("I feel the same way."));
            Assert.Equal(1, Play.Wic("stage", "Qiana"));
        }

        [Fact]
        public void AHeroineWhoMarriesALordOfThePlayersKingdomLosesHerStageButKeepsTheHub()
        {
            using Play play = Play.Start();
            // Partner leaves Sonadel at stage 1 before the marriage.
            Hero sonadel = play.Partner("Sonadel");
            play.Recruit("Sir Vitomir");
            // The kingdom and fief, then Vitomir's story answered with the nobles' support, create
            // the Rubin clan whose lord Sir Radovan marries her below.
            play.Do("kingdom Aldric's Realm", "set fief Stonebridge");
            play.Hub("Sir Vitomir");
            play.Say("You look like you have something to tell me.");
            play.Say("The support of the nobles will benefit the kingdom.");
            play.Say("Maybe next time.");

            // Marrying into Rubin makes her a lord and resets her stage to 0, but her hub still
            // opens with the usual greeting.
            play.Do("marry Sir Radovan and Sonadel");
            Assert.Equal("Rubin", sonadel.Clan.Name.ToString());
            Assert.True(sonadel.IsLord);
            Assert.Equal(0, Play.Wic("stage", "Sonadel"));
            Assert.Contains("Sonadel: Yes, Captain?", play.Hub("Sonadel"));
        }
    }
}
