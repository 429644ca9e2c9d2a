// Stand-in for the game, not the game: character templates and cultures, and the makers of new
// heroes and of their names.
using System.Linq;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.CampaignSystem
{
    /// <summary>A template from the data files, or the character of one hero.</summary>
    public sealed class CharacterObject : BasicCharacterObject
    {
        public static CharacterObject Find(string idString) => MBObjectManager.Instance.GetObject<CharacterObject>(idString);

        public static MBReadOnlyList<CharacterObject> All => MBObjectManager.Instance.GetObjectTypeList<CharacterObject>();

        public bool HiddenInEncyclopedia { get; set; }
        public Occupation Occupation { get; internal set; }
        internal CultureObject Culture { get; set; }
        internal StaticBodyProperties Body { get; set; }
        internal Hero HeroObject { get; set; }

        public BodyProperties GetBodyPropertiesMin(bool returnBaseValue = false) => new BodyProperties(HeroObject != null ? HeroObject.StaticBodyProperties : Body);
    }

    public sealed class CultureObject : MBObjectBase
    {
    }

    public static class HeroCreator
    {
        private static int _count;

        /// <summary>
        /// Creates a hero from a template: its name, gender, occupation, culture and body, at the
        /// given age (the template's when none is given), born in the given settlement and member
        /// of the given clan. The hero is not yet active nor placed anywhere.
        /// </summary>
        public static Hero CreateSpecialHero(CharacterObject template, Settlement bornSettlement = null, Clan faction = null, Clan supporterOfClan = null, int age = -1)
        {
            Hero hero = new Hero($"{template.StringId}_{++_count}", template.GetName(), template.IsFemale, template)
            {
                Culture = template.Culture,
                StaticBodyProperties = template.Body,
                BornSettlement = bornSettlement,
                Clan = faction,
                Level = 10,
            };
            hero.SetNewOccupation(template.Occupation);
            hero.SetBirthDay(Helpers.HeroHelper.GetRandomBirthDayForAge(age >= 0 ? age : template.Age));
            hero.UpdateHomeSettlement();
            Campaign.Current.Heroes.Add(hero);
            CampaignEvents.HeroCreated.Invoke(hero, false);
            return hero;
        }

        /// <summary>A child born to a mother: in the father's clan (else the mother's), with a tenth of its parents' skills.</summary>
        internal static Hero DeliverOffSpring(Hero mother, Hero father)
        {
            bool isFemale = MBRandom.Random.Next(2) == 0;
            Hero child = new Hero($"child_{++_count}", new TextObject("Newborn"), isFemale, mother.Template)
            {
                Culture = mother.Culture,
                StaticBodyProperties = mother.StaticBodyProperties,
                BornSettlement = mother.CurrentSettlement,
                Clan = father?.Clan ?? mother.Clan,
                Father = father,
                Mother = mother,
            };
            child.SetNewOccupation(Occupation.Lord);
            child.SetBirthDay(CampaignTime.Now);
            foreach (SkillObject skill in DefaultSkills.All)
            {
                child.SetSkillValue(skill, (mother.GetSkillValue(skill) + (father?.GetSkillValue(skill) ?? 0)) / 10);
            }
            child.ChangeState(Hero.CharacterStates.Active);
            child.UpdateHomeSettlement();
            Campaign.Current.Heroes.Add(child);
            CampaignEvents.HeroCreated.Invoke(child, true);
            return child;
        }
    }

    public sealed class NameGenerator
    {
        private static readonly string[] FemaleNames = { "Alda", "Brina", "Ceri", "Dalia", "Elin", "Fira", "Greta", "Hilde", "Irena", "Jona" };
        private static readonly string[] MaleNames = { "Arn", "Boris", "Cado", "Doran", "Evan", "Falk", "Gero", "Holm", "Ivo", "Jorek" };

        public static NameGenerator Current { get; } = new NameGenerator();

        /// <summary>A first name picked by gender; the full name is the first name.</summary>
        public void GenerateHeroNameAndHeroFullName(Hero hero, out TextObject firstName, out TextObject fullName, bool useDeterministicValues = true)
        {
            string[] names = hero.IsFemale ? FemaleNames : MaleNames;
            firstName = new TextObject(names[MBRandom.Random.Next(names.Length)]);
            fullName = firstName;
        }
    }

    public static class Romance
    {
        public enum RomanceLevelEnum
        {
            Untested,
            FailedInCompatibility,
            FailedInPracticalities,
            CourtshipStarted,
            Marriage,
            Ended,
        }
    }
}
