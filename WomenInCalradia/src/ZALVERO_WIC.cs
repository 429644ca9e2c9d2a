/*
 * Campaign behavior that tracks up to fifteen custom heroes whose template ids run from
 * "malfoycustom_0" to "malfoycustom_14", keeping each hero's progress in parallel arrays indexed
 * by that trailing number. Session launch and the weekly tick are always hooked. The other
 * campaign events are hooked only when additional_option is set, and their handlers update stage,
 * punishment, timestamps and one-shot event switches as tracked heroes are created, killed, met,
 * married, recruited or lead parties. SyncData writes the lists and arrays into the save so this
 * state survives reloading. A pending flag links the conversation-end and mission-end handlers, so
 * a queued pregnancy call runs once, after whichever of the two closes last.
 */
using System;
using System.Collections.Generic;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;

namespace Women_In_Calradia
{
    internal partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// The listeners are non-serialized, so they are added again each time this runs.
        /// additional_option is read only here, so its value at registration decides which handlers
        /// exist for the session.
        /// </summary>
        public override void RegisterEvents()
        {
            CampaignEvents.OnAfterSessionLaunchedEvent.AddNonSerializedListener(this, OnAfterSessionLaunched);
            CampaignEvents.WeeklyTickEvent.AddNonSerializedListener(this, OnWeeklyTick);

            // Every handler below is hooked only under this option. Without it, only the weekly
            // tick and session launch run.
            if (additional_option)
            {
                CampaignEvents.HeroCreated.AddNonSerializedListener(this, OnHeroCreated);
                CampaignEvents.HeroKilledEvent.AddNonSerializedListener(this, OnHeroKilled);
                CampaignEvents.OnPlayerMetHeroEvent.AddNonSerializedListener(this, OnPlayerMetHero);
                CampaignEvents.NewCompanionAdded.AddNonSerializedListener(this, OnNewCompanionAdded);
                CampaignEvents.TournamentFinished.AddNonSerializedListener(this, OnTournamentFinished);
                CampaignEvents.RomanticStateChanged.AddNonSerializedListener(this, OnRomanticStateChanged);
                CampaignEvents.BeforeHeroesMarried.AddNonSerializedListener(this, OnHeroesMarried);
                CampaignEvents.OnHideoutBattleCompletedEvent.AddNonSerializedListener(this, OnHideoutBattleCompletedEvent);
                CampaignEvents.MobilePartyCreated.AddNonSerializedListener(this, OnMobilePartyCreated);
                CampaignEvents.OnPlayerCharacterChangedEvent.AddNonSerializedListener(this, OnPlayerCharacterChangedEvent);
                CampaignEvents.OnNewGameCreatedEvent.AddNonSerializedListener(this, OnNewGameCreatedEvent);
                CampaignEvents.ConversationEnded.AddNonSerializedListener(this, MyEndConversation);
                CampaignEvents.OnMissionEndedEvent.AddNonSerializedListener(this, MyEndMission);
            }
        }

        /// <summary>
        /// While a mission is still active, this only asks it to end, and the pending step then
        /// runs in MyEndMission when the mission-ended event fires. With no mission, the step runs
        /// here directly. Exceptions from EndMission are swallowed so closing the conversation is
        /// not interrupted.
        /// </summary>
        private void MyEndConversation(IEnumerable<CharacterObject> characterObject)
        {
            if (tempendmission)
            {
                if (Mission.Current != null)
                {
                    try { Mission.Current.EndMission(); } catch { }
                }
                else
                {
                    // Only pmode 1 with a stored hero triggers WIC_QuadenoPregnant. Any other mode
                    // just falls through to the reset.
                    if (pmode == 1 && TempPregHero != null) { WIC_QuadenoPregnant(TempPregHero); }
                    // All three values are cleared together so a later conversation end finds
                    // tempendmission false and does nothing.
                    tempendmission = false;
                    TempPregHero = null;
                    pmode = 0;
                }
            }
        }

        /// <summary>
        /// Mirrors the no-mission branch of MyEndConversation. Whichever handler sees
        /// tempendmission set performs the step and clears it, so the step never runs twice for one
        /// request.
        /// </summary>
        private void MyEndMission(IMission mission)
        {
            if (tempendmission)
            {
                if (pmode == 1 && TempPregHero != null) { WIC_QuadenoPregnant(TempPregHero); }
                tempendmission = false;
                TempPregHero = null;
                pmode = 0;
            }
        }

        /// <summary>
        /// Each string is the key the value is saved under, and several keys differ from the field
        /// names (wintime, winitem, eventcondition). Renaming a key would leave existing saves
        /// without that value. Fields not listed here, such as pmode, TempPregHero, tempendmission
        /// and currentHeroNumber, are not written to the save.
        /// </summary>
        public override void SyncData(IDataStore dataStore)
        {
            dataStore.SyncData("init", ref init);

            dataStore.SyncData("heroes", ref heroes);
            dataStore.SyncData("deactiveheroes", ref deactiveheroes);

            dataStore.SyncData("stage", ref stage);
            dataStore.SyncData("punishment", ref punishment);
            dataStore.SyncData("times1", ref times1);
            dataStore.SyncData("times2", ref times2);
            dataStore.SyncData("times3", ref times3);
            dataStore.SyncData("times4", ref times4);
            dataStore.SyncData("times5", ref times5);
            dataStore.SyncData("times6", ref times6);
            dataStore.SyncData("firstmet", ref firstmet);

            dataStore.SyncData("wintime", ref tournamentwintime);
            dataStore.SyncData("winitem", ref tournamentwinitem);
            dataStore.SyncData("marriageposition", ref marriageposition);
            dataStore.SyncData("marriagetime", ref marriagetime);
            dataStore.SyncData("already1", ref already1);
            dataStore.SyncData("already2", ref already2);
            dataStore.SyncData("already3", ref already3);
            dataStore.SyncData("already4", ref already4);
            dataStore.SyncData("sit1", ref sit1);
            dataStore.SyncData("sit2", ref sit2);
            dataStore.SyncData("sit3", ref sit3);
            dataStore.SyncData("sit4", ref sit4);
            dataStore.SyncData("sit5", ref sit5);
            dataStore.SyncData("eventcondition", ref eventconditionswitch);
            dataStore.SyncData("hidesuccess", ref hidesuccess);
        }

        /// <summary>
        /// WIC_Initialize runs on every session launch. The numbered WICComment calls receive the
        /// starter only when additional_option is on, matching the event hooks in RegisterEvents.
        /// </summary>
        private void OnAfterSessionLaunched(CampaignGameStarter starter)
        {
            WIC_Initialize();

            if (additional_option)
            {
                WICComment01(starter);
                WICComment02(starter);
                WICComment03(starter);
                WICComment04(starter);
                WICComment05(starter);
                WICComment06(starter);
                WICComment07(starter);
                WICComment08(starter);
                WICComment09(starter);
                WICComment10(starter);
                WICComment11(starter);
                WICComment12(starter);
                WICComment13(starter);
                WICComment14(starter);
                WICComment15(starter);
                WICComment16(starter);
                WICComment17(starter);
                WICComment18(starter);
            }
        }

        /// <summary>
        /// An adult hero built from a "malfoycustom_" template joins heroes. If that template's
        /// number is in deactiveheroes, the older hero with the same template is removed first and
        /// the number is reactivated. For example, after slot 4 was deactivated by a death, a new
        /// "malfoycustom_4" hero replaces the dead one and 4 leaves deactiveheroes.
        /// </summary>
        private void OnHeroCreated(Hero newhero, bool isbaby)
        {
            if (!isbaby && newhero?.Template?.StringId?.Contains("malfoycustom_") == true)
            {
                // The exact comparison against "malfoycustom_" + i is needed because Contains on
                // the prefix alone cannot tell "malfoycustom_1" from "malfoycustom_10".
                for (int i = 0; i < 15; i++)
                {
                    string heroId = "malfoycustom_" + i.ToString();

                    if ((deactiveheroes?.Contains(i) ?? false) && newhero.Template.StringId == heroId)
                    {
                        // The break right after Remove ends the enumeration before the modified
                        // list is stepped again.
                        foreach (Hero hero in heroes)
                        {
                            if (hero.Template.StringId == heroId)
                            {
                                heroes.Remove(hero);
                                deactiveheroes.Remove(i);
                                break;
                            }
                        }
                    }
                }

                // A hero already in the list is not added twice. The return skips the baby branch,
                // which cannot match here because isbaby is false.
                if (!heroes.Contains(newhero)) { heroes.Add(newhero); return; }
            }
            // A baby fathered by the main hero with a tracked custom mother is adjusted. Daughters
            // lose their skills, a wanderer mother makes the child a wanderer, and wanderer or
            // lord mothers both lead to a freshly generated name for the child.
            if (isbaby && Hero.MainHero != null && newhero?.Father == Hero.MainHero && newhero?.Mother?.Template?.StringId?.Contains("malfoycustom_") == true && (heroes?.Contains(newhero.Mother) ?? false))
            {
                if (newhero.IsFemale) { newhero.ClearSkills(); }

                if (newhero.Mother.IsWanderer)
                {
                    newhero.SetNewOccupation(Occupation.Wanderer);

                    TextObject textObject;
                    TextObject firstName;
                    // The generator returns the full name first and the first name second, and
                    // SetName takes them in the opposite order.
                    NameGenerator.Current.GenerateHeroNameAndHeroFullName(newhero, out textObject, out firstName, false);
                    newhero.SetName(firstName, textObject);
                }
                else if (newhero.Mother.IsLord)
                {
                    TextObject textObject;
                    TextObject firstName;
                    NameGenerator.Current.GenerateHeroNameAndHeroFullName(newhero, out textObject, out firstName, false);
                    newhero.SetName(firstName, textObject);
                }
            }

        }

        /// <summary>
        /// The hero's template id is mapped to a slot number, with 100 meaning no slot matched. A
        /// matched slot has its progress, situation counters and event switch cleared, and is then
        /// recorded in deactiveheroes. times, firstmet and the marriage fields for that slot are
        /// left as they were.
        /// </summary>
        private void OnHeroKilled(Hero victim, Hero killer, KillCharacterAction.KillCharacterActionDetail details, bool showNotifications)
        {
            if (victim?.Template?.StringId?.Contains("malfoycustom_") == true)
            {
                if (heroes?.Contains(victim) ?? false)
                {
                    string heroId = victim.Template.StringId;
                    int heroNumber = 100;

                    switch (heroId)
                    {
                        case "malfoycustom_0": heroNumber = 0; break;
                        case "malfoycustom_1": heroNumber = 1; break;
                        case "malfoycustom_2": heroNumber = 2; break;
                        case "malfoycustom_3": heroNumber = 3; break;
                        case "malfoycustom_4": heroNumber = 4; break;
                        case "malfoycustom_5": heroNumber = 5; break;
                        case "malfoycustom_6": heroNumber = 6; break;
                        case "malfoycustom_7": heroNumber = 7; break;
                        case "malfoycustom_8": heroNumber = 8; break;
                        case "malfoycustom_9": heroNumber = 9; break;
                        case "malfoycustom_10": heroNumber = 10; break;
                        case "malfoycustom_11": heroNumber = 11; break;
                        case "malfoycustom_12": heroNumber = 12; break;
                        case "malfoycustom_13": heroNumber = 13; break;
                        case "malfoycustom_14": heroNumber = 14; break;
                        default: break;
                    }

                    // 100 is the no-match value here, as it is for currentHeroNumber, so unknown
                    // ids leave every array untouched.
                    if (heroNumber == 100) { return; }

                    // This reset happens before the deactivation check, so a slot that was already
                    // inactive is cleared again as well.
                    stage[heroNumber] = 0;
                    already1[heroNumber] = false;
                    already2[heroNumber] = false;
                    already3[heroNumber] = false;
                    already4[heroNumber] = false;
                    punishment[heroNumber] = 0;
                    sit1[heroNumber] = 0;
                    sit2[heroNumber] = 0;
                    sit3[heroNumber] = 0;
                    sit4[heroNumber] = 0;
                    sit5[heroNumber] = 0;
                    eventconditionswitch[heroNumber] = false;

                    // The Contains check keeps each slot number in deactiveheroes at most once.
                    if (deactiveheroes?.Contains(heroNumber) ?? false) { return; }
                    deactiveheroes.Add(heroNumber); return;
                }
            }
        }

        /// <summary>
        /// For a tracked hero, the name of the settlement the player is currently in is stored in
        /// that hero's slot of firstmet. Nothing is stored when the player is outside any
        /// settlement. A later call for the same hero overwrites the earlier value.
        /// </summary>
        private void OnPlayerMetHero(Hero hero)
        {
            if (hero?.Template?.StringId != null && (heroes?.Contains(hero) ?? false) && Settlement.CurrentSettlement?.Name != null)
            {
                string heroId = hero.Template.StringId;

                switch (heroId)
                {
                    case "malfoycustom_0": firstmet[0] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_1": firstmet[1] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_2": firstmet[2] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_3": firstmet[3] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_4": firstmet[4] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_5": firstmet[5] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_6": firstmet[6] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_7": firstmet[7] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_8": firstmet[8] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_9": firstmet[9] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_10": firstmet[10] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_11": firstmet[11] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_12": firstmet[12] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_13": firstmet[13] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    case "malfoycustom_14": firstmet[14] = Settlement.CurrentSettlement.GetName().ToString(); break;
                    default: break;
                }
            }

        }

        /// <summary>
        /// This fires only when a tracked hero ends up in the main hero's clan, and it stamps the
        /// time the hero joined into times1 for that hero's slot.
        /// </summary>
        private void OnNewCompanionAdded(Hero hero)
        {
            if (Hero.MainHero?.Clan != null && hero?.Clan != null && hero.Clan == Hero.MainHero.Clan && (heroes?.Contains(hero) ?? false))
            {
                WIC_Who(hero);
                // currentHeroNumber is read right after WIC_Who, and 100 is skipped as the no-slot
                // value.
                if (currentHeroNumber != 100) { times1[currentHeroNumber] = CampaignTime.Now; }
            }
        }

        /// <summary>
        /// Slot 0 of eventconditionswitch doubles as a tournament-win flag. It is set, along with
        /// the win time and prize, only when the main hero wins and a prize item exists.
        /// </summary>
        private void OnTournamentFinished(CharacterObject winner, MBReadOnlyList<CharacterObject> participants, Town town, ItemObject itemObject)
        {
            if (winner != null && itemObject != null)
            {
                if (winner == Hero.MainHero?.CharacterObject)
                {
                    eventconditionswitch[0] = true;
                    tournamentwintime = CampaignTime.Now;
                    tournamentwinitem = itemObject;
                }
            }
        }

        /// <summary>
        /// When the main hero reaches marriage with anyone, every active slot with stage above 0
        /// whose hero is not that partner gains punishment: 2 when the main hero is hero1 and 1
        /// when hero2. For example, stage[3] = 2 and the player, as hero1, marries someone else:
        /// punishment[3] goes from 0 to 2.
        /// </summary>
        private void OnRomanticStateChanged(Hero hero1, Hero hero2, Romance.RomanceLevelEnum romanceLevel)
        {
            if (romanceLevel == Romance.RomanceLevelEnum.Marriage)
            {
                if (hero1 != null && hero2 != null)
                {
                    if (hero1 == Hero.MainHero)
                    {
                        for (int i = 0; i < 15; i++)
                        {
                            if (stage[i] > 0)
                            {
                                if (!(deactiveheroes?.Contains(i) ?? false))
                                {
                                    // The cast is needed because adding to a short yields an int.
                                    if (!(hero2?.Template?.StringId == "malfoycustom_" + i.ToString() && (heroes?.Contains(hero2) ?? false))) { punishment[i] = (short)(punishment[i] + 2); }
                                }
                            }
                        }
                    }
                    else if (hero2 == Hero.MainHero)
                    {
                        for (int i = 0; i < 15; i++)
                        {
                            if (stage[i] > 0)
                            {
                                if (!(deactiveheroes?.Contains(i) ?? false))
                                {
                                    if (!(hero1?.Template?.StringId == "malfoycustom_" + i.ToString() && (heroes?.Contains(hero1) ?? false))) { punishment[i] = (short)(punishment[i] + 1); }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// There are three cases: the main hero as hero1, the main hero as hero2, or neither. The
        /// tracked spouse's slot moves to stage 3 and records where and when the marriage happened.
        /// Other active slots at stage 1 or 2 are punished when the main hero marries a different
        /// tracked hero.
        /// </summary>
        private void OnHeroesMarried(Hero hero1, Hero hero2, bool showNotification)
        {
            if (hero1 != null && hero1 == Hero.MainHero && hero2 != null)
            {
                for (int i = 0; i < 15; i++)
                {
                    if (!(deactiveheroes?.Contains(i) ?? false))
                    {
                        if ((heroes?.Contains(hero2) ?? false) && hero2?.Template?.StringId == "malfoycustom_" + i.ToString())
                        {
                            // The marriage place and time are written only the first time, so a
                            // repeated marriage event keeps the original values.
                            stage[i] = 3;
                            if (marriageposition[i] == null)
                            {
                                // Without a current settlement, the main hero's home settlement is
                                // used instead.
                                if (Settlement.CurrentSettlement != null) { marriageposition[i] = Settlement.CurrentSettlement.GetName().ToString(); }
                                else { marriageposition[i] = Hero.MainHero.HomeSettlement.GetName().ToString(); }

                                marriagetime[i] = CampaignTime.Now;
                            }

                            // If the player never met this hero in a settlement, the marriage
                            // location also serves as the first-meeting place.
                            if (firstmet[i] == null) { firstmet[i] = marriageposition[i]; }
                            // A times1 that lies more than 500 years in the past is replaced with
                            // the current time.
                            if (times1[i].ElapsedYearsUntilNow > 500f) { times1[i] = CampaignTime.Now; }
                        }
                        else if ((heroes?.Contains(hero2) ?? false) && (stage[i] == 1 || stage[i] == 2))
                        {
                            try
                            {
                                // If the merchant behavior is missing, the null-conditional yields
                                // null, and null != 0 is true, so the +2 path runs. Only an
                                // inventory slot 3 of exactly 0 sets punishment to 100. Any
                                // exception, such as an inventory shorter than four entries, also
                                // sets 100.
                                if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { punishment[i] = (short)(punishment[i] + 2); }
                                else { punishment[i] = 100; }
                            }
                            catch { punishment[i] = 100; }
                        }
                    }
                }
            }
            else if (hero2 != null && hero2 == Hero.MainHero && hero1 != null)
            {
                for (int i = 0; i < 15; i++)
                {
                    if (!(deactiveheroes?.Contains(i) ?? false))
                    {
                        if ((heroes?.Contains(hero1) ?? false) && hero1?.Template?.StringId == "malfoycustom_" + i.ToString())
                        {
                            stage[i] = 3;
                            if (marriageposition[i] == null)
                            {
                                if (Settlement.CurrentSettlement != null) { marriageposition[i] = Settlement.CurrentSettlement.GetName().ToString(); }
                                else { marriageposition[i] = Hero.MainHero.HomeSettlement.GetName().ToString(); }

                                marriagetime[i] = CampaignTime.Now;
                            }

                            if (firstmet[i] == null) { firstmet[i] = marriageposition[i]; }
                            if (times1[i].ElapsedYearsUntilNow > 500f) { times1[i] = CampaignTime.Now; }
                        }
                        else if ((heroes?.Contains(hero1) ?? false) && (stage[i] == 1 || stage[i] == 2))
                        {
                            try
                            {
                                if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>()?.Inventory[3] != 0) { punishment[i] = (short)(punishment[i] + 2); }
                                else { punishment[i] = 100; }
                            }
                            catch { punishment[i] = 100; }
                        }
                    }
                }
            }
            else
            {
                // When neither spouse is the main hero, a tracked hero who marries someone else
                // has their slot's stage and punishment reset. The break stops at the single
                // matching id.
                if (hero1?.Template?.StringId != null && (heroes?.Contains(hero1) ?? false) && hero2 != null && hero2 != Hero.MainHero)
                {
                    for (int i = 0; i < 15; i++)
                    {
                        if (hero1.Template.StringId == "malfoycustom_" + i.ToString()) { stage[i] = 0; punishment[i] = 0; break; }
                    }
                }
                if (hero2?.Template?.StringId != null && (heroes?.Contains(hero2) ?? false) && hero1 != null && hero1 != Hero.MainHero)
                {
                    for (int i = 0; i < 15; i++)
                    {
                        if (hero2.Template.StringId == "malfoycustom_" + i.ToString()) { stage[i] = 0; punishment[i] = 0; break; }
                    }
                }
            }
        }

        /// <summary>
        /// Each hideout battle the player side wins with a tracked "malfoycustom_10" in the main
        /// hero's party adds one to hidesuccess, capped at 3. For example, at 3 it goes to 4 and is
        /// immediately set back to 3.
        /// </summary>
        private void OnHideoutBattleCompletedEvent(BattleSideEnum winnerside, HideoutEventComponent hideoutEvent)
        {
            if (Hero.MainHero.CompanionsInParty != null && heroes != null && hideoutEvent != null && hideoutEvent.MapEvent?.PlayerSide == winnerside)
            {
                foreach (Hero hero in Hero.MainHero.CompanionsInParty)
                {
                    if (hero?.Template?.StringId == "malfoycustom_10")
                    {
                        if (heroes?.Contains(hero) ?? false)
                        {
                            hidesuccess++;
                            if (hidesuccess > 3)
                            {
                                hidesuccess = 3;
                                return;
                            }

                            // Only one increment counts per battle, even if the companion list
                            // were to hold the same hero twice.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Slots 11 and 13 of eventconditionswitch are one-shot flags. Slot 11 is set when a
        /// tracked "malfoycustom_11" leads a player-clan caravan, and slot 13 when a tracked
        /// "malfoycustom_13" leads a player-clan lord party. Once both are set, the handler exits
        /// at once.
        /// </summary>
        private void OnMobilePartyCreated(MobileParty mobileParty)
        {
            if (eventconditionswitch[11] && eventconditionswitch[13]) { return; }

            if (Clan.PlayerClan != null && mobileParty?.ActualClan == Clan.PlayerClan && mobileParty?.LeaderHero?.Template?.StringId != null && (heroes?.Contains(mobileParty.LeaderHero) ?? false))
            {
                if (!eventconditionswitch[11] && mobileParty.IsCaravan)
                {
                    // Returning after the caravan match skips the lord-party check for this party.
                    if ((heroes?.Contains(mobileParty.LeaderHero) ?? false) && mobileParty?.LeaderHero?.Template?.StringId?.Contains("malfoycustom_11") == true) { eventconditionswitch[11] = true; return; }
                }
                if (!eventconditionswitch[13] && mobileParty.IsLordParty)
                {
                    if ((heroes?.Contains(mobileParty.LeaderHero) ?? false) && mobileParty?.LeaderHero?.Template?.StringId?.Contains("malfoycustom_13") == true) { eventconditionswitch[13] = true; }
                }
            }
        }

        /// <summary>
        /// WIC_Can_Occur_Event runs weekly only under additional_option. With noagingoption, each
        /// tracked active, living, clanless wanderer whose whole-year age differs from its template
        /// age gets a birthday that puts its age back at the template age. For example, template
        /// age 24 and current age 25.3 sets the birthday 24 years before now.
        /// </summary>
        private void OnWeeklyTick()
        {
            if (additional_option) { WIC_Can_Occur_Event(); }
            foreach (Hero hero in heroes)
            {
                if (noagingoption && (heroes?.Contains(hero) ?? false))
                {
                    // Exceptions are swallowed per hero, so one failing hero does not stop the
                    // rest of the loop.
                    try
                    {
                        if (hero != null && hero.IsActive && hero.IsAlive && hero.IsWanderer && hero.Clan == null && hero.Template != null && (int)hero.Template.Age != (int)hero.Age)
                        {
                            CampaignTime campaignTime = CampaignTime.YearsFromNow(-hero.Template.Age);
                            hero.SetBirthDay(campaignTime);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// When the player switches characters and init is set, all per-slot progress and
        /// hidesuccess are replaced with fresh zeroed arrays. Merchant inventory entries 0 to 3 are
        /// also zeroed when that behavior exists and the Merchant setting is on. heroes,
        /// deactiveheroes, times, firstmet and the marriage data are kept.
        /// </summary>
        private void OnPlayerCharacterChangedEvent(Hero oldhero, Hero newhero, MobileParty mobileParty, bool whatever)
        {
            if (init)
            {
                stage = new short[15];
                punishment = new short[15];
                already1 = new bool[15];
                already2 = new bool[15];
                already3 = new bool[15];
                already4 = new bool[15];
                sit1 = new short[15];
                sit2 = new short[15];
                sit3 = new short[15];
                sit4 = new short[15];
                sit5 = new short[15];
                eventconditionswitch = new bool[15];
                hidesuccess = 0;

                if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>() != null && Settings.Instance.Merchant)
                {
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[0] = 0;
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[1] = 0;
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[2] = 0;
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[3] = 0;
                }
            }
        }

        /// <summary>
        /// Saved under "init", and it gates the reset in OnPlayerCharacterChangedEvent.
        /// </summary>
        private bool init;

        /// <summary>
        /// Set by WIC_Who and read as a slot index, with 100 meaning no slot.
        /// </summary>
        private int currentHeroNumber;

        private int comefirsteventnumber;
        /// <summary>
        /// 1 makes the end-of-conversation or end-of-mission cleanup call WIC_QuadenoPregnant with
        /// TempPregHero. The cleanup always returns it to 0.
        /// </summary>
        private int pmode;
        private int randomScorePenalty;
        private int randomRelationPenalty;

        //임신시 영웅 지정
        private Hero TempPregHero;

        private bool justdontlike;
        private int pscore;
        /// <summary>
        /// Saved under "times5".
        /// </summary>
        private CampaignTime times5;
        /// <summary>
        /// Saved under "times6".
        /// </summary>
        private CampaignTime times6;

        /// <summary>
        /// Set on the main hero's tournament win and saved under "wintime".
        /// </summary>
        private CampaignTime tournamentwintime;

        /// <summary>
        /// Counts hideout victories with "malfoycustom_10" in the party, kept between 0 and 3 and
        /// saved under "hidesuccess".
        /// </summary>
        private short hidesuccess;

        /// <summary>
        /// When true, the next conversation end or mission end performs the pending step selected
        /// by pmode and then clears this flag.
        /// </summary>
        private bool tempendmission;
    }
}
