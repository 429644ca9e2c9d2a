/*
 * Conditions and outcomes for one-to-one companion scenes, plus a periodic check that picks
 * companions who may start a talk. The WIC13 and WIC14 C methods are Boolean gates. Several R
 * methods raise a per-companion sit counter capped at 10, call a pregnancy helper, raise
 * punishment for other active companions and end with WIC_Close. Each Is...3 method gates a third
 * event for one fixed companion index, and most of the matching Is...3R methods mark it done in
 * already3. These methods share currentHeroNumber, currentHeroScore, the stage and sit arrays, the
 * times1, times5 and times6 timers and the heroes list. WIC_Can_Occur_Event gathers companions
 * near the player and passes them to WIC_Need_Talk.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TaleWorlds.CampaignSystem;
using TaleWorlds.MountAndBlade;
using TaleWorlds.Core;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.Localization;
using TaleWorlds.Library;
using TaleWorlds.ObjectSystem;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.GameState;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Party;




namespace Women_In_Calradia
{
    partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        private void WIC13_R3()
        {
            // The {Number} variable is filled only after the count is rolled, so the number shown
            // and the number added come from the same value.
            TextObject meatText = new TextObject("{=mfywicsm42}{Number} pieces of meat have been added to your inventory.", null);

            // Next(2, 5) excludes its upper bound, so add is 2, 3 or 4.
            int add = this.random.Next(2, 5);
            meatText.SetTextVariable("Number", add);
            InformationManager.DisplayMessage(new InformationMessage(meatText.ToString()));
            // The item is looked up by its string id "meat", and the rolled count goes straight
            // into the main party's item roster.
            PartyBase.MainParty.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("meat"), add);


            // A fixed localised line, shown after the meat notice and before the alert.
            var inquiryData = new TextObject("{=mfywicsm29}She seems to like.", null).ToString();
            InformationManager.DisplayMessage(new InformationMessage(inquiryData));

            // Passes a positive 3 and the current conversation partner to the shared library alert
            // helper.
            ZALVERO_Library.AlertMessage(3, Hero.OneToOneConversationHero);


            // Raises this companion's sit4 counter and clamps it to 10. For example, 10 becomes 11
            // and is set back to 10, so this path never leaves the counter above 10. IsQiana3
            // reads this counter.
            this.sit4[currentHeroNumber] = (Int16)(this.sit4[currentHeroNumber] + 1);
            if (this.sit4[currentHeroNumber] > 10)
            {
                this.sit4[currentHeroNumber] = 10;
            }
            // times5 is a single field shared by all companions. Resetting it here also restarts
            // the two-day wait that IsQiana3, IsBelladonna3, IsLinda3 and IsLayana3 test.
            times5 = CampaignTime.Now;
            // Runs after the counter and timer updates and before the punishment pass.
            PregnantH();

            // Raises jealousy in every other companion with a positive stage who is not
            // deactivated. When Inventory[3] is non-zero the chance is 1 in 4, otherwise 1 in 3.
            // The same 1 in 3 applies when the lookup throws.
            for (Int32 i = 0; i < 15; i++)
            {
                // Skips the companion in this scene and any index whose stage is 0 or below.
                if (this.stage[i] > 0 && i != currentHeroNumber)
                {
                    // A null or empty deactiveheroes collection excludes nobody; otherwise listed
                    // indexes are skipped.
                    if (this.deactiveheroes == null || this.deactiveheroes.IsEmpty<int>() || !(this.deactiveheroes.Contains(i)))
                    {
                        try
                        {
                            // With the null-conditional, a missing ZALVERO_Merchant behavior gives
                            // null, and null != 0 is true, so it takes the 1 in 4 branch. An
                            // exception, such as an index out of range, falls into the catch and
                            // uses 1 in 3.
                            var butterCount = Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3];
                            if (butterCount != 0)
                            {
                                if (this.random.Next(4) == 0)
                                {
                                    // Each call raises punishment by at most one for each other
                                    // companion.
                                    this.punishment[i] = (Int16)(this.punishment[i] + 1);
                                }
                            }
                            else
                            {
                                if (this.random.Next(3) == 0)
                                {
                                    this.punishment[i] = (Int16)(this.punishment[i] + 1);
                                }
                            }



                        }
                        catch
                        {
                            if (this.random.Next(3) == 0)
                            {
                                this.punishment[i] = (Int16)(this.punishment[i] + 1);
                            }

                        }




                    }

                }
            }


            // The last step, after every counter and punishment change.
            WIC_Close();
        }

        /// <summary>
        /// True once at least 5 in-game days have passed since times6 and the current companion's
        /// stage is 0 or more. A negative stage blocks it.
        /// </summary>
        private Boolean WIC14_C1()
        {
            if (this.times6.ElapsedDaysUntilNow >= 5f && this.stage[currentHeroNumber] >= 0)
            {
                return true;
            }
            return false;
        }

        private Boolean WIC14_C2()
        {
            // Scores are compared as gains over the randomScorePenalty/randomRelationPenalty
            // baselines, not as absolute values. For example, score 0 = 60 with randomScorePenalty
            // = 20 gives a gain of 40, which passes the 35 threshold.
            if (this.currentHeroScore[0] - this.randomScorePenalty >= 35 && this.currentHeroScore[2] - this.randomRelationPenalty >= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stricter than WIC14_C2: it needs sit5 of at least 2, and gains of 50 and 10 over the
        /// penalty baselines. For example, score 0 = 75 with randomScorePenalty = 20 gives 55,
        /// which passes; relation 14 with randomRelationPenalty = 5 gives 9, which fails.
        /// </summary>
        private Boolean WIC14_C3()
        {
            if (this.sit5[currentHeroNumber] > 1 && this.currentHeroScore[0] - this.randomScorePenalty >= 50 && this.currentHeroScore[2] - this.randomRelationPenalty >= 10)
            {
                return true;
            }
            return false;
        }

        private Boolean WIC14_C4()
        {
            // Unlike WIC14_C1, a stage of exactly 0 does not pass here.
            if (this.stage[currentHeroNumber] > 0)
            {
                return true;
            }
            return false;


        }

        /// <summary>
        /// Repeats the WIC14_C2 test, so the -2 alert fires only when those thresholds hold;
        /// otherwise nothing happens. It changes no counter and does not call WIC_Close.
        /// </summary>
        private void WIC14_R1()
        {

            if (this.currentHeroScore[0] - this.randomScorePenalty >= 35 && this.currentHeroScore[2] - this.randomRelationPenalty >= 5)
            {

                ZALVERO_Library.AlertMessage(-2, Hero.OneToOneConversationHero);

            }
        }



        private void WIC14_R2()
        {

            // Same capped increment as in WIC13_R3, but on sit5, which WIC14_C3 and IsAnette3
            // read.
            this.sit5[currentHeroNumber] = (Int16)(this.sit5[currentHeroNumber] + 1);
            if (this.sit5[currentHeroNumber] > 10)
            {
                this.sit5[currentHeroNumber] = 10;
            }
            // Calls Pregnant, whereas WIC13_R3 and WIC14_R3 call PregnantH.
            Pregnant();


            // Same jealousy pass as in WIC13_R3, with lower chances: 1 in 5 when Inventory[3] is
            // non-zero, otherwise 1 in 4, and 1 in 4 after an exception.
            for (Int32 i = 0; i < 15; i++)
            {
                if (this.stage[i] > 0 && i != currentHeroNumber)
                {
                    if (this.deactiveheroes == null || this.deactiveheroes.IsEmpty<int>() || !(this.deactiveheroes.Contains(i)))
                    {
                        try
                        {
                            var butterCount = Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3];
                            if (butterCount != 0)
                            {
                                if (this.random.Next(5) == 0)
                                {
                                    this.punishment[i] = (Int16)(this.punishment[i] + 1);
                                }
                            }
                            else
                            {
                                if (this.random.Next(4) == 0)
                                {
                                    this.punishment[i] = (Int16)(this.punishment[i] + 1);
                                }
                            }



                        }
                        catch
                        {
                            if (this.random.Next(4) == 0)
                            {
                                this.punishment[i] = (Int16)(this.punishment[i] + 1);
                            }

                        }




                    }

                }
            }

            WIC_Close();
        }




        /// <summary>
        /// Like WIC14_R2 on the sit5 counter, but it also sends the +3 alert and message, calls
        /// PregnantH and uses the higher punishment chances of WIC13_R3. Unlike WIC13_R3, it leaves
        /// times5 unchanged.
        /// </summary>
        private void WIC14_R3()
        {

            ZALVERO_Library.AlertMessage(3, Hero.OneToOneConversationHero);

            var inquiryData = new TextObject("{=mfywicsm29}She seems to like.", null).ToString();
            InformationManager.DisplayMessage(new InformationMessage(inquiryData));

            // Clamped to 10 in the same way as the other sit counters.
            this.sit5[currentHeroNumber] = (Int16)(this.sit5[currentHeroNumber] + 1);
            if (this.sit5[currentHeroNumber] > 10)
            {
                this.sit5[currentHeroNumber] = 10;
            }
            PregnantH();

            // The chances in this pass match WIC13_R3, not the lower ones in WIC14_R2.
            for (Int32 i = 0; i < 15; i++)
            {
                if (this.stage[i] > 0 && i != currentHeroNumber)
                {
                    if (this.deactiveheroes == null || this.deactiveheroes.IsEmpty<int>() || !(this.deactiveheroes.Contains(i)))
                    {
                        try
                        {
                            var butterCount = Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3];
                            if (butterCount != 0)
                            {
                                if (this.random.Next(4) == 0)
                                {
                                    this.punishment[i] = (Int16)(this.punishment[i] + 1);
                                }
                            }
                            else
                            {
                                if (this.random.Next(3) == 0)
                                {
                                    this.punishment[i] = (Int16)(this.punishment[i] + 1);
                                }
                            }



                        }
                        catch
                        {
                            if (this.random.Next(3) == 0)
                            {
                                this.punishment[i] = (Int16)(this.punishment[i] + 1);
                            }

                        }




                    }

                }
            }

            WIC_Close();
        }

        /// <summary>
        /// Third-event gate for index 0. It needs the done flag clear, a relation score of at least
        /// 10, a sit3 counter of at least 3, and the sword item present in the object manager.
        /// </summary>
        private Boolean IsSonadel3()
        {

            if (this.already3[0] == false
                && this.currentHeroNumber == 0
                && this.currentHeroScore[2] >= 10
                && this.sit3[currentHeroNumber] > 2)
            {
                // This condition has a side effect. If the item lookup returns null, already3[0]
                // is set, and because that flag is tested first the gate returns false on every
                // later call.
                if (MBObjectManager.Instance.GetObject<ItemObject>("wic_sword_sonadel") == null)
                {
                    this.already3[0] = true;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate for index 1, with no hero lookup: the done flag, a relation score of at least 10
        /// and sit5 above 2, which WIC14_R2 and WIC14_R3 raise.
        /// </summary>
        private Boolean IsAnette3()
        {

            if (this.already3[1] == false
                && this.currentHeroNumber == 1
                && this.currentHeroScore[2] >= 10
                && this.sit5[currentHeroNumber] > 2)
            {

                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 2. The search keeps only an active, living hero whose template id is
        /// "malfoycustom_2" and who is in this.heroes; a null result fails the gate.
        /// </summary>
        private Boolean IsQiana3()
        {
            // The heroes list checks run inside the predicate, so a null or empty list rejects
            // every hero and leaves qiana null.
            Hero qiana = Hero.FindFirst(delegate (Hero t)
            {
                if (t == null)
                {
                    return false;
                }
                if (!t.IsActive)
                {
                    return false;
                }
                if (!t.IsAlive)
                {
                    return false;
                }
                if (t.Template == null)
                {
                    return false;
                }
                if (t.Template.StringId == null)
                {
                    return false;
                }
                if (t.Template.StringId != "malfoycustom_2")
                {
                    return false;
                }
                if (this.heroes == null)
                {
                    return false;
                }
                if (this.heroes.IsEmpty<Hero>())
                {
                    return false;
                }
                if (!(this.heroes.Contains(t)))
                {
                    return false;
                }



                return true;
            });

            // Also needs sit4 above 2, more than 2 days since the shared times5, and the hero not
            // already pregnant. For example, if WIC13_R3 reset times5 1.5 days ago, the gate stays
            // closed until that value passes 2.
            if (qiana != null && this.already3[2] == false && this.currentHeroNumber == 2 && this.currentHeroScore[2] >= 10 && this.sit4[currentHeroNumber] > 2 && this.times5.ElapsedDaysUntilNow > 2f && qiana.IsPregnant == false)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 3: it waits until more than 100 days have passed since this companion's
        /// times1 entry.
        /// </summary>
        private Boolean IsMina3()
        {
            if (this.already3[3] == false
                && this.currentHeroNumber == 3
                && this.currentHeroScore[2] >= 10
                && this.times1[currentHeroNumber].ElapsedDaysUntilNow > 100f)
            {


                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 4, using the same search for template "malfoycustom_4".
        /// </summary>
        private Boolean IsBelladonna3()
        {
            Hero belad = Hero.FindFirst(delegate (Hero t)
            {
                if (t == null)
                {
                    return false;
                }
                if (!t.IsActive)
                {
                    return false;
                }
                if (!t.IsAlive)
                {
                    return false;
                }
                if (t.Template == null)
                {
                    return false;
                }
                if (t.Template.StringId == null)
                {
                    return false;
                }
                if (t.Template.StringId != "malfoycustom_4")
                {
                    return false;
                }
                if (this.heroes == null)
                {
                    return false;
                }
                if (this.heroes.IsEmpty<Hero>())
                {
                    return false;
                }
                if (!(this.heroes.Contains(t)))
                {
                    return false;
                }



                return true;
            });
            // Besides the relation score, it needs sit1 above 2, the shared two-day times5 wait
            // and the hero not pregnant.
            if (belad != null && this.already3[4] == false
                && this.currentHeroNumber == 4
                && this.currentHeroScore[2] >= 10
                && this.sit1[currentHeroNumber] > 2
                && this.times5.ElapsedDaysUntilNow > 2f && belad.IsPregnant == false)
            {


                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 5, only for a male player; the early return skips the hero search.
        /// </summary>
        private Boolean IsLinda3()
        {
            if (Hero.MainHero.IsFemale)
            {
                return false;
            }

            Hero linda = Hero.FindFirst(delegate (Hero t)
            {
                if (t == null)
                {
                    return false;
                }
                if (!t.IsActive)
                {
                    return false;
                }
                if (!t.IsAlive)
                {
                    return false;
                }
                if (t.Template == null)
                {
                    return false;
                }
                if (t.Template.StringId == null)
                {
                    return false;
                }
                if (t.Template.StringId != "malfoycustom_5")
                {
                    return false;
                }
                if (this.heroes == null)
                {
                    return false;
                }
                if (this.heroes.IsEmpty<Hero>())
                {
                    return false;
                }
                if (!(this.heroes.Contains(t)))
                {
                    return false;
                }



                return true;
            });


            // Also needs eventconditionswitch[5], the two-day times5 wait, the hero not pregnant,
            // and more than 2 days since tournamentwintime.
            if (linda != null && this.already3[5] == false
                && this.currentHeroNumber == 5
                && this.currentHeroScore[2] >= 10
                && this.eventconditionswitch[5] == true
                && this.times5.ElapsedDaysUntilNow > 2f
                && linda.IsPregnant == false
                && this.tournamentwintime.ElapsedDaysUntilNow > 2f
                )
            {

                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 6: only the done flag, a relation score of at least 10 and
        /// eventconditionswitch[6].
        /// </summary>
        private Boolean IsAdrianne3()
        {
            if (this.already3[6] == false
                && this.currentHeroNumber == 6
                && this.currentHeroScore[2] >= 10
                 && this.eventconditionswitch[6] == true)
            {

                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 7, with the same shape as IsAdrianne3 but reading
        /// eventconditionswitch[7].
        /// </summary>
        private Boolean IsLaura3()
        {
            if (this.already3[7] == false
                && this.currentHeroNumber == 7
                && this.currentHeroScore[2] >= 10
                 && this.eventconditionswitch[7] == true)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Gate for index 8, with a lower relation threshold of 5, at least one in-game year since
        /// times1[8], and currentHeroScore[4] of 2 or less. All scores are compared as absolute
        /// values, not as gains over the penalty baselines.
        /// </summary>
        private Boolean IsAudre3()
        {
            if (this.already3[8] == false
                && this.currentHeroNumber == 8
                && this.currentHeroScore[2] >= 5
                && this.times1[currentHeroNumber].ElapsedYearsUntilNow >= 1f
                && this.currentHeroScore[4] <= 2
                )
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Gate for index 9: it passes only while the found hero, template "malfoycustom_9", is the
        /// main party's effective engineer.
        /// </summary>
        private bool IsSuLan3()
        {
            Hero suran = Hero.FindFirst(delegate (Hero t)
            {
                if (t == null)
                {
                    return false;
                }
                if (!t.IsActive)
                {
                    return false;
                }
                if (!t.IsAlive)
                {
                    return false;
                }
                if (t.Template == null)
                {
                    return false;
                }
                if (t.Template.StringId == null)
                {
                    return false;
                }
                if (t.Template.StringId != "malfoycustom_9")
                {
                    return false;
                }
                if (this.heroes == null)
                {
                    return false;
                }
                if (this.heroes.IsEmpty<Hero>())
                {
                    return false;
                }
                if (!(this.heroes.Contains(t)))
                {
                    return false;
                }



                return true;
            });

            // The party null checks come before the engineer comparison, so a missing main party
            // fails the gate instead of throwing.
            if (suran != null
                && this.already3[9] == false
                && this.currentHeroNumber == 9
                && this.currentHeroScore[2] >= 10
                && PartyBase.MainParty != null
                && PartyBase.MainParty.MobileParty != null
                && PartyBase.MainParty.MobileParty.EffectiveEngineer != null
                && PartyBase.MainParty.MobileParty.EffectiveEngineer == suran
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate for index 10: it needs hidesuccess above 2 as well as the usual done flag and
        /// relation score.
        /// </summary>
        private Boolean IsKally3()
        {

            if (this.already3[10] == false
                && this.currentHeroNumber == 10
                && this.currentHeroScore[2] >= 10
                && this.hidesuccess > 2
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate for index 11 with no already3 check. It can pass again whenever
        /// eventconditionswitch[11] is true, and IsFenella3R clears that switch rather than setting
        /// a done flag.
        /// </summary>
        private Boolean IsFenella3()
        {
            if (this.currentHeroNumber == 11
                && this.currentHeroScore[2] >= 10
                && this.eventconditionswitch[11]
                )
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate for index 12, with the same shape as IsBelladonna3, for template "malfoycustom_12".
        /// </summary>
        private Boolean IsLayana3()
        {
            Hero layana = Hero.FindFirst(delegate (Hero t)
            {
                if (t == null)
                {
                    return false;
                }
                if (!t.IsActive)
                {
                    return false;
                }
                if (!t.IsAlive)
                {
                    return false;
                }
                if (t.Template == null)
                {
                    return false;
                }
                if (t.Template.StringId == null)
                {
                    return false;
                }
                if (t.Template.StringId != "malfoycustom_12")
                {
                    return false;
                }
                if (this.heroes == null)
                {
                    return false;
                }
                if (this.heroes.IsEmpty<Hero>())
                {
                    return false;
                }
                if (!(this.heroes.Contains(t)))
                {
                    return false;
                }



                return true;
            });
            // Needs sit2 above 2, the shared two-day times5 wait and the hero not pregnant.
            if (layana != null && this.already3[12] == false
                && this.currentHeroNumber == 12
                && this.currentHeroScore[2] >= 10
                && this.sit2[currentHeroNumber] > 2
                && this.times5.ElapsedDaysUntilNow > 2f && layana.IsPregnant == false
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate for index 13, keyed on eventconditionswitch[13].
        /// </summary>
        private Boolean IsYoselin3()
        {
            if (this.already3[13] == false
                && this.currentHeroNumber == 13
                && this.currentHeroScore[2] >= 10
                && this.eventconditionswitch[13]
                )
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate for index 14, only for a male player with no spouse.
        /// </summary>
        private Boolean IsHerdis3()
        {
            if (Hero.MainHero.IsFemale)
            {
                return false;
            }
            if (Hero.MainHero.Spouse != null)
            {
                return false;
            }

            // Fails if any of the 15 companions, index 14 included, has reached stage 2. Together
            // with the later stage[14] >= 0 test, this limits index 14 to stage 0 or 1.
            for (Int32 j = 0; j < 15; j++)
            {

                if (this.stage[j] >= 2)
                {
                    return false;
                }
            }

            // Same template search as the other gates, for "malfoycustom_14". The hero found must
            // also be younger than 35.
            Hero Herdis = Hero.FindFirst(delegate (Hero t)
            {
                if (t == null)
                {
                    return false;
                }
                if (!t.IsActive)
                {
                    return false;
                }
                if (!t.IsAlive)
                {
                    return false;
                }
                if (t.Template == null)
                {
                    return false;
                }
                if (t.Template.StringId == null)
                {
                    return false;
                }
                if (t.Template.StringId != "malfoycustom_14")
                {
                    return false;
                }
                if (this.heroes == null)
                {
                    return false;
                }
                if (this.heroes.IsEmpty<Hero>())
                {
                    return false;
                }
                if (!(this.heroes.Contains(t)))
                {
                    return false;
                }



                return true;
            });
            // Uses absolute scores rather than gains over randomScorePenalty/randomRelationPenalty,
            // and needs one in-game year since times1[14].
            if (Herdis != null
                && this.already3[14] == false
                && this.currentHeroNumber == 14
                && this.currentHeroScore[0] >= 35
                && this.currentHeroScore[2] >= 5
                && Herdis.Age < 35
                && this.stage[14] >= 0
                 && this.times1[14].ElapsedYearsUntilNow >= 1f
                )
            {

                return true;
            }
            return false;
        }



        /// <summary>
        /// Outcome for index 0: marks it done and adds one sword to the main party. IsSonadel3
        /// returns true only when the same item lookup succeeded.
        /// </summary>
        private void IsSonadel3R()
        {
            // already3 is indexed by currentHeroNumber, which equals the gate's fixed index
            // because each gate requires that match.
            this.already3[currentHeroNumber] = true;
            ItemObject Sword = MBObjectManager.Instance.GetObject<ItemObject>("wic_sword_sonadel");


            MobileParty.MainParty.ItemRoster.AddToCounts(Sword, 1);

            var giftText = new TextObject("{=mfywicsm65}You received {MalValue} item as a gift from {Hero}.", null);
            // Reads Hero.OneToOneConversationHero, so this runs while a one-to-one conversation is
            // active.
            giftText.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            giftText.SetTextVariable("MalValue", Sword.Name);


            // Shown as a quick information popup rather than the message log used elsewhere in
            // this file.
            MBInformationManager.AddQuickInformation(giftText, 4000, null, null, "");




        }

        /// <summary>
        /// Gives the conversation hero one unspent attribute point and four unspent focus points,
        /// then marks index 1 done.
        /// </summary>
        private void IsAnette3R()
        {
            this.already3[currentHeroNumber] = true;
            Hero.OneToOneConversationHero.HeroDeveloper.UnspentAttributePoints = Hero.OneToOneConversationHero.HeroDeveloper.UnspentAttributePoints + 1;
            Hero.OneToOneConversationHero.HeroDeveloper.UnspentFocusPoints = Hero.OneToOneConversationHero.HeroDeveloper.UnspentFocusPoints + 4;

            var inquiryData = new TextObject("{=mfywicsm31}Bonus stats have been added for her.", null).ToString();
            InformationManager.DisplayMessage(new InformationMessage(inquiryData));
        }

        /// <summary>
        /// Restarts the shared times5 wait, which blocks the other pregnancy-type gates for 2 days.
        /// It then stores the conversation hero in TempPregHero and sets pmode to 1 before
        /// WIC_Close is called.
        /// </summary>
        private void IsQiana3R()
        {
            this.times5 = CampaignTime.Now;
            this.already3[currentHeroNumber] = true;
            this.TempPregHero = Hero.OneToOneConversationHero;
            this.pmode = 1;

            WIC_Close();
        }


        /// <summary>
        /// Same reward and message as IsAnette3R, for index 3.
        /// </summary>
        private void IsMina3R()
        {
            this.already3[currentHeroNumber] = true;
            Hero.OneToOneConversationHero.HeroDeveloper.UnspentAttributePoints = Hero.OneToOneConversationHero.HeroDeveloper.UnspentAttributePoints + 1;
            Hero.OneToOneConversationHero.HeroDeveloper.UnspentFocusPoints = Hero.OneToOneConversationHero.HeroDeveloper.UnspentFocusPoints + 4;

            var inquiryData = new TextObject("{=mfywicsm31}Bonus stats have been added for her.", null).ToString();
            InformationManager.DisplayMessage(new InformationMessage(inquiryData));
        }

        /// <summary>
        /// Same steps as IsQiana3R, for index 4.
        /// </summary>
        private void IsBelladonna3R()
        {
            this.times5 = CampaignTime.Now;
            this.already3[currentHeroNumber] = true;
            this.TempPregHero = Hero.OneToOneConversationHero;
            this.pmode = 1;

            WIC_Close();
        }

        /// <summary>
        /// Same steps as IsQiana3R, for index 5.
        /// </summary>
        private void IsLinda3R()
        {
            this.times5 = CampaignTime.Now;
            this.already3[currentHeroNumber] = true;
            this.TempPregHero = Hero.OneToOneConversationHero;
            this.pmode = 1;

            WIC_Close();
        }


        /// <summary>
        /// A fixed gift of 150000 gold added through ChangeHeroGold, reported with the gold message
        /// template.
        /// </summary>
        private void IsAdrianne3R()
        {
            this.already3[currentHeroNumber] = true;
            int add = 150000;




            Hero.MainHero.ChangeHeroGold(add);






            TextObject giftText = new TextObject("{=mfywicsm63}You received {MalValue} Golds from {Hero}.", null);
            giftText.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            giftText.SetTextVariable("MalValue", add);


            MBInformationManager.AddQuickInformation(giftText, 4000, null, null, "");



        }

        /// <summary>
        /// Marks index 7 done and passes 10 to the alert helper.
        /// </summary>
        private void IsLaura3R()
        {
            this.already3[currentHeroNumber] = true;

            ZALVERO_Library.AlertMessage(10, Hero.OneToOneConversationHero);



        }

        /// <summary>
        /// The gold scales with the player clan tier: 20000 at tier 1 or lower, 20000 more for each
        /// tier from 2 to 5, and 200000 above that. For example, tier 3 gives 60000 and tier 6
        /// gives 200000.
        /// </summary>
        private void IsAudre3R()
        {
            this.already3[currentHeroNumber] = true;
            Int32 add = 0;
            if (Hero.MainHero.Clan.Tier <= 1)
            {
                add = 20000;
                Hero.MainHero.ChangeHeroGold(add);
            }

            else if (Hero.MainHero.Clan.Tier == 2)
            {
                add = 40000;
                Hero.MainHero.ChangeHeroGold(add);
            }
            else if (Hero.MainHero.Clan.Tier == 3)
            {
                add = 60000;
                Hero.MainHero.ChangeHeroGold(add);
            }
            else if (Hero.MainHero.Clan.Tier == 4)
            {
                add = 80000;
                Hero.MainHero.ChangeHeroGold(add);
            }
            else if (Hero.MainHero.Clan.Tier == 5)
            {
                add = 100000;
                Hero.MainHero.ChangeHeroGold(add);
            }
            else
            {
                // This else covers every tier above 5.
                add = 200000;
                Hero.MainHero.ChangeHeroGold(add);
            }

            // add holds the amount from the chosen branch, so the message shows the sum that was
            // paid.
            TextObject giftText = new TextObject("{=mfywicsm63}You received {MalValue} Golds from {Hero}.", null);
            giftText.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
            giftText.SetTextVariable("MalValue", add);


            MBInformationManager.AddQuickInformation(giftText, 4000, null, null, "");



        }

        /// <summary>
        /// Marks index 9 done and passes 5 to the alert helper.
        /// </summary>
        private void IsSuLan3R()
        {
            this.already3[currentHeroNumber] = true;

            ZALVERO_Library.AlertMessage(5, Hero.OneToOneConversationHero);


        }

        /// <summary>
        /// Marks index 10 done and passes 5 to the alert helper.
        /// </summary>
        private void IsKally3R()
        {
            this.already3[currentHeroNumber] = true;

            ZALVERO_Library.AlertMessage(5, Hero.OneToOneConversationHero);



        }

        /// <summary>
        /// Passes -5 to the alert helper and clears eventconditionswitch[11], which closes
        /// IsFenella3 until that switch is true again.
        /// </summary>
        private void IsFenella3R()
        {
            ZALVERO_Library.AlertMessage(-5, Hero.OneToOneConversationHero);
            this.eventconditionswitch[11] = false;
        }



        /// <summary>
        /// Same steps as IsQiana3R, for index 12.
        /// </summary>
        private void IsLayana3R()
        {
            this.already3[currentHeroNumber] = true;
            this.times5 = CampaignTime.Now;
            this.TempPregHero = Hero.OneToOneConversationHero;
            this.pmode = 1;

            WIC_Close();

        }

        /// <summary>
        /// Marks index 13 done and passes 10 to the alert helper.
        /// </summary>
        private void IsYoselin3R()
        {
            this.already3[currentHeroNumber] = true;

            ZALVERO_Library.AlertMessage(10, Hero.OneToOneConversationHero);


        }

        /// <summary>
        /// Only marks index 14 done, with no reward or alert.
        /// </summary>
        private void IsHerdis3R()
        {
            this.already3[currentHeroNumber] = true;

        }

        /// <summary>
        /// Next(4) returns 0 to 3 and 0 ends the call early, so the check goes ahead three times in
        /// four. The rest sits in a try block with an empty catch, so any exception just means no
        /// talk this time.
        /// </summary>
        private void WIC_Can_Occur_Event()
        {
            if (this.random.Next(4) == 0)
            {
                return;
            }
            try
            {
                // Built anew on each call. Each hero reaches at most one add, because the branches
                // for a hero exclude one another.
                List<Hero> candidates = new List<Hero>();
                // Companions are looked at only on the campaign map, with no battle under way, a
                // main hero who has a clan and is not a prisoner, and a non-empty heroes list.
                if (GameStateManager.Current.ActiveState is MapState
                    && MobileParty.MainParty.MapEvent == null
                    && Hero.MainHero != null
                    && Hero.MainHero.Clan != null
                    && !Hero.MainHero.IsPrisoner
                    && this.heroes != null
                    && !(this.heroes.IsEmpty<Hero>())
                    )
                {

                    foreach (Hero hero in this.heroes)
                    {
                        // Companions that are inactive, dead, without a clan or captured are
                        // skipped.
                        if (hero != null
                            && hero.IsActive
                            && hero.IsAlive
                            && hero.Clan != null
                            && !hero.IsPrisoner)
                        {
                            // When the main party is waiting, the rules below apply; otherwise the
                            // branch further down does.
                            if (Campaign.Current.IsMainPartyWaiting)
                            {
                                // Outside a settlement, a companion counts through a shared army
                                // or by being in the main party.
                                if (Hero.MainHero.CurrentSettlement == null)
                                {
                                    // A companion in another party counts only when both parties
                                    // are in the same army and each is in its army's
                                    // leader-and-attached set. For example, a companion leading a
                                    // party attached to the player's army counts, while one
                                    // travelling on her own does not.
                                    if (hero.PartyBelongedTo != null && hero.PartyBelongedTo.Party != null && hero.PartyBelongedTo != MobileParty.MainParty)
                                    {


                                        if (hero.PartyBelongedTo.Army != null
                                            && hero.PartyBelongedTo.Army.Parties != null
                                            && MobileParty.MainParty.Army != null
                                            && MobileParty.MainParty.Army.Parties != null
                                            && hero.PartyBelongedTo.Army.Parties.Contains(MobileParty.MainParty)
                                            && hero.PartyBelongedTo.Army.DoesLeaderPartyAndAttachedPartiesContain(hero.PartyBelongedTo)
                                            && MobileParty.MainParty.Army.DoesLeaderPartyAndAttachedPartiesContain(MobileParty.MainParty))
                                        {
                                            // Wanderers count only when they are in the player's
                                            // clan. Other heroes also count when both clans belong
                                            // to the same non-null kingdom.
                                            if (hero.IsWanderer)
                                            {
                                                if (hero.Clan == Hero.MainHero.Clan)
                                                {
                                                    candidates.Add(hero);
                                                }
                                            }
                                            else
                                            {
                                                if (hero.Clan == Hero.MainHero.Clan)
                                                {
                                                    candidates.Add(hero);
                                                }
                                                else if (hero.Clan.Kingdom != null && Hero.MainHero.Clan.Kingdom != null && hero.Clan.Kingdom == Hero.MainHero.Clan.Kingdom)
                                                {
                                                    candidates.Add(hero);
                                                }
                                            }


                                        }
                                    }
                                    else if (hero.PartyBelongedTo != null && hero.PartyBelongedTo.Party != null && hero.PartyBelongedTo == MobileParty.MainParty)
                                    {
                                        // Companions inside the main party follow the same clan
                                        // and kingdom rule, without the army check.
                                        if (hero.IsWanderer)
                                        {
                                            if (hero.Clan == Hero.MainHero.Clan)
                                            {
                                                candidates.Add(hero);
                                            }

                                        }
                                        else
                                        {
                                            if (hero.Clan == Hero.MainHero.Clan)
                                            {
                                                candidates.Add(hero);
                                            }
                                            else if (hero.Clan.Kingdom != null && Hero.MainHero.Clan.Kingdom != null && hero.Clan.Kingdom == Hero.MainHero.Clan.Kingdom)
                                            {
                                                candidates.Add(hero);
                                            }
                                        }


                                    }





                                }

                                else if (Hero.MainHero.CurrentSettlement != null
                                    && hero.CurrentSettlement != null
                                    && Hero.MainHero.CurrentSettlement == hero.CurrentSettlement
                                    )
                                {
                                    // While waiting in a settlement, only companions in that same
                                    // settlement count, whatever party they are in.
                                    if (hero.IsWanderer)
                                    {
                                        if (hero.Clan == Hero.MainHero.Clan)
                                        {
                                            candidates.Add(hero);
                                        }

                                    }
                                    else
                                    {
                                        if (hero.Clan == Hero.MainHero.Clan)
                                        {
                                            candidates.Add(hero);
                                        }
                                        else if (hero.Clan.Kingdom != null && Hero.MainHero.Clan.Kingdom != null && hero.Clan.Kingdom == Hero.MainHero.Clan.Kingdom)
                                        {
                                            candidates.Add(hero);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // When not waiting, companions are gathered only with no active
                                // encounter and the main party outside any settlement; inside a
                                // settlement nobody is added.
                                if (PlayerEncounter.Current == null && MobileParty.MainParty.CurrentSettlement == null)
                                {
                                    if (hero.PartyBelongedTo != null && hero.PartyBelongedTo.Party != null && hero.PartyBelongedTo != MobileParty.MainParty)
                                    {


                                        // The same army rule as in the waiting branch.
                                        if (hero.PartyBelongedTo.Army != null
                                            && hero.PartyBelongedTo.Army.Parties != null
                                            && MobileParty.MainParty.Army != null
                                            && MobileParty.MainParty.Army.Parties != null
                                            && hero.PartyBelongedTo.Army.Parties.Contains(MobileParty.MainParty)
                                            && hero.PartyBelongedTo.Army.DoesLeaderPartyAndAttachedPartiesContain(hero.PartyBelongedTo)
                                            && MobileParty.MainParty.Army.DoesLeaderPartyAndAttachedPartiesContain(MobileParty.MainParty))
                                        {
                                            // The same wanderer and kingdom rule as above.
                                            if (hero.IsWanderer)
                                            {
                                                if (hero.Clan == Hero.MainHero.Clan)
                                                {
                                                    candidates.Add(hero);
                                                }
                                            }
                                            else
                                            {
                                                if (hero.Clan == Hero.MainHero.Clan)
                                                {
                                                    candidates.Add(hero);
                                                }
                                                else if (hero.Clan.Kingdom != null && Hero.MainHero.Clan.Kingdom != null && hero.Clan.Kingdom == Hero.MainHero.Clan.Kingdom)
                                                {
                                                    candidates.Add(hero);
                                                }
                                            }


                                        }
                                    }
                                    else if (hero.PartyBelongedTo != null && hero.PartyBelongedTo.Party != null && hero.PartyBelongedTo == MobileParty.MainParty)
                                    {
                                        if (hero.IsWanderer)
                                        {
                                            if (hero.Clan == Hero.MainHero.Clan)
                                            {
                                                candidates.Add(hero);
                                            }

                                        }
                                        else
                                        {
                                            if (hero.Clan == Hero.MainHero.Clan)
                                            {
                                                candidates.Add(hero);
                                            }
                                            else if (hero.Clan.Kingdom != null && Hero.MainHero.Clan.Kingdom != null && hero.Clan.Kingdom == Hero.MainHero.Clan.Kingdom)
                                            {
                                                candidates.Add(hero);
                                            }
                                        }


                                    }





                                }


                            }
                        }

                    }
                }
                // WIC_Need_Talk receives the list only when at least one companion qualified.
                if (candidates.Count != 0)
                {
                    WIC_Need_Talk(candidates);
                }
            }
            catch
            {
            }

        }


    }
}
