/*
 * Registers two sets of conversation lines: a persuasion loop in which a character names concerns
 * and the player answers them, and reproach lines spoken when the conversation enters mfywicenter.
 * The persuasion path starts with the player's request, runs PersuationInitialize, then cycles
 * between the concern menu and a shared acknowledgement line. The cycle ends once one of the
 * answer checks (PCS, PCF or the justdontlike field) lets the player wait for a verdict. Which
 * concerns appear depends on the shared weak collection holding the numbers 2 to 6. Success ends
 * in SuccessStage2 and the next stage token, while failure or dislike ends in FailStage2 and a
 * return to mfywicenter.
 */
using System;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using TaleWorlds.Library;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem.LogEntries;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Roster;
using Helpers;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.ComponentInterfaces;
using TaleWorlds.CampaignSystem.Settlements;
using static TaleWorlds.CampaignSystem.Actions.ChangeKingdomAction;
using System.Runtime.CompilerServices;

namespace Women_In_Calradia
{
    internal partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// Builds the persuasion tree out of tokens: each line's input token is the state it can
        /// follow and its output token is the state it leads to. The loop works only because
        /// mfywicperisee feeds back into mfywicpergo.
        /// </summary>
        private void WICComment06(CampaignGameStarter starter)
        {
            // PersuationInitialize runs as this choice's consequence, before the character's
            // opening concern line, so it is the single setup step on the persuasion path.
            starter.AddPlayerLine("mfywicper000", "mfywicperent", "mfywicpergo", "{=mfywicpl09}Can you tell me what it is? You might change your mind.", null, new ConversationSentence.OnConsequenceDelegate(PersuationInitialize));
            // Backing out returns to mfywicenter, and no consequence runs on this line.
            starter.AddPlayerLine("mfywicper001", "mfywicperent", "mfywicenter", "{=mfywicpl10}Let's discuss this again next time.", null, null);

            // This token is reached both from the first request and after every answer through
            // mfywicperisee, so the line is spoken again at the start of each round.
            starter.AddDialogLine("mfywicpermain", "mfywicpergo", "mfywicpermain", "{=mfywicst15}Let me share some of my concerns...", null, null);

            // Each concern option is offered only while weak contains its number. The numbers 2 to
            // 6 select the five concerns, and the same digit appears in the option's id and output
            // token; for example, 2 leads to mfywicperp21.
            starter.AddPlayerLine("mfywicperp20", "mfywicpermain", "mfywicperp21", "{=mfywicsm02}Not close to you.", () => { return weak.Contains(2); }, null);
            starter.AddPlayerLine("mfywicperp30", "mfywicpermain", "mfywicperp31", "{=mfywicsm03}Not attracted.", () => { return weak.Contains(3); }, null);
            starter.AddPlayerLine("mfywicperp40", "mfywicpermain", "mfywicperp41", "{=mfywicsm04}Lack of money.", () => { return weak.Contains(4); }, null);
            starter.AddPlayerLine("mfywicperp50", "mfywicpermain", "mfywicperp51", "{=mfywicsm05}Clan tier is too low.", () => { return weak.Contains(5); }, null);
            starter.AddPlayerLine("mfywicperp60", "mfywicpermain", "mfywicperp61", "{=mfywicsm06}No home.", () => { return weak.Contains(6); }, null);
            // These three waiting lines are the only way out of the loop. Each shows only when its
            // check holds: PCS for success, PCF for failure and justdontlike for refusal. While
            // none holds, the player can only pick a concern.
            starter.AddPlayerLine("mfywicperpc0", "mfywicpermain", "mfywicpersu", "{=mfywicpl08}(Waiting for an answer.)", () => PCS(), null);
            starter.AddPlayerLine("mfywicperpc1", "mfywicpermain", "mfywicperfa", "{=mfywicpl08}(Waiting for an answer.)", () => PCF(), null);
            starter.AddPlayerLine("mfywicperpc2", "mfywicpermain", "mfywicperju", "{=mfywicpl08}(Waiting for an answer.)", () => justdontlike, null);
            // Closeness concern; all five replies below lead to mfywicperisee.
            starter.AddDialogLine("mfywicperp22", "mfywicperp21", "mfywicperp22", "{=mfywicst16}You're someone who others generally like, but we haven't been very close.", null, null);
            // For the first four replies, the eighth argument (A21C to A24C here) is the
            // clickable-condition delegate that decides whether the option can be chosen. Their
            // consequences, PS25 down to PS22, run only when that reply is picked.
            starter.AddPlayerLine("mfywicperp23", "mfywicperp22", "mfywicperisee", "{=mfywicpl14}This isn't a problem. Soon you will like me too.", null, () => PS25(), 100, A21C);
            starter.AddPlayerLine("mfywicperp24", "mfywicperp22", "mfywicperisee", "{=mfywicpl15}What we lack is the trust that comes with a long period. Although the time we met was short, the trust we have gained so far will not be betrayed.", null, () => PS24(), 100, A22C);
            starter.AddPlayerLine("mfywicperp25", "mfywicperp22", "mfywicperisee", "{=mfywicpl16}Marriage is a union between individuals, but it is also a union between families.", null, () => PS23(), 100, A23C);
            starter.AddPlayerLine("mfywicperp26", "mfywicperp22", "mfywicperisee", "{=mfywicpl17}I wanted to spend time with you, but I didn't have time. Because I'm doing what I need to do.", null, () => PS22(), 100, A24C);
            // This reply has no condition and no clickable check, so the player can always answer
            // this concern even when the other four are greyed out.
            starter.AddPlayerLine("mfywicperp27", "mfywicperp22", "mfywicperisee", "{=mfywicpl18}Did you feel that way? So, let's talk little by little starting today.", null, () => PS21());

            // Attraction concern, using the same pattern: B21C to B24C gate the first four
            // replies, and PS35 down to PS31 are the consequences.
            starter.AddDialogLine("mfywicperp32", "mfywicperp31", "mfywicperp32", "{=mfywicst17}Honestly, I don't feel a strong attraction to you.", null, null);
            starter.AddPlayerLine("mfywicperp33", "mfywicperp32", "mfywicperisee", "{=mfywicpl19}But I think I have what you're looking for.", null, () => PS35(), 100, B21C);
            starter.AddPlayerLine("mfywicperp34", "mfywicperp32", "mfywicperisee", "{=mfywicpl20}I am attractive because I'm an elite warrior.", null, () => PS34(), 100, B22C);
            starter.AddPlayerLine("mfywicperp35", "mfywicperp32", "mfywicperisee", "{=mfywicpl21}It's not usually visible on the outside, but at important moments when everyone is agitated, everyone will be looking at me.", null, () => PS33(), 100, B23C);
            starter.AddPlayerLine("mfywicperp36", "mfywicperp32", "mfywicperisee", "{=mfywicpl22}Love is just a fever. Realistically, choose a path that allows you to live comfortably.", null, () => PS32(), 100, B24C);
            starter.AddPlayerLine("mfywicperp37", "mfywicperp32", "mfywicperisee", "{=mfywicpl23}You will discover my other charms somewhere.", null, () => PS31());

            // Money concern, using the same pattern with C21C to C24C as gates and PS45 down to
            // PS41 as consequences.
            starter.AddDialogLine("mfywicperp42", "mfywicperp41", "mfywicperp42", "{=mfywicst18}I don't think we have enough golds to maintain our clan's reputation.", null, null);
            starter.AddPlayerLine("mfywicperp43", "mfywicperp42", "mfywicperisee", "{=mfywicpl24}With my experience running caravans and workshops, I can make money quickly.", null, () => PS45(), 100, C21C);
            starter.AddPlayerLine("mfywicperp44", "mfywicperp42", "mfywicperisee", "{=mfywicpl25}So I need you more. I think you can solve this problem.", null, () => PS44(), 100, C22C);
            starter.AddPlayerLine("mfywicperp45", "mfywicperp42", "mfywicperisee", "{=mfywicpl26}With my blacksmithing skills, it's easy to make money quickly...", null, () => PS43(), 100, C23C);
            starter.AddPlayerLine("mfywicperp46", "mfywicperp42", "mfywicperisee", "{=mfywicpl27}I am good at discerning the difference between money and important things. Soon you won't have to worry too much about it.", null, () => PS42(), 100, C24C);
            starter.AddPlayerLine("mfywicperp47", "mfywicperp42", "mfywicperisee", "{=mfywicpl28}Money can come and go. Right now, it's just a temporary setback.", null, () => PS41());

            // Clan standing concern, using the same pattern with D21C to D24C as gates and PS55
            // down to PS51 as consequences.
            starter.AddDialogLine("mfywicperp52", "mfywicperp51", "mfywicperp52", "{=mfywicst19}I think our clan's reputation should be a little higher than it is now.", null, null);
            starter.AddPlayerLine("mfywicperp53", "mfywicperp52", "mfywicperisee", "{=mfywicpl29}There are many people who like me and support me. If things continue like this, we will be able to quickly increase our reputation.", null, () => PS55(), 100, D21C);
            starter.AddPlayerLine("mfywicperp54", "mfywicperp52", "mfywicperisee", "{=mfywicpl30}There are still few soldiers following us, but we are fighting systematically and efficiently. These victories will quickly raise our reputation.", null, () => PS54(), 100, D22C);
            starter.AddPlayerLine("mfywicperp55", "mfywicperp52", "mfywicperisee", "{=mfywicpl31}You like me, and I like you! Then it's done!", null, () => PS53(), 100, D23C);
            starter.AddPlayerLine("mfywicperp56", "mfywicperp52", "mfywicperisee", "{=mfywicpl32}I have a home. There, we can lay the foundation for our clan.", null, () => PS52(), 100, D24C);
            starter.AddPlayerLine("mfywicperp57", "mfywicperp52", "mfywicperisee", "{=mfywicpl33}The world just hasn't recognized us yet.", null, () => PS51());

            // Home concern, using the same pattern with E21C to E24C as gates and PS65 down to
            // PS61 as consequences.
            starter.AddDialogLine("mfywicperp62", "mfywicperp61", "mfywicperp62", "{=mfywicst20}It's fine now, but it would be better to have a place to unwind when things get tough.", null, null);
            starter.AddPlayerLine("mfywicperp63", "mfywicperp62", "mfywicperisee", "{=mfywicpl34}Our clan has a great reputation. I'm sure someone will acknowledge us and we can receive land.", null, () => PS65(), 100, E21C);
            starter.AddPlayerLine("mfywicperp64", "mfywicperp62", "mfywicperisee", "{=mfywicpl35}Even if I don't have a home right now, I'll only choose the best inns for you.", null, () => PS64(), 100, E22C);
            starter.AddPlayerLine("mfywicperp65", "mfywicperp62", "mfywicperisee", "{=mfywicpl36}At least I can help you stay healthy while we're out.", null, () => PS63(), 100, E23C);
            starter.AddPlayerLine("mfywicperp66", "mfywicperp62", "mfywicperisee", "{=mfywicpl37}I thought you were used to this kind of life.", null, () => PS62(), 100, E24C);
            starter.AddPlayerLine("mfywicperp67", "mfywicperp62", "mfywicperisee", "{=mfywicpl38}You'll start missing the days when you could roam outside.", null, () => PS61());

            // Shared acknowledgement after any concern reply. Its output mfywicpergo sends the
            // conversation back through the opening concern line to the menu, which closes the
            // loop.
            starter.AddDialogLine("mfywicperisee", "mfywicperisee", "mfywicpergo", "{=mfywicst21}Well... I see...", null, null);

            // Two success lines share this id and token. The next line has priority 101 and the
            // PCLS check, so when PCLS holds it is chosen ahead of this default-priority line;
            // otherwise this line serves as the fallback. Both run SuccessStage2 and move on to
            // mfywicmstage30.
            starter.AddDialogLine("mfywicpersu", "mfywicpersu", "mfywicmstage30", "{=mfywicst22}[if:convo_bemused][ib:hip2]I think you're right. I've decided to trust you and be with you.", null, () => SuccessStage2());
            starter.AddDialogLine("mfywicpersu", "mfywicpersu", "mfywicmstage30", "{=mfywicst24}[if:convo_bemused][ib:hip2]Honestly, what you say doesn't seem convincing. But I just decided not to worry about that.", () => PCLS(), () => SuccessStage2(), 101);

            // Reached through PCF; FailStage2 runs and the conversation returns to mfywicenter.
            starter.AddDialogLine("mfywicperfa", "mfywicperfa", "mfywicenter", "{=mfywicst23}I think it would be a good idea to talk about this again after we go through the things you said one by one!", null, () => FailStage2());
            // Reached through justdontlike. It ends the same way as a failure, with FailStage2 and
            // a return to mfywicenter, but gives a different reason.
            starter.AddDialogLine("mfywicperju", "mfywicperju", "mfywicenter", "{=mfywicst25}I'm not entirely sure why, but I do feel hesitant. I would like to discuss this further next time.", null, () => FailStage2());

        }



        /// <summary>
        /// Registers reproach lines on mfywicenter with priorities above the default of 100, so
        /// when a Punish check holds its line is spoken ahead of the ordinary lines on that token.
        /// Each line outputs mfywicenter again, so after its Punishresult consequence runs the
        /// conversation comes back to the same state and picks the next eligible line.
        /// </summary>
        private void WICComment07(CampaignGameStarter starter)
        {

            // Priority 104 places this below the three lines at 105, so Punish1 to Punish3 are
            // tried first. For example, if Punish4 and Punish2 both hold, the Punish2 line is
            // spoken first.
            starter.AddDialogLine("mfywicpun4", "mfywicenter", "mfywicenter", "{=mfywicst36}[if:convo_pondering][ib:demure]I need to tell you something. I think it's becoming too difficult to maintain our relationship.", () => Punish4(), () => Punishresult4(), 104);
            // Each reproach pairs its check with its own result method: Punish1 with
            // Punishresult1, and likewise for 2, 3 and 4.
            starter.AddDialogLine("mfywicpun1", "mfywicenter", "mfywicenter", "{=mfywicst33}[if:convo_pondering][ib:hip2]I heard you're getting close with another woman. I'm disappointed that you do that even though I'm with you.", () => Punish1(), () => Punishresult1(), 105);
            starter.AddDialogLine("mfywicpun2", "mfywicenter", "mfywicenter", "{=mfywicst34}[if:convo_pondering][ib:hip2]You're not cheating on me with another woman, are you? I hope I heard wrong.", () => Punish2(), () => Punishresult2(), 105);
            starter.AddDialogLine("mfywicpun3", "mfywicenter", "mfywicenter", "{=mfywicst35}[if:convo_thinking][ib:weary2]Congratulations on your marriage, but I'm so sad that you married someone other than me.", () => Punish3(), () => Punishresult3(), 105);
        }

    }
}
