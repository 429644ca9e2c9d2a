/*
 * Drives a campaign through a Play session in which the hero Sonadel is the player's partner, and
 * checks the care activities: wound treatment for each of them, smithing stamina, a hunt, weapons
 * training, and the treatment answers that can lead to her pregnancy and a child. Each step sets
 * up state with Play commands, opens her dialogue, picks answers by their text and then asserts on
 * hit points, stamina, skills, the party's items, the log and the greyed-out reasons of options.
 */
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.Core;
using TaleWorlds.ObjectSystem;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>Care activities with a partner (stage 1): wounds, stamina, hunting, training, the intimate answers and pregnancy.</summary>
    public class CareTests
    {
        [Fact]
        public void SheTreatsWoundsRestoresStaminaHuntsAndIsTrained()
        {
            using Play play = Play.Start();
            Hero sonadel = play.Partner("Sonadel");
            CraftingCampaignBehavior crafting = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();

            play.Do("leave", "set hp 50");
            play.Hub("Sonadel");
            play.Say("I was injured in a recent battle.");
            play.Say("I think I'll recover faster if you treat me yourself.");
            Assert.Contains("Your health has been restored by 20%.", play.Log);
            // The 20% is counted as 20 points here and not as a fifth of the current health: from
            // 50 the player ends at 70, not 60.
            Assert.Equal(70, Hero.MainHero.HitPoints);

            // Each need is healed after it is looked at, so that no weekly visit interrupts the waits.
            play.Do("set hp 100", "wait 3", "enter Ashford", "set hp 40 Sonadel");
            play.Hub("Sonadel");
            Assert.Equal("Medicine skill is required at least 60.", Play.GreyedReason("You seem to be injured."));
            play.Say("Maybe we can meet again later.");
            play.Do("set skill Medicine 60", "scene");
            play.Hub("Sonadel");
            play.Say("You seem to be injured.");
            play.Say("Can I take a look myself?");
            // Her 40 hit points rise by 33, to 73.
            Assert.Equal(73, sonadel.HitPoints);
            // Once she has been treated, the scene that the scene command opened must be gone.
            Assert.Null(TaleWorlds.MountAndBlade.Mission.Current);

            play.Do("set hp 100 Sonadel", "wait 4", "set stamina 30");
            play.Hub("Sonadel");
            play.Say("Blacksmithing is always tough work.");
            play.Say("But I still have stamina left for other tasks.");
            // Stamina rises from 30 by 33, to 63.
            Assert.Equal(63, crafting.GetHeroCraftingStamina(Hero.MainHero));

            play.Do("set stamina 100", "leave", "wait 3", "give grain -30", "set skill Bow 50 Sonadel");
            play.Hub("Sonadel");
            play.Say("Our party is running low on food.");
            play.Say("Let's take as many people as possible for the hunt.");
            // Meat counts only when exactly one roster entry has that id; otherwise the value is 0
            // and the check fails. The hunt must therefore bring in 4 to 7 meat, all in one stack.
            Assert.InRange(MobileParty.MainParty.ItemRoster.Count(e => e.EquipmentElement.Item.StringId == "meat") == 1 ? MobileParty.MainParty.ItemRoster.First(e => e.EquipmentElement.Item.StringId == "meat").Amount : 0, 4, 7);
            play.Say("Maybe we can meet again later.");

            play.Hub("Sonadel");
            play.Say("I think you need weapons training.");
            // The option stays on offer while greyed out, and its reason gives the threshold of
            // 100 one-handed skill.
            Assert.StartsWith("Your one-handed weapon skill level must be 100 or higher", Play.GreyedReason("One-Handed weapon"));
            play.Say("That's all for today's training.");
            play.Say("Maybe we can meet again later.");
            play.Do("set skill OneHanded 100");
            play.Hub("Sonadel");
            play.Say("I think you need weapons training.");
            play.Say("One-Handed weapon");
            // One session raises her one-handed skill into the range 10 to 29.
            Assert.InRange(sonadel.GetSkillValue(DefaultSkills.OneHanded), 10, 29);
            play.Say("That's all for today's training.");
            // After one session, training is no longer offered during this visit.
            Assert.DoesNotContain("I think you need weapons training.", play.OptionTexts);
            play.Say("Maybe we can meet again later.");

            // In a scene where she has no agent, as she leads a party elsewhere, she is healed all the same.
            play.Do("wait 3", "lordparty Sonadel", "enter Ashford", "set hp 40 Sonadel", "scene");
            play.Hub("Sonadel");
            play.Say("You seem to be injured.");
            play.Say("Can I take a look myself?");
            // She gets the same 73 as in the scene where she had an agent.
            Assert.Equal(73, sonadel.HitPoints);
        }

        [Fact]
        public void TheBolderAnswerNeedsTheVirilePerkAndAnIntimateAnswerOnTheMapCanMakeHerPregnant()
        {
            using Play play = Play.Start();
            Hero sonadel = play.Partner("Sonadel");
            play.Do("leave", "set tier 5", "set gold 1000000", "set fief Greyhold", "set fief Redhaven");
            // Her treatment of the player's wounds; from the third one she offers more, where the bolder answer needs the perk.
            string Treat(string answer)
            {
                // Each call waits three days and starts from 50 hit points, so every call is a new
                // visit with a wound to treat.
                play.Do("wait 3", "set hp 50");
                play.Hub("Sonadel");
                play.Say("I was injured in a recent battle.");
                // The reason is read only when the longer-treatment option is offered.
                // GreyedReason gives null for an option that can be picked, which the check after
                // the perk relies on.
                string reason = play.OptionTexts.Contains("I need more treatment time than before.") ? Play.GreyedReason("I need more treatment time than before.") : null;
                play.Say(answer);
                play.Do("set hp 100");
                return reason;
            }

            Treat("I think I'll recover faster if you treat me yourself.");
            Treat("I think I'll recover faster if you treat me yourself.");
            // From the third treatment on, the bolder answer is offered but greyed out without the
            // perk.
            Assert.EndsWith("Requires Virile perk.", Treat("I was able to recover faster because you treated me yourself."));
            // The loop allows up to 40 more treatments and stops at the first pregnancy, so the
            // test does not assume that a single answer is enough.
            for (int treatment = 0; treatment < 40 && !sonadel.IsPregnant; treatment++)
            {
                Treat("I was able to recover faster because you treated me yourself.");
            }
            Assert.True(sonadel.IsPregnant);
            // The pregnancy behavior records the main hero as the father.
            Assert.Equal(Hero.MainHero, Campaign.Current.GetCampaignBehavior<PregnancyCampaignBehavior>().FatherOfChildOf(sonadel));
            Assert.Contains("Your companion Sonadel is pregnant with your baby.", play.Log);

            // Forty days matches the stub's PregnancyDurationInDays of 40, so the birth falls
            // inside this wait.
            play.Do("wait 40");
            Hero child = Assert.Single(sonadel.Children);
            Assert.Equal(Hero.MainHero, child.Father);
            Assert.False(sonadel.IsPregnant);

            play.Do("set perk Virile on");
            // With the perk, the longer-treatment option has no greyed reason and can be picked.
            Assert.Null(Treat("I need more treatment time than before."));
            // The longer treatment restores 33%, more than the 20% of the first answer.
            Assert.Contains("Your health has been restored by 33%.", play.Log);
        }
    }
}
