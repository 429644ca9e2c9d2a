// Stand-in for the game, not the game: clans and kingdoms, their members, fiefs and wars.
using System.Linq;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.CampaignSystem
{
    /// <summary>A side in a war: a kingdom, or a clan outside any kingdom.</summary>
    public interface IFaction
    {
        string StringId { get; }

        bool IsAtWarWith(IFaction other);
    }

    public sealed class Clan : MBObjectBase, IFaction
    {
        internal Clan(string stringId, TextObject name)
        {
            StringId = stringId;
            NameText = name;
            InformalName = name;
        }

        public static Clan PlayerClan => Campaign.Current?.PlayerClan;

        public TextObject Name => NameText;
        internal TextObject InformalName { get; private set; }
        public int Tier { get; internal set; }
        internal float Renown { get; private set; }
        public Hero Leader { get; private set; }
        public CultureObject Culture { get; set; }
        public Banner Banner { get; set; }
        public Settlement HomeSettlement { get; private set; }
        public MBReadOnlyList<Hero> Companions { get; } = new MBReadOnlyList<Hero>();
        internal MBReadOnlyList<Hero> HeroList { get; } = new MBReadOnlyList<Hero>();
        public MBReadOnlyList<Hero> Heroes => HeroList;
        public MBReadOnlyList<Town> Fiefs => new MBReadOnlyList<Town>(Settlement.All.Where(s => s.Town != null && s.OwnerClan == this).Select(s => s.Town));
        internal IFaction MapFaction => (IFaction)Kingdom ?? this;

        public Kingdom Kingdom { get; set; }

        /// <summary>Creates and registers a new clan with no members.</summary>
        public static Clan CreateClan(string stringID)
        {
            Clan clan = new Clan(stringID, new TextObject(stringID));
            Campaign.Current.Clans.Add(clan);
            return clan;
        }

        public void SetInitialHomeSettlement(Settlement settlement) => HomeSettlement = settlement;

        public void SetLeader(Hero leader)
        {
            Leader = leader;
            if (leader.Clan != this) leader.Clan = this;
        }

        public void ChangeClanName(TextObject name, TextObject informalName)
        {
            NameText = name;
            InformalName = informalName;
        }

        /// <summary>
        /// Here the value is only added to the renown, and the tier and the notify flag are left
        /// untouched. In the game, a rise in renown can also raise the clan's tier.
        /// </summary>
        public void AddRenown(float value, bool shouldNotify = true) => Renown += value;

        public bool IsAtWarWith(IFaction other) => Campaign.Current.Wars.Contains(Campaign.Pair(MapFaction, other is Clan clan ? clan.MapFaction : other));
    }

    public sealed class Kingdom : MBObjectBase, IFaction
    {
        internal Kingdom(string stringId, TextObject name, Hero leader)
        {
            StringId = stringId;
            NameText = name;
            Leader = leader;
        }

        public TextObject Name => NameText;
        public Hero Leader { get; internal set; }

        public bool IsAtWarWith(IFaction other) => Campaign.Current.Wars.Contains(Campaign.Pair(this, other is Clan clan ? clan.MapFaction : other));
    }
}
