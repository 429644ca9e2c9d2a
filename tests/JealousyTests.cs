/*
 * Checks jealousy between the player's partners: courting another heroine or marrying someone else
 * makes a partner reproach the player in her next hub at a cost in relation, and at low relation
 * that reproach becomes a break-up. The player can also end a relationship or a marriage and later
 * ask to make up. Stages read through Play.Wic in these tests: -1 after a break-up, 0 none, 1
 * partner, 3 married.
 */
using TaleWorlds.CampaignSystem;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>Jealous reproaches, the break-up and the reconciliation.</summary>
    public class JealousyTests
    {
        private static int Relation(string name) => Hero.MainHero.GetRelation(Play.Hero(name));

        [Fact]
        public void PartnersReproachThePlayerForOtherWomenAndForMarryingAnother()
        {
            using Play play = Play.Start();
            play.Recruit("Anette");
            play.Recruit("Qiana");
            play.Do("set relation 100 Anette", "set relation 100 Qiana", "wait 10");
            play.Partner("Sonadel");
            play.CourtAnother("Anette");
            // Courting Anette marks Sonadel with punishment 2.
            Assert.Equal(2, Play.Wic("punishment", "Sonadel"));

            // Her first hub afterwards carries the reproach, costing 10 (100 to 90); the next hub
            // has none.
            Assert.Contains("I heard you're getting close with another woman.", play.Hub("Sonadel"));
            Assert.Equal(90, Relation("Sonadel"));
            play.Say("Maybe we can meet again later.");
            Assert.DoesNotContain("another woman", play.Hub("Sonadel"));
            play.Say("Maybe we can meet again later.");

            play.Do("marry Anette");
            Assert.Equal(3, Play.Wic("stage", "Anette"));
            // Marrying another costs Sonadel 30 more, 90 to 60, but she stays a partner at stage
            // 1.
            Assert.Contains("Congratulations on your marriage, but I'm so sad that you married someone other than me.", play.Hub("Sonadel"));
            Assert.Equal(60, Relation("Sonadel"));
            Assert.Equal(1, Play.Wic("stage", "Sonadel"));
            play.Say("Maybe we can meet again later.");

            // Courting Qiana while married makes both partners jealous.
            play.Do("set tier 5", "set gold 1000000", "set fief Greyhold");
            play.CourtAnother("Qiana");
            Assert.Contains("You're not cheating on me with another woman, are you?", play.Hub("Anette"));
            Assert.Equal(80, Relation("Anette"));
            play.Say("Maybe we can meet again later.");

            // At relation -20 her next reproach turns into a break-up: stage -1 and 15 more lost,
            // -20 to -35.
            play.Do("set relation -20 Sonadel");
            string talk = play.Hub("Sonadel");
            Assert.Contains("I heard you're getting close with another woman.", talk);
            Assert.Contains("I think it's becoming too difficult to maintain our relationship.", talk);
            Assert.Equal(-1, Play.Wic("stage", "Sonadel"));
            Assert.Equal(-35, Relation("Sonadel"));
        }

        [Fact]
        public void ABreakUpEndsTheRelationshipOrTheMarriageAndTimeMayReconcile()
        {
            using Play play = Play.Start();
            play.Recruit("Anette");
            play.Partner("Sonadel");
            play.Do("wait 7");

            play.Hub("Sonadel");
            // "Nevermind" backs out; asking again and confirming ends it at stage -1 with relation
            // 70, 30 below the 100 that Partner gives in the test above.
            Assert.Contains("I'll do better, so I hope you'll reconsider...", play.Say("I think we need to end this relationship."));
            Assert.Contains("I hope you won't do that again next time.", play.Say("Nevermind"));
            play.Say("I think we need to end this relationship.");
            Assert.Contains("Oh no! Please don't leave me...", play.Say("This is the conclusion I've come to"));
            Assert.Equal(-1, Play.Wic("stage", "Sonadel"));
            Assert.Equal(70, Relation("Sonadel"));

            // Ending a marriage clears both Spouse fields, sets stage -1 and leaves relation -50.
            play.Do("marry Anette", "wait 7");
            play.Hub("Anette");
            play.Say("I think we need to end this relationship.");
            Assert.Contains("It's unfortunate, but I guess this is the limit of our relationship.", play.Say("This is the conclusion I've come to"));
            play.Say("Maybe we can meet again later.");
            Assert.Null(Hero.MainHero.Spouse);
            Assert.Null(Play.Hero("Anette").Spouse);
            Assert.Equal(-1, Play.Wic("stage", "Anette"));
            Assert.Equal(-50, Relation("Anette"));

            play.Do("wait 7");
            play.Hub("Anette");
            // At -50 the request is refused and costs 5 more (to -55); Sonadel at 70 accepts and
            // returns to stage 0.
            Assert.Contains("Just leave me alone for now.", play.Say("Can we get along like we used to?"));
            Assert.Equal(-1, Play.Wic("stage", "Anette"));
            Assert.Equal(-55, Relation("Anette"));
            play.Say("Maybe we can meet again later.");
            play.Hub("Sonadel");
            Assert.Contains("All right. But I don't want to get hurt again.", play.Say("Can we get along like we used to?"));
            Assert.Equal(0, Play.Wic("stage", "Sonadel"));
        }
    }
}
