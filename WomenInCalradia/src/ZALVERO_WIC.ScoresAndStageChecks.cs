/*
 * Scores how well the main hero suits one of fifteen numbered heroes, and uses those scores to
 * gate a staged courtship, tournament gift events and marriage options. WIC_Calaulate fills
 * currentHeroScore and redraws the random penalties. The CheckStage methods then read those values
 * together with the per-hero stage and times2 arrays. The Fail and Success methods move a hero
 * between stages and reset her timer. Every method works on the hero at currentHeroNumber, so that
 * index and the conversation hero must already be set before any of them is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.LogEntries;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;
using System.Reflection;
using static TaleWorlds.CampaignSystem.Hero;
using static TaleWorlds.Core.ItemObject;

namespace Women_In_Calradia
{
    partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /*  Functions for calaulte  */
        private void WIC_Calaulate(Hero hero)
        {
            // Nothing is calculated when currentHeroNumber is 100. In that case currentHeroScore
            // and both random penalties keep whatever values they had from the last calculation.
            if (currentHeroNumber != 100)
            {
                /* Calaulte */
                int score0 = (int)times1[currentHeroNumber].ElapsedDaysUntilNow / 15;
                // The time part is days elapsed since times1 divided by 15, with a cap of 30.
                // Fewer than 10 days gives -10, and 10 to 14 days gives 0. For example, 200 days
                // gives 13, and 450 days or more gives 30.
                if (times1[currentHeroNumber].ElapsedDaysUntilNow < 10)
                {
                    score0 = -10;
                }
                else if (score0 > 30)
                {
                    score0 = 30;
                }
                // Charm counts a tenth and Athletics a twentieth, and the In Bloom perk adds 5,
                // all capped at 30. For example, Charm 150 and Athletics 100 with the perk give 15
                // + 5 + 5 = 25.
                int score2 = MainHero.GetSkillValue(DefaultSkills.Charm) / 10 + MainHero.GetSkillValue(DefaultSkills.Athletics) / 20;
                if (MainHero.GetPerkValue(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultPerks.Charm.InBloom))
                {
                    score2 += 5;
                }
                if (score2 > 30)
                {
                    score2 = 30;
                }
                // Relation is halved and capped at 30 but has no lower bound. A relation of -40
                // therefore gives -20 and pulls the total down.
                int score3 = MainHero.GetRelation(hero) / 2;
                if (score3 > 30)
                {
                    score3 = 30;
                }
                int score4 = 0;
                // The gold divisor grows with clan tier, so a higher-tier clan needs more gold per
                // point. Tier 0 falls into the first branch, and every tier above 5 uses 300000.
                // For example, 300000 gold at tier 3 gives 5, and the result is capped at 10.
                if (MainHero.Clan.Tier <= 1)
                {
                    score4 = MainHero.Gold / 20000;
                }
                else if (MainHero.Clan.Tier == 2)
                {
                    score4 = MainHero.Gold / 40000;
                }
                else if (MainHero.Clan.Tier == 3)
                {
                    score4 = MainHero.Gold / 60000;
                }
                else if (MainHero.Clan.Tier == 4)
                {
                    score4 = MainHero.Gold / 80000;
                }
                else if (MainHero.Clan.Tier == 5)
                {
                    score4 = MainHero.Gold / 100000;
                }
                else
                {
                    score4 = MainHero.Gold / 300000;
                }
                if (score4 > 10)
                {
                    score4 = 10;
                }
                // Clan tier counts two points per tier, so tier 5 and above reach the cap of 10.
                int score5 = MainHero.Clan.Tier * 2;
                if (score5 > 10)
                {
                    score5 = 10;
                }
                // Each fief gives 5 points, so two or more fiefs reach the cap of 10.
                int score6 = MainHero.Clan.Fiefs.Count * 5;
                if (score6 > 10)
                {
                    score6 = 10;
                }
                int score7 = 0;
                // The hero-specific part depends on which hero is being courted. Skill cases add a
                // tenth of one skill; for example, Crafting 250 adds 25. An index outside 0 to 14
                // leaves this part at 0.
                switch (currentHeroNumber)
                {
                    case 0:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Crafting) / 10;
                        break;
                    case 1:
                        // The trait cases all follow the same pattern: trait level 1 adds 20,
                        // level 2 adds 30, a negative level subtracts 20, and level 0 adds
                        // nothing.
                        if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Valor) == 1)
                        {
                            score7 += 20;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Valor) == 2)
                        {
                            score7 += 30;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Valor) < 0)
                        {
                            score7 -= 20;
                        }
                        break;
                    case 2:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Bow) / 10;
                        break;
                    case 3:
                        if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Mercy) == 1)
                        {
                            score7 += 20;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Mercy) == 2)
                        {
                            score7 += 30;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Mercy) < 0)
                        {
                            score7 -= 20;
                        }
                        break;
                    case 4:
                        // For hero 4 the charm-and-athletics part is counted a second time, so it
                        // can weigh up to 60 in the total.
                        score7 = score2;
                        break;
                    case 5:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Riding) / 10;
                        break;
                    case 6:
                        score7 += MainHero.GetSkillValue(DefaultSkills.TwoHanded) / 10;
                        break;
                    case 7:
                        if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Calculating) == 1)
                        {
                            score7 += 20;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Calculating) == 2)
                        {
                            score7 += 30;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Calculating) < 0)
                        {
                            score7 -= 20;
                        }
                        break;
                    case 8:
                        // For hero 8 the capped gold and fief parts are counted again, which gives
                        // at most 20 here.
                        score7 = score4 + score6;
                        break;
                    case 9:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Engineering) / 10;
                        break;
                    case 10:
                        if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Honor) == 1)
                        {
                            score7 += 20;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Honor) == 2)
                        {
                            score7 += 30;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Honor) < 0)
                        {
                            score7 -= 20;
                        }
                        break;
                    case 11:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Polearm) / 10;
                        break;
                    case 12:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Leadership) / 10;
                        break;
                    case 13:
                        if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Generosity) == 1)
                        {
                            score7 += 20;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Generosity) == 2)
                        {
                            score7 += 30;
                        }
                        else if (MainHero.GetTraitLevel(TaleWorlds.CampaignSystem.CharacterDevelopment.DefaultTraits.Generosity) < 0)
                        {
                            score7 -= 20;
                        }
                        break;
                    case 14:
                        score7 += MainHero.GetSkillValue(DefaultSkills.Throwing) / 10;
                        break;
                }
                // The cap applies only upward, so a negative trait can leave this part at -20.
                // With every part at its cap the total is 30 + 30 + 30 + 10 + 10 + 10 + 30 = 150.
                if (score7 > 30)
                {
                    score7 = 30;
                }
                /* Save values */
                currentHeroScore[0] = score0 + score3 + score2 + score4 + score5 + score6 + score7;
                // Index 0 holds the total, and indices 1 to 7 hold the parts in this order: time,
                // relation, charm, gold, tier, fiefs, hero-specific. WIC_StrongPoint and the stage
                // checks read them by these positions.
                currentHeroScore[1] = score0;
                currentHeroScore[2] = score3;
                currentHeroScore[3] = score2;
                currentHeroScore[4] = score4;
                currentHeroScore[5] = score5;
                currentHeroScore[6] = score6;
                currentHeroScore[7] = score7;
                // randomScorePenalty (0 to 14) and randomRelationPenalty (0 to 4) are redrawn on
                // every calculation. The stage checks subtract them from the total and the
                // relation part, so the same hero can pass or fail on different days.
                randomScorePenalty = random.Next(0, 15);
                randomRelationPenalty = random.Next(0, 5);
            }
        }

        private void WIC_Close()
        {
            // Only raises the tempendmission flag; the code here does nothing else with it.
            tempendmission = true;
        }

        private void WIC_Thanks_1()
        {
            // The already1 flag makes this thank-you fire at most once per hero, so talking again
            // does not repeat AlertMessage with 3.
            if (!already1[currentHeroNumber])
            {
                ZALVERO_Library.AlertMessage(3, Hero.OneToOneConversationHero);
                already1[currentHeroNumber] = true;
            }
        }

        private void WIC_Thanks_2()
        {
            // Works like WIC_Thanks_1 but uses its own flag array, already2, and calls
            // AlertMessage with 5. Each of the two thank-yous can therefore happen once per hero.
            if (!already2[currentHeroNumber])
            {
                ZALVERO_Library.AlertMessage(5, Hero.OneToOneConversationHero);
                already2[currentHeroNumber] = true;
            }
        }

        /*  Functions for event  */

        // Make the hero pregnant and make sure the main hero is recorded as the father
        private void WIC_QuadenoPregnant(Hero hero)
        {
            Type pregType;
            // A hero who is already pregnant skips all of this. Only pmode is reset in that case.
            if (!hero.IsPregnant)
            {
                PregnancyCampaignBehavior campaignBehavior = Campaign.Current.GetCampaignBehavior<PregnancyCampaignBehavior>();
                // The conception method, the pregnancy list and the Pregnancy nested type are
                // non-public members of PregnancyCampaignBehavior, so they are reached through
                // reflection by name. If any lookup returns null, a failure message is shown and
                // the method returns early, leaving pmode unchanged.
                MethodInfo method = typeof(PregnancyCampaignBehavior).GetMethod("ChildConceived", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo field = typeof(PregnancyCampaignBehavior).GetField("_heroPregnancies", BindingFlags.NonPublic | BindingFlags.Instance);
                pregType = typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Public | BindingFlags.NonPublic);
                if (campaignBehavior != null && method != null && field != null && pregType != null)
                {
                    // ChildConceived is invoked with only the mother. The code that follows then
                    // checks which father the new list entry recorded.
                    method.Invoke(campaignBehavior, new object[] { hero });
                    hero.IsPregnant = true;
                }
                else
                {
                    MBInformationManager.AddQuickInformation(new TaleWorlds.Localization.TextObject("Pregnancy Failed! 1"), 4000, null, null, "");
                    return;
                }

                // The entry for this mother is found by reading the Mother field of each element
                // in _heroPregnancies through reflection.
                IList list = field.GetValue(campaignBehavior) as IList;
                object preg = list.Cast<object>().FirstOrDefault(o => (pregType.GetField("Mother", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o) as Hero) == hero);
                // If the entry names a different father, it is replaced rather than edited. A new
                // Pregnancy is built with this hero, MainHero and a due date
                // PregnancyDurationInDays days from now. The old entry is then removed and the new
                // one appended, so the list keeps one entry for this mother.
                if ((pregType.GetField("Father", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(preg) as Hero) != Hero.MainHero)
                {
                    object newPreg = pregType.GetConstructor(
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null,
                        new Type[] { typeof(Hero), typeof(Hero), typeof(CampaignTime) },
                        null)
                        .Invoke(new object[] { hero, MainHero, CampaignTime.DaysFromNow(Campaign.Current.Models.PregnancyModel.PregnancyDurationInDays) });
                    list.Remove(preg);
                    list.Add(newPreg);
                }

                // The log entry and the wife-or-companion message are added only after the list
                // entry has been settled.
                LogEntry.AddLogEntry(new PregnancyLogEntry(hero));
                if (Hero.MainHero.Spouse == hero)
                {
                    TaleWorlds.Localization.TextObject textObject = new TaleWorlds.Localization.TextObject("{=mfywicsm61}Your wife {Hero} is pregnant with your baby.");
                    textObject.SetTextVariable("Hero", hero.Name);
                    MBInformationManager.AddQuickInformation(textObject, 4000, null, null, "");
                }
                else
                {
                    TaleWorlds.Localization.TextObject textObject = new TaleWorlds.Localization.TextObject("{=mfywicsm62}Your companion {Hero} is pregnant with your baby.");
                    textObject.SetTextVariable("Hero", hero.Name);
                    MBInformationManager.AddQuickInformation(textObject, 4000, null, null, "");
                }
            }
            // pmode is cleared both after a new pregnancy and when the hero was already pregnant.
            pmode = 0;
        }

        private bool WIC_tournamentwin()
        {
            // The gift option is offered only while eventconditionswitch[0] is set and
            // tournamentwintime lies within the last two days, and only if the prize item is still
            // in the party inventory.
            if (this.eventconditionswitch[0])
            {
                if (this.tournamentwintime.ElapsedDaysUntilNow < 2f && this.tournamentwintime.ElapsedDaysUntilNow >= 0f)
                {
                    if (TaleWorlds.CampaignSystem.Party.PartyBase.MainParty.ItemRoster.Any((ItemRosterElement a) => a.EquipmentElement.Item == this.tournamentwinitem))
                    {
                        return true;
                    }
                }
                else
                {
                    // Once the two-day window has passed, the switch is cleared, so later calls
                    // return false straight away. Inside the window, a missing item returns false
                    // but leaves the switch set.
                    this.eventconditionswitch[0] = false;
                }
            }

            return false;
        }

        private void WIC_tournamentthanks()
        {
            // One prize item is taken from the party and the event switch is cleared before the
            // hero reacts, so the gift cannot be given twice.
            TaleWorlds.CampaignSystem.Party.PartyBase.MainParty.ItemRoster.AddToCounts(this.tournamentwinitem, -1);

            this.eventconditionswitch[0] = false;

            // The item tier sets the grade: Tier4 gives 1, Tier5 gives 2, Tier6 gives 3, and any
            // other tier gives 0.
            int grade = 0;
            if (this.tournamentwinitem.Tier == ItemObject.ItemTiers.Tier4)
            {
                grade = 1;
            }
            else if (this.tournamentwinitem.Tier == ItemObject.ItemTiers.Tier5)
            {
                grade = 2;
            }
            else if (this.tournamentwinitem.Tier == ItemObject.ItemTiers.Tier6)
            {
                grade = 3;
            }

            // Each hero has one or two preferred item types. A preferred item calls AlertMessage
            // with grade*2 + 6, which ranges from 6 to 12; any other item uses grade + 3, which
            // ranges from 3 to 6. For example, a Tier5 horse given to hero 5 gives 2*2 + 6 = 10.
            switch (this.currentHeroNumber)
            {
                case 0:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.OneHandedWeapon)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 1:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Polearm)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 2:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Banner)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                // Hero 3 has no preferred type and always gets grade + 5, which ranges from 5 to
                // 8.
                case 3:
                    ZALVERO_Library.AlertMessage(grade + 5, Hero.OneToOneConversationHero);
                    break;
                case 4:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.BodyArmor)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 5:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Horse)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                        // For heroes 5, 6 and 7, a preferred item at Tier6 also sets that hero's
                        // own eventconditionswitch entry.
                        if (grade == 3)
                        {
                            this.eventconditionswitch[5] = true;
                        }
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 6:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.TwoHandedWeapon)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                        if (grade == 3)
                        {
                            this.eventconditionswitch[6] = true;
                        }
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 7:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.HeadArmor)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                        if (grade == 3)
                        {
                            this.eventconditionswitch[7] = true;
                        }
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                // Hero 8 ignores the item type and gets grade*3 + 1, which ranges from 1 to 10 and
                // scales most steeply with tier.
                case 8:
                    ZALVERO_Library.AlertMessage(grade * 3 + 1, Hero.OneToOneConversationHero);
                    break;
                case 9:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.ChestArmor || this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Cape)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 10:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.HandArmor)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 11:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.LegArmor)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 12:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Banner)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 13:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Polearm)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
                case 14:
                    if (this.tournamentwinitem.ItemType == ItemObject.ItemTypeEnum.Thrown)
                    {
                        ZALVERO_Library.AlertMessage(grade * 2 + 6, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        ZALVERO_Library.AlertMessage(grade + 3, Hero.OneToOneConversationHero);
                    }
                    break;
            }

            // The removal message reads tournamentwinitem after AlertMessage. The field still
            // holds the item that was just given.
            TaleWorlds.Localization.TextObject textObject = new TaleWorlds.Localization.TextObject("{=mfywicsm54}Tournament prize item, {Item} has been removed from your inventory.");
            textObject.SetTextVariable("Item", this.tournamentwinitem.Name);
            InformationManager.DisplayMessage(new InformationMessage(textObject.ToString()));

            // The score is recalculated after the relation change, which also redraws
            // randomScorePenalty and randomRelationPenalty.
            this.WIC_Calaulate(Hero.OneToOneConversationHero);
        }
        /*  Functions for marriage  */
        /*  Pick a random strong point among the high scores  */
        private int WIC_StrongPoint()
        {
            // The gold, tier and fief parts are tripled so that their cap of 10 can reach the
            // threshold of 20 used below. For example, tier 4 gives 8 * 3 = 24, which passes,
            // while tier 3 gives 18, which does not.
            int[] arr = { this.currentHeroScore[0], this.currentHeroScore[1], this.currentHeroScore[2], this.currentHeroScore[3], this.currentHeroScore[4] * 3, this.currentHeroScore[5] * 3, this.currentHeroScore[6] * 3, this.currentHeroScore[7] };
            int maxscore = 0;
            List<int> ints = new List<int>();

            // Seven passes each take the largest remaining value among indices 1 to 7 and then
            // zero it out, so the parts are visited from highest to lowest.
            for (int t = 0; t < 7; t++)
            {
                int max = 0;
                // Because the comparison is strict, a tie goes to the lower index. When every
                // remaining value is 0 or below, maxscore keeps the previous, already zeroed
                // index, which then fails the check of at least 20.
                for (int i = 1; i < 8; i++)
                {
                    if (max < arr[i])
                    {
                        max = arr[i];
                        maxscore = i;
                    }
                }
                // Only time (1), relation (2), charm (3), tier (5) and hero-specific (7) can be
                // chosen; gold and fiefs are skipped. For example, values 25, 10, 22, 9, 30, 30, 5
                // collect indices 5, 1 and 3.
                if (arr[maxscore] >= 20 && maxscore != 0 && maxscore != 4 && maxscore != 6)
                {
                    ints.Add(maxscore);
                }
                arr[maxscore] = 0;
            }
            // The result is one collected index chosen at random, or 0 when no part reached 20.
            if (!ints.IsEmpty<int>())
            {
                return ints.GetRandomElement<int>();
            }
            else
            {
                return 0;
            }
        }

        /*  Check conditions, move on to the next stage  */
        // Stage 1 Failure conditions
        private bool CheckStage1F()
        {
            // Stage 1 checks apply only to a hero still at stage 0, only when MainHero is male,
            // and only once more than 6 days have passed since times2, which the Fail and Success
            // methods reset.
            if (this.stage[this.currentHeroNumber] == 0 && MainHero.IsFemale == false)
            {
                if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                {
                    // Stage 0 fails for a male MainHero more than 6 days after times2 if the total
                    // minus randomScorePenalty is below 15, or the relation part minus
                    // randomRelationPenalty is below 0. This is the exact complement of the score
                    // test in CheckStage1S and CheckStage1Q.
                    if (this.currentHeroScore[0] - this.randomScorePenalty < 15 || this.currentHeroScore[2] - this.randomRelationPenalty < 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Stage 1 Success situation
        private bool CheckStage1S()
        {
            if (this.stage[this.currentHeroNumber] == 0 && MainHero.IsFemale == false)
            {
                if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                {
                    if (this.currentHeroScore[0] - this.randomScorePenalty >= 15 && this.currentHeroScore[2] - this.randomRelationPenalty >= 0)
                    {
                        // Success needs no rival and no spouse. A rival is any other hero with a
                        // stage above 0 who is not listed in deactiveheroes; a null or empty list
                        // counts every such hero as a rival.
                        for (int i = 0; i < 15; i++)
                        {
                            if (this.stage[i] > 0 && i != this.currentHeroNumber)
                            {
                                if (this.deactiveheroes == null || this.deactiveheroes.IsEmpty<int>() || this.deactiveheroes.Contains(i) == false)
                                {
                                    return false;
                                }
                            }
                            else if (MainHero.Spouse != null)
                            {
                                // Index currentHeroNumber always reaches this branch, so if
                                // MainHero has a spouse the method returns false no later than
                                // that index.
                                return false;
                            }
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        // Stage 1 proposal option situation
        private bool CheckStage1Q()
        {
            if (this.stage[this.currentHeroNumber] == 0 && MainHero.IsFemale == false)
            {
                if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                {
                    if (this.currentHeroScore[0] - this.randomScorePenalty >= 15 && this.currentHeroScore[2] - this.randomRelationPenalty >= 0)
                    {
                        // The loop has the same tests as in CheckStage1S with the results
                        // reversed. Once the score test passes, exactly one of CheckStage1S and
                        // CheckStage1Q is true.
                        for (int i = 0; i < 15; i++)
                        {
                            if (this.stage[i] > 0 && i != this.currentHeroNumber)
                            {
                                if (this.deactiveheroes == null || this.deactiveheroes.IsEmpty<int>() || this.deactiveheroes.Contains(i) == false)
                                {
                                    return true;
                                }
                            }
                            else if (MainHero.Spouse != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        // Stage 1 Failure situation
        private bool CheckStage1QF()
        {
            // Every hero at stage 1 adds 10 and every hero past stage 1 adds 20. deactiveheroes is
            // not consulted here. tpunishment is half of that sum.
            int allstage1 = 0, tpunishment = 0;
            for (int i = 0; i < 15; i++)
            {
                if (this.stage[i] == 1)
                {
                    allstage1 = allstage1 + 10;
                }
                else if (this.stage[i] > 1)
                {
                    allstage1 = allstage1 + 20;
                }
            }
            // The sum is always a multiple of 10, so this test only separates zero from a positive
            // sum. For example, one hero at stage 1 and one at stage 2 give 30 and 15, which
            // raises the bar to a total of 60 plus randomScorePenalty.
            if (allstage1 >= 2)
            {
                tpunishment = allstage1 / 2;
            }

            // The proposal path needs total - randomScorePenalty - allstage1 >= 30 and relation -
            // randomRelationPenalty - tpunishment >= 3. CheckStage1QS tests the exact opposite, so
            // exactly one of the two holds.
            if (this.currentHeroScore[0] - this.randomScorePenalty - allstage1 < 30 || this.currentHeroScore[2] - this.randomRelationPenalty - tpunishment < 3)
            {
                return true;
            }

            return false;
        }

        // Stage 1 Success situation
        private bool CheckStage1QS()
        {
            int allstage1 = 0, tpunishment = 0;
            for (int i = 0; i < 15; i++)
            {
                if (this.stage[i] == 1)
                {
                    allstage1 = allstage1 + 10;
                }
                else if (this.stage[i] > 1)
                {
                    allstage1 = allstage1 + 20;
                }
            }
            if (allstage1 >= 2)
            {
                tpunishment = allstage1 / 2;
            }

            if (this.currentHeroScore[0] - this.randomScorePenalty - allstage1 >= 30 && this.currentHeroScore[2] - this.randomRelationPenalty - tpunishment >= 3)
            {
                return true;
            }

            return false;
        }

        // Stage 1 Failure situation
        private void FailStage1()
        {
            // Resetting times2 starts the more-than-6-day wait again before stage 1 can be
            // retried.
            this.times2[this.currentHeroNumber] = CampaignTime.Now;
            ZALVERO_Library.AlertMessage(-3, Hero.OneToOneConversationHero);
        }

        // Stage 1 Success situation
        private void SuccessStage1()
        {
            this.stage[this.currentHeroNumber] = 1;
            this.times2[this.currentHeroNumber] = CampaignTime.Now;
            ZALVERO_Library.AlertMessage(5, Hero.OneToOneConversationHero);

            // Every other hero with a stage above 0 gets 2 more punishment, unless deactiveheroes
            // lists her. A null list counts as not listing her.
            for (int i = 0; i < 15; i++)
            {
                if (this.stage[i] > 0 && i != this.currentHeroNumber)
                {
                    if (!(this.deactiveheroes?.Contains(i) ?? false))
                    {
                        this.punishment[i]+=2;
                    }
                }
            }
        }

        // Check Stage 2 situation
        private bool CheckStage2()
        {
            // Stage 2 checks apply only to a hero at stage 1 who has no spouse. CheckStage2 also
            // requires MainHero to be unmarried, while CheckStage2Q below covers the married case.
            if (this.stage[this.currentHeroNumber] == 1 && OneToOneConversationHero.Spouse == null)
            {
                if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                {
                    if (MainHero.Spouse == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Stage 2 Failure situation
        private bool CheckStage2F()
        {
            if (this.stage[this.currentHeroNumber] == 1 && OneToOneConversationHero.Spouse == null)
            {
                // Hero 14 is left out of the fail and plus bands. CheckStage2S lets her through
                // without any wait or score test.
                if (this.currentHeroNumber != 14)
                {
                    if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                    {
                        if (this.currentHeroScore[0] - this.randomScorePenalty < 40)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        // Check Stage 2 Plus situation
        private bool CheckStage2P()
        {
            if (this.stage[this.currentHeroNumber] == 1 && OneToOneConversationHero.Spouse == null)
            {
                if (this.currentHeroNumber != 14)
                {
                    if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                    {
                        // The stage 2 score bands are: below 40 fails, 40 to 64 gives the plus
                        // branch, and 65 or more succeeds, all after subtracting
                        // randomScorePenalty.
                        if (this.currentHeroScore[0] - this.randomScorePenalty >= 40 && this.currentHeroScore[0] - this.randomScorePenalty < 65)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        // Check Stage 2 Success situation
        private bool CheckStage2S()
        {
            if (this.stage[this.currentHeroNumber] == 1 && OneToOneConversationHero.Spouse == null)
            {
                // For hero 14 the result is true as soon as she is at stage 1 without a spouse,
                // before the time check.
                if (this.currentHeroNumber == 14)
                {
                    return true;
                }
                if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                {
                    if (this.currentHeroScore[0] - this.randomScorePenalty >= 65)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Check Stage 2 proposal option situation
        private bool CheckStage2Q()
        {
            if (this.stage[this.currentHeroNumber] == 1 && OneToOneConversationHero.Spouse == null)
            {
                if (this.times2[this.currentHeroNumber].ElapsedDaysUntilNow > 6)
                {
                    // This is the only stage 2 check that depends on MainHero already having a
                    // spouse.
                    if (MainHero.Spouse != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Stage 2 Failure situation
        private void FailStage2()
        {
            this.times2[this.currentHeroNumber] = CampaignTime.Now;
            ZALVERO_Library.AlertMessage(-5, Hero.OneToOneConversationHero);
        }

        // Stage 2 Success situation
        private void SuccessStage2()
        {
            // Reaching stage 2 is what enables both MarryButton checks.
            this.stage[this.currentHeroNumber] = 2;
            this.times2[this.currentHeroNumber] = CampaignTime.Now;
            MBInformationManager.AddQuickInformation(new TaleWorlds.Localization.TextObject("{=mfywicsm00}The marriage proposal has been accepted!"), 1000, null, null, "");
        }

        /*  Marry!  */
        // Marry Button0 Check Failure situation
        private bool MarryButton0()
        {
            // Both heroes must be unmarried at stage 2 and share a clan. Neither clan may be null,
            // because two null clans would otherwise compare equal.
            if (this.stage[this.currentHeroNumber] == 2 && MainHero.Spouse == null && OneToOneConversationHero.Spouse == null && OneToOneConversationHero.Clan != null && MainHero.Clan != null && OneToOneConversationHero.Clan == MainHero.Clan)
            {
                return true;
            }

            return false;
        }

        // Marry Button1 Check Failure situation
        private bool MarryButton1()
        {
            // This is the counterpart of MarryButton0 for a hero from another clan, and it also
            // requires her to be a lord. Because one checks equal clans and the other different
            // clans, at most one of the two is true at a time.
            if (this.stage[this.currentHeroNumber] == 2 && MainHero.Spouse == null && OneToOneConversationHero.Spouse == null && OneToOneConversationHero.Clan != null && MainHero.Clan != null && OneToOneConversationHero.Clan != MainHero.Clan && OneToOneConversationHero.IsLord)
            {
                return true;
            }

            return false;
        }
    }
}
