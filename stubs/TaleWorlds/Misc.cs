// Stand-in for the game, not the game: encounters, the map state, battles, log entries and the
// pregnancy model.
using System;
using TaleWorlds.Core;

namespace TaleWorlds.CampaignSystem.Encounters
{
    /// <summary>The player's visit to a settlement, while the player is in one.</summary>
    public sealed class PlayerEncounter
    {
        public static PlayerEncounter Current { get; internal set; }
    }
}

namespace TaleWorlds.CampaignSystem.GameState
{
    public sealed class MapState : TaleWorlds.Core.GameState
    {
    }
}

namespace TaleWorlds.CampaignSystem.MapEvents
{
    public sealed class MapEvent
    {
        internal MapEvent(BattleSideEnum playerSide) { PlayerSide = playerSide; }

        public BattleSideEnum PlayerSide { get; }
    }

    public sealed class HideoutEventComponent
    {
        internal HideoutEventComponent(MapEvent mapEvent) { MapEvent = mapEvent; }

        public MapEvent MapEvent { get; }
    }
}

namespace TaleWorlds.CampaignSystem.LogEntries
{
    public abstract class LogEntry
    {
        public static void AddLogEntry(LogEntry logEntry) => Console.WriteLine("[log] " + logEntry);
    }

    public sealed class PregnancyLogEntry : LogEntry
    {
        private readonly Hero _mother;

        public PregnancyLogEntry(Hero mother) { _mother = mother; }

        public override string ToString() => $"{_mother.Name} is pregnant.";
    }
}

namespace TaleWorlds.CampaignSystem.ComponentInterfaces
{
    public class PregnancyModel
    {
        public float PregnancyDurationInDays { get; internal set; } = 40f;
    }
}
