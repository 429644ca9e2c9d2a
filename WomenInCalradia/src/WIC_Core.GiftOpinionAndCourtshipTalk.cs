/*
 * Registers companion conversation lines with the Bannerlord campaign dialog system: a
 * per-character reflection exchange, a tournament-honor exchange, an opinion question with several
 * replies, and the first closeness stage of a courtship flow. Each player option leaves the shared
 * "mfywicmain" state and leads to a token that an NPC line consumes, and the exchanges end by
 * returning to "mfywicenter". Which options the player sees depends only on condition delegates
 * held elsewhere in the class. Game state changes only through the consequence delegates, which
 * run after their line is spoken.
 */
using TaleWorlds.CampaignSystem;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        /// <summary>
        /// Registers the reflection, honor and opinion exchanges; every call passes, in order, the
        /// line id, input token, output token, localized text, condition delegate and consequence
        /// delegate.
        /// </summary>
        private void WICComment03(CampaignGameStarter starter)
        {
            // Each of the fourteen companions gets a pair: a player option gated by that
            // companion's Is…2 condition, leading to a token used by no other line, then her reply
            // on that token. All fourteen player options reuse the localization key mfywicpl02
            // because their text is identical.
            starter.AddPlayerLine("mfywicstory006", "mfywicmain", "mfywicstory007", "{=mfywicpl02}It's been a while since you joined our party.", this.IsSonadel2, null);
            // A null condition means the reply always plays once its token is reached, and only
            // the matching player option leads here. Every reply shares ItsLongTime as its
            // consequence, so whatever it does happens the same way whichever companion answered.
            starter.AddDialogLine("mfywicstory007", "mfywicstory007", "mfywicenter", "{=mfyline007}I like the days of being by your side on the battlefield and hammering with you on the blacksmith. Do you feel the same?", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory016", "mfywicmain", "mfywicstory017", "{=mfywicpl02}It's been a while since you joined our party.", this.IsAnette2, null);
            starter.AddDialogLine("mfywicstory017", "mfywicstory017", "mfywicenter", "{=mfyline017}I have gained a lot more experience in a short period of time than in the past when I was helping with farm work. It's embarrassing because it feels like I'm suddenly riding a very fast horse, but it's fun in its own way.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory026", "mfywicmain", "mfywicstory027", "{=mfywicpl02}It's been a while since you joined our party.", this.IsQiana2, null);
            starter.AddDialogLine("mfywicstory027", "mfywicstory027", "mfywicenter", "{=mfyline027}All I had was hunting skills before. But I'm glad it helped you.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory036", "mfywicmain", "mfywicstory037", "{=mfywicpl02}It's been a while since you joined our party.", this.IsMina2, null);
            starter.AddDialogLine("mfywicstory037", "mfywicstory037", "mfywicenter", "{=mfyline037}If I remember, I really didn't have anything when I joined the party. I think it's amazing that you accepted me like that.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory046", "mfywicmain", "mfywicstory047", "{=mfywicpl02}It's been a while since you joined our party.", this.IsBelladonna2, null);
            starter.AddDialogLine("mfywicstory047", "mfywicstory047", "mfywicenter", "{=mfyline047}I hope you don't push yourself too hard for the sake of others. Since you won't listen to me anyway, I'll always keep some herbs just for you.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory056", "mfywicmain", "mfywicstory057", "{=mfywicpl02}It's been a while since you joined our party.", this.IsLinda2, null);
            starter.AddDialogLine("mfywicstory057", "mfywicstory057", "mfywicenter", "{=mfyline057}It's full of energy here. It's much better than when I was dealing with drunks. Of course, if someone surprises me for nothing, I'll whip with my horse whip.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory066", "mfywicmain", "mfywicstory067", "{=mfywicpl02}It's been a while since you joined our party.", this.IsAdrianne2, null);
            starter.AddDialogLine("mfywicstory067", "mfywicstory067", "mfywicenter", "{=mfyline067}I thought that I might be following the same path as my father. But if I can be sure that my weapon is being used for a just cause, then I'm on the right way.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory076", "mfywicmain", "mfywicstory077", "{=mfywicpl02}It's been a while since you joined our party.", this.IsLaura2, null);
            starter.AddDialogLine("mfywicstory077", "mfywicstory077", "mfywicenter", "{=mfyline077}Now I'm telling you, I missed an ingredient the other day, so I was afraid it would break down at a critical moment. Because you were there.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory086", "mfywicmain", "mfywicstory087", "{=mfywicpl02}It's been a while since you joined our party.", this.IsAudre2, null);
            starter.AddDialogLine("mfywicstory087", "mfywicstory087", "mfywicenter", "{=mfyline087}I've almost died several times already, and my parents would be freaked out if they knew I was going through all this. Maybe they'll tell me to come home right away.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory096", "mfywicmain", "mfywicstory097", "{=mfywicpl02}It's been a while since you joined our party.", this.IsSuLan2, null);
            starter.AddDialogLine("mfywicstory097", "mfywicstory097", "mfywicenter", "{=mfyline097}I don't know how lucky I am to meet you. Not in my family. Maybe if it wasn't for you, I'd go back home and cut the wool.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory106", "mfywicmain", "mfywicstory107", "{=mfywicpl02}It's been a while since you joined our party.", this.IsKally2, null);
            starter.AddDialogLine("mfywicstory107", "mfywicstory107", "mfywicenter", "{=mfyline107}Sometimes I think of a mission I failed in the past. I will no longer run away, I will fight with you and be caught together.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory116", "mfywicmain", "mfywicstory117", "{=mfywicpl02}It's been a while since you joined our party.", this.IsFenella2, null);
            starter.AddDialogLine("mfywicstory117", "mfywicstory117", "mfywicenter", "{=mfyline117}The leader here is too tough. Always leaving everyone behind and going first by oneself. So i used to treating to injuries. I mean, worried about you.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory126", "mfywicmain", "mfywicstory127", "{=mfywicpl02}It's been a while since you joined our party.", this.IsLayana2, null);
            starter.AddDialogLine("mfywicstory127", "mfywicstory127", "mfywicenter", "{=mfyline127}There were dramatic moments, but every time I did it, I just wielded my weapon as leader was told. I feel lucky to have a leader who can lead me like this.", null, this.ItsLongTime);
            starter.AddPlayerLine("mfywicstory136", "mfywicmain", "mfywicstory137", "{=mfywicpl02}It's been a while since you joined our party.", this.IsYoselin2, null);
            starter.AddDialogLine("mfywicstory137", "mfywicstory137", "mfywicenter", "{=mfyline137}This must be the place I was looking for. I'm happy because I'm doing what I want to do. Might become like my dad later, but not now.", null, this.ItsLongTime);
            
            //Honor
            starter.AddPlayerLine("mfywicpresent0", "mfywicmain", "mfywicpresent1", "{=mfywicpl03}I want to present you with the honor of winning the tournament today.", istometwin, null);
            // The player option on the line above is shown only while istometwin holds. The
            // thank-you reply carries no condition and runs winthanks after it is spoken. The
            // bracketed tag before the text is Bannerlord expression markup, not spoken text.
            starter.AddDialogLine("mfywicpresent1", "mfywicpresent1", "mfywicenter", "{=mfywicst04}[if:convo_bemused]That to me? Thank you for your sincerity.", null, winthanks);

            //Question
            starter.AddPlayerLine("mfywicque0d", "mfywicmain", "mfywicque0a", "{=mfywicpl13}What do you think about me?", IsStrong0, strongend);
            starter.AddPlayerLine("mfywicque00", "mfywicmain", "mfywicque05", "{=mfywicpl13}What do you think about me?", IsStrong1, strongend);
            starter.AddPlayerLine("mfywicque01", "mfywicmain", "mfywicque06", "{=mfywicpl13}What do you think about me?", IsStrong2, strongend);
            starter.AddPlayerLine("mfywicque02", "mfywicmain", "mfywicque07", "{=mfywicpl13}What do you think about me?", IsStrong3, strongend);
            starter.AddPlayerLine("mfywicque03", "mfywicmain", "mfywicque08", "{=mfywicpl13}What do you think about me?", IsStrong5, strongend);
            starter.AddPlayerLine("mfywicque04", "mfywicmain", "mfywicque09", "{=mfywicpl13}What do you think about me?", IsStrong7, strongend);
            // The six replies carry no condition or consequence, so all effects of this exchange
            // come from strongend on the player side. This reply pairs with IsStrong0, and the
            // next five pair with IsStrong1, 2, 3, 5 and 7 in order.
            starter.AddDialogLine("mfywicque0a", "mfywicque0a", "mfywicenter", "{=mfywicst26}Hmm... I haven't thought about anything special so far. I hope I can answer confidently next time.", null, null);
            starter.AddDialogLine("mfywicque05", "mfywicque05", "mfywicenter", "{=mfywicst27}It's been quite a while since we've been together. It's nice to see you for a long time.", null, null);
            starter.AddDialogLine("mfywicque06", "mfywicque06", "mfywicenter", "{=mfywicst28}Pay attention to me and treat me well. I also want to repay that kindness.", null, null);
            starter.AddDialogLine("mfywicque07", "mfywicque07", "mfywicenter", "{=mfywicst29}I can't deny that you're an attractive.", null, null);
            starter.AddDialogLine("mfywicque08", "mfywicque08", "mfywicenter", "{=mfywicst30}You are leading a promising clan. I really want to praise your qualities as a leader.", null, null);
            starter.AddDialogLine("mfywicque09", "mfywicque09", "mfywicenter", "{=mfywicst31}You have something special that I wish for someone. I really like that about you.", null, null);
        }

        /// <summary>
        /// Registers the first courtship stage. Three entry options, gated by CheckStage1F,
        /// CheckStage1S and CheckStage1Q, lead to a plain refusal, a plain acceptance or an
        /// objection branch. Every ending of the stage runs exactly one of Success1 or Fail1.
        /// </summary>
        private void WICComment04(CampaignGameStarter starter)
        {
            //mystage1st
            starter.AddPlayerLine("mfywicmstage11", "mfywicmain", "mfywicmstage12", "{=mfywicpl04}I want to become a little closer to you.", CheckStage1F, null);
            starter.AddPlayerLine("mfywicmstage13", "mfywicmain", "mfywicmstage14", "{=mfywicpl04}I want to become a little closer to you.", CheckStage1S, null);
            starter.AddPlayerLine("mfywicmstage15", "mfywicmain", "mfywicmstage16", "{=mfywicpl04}I want to become a little closer to you.", CheckStage1Q, null);

            // Refusal and acceptance are decided by the entry condition alone. Fail1 or Success1
            // runs only after the NPC line is spoken.
            starter.AddDialogLine("mfywicmstage12", "mfywicmstage12", "mfywicenter", "{=mfywicst05}[if:convo_thinking][ib:nervous2]Oh... I was just surprised because it was a little sudden. I'm not sure yet because I've only been here for a short time.", null, Fail1);
            starter.AddDialogLine("mfywicmstage14", "mfywicmstage14", "mfywicenter", "{=mfywicst06}[if:convo_bemused]I'm glad you said that. I also wanted to know more about you. I will also do my best for this relationship.", null, Success1);
            // This line's input and output are both mfywicmstage16. The objection is spoken, and
            // then the conversation stays on that token, where the three player responses below
            // are offered.
            starter.AddDialogLine("mfywicmstage16r", "mfywicmstage16", "mfywicmstage16", "{=mfywicst07}[if:convo_thinking][ib:closed2]But you already have someone with you.", null, null);
            starter.AddPlayerLine("mfywicmstage16s", "mfywicmstage16", "mfywicmstage18", "{=mfywicpl05}It doesn't matter. I'm not even suggesting that we get married now.", CheckStage1QS, null);
            starter.AddPlayerLine("mfywicmstage16f", "mfywicmstage16", "mfywicmstage19", "{=mfywicpl05}It doesn't matter. I'm not even suggesting that we get married now.", CheckStage1QF, null);
            // With no condition, this retreat is always offered, so the objection always has at
            // least one answer. It still leads to a reply that runs Fail1, so backing out ends the
            // stage the same way as a refusal.
            starter.AddPlayerLine("mfywicmstage17", "mfywicmstage16", "mfywicmstage19i", "{=mfywicpl06}Well, come to think of it, I almost made a mistake.", null, null);
            // The insistence succeeds here, and Success1 runs just as it does after a direct
            // acceptance.
            starter.AddDialogLine("mfywicmstage18", "mfywicmstage18", "mfywicenter", "{=mfywicst08}Okay, why not? I should have a chance to take you, too.", null, Success1);
            starter.AddDialogLine("mfywicmstage19", "mfywicmstage19", "mfywicenter", "{=mfywicst09}[if:convo_pondering]No, I won't do that. I don't want to make that kind of relationship.", null, Fail1);
            starter.AddDialogLine("mfywicmstage19i", "mfywicmstage19i", "mfywicenter", "{=mfywicst21}Well... I see...", null, Fail1);
        }
    }
}
