// Stand-in for the game, not the game: the traits and perks the module asks about.
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.CampaignSystem.CharacterDevelopment
{
    public sealed class TraitObject : MBObjectBase
    {
        internal TraitObject(string id) { StringId = id; NameText = new TextObject(id); }

        public TextObject Name => NameText;
    }

    public static class DefaultTraits
    {
        public static TraitObject Mercy { get; } = new TraitObject("Mercy");
        public static TraitObject Valor { get; } = new TraitObject("Valor");
        public static TraitObject Honor { get; } = new TraitObject("Honor");
        public static TraitObject Generosity { get; } = new TraitObject("Generosity");
        public static TraitObject Calculating { get; } = new TraitObject("Calculating");

        internal static TraitObject[] All => new[] { Mercy, Valor, Honor, Generosity, Calculating };
    }

    public sealed class PerkObject : MBObjectBase
    {
        internal PerkObject(string id, string name) { StringId = id; NameText = new TextObject(name); }

        public TextObject Name => NameText;
    }

    /// <summary>
    /// Only two Charm perks exist in this stub; the game's DefaultPerks holds perks for every
    /// skill.
    /// </summary>
    public static class DefaultPerks
    {
        public static class Charm
        {
            public static PerkObject Virile { get; } = new PerkObject("CharmVirile", "Virile");
            public static PerkObject InBloom { get; } = new PerkObject("CharmInBloom", "In Bloom");
        }

        internal static PerkObject[] All => new[] { Charm.Virile, Charm.InBloom };
    }
}
