/*
 * Tracks the player's dealings with a group of custom heroes, each found by a template id from
 * "malfoycustom_0" to "malfoycustom_13", where the number is the slot index into per-slot arrays
 * such as stage, punishment, times1 and firstmet. RegisterEvents hooks campaign events, and every
 * listener except session launch is skipped when offoption2 is set. The handlers act only on
 * heroes held in the heroes collection and write per-slot state, which SyncData saves and restores
 * with the game. Session launch runs WIC_Gen and the WICComment setup calls, and the weekly tick
 * can run WIC_Gen again while init is false and genermod is set.
 */
using System;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;
using Settlement = TaleWorlds.CampaignSystem.Settlements.Settlement;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Saved flag read by OnWeeklyEvent; while it stays false and genermod is on, every weekly
        /// tick checks whether WIC_Gen should run again.
        /// </summary>
        private bool init;
        /// <summary>
        /// Count of hideout battles won with the slot 10 hero as a companion in the player's party,
        /// clamped to a top value of 3 by OnHideoutBattleCompletedEvent.
        /// </summary>
        private short hidesu;
        /// <summary>
        /// One-way flag set when a player-clan caravan led by the slot 11 hero is created; once
        /// set, nothing in this class clears it.
        /// </summary>
        private bool fenelevent;
        /// <summary>
        /// One-way flag set when a player-clan lord party led by the slot 13 hero is created; once
        /// this and fenelevent are both true, OnMobilePartyCreated stops checking parties.
        /// </summary>
        private bool yoselevent;
        public override void RegisterEvents()
        {
            // Session launch is hooked whatever offoption2 holds, so WIC_Gen still runs when the
            // rest of the behaviour is switched off.
            CampaignEvents.OnAfterSessionLaunchedEvent.AddNonSerializedListener(this, OnAfterSessionLaunched);
            // With offoption2 set, none of the handlers below is attached, so no per-slot state
            // changes during play, but SyncData still saves and loads it.
            if (!offoption2)
            {
                // Non-serialized listeners are not saved, so they must be attached again on every
                // load, which is why they are added here and not stored.
                CampaignEvents.NewCompanionAdded.AddNonSerializedListener(this, ONNewCompanionAdded);
                CampaignEvents.TournamentFinished.AddNonSerializedListener(this, OnTournamentFinished);
                CampaignEvents.HeroesMarried.AddNonSerializedListener(this, OnHeroesMarried);
                CampaignEvents.HeroKilledEvent.AddNonSerializedListener(this, OnHeroKilled);
                CampaignEvents.RomanticStateChanged.AddNonSerializedListener(this, OnRomanticStateChanged);
                CampaignEvents.HeroCreated.AddNonSerializedListener(this, OnHeroCreated);
                CampaignEvents.OnHideoutBattleCompletedEvent.AddNonSerializedListener(this, OnHideoutBattleCompletedEvent);
                CampaignEvents.MobilePartyCreated.AddNonSerializedListener(this, OnMobilePartyCreated);
                CampaignEvents.WeeklyTickEvent.AddNonSerializedListener(this, OnWeeklyEvent);
                CampaignEvents.OnPlayerMetHeroEvent.AddNonSerializedListener(this, OnPlayerMetHero);
            }
            else { }
        }
        /// <summary>
        /// Each key string ties a field to its saved value, so renaming a key drops that value from
        /// older saves; a new field must be added here or it resets on every load.
        /// </summary>
        public override void SyncData(IDataStore dataStore)
        {
            dataStore.SyncData("init", ref init);
            dataStore.SyncData("heroes", ref heroes);
            dataStore.SyncData("deactiveheroes", ref deactiveheroes);
            dataStore.SyncData("already1", ref already1);
            dataStore.SyncData("already2", ref already2);
            dataStore.SyncData("already3", ref already3);
            dataStore.SyncData("punishment", ref punishment);
            dataStore.SyncData("stage", ref stage);
            dataStore.SyncData("times1", ref times1);
            dataStore.SyncData("times2", ref times2);
            dataStore.SyncData("times3", ref times3);
            dataStore.SyncData("times4", ref times4);
            dataStore.SyncData("times5", ref times5);
            dataStore.SyncData("times6", ref times6);
            dataStore.SyncData("wintime", ref wintime);
            dataStore.SyncData("winitem", ref winitem);
            dataStore.SyncData("presentswitch", ref presentswitch);
            dataStore.SyncData("hidesu", ref hidesu);
            dataStore.SyncData("fenelevent", ref fenelevent);
            dataStore.SyncData("yoselevent", ref yoselevent);
            dataStore.SyncData("sit1", ref sit1);
            dataStore.SyncData("sit2", ref sit2);
            dataStore.SyncData("sit3", ref sit3);
            dataStore.SyncData("sit4", ref sit4);
            dataStore.SyncData("sit5", ref sit5);
            dataStore.SyncData("firstmet", ref firstmet);
            dataStore.SyncData("marriageposition", ref marriageposition);
            dataStore.SyncData("marriagetime", ref marriagetime);
        }
        private void OnAfterSessionLaunched(CampaignGameStarter starter)
        {
            // WIC_Gen runs before the WICComment calls, so whatever it sets up already exists when
            // they run.
            WIC_Gen();
            if (!offoption2)
            {
                // The WICComment01 to WICComment16 calls all receive the same starter, and like
                // the event handlers they are skipped when offoption2 is set.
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
            }
            else { }
        }
        private void ONNewCompanionAdded(Hero hero)
        {
            // Acts only when a tracked hero has just joined the player's own clan; the chain of
            // null checks lets a missing clan or main hero end the test early instead of throwing.
            if (!(hero is null) && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero) && !(hero.Clan is null) && !(Hero.MainHero is null) && !(Hero.MainHero.Clan is null)&&!(hero.Clan is null)&&hero.Clan == Hero.MainHero.Clan)
            {
                WICWho();
                // 14 lies outside the 0 to 13 slot range used by the loops in this class, so that
                // value of iswho is skipped and times1 is not indexed with it.
                if (iswho != 14)
                {
                    // Records when this slot's hero joined the player's clan as a companion.
                    times1[iswho] = CampaignTime.Now;
                }
            }
        }
        private void OnTournamentFinished(CharacterObject winner, MBReadOnlyList<CharacterObject> participants, Town town, ItemObject itemObject)
        {
            // Only a tournament the player wins marks the prize: it switches on presentswitch[3]
            // and keeps the time and the item awarded.
            if (winner == Hero.MainHero.CharacterObject)
            {
                presentswitch[3] = true;
                wintime = CampaignTime.Now;
                winitem = itemObject;
            }
            else { }
        }
        private void OnHeroesMarried(Hero hero1, Hero hero2, bool showNotification)
        {
            // When the player is one of the two spouses, every active slot is checked: the
            // matching hero advances to stage 3 and every other active slot is penalised.
            if (hero1 == Hero.MainHero)
            {
                for (int i = 0; i < 14; i = i + 1)
                {
                    // A stage of 0 means the slot is inactive, and such slots are neither advanced
                    // nor penalised.
                    if (stage[i] > 0)
                    {
                        // Slots listed in deactiveheroes, such as those of killed heroes, are
                        // passed over even if their stage is above 0.
                        if (!(deactiveheroes is null) && !deactiveheroes.IsEmpty() && deactiveheroes.Contains(i))
                        { }
                        else
                        {
                            // The other spouse must be tracked and carry the template id for this
                            // exact slot; for example, marrying the hero with template
                            // "malfoycustom_4" sets stage[4] to 3.
                            if (!(hero2 is null)&&!(heroes is null)&&!heroes.IsEmpty()&&heroes.Contains(hero2) && !(hero2.Template is null) && !(hero2.Template.StringId is null) && hero2.Template.StringId == "malfoycustom_" + i.ToString())
                            {
                                stage[i] = 3;
                            }
                            else
                            {
                                // Without offoption1 the penalty is set straight to 100; with it,
                                // the penalty only grows by 1 per marriage, so with stage[2] at 1
                                // and the player marrying the slot 4 hero, punishment[2] becomes
                                // 100 or its old value plus 1.
                                if(!offoption1)
                                {
                                    punishment[i] = 100;
                                }
                                else
                                {
                                    punishment[i] = (short)(punishment[i] + 1);
                                }
                            }
                        }
                    }
                    else { }
                }
            }
            else if(hero2 == Hero.MainHero)
            {
                // Same handling as the branch above, for events where the player is passed as the
                // second spouse.
                for (int i = 0; i < 14; i = i + 1)
                {
                    if (stage[i] > 0)
                    {
                        if (!(deactiveheroes is null) && !deactiveheroes.IsEmpty() && deactiveheroes.Contains(i))
                        { }
                        else
                        {
                            if (!(hero1 is null) && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero1) && !(hero1.Template is null) && !(hero1.Template.StringId is null) && hero1.Template.StringId == "malfoycustom_" + i.ToString())
                            {
                                stage[i] = 3;
                            }
                            else
                            {
                                if (!offoption1)
                                {
                                    punishment[i] = 100;
                                }
                                else
                                {
                                    punishment[i] = (short)(punishment[i] + 1);
                                }
                            }
                        }
                    }
                    else { }
                }
            }
            else
            {
                // When neither spouse is the player, a tracked hero marrying someone else has the
                // slot reset, clearing both its stage and its penalty.
                if (!(hero1 is null) && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero1) && !(hero1.Template is null) && !(hero1.Template.StringId is null))
                {
                    for (int i = 0; i < 14; i = i + 1)
                    {
                        // The loop breaks at the first slot whose id matches exactly, so at most
                        // one slot is reset per spouse.
                        if(hero1.Template.StringId == "malfoycustom_" + i.ToString() && !(hero2 is null) && hero2 != Hero.MainHero)
                        {
                            stage[i] = 0;
                            punishment[i] = 0;
                            break;
                        }
                    }
                }
                else { }
                // Checked separately from hero1, so if both spouses are tracked heroes, both slots
                // are reset.
                if (!(hero2 is null) && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero2) && !(hero2.Template is null) && !(hero2.Template.StringId is null))
                {
                    for (int i = 0; i < 14; i = i + 1)
                    {
                        if (hero2.Template.StringId == "malfoycustom_" + i.ToString() && !(hero1 is null) && hero1 != Hero.MainHero)
                        {
                            stage[i] = 0;
                            punishment[i] = 0;
                            break;
                        }
                    }
                }
                else { }
            }
        }
        private void OnHeroKilled(Hero victim, Hero killer, KillCharacterAction.KillCharacterActionDetail details, bool showNotifications)
        {
            // The Contains test only lets through ids holding the prefix; the switch below still
            // needs an exact match, so an id such as "malfoycustom_99" leaves i at 14 and changes
            // nothing.
            if(!(victim is null)&&!(heroes is null)&&!heroes.IsEmpty()&&heroes.Contains(victim) && !(victim.Template is null) && !(victim.Template.StringId is null) && victim.Template.StringId.Contains("malfoycustom_"))
            {
                string id = victim.Template.StringId;
                // 14 marks "no slot found" and is tested after the switch.
                int i = 14;
                switch(id)
                {
                    case "malfoycustom_0":
                        i = 0;
                        break;
                    case "malfoycustom_1":
                        i = 1;
                        break;
                    case "malfoycustom_2":
                        i = 2;
                        break;
                    case "malfoycustom_3":
                        i = 3;
                        break;
                    case "malfoycustom_4":
                        i = 4;
                        break;
                    case "malfoycustom_5":
                        i = 5;
                        break;
                    case "malfoycustom_6":
                        i = 6;
                        break;
                    case "malfoycustom_7":
                        i = 7;
                        break;
                    case "malfoycustom_8":
                        i = 8;
                        break;
                    case "malfoycustom_9":
                        i = 9;
                        break;
                    case "malfoycustom_10":
                        i = 10;
                        break;
                    case "malfoycustom_11":
                        i = 11;
                        break;
                    case "malfoycustom_12":
                        i = 12;
                        break;
                    case "malfoycustom_13":
                        i = 13;
                        break;
                }
                if(i!=14)
                {
                    // A dead hero's slot loses its stage, the already1 and already2 flags, and its
                    // penalty.
                    stage[i] = 0;
                    already1[i] = false;
                    already2[i] = false;
                    punishment[i] = 0;
                    // The index is added only if absent, so deactiveheroes holds each dead slot
                    // once however often the event fires.
                    if(!(deactiveheroes is null)&&!deactiveheroes.IsEmpty()&&deactiveheroes.Contains(i))
                    {
                    }
                    else
                    {
                        deactiveheroes.Add(i);
                    }
                }
                else { }
            }
            else { }
        }
        private void OnRomanticStateChanged(Hero hero1, Hero hero2, Romance.RomanceLevelEnum romanceLevel)
        {
            // Only a change to the Marriage romance level counts; every other level is ignored.
            if(romanceLevel == Romance.RomanceLevelEnum.Marriage)
            {
                if(!(hero1 is null)&&!(hero2 is null))
                {
                    // Unlike OnHeroesMarried, this changes no stage; it only adds to the penalty
                    // of active, non-deactivated slots whose hero is not the new partner, by 2
                    // when the player is hero1.
                    if(hero1 == Hero.MainHero)
                    {
                        for (int i = 0; i < 14; i = i + 1)
                        {
                            if (stage[i] > 0)
                            {
                                if (!(deactiveheroes is null) && !deactiveheroes.IsEmpty() && deactiveheroes.Contains(i))
                                { }
                                else
                                {
                                    if (!(hero2 is null) && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero2) && !(hero2.Template is null) && !(hero2.Template.StringId is null) && hero2.Template.StringId == "malfoycustom_" + i.ToString())
                                    { }
                                    else
                                    {
                                        // Repeated events keep adding, so a slot with punishment 0
                                        // reaches 4 after two such changes with the player as
                                        // hero1.
                                        punishment[i] = (short)(punishment[i] + 2);
                                    }
                                }
                            }
                            else { }
                        }
                    }
                    else if(hero2 == Hero.MainHero)
                    {
                        // When the player is hero2, the penalty grows by 1 instead of 2 for each
                        // slot that does not match.
                        for (int i = 0; i < 14; i = i + 1)
                        {
                            if (stage[i] > 0)
                            {
                                if (!(deactiveheroes is null) && !deactiveheroes.IsEmpty() && deactiveheroes.Contains(i))
                                { }
                                else
                                {
                                    if (!(hero1 is null) && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero1) && !(hero1.Template is null) && !(hero1.Template.StringId is null) && hero1.Template.StringId == "malfoycustom_" + i.ToString())
                                    { }
                                    else
                                    {
                                        punishment[i] = (short)(punishment[i] +1);
                                    }
                                }
                            }
                            else { }
                        }
                    }
                    else { }
                }
                else { }
            }
            else { }
        }
        private void OnHeroCreated(Hero baby, bool isbaby)
        {
            // Only babies fathered by the player whose mother is a tracked hero with a prefixed
            // template id are changed.
            if(isbaby&&!(baby is null))
            {
                if(!(baby.Father is null)&&baby.Father == Hero.MainHero)
                {
                    if(!(baby.Mother is null)&&!(heroes is null)&&!heroes.IsEmpty()&&heroes.Contains(baby.Mother)&&!(baby.Mother.Template is null) && !(baby.Mother.Template.StringId is null) && baby.Mother.Template.StringId.Contains("malfoycustom_"))
                    {
                        if(baby.IsFemale)
                        {
                            // Daughters of these mothers have their skills cleared; sons keep
                            // theirs.
                            baby.ClearSkills();
                        }
                        else { }
                        // A child of a wanderer mother is turned into a lord and given a fresh
                        // name from the game's name generator, replacing the name it was born
                        // with.
                        if(baby.Mother.IsWanderer)
                        {
                            baby.SetNewOccupation(Occupation.Lord);
                            NameGenerator.Current.GenerateHeroNameAndHeroFullName(baby, out TextObject heroName, out TextObject heroFullName, false);
                            // SetName takes the full name first and the short name second, the
                            // reverse of the order the generator returns them.
                            baby.SetName(heroFullName, heroName);
                        }
                        else { }
                    }
                    else { }
                }
                else { }
            }
            else { }
        }
        private void OnHideoutBattleCompletedEvent(BattleSideEnum winnerside, HideoutEventComponent hideoutEvent)
        {
            if(!(Hero.MainHero.CompanionsInParty is null)&&!(heroes is null)&&!heroes.IsEmpty())
            {
                // Counts only hideout battles the player's side won.
                if(!(hideoutEvent is null)&&!(hideoutEvent.MapEvent is null)&&hideoutEvent.MapEvent.PlayerSide == winnerside)
                {
                    foreach (Hero hero in Hero.MainHero.CompanionsInParty)
                    {
                        // Only the slot 10 hero counts, and only when it is a tracked hero
                        // travelling as a companion in the player's party.
                        if(!(hero is null) && !(hero.Template is null) && !(hero.Template.StringId is null) && hero.Template.StringId == "malfoycustom_10" && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(hero))
                        {
                            hidesu = (short)(hidesu + 1);
                            // Clamps the counter, so with hidesu at 3 another win leaves it at 3.
                            if(hidesu>3)
                            {
                                hidesu = 3;
                            }
                            else { }
                            // Stops after the first match, so one battle adds at most 1.
                            break;
                        }
                        else { }
                    }
                }
                else { }
            }
            else { }
        }
        private void OnMobilePartyCreated(MobileParty mobileParty)
        {
            // Once both one-way flags are set, no later party creation is examined.
            if (fenelevent && yoselevent)
            { }
            else
            {
                // The party must belong to the player's clan and be led by a tracked hero with a
                // template id.
                if (!(mobileParty is null) && !(mobileParty.ActualClan is null) && mobileParty.ActualClan == Clan.PlayerClan && !(mobileParty.LeaderHero is null) && !(mobileParty.LeaderHero.Template is null) && !(mobileParty.LeaderHero.Template.StringId is null)&&!(heroes is null)&&!heroes.IsEmpty()&&heroes.Contains(mobileParty.LeaderHero))
                {
                    // A caravan led by the slot 11 hero sets fenelevent; the else-if means one
                    // party can set at most one flag.
                    if (!fenelevent && mobileParty.IsCaravan && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(mobileParty.LeaderHero) && !(mobileParty.LeaderHero.Template is null) && !(mobileParty.LeaderHero.Template.StringId is null) && mobileParty.LeaderHero.Template.StringId.Contains("malfoycustom_11"))
                    {
                        fenelevent = true;
                    }
                    else if (!yoselevent && mobileParty.IsLordParty && !(heroes is null) && !heroes.IsEmpty() && heroes.Contains(mobileParty.LeaderHero) && !(mobileParty.LeaderHero.Template is null) && !(mobileParty.LeaderHero.Template.StringId is null) && mobileParty.LeaderHero.Template.StringId.Contains("malfoycustom_13"))
                    {
                        yoselevent = true;
                    }
                    else { }
                }
                else { }
            }
        }
        private void OnWeeklyEvent()
        {
            // Runs only while init is false and genermod is on; after that each weekly tick does
            // nothing.
            if(!init && genermod)
            {
                int years = 0;
                if(!(heroes is null)&&!heroes.IsEmpty())
                {
                    // The wait in years is half the number of tracked heroes, using integer
                    // division: 14 heroes give 7 years and 5 heroes give 2.
                    years = heroes.Count / 2;
                }
                else { }
                // An empty or null heroes collection leaves years at 0, so the check passes on the
                // first weekly tick.
                if (!(Campaign.Current is null) && Campaign.Current.CampaignStartTime.ElapsedYearsUntilNow >= years)
                {
                    WIC_Gen();
                }
                else { }
            }
            else { }
        }
        private void OnPlayerMetHero(Hero hero)
        {
            // The met hero must be tracked, and the slot is chosen from the template id of the
            // hero in the current one-to-one conversation, not from the met hero passed in.
            if(!(hero is null)&&!(heroes is null)&&!heroes.IsEmpty()&&heroes.Contains(hero) && !(Hero.OneToOneConversationHero is null) && !(Hero.OneToOneConversationHero.Template is null) && !(Hero.OneToOneConversationHero.Template.StringId is null))
            {
                string key2 = Hero.OneToOneConversationHero.Template.StringId;
                // Nothing is recorded when the player is not in a settlement or the settlement has
                // no name.
                if(!(Settlement.CurrentSettlement is null) && !(Settlement.CurrentSettlement.Name is null))
                {
                    // Stores the name of the settlement where this slot's hero was met; a later
                    // meeting overwrites it, and ids outside "malfoycustom_0" to "malfoycustom_13"
                    // match no case and change nothing.
                    switch (key2)
                    {
                        case "malfoycustom_0":
                            firstmet[0] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_1":
                            firstmet[1] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_2":
                            firstmet[2] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_3":
                            firstmet[3] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_4":
                            firstmet[4] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_5":
                            firstmet[5] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_6":
                            firstmet[6] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_7":
                            firstmet[7] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_8":
                            firstmet[8] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_9":
                            firstmet[9] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_10":
                            firstmet[10] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_11":
                            firstmet[11] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_12":
                            firstmet[12] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                        case "malfoycustom_13":
                            firstmet[13] = Settlement.CurrentSettlement.GetName().ToString();
                            break;
                    }
                }
                else { }
            }
            else { }
        }
    }
}
