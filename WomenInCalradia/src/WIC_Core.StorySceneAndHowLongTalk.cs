/*
 * Registers companion conversation lines on the WIC_Core campaign behaviour. WICComment15 adds,
 * for each of fourteen companions, a player option "You look like you have something to tell me"
 * that starts from the shared mfywicmain state and is gated by that companion's condition. The
 * companion then answers with a story line that either runs a consequence handler or leads into an
 * accept/decline choice. WICComment16 adds "How long have we been together?", where
 * option1/option2 pick the unmarried or married path. Its response lines use dayday, yearyear,
 * mrymry and mrymryyear as conditions that fill the {Settlement}, {Days} and {Years} text
 * variables from per-companion collections indexed by this.iswho.
 */
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.ComponentInterfaces;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.CampaignSystem.Settlements.Locations;
using TaleWorlds.CampaignSystem.Issues;
using TaleWorlds.Core;
using TaleWorlds.Core.Interfaces;
using HarmonyLib;
using TaleWorlds.MountAndBlade;
using SandBox;
using TaleWorlds.Engine;
using System.Linq.Expressions;
using TaleWorlds.Localization;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Adds one story beat per companion; each reuses player text mfywicpl74, and only the
        /// companion's IsX3 condition decides whose beat is offered from mfywicmain.
        /// </summary>
        private void WICComment15(CampaignGameStarter starter)
        {

            // Player line from mfywicmain into mfywicsty002; IsSonadel3 must return true for the
            // option to be listed, and there is no consequence here, so choosing it changes
            // nothing until the reply runs.
            starter.AddPlayerLine("mfywicsty001", "mfywicmain", "mfywicsty002", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsSonadel3), null, 100, null, null);
            // Companion reply with no condition, so it always follows the option above;
            // IsSonadel3R runs when this line is spoken, and the talk returns to mfywicenter.
            starter.AddDialogLine("mfywicsty002", "mfywicsty002", "mfywicenter", "{=mfyline008}I made the sword for you! I was wondering when to hand it over, but I think now would be a good time. My sword will meet you and cut down your enemies!", null, new ConversationSentence.OnConsequenceDelegate(this.IsSonadel3R), 100, null);
            starter.AddPlayerLine("mfywicsty011", "mfywicmain", "mfywicsty012", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsAnette3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty012", "mfywicsty012", "mfywicenter", "{=mfyline018}I think the training you gave me paid off. I will be useful in battle now. Oh, and of course handling your special weapons too...", null, new ConversationSentence.OnConsequenceDelegate(this.IsAnette3R), 100, null);
            starter.AddPlayerLine("mfywicsty021", "mfywicmain", "mfywicsty022", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsQiana3), null, 100, null, null);
            // This reply has no consequence and goes to mfywicsty023 instead of mfywicenter, so
            // the outcome waits for the player's choice below.
            starter.AddDialogLine("mfywicsty022", "mfywicsty022", "mfywicsty023", "{=mfyline028}[if:convo_thinking][ib:demure]I remember tracking and hunting animals with my father to survive. At the time, I didn't really want to go, but lately I feel like I'm just waiting for the day to go hunting...", null, null, 100, null);
            // Accept option, registered twice under one id with the same text; this copy needs
            // WIC_CloseNOTMission and ends the conversation through the engine's close_window
            // token. Both copies run IsQiana3R and need WIC_100 to be clickable.
            starter.AddPlayerLine("mfywicsty024", "mfywicsty023", "close_window", "{=mfywicpl66}There isn't much to hunt today... I'll have to focus on one.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.IsQiana3R), 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            // Second accept copy, gated by WIC_CloseISMission, that leads to mfycloseid instead of
            // closing the window; its priority of 101 ranks it ahead of the 100 copy when both are
            // listed.
            starter.AddPlayerLine("mfywicsty024", "mfywicsty023", "mfycloseid", "{=mfywicpl66}There isn't much to hunt today... I'll have to focus on one.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.IsQiana3R), 101, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            // Decline option with no condition or consequence, so IsQiana3R is not run and the
            // talk goes back to mfywicenter.
            starter.AddPlayerLine("mfywicsty025", "mfywicsty023", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null, 100, null, null);
            starter.AddPlayerLine("mfywicsty031", "mfywicmain", "mfywicsty032", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsMina3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty032", "mfywicsty032", "mfywicenter", "{=mfyline038}If you don't remember and start to remember all of a sudden, you remember several things at the same time, right? I think that's the time.", null, new ConversationSentence.OnConsequenceDelegate(this.IsMina3R), 100, null);
            starter.AddPlayerLine("mfywicsty041", "mfywicmain", "mfywicsty042", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsBelladonna3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty042", "mfywicsty042", "mfywicsty043", "{=mfyline048}[if:convo_relaxed_happy][ib:hip2]I think I discovered a new herb! This medicine works especially well on an attractive poison like you... I'll cure you right now.", null, null, 100, null);
            // Same accept pair as Qiana's: close_window under WIC_CloseNOTMission, mfycloseid at
            // priority 101 under WIC_CloseISMission, both running IsBelladonna3R.
            starter.AddPlayerLine("mfywicsty044", "mfywicsty043", "close_window", "{=mfywicpl76}Let's see if you can persevere my poison...", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.IsBelladonna3R), 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            starter.AddPlayerLine("mfywicsty044", "mfywicsty043", "mfycloseid", "{=mfywicpl76}Let's see if you can persevere my poison...", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.IsBelladonna3R), 101, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            starter.AddPlayerLine("mfywicsty045", "mfywicsty043", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null, 100, null, null);
            starter.AddPlayerLine("mfywicsty051", "mfywicmain", "mfywicsty052", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsLinda3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty052", "mfywicsty052", "mfywicsty053", "{=mfyline058}[if:convo_pondering][ib:hip2]You once gifted me a fine horse. At that time, my pride was actually a little hurt. Because I am already quite fine myself... I have to prove you wrong now...", null, null, 100, null);
            // Linda's accept pair, built the same way as the earlier ones, with IsLinda3R as the
            // consequence on both copies.
            starter.AddPlayerLine("mfywicsty054", "mfywicsty053", "close_window", "{=mfywicpl77}Prove.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.IsLinda3R), 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            starter.AddPlayerLine("mfywicsty054", "mfywicsty053", "mfycloseid", "{=mfywicpl77}Prove.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.IsLinda3R), 101, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            starter.AddPlayerLine("mfywicsty055", "mfywicsty053", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null, 100, null, null);
            starter.AddPlayerLine("mfywicsty061", "mfywicmain", "mfywicsty062", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsAdrianne3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty062", "mfywicsty062", "mfywicenter", "{=mfyline068}Um... you want to ask, what is this money? The weapon you gave me as a gift the other day was truly amazing. But someone stole it. I found the culprit, but he had already sold it. So, I am on my way back with 'a little revenge'.", null, new ConversationSentence.OnConsequenceDelegate(this.IsAdrianne3R), 100, null);
            starter.AddPlayerLine("mfywicsty071", "mfywicmain", "mfywicsty072", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsLaura3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty072", "mfywicsty072", "mfywicenter", "{=mfyline078}I've been hit by collapsing building materials before. Since then, my head has turned a little blank, and I think my parents didn't want to include me in their projects. But with the helmet you gave me last time, that won't happen anymore.", null, new ConversationSentence.OnConsequenceDelegate(this.IsLaura3R), 100, null);
            starter.AddPlayerLine("mfywicsty081", "mfywicmain", "mfywicsty082", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsAudre3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty082", "mfywicsty082", "mfywicenter", "{=mfyline088}Hey, honestly, you’re short on money right now, right? I'd like to give you some of the money I've saved so you can use it in times like this. I saved up for it, but it was mostly pocket money that my parents gave me.", null, new ConversationSentence.OnConsequenceDelegate(this.IsAudre3R), 100, null);
            starter.AddPlayerLine("mfywicsty091", "mfywicmain", "mfywicsty092", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsSuLan3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty092", "mfywicsty092", "mfywicenter", "{=mfyline098}I'm really excited to be able to work as a engineer so soon. I'll do my best in your party.", null, new ConversationSentence.OnConsequenceDelegate(this.IsSuLan3R), 100, null);
            starter.AddPlayerLine("mfywicsty101", "mfywicmain", "mfywicsty102", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsKally3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty102", "mfywicsty102", "mfywicenter", "{=mfyline108}We once attacked a bandits' hideout. Actually, there was a place I mentioned before where I went alone and failed. When it succumbed to your power, I knew something bad had happened to my former comrades. I'm glad you showed me justice even now.", null, new ConversationSentence.OnConsequenceDelegate(this.IsKally3R), 100, null);
            starter.AddPlayerLine("mfywicsty111", "mfywicmain", "mfywicsty112", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsFenella3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty112", "mfywicsty112", "mfywicenter", "{=mfyline118}[if:convo_pondering][ib:hip2]I told you that I didn't want to run the caravan anymore, but last time you put me in charge of the caravan... I'd like to work next to you, but could you do me a favor?", null, new ConversationSentence.OnConsequenceDelegate(this.IsFenella3R), 100, null);
            starter.AddPlayerLine("mfywicsty121", "mfywicmain", "mfywicsty122", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsLayana3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty122", "mfywicsty122", "mfywicsty123", "{=mfyline128}[if:malfoy_custom_face][ib:weary2]On the battlefield, I charge under the command of the captain, and when I come back with a wound, I receive special treatment from the captain... Today, I think the wound is a little deeper on the inside. Can you take a look at it?", null, null, 100, null);
            // Layana's accept pair, again split by WIC_CloseNOTMission/WIC_CloseISMission, with
            // IsLayana3R on both copies.
            starter.AddPlayerLine("mfywicsty124", "mfywicsty123", "close_window", "{=mfywicpl55}Whatever you want.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseNOTMission), new ConversationSentence.OnConsequenceDelegate(this.IsLayana3R), 100, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            starter.AddPlayerLine("mfywicsty124", "mfywicsty123", "mfycloseid", "{=mfywicpl55}Whatever you want.", new ConversationSentence.OnConditionDelegate(this.WIC_CloseISMission), new ConversationSentence.OnConsequenceDelegate(this.IsLayana3R), 101, new ConversationSentence.OnClickableConditionDelegate(this.WIC_100), null);
            // Decline returns to mfywicenter without running IsLayana3R.
            starter.AddPlayerLine("mfywicsty125", "mfywicsty123", "mfywicenter", "{=mfywicpl75}Well... we'll do it another day.", null, null, 100, null, null);
            starter.AddPlayerLine("mfywicsty131", "mfywicmain", "mfywicsty132", "{=mfywicpl74}You look like you have something to tell me.", new ConversationSentence.OnConditionDelegate(this.IsYoselin3), null, 100, null, null);
            starter.AddDialogLine("mfywicsty132", "mfywicsty132", "mfywicenter", "{=mfyline138}After working as a mercenary, I was appointed as the commander of a clan's party! I guess I've achieved some success, right? I'll brag to my dad later.", null, new ConversationSentence.OnConsequenceDelegate(this.IsYoselin3R), 100, null);
        }
        /// <summary>
        /// Registers the "how long together" question twice, once per path. Each path has a years
        /// line at priority 101 ranked ahead of a days line at 100, so the days line serves as the
        /// fallback.
        /// </summary>
        private void WICComment16(CampaignGameStarter starter)
        {
            // Unmarried path, shown when option1 holds; it leads to a single first-meeting answer.
            starter.AddPlayerLine("mfywicco1601", "mfywicmain", "mfywicco1602", "{=mfywicpl78}How long have we been together?", new ConversationSentence.OnConditionDelegate(this.option1), null, 100, null, null);
            // Days form; dayday always returns true, so this line is used whenever the 101 years
            // line below is rejected.
            starter.AddDialogLine("mfywicco1602", "mfywicco1602", "mfywicenter", "{=mfywicst75}We met for the first time in {Settlement}. We've worked together for {Days} days.", new ConversationSentence.OnConditionDelegate(this.dayday), null, 100, null);
            // Years form, tried first because of priority 101; yearyear rejects it while fewer
            // than one whole year has passed.
            starter.AddDialogLine("mfywicco1602", "mfywicco1602", "mfywicenter", "{=mfywicst76}We met for the first time in {Settlement}. We've worked together for {Years} years.", new ConversationSentence.OnConditionDelegate(this.yearyear), null, 101, null);
            // Married path, shown when option2 holds; the first-meeting answer goes on to
            // mfywicco1605 instead of ending at mfywicenter.
            starter.AddPlayerLine("mfywicco1603", "mfywicmain", "mfywicco1604", "{=mfywicpl78}How long have we been together?", new ConversationSentence.OnConditionDelegate(this.option2), null, 100, null, null);
            // Same first-meeting pair as on the unmarried path, differing only in the next state.
            starter.AddDialogLine("mfywicco1604", "mfywicco1604", "mfywicco1605", "{=mfywicst75}We met for the first time in {Settlement}. We've worked together for {Days} days.", new ConversationSentence.OnConditionDelegate(this.dayday), null, 100, null);
            starter.AddDialogLine("mfywicco1604", "mfywicco1604", "mfywicco1605", "{=mfywicst76}We met for the first time in {Settlement}. We've worked together for {Years} years.", new ConversationSentence.OnConditionDelegate(this.yearyear), null, 101, null);
            // Marriage answer in days, the fallback to the 101 years line; mrymry always returns
            // true.
            starter.AddDialogLine("mfywicco1605", "mfywicco1605", "mfywicenter", "{=mfywicst77}We got married in {Settlement}. We have been married for {Days} days.", new ConversationSentence.OnConditionDelegate(this.mrymry), null, 100, null);
            starter.AddDialogLine("mfywicco1605", "mfywicco1605", "mfywicenter", "{=mfywicst78}We got married in {Settlement}. We have been married for {Years} years.", new ConversationSentence.OnConditionDelegate(this.mrymryyear), null, 101, null);

        }
        /// <summary>
        /// Gate for the unmarried question, reading Hero.OneToOneConversationHero and
        /// stage[this.iswho].
        /// </summary>
        private bool option1()
        {
            // True when the companion has no spouse, or has a spouse other than the main hero
            // while stage is not 3. If the spouse is the main hero, it is false whatever the
            // stage. Example: spouse is another hero and stage is 2, giving true; the same spouse
            // with stage 3 gives false.
            if (Hero.OneToOneConversationHero.Spouse == null || (Hero.OneToOneConversationHero.Spouse != null && Hero.OneToOneConversationHero.Spouse != Hero.MainHero && stage[this.iswho] !=3))
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Gate for the married question; it is true only when both marriage to the main hero and
        /// stage 3 hold.
        /// </summary>
        private bool option2()
        {
            // With the spouse equal to the main hero but stage not 3, both this and option1 return
            // false, so neither question is offered.
            if (Hero.OneToOneConversationHero.Spouse != null && Hero.OneToOneConversationHero.Spouse == Hero.MainHero && stage[this.iswho] == 3)
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Used as a condition only to set text variables before the days line is shown; it never
        /// rejects the line.
        /// </summary>
        private bool dayday()
        {
            // When firstmet has no entry for this companion, {Settlement} is not set here.
            if (firstmet[this.iswho] != null)
            {
                MBTextManager.SetTextVariable("Settlement", firstmet[this.iswho],false);
            }
            // Same guard for {Days}: it is skipped when times1 holds null for this companion.
            if (times1[this.iswho] != null) 
            {
                // The cast truncates the elapsed days, so 45.8 days is shown as 45.
                MBTextManager.SetTextVariable("Days", (int)times1[this.iswho].ElapsedDaysUntilNow);
            }
            return true;
        }
        /// <summary>
        /// Accepts the years line only once at least one whole year has passed; otherwise it
        /// returns false and the days line is chosen.
        /// </summary>
        private bool yearyear()
        {
            // ElapsedYearsUntilNow is cast to int before the comparison, so 0.9 years gives 0 and
            // is rejected, while 1.7 years gives 1 and is accepted.
            if ((int)times1[this.iswho].ElapsedYearsUntilNow > 0)
            {
                if (firstmet[this.iswho] != null)
                {
                    MBTextManager.SetTextVariable("Settlement", firstmet[this.iswho],false);
                }
                if (times1[this.iswho] != null)
                {
                    // {Years} uses the same truncation, so 2.9 years is shown as 2.
                    MBTextManager.SetTextVariable("Years", (int)times1[this.iswho].ElapsedYearsUntilNow);
                }
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Marriage counterpart of dayday that reads marriageposition and marriagetime instead of
        /// firstmet and times1; it always returns true.
        /// </summary>
        private bool mrymry()
        {
            if (marriageposition[this.iswho] != null)
            {
                MBTextManager.SetTextVariable("Settlement", marriageposition[this.iswho],false);
            }
            if (marriagetime[this.iswho] != null)
            {
                // Marriage age in whole days, truncated by the cast, for example 12.4 days is
                // shown as 12.
                MBTextManager.SetTextVariable("Days", (int)marriagetime[this.iswho].ElapsedDaysUntilNow);
            }
            return true;
        }
        /// <summary>
        /// Marriage counterpart of yearyear, which accepts the years line only after one whole year
        /// of marriage.
        /// </summary>
        private bool mrymryyear()
        {
            // Truncation decides the switch: 0.99 years of marriage still uses the days line,
            // while 1.0 years and above uses this one.
            if ((int)marriagetime[this.iswho].ElapsedYearsUntilNow > 0)
            {
                if (marriageposition[this.iswho] != null)
                {
                    MBTextManager.SetTextVariable("Settlement", marriageposition[this.iswho],false);
                }
                if (marriagetime[this.iswho] != null)
                {
                    MBTextManager.SetTextVariable("Years", (int)marriagetime[this.iswho].ElapsedYearsUntilNow);
                }
                return true;
            }
            else { return false; }
        }

    }
}
