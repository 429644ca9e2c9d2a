// Stand-in for the game, not the game: its hero helpers.
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;

namespace Helpers
{
    public static class HeroHelper
    {
        /// <summary>A birthday that makes the hero that many whole years old, on a random day of the year.</summary>
        public static CampaignTime GetRandomBirthDayForAge(float age)
        {
            return CampaignTime.DaysFromNow(-(float)(age * CampaignTime.DaysInYear + MBRandom.Random.Next((int)CampaignTime.DaysInYear)));
        }
    }
}
