// Stand-in for the game, not the game: settlements (towns, castles, villages), their owners and
// sieges, and the places inside a town where the heroes staying there are found.
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements.Locations;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.CampaignSystem.Settlements
{
    public sealed class Settlement : MBObjectBase
    {
        internal enum Kind
        {
            Town,
            Castle,
            Village,
        }

        private readonly Kind _kind;

        internal Settlement(string stringId, TextObject name, Kind kind)
        {
            StringId = stringId;
            NameText = name;
            _kind = kind;
            if (kind != Kind.Village) Town = new Town(this);
        }

        public static MBReadOnlyList<Settlement> All => Campaign.Current.Settlements;
        public static Settlement CurrentSettlement => MobileParty.MainParty?.CurrentSettlement;

        public TextObject Name => NameText;
        public bool IsTown => _kind == Kind.Town;
        public bool IsCastle => _kind == Kind.Castle;
        public bool IsVillage => _kind == Kind.Village;
        public bool IsUnderSiege { get; internal set; }
        public Clan OwnerClan { get; internal set; }
        public Town Town { get; }
        public LocationComplex LocationComplex { get; } = new LocationComplex();

        /// <summary>The heroes staying here on their own, outside any party.</summary>
        public MBReadOnlyList<Hero> HeroesWithoutParty => new MBReadOnlyList<Hero>(Campaign.Current.Heroes.Where(h => h.IsAlive && h.PartyBelongedTo == null && h.StayingInSettlement == this));
    }

    /// <summary>The fief part of a town or castle.</summary>
    public sealed class Town
    {
        internal Town(Settlement settlement) { Settlement = settlement; }

        public Settlement Settlement { get; }
    }
}

namespace TaleWorlds.CampaignSystem.Settlements.Locations
{
    public sealed class LocationCharacter
    {
        internal LocationCharacter(Hero hero) { Hero = hero; }

        internal Hero Hero { get; }
    }

    public sealed class Location
    {
        internal Location(string id) { StringId = id; }

        public string StringId { get; }
        internal List<LocationCharacter> Characters { get; } = new List<LocationCharacter>();
    }

    /// <summary>The places of a settlement; a hero who comes to stay is put in its center.</summary>
    public sealed class LocationComplex
    {
        /// <summary>
        /// Every settlement, a village too, gets these same three places; in the game a village's
        /// center has the id village_center and a town has more places, such as the arena.
        /// </summary>
        private readonly List<Location> _locations = new List<Location> { new Location("center"), new Location("tavern"), new Location("lordshall") };

        public LocationCharacter GetLocationCharacterOfHero(Hero hero) => _locations.SelectMany(l => l.Characters).FirstOrDefault(c => c.Hero == hero);

        public Location GetLocationOfCharacter(Hero hero) => _locations.FirstOrDefault(l => l.Characters.Any(c => c.Hero == hero));

        public Location GetLocationWithId(string id) => _locations.FirstOrDefault(l => l.StringId == id);

        public void ChangeLocation(LocationCharacter locationCharacter, Location fromLocation, Location toLocation)
        {
            fromLocation?.Characters.Remove(locationCharacter);
            toLocation.Characters.Add(locationCharacter);
        }

        internal void AddCharacter(Hero hero) => GetLocationWithId("center").Characters.Add(new LocationCharacter(hero));

        internal void RemoveCharacter(Hero hero)
        {
            foreach (Location location in _locations) location.Characters.RemoveAll(c => c.Hero == hero);
        }
    }
}
