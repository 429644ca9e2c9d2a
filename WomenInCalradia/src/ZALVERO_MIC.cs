/*
 * Runs a campaign behavior for three custom companion heroes, created from the templates ending in
 * 50, 51 and 52 and tracked in slots 0 to 2. Campaign events record per-slot state: when a hero
 * joined, where the player first met them, trigger flags and done flags. SyncData saves that
 * state, and OnAfterSessionLaunched creates the heroes once and then adds the conversation lines.
 * MIC_Greetings opens the custom menu and calls MIC_Who, which sets currentHeroNumber. Every later
 * dialog condition and consequence indexes the per-slot arrays with that number, so the greeting
 * must run before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Party;

using TaleWorlds.Core;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem.Conversation;

using TaleWorlds.ObjectSystem;
using TaleWorlds.Library;
using TaleWorlds.MountAndBlade;

using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Actions;

using TaleWorlds.CampaignSystem.CharacterDevelopment;



using MCM.Abstractions.Base.Global;
using MCM;

using Path = System.IO.Path;




namespace Women_In_Calradia
{
    public class ZALVERO_MIC : CampaignBehaviorBase
    {
        /// <summary>
        /// One generator shared by the training choices. Next(10, 30) gives 10 through 29, because
        /// the upper bound is exclusive.
        /// </summary>
        private Random random = new Random();

        #region Mod option settings

        /// <summary>
        /// Read once when the behavior is constructed, so a settings change made during a session
        /// has no effect on this instance.
        /// </summary>
        private bool noagingoption = Settings.Instance.No_Aging_Mode;

        /// <summary>
        /// Also read at construction. When it is off, RegisterEvents skips the extra listeners and
        /// OnAfterSessionLaunched adds none of the dialog lines, so only initialization and the
        /// weekly age reset remain.
        /// </summary>
        private bool additional_option = Settings.Instance.Additional_Interactions;

        #endregion

        #region Common variables
        /// <summary>
        /// Heroes created from the custom templates. A hero counts as handled by this behavior only
        /// if it is in this list, and the list is saved with the campaign.
        /// </summary>
        private List<Hero> heroes = new List<Hero>();
        /// <summary>
        /// Slots (0 to 2) whose hero has been killed. OnHeroCreated uses an entry here to swap a
        /// newly created hero of the same template in for the dead one.
        /// </summary>
        private List<int> deactiveheroes = new List<int>();

        /// <summary>
        /// Index 0 holds the total from MIC_Calaulate and indexes 1 to 7 hold its parts, in the
        /// order that method stores them. It is not synced, so it only reflects the last greeting.
        /// </summary>
        private int[] currentHeroScore = new int[8];
        /// <summary>
        /// Per-slot time at which the hero joined the player's clan. The arrays are sized 14, but
        /// this code writes only slots 0 to 2.
        /// </summary>
        private CampaignTime[] times1 = new CampaignTime[14];
        /// <summary>
        /// Name of the settlement where the player first met each slot's hero, passed to
        /// ZALVERO_HowLong.
        /// </summary>
        private string[] firstmet = new string[14];
        /// <summary>
        /// Per-slot done flags. already3 keeps a story line from being offered again once its
        /// consequence has run, and OnHeroKilled clears all three.
        /// </summary>
        private bool[] already1 = new bool[14];
        private bool[] already2 = new bool[14];
        private bool[] already3 = new bool[14];

        /// <summary>
        /// Per-slot trigger flags. OnKingdomCreated and OnPlayerDesertedBattle set them, the IsXxx3
        /// conditions require them, and the consequences clear them. Saved under the key
        /// "eventcondition".
        /// </summary>
        private bool[] eventconditionswitch = new bool[14];

        /// <summary>
        /// Slot of the hero in the current conversation: 0 to 2, or 100 for none. The per-slot
        /// arrays are indexed with it, so MIC_Who has to set it first.
        /// </summary>
        private int currentHeroNumber;


        /// <summary>
        /// Saved flag so that ZALVERO_Gen runs only once per campaign and not on every load.
        /// </summary>
        private bool init = false;

        #endregion

        #region Comment variables
        /// <summary>
        /// Set when a training choice is completed. The training offer reappears five days later,
        /// and because the value is not per-slot, the cooldown is shared by all three heroes.
        /// </summary>
        private CampaignTime times6;
        #endregion

        #region General
        /// <summary>
        /// The session-launch and weekly listeners are always added, and the rest only with
        /// additional_option. Non-serialized listeners are not saved, so they are added again here
        /// on every load.
        /// </summary>
        public override void RegisterEvents()
        {
            // Dialog setup waits for session launch, because it needs the CampaignGameStarter
            // passed to that event.
            CampaignEvents.OnAfterSessionLaunchedEvent.AddNonSerializedListener(this, new Action<CampaignGameStarter>(OnAfterSessionLaunched));
            // The weekly tick drives the no-aging reset in OnWeeklyTick.
            CampaignEvents.WeeklyTickEvent.AddNonSerializedListener(this, new Action(this.OnWeeklyTick));

            if (additional_option)
            {
                CampaignEvents.HeroCreated.AddNonSerializedListener(this, new Action<Hero, bool>(this.OnHeroCreated));
                CampaignEvents.HeroKilledEvent.AddNonSerializedListener(this, new Action<Hero, Hero, KillCharacterAction.KillCharacterActionDetail, bool>(this.OnHeroKilled));
                CampaignEvents.OnPlayerMetHeroEvent.AddNonSerializedListener(this, new Action<Hero>(this.OnPlayerMetHero));
                CampaignEvents.NewCompanionAdded.AddNonSerializedListener(this, new Action<Hero>(this.OnNewCompanionAdded));

                CampaignEvents.PlayerDesertedBattleEvent.AddNonSerializedListener(this, new Action<int>(this.OnPlayerDesertedBattle));
                CampaignEvents.KingdomCreatedEvent.AddNonSerializedListener(this, new Action<Kingdom>(this.OnKingdomCreated));
                CampaignEvents.OnPlayerCharacterChangedEvent.AddNonSerializedListener(this, new Action<Hero, Hero, MobileParty, Boolean>(this.OnPlayerCharacterChangedEvent));
                // Together with OnPlayerCharacterChangedEvent, this clears the flag arrays
                // whenever the player's situation starts over.
                CampaignEvents.OnNewGameCreatedEvent.AddNonSerializedListener(this, OnNewGameCreatedEvent);
            }

        }

        /// <summary>
        /// The keys must stay as they are: renaming one makes existing saves load that field with
        /// its default. currentHeroNumber and currentHeroScore are not saved and are rebuilt in
        /// play.
        /// </summary>
        public override void SyncData(IDataStore dataStore)
        {
            // Saving init keeps MIC_Initialize from generating the heroes a second time when a
            // save is loaded.
            dataStore.SyncData<bool>("init", ref this.init);

            // The list is saved as hero references, so slot lookups after loading still compare
            // the same Hero objects.
            dataStore.SyncData<List<Hero>>("heroes", ref this.heroes);
            dataStore.SyncData<List<int>>("deactiveheroes", ref this.deactiveheroes);


            dataStore.SyncData<CampaignTime[]>("times1", ref this.times1);
            dataStore.SyncData(nameof(times6), ref times6);

            dataStore.SyncData<string[]>("firstmet", ref this.firstmet);

            dataStore.SyncData<bool[]>("already1", ref this.already1);
            dataStore.SyncData<bool[]>("already2", ref this.already2);
            dataStore.SyncData<bool[]>("already3", ref this.already3);

            dataStore.SyncData<bool[]>("eventcondition", ref this.eventconditionswitch);
        }

        /// <summary>
        /// MIC_Initialize runs first so that init, the hidden hero and currentHeroNumber are set
        /// before any conversation can use them.
        /// </summary>
        private void OnAfterSessionLaunched(CampaignGameStarter starter)
        {

            MIC_Initialize();

            if (additional_option)
            {
                MICComment01(starter);
                MICComment02(starter);

                MICComment14(starter);
                MICComment15(starter);
                MICComment16(starter);
            }
        }

        /// <summary>
        /// Tracks only adult heroes whose template id contains the custom prefix. If the template's
        /// slot is in deactiveheroes, the old dead hero with that template leaves the list and the
        /// slot is freed. Example: a new _51 hero while slot 1 is listed removes the old _51 entry
        /// and the 1, then adds the new hero.
        /// </summary>
        private void OnHeroCreated(Hero newhero, bool isbaby)
        {
            if (!isbaby && newhero != null)
            {
                if ((newhero.Template)?.StringId?.Contains("malfoycustom2_") == true)
                {
                    for (int m = 50; m < 53; m++)
                    {
                        string templateId = "malfoycustom2_" + m.ToString();

                        if (deactiveheroes?.Contains(m - 50) == true && newhero.Template.StringId == templateId)
                        {
                            // The break right after Remove ends the foreach before its enumerator
                            // advances, which is what allows the list to be changed inside the
                            // loop.
                            foreach (Hero n in heroes)
                            {
                                if (n.Template.StringId == templateId)
                                {
                                    heroes.Remove(n);
                                    deactiveheroes.Remove(m - 50);
                                    break;
                                }
                            }
                            // Only one matching slot is handled per created hero.
                            break;
                        }
                    }
                    // The Contains check keeps a hero from being added twice.
                    if (!heroes.Contains(newhero))
                    {
                        heroes.Add(newhero);
                    }

                }

            }
        }

        /// <summary>
        /// Maps the dead hero's template to its slot, with 100 meaning no match. For a tracked hero
        /// it clears every flag of that slot, so a replacement starts fresh, and marks the slot
        /// dead for OnHeroCreated.
        /// </summary>
        private void OnHeroKilled(Hero victim, Hero killer, KillCharacterAction.KillCharacterActionDetail details, bool showNotifications)
        {
            if (victim != null && ((victim.Template)?.StringId?.Contains("malfoycustom2_") == true))
            {
                if (heroes?.Contains(victim) == true)
                {
                    string theStr = victim.Template.StringId;

                    int slot = 100;

                    switch (theStr)
                    {
                        case "malfoycustom2_50":
                            slot = 0;
                            break;
                        case "malfoycustom2_51":
                            slot = 1;
                            break;
                        case "malfoycustom2_52":
                            slot = 2;
                            break;
                        default:
                            break;
                    }

                    if (slot != 100)
                    {
                        already1[slot] = false;
                        already2[slot] = false;
                        already3[slot] = false;

                        eventconditionswitch[slot] = false;

                        // The Contains check keeps the same slot from being listed twice if the
                        // event fires again.
                        if (deactiveheroes?.Contains(slot) != true) deactiveheroes.Add(slot);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for tracked heroes, and writes the first-meeting place into the hero's slot.
        /// </summary>
        private void OnPlayerMetHero(Hero hero)
        {

            if (hero != null && ((hero.Template)?.StringId != null))
            {
                if (heroes?.Contains(hero) == true)
                {
                    string heroname = hero.Template.StringId;

                    // Records the town or village where the player first met the hero. Meetings
                    // outside a settlement leave firstmet unchanged, and ZALVERO_HowLong then receives
                    // whatever value is already there.
                    if (TaleWorlds.CampaignSystem.Settlements.Settlement.CurrentSettlement?.Name != null)
                    {
                        // Each later meeting inside a settlement overwrites the stored name.
                        switch (heroname)
                        {
                            case "malfoycustom2_50":
                                this.firstmet[0] = TaleWorlds.CampaignSystem.Settlements.Settlement.CurrentSettlement.GetName().ToString();
                                break;
                            case "malfoycustom2_51":
                                this.firstmet[1] = TaleWorlds.CampaignSystem.Settlements.Settlement.CurrentSettlement.GetName().ToString();
                                break;
                            case "malfoycustom2_52":
                                this.firstmet[2] = TaleWorlds.CampaignSystem.Settlements.Settlement.CurrentSettlement.GetName().ToString();
                                break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// When a tracked hero joins the player's clan, the hero's slot gets the current time as
        /// its join time. The call also changes currentHeroNumber outside any conversation.
        /// </summary>
        private void OnNewCompanionAdded(Hero hero)
        {

            if (Hero.MainHero?.Clan != null)
            {
                if (hero?.Clan != null && hero.Clan == Hero.MainHero.Clan)
                {
                    if (heroes?.Contains(hero) == true)
                    {
                        MIC_Who(hero);

                        if (this.currentHeroNumber != 100)
                        {
                            // This time feeds the "how long together" score in MIC_Calaulate, the
                            // 300-day dialog line, and ZALVERO_HowLong.
                            this.times1[this.currentHeroNumber] = CampaignTime.Now;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no-aging mode on, resets the birthday of each tracked hero who is still an
        /// unrecruited wanderer, so that the hero's age matches the template. The try/catch sits
        /// inside the loop, so an exception for one hero is swallowed and the other heroes are
        /// still processed.
        /// </summary>
        private void OnWeeklyTick()
        {
            foreach (Hero mymic in heroes)
            {
                if (this.noagingoption)
                {
                    if (heroes?.Contains(mymic) == true)
                    {
                        try
                        {
                            // Heroes with a clan, such as recruited companions, are left alone and
                            // age normally.
                            if (mymic != null && mymic.IsActive && mymic.IsAlive && mymic.IsWanderer && mymic.Clan == null && (mymic.Template != null))
                            {
                                // The comparison uses whole years. Example: template age 22 and
                                // hero age 23.4 give 22 and 23, so the birthday is set 22 years
                                // back. An age of 22.9 leaves it unchanged.
                                if ((int)mymic.Template.Age != (int)mymic.Age)
                                {
                                    CampaignTime birth = CampaignTime.YearsFromNow(-(mymic.Template.Age));

                                    mymic.SetBirthDay(birth);
                                }

                            }
                        }
                        catch
                        {

                        }

                    }
                }
            }

        }

        /// <summary>
        /// If the slot 1 hero is in the player's party when the player deserts a battle, this sets
        /// slot 1's trigger, which IsFranz3 requires.
        /// </summary>
        private void OnPlayerDesertedBattle(int num)
        {
            if (Hero.MainHero.CompanionsInParty != null && this.heroes != null && (!this.heroes.IsEmpty<Hero>()))
            {
                foreach (Hero hero in Hero.MainHero.CompanionsInParty)
                {
                    if (hero != null && hero.Template != null && hero.Template.StringId != null && hero.Template.StringId == "malfoycustom2_51" && this.heroes != null && (!this.heroes.IsEmpty<Hero>()) && this.heroes.Contains(hero))
                    {
                        this.eventconditionswitch[1] = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sets slot 0's trigger only when the player leads the newly created kingdom. IsVitomir3
        /// requires it.
        /// </summary>
        private void OnKingdomCreated(Kingdom kingdom)
        {
            if (kingdom != null && kingdom.Leader != null && kingdom.Leader == Hero.MainHero)
            {
                this.eventconditionswitch[0] = true;
            }
        }

        /// <summary>
        /// On a change of player character, the done and trigger flags are replaced with fresh
        /// arrays. This happens only after initialization, and times1 and firstmet are kept.
        /// </summary>
        private void OnPlayerCharacterChangedEvent(Hero oldhero, Hero newhero, MobileParty mobileParty, bool whatever)
        {
            if (this.init)
            {
                this.already1 = new bool[14];
                this.already2 = new bool[14];
                this.already3 = new bool[14];
                this.eventconditionswitch = new bool[14];
            }
        }

        /// <summary>
        /// Does the same reset for a new game, also only when init is already true.
        /// </summary>
        private void OnNewGameCreatedEvent(CampaignGameStarter starter)
        {
            if (this.init)
            {
                this.already1 = new bool[14];
                this.already2 = new bool[14];
                this.already3 = new bool[14];
                this.eventconditionswitch = new bool[14];
            }
        }
        #endregion

        #region Comment01 - Greetings

        /// <summary>
        /// The entry line sits under the standard hero options at priority 105, and MIC_Greetings
        /// decides whether it shows. The reply's consequence scores the hero at the moment the
        /// custom menu opens. The "mfymcloseid" line ends any running mission through MIC_Close.
        /// </summary>
        private void MICComment01(CampaignGameStarter starter)
        {
            starter.AddPlayerLine("mfymicenter", "hero_main_options", "mfymicenter", "{=mfywicpl00}There is something to talk about.", new ConversationSentence.OnConditionDelegate(this.MIC_Greetings), null, 105);
            starter.AddDialogLine("mfymicmain", "mfymicenter", "mfymicmain", "{=mfywicst00}Yes, Captain?", null, () => { this.MIC_Calaulate(Hero.OneToOneConversationHero); return; }, 100);
            starter.AddPlayerLine("mfymicback", "mfymicmain", "close_window", "{=mfywicpl12}Maybe next time.", null, null, 99);
            starter.AddDialogLine("mfymcloseid", "mfymcloseid", "close_window", " ", null, this.MIC_Close, 100);
        }

        #endregion

        #region Comment02 - Introduce Myself

        private void MICComment02(CampaignGameStarter starter)
        {
            // Every branch in this group starts from "mfymicmain", the menu that the greeting
            // reply leads to.
            starter.AddPlayerLine("mfymicstory000", "mfymicmain", "mfymicstory001", "{=mfywicpl01}Tell me the story you told me when we first met.", null, null, 100);
            // The slot is turned back into the template number (slot + 50) for ZALVERO_Library. Each
            // part returns to "mfymicenter", so the whole menu is shown again afterwards.
            starter.AddDialogLine("mfymicstory001", "mfymicstory001", "mfymicstory002", "{ZALVERO_Story_0}", () => { return ZALVERO_Library.ZALVERO_MyStory(this.currentHeroNumber + 50, 0); }, null, 100);
            starter.AddDialogLine("mfymicstory002", "mfymicstory002", "mfymicstory003", "{ZALVERO_Story_1}", () => { return ZALVERO_Library.ZALVERO_MyStory(this.currentHeroNumber + 50, 1); }, null, 100);
            starter.AddDialogLine("mfymicstory003", "mfymicstory003", "mfymicstory004", "{ZALVERO_Story_2}", () => { return ZALVERO_Library.ZALVERO_MyStory(this.currentHeroNumber + 50, 2); }, null, 100);
            starter.AddDialogLine("mfymicstory004", "mfymicstory004", "mfymicstory005", "{ZALVERO_Story_3}", () => { return ZALVERO_Library.ZALVERO_MyStory(this.currentHeroNumber + 50, 3); }, null, 100);
            starter.AddDialogLine("mfymicstory005", "mfymicstory005", "mfymicenter", "{ZALVERO_Story_4}", () => { return ZALVERO_Library.ZALVERO_MyStory(this.currentHeroNumber + 50, 4); }, null, 100);

            // Shown only after at least 300 days since the join time stored for the current slot.
            starter.AddPlayerLine("mfymicstory006", "mfymicmain", "mfymicstory007", "{=mfywicpl02}It's been a while since you joined our party.", () => { return this.times1[this.currentHeroNumber].ElapsedDaysUntilNow >= 300.0f; }, null, 100);
            // Slot plus 50 is passed, the same conversion the story lines use.
            starter.AddDialogLine("mfymicstory007", "mfymicstory007", "mfymicenter", "{ZALVERO_Longtime}", () => { return ZALVERO_Library.ZALVERO_Longtime(currentHeroNumber + 50); }, null, 100);
        }

        #endregion

        #region Comment14 - Trainning

        /// <summary>
        /// Weapons training menu. Each weapon choice passes a skill index from 1 to 6 and a roll of
        /// 10 to 29 to ZALVERO14_Result, and its last argument is a library condition for that
        /// option. Every weapon choice leads to "mfymic1411", which starts the cooldown. Leaving
        /// with "That's all" returns to the menu without starting it.
        /// </summary>
        private void MICComment14(CampaignGameStarter starter)
        {
            // Offered only when at least five days have passed since times6 was last set.
            starter.AddPlayerLine("mfymic1400", "mfymicmain", "mfymic1401", "{=mfywicpl69}I think you need weapons training.", () => { return times6.ElapsedDaysUntilNow >= 5; }, null, 100);
            starter.AddDialogLine("mfymic1402", "mfymic1401", "mfymic1403", "{=mfywicst68}What kind of training are you thinking about?", null, null, 100);
            starter.AddPlayerLine("mfymic1404", "mfymic1403", "mfymic1411", "{=mfywicsm55}One-Handed weapon", null, () => { ZALVERO_Library.ZALVERO14_Result(1, random.Next(10, 30)); }, 100, ZALVERO_Library.ZALVERO14_K1);
            starter.AddPlayerLine("mfymic1405", "mfymic1403", "mfymic1411", "{=mfywicsm56}Two-Handed weapon", null, () => { ZALVERO_Library.ZALVERO14_Result(2, random.Next(10, 30)); }, 100, ZALVERO_Library.ZALVERO14_K2);
            starter.AddPlayerLine("mfymic1406", "mfymic1403", "mfymic1411", "{=mfywicsm57}Polearm", null, () => { ZALVERO_Library.ZALVERO14_Result(3, random.Next(10, 30)); }, 100, ZALVERO_Library.ZALVERO14_K3);
            starter.AddPlayerLine("mfymic1407", "mfymic1403", "mfymic1411", "{=mfywicsm58}Bow", null, () => { ZALVERO_Library.ZALVERO14_Result(4, random.Next(10, 30)); }, 100, ZALVERO_Library.ZALVERO14_K4);
            starter.AddPlayerLine("mfymic1408", "mfymic1403", "mfymic1411", "{=mfywicsm59}Crossbow", null, () => { ZALVERO_Library.ZALVERO14_Result(5, random.Next(10, 30)); }, 100, ZALVERO_Library.ZALVERO14_K5);
            starter.AddPlayerLine("mfymic1409", "mfymic1403", "mfymic1411", "{=mfywicsm60}Throwing", null, () => { ZALVERO_Library.ZALVERO14_Result(6, random.Next(10, 30)); }, 100, ZALVERO_Library.ZALVERO14_K6);
            starter.AddPlayerLine("mfymic1410", "mfymic1403", "mfymicenter", "{=mfywicpl70}That's all for today's training.", null, null, 100);
            // Stamping the time here, after any weapon choice, starts the five-day cooldown.
            starter.AddDialogLine("mfymic1411", "mfymic1411", "mfymicenter", "{=mfywicst69}Okay, I'll follow you as soon as you teach me.", null, () => { this.times6 = CampaignTime.Now; }, 100);
        }

        #endregion

        #region Comment15 - Opinion about story quest
        /// <summary>
        /// Three story lines with the same player prompt, each gated by its own IsXxx3 condition,
        /// which also picks the slot. Their consequences either mark the line done or clear its
        /// trigger.
        /// </summary>
        private void MICComment15(CampaignGameStarter starter)
        {
            starter.AddPlayerLine("mfymicsty001", "mfymicmain", "mfymicsty002", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsVitomir3), null, 100);
            starter.AddDialogLine("mfymicsty002", "mfymicsty002", "mfymicsty003", "{=mfyline508}You founded a new kingdom not long ago. I heard from my brother that the reconstruction of our family is almost done. I think our family can help the kingdom.", null, null, 100);

            // Only this answer runs IsVitomir3R. The other answer returns to the menu and leaves
            // the flags as they are, so the line is offered again.
            starter.AddPlayerLine("mfymicsty004", "mfymicsty003", "mfymicenter", "{=mfywicpl82}The support of the nobles will benefit the kingdom.", null, () => { this.IsVitomir3R(); return; }, 101);
            starter.AddPlayerLine("mfymicsty005", "mfymicsty003", "mfymicenter", "{=mfywicpl83}We'll talk about this again next time.", null, null, 100);


            starter.AddPlayerLine("mfymicsty011", "mfymicmain", "mfymicsty012", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsFranz3), null, 100);
            // IsFranz3R clears only the trigger, not already3, so the line can return after
            // another desertion.
            starter.AddDialogLine("mfymicsty012", "mfymicsty012", "mfymicenter", "{=mfyline518}When we ran away from combat recently, it was just bad because I remembered my memory. Perhaps it was the right decision, but the men who went through it would have preferred to die honorably while fighting.", null, () => { this.IsFranz3R(); return; }, 100);

            starter.AddPlayerLine("mfymicsty021", "mfymicmain", "mfymicsty022", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsLethwin3), null, 100);
            // IsLethwin3R sets already3, so this line is shown at most once for that slot until
            // the flags are reset.
            starter.AddDialogLine("mfymicsty022", "mfymicsty022", "mfymicenter", "{=mfyline528}You appointed me as a scout for your party. I would like to commend you for your insight. My experience and skills would definitely help.", null, () => { this.IsLethwin3R(); return; }, 100);
        }

        #endregion

        #region Comment16 - How long have we been together?

        /// <summary>
        /// Asks ZALVERO_HowLong for a reply built from the current slot's first-meeting place and
        /// join time.
        /// </summary>
        private void MICComment16(CampaignGameStarter starter)
        {
            starter.AddPlayerLine("mfymicco1601", "mfymicmain", "mfymicco1602", "{=mfywicpl78}How long have we been together?", null, null, 100);
            starter.AddDialogLine("mfymicco1602", "mfymicco1602", "mfymicenter", "{Howlongcomment}", () => { return ZALVERO_Library.ZALVERO_HowLong(this.firstmet[this.currentHeroNumber], this.times1[this.currentHeroNumber]); }, null, 100);

        }

        #endregion
        /// <summary>
        /// Runs at every session launch. ZALVERO_Gen runs only on the first launch of a campaign, but
        /// the encyclopedia hiding below is reapplied on every launch.
        /// </summary>
        private void MIC_Initialize()
        {
            // Generation runs only on the first launch of a campaign, for templates 50, 51 and 52.
            // Setting init afterwards, and saving it, stops it from running again.
            if (!this.init)
            {
                for (int i = 50; i < 53; i++)
                {
                    ZALVERO_Library.ZALVERO_Gen(i, false, false);
                }

                this.init = true;
            }

            // Hides the first visible dead or disabled hero built from template _3, which
            // IsVitomir3R creates as a dead hero. The break means at most one such hero is hidden
            // per launch.
            foreach (Hero m in TaleWorlds.CampaignSystem.Campaign.Current.DeadOrDisabledHeroes)
            {
                if (m != null && m.Template != null && m.Template.StringId != null && m.Template.StringId == "malfoycustom3_3" && !m.CharacterObject.HiddenInEncyclopedia)
                {
                    m.CharacterObject.HiddenInEncyclopedia = true;
                    break;
                }
            }

            // Starts each session with no active slot, so the value is never taken over from an
            // earlier session.
            this.currentHeroNumber = 100;
        }
        /// <summary>
        /// Returns true for a tracked custom hero who is in the player's clan, or who is a lord of
        /// another clan in the player's kingdom. In either case MIC_Who must map the hero to a
        /// slot. As a side effect it sets currentHeroNumber, which every later line in the menu
        /// relies on.
        /// </summary>
        private bool MIC_Greetings()
        {
            if (Hero.OneToOneConversationHero != null && Hero.OneToOneConversationHero.Template != null && Hero.OneToOneConversationHero.Template.StringId != null && Hero.OneToOneConversationHero.Template.StringId.Contains("malfoycustom2_") && heroes.Contains(Hero.OneToOneConversationHero))
            {
                if (Hero.OneToOneConversationHero.Clan != null && Hero.MainHero.Clan != null && Hero.OneToOneConversationHero.Clan == Hero.MainHero.Clan)
                {
                    MIC_Who(Hero.OneToOneConversationHero);

                    if (this.currentHeroNumber != 100)
                    {
                        return true;
                    }
                }
                else if (Hero.OneToOneConversationHero.Clan != null && Hero.MainHero.Clan != null && (Hero.OneToOneConversationHero.Clan != Hero.MainHero.Clan) && Hero.OneToOneConversationHero.IsLord && Hero.OneToOneConversationHero.Clan.Kingdom != null && Hero.MainHero.Clan.Kingdom != null && Hero.OneToOneConversationHero.Clan.Kingdom == Hero.MainHero.Clan.Kingdom)
                {
                    MIC_Who(Hero.OneToOneConversationHero);

                    if (this.currentHeroNumber != 100)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Sets currentHeroNumber from the template id: _50 gives 0, _51 gives 1, _52 gives 2, and
        /// any other id gives 100.
        /// </summary>
        private void MIC_Who(Hero hero)
        {

            if (hero != null && hero.Template.StringId != null)
            {
                string heroid = hero.Template.StringId;

                switch (heroid)
                {
                    case "malfoycustom2_50":
                        currentHeroNumber = 0;
                        break;
                    case "malfoycustom2_51":
                        currentHeroNumber = 1;
                        break;
                    case "malfoycustom2_52":
                        currentHeroNumber = 2;
                        break;
                    default:
                        currentHeroNumber = 100;
                        break;
                }

            }

        }

        /// <summary>
        /// Builds seven capped parts and stores them in currentHeroScore. The largest possible
        /// total is 30+30+30+10+10+10+0 = 120, and there is no lower bound. The hero argument is
        /// used only for the relation part.
        /// </summary>
        private void MIC_Calaulate(Hero hero)
        {
            if (this.currentHeroNumber != 100)
            {
                int temp;

                // how long together
                temp = (int)this.times1[this.currentHeroNumber].ElapsedDaysUntilNow / 10;

                // Under ten days together the part is -10, and from 310 days on it is capped at
                // 30.
                if (this.times1[this.currentHeroNumber].ElapsedDaysUntilNow < 10.0) temp = -10;
                else if (temp > 30) temp = 30;
                int gettogether = temp;

                //charm and inbloom
                temp = ((Hero.MainHero.GetSkillValue(DefaultSkills.Charm)) / 10) + ((Hero.MainHero.GetSkillValue(DefaultSkills.Athletics)) / 15);
                if (Hero.MainHero.GetPerkValue(DefaultPerks.Charm.InBloom)) temp += 10;
                if (temp > 30) temp = 30;
                int charm = temp;

                // affect
                temp = (Hero.MainHero.GetRelation(hero) / 2);
                if (temp > 30) temp = 30;
                int affect = temp;

                // wealth
                temp = (Hero.MainHero.Clan.Tier < 2) ? ((Hero.MainHero.Gold) / 10000) : ((Hero.MainHero.Clan.Tier == 2) ? ((Hero.MainHero.Gold) / 20000) : ((Hero.MainHero.Clan.Tier == 3) ? ((Hero.MainHero.Gold) / 30000) : ((Hero.MainHero.Clan.Tier == 4) ? ((Hero.MainHero.Gold) / 40000) : ((Hero.MainHero.Clan.Tier == 5) ? ((Hero.MainHero.Gold) / 50000) : ((Hero.MainHero.Gold) / 100000)))));
                if (temp > 10) temp = 10;
                int wealth = temp;

                // clan tier
                temp = Hero.MainHero.Clan.Tier * 2;
                if (temp > 10) temp = 10;
                int clantier = temp;

                // castle and town
                temp = (Hero.MainHero.Clan.Fiefs.Count) * 5;
                if (temp > 10) temp = 10;
                int castelandtown = temp;

                // presance
                temp = 0;
                int presentcondition = temp;

                this.currentHeroScore[0] = gettogether + affect + charm + wealth + clantier + castelandtown + presentcondition;
                this.currentHeroScore[1] = gettogether;
                this.currentHeroScore[2] = affect;
                this.currentHeroScore[3] = charm;
                this.currentHeroScore[4] = wealth;
                this.currentHeroScore[5] = clantier;
                this.currentHeroScore[6] = castelandtown;
                this.currentHeroScore[7] = presentcondition;


            }


        }
        /// <summary>
        /// Ends the active mission, if there is one, when that dialog line closes.
        /// </summary>
        private void MIC_Close()
        {
            if (Mission.Current != null)
            {
                Mission.Current.EndMission();
            }
        }

        /// <summary>
        /// Offered for slot 0 only when the line is not yet done, the kingdom trigger is set, and
        /// the player leads a kingdom and owns at least one town that is not under siege. The town
        /// filter matches IsVitomir3R's, so the consequence can always find a town when this
        /// returns true.
        /// </summary>
        private bool IsVitomir3()
        {
            if (this.already3[this.currentHeroNumber] == false && this.currentHeroNumber == 0 && this.eventconditionswitch[0] == true)
            {
                List<Settlement> usable = new List<Settlement>();

                if (Settlement.All != null)
                {
                    foreach (Settlement s in Settlement.All)
                    {
                        if (s != null && s.IsTown && !s.IsUnderSiege && s.OwnerClan != null && s.OwnerClan == Hero.MainHero.Clan && Hero.MainHero.Clan.Kingdom != null && Hero.MainHero.Clan == s.OwnerClan && Hero.MainHero.IsKingdomLeader)
                        {
                            usable.Add(s);
                        }
                    }

                    return usable.Count > 0;
                }

            }

            return false;
        }
        /// <summary>
        /// Offered for slot 1 once the desertion trigger is set, as long as the line is not marked
        /// done.
        /// </summary>
        private bool IsFranz3()
        {
            if (this.already3[this.currentHeroNumber] == false && this.currentHeroNumber == 1 && this.eventconditionswitch[1] == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Looks up the first active, living, tracked hero built from template _52. The line is
        /// offered only for slot 2, when the line is not done and that hero is the main party's
        /// effective scout.
        /// </summary>
        private bool IsLethwin3()
        {
            Hero lethwin = Hero.FindFirst((Hero a) => { return a != null && a.IsActive && a.IsAlive && a.Template != null && a.Template.StringId != null && a.Template.StringId == "malfoycustom2_52" && this.heroes != null && (!this.heroes.IsEmpty<Hero>()) && this.heroes.Contains(a); });

            if (lethwin != null && this.already3[this.currentHeroNumber] == false && this.currentHeroNumber == 2 && PartyBase.MainParty != null && PartyBase.MainParty.MobileParty != null && PartyBase.MainParty.MobileParty.EffectiveScout != null && PartyBase.MainParty.MobileParty.EffectiveScout == lethwin)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks a random eligible town and creates a leader from template _0 in it. It then forms
        /// a new clan around the leader with 1500 renown, in the player's kingdom, and adds three
        /// relatives from templates _1 to _3. Finally it announces the join, marks slot 0's line
        /// done and clears its trigger.
        /// </summary>
        private void IsVitomir3R()
        {
            List<Settlement> usable = new List<Settlement>();

            if (Settlement.All != null)
            {
                foreach (Settlement s in Settlement.All)
                {
                    if (s != null && s.IsTown && !s.IsUnderSiege && s.OwnerClan != null && s.OwnerClan == Hero.MainHero.Clan && Hero.MainHero.Clan.Kingdom != null && Hero.MainHero.Clan == s.OwnerClan && Hero.MainHero.IsKingdomLeader)
                    {
                        usable.Add(s);
                    }
                }

                if (usable.Count > 0)
                {
                    Settlement settlement = usable.GetRandomElement<Settlement>();

                    // The leader is created without a clan and is attached below through
                    // SetLeader.
                    Hero leader = HeroCreator.CreateSpecialHero(CharacterObject.Find("malfoycustom3_0"), settlement, null, null, (int)CharacterObject.Find("malfoycustom3_0").Age);
                    leader.StaticBodyProperties = CharacterObject.Find("malfoycustom3_0").GetBodyPropertiesMin(true).StaticProperties;
                    leader.SetName(leader.Template.GetName(), leader.Template.GetName());
                    leader.ChangeState(Hero.CharacterStates.Active);

                    TaleWorlds.CampaignSystem.Actions.EnterSettlementAction.ApplyForCharacterOnly(leader, settlement);

                    Clan svclan = Clan.CreateClan("quadeno_clan");

                    svclan.SetInitialHomeSettlement(settlement);
                    svclan.SetLeader(leader);
                    svclan.Culture = leader.Culture;
                    svclan.ChangeClanName(new TextObject("{=mfywicclan0}Rubin"), new TextObject("{=mfywicclan0}Rubin"));
                    svclan.Banner = Banner.CreateRandomClanBanner(-1);
                    svclan.AddRenown(1500f, false);

                    // The kingdom is assigned directly. The join event is raised separately once
                    // the family is complete.
                    svclan.Kingdom = Hero.MainHero.Clan.Kingdom;

                    // The order matters: the _1 spouse is made active at n == 1, so the mother
                    // lookup at n == 2 can find her.
                    for (int n = 1; n < 4; n++)
                    {
                        string templateId = "malfoycustom3_" + n.ToString();

                        Hero theHero = HeroCreator.CreateSpecialHero(CharacterObject.Find(templateId), settlement, svclan, null, (int)CharacterObject.Find(templateId).Age);
                        theHero.StaticBodyProperties = CharacterObject.Find(templateId).GetBodyPropertiesMin(true).StaticProperties;

                        theHero.SetName(theHero.Template.GetName(), theHero.Template.GetName());

                        if (n == 1)
                        {
                            leader.Spouse = theHero;
                            theHero.ChangeState(Hero.CharacterStates.Active);

                            TaleWorlds.CampaignSystem.Actions.EnterSettlementAction.ApplyForCharacterOnly(theHero, settlement);
                        }
                        else if (n == 2)
                        {
                            theHero.Father = leader;
                            // The mother is the first active, living hero from template _1,
                            // normally the spouse created in the previous iteration.
                            theHero.Mother = Hero.FindFirst((Hero a) => { return a != null && a.IsActive && a.IsAlive && a.Template != null && a.Template.StringId != null && a.Template.StringId == "malfoycustom3_1"; });

                            theHero.ChangeState(Hero.CharacterStates.Active);
                            TaleWorlds.CampaignSystem.Actions.EnterSettlementAction.ApplyForCharacterOnly(theHero, settlement);
                        }
                        else if (n == 3)
                        {
                            // The _3 hero becomes the father of both the leader and the active
                            // slot 0 hero, and is then set dead and hidden. MIC_Initialize
                            // re-hides it on later launches.
                            leader.Father = theHero;
                            Hero.FindFirst((Hero a) => { return a != null && a.IsActive && a.IsAlive && a.Template != null && a.Template.StringId != null && a.Template.StringId == "malfoycustom2_50"; }).Father = theHero;
                            theHero.ChangeState(Hero.CharacterStates.Dead);

                            theHero.CharacterObject.HiddenInEncyclopedia = true;
                        }
                    }

                    // Raises the kingdom-join event for this clan so that other listeners learn
                    // about it.
                    CampaignEventDispatcher.Instance.OnClanChangedKingdom(svclan, null, Hero.MainHero.Clan.Kingdom, ChangeKingdomAction.ChangeKingdomActionDetail.JoinKingdom, true);

                    // The slot comes from currentHeroNumber, which IsVitomir3 has already required
                    // to be 0.
                    this.already3[this.currentHeroNumber] = true;
                    this.eventconditionswitch[0] = false;

                }
            }


        }

        /// <summary>
        /// Clears only the desertion trigger. already3 stays false, so a later desertion brings the
        /// line back.
        /// </summary>
        private void IsFranz3R()
        {
            this.eventconditionswitch[1] = false;
        }
        /// <summary>
        /// Marks the scout line as done for the current slot, which IsLethwin3 has required to be
        /// 2.
        /// </summary>
        private void IsLethwin3R()
        {
            this.already3[this.currentHeroNumber] = true;
        }
    }
}
