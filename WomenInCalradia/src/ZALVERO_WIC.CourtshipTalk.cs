/*
 * Builds the courtship dialogue for party heroes and resets their per-hero progress when a new
 * game starts. The registration methods add player and NPC lines to the campaign conversation
 * graph. An entry option on the hero's main menu leads to a greeting that depends on the hero's
 * stage, and that greeting opens the shared hub token. Most topics branch out from the hub and
 * lead back to the greeting token, so each finished topic runs the greeting and WIC_Calaulate
 * again. Condition delegates read stage and timer state to pick a branch, and consequence
 * delegates advance or fail stages and restart timers. Every per-hero array is indexed by
 * currentHeroNumber, so that index must stay in 0..14.
 */
using TaleWorlds.Library;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.Encounters;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Women_In_Calradia
{
    partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// Does anything only when init is set. Each per-hero array is then replaced by a new
        /// 15-slot array, so stage, punishment, flag and sit values start from zero instead of
        /// carrying old values.
        /// </summary>
        private void OnNewGameCreatedEvent(CampaignGameStarter starter)
        {
            //진행도 체크
            if (init)
            {
                // Fifteen slots, one per hero index. The dialogue conditions below read these
                // arrays through currentHeroNumber, so an index of 15 or more would throw.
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
                // The merchant behavior is optional: its Inventory counters are cleared only when
                // that behavior is registered and the Merchant setting is on, otherwise the reset
                // is skipped.
                if (Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>() != null && Settings.Instance.Merchant)
                {
                    // The behavior is looked up again for each write. Inventory must hold at least
                    // four elements, because indices 0 to 3 are cleared here.
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[0] = 0;
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[1] = 0;
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[2] = 0;
                    Campaign.Current.GetCampaignBehavior<ZALVERO_Merchant>().Inventory[3] = 0;
                }
            }
        }

        /// <summary>
        /// Registers the conversation entry and the hub greeting. The player line at priority 105
        /// is attached to the game's hero_main_options state and appears only when WIC_Greetings
        /// returns true.
        /// </summary>
        private void WICComment01(CampaignGameStarter starter)
        {
            starter.AddPlayerLine("mfywicenter", "hero_main_options", "mfywicenter", "{=mfywicpl00}There is something to talk about.", new ConversationSentence.OnConditionDelegate(WIC_Greetings), null, 105);
            // These three NPC greetings share the same input and output tokens, and priorities
            // 100, 101 and 102 order them. At stage 0 only this plain line qualifies, stage 1 gets
            // the 101 line, and stage 2 or higher gets the 102 line. Each of them runs
            // WIC_Calaulate on the current conversation hero, so that calculation repeats whenever
            // a topic returns here.
            starter.AddDialogLine("mfywicmain", "mfywicenter", "mfywicmain", "{=mfywicst00}Yes, Captain?", null, delegate { WIC_Calaulate(Hero.OneToOneConversationHero); }, 100, null);
            starter.AddDialogLine("mfywicmain", "mfywicenter", "mfywicmain", "{=mfywicst01}I hope we can talk like today more often.", delegate{ return stage[currentHeroNumber] == 1;}, delegate { WIC_Calaulate(Hero.OneToOneConversationHero); }, 101, null);
            starter.AddDialogLine("mfywicmain", "mfywicenter", "mfywicmain", "{=mfywicst02}Tell me anything, my love.", delegate { return stage[currentHeroNumber] >= 2; }, delegate { WIC_Calaulate(Hero.OneToOneConversationHero); }, 102, null);
            // Priority 99 ranks the farewell below the topic options, which use priority 100 and
            // above.
            starter.AddPlayerLine("mfywicback", "mfywicmain", "close_window", "{=mfywicpl12}Maybe we can meet again later.", null, null, 99);
        }

        /// <summary>
        /// Story replay chains five fixed tokens; each ZALVERO_Library.ZALVERO_MyStory call receives the
        /// part index 0..4 for its own text variable, and a false return cuts the chain at that
        /// step.
        /// </summary>
        private void WICComment02(CampaignGameStarter starter)
        {
            starter.AddPlayerLine("mfywicstory000", "mfywicmain", "mfywicstory001", "{=mfywicpl01}Tell me the story you told me when we first met.", null, null, 100, null);
            starter.AddDialogLine("mfywicstory001", "mfywicstory001", "mfywicstory002", "{ZALVERO_Story_0}", delegate { return ZALVERO_Library.ZALVERO_MyStory(currentHeroNumber, 0); }, null, 100, null);
            starter.AddDialogLine("mfywicstory002", "mfywicstory002", "mfywicstory003", "{ZALVERO_Story_1}", delegate { return ZALVERO_Library.ZALVERO_MyStory(currentHeroNumber, 1); },null, 100, null);
            starter.AddDialogLine("mfywicstory003", "mfywicstory003", "mfywicstory004", "{ZALVERO_Story_2}", delegate { return ZALVERO_Library.ZALVERO_MyStory(currentHeroNumber, 2); }, null, 100, null);
            starter.AddDialogLine("mfywicstory004", "mfywicstory004", "mfywicstory005", "{ZALVERO_Story_3}", delegate { return ZALVERO_Library.ZALVERO_MyStory(currentHeroNumber, 3); }, null, 100, null);
            starter.AddDialogLine("mfywicstory005", "mfywicstory005", "mfywicstoryend1", "{ZALVERO_Story_4}", delegate { return ZALVERO_Library.ZALVERO_MyStory(currentHeroNumber, 4); }, null, 100, null);
            // WIC_Thanks_1 runs only after all five story parts have been spoken. Control then
            // goes back to the greeting token rather than straight to the hub.
            starter.AddDialogLine("mfywicstoryend1", "mfywicstoryend1", "mfywicenter", "{=mfywicst03}Thank you for your interest in my story.", null, WIC_Thanks_1, 100, null);

            // Offered once the time stored in times1 for this hero is at least 300 days old. For
            // example, a value stored on day 20 unlocks this option on day 320.
            starter.AddPlayerLine("mfywicstory006", "mfywicmain", "mfywicstory007", "{=mfywicpl02}It's been a while since you joined the party.", delegate { return times1[currentHeroNumber].ElapsedDaysUntilNow >= 300; }, null, 100, null);
            // This is the only NPC line on this token, so if ZALVERO_Longtime returns false
            // nothing answers. When it returns true, WIC_Thanks_2 runs before control returns to
            // the greeting.
            starter.AddDialogLine("mfywicstory007", "mfywicstory007", "mfywicenter", "{ZALVERO_Longtime}", delegate { return ZALVERO_Library.ZALVERO_Longtime(currentHeroNumber); }, WIC_Thanks_2, 100, null);
        }

        private void WICComment03(CampaignGameStarter starter)
        {
            //토너먼트 선물
            starter.AddPlayerLine("mfywicpresent0", "mfywicmain", "mfywicpresent1", "{=mfywicpl03}I want to present you with the honor of winning the tournament today.", new ConversationSentence.OnConditionDelegate(WIC_tournamentwin) , null, 100, null);
            // WIC_tournamentthanks runs when the NPC accepts, and WIC_tournamentwin on the player
            // line decides whether the offer appears at all.
            starter.AddDialogLine("mfywicpresent1", "mfywicpresent1", "mfywicenter", "{=mfywicst04}[if:convo_bemused]You mean that for me? I appreciate it.", null, WIC_tournamentthanks, 100, null);

            // Requires stage 1 or higher and strictly more than two days since times4. The reply
            // resets times4 to now, which makes this a cooldown: asked on day 10, the option is
            // shown again only after day 12.
            starter.AddPlayerLine("mfywic0301", "mfywicmain", "mfywic0302", "{=mfywicpl13}What do you think about me?", delegate { return stage[currentHeroNumber] >=1 && times4[currentHeroNumber].ElapsedDaysUntilNow > 2; }, null, 100, null);
            // The value from WIC_StrongPoint is passed to ZALVERO_StrongPoint, whose result
            // decides whether this line is used. The timestamp is written in the consequence, so
            // the cooldown starts only if this line is actually spoken.
            starter.AddDialogLine("mfywic0302", "mfywic0302", "mfywicenter", "{ZALVERO_StrongPoint}", delegate { return ZALVERO_Library.ZALVERO_StrongPoint(WIC_StrongPoint()); }, delegate { times4[currentHeroNumber] = CampaignTime.Now; }, 100, null);
        }

        private void WICComment04(CampaignGameStarter starter)
        {
            //거리 좁히기
            starter.AddPlayerLine("mfywicmstage11", "mfywicmain", "mfywicmstage12", "{=mfywicpl04}I want to become a little closer to you.", new ConversationSentence.OnConditionDelegate(CheckStage1F) , null, 100, null);
            // The three approach lines share the same text, and their conditions CheckStage1F,
            // CheckStage1S and CheckStage1Q each lead to a different NPC reply: refusal,
            // acceptance, or a question about an existing partner.
            starter.AddPlayerLine("mfywicmstage13", "mfywicmain", "mfywicmstage14", "{=mfywicpl04}I want to become a little closer to you.", new ConversationSentence.OnConditionDelegate(CheckStage1S), null, 100, null);
            starter.AddPlayerLine("mfywicmstage15", "mfywicmain", "mfywicmstage16", "{=mfywicpl04}I want to become a little closer to you.", new ConversationSentence.OnConditionDelegate(CheckStage1Q), null, 100, null);

            starter.AddDialogLine("mfywicmstage12", "mfywicmstage12", "mfywicenter", "{=mfywicst05}[if:convo_thinking][ib:nervous2]Oh... I was just surprised because it was a little sudden. I'm not sure yet because I've only been here for a short time.", null, new ConversationSentence.OnConsequenceDelegate(FailStage1), 100, null);
            starter.AddDialogLine("mfywicmstage14", "mfywicmstage14", "mfywicenter", "{=mfywicst06}[if:convo_bemused]I'm glad you said that. I also wanted to know more about you. I'll do my best for this relationship.", null, new ConversationSentence.OnConsequenceDelegate(SuccessStage1), 100, null);
            // The question loops back to its own token, so the three player answers below all
            // start from mfywicmstage16.
            starter.AddDialogLine("mfywicmstage16r", "mfywicmstage16", "mfywicmstage16", "{=mfywicst07}[if:convo_thinking][ib:closed2]But you already have someone with you, right?", null, null, 100, null);
            // The two insisting answers share the same text: CheckStage1QS leads to acceptance and
            // CheckStage1QF to refusal.
            starter.AddPlayerLine("mfywicmstage16s", "mfywicmstage16", "mfywicmstage18", "{=mfywicpl05}It doesn't matter. I don't care about that.", new ConversationSentence.OnConditionDelegate(CheckStage1QS), null, 100, null);
            starter.AddPlayerLine("mfywicmstage16f", "mfywicmstage16", "mfywicmstage19", "{=mfywicpl05}It doesn't matter. I don't care about that.", new ConversationSentence.OnConditionDelegate(CheckStage1QF), null, 100, null);
            // Backing down needs no condition and always ends in FailStage1.
            starter.AddPlayerLine("mfywicmstage17", "mfywicmstage16", "mfywicmstage19i", "{=mfywicpl06}Well, come to think of it, I almost made a mistake.", null, null, 100, null);
            starter.AddDialogLine("mfywicmstage18", "mfywicmstage18", "mfywicenter", "{=mfywicst08}Okay, why not? I should get a chance to be with you too.", null, new ConversationSentence.OnConsequenceDelegate(SuccessStage1), 100, null);
            starter.AddDialogLine("mfywicmstage19", "mfywicmstage19", "mfywicenter", "{=mfywicst09}[if:convo_pondering]No, I won't do that. I don't want to make that kind of relationship.", null, new ConversationSentence.OnConsequenceDelegate(FailStage1), 100, null);
            starter.AddDialogLine("mfywicmstage19i", "mfywicmstage19i", "mfywicenter", "{=mfywicst21}Well... I see...", null, new ConversationSentence.OnConsequenceDelegate(FailStage1), 100, null);
        }

        private void WICComment05(CampaignGameStarter starter)
        {
            //거리 좁히기2
            starter.AddPlayerLine("mfywicmstage20", "mfywicmain", "mfywicmstage21", "{=mfywicpl07}Why don't we talk about the future together?", new ConversationSentence.OnConditionDelegate(CheckStage2), null, 100, null);
            // Stage-two talk follows the same pattern: CheckStage2 opens the normal path, and
            // CheckStage2Q opens the married path, which ends in FailStage2.
            starter.AddPlayerLine("mfywicmstage20q", "mfywicmain", "mfywicmstage20a", "{=mfywicpl07}Why don't we talk about the future together?", new ConversationSentence.OnConditionDelegate(CheckStage2Q), null, 100, null);
            starter.AddDialogLine("mfywicmstage21", "mfywicmstage21", "mfywicmstage22", "{=mfywicst10}[if:convo_thinking][ib:demure]I've thought about that, too.", null, null, 100, null);
            // After the NPC's opening line, the player waits through one of three lines with the
            // same text. CheckStage2F, CheckStage2P or CheckStage2S offers it and selects failure,
            // hesitation or success.
            starter.AddPlayerLine("mfywicmstage23", "mfywicmstage22", "mfywicmstage27", "{=mfywicpl08}(Waiting for an answer.)", new ConversationSentence.OnConditionDelegate(CheckStage2F), null, 100, null);
            starter.AddPlayerLine("mfywicmstage24", "mfywicmstage22", "mfywicmstage28", "{=mfywicpl08}(Waiting for an answer.)", new ConversationSentence.OnConditionDelegate(CheckStage2P), null, 100, null);
            starter.AddPlayerLine("mfywicmstage25", "mfywicmstage22", "mfywicmstage29", "{=mfywicpl08}(Waiting for an answer.)", new ConversationSentence.OnConditionDelegate(CheckStage2S), null, 100, null);
            starter.AddDialogLine("mfywicmstage20a", "mfywicmstage20a", "mfywicenter", "{=mfywicst32}[if:convo_thinking][ib:weary2]But you're already married to someone else. You know we can't go on like this.", null, new ConversationSentence.OnConsequenceDelegate(FailStage2), 100, null);
            starter.AddDialogLine("mfywicmstage27", "mfywicmstage27", "mfywicenter", "{=mfywicst11}I think we still need to get to know each other better. I hope you're not rushing into things.", null, new ConversationSentence.OnConsequenceDelegate(FailStage2), 100, null);
            // The hesitant reply applies no consequence and hands control to the mfywicperent
            // token instead of the greeting.
            starter.AddDialogLine("mfywicmstage28", "mfywicmstage28", "mfywicperent", "{=mfywicst12}I'm excited about the future with you, but I have some concerns that are holding me back. I'm not quite sure...", null, null, 100, null);
            // SuccessStage2 runs here, before the follow-up line that calls Dowry.
            starter.AddDialogLine("mfywicmstage29", "mfywicmstage29", "mfywicmstage30", "{=mfywicst13}[if:convo_bemused][ib:hip2]To be honest, I've been waiting for you to bring that up!", null, new ConversationSentence.OnConsequenceDelegate(SuccessStage2), 100, null);
            // Dowry runs only after the success line, so it follows SuccessStage2 in the same
            // exchange.
            starter.AddDialogLine("mfywicmstage30", "mfywicmstage30", "mfywicenter", "{=mfywicst14}I think weddings can be held in a castle, town, or village. We can have our ceremony wherever we choose.", null, new ConversationSentence.OnConsequenceDelegate(Dowry), 100, null);
            //결혼하는법
            starter.AddPlayerLine("mfywicmbutton", "mfywicmain", "close_window", "{=mfywicpl11}(Here I begin my wedding to her.)", new ConversationSentence.OnConditionDelegate(MarryButton0), new ConversationSentence.OnConsequenceDelegate(Marriage0), 102, new ConversationSentence.OnClickableConditionDelegate(SelectPosistion));
            // The two wedding buttons pair MarryButton0 with Marriage0 and MarryButton1 with
            // Marriage1. SelectPosistion decides whether the shown option can be clicked, and the
            // conversation closes once the consequence has run.
            starter.AddPlayerLine("mfywicmbutton", "mfywicmain", "close_window", "{=mfywicpl11}(Here I begin my wedding to her.)", new ConversationSentence.OnConditionDelegate(MarryButton1), new ConversationSentence.OnConsequenceDelegate(Marriage1), 102, new ConversationSentence.OnClickableConditionDelegate(SelectPosistion));
        }
    }
}
