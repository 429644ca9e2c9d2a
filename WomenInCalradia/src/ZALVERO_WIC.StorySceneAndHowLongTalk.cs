/*
 * Registers Bannerlord conversation lines for a set of heroines: one story exchange each, plus a
 * "how long have we been together" question. Every story opens from the shared "mfywicmain" state
 * with the same player line, and a per-heroine condition picks which opener is offered. Most
 * stories then return to "mfywicenter" after a reply whose consequence applies the story's result.
 * The rest offer a choice between an accepting option, which ends the conversation, and a
 * postponing option, which changes nothing. Both methods only add lines to the starter; none of
 * the delegates run until a conversation evaluates them.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using TaleWorlds.Library;

namespace Women_In_Calradia
{
    internal partial class ZALVERO_WIC : CampaignBehaviorBase
    {
        /// <summary>
        /// Lines are chained by tokens: a player line's output token equals the input token of the
        /// reply, so each reply follows only that choice. The IsX3 delegates are passed as
        /// conditions and decide which heroine's opener is offered. The IsX3R delegates are passed
        /// as consequences, so they run only when their line is actually reached.
        /// </summary>
        private void WICComment15(CampaignGameStarter starter)
        {
                // The {=mfywicpl74} prefix is a localization key, and every opener shares it and
                // the same text, so only the condition tells them apart. IsSonadel3R runs as the
                // reply's consequence, before the conversation goes back to mfywicenter.
                starter.AddPlayerLine("mfywicsty001", "mfywicmain", "mfywicsty002", "{=mfywicpl74}It looks like you have something on your mind.", IsSonadel3, null);
                starter.AddDialogLine("mfywicsty002", "mfywicsty002", "mfywicenter", "{=mfyline008}I made this sword for you! I was wondering when to hand it over, but I think now is a good time. My sword will be by your side and help you cut down your enemies!", null, IsSonadel3R);
            starter.AddPlayerLine("mfywicsty011", "mfywicmain", "mfywicsty012", "{=mfywicpl74}It looks like you have something on your mind.", IsAnette3, null);
            starter.AddDialogLine("mfywicsty012", "mfywicsty012", "mfywicenter", "{=mfyline018}I believe the training you gave me has paid off. I think I'll be useful in battle now. And of course, I can handle special weapons well, too...", null, IsAnette3R);

            starter.AddPlayerLine("mfywicsty021", "mfywicmain", "mfywicsty022", "{=mfywicpl74}It looks like you have something on your mind.", IsQiana3, null);
            // The [if:...] and [ib:...] tags select the speaker's facial expression and body pose.
            // This reply has no consequence, so the outcome waits for the player's choice in state
            // mfywicsty023.
            starter.AddDialogLine("mfywicsty022", "mfywicsty022", "mfywicsty023", "{=mfyline028}[if:convo_thinking][ib:demure]I remember tracking and hunting animals with my father to survive. Back then, I didn't want to go, but lately, it feels like I'm just waiting for the next hunting day...", null, null);
            // The arguments after the consequence are priority 100 and WIC_100 as the
            // clickable-condition delegate, which decides whether this option can be picked.
            // Choosing it runs IsQiana3R and ends the conversation through close_window.
            starter.AddPlayerLine("mfywicsty024", "mfywicsty023", "close_window", "{=mfywicpl66}There isn't much to hunt today... I'll have to focus on one.", null, IsQiana3R, 100, WIC_100);
            // Postponing runs no consequence and returns to mfywicenter, so nothing from the story
            // is applied.
            starter.AddPlayerLine("mfywicsty025", "mfywicsty023", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null);

            starter.AddPlayerLine("mfywicsty031", "mfywicmain", "mfywicsty032", "{=mfywicpl74}It looks like you have something on your mind.", IsMina3, null);
            starter.AddDialogLine("mfywicsty032", "mfywicsty032", "mfywicenter", "{=mfyline038}If you don't remember and start to remember all of a sudden, you remember several things at the same time, right? I think that's the time.",null, IsMina3R);
            
            starter.AddPlayerLine("mfywicsty041", "mfywicmain", "mfywicsty042", "{=mfywicpl74}It looks like you have something on your mind.", IsBelladonna3, null);
            starter.AddDialogLine("mfywicsty042", "mfywicsty042", "mfywicsty043", "{=mfyline048}[if:convo_relaxed_happy][ib:hip2]I think I've discovered a new herb! This medicine works especially well on an attractive poison like you... I'll cure you right now.", null, null);
            // Same two-choice shape as the hunting story: accepting is gated by WIC_100 and runs
            // IsBelladonna3R, while the option below applies nothing.
            starter.AddPlayerLine("mfywicsty044", "mfywicsty043", "close_window", "{=mfywicpl76}Let's see if you can persevere mine...", null, IsBelladonna3R, 100, WIC_100);
            starter.AddPlayerLine("mfywicsty045", "mfywicsty043", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null);

            starter.AddPlayerLine("mfywicsty051", "mfywicmain", "mfywicsty052", "{=mfywicpl74}It looks like you have something on your mind.", IsLinda3, null);
            starter.AddDialogLine("mfywicsty052", "mfywicsty052", "mfywicsty053", "{=mfyline058}[if:convo_pondering][ib:hip2]You once gifted me a fine horse. At that time, my pride was a little hurt. Because I am already quite fine myself... I have to prove you wrong now...", null, null);
            starter.AddPlayerLine("mfywicsty054", "mfywicsty053", "close_window", "{=mfywicpl77}Prove it.", null,IsLinda3R, 100, WIC_100);
            starter.AddPlayerLine("mfywicsty055", "mfywicsty053", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null);

            starter.AddPlayerLine("mfywicsty061", "mfywicmain", "mfywicsty062", "{=mfywicpl74}It looks like you have something on your mind.", IsAdrianne3, null);
            starter.AddDialogLine("mfywicsty062", "mfywicsty062", "mfywicenter", "{=mfyline068}Um... you want to ask, what is this money? The weapon you gave me as a gift the other day was truly amazing. But someone stole it. I found the culprit, but he had already sold it. So I took a little revenge and came back...", null, IsAdrianne3R);

            starter.AddPlayerLine("mfywicsty071", "mfywicmain", "mfywicsty072", "{=mfywicpl74}It looks like you have something on your mind.", IsLaura3, null);
            starter.AddDialogLine("mfywicsty072", "mfywicsty072", "mfywicenter", "{=mfyline078}I've been hit by collapsing building materials before. Since then, my head has felt a little blank, and I think my parents didn't want to include me in their projects. But with the helmet you gave me last time, that won't happen anymore.", null, IsLaura3R);

            starter.AddPlayerLine("mfywicsty081", "mfywicmain", "mfywicsty082", "{=mfywicpl74}It looks like you have something on your mind.", IsAudre3, null);
            starter.AddDialogLine("mfywicsty082", "mfywicsty082", "mfywicenter", "{=mfyline088}Hey, honestly, you're short on money right now, right? I'd like to give you some of the money I've saved for situations like this. I saved up for it, but it was mostly pocket money that my parents gave me.", null, IsAudre3R);
 
            starter.AddPlayerLine("mfywicsty091", "mfywicmain", "mfywicsty092", "{=mfywicpl74}It looks like you have something on your mind.", IsSuLan3, null);
            starter.AddDialogLine("mfywicsty092", "mfywicsty092", "mfywicenter", "{=mfyline098}I'm excited to be able to work as an engineer so soon. I'll do my best in your party.", null, IsSuLan3R);

            starter.AddPlayerLine("mfywicsty101", "mfywicmain", "mfywicsty102", "{=mfywicpl74}It looks like you have something on your mind.", IsKally3, null);
            starter.AddDialogLine("mfywicsty102", "mfywicsty102", "mfywicenter", "{=mfyline108}We once attacked a bandits' hideout. There was a place I mentioned before where I went alone and failed. When it succumbed to your power, I knew something bad had happened to my former comrades. I'm glad you showed me justice even now.", null, IsKally3R);

            starter.AddPlayerLine("mfywicsty111", "mfywicmain", "mfywicsty112", "{=mfywicpl74}It looks like you have something on your mind.", IsFenella3, null);
            starter.AddDialogLine("mfywicsty112", "mfywicsty112", "mfywicenter", "{=mfyline118}[if:convo_pondering][ib:hip2]I told you that I didn't want to run the caravan anymore, but last time you put me in charge of the caravan... I'd like to work next to you, but could you do me a favor?", null, IsFenella3R);

            starter.AddPlayerLine("mfywicsty121", "mfywicmain", "mfywicsty122", "{=mfywicpl74}It looks like you have something on your mind.", IsLayana3, null);
            // The reply has no consequence, and its output mfywicsty123 is the state that holds
            // the two options that follow.
            starter.AddDialogLine("mfywicsty122", "mfywicsty122", "mfywicsty123", "{=mfyline128}[if:malfoy_custom_face][ib:weary2]On the battlefield, I charge under the command of the captain, and when I come back with a wound, I receive special treatment from the captain... Today, I think the wound is a bit deeper this time. Can you take a look at it?", null, null);

            starter.AddPlayerLine("mfywicsty124", "mfywicsty123", "close_window", "{=mfywicpl55}I'll do whatever you want.", null,IsLayana3R, 100, WIC_100);
            starter.AddPlayerLine("mfywicsty125", "mfywicsty123", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null);

            starter.AddPlayerLine("mfywicsty131", "mfywicmain", "mfywicsty132", "{=mfywicpl74}It looks like you have something on your mind.", IsYoselin3, null);
            starter.AddDialogLine("mfywicsty132", "mfywicsty132", "mfywicenter", "{=mfyline138}After working as a mercenary, I was appointed as the commander of a clan's party! I think I've achieved something, don't you? I'll brag to my dad later.", null, IsYoselin3R);

            starter.AddPlayerLine("mfywicsty141", "mfywicmain", "mfywicsty142", "{=mfywicpl74}It looks like you have something on your mind.", IsHerdis3, null);
            // The consequence sets eventconditionswitch[14] to true as soon as the proposal is
            // spoken, before the player answers. It therefore stays set whether the player accepts
            // or postpones.
            starter.AddDialogLine("mfywicsty142", "mfywicsty142", "mfywicsty143", "{=mfyline148}[if:convo_bemused][ib:demure]When I left home, I said I was setting out to find my own life. And another reason was to find a wonderful partner. I am confident I can raise children well. Um… so, would you marry me?", null,() => { eventconditionswitch[14] = true; return; }, 100, null);
            // Accepting runs SuccessStage2 when chosen. The reply that follows then runs
            // IsHerdis3R and leads to mfywicmstage30 rather than back to mfywicenter.
            starter.AddPlayerLine("mfywicsty144", "mfywicsty143", "mfywicsty145", "{=mfywicpl43}I feel the same way.", null, SuccessStage2);
            starter.AddDialogLine("mfywicsty145", "mfywicsty145", "mfywicmstage30", "{=mfywicst46}[if:convo_bemused]I promise I will become someone worthy of you, Captain.", null, IsHerdis3R);

            // Declining passes through a short reply and returns to mfywicenter, with no
            // consequence at either step.
            starter.AddPlayerLine("mfywicsty146", "mfywicsty143", "mfywicsty147", "{=mfywicpl83}We'll talk about this again next time.", null, null);
            starter.AddDialogLine("mfywicsty147", "mfywicsty147", "mfywicenter", "{=mfywicst21}Well... I see...", null, null);
        }
        /// <summary>
        /// Two alternate openers ask the same question, split on whether the current hero's stage
        /// equals 3. For any stage value exactly one of them passes.
        /// </summary>
        private void WICComment16(CampaignGameStarter starter)
        {
            // Example: stage 2 passes here and fails the opener below, while stage 3 does the
            // reverse.
            starter.AddPlayerLine("mfywicco1601", "mfywicmain", "mfywicco1602", "{=mfywicpl78}How long have we been together?", () => !(stage[currentHeroNumber] == 3), null);
            // The line's text is only the {Howlongcomment} variable, and the condition is the step
            // that runs before the line is shown. The ZALVERO_HowLong call therefore sits there, and
            // its return value also decides whether the line appears.
            starter.AddDialogLine("mfywicco1602", "mfywicco1602", "mfywicenter", "{Howlongcomment}", () => ZALVERO_Library.ZALVERO_HowLong(firstmet[currentHeroNumber], times1[currentHeroNumber]), null);
            // With stage 3 the answer takes two lines: first the duration, then a line about the
            // marriage.
            starter.AddPlayerLine("mfywicco1603", "mfywicmain", "mfywicco1604", "{=mfywicpl78}How long have we been together?", () => stage[currentHeroNumber] == 3, null);
            // This is the same call as in the unmarried answer, but it leads to mfywicco1605
            // instead of mfywicenter so that the marriage line follows.
            starter.AddDialogLine("mfywicco1604", "mfywicco1604", "mfywicco1605", "{Howlongcomment}", () => ZALVERO_Library.ZALVERO_HowLong(firstmet[currentHeroNumber], times1[currentHeroNumber]), null);
            // ZALVERO_HowLongMarried is also called as the condition, with the current hero's
            // marriageposition and marriagetime. Its boolean result decides whether this line
            // appears, and the line's text is only the {Howmarriedcomment} variable.
            starter.AddDialogLine("mfywicco1605", "mfywicco1605", "mfywicenter", "{Howmarriedcomment}", () => ZALVERO_Library.ZALVERO_HowLongMarried(marriageposition[currentHeroNumber], marriagetime[currentHeroNumber]), null);
        }
    }
}
