/*
 * Runs the dialog-side logic for one of fourteen custom companions, tracked by index 0 to 13, with
 * 14 meaning none. FirstWIC is the entry gate: it sets iswho from the conversation hero's template
 * id, then refreshes the settlement reward and recomputes the score array bonus. Everything later
 * reads that shared state: the IsX and IsX2 checks, the stage checks, the strong-trait checks and
 * the present handling. These methods index per-hero arrays (stage, times1 to times4, already1,
 * already2, punishment) by iswho. So FirstWIC or WICWho must run in the current conversation
 * before any of them, or they act on whichever hero was set last.
 */
using TaleWorlds.Core;
using TaleWorlds.Library;
using System;
using TaleWorlds.MountAndBlade;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem;
using SandBox.Missions.MissionLogics;
using System.Linq;
using TaleWorlds.ObjectSystem;
using System.Collections.Generic;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.Party.PartyComponents;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Returns true only when the conversation hero is in the player's clan, is listed in
        /// heroes, and has a template id containing "malfoycustom_". The id must also map to an
        /// index below 14. When it does, the settlement reward check and the score recalculation
        /// run as side effects, so opening this dialog also refreshes bonus and strong for that
        /// hero.
        /// </summary>
        private bool FirstWIC() //default dialog, check our package is on
        {
            // Each null check sits ahead of the member it guards, and && short-circuits, so a hero
            // with no clan or no template falls straight through to false.
            if (Hero.OneToOneConversationHero != null && Hero.OneToOneConversationHero.Clan != null && Hero.OneToOneConversationHero.Clan == Hero.MainHero.Clan && heroes != null && !heroes.IsEmpty() && heroes.Contains(Hero.OneToOneConversationHero) && Hero.OneToOneConversationHero.Template != null && Hero.OneToOneConversationHero.Template.StringId != null && Hero.OneToOneConversationHero.Template.StringId.Contains("malfoycustom_"))
            {
                WICWho(); // which hero is?
                // WICWho never writes 14 into iswho. A template id such as "malfoycustom_20"
                // passes the Contains test above but leaves iswho at its previous value, and that
                // value decides this branch.
                if (iswho != 14)
                {
                    SettlementBonus(); //settle default bonus checker daily
                    calaulate(); // bonus calculator

                    // Reset to 0 on every successful gate, so any pmode set in an earlier
                    // conversation does not carry into this one.
                    pmode = 0; // default prisoner-yes, or may abuse

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Maps the exact template id to an index 0 to 13 and stores it in iswho. The match is
        /// exact, so "malfoycustom_1" gives 1 and never 10 to 13. Ids that match no case leave
        /// iswho untouched.
        /// </summary>
        private void WICWho() //identify hero
        {
            if (Hero.OneToOneConversationHero != null && Hero.OneToOneConversationHero.Template != null && Hero.OneToOneConversationHero.Template.StringId != null)
            {
                string ID = Hero.OneToOneConversationHero.Template.StringId;
                // 14 serves as a local "not found" marker; it is one past the last valid index.
                int num = 14;
                switch (ID)
                {
                    case "malfoycustom_0":
                        num = 0;
                        break;
                    case "malfoycustom_1":
                        num = 1;
                        break;
                    case "malfoycustom_2":
                        num = 2;
                        break;
                    case "malfoycustom_3":
                        num = 3;
                        break;
                    case "malfoycustom_4":
                        num = 4;
                        break;
                    case "malfoycustom_5":
                        num = 5;
                        break;
                    case "malfoycustom_6":
                        num = 6;
                        break;
                    case "malfoycustom_7":
                        num = 7;
                        break;
                    case "malfoycustom_8":
                        num = 8;
                        break;
                    case "malfoycustom_9":
                        num = 9;
                        break;
                    case "malfoycustom_10":
                        num = 10;
                        break;
                    case "malfoycustom_11":
                        num = 11;
                        break;
                    case "malfoycustom_12":
                        num = 12;
                        break;
                    case "malfoycustom_13":
                        num = 13;
                        break;
                    default:
                        break;
                }

                // Only a recognised id overwrites iswho; an unknown id keeps the previous hero's
                // index.
                if (num == 14)
                { }
                else
                {
                    iswho = num;
                }
            }
            else
            { }
        }
        /// <summary>
        /// Gives the settlement alert at most once per more than 4 in-game days for each hero, and
        /// only while that hero's stage is not -1, 2 or 3. The timer times3 is restamped only when
        /// an alert fires. If the hero is outside a settlement, or no mission is active, the next
        /// conversation checks again rather than waiting another 4 days.
        /// </summary>
        private void SettlementBonus() //daily give gold and resetment
        {
            // For example, 4.5 days since the last stamp with stage 0 or 1 passes; exactly 4.0
            // days does not, because the comparison is strict.
            if (times3[iswho].ElapsedDaysUntilNow > 4.0f && (stage[iswho] != -1 && stage[iswho] != 2 && stage[iswho] != 3))
            {
                // Mission.Current is non-null only while a mission scene is running, so a
                // conversation held on the campaign map never triggers the alert.
                if (Mission.Current != null && Hero.OneToOneConversationHero.CurrentSettlement != null)
                {
                    if (Hero.OneToOneConversationHero.CurrentSettlement.IsTown)
                    {
                        // Towns and castles share message code 1 and villages use code 2; any
                        // other settlement kind gives nothing and keeps the old timestamp.
                        this.AlertMessage(1, Hero.OneToOneConversationHero);
                        times3[iswho] = CampaignTime.Now;
                    }
                    else if (Hero.OneToOneConversationHero.CurrentSettlement.IsVillage)
                    {
                        this.AlertMessage(2, Hero.OneToOneConversationHero);
                        times3[iswho] = CampaignTime.Now;
                    }
                    else if (Hero.OneToOneConversationHero.CurrentSettlement.IsCastle)
                    {
                        this.AlertMessage(1, Hero.OneToOneConversationHero);
                        times3[iswho] = CampaignTime.Now;
                    }
                    else
                    {
                        //none
                    }
                }
                else
                { }
            }
            else
            { }
        }

        /// <summary>
        /// Builds the current hero's score from seven capped parts and stores the total in bonus[0]
        /// and each part in bonus[1] to bonus[7]. It then calls whatatt, so strong is always
        /// refreshed together with bonus. Part ranges are a: -10 or 1..30; b, c: up to 30; d, e, f:
        /// up to 10. g is uncapped.
        /// </summary>
        private void calaulate() //bonus calculator, this is most important
        {
            if (iswho != 14)
            {
                // The cast binds to the elapsed days, then integer division follows. For example,
                // 47.8 days becomes 47, and 47 / 10 gives 4.
                int a = (int)times1[iswho].ElapsedDaysUntilNow / 10; //bonus by pass day, +1 ,max +30 
                if (times1[iswho].ElapsedDaysUntilNow < 10.0f)
                {
                    // Under 10 days since times1 the day part is a flat -10 rather than 0. It
                    // pulls the total down and blocks the 15 threshold unless other parts make up
                    // for it.
                    a = -10;//ban for failing if stay som time
                }
                else if (a > 30)
                {
                    a = 30;
                }


                // For example, Charm 150 and Athletics 90 give 15 + 6 = 21. The perk adds 10 to
                // make 31, and the cap below cuts that to 30.
                int b = Hero.MainHero.GetSkillValue(DefaultSkills.Charm) / 10 + Hero.MainHero.GetSkillValue(DefaultSkills.Athletics) / 15; //bonus by skill, max+30
                if (Hero.MainHero.GetPerkValue(DefaultPerks.Charm.InBloom))
                {
                    b += 10;
                }

                if (b > 30)
                {
                    b = 30;
                }

                // Relation can be negative, and only the upper end is capped. A relation of -40
                // gives c = -20, which lowers the total.
                int c = Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) / 2; //bonus by relationship, max+30
                if (c > 30)
                {
                    c = 30;
                }

                int d = 0; //bonus by money
                // The gold divisor grows with clan tier, so higher tiers need more gold per point.
                // At tier 3, 95,000 gold gives 3. Tiers above 5 use 100,000, and the result is
                // capped at 10 either way.
                if (Hero.MainHero.Clan.Tier <= 1)
                {
                    d = Hero.MainHero.Gold / 10000;
                }
                else if (Hero.MainHero.Clan.Tier == 2)
                {
                    d = Hero.MainHero.Gold / 20000;
                }
                else if (Hero.MainHero.Clan.Tier == 3)
                {
                    d = Hero.MainHero.Gold / 30000;
                }
                else if (Hero.MainHero.Clan.Tier == 4)
                {
                    d = Hero.MainHero.Gold / 40000;
                }
                else if (Hero.MainHero.Clan.Tier == 5)
                {
                    d = Hero.MainHero.Gold / 50000;
                }
                else
                {
                    d = Hero.MainHero.Gold / 100000;
                }
                if (d > 10)
                {
                    d = 10;
                }

                // Tier 5 and above all give the maximum 10.
                int e = Hero.MainHero.Clan.Tier * 2;
                if (e > 10)
                {
                    e = 10;
                }
                // Two or more fiefs give the full 10; one fief gives 5.
                int f = Hero.MainHero.Clan.Fiefs.Count * 5;
                if (f > 10)
                {
                    f = 10;
                }

                int g = 0; //bonus by character trait
                // Each hero index has its own trait part. Skill-based cases give skill / 5 with no
                // cap, so Crafting 250 adds 50. Trait-based cases add a flat 15 when the trait is
                // positive.
                switch (iswho)
                {
                    case 0:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.Crafting) / 5;
                        break;
                    case 1:
                        if (Hero.MainHero.GetHeroTraits().Valor > 0)
                        {
                            g += 15;
                        }

                        break;
                    case 2:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.Bow) / 5;
                        break;
                    case 3:
                        if (Hero.MainHero.GetHeroTraits().Mercy > 0)
                        {
                            g += 15;
                        }

                        break;
                    case 4:
                        // Hero 4 copies the already capped skill part, so b is counted twice in
                        // the total.
                        g = b;
                        break;
                    case 5:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.Riding) / 5;
                        break;
                    case 6:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.TwoHanded) / 5;
                        break;
                    case 7:
                        if (Hero.MainHero.GetHeroTraits().Calculating > 0)
                        {
                            g += 15;
                        }

                        break;
                    case 8:
                        // Hero 8 re-adds the money and fief parts, so those count twice for this
                        // hero. For example, d = 4 and f = 10 give g = 14.
                        g = d + f;
                        break;
                    case 9:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.Engineering) / 5;
                        break;
                    case 10:
                        if (Hero.MainHero.GetHeroTraits().Honor > 0)
                        {
                            g += 15;
                        }

                        break;
                    case 11:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.Polearm) / 5;
                        break;
                    case 12:
                        g += Hero.MainHero.GetSkillValue(DefaultSkills.Leadership) / 5;
                        break;
                    case 13:
                        if (Hero.MainHero.GetHeroTraits().Generosity > 0)
                        {
                            g += 15;
                        }

                        break;
                    default:
                        break;
                }

                // Index 0 is the total that the stage checks compare against 15, 40 and 65.
                // Indices 1 to 7 keep the parts in the order that showstat prints them.
                bonus[0] = a + c + b + d + e + f + g;
                bonus[1] = a;
                bonus[2] = c;
                bonus[3] = b;
                bonus[4] = d;
                bonus[5] = e;
                bonus[6] = f;
                bonus[7] = g;

                // Must follow the array writes, since whatatt reads bonus.
                whatatt();  //my favor heroe?
            }
            else
            { }
        }
        /// <summary>
        /// Picks strong at random from the score parts 1, 2, 3, 5 and 7 whose weighted value is at
        /// least 15, or leaves it at 0 when none qualify. The IsStrong checks below therefore cover
        /// only 0, 1, 2, 3, 5 and 7.
        /// </summary>
        private void whatatt() //my favor heroe?
        {
            strong = 0;

            // The money, tier and fief parts are tripled so that their 0..10 range can reach the
            // 15 threshold. For example, tier 3 gives e = 6, weighted 18, so it qualifies. Slot 0,
            // the total, is copied but never scanned.
            int[] weightedBonus = new int[] { bonus[0], bonus[1], bonus[2], bonus[3], bonus[4] * 3, bonus[5] * 3, bonus[6] * 3, bonus[7] }; // money or clan +33, actually my goal is pick bonus+33 on random two list
            int index = 0;
            List<int> areyou = new List<int>();
            // Each pass takes the largest remaining value among slots 1 to 7 and then zeroes it.
            // Seven passes visit every positive slot once, in descending order.
            for (int i = 0; i < 7; i++)
            {
                int big = 0;

                // The strict < keeps the lowest slot on ties. When every remaining value is 0 or
                // less, index keeps its previous slot, which is already zero, so nothing is added.
                for (int j = 1; j < 8; j++)
                {
                    if (big < weightedBonus[j])
                    {
                        big = weightedBonus[j];
                        index = j; //who is selected
                    }
                }

                // Slots 4 and 6 can be the largest but are never added, so only 1, 2, 3, 5 and 7
                // reach areyou. For example, weighted values {a 3, c 20, b 21, d 9, e 18, f 30, g
                // 0} give areyou = [3, 2, 5].
                if (weightedBonus[index] >= 15 && index != 0 && index != 4 && index != 6) //select 2 something
                {
                    areyou.Add(index);
                }

                // Zeroing the picked slot is what lets the next pass find the next-largest value.
                weightedBonus[index] = 0;
            }

            if (!areyou.IsEmpty())
            {
                // A uniform random choice, so strong can change each time calaulate runs, even
                // when the scores are unchanged.
                strong = areyou.GetRandomElement();
            }
        }

        /// <summary>
        /// Prints the score parts from the last calaulate call. Label 3 is shown as charm, but it
        /// holds the combined Charm and Athletics value b.
        /// </summary>
        private void showstat()
        {
            InformationManager.DisplayMessage(new InformationMessage("1. daybonus : " + bonus[1].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("2. relationbonus : " + bonus[2].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("3. charmbonus : " + bonus[3].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("4. moneybonus : " + bonus[4].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("5. clantierbonus : " + bonus[5].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("6. fiefbonus : " + bonus[6].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("7. traitbonus : " + bonus[7].ToString()));
            InformationManager.DisplayMessage(new InformationMessage("8. totalscore : " + bonus[0].ToString()));
        }



        /// <summary>
        /// Stage 1 is set by Success1. IsStage2 instead accepts any stage above 1, so values like 3
        /// also pass it.
        /// </summary>
        private bool IsStage1()
        {
            if (stage[iswho] == 1)
            { return true; }
            return false;
        }
        private bool IsStage2()
        {
            if (stage[iswho] > 1)
            { return true; }
            return false;
        }
        /// <summary>
        /// Each of these fourteen predicates tests only iswho against one fixed index, so each
        /// reflects whichever hero FirstWIC or WICWho set last.
        /// </summary>
        private bool IsSonadel()
        {
            if (iswho == 0)
            { return true; }
            return false;
        }
        private bool IsAnette()
        {
            if (iswho == 1)
            { return true; }
            return false;
        }
        private bool IsQiana()
        {
            if (iswho == 2)
            { return true; }
            return false;
        }
        private bool IsMina()
        {
            if (iswho == 3)
            { return true; }
            return false;
        }
        private bool IsBelladonna()
        {
            if (iswho == 4)
            { return true; }
            return false;
        }
        private bool IsLinda()
        {
            if (iswho == 5)
            { return true; }
            return false;
        }
        private bool IsAdrianne()
        {
            if (iswho == 6)
            { return true; }
            return false;
        }
        private bool IsLaura()
        {
            if (iswho == 7)
            { return true; }
            return false;
        }
        private bool IsAudre()
        {
            if (iswho == 8)
            { return true; }
            return false;
        }
        private bool IsSuLan()
        {
            if (iswho == 9)
            { return true; }
            return false;
        }
        private bool IsKally()
        {
            if (iswho == 10)
            { return true; }
            return false;
        }
        private bool IsFenella()
        {
            if (iswho == 11)
            { return true; }
            return false;
        }
        private bool IsLayana()
        {
            if (iswho == 12)
            { return true; }
            return false;
        }
        private bool IsYoselin()
        {
            if (iswho == 13)
            { return true; }
            return false;
        } //check stage1, sttage2, heroname, 

        /// <summary>
        /// Plays message 3 only the first time for each hero; already1 then blocks repeats for that
        /// index.
        /// </summary>
        private void Thanks() //first present default alert speech
        {
            if (!already1[iswho])
            {
                AlertMessage(3, Hero.OneToOneConversationHero);
                already1[iswho] = true;
            }
        }
        /// <summary>
        /// The same per-index tests as above, plus more than 150 whole days since times1. The cast
        /// truncates, so 150.9 days counts as 150 and fails.
        /// </summary>
        private bool IsSonadel2()
        {
            if (iswho == 0 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsAnette2()
        {
            if (iswho == 1 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsQiana2()
        {
            if (iswho == 2 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsMina2()
        {
            if (iswho == 3 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsBelladonna2()
        {
            if (iswho == 4 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsLinda2()
        {
            if (iswho == 5 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsAdrianne2()
        {
            if (iswho == 6 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsLaura2()
        {
            if (iswho == 7 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsAudre2()
        {
            if (iswho == 8 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsSuLan2()
        {
            if (iswho == 9 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsKally2()
        {
            if (iswho == 10 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsFenella2()
        {
            if (iswho == 11 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsLayana2()
        {
            if (iswho == 12 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        }
        private bool IsYoselin2()
        {
            if (iswho == 13 && (int)times1[iswho].ElapsedDaysUntilNow > 150)
            { return true; }
            return false;
        } //check you're getting stay

        /// <summary>
        /// Plays message 5 once per hero, guarded by already2. Success1 uses the same message code.
        /// </summary>
        private void ItsLongTime() //first stay in clan alert
        {
            if (!already2[iswho])
            {
                AlertMessage(5, Hero.OneToOneConversationHero);
                already2[iswho] = true;
            }
            else
            { }
        }

        /// <summary>
        /// True only while presentswitch[3] is set, the win was less than 2 days ago and not in the
        /// future, and the party inventory still holds winitem. Once the window has passed, the
        /// flag is cleared here, so a late check cannot revive it. If the item is simply missing
        /// inside the window, the flag stays set.
        /// </summary>
        private bool istometwin() //check tourny present, pos correct and givenfavor oreder
        {
            if (presentswitch[3] && wintime.ElapsedDaysUntilNow < 2.0f && wintime.ElapsedDaysUntilNow >= 0.0f)
            {
                if (PartyBase.MainParty.ItemRoster.Any((a) => a.EquipmentElement.Item == winitem))
                {
                    return true;
                }
            }
            else
            {
                // Clearing the flag when the window lapses ends the present offer even if no
                // conversation used it.
                presentswitch[3] = false;
            }

            return false;
        }
        /// <summary>
        /// Must only be called after istometwin returned true, because it removes one winitem from
        /// the party without checking that one is there. It also relies on iswho being set. It
        /// picks a message code from the item tier and from whether the item type is the one this
        /// hero prefers. Afterwards it recalculates the score.
        /// </summary>
        private void winthanks() //jousting ,bow, 2h alert as destribed in heroe's bio. this will be gets you fav or punish each way ,despite your pos. they are very sensitive heroes
        {
            // A count change of -1 takes out a single copy; other stacked copies stay.
            PartyBase.MainParty.ItemRoster.AddToCounts(winitem, -1); //remove
            presentswitch[3] = false; //for defalut present checker
            int i = 0;
            // Maps tiers 4, 5 and 6 to 1, 2 and 3; every lower or other tier maps to 0.
            if (winitem.Tier == ItemObject.ItemTiers.Tier4)
            {
                i = 1;
            }
            else if (winitem.Tier == ItemObject.ItemTiers.Tier5)
            {
                i = 2;
            }
            else if (winitem.Tier == ItemObject.ItemTiers.Tier6)
            {
                i = 3;
            }
            else
            { }

            // The preferred type gives i + 7 and any other type gives i + 3. For example, a Tier5
            // bow given to hero 2 gives code 9, while a Tier5 shield gives 5.
            switch (iswho)
            {
                case 0:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.OneHandedWeapon)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 1:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.Polearm)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 2:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.Bow)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 3:
                    // Hero 3 has no preferred type: every item gives i + 5, in the range 5 to 8.
                    AlertMessage(i + 5, Hero.OneToOneConversationHero);
                    break;
                case 4:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.BodyArmor)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 5:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.Horse)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                        // The flag is set only for a Tier6 item of the preferred type. Tier4 or
                        // Tier5 still send the preferred message but leave presentswitch[0]
                        // unchanged.
                        if (i == 3)//but only best one is require a true (you have to know it is best or second)
                        {
                            presentswitch[0] = true; //jousting lance required this
                        }
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 6:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.TwoHandedWeapon)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                        if (i == 3)//but only best 2h is require a true
                        {
                            presentswitch[1] = true;//jousting and clear wind official weapon
                        }
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 7:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.HeadArmor)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                        if (i == 3)//but only best one is require a true
                        {
                            presentswitch[2] = true; //jousting lance required this
                        }
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 8:
                    // Hero 8 ignores the item type and doubles the tier step, giving codes 7, 9,
                    // 11 or 13 for tiers 0, 1, 2 and 3.
                    AlertMessage((i * 2) + 7, Hero.OneToOneConversationHero);
                    break;
                case 9:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.ChestArmor)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 10:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.HandArmor)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 11:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.LegArmor)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 12:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.Banner)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                case 13:
                    if (winitem.ItemType == ItemObject.ItemTypeEnum.Polearm)
                    {
                        AlertMessage(i + 7, Hero.OneToOneConversationHero);
                    }
                    else
                    {
                        AlertMessage(i + 3, Hero.OneToOneConversationHero);
                    }

                    break;
                default:
                    break;
            }

            TextObject d = new TextObject("{=mfywicsm54}Tournament prize item, {Item} has been removed from your inventory.");
            d.SetTextVariable("Item", winitem.Name);
            InformationManager.DisplayMessage(new InformationMessage(d.ToString()));
            // Recalculates the score so bonus and strong reflect the conversation after the
            // present.
            calaulate(); //bonus calaulate
        }

        /// <summary>
        /// The IsStrong checks share three conditions: stage above 0, more than 1 day since times4,
        /// and strong equal to the tested value. strongend restamps times4, so after one of them is
        /// used, none can pass again until a day has gone by.
        /// </summary>
        private bool IsStrong0()
        {
            if (stage[iswho] > 0 && times4[iswho].ElapsedDaysUntilNow > 1.0f && strong == 0)
            {
                return true;
            }

            return false;
        }
        private bool IsStrong1()
        {
            if (stage[iswho] > 0 && times4[iswho].ElapsedDaysUntilNow > 1.0f && strong == 1)
            {
                return true;
            }

            return false;
        }
        private bool IsStrong2()
        {
            if (stage[iswho] > 0 && times4[iswho].ElapsedDaysUntilNow > 1.0f && strong == 2)
            {
                return true;
            }

            return false;
        }
        private bool IsStrong3()
        {
            if (stage[iswho] > 0 && times4[iswho].ElapsedDaysUntilNow > 1.0f && strong == 3)
            {
                return true;
            }

            return false;
        }
        private bool IsStrong5()
        {
            if (stage[iswho] > 0 && times4[iswho].ElapsedDaysUntilNow > 1.0f && strong == 5)
            {
                return true;
            }

            return false;
        }
        private bool IsStrong7()
        {
            if (stage[iswho] > 0 && times4[iswho].ElapsedDaysUntilNow > 1.0f && strong == 7)
            {
                return true;
            }

            return false;
        }
        private void strongend()
        {
            times4[iswho] = CampaignTime.Now;
        }

        /// <summary>
        /// For a stage 0 hero, true after more than 6 days since times2 when the total is under 15.
        /// Fail1 restamps times2, which restarts that 6-day wait.
        /// </summary>
        private bool CheckStage1F()
        {
            if (stage[iswho] != 0)
            {
                return false;
            }
            else if (times2[iswho].ElapsedDaysUntilNow > 6.0f && bonus[0] < 15)
            {
                return true;
            }

            return false;
        }
        private bool CheckStage1S()//main acesss
        {
            if (stage[iswho] != 0)
            {
                return false;
            }
            else if (times2[iswho].ElapsedDaysUntilNow > 6.0f && bonus[0] >= 15)
            {
                // Scans every hero, including those listed in deactiveheroes. Any hero already at
                // stage 1 or above blocks this path; CheckStage1Q handles that case.
                foreach (short s in stage)
                {
                    if (s > 0)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// The same stage-0, 6-day and score-15 gate as CheckStage1S. It is true when some other
        /// hero has stage above 0 and is not listed in deactiveheroes.
        /// </summary>
        private bool CheckStage1Q()
        {
            if (stage[iswho] != 0)
            {
                return false;
            }
            else
            {
                if (times2[iswho].ElapsedDaysUntilNow > 6.0f && bonus[0] >= 15)
                {
                    // Indices 0 to 13 cover all fourteen heroes; iswho itself is skipped, although
                    // it is known to be 0 here anyway.
                    for (int i = 0; i < 14; i++)
                    {
                        if (stage[i] > 0 && i != iswho)
                        {
                            if (deactiveheroes != null && !deactiveheroes.IsEmpty() && deactiveheroes.Contains(i))//tenative maybe gone
                            {
                                //already maried skip
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        { }
                    }
                }
                else
                { }

                return false;
            }
        }
        /// <summary>
        /// Tests only the score; the stage and time conditions are expected to have been passed
        /// through CheckStage1Q already. For example, a total of 39 gives true here and false in
        /// CheckStage1QS.
        /// </summary>
        private bool CheckStage1QF() //check ur mood
        {
            if (bonus[0] < 40)
            {
                return true;
            }

            return false;
        }
        private bool CheckStage1QS()
        {
            if (bonus[0] >= 40)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Restamping times2 means the next stage-1 attempt needs another 6 days.
        /// </summary>
        private void Fail1() //defalut fail
        {
            times2[iswho] = CampaignTime.Now;
            AlertMessage(-3, Hero.OneToOneConversationHero);
        }
        /// <summary>
        /// Moves the current hero to stage 1 and restarts the 6-day timer that gates the stage 2
        /// checks.
        /// </summary>
        private void Success1() // ^^ or punishment part
        {
            stage[iswho] = 1;
            times2[iswho] = CampaignTime.Now;
            AlertMessage(5, Hero.OneToOneConversationHero);
            // Every other hero with stage above 0 that is not in deactiveheroes gains 2
            // punishment. With two such heroes, each rises by 2, and the current hero is
            // unchanged.
            for (int i = 0; i < 14; i++)
            {
                if (stage[i] > 0 && i != iswho)
                {
                    if (deactiveheroes != null && !deactiveheroes.IsEmpty() && deactiveheroes.Contains(i))//tenative maybe gone
                    {
                        //already maried skip
                    }
                    else
                    {
                        punishment[i] += 2; //odd number can be 1,3,5
                    }
                }
                else
                { }
            }
        }//actually can live together, marry is freak couple

        /// <summary>
        /// The shared stage-2 gate is: hero at stage 1, the hero unmarried, and more than 6 days
        /// since Success1 or Fail2. This check also requires the player to be unmarried;
        /// CheckStage2Q is its opposite for a married player.
        /// </summary>
        private bool CheckStage2() // can live together check
        {
            if (stage[iswho] != 1 || Hero.OneToOneConversationHero.Spouse != null)
            {
                return false;
            }
            else
            {
                if (times2[iswho].ElapsedDaysUntilNow > 6.0f && (Hero.MainHero.Spouse == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// F, P and S split the total into under 40, 40 to 64 and 65 or more, so for a given total
        /// exactly one of them passes the gate. Unlike CheckStage2, these three do not look at the
        /// player's spouse.
        /// </summary>
        private bool CheckStage2F() //main entry to check mood
        {
            if (stage[iswho] != 1 || Hero.OneToOneConversationHero.Spouse != null)
            {
                return false;
            }
            else if (times2[iswho].ElapsedDaysUntilNow > 6.0f && bonus[0] < 40)
            {
                return true;
            }

            return false;
        }
        private bool CheckStage2P()
        {
            if (stage[iswho] != 1 || Hero.OneToOneConversationHero.Spouse != null)
            {
                return false;
            }
            else if (times2[iswho].ElapsedDaysUntilNow > 6.0f && bonus[0] >= 40 && bonus[0] < 65)
            {
                return true;
            }

            return false;
        }
        private bool CheckStage2S()
        {
            if (stage[iswho] != 1 || Hero.OneToOneConversationHero.Spouse != null)
            {
                return false;
            }
            else if (times2[iswho].ElapsedDaysUntilNow > 6.0f && bonus[0] >= 65)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// True when the player is already married, which sends the conversation down a separate
        /// branch before any score test.
        /// </summary>
        private bool CheckStage2Q()
        {
            if (stage[iswho] != 1 || Hero.OneToOneConversationHero.Spouse != null)
            {
                return false;
            }
            else if (times2[iswho].ElapsedDaysUntilNow > 6.0f && Hero.MainHero.Spouse != null)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Restarts the 6-day wait, so a failed stage-2 attempt cannot be retried at once.
        /// </summary>
        private void Fail2() //default fail of live together
        {
            times2[iswho] = CampaignTime.Now;
            AlertMessage(-5, Hero.OneToOneConversationHero);
        }
        /// <summary>
        /// Stage 2 opens MButton. It also takes this hero out of SettlementBonus, which skips stage
        /// 2.
        /// </summary>
        private void Success2()//here too
        {

            stage[iswho] = 2;
            times2[iswho] = CampaignTime.Now;
            MBInformationManager.AddQuickInformation(new TextObject("{=mfywicsm00}The marriage proposal has been accepted!"), 1000, null, null);
        }
        /// <summary>
        /// Requires stage exactly 2, not above 2, with both the player and the hero unmarried.
        /// </summary>
        private bool MButton()
        {
            if (stage[iswho] != 2 || Hero.MainHero.Spouse != null || Hero.OneToOneConversationHero.Spouse != null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// True only when the hero is in a village, castle or town, governs nothing, and leads no
        /// party. A Lord must also be among the player's companions in party, and a GangLeader must
        /// be in the main party's member roster. Every other occupation fails. The hint text is
        /// written on every path, whatever the result.
        /// </summary>
        private bool SelectPos(out TextObject text) //posssible check, pretty puzzled
        {
            bool pos = false;
            if (Hero.OneToOneConversationHero.CurrentSettlement != null)
            {
                if (Hero.OneToOneConversationHero.CurrentSettlement.IsVillage || Hero.OneToOneConversationHero.CurrentSettlement.IsCastle || Hero.OneToOneConversationHero.CurrentSettlement.IsTown)
                {
                    if (Hero.OneToOneConversationHero.GovernorOf == null && !Hero.OneToOneConversationHero.IsPartyLeader)
                    {
                        if (Hero.OneToOneConversationHero.Occupation == Occupation.Lord)
                        {
                            // The null test comes first, so Contains is only reached when the list
                            // exists.
                            if (Hero.MainHero.CompanionsInParty != null && Hero.MainHero.CompanionsInParty.Contains(Hero.OneToOneConversationHero))
                            {
                                pos = true;
                            }
                        }
                        else if (Hero.OneToOneConversationHero.Occupation == Occupation.GangLeader)
                        {
                            // The checks run in order and stop at the first failure, so the roster
                            // and CharacterObject are both known to be non-null before Contains is
                            // called.
                            if (PartyBase.MainParty != null && PartyBase.MainParty.MemberRoster != (TroopRoster)null && Hero.OneToOneConversationHero.CharacterObject != null && PartyBase.MainParty.MemberRoster.Contains(Hero.OneToOneConversationHero.CharacterObject))
                            {
                                pos = true;
                            }
                        }
                        else
                        {
                            pos = false;
                        }
                    }
                    else
                    {
                        pos = false;
                    }
                }
                else
                {
                    pos = false;
                }
            }
            else
            {
                pos = false;
            }

            // Assigned after all the branches, so the out parameter is set on every path, as C#
            // requires for out.
            text = new TextObject("{=mfywicsm01}Can do it in the settlement. Must not be a governor or party leader, and must be within your party.");//i mean it cast can live together

            return pos;
        }//can marry only in the settlement or if in party, this made it special, pretty cool, or may die to caravan missions due to time issue
    }
}
