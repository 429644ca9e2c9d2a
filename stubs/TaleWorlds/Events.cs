// Stand-in for the game, not the game: the campaign events. Each event keeps its listeners; the
// game actions and the host raise them.
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;

namespace TaleWorlds.CampaignSystem
{
    public abstract class MbEventBase
    {
        internal static readonly List<MbEventBase> All = new List<MbEventBase>();

        protected MbEventBase() { All.Add(this); }

        internal abstract void ClearListeners();
    }

    public sealed class MbEvent : MbEventBase
    {
        private readonly List<Action> _listeners = new List<Action>();

        /// <summary>
        /// The owner is ignored here, so listeners can only be dropped all at once. The game keeps
        /// the owner with each listener so that the listeners of one owner can be removed.
        /// </summary>
        public void AddNonSerializedListener(object owner, Action action) => _listeners.Add(action);

        internal void Invoke() { foreach (Action listener in _listeners.ToList()) listener(); }

        internal override void ClearListeners() => _listeners.Clear();
    }

    public sealed class MbEvent<T1> : MbEventBase
    {
        private readonly List<Action<T1>> _listeners = new List<Action<T1>>();

        public void AddNonSerializedListener(object owner, Action<T1> action) => _listeners.Add(action);

        internal void Invoke(T1 t1) { foreach (Action<T1> listener in _listeners.ToList()) listener(t1); }

        internal override void ClearListeners() => _listeners.Clear();
    }

    public sealed class MbEvent<T1, T2> : MbEventBase
    {
        private readonly List<Action<T1, T2>> _listeners = new List<Action<T1, T2>>();

        public void AddNonSerializedListener(object owner, Action<T1, T2> action) => _listeners.Add(action);

        internal void Invoke(T1 t1, T2 t2) { foreach (Action<T1, T2> listener in _listeners.ToList()) listener(t1, t2); }

        internal override void ClearListeners() => _listeners.Clear();
    }

    public sealed class MbEvent<T1, T2, T3> : MbEventBase
    {
        private readonly List<Action<T1, T2, T3>> _listeners = new List<Action<T1, T2, T3>>();

        public void AddNonSerializedListener(object owner, Action<T1, T2, T3> action) => _listeners.Add(action);

        internal void Invoke(T1 t1, T2 t2, T3 t3) { foreach (Action<T1, T2, T3> listener in _listeners.ToList()) listener(t1, t2, t3); }

        internal override void ClearListeners() => _listeners.Clear();
    }

    public sealed class MbEvent<T1, T2, T3, T4> : MbEventBase
    {
        private readonly List<Action<T1, T2, T3, T4>> _listeners = new List<Action<T1, T2, T3, T4>>();

        public void AddNonSerializedListener(object owner, Action<T1, T2, T3, T4> action) => _listeners.Add(action);

        internal void Invoke(T1 t1, T2 t2, T3 t3, T4 t4) { foreach (Action<T1, T2, T3, T4> listener in _listeners.ToList()) listener(t1, t2, t3, t4); }

        internal override void ClearListeners() => _listeners.Clear();
    }

    public static class CampaignEvents
    {
        public static MbEvent<CampaignGameStarter> OnNewGameCreatedEvent { get; } = new MbEvent<CampaignGameStarter>();
        public static MbEvent<CampaignGameStarter> OnAfterSessionLaunchedEvent { get; } = new MbEvent<CampaignGameStarter>();
        public static MbEvent DailyTickEvent { get; } = new MbEvent();
        public static MbEvent WeeklyTickEvent { get; } = new MbEvent();
        public static MbEvent<Hero, bool> HeroCreated { get; } = new MbEvent<Hero, bool>();
        public static MbEvent<Hero, Hero, KillCharacterAction.KillCharacterActionDetail, bool> HeroKilledEvent { get; } = new MbEvent<Hero, Hero, KillCharacterAction.KillCharacterActionDetail, bool>();
        public static MbEvent<Hero> OnPlayerMetHeroEvent { get; } = new MbEvent<Hero>();
        public static MbEvent<Hero> NewCompanionAdded { get; } = new MbEvent<Hero>();
        public static MbEvent<CharacterObject, MBReadOnlyList<CharacterObject>, Town, ItemObject> TournamentFinished { get; } = new MbEvent<CharacterObject, MBReadOnlyList<CharacterObject>, Town, ItemObject>();
        public static MbEvent<Hero, Hero, Romance.RomanceLevelEnum> RomanticStateChanged { get; } = new MbEvent<Hero, Hero, Romance.RomanceLevelEnum>();
        public static MbEvent<Hero, Hero, bool> BeforeHeroesMarried { get; } = new MbEvent<Hero, Hero, bool>();
        public static MbEvent<BattleSideEnum, HideoutEventComponent> OnHideoutBattleCompletedEvent { get; } = new MbEvent<BattleSideEnum, HideoutEventComponent>();
        public static MbEvent<MobileParty> MobilePartyCreated { get; } = new MbEvent<MobileParty>();
        public static MbEvent<Hero, Hero, MobileParty, bool> OnPlayerCharacterChangedEvent { get; } = new MbEvent<Hero, Hero, MobileParty, bool>();
        public static MbEvent<IEnumerable<CharacterObject>> ConversationEnded { get; } = new MbEvent<IEnumerable<CharacterObject>>();
        public static MbEvent<IMission> OnMissionEndedEvent { get; } = new MbEvent<IMission>();
        public static MbEvent<MobileParty, Settlement, Hero> AfterSettlementEntered { get; } = new MbEvent<MobileParty, Settlement, Hero>();
        public static MbEvent<int> PlayerDesertedBattleEvent { get; } = new MbEvent<int>();
        public static MbEvent<Kingdom> KingdomCreatedEvent { get; } = new MbEvent<Kingdom>();

        internal static void ClearListeners() { foreach (MbEventBase campaignEvent in MbEventBase.All) campaignEvent.ClearListeners(); }
    }

    /// <summary>Lets code outside the game raise the events that a game action would raise.</summary>
    public sealed class CampaignEventDispatcher
    {
        public static CampaignEventDispatcher Instance { get; } = new CampaignEventDispatcher();

        public void OnBeforeHeroesMarried(Hero hero1, Hero hero2, bool showNotification = true) => CampaignEvents.BeforeHeroesMarried.Invoke(hero1, hero2, showNotification);

        public void OnClanChangedKingdom(Clan clan, Kingdom oldKingdom, Kingdom newKingdom, ChangeKingdomAction.ChangeKingdomActionDetail detail, bool showNotification = true)
        {
            // Here this only prints a log line and raises no event, and the detail and old kingdom
            // are ignored. In the game it tells the campaign's listeners that the clan changed
            // kingdom.
            if (showNotification) Console.WriteLine($"[log] The {clan.Name} clan has joined {newKingdom?.Name}.");
        }
    }
}
