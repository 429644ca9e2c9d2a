/*
 * Registers conversation lines for ending a relationship, restoring affection, an NPC-initiated
 * confession, and wound talks where the player or the NPC is injured. Each line links an input
 * token to an output token, so the lines form a graph that starts at mfywicmain or mfywicenter and
 * mostly returns to mfywicenter, otherwise ending at close_window or mfycloseid. Callbacks such as
 * begg, divorce and the WIC10_/WIC11_ methods decide gating, side effects and branches. Where
 * several NPC lines share an input token, the highest-priority one whose condition passes is
 * spoken, so the 101, 102 and 103 lines override the priority-100 defaults.
 */
using Helpers;
using SandBox;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using static TaleWorlds.CampaignSystem.CampaignBehaviorBase;
namespace Women_In_Calradia
{
    public partial class WIC_Core
    {
        //8
        private void WICComment08(CampaignGameStarter starter)
        {
            // The breakup option is registered twice under the same id, once with IsStage1de and
            // once with IsStage2de as its condition, so it is offered when either check passes;
            // both lead to the same NPC reaction at mfywic0801.
            starter.AddPlayerLine("mfywic0800", "mfywicmain", "mfywic0801", "{=mfywicpl39}I think we should end this relationship.", new ConversationSentence.OnConditionDelegate(this.IsStage1de), null, 100, null);
            starter.AddPlayerLine("mfywic0800", "mfywicmain", "mfywic0801", "{=mfywicpl39}I think we should end this relationship.", new ConversationSentence.OnConditionDelegate(this.IsStage2de), null, 100, null);
            // Two NPC reactions share mfywic0801: the unconditioned one at priority 100 is the
            // fallback, and the pleading line at 101 replaces it whenever begg returns true.
            starter.AddDialogLine("mfywic0802", "mfywic0801", "mfywic0802", "{=mfywicst37}[if:convo_thinking][ib:demure]Um, do you really think we should end our relationship?", null, null, 100, null);
            starter.AddDialogLine("mfywic0802", "mfywic0801", "mfywic0802", "{=mfywicst38}[if:convo_thinking][ib:nervous2]Are you serious about what you say? I'll do better, so I hope you'll change your mind...", new ConversationSentence.OnConditionDelegate(this.begg), null, 101, null);

            // Only this confirmation runs divorce, as the player chooses it; the NPC's parting
            // reply at mfywic0805 comes after and runs no consequence of its own.
            starter.AddPlayerLine("mfywic0803", "mfywic0802", "mfywic0805", "{=mfywicpl40}This is the conclusion I came to after thinking about it.", null, new ConversationSentence.OnConsequenceDelegate(this.divorce), 100, null);
            // Backing out runs no consequence, and the NPC's reply at mfywic0806 returns the talk
            // to mfywicenter.
            starter.AddPlayerLine("mfywic0804", "mfywic0802", "mfywic0806", "{=mfywicpl41}Nevermind, I wonder what happened to me for a moment.", null, null, 100, null);

            // With begg false the NPC accepts and the talk continues at mfywicenter; with begg
            // true the priority-101 plea is chosen, and its close_window output ends the
            // conversation instead.
            starter.AddDialogLine("mfywic0805", "mfywic0805", "mfywicenter", "{=mfywicst39}It's unfortunate, but I think this is the limit of our relationship.", null, null, 100, null);
            starter.AddDialogLine("mfywic0805", "mfywic0805", "close_window", "{=mfywicst40}Oh no! Don't leave me...", new ConversationSentence.OnConditionDelegate(this.begg), null, 101, null);

            starter.AddDialogLine("mfywic0806", "mfywic0806", "mfywicenter", "{=mfywicst41}[if:convo_pondering][ib:hip2]I was surprised. I hope you won't do that again next time.", null, null, 100, null);
            
            //애정 회복
            starter.AddPlayerLine("mfywic0810", "mfywicmain", "mfywic0811", "{=mfywicpl42}Will we ever get along again like we used to?", new ConversationSentence.OnConditionDelegate(this.restoreF), null, 100, null);
            // restoreF and restoreS send the same question to different NPC answers, mfywic0811
            // (refusal) or mfywic0812 (reluctant acceptance), so the outcome is fixed by these
            // conditions rather than by a player choice.
            starter.AddPlayerLine("mfywic0810", "mfywicmain", "mfywic0812", "{=mfywicpl42}Will we ever get along again like we used to?", new ConversationSentence.OnConditionDelegate(this.restoreS), null, 100, null);
            // reFresult and reSresult run with their respective answers, letting refusal and
            // acceptance apply different results before both return to mfywicenter.
            starter.AddDialogLine("mfywic0813", "mfywic0811", "mfywicenter", "{=mfywicst42}[if:convo_thinking][ib:weary2]I don't think so. Please leave me alone for now.", null, new ConversationSentence.OnConsequenceDelegate(this.reFresult), 100, null);
            starter.AddDialogLine("mfywic0814", "mfywic0812", "mfywicenter", "{=mfywicst43}[if:convo_thinking]... all right. But I don't want to get hurt again.", null, new ConversationSentence.OnConsequenceDelegate(this.reSresult), 100, null);

        }
        //9
        private void WICComment09(CampaignGameStarter starter)
        {
            // An NPC-initiated confession hooked onto mfywicenter, the token most branches here
            // return to; priority 103 is the highest used in these methods, so when shecomefirst
            // holds it outranks lower-priority NPC lines on that token and can cut in after
            // another topic ends.
            starter.AddDialogLine("mfywic0900", "mfywicenter", "mfywic0900", "{=mfywicst44}[if:convo_pondering][ib:demure2]... Captain, I have something to tell you.", new ConversationSentence.OnConditionDelegate(this.shecomefirst), null, 103, null);
            starter.AddDialogLine("mfywic0901", "mfywic0900", "mfywic0901", "{=mfywicst45}I was thinking that I wanted to get closer to the captain. If you don't mind, with me...", null, null, 100, null);

            // The player's answer to the confession is the only decision point: accept or refuse
            // runs on selection, and both NPC replies then return to mfywicenter without further
            // consequences.
            starter.AddPlayerLine("mfywic0902", "mfywic0901", "mfywic0904", "{=mfywicpl43}Actually, I think the same thing.", null, new ConversationSentence.OnConsequenceDelegate(this.accept), 100, null);
            starter.AddPlayerLine("mfywic0903", "mfywic0901", "mfywic0905", "{=mfywicpl44}That won't do.", null, new ConversationSentence.OnConsequenceDelegate(this.refuse), 100, null);

            starter.AddDialogLine("mfywic0904", "mfywic0904", "mfywicenter", "{=mfywicst46}[if:convo_bemused]I will definitely become a person worthy of you, Captain.", null, null, 100, null);
            starter.AddDialogLine("mfywic0905", "mfywic0905", "mfywicenter", "{=mfywicst47}Oh... I'm sorry that I acted out of line.", null, null, 100, null);
        }
        //10
        private void WICComment10(CampaignGameStarter starter)
        {
            // 10-1
            starter.AddPlayerLine("mfywic1000", "mfywicmain", "mfywic1001", "{=mfywicpl45}I was injured in a recent battle.", new ConversationSentence.OnConditionDelegate(this.WIC10_C1), null, 100, null);
            // The NPC's first reply to the player's injury is this priority-100 default at
            // mfywic1001; the 10-2 line registered under the same id at priority 101 replaces it
            // when WIC10_C3 holds, moving the talk to the follow-up choices at mfywic1008 instead
            // of mfywic1003.
            starter.AddDialogLine("mfywic1002", "mfywic1001", "mfywic1003", "{=mfywicst48}[if:convo_confused_normal]You have a wound. If you use this herb, you will get better quickly.", null, null, 100, null);
            // WIC_Normal is a clickable condition, so the option is listed but can be disabled
            // rather than hidden; it has no consequence and only leads to the NPC's answer at
            // mfywic1006.
            starter.AddPlayerLine("mfywic1004", "mfywic1003", "mfywic1006", "{=mfywicpl46}I think I'll get better faster if you treat me yourself.", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_Normal));
            // Taking the herb ends the topic through WIC10_R1; the refusal reply at mfywic1007
            // runs the same consequence, so declining and being declined give the same result.
            starter.AddPlayerLine("mfywic1005", "mfywic1003", "mfywicenter", "{=mfywicpl47}That might be useful.", null, new ConversationSentence.OnConsequenceDelegate(this.WIC10_R1), 100, null);
            starter.AddDialogLine("mfywic1006", "mfywic1006", "mfywic1007", "{=mfywicst49}[if:convo_bemused]Well...", null, null, 100, null);
            // Three replies compete at mfywic1007: this priority-100 refusal is the fallback, the
            // WIC10_C2 line at 101 closes the window, and the WIC10_C2ISM line at 102 is preferred
            // over both and exits through mfycloseid; the two accepting lines share WIC10_R2 and
            // differ only in that output token.
            starter.AddDialogLine("mfywic1007", "mfywic1007", "mfywicenter", "{=mfywicst50}I don't think it's that serious of a wound. I don't think nursing is necessary.", null, new ConversationSentence.OnConsequenceDelegate(this.WIC10_R1), 100, null);
            starter.AddDialogLine("mfywic1007", "mfywic1007", "close_window", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", new ConversationSentence.OnConditionDelegate(this.WIC10_C2), new ConversationSentence.OnConsequenceDelegate(this.WIC10_R2), 101, null);
            starter.AddDialogLine("mfywic1007", "mfywic1007", "mfycloseid", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", new ConversationSentence.OnConditionDelegate(this.WIC10_C2ISM), new ConversationSentence.OnConsequenceDelegate(this.WIC10_R2), 102, null);

            // 10-2
            starter.AddDialogLine("mfywic1002", "mfywic1001", "mfywic1008", "{=mfywicst52}[if:malfoy_custom_face]Do you need my treatment today as well?", new ConversationSentence.OnConditionDelegate(this.WIC10_C3), null, 101, null);
            // Of the three follow-ups, the WIC_Virile option leads to mfywic1012 and WIC10_R3, the
            // WIC_Normal option to mfywic1013 and WIC10_R2, and the herb option back to
            // mfywicenter with WIC10_R1.
            starter.AddPlayerLine("mfywic1009", "mfywic1008", "mfywic1012", "{=mfywicpl48}I need more treatment time than last.", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_Virile));
            starter.AddPlayerLine("mfywic1010", "mfywic1008", "mfywic1013", "{=mfywicpl49}I was able to recover faster because you treated me yourself.", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_Normal));
            starter.AddPlayerLine("mfywic1011", "mfywic1008", "mfywicenter", "{=mfywicpl50}Now that I think about it, I think all I need is some simple herbs.", null, new ConversationSentence.OnConsequenceDelegate(this.WIC10_R1), 100, null);
            // Each reply is registered twice with the same text and consequence:
            // WIC_CloseNOTMission selects the close_window exit at 101, and WIC_CloseISMission
            // selects mfycloseid at 102, which wins if both conditions pass.
            starter.AddDialogLine("mfywic1012", "mfywic1012", "close_window", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.WIC10_R3), 101, null);
            starter.AddDialogLine("mfywic1013", "mfywic1013", "close_window", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.WIC10_R2), 101, null);
            starter.AddDialogLine("mfywic1012", "mfywic1012", "mfycloseid", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.WIC10_R3), 102, null);
            starter.AddDialogLine("mfywic1013", "mfywic1013", "mfycloseid", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.WIC10_R2), 102, null);
        }
        //11
        private void WICComment11(CampaignGameStarter starter)
        {
            // 11-1
            starter.AddPlayerLine("mfywic1100", "mfywicmain", "mfywic1101", "{=mfywicpl51}You seem to be injured.", new ConversationSentence.OnConditionDelegate(this.WIC11_C1), null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC11_C4));
            // The mirror case where the NPC is injured: the player option at mfywic1100 is gated
            // by WIC11_C1 and made clickable by WIC11_C4, and this priority-100 reply is
            // overridden by the 11-2 line on the same token at 101 when WIC11_C3 holds.
            starter.AddDialogLine("mfywic1102", "mfywic1101", "mfywic1103", "{=mfywicst53}[if:convo_thinking][ib:weary2]It's because of recent events. If I take time to rest, I will recover.", null, null, 100, null);
            // Asking to look needs WIC_Normal to be clickable and runs no consequence; the NPC's
            // reply at mfywic1106 decides the result.
            starter.AddPlayerLine("mfywic1104", "mfywic1103", "mfywic1106", "{=mfywicpl52}Can I take a look for myself?", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_Normal));
            // Leaving her to rest applies WIC11_R1, the same consequence as the fallback refusal
            // at mfywic1106 and the rest option in 11-2.
            starter.AddPlayerLine("mfywic1105", "mfywic1103", "mfywicenter", "{=mfywicpl53}Well then, rest well for next time.", null, new ConversationSentence.OnConsequenceDelegate(this.WIC11_R1), 100, null);
            starter.AddDialogLine("mfywic1106", "mfywic1106", "mfywicenter", "{=mfywicst54}Oh, you don't have to worry so much. It's not that serious.", null, new ConversationSentence.OnConsequenceDelegate(this.WIC11_R1), 100, null);
            // As in 10-1, the WIC11_C2 line at 101 ends with close_window and the WIC11_C2ISM line
            // at 102 ends with mfycloseid; both run WIC11_R2, and if neither condition passes the
            // priority-100 reply above returns to mfywicenter with WIC11_R1.
            starter.AddDialogLine("mfywic1106", "mfywic1106", "close_window", "{=mfywicst55}[if:convo_bemused][ib:weary2]Okay, then I'll stop by your place today.", new ConversationSentence.OnConditionDelegate(this.WIC11_C2), new ConversationSentence.OnConsequenceDelegate(this.WIC11_R2), 101, null);
            starter.AddDialogLine("mfywic1106", "mfywic1106", "mfycloseid", "{=mfywicst55}[if:convo_bemused][ib:weary2]Okay, then I'll stop by your place today.", new ConversationSentence.OnConditionDelegate(this.WIC11_C2ISM), new ConversationSentence.OnConsequenceDelegate(this.WIC11_R2), 102, null);
        
            // 11-2
            starter.AddDialogLine("mfywic1102", "mfywic1101", "mfywic1108", "{=mfywicst56}[if:malfoy_custom_face][ib:weary2]Last time, the treatment was too rough. Can I ask you to be more comfortable today than last time?", new ConversationSentence.OnConditionDelegate(this.WIC11_C3), null, 101, null);
            // The 11-2 answers mirror 10-2: WIC_Virile leads to mfywic1112 and WIC11_R3,
            // WIC_Normal to mfywic1113 and WIC11_R2, and the last option ends the topic with
            // WIC11_R1.
            starter.AddPlayerLine("mfywic1109", "mfywic1108", "mfywic1112", "{=mfywicpl54}No, In cases like this, more rigorous treatment is needed.", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_Virile));
            starter.AddPlayerLine("mfywic1110", "mfywic1108", "mfywic1113", "{=mfywicpl55}Whatever you want.", null, null, 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_Normal));
            starter.AddPlayerLine("mfywic1111", "mfywic1108", "mfywicenter", "{=mfywicpl56}I think it would be better for you to just rest by yourself today.", null, new ConversationSentence.OnConsequenceDelegate(this.WIC11_R1), 100, null);
            // Each 11-2 reply exists in a close_window form gated by WIC_CloseNOTMission at 101
            // and an mfycloseid form gated by WIC_CloseISMission at 102, with the same consequence
            // in both forms.
            starter.AddDialogLine("mfywic1112", "mfywic1112", "close_window", "{=mfywicst57}[if:convo_confused_normal][ib:weary2]Oh, please don't do that.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.WIC11_R3), 101, null);
            starter.AddDialogLine("mfywic1113", "mfywic1113", "close_window", "{=mfywicst55}[if:convo_bemused][ib:weary2]Okay, then I'll stop by your place today.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.WIC11_R2), 101, null);
            starter.AddDialogLine("mfywic1112", "mfywic1112", "mfycloseid", "{=mfywicst57}[if:convo_confused_normal][ib:weary2]Oh, please don't do that.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.WIC11_R3), 102, null);
            starter.AddDialogLine("mfywic1113", "mfywic1113", "mfycloseid", "{=mfywicst55}[if:convo_bemused][ib:weary2]Okay, then I'll stop by your place today.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.WIC11_R2), 102, null);
        }
    }
}
