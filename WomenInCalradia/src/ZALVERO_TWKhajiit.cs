using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;

namespace Women_In_Calradia
{
    /// <summary>
    /// Replacement for the stock companion behaviour, which Main removes. Each week every town
    /// that is not under siege and has no wanderer gets one ordinary wanderer. The module's own
    /// templates are never used here, because ZALVERO_Library spawns those, one living hero per
    /// template.
    /// </summary>
    public class ZALVERO_TWKhajiit : CampaignBehaviorBase
    {
        public override void RegisterEvents()
        {
            CampaignEvents.WeeklyTickEvent.AddNonSerializedListener(this, new Action(this.OnWeeklyTick));
        }

        public override void SyncData(IDataStore dataStore)
        {
        }

        private void OnWeeklyTick()
        {
            List<CharacterObject> templates = CharacterObject.All.Where(c => c.Occupation == Occupation.Wanderer && !c.StringId.StartsWith("malfoycustom") && c.StringId != "ZALVERO_Merchant").ToList();
            if (templates.IsEmpty())
            {
                return;
            }

            foreach (Settlement settlement in Settlement.All)
            {
                if (settlement.IsTown && !settlement.IsUnderSiege && !settlement.HeroesWithoutParty.Any(h => h.IsWanderer))
                {
                    CharacterObject template = templates.GetRandomElement();
                    Hero wanderer = HeroCreator.CreateSpecialHero(template, settlement, null, null, (int)template.Age);
                    wanderer.ChangeState(Hero.CharacterStates.Active);
                    EnterSettlementAction.ApplyForCharacterOnly(wanderer, settlement);
                }
            }
        }
    }
}
