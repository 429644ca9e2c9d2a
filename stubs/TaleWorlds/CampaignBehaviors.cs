// Stand-in for the game, not the game: the stock campaign behaviours that the module reaches into.
// The companion and grievance behaviours are plain (Main removes them); pregnancies are kept and a
// child is born when it is due; crafting stamina is kept per hero.
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.Core;

namespace TaleWorlds.CampaignSystem.CampaignBehaviors
{
    public class CompanionsCampaignBehavior : CampaignBehaviorBase
    {
        public override void RegisterEvents() { }

        public override void SyncData(IDataStore dataStore) { }
    }

    public class CompanionGrievanceBehavior : CampaignBehaviorBase
    {
        public override void RegisterEvents() { }

        public override void SyncData(IDataStore dataStore) { }
    }

    public class PregnancyCampaignBehavior : CampaignBehaviorBase
    {
        private List<Pregnancy> _heroPregnancies = new List<Pregnancy>();

        public override void RegisterEvents() => CampaignEvents.DailyTickEvent.AddNonSerializedListener(this, DailyTick);

        public override void SyncData(IDataStore dataStore) => dataStore.SyncData("_heroPregnancies", ref _heroPregnancies);

        /// <summary>The mother conceives by her spouse; the child is due after the model's duration.</summary>
        private void ChildConceived(Hero mother)
        {
            _heroPregnancies.Add(new Pregnancy(mother, mother.Spouse, CampaignTime.DaysFromNow(Campaign.Current.Models.PregnancyModel.PregnancyDurationInDays)));
            mother.IsPregnant = true;
        }

        internal Hero FatherOfChildOf(Hero mother) => _heroPregnancies.FirstOrDefault(p => p.Mother == mother)?.Father;

        private void DailyTick()
        {
            foreach (Pregnancy pregnancy in _heroPregnancies.Where(p => p.DueDate.IsPast).ToList())
            {
                _heroPregnancies.Remove(pregnancy);
                pregnancy.Mother.IsPregnant = false;
                if (!pregnancy.Mother.IsAlive) continue;
                Hero child = HeroCreator.DeliverOffSpring(pregnancy.Mother, pregnancy.Father);
                Console.WriteLine($"[log] {pregnancy.Mother.Name} has given birth to {child.Name}.");
            }
        }

        private class Pregnancy
        {
            public readonly Hero Mother;
            public readonly Hero Father;
            public readonly CampaignTime DueDate;

            public Pregnancy(Hero pregnantHero, Hero father, CampaignTime dueDate)
            {
                Mother = pregnantHero;
                Father = father;
                DueDate = dueDate;
            }
        }
    }

    /// <summary>Crafting stamina per hero; a hero who never crafted has full stamina.</summary>
    public class CraftingCampaignBehavior : CampaignBehaviorBase
    {
        private Dictionary<Hero, int> _heroCraftingStamina = new Dictionary<Hero, int>();

        public override void RegisterEvents() { }

        public override void SyncData(IDataStore dataStore) => dataStore.SyncData("_heroCraftingStamina", ref _heroCraftingStamina);

        /// <summary>A hundred, and one more for every five points of crafting skill.</summary>
        public int GetMaxHeroCraftingStamina(Hero hero) => 100 + hero.GetSkillValue(DefaultSkills.Crafting) / 5;

        public int GetHeroCraftingStamina(Hero hero) => _heroCraftingStamina.TryGetValue(hero, out int stamina) ? stamina : GetMaxHeroCraftingStamina(hero);

        public void SetHeroCraftingStamina(Hero hero, int value) => _heroCraftingStamina[hero] = Math.Max(0, value);
    }
}
