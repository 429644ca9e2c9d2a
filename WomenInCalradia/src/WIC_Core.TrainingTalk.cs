/*
 * Registers one branch of a campaign conversation tree. A player line offered from the shared
 * "mfywicmain" state opens a question, six weapon-type answers lead to a single reply, and a
 * closing option exits. States are chained by string tokens, so each line's output token must
 * match the input token of the next line. The branch ends at "mfywicenter", either after a weapon
 * choice or directly.
 */
using Helpers;
using SandBox.CampaignBehaviors;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.Library;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.Core;
using TaleWorlds.Engine;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.ObjectSystem;
using TaleWorlds.MountAndBlade.View.Missions;
using SandBox.View.Map;
using TaleWorlds.ScreenSystem;
using SandBox.Tournaments.MissionLogics;
using SandBox.Conversation.MissionLogics;
using SandBox;
using TaleWorlds.MountAndBlade.View.Barriers;
using TaleWorlds.Engine.GauntletUI;
using TaleWorlds.CampaignSystem.Party.PartyComponents;
using TaleWorlds.MountAndBlade;
using TaleWorlds.SaveSystem;
using static Women_In_Calradia.WIC_World;
using static Women_In_Calradia.level_edit_false;
using TaleWorlds.InputSystem;
using static TaleWorlds.Core.ItemObject;
using TaleWorlds.MountAndBlade.GauntletUI.Widgets.Mission;
using static Women_In_Calradia.StringPool;


namespace Women_In_Calradia
{
    public partial class WIC_Core : CampaignBehaviorBase
    {



        private void WICComment14(CampaignGameStarter starter)
        {
            // WIC14_C1 decides whether this offer appears at all. With no consequence, choosing it
            // only moves the conversation to "mfywic1401".
            starter.AddPlayerLine("mfywic1400", "mfywicmain", "mfywic1401", "{=mfywicpl69}I think you need weapons training.", new ConversationSentence.OnConditionDelegate(WIC14_C1), null, 100, null, null);
            starter.AddDialogLine("mfywic1402", "mfywic1401", "mfywic1403", "{=mfywicst68}What kind of training are you thinking about?", null, null, 100, null);

            // Each weapon option pairs a clickable condition (WIC14_K1 to K6), which can grey the
            // choice out while still listing it, with a consequence (WIC14_KR1 to KR6) run when it
            // is picked. The numbers line up, so K2 guards KR2 for Two-Handed, and so on. All six
            // share the output "mfywic1411", so they reach one reply.
            starter.AddPlayerLine("mfywic1404", "mfywic1403", "mfywic1411", "{=mfywicsm55}One-Handed weapon", null, new ConversationSentence.OnConsequenceDelegate(WIC14_KR1), 100, new ConversationSentence.OnClickableConditionDelegate(WIC14_K1), null);
            starter.AddPlayerLine("mfywic1405", "mfywic1403", "mfywic1411", "{=mfywicsm56}Two-Handed weapon", null, new ConversationSentence.OnConsequenceDelegate(WIC14_KR2), 100, new ConversationSentence.OnClickableConditionDelegate(WIC14_K2), null);
            starter.AddPlayerLine("mfywic1406", "mfywic1403", "mfywic1411", "{=mfywicsm57}Polearm", null, new ConversationSentence.OnConsequenceDelegate(WIC14_KR3), 100, new ConversationSentence.OnClickableConditionDelegate(WIC14_K3), null);
            starter.AddPlayerLine("mfywic1407", "mfywic1403", "mfywic1411", "{=mfywicsm58}Bow", null, new ConversationSentence.OnConsequenceDelegate(WIC14_KR4), 100, new ConversationSentence.OnClickableConditionDelegate(WIC14_K4), null);
            starter.AddPlayerLine("mfywic1408", "mfywic1403", "mfywic1411", "{=mfywicsm59}Crossbow", null, new ConversationSentence.OnConsequenceDelegate(WIC14_KR5), 100, new ConversationSentence.OnClickableConditionDelegate(WIC14_K5), null);
            starter.AddPlayerLine("mfywic1409", "mfywic1403", "mfywic1411", "{=mfywicsm60}Throwing", null, new ConversationSentence.OnConsequenceDelegate(WIC14_KR6), 100, new ConversationSentence.OnClickableConditionDelegate(WIC14_K6), null);
            // This exit has no condition or consequence. It skips "mfywic1411" and returns
            // straight to "mfywicenter", so no training consequence runs.
            starter.AddPlayerLine("mfywic1410", "mfywic1403", "mfywicenter", "{=mfywicpl70}That's all for today's training.", null, null, 100, null, null);

            // This is the single reply for all six weapon choices. The picked option's consequence
            // has already been invoked before this line is reached.
            starter.AddDialogLine("mfywic1411", "mfywic1411", "mfywicenter", "{=mfywicst69}Okay, I'll follow you as soon as you teach me.", null, null, 100, null);

        }
    }
}
