/*
 * Registers the marriage-proposal branch of the conversation tree and the button that starts the
 * wedding. From mfywicmain the player either opens the proposal talk or starts the wedding. Each
 * line is linked to the next by its input and output tokens. The condition delegates choose which
 * branch appears, and the consequence delegates, which run when a line is used, apply its effect.
 */
using Helpers;
using SandBox.BoardGames;
using TaleWorlds.Core;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.ViewModelCollection;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Extensions;
using TaleWorlds.MountAndBlade;
using static TaleWorlds.CampaignSystem.Issues.CaravanHasDifficultMountIssueQuest;
using System.Security.Authentication;
using static Helpers.DialogueHelper;
using TaleWorlds.CampaignSystem.ModuleManager;
using TaleWorlds.GauntletUI;
using TaleWorlds.CampaignSystem.CharacterCreationContent;
using TaleWorlds.ObjectSystem;
using TaleWorlds.SaveSystem;
using TaleWorlds.CampaignSystem.Conversation;
using SandBox.View.Map;
using TaleWorlds.InputSystem;
using TaleWorlds.CampaignSystem.Overlay;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.TwoDimension;

namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {
        private void WICComment05(CampaignGameStarter starter)
        {
            // Both openers share one text and localization key. The condition decides which one
            // the player sees: the Q variant leads to the refusal at mfywicmstage20a, while the
            // other leads to the thoughtful reply at mfywicmstage21.
            starter.AddPlayerLine("mfywicmstage20", "mfywicmain", "mfywicmstage21", "{=mfywicpl07}Why don't we talk about the future together?", CheckStage2, null, 100, null);
            starter.AddPlayerLine("mfywicmstage20q", "mfywicmain", "mfywicmstage20a", "{=mfywicpl07}Why don't we talk about the future together?", CheckStage2Q, null, 100, null);

            starter.AddDialogLine("mfywicmstage21", "mfywicmstage21", "mfywicmstage22", "{=mfywicst10}[if:convo_thinking][ib:demure]I've thought about that, too.", null, null, 100, null);

            // These three options look the same to the player. Whichever of CheckStage2F,
            // CheckStage2P or CheckStage2S holds decides the answer that follows: refusal,
            // hesitation or acceptance.
            starter.AddPlayerLine("mfywicmstage23", "mfywicmstage22", "mfywicmstage27", "{=mfywicpl08}(Waiting for an answer.)", CheckStage2F, null, 100, null);
            starter.AddPlayerLine("mfywicmstage24", "mfywicmstage22", "mfywicmstage28", "{=mfywicpl08}(Waiting for an answer.)", CheckStage2P, null, 100, null);
            starter.AddPlayerLine("mfywicmstage25", "mfywicmstage22", "mfywicmstage29", "{=mfywicpl08}(Waiting for an answer.)", CheckStage2S, null, 100, null);

            // Both refusal replies run Fail2 and lead back to mfywicenter.
            starter.AddDialogLine("mfywicmstage20a", "mfywicmstage20a", "mfywicenter", "{=mfywicst32}[if:convo_thinking][ib:weary2]You're already married to someone other than me. You know we can't do that.", null, Fail2, 100, null);
            starter.AddDialogLine("mfywicmstage27", "mfywicmstage27", "mfywicenter", "{=mfywicst11}I like you, but I think we still need to know more about each other. I hope you're not in too much of a hurry.", null, Fail2, 100, null);
            // The hesitant reply runs no consequence and hands control to mfywicperent instead of
            // mfywicenter.
            starter.AddDialogLine("mfywicmstage28", "mfywicmstage28", "mfywicperent", "{=mfywicst12}I'm excited about the future with you, but I'm worried that there are a few things that are holding us back. I'm not sure...", null, null, 100, null);
            starter.AddDialogLine("mfywicmstage29", "mfywicmstage29", "mfywicmstage30", "{=mfywicst13}[if:convo_bemused][ib:hip2]To be honest, I was waiting for you to ask me that!", null, Success2, 100, null);
            // Dowry runs only after Success2 has run on the agreeing path.
            starter.AddDialogLine("mfywicmstage30", "mfywicmstage30", "mfywicenter", "{=mfywicst14}I think weddings can be done in a castle, town or village. We can host a wedding wherever we want.", null, Dowry, 100, null);


            // SelectPos goes in the clickable-condition slot. MButton decides whether the option
            // is shown, and SelectPos decides whether it can be chosen. Choosing it runs Marriage
            // and leads to mfycloseid.
            starter.AddPlayerLine("mfywicmbutton", "mfywicmain", "mfycloseid", "{=mfywicpl11}(Here I begin my wedding to her.)", MButton, Marriage, 100, SelectPos, null);

        }
    }
}
