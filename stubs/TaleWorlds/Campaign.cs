// Stand-in for the game, not the game: the running campaign. It holds the world (heroes, clans,
// kingdoms, settlements, parties), the calendar, the campaign behaviours and the conversation lines
// they add, and the save data of each behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem.ComponentInterfaces;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;

namespace TaleWorlds.CampaignSystem
{
    public enum CampaignGameMode
    {
        Campaign,
        Tutorial,
    }

    public sealed class Campaign
    {
        /// <summary>The calendar starts on the first day of this year.</summary>
        internal const int StartYear = 1000;

        internal Campaign(CampaignGameMode gameMode)
        {
            GameMode = gameMode;
            CurrentDays = StartYear * CampaignTime.DaysInYear;
        }

        public static Campaign Current { get; internal set; }

        public CampaignGameMode GameMode { get; }
        public MobileParty MainParty { get; internal set; }
        public GameModels Models { get; } = new GameModels();
        public bool IsMainPartyWaiting { get; internal set; }

        public MBReadOnlyList<Hero> AliveHeroes => new MBReadOnlyList<Hero>(Heroes.Where(h => h.IsAlive));
        public MBReadOnlyList<Hero> DeadOrDisabledHeroes => new MBReadOnlyList<Hero>(Heroes.Where(h => !h.IsAlive || h.HeroState == Hero.CharacterStates.Disabled));

        internal Hero MainHero { get; set; }
        internal Clan PlayerClan { get; set; }
        internal double CurrentDays { get; set; }
        internal List<Hero> Heroes { get; } = new List<Hero>();
        internal List<Clan> Clans { get; } = new List<Clan>();
        internal List<Kingdom> Kingdoms { get; } = new List<Kingdom>();
        internal MBReadOnlyList<Settlement> Settlements { get; } = new MBReadOnlyList<Settlement>();
        internal List<MobileParty> Parties { get; } = new List<MobileParty>();
        internal List<CampaignBehaviorBase> Behaviors { get; private set; } = new List<CampaignBehaviorBase>();
        internal ConversationManager ConversationManager { get; private set; } = new ConversationManager();
        internal Dictionary<(Hero, Hero), int> Relations { get; } = new Dictionary<(Hero, Hero), int>();
        internal Dictionary<(Hero, Hero), Romance.RomanceLevelEnum> Romances { get; } = new Dictionary<(Hero, Hero), Romance.RomanceLevelEnum>();
        internal HashSet<(IFaction, IFaction)> Wars { get; } = new HashSet<(IFaction, IFaction)>();

        public T GetCampaignBehavior<T>() => Behaviors.OfType<T>().FirstOrDefault();

        /// <summary>A new session: these behaviours run, and their conversation lines start afresh.</summary>
        internal void StartSession(IEnumerable<CampaignBehaviorBase> behaviors)
        {
            CampaignEvents.ClearListeners();
            Behaviors = behaviors.ToList();
            ConversationManager = new ConversationManager();
        }

        internal static (Hero, Hero) Pair(Hero a, Hero b) => a.Id < b.Id ? (a, b) : (b, a);

        internal static (IFaction, IFaction) Pair(IFaction a, IFaction b) => string.CompareOrdinal(a.StringId, b.StringId) < 0 ? (a, b) : (b, a);

        /// <summary>Each behaviour's saved values, by behaviour type and key.</summary>
        internal Dictionary<string, Dictionary<string, object>> SaveBehaviors()
        {
            Dictionary<string, Dictionary<string, object>> save = new Dictionary<string, Dictionary<string, object>>();
            foreach (CampaignBehaviorBase behavior in Behaviors)
            {
                DataStore store = new DataStore(null);
                behavior.SyncData(store);
                save[behavior.GetType().FullName] = store.Values;
            }
            return save;
        }

        internal void LoadBehaviors(Dictionary<string, Dictionary<string, object>> save)
        {
            foreach (CampaignBehaviorBase behavior in Behaviors)
            {
                if (save.TryGetValue(behavior.GetType().FullName, out Dictionary<string, object> values)) behavior.SyncData(new DataStore(values));
            }
        }
    }

    public class GameModels
    {
        public PregnancyModel PregnancyModel { get; } = new PregnancyModel();
    }

    public abstract class CampaignBehaviorBase
    {
        public abstract void RegisterEvents();

        public abstract void SyncData(IDataStore dataStore);
    }

    public interface IDataStore
    {
        bool SyncData<T>(string key, ref T data);
    }

    /// <summary>Saves copies of the values when saving; gives copies of the saved values back when loading.</summary>
    internal sealed class DataStore : IDataStore
    {
        private readonly Dictionary<string, object> _loading;

        internal DataStore(Dictionary<string, object> loading) { _loading = loading; }

        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public bool SyncData<T>(string key, ref T data)
        {
            if (_loading == null)
            {
                // Saving here only keeps the value in memory, with arrays and generic lists copied
                // one level deep; the game instead serialises each behaviour's synced values into
                // the save file.
                Values[key] = Copy(data);
                return true;
            }
            if (!_loading.TryGetValue(key, out object saved)) return false;
            data = (T)Copy(saved);
            return true;
        }

        private static object Copy(object value)
        {
            switch (value)
            {
                case Array array: return array.Clone();
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(item);
                    return copy;
                default: return value;
            }
        }
    }

    public readonly struct CampaignTime
    {
        /// <summary>
        /// A year here has 365 days, so the calendar, YearsFromNow and ElapsedYearsUntilNow count
        /// in those years; the game's campaign year has 84 days (four seasons of 21).
        /// </summary>
        internal const double DaysInYear = 365;

        private readonly double _days;

        private CampaignTime(double days) { _days = days; }

        public static CampaignTime Now => new CampaignTime(Campaign.Current?.CurrentDays ?? 0);

        public static CampaignTime YearsFromNow(float valueInYears) => new CampaignTime(Now._days + valueInYears * DaysInYear);

        public static CampaignTime DaysFromNow(float valueInDays) => new CampaignTime(Now._days + valueInDays);

        public float ElapsedDaysUntilNow => (float)(Now._days - _days);

        public float ElapsedYearsUntilNow => (float)((Now._days - _days) / DaysInYear);

        internal bool IsPast => _days <= Now._days;

        internal int Year => (int)Math.Floor(_days / DaysInYear);

        public override string ToString() => $"year {Year}, day {(int)(_days - Year * DaysInYear) + 1}";
    }

    public class CampaignGameStarter : IGameStarter
    {
        private readonly List<CampaignBehaviorBase> _behaviors;

        internal CampaignGameStarter(IEnumerable<CampaignBehaviorBase> stockBehaviors)
        {
            _behaviors = stockBehaviors.ToList();
        }

        public IEnumerable<CampaignBehaviorBase> CampaignBehaviors => _behaviors;

        public void AddBehavior(CampaignBehaviorBase campaignBehavior) => _behaviors.Add(campaignBehavior);

        public void RemoveBehavior<T>(T campaignBehavior) where T : CampaignBehaviorBase => _behaviors.Remove(campaignBehavior);

        public ConversationSentence AddPlayerLine(string id, string inputToken, string outputToken, string text, ConversationSentence.OnConditionDelegate conditionDelegate, ConversationSentence.OnConsequenceDelegate consequenceDelegate, int priority = 100, ConversationSentence.OnClickableConditionDelegate clickableConditionDelegate = null, ConversationSentence.OnPersuasionOptionDelegate persuasionOptionDelegate = null)
        {
            // The persuasion option delegate is ignored in this stub, while the game attaches it
            // to the player line it adds.
            return Campaign.Current.ConversationManager.AddSentence(new ConversationSentence(id, inputToken, outputToken, text, true, conditionDelegate, consequenceDelegate, priority, clickableConditionDelegate));
        }

        public ConversationSentence AddDialogLine(string id, string inputToken, string outputToken, string text, ConversationSentence.OnConditionDelegate conditionDelegate, ConversationSentence.OnConsequenceDelegate consequenceDelegate, int priority = 100, ConversationSentence.OnClickableConditionDelegate clickableConditionDelegate = null)
        {
            return Campaign.Current.ConversationManager.AddSentence(new ConversationSentence(id, inputToken, outputToken, text, false, conditionDelegate, consequenceDelegate, priority, clickableConditionDelegate));
        }
    }
}
