// Stand-in for the game, not the game: the running campaign.
namespace TaleWorlds.CampaignSystem
{
    public abstract class CampaignBehaviorBase
    {
        public abstract void RegisterEvents();
    }
}
