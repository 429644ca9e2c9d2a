// Stand-in for the game, not the game: the core game objects (characters, items, skills, bodies,
// banners), quick messages and random picks.
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.Core
{
    public interface IGameStarter
    {
    }

    public interface IMission
    {
    }

    public class Game
    {
    }

    public class GameState
    {
    }

    /// <summary>The map, unless a scene (mission) is running.</summary>
    public sealed class GameStateManager
    {
        private readonly GameState _mapState = new TaleWorlds.CampaignSystem.GameState.MapState();
        private readonly GameState _missionState = new GameState();

        public static GameStateManager Current { get; } = new GameStateManager();

        /// <summary>
        /// Here the state is the map state when no mission runs and one plain state otherwise. The
        /// game's manager keeps a stack of pushed states, such as menus and screens, and gives the
        /// one on top.
        /// </summary>
        public GameState ActiveState => TaleWorlds.MountAndBlade.Mission.Current == null ? _mapState : _missionState;
    }

    public enum Occupation
    {
        NotAssigned,
        Wanderer,
        Lord,
        Merchant,
    }

    public enum BattleSideEnum
    {
        None,
        Defender,
        Attacker,
    }

    public readonly struct StaticBodyProperties
    {
        internal StaticBodyProperties(string key) { Key = key; }

        internal string Key { get; }

        public override string ToString() => Key;
    }

    public readonly struct BodyProperties
    {
        internal BodyProperties(StaticBodyProperties staticProperties) { StaticProperties = staticProperties; }

        public StaticBodyProperties StaticProperties { get; }
    }

    public class BasicCharacterObject : MBObjectBase
    {
        public bool IsFemale { get; internal set; }

        /// <summary>A template's age; a hero's own age is on the hero.</summary>
        public float Age { get; internal set; }
    }

    public sealed class ItemObject : MBObjectBase
    {
        public enum ItemTiers
        {
            Tier1,
            Tier2,
            Tier3,
            Tier4,
            Tier5,
            Tier6,
        }

        public enum ItemTypeEnum
        {
            Goods,
            OneHandedWeapon,
            TwoHandedWeapon,
            Polearm,
            Bow,
            Thrown,
            Banner,
            Horse,
            HeadArmor,
            BodyArmor,
            ChestArmor,
            Cape,
            HandArmor,
            LegArmor,
        }

        public TextObject Name => NameText;
        public ItemTiers Tier { get; internal set; }
        public ItemTypeEnum ItemType { get; internal set; }
        internal bool IsFood { get; set; }
    }

    public readonly struct EquipmentElement
    {
        internal EquipmentElement(ItemObject item) { Item = item; }

        public ItemObject Item { get; }
    }

    public sealed class SkillObject : MBObjectBase
    {
        internal SkillObject(string id) { StringId = id; NameText = new TextObject(id); }

        public TextObject Name => NameText;
    }

    public static class DefaultSkills
    {
        public static SkillObject OneHanded { get; } = new SkillObject("OneHanded");
        public static SkillObject TwoHanded { get; } = new SkillObject("TwoHanded");
        public static SkillObject Polearm { get; } = new SkillObject("Polearm");
        public static SkillObject Bow { get; } = new SkillObject("Bow");
        public static SkillObject Crossbow { get; } = new SkillObject("Crossbow");
        public static SkillObject Throwing { get; } = new SkillObject("Throwing");
        public static SkillObject Riding { get; } = new SkillObject("Riding");
        public static SkillObject Athletics { get; } = new SkillObject("Athletics");
        public static SkillObject Crafting { get; } = new SkillObject("Crafting");
        public static SkillObject Scouting { get; } = new SkillObject("Scouting");
        public static SkillObject Tactics { get; } = new SkillObject("Tactics");
        public static SkillObject Leadership { get; } = new SkillObject("Leadership");
        public static SkillObject Charm { get; } = new SkillObject("Charm");
        public static SkillObject Trade { get; } = new SkillObject("Trade");
        public static SkillObject Steward { get; } = new SkillObject("Steward");
        public static SkillObject Medicine { get; } = new SkillObject("Medicine");
        public static SkillObject Engineering { get; } = new SkillObject("Engineering");

        internal static IEnumerable<SkillObject> All => new[] { OneHanded, TwoHanded, Polearm, Bow, Crossbow, Throwing, Riding, Athletics, Crafting, Scouting, Tactics, Leadership, Charm, Trade, Steward, Medicine, Engineering };
    }

    public sealed class Banner
    {
        private Banner(string code) { Code = code; }

        internal string Code { get; }

        public static Banner CreateRandomClanBanner(int seed = -1)
        {
            Random random = seed == -1 ? MBRandom.Random : new Random(seed);
            return new Banner($"banner-{random.Next(1000, 10000)}");
        }
    }

    public static class MBInformationManager
    {
        public static void AddQuickInformation(TextObject message, int extraTimeInMs = 0, BasicCharacterObject announcerCharacter = null, object announcerEquipment = null, string soundEventPath = "")
        {
            // Here the message is only printed to the console, and the time, announcer, equipment
            // and sound are ignored. The game shows the message on screen.
            Console.WriteLine("[quick] " + message);
        }
    }

    internal static class MBRandom
    {
        internal static readonly Random Random = new Random();
    }

    public static class CoreExtensions
    {
        /// <summary>
        /// An empty list throws here, because Next(0) gives 0 and index 0 is then read. The game's
        /// version gives the default value of T instead.
        /// </summary>
        public static T GetRandomElement<T>(this IReadOnlyList<T> list) => list[MBRandom.Random.Next(list.Count)];

        public static T GetRandomElementInefficiently<T>(this IEnumerable<T> source)
        {
            List<T> items = source.ToList();
            return items[MBRandom.Random.Next(items.Count)];
        }
    }
}
