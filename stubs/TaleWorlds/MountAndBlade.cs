// Stand-in for the game, not the game: the base class of a module's entry class, and a scene
// (mission) in the current settlement with an agent for each hero there.
using System;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnSubModuleLoad() { }

        protected internal virtual void OnGameStart(Game game, IGameStarter gameStarterObject) { }
    }

    public sealed class Mission : IMission
    {
        internal Mission(Settlement settlement)
        {
            Settlement = settlement;
            foreach (Hero hero in Campaign.Current.Heroes.Where(h => h.IsAlive && h.CurrentSettlement == settlement))
            {
                Agent agent = new Agent(hero);
                Agents.Add(agent);
                if (hero == Hero.MainHero) MainAgent = agent;
            }
        }

        public static Mission Current { get; internal set; }

        public Agent MainAgent { get; }
        public MBReadOnlyList<Agent> Agents { get; } = new MBReadOnlyList<Agent>();
        internal Settlement Settlement { get; }

        /// <summary>Leaves the scene and raises the mission's end.</summary>
        public void EndMission()
        {
            Current = null;
            Console.WriteLine($"-- left the scene in {Settlement.Name} --");
            CampaignEvents.OnMissionEndedEvent.Invoke(this);
        }
    }

    /// <summary>A hero's body in the scene; its health is the hero's hit points.</summary>
    public sealed class Agent
    {
        [Flags]
        public enum AIScriptedFrameFlags
        {
            None = 0,
            InConversation = 1,
        }

        internal Agent(Hero hero) { Hero = hero; }

        internal Hero Hero { get; }
        internal AIScriptedFrameFlags ScriptedFlags { get; set; }

        public float Health
        {
            get => Hero.HitPoints;
            set => Hero.HitPoints = (int)value;
        }

        public AIScriptedFrameFlags GetScriptedFlags() => ScriptedFlags;
    }
}
