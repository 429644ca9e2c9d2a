/*
 * Handles relationship-state changes, pregnancy rolls and four repeatable care events for the hero
 * the player is talking with. The per-hero arrays (stage, times2, sit1 to sit4 and punishment) are
 * indexed by currentHeroNumber, while times5 is one timer shared by every care event and every
 * hero. Stage moves between -1, 0 and positive values through divorce, refuse, accept and
 * reSresult, and a positive stage unlocks the care events. Each event pairs bool checks (C1 for
 * timing and need, C2 and C3 for score gates) with result methods that reset times5. The R2 and R3
 * results also raise a sit counter, roll pregnancy into pmode and TempPregHero, add jealousy
 * points to other active partners and call WIC_Close.
 */
using System;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Settlements.Locations;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;
using TaleWorlds.LinQuick;
using TaleWorlds.MountAndBlade;
using TaleWorlds.CampaignSystem.Conversation;

namespace Women_In_Calradia
{
    partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// Both the relationship score (index 0) and the index 2 score must clear fixed thresholds.
        /// The random penalties used elsewhere are not applied here.
        /// </summary>
        bool begg()
        {
            // Example: scores of 50 and 15 pass, while 60 and 14 fail because both checks must
            // hold.
            if (currentHeroScore[0] >= 50 && currentHeroScore[2] >= 15 ) { return true; } else { return false; }
        }

        /// <summary>
        /// Ends the relationship with the current conversation hero. At stage 3 both Spouse links
        /// are cleared, the romance is set to FailedInCompatibility and -50 is passed to
        /// AlertMessage. Stages 1 and 2 only get a -30 alert, and any other stage gets no alert at
        /// all.
        /// </summary>
        void divorce()
        {
            if(stage[currentHeroNumber] == 3)
            {
                Hero.MainHero.Spouse = null;
                Hero.OneToOneConversationHero.Spouse = null;
                ChangeRomanticStateAction.Apply(Hero.MainHero, Hero.OneToOneConversationHero, Romance.RomanceLevelEnum.FailedInCompatibility);
                ZALVERO_Library.AlertMessage(-50, Hero.OneToOneConversationHero);
            }
            else if(stage[currentHeroNumber] == 1 || stage[currentHeroNumber] == 2)
            {
                ZALVERO_Library.AlertMessage(-30, Hero.OneToOneConversationHero);
            }
            // times2 is stamped in every branch, even when no alert was shown. Together with stage
            // -1 this starts the six-day wait that restoreF and restoreS check.
            times2[currentHeroNumber] = CampaignTime.Now;
            stage[currentHeroNumber] = -1;
        }

        /// <summary>
        /// True once more than six days have passed since times2, the hero is at stage -1 and score
        /// index 2 is negative. When the time and stage checks pass, exactly one of restoreF and
        /// restoreS is true, because they differ only in the sign of score index 2. For example, -1
        /// selects this method and 0 selects restoreS.
        /// </summary>
        bool restoreF()
        {
            if(times2[currentHeroNumber].ElapsedDaysUntilNow > 6 && stage[currentHeroNumber] == -1 && currentHeroScore[2] < 0) { return true; } else { return false; }
        }

        /// <summary>
        /// Same wait and stage test as restoreF, but for a score index 2 of zero or more.
        /// </summary>
        bool restoreS()
        {
            if (times2[currentHeroNumber].ElapsedDaysUntilNow > 6 && stage[currentHeroNumber] == -1 && currentHeroScore[2] >= 0) { return true; } else { return false; }
        }

        /// <summary>
        /// A failed reconciliation passes -5 to AlertMessage and leaves stage at -1. Restamping
        /// times2 means another six days must pass before either restore check can succeed again.
        /// </summary>
        void reFresult()
        {
            ZALVERO_Library.AlertMessage(-5, Hero.OneToOneConversationHero);
            times2[currentHeroNumber] = CampaignTime.Now;
        }
        /// <summary>
        /// A successful reconciliation returns the hero to stage 0. The fresh times2 stamp also
        /// delays shecomefirst, which needs more than six days at stage 0.
        /// </summary>
        void reSresult()
        {
            stage[currentHeroNumber] = 0;
            times2[currentHeroNumber] = CampaignTime.Now;
        }

        bool shecomefirst()
        {
            // She only proposes to an unmarried male player, after 6 days at stage 0, when both
            // scores exceed their random penalties by 30 and 10.
            if (Hero.MainHero.IsFemale) { return false; }
            if(Hero.MainHero.Spouse != null) { return false; }
            else if (times2[currentHeroNumber].ElapsedDaysUntilNow > 6 && stage[currentHeroNumber] == 0 && currentHeroScore[0] - randomScorePenalty >= 30 && currentHeroScore[2] - randomRelationPenalty >= 10)
            {
                // Any index with a positive stage blocks the proposal, the current hero's
                // included. As a result she only offers while no hero in the stage array is at an
                // active stage.
                for(int i = 0; i < stage.Length; ++i) { if (stage[i] > 0) { return false; } }
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Moves the hero to stage 1, the lowest positive stage, which every care event's C1 check
        /// requires. It also passes +5 to AlertMessage and restamps times2.
        /// </summary>
        void accept()
        {
            stage[currentHeroNumber] = 1;
            ZALVERO_Library.AlertMessage(5, Hero.OneToOneConversationHero);
            times2[currentHeroNumber] = CampaignTime.Now;
        }

        /// <summary>
        /// Sets stage -1 with a -10 alert. The fresh times2 stamp means restoreF or restoreS can
        /// only pass after six more days.
        /// </summary>
        void refuse()
        {
            stage[currentHeroNumber] = -1;
            ZALVERO_Library.AlertMessage(-10, Hero.OneToOneConversationHero);
            times2[currentHeroNumber] = CampaignTime.Now;
        }

        /// <summary>
        /// WIC_Normal, WIC_Virile and WIC_100 share one shape: the out text is filled with the
        /// conversation hero's name, and the bool decides whether the option is available.
        /// WIC_Normal and WIC_100 return true unconditionally.
        /// </summary>
        bool WIC_Normal(out TextObject text)
        {
            text = new TextObject("{=mfywicsm45}{Hero} has a chance to conceive your child.");
            text.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            return true;
        }

        bool WIC_Virile(out TextObject text)
        {
            bool result = true;
            // Only the Virile perk decides the result. The text, which names the requirement, is
            // built whether or not the check passes.
            if (Hero.MainHero.GetPerkValue(DefaultPerks.Charm.Virile)) { result = true; } else { result = false; }
            text = new TextObject("{=mfywicsm46}{Hero} has a better chance to conceive your child. Requires Virile perk.");
            text.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            return result;
        }

        bool WIC_100(out TextObject text)
        {
            text = new TextObject("{=mfywicsm66}{Hero} will definitely be pregnant with your child.");
            text.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            return true;
        }
        /// <summary>
        /// Rolls a one-in-tempRan pregnancy chance for a female conversation hero who is not
        /// already pregnant. pmode is cleared first, so a skipped or failed roll leaves 0 rather
        /// than a result from an earlier call. On success the hero is kept in TempPregHero with
        /// pmode 1.
        /// </summary>
        void Pregnant()
        {
            pmode = 0;
            if (Hero.OneToOneConversationHero != null)
            {
                if (Hero.OneToOneConversationHero.IsFemale && !Hero.OneToOneConversationHero.IsPregnant)
                {
                    int tempRan = 5;
                    // Age bands traced: 22 gives 4 (25%), 27 stays 5 (20%), 32 gives 6 and 40
                    // gives 8 (12.5%). An age of exactly 18 or less, or of 50 or more, falls to
                    // the last branch and reaches 105.
                    if (Hero.OneToOneConversationHero.Age > 18f && Hero.OneToOneConversationHero.Age < 25f) { tempRan -= 1; }
                    else if (Hero.OneToOneConversationHero.Age >= 25f && Hero.OneToOneConversationHero.Age < 30f) { ; }
                    else if (Hero.OneToOneConversationHero.Age >= 30f && Hero.OneToOneConversationHero.Age < 35f) { tempRan += 1; }
                    else if (Hero.OneToOneConversationHero.Age >= 35f && Hero.OneToOneConversationHero.Age < 50f) { tempRan += 3; }
                    else { tempRan += 100; }

                    // The tempRan < 100 test turns the 105 case into no chance at all.
                    // random.Next(n) returns 0 to n-1, so it equals 0 with probability 1/n.
                    if (tempRan < 100 && random.Next(tempRan) == 0)
                    {
                        TempPregHero = Hero.OneToOneConversationHero;
                        pmode = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same age bands as Pregnant but a base of 3, which gives better odds. Traced: 22
        /// gives 2 (50%), 27 gives 3, 32 gives 4 and 40 gives 6. Outside the range above 18 and
        /// below 50 there is still no chance.
        /// </summary>
        void PregnantH()
        {
            pmode = 0;
            if (Hero.OneToOneConversationHero != null)
            {
                if (Hero.OneToOneConversationHero.IsFemale && !Hero.OneToOneConversationHero.IsPregnant)
                {
                    int tempRan = 3;
                    if (Hero.OneToOneConversationHero.Age > 18f && Hero.OneToOneConversationHero.Age < 25f) { tempRan -= 1; }
                    else if (Hero.OneToOneConversationHero.Age >= 25f && Hero.OneToOneConversationHero.Age < 30f) { ; }
                    else if (Hero.OneToOneConversationHero.Age >= 30f && Hero.OneToOneConversationHero.Age < 35f) { tempRan += 1; }
                    else if (Hero.OneToOneConversationHero.Age >= 35f && Hero.OneToOneConversationHero.Age < 50f) { tempRan += 3; }
                    else { tempRan += 100; }

                    if (tempRan < 100 && random.Next(tempRan) == 0)
                    {
                        TempPregHero = Hero.OneToOneConversationHero;
                        pmode = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Healing event for the player. It needs more than two days on the shared times5 timer, a
        /// positive stage for this hero and the player at or below 75% health.
        /// </summary>
        bool WIC10_C1()
        {
            if (times5.ElapsedDaysUntilNow > 2 && stage[currentHeroNumber] > 0)
            {
                // The float cast keeps integer division from turning every ratio below one into
                // zero. Example: 60 of 80 hit points gives 0.75 and passes, while 61 gives about
                // 0.76 and fails.
                float tempNum = (float)Hero.MainHero.HitPoints / Hero.MainHero.MaxHitPoints;
                if (tempNum <= 0.75) { return true; } else { return false; }
            }
            else { return false; }
        }

        bool WIC10_C2()
        {
            // The random penalties are subtracted before comparing. Example: a score of 50 with a
            // penalty of 10 leaves 40, which clears the 35 bar.
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { return true; } else { return false; }
        }

        bool WIC10_C3()
        {
            // Besides the higher score bars, sit1 must be above 1; WIC10_R2 and WIC10_R3 each add
            // one to it.
            if (sit1[currentHeroNumber] > 1 && currentHeroScore[0] - randomScorePenalty >= 50 && currentHeroScore[2] - randomRelationPenalty >= 10) { return true; } else { return false; }
        }

        /// <summary>
        /// Uses the same test as WIC10_C2, so the -2 alert only follows when that option was
        /// available. times5 is reset either way, which delays every care event because all of them
        /// read it.
        /// </summary>
        void WIC10_R1()
        {
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { ZALVERO_Library.AlertMessage(-2, Hero.OneToOneConversationHero); }
            times5 = CampaignTime.Now;
        }

        void WIC10_R2()
        {
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm34}Your health has been restored by 20%.").ToString()));
            // In a mission the main agent's health is set directly; otherwise Hero.Heal is used.
            // The new value starts from the hero's HitPoints. Example: 100 maximum and 50 current
            // give min(100, 50 + 20) = 70. Integer division drops the remainder, so a maximum of
            // 99 restores 19.
            if (Mission.Current != null) 
            {
                int tempHealth = Math.Min(Hero.MainHero.MaxHitPoints, Hero.MainHero.HitPoints + Hero.MainHero.MaxHitPoints / 5);
                Mission.Current.MainAgent.Health = tempHealth; 
            }
            else { Hero.MainHero.Heal(Hero.MainHero.MaxHitPoints / 5, false); }
            sit1[currentHeroNumber] += 1;
            // The counter is capped at 10; WIC10_C3 only needs it above 1.
            if (sit1[currentHeroNumber] > 10) { sit1[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            // Rolls with the base odds; pmode and TempPregHero hold the outcome afterwards.
            Pregnant();
            // The loop walks 15 fixed indices, so stage and punishment must hold at least 15
            // entries.
            for (int i = 0; i < 15; ++i) 
            {
                if (stage[i] > 0 && i != currentHeroNumber) 
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    // Each other active partner (stage above zero, not this one, not listed in
                    // deactiveheroes) rolls for one jealousy point: 1 in 5 when Inventory[3] is
                    // non-zero, otherwise 1 in 4. If the merchant behavior lookup throws, the 1 in
                    // 4 chance is used.
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(5) == 0) { punishment[i] += 1; } } else { if (random.Next(4) == 0) { punishment[i] += 1; } } } catch { if (random.Next(4) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }

        /// <summary>
        /// Stronger version of WIC10_R2. It passes +3 to AlertMessage, restores a third of maximum
        /// health (a maximum of 90 gives 30) and calls PregnantH for better odds. sit1 and times5
        /// are updated the same way.
        /// </summary>
        void WIC10_R3()
        {
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm35}Your health has been restored by 33%.").ToString()));
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm29}She seems to like.").ToString()));
            ZALVERO_Library.AlertMessage(3, Hero.OneToOneConversationHero);
            if (Mission.Current != null) {
                int tempHealth = Math.Min(Hero.MainHero.MaxHitPoints, Hero.MainHero.HitPoints + Hero.MainHero.MaxHitPoints / 3);
                Mission.Current.MainAgent.Health = tempHealth;
            }
            else { Hero.MainHero.Heal(Hero.MainHero.MaxHitPoints / 3, false); }
            sit1[currentHeroNumber] += 1;
            if (sit1[currentHeroNumber] > 10) { sit1[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            PregnantH();
            for (int i = 0; i < 15; ++i)
            {
                if (stage[i] > 0 && i != currentHeroNumber)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    // The jealousy roll is one step harsher than after the lighter option: 1 in 4
                    // when Inventory[3] is non-zero, otherwise 1 in 3, and 1 in 3 if the lookup
                    // throws.
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(4) == 0) { punishment[i] += 1; } } else { if (random.Next(3) == 0) { punishment[i] += 1; } } } catch { if (random.Next(3) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }

        /// <summary>
        /// Mirrors WIC10_C1 but reads the conversation hero's own Hero hit points, with the same
        /// two-day times5 wait and 75% bar.
        /// </summary>
        bool WIC11_C1()
        {
            if (times5.ElapsedDaysUntilNow > 2 && stage[currentHeroNumber] > 0)
            {
                float tempNum = (float)Hero.OneToOneConversationHero.HitPoints / Hero.OneToOneConversationHero.MaxHitPoints;
                if (tempNum <= 0.75) { return true; } else { return false; }
            }
            else { return false; }
        }

        bool WIC11_C2()
        {
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { return true; } else { return false; }
        }

        bool WIC11_C3()
        {
            // Uses sit2, which WIC11_R2 and WIC11_R3 raise. It is kept separate from the
            // player-healing counter sit1.
            if (sit2[currentHeroNumber] > 1 && currentHeroScore[0] - randomScorePenalty >= 50 && currentHeroScore[2] - randomRelationPenalty >= 10) { return true; } else { return false; }
        }

        void WIC11_R1()
        {
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { ZALVERO_Library.AlertMessage(-2, Hero.OneToOneConversationHero); }
            times5 = CampaignTime.Now;
        }

        void WIC11_R2()
        {
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm37}Her health has been restored by 33%.").ToString()));
            if (Mission.Current != null && Mission.Current.Agents.Exists(agent => agent.GetScriptedFlags() == Agent.AIScriptedFrameFlags.InConversation)) {
                // The new value starts from her Hero HitPoints rather than the agent's current
                // health. Example: 90 maximum and 40 current give min(90, 40 + 30) = 70.
                int tempHealth = Math.Min(Hero.OneToOneConversationHero.MaxHitPoints, Hero.OneToOneConversationHero.HitPoints + Hero.OneToOneConversationHero.MaxHitPoints / 3);
                // The healed agent is the first agent whose scripted flags equal InConversation
                // exactly. If none matches, she is healed as outside a mission.
                Mission.Current.Agents.Find(agent => agent.GetScriptedFlags() == Agent.AIScriptedFrameFlags.InConversation).Health = tempHealth;
            }
            else{ Hero.OneToOneConversationHero.Heal(Hero.OneToOneConversationHero.MaxHitPoints / 3, false); }
            // sit2 is capped at 10 like sit1. A base-odds pregnancy roll and the one-in-five or
            // one-in-four jealousy roll follow.
            sit2[currentHeroNumber] += 1;
            if (sit2[currentHeroNumber] > 10) { sit2[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            Pregnant();
            for (int i = 0; i < 15; ++i)
            {
                if (stage[i] > 0 && i != currentHeroNumber)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(5) == 0) { punishment[i] += 1; } } else { if (random.Next(4) == 0) { punishment[i] += 1; } } } catch { if (random.Next(4) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }

        /// <summary>
        /// Restores half of her maximum health: 80 maximum and 30 current give min(80, 70) = 70 in
        /// a mission. The 50% text is built first but shown only after the liking message and the
        /// +3 alert.
        /// </summary>
        void WIC11_R3()
        {
            string tempstring = new TextObject("{=mfywicsm38}Her health has been restored by 50%.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm29}She seems to like.").ToString()));
            ZALVERO_Library.AlertMessage(3, Hero.OneToOneConversationHero);
            InformationManager.DisplayMessage(new InformationMessage(tempstring));
            if (Mission.Current != null && Mission.Current.Agents.Exists(agent => agent.GetScriptedFlags() == Agent.AIScriptedFrameFlags.InConversation)) {
                int tempHealth = Math.Min(Hero.OneToOneConversationHero.MaxHitPoints, Hero.OneToOneConversationHero.HitPoints + Hero.OneToOneConversationHero.MaxHitPoints / 2);
                Mission.Current.Agents.Find(agent => agent.GetScriptedFlags() == Agent.AIScriptedFrameFlags.InConversation).Health = tempHealth;
            }
            else { Hero.OneToOneConversationHero.Heal(Hero.OneToOneConversationHero.MaxHitPoints / 2, false); }
            sit2[currentHeroNumber] += 1;
            if (sit2[currentHeroNumber] > 10) { sit2[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            PregnantH();
            for (int i = 0; i < 15; ++i)
            {
                if (stage[i] > 0 && i != currentHeroNumber)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(4) == 0) { punishment[i] += 1; } } else { if (random.Next(3) == 0) { punishment[i] += 1; } } } catch { if (random.Next(3) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }
        
        /// <summary>
        /// Passes when the player's Medicine skill is 60 or more. The text naming that requirement
        /// is set whether or not the check passes.
        /// </summary>
        bool WIC11_C4(out TextObject text)
        {
            bool result = false;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Medicine) >= 60) { result = true; } else { result = false; }
            text = new TextObject("{=mfywicsm47}Medicine skill is required at least 60.");
            return result;
        }

        /// <summary>
        /// Stamina event. It waits more than three days on times5, one day longer than the other
        /// events, and needs a positive stage, a current settlement and crafting stamina at or
        /// below 75% of maximum.
        /// </summary>
        bool WIC12_C1()
        {
            CraftingCampaignBehavior crafting = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();
            if (times5.ElapsedDaysUntilNow > 3 && stage[currentHeroNumber] > 0 && Hero.MainHero.CurrentSettlement != null)
            {
                // The float cast prevents integer division; 75 of 100 stamina gives 0.75 and
                // passes.
                float tempNum = (float)crafting.GetHeroCraftingStamina(Hero.MainHero) / crafting.GetMaxHeroCraftingStamina(Hero.MainHero);
                if (tempNum <= 0.75) { return true; } else { return false; }
            }
            else { return false; }
        }

        bool WIC12_C2()
        {
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { return true; } else { return false; }
        }

        bool WIC12_C3()
        {
            // Uses sit3, which only the stamina results in this class raise.
            if (sit3[currentHeroNumber] > 1 && currentHeroScore[0] - randomScorePenalty >= 50 && currentHeroScore[2] - randomRelationPenalty >= 10) { return true; } else { return false; }
        }

        void WIC12_R1()
        {
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { ZALVERO_Library.AlertMessage(-2, Hero.OneToOneConversationHero); }
            times5 = CampaignTime.Now;
        }

        void WIC12_R2()
        {
            CraftingCampaignBehavior crafting = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm40}Your stamina has been restored by 33%.").ToString()));
            // Stamina rises by a third of maximum and is capped at that maximum. Example: 300
            // maximum and 100 current give min(300, 100 + 100) = 200.
            crafting.SetHeroCraftingStamina(Hero.MainHero, (int)Math.Min(crafting.GetMaxHeroCraftingStamina(Hero.MainHero), crafting.GetHeroCraftingStamina(Hero.MainHero) + crafting.GetMaxHeroCraftingStamina(Hero.MainHero) / 3));
            sit3[currentHeroNumber] += 1;
            if (sit3[currentHeroNumber] > 10) { sit3[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            Pregnant();
            for (int i = 0; i < 15; ++i)
            {
                if (stage[i] > 0 && i != currentHeroNumber)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(5) == 0) { punishment[i] += 1; } } else { if (random.Next(4) == 0) { punishment[i] += 1; } } } catch { if (random.Next(4) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }

        /// <summary>
        /// Restores half of maximum stamina (300 maximum and 200 current are capped at 300). It
        /// also gives +3, calls PregnantH and uses the one-in-four or one-in-three jealousy roll,
        /// with sit3 updated as in WIC12_R2.
        /// </summary>
        void WIC12_R3()
        {
            CraftingCampaignBehavior crafting = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm41}Your stamina has been restored by 50%.").ToString()));
            InformationManager.DisplayMessage(new InformationMessage(new TextObject("{=mfywicsm29}She seems to like.").ToString()));
            ZALVERO_Library.AlertMessage(3, Hero.OneToOneConversationHero);
            crafting.SetHeroCraftingStamina(Hero.MainHero, (int)Math.Min(crafting.GetMaxHeroCraftingStamina(Hero.MainHero), crafting.GetHeroCraftingStamina(Hero.MainHero) + crafting.GetMaxHeroCraftingStamina(Hero.MainHero) / 2));
            sit3[currentHeroNumber] += 1;
            if (sit3[currentHeroNumber] > 10) { sit3[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            PregnantH();
            for (int i = 0; i < 15; ++i)
            {
                if (stage[i] > 0 && i != currentHeroNumber)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(4) == 0) { punishment[i] += 1; } } else { if (random.Next(3) == 0) { punishment[i] += 1; } } } catch { if (random.Next(3) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }

        /// <summary>
        /// Hunting event. It needs more than two days on times5, a positive stage, the player
        /// outside any settlement (the opposite of WIC12_C1) and party food lasting 10 days or
        /// fewer. The hero must also have 50 or more in any one of Bow, Crossbow, Throwing or
        /// Scouting.
        /// </summary>
        bool WIC13_C1()
        {
            if (times5.ElapsedDaysUntilNow > 2 && stage[currentHeroNumber] > 0 && Hero.MainHero.CurrentSettlement == null)
            {
                if (MobileParty.MainParty.GetNumDaysForFoodToLast() <= 10)
                {
                    if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Bow) >= 50 || Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Crossbow) >= 50 || Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Throwing) >= 50 || Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Scouting) >= 50) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        bool WIC13_C2()
        {
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { return true; } else { return false; }
        }

        bool WIC13_C3()
        {
            if (sit4[currentHeroNumber] > 1 && currentHeroScore[0] - randomScorePenalty >= 50 && currentHeroScore[2] - randomRelationPenalty >= 10) { return true; } else { return false; }
        }

        /// <summary>
        /// Unlike the other R1 methods this one still yields meat, and more of it than WIC13_R2. It
        /// does not raise sit4, roll pregnancy or call WIC_Close.
        /// </summary>
        void WIC13_R1()
        {
            TextObject tempText = new TextObject("{=mfywicsm42}{Number} pieces of meat have been added to your inventory.");
            int num = 0;
            // random.Next's upper bound is exclusive. Score index 5 of 2 or less gives 4 to 7
            // pieces, 3 to 6 gives 8 to 14, and above 6 gives 20 to 29.
            if (currentHeroScore[5] <= 2) { num = random.Next(4, 8); }
            else if(currentHeroScore[5] > 2 && currentHeroScore[5] <= 6) { num = random.Next(8, 15); }
            else { num = random.Next(20, 30); }
            tempText.SetTextVariable("Number", num);
            InformationManager.DisplayMessage(new InformationMessage(tempText.ToString()));
            // The item is looked up by the id meat, and the same num that appears in the message
            // is added to the party roster.
            PartyBase.MainParty.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("meat"), num);
            if (currentHeroScore[0] - randomScorePenalty >= 35 && currentHeroScore[2] - randomRelationPenalty >= 5) { ZALVERO_Library.AlertMessage(-2, Hero.OneToOneConversationHero); }
            times5 = CampaignTime.Now;
        }

        /// <summary>
        /// Gives smaller meat yields by the same score index 5 bands: 3 to 5, 5 to 9 or 10 to 14
        /// pieces. It then raises sit4 to at most 10, rolls pregnancy with the base odds and
        /// applies the one-in-five or one-in-four jealousy roll.
        /// </summary>
        void WIC13_R2()
        {
            TextObject tempText = new TextObject("{=mfywicsm42}{Number} pieces of meat have been added to your inventory.");
            int num = 0;
            if (currentHeroScore[5] <= 2) { num = random.Next(3, 6); }
            else if (currentHeroScore[5] > 2 && currentHeroScore[5] <= 6) { num = random.Next(5, 10); }
            else { num = random.Next(10, 15); }
            tempText.SetTextVariable("Number", num);
            InformationManager.DisplayMessage(new InformationMessage(tempText.ToString()));
            PartyBase.MainParty.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("meat"), num);
            sit4[currentHeroNumber] += 1;
            if (sit4[currentHeroNumber] > 10) { sit4[currentHeroNumber] = 10; }
            times5 = CampaignTime.Now;
            Pregnant();
            for (int i = 0; i < 15; ++i)
            {
                if (stage[i] > 0 && i != currentHeroNumber)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty()) { if (deactiveheroes.Contains(i)) { continue; } }
                    try { if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { if (random.Next(5) == 0) { punishment[i] += 1; } } else { if (random.Next(4) == 0) { punishment[i] += 1; } } } catch { if (random.Next(4) == 0) { punishment[i] += 1; } }
                    continue;
                }
            }
            WIC_Close();
        }
    }
}
