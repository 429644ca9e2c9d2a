/*
 * Registers four groups of conversation lines: ending or mending a relationship, a companion's
 * confession, and two wound-treatment exchanges, one where the player is hurt and one where she
 * is. Each method chains lines by matching one line's output token to the next line's input token,
 * so player options and companion replies alternate. Condition delegates decide which lines may
 * appear, and consequence delegates run when a line is spoken. Lines sharing an input token are
 * tried in priority order, so a conditional variant at 101 or 103 takes over from the plain line
 * at 100 whenever its condition holds.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;

namespace Women_In_Calradia
{
	partial class ZALVERO_WIC : CampaignBehaviorBase
	{
		/// <summary>
		/// The breakup request and the reconciliation request both hang off the mfywicmain menu
		/// token.
		/// </summary>
		private void WICComment08(CampaignGameStarter starter)
        {
			// The same option is registered twice under one id so that it is offered when either
			// stage condition holds.
			starter.AddPlayerLine("mfywic0800", "mfywicmain", "mfywic0801", "{=mfywicpl39}I think we need to end this relationship.", () => IsStage1de(), null, 100);
			starter.AddPlayerLine("mfywic0800", "mfywicmain", "mfywic0801", "{=mfywicpl39}I think we need to end this relationship.", () => IsStage2de(), null, 100);

			starter.AddDialogLine("mfywic0802", "mfywic0801", "mfywic0802", "{=mfywicst37}[if:convo_thinking][ib:demure]Um, do you really think we should end our relationship?", null, null, 100);
			// When begg() holds, this pleading reply at priority 101 is used instead of the plain
			// one above.
			starter.AddDialogLine("mfywic0802", "mfywic0801", "mfywic0802", "{=mfywicst38}[if:convo_thinking][ib:nervous2]Are you serious about that? I'll do better, so I hope you'll reconsider...", () => begg(), null, 101);
			// divorce() runs as soon as the player confirms, before her answer is shown, so both
			// replies below follow an already applied breakup.
			starter.AddPlayerLine("mfywic0803", "mfywic0802", "mfywic0805", "{=mfywicpl40}This is the conclusion I've come to after thinking it over.", null, () => divorce(), 100, null, null);
			// Backing out runs no consequence, so nothing changes.
			starter.AddPlayerLine("mfywic0804", "mfywic0802", "mfywic0806", "{=mfywicpl41}Nevermind, I'm just wondering what happened to me for a moment.", null, null, 100, null, null);

			starter.AddDialogLine("mfywic0805", "mfywic0805", "mfywicenter", "{=mfywicst39}It's unfortunate, but I guess this is the limit of our relationship.", null, null, 100);
			// This reply also depends on begg() and sends the conversation to close_window rather
			// than back to mfywicenter.
			starter.AddDialogLine("mfywic0805", "mfywic0805", "close_window", "{=mfywicst40}Oh no! Please don't leave me...", () => begg(), null, 101);

			starter.AddDialogLine("mfywic0806", "mfywic0806", "mfywicenter", "{=mfywicst41}[if:convo_pondering][ib:hip2]I was surprised. I hope you won't do that again next time.", null, null, 100);

            // The two variants lead to different replies: restoreF() leads to a refusal that runs
            // reFresult(), and restoreS() leads to an acceptance that runs reSresult().
            starter.AddPlayerLine("mfywic0810", "mfywicmain", "mfywic0811", "{=mfywicpl42}Can we get along like we used to?", () => restoreF(), null, 100);
            starter.AddPlayerLine("mfywic0810", "mfywicmain", "mfywic0812", "{=mfywicpl42}Can we get along like we used to?", () => restoreS(), null, 100);

			starter.AddDialogLine("mfywic0813", "mfywic0811", "mfywicenter", "{=mfywicst42}[if:convo_thinking][ib:weary2]I don't think that's right. Just leave me alone for now.", null, () => reFresult(), 100);
			starter.AddDialogLine("mfywic0814", "mfywic0812", "mfywicenter", "{=mfywicst43}[if:convo_thinking]... All right. But I don't want to get hurt again.", null, () => reSresult(), 100);
		}
        private void WICComment09(CampaignGameStarter starter)
        {
            // At priority 103 this line is tried ahead of lower-priority lines on mfywicenter, so
            // once shecomefirst() holds she opens with the confession.
            starter.AddDialogLine("mfywic0900", "mfywicenter", "mfywic0900", "{=mfywicst44}[if:convo_pondering][ib:demure2]... Captain, I have something to share with you.", () => shecomefirst(), null, 103);

			starter.AddDialogLine("mfywic0901", "mfywic0900", "mfywic0901", "{=mfywicst45}I was thinking that I want to get closer to you, Captain. If that's okay with you...", null, null, 100);

			// Either answer ends at mfywicenter, and only the consequence differs: accept() or
			// refuse().
			starter.AddPlayerLine("mfywic0902", "mfywic0901", "mfywic0904", "{=mfywicpl43}I feel the same way.", null, () => accept(), 100);
			starter.AddPlayerLine("mfywic0903", "mfywic0901", "mfywic0905", "{=mfywicpl44}That proposal is not acceptable.", null, () => refuse(), 100);

			starter.AddDialogLine("mfywic0904", "mfywic0904", "mfywicenter", "{=mfywicst46}[if:convo_bemused]I promise I will become someone worthy of you, Captain.", null, null, 100);

			starter.AddDialogLine("mfywic0905", "mfywic0905", "mfywicenter", "{=mfywicst47}Oh... I'm sorry...", null, null, 100);
		}
		private void WICComment10(CampaignGameStarter starter)
		{
			#region WIC10
			// WIC10_C1() gates the option that starts the wounded-player exchange.
			starter.AddPlayerLine("mfywic1000", "mfywicmain", "mfywic1001", "{=mfywicpl45}I was injured in a recent battle.", () => WIC10_C1(), null, 100, null, null);

			starter.AddDialogLine("mfywic1002", "mfywic1001", "mfywic1003", "{=mfywicst48}[if:convo_thinking][ib:demure]You have a wound. If you use this herb, it will help you heal quickly.", null, null, 100);

			// WIC_Normal is passed as the clickable condition, so this option can be listed but
			// only chosen when that check allows it.
			starter.AddPlayerLine("mfywic1004", "mfywic1003", "mfywic1006", "{=mfywicpl46}I think I'll recover faster if you treat me yourself.", null, null, 100, WIC_Normal);
			starter.AddPlayerLine("mfywic1005", "mfywic1003", "mfywicenter", "{=mfywicpl47}That might be helpful.", null, () => WIC10_R1(), 100, null, null);
			starter.AddDialogLine("mfywic1006", "mfywic1006", "mfywic1007", "{=mfywicst49}Well...", null, null, 100);
			// The companion declines the treatment, and WIC10_R1() runs, the same effect as
			// choosing the herb.
			starter.AddDialogLine("mfywic1007", "mfywic1007", "mfywicenter", "{=mfywicst50}I don't think it's that serious of a wound. I don't think nursing is necessary.", null, () => WIC10_R1(), 100);
			// At priority 101, when WIC10_C2() holds she agrees instead, WIC10_R2() runs, and the
			// conversation closes.
			starter.AddDialogLine("mfywic1007", "mfywic1007", "close_window", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", () => WIC10_C2(), () => WIC10_R2(), 101);

			// For the same input token, WIC10_C3() at priority 101 swaps the first-time herb offer
			// for the returning-treatment branch.
			starter.AddDialogLine("mfywic1002", "mfywic1001", "mfywic1008", "{=mfywicst52}[if:quadeno_custom_face]Do you need my treatment today as well?", () => WIC10_C3(), null, 101);

			// The first two options are gated by WIC_Virile and WIC_Normal respectively, and the
			// third always leads back to WIC10_R1().
			starter.AddPlayerLine("mfywic1009", "mfywic1008", "mfywic1012", "{=mfywicpl48}I need more treatment time than before.", null, null, 100, WIC_Virile, null);
			starter.AddPlayerLine("mfywic1010", "mfywic1008", "mfywic1013", "{=mfywicpl49}I was able to recover faster because you treated me yourself.", null, null, 100, WIC_Normal, null);
			starter.AddPlayerLine("mfywic1011", "mfywic1008", "mfywicenter", "{=mfywicpl50}Now that I think about it, I just need some simple herbs.", null, () => WIC10_R1(), 100, null, null);

			starter.AddDialogLine("mfywic1012", "mfywic1012", "close_window", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", null, () => WIC10_R3(), 101);
			starter.AddDialogLine("mfywic1013", "mfywic1013", "close_window", "{=mfywicst51}[if:convo_relaxed_happy]Then, let’s slowly check the wound in my room.", null, () => WIC10_R2(), 101);
			#endregion

		}
		private void WICComment11(CampaignGameStarter starter)
		{
			#region WIC11
			// WIC11_C1() decides whether the option appears at all, and WIC11_C4 decides whether
			// it can be clicked.
			starter.AddPlayerLine("mfywic1100", "mfywicmain", "mfywic1101", "{=mfywicpl51}You seem to be injured.", () => WIC11_C1(), null, 100, WIC11_C4);

			starter.AddDialogLine("mfywic1102", "mfywic1101", "mfywic1103", "{=mfywicst53}[if:convo_thinking][ib:weary2]It's because of recent events. If I take time to rest, I will recover.", null, null, 100);

			starter.AddPlayerLine("mfywic1104", "mfywic1103", "mfywic1106", "{=mfywicpl52}Can I take a look myself?", null, null, 100, WIC_Normal);
			starter.AddPlayerLine("mfywic1105", "mfywic1103", "mfywicenter", "{=mfywicpl53}Then make sure to rest well for next time.", null, () => WIC11_R1(), 100, null, null);
			starter.AddDialogLine("mfywic1106", "mfywic1106", "mfywicenter", "{=mfywicst54}Oh, you don't have to worry so much. It's not that serious.", null, () => WIC11_R1(), 100);
			// As in the player-wound branch, WIC11_C2() at priority 101 turns her refusal into
			// agreement and closes the window.
			starter.AddDialogLine("mfywic1106", "mfywic1106", "close_window", "{=mfywicst55}[if:convo_bemused][ib:weary2]Okay, then I'll stop by your place today.", () => WIC11_C2(), () => WIC11_R2(), 101);

			// WIC11_C3() at priority 101 selects the returning-treatment line for mfywic1101 over
			// the first-time reply.
			starter.AddDialogLine("mfywic1102", "mfywic1101", "mfywic1108", "{=mfywicst56}[if:quadeno_custom_face][ib:weary2]Last time, the treatment was too rough. Can I ask you to be gentler today?", () => WIC11_C3(), null, 101);

			starter.AddPlayerLine("mfywic1109", "mfywic1108", "mfywic1112", "{=mfywicpl54}No, in this case, need more rough treatment.", null, null, 100, WIC_Virile, null);
			starter.AddPlayerLine("mfywic1110", "mfywic1108", "mfywic1113", "{=mfywicpl55}I'll do whatever you want.", null, null, 100, WIC_Normal, null);
			starter.AddPlayerLine("mfywic1111", "mfywic1108", "mfywicenter", "{=mfywicpl56}I think it would be better for you to just rest today.", null, () => WIC11_R1(), 100, null, null);

			// This path ends with WIC11_R3(), while the WIC_Normal path below reuses her earlier
			// agreement line and runs WIC11_R2().
			starter.AddDialogLine("mfywic1112", "mfywic1112", "close_window", "{=mfywicst57}[if:convo_confused_normal][ib:weary2]Oh, please don't do that.", null, () => WIC11_R3(), 101);
			starter.AddDialogLine("mfywic1113", "mfywic1113", "close_window", "{=mfywicst55}[if:convo_bemused][ib:weary2]Okay, then I'll stop by your place today.", null, () => WIC11_R2(), 101);
			#endregion

		}
	}
}
