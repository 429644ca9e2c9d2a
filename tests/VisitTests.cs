/*
 * These tests drive a running campaign through the Play harness. Each one recruits a heroine and
 * issues console-style commands with Do. It then waits for her visit popup with AwaitVisit,
 * answers it, and walks the dialogue with Say, asserting on the returned text, on relations, on
 * pregnancy and on the log.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.Library;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>The weekly visit request: its popup, Later and Talk, and the events it leads to.</summary>
    public class VisitTests
    {
        /// <summary>
        /// This is the player line that opens the visit topic, so each test says it after answering
        /// 1 and reads her reply.
        /// </summary>
        private const string Visit = "So what brings you here?";

        [Fact]
        public void AHeroineInThePartyAsksForAConversationThatLaterPutsOffAndTalkOpensOnTheMap()
        {
            using Play play = Play.Start();
            Hero sonadel = play.Recruit("Sonadel");
            play.Do("leave", "set relation 20 Sonadel", "set hp 50");

            Assert.Contains("[popup] Request a conversation: Sonadel has come to visit you.", play.AwaitVisit());
            // Answer 2 is Later: relation set to 20 must come back as 17, and no inquiry may stay
            // pending.
            play.Do("answer 2");
            Assert.Equal(17, Hero.MainHero.GetRelation(sonadel));
            Assert.Null(InformationManager.PendingInquiry);

            play.AwaitVisit();
            // Answer 1 is Talk and opens the conversation at once.
            Assert.Contains("Sonadel: Could you spare me a moment?", play.Do("answer 1"));
            string visit = play.Say(Visit);
            // Her reply depends on state: hp was set to 50, so the wound lines are expected.
            Assert.Contains("I'm worried that you might have been hurt recently.", visit);
            Assert.Contains("You have a wound. If you use this herb, it will help you heal quickly.", visit);
            play.Say("That might be helpful.");
            play.Say("Maybe we can meet again later.");

            // Su Lan's own story comes as event 6 once she is the party's engineer.
            play.Recruit("Su Lan");
            // Sonadel's relation is lowered here, and the next reply checked is Su Lan's engineer
            // line.
            play.Do("leave", "set hp 100", "set relation 20 Su Lan", "set engineer Su Lan", "set relation -20 Sonadel");
            play.AwaitVisit();
            play.Do("answer 1");
            Assert.Contains("I'm excited to be able to work as an engineer so soon.", play.Say(Visit));
        }

        [Fact]
        public void AWifesVisitCanEndInAPregnancyAppliedWhenTheConversationEnds()
        {
            using Play play = Play.Start();
            Hero sonadel = play.Recruit("Sonadel");
            play.Do("leave", "marry Sonadel", "set relation 100 Sonadel", "set skill Charm 300", "wait 14");
            // The loop is capped at 60 visits so a run that never leads to pregnancy still ends
            // and fails below.
            for (int visit = 0; visit < 60 && !sonadel.IsPregnant; visit++)
            {
                play.AwaitVisit();
                play.Do("answer 1");
                Assert.Contains("I'm ready to fulfill my duties as a wife, so you should do yours as well.", play.Say(Visit));
                play.Say("You're right, I'll show you the weight of my responsibilities.");
            }
            Assert.True(sonadel.IsPregnant);
            // The pregnancy behaviour must record the main hero as the father.
            Assert.Equal(Hero.MainHero, Campaign.Current.GetCampaignBehavior<PregnancyCampaignBehavior>().FatherOfChildOf(sonadel));
            Assert.Contains("Your wife Sonadel is pregnant with your baby.", play.Log);
        }

        [Fact]
        public void AfterTenYearsTogetherSheComesToSaySo()
        {
            using Play play = Play.Start();
            Hero sonadel = play.Recruit("Sonadel");
            play.Do("leave", "wait 3650");
            play.AwaitVisit();
            play.Do("answer 1");
            Assert.Contains("we've been together for over 10 years.", play.Say(Visit));
            Assert.Equal(10, Hero.MainHero.GetRelation(sonadel));
        }
    }
}
