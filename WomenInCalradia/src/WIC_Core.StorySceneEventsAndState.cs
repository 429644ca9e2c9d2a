/*
 * Holds the third-stage story events for fourteen special heroes, each identified by its slot 0 to
 * 13 in the shared iswho index. A check method per hero decides whether her event can be offered
 * right now. The matching reward method then marks it done in already3 and pays out items, gold,
 * skill points or relation changes through AlertMessage. Some rewards start a special interaction
 * instead: they record the time in times5, set pmode to 1 and close the menu when no mission is
 * running. QuadenoPregnant later ends that interaction by resetting pmode, so all these methods
 * depend on the per-hero arrays and counters declared at the end of the partial class.
 */
using Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using TaleWorlds.Core;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
using TaleWorlds.ObjectSystem;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.LogEntries;
using TaleWorlds.CampaignSystem.Overlay;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem;

namespace Women_In_Calradia
{
	public partial class WIC_Core : CampaignBehaviorBase
	{
		/// <summary>
		/// Training gate for polearm: the out text always carries the requirement message so it can
		/// be shown when the check fails. The result is true only if the player has at least 150
		/// and the conversation hero at most 100, so a player at 149 fails, and so does a trainee
		/// at 101. K4 to K6 follow the same rule for bow, crossbow and throwing.
		/// </summary>
		private bool WIC14_K3(out TextObject text)
		{
			text = new TextObject("{=mfywicsm50}Your polearm skill level must be 150 or higher, and the person being trained must have a corresponding skill level of 100 or lower.", null);
			return Hero.MainHero.GetSkillValue(DefaultSkills.Polearm) >= 150 && Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Polearm) <= 100;
		}

		private bool WIC14_K4(out TextObject text)
		{
			text = new TextObject("{=mfywicsm51}Your bow skill level must be 150 or higher, and the person being trained must have a corresponding skill level of 100 or lower.", null);
			return Hero.MainHero.GetSkillValue(DefaultSkills.Bow) >= 150 && Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Bow) <= 100;
		}

		private bool WIC14_K5(out TextObject text)
		{
			text = new TextObject("{=mfywicsm52}Your crossbow skill level must be 150 or higher, and the person being trained must have a corresponding skill level of 100 or lower.", null);
			return Hero.MainHero.GetSkillValue(DefaultSkills.Crossbow) >= 150 && Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Crossbow) <= 100;
		}

		private bool WIC14_K6(out TextObject text)
		{
			text = new TextObject("{=mfywicsm53}Your throwing level must be 150 or higher, and the person being trained must have a corresponding skill level of 100 or lower.", null);
			return Hero.MainHero.GetSkillValue(DefaultSkills.Throwing) >= 150 && Hero.OneToOneConversationHero.GetSkillValue(DefaultSkills.Throwing) <= 100;
		}

		/// <summary>
		/// Each hero check follows one pattern: her already3 slot must still be false, iswho must
		/// equal her index, bonus[2] must be at least 10, and a hero-specific condition must hold.
		/// Because iswho starts at 14, no check passes until a hero has been selected.
		/// </summary>
		private bool IsSonadel3() {
			if (!already3[0] && iswho == 0 && bonus[2] >= 10 && sit3[iswho] > 2) {
				return true;
			}
			return false;
		}

		private bool IsAnette3() {
			if (!already3[1] && iswho == 1 && bonus[2] >= 10 && sit5[iswho] > 2) {
				return true;
			}
			return false;
		}

		private bool IsQiana3() {
			// The times5 test means more than two days have passed since the last special
			// interaction, and the pregnancy test blocks a repeat while she is pregnant.
			// Belladonna, Linda and Layana share these two conditions.
			if (!already3[2] && iswho == 2 && bonus[2] >= 10 && sit4[iswho] > 2 && times5.ElapsedDaysUntilNow > 2f && !Hero.OneToOneConversationHero.IsPregnant) {
				return true;
			}
			return false;
		}

		private bool IsMina3() {
			// Needs more than 100 days since this hero's times1 entry, with no situation counter
			// involved.
			if (!already3[3] && iswho == 3 && bonus[2] >= 10 && times1[iswho].ElapsedDaysUntilNow > 100f) {
				return true;
			}
			return false;
		}

		private bool IsBelladonna3() {
			if (!already3[4] && iswho == 4 && bonus[2] >= 10 && sit1[iswho] > 2 && times5.ElapsedDaysUntilNow > 2f && !Hero.OneToOneConversationHero.IsPregnant) {
				return true;
			}
			return false;
		}

		private bool IsLinda3() {
			// Linda, Adrianne and Laura depend on presentswitch slots 0, 1 and 2 rather than on a
			// situation counter.
			if (!already3[5] && iswho == 5 && bonus[2] >= 10 && presentswitch[0] && times5.ElapsedDaysUntilNow > 2f && !Hero.OneToOneConversationHero.IsPregnant) {
				return true;
			}
			return false;
		}

		private bool IsAdrianne3() {
			if (!already3[6] && iswho == 6 && bonus[2] >= 10 && presentswitch[1]) {
				return true;
			}
			return false;
		}

		private bool IsLaura3() {
			if (!already3[7] && iswho == 7 && bonus[2] >= 10 && presentswitch[2]) {
				return true;
			}
			return false;
		}

		private bool IsAudre3() {
			// Needs more than 30 days since her times1 entry and bonus[4] still at zero.
			if (!already3[8] && iswho == 8 && bonus[2] >= 10 && times1[iswho].ElapsedDaysUntilNow > 30f && bonus[4] == 0) {
				return true;
			}
			return false;
		}

		private bool IsSuLan3() {
			// Each link of the main party chain is null-checked before the comparison, so the
			// event fires only while she is the party's effective engineer.
			if (!already3[9] && iswho == 9 && bonus[2] >= 10 && PartyBase.MainParty != null && PartyBase.MainParty.MobileParty != null && PartyBase.MainParty.MobileParty.EffectiveEngineer != null && PartyBase.MainParty.MobileParty.EffectiveEngineer == Hero.OneToOneConversationHero) {
				return true;
			}
			return false;
		}

		private bool IsKally3() {
			if (!already3[10] && iswho == 10 && bonus[2] >= 10 && hidesu > 2) {
				return true;
			}
			return false;
		}

		private bool IsFenella3() {
			// This check does not test already3[11], so it can fire again whenever fenelevent is
			// true and she is not among the companions in the player's party.
			if (iswho == 11 && bonus[2] >= 10 && fenelevent && Hero.MainHero.CompanionsInParty != null && !Hero.MainHero.CompanionsInParty.Contains(Hero.OneToOneConversationHero)) {
				return true;
			}
			return false;
		}

		private bool IsLayana3() {
			if (!already3[12] && iswho == 12 && bonus[2] >= 10 && sit2[iswho] > 2 && times5.ElapsedDaysUntilNow > 2f && !Hero.OneToOneConversationHero.IsPregnant) {
				return true;
			}
			return false;
		}

		private bool IsYoselin3() {
			if (!already3[13] && iswho == 13 && bonus[2] >= 10 && yoselevent) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rewards write already3[iswho], so they must run while iswho still points at the hero
		/// whose check just passed. Otherwise another hero's slot would be marked done.
		/// </summary>
		private void IsSonadel3R()
		{
			already3[iswho] = true;
			ItemObject itemObject = MBObjectManager.Instance.GetObject<ItemObject>("wic_sword_sonadel");
			MobileParty.MainParty.ItemRoster.AddToCounts(itemObject, 1);
			TextObject textObject = new TextObject("{=mfywicsm65}You received {MalValue} item as a gift from {Hero}.", null);
			textObject.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
			textObject.SetTextVariable("MalValue", itemObject.Name);
			MBInformationManager.AddQuickInformation(textObject, 4000, null, null);
		}

		private void IsAnette3R()
		{
			already3[iswho] = true;
			// Gives one unspent attribute point and four focus points to the conversation hero,
			// not to the player. Mina's reward is identical.
			Hero.OneToOneConversationHero.HeroDeveloper.UnspentAttributePoints++;
			Hero.OneToOneConversationHero.HeroDeveloper.UnspentFocusPoints += 4;
			string message = new TextObject("{=mfywicsm31}Bonus points have been added to her.", null).ToString();
			TaleWorlds.Library.InformationManager.DisplayMessage(new TaleWorlds.Library.InformationMessage(message));
		}

		private void IsQiana3R()
		{
			// Restarting times5 begins the two-day cooldown checked by Qiana, Belladonna, Linda
			// and Layana. pmode = 1 flags the pending special interaction.
			times5 = CampaignTime.Now;
			already3[iswho] = true;
			pmode = 1;
			// The menu is closed only on the campaign map. Inside a mission the interaction is
			// left pending under pmode.
			if (Mission.Current == null)
			{
				WIC_Close();
			}
		}

		private void IsMina3R()
		{
			already3[iswho] = true;
			Hero.OneToOneConversationHero.HeroDeveloper.UnspentAttributePoints++;
			Hero.OneToOneConversationHero.HeroDeveloper.UnspentFocusPoints += 4;
			string message = new TextObject("{=mfywicsm31}Bonus points have been added to her.", null).ToString();
			TaleWorlds.Library.InformationManager.DisplayMessage(new TaleWorlds.Library.InformationMessage(message));
		}

		private void IsBelladonna3R()
		{
			times5 = CampaignTime.Now;
			already3[iswho] = true;
			pmode = 1;
			if (Mission.Current == null)
			{
				WIC_Close();
			}
		}

		private void IsLinda3R()
		{
			times5 = CampaignTime.Now;
			already3[iswho] = true;
			pmode = 1;
			if (Mission.Current == null)
			{
				WIC_Close();
			}
		}

		private void IsAdrianne3R()
		{
			already3[iswho] = true;
			// num only feeds the on-screen amount, and it matches the 15000 gold actually granted.
			int num = 15000;
			Hero.MainHero.ChangeHeroGold(15000);
			TextObject textObject = new TextObject("{=mfywicsm63}You received {MalValue} Golds from {Hero}.", null);
			textObject.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
			textObject.SetTextVariable("MalValue", num);
			MBInformationManager.AddQuickInformation(textObject, 4000, null, null);
		}

		private void IsLaura3R()
		{
			already3[iswho] = true;
			AlertMessage(10, Hero.OneToOneConversationHero);
		}

		private void IsAudre3R()
		{
			already3[iswho] = true;
			int num = 0;
			// The gold follows the player's clan tier: tier 1 or below gives 5000, tiers 2 to 5
			// give 10000, 15000, 20000 and 25000, and any tier above 5 gives 50000. For example, a
			// tier 4 clan receives 20000.
			if (Hero.MainHero.Clan.Tier <= 1)
			{
				num = 5000;
				Hero.MainHero.ChangeHeroGold(5000);
			}
			else if (Hero.MainHero.Clan.Tier == 2)
			{
				num = 10000;
				Hero.MainHero.ChangeHeroGold(10000);
			}
			else if (Hero.MainHero.Clan.Tier == 3)
			{
				num = 15000;
				Hero.MainHero.ChangeHeroGold(15000);
			}
			else if (Hero.MainHero.Clan.Tier == 4)
			{
				num = 20000;
				Hero.MainHero.ChangeHeroGold(20000);
			}
			else if (Hero.MainHero.Clan.Tier == 5)
			{
				num = 25000;
				Hero.MainHero.ChangeHeroGold(25000);
			}
			else
			{
				num = 50000;
				Hero.MainHero.ChangeHeroGold(50000);
			}
			TextObject textObject = new TextObject("{=mfywicsm63}You received {MalValue} Golds from {Hero}.", null);
			textObject.SetTextVariable("Hero", Hero.OneToOneConversationHero.Name);
			textObject.SetTextVariable("MalValue", num);
			MBInformationManager.AddQuickInformation(textObject, 4000, null, null);
		}

		private void IsSuLan3R()
		{
			already3[iswho] = true;
			AlertMessage(5, Hero.OneToOneConversationHero);
		}

		private void IsKally3R()
		{
			already3[iswho] = true;
			AlertMessage(5, Hero.OneToOneConversationHero);
		}

		/// <summary>
		/// This reward costs 5 relation and does not set already3. Instead it clears fenelevent,
		/// and the check cannot pass again until that flag is set once more.
		/// </summary>
		private void IsFenella3R()
		{
			AlertMessage(-5, Hero.OneToOneConversationHero);
			fenelevent = false;
		}

		private void IsLayana3R()
		{
			already3[iswho] = true;
			times5 = CampaignTime.Now;
			pmode = 1;
			if (Mission.Current == null)
			{
				WIC_Close();
			}
		}

		private void IsYoselin3R()
		{
			already3[iswho] = true;
			AlertMessage(10, Hero.OneToOneConversationHero);
		}

		/// <summary>
		/// The relation change is always applied to the conversation hero, while the messages name
		/// the hero parameter. Every caller here passes the conversation hero. A positive amount
		/// reports an increase; zero or a negative amount reports a decrease shown as its absolute
		/// value.
		/// </summary>
		private void AlertMessage(int amount, Hero hero)
		{
			// Relation is set to the current value plus amount, so amount = -5 on a relation of 12
			// leaves it at 7.
			Hero.MainHero.SetPersonalRelation(Hero.OneToOneConversationHero, Hero.MainHero.GetRelation(Hero.OneToOneConversationHero) + amount);
			if (amount > 0)
			{
				TextObject textObject = new TextObject("{=mfywicsm27}Your relationship with {Hero} has increased. (+ {MalValue})", null);
				textObject.SetTextVariable("Hero", hero.Name);
				textObject.SetTextVariable("MalValue", amount);
				MBInformationManager.AddQuickInformation(textObject, 1000, hero.CharacterObject, null);
			}
			else
			{
				TextObject textObject2 = new TextObject("{=mfywicsm28}Your relationship with {Hero} has decreased. (- {MalValue})", null);
				textObject2.SetTextVariable("Hero", hero.Name);
				textObject2.SetTextVariable("MalValue", Math.Abs(amount));
				MBInformationManager.AddQuickInformation(textObject2, 1000, hero.CharacterObject, null);
			}
			// Extra notes appear only for changes of at least 5 either way. For example, +10 adds
			// the like note, -5 adds the dislike note, and +3 shows the relation message alone.
			if (amount >= 5)
			{
				string message = new TextObject("{=mfywicsm29}She seems to like.", null).ToString();
				TaleWorlds.Library.InformationManager.DisplayMessage(new TaleWorlds.Library.InformationMessage(message));
			}
			if (amount <= -5)
			{
				string message2 = new TextObject("{=mfywicsm30}She seems to dislike.", null).ToString();
				TaleWorlds.Library.InformationManager.DisplayMessage(new TaleWorlds.Library.InformationMessage(message2));
			}
		}

		/// <summary>
		/// Makes the hero pregnant only if she is not pregnant already, then clears pmode. Both
		/// failure paths return before that last line, so pmode stays at 1 after a failed attempt.
		/// </summary>
		private void QuadenoPregnant(Hero hero)
		{
			if (!hero.IsPregnant)
			{
				PregnancyCampaignBehavior campaignBehavior = Campaign.Current.GetCampaignBehavior<PregnancyCampaignBehavior>();
				try
				{
					hero.IsPregnant = true;
					// ChildConceived is private to PregnancyCampaignBehavior, so it is looked up
					// by reflection. If it cannot be found, the flag set just above is reverted
					// and a failure message is shown.
					MethodInfo method = typeof(PregnancyCampaignBehavior).GetMethod("ChildConceived", BindingFlags.Instance | BindingFlags.NonPublic);
					if (method != null)
					{
						method.Invoke(campaignBehavior, new object[] { hero });
					}
					else
					{
						hero.IsPregnant = false;
						MBInformationManager.AddQuickInformation(new TextObject("Pregnancy Failed!", null), 4000, null, null);
						return;
					}
					// For an unmarried hero, the private _heroPregnancies list is searched for
					// entries whose Mother is this hero. The player is written into the Father
					// field only where that field is still null, so an existing father is never
					// overwritten.
					if (hero.Spouse == null)
					{
						FieldInfo field = typeof(PregnancyCampaignBehavior).GetField("_heroPregnancies", BindingFlags.Instance | BindingFlags.NonPublic);
						System.Collections.IEnumerable enumerable = field.GetValue(campaignBehavior) as System.Collections.IEnumerable;
						foreach (object obj in enumerable)
						{
							if (obj != null)
							{
								if (typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic) != null)
								{
									if (typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic).GetField("Mother") != null)
									{
										if (typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic).GetField("Mother").GetValue(obj) != null)
										{
											if ((Hero)typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic).GetField("Mother").GetValue(obj) == hero)
											{
												if (typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic).GetField("Father") != null)
												{
													if (typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic).GetField("Father").GetValue(obj) == null)
													{
														typeof(PregnancyCampaignBehavior).GetNestedType("Pregnancy", BindingFlags.Instance | BindingFlags.NonPublic).GetField("Father").SetValue(obj, Hero.MainHero);
													}
												}
											}
										}
									}
								}
							}
						}
					}
					LogEntry.AddLogEntry(new PregnancyLogEntry(hero));
					// The wording depends on whether she is the player's spouse or not.
					if (Hero.MainHero.Spouse == hero)
					{
						TextObject textObject = new TextObject("{=mfywicsm61}Your wife {Hero} is pregnant with your baby.", null);
						textObject.SetTextVariable("Hero", hero.Name);
						MBInformationManager.AddQuickInformation(textObject, 4000, null, null);
					}
					else
					{
						TextObject textObject2 = new TextObject("{=mfywicsm62}Your companion {Hero} is pregnant with your baby.", null);
						textObject2.SetTextVariable("Hero", hero.Name);
						MBInformationManager.AddQuickInformation(textObject2, 4000, null, null);
					}
				}
				catch
				{
					// Any exception from the reflection calls lands here, undoes the pregnancy
					// flag and reports the failure.
					hero.IsPregnant = false;
					MBInformationManager.AddQuickInformation(new TextObject("Pregnancy Failed!", null), 4000, null, null);
					return;
				}
			}
			pmode = 0;
		}

		/// <summary>
		/// These three options are read from the settings once, when the behavior object is
		/// created, so later settings changes do not reach this instance.
		/// </summary>
		private bool genermod = Settings.Instance.Generation_Mode;
		private bool offoption1 = Settings.Instance.Reduce_Jealousy;
		private bool offoption2 = Settings.Instance.No_Additional_Interactions;
		private List<Hero> heroes = new List<Hero>();
		private List<int> deactiveheroes = new List<int>();

		/// <summary>
		/// Arrays of length 14 are indexed by iswho, one slot per special hero. already1 to
		/// already3 record which stage events have been completed.
		/// </summary>
		private bool[] already1 = new bool[14];
		private bool[] already2 = new bool[14];
		private bool[] already3 = new bool[14];
		private short[] punishment = new short[14];
		private short[] stage = new short[14];
		/// <summary>
		/// Only slots 2 and 4 of bonus are read here: bonus[2] must be at least 10 for every
		/// third-stage event, and bonus[4] must be zero for Audre's.
		/// </summary>
		private int[] bonus = new int[8];
		/// <summary>
		/// Per-hero timestamps. Mina's and Audre's checks measure the days elapsed since their
		/// times1 entry.
		/// </summary>
		private CampaignTime[] times1 = new CampaignTime[14];
		private CampaignTime[] times2 = new CampaignTime[14];
		private CampaignTime[] times3 = new CampaignTime[14];
		private CampaignTime[] times4 = new CampaignTime[14];
		/// <summary>
		/// A single shared timestamp, so a special interaction with any hero starts the cooldown
		/// for all heroes that check it.
		/// </summary>
		private CampaignTime times5 = new CampaignTime();
		private CampaignTime times6 = new CampaignTime();
		private CampaignTime wintime = new CampaignTime();
		private ItemObject winitem = new ItemObject();
		// Heroes innate switch
		private bool[] presentswitch = new bool[4];
		/// <summary>
		/// The value 14 lies outside the hero slots 0 to 13 and means no hero is selected. Any
		/// array write at that index would be out of range.
		/// </summary>
		private int iswho = 14;
		// Point for personality check
		private int pscore = 0;
		private bool justdontlike = false;
		private int strong = 0;
		private List<int> weak = new List<int>();
		private bool[] done = new bool[3];
		// Stage-Situation
		private short[] sit1 = new short[14];
		private short[] sit2 = new short[14];
		private short[] sit3 = new short[14];
		private short[] sit4 = new short[14];
		private short[] sit5 = new short[14];
		private string[] firstmet = new string[14];
		private string[] marriageposition = new string[14];
		private CampaignTime[] marriagetime = new CampaignTime[14];
		private Random random = new Random();
		// Only one special interaction on one single mission
		private int pmode = 0;
	}
}
