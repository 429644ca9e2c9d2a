// Stand-in for the game, not the game: parties on the map (the player's, caravans, lord parties),
// their heroes, items, food, roles and armies.
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Library;

namespace TaleWorlds.CampaignSystem.Party
{
    public sealed class MobileParty
    {
        internal MobileParty(Hero leader, Clan clan)
        {
            Party = new PartyBase(this);
            LeaderHero = leader;
            ActualClan = clan;
        }

        public static MobileParty MainParty => Campaign.Current?.MainParty;

        public PartyBase Party { get; }
        public Hero LeaderHero { get; internal set; }
        public Clan ActualClan { get; }
        public bool IsCaravan { get; internal set; }
        public bool IsLordParty { get; internal set; }
        public MapEvent MapEvent { get; internal set; }
        public Army Army { get; internal set; }
        public Settlement CurrentSettlement { get; internal set; }
        public ItemRoster ItemRoster => Party.ItemRoster;
        internal List<Hero> MemberHeroes { get; } = new List<Hero>();
        internal int Troops { get; set; }
        internal Hero Scout { get; set; }
        internal Hero Engineer { get; set; }

        public Hero EffectiveScout => Scout ?? LeaderHero;
        public Hero EffectiveEngineer => Engineer ?? LeaderHero;

        /// <summary>Every twenty men eat one food a day, and a party eats at least one a day.</summary>
        public int GetNumDaysForFoodToLast()
        {
            int food = ItemRoster.Where(e => e.EquipmentElement.Item.IsFood).Sum(e => e.Amount);
            float perDay = System.Math.Max(1f, (MemberHeroes.Count + Troops) / 20f);
            return (int)(food / perDay);
        }
    }

    public sealed class PartyBase
    {
        internal PartyBase(MobileParty mobileParty) { MobileParty = mobileParty; }

        public static PartyBase MainParty => MobileParty.MainParty?.Party;

        public MobileParty MobileParty { get; }
        public ItemRoster ItemRoster { get; } = new ItemRoster();
    }
}

namespace TaleWorlds.CampaignSystem
{
    public sealed class Army
    {
        internal Army(TaleWorlds.CampaignSystem.Party.MobileParty leaderParty) { Parties.Add(leaderParty); }

        public MBReadOnlyList<TaleWorlds.CampaignSystem.Party.MobileParty> Parties { get; } = new MBReadOnlyList<TaleWorlds.CampaignSystem.Party.MobileParty>();

        /// <summary>The parties of an army march together, so every member party is attached.</summary>
        public bool DoesLeaderPartyAndAttachedPartiesContain(TaleWorlds.CampaignSystem.Party.MobileParty party) => Parties.Contains(party);
    }
}
