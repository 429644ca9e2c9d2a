/*
 * Handles the conversation outcomes of a romance system: marrying the player to the current
 * conversation hero, paying a dowry, running a three-point persuasion check, and moving a per-hero
 * relationship stage through proposals, punishments, breakups and pregnancy. Each hero's data sits
 * in parallel arrays (stage, times2, punishment, marriageposition, marriagetime) indexed by iswho,
 * so iswho must point at the current conversation hero before any of these methods run. Persuation
 * builds the shared persuasion state (weak, done, pscore, justdontlike) from the bonus array, and
 * the PS answer methods and P/PC condition methods read and update it afterwards. Many methods
 * take the form bool X(out TextObject), returning whether an option is open plus the text
 * explaining its requirement. Pregnant sets pmode, which WIC_Close reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.ObjectSystem;
using SandBox;
using TaleWorlds.MountAndBlade;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
		/// <summary>
		/// Turns the player and the conversation hero into a married couple in the player clan,
		/// then records where and when it happened for this hero's iswho slot.
		/// </summary>
		private void Marriage()
        {
            // Each hero's ExSpouses entry for the other is removed first, so a couple marrying
            // again is not listed as both current and former spouses.
            if (Hero.MainHero.ExSpouses != null && Hero.MainHero.ExSpouses.Contains(Hero.OneToOneConversationHero))
            {
                Hero.MainHero.ExSpouses.Remove(Hero.OneToOneConversationHero);
            }
            if (Hero.OneToOneConversationHero.ExSpouses != null && Hero.OneToOneConversationHero.ExSpouses.Contains(Hero.MainHero))
            {
                Hero.OneToOneConversationHero.ExSpouses.Remove(Hero.MainHero);
            }


            // Spouse is set on both sides because each Hero keeps its own reference and nothing
            // here syncs them.
            Hero.MainHero.Spouse = Hero.OneToOneConversationHero;
            Hero.OneToOneConversationHero.Spouse = Hero.MainHero;
            // Her companion status is removed before she becomes a Lord in the player clan, so she
            // is not counted both as a companion and as a clan lord.
            Clan.PlayerClan.Companions.Remove(Hero.OneToOneConversationHero);
            Hero.OneToOneConversationHero.CompanionOf = null;
            Hero.OneToOneConversationHero.SetNewOccupation(Occupation.Lord);
            Hero.OneToOneConversationHero.Clan = Clan.PlayerClan;
            // The romance state is set to Marriage and the marriage event is dispatched only after
            // the spouse and clan fields are filled in, so listeners see the finished state.
            ChangeRomanticStateAction.Apply(Hero.MainHero, Hero.OneToOneConversationHero, TaleWorlds.CampaignSystem.Romance.RomanceLevelEnum.Marriage);
            CampaignEventDispatcher.Instance.OnHeroesMarried(Hero.MainHero, Hero.OneToOneConversationHero, true);
            // Relation is set to the current value minus 30, for example 50 becomes 20 and -5
            // becomes -35.
            Hero.MainHero.SetPersonalRelation(Hero.OneToOneConversationHero, Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) - 30);

            //special marriage bounty

            marriageposition[iswho] = Settlement.CurrentSettlement.GetName().ToString();
            // Along with the settlement name stored just above, this stamps the marriage time into
            // this hero's iswho slot; Settlement.CurrentSettlement must be non-null when Marriage
            // runs, since its name is read.
            marriagetime[iswho] = CampaignTime.Now;
            
        }

        /// <summary>
        /// Gives the player gold scaled by the player clan tier and shows a notice naming the
        /// conversation hero as the payer.
        /// </summary>
        private void Dowry()
        {
            TextObject textObject = new TextObject("{=mfywicsm32}You received {MalValue} Golds as a dowry from {Hero}!");
            int value = 0;

            // Tiers 0 to 6 map to 5000, 10000, 20000, 30000, 40000, 50000 and 100000 gold; for
            // example tier 3 adds 30000. Any other tier matches no case, so no gold is given and
            // the message reports 0.
            switch (Hero.MainHero.Clan.Tier)
            {
                case 0:
                    value = 5000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
                case 1:
                    value = 10000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
                case 2:
                    value = 20000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
                case 3:
                    value = 30000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
                case 4:
                    value = 40000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
                case 5:
                    value = 50000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
                case 6:
                    value = 100000;
                    Hero.MainHero.ChangeHeroGold(value);
                    break;
            }
            // Both placeholders in the message are filled after the switch, so MalValue shows the
            // amount actually paid.
            textObject.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            textObject.SetTextVariable("MalValue", value);

            MBInformationManager.AddQuickInformation(textObject);            
        }

		/// <summary>
		/// Picks up to three weak points from bonus indices 2 to 6 and resets the persuasion state
		/// that the P, PC and PS methods read. Each weak point found clears one done flag, starting
		/// at done[0], and lands in weak; every done flag must be true again before PCS or PCF can
		/// pass.
		/// </summary>
		private void Persuation()
        {
            // All state is reset here, so calling Persuation again starts a fresh persuasion
            // rather than adding to the last one.
            pscore = 0;

            done[0] = true;
            done[1] = true;
            done[2] = true;
            justdontlike = false;

            // Entries 4, 5 and 6 are tripled before comparison, so a raw bonus of 4 there counts
            // as 12 and is still under the threshold of 15. Entries 0, 1 and 7 are copied but
            // never scanned below.
            int[] weaks = new int[] { bonus[0], bonus[1], bonus[2], bonus[3], bonus[4] * 3, bonus[5] * 3, bonus[6] * 3, bonus[7] };
            int weakest = 0;

            // weak is shared between calls; leftover indices from an earlier persuasion would
            // otherwise keep P2 to P6 true.
            if (!weak.IsEmpty())
            {
                weak.Clear();
            }

            // Three rounds each take the smallest remaining value among indices 2 to 6. Example:
            // scaled values 10, 20, 9, 18, 6 at indices 2 to 6 give weak = {6, 4, 2} with all
            // three done flags cleared and pscore 0.
            for (int i = 0; i < 3; i++)
            {
                int lowest = 500;
                for (int v = 2; v < 7; v++)
                {
                    // The strict comparison keeps the first index on ties, so equal values are
                    // taken in order from 2 upward.
                    if(lowest > weaks[v])
                    {
                        lowest = weaks[v];
                        weakest = v;
                    }
                }

                // Only values below 15 count as weak; a smallest value of 15 or more adds nothing,
                // but it is still marked used below.
                if(weaks[weakest] < 15)
                {               
                    // done flags are cleared in order 0, 1, 2, so the number of cleared flags
                    // equals the number of weak points found.
                    if (done[0])
                    {
                        done[0] = false;
                    }
                    else if (done[1])
                    {
                        done[1] = false;
                    }
                    else if (done[2]) 
                    {
                        done[2] = false;
                    }
                    weak.Add(weakest);
                }
                // 999 removes the chosen index from later rounds, since it can never beat the
                // starting lowest of 500.
                weaks[weakest] = 999;
            }

            // done[2] is cleared only for a third weak point, so the +3 applies whenever fewer
            // than three were found; for example two weak points leave done = {false, false, true}
            // and pscore = 3.
            if (done[2])
            {
                pscore += 3;
            }
            else if (done[1])
            {
                pscore += 2;
            }
            else if (done[0])
            {
                justdontlike = true;
            }

        }


		/// <summary>
		/// P2 to P6 each report whether that bonus index is still an unanswered weak point; once
		/// the matching PS method removes it, the condition turns false.
		/// </summary>
		private bool P2()
        {
            if(weak.Contains(2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool P3()
        {
            if (weak.Contains(3))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool P4()
        {
            if (weak.Contains(4))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool P5()
        {
            if (weak.Contains(5))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool P6()
        {
            if (weak.Contains(6))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Success needs every weak point answered (all done flags true) and pscore plus bonus[0]
        /// of at least 55; with bonus[0] = 50, pscore 5 passes and pscore 4 fails.
        /// </summary>
        private bool PCS()
        {
            if(!justdontlike && done[0] && done[1] && done[2] && pscore + bonus[0] >= 55)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// The complement of PCS under the same preconditions, so once all points are answered
        /// exactly one of the two is true.
        /// </summary>
        private bool PCF()
        {
            if (!justdontlike && done[0] && done[1] && done[2] && pscore + bonus[0] < 55)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// A narrower success than PCS: the 55 threshold is met but pscore is below 8. With
        /// bonus[0] = 50, pscore 6 makes both PCS and PCLS true, while pscore 9 makes only PCS
        /// true.
        /// </summary>
        private bool PCLS()
        {
            if (!justdontlike && done[0] && done[1] && done[2] && pscore + bonus[0] >= 55 && pscore < 8)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Exposes justdontlike, which Persuation resets to false on every run.
        /// </summary>
        private bool justno()
        {
            if (justdontlike)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Each PS method follows the pattern PS&lt;index&gt;&lt;points&gt;: it adds the points to
        /// pscore, removes that index from weak, and sets the first false done flag back to true.
        /// Because Persuation cleared flags from done[0] upward, answering each weak point restores
        /// them in the same order. Example: two weak points 6 and 4, starting pscore 3, then PS63
        /// and PS43 give pscore 9 and done {true, true, true}, so PCS needs bonus[0] of at least
        /// 46.
        /// </summary>
        private void PS21()
        {
            pscore += 1;
            // Removing an index that is not in weak changes nothing, but pscore and the done flags
            // are still updated.
            weak.Remove(2);
            // When all three flags are already true, no branch runs and only pscore changes.
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS22()
        {
            pscore += 2;
            weak.Remove(2);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS23()
        {
            pscore += 3;
            weak.Remove(2);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS24()
        {
            pscore += 4;
            weak.Remove(2);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS25()
        {
            pscore += 5;
            weak.Remove(2);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        /// <summary>
        /// Same pattern for weak index 3, adding 1 to 5 points.
        /// </summary>
        private void PS31()
        {
            pscore += 1;
            weak.Remove(3);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS32()
        {
            pscore += 2;
            weak.Remove(3);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS33()
        {
            pscore += 3;
            weak.Remove(3);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS34()
        {
            pscore += 4;
            weak.Remove(3);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS35()
        {
            pscore += 5;
            weak.Remove(3);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        /// <summary>
        /// Same pattern for weak index 4, whose bonus was tripled when weak points were chosen.
        /// </summary>
        private void PS41()
        {
            pscore += 1;
            weak.Remove(4);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS42()
        {
            pscore += 2;
            weak.Remove(4);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS43()
        {
            pscore += 3;
            weak.Remove(4);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS44()
        {
            pscore += 4;
            weak.Remove(4);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS45()
        {
            pscore += 5;
            weak.Remove(4);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        /// <summary>
        /// Same pattern for weak index 5, also tripled during selection.
        /// </summary>
        private void PS51()
        {
            pscore += 1;
            weak.Remove(5);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS52()
        {
            pscore += 2;
            weak.Remove(5);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS53()
        {
            pscore += 3;
            weak.Remove(5);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS54()
        {
            pscore += 4;
            weak.Remove(5);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS55()
        {
            pscore += 5;
            weak.Remove(5);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        /// <summary>
        /// Same pattern for weak index 6, also tripled during selection.
        /// </summary>
        private void PS61()
        {
            pscore += 1;
            weak.Remove(6);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS62()
        {
            pscore += 2;
            weak.Remove(6);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS63()
        {
            pscore += 3;
            weak.Remove(6);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS64()
        {
            pscore += 4;
            weak.Remove(6);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        private void PS65()
        {
            pscore += 5;
            weak.Remove(6);
            if (!done[0])
            {
                done[0] = true;
            }
            else if (!done[1])
            {
                done[1] = true;
            }
            else if (!done[2])
            {
                done[2] = true;
            }
        }
        
		/// <summary>
		/// Each requirement check returns whether the option is open and always sets text to the
		/// requirement message, whether or not it is met.
		/// </summary>
		private bool A21C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetSkillValue(DefaultSkills.Charm) >= 100;
            text = new TextObject("{=mfywicsm07}Charm skill is required at least 100.");
            return open;
        }
        private bool A22C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetHeroTraits().Honor > 0;
            text = new TextObject("{=mfywicsm08}Honor trait is required.");
            return open;
        }
        private bool A23C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.Clan.Tier >= 4;
            text = new TextObject("{=mfywicsm09}Clan Tier is required at least 4.");
            return open;
        }
        private bool A24C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetHeroTraits().Calculating > 0;
            text = new TextObject("{=mfywicsm10}Calculating trait is required.");
            return open;
        }

	
		/// <summary>
		/// Tests the raw bonus[7], which Persuation never considers as a weak point.
		/// </summary>
		private bool B21C(out TextObject text)
        {
            bool open;

            open = bonus[7] >= 15;
            text = new TextObject("{=mfywicsm11}Hidden qualities that she likes is required.");
            return open;
        }
        private bool B22C(out TextObject text)
        {
            bool open;

            open = (Hero.MainHero.GetSkillValue(DefaultSkills.OneHanded) + Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded) + Hero.MainHero.GetSkillValue(DefaultSkills.Polearm)) >= 150;
            text = new TextObject("{=mfywicsm12}The sum of the one-handed, two-handed, and polearm skills is required to be more than 150.");
            return open;
        }

        private bool B23C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetHeroTraits().Valor > 0;
            text = new TextObject("{=mfywicsm13}Valor trait is required.");
            return open;
        }
        private bool B24C(out TextObject text)
        {
            bool open;

            // Requires both bonus[4] of at least 8 and any non-zero bonus[6]; a negative bonus[6]
            // also passes.
            open = bonus[4] >= 8 && bonus[6] != 0;
            text = new TextObject("{=mfywicsm14}Certain of money is required. And at least one fief.");
            return open;
        }


        private bool C21C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetSkillValue(DefaultSkills.Trade) >= 100;
            text = new TextObject("{=mfywicsm19}Trade skill is required at least 100.");
            return open;
        }
        private bool C22C(out TextObject text)
        {
            bool open;

            // Tests the conversation hero's Steward skill rather than the player's.
            open = Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Steward) >= 100;
            text = new TextObject("{=mfywicsm20}Her Steward skill is required at least 100. (Not Player.)");
            return open;
        }

        private bool C23C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetSkillValue(DefaultSkills.Crafting) >= 100;
            text = new TextObject("{=mfywicsm21}Crafting skill is required at least 100.");
            return open;
        }
        private bool C24C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetHeroTraits().Calculating > 0;
            text = new TextObject("{=mfywicsm22}Calculating trait is required.");
            return open;
        }


		/// <summary>
		/// The D, E and other groups repeat the same out-text pattern; the thresholds are compared
		/// against the player's values unless noted.
		/// </summary>
		private bool D21C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetSkillValue(DefaultSkills.Charm) >= 100;
            text = new TextObject("{=mfywicsm15}Charm skill is required at least 100.");
            return open;
        }
        private bool D22C(out TextObject text)
        {
            bool open;

            open = (Hero.MainHero.GetSkillValue(DefaultSkills.Leadership) + Hero.MainHero.GetSkillValue(DefaultSkills.Tactics)) >= 100;
            text = new TextObject("{=mfywicsm16}The sum of the leadership and tactics skills is required to be more than 100.");
            return open;
        }
        private bool D23C(out TextObject text)
        {
            bool open;

            // Compares the raw bonus[2] against 20, not the relation value itself.
            open = bonus[2] >= 20;
            text = new TextObject("{=mfywicsm17}Relationship score is required at least 40.");
            return open;
        }

        private bool D24C(out TextObject text)
        {
            bool open;

            open = bonus[6] != 0;
            text = new TextObject("{=mfywicsm18}At least one fief is required.");
            return open;
        }

		/// <summary>
		/// Opens on the raw bonus[5], not on the clan tier.
		/// </summary>
		private bool E21C(out TextObject text)
        {
            bool open;

            open = bonus[5] >= 8;
            text = new TextObject("{=mfywicsm23}Clan Tier is required at least 4.");
            return open;
        }
        private bool E22C(out TextObject text)
        {
            bool open;

            open = bonus[4] >= 8;
            text = new TextObject("{=mfywicsm24}Certain of money is required.");
            return open;
        }
        private bool E23C(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetSkillValue(DefaultSkills.Medicine) >= 60;
            text = new TextObject("{=mfywicsm25}Medicine skill is required at least 60.");
            return open;
        }
        private bool E24C(out TextObject text)
        {
            bool open;

            // Tests the conversation hero's Scouting skill rather than the player's.
            open = Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Scouting) >= 100;
            text = new TextObject("{=mfywicsm26}Her Scouting skill is required at least 100. (Not Player.)");
            return open;
        }


        /// <summary>
        /// The punishment checks split this hero's state: Punish1 and Punish2 cover a pending
        /// punishment from 1 to 99 at stage 1 or stage 2 and up, Punish3 covers 100 or more at
        /// stage 1 or 2, and Punish4 covers stage 1 with relation of -10 or lower.
        /// </summary>
        private bool Punish1()
        {
            if(punishment[iswho] > 0 && punishment[iswho] < 100)
            {
                if (stage[iswho] == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }
        private bool Punish2()
        {
            if(punishment[iswho] > 0 &&  punishment[iswho] < 100)
            {
                if (stage[iswho] >= 2)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        private bool Punish3()
        {
            if(punishment[iswho] >= 100 && (stage[iswho] == 1 || stage[iswho] == 2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Unlike the others, this ignores the punishment value and reads the live relation with
        /// the conversation hero.
        /// </summary>
        private bool Punish4()
        {
            if(stage[iswho] == 1 && Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) <= -10)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Passes an amount scaled by the stored punishment to AlertMessage, then clears it so the
        /// same punishment is not applied twice. Example: punishment 7 gives -35, or -7 when
        /// offoption1 is set.
        /// </summary>
        private void Punishresult1()
        {
            if (!offoption1)
            {
                AlertMessage(punishment[iswho] * -5, Hero.OneToOneConversationHero);
            }
            else
            {
                AlertMessage(punishment[iswho] * -1, Hero.OneToOneConversationHero);
            }
            punishment[iswho] = 0;
        }
        /// <summary>
        /// Heavier version of Punishresult1: punishment 7 gives -70, or -21 with offoption1.
        /// </summary>
        private void Punishresult2()
        {
            if (!offoption1)
            {
                AlertMessage(punishment[iswho] * -10, Hero.OneToOneConversationHero);
            }
            else
            {
                AlertMessage(punishment[iswho] * -3, Hero.OneToOneConversationHero);
            }
            punishment[iswho] = 0;
        }
        /// <summary>
        /// A flat -30 for punishments of 100 or more; it also clears the punishment and steps stage
        /// 2 down to 1, leaving stage 1 as it is.
        /// </summary>
        private void Punishresult3()
        {
            AlertMessage(-30, Hero.OneToOneConversationHero);
            punishment[iswho] = 0;
            if (stage[iswho] == 2)
            {
                stage[iswho] = 1;
            }


        }
        /// <summary>
        /// Stage -1 ends the relationship for this hero until restoreS leads to reSresult putting
        /// it back to 0.
        /// </summary>
        private void Punishresult4()
        {
            AlertMessage(-5, Hero.OneToOneConversationHero);
            stage[iswho] = -1;
        }

		/// <summary>
		/// Both checks need more than 6 days since the last timestamp in times2; IsStage1de needs
		/// stage 1 and IsStage2de any stage above 1.
		/// </summary>
		private bool IsStage1de()
        {
            if(times2[iswho].ElapsedDaysUntilNow > 6f && stage[iswho] == 1)
            {
                return true;
            }
            else
                return false;
        }
        private bool IsStage2de()
        {
            if (times2[iswho].ElapsedDaysUntilNow > 6f && stage[iswho] > 1)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Needs bonus[0] of at least 50 and bonus[2] of at least 15.
        /// </summary>
        private bool begg()
        {
            if (bonus[0] >= 50 && bonus[2] >= 15)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Stage 3 undoes the marriage on both sides and ends the romance with -50; stages 1 and 2
        /// only pass -30 to AlertMessage. Every stage ends at -1 with a fresh timestamp.
        /// </summary>
        private void divorce()
        {
            // Only spouse references and romance state are cleared here; clan membership and
            // occupation set by Marriage are not changed.
            if (stage[iswho] == 3)
            {
                Hero.MainHero.Spouse = null;
                Hero.OneToOneConversationHero.Spouse = null;
                ChangeRomanticStateAction.Apply(Hero.MainHero, Hero.OneToOneConversationHero, TaleWorlds.CampaignSystem.Romance.RomanceLevelEnum.Ended);
                AlertMessage(-50, Hero.OneToOneConversationHero);
            }
            else if (stage[iswho] == 1 || stage[iswho] == 2)
            {
                AlertMessage(-30, Hero.OneToOneConversationHero);
            }

            // Resetting the timer starts the 6-day wait that restoreF and restoreS check before a
            // reconciliation attempt.
            times2[iswho] = CampaignTime.Now;
            stage[iswho] = -1;

        }

        /// <summary>
        /// restoreF and restoreS share the 6-day and stage -1 checks and split on bonus[2] below or
        /// at least 5, so exactly one is true once the wait is over.
        /// </summary>
        private bool restoreF()
        {
            if (times2[iswho].ElapsedDaysUntilNow > 6f && stage[iswho] == -1 && bonus[2] < 5)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool restoreS()
        {
            if (times2[iswho].ElapsedDaysUntilNow > 6f && stage[iswho] == -1 && bonus[2] >= 5)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// A failed reconciliation passes -5 to AlertMessage and restarts the timer, so another try
        /// needs more than 6 more days.
        /// </summary>
        private void reFresult()
        {
            AlertMessage(-5, Hero.OneToOneConversationHero);

            times2[iswho] = CampaignTime.Now;
        }
        /// <summary>
        /// A successful reconciliation returns this hero to stage 0, where shecomefirst can offer
        /// the relationship again after another 6 days.
        /// </summary>
        private void reSresult()
        {
            stage[iswho] = 0;
            times2[iswho] = CampaignTime.Now;
        }

		/// <summary>
		/// She approaches only after 6 days at stage 0 with bonus[0] of at least 20 and bonus[2] of
		/// at least 10, and only if no hero in stage is above 0.
		/// </summary>
		private bool shecomefirst()
        {
            if(times2[iswho].ElapsedDaysUntilNow > 6f && stage[iswho] == 0 && bonus[0] >= 20 && bonus[2] >= 10)
            {
                // This scans every slot, including iswho, so any active relationship with another
                // hero blocks the approach.
                for (int u = 0; u < stage.Length; u++)
                {
                    if(stage[u] > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepting moves stage 0 to 1, passes +5 to AlertMessage and starts the timer used by the
        /// stage checks.
        /// </summary>
        private void accept()
        {
            stage[iswho] = 1;
            AlertMessage(5, Hero.OneToOneConversationHero);
            times2[iswho] = CampaignTime.Now;
        }
        /// <summary>
        /// Refusing sends this hero to -1 with -10, and the timer starts the wait before restoreF
        /// or restoreS can apply.
        /// </summary>
        private void refuse()
        {
            stage[iswho] = -1;
            AlertMessage(-10, Hero.OneToOneConversationHero);
            times2[iswho] = CampaignTime.Now;
        }


        /// <summary>
        /// Ends the intimate scene: applies the pregnancy decided by Pregnant, then closes any
        /// running mission.
        /// </summary>
        private void WIC_Close()
        {
            // pmode is not reset here; Pregnant sets it to 0 on every call, so it must run before
            // this for the result to be current.
            if(pmode == 1)
            {
                MalfoyPregnant(Hero.OneToOneConversationHero);
            }


            if (Mission.Current != null)
            {
                Mission.Current.EndMission();
            }
        }

        /// <summary>
        /// WIC_CloseISMission and WIC_CloseNOTMission are exact opposites on Mission.Current, so
        /// one of the two is always true.
        /// </summary>
        private bool WIC_CloseISMission()
        {
            if(Mission.Current != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool WIC_CloseNOTMission()
        {
            if (Mission.Current == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// WIC_Normal and WIC_100 are always open; only their text differs. The name is put into
        /// the text when called, so the conversation hero must be set.
        /// </summary>
        private bool WIC_Normal(out TextObject text)
        {
            bool open = true;
            TextObject t = new TextObject("{=mfywicsm45}{Hero} has a chance of conceiving your child.");
            t.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            text = t;
            return open;
        }

        /// <summary>
        /// Open only when the player has the Virile charm perk.
        /// </summary>
        private bool WIC_Virile(out TextObject text)
        {
            bool open;

            open = Hero.MainHero.GetPerkValue(DefaultPerks.Charm.Virile);
            TextObject t = new TextObject("{=mfywicsm46}{Hero} has a higher chance of conceiving your child. Requires Virile perk.");
            t.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            text = t;

            return open;
        }

        private bool WIC_100(out TextObject text)
        {
            bool open = true;
            TextObject t = new TextObject("{=mfywicsm66}{Hero} will definitely be pregnant with your child.");
            t.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            text = t;
            return open;
        }

		/// <summary>
		/// Rolls whether the conversation hero conceives and stores the result in pmode for
		/// WIC_Close.
		/// </summary>
		private void Pregnant()
        {
            // Cleared first so an earlier success does not carry over when this call makes no
            // roll.
            pmode = 0;

            // Males, heroes already pregnant and a null conversation hero skip the roll and keep
            // pmode at 0.
            if(Hero.OneToOneConversationHero != null && Hero.OneToOneConversationHero.IsFemale && Hero.OneToOneConversationHero.IsPregnant == false)
            {
                // pd is the number of equally likely outcomes; only a roll of 0 succeeds, so a
                // larger pd means a smaller chance.
                int pd = 6;

                // Ages strictly between 18 and 25 get pd 5, 25 to below 35 keep 6, and 35 to below
                // 50 get 8; age 18 or under and 50 or over fall to the last branch.
                if(Hero.OneToOneConversationHero.Age > 18 && Hero.OneToOneConversationHero.Age < 25)
                {
                    pd--;
                }
                else if (Hero.OneToOneConversationHero.Age >= 25 && Hero.OneToOneConversationHero.Age < 35)
                {
                }
                else if (Hero.OneToOneConversationHero.Age >= 35 && Hero.OneToOneConversationHero.Age < 50)
                {
                    pd += 2;
                }
                else
                {
                    // Adding 100 pushes pd past the limit below, so no roll happens for those
                    // ages.
                    pd += 100;
                }

                if(pd < 100)
                {
                    // With Next(pd) giving 0 to pd-1, pmode becomes 1 with chance 1 in pd: age 22
                    // gives 1 in 5, age 30 1 in 6, age 40 1 in 8.
                    int roll = random.Next(pd);

                    if(roll == 0)
                    {
                        pmode = 1;
                    }
                }

            }




        }
    }
}
