/*
 * Registers three branching conversations with a CampaignGameStarter, one per method, each entered
 * from the mfywicmain token when WIC12_C1, WIC13_C1 or WIC14_C1 holds, and each ending either at
 * mfywicenter or at close_window. NPC replies that share an input token are ranked by priority, so
 * a conditioned line at 101 or 102 is tried before the unconditioned fallback at the default of
 * 100. Player choices pass WIC_Normal or WIC_Virile as clickable conditions, which enable or
 * disable an option without hiding it. The training branch also draws amounts from the class's
 * shared random field and stamps the shared times6 field with the current campaign time.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.Core;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
using static TaleWorlds.CampaignSystem.Conversation.ConversationSentence;
using TaleWorlds.Library;

namespace Women_In_Calradia
{
    internal partial class ZALVERO_WIC : CampaignBehaviorBase
    {

        /// <summary>
        /// Builds the branch opened by the WIC12_C1 player line. The reply token mfywic1201 holds
        /// two candidates: WIC12_C3 at priority 101 picks the short path to mfywic1208, and
        /// otherwise the unconditioned reply leads to the longer exchange through mfywic1203.
        /// </summary>
        void WICComment12(CampaignGameStarter starter)
        {//Blacksmith Comment : When the player talks to the blacksmith, the blacksmith offers the player a chance to take a rest.
            starter.AddPlayerLine("mfywic1200", "mfywicmain", "mfywic1201",//Back to comment table
                "{=mfywicpl57}Blacksmithing is always tough work.", WIC12_C1, null);
            starter.AddDialogLine("mfywic1202", "mfywic1201", "mfywic1203",
                "{=mfywicst58}I watched you sweat so hard. Let's take a break for a moment.", null, null);

            // Both player options from mfywic1203 are listed. This one is clickable only when
            // WIC_Normal allows it and carries no consequence of its own, so the outcome is left
            // to whichever NPC line is chosen at mfywic1207.
            starter.AddPlayerLine("mfywic1204", "mfywic1203", "mfywic1206",
                "{=mfywicpl58}But I still have stamina left for other tasks.",
                null, null, 100, WIC_Normal);
            // Declining ends at mfywicenter through WIC12_R1, the same consequence the NPC
            // fallback at mfywic1207 runs, so both exits share one result.
            starter.AddPlayerLine("mfywic1205", "mfywic1203", "mfywicenter",
                "{=mfywicpl59}You're right, I should get some sleep.", null, WIC12_R1);
            starter.AddDialogLine("mfywic1206", "mfywic1206", "mfywic1207",
                "{=mfywicst49}Well...", null, null);
            starter.AddDialogLine("mfywic1207", "mfywic1207", "mfywicenter",
                "{=mfywicst59}I hope you aren't overworked. I've prepared a place for you to rest.", null, WIC12_R1);

            // Priority 101 puts this line ahead of the unconditioned one above. When WIC12_C2
            // holds, the conversation closes and WIC12_R2 runs instead of WIC12_R1.
            starter.AddDialogLine("mfywic1207", "mfywic1207", "close_window",
                "{=mfywicst60}[if:malfoy_custom_face][ib:hip2]Then, please show me your ‘remaining stamina'...",
                WIC12_C2, WIC12_R2, 101);

            // Checked before the unconditioned reply to mfywic1201. If WIC12_C3 fails, the
            // conversation falls back to the break offer at mfywic1203.
            starter.AddDialogLine("mfywic1202", "mfywic1201", "mfywic1208",
                "{=mfywicst61}[if:malfoy_custom_face]Oh, are you lacking stamina? I think I can help you recover a bit.",
                WIC12_C3, null, 101);
            // Of the three options at mfywic1208, the WIC_Virile one leads to WIC12_R3 and the
            // WIC_Normal one to WIC12_R2, while the third has no clickable check and exits through
            // WIC12_R1.
            starter.AddPlayerLine("mfywic1209", "mfywic1208", "mfywic1212",
                "{=mfywicpl60}You're making too many demands on someone who's exhausted from work...",
                null, null, 100, WIC_Virile);
            starter.AddPlayerLine("mfywic1210", "mfywic1208", "mfywic1213",
                "{=mfywicpl61}Right, so I'd like you to fill a bit.",
                null, null, 100, WIC_Normal);
            starter.AddPlayerLine("mfywic1211", "mfywic1208", "mfywicenter",
                "{=mfywicpl62}No, I just need to get some sleep.",
                null, WIC12_R1);

            starter.AddDialogLine("mfywic1212", "mfywic1212", "close_window",
                "{=mfywicst62}[if:convo_relaxed_happy][ib:hip2]You'll have to use all your stamina on me!",
                null, WIC12_R3, 101);
            // This is the only line on mfywic1213 and has no condition, so reaching that token
            // always closes the window with WIC12_R2, the same result as the conditioned reply at
            // mfywic1207.
            starter.AddDialogLine("mfywic1213", "mfywic1213", "close_window",
                "{=mfywicst60}[if:malfoy_custom_face][ib:hip2]Then, please show me your ‘remaining stamina'...",
                null, WIC12_R2, 101);
        }

        /// <summary>
        /// Builds the branch opened by WIC13_C1 with the same shape as the previous method.
        /// WIC13_C3 at priority 101 routes the first reply to mfywic1308; otherwise the plain reply
        /// leads through mfywic1303 and mfywic1306 to a second priority choice at mfywic1307.
        /// </summary>
        void WICComment13(CampaignGameStarter starter)
        {//Ranger Comment : When the player talks to the ranger about food, the ranger offers the player a chance to go hunting.
            starter.AddPlayerLine("mfywic1300", "mfywicmain", "mfywic1301",
                "{=mfywicpl63}Our party is running low on food.", WIC13_C1, null);
            starter.AddDialogLine("mfywic1302", "mfywic1301", "mfywic1303",
                "{=mfywicst63}So should we hunt even the animals around us? I'm ready.", null, null);

            starter.AddPlayerLine("mfywic1304", "mfywic1303", "mfywic1306",
                "{=mfywicpl64}I'll tell the others that you and I are going hunting.",
                null, null, 100, WIC_Normal);
            // This option skips the NPC's follow-up lines and runs WIC13_R1 immediately.
            starter.AddPlayerLine("mfywic1305", "mfywic1303", "mfywicenter",
                "{=mfywicpl65}Let's take as many people as possible for the hunt.",
                null, WIC13_R1);
            starter.AddDialogLine("mfywic1306", "mfywic1306", "mfywic1307",
                "{=mfywicst49}Well...", null, null);
            starter.AddDialogLine("mfywic1307", "mfywic1307", "mfywicenter",
                "{=mfywicst64}The more people there are, the more food we can gather. It would be better if we leave together.",
                null, WIC13_R1);

            // Tried first at mfywic1307. If WIC13_C2 fails, the unconditioned line above returns
            // to mfywicenter with WIC13_R1.
            starter.AddDialogLine("mfywic1307", "mfywic1307", "close_window",
                "{=mfywicst65}I don't think there's a need to inform anyone else. I'll just quietly pack my equipment and come back here.",
                WIC13_C2, WIC13_R2, 101);

            starter.AddDialogLine("mfywic1302", "mfywic1301", "mfywic1308",
                "{=mfywicst66}[if:malfoy_custom_face]So, are we going hunting today too? Although it seems like I am the prey.",
                WIC13_C3, null, 101);
            starter.AddPlayerLine("mfywic1309", "mfywic1308", "mfywic1312",
                "{=mfywicpl66}There isn't much to hunt today... I'll have to focus on one.",
                null, null, 100, WIC_Virile);
            starter.AddPlayerLine("mfywic1310", "mfywic1308", "mfywic1313",
                "{=mfywicpl67}I think we should do that today too.",
                null, null, 100, WIC_Normal);
            // This option has no clickable check, so the player can always leave the mfywic1308
            // menu, even when WIC_Virile and WIC_Normal both disable the other two options.
            starter.AddPlayerLine("mfywic1311", "mfywic1308", "mfywicenter",
                "{=mfywicpl68}We'll soon be able to get food from the surrounding settlements.",
                null, WIC13_R1);

            starter.AddDialogLine("mfywic1312", "mfywic1312", "close_window",
                "{=mfywicst67}[if:convo_relaxed_happy][ib:hip2]It looks like you've already finished the hunt and it's time to enjoy it, but let's go hunting anyway.",
                null, WIC13_R3, 101);
            // Reuses the text id mfywicst65 from the earlier close line, so both routes show the
            // same localized sentence and both run WIC13_R2.
            starter.AddDialogLine("mfywic1313", "mfywic1313", "close_window",
                "{=mfywicst65}I don't think there's a need to inform anyone else. I'll just quietly pack my equipment and come back here.",
                null, WIC13_R2, 101);
        }

        /// <summary>
        /// Builds the training branch. The WIC14_C1 player line opens a menu of six weapon options,
        /// each gated by its own ZALVERO14_K check and each applying
        /// ZALVERO_Library.ZALVERO14_Result before moving to mfywic1411, where three NPC candidates
        /// are ranked by priority.
        /// </summary>
        void WICComment14(CampaignGameStarter starter)
        {//Combat Engineer Comment : The player can teach her weapon skills.


            starter.AddPlayerLine("mfywic1400", "mfywicmain", "mfywic1401",
                "{=mfywicpl69}I think you need weapons training.", WIC14_C1, null);
            starter.AddDialogLine("mfywic1402", "mfywic1401", "mfywic1403",
                "{=mfywicst68}What kind of training are you thinking about?", null, null);
            // Each skill option passes its own index from 1 to 6 together with a random amount.
            // Random.Next excludes its upper bound, so the amount falls between 10 and 29, for
            // example 10 or 29 but never 30. The clickable condition ZALVERO14_K1 decides whether this
            // skill can be chosen.
            starter.AddPlayerLine("mfywic1404", "mfywic1403", "mfywic1411",
                "{=mfywicsm55}One-Handed weapon", null,
                () => { ZALVERO_Library.ZALVERO14_Result(1, random.Next(10, 30)); },
                100, ZALVERO_Library.ZALVERO14_K1);
            // Follows the same pattern as the option above with index 2. The six options differ
            // only in index, text and clickable check, and all of them lead to mfywic1411.
            starter.AddPlayerLine("mfywic1405", "mfywic1403", "mfywic1411",
                "{=mfywicsm56}Two-Handed weapon", null,
                () => { ZALVERO_Library.ZALVERO14_Result(2, random.Next(10, 30)); },
                100, ZALVERO_Library.ZALVERO14_K2);
            starter.AddPlayerLine("mfywic1406", "mfywic1403", "mfywic1411",
                "{=mfywicsm57}Polearm", null,
                () => { ZALVERO_Library.ZALVERO14_Result(3, random.Next(10, 30)); },
                100, ZALVERO_Library.ZALVERO14_K3);
            starter.AddPlayerLine("mfywic1407", "mfywic1403", "mfywic1411",
                "{=mfywicsm58}Bow", null,
                () => { ZALVERO_Library.ZALVERO14_Result(4, random.Next(10, 30)); },
                100, ZALVERO_Library.ZALVERO14_K4);
            starter.AddPlayerLine("mfywic1408", "mfywic1403", "mfywic1411",
                "{=mfywicsm59}Crossbow", null,
                () => { ZALVERO_Library.ZALVERO14_Result(5, random.Next(10, 30)); },
                100, ZALVERO_Library.ZALVERO14_K5);
            starter.AddPlayerLine("mfywic1409", "mfywic1403", "mfywic1411",
                "{=mfywicsm60}Throwing", null,
                () => { ZALVERO_Library.ZALVERO14_Result(6, random.Next(10, 30)); },
                100, ZALVERO_Library.ZALVERO14_K6);
            // Leaving from the weapon menu goes to mfywicenter with no consequence, so times6 is
            // not updated on this path.
            starter.AddPlayerLine("mfywic1410", "mfywic1403", "mfywicenter",
                "{=mfywicpl70}That's all for today's training.", null, null);

            // This is the lowest-priority of the three lines on mfywic1411 and is used only when
            // neither WIC14_C3 (102) nor WIC14_C4 (101) holds. All three set times6 to
            // CampaignTime.Now, so the time is stamped after any weapon choice.
            starter.AddDialogLine("mfywic1411", "mfywic1411", "mfywicenter",
                "{=mfywicst69}Okay, I'll follow you as soon as you teach me.", null,
                () => { times6 = CampaignTime.Now; });

            // Example trace: if WIC14_C3 is false and WIC14_C4 is true, this line is picked and
            // the conversation continues to the extra-training prompt at mfywic1412.
            starter.AddDialogLine("mfywic1411", "mfywic1411", "mfywic1412",
                "{=mfywicst69}Okay, I'll follow you as soon as you teach me.", WIC14_C4,
                () => { times6 = CampaignTime.Now; }, 101);

            starter.AddPlayerLine("mfywic1413", "mfywic1412", "mfywic1415",
                "{=mfywicpl71}I'm thinking of doing some extra training today...",
                null, null, 100, WIC_Normal);
            starter.AddPlayerLine("mfywic1414", "mfywic1412", "mfywicenter",
                "{=mfywicpl70}That's all for today's training.",
                null, WIC14_R1);

            starter.AddDialogLine("mfywic1415", "mfywic1415", "mfywic1416",
                "{=mfywicst49}Well...", null, null);
            starter.AddDialogLine("mfywic1416", "mfywic1416", "mfywicenter",
                "{=mfywicst70}[if:convo_thinking][ib:confident2]If it's important training, I'll do it with other colleagues. I think special classes just for me are unfair.",
                null, WIC14_R1);


            // At mfywic1416, the WIC14_C2 check at 101 wins over the fallback above. When it
            // holds, the conversation closes with WIC14_R2; otherwise WIC14_R1 returns to
            // mfywicenter.
            starter.AddDialogLine("mfywic1416", "mfywic1416", "close_window",
                "{=mfywicst71}What kind of weapon needs extra training?",
                WIC14_C2, WIC14_R2, 101);

            // This has the highest priority on mfywic1411, so when WIC14_C3 holds it replaces both
            // other replies and opens the mfywic1417 menu.
            starter.AddDialogLine("mfywic1411", "mfywic1411", "mfywic1417",
                "{=mfywicst72}[if:malfoy_custom_face]Should I still train today on how to handle your special weapon?",
                WIC14_C3,
                () => { times6 = CampaignTime.Now; }, 102);

            starter.AddPlayerLine("mfywic1418", "mfywic1417", "mfywic1421",
                "{=mfywicpl72}Yes, it's going to be rough practice today.",
                null, null, 100, WIC_Virile);
            starter.AddPlayerLine("mfywic1419", "mfywic1417", "mfywic1422",
                "{=mfywicpl73}Special weapons should be handled carefully.",
                null, null, 100, WIC_Normal);
            starter.AddPlayerLine("mfywic1420", "mfywic1417", "mfywicenter",
                "{=mfywicpl70}That's all for today's training.",
                null, WIC14_R1);

            // The two close lines differ only in consequence: the WIC_Virile route ends with
            // WIC14_R3, and the WIC_Normal route ends with WIC14_R2, the same consequence as the
            // conditioned line at mfywic1416.
            starter.AddDialogLine("mfywic1423", "mfywic1421", "close_window",
                "{=mfywicst73}[if:convo_relaxed_happy][ib:hip2]Actually, I also thought I needed stronger and rougher training too.",
                null, WIC14_R3, 101);
            starter.AddDialogLine("mfywic1424", "mfywic1422", "close_window",
                "{=mfywicst74}[if:malfoy_custom_face][ib:hip2]I'll do that. I'll be the master of your special weapon...",
                null, WIC14_R2, 101);
        }
    }

}
