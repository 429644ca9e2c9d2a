// Stand-in for the game, not the game: conversation lines and the runner that plays them. A
// conversation with a hero starts at the token "start". Where the NPC speaks, the highest-priority
// NPC line on the token whose condition holds is said. Where the player answers, every player line
// on the token whose condition holds is shown, greyed with its reason where its clickable condition
// fails, and the player picks one. A line runs its consequence and moves to its output token; after
// an NPC line the player answers, after a player line the NPC speaks, and a side with nothing to
// say leaves the turn to the other. "close_window" ends the conversation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;

namespace TaleWorlds.CampaignSystem.Conversation
{
    public class ConversationSentence
    {
        public delegate bool OnConditionDelegate();

        public delegate void OnConsequenceDelegate();

        public delegate bool OnClickableConditionDelegate(out TextObject explanation);

        public delegate void OnPersuasionOptionDelegate();

        internal ConversationSentence(string id, string inputToken, string outputToken, string text, bool isPlayer, OnConditionDelegate condition, OnConsequenceDelegate consequence, int priority, OnClickableConditionDelegate clickableCondition)
        {
            Id = id;
            InputToken = inputToken;
            OutputToken = outputToken;
            Text = text;
            IsPlayer = isPlayer;
            Condition = condition;
            Consequence = consequence;
            Priority = priority;
            ClickableCondition = clickableCondition;
        }

        internal string Id { get; }
        internal string InputToken { get; }
        internal string OutputToken { get; }
        internal string Text { get; }
        internal bool IsPlayer { get; }
        internal OnConditionDelegate Condition { get; }
        internal OnConsequenceDelegate Consequence { get; }
        internal int Priority { get; }
        internal OnClickableConditionDelegate ClickableCondition { get; }
    }

    /// <summary>A player line on offer: its text, and why it cannot be picked when it is greyed.</summary>
    internal sealed class ConversationOption
    {
        internal ConversationSentence Sentence { get; set; }
        internal string Text { get; set; }
        internal string GreyedReason { get; set; }
    }

    internal sealed class ConversationManager
    {
        private static readonly Regex FaceTags = new Regex(@"\[(if|ib):[^\]]*\]");

        private readonly List<ConversationSentence> _sentences = new List<ConversationSentence>();

        internal ConversationManager()
        {
            // The game's own lines: its greeting, its way back to the hero's options, its farewell.
            AddSentence(new ConversationSentence("start", "start", "hero_main_options", "{=!}Greetings.", false, null, null, 1, null));
            AddSentence(new ConversationSentence("lord_pretalk", "lord_pretalk", "hero_main_options", "{=!}Anything else?", false, null, null, 1, null));
            AddSentence(new ConversationSentence("farewell", "hero_main_options", "close_window", "{=!}Farewell.", true, null, null, 1, null));
        }

        internal Hero OneToOneConversationHero { get; private set; }
        internal List<ConversationOption> Options { get; } = new List<ConversationOption>();
        internal bool IsActive => OneToOneConversationHero != null;

        internal ConversationSentence AddSentence(ConversationSentence sentence)
        {
            _sentences.Add(sentence);
            return sentence;
        }

        internal void Start(Hero hero)
        {
            OneToOneConversationHero = hero;
            Agent agent = Mission.Current?.Agents.Find(a => a.Hero == hero);
            if (agent != null) agent.ScriptedFlags = Agent.AIScriptedFrameFlags.InConversation;
            Console.WriteLine($"-- conversation with {hero.Name} --");
            NpcTurn("start", true);
        }

        /// <summary>The player picks the option with this number (from 1).</summary>
        internal void Choose(int number)
        {
            if (number < 1 || number > Options.Count) throw new InvalidOperationException("There is no option " + number + ".");
            ConversationOption option = Options[number - 1];
            if (option.GreyedReason != null) throw new InvalidOperationException("That option cannot be picked: " + option.GreyedReason);
            Options.Clear();
            Console.WriteLine("You: " + option.Text);
            option.Sentence.Consequence?.Invoke();
            Next(option.Sentence.OutputToken, false);
        }

        private IEnumerable<ConversationSentence> On(string token, bool isPlayer) =>
            _sentences.Where(s => s.InputToken == token && s.IsPlayer == isPlayer).OrderByDescending(s => s.Priority).ToList();

        private void Next(string token, bool afterNpc)
        {
            if (token == "close_window") End();
            else if (afterNpc) PlayerTurn(token, true);
            else NpcTurn(token, true);
        }

        private void NpcTurn(string token, bool mayPass)
        {
            ConversationSentence line = On(token, false).FirstOrDefault(s => s.Condition == null || s.Condition());
            if (line == null)
            {
                if (mayPass) PlayerTurn(token, false);
                else End();
                return;
            }
            Console.WriteLine($"{OneToOneConversationHero.Name}: {Show(line.Text)}");
            line.Consequence?.Invoke();
            Next(line.OutputToken, true);
        }

        private void PlayerTurn(string token, bool mayPass)
        {
            foreach (ConversationSentence line in On(token, true))
            {
                if (line.Condition != null && !line.Condition()) continue;
                TextObject reason = null;
                bool clickable = line.ClickableCondition == null || line.ClickableCondition(out reason);
                Options.Add(new ConversationOption { Sentence = line, Text = Show(line.Text), GreyedReason = clickable ? null : reason?.ToString() ?? "" });
            }
            if (Options.Count == 0)
            {
                if (mayPass) NpcTurn(token, false);
                else End();
                return;
            }
            for (int i = 0; i < Options.Count; i++)
            {
                string greyed = Options[i].GreyedReason == null ? "" : $"  (greyed: {Options[i].GreyedReason})";
                Console.WriteLine($"  {i + 1}. {Options[i].Text}{greyed}");
            }
        }

        private void End()
        {
            Hero hero = OneToOneConversationHero;
            Agent agent = Mission.Current?.Agents.Find(a => a.Hero == hero);
            if (agent != null) agent.ScriptedFlags = Agent.AIScriptedFrameFlags.None;
            Options.Clear();
            OneToOneConversationHero = null;
            Console.WriteLine("-- conversation ended --");
            if (!hero.HasMet)
            {
                hero.HasMet = true;
                CampaignEvents.OnPlayerMetHeroEvent.Invoke(hero);
            }
            CampaignEvents.ConversationEnded.Invoke(new[] { hero.CharacterObject });
        }

        private static string Show(string text) => FaceTags.Replace(new TextObject(text).ToString(), "").Trim();
    }

    public class ConversationCharacterData
    {
        public ConversationCharacterData(CharacterObject character, TaleWorlds.CampaignSystem.Party.PartyBase party = null, bool noHorse = false, bool noWeapon = false, bool spawnAfterFight = false, bool isCivilianEquipmentRequiredForLeader = false, bool isCivilianEquipmentRequiredForBodyGuardCharacters = false, bool noBodyguards = false)
        {
            Character = character;
        }

        internal CharacterObject Character { get; }
    }

    public static class CampaignMapConversation
    {
        /// <summary>Opens a conversation on the map with the hero of the second character.</summary>
        public static void OpenConversation(ConversationCharacterData playerCharacterData, ConversationCharacterData conversationPartnerData)
        {
            Campaign.Current.ConversationManager.Start(conversationPartnerData.Character.HeroObject);
        }
    }
}
