/*
 * Picks at most one companion to request a conversation with the player and decides which scripted
 * event that visit carries. WIC_Need_Talk walks the candidates and maps each recognised template
 * id to a slot 0–14, which it stores in currentHeroNumber. It then calls WIC_Calaulate and gives
 * each hero one event number: 6 from the slot's own check, or one drawn by ComefirsteventCondition
 * from the per-slot state arrays. One entry is chosen at random and its number is kept in
 * comefirsteventnumber, and an inquiry routes the player's answer to Talk_yes or Talk_no. The
 * Comefirstevent handlers then reset the shared times5 cooldown or set per-slot flags.
 */
using System;
using System.Collections.Generic;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

using Settlement = TaleWorlds.CampaignSystem.Settlements.Settlement;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.Settlements;

namespace Women_In_Calradia
{
    internal partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// These are read once when the behavior is constructed, so Settings.Instance must already
        /// be loaded; Main loads it in OnSubModuleLoad, before OnGameStart creates this behavior.
        /// </summary>
        private bool noagingoption = Settings.Instance.No_Aging_Mode;
        private bool additional_option = Settings.Instance.Additional_Interactions;

        List<Hero> heroes = new List<Hero>();
        List<int> deactiveheroes = new List<int>();
        /// <summary>
        /// Eight score slots, indexed by fixed position. The conditions below use [0] (affection)
        /// and [2] (relation score).
        /// </summary>
        int[] currentHeroScore = new int[8];

        /// <summary>
        /// One generator is shared by every call; here it drives the 1-in-N roll for event 5.
        /// </summary>
        System.Random random = new System.Random();

        #region 오프닝 이벤트용 변수
        bool[] done = new bool[3];
        List<int> weak = new List<int>();
        #endregion

        #region open staged event
        /// <summary>
        /// Each array of length 15 in this region holds one entry per template slot, malfoycustom_0
        /// to malfoycustom_14, indexed by currentHeroNumber. stage gates the events: event 1 needs
        /// at least 0, events 2 to 4 need more than 0, and event 5 needs exactly 3.
        /// </summary>
        private Int16[] stage = new Int16[15];

        /// <summary>
        /// Event 0 becomes eligible once at least ten whole years have passed since this slot's
        /// time.
        /// </summary>
        private CampaignTime[] times1 = new CampaignTime[15];

        private CampaignTime[] times2 = new CampaignTime[15];

        private CampaignTime[] times3 = new CampaignTime[15];

        private CampaignTime[] times4 = new CampaignTime[15];

        private Int16[] punishment = new Int16[15];

        private string[] firstmet = new string[15];

        private ItemObject tournamentwinitem = new ItemObject();

        private Int16[] sit1 = new Int16[15];
        private Int16[] sit2 = new Int16[15];
        private Int16[] sit3 = new Int16[15];
        private Int16[] sit4 = new Int16[15];
        private Int16[] sit5 = new Int16[15];

        /// <summary>
        /// already4 blocks event 0 for a slot once Comefirstevent0R has set it, so event 0 is
        /// offered at most once per slot.
        /// </summary>
        private bool[] already1 = new bool[15];
        private bool[] already2 = new bool[15];
        private bool[] already3 = new bool[15];
        private bool[] already4 = new bool[15];

        private string[] marriageposition = new string[15];
        private CampaignTime[] marriagetime = new CampaignTime[15];
        #endregion

        /// <summary>
        /// Only index 14 is read here: when it is set, slot 14 skips its fixed event 6 and falls
        /// through to ComefirsteventCondition.
        /// </summary>
        bool[] eventconditionswitch = new bool[15];

        /// <summary>
        /// Builds a pool that maps each eligible candidate to one event number, then offers a
        /// single visit. Every case sets currentHeroNumber first, because WIC_Calaulate and the
        /// checks read the per-slot arrays through it. A true slot check gives event 6; otherwise
        /// ComefirsteventCondition decides, and its result of 100 leaves the hero out of the pool.
        /// </summary>
        private void WIC_Need_Talk(List<Hero> candidates)
        {
            // Any exception is swallowed by the empty catch and no inquiry is shown; this includes
            // the ArgumentException that Dictionary.Add throws when the same hero appears twice in
            // candidates.
            try
            {
                Dictionary<Hero, int> nt_pool = new Dictionary<Hero, int>();

                foreach (Hero nt_person in candidates)
                {
                    // The player is never offered as a visitor.
                    if (nt_person == Hero.MainHero) continue;

                    // Templates outside malfoycustom_0 to malfoycustom_14 reach default and are
                    // skipped without changing currentHeroNumber.
                    switch (nt_person.Template.StringId)
                    {
                        case "malfoycustom_0":
                            currentHeroNumber = 0;
                            WIC_Calaulate(nt_person);

                            if (IsSonadel3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }

                            break;

                        case "malfoycustom_1":
                            currentHeroNumber = 1;
                            WIC_Calaulate(nt_person);


                            if (IsAnette3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }

                            break;

                        case "malfoycustom_2":
                            currentHeroNumber = 2;
                            WIC_Calaulate(nt_person);


                            if (IsQiana3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_3":
                            currentHeroNumber = 3;
                            WIC_Calaulate(nt_person);


                            if (IsMina3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_4":
                            currentHeroNumber = 4;
                            WIC_Calaulate(nt_person);


                            if (IsBelladonna3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_5":
                            currentHeroNumber = 5;
                            WIC_Calaulate(nt_person);


                            if (IsLinda3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_6":
                            currentHeroNumber = 6;
                            WIC_Calaulate(nt_person);


                            if (IsAdrianne3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_7":
                            currentHeroNumber = 7;
                            WIC_Calaulate(nt_person);


                            if (IsLaura3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_8":
                            currentHeroNumber = 8;
                            WIC_Calaulate(nt_person);


                            if (IsAudre3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_9":
                            currentHeroNumber = 9;
                            WIC_Calaulate(nt_person);


                            if (IsSuLan3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_10":
                            currentHeroNumber = 10;
                            WIC_Calaulate(nt_person);


                            if (IsKally3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_11":
                            currentHeroNumber = 11;
                            WIC_Calaulate(nt_person);


                            if (IsFenella3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_12":
                            currentHeroNumber = 12;
                            WIC_Calaulate(nt_person);


                            if (IsLayana3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_13":
                            currentHeroNumber = 13;
                            WIC_Calaulate(nt_person);


                            if (IsYoselin3())
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }
                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        case "malfoycustom_14":
                            currentHeroNumber = 14;
                            WIC_Calaulate(nt_person);


                            // Slot 14 alone also needs eventconditionswitch[14] to be false before
                            // it takes event 6.
                            if (IsHerdis3() && !eventconditionswitch[14])
                            {
                                nt_pool.Add(nt_person, 6);
                                continue;
                            }

                            else
                            {
                                int r = ComefirsteventCondition(nt_person);
                                if (r != 100) nt_pool.Add(nt_person, r);
                                else continue;
                            }
                            break;

                        default:
                            continue;
                    }



                }
                // With an empty pool nothing is shown, and comefirsteventnumber keeps its previous
                // value.
                if (nt_pool.Count != 0)
                {
                    // Each pooled hero is equally likely, whatever its event number; for example,
                    // three entries give each a 1-in-3 chance.
                    var buffer = nt_pool.GetRandomElementInefficiently();

                    if (buffer.Key != null)
                    {
                        TextObject dialog = new TextObject("{=mfywicsm89}{Hero} has come to visit you.");
                        dialog.SetTextVariable("Hero", buffer.Key.Name);

                        // This is set before the inquiry, so the event number is already in place
                        // when Talk_yes opens the conversation; Talk_no and a failed Talk_yes set
                        // it back to 100.
                        comefirsteventnumber = buffer.Value;
                        InformationManager.ShowInquiry(new InquiryData(new TextObject("{=mfywicsm88}Request a conversation").ToString(), dialog.ToString(), true, true, new TextObject("{=mfywicsm90}Talk").ToString(), new TextObject("{=mfywicsm91}Later").ToString(), () => { Talk_yes(buffer.Key); }, () => { Talk_no(buffer.Key); }, "", 0f), false, false);
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Returns one event number from 0 to 5, chosen at random among those whose conditions hold
        /// for the slot in currentHeroNumber, or 100 when none holds. Events 1 to 4 also wait on
        /// times5: more than two days must have passed since its last reset, or more than three
        /// days for event 3. Events 0 and 5 ignore times5.
        /// </summary>
        private int ComefirsteventCondition(Hero temphero)
        {
            List<int> nt_eventpool = new List<int>();

            // The elapsed years are truncated to an int, so 9.9 years does not qualify.
            if ((int)times1[currentHeroNumber].ElapsedYearsUntilNow >= 10 && !already4[currentHeroNumber]) nt_eventpool.Add(0);

            // This tests the player's health ratio: 60 of 100 HP gives 0.6 and qualifies, while 80
            // of 100 does not. The float cast avoids integer division, which would give 0 below
            // full health.
            if (times5.ElapsedDaysUntilNow > 2 && stage[currentHeroNumber] >= 0 && currentHeroScore[2] >= 5 && (float)Hero.MainHero.HitPoints / Hero.MainHero.MaxHitPoints <= 0.75f) nt_eventpool.Add(1);

            // The same 75% test, but on the visiting hero's own health; it also needs affection of
            // at least 35 and a positive sit2 for the slot.
            if (times5.ElapsedDaysUntilNow > 2 && stage[currentHeroNumber] > 0 && currentHeroScore[0] >= 35 && currentHeroScore[2] >= 5 && sit2[currentHeroNumber] > 0 && (float)temphero.HitPoints / temphero.MaxHitPoints <= 0.75f) nt_eventpool.Add(2);

            // This applies only inside a settlement, with the player's crafting stamina at or
            // below 75% of its maximum; for example, 300 of 400 gives 0.75 and qualifies.
            if (times5.ElapsedDaysUntilNow > 3 && stage[currentHeroNumber] > 0 && Hero.MainHero.CurrentSettlement != null && currentHeroScore[2] >= 5 && (float)Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>().GetHeroCraftingStamina(Hero.MainHero) / Campaign.Current.GetCampaignBehavior<CraftingCampaignBehavior>().GetMaxHeroCraftingStamina(Hero.MainHero) <= 0.75f) nt_eventpool.Add(3);

            // This applies only outside settlements, with food for ten days or fewer; the hero
            // must then have at least 50 in any one of Bow, Crossbow, Throwing or Scouting.
            if (times5.ElapsedDaysUntilNow > 2 && stage[currentHeroNumber] > 0 && Hero.MainHero.CurrentSettlement == null && currentHeroScore[2] >= 5 && MobileParty.MainParty.GetNumDaysForFoodToLast() <= 10)
            {
                if (temphero.GetSkillValue(DefaultSkills.Bow) >= 50 || temphero.GetSkillValue(DefaultSkills.Crossbow) >= 50 || temphero.GetSkillValue(DefaultSkills.Throwing) >= 50 || temphero.GetSkillValue(DefaultSkills.Scouting) >= 50) nt_eventpool.Add(4);
            }

            // Event 5 needs stage 3, affection of at least 50, relation of at least 10 and a hero
            // who is not pregnant, and then it must pass a random roll.
            if (stage[currentHeroNumber] == 3 && currentHeroScore[0] >= 50 && currentHeroScore[2] >= 10 && !temphero.IsPregnant)
            {
                int temp = -1;

                // Outside ages 21 to 46, temp stays -1 and event 5 is not offered.
                if (temphero.Age < 21 || temphero.Age > 46) temp = -1;

                else
                {
                    // Every path below assigns temp again, so within ages 21 to 46 the roll
                    // depends on children and governorship.
                    if (temphero.Age >= 21 && temphero.Age <= 26) { temp = 0; }
                    if (temphero.Age > 26 && temphero.Age <= 31) { temp = 1; }
                    if (temphero.Age > 31 && temphero.Age <= 36) { temp = 2; }
                    if (temphero.Age > 36 && temphero.Age <= 41) { temp = 3; }
                    if (temphero.Age > 41 && temphero.Age <= 46) { temp = 4; }

                    // With no children temp is 1, and Next(1) returns 0, so the roll passes every
                    // time. A governor with 2 children gets 3, a 1-in-3 chance; a non-governor
                    // with 2 children gets 2^2 = 4, a 1-in-4 chance.
                    if (temphero.Children?.Count != 0)
                    {
                        if (temphero.GovernorOf != null) temp = temphero.Children.Count + 1;
                        else temp = (int)Math.Pow(2, temphero.Children.Count);
                    }
                    else temp = 1;
                }

                if (temp != -1)
                {
                    // Next(temp) returns a value from 0 to temp-1, so the chance of passing is
                    // 1/temp.
                    if (random.Next(temp) == 0) nt_eventpool.Add(5);
                }
            }

            // 100 is the value WIC_Need_Talk treats as "no event".
            if (nt_eventpool.Count != 0) return nt_eventpool.GetRandomElement();
            else return 100;
        }
        /// <summary>
        /// Opens the map conversation with the chosen hero; the hero's conversation flags differ
        /// depending on whether the player is in a settlement.
        /// </summary>
        private void Talk_yes(Hero hero)
        {
            try
            {
                if (Hero.MainHero.CurrentSettlement != null)
                {
                    CampaignMapConversation.OpenConversation(new ConversationCharacterData(Hero.MainHero.CharacterObject, null, false, false, false, false, false, false), new ConversationCharacterData(hero.CharacterObject, null, true, true, false, true, false, true));
                }

                else
                {
                    CampaignMapConversation.OpenConversation(new ConversationCharacterData(Hero.MainHero.CharacterObject, null, false, false, false, false, false, false), new ConversationCharacterData(hero.CharacterObject, null, false, false, false, false, false, true));
                }


            }
            catch
            {
                // On failure the pending event is cleared to 100, so no stale event number is left
                // behind.
                InformationManager.DisplayMessage(new InformationMessage("WIC : Error"));
                comefirsteventnumber = 100;
            }

        }
        /// <summary>
        /// Declining shows an alert for the hero and clears the pending event to 100.
        /// </summary>
        private void Talk_no(Hero hero)
        {
            ZALVERO_Library.AlertMessage(-3, hero);
            comefirsteventnumber = 100;
        }
        /// <summary>
        /// Marks event 0 as done for the slot in currentHeroNumber, so ComefirsteventCondition
        /// stops offering it there; times5 is left unchanged.
        /// </summary>
        private void Comefirstevent0R()
        {
            already4[currentHeroNumber] = true;

            ZALVERO_Library.AlertMessage(10, Hero.OneToOneConversationHero);
        }

        /// <summary>
        /// Each event-5 outcome resets times5, which holds back events 1 to 4 for more than two
        /// days, or more than three for event 3.
        /// </summary>
        private void Comefirstevent5R1()
        {
            ZALVERO_Library.AlertMessage(-2, Hero.OneToOneConversationHero);
            times5 = CampaignTime.Now;
        }
        /// <summary>
        /// Resets the cooldown, then calls Pregnant and closes through WIC_Close.
        /// </summary>
        private void Comefirstevent5R2()
        {
            times5 = CampaignTime.Now;

            Pregnant();
            WIC_Close();
        }
        /// <summary>
        /// Same as the previous handler, but calls PregnantH instead of Pregnant.
        /// </summary>
        private void Comefirstevent5R3()
        {
            times5 = CampaignTime.Now;

            PregnantH();
            WIC_Close();
        }
    }
}
