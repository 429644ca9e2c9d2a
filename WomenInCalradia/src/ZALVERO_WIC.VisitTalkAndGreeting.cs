/*
 * Drives the greeting conversation for heroes whose template id is "malfoycustom_0" through
 * "malfoycustom_14", and the follow-up lines for several pending events. WIC_Greetings is the
 * condition of the opening line: it sets currentHeroNumber through WIC_Who, may post a settlement
 * alert through WIC_SettlementBonus, and calls WIC_Calaulate. The player's reply is then picked by
 * comefirsteventnumber, and by currentHeroNumber when that value is 6. Every reply sets
 * comefirsteventnumber back to 100, the "nothing pending" value that WIC_Initialize also sets. The
 * per-hero arrays times3 and stage are indexed by currentHeroNumber, so WIC_Who must run before
 * any code that reads them.
 */
using System.Linq;
using TaleWorlds.Core;
using TaleWorlds.ObjectSystem;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
namespace Women_In_Calradia
{
    internal partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// Registers the opening line at priority 110 and the player replies to it. All the replies
        /// share one id and one text and differ only in their condition and target state.
        /// </summary>
        private void WICComment17(CampaignGameStarter starter)
        {
            // The && short-circuits, so when comefirsteventnumber is 100 WIC_Greetings never runs:
            // no hero lookup, no alert and no timer update happen. The consequence calls
            // WIC_Calaulate a second time, after the line has been chosen.
            starter.AddDialogLine("mfywic1701", "start", "mfywic1701", "{=mfywicst79}Could you spare me a moment?", () => !(comefirsteventnumber == 100) && WIC_Greetings(), delegate 
            {
                WIC_Calaulate(Hero.OneToOneConversationHero);
            }, 110, null);
            // These fifteen replies cover event 6 and send each hero index to its own state; for
            // example, currentHeroNumber 3 leads to mfywicsty032. The opening line only passes
            // when WIC_Greetings has set currentHeroNumber to a value from 0 to 14, so exactly one
            // of these replies matches under event 6.
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty002", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 0 && comefirsteventnumber == 6, delegate 
            {
                // Setting 100 here makes the event fire once: the opening line stays hidden until
                // other code sets a new event number.
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty012", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 1 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty022", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 2 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty032", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 3 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty042", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 4 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty052", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 5 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty062", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 6 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty072", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 7 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty082", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 8 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty092", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 9 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty102", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 10 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty112", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 11 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty122", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 12 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty132", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 13 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywicsty142", "{=mfywicpl79}So what brings you here?", () => currentHeroNumber == 14 && comefirsteventnumber == 6, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            // Events 0 to 5 do not check which hero is speaking. Each one leads to its own state,
            // and those states are defined in WICComment18.
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywic1803", "{=mfywicpl79}So what brings you here?", () => comefirsteventnumber == 0, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywic1804", "{=mfywicpl79}So what brings you here?", () => comefirsteventnumber == 1, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywic1805", "{=mfywicpl79}So what brings you here?", () => comefirsteventnumber == 2, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywic1806", "{=mfywicpl79}So what brings you here?", () => comefirsteventnumber == 3, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywic1807", "{=mfywicpl79}So what brings you here?", () => comefirsteventnumber == 4, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
            starter.AddPlayerLine("mfywic1702", "mfywic1701", "mfywic1808", "{=mfywicpl79}So what brings you here?", () => comefirsteventnumber == 5, delegate 
            {
                comefirsteventnumber = 100;
            }, 100, null, null);
        }

        /// <summary>
        /// Adds the NPC lines for events 0 to 5. Event 0 runs Comefirstevent0R, and events 1 to 4
        /// hand off to the states mfywic1001, 1101, 1201 and 1301. Event 5 opens three player
        /// choices, and each of them ends in close_window.
        /// </summary>
        private void WICComment18(CampaignGameStarter starter)
        {
            // Comefirstevent0R runs as the line's consequence, once it has been spoken, before the
            // conversation moves on to mfywicenter.
            starter.AddDialogLine("mfywic1803", "mfywic1803", "mfywicenter", "{=mfywicst80}I don't know if you were aware, but I wanted to let you know that we've been together for over 10 years.", null, new ConversationSentence.OnConsequenceDelegate(Comefirstevent0R), 100, null);
            starter.AddDialogLine("mfywic1804", "mfywic1804", "mfywic1001", "{=mfywicst81}[if:convo_thinking][ib:demure]I'm worried that you might have been hurt recently.", null, null, 100, null);
            starter.AddDialogLine("mfywic1805", "mfywic1805", "mfywic1101", "{=mfywicst82}[if:convo_thinking][ib:weary2]I suffered some injuries in a recent battle. I think the treatment you gave me last time was effective.", null, null, 100, null);
            starter.AddDialogLine("mfywic1806", "mfywic1806", "mfywic1201", "{=mfywicst83}You're dedicated to your blacksmithing...", null, null, 100, null);
            starter.AddDialogLine("mfywic1807", "mfywic1807", "mfywic1301", "{=mfywicst84}It seems like our party is running low on food.", null, null, 100, null);
            starter.AddDialogLine("mfywic1808", "mfywic1808", "mfywic1809", "{=mfywicst85}[if:convo_pondering][ib:hip2]Well... I mean, I'm ready to fulfill my duties as a wife, so you should do yours as well.", null, null, 100, null);
            // The clickable-condition delegate decides whether this option can be chosen.
            // WIC_Virile gates this one and WIC_Normal gates the next one.
            starter.AddPlayerLine("mfywic1810", "mfywic1809", "mfywic1812", "{=mfywicpl80}How dare you! You haven't fulfilled your duties as a wife!", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(WIC_Virile), null);
            starter.AddPlayerLine("mfywic1811", "mfywic1809", "mfywic1813", "{=mfywicpl81}You're right, I'll show you the weight of my responsibilities.", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(WIC_Normal), null);
            // This option has no condition and no clickable condition, so it is always offered at
            // mfywic1809. Comefirstevent5R1 runs when it is picked.
            starter.AddPlayerLine("mfywic1812", "mfywic1809", "mfywic1814", "{=mfywicpl75}Well... we'll do it another day.", null, new ConversationSentence.OnConsequenceDelegate(Comefirstevent5R1), 100, null, null);
            // Each of the three closing replies runs its own consequence (R3, R2, or none for the
            // "another day" branch) and then closes the conversation window.
            starter.AddDialogLine("mfywic1815", "mfywic1812", "close_window", "{=mfywicst86}[if:convo_thinking][ib:nervous2]I'm sorry! So, today, I'll...", null, new ConversationSentence.OnConsequenceDelegate(Comefirstevent5R3), 101, null);
            starter.AddDialogLine("mfywic1816", "mfywic1813", "close_window", "{=mfywicst87}[if:convo_relaxed_happy][ib:hip2]The duty to satisfy me might be quite heavy...", null, new ConversationSentence.OnConsequenceDelegate(Comefirstevent5R2), 101, null);
            starter.AddDialogLine("mfywic1819", "mfywic1814", "close_window", "{=mfywicst88}[if:convo_pondering][ib:hip2]... Another day? When?", null, null, 101, null);
        }

        /// <summary>
        /// The block guarded by init runs only on the first call. It calls ZALVERO_Gen for index 0
        /// with the flag set, then for indices 0 to 14 with it cleared, so index 0 is called twice.
        /// Every call then resets the conversation state.
        /// </summary>
        private void WIC_Initialize()
        {
            if (!init)
            {
                ZALVERO_Library.ZALVERO_Gen(0, true, false);
                for (var x = 0; x < 15; x++) ZALVERO_Library.ZALVERO_Gen(x, false, false);
                this.hidesuccess = 0;
                init = true;
            }
            // 100 is the "no hero" and "no event" value that the greeting and reply conditions
            // test for.
            currentHeroNumber = 100;
            // A fresh array of 8 zeros replaces the previous scores on every call.
            currentHeroScore = new int[8];
            comefirsteventnumber = 100;
            pmode = 0;
            randomScorePenalty = 0;
            randomRelationPenalty = 0;
        }

        /// <summary>
        /// Used as a dialog condition, but it has side effects: it sets currentHeroNumber, may
        /// update times3, calls WIC_Calaulate and clears pmode. It returns true only for a hero
        /// listed in heroes with a known template id. That hero must not be the player's mother,
        /// and must either share the player's clan or be a lord of another clan in the player's
        /// kingdom.
        /// </summary>
        private bool WIC_Greetings()
        {
            // The null-conditional chain with ?? false treats a missing template, id or heroes
            // list as no match. Contains only tests the prefix; WIC_Who later checks the exact id.
            if ((Hero.OneToOneConversationHero?.Template?.StringId?.Contains("malfoycustom_") ?? false) 
                && (this.heroes?.Contains(Hero.OneToOneConversationHero) ?? false))
            {
                // The player's mother is rejected before any clan test, even if she would
                // otherwise qualify.
                if (Hero.MainHero?.Mother == Hero.OneToOneConversationHero) return false;
                if ((Hero.OneToOneConversationHero.Clan != null) && (Hero.MainHero.Clan != null)
                    && (Hero.OneToOneConversationHero.Clan == Hero.MainHero.Clan))
                {
                    WIC_Who(Hero.OneToOneConversationHero);
                    // 100 here means the id had the prefix but no listed suffix, for example
                    // "malfoycustom_15", so the greeting is refused.
                    if (currentHeroNumber != 100)
                    {
                        // This must run after WIC_Who, because it indexes times3 and stage by
                        // currentHeroNumber.
                        WIC_SettlementBonus();
                        WIC_Calaulate(Hero.OneToOneConversationHero);
                        pmode = 0;
                        return true;
                    }
                }
                else if ((Hero.OneToOneConversationHero.Clan != null)
                         && (Hero.MainHero.Clan != null)
                         && (Hero.OneToOneConversationHero.Clan != Hero.MainHero.Clan) 
                         && (Hero.OneToOneConversationHero.IsLord && (Hero.OneToOneConversationHero.Clan.Kingdom
                         != null) && (Hero.MainHero.Clan.Kingdom != null) && (Hero.OneToOneConversationHero.Clan.Kingdom
                         == Hero.MainHero.Clan.Kingdom)))
                {
                    // This branch covers a lord of a different clan in the same kingdom; its steps
                    // are the same as in the same-clan branch.
                    WIC_Who(Hero.OneToOneConversationHero);
                    if (currentHeroNumber != 100)
                    {
                        WIC_SettlementBonus();
                        WIC_Calaulate(Hero.OneToOneConversationHero);
                        pmode = 0;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the exact template id to an index from 0 to 14, and any other id to 100. Matching
        /// is exact, so "malfoycustom_1" and "malfoycustom_10" cannot be confused. If the hero or
        /// its id is null, currentHeroNumber keeps its previous value.
        /// </summary>
        private void WIC_Who(Hero hero)
        {
            if (hero != null && hero.Template?.StringId != null)
                switch (hero.Template.StringId)
                {
                    case "malfoycustom_0":
                        currentHeroNumber = 0;
                        break;
                    case "malfoycustom_1":
                        currentHeroNumber = 1;
                        break;
                    case "malfoycustom_2":
                        currentHeroNumber = 2;
                        break;
                    case "malfoycustom_3":
                        currentHeroNumber = 3;
                        break;
                    case "malfoycustom_4":
                        currentHeroNumber = 4;
                        break;
                    case "malfoycustom_5":
                        currentHeroNumber = 5;
                        break;
                    case "malfoycustom_6":
                        currentHeroNumber = 6;
                        break;
                    case "malfoycustom_7":
                        currentHeroNumber = 7;
                        break;
                    case "malfoycustom_8":
                        currentHeroNumber = 8;
                        break;
                    case "malfoycustom_9":
                        currentHeroNumber = 9;
                        break;
                    case "malfoycustom_10":
                        currentHeroNumber = 10;
                        break;
                    case "malfoycustom_11":
                        currentHeroNumber = 11;
                        break;
                    case "malfoycustom_12":
                        currentHeroNumber = 12;
                        break;
                    case "malfoycustom_13":
                        currentHeroNumber = 13;
                        break;
                    case "malfoycustom_14":
                        currentHeroNumber = 14;
                        break;
                    default:
                        currentHeroNumber = 100;
                        break;
                }
        }

        /// <summary>
        /// Posts an alert at most once per hero in any span of more than four days. It also
        /// requires that stage is not -1, 2 or 3, that a mission is running, and that the hero is
        /// in a settlement. Example: with times3 last set on day 10, a talk on day 14.5 qualifies
        /// (4.5 &gt; 4) and resets the timer, so the next alert can come only after day 18.5.
        /// </summary>
        private void WIC_SettlementBonus()
        {
            if (times3[currentHeroNumber].ElapsedDaysUntilNow > 4f
                    && stage[currentHeroNumber] != -1 && stage[currentHeroNumber] != 2
                    && stage[currentHeroNumber] != 3)
                if (Mission.Current != null && Hero.OneToOneConversationHero.CurrentSettlement != null)
                {
                    // Towns and castles post alert 1 and villages post alert 2. Any other kind of
                    // settlement posts nothing and leaves times3 unchanged, so the four-day wait
                    // does not restart.
                    if (Hero.OneToOneConversationHero.CurrentSettlement.IsTown)
                    {
                        ZALVERO_Library.AlertMessage(1, Hero.OneToOneConversationHero);
                        times3[currentHeroNumber] = CampaignTime.Now;
                    }
                    else if (Hero.OneToOneConversationHero.CurrentSettlement.IsVillage)
                    {
                        ZALVERO_Library.AlertMessage(2, Hero.OneToOneConversationHero);
                        times3[currentHeroNumber] = CampaignTime.Now;
                    }
                    else if (Hero.OneToOneConversationHero.CurrentSettlement.IsCastle)
                    {
                        ZALVERO_Library.AlertMessage(1, Hero.OneToOneConversationHero);
                        times3[currentHeroNumber] = CampaignTime.Now;
                    }
                }
        }
    }
}
