/*
 * Dialogue condition and consequence methods for five companion scenes in the campaign behavior:
 * healing the player, healing the conversation partner, restoring crafting stamina, hunting for
 * food, and training together in combat. Each scene follows the same pattern. A C1 check gates the
 * scene on a cooldown timer (times5 or times6) and on game state. C2, C2ISM and C3 gate the answer
 * options on bonus[0], bonus[2] and a per-companion counter. The R methods apply the effects, bump
 * the counter, may call a pregnancy routine, and may raise punishment for the other companions.
 * All methods read shared fields indexed by iswho, so that field must already point at the current
 * conversation partner's slot before any of them run.
 */
using System;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
using TaleWorlds.ObjectSystem;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Sets pmode to 1 or 0 from a random roll weighted by the female conversation partner's
        /// age. Callers read pmode after this returns.
        /// </summary>
        private void PregnantH()
        {
            // pmode is cleared first, so every early exit (no partner, male, already pregnant,
            // out-of-range age) leaves it at 0 rather than at a value from an earlier call.
            pmode = 0;
            if (Hero.OneToOneConversationHero != null)
            {
                if (Hero.OneToOneConversationHero.IsFemale == true)
                {
                    if (Hero.OneToOneConversationHero.IsPregnant == false)
                    {
                        int target = 3;
                        // Age bands give a 1-in-target chance. Above 18 and under 25: target 2, so
                        // 1 in 2. From 25 to under 35: target 3, so 1 in 3. From 35 to under 50:
                        // target 5, so 1 in 5. Any other age, including exactly 18 or 50 and over,
                        // gives 103.
                        if (Hero.OneToOneConversationHero.Age > 18 && Hero.OneToOneConversationHero.Age < 25) { target--; }
                        else if (Hero.OneToOneConversationHero.Age >= 25 && Hero.OneToOneConversationHero.Age < 35) { }
                        else if (Hero.OneToOneConversationHero.Age >= 35 && Hero.OneToOneConversationHero.Age < 50) { target += 2; }
                        else { target += 100; }

                        // A target of 100 or more marks the out-of-range ages, and no roll is made
                        // for them.
                        if (target >= 100) { }
                        else
                        {
                            // random.Next(target) returns a value from 0 to target-1, so exactly
                            // one outcome out of target sets pmode.
                            int result = random.Next(target);
                            if (result == 0)
                            {
                                pmode = 1;
                            }
                        }
                    }
                }
            }
        }


        #region Talk 10
        /* ---------------------- SCENE 10 ---------------------   
         * 
         * Wounded and need heal
        */
        private bool WIC10_C1()
        {
            // Scene 10 needs more than 2 days since times5 was last reset, a positive stage for
            // this companion, and the player inside a settlement.
            if (times5.ElapsedDaysUntilNow > 2 && stage[iswho] > 0)
            {
                if (Hero.MainHero.CurrentSettlement != null)
                {
                    // The float cast keeps the division from truncating to 0. For example, 30 of
                    // 50 HP gives 0.6, which still passes the 0.6 threshold.
                    var hp = (float)Hero.MainHero.CharacterObject.HitPoints / Hero.MainHero.CharacterObject.MaxHitPoints();
                    if (hp <= 0.6) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC10_C2()
        {
            // Unlocks the middle option when bonus[0] is at least 35 and bonus[2] is at least 5.
            if (bonus[0] >= 35)
            {
                if (bonus[2] >= 5) { return true; }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC10_C2ISM()
        {
            // Same thresholds as WIC10_C2, with the added requirement that a mission is running.
            // This lets a separate option be offered inside a mission.
            if (Mission.Current != null)
            {
                if (bonus[0] >= 35)
                {
                    if (bonus[2] >= 5) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC10_C3()
        {
            // The top option needs sit1 for this companion above 1, meaning at least two earlier
            // completions of scene 10 through R2 or R3, plus the higher thresholds of 50 and 10.
            if (sit1[iswho] > 1)
            {
                if (bonus[0] >= 50)
                {
                    if (bonus[2] >= 10) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// When bonus[0] is at least 40 and bonus[2] is at least 7, this calls AlertMessage with
        /// -5. Below those values, only the timer is reset.
        /// </summary>
        private void WIC10_R1()
        {
            if (bonus[0] >= 40)
            {
                if (bonus[2] >= 7)
                {
                    AlertMessage(-5, Hero.OneToOneConversationHero);
                }
            }
            // The cooldown restarts here too, so WIC10_C1 stays false for the next 2 days
            // whichever branch ran.
            times5 = CampaignTime.Now;
        }

        private void WIC10_R2()
        {
            var trext = new TextObject("{=mfywicsm34}Your health has been restored by 20%.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext));
            // Integer division: MaxHitPoints 100 heals 20, and 104 also heals 20 because the
            // remainder is dropped.
            Hero.MainHero.Heal(Hero.MainHero.CharacterObject.MaxHitPoints() / 5, false);
            sit1[iswho]++;
            // sit1 is clamped to 10, so repeated healing cannot grow the counter without bound.
            // WIC10_C3 only needs it above 1.
            if (sit1[iswho] > 10) { sit1[iswho] = 10; }
            times5 = CampaignTime.Now;

            // R2 calls Pregnant(), while R3 calls PregnantH(). The two options therefore use
            // different routines.
            Pregnant();
            // One chance in 4 (only a roll of 0) triggers the punishment pass over the other
            // companions.
            int fail = random.Next(4);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        // The nested checks amount to this: increment punishment[i] unless
                        // deactiveheroes exists, is non-empty and contains i. A null or empty list
                        // punishes every eligible slot among indices 0 to 13.
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            // The conversation is closed through WIC_Close only on the campaign map. Inside a
            // mission it is left open.
            if (Mission.Current == null) { WIC_Close(); }
        }

        /// <summary>
        /// Compared with R2, this option heals more, calls AlertMessage with +3, uses PregnantH,
        /// and doubles the punishment chance to 1 in 2.
        /// </summary>
        private void WIC10_R3()
        {
            var trext = new TextObject("{=mfywicsm35}Your health has been restored by 33%.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext));
            var trext2 = new TextObject("{=mfywicsm29}She seems to like.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext2));
            AlertMessage(3, Hero.OneToOneConversationHero);
            // MaxHitPoints 100 / 3 heals 33, which matches the 33% message after truncation.
            Hero.MainHero.Heal(Hero.MainHero.CharacterObject.MaxHitPoints() / 3, false);
            sit1[iswho]++;
            if (sit1[iswho] > 10) { sit1[iswho] = 10; }
            times5 = CampaignTime.Now;

            // PregnantH only sets pmode here. Nothing in this method reads pmode afterwards.
            PregnantH();
            // A roll of 0 out of 2 gives a 50% chance of punishing the other active companions.
            int fail = random.Next(2);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }


        #endregion

        #region Talk 11
        /* ---------------------- SCENE 11 ---------------------   
         * 
         * Person wounded and need heal
        */
        private bool WIC11_C1()
        {
            // Scene 11 shares times5 with scenes 10 and 13, so completing any of them delays the
            // others as well.
            if (times5.ElapsedDaysUntilNow > 2 && stage[iswho] > 0)
            {
                if (Hero.MainHero.CurrentSettlement != null)
                {
                    var hp = (float)Hero.MainHero.CharacterObject.HitPoints / Hero.MainHero.CharacterObject.MaxHitPoints();
                    if (hp >= 0.8)
                    {
                        // The player must be at 80% HP or more while the conversation partner is
                        // below 50%. For example, 40 of 100 gives 0.4 and qualifies.
                        var hpother = (float)Hero.OneToOneConversationHero.CharacterObject.HitPoints / Hero.OneToOneConversationHero.CharacterObject.MaxHitPoints();
                        if (hpother < 0.5) { return true; }
                        else { return false; }
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Same option thresholds as scene 10 (35 and 5).
        /// </summary>
        private bool WIC11_C2()
        {
            if (bonus[0] >= 35)
            {
                if (bonus[2] >= 5) { return true; }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC11_C2ISM()
        {
            if (Mission.Current != null)
            {
                if (bonus[0] >= 35)
                {
                    if (bonus[2] >= 5) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Uses sit2, the scene-11 counter, so progress in healing the partner is tracked apart
        /// from healing the player.
        /// </summary>
        private bool WIC11_C3()
        {
            if (sit2[iswho] > 1)
            {
                if (bonus[0] >= 50)
                {
                    if (bonus[2] >= 10) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// The conditional AlertMessage(-5) and the times5 reset are identical to WIC10_R1.
        /// </summary>
        private void WIC11_R1()
        {
            if (bonus[0] >= 40)
            {
                if (bonus[2] >= 7)
                {
                    AlertMessage(-5, Hero.OneToOneConversationHero);
                }
            }
            times5 = CampaignTime.Now;
        }

        private void WIC11_R2()
        {
            var trext = new TextObject("{=mfywicsm37}Her health has been restored by 33%.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext));
            // Heals the conversation partner, not the player, by a third of her max HP. For
            // example, 90 / 3 = 30.
            Hero.OneToOneConversationHero.Heal(Hero.OneToOneConversationHero.CharacterObject.MaxHitPoints() / 3, false);
            sit2[iswho]++;
            if (sit2[iswho] > 10) { sit2[iswho] = 10; }
            times5 = CampaignTime.Now;

            // Same follow-up as WIC10_R2: Pregnant(), a 1-in-4 punishment roll, and closing the
            // conversation outside a mission.
            Pregnant();
            int fail = random.Next(4);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }

        /// <summary>
        /// The "likes it" message is shown before the 50% heal message, the reverse of the order in
        /// the other R3 methods.
        /// </summary>
        private void WIC11_R3()
        {
            var trext = new TextObject("{=mfywicsm38}Her health has been restored by 50%.").ToString();
            var trext2 = new TextObject("{=mfywicsm29}She seems to like.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext2));
            AlertMessage(3, Hero.OneToOneConversationHero);
            InformationManager.DisplayMessage(new InformationMessage(trext));
            // Heals half of the partner's max HP with integer division. For example, 75 / 2 = 37.
            Hero.OneToOneConversationHero.Heal(Hero.OneToOneConversationHero.CharacterObject.MaxHitPoints() / 2, false);
            sit2[iswho]++;
            if (sit2[iswho] > 10) { sit2[iswho] = 10; }
            times5 = CampaignTime.Now;

            PregnantH();
            int fail = random.Next(2);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }

        /// <summary>
        /// Gates an option on the player's Medicine skill being at least 60.
        /// </summary>
        private bool WIC11_C4(out TextObject text)
        {
            bool state;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Medicine) >= 60)
            {
                state = true;
            }
            else
            {
                state = false;
            }
            // The text is assigned on both outcomes, as an out parameter must be, so callers
            // always get the requirement message.
            text = new TextObject("{=mfywicsm47}Medicine skill is required at least 60.", null);
            return state;
        }

        #endregion

        #region Talk 12
        /* ---------------------- SCENE 12 ---------------------   
         * 
         * Stamina low
        */
        private bool WIC12_C1()
        {
            // The crafting behavior is fetched before the cooldown check. It supplies both current
            // and max stamina for the ratio below.
            var models = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();
            // Scene 12 waits more than 3 days on times5, one day longer than scenes 10, 11 and 13.
            if (times5.ElapsedDaysUntilNow > 3 && stage[iswho] > 0)
            {
                if (Hero.MainHero.CurrentSettlement != null)
                {
                    // Float ratio of current to max crafting stamina. For example, 140 of 300
                    // gives about 0.47, which is below 0.5 and passes.
                    var stamina = (float)models.GetHeroCraftingStamina(Hero.MainHero) / models.GetMaxHeroCraftingStamina(Hero.MainHero);
                    if (stamina < 0.5)
                    {
                        return true;
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Same option thresholds as scenes 10 and 11.
        /// </summary>
        private bool WIC12_C2()
        {
            if (bonus[0] >= 35)
            {
                if (bonus[2] >= 5) { return true; }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC12_C2ISM()
        {
            if (Mission.Current != null)
            {
                if (bonus[0] >= 35)
                {
                    if (bonus[2] >= 5) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Uses sit3, the scene-12 counter, with the same 50/10 thresholds as the other C3 checks.
        /// </summary>
        private bool WIC12_C3()
        {
            if (sit3[iswho] > 1)
            {
                if (bonus[0] >= 50)
                {
                    if (bonus[2] >= 10) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// The conditional AlertMessage(-5) and the times5 reset match the other R1 methods.
        /// </summary>
        private void WIC12_R1()
        {
            if (bonus[0] >= 40)
            {
                if (bonus[2] >= 7)
                {
                    AlertMessage(-5, Hero.OneToOneConversationHero);
                }
            }
            times5 = CampaignTime.Now;
        }

        private void WIC12_R2()
        {
            var models = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();
            var trext = new TextObject("{=mfywicsm40}Your stamina has been restored by 33%.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext));
            // Adds a third of max stamina to the current value with integer division. For example,
            // with current 100 and max 300 the new value is 100 + 100 = 200. No clamp to max is
            // applied in this call.
            models.SetHeroCraftingStamina(Hero.MainHero, models.GetHeroCraftingStamina(Hero.MainHero) + models.GetMaxHeroCraftingStamina(Hero.MainHero) / 3);
            sit3[iswho]++;
            if (sit3[iswho] > 10) { sit3[iswho] = 10; }
            times5 = CampaignTime.Now;

            Pregnant();
            int fail = random.Next(4);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }

        private void WIC12_R3()
        {
            var models = Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>();
            var trext = new TextObject("{=mfywicsm41}Your stamina has been restored by 50%.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext));
            var trext2 = new TextObject("{=mfywicsm29}She seems to like.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext2));
            AlertMessage(3, Hero.OneToOneConversationHero);
            // Adds half of max stamina. For example, with current 100 and max 300 the new value is
            // 100 + 150 = 250.
            models.SetHeroCraftingStamina(Hero.MainHero, models.GetHeroCraftingStamina(Hero.MainHero) + models.GetMaxHeroCraftingStamina(Hero.MainHero) / 2);
            sit3[iswho]++;
            if (sit3[iswho] > 10) { sit3[iswho] = 10; }
            times5 = CampaignTime.Now;

            PregnantH();
            int fail = random.Next(2);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }


        #endregion

        #region Talk 13
        /* ---------------------- SCENE 13 ---------------------   
         * 
         * Hungry
        */
        private bool WIC13_C1()
        {
            // Scene 13 uses the shared times5 cooldown of more than 2 days, and needs a positive
            // stage for this companion.
            if (times5.ElapsedDaysUntilNow > 2 && stage[iswho] > 0)
            {
                // Unlike scenes 10 to 12, this scene needs the player outside any settlement.
                if (Hero.MainHero.CurrentSettlement == null)
                {
                    // The variable named hp holds the main party's days of food left. Fifteen days
                    // or fewer qualifies.
                    var hp = MobileParty.MainParty.GetNumDaysForFoodToLast();
                    if (hp <= 15)
                    {
                        var skill1 = Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Bow);
                        var skill2 = Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Crossbow);
                        var skill3 = Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Throwing);
                        var skill4 = Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Scouting);
                        // Any one of Bow, Crossbow, Throwing or Scouting at 50 or more on the
                        // partner is enough.
                        if (skill1 >= 50 || skill2 >= 50 || skill3 >= 50 || skill4 >= 50) { return true; }
                        else { return false; }
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC13_C2()
        {
            if (bonus[0] >= 35)
            {
                if (bonus[2] >= 5) { return true; }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC13_C2ISM()
        {
            if (Mission.Current != null)
            {
                if (bonus[0] >= 35)
                {
                    if (bonus[2] >= 5) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC13_C3()
        {
            if (sit4[iswho] > 1)
            {
                if (bonus[0] >= 50)
                {
                    if (bonus[2] >= 10) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Unlike the other R1 methods, this one gives a reward: meat scaled by bonus[5]. It also
        /// applies the conditional AlertMessage(-5) and resets times5, but leaves sit4 unchanged.
        /// </summary>
        private void WIC13_R1()
        {
            var trext = new TextObject("{=mfywicsm42}{Number} pieces of meat have been added to your inventory.");
            int num = 0;
            // Random.Next excludes its upper bound. bonus[5] of 2 or less gives 4 to 7 meat, 3 to
            // 6 gives 8 to 14, and above 6 gives 20 to 29.
            if (bonus[5] <= 2) { num = random.Next(4, 8); }
            else if (bonus[5] > 2 && bonus[5] <= 6) { num = random.Next(8, 15); }
            else { num = random.Next(20, 30); }
            trext.SetTextVariable("Number", num);
            InformationManager.DisplayMessage(new InformationMessage(trext.ToString()));
            // The item is looked up by the string id "meat" in MBObjectManager and added to the
            // main party roster in the rolled amount.
            PartyBase.MainParty.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("meat"), num);
            if (bonus[0] >= 40)
            {
                if (bonus[2] >= 7)
                {
                    AlertMessage(-5, Hero.OneToOneConversationHero);
                }
            }
            times5 = CampaignTime.Now;
        }

        /// <summary>
        /// Yields less meat than R1 but advances sit4 and runs the Pregnant() and punishment
        /// follow-up.
        /// </summary>
        private void WIC13_R2()
        {
            var trext = new TextObject("{=mfywicsm42}{Number} pieces of meat have been added to your inventory.");
            int num = 0;
            // Ranges by bonus[5]: 2 or less gives 3 to 5, 3 to 6 gives 5 to 9, and above 6 gives
            // 10 to 14.
            if (bonus[5] <= 2) { num = random.Next(3, 6); }
            else if (bonus[5] > 2 && bonus[5] <= 6) { num = random.Next(5, 10); }
            else { num = random.Next(10, 15); }
            trext.SetTextVariable("Number", num);
            InformationManager.DisplayMessage(new InformationMessage(trext.ToString()));
            PartyBase.MainParty.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("meat"), num);
            sit4[iswho]++;
            if (sit4[iswho] > 10) { sit4[iswho] = 10; }
            times5 = CampaignTime.Now;

            Pregnant();
            int fail = random.Next(4);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }

        /// <summary>
        /// Yields the least meat, and the amount does not depend on bonus[5]. In exchange it gives
        /// AlertMessage(+3), PregnantH and the 1-in-2 punishment roll.
        /// </summary>
        private void WIC13_R3()
        {
            var trext = new TextObject("{=mfywicsm42}{Number} pieces of meat have been added to your inventory.");
            // The upper bound is exclusive, so 2 to 4 pieces.
            int num = random.Next(2, 5);
            trext.SetTextVariable("Number", num);
            InformationManager.DisplayMessage(new InformationMessage(trext.ToString()));
            PartyBase.MainParty.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("meat"), num);

            var trext2 = new TextObject("{=mfywicsm29}She seems to like.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext2));
            AlertMessage(3, Hero.OneToOneConversationHero);
            sit4[iswho]++;
            if (sit4[iswho] > 10) { sit4[iswho] = 10; }
            times5 = CampaignTime.Now;

            PregnantH();
            int fail = random.Next(2);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }
        #endregion

        #region Talk 14
        /* ---------------------- SCENE 14 ---------------------   
        * 
        * side-by-side fight
        */
        private bool WIC14_C1()
        {
            // Scene 14 has its own times6 cooldown of more than 4 days. It accepts stage 0, unlike
            // the other scenes, which need stage above 0.
            if (times6.ElapsedDaysUntilNow > 4 && stage[iswho] >= 0)
            {
                return true;
            }
            else { return false; }
        }

        private bool WIC14_C2()
        {
            if (bonus[0] >= 35)
            {
                if (bonus[2] >= 5) { return true; }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC14_C2ISM()
        {
            if (Mission.Current != null)
            {
                if (bonus[0] >= 35)
                {
                    if (bonus[2] >= 5) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        private bool WIC14_C3()
        {
            if (sit5[iswho] > 1)
            {
                if (bonus[0] >= 50)
                {
                    if (bonus[2] >= 10) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Separately requires stage above 0. This lets options be limited to companions past stage
        /// 0 even though the scene opens at 0.
        /// </summary>
        private bool WIC14_C4()
        {
            if (stage[iswho] > 0)
            {
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Unlike the other R1 methods, this one resets no timer. Only the training methods (KR)
        /// restart times6.
        /// </summary>
        private void WIC14_R1()
        {
            if (bonus[0] >= 40)
            {
                if (bonus[2] >= 7)
                {
                    AlertMessage(-5, Hero.OneToOneConversationHero);
                }
            }
        }

        /// <summary>
        /// Advances sit5 and runs the Pregnant() follow-up, but leaves times6 alone.
        /// </summary>
        private void WIC14_R2()
        {
            sit5[iswho]++;
            if (sit5[iswho] > 10) { sit5[iswho] = 10; }

            Pregnant();
            int fail = random.Next(4);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }

        /// <summary>
        /// Adds AlertMessage(+3), PregnantH and the 1-in-2 punishment roll, and also leaves times6
        /// alone.
        /// </summary>
        private void WIC14_R3()
        {
            AlertMessage(3, Hero.OneToOneConversationHero);
            var trext2 = new TextObject("{=mfywicsm29}She seems to like.").ToString();
            InformationManager.DisplayMessage(new InformationMessage(trext2));
            sit5[iswho]++;
            if (sit5[iswho] > 10) { sit5[iswho] = 10; }

            PregnantH();
            int fail = random.Next(2);
            if (fail == 0)
            {
                for (int i = 0; i < 14; i++)
                {
                    if (stage[i] > 0 && i != iswho)
                    {
                        if (this.deactiveheroes != null)
                        {
                            if (!this.deactiveheroes.IsEmpty<int>())
                            {
                                if (this.deactiveheroes.Contains(i)) { }
                                else { punishment[i]++; }
                            }
                            else { punishment[i]++; }
                        }
                        else { punishment[i]++; }
                    }
                }
            }

            if (Mission.Current == null) { WIC_Close(); }
        }

        /// <summary>
        /// Trains the partner's One Handed skill. The XP is the player's One Handed value times a
        /// random 10 to 29.
        /// </summary>
        private void WIC14_KR1()
        {
            int lvl = Hero.MainHero.GetSkillValue(DefaultSkills.OneHanded);
            // For example, a player skill of 150 times a roll of 20 gives 3000 XP. A player skill
            // of 0 gives none.
            Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.OneHanded, lvl * random.Next(10, 30));
            AlertMessage(1, Hero.OneToOneConversationHero);
            // Training restarts times6, so WIC14_C1 stays false for more than 4 days afterwards.
            times6 = CampaignTime.Now;
        }

        /// <summary>
        /// Same formula and times6 reset as KR1, applied to Two Handed.
        /// </summary>
        private void WIC14_KR2()

        {
            int lvl = Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded);
            Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.TwoHanded, lvl * random.Next(10, 30));
            AlertMessage(1, Hero.OneToOneConversationHero);
            times6 = CampaignTime.Now;
        }

        /// <summary>
        /// Same formula applied to Polearm.
        /// </summary>
        private void WIC14_KR3()
        {
            int lvl = Hero.MainHero.GetSkillValue(DefaultSkills.Polearm);
            Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Polearm, lvl * random.Next(10, 30));
            AlertMessage(1, Hero.OneToOneConversationHero);
            times6 = CampaignTime.Now;
        }

        /// <summary>
        /// Same formula applied to Bow.
        /// </summary>
        private void WIC14_KR4()
        {
            int lvl = Hero.MainHero.GetSkillValue(DefaultSkills.Bow);
            Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Bow, lvl * random.Next(10, 30));
            AlertMessage(1, Hero.OneToOneConversationHero);
            times6 = CampaignTime.Now;
        }

        /// <summary>
        /// Same formula applied to Crossbow.
        /// </summary>
        private void WIC14_KR5()
        {
            int lvl = Hero.MainHero.GetSkillValue(DefaultSkills.Crossbow);
            Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Crossbow, lvl * random.Next(10, 30));
            AlertMessage(1, Hero.OneToOneConversationHero);
            times6 = CampaignTime.Now;
        }

        /// <summary>
        /// Same formula applied to Throwing.
        /// </summary>
        private void WIC14_KR6()
        {
            int lvl = Hero.MainHero.GetSkillValue(DefaultSkills.Throwing);
            Hero.OneToOneConversationHero.AddSkillXp(DefaultSkills.Throwing, lvl * random.Next(10, 30));
            AlertMessage(1, Hero.OneToOneConversationHero);
            times6 = CampaignTime.Now;
        }

        /// <summary>
        /// Allows One Handed training only when the player has at least 150 and the partner at most
        /// 100. Both bounds are inclusive.
        /// </summary>
        private bool WIC14_K1(out TextObject text)
        {
            bool state;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.OneHanded) >= 150)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.OneHanded) <= 100)
                {
                    state = true;
                }
                else { state = false; }
            }
            else
            {
                state = false;
            }
            // The requirement text is always returned, whichever way the check went.
            text = new TextObject("{=mfywicsm48}Your one-handed weapon skill level must be 150 or higher, and the person being trained must have a corresponding skill level of 100 or lower.", null);
            return state;
        }

        /// <summary>
        /// Same rule as WIC14_K1 (player at least 150, partner at most 100), checked on Two Handed.
        /// </summary>
        private bool WIC14_K2(out TextObject text)
        {
            bool state;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded) >= 150)
            {
                if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.TwoHanded) <= 100)
                {
                    state = true;
                }
                else { state = false; }
            }
            else
            {
                state = false;
            }
            text = new TextObject("{=mfywicsm49}Your two-handed weapon skill level must be 150 or higher, and the person being trained must have a corresponding skill level of 100 or lower.", null);
            return state;
        }



        #endregion
    }

}
