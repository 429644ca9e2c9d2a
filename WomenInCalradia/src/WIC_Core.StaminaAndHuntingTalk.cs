/*
 * Registers two conversation trees of the same shape on the campaign starter, both entered from
 * the "mfywicmain" state: a player opener, an NPC reply that picks one of two branches by
 * condition, and then player choices. Each choice either goes back to "mfywicenter" through an R1
 * consequence or moves to an ending that runs R2 or R3. Endings come in pairs split by a mission
 * check, ending at "close_window" or continuing at "mfycloseid". States link only through matching
 * output and input token strings, so renaming a token cuts the path.
 */
using Helpers;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Builds the stamina tree. Several NPC lines can share an input state, and the one with
        /// the higher priority whose condition passes is used. The unconditional priority 100 lines
        /// are therefore fallbacks, and the 101 and 102 lines override them when their conditions
        /// hold.
        /// </summary>
        private void WICComment12(CampaignGameStarter starter)
        {
            // The player is offered this opener only while WIC12_C1 passes, and it leads to state
            // "mfywic1201".
            starter.AddPlayerLine("mfywic1200", "mfywicmain", "mfywic1201", "{=mfywicpl57}Blacksmith work is always hard work.", new ConversationSentence.OnConditionDelegate(WIC12_C1), null, 100, null);
            // Fallback reply with no condition, used only when the priority 101 reply below
            // (WIC12_C3) fails.
            starter.AddDialogLine("mfywic1202", "mfywic1201", "mfywic1203", "{=mfywicst58}I watched you sweat so hard. Let's take a break for a moment.", null, null, 100, null);
            // The last argument, WIC_Normal, is the clickable condition that decides whether the
            // player may pick this option.
            starter.AddPlayerLine("mfywic1204", "mfywic1203", "mfywic1206", "{=mfywicpl58}But I have remaining stamina to use in other areas.", null, null, 100, WIC_Normal);
            // Leaves the tree for "mfywicenter" after WIC12_R1 runs.
            starter.AddPlayerLine("mfywic1205", "mfywic1203", "mfywicenter", "{=mfywicpl59}You're right, I need to get some sleep.", null, WIC12_R1, 100, null);
            starter.AddDialogLine("mfywic1206", "mfywic1206", "mfywic1207", "{=mfywicst49}[if:convo_bemused]Well...", null, null, 100, null);
            // Priority 100 fallback at "mfywic1207". If WIC12_C2ISM (priority 102) or WIC12_C2
            // (priority 101) passes, that line is used instead, and WIC12_R2 runs in place of
            // WIC12_R1.
            starter.AddDialogLine("mfywic1207", "mfywic1207", "mfywicenter", "{=mfywicst59}I hope you aren't overworked. I prepared a space for you to rest over there.", null, WIC12_R1, 100, null);
            starter.AddDialogLine("mfywic1207", "mfywic1207", "close_window", "{=mfywicst60}[if:quadeno_custom_face][ib:hip2]Then, please show me your ‘remaining stamina’...", new ConversationSentence.OnConditionDelegate(WIC12_C2), new ConversationSentence.OnConsequenceDelegate(WIC12_R2), 101, null);
            // Same text as the line above, but it continues at "mfycloseid". Its priority of 102
            // means it is checked before the close_window variant.
            starter.AddDialogLine("mfywic1207", "mfywic1207", "mfycloseid", "{=mfywicst60}[if:quadeno_custom_face][ib:hip2]Then, please show me your ‘remaining stamina’...", new ConversationSentence.OnConditionDelegate(WIC12_C2ISM), new ConversationSentence.OnConsequenceDelegate(WIC12_R2), 102, null);
            // Overrides the fallback reply at "mfywic1201": when WIC12_C3 holds, the player gets
            // the "mfywic1208" choices instead of the "mfywic1203" ones.
            starter.AddDialogLine("mfywic1202", "mfywic1201", "mfywic1208", "{=mfywicst61}[if:quadeno_custom_face]Oh, are you lacking stamina? I think I can recover it for you a little bit.", new ConversationSentence.OnConditionDelegate(WIC12_C3), null, 101, null);
            // Gated by WIC_Virile, while the next option is gated by WIC_Normal, so each can be
            // clickable on its own.
            starter.AddPlayerLine("mfywic1209", "mfywic1208", "mfywic1212", "{=mfywicpl60}You're making excessive demands on someone who is tired from work...", null, null, 100, WIC_Virile);
            starter.AddPlayerLine("mfywic1210", "mfywic1208", "mfywic1213", "{=mfywicpl61}Right, so I'd like you to fill it in a bit.", null, null, 100, WIC_Normal);
            starter.AddPlayerLine("mfywic1211", "mfywic1208", "mfywicenter", "{=mfywicpl62}No, I just need to get some sleep.", null, WIC12_R1, 100, null);
            // Each of "mfywic1212" and "mfywic1213" has two endings. The WIC_CloseNOTMission one
            // at 101 closes the window, and the WIC_CloseISMission one at 102 goes to
            // "mfycloseid". Both endings of a state run the same consequence: WIC12_R3 for 1212
            // and WIC12_R2 for 1213.
            starter.AddDialogLine("mfywic1212", "mfywic1212", "close_window", "{=mfywicst62}[if:convo_relaxed_happy][ib:hip2]You'll have to use all your stamina to me!", new ConversationSentence.OnConditionDelegate(WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(WIC12_R3), 101, null);
            starter.AddDialogLine("mfywic1213", "mfywic1213", "close_window", "{=mfywicst60}[if:quadeno_custom_face][ib:hip2]Then, please show me your ‘remaining stamina’...", new ConversationSentence.OnConditionDelegate(WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(WIC12_R2), 101, null);
            starter.AddDialogLine("mfywic1212", "mfywic1212", "mfycloseid", "{=mfywicst62}[if:convo_relaxed_happy][ib:hip2]You'll have to use all your stamina to me!", new ConversationSentence.OnConditionDelegate(WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(WIC12_R3), 102, null);
            starter.AddDialogLine("mfywic1213", "mfywic1213", "mfycloseid", "{=mfywicst60}[if:quadeno_custom_face][ib:hip2]Then, please show me your ‘remaining stamina’...", new ConversationSentence.OnConditionDelegate(WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(WIC12_R2), 102, null);
        }

        /// <summary>
        /// Builds the hunting tree with the same token layout and priorities as WICComment12, using
        /// WIC13 conditions and consequences and 13xx tokens.
        /// </summary>
        private void WICComment13(CampaignGameStarter starter)
        {
            // Offered from "mfywicmain" only while WIC13_C1 passes.
            starter.AddPlayerLine("mfywic1300", "mfywicmain", "mfywic1301", "{=mfywicpl63}Our party is running out of food.", new ConversationSentence.OnConditionDelegate(WIC13_C1), null, 100, null);
            // Fallback reply, used when WIC13_C3 on the priority 101 line fails.
            starter.AddDialogLine("mfywic1302", "mfywic1301", "mfywic1303", "{=mfywicst63}So should we hunt even the animals around us? I'm ready.", null, null, 100, null);
            starter.AddPlayerLine("mfywic1304", "mfywic1303", "mfywic1306", "{=mfywicpl64}I'll tell the others that you and I are going hunting.", null, null, 100, WIC_Normal);
            // Returns to "mfywicenter" through WIC13_R1.
            starter.AddPlayerLine("mfywic1305", "mfywic1303", "mfywicenter", "{=mfywicpl65}Let's take as many people as possible for the hunt.", null, WIC13_R1, 100, null);
            starter.AddDialogLine("mfywic1306", "mfywic1306", "mfywic1307", "{=mfywicst49}[if:convo_bemused]Well...", null, null, 100, null);
            // Fallback at "mfywic1307" that runs WIC13_R1. The two lines below take over when
            // WIC13_C2ISM or WIC13_C2 passes, and run WIC13_R2.
            starter.AddDialogLine("mfywic1307", "mfywic1307", "mfywicenter", "{=mfywicst64}The more people there are, the more food we can get. It would be better if we leave together with others.", null, WIC13_R1, 100, null);
            starter.AddDialogLine("mfywic1307", "mfywic1307", "close_window", "{=mfywicst65}I don't think there's a need to tell other people. I'll just quietly pack up my equipment and come back here.", new ConversationSentence.OnConditionDelegate(WIC13_C2), new ConversationSentence.OnConsequenceDelegate(WIC13_R2), 101, null);
            starter.AddDialogLine("mfywic1307", "mfywic1307", "mfycloseid", "{=mfywicst65}I don't think there's a need to tell other people. I'll just quietly pack up my equipment and come back here.", new ConversationSentence.OnConditionDelegate(WIC13_C2ISM), new ConversationSentence.OnConsequenceDelegate(WIC13_R2), 102, null);
            // When WIC13_C3 holds, this line outranks the fallback and sends the player to the
            // "mfywic1308" choices.
            starter.AddDialogLine("mfywic1302", "mfywic1301", "mfywic1308", "{=mfywicst66}[if:quadeno_custom_face]So, are we going hunting today too? Although it seems like I am the prey.", new ConversationSentence.OnConditionDelegate(WIC13_C3), null, 101, null);
            // Only the "mfywic1309" and "mfywic1310" choices carry clickable gates. The
            // "mfywicenter" exit has none.
            starter.AddPlayerLine("mfywic1309", "mfywic1308", "mfywic1312", "{=mfywicpl66}There isn't much to hunt today... I'll have to focus on one.", null, null, 100, WIC_Virile);
            starter.AddPlayerLine("mfywic1310", "mfywic1308", "mfywic1313", "{=mfywicpl67}I think we should do that today too.", null, null, 100, WIC_Normal);
            starter.AddPlayerLine("mfywic1311", "mfywic1308", "mfywicenter", "{=mfywicpl68}We'll soon be able to get food from the surrounding settlements.", null, WIC13_R1, 100, null);
            // Endings work as in the stamina tree: 1312 runs WIC13_R3 and 1313 runs WIC13_R2. The
            // mission check picks close_window at 101 or "mfycloseid" at 102.
            starter.AddDialogLine("mfywic1312", "mfywic1312", "close_window", "{=mfywicst67}[if:convo_relaxed_happy][ib:hip2]It looks like you've already finished the hunt and it's time to enjoy it, but let's go hunting anyway.", new ConversationSentence.OnConditionDelegate(WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(WIC13_R3), 101, null);
            starter.AddDialogLine("mfywic1313", "mfywic1313", "close_window", "{=mfywicst65}I don't think there's a need to tell other people. I'll just quietly pack up my equipment and come back here.", new ConversationSentence.OnConditionDelegate(WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(WIC13_R2), 101, null);
            starter.AddDialogLine("mfywic1312", "mfywic1312", "mfycloseid", "{=mfywicst67}[if:convo_relaxed_happy][ib:hip2]It looks like you've already finished the hunt and it's time to enjoy it, but let's go hunting anyway.", new ConversationSentence.OnConditionDelegate(WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(WIC13_R3), 102, null);
            starter.AddDialogLine("mfywic1313", "mfywic1313", "mfycloseid", "{=mfywicst65}I don't think there's a need to tell other people. I'll just quietly pack up my equipment and come back here.", new ConversationSentence.OnConditionDelegate(WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(WIC13_R2), 102, null);
        }
    }
}
