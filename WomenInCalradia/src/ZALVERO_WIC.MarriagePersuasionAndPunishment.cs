/*
 * Runs the player's side of a courtship with Hero.OneToOneConversationHero. It covers a settlement
 * check, two ways of marrying, a dowry, a persuasion round, requirement checks and post-marriage
 * punishment. PersuationInitialize turns currentHeroScore into up to three weak points in weak and
 * clears one done flag for each. Each PS method answers one weak point, adds to pscore and sets a
 * flag back, and PCS, PCF and PCLS then judge the total. The marriage methods write, and the
 * punishment methods read, the per-partner arrays at index currentHeroNumber, so that index has to
 * point at the current partner's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.Core;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.ObjectSystem;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.Library;
using TaleWorlds.MountAndBlade;

namespace Women_In_Calradia
{
    partial class ZALVERO_WIC : CampaignBehaviorBase
    {        
        #region 조건

        /// <summary>
        /// Returns true only when both heroes are in the same non-null settlement, a mission is
        /// running and that settlement is a village, castle or town. A null settlement on either
        /// side, different settlements or any other settlement kind gives false. The out text is
        /// the same message whatever the result, since an out parameter must be assigned on every
        /// path.
        /// </summary>
        bool SelectPosistion(out TextObject text)
        {
            bool result = false;
            if (Hero.OneToOneConversationHero.CurrentSettlement != null && Hero.MainHero.CurrentSettlement != null && Hero.OneToOneConversationHero.CurrentSettlement == Hero.MainHero.CurrentSettlement && Mission.Current != null)
            {
                if (Hero.OneToOneConversationHero.CurrentSettlement.IsVillage || Hero.OneToOneConversationHero.CurrentSettlement.IsCastle || Hero.OneToOneConversationHero.CurrentSettlement.IsTown)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm01}It can only be done inside the settlement.");
            return result;
        }
        #endregion

        #region 결혼
        /// <summary>
        /// Marries the conversation partner to the player when she is one of the player clan's
        /// companions: she leaves the companion list, loses CompanionOf, becomes a Lord and joins
        /// the player clan. Any ex-spouse entry between the two is dropped first, so neither is
        /// listed as the other's ex-spouse and spouse at once. All steps run in one try block; if a
        /// step throws, the exception text is shown as a message and the steps before it stay
        /// applied.
        /// </summary>
        void Marriage0()
        {
            try
            {
                if (Hero.MainHero.ExSpouses != null && Hero.MainHero.ExSpouses.Contains(Hero.OneToOneConversationHero))
                {
                    Hero.MainHero.ExSpouses.Remove(Hero.OneToOneConversationHero);
                }
                if (Hero.OneToOneConversationHero.ExSpouses != null && Hero.OneToOneConversationHero.ExSpouses.Contains(Hero.MainHero))
                {
                    Hero.OneToOneConversationHero.ExSpouses.Remove(Hero.MainHero);
                }
                // Both Spouse links are set, so each hero points at the other.
                Hero.MainHero.Spouse = Hero.OneToOneConversationHero;
                Hero.OneToOneConversationHero.Spouse = Hero.MainHero;
                Clan.PlayerClan.Companions.Remove(Hero.OneToOneConversationHero);
                Hero.OneToOneConversationHero.CompanionOf = null;
                Hero.OneToOneConversationHero.SetNewOccupation(Occupation.Lord);
                Hero.OneToOneConversationHero.Clan = Clan.PlayerClan;
                // The event is raised after Spouse and Clan are already changed, so its listeners
                // see her as the player's spouse and in the player clan.
                CampaignEventDispatcher.Instance.OnBeforeHeroesMarried(Hero.MainHero, Hero.OneToOneConversationHero, showNotification: true);
                Hero.OneToOneConversationHero.UpdateHomeSettlement();
                ChangeRomanticStateAction.Apply(Hero.MainHero, Hero.OneToOneConversationHero, Romance.RomanceLevelEnum.Marriage);
                // Lowers the player's relation with the partner by 30 from its current value; for
                // example a relation of 20 is set to -10.
                Hero.MainHero.SetPersonalRelation(Hero.OneToOneConversationHero, Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) - 30);

                // Records where and when this partner married, at currentHeroNumber. If
                // Settlement.CurrentSettlement is null here, GetName throws and the catch shows
                // it, after the marriage itself has been applied.
                marriageposition[currentHeroNumber] = Settlement.CurrentSettlement.GetName().ToString();
                marriagetime[currentHeroNumber] = CampaignTime.Now;
            }
            catch (Exception e)
            {
                InformationManager.DisplayMessage(new InformationMessage(e.ToString()));
            }
        }
        /// <summary>
        /// Marries the partner out of her own clan into the player's. Unlike Marriage0, it leaves
        /// her occupation and companion status as they are. It refreshes the home settlement of
        /// every hero in both the old and the new clan, since she has left one and joined the
        /// other.
        /// </summary>
        void Marriage1()
        {
            try
            {
                if (Hero.MainHero.ExSpouses != null && Hero.MainHero.ExSpouses.Contains(Hero.OneToOneConversationHero))
                {
                    Hero.MainHero.ExSpouses.Remove(Hero.OneToOneConversationHero);
                }
                if (Hero.OneToOneConversationHero.ExSpouses != null && Hero.OneToOneConversationHero.ExSpouses.Contains(Hero.MainHero))
                {
                    Hero.OneToOneConversationHero.ExSpouses.Remove(Hero.MainHero);
                }
                Hero.MainHero.Spouse = Hero.OneToOneConversationHero;
                Hero.OneToOneConversationHero.Spouse = Hero.MainHero;
                // Her old clan is kept before the next line overwrites it, because the first loop
                // below walks that clan. If she had no clan, the foreach throws and the catch
                // shows the message after the spouse and clan changes are made.
                Clan clan = Hero.OneToOneConversationHero.Clan;
                Hero.OneToOneConversationHero.Clan = Hero.MainHero.Clan;
                CampaignEventDispatcher.Instance.OnBeforeHeroesMarried(Hero.MainHero, Hero.OneToOneConversationHero, showNotification: true);
                foreach (Hero hero3 in clan.Heroes)
                {
                    hero3.UpdateHomeSettlement();
                }
                foreach (Hero hero4 in Hero.MainHero.Clan.Heroes)
                {
                    hero4.UpdateHomeSettlement();
                }
                // The relation drops by 30 here too, but before the romance state is set, the
                // reverse of Marriage0's order.
                Hero.MainHero.SetPersonalRelation(Hero.OneToOneConversationHero, Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) - 30);


                ChangeRomanticStateAction.Apply(Hero.MainHero, Hero.OneToOneConversationHero, Romance.RomanceLevelEnum.Marriage);

                // Same per-partner record of place and time as in Marriage0.
                marriageposition[currentHeroNumber] = Settlement.CurrentSettlement.GetName().ToString();
                marriagetime[currentHeroNumber] = CampaignTime.Now;
            }
            catch (Exception e)
            {
                InformationManager.DisplayMessage(new InformationMessage(e.ToString()));
            }
        }

        /// <summary>
        /// Pays the player a dowry chosen by the player clan's tier and announces it with the
        /// partner's name. Tiers 0 to 6 give 10000, 20000, 40000, 60000, 80000, 100000 and 200000.
        /// A tier outside that range matches no case, pays nothing and still shows the message with
        /// 0.
        /// </summary>
        void Dowry()
        {
            TextObject textObject = new TextObject("{=mfywicsm32}You received {MalValue} Golds as a dowry from {Hero}!");
            int givegold = 0;
            switch (Hero.MainHero.Clan.Tier)
            {
                case 0:
                    givegold = 10000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
                case 1:
                    givegold = 20000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
                case 2:
                    givegold = 40000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
                case 3:
                    givegold = 60000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
                case 4:
                    givegold = 80000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
                case 5:
                    givegold = 100000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
                case 6:
                    givegold = 200000;
                    Hero.MainHero.ChangeHeroGold(givegold);
                    break;
            }
            textObject.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            textObject.SetTextVariable("MalValue", givegold);
            MBInformationManager.AddQuickInformation(textObject, 4000);
        }
        #endregion

        #region 설득
        /// <summary>
        /// Resets the persuasion state and picks the partner's weak points. Scores at 4, 5 and 6
        /// are tripled before they are compared with 15, so an index-4 score of 5 counts as 15 and
        /// is not weak. Only indices 2 to 6 are candidates, and slots 0, 1 and 7 are copied but
        /// never picked. Each of three rounds takes the lowest remaining candidate, keeps it as
        /// weak when its weighted value is under 15 (clearing the next done flag in order 0, 1, 2),
        /// then rules it out.
        /// </summary>
        void PersuationInitialize()
        {
            pscore = 0;
            done[0] = true;
            done[1] = true;
            done[2] = true;
            justdontlike = false;
            // Example: scores at indices 2 to 6 of 10, 20, 2, 6, 0 weigh 10, 20, 6, 18, 0. The
            // rounds pick 6 (0), 4 (6) and 2 (10), all under 15, so weak holds 6, 4, 2 and all
            // three done flags end false.
            int[] weightedScores = new int[8] { currentHeroScore[0], currentHeroScore[1], currentHeroScore[2], currentHeroScore[3], currentHeroScore[4] * 3, currentHeroScore[5] * 3, currentHeroScore[6] * 3, currentHeroScore[7] };
            int weakest = 0;
            // weak is emptied so points picked for an earlier partner do not carry over.
            if (!weak.IsEmpty())
            {
                weak.Clear();
            }
            for (int i = 0; i < 3; i++)
            {
                // 500 is a ceiling: a weighted score of 500 or more is never chosen, and weakest
                // keeps the index from the round before.
                int lowest = 500;
                // Strict > keeps the first index on a tie, so equal lowest values resolve to the
                // smaller index.
                for (int k = 2; k < 7; k++)
                {
                    if (lowest > weightedScores[k])
                    {
                        lowest = weightedScores[k];
                        weakest = k;
                    }
                }
                // Once the lowest remaining value is 15 or more, later rounds can only find values
                // at least as large, so they add no weak point either.
                if (weightedScores[weakest] < 15)
                {
                    if (done[0] == true)
                    {
                        done[0] = false;
                    }
                    else if (done[1] == true)
                    {
                        done[1] = false;
                    }
                    else if (done[2] == true)
                    {
                        done[2] = false;
                    }
                    weak.Add(weakest);
                }
                // Setting 999 takes the chosen index out of later rounds, whether or not it was
                // weak.
                weightedScores[weakest] = 999;
            }
            // done[2] still true means fewer than three weak points were found, and pscore starts
            // at 3 instead of 0.
            if (done[2] == true)
            {
                pscore += 3;
            }
            else
            {
                if (done[1] == true)
                {
                    pscore += 2;
                }
                else
                {
                    if (done[0] == true)
                    {
                        justdontlike = true;
                    }
                }
            }
        }
        bool PCS() // 1차 성공
        {
            // Passes only once every weak point has been answered, so all three flags are true
            // again. The total of points, currentHeroScore[0] and minus randomScorePenalty must
            // reach 55.
            if (justdontlike == false && done[0] && done[1] && done[2] && pscore + currentHeroScore[0] - randomScorePenalty >= 55)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Uses the same flag test as PCS and the exact opposite score test. So once every weak
        /// point is answered, exactly one of PCS and PCF is true. While justdontlike is set or a
        /// flag is still false, both are false.
        /// </summary>
        bool PCF() // 1차 실패
        {
            if (justdontlike == false && done[0] && done[1] && done[2] && pscore + currentHeroScore[0] - randomScorePenalty < 55)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes only where PCS does, and only while pscore is below 8. Example:
        /// currentHeroScore[0] of 50, randomScorePenalty 2 and pscore 7 give 55, so PCS and PCLS
        /// both hold; with pscore 8, only PCS does.
        /// </summary>
        bool PCLS() // 1차 성공 후 설득 중단
        {
            if (justdontlike == false && done[0] && done[1] && done[2] && pscore + currentHeroScore[0] - randomScorePenalty >= 55 && pscore < 8)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Answers weak point 2 for 1 point. The flag set back is the first false one in order 0,
        /// 1, 2, not one tied to index 2, so only the number of answers counts: after as many
        /// answers as there were weak points, all three flags are true again. Points and flag are
        /// applied whether or not 2 was in weak. Example: with weak 6, 4, 2 and pscore 0, calling
        /// PS23, PS45 and PS61 leaves pscore 9 and all flags true.
        /// </summary>
        void PS21()
        {
            pscore += 1;
            weak.Remove(2);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 2 for 2 points; flags as in PS21.
        /// </summary>
        void PS22()
        {
            pscore += 2;
            weak.Remove(2);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 2 for 3 points; flags as in PS21.
        /// </summary>
        void PS23()
        {
            pscore += 3;
            weak.Remove(2);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 2 for 4 points; flags as in PS21.
        /// </summary>
        void PS24()
        {
            pscore += 4;
            weak.Remove(2);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 2 for 5 points, the largest step; flags as in PS21.
        /// </summary>
        void PS25()
        {
            pscore += 5;
            weak.Remove(2);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// The PS3 methods answer weak point 3, adding 1 to 5 points as their last digit says, with
        /// the same flag handling as PS21. Index 3 is a candidate in PersuationInitialize like
        /// indices 2 to 6.
        /// </summary>
        void PS31()
        {
            pscore += 1;
            weak.Remove(3);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 3 for 2 points.
        /// </summary>
        void PS32()
        {
            pscore += 2;
            weak.Remove(3);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 3 for 3 points.
        /// </summary>
        void PS33()
        {
            pscore += 3;
            weak.Remove(3);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 3 for 4 points.
        /// </summary>
        void PS34()
        {
            pscore += 4;
            weak.Remove(3);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 3 for 5 points.
        /// </summary>
        void PS35()
        {
            pscore += 5;
            weak.Remove(3);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// The PS4 methods answer weak point 4, whose score PersuationInitialize triples; they add
        /// 1 to 5 points by last digit and restore flags as PS21 does.
        /// </summary>
        void PS41()
        {
            pscore += 1;
            weak.Remove(4);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 4 for 2 points.
        /// </summary>
        void PS42()
        {
            pscore += 2;
            weak.Remove(4);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 4 for 3 points.
        /// </summary>
        void PS43()
        {
            pscore += 3;
            weak.Remove(4);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 4 for 4 points.
        /// </summary>
        void PS44()
        {
            pscore += 4;
            weak.Remove(4);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 4 for 5 points.
        /// </summary>
        void PS45()
        {
            pscore += 5;
            weak.Remove(4);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// The PS5 methods answer weak point 5, also tripled in PersuationInitialize, adding 1 to 5
        /// points with PS21's flag handling.
        /// </summary>
        void PS51()
        {
            pscore += 1;
            weak.Remove(5);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 5 for 2 points.
        /// </summary>
        void PS52()
        {
            pscore += 2;
            weak.Remove(5);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 5 for 3 points.
        /// </summary>
        void PS53()
        {
            pscore += 3;
            weak.Remove(5);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 5 for 4 points.
        /// </summary>
        void PS54()
        {
            pscore += 4;
            weak.Remove(5);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 5 for 5 points.
        /// </summary>
        void PS55()
        {
            pscore += 5;
            weak.Remove(5);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// The PS6 methods answer weak point 6, the last tripled candidate, adding 1 to 5 points
        /// with PS21's flag handling.
        /// </summary>
        void PS61()
        {
            pscore += 1;
            weak.Remove(6);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 6 for 2 points.
        /// </summary>
        void PS62()
        {
            pscore += 2;
            weak.Remove(6);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 6 for 3 points.
        /// </summary>
        void PS63()
        {
            pscore += 3;
            weak.Remove(6);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 6 for 4 points.
        /// </summary>
        void PS64()
        {
            pscore += 4;
            weak.Remove(6);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Weak point 6 for 5 points.
        /// </summary>
        void PS65()
        {
            pscore += 5;
            weak.Remove(6);
            if (done[0] == false)
            {
                done[0] = true;
            }
            else
            {
                if (done[1] == false)
                {
                    done[1] = true;
                }
                else
                {
                    if (done[2] == false)
                    {
                        done[2] = true;
                    }
                }
            }
        }
        #endregion

        #region 취조 조건
        /// <summary>
        /// Each check in this region returns whether one requirement holds and sets text to the
        /// same explanation on either result. Most read the player's own skills, traits or clan,
        /// C22C and E24C read the partner's skills, and the rest read currentHeroScore. Here the
        /// player's Charm must be 100 or more.
        /// </summary>
        bool A21C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Charm) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm07}Charm skill must be at least 100.");
            return result;
        }
        /// <summary>
        /// Needs a trait level above 0; a level of 0 or a negative level fails.
        /// </summary>
        bool A22C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetTraitLevel(DefaultTraits.Honor) > 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm08}Honor trait is required.");
            return result;
        }
        /// <summary>
        /// Reads the player clan's tier; tier 4 passes, tier 3 fails.
        /// </summary>
        bool A23C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.Clan.Tier >= 4)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm09}Clan tier must be at least 4.");
            return result;
        }
        /// <summary>
        /// Same test as C24C: any positive Calculating level passes.
        /// </summary>
        bool A24C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetTraitLevel(DefaultTraits.Calculating) > 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm10}Calculating trait is required.");
            return result;
        }
        /// <summary>
        /// Reads slot 7 of currentHeroScore, which PersuationInitialize copies but never picks as a
        /// weak point.
        /// </summary>
        bool B21C(out TextObject text)
        {
            bool result;
            if (currentHeroScore[7] >= 15)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm11}Must possess hidden qualities that she likes.");
            return result;
        }
        /// <summary>
        /// Sums three player skills; for example 120, 100 and 80 give exactly 300, which passes.
        /// </summary>
        bool B22C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.OneHanded) + Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded) + Hero.MainHero.GetSkillValue(DefaultSkills.Polearm) >= 300)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm12}The total of one-handed, two-handed, and polearm skills must exceed 300.");
            return result;
        }
        bool B23C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetTraitLevel(DefaultTraits.Valor) > 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm13}Valor trait is required.");
            return result;
        }
        /// <summary>
        /// Slot 4 is read unweighted here: 8 passes, although PersuationInitialize would weigh it
        /// as 24. Slot 6 passes with any nonzero value, negative included.
        /// </summary>
        bool B24C(out TextObject text)
        {
            bool result;
            if (currentHeroScore[4] >= 8 && currentHeroScore[6] != 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm14}A certain amount of money and at least one fief are required.");
            return result;
        }
        bool C21C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Trade) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm19}Trade skill must be at least 100.");
            return result;
        }
        /// <summary>
        /// Reads the partner's Steward skill, not the player's.
        /// </summary>
        bool C22C(out TextObject text)
        {
            bool result;
            if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Steward) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm20}Her Steward skill must be at least 100. (Not Player.)");
            return result;
        }
        bool C23C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Crafting) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm21}Crafting skill must be at least 100.");
            return result;
        }
        bool C24C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetTraitLevel(DefaultTraits.Calculating) > 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm22}Calculating trait is required.");
            return result;
        }
        /// <summary>
        /// Same Charm test as A21C.
        /// </summary>
        bool D21C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Charm) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm15}Charm skill must be at least 100.");
            return result;
        }
        /// <summary>
        /// Sums Leadership and Tactics; for example 60 and 40 give 100, which passes.
        /// </summary>
        bool D22C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Leadership) + Hero.MainHero.GetSkillValue(DefaultSkills.Tactics) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm16}The total of leadership and tactics skills must exceed 100.");
            return result;
        }
        /// <summary>
        /// Reads slot 2 unweighted against 20. PersuationInitialize also compares slot 2
        /// unweighted, so a slot-2 score that passes here is never weak there.
        /// </summary>
        bool D23C(out TextObject text)
        {
            bool result;
            if (currentHeroScore[2] >= 20)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm17}Relationship score must be at least 40.");
            return result;
        }
        /// <summary>
        /// Passes on any nonzero slot-6 value, including negative ones.
        /// </summary>
        bool D24C(out TextObject text)
        {
            bool result;
            if (currentHeroScore[6] != 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm18}At least one fief is required.");
            return result;
        }
        /// <summary>
        /// Slot 5 at 8 or more passes; PersuationInitialize would weigh that 8 as 24.
        /// </summary>
        bool E21C(out TextObject text)
        {
            bool result;
            if (currentHeroScore[5] >= 8)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm23}Clan tier must be at least 4.");
            return result;
        }
        /// <summary>
        /// Slot 4 at 8 or more passes, the same money part that B24C also needs.
        /// </summary>
        bool E22C(out TextObject text)
        {
            bool result;
            if (currentHeroScore[4] >= 8)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm24}A certain amount of money is required.");
            return result;
        }
        bool E23C(out TextObject text)
        {
            bool result;
            if (Hero.MainHero.GetSkillValue(DefaultSkills.Medicine) >= 60)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm25}Medicine skill must be at least 60.");
            return result;
        }
        /// <summary>
        /// Reads the partner's Scouting skill, not the player's.
        /// </summary>
        bool E24C(out TextObject text)
        {
            bool result;
            if (Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Scouting) >= 100)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            text = new TextObject("{=mfywicsm26}Her Scouting skill must be at least 100. (Not Player.)");
            return result;
        }
        #endregion

        #region 혼인 후


        /// <summary>
        /// Punishment between 1 and 99 at stage 1. Punish2 takes the same range at stage 2 or
        /// above, so the two never hold together.
        /// </summary>
        bool Punish1()
        {
            if (punishment[currentHeroNumber] > 0 && punishment[currentHeroNumber] < 100)
            {
                if (stage[currentHeroNumber] == 1)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Same range as Punish1, for every stage from 2 upward.
        /// </summary>
        bool Punish2()
        {
            if (punishment[currentHeroNumber] > 0 && punishment[currentHeroNumber] < 100)
            {
                if (stage[currentHeroNumber] >= 2)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// At 100 or more, only stage 1 or 2 qualifies. A stage above 2 with punishment of 100 or
        /// more passes none of Punish1 to Punish3.
        /// </summary>
        bool Punish3()
        {
            if (punishment[currentHeroNumber] >= 100)
            {
                if (stage[currentHeroNumber] == 1 || stage[currentHeroNumber] == 2)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Reads no punishment value: stage 1 and a relation of -10 or lower are enough, so it can
        /// hold together with Punish1 or Punish3.
        /// </summary>
        bool Punish4()
        {
            if (stage[currentHeroNumber] == 1 && Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) <= -10)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes the stored punishment times -2, or times -5 on the other branch, to
        /// ZALVERO_Library.AlertMessage. For a punishment of 40 that is -80 or -200. Resetting it
        /// to 0 afterwards makes Punish1 to Punish3 false until punishment rises again.
        /// </summary>
        void Punishresult1()
        {
            try
            {
                // With no ZALVERO_Merchant behavior, the ?. yields null, and null != 0 is true, so the
                // lighter multiplier applies. Any exception falls back to the harsher one.
                if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0)
                {
                    ZALVERO_Library.AlertMessage(punishment[currentHeroNumber] * -2, Hero.OneToOneConversationHero);
                }
                else
                {
                    ZALVERO_Library.AlertMessage(punishment[currentHeroNumber] * -5, Hero.OneToOneConversationHero);
                }
            }
            catch (Exception)
            {
                ZALVERO_Library.AlertMessage(punishment[currentHeroNumber] * -5, Hero.OneToOneConversationHero);
            }
            punishment[currentHeroNumber] = 0;
        }
        /// <summary>
        /// Same shape as Punishresult1 with multipliers -5 and -10, and the same handling of the ?.
        /// null case and the catch; a punishment of 40 gives -200 or -400.
        /// </summary>
        void Punishresult2()
        {
            try
            {
                if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0)
                {
                    ZALVERO_Library.AlertMessage(punishment[currentHeroNumber] * -5, Hero.OneToOneConversationHero);
                }
                else
                {
                    ZALVERO_Library.AlertMessage(punishment[currentHeroNumber] * -10, Hero.OneToOneConversationHero);
                }
            }
            catch (Exception)
            {
                ZALVERO_Library.AlertMessage(punishment[currentHeroNumber] * -10, Hero.OneToOneConversationHero);
            }
            punishment[currentHeroNumber] = 0;
        }
        /// <summary>
        /// A flat -30 whatever the punishment's size. Stage 2 drops to 1, and other stages are left
        /// as they are.
        /// </summary>
        void Punishresult3()
        {
            ZALVERO_Library.AlertMessage(-30, Hero.OneToOneConversationHero);
            punishment[currentHeroNumber] = 0;
            if (stage[currentHeroNumber] == 2)
            {
                stage[currentHeroNumber] = 1;
            }
        }
        /// <summary>
        /// Setting stage to -1 makes every stage test in this region false for this partner:
        /// Punish1 to Punish4, IsStage1de and IsStage2de all need a stage of 1 or more.
        /// </summary>
        void Punishresult4()
        {
            ZALVERO_Library.AlertMessage(-5, Hero.OneToOneConversationHero);
            stage[currentHeroNumber] = -1;
        }
        /// <summary>
        /// True after more than 6 days since this partner's times2 entry: 6.5 days passes, exactly
        /// 6 does not. It needs stage 1, while IsStage2de needs a stage above 1, so the two never
        /// hold together.
        /// </summary>
        bool IsStage1de()
        {
            if (times2[currentHeroNumber].ElapsedDaysUntilNow > 6 && stage[currentHeroNumber] == 1)
            {
                return true;
            }
            return false;
        }        
        /// <summary>
        /// Same 6-day test as IsStage1de, for every stage above 1.
        /// </summary>
        bool IsStage2de()
        {
            if (times2[currentHeroNumber].ElapsedDaysUntilNow > 6 && stage[currentHeroNumber] > 1)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
