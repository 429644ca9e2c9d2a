/*
 * Drives the heroine proposal through a host session. Each test builds a courted partner with
 * Courted, sets relation, skills, tier or gold with host commands, and talks through the hub. It
 * then checks the printed replies, the stage that ZALVERO_WIC saves for the heroine, the relation
 * and the player's gold. The Say calls follow the dialogue tree in order, so any option that is
 * missing or greyed out at that point fails the test. Each test owns its session through a using
 * declaration, which deletes the game folder when the test ends.
 */
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The proposal from stage 1 to 2 (failure, persuasion, success and dowry) and the wedding.</summary>
    public class ProposalTests
    {
        /// <summary>
        /// Partner leaves the heroine at stage 1 with relation 100 and Charm 300, and the seven-day
        /// wait runs the campaign on before callers overwrite those values for the score they want.
        /// </summary>
        private static Hero Courted(Play play, string name)
        {
            Hero heroine = play.Partner(name);
            play.Do("wait 7");
            return heroine;
        }

        [Fact]
        public void TheProposalFailsOnALowScorePersuadesOnAMiddleOneAndPaysTheDowry()
        {
            using Play play = Play.Start();
            Courted(play, "Sonadel");

            // Relation 0 and Charm 0 give a low score, so she refuses. The stage stays at 1 and
            // the relation ends at -5, as the asserts below show.
            play.Do("set relation 0 Sonadel", "set skill Charm 0", "wait 7");
            play.Hub("Sonadel");
            Assert.Contains("I've thought about that, too.", play.Say("Why don't we talk about the future together?"));
            Assert.Contains("I think we still need to get to know each other better.", play.Say("(Waiting for an answer.)"));
            Assert.Equal(1, Play.Wic("stage", "Sonadel"));
            Assert.Equal(-5, Hero.MainHero.GetRelation(Play.Hero("Sonadel")));
            play.Say("Maybe we can meet again later.");

            // A score of about 59 asks for persuasion; gold, clan tier and home are her three concerns.
            play.Do("set relation 56 Sonadel", "set skill Charm 280", "set skill Trade 100", "set skill Medicine 60", "wait 7");
            play.Hub("Sonadel");
            play.Say("Why don't we talk about the future together?");
            Assert.Contains("I have some concerns that are holding me back.", play.Say("(Waiting for an answer.)"));
            play.Say("Can you tell me what it is?");
            // The three concerns are the only options offered, in this order, and each is picked
            // by its leading text.
            Assert.Equal(new[] { "Lack of money.", "Clan tier is too low.", "No home." }, play.OptionTexts);
            play.Say("Lack of money.");
            // Two money answers are greyed here, one needing her Steward at 100 and one needing
            // the Calculating trait, so the caravans-and-workshops answer is the one picked.
            Assert.Equal("Her Steward skill must be at least 100. (Not Player.)", Play.GreyedReason("So I need you more."));
            Assert.Equal("Calculating trait is required.", Play.GreyedReason("I am good at discerning"));
            play.Say("With my experience running caravans and workshops");
            play.Say("Clan tier is too low.");
            play.Say("There are many people who like me");
            play.Say("No home.");
            // The reputation answer needs clan tier 4, so the health answer is taken for the home
            // concern.
            Assert.Equal("Clan tier must be at least 4.", Play.GreyedReason("Our clan has a great reputation."));
            play.Say("At least I can help you stay healthy");
            // Once every concern is answered, the middle score is won: stage 2 and a 20000 dowry.
            // Gold of 25000 afterwards means 5000 was held before the dowry.
            string answer = play.Say("(Waiting for an answer.)");
            Assert.Contains("I've decided to trust you and be with you.", answer);
            Assert.Contains("You received 20000 Golds as a dowry from Sonadel!", answer);
            Assert.Equal(2, Play.Wic("stage", "Sonadel"));
            Assert.Equal(25000, Hero.MainHero.Gold);
        }

        [Fact]
        public void PersuasionFailsWhenTheAnswersCannotMakeUpForTheScore()
        {
            using Play play = Play.Start();
            Courted(play, "Anette");
            // A score of 44 asks for persuasion only when her mood is good enough; then three weak answers cannot win her.
            string answer = "";
            // At most 40 tries. Relation and charm are set again before each try, because a
            // refusal changes the relation, as the first test shows. A refused try leaves the
            // talk, so the next pass starts from the map.
            for (int attempt = 0; attempt < 40 && !answer.Contains("concerns"); attempt++)
            {
                play.Do("set relation 40 Anette", "set skill Charm 200", "wait 7");
                play.Hub("Anette");
                play.Say("Why don't we talk about the future together?");
                answer = play.Say("(Waiting for an answer.)");
                if (!answer.Contains("concerns")) play.Say("Maybe we can meet again later.");
            }
            // If the loop ran out without the concerns reply, this option is absent and Say fails
            // the test.
            play.Say("Can you tell me what it is?");
            play.Say("Lack of money.");
            // Each concern gets a weak answer, and the final reply leaves her at stage 1.
            play.Say("Money can come and go.");
            play.Say("Clan tier is too low.");
            play.Say("The world just hasn't recognized us yet.");
            play.Say("No home.");
            play.Say("You'll start missing the days");
            Assert.Contains("I think it would be a good idea to talk about this again", play.Say("(Waiting for an answer.)"));
            Assert.Equal(1, Play.Wic("stage", "Anette"));
        }

        [Fact]
        public void TheWeddingHappensOnlyInASceneInHerSettlementAndMakesHerThePlayersSpouse()
        {
            using Play play = Play.Start();
            Hero sonadel = Courted(play, "Sonadel");
            // Tier 5, a million gold and a fief give a score high enough for her to accept at
            // once, without persuasion, and the dowry rises to 100000.
            play.Do("set tier 5", "set gold 1000000", "set fief Greyhold", "wait 7");
            play.Hub("Sonadel");
            play.Say("Why don't we talk about the future together?");
            string answer = play.Say("(Waiting for an answer.)");
            Assert.Contains("I've been waiting for you to bring that up!", answer);
            Assert.Contains("You received 100000 Golds as a dowry from Sonadel!", answer);
            // After the proposal, her greeting in the hub changes to this line.
            Assert.Contains("Sonadel: Tell me anything, my love.", play.Say("Maybe we can meet again later.") + play.Hub("Sonadel"));
            // Outside a settlement, the wedding option is shown but greyed with this reason.
            Assert.Equal("It can only be done inside the settlement.", Play.GreyedReason("(Here I begin my wedding to her.)"));
            play.Say("Maybe we can meet again later.");

            // The relation is read before the wedding because the wedding lowers it by exactly 30,
            // as asserted below.
            int relation = Hero.MainHero.GetRelation(sonadel);
            string town = Play.Place("Ashford").Name.ToString();
            // The wedding option becomes usable only after entering Ashford and then its scene.
            play.Do("enter Ashford", "scene");
            play.Hub("Sonadel");
            play.Say("(Here I begin my wedding to her.)");
            // The marriage is checked from both sides. She leaves companion status and becomes a
            // lord of the player clan at stage 3.
            Assert.Equal(sonadel, Hero.MainHero.Spouse);
            Assert.Equal(Hero.MainHero, sonadel.Spouse);
            Assert.Equal(Clan.PlayerClan, sonadel.Clan);
            Assert.Null(sonadel.CompanionOf);
            Assert.True(sonadel.IsLord);
            Assert.Equal(3, Play.Wic("stage", "Sonadel"));
            Assert.Equal(relation - 30, Hero.MainHero.GetRelation(sonadel));
            play.Hub("Sonadel");
            // The count is 0 days because the question is asked on the wedding day, with no wait
            // in between.
            Assert.Contains($"We got married in {town}. We have been married for 0 days.", play.Say("How long have we been together?"));
        }
    }
}
