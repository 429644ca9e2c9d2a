// Stand-in for the game, not the game: a hero and all the state the module reads and changes on it
// (name, body, age and birthday, family, clan, place, party, relations, skills, perks, traits,
// gold, hit points, pregnancy).
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.CampaignSystem
{
    public sealed class Hero : MBObjectBase
    {
        public enum CharacterStates
        {
            NotSpawned,
            Active,
            Prisoner,
            Dead,
            Disabled,
        }

        private static int _nextId;

        private readonly Dictionary<SkillObject, int> _skills = new Dictionary<SkillObject, int>();
        private readonly Dictionary<SkillObject, float> _skillXp = new Dictionary<SkillObject, float>();
        private readonly Dictionary<TraitObject, int> _traits = new Dictionary<TraitObject, int>();
        private readonly HashSet<PerkObject> _perks = new HashSet<PerkObject>();
        private CampaignTime _birthDay;
        private Clan _clan;
        private Clan _companionOf;
        private Hero _father;
        private Hero _mother;

        internal Hero(string stringId, TextObject name, bool isFemale, CharacterObject template)
        {
            Id = _nextId++;
            StringId = stringId;
            NameText = name;
            FirstName = name;
            IsFemale = isFemale;
            Template = template;
            CharacterObject = new CharacterObject { StringId = stringId, NameText = name, IsFemale = isFemale, HeroObject = this };
            HitPoints = MaxHitPoints;
        }

        public static Hero MainHero => Campaign.Current?.MainHero;
        public static Hero OneToOneConversationHero => Campaign.Current?.ConversationManager.OneToOneConversationHero;
        public static MBReadOnlyList<Hero> AllAliveHeroes => Campaign.Current.AliveHeroes;
        public static MBReadOnlyList<Hero> DeadOrDisabledHeroes => Campaign.Current.DeadOrDisabledHeroes;

        public static Hero FindFirst(Func<Hero, bool> predicate) => Campaign.Current.Heroes.FirstOrDefault(predicate);

        internal int Id { get; }
        public TextObject Name => NameText;
        internal TextObject FirstName { get; private set; }
        public CharacterObject Template { get; }
        public CharacterObject CharacterObject { get; }
        public StaticBodyProperties StaticBodyProperties { get; set; }
        internal (int Hair, int Beard, int Tattoo) Hair { get; private set; }
        public CultureObject Culture { get; set; }
        public bool IsFemale { get; }
        public TextObject EncyclopediaText { get; set; }
        public int Level { get; set; }
        public HeroDeveloper HeroDeveloper { get; } = new HeroDeveloper();
        public CharacterStates HeroState { get; private set; }
        public Occupation Occupation { get; private set; }
        public bool HasMet { get; internal set; }
        public bool IsPregnant { get; set; }
        public int Gold { get; internal set; }
        public int HitPoints { get; internal set; }
        /// <summary>
        /// Fixed at 100 for every hero here. In the game, a hero's maximum hit points come from the
        /// character's stats and perks.
        /// </summary>
        public int MaxHitPoints => 100;
        public Town GovernorOf { get; internal set; }
        public Settlement HomeSettlement { get; private set; }
        internal Settlement BornSettlement { get; set; }
        internal Settlement StayingInSettlement { get; set; }
        public MobileParty PartyBelongedTo { get; internal set; }
        public Hero Spouse { get; set; }
        public MBReadOnlyList<Hero> ExSpouses { get; } = new MBReadOnlyList<Hero>();
        public MBReadOnlyList<Hero> Children { get; } = new MBReadOnlyList<Hero>();

        public bool IsActive => HeroState == CharacterStates.Active;
        public bool IsAlive => HeroState != CharacterStates.Dead;
        public bool IsPrisoner => HeroState == CharacterStates.Prisoner;
        public bool IsWanderer => Occupation == Occupation.Wanderer;
        public bool IsLord => Occupation == Occupation.Lord;
        public float Age => _birthDay.ElapsedYearsUntilNow;
        public Settlement CurrentSettlement => PartyBelongedTo != null ? PartyBelongedTo.CurrentSettlement : StayingInSettlement;
        public bool IsKingdomLeader => Clan?.Kingdom != null && Clan.Kingdom.Leader == this;
        public bool IsPlayerCompanion => CompanionOf != null && CompanionOf == Clan.PlayerClan;

        /// <summary>The other heroes of this hero's party who are companions of its clan.</summary>
        public IEnumerable<Hero> CompanionsInParty => PartyBelongedTo == null ? Enumerable.Empty<Hero>() : PartyBelongedTo.MemberHeroes.Where(h => h != this && h.CompanionOf != null && h.CompanionOf == Clan).ToList();

        /// <summary>A companion's clan is the clan it serves.</summary>
        public Clan Clan
        {
            get => _companionOf ?? _clan;
            set
            {
                _clan?.HeroList.Remove(this);
                _clan = value;
                _clan?.HeroList.Add(this);
            }
        }

        public Clan CompanionOf
        {
            get => _companionOf;
            set
            {
                _companionOf?.Companions.Remove(this);
                _companionOf = value;
                if (value != null && !value.Companions.Contains(this)) value.Companions.Add(this);
            }
        }

        public Hero Father
        {
            get => _father;
            set { _father?.Children.Remove(this); _father = value; value?.Children.Add(this); }
        }

        public Hero Mother
        {
            get => _mother;
            set { _mother?.Children.Remove(this); _mother = value; value?.Children.Add(this); }
        }

        public void SetBirthDay(CampaignTime birthday) => _birthDay = birthday;

        public void SetName(TextObject fullName, TextObject firstName)
        {
            NameText = fullName;
            FirstName = firstName;
            CharacterObject.NameText = fullName;
        }

        public void ChangeState(CharacterStates newState) => HeroState = newState;

        public void SetNewOccupation(Occupation occupation) => Occupation = occupation;

        /// <summary>
        /// Here the three values are only kept on Hair and StaticBodyProperties stays as it was. In
        /// the game they are written into the hero's body properties.
        /// </summary>
        public void ModifyHair(int hair, int beard, int tattoo) => Hair = (hair, beard, tattoo);

        /// <summary>Home is the clan's home, else where the hero was born, else where the hero is.</summary>
        public void UpdateHomeSettlement() => HomeSettlement = Clan?.HomeSettlement ?? BornSettlement ?? CurrentSettlement;

        public void SetPersonalRelation(Hero otherHero, int value)
        {
            Campaign.Current.Relations[Campaign.Pair(this, otherHero)] = Math.Clamp(value, -100, 100);
        }

        public int GetRelation(Hero otherHero)
        {
            return Campaign.Current.Relations.TryGetValue(Campaign.Pair(this, otherHero), out int relation) ? relation : 0;
        }

        public int GetRelationWithPlayer() => GetRelation(MainHero);

        public int GetSkillValue(SkillObject skill) => _skills.TryGetValue(skill, out int value) ? value : 0;

        internal void SetSkillValue(SkillObject skill, int value) => _skills[skill] = value;

        /// <summary>Every 100 experience points raise the skill by one.</summary>
        public void AddSkillXp(SkillObject skill, float xpAmount)
        {
            // A flat 100 points per skill point, with no learning rate or cap. In the game, the
            // experience needed for each point grows with the skill level and goes through the
            // hero's developer. For example, 250 points on a fresh skill give 2 points here and
            // keep 50 as leftover.
            float xp = (_skillXp.TryGetValue(skill, out float old) ? old : 0f) + xpAmount;
            int levels = (int)(xp / 100f);
            _skillXp[skill] = xp - levels * 100f;
            SetSkillValue(skill, GetSkillValue(skill) + levels);
        }

        public void ClearSkills()
        {
            _skills.Clear();
            _skillXp.Clear();
        }

        public bool GetPerkValue(PerkObject perk) => _perks.Contains(perk);

        internal void SetPerkValue(PerkObject perk, bool value)
        {
            if (value) _perks.Add(perk); else _perks.Remove(perk);
        }

        public int GetTraitLevel(TraitObject trait) => _traits.TryGetValue(trait, out int level) ? level : 0;

        internal void SetTraitLevel(TraitObject trait, int level) => _traits[trait] = level;

        public void ChangeHeroGold(int changeAmount) => Gold += changeAmount;

        public void Heal(int healAmount, bool addXp = true) => HitPoints = Math.Min(MaxHitPoints, HitPoints + healAmount);
    }

    public sealed class HeroDeveloper
    {
        public int UnspentAttributePoints { get; set; }
        public int UnspentFocusPoints { get; set; }
    }
}
