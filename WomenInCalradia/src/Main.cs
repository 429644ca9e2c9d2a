/*
 * Sets up the mod with the game. When the submodule loads, it reads its settings from the module's
 * config.xml. When a story campaign starts, it removes the stock companion and companion-grievance
 * behaviors and registers the mod's own campaign behaviors, two of them only when the matching
 * setting is on.
 */
using System.IO;
using System.Linq;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.Library;

namespace Women_In_Calradia
{
    public class Main : MBSubModuleBase
    {
        protected override void OnSubModuleLoad()
        {
            base.OnSubModuleLoad();

            // This runs before any game starts, so behaviors created in OnGameStart can read
            // Settings.Instance in their field initializers.
            Settings.Instance = SettingsLoader.LoadSettings(Path.Combine(BasePath.Name, "Modules", "WomeninCalradia", "config.xml"));
        }

        protected override void OnGameStart(Game game, IGameStarter gameStarterObject)
        {
            base.OnGameStart(game, gameStarterObject);
            // Other game modes, and a null Campaign.Current, leave the behavior list unchanged.
            if (Campaign.Current?.GameMode == CampaignGameMode.Campaign)
            {
                CampaignGameStarter starter = (CampaignGameStarter)gameStarterObject;
                var companionsBehavior = starter.CampaignBehaviors.OfType<CompanionsCampaignBehavior>().FirstOrDefault();
                // A stock behavior is removed only if it is registered; if it is absent, the call
                // is skipped.
                if (companionsBehavior != null) starter.RemoveBehavior(companionsBehavior);
                var grievanceBehavior = starter.CampaignBehaviors.OfType<CompanionGrievanceBehavior>().FirstOrDefault();
                if (grievanceBehavior != null) starter.RemoveBehavior(grievanceBehavior);


                starter.AddBehavior(new ZALVERO_TWKhajiit());
                starter.AddBehavior(new ZALVERO_WIC());
                // These two behaviors are optional and are added only when their setting is true.
                if (Settings.Instance.Male_Companions) starter.AddBehavior(new ZALVERO_MIC());
                if (Settings.Instance.Merchant) starter.AddBehavior(new ZALVERO_Merchant());
            }
        }

    }
}
