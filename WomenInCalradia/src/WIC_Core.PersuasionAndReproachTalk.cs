/*
 * Registers two groups of conversation lines with the campaign dialog system. The first is a
 * persuasion loop: the character lists her concerns, the player answers them one by one, and the
 * player then waits for her verdict. The second is a set of reproach lines she can open a
 * conversation with. The methods only wire token chains, localized text and delegates. A line is
 * offered while the conversation sits on its input token, and once spoken it moves the
 * conversation to its output token. Every decision comes from this class's condition, consequence
 * and clickable-condition delegates.
 */
using Helpers;
using TaleWorlds.CampaignSystem.Conversation.Tags;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.GameState;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.ObjectSystem;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.ComponentInterfaces;
using TaleWorlds.CampaignSystem.Encyclopedia;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.SceneInformationPopupTypes;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    { 
        /// <summary>
        /// Builds the persuasion exchange. From mfywicperent the player either starts persuasion,
        /// which runs Persuation, or backs out to mfywicenter. mfywicpergo plays the character's
        /// intro and leads to the mfywicpermain hub. There, P2 to P6 gate the concern options, and
        /// PCS, PCF and justno gate three identical waiting options. Each concern has its own
        /// statement and five replies that all land on mfywicperisee. That token loops back to
        /// mfywicpergo, so the player can answer several concerns before asking for the verdict.
        /// </summary>
        private void WICComment06 (CampaignGameStarter starter)
            {
                // Persuation is the consequence of choosing this line. It runs before the intro
                // and before the hub's conditions are checked for the first time.
                starter.AddPlayerLine(
                    "mfywicper000",
                    "mfywicperent",
                    "mfywicpergo",
                    "{=mfywicpl09}Can you tell me what it is? You might change your mind.",
                    null,
                    Persuation,
                    100, null, null);
                // Backing out has no condition and no consequence, so this path changes no state
                // and simply returns to mfywicenter.
                starter.AddPlayerLine(
                    "mfywicper001",
                    "mfywicperent",
                    "mfywicenter",
                    "{=mfywicpl10}Let's discuss this again next time.",
                    null,
                    null,
                    100, null, null);
                // This line has no condition, so every visit to mfywicpergo replays the intro
                // before the hub. That includes each return from mfywicperisee.
                starter.AddDialogLine(
                    "mfywicpermain",
                    "mfywicpergo",
                    "mfywicpermain",
                    "{=mfywicst15}I'll tell you the things I'm concerned about.",
                    null,
                    null,
                    100, null);
                // Each concern option is gated only by its own condition (P2 through P6). The set
                // of true conditions decides which concerns the player may raise. None of these
                // options has a consequence, so choosing one only moves the conversation into its
                // branch.
                starter.AddPlayerLine(
                    "mfywicperp20",
                    "mfywicpermain",
                    "mfywicperp21",
                    "{=mfywicsm02}I'm not close to you.",
                    P2,
                    null,
                    100, null, null);
                starter.AddPlayerLine(
                    "mfywicperp30",
                    "mfywicpermain",
                    "mfywicperp31",
                    "{=mfywicsm03}Not attracted.",
                    P3,
                    null,
                    100, null, null);
                
                starter.AddPlayerLine(
                    "mfywicperp40",
                    "mfywicpermain",
                    "mfywicperp41",
                    "{=mfywicsm04}Lack of money.",
                    P4,
                    null,
                    100, null, null);
                starter.AddPlayerLine(
                    "mfywicperp50",
                    "mfywicpermain",
                    "mfywicperp51",
                    "{=mfywicsm05}Clan tier.",
                    P5,
                    null,
                    100, null, null);
                starter.AddPlayerLine(
                    "mfywicperp60",
                    "mfywicpermain",
                    "mfywicperp61",
                    "{=mfywicsm06}No home.",
                    P6,
                    null,
                    100, null, null);

                // These three options show the same localized text, so the player cannot tell them
                // apart. Their conditions alone decide where the conversation goes: PCS leads to
                // mfywicpersu, PCF to mfywicperfa and justno to mfywicperju.
                starter.AddPlayerLine(
                    "mfywicperpc0",
                    "mfywicpermain",
                    "mfywicpersu",
                    "{=mfywicpl08}(Waiting for an answer.)",
                    PCS,
                    null,
                    100, null, null);
                starter.AddPlayerLine(
                    "mfywicperpc1",
                    "mfywicpermain",
                    "mfywicperfa",
                    "{=mfywicpl08}(Waiting for an answer.)",
                    PCF,
                    null,
                    100, null, null);
                starter.AddPlayerLine(
                    "mfywicperpc2",
                    "mfywicpermain",
                    "mfywicperju",
                    "{=mfywicpl08}(Waiting for an answer.)",
                    justno,
                    null,
                    100, null, null);

                // Each concern branch follows the same pattern. The character states the concern,
                // moving from the ...1 token to the ...2 token, and the player then gets five
                // replies. In the closeness branch, the first four replies carry consequences PS25
                // down to PS22 and clickable conditions A21C to A24C. The fifth carries PS21 and
                // no clickable condition.
                starter.AddDialogLine(
                    "mfywicperp22",
                    "mfywicperp21",
                    "mfywicperp22",
                    "{=mfywicst16}You're someone that almost everyone else would like, but you weren't that close to me.",
                    null,
                    null,
                    100, null);
                // In AddPlayerLine the argument after the priority is the clickable condition.
                // When it returns false the option is still listed but cannot be chosen. The
                // consequence numbers run opposite to the option order: the first reply uses PS25
                // and the last uses PS21.
                starter.AddPlayerLine(
                    "mfywicperp23",
                    "mfywicperp22",
                    "mfywicperisee",
                    "{=mfywicpl14}This isn't really a problem. Soon you will like me too.",
                    null,
                    PS25,
                    100, A21C, null);
                starter.AddPlayerLine(
                    "mfywicperp24",
                    "mfywicperp22",
                    "mfywicperisee",
                    "{=mfywicpl15}All we lack is the trust that comes with a long period of time. Although the time we met was short, the trust we have gained so far will not be betrayed.",
                    null,
                    PS24,
                    100, A22C, null);
                starter.AddPlayerLine(
                    "mfywicperp25",
                    "mfywicperp22",
                    "mfywicperisee",
                    "{=mfywicpl16}Marriage is a union between individuals, but it is also a union between families.",
                    null,
                    PS23,
                    100, A23C, null);
                
                starter.AddPlayerLine(
                    "mfywicperp26",
                    "mfywicperp22",
                    "mfywicperisee",
                    "{=mfywicpl17}I wanted to spend time with you, but I didn't have time. Because I'm doing what I need to do.",
                    null,
                    PS22,
                    100, A24C, null);
                
                // This reply has no clickable condition, so it can always be chosen. That
                // guarantees at least one usable answer whenever the closeness concern is raised.
                starter.AddPlayerLine(
                    "mfywicperp27",
                    "mfywicperp22",
                    "mfywicperisee",
                    "{=mfywicpl18}Did you feel that way? So, let’s talk little by little starting today.",
                    null,
                    PS21,
                    100, null, null);

                // The attraction branch follows the same pattern as closeness. Its consequences
                // run from PS35 to PS31, and its clickable conditions are B21C to B24C on the
                // first four replies.
                starter.AddDialogLine(
                    "mfywicperp32",
                    "mfywicperp31",
                    "mfywicperp32",
                    "{=mfywicst17}To be honest, I'm not very attracted to you.",
                    null,
                    null,
                    100, null);
                // All replies in this branch, as in every branch, end on mfywicperisee. The branch
                // therefore only affects state through its consequence and, if that delegate
                // records it, through which reply was picked.
                starter.AddPlayerLine(
                    "mfywicperp33",
                    "mfywicperp32",
                    "mfywicperisee",
                    "{=mfywicpl19}But I think I have what you're looking for.",
                    null,
                    PS35,
                    100, B21C, null);
                starter.AddPlayerLine(
                    "mfywicperp34",
                    "mfywicperp32",
                    "mfywicperisee",
                    "{=mfywicpl20}I am attractive because I'm elite warrior.",
                    null,
                    PS34,
                    100, B22C, null);
                starter.AddPlayerLine(
                    "mfywicperp35",
                    "mfywicperp32",
                    "mfywicperisee",
                    "{=mfywicpl21}It's not usually visible on the outside, but at important moments when everyone is agitated, everyone will be looking at me.",
                    null,
                    PS33,
                    100, B23C, null);
                starter.AddPlayerLine(
                    "mfywicperp36",
                    "mfywicperp32",
                    "mfywicperisee",
                    "{=mfywicpl22}Love is just a fever. Realistically, choose a path that allows you to live comfortably.",
                    null,
                    PS32,
                    100, B24C, null);
                starter.AddPlayerLine(
                    "mfywicperp37",
                    "mfywicperp32",
                    "mfywicperisee",
                    "{=mfywicpl23}You will discover my other charms somewhere.",
                    null,
                    PS31,
                    100, null, null);

                // The money branch uses consequences PS45 to PS41 and clickable conditions C21C to
                // C24C. Its last reply has no clickable condition.
                starter.AddDialogLine(
                    "mfywicperp42",
                    "mfywicperp41",
                    "mfywicperp42",
                    "{=mfywicst18}I don't think we have enough money to sustain it compared to our clan's reputation.",
                    null,
                    null,
                    100, null);
                starter.AddPlayerLine(
                    "mfywicperp43",
                    "mfywicperp42",
                    "mfywicperisee",
                    "{=mfywicpl24}With my experience running caravans and workshops, I can make money quickly.",
                    null,
                    PS45,
                    100, C21C, null);
                starter.AddPlayerLine(
                    "mfywicperp44",
                    "mfywicperp42",
                    "mfywicperisee",
                    "{=mfywicpl25}So I need you more. I think you can solve this problem.",
                    null,
                    PS44,
                    100, C22C, null);
                starter.AddPlayerLine(
                    "mfywicperp45",
                    "mfywicperp42",
                    "mfywicperisee",
                    "{=mfywicpl26}With my blacksmithing skills, it's easy to make money quickly...",
                    null,
                    PS43,
                    100, C23C, null);
                starter.AddPlayerLine(
                    "mfywicperp46",
                    "mfywicperp42",
                    "mfywicperisee",
                    "{=mfywicpl27}I am good at discerning the difference between money and important things. Soon you won't have to worry too much about it.",
                    null,
                    PS42,
                    100, C24C, null);
                starter.AddPlayerLine(
                    "mfywicperp47",
                    "mfywicperp42",
                    "mfywicperisee",
                    "{=mfywicpl28}Money, sometimes it has, sometimes it doesn't. These are just bad times.",
                    null,
                    PS41,
                    100, null, null);

                // The clan-tier branch uses consequences PS55 to PS51 and clickable conditions
                // D21C to D24C. Its last reply is always clickable.
                starter.AddDialogLine(
                    "mfywicperp52",
                    "mfywicperp51",
                    "mfywicperp52",
                    "{=mfywicst19}I think our clan's reputation should be a little higher than it is now.",
                    null,
                    null,
                    100, null);
                starter.AddPlayerLine(
                    "mfywicperp53",
                    "mfywicperp52",
                    "mfywicperisee",
                    "{=mfywicpl29}There are many people who like me and support me. If things continue like this, we will be able to quickly increase our reputation.",
                    null,
                    PS55,
                    100, D21C, null);
                starter.AddPlayerLine(
                    "mfywicperp54",
                    "mfywicperp52",
                    "mfywicperisee",
                    "{=mfywicpl30}There are still few soldiers following us, but we are fighting systematically and efficiently. These victories will quickly raise our reputation.",
                    null,
                    PS54,
                    100, D22C, null);
                starter.AddPlayerLine(
                    "mfywicperp55",
                    "mfywicperp52",
                    "mfywicperisee",
                    "{=mfywicpl31}You like me, and I like you! Then it's done!",
                    null,
                    PS53,
                    100, D23C, null);
                starter.AddPlayerLine(
                    "mfywicperp56",
                    "mfywicperp52",
                    "mfywicperisee",
                    "{=mfywicpl32}I have territory. There we will be able to establish the foundation of our clan.",
                    null,
                    PS52,
                    100, D24C, null);
                starter.AddPlayerLine(
                    "mfywicperp57",
                    "mfywicperp52",
                    "mfywicperisee",
                    "{=mfywicpl33}The world just doesn't know us yet.",
                    null,
                    PS51,
                    100, null, null);

                // The home branch uses consequences PS65 to PS61 and clickable conditions E21C to
                // E24C. Its last reply is always clickable.
                starter.AddDialogLine(
                    "mfywicperp62",
                    "mfywicperp61",
                    "mfywicperp62",
                    "{=mfywicst20}Current is fine, but I wish we had a place to relax when things get tough.",
                    null,
                    null,
                    100, null);
                starter.AddPlayerLine(
                    "mfywicperp63",
                    "mfywicperp62",
                    "mfywicperisee",
                    "{=mfywicpl34}Our clan has a high reputation. I'm sure we will be recognized somewhere and we will be able to receive territory.",
                    null,
                    PS65,
                    100, E21C, null);
                starter.AddPlayerLine(
                    "mfywicperp64",
                    "mfywicperp62",
                    "mfywicperisee",
                    "{=mfywicpl35}For the time being, I will only choose the highest quality inns for you.",
                    null,
                    PS64,
                    100, E22C, null);
                starter.AddPlayerLine(
                    "mfywicperp65",
                    "mfywicperp62",
                    "mfywicperisee",
                    "{=mfywicpl36}At least I can help you not get sick even if outside.",
                    null,
                    PS63,
                    100, E23C, null);
                starter.AddPlayerLine(
                    "mfywicperp66",
                    "mfywicperp62",
                    "mfywicperisee",
                    "{=mfywicpl37}I thought you were used to living like this.",
                    null,
                    PS62,
                    100, E24C, null);
                starter.AddPlayerLine(
                    "mfywicperp67",
                    "mfywicperp62",
                    "mfywicperisee",
                    "{=mfywicpl38}You'll miss the days when you can go out and about like you do now.",
                    null,
                    PS61,
                    100, null, null);
                
                // All 25 replies end here. With no condition and no consequence, the output
                // mfywicpergo restarts the intro and the hub, closing the loop. The loop is left
                // through one of the hub's waiting options.
                starter.AddDialogLine(
                    "mfywicperisee",
                    "mfywicperisee",
                    "mfywicpergo",
                    "{=mfywicst21}Well... I see...",
                    null,
                    null,
                    100, null);

                // Two success lines share the mfywicpersu token. The engine tries higher-priority
                // lines first, so the 101 line gated by PCLS is spoken whenever PCLS holds.
                // Otherwise this unconditional 100 line is used. Both run Success2 and continue at
                // mfywicmstage30. The [if:...] and [ib:...] tags set the speaker's facial
                // expression and idle pose rather than being displayed as text.
                starter.AddDialogLine(
                    "mfywicpersu",
                    "mfywicpersu",
                    "mfywicmstage30",
                    "{=mfywicst22}[if:convo_bemused][ib:hip2]I think you are right. I decided to believe you and be with you.",
                    null,
                    Success2,
                    100, null);
                // This line's only difference from the line above is that PCLS must hold. Both use
                // the same Success2 consequence and output token, so picking one over the other
                // changes the wording and nothing else.
                starter.AddDialogLine(
                    "mfywicpersu",
                    "mfywicpersu",
                    "mfywicmstage30",
                    "{=mfywicst24}[if:convo_bemused][ib:hip2]Honestly, what you say doesn't seem convincing. But I just decided not to worry about that. I like you and I want to marry you!",
                    PCLS,
                    Success2,
                    101, null);   
                // The failure line and the hesitant refusal both run Fail2 and return to
                // mfywicenter. They differ only in text and in the hub condition (PCF or justno)
                // that led to them.
                starter.AddDialogLine(
                    "mfywicperfa",
                    "mfywicperfa",
                    "mfywicenter",
                    "{=mfywicst23}I think it would be a good idea to talk about this again after we go through the things you said one by one!",
                    null,
                    Fail2,
                    100, null);
                starter.AddDialogLine(
                    "mfywicperju",
                    "mfywicperju",
                    "mfywicenter",
                    "{=mfywicst25}I'm not sure why. But it is true that I am hesitant. I want to talk about this next time.",
                    null,
                    Fail2,
                    100, null);
            }
        
                    /// <summary>
                    /// Registers four reproach lines that the character can open with on
                    /// mfywicenter. Each returns to mfywicenter, so after she speaks the
                    /// conversation continues from the same point. Punish1 to Punish3 have priority
                    /// 105 and are tried before Punish4 at 104. Punish4's breakup line is therefore
                    /// reached only when none of the three higher lines' conditions passes. Each
                    /// line's Punishresult consequence runs once the line has been spoken.
                    /// </summary>
                    private void WICComment07 (CampaignGameStarter starter)
            {
                // Priority 104 places this line after the three 105 lines below. Registration
                // order does not decide which line runs.
                starter.AddDialogLine(
                    "mfywicpun4",
                    "mfywicenter",
                    "mfywicenter",
                    "{=mfywicst36}[if:convo_pondering][ib:demure]I have something to tell you. I find it difficult to maintain a relationship with you any longer.",
                    Punish4,
                    Punishresult4,
                    104, null);
                // Priority 105 places this line ahead of lower-priority lines on mfywicenter. Its
                // Punishresult1 consequence runs only if Punish1 selected this line.
                starter.AddDialogLine(
                    "mfywicpun1",
                    "mfywicenter",
                    "mfywicenter",
                    "{=mfywicst33}[if:convo_pondering][ib:hip2]I've heard that you're starting to get along with another woman. I'm disappointed that you have me at your side.",
                    Punish1,
                    Punishresult1,
                    105, null);
                // This line has the same priority as the lines next to it. Its condition Punish2
                // is what separates it from them.
                starter.AddDialogLine(
                    "mfywicpun2",
                    "mfywicenter",
                    "mfywicenter",
                    "{=mfywicst34}[if:convo_pondering][ib:hip2]You're not cheating on me with another woman, are you? I hope I heard wrong.",
                    Punish2,
                    Punishresult2,
                    105, null);
                // Punish3 and Punishresult3 gate and follow this line in the same way as the other
                // reproach lines. It also returns to mfywicenter.
                starter.AddDialogLine(
                    "mfywicpun3",
                    "mfywicenter",
                    "mfywicenter",
                    "{=mfywicst35}[if:convo_thinking][ib:weary2]Congratulations on your marriage, but I'm so sad that you married someone other than me.",
                    Punish3,
                    Punishresult3,
                    105, null);
            }


        /// <summary>
        /// Holds 22 flags, all false when the behavior is constructed, at indices 0 to 21. Any
        /// other index throws IndexOutOfRangeException. The array is an instance field, so every
        /// partial part of WIC_Core shares the same array.
        /// </summary>
        private bool[] done = new bool[22];
    }
}
