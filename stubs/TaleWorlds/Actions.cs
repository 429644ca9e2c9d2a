// Stand-in for the game, not the game: game actions. Each changes the world the plain way and raises
// the campaign events that the game raises for it. The internal ones are the host's game actions.
using System;
using System.Linq;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;

namespace TaleWorlds.CampaignSystem.Actions
{
    public static class KillCharacterAction
    {
        public enum KillCharacterActionDetail
        {
            None,
            Murdered,
            DiedInBattle,
            DiedOfOldAge,
            Executed,
        }

        internal static void ApplyByMurder(Hero victim, Hero killer = null)
        {
            RemoveHeroFromParty(victim);
            LeaveSettlementAction.ApplyForCharacterOnly(victim);
            victim.ChangeState(Hero.CharacterStates.Dead);
            Console.WriteLine($"[log] {victim.Name} has died.");
            CampaignEvents.HeroKilledEvent.Invoke(victim, killer, KillCharacterActionDetail.Murdered, true);
        }

        internal static void RemoveHeroFromParty(Hero hero)
        {
            hero.PartyBelongedTo?.MemberHeroes.Remove(hero);
            hero.PartyBelongedTo = null;
        }
    }

    public static class ChangeRomanticStateAction
    {
        public static void Apply(Hero person1, Hero person2, Romance.RomanceLevelEnum toWhat)
        {
            Campaign.Current.Romances[Campaign.Pair(person1, person2)] = toWhat;
            CampaignEvents.RomanticStateChanged.Invoke(person1, person2, toWhat);
        }
    }

    public static class ChangeKingdomAction
    {
        public enum ChangeKingdomActionDetail
        {
            JoinKingdom,
            JoinAsMercenary,
            LeaveKingdom,
            CreateKingdom,
        }
    }

    public static class EnterSettlementAction
    {
        /// <summary>The hero alone comes to stay in the settlement, leaving where it was.</summary>
        public static void ApplyForCharacterOnly(Hero hero, Settlement settlement)
        {
            LeaveSettlementAction.ApplyForCharacterOnly(hero);
            hero.StayingInSettlement = settlement;
            settlement.LocationComplex.AddCharacter(hero);
        }

        internal static void ApplyForParty(MobileParty party, Settlement settlement)
        {
            party.CurrentSettlement = settlement;
            if (party == MobileParty.MainParty) PlayerEncounter.Current = new PlayerEncounter();
            CampaignEvents.AfterSettlementEntered.Invoke(party, settlement, party.LeaderHero);
        }
    }

    internal static class LeaveSettlementAction
    {
        internal static void ApplyForCharacterOnly(Hero hero)
        {
            hero.StayingInSettlement?.LocationComplex.RemoveCharacter(hero);
            hero.StayingInSettlement = null;
        }

        internal static void ApplyForParty(MobileParty party)
        {
            party.CurrentSettlement = null;
            if (party == MobileParty.MainParty) PlayerEncounter.Current = null;
        }
    }

    internal static class AddHeroToPartyAction
    {
        internal static void Apply(Hero hero, MobileParty party)
        {
            KillCharacterAction.RemoveHeroFromParty(hero);
            LeaveSettlementAction.ApplyForCharacterOnly(hero);
            party.MemberHeroes.Add(hero);
            hero.PartyBelongedTo = party;
        }
    }

    internal static class AddCompanionAction
    {
        /// <summary>The hero serves the clan and joins its leader's party.</summary>
        internal static void Apply(Clan clan, Hero companion)
        {
            companion.CompanionOf = clan;
            companion.HasMet = true;
            AddHeroToPartyAction.Apply(companion, clan.Leader.PartyBelongedTo);
            CampaignEvents.NewCompanionAdded.Invoke(companion);
        }
    }

    internal static class MarriageAction
    {
        /// <summary>The two marry; the second joins the first one's clan as one of its lords, but the player stays in the player's clan.</summary>
        internal static void Apply(Hero firstHero, Hero secondHero)
        {
            CampaignEvents.BeforeHeroesMarried.Invoke(firstHero, secondHero, true);
            firstHero.Spouse = secondHero;
            secondHero.Spouse = firstHero;
            Hero joining = secondHero == Hero.MainHero ? firstHero : secondHero;
            joining.CompanionOf = null;
            joining.Clan = (joining == firstHero ? secondHero : firstHero).Clan;
            joining.SetNewOccupation(Occupation.Lord);
            joining.UpdateHomeSettlement();
            ChangeRomanticStateAction.Apply(firstHero, secondHero, Romance.RomanceLevelEnum.Marriage);
            Console.WriteLine($"[log] {firstHero.Name} and {secondHero.Name} are married.");
        }
    }

    internal static class MobilePartyCreator
    {
        /// <summary>A new party of the clan, led by the hero, on the map where the hero is.</summary>
        internal static MobileParty Create(Clan clan, Hero leader, bool isCaravan)
        {
            Settlement settlement = leader.CurrentSettlement;
            MobileParty party = new MobileParty(leader, clan) { IsCaravan = isCaravan, IsLordParty = !isCaravan, CurrentSettlement = settlement };
            AddHeroToPartyAction.Apply(leader, party);
            Campaign.Current.Parties.Add(party);
            CampaignEvents.MobilePartyCreated.Invoke(party);
            return party;
        }
    }

    internal static class CreateKingdomAction
    {
        /// <summary>The clan founds a kingdom that its leader rules.</summary>
        internal static Kingdom Apply(Clan clan, TextObject name)
        {
            Kingdom kingdom = new Kingdom("kingdom_" + clan.StringId, name, clan.Leader);
            Campaign.Current.Kingdoms.Add(kingdom);
            clan.Kingdom = kingdom;
            CampaignEvents.KingdomCreatedEvent.Invoke(kingdom);
            return kingdom;
        }
    }

    internal static class ChangePlayerCharacterAction
    {
        /// <summary>The player goes on as another hero of the clan, who takes over the player's party.</summary>
        internal static void Apply(Hero hero)
        {
            Hero old = Hero.MainHero;
            MobileParty party = MobileParty.MainParty;
            AddHeroToPartyAction.Apply(hero, party);
            party.LeaderHero = hero;
            Campaign.Current.MainHero = hero;
            hero.HasMet = true;
            CampaignEvents.OnPlayerCharacterChangedEvent.Invoke(old, hero, party, false);
        }
    }
}
